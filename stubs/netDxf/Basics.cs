// Stand-in for netDxf (netDxf.dll): the vector and ACI colour types of the DXF export/import.
using System;
using System.Drawing;

namespace netDxf
{
    /// <summary>
    /// A point or direction in drawing units.
    /// </summary>
    public struct Vector3
    {
        public double X;
        public double Y;
        public double Z;

        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString() => X + ", " + Y + ", " + Z;
    }

    /// <summary>
    /// A colour as a DXF file stores it: an AutoCAD Color Index (1-255, or 0 ByBlock and 256
    /// ByLayer) with its RGB value. Made from an RGB colour it keeps that colour and the nearest
    /// index, which is what the file records.
    /// </summary>
    public class AciColor
    {
        private static readonly byte[,] palette = BuildPalette();

        /// <summary>
        /// The colour of index index (0 ByBlock, 256 ByLayer).
        /// </summary>
        public AciColor(short index)
        {
            if (index < 0 || index > 256) throw new ArgumentOutOfRangeException(nameof(index), "The colour index must be 0 to 256.");
            Index = index;
            if (index >= 1 && index <= 255)
            {
                R = palette[index, 0];
                G = palette[index, 1];
                B = palette[index, 2];
            }
        }

        /// <summary>
        /// An RGB colour; Index is the palette entry nearest to it.
        /// </summary>
        public AciColor(Color color)
        {
            R = color.R;
            G = color.G;
            B = color.B;
            Index = NearestIndex(R, G, B);
            UseTrueColor = true;
        }

        public short Index { get; }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        /// <summary>
        /// Whether the colour was given as RGB rather than as an index.
        /// </summary>
        public bool UseTrueColor { get; }

        public bool IsByLayer => Index == 256;

        public bool IsByBlock => Index == 0;

        public static AciColor ByLayer => new AciColor((short)256);

        public static AciColor ByBlock => new AciColor((short)0);

        /// <summary>
        /// The colour of a palette index (index 7 is white on a dark background, black on a light one).
        /// </summary>
        public static AciColor FromCadIndex(short index) => new AciColor(index);

        public Color ToColor() => Color.FromArgb(R, G, B);

        /// <summary>
        /// The palette index (1-255) nearest to an RGB colour.
        /// </summary>
        public static short NearestIndex(byte r, byte g, byte b)
        {
            short best = 1;
            int bestDistance = int.MaxValue;
            for (short i = 1; i <= 255; i++)
            {
                int dr = palette[i, 0] - r, dg = palette[i, 1] - g, db = palette[i, 2] - b;
                int distance = dr * dr + dg * dg + db * db;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = i;
                }
            }
            return best;
        }

        public override string ToString() => IsByLayer ? "ByLayer" : IsByBlock ? "ByBlock" : Index.ToString();

        /// <summary>
        /// The AutoCAD palette: 1-9 the named colours, 10-249 twenty-four hues 15 degrees apart,
        /// each at five brightnesses (1, 0.8, 0.6, 0.5, 0.3), full and half saturated, 250-255 greys.
        /// </summary>
        private static byte[,] BuildPalette()
        {
            var p = new byte[256, 3];
            int[,] named =
            {
                { 0, 0, 0 }, { 255, 0, 0 }, { 255, 255, 0 }, { 0, 255, 0 }, { 0, 255, 255 },
                { 0, 0, 255 }, { 255, 0, 255 }, { 255, 255, 255 }, { 128, 128, 128 }, { 192, 192, 192 }
            };
            for (int i = 0; i < 10; i++)
            {
                for (int c = 0; c < 3; c++) p[i, c] = (byte)named[i, c];
            }
            double[] values = { 1.0, 0.8, 0.6, 0.5, 0.3 };
            for (int i = 10; i <= 249; i++)
            {
                double hue = (i / 10 - 1) * 15.0;
                double v = values[(i % 10) / 2];
                double s = i % 2 == 0 ? 1.0 : 0.5;
                HsvToRgb(hue, s, v, out p[i, 0], out p[i, 1], out p[i, 2]);
            }
            byte[] greys = { 51, 91, 132, 173, 214, 255 };
            for (int i = 250; i <= 255; i++)
            {
                p[i, 0] = p[i, 1] = p[i, 2] = greys[i - 250];
            }
            return p;
        }

        private static void HsvToRgb(double hue, double s, double v, out byte r, out byte g, out byte b)
        {
            double max = 255.0 * v;
            double min = max * (1 - s);
            double sector = hue / 60.0;
            int k = (int)Math.Floor(sector) % 6;
            double f = sector - Math.Floor(sector);
            double rising = min + (max - min) * f;
            double falling = max - (max - min) * f;
            double rr, gg, bb;
            switch (k)
            {
                case 0: rr = max; gg = rising; bb = min; break;
                case 1: rr = falling; gg = max; bb = min; break;
                case 2: rr = min; gg = max; bb = rising; break;
                case 3: rr = min; gg = falling; bb = max; break;
                case 4: rr = rising; gg = min; bb = max; break;
                default: rr = max; gg = min; bb = falling; break;
            }
            r = (byte)Math.Floor(rr);
            g = (byte)Math.Floor(gg);
            b = (byte)Math.Floor(bb);
        }
    }
}
