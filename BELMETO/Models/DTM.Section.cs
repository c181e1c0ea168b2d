/*
 * Cuts a plan line through the model and returns the profile as distance-level points. GetSection
 * clips the line against each usable triangle with ClipToTriangle and turns each overlap into an
 * entry and an exit point, whose level is read from that triangle. When asked, it also adds a
 * point wherever SegmentParameters finds a segment from SectionLines crossing the line. Every
 * point is held with its parameter t (0 at start, 1 at end) until the end, when all are sorted by
 * t, so triangle points and line points interleave in order along the line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELMETO.Models
{
    public partial class DTM
    {
        /// <summary>
        /// A section along the plan line start-end, as points with X = distance from start and
        /// Y = Z = level, in distance order. getModelIntersections gives the points where the line
        /// crosses triangle edges (coloured by surface when showSurfaceColours is set, else by
        /// ShowColor); getLineIntersections adds the crossings of line features and drawn lines,
        /// labelled with their code or layer. Only contourable surfaces are cut.
        /// </summary>
        public List<Point3D> GetSection(Point3D start, Point3D end, bool getLineIntersections, bool getModelIntersections, bool showSurfaceColours)
        {
            var section = new List<Point3D>();
            if (start == null || end == null)
            {
                return section;
            }
            double dx = end.X - start.X, dy = end.Y - start.Y;
            // Plan length only; levels play no part. For start (0,0) and end (30,40) the length is
            // 50, so a point at t = 0.5 gets X = 25.
            double length = Math.Sqrt(dx * dx + dy * dy);
            // A zero-length line has no direction to cut along, so an empty section is returned.
            if (length == 0)
            {
                return section;
            }
            var segStart = new Point2D(start.X, start.Y);
            var segEnd = new Point2D(end.X, end.Y);

            // Pieces of the line inside each triangle: parameter range and the triangle.
            var pieces = new List<(double t0, double t1, Triangle tri)>();
            if (getModelIntersections && Triangles != null)
            {
                foreach (var t in Triangles)
                {
                    // Incomplete triangles and those on a surface whose Contour flag is off are
                    // skipped; a triangle with no surface is still cut.
                    if (t == null || !t.IsComplete || (t.Surface != null && !t.Surface.Contour))
                    {
                        continue;
                    }
                    // Overlaps shorter than 1e-12 of the line, such as a touch at one corner, are
                    // dropped so no zero-length piece is added.
                    if (ClipToTriangle(t, segStart, segEnd, out double t0, out double t1) && t1 - t0 > 1e-12)
                    {
                        pieces.Add((t0, t1, t));
                    }
                }
                // Sorting by entry parameter lets the loop below meet neighbouring triangles in
                // the order the line passes through them.
                pieces.Sort((a, b) => a.t0.CompareTo(b.t0));
            }

            var points = new List<(double t, Point3D p)>();
            // Parameters this close count as the same place on the line; with a length of 50 it is
            // about 5e-8 plan units.
            const double joinTolerance = 1e-9;
            foreach (var (t0, t1, tri) in pieces)
            {
                var colour = PieceColour(tri, showSurfaceColours);
                // When this piece starts where the previous one ended, the shared edge crossing is
                // stored once and only recoloured, so at a change of surface it takes the colour
                // of the triangle the line enters.
                if (points.Count > 0 && Math.Abs(points[points.Count - 1].t - t0) <= joinTolerance)
                {
                    // The piece carries on from the last point: that point starts this piece.
                    var last = points[points.Count - 1].p;
                    last.R = colour.Item1;
                    last.G = colour.Item2;
                    last.B = colour.Item3;
                }
                else
                {
                    points.Add((t0, SectionPoint(tri, start, dx, dy, length, t0, colour)));
                }
                // The exit point of every piece is always added; it serves as the next piece's
                // start when the pieces join.
                points.Add((t1, SectionPoint(tri, start, dx, dy, length, t1, colour)));
            }

            if (getLineIntersections)
            {
                foreach (var (a, b, label) in SectionLines())
                {
                    // Segments parallel to the section line, or crossing it outside either
                    // segment, give no point.
                    if (!SegmentParameters(segStart, segEnd, a, b, out double t, out double s))
                    {
                        continue;
                    }
                    // The level comes from the crossed line's own end levels, interpolated by s,
                    // not from the triangles; ends at 10 and 14 with s = 0.25 give 11.
                    double level = a.Z + s * (b.Z - a.Z);
                    double x = start.X + t * dx, y = start.Y + t * dy;
                    // Colour comes from the first triangle piece covering t; a crossing outside
                    // every piece, or with model cuts off so that pieces is empty, uses ShowColor.
                    var piece = pieces.FirstOrDefault(p => t >= p.t0 - joinTolerance && t <= p.t1 + joinTolerance);
                    var colour = piece.tri != null ? PieceColour(piece.tri, showSurfaceColours) : (ShowColor.R, ShowColor.G, ShowColor.B);
                    var point = new Point3D(t * length, level, level)
                    {
                        R = colour.Item1,
                        G = colour.Item2,
                        B = colour.Item3,
                        SectionLabel = label
                    };
                    points.Add((t, point));
                }
            }

            // OrderBy is stable, so points with equal t keep their insertion order, triangle
            // points before line points.
            foreach (var item in points.OrderBy(p => p.t))
            {
                section.Add(item.p);
            }
            return section;
        }

        /// <summary>
        /// Surface colour only when asked for and the triangle has a surface; otherwise the model's
        /// ShowColor.
        /// </summary>
        private (int, int, int) PieceColour(Triangle tri, bool showSurfaceColours)
        {
            if (showSurfaceColours && tri.Surface != null)
            {
                return (tri.Surface.R, tri.Surface.G, tri.Surface.B);
            }
            return (ShowColor.R, ShowColor.G, ShowColor.B);
        }

        private static Point3D SectionPoint(Triangle tri, Point3D start, double dx, double dy, double length, double t, (int, int, int) colour)
        {
            // The level is the triangle's interpolated height at the plan position t along the
            // line; X is plan distance, and the level goes into both Y and Z.
            double level = tri.InterpolateZ(start.X + t * dx, start.Y + t * dy);
            return new Point3D(t * length, level, level) { R = colour.Item1, G = colour.Item2, B = colour.Item3 };
        }

        /// <summary>Segments of line features, polylines and standard lines with their labels.</summary>
        private IEnumerable<(DTMPoint, DTMPoint, string)> SectionLines()
        {
            // Each LineFeatures key labels the CAD items and any feature item whose Code is blank.
            foreach (var pair in LineFeatures)
            {
                foreach (var items in pair.Value.FeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        var label = string.IsNullOrWhiteSpace(item.Code) ? pair.Key : item.Code;
                        // Consecutive point pairs; a list with fewer than two points yields
                        // nothing.
                        for (int i = 0; i + 1 < item.Points.Count; i++)
                        {
                            yield return (item.Points[i], item.Points[i + 1], label);
                        }
                        // A closed item also gets its closing segment from last to first point,
                        // but only with more than two points, so a two-point item is not doubled
                        // back on itself.
                        if (item.Closed && item.Points.Count > 2)
                        {
                            yield return (item.Points[item.Points.Count - 1], item.Points[0], label);
                        }
                    }
                }
                foreach (var items in pair.Value.CADFeatureItems.Values)
                {
                    foreach (var item in items)
                    {
                        // A CAD item gives a single segment and is skipped when either end is
                        // missing.
                        if (item.StartLine != null && item.EndLine != null)
                        {
                            yield return (item.StartLine, item.EndLine, pair.Key);
                        }
                    }
                }
            }
            // Polylines and standard lines are labelled with their layer.
            foreach (var line in GetPolyLines())
            {
                for (int i = 0; i + 1 < line.Nodes.Count; i++)
                {
                    yield return (line.Nodes[i], line.Nodes[i + 1], line.Layer);
                }
                if (line.IsClosed && line.Nodes.Count > 2)
                {
                    yield return (line.Nodes[line.Nodes.Count - 1], line.Nodes[0], line.Layer);
                }
            }
            foreach (var line in GetStandardLines())
            {
                if (line.StartPoint != null && line.EndPoint != null)
                {
                    yield return (line.StartPoint, line.EndPoint, line.Layer);
                }
            }
        }

        /// <summary>Where plan segments p1-p2 and q1-q2 cross: t along p, s along q (both 0..1).</summary>
        private static bool SegmentParameters(Point2D p1, Point2D p2, Point2D q1, Point2D q2, out double t, out double s)
        {
            t = s = 0;
            if (q1 == null || q2 == null)
            {
                return false;
            }
            double rx = p2.X - p1.X, ry = p2.Y - p1.Y;
            double sx = q2.X - q1.X, sy = q2.Y - q1.Y;
            // Cross product of the two directions; zero means parallel or collinear segments,
            // which are treated as not crossing.
            double denominator = rx * sy - ry * sx;
            if (denominator == 0)
            {
                return false;
            }
            double qpx = q1.X - p1.X, qpy = q1.Y - p1.Y;
            // t and s solve p1 + t·r = q1 + s·(q2 − q1). For p from (0,0) to (2,0) and q from
            // (1,−1) to (1,1): denominator 4, t = 0.5, s = 0.5.
            t = (qpx * sy - qpy * sx) / denominator;
            s = (qpx * ry - qpy * rx) / denominator;
            // Segment ends count as crossings, so a section through a vertex shared by two
            // segments can give two points at the same t.
            return t >= 0 && t <= 1 && s >= 0 && s <= 1;
        }

        /// <summary>Parameter range of the plan segment inside the triangle (Cyrus-Beck).</summary>
        private static bool ClipToTriangle(Triangle tri, Point2D a, Point2D b, out double t0, out double t1)
        {
            t0 = 0;
            t1 = 1;
            // A zero-area triangle has no inside, so nothing is clipped.
            double area = tri.SignedArea2();
            if (area == 0)
            {
                return false;
            }
            // Multiplying by the orientation sign makes the edge function non-negative inside for
            // either corner order.
            double sign = area > 0 ? 1 : -1;
            double dx = b.X - a.X, dy = b.Y - a.Y;
            var corners = new[] { tri.Point1, tri.Point2, tri.Point3 };
            for (int i = 0; i < 3; i++)
            {
                var p = corners[i];
                var q = corners[(i + 1) % 3];
                double ex = q.X - p.X, ey = q.Y - p.Y;
                // f0 is the edge function at a and fd its change per unit t, so along the line
                // f(t) = f0 + t·fd.
                double f0 = sign * (ex * (a.Y - p.Y) - ey * (a.X - p.X));
                double fd = sign * (ex * dy - ey * dx);
                // Parallel to this edge: the whole line is either inside its half-plane or outside
                // it.
                if (fd == 0)
                {
                    if (f0 < 0)
                    {
                        return false;
                    }
                    continue;
                }
                // With corners (0,0), (1,0), (0,1) and a line from (−1,0.25) to (2,0.25): the
                // bottom edge is parallel with f0 = 0.25, the hypotenuse gives fd = −3 and t1 =
                // 1.75/3 ≈ 0.583, the left edge gives fd = 3 and t0 = 1/3, so x runs from 0 to
                // 0.75.
                double t = -f0 / fd;
                // Rising f means entering the half-plane, which raises the lower bound; falling f
                // means leaving it, which lowers the upper bound.
                if (fd > 0)
                {
                    t0 = Math.Max(t0, t);
                }
                else
                {
                    t1 = Math.Min(t1, t);
                }
                // Once the bounds cross, the line misses the triangle.
                if (t0 > t1)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
