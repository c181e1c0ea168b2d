namespace BELMETO.Models
{
    /// <summary>
    /// A point in space (X easting, Y northing, Z level) with an optional colour and section label.
    /// Also used as a 3D vector (ray directions, offsets).
    /// </summary>
    public class Point3D : Point2D
    {
        public double Z { get; set; }

        /// <summary>Colour components 0-255 (surface colour of a section point).</summary>
        public int R { get; set; }

        public int G { get; set; }

        public int B { get; set; }

        /// <summary>Text drawn beside the point in a section (e.g. the line or surface it came from); null for none.</summary>
        public string SectionLabel { get; set; }

        public Point3D()
        {
        }

        public Point3D(double x, double y, double z = 0) : base(x, y)
        {
            Z = z;
        }

        /// <summary>A separate point with the same coordinates, colour and label.</summary>
        public Point3D Copy()
        {
            return new Point3D(X, Y, Z) { R = R, G = G, B = B, SectionLabel = SectionLabel };
        }

        /// <summary>The plan position of the point.</summary>
        public Point2D ToPoint2D()
        {
            return new Point2D(X, Y);
        }

        public static Point3D operator +(Point3D a, Point3D b)
        {
            return new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Point3D operator -(Point3D a, Point3D b)
        {
            return new Point3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Point3D operator *(Point3D a, double s)
        {
            return new Point3D(a.X * s, a.Y * s, a.Z * s);
        }

        public static Point3D operator /(Point3D a, double d)
        {
            return new Point3D(a.X / d, a.Y / d, a.Z / d);
        }

        public override string ToString()
        {
            return X + "," + Y + "," + Z;
        }
    }
}
