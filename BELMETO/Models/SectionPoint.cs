namespace BELMETO.Models
{
    /// <summary>
    /// A point of a cross section in the section's own frame: X along the section from its centre
    /// (in the direction of its bearing), Y the level, Z the distance out of the section plane
    /// (positive to the left of the bearing, which is up chainage for a section drawn left to
    /// right across an alignment). R, G, B are the point's colour.
    /// </summary>
    public class SectionPoint
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public SectionPoint()
        {
        }

        public SectionPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
