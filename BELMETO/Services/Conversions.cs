using System;
using System.Drawing;
using System.Globalization;
using BELMETO.Maths;

namespace BELMETO.Services
{
    /// <summary>
    /// Colour, bearing and size conversions for display and for the settings file.
    /// </summary>
    public static class Conversions
    {
        /// <summary>"#RRGGBB", the form ColorTranslator.FromHtml reads back (alpha is not kept).</summary>
        public static string RGBToHex(Color color)
        {
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        /// <summary>Luminance (0.299 R + 0.587 G + 0.114 B) on the same 0-255 scale as the input.</summary>
        public static float GetGrayScaleFromColor(float r, float g, float b)
        {
            return 0.299f * r + 0.587f * g + 0.114f * b;
        }

        /// <summary>
        /// Height colour ramp, each component 0-255: blue at minZ through cyan, green and yellow to
        /// red at maxZ. Heights outside the range take the end colours; an empty range gives blue.
        /// </summary>
        public static void GetHeightMapFromPoint(double minZ, double maxZ, double z, ref int r, ref int g, ref int b)
        {
            double t = maxZ > minZ ? (z - minZ) / (maxZ - minZ) : 0.0;
            if (double.IsNaN(t)) t = 0.0;
            t = Math.Max(0.0, Math.Min(1.0, t));
            // Four equal steps: blue->cyan, cyan->green, green->yellow, yellow->red.
            double s = t * 4.0;
            double rr, gg, bb;
            if (s < 1.0) { rr = 0; gg = s; bb = 1; }
            else if (s < 2.0) { rr = 0; gg = 1; bb = 2.0 - s; }
            else if (s < 3.0) { rr = s - 2.0; gg = 1; bb = 0; }
            else { rr = 1; gg = 4.0 - s; bb = 0; }
            r = (int)Math.Round(rr * 255.0);
            g = (int)Math.Round(gg * 255.0);
            b = (int)Math.Round(bb * 255.0);
        }

        /// <summary>
        /// A bearing in radians written in the user's format: "Degrees" as degrees, minutes and
        /// seconds, "Grads" to three decimals, anything else (radians) to three decimals.
        /// </summary>
        public static string GetBrgFromFormat(string format, double bearing)
        {
            switch (format)
            {
                case "Degrees":
                    return Trig.DegToDMS(Trig.RadToDeg(bearing));
                case "Grads":
                    return Trig.RadToGrad(bearing).ToString("0.000");
                default:
                    return bearing.ToString("0.000");
            }
        }

        /// <summary>A byte count in the largest whole unit, e.g. 1536 gives "1.50 KB".</summary>
        public static string GetFileSizeFromLong(long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB", "PB" };
            double size = Math.Abs((double)bytes);
            int unit = 0;
            while (size >= 1024.0 && unit < units.Length - 1)
            {
                size /= 1024.0;
                unit++;
            }
            if (bytes < 0) size = -size;
            return unit == 0 ? bytes + " " + units[0] : size.ToString("0.00") + " " + units[unit];
        }
    }
}
