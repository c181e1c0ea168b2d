namespace BELMETO.Models
{
    /// <summary>
    /// A point of a horizontal alignment where the geometry may change: its chainage, position and
    /// tangent bearing (radians, clockwise from north), and the radius of the stretch that follows
    /// it up to the next element (0 straight, positive curving right, negative curving left).
    /// The last element of an alignment marks its end.
    /// </summary>
    public class HorizontalElement
    {
        public double Chainage { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public double Bearing { get; set; }

        public double Radius { get; set; }
    }
}
