/*
 * A plain mutable plan point with component-wise addition and division by a scalar, e.g. (a + b) /
 * 2 for a midpoint.
 */
namespace BELMETO.Models
{
    /// <summary>
    /// A plan point: X is easting, Y is northing.
    /// </summary>
    public class Point2D
    {
        public double X { get; set; }

        public double Y { get; set; }

        public Point2D()
        {
        }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public static Point2D operator +(Point2D a, Point2D b)
        {
            return new Point2D(a.X + b.X, a.Y + b.Y);
        }

        /// <summary>
        /// Dividing by zero follows double rules and gives infinities or NaN rather than throwing.
        /// </summary>
        public static Point2D operator /(Point2D a, double d)
        {
            return new Point2D(a.X / d, a.Y / d);
        }

        public override string ToString()
        {
            return X + "," + Y;
        }
    }
}
