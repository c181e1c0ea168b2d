using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BELRORO.Controls;

namespace BELMETO.Engines
{
    /// <summary>
    /// Reads the points of an ASCII point file (XYZ, TXT, CSV, PTS, GPF) as the import dialog
    /// set it up: lines to skip, the delimiter, and one letter per column in Format (x, y, z
    /// coordinates; r, g, b colour 0-255; i intensity; s or anything else skipped). Lines without
    /// readable coordinates (headers, blank lines) are passed over.
    /// </summary>
    public class AsciiReader
    {
        private readonly StreamReader reader;
        private readonly string delimiter;
        private readonly string format;
        private readonly bool hasColor;
        private readonly bool hasIntensity;
        private readonly double minIntensity;
        private readonly double maxIntensity;
        private readonly bool scaleIntensity;

        /// <param name="path">The ASCII file.</param>
        /// <param name="asciiFormat">Delimiter, lines to skip and column letters.</param>
        /// <param name="minBand">Lowest intensity the file uses (first value), when known.</param>
        /// <param name="maxBand">
        /// Highest intensity the file uses (first value), when known; with no minBand value, two
        /// values here are taken as the lowest and highest (as given for PTS files).
        /// </param>
        public AsciiReader(string path, AsciiFormat asciiFormat, List<double> minBand, List<double> maxBand)
        {
            delimiter = string.IsNullOrEmpty(asciiFormat.Delimiter) ? "," : asciiFormat.Delimiter;
            format = asciiFormat.Format ?? "";
            hasColor = format.IndexOf('r') >= 0 || format.IndexOf('g') >= 0 || format.IndexOf('b') >= 0;
            hasIntensity = format.IndexOf('i') >= 0;

            if (minBand != null && minBand.Count > 0 && maxBand != null && maxBand.Count > 0)
            {
                minIntensity = minBand[0];
                maxIntensity = maxBand[0];
                scaleIntensity = maxIntensity > minIntensity;
            }
            else if ((minBand == null || minBand.Count == 0) && maxBand != null && maxBand.Count >= 2)
            {
                minIntensity = Math.Min(maxBand[0], maxBand[1]);
                maxIntensity = Math.Max(maxBand[0], maxBand[1]);
                scaleIntensity = maxIntensity > minIntensity;
            }

            reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            for (int i = 0; i < asciiFormat.SkipLines && !reader.EndOfStream; i++)
            {
                reader.ReadLine();
            }
        }

        /// <summary>
        /// Reads the next point: coordinates, colour (grey from the intensity, or mid grey, when the
        /// file has no colour columns) and intensity (0-65535). False at the end of the file.
        /// </summary>
        public bool ReadNextPoint(ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] columns = line.Split(new[] { delimiter }, StringSplitOptions.None);
                double px = 0, py = 0, pz = 0, pr = 0, pg = 0, pb = 0, pi = 0;
                bool gotX = false, gotY = false, gotZ = false, ok = true;
                for (int c = 0; c < format.Length && c < columns.Length && ok; c++)
                {
                    char letter = format[c];
                    if ("xyzrgbi".IndexOf(letter) < 0)
                    {
                        continue;
                    }
                    double value;
                    if (!TryParse(columns[c], out value))
                    {
                        ok = false;
                        break;
                    }
                    switch (letter)
                    {
                        case 'x': px = value; gotX = true; break;
                        case 'y': py = value; gotY = true; break;
                        case 'z': pz = value; gotZ = true; break;
                        case 'r': pr = value; break;
                        case 'g': pg = value; break;
                        case 'b': pb = value; break;
                        case 'i': pi = value; break;
                    }
                }
                if (!ok || !gotX || !gotY || !gotZ)
                {
                    continue;
                }

                x = px;
                y = py;
                z = pz;
                intensity = ToIntensity(pi);
                if (hasColor)
                {
                    r = ToByte(pr);
                    g = ToByte(pg);
                    b = ToByte(pb);
                }
                else
                {
                    byte grey = hasIntensity ? (byte)(intensity >> 8) : (byte)128;
                    r = g = b = grey;
                }
                return true;
            }
            return false;
        }

        public void Close()
        {
            reader.Dispose();
        }

        private ushort ToIntensity(double value)
        {
            if (scaleIntensity)
            {
                value = (value - minIntensity) / (maxIntensity - minIntensity) * 65535.0;
            }
            return (ushort)Math.Max(0, Math.Min(65535, Math.Round(value)));
        }

        private static byte ToByte(double value)
        {
            return (byte)Math.Max(0, Math.Min(255, Math.Round(value)));
        }

        private static bool TryParse(string text, out double value)
        {
            text = text.Trim().Trim('"');
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }
    }
}
