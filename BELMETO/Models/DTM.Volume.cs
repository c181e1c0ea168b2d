using System;
using System.Collections.Generic;
using System.Linq;

namespace BELMETO.Models
{
    /// <summary>Cut and fill volumes (both positive, cubic units of the model).</summary>
    public class VolumeResult
    {
        /// <summary>Volume where this model lies below the other one (material taken away).</summary>
        public double Cut { get; set; }

        /// <summary>Volume where this model lies above the other one (material added).</summary>
        public double Fill { get; set; }
    }

    public partial class DTM
    {
        /// <summary>
        /// The volume between this model's triangles and the other model's surface, over the plan
        /// area both cover: Fill where this model is above the other, Cut where it is below.
        /// Triangles of surfaces not marked for volumes are left out.
        /// </summary>
        public VolumeResult CalculateVolume(DTM other)
        {
            var result = new VolumeResult();
            if (other?.Triangles == null || Triangles == null)
            {
                return result;
            }
            var grid = new TriangleGrid(other.Triangles.Where(t => t != null && (t.Surface == null || t.Surface.Volume)));
            foreach (var t in Triangles)
            {
                if (t == null || !t.IsComplete || (t.Surface != null && !t.Surface.Volume) || t.SignedArea2() == 0)
                {
                    continue;
                }
                var own = Corners(t);
                double x0 = own.Min(p => p[0]), y0 = own.Min(p => p[1]);
                double x1 = own.Max(p => p[0]), y1 = own.Max(p => p[1]);
                foreach (var o in grid.Candidates(x0, y0, x1, y1))
                {
                    if (o.SignedArea2() == 0)
                    {
                        continue;
                    }
                    var piece = ClipConvex(own, Corners(o));
                    if (piece.Count < 3)
                    {
                        continue;
                    }
                    // Height difference, linear over the piece.
                    var withDifference = piece.Select(p => new[] { p[0], p[1], t.InterpolateZ(p[0], p[1]) - o.InterpolateZ(p[0], p[1]) }).ToList();
                    result.Fill += Integrate(ClipByDifference(withDifference, 1));
                    result.Cut -= Integrate(ClipByDifference(withDifference, -1));
                }
            }
            return result;
        }

        /// <summary>Plan corners of a triangle, anticlockwise.</summary>
        private static List<double[]> Corners(Triangle t)
        {
            var corners = new List<double[]>
            {
                new[] { t.Point1.X, t.Point1.Y },
                new[] { t.Point2.X, t.Point2.Y },
                new[] { t.Point3.X, t.Point3.Y }
            };
            if (t.SignedArea2() < 0)
            {
                corners.Reverse();
            }
            return corners;
        }

        /// <summary>Sutherland-Hodgman: the part of a convex polygon inside an anticlockwise convex clip polygon.</summary>
        private static List<double[]> ClipConvex(List<double[]> subject, List<double[]> clip)
        {
            var output = subject;
            for (int i = 0; i < clip.Count && output.Count > 0; i++)
            {
                var a = clip[i];
                var b = clip[(i + 1) % clip.Count];
                var input = output;
                output = new List<double[]>();
                for (int j = 0; j < input.Count; j++)
                {
                    var p = input[j];
                    var q = input[(j + 1) % input.Count];
                    double sp = (b[0] - a[0]) * (p[1] - a[1]) - (b[1] - a[1]) * (p[0] - a[0]);
                    double sq = (b[0] - a[0]) * (q[1] - a[1]) - (b[1] - a[1]) * (q[0] - a[0]);
                    if (sp >= 0)
                    {
                        output.Add(p);
                    }
                    if ((sp >= 0) != (sq >= 0))
                    {
                        double f = sp / (sp - sq);
                        output.Add(new[] { p[0] + f * (q[0] - p[0]), p[1] + f * (q[1] - p[1]) });
                    }
                }
            }
            return output;
        }

        /// <summary>The part of a polygon (x, y, difference) where the difference has the given sign.</summary>
        private static List<double[]> ClipByDifference(List<double[]> polygon, int sign)
        {
            var output = new List<double[]>();
            for (int j = 0; j < polygon.Count; j++)
            {
                var p = polygon[j];
                var q = polygon[(j + 1) % polygon.Count];
                double sp = sign * p[2], sq = sign * q[2];
                if (sp >= 0)
                {
                    output.Add(p);
                }
                if ((sp >= 0) != (sq >= 0))
                {
                    double f = sp / (sp - sq);
                    output.Add(new[] { p[0] + f * (q[0] - p[0]), p[1] + f * (q[1] - p[1]), p[2] + f * (q[2] - p[2]) });
                }
            }
            return output;
        }

        /// <summary>Integral of the (linear) difference over a convex polygon: fan triangles, area times mean difference.</summary>
        private static double Integrate(List<double[]> polygon)
        {
            double volume = 0;
            for (int i = 1; i + 1 < polygon.Count; i++)
            {
                var a = polygon[0];
                var b = polygon[i];
                var c = polygon[i + 1];
                double area = Math.Abs((b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0])) / 2.0;
                volume += area * (a[2] + b[2] + c[2]) / 3.0;
            }
            return volume;
        }
    }
}
