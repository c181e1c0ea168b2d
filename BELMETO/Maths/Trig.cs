using System;
using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// Survey trigonometry. Bearings are in radians, clockwise from north (+Y), with east along +X.
    /// The optional scale is a grid scale factor: PRC multiplies the distance by it, RPC and
    /// DistanceAndOffsetFromLine divide by it (1 leaves distances as they are).
    /// </summary>
    public static class Trig
    {
        private const double TwoPi = Math.PI * 2.0;

        /// <summary>Bearing, in [0, 2π), from (x1, y1) to (x2, y2). Coincident points give 0.</summary>
        public static double RPC(double x1, double y1, double x2, double y2, double scale = 1.0)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            if (dx == 0.0 && dy == 0.0)
            {
                return 0.0;
            }
            double brg = Math.Atan2(dx, dy);
            if (brg < 0.0)
            {
                brg += TwoPi;
            }
            if (brg >= TwoPi)
            {
                brg -= TwoPi;
            }
            return brg;
        }

        /// <summary>Rectangular to polar: bearing and distance from (x1, y1) to (x2, y2).</summary>
        public static void RPC(double x1, double y1, double x2, double y2, ref double bearing, ref double distance, double scale = 1.0)
        {
            bearing = RPC(x1, y1, x2, y2);
            distance = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1)) / scale;
        }

        /// <summary>Polar to rectangular: the point at the bearing and distance from (x, y).</summary>
        public static Point2D PRC(double x, double y, double bearing, double distance, double scale = 1.0)
        {
            double d = distance * scale;
            return new Point2D(x + d * Math.Sin(bearing), y + d * Math.Cos(bearing));
        }

        /// <summary>Polar to rectangular, the result in (newX, newY).</summary>
        public static void PRC(double x, double y, double bearing, double distance, ref double newX, ref double newY, double scale = 1.0)
        {
            double d = distance * scale;
            newX = x + d * Math.Sin(bearing);
            newY = y + d * Math.Cos(bearing);
        }

        /// <summary>
        /// Distance along, and offset square to, the line through (x0, y0) on the given bearing, of
        /// the point (x, y). The offset is positive to the right of the line, looking along the
        /// bearing; the distance is negative behind (x0, y0). The line is not limited in length.
        /// </summary>
        public static void DistanceAndOffsetFromLine(double x0, double y0, double bearing, double x, double y, out double distance, out double offset)
        {
            double dx = x - x0;
            double dy = y - y0;
            double s = Math.Sin(bearing);
            double c = Math.Cos(bearing);
            distance = dx * s + dy * c;
            offset = dx * c - dy * s;
        }

        /// <summary>As the other overload, for callers passing by reference; the results are divided by scale.</summary>
        public static void DistanceAndOffsetFromLine(double x0, double y0, double bearing, double x, double y, ref double distance, ref double offset, double scale = 1.0)
        {
            DistanceAndOffsetFromLine(x0, y0, bearing, x, y, out double d, out double o);
            distance = d / scale;
            offset = o / scale;
        }

        public static double DegToRad(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double RadToDeg(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>Grads (400 to a circle) to radians.</summary>
        public static double GradToRad(double grads)
        {
            return grads * Math.PI / 200.0;
        }

        public static double RadToGrad(double radians)
        {
            return radians * 200.0 / Math.PI;
        }

        /// <summary>Decimal degrees as degrees, minutes and whole seconds, e.g. 123.7584 gives 123°45'30".</summary>
        public static string DegToDMS(double degrees)
        {
            string sign = degrees < 0 ? "-" : "";
            long totalSeconds = (long)Math.Round(Math.Abs(degrees) * 3600.0, MidpointRounding.AwayFromZero);
            long d = totalSeconds / 3600;
            long m = (totalSeconds % 3600) / 60;
            long s = totalSeconds % 60;
            return string.Format("{0}{1}°{2:00}'{3:00}\"", sign, d, m, s);
        }

        /// <summary>
        /// Turns (x, y) about (originX, originY) by the angle in degrees, anticlockwise (as DXF block
        /// rotations are given).
        /// </summary>
        public static Point2D RotateXYAroundOrigin(double x, double y, double angleDegrees, double originX, double originY)
        {
            double a = DegToRad(angleDegrees);
            double c = Math.Cos(a);
            double s = Math.Sin(a);
            double dx = x - originX;
            double dy = y - originY;
            return new Point2D(originX + dx * c - dy * s, originY + dx * s + dy * c);
        }
    }
}
