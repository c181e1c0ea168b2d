using System.Collections.Generic;
using BELMETO.Maths;

namespace BELMETO.Models
{
    /// <summary>
    /// A closed plan polygon (the last point joins the first).
    /// </summary>
    public class Polygon
    {
        public List<Point2D> Points { get; set; } = new List<Point2D>();

        /// <summary>True when (x, y) lies inside the polygon in plan.</summary>
        public bool InPoly2D(double x, double y)
        {
            return Geometry.InPoly2D(Points, x, y);
        }
    }
}
