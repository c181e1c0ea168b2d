namespace BELMETO.Models
{
    /// <summary>
    /// An axis-aligned box grown point by point. A new box is empty (not valid) until the first update.
    /// </summary>
    public class Bounds
    {
        public Point3D Min { get; set; }

        public Point3D Max { get; set; }

        public Bounds()
        {
            Min = new Point3D(double.MaxValue, double.MaxValue, double.MaxValue);
            Max = new Point3D(double.MinValue, double.MinValue, double.MinValue);
        }

        public Bounds(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
        {
            Min = new Point3D(minX, minY, minZ);
            Max = new Point3D(maxX, maxY, maxZ);
        }

        public Bounds(Point3D min, Point3D max)
        {
            Min = new Point3D(min.X, min.Y, min.Z);
            Max = new Point3D(max.X, max.Y, max.Z);
        }

        /// <summary>True once the box holds at least one point (a plan extent exists; Z may stay unset by 2D updates).</summary>
        public bool IsValid
        {
            get { return Min.X <= Max.X && Min.Y <= Max.Y; }
        }

        /// <summary>Extent on each axis (Max - Min); zero on an axis that holds nothing yet.</summary>
        public Point3D Size
        {
            get { return new Point3D(Extent(Min.X, Max.X), Extent(Min.Y, Max.Y), Extent(Min.Z, Max.Z)); }
        }

        /// <summary>Middle of the box; zero on an axis that holds nothing yet.</summary>
        public Point3D Center
        {
            get { return new Point3D(Middle(Min.X, Max.X), Middle(Min.Y, Max.Y), Middle(Min.Z, Max.Z)); }
        }

        private static double Extent(double min, double max)
        {
            return max >= min ? max - min : 0.0;
        }

        private static double Middle(double min, double max)
        {
            return max >= min ? (min + max) / 2.0 : 0.0;
        }

        public void Update(double x, double y, double z)
        {
            if (x < Min.X) Min.X = x;
            if (y < Min.Y) Min.Y = y;
            if (z < Min.Z) Min.Z = z;
            if (x > Max.X) Max.X = x;
            if (y > Max.Y) Max.Y = y;
            if (z > Max.Z) Max.Z = z;
        }

        /// <summary>Grows the plan extent only (Z untouched), for 2D drawings such as long sections.</summary>
        public void Update(double x, double y)
        {
            if (x < Min.X) Min.X = x;
            if (y < Min.Y) Min.Y = y;
            if (x > Max.X) Max.X = x;
            if (y > Max.Y) Max.Y = y;
        }

        public void Update(Point3D p)
        {
            if (p != null) Update(p.X, p.Y, p.Z);
        }

        /// <summary>Grows this box to hold another one; an empty or null box adds nothing.</summary>
        public void Update(Bounds other)
        {
            if (other == null || !other.IsValid) return;
            Update(other.Min.X, other.Min.Y);
            Update(other.Max.X, other.Max.Y);
            if (other.Min.Z <= other.Max.Z)
            {
                if (other.Min.Z < Min.Z) Min.Z = other.Min.Z;
                if (other.Max.Z > Max.Z) Max.Z = other.Max.Z;
            }
        }

        public bool IsInside(double x, double y, double z)
        {
            return x >= Min.X && x <= Max.X && y >= Min.Y && y <= Max.Y && z >= Min.Z && z <= Max.Z;
        }

        /// <summary>Plan test: Z is taken for the callers' convenience and not tested.</summary>
        public bool IsInside2D(double x, double y, double z)
        {
            return x >= Min.X && x <= Max.X && y >= Min.Y && y <= Max.Y;
        }

        /// <summary>True when the plan rectangles of the two boxes overlap (touching counts).</summary>
        public bool Intersects2D(Bounds other)
        {
            if (other == null || !IsValid || !other.IsValid) return false;
            return other.Min.X <= Max.X && other.Max.X >= Min.X && other.Min.Y <= Max.Y && other.Max.Y >= Min.Y;
        }

        public Bounds Copy()
        {
            return new Bounds(Min, Max);
        }
    }
}
