using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// Plane triangle helpers (the model triangle is BELMETO.Models.Triangle).
    /// </summary>
    public static class Triangle
    {
        /// <summary>Centroid of the triangle, the mean of its three corners.</summary>
        public static Point2D TriangleCentre(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            return new Point2D((x1 + x2 + x3) / 3.0, (y1 + y2 + y3) / 3.0);
        }
    }
}
