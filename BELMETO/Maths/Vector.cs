using System;
using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// Distances, sidedness and screen scaling.
    /// </summary>
    public static class Vector
    {
        /// <summary>Plan distance between two points.</summary>
        public static double FnDistance(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>Slope (3D) distance between two points.</summary>
        public static double Fn3DDistance(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            double dz = z2 - z1;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>
        /// Shortest distance from (px, py, pz) to the segment from (x1, y1, z1) to (x2, y2, z2), such
        /// as a pick ray; beyond either end it is the distance to that end.
        /// </summary>
        public static double ClosestDistanceOnALine(double x1, double y1, double z1, double x2, double y2, double z2, double px, double py, double pz)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            double dz = z2 - z1;
            double len2 = dx * dx + dy * dy + dz * dz;
            double t = 0.0;
            if (len2 > 0.0)
            {
                t = ((px - x1) * dx + (py - y1) * dy + (pz - z1) * dz) / len2;
                t = Math.Max(0.0, Math.Min(1.0, t));
            }
            return Fn3DDistance(x1 + t * dx, y1 + t * dy, z1 + t * dz, px, py, pz);
        }

        /// <summary>
        /// Side of the line from (x1, y1) to (x2, y2) on which (px, py) lies: 1 right, -1 left, 0 on
        /// the line (within tolerance, a distance square to the line).
        /// </summary>
        public static int FnOnLine3(double x1, double y1, double x2, double y2, double px, double py, double tolerance = 0.0)
        {
            double len = FnDistance(x1, y1, x2, y2);
            if (len == 0.0)
            {
                return 0;
            }
            // Cross product of the line direction and the point vector: negative when the point is
            // clockwise of the direction (to the right, with Y north and X east).
            double cross = (x2 - x1) * (py - y1) - (y2 - y1) * (px - x1);
            double offset = -cross / len;
            if (Math.Abs(offset) <= tolerance)
            {
                return 0;
            }
            return offset > 0 ? 1 : -1;
        }

        /// <summary>Smallest multiple of step that is not below value, e.g. (0.51, 0.05) gives 0.55.</summary>
        public static double RoundUpToNearest(double value, double step)
        {
            if (step <= 0.0)
            {
                return value;
            }
            double n = Math.Ceiling(value / step - 1e-9);
            return n * step;
        }

        /// <summary>
        /// Fits the plan extent of bounds into a width x height picture with margin pixels each side,
        /// one scale for both axes, centred: scale in pixels per unit, offsets in pixels.
        /// </summary>
        public static void CalcScaleParams(int width, int height, Bounds bounds, out double scale, out double offsetX, out double offsetY, int margin)
        {
            double sizeX = bounds.Size.X;
            double sizeY = bounds.Size.Y;
            double usableX = Math.Max(width - 2.0 * margin, 1.0);
            double usableY = Math.Max(height - 2.0 * margin, 1.0);
            if (sizeX <= 0.0 && sizeY <= 0.0)
            {
                scale = 1.0;
            }
            else if (sizeX <= 0.0)
            {
                scale = usableY / sizeY;
            }
            else if (sizeY <= 0.0)
            {
                scale = usableX / sizeX;
            }
            else
            {
                scale = Math.Min(usableX / sizeX, usableY / sizeY);
            }
            offsetX = (width - sizeX * scale) / 2.0;
            offsetY = (height - sizeY * scale) / 2.0;
        }

        /// <summary>
        /// Picture coordinates of (x, y) with the parameters of CalcScaleParams. Picture Y runs down,
        /// so north (larger y) is drawn higher.
        /// </summary>
        public static void CalcScaledCoords(int height, double x, double y, Bounds bounds, out double scaledX, out double scaledY, double scale, double offsetX, double offsetY)
        {
            double minX = bounds.IsValid ? bounds.Min.X : 0.0;
            double minY = bounds.IsValid ? bounds.Min.Y : 0.0;
            scaledX = offsetX + (x - minX) * scale;
            scaledY = height - (offsetY + (y - minY) * scale);
        }
    }
}
