/*
 * Builds and edits the model's triangle mesh. TriangulateModel rebuilds every triangle from the
 * points through DelaunayMesh, forcing breakline segments in, and carries surfaces over by finding
 * each new triangle's centroid in a TriangleGrid of the old triangles.
 * InsertPointIntoTriangleModel and RemovePointFromTriangleModel change the mesh locally instead:
 * they detach and make triangles, then restore the Delaunay rule with Legalize and EnforceSegment,
 * or with ear-cutting in FillPolygon. Neighbour and Legalize read adjacency from each point's
 * Triangles list, and the local edits add and remove triangles only through AttachTriangle,
 * MakeTriangle and DetachTriangle. Orient, InCircle, InOrOnTriangle and ProperCross do the plan
 * geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELMETO.Models
{
    public partial class DTM
    {
        /// <summary>
        /// Builds the triangles of the model again: a Delaunay triangulation of the points (false
        /// points and points only on ExcludeFromModel lines left out) in which every breakline
        /// segment, and the segment breakLineStart-breakLineEnd when both are given (matched to this
        /// model's points by position), is a triangle edge. With keepSurfaces each new triangle takes
        /// the surface of the old triangle under its centre; otherwise all go to surface 1.
        /// </summary>
        public void TriangulateModel(bool keepSurfaces, DTMPoint breakLineStart = null, DTMPoint breakLineEnd = null)
        {
            // The old triangles are indexed before they are cleared below, because their surfaces
            // are needed only once the new triangles exist; without keepSurfaces, or with no
            // triangles, no lookup is made.
            TriangleGrid oldTriangles = keepSurfaces && Triangles.Count > 0 ? new TriangleGrid(Triangles) : null;
            // Each triangle is unlinked from its corners, then every point's and surface's list is
            // cleared too, so no stale triangle is left in any list.
            foreach (var t in Triangles)
            {
                t.Point1?.Triangles.Remove(t);
                t.Point2?.Triangles.Remove(t);
                t.Point3?.Triangles.Remove(t);
            }
            foreach (var p in Points)
            {
                p.Triangles.Clear();
            }
            foreach (var s in Surfaces)
            {
                s.Triangles.Clear();
            }
            Triangles.Clear();

            // False points, points from ExcludedPoints, and points with NaN or infinite plan
            // coordinates are kept out of the mesh but stay in Points.
            var excluded = ExcludedPoints();
            var use = Points.Where(p => p.Type != PointType.FalsePoint && !excluded.Contains(p) &&
                !double.IsNaN(p.X) && !double.IsNaN(p.Y) && !double.IsInfinity(p.X) && !double.IsInfinity(p.Y)).ToList();
            // Fewer than three usable points cannot form a triangle, so the model is left with
            // none.
            if (use.Count < 3)
            {
                return;
            }
            double minX = use.Min(p => p.X), maxX = use.Max(p => p.X);
            double minY = use.Min(p => p.Y), maxY = use.Max(p => p.Y);
            var mesh = new DelaunayMesh(minX, minY, maxX, maxY);

            // Insert in strips (alternating direction) so each point lies near the one before.
            double cell = Math.Max(Math.Max(maxX - minX, maxY - minY), 1e-9) / Math.Max(1.0, Math.Sqrt(use.Count / 4.0));
            // Points are sorted by strip, then by X rising in even strips and falling in odd ones,
            // so the insertion order snakes back and forth. The cell size gives about sqrt(n/4)
            // strips: 400 points over 100 units give a cell of 10 and ten strips, and the 1e-9
            // floor keeps a zero extent from giving a zero cell.
            var ordered = use.OrderBy(p => (int)((p.Y - minY) / cell))
                .ThenBy(p => ((int)((p.Y - minY) / cell)) % 2 == 0 ? p.X : -p.X).ToList();

            var vertexPoint = new Dictionary<int, DTMPoint>();
            var pointVertex = new Dictionary<DTMPoint, int>();
            foreach (var p in ordered)
            {
                // Points given a negative index are skipped and get no triangles.
                int v = mesh.Insert(p.X, p.Y);
                if (v < 0)
                {
                    continue;
                }
                // Several points can receive the same vertex; each still maps to it, but only the
                // first becomes the vertex's point, and the triangles are built from that one.
                pointVertex[p] = v;
                if (!vertexPoint.ContainsKey(v))
                {
                    vertexPoint.Add(v, p);
                }
            }
            // Position lookup lets a breakline end that is a different object at the same X and Y,
            // such as breakLineStart, still find its vertex; the first vertex at a position wins.
            var byPosition = new Dictionary<(double, double), int>();
            foreach (var pair in vertexPoint)
            {
                var key = (pair.Value.X, pair.Value.Y);
                if (!byPosition.ContainsKey(key))
                {
                    byPosition.Add(key, pair.Key);
                }
            }
            // Tries object identity first, then exact plan position; -1 when the point is null or
            // neither matches.
            int VertexOf(DTMPoint p)
            {
                if (p == null)
                {
                    return -1;
                }
                if (pointVertex.TryGetValue(p, out int v))
                {
                    return v;
                }
                return byPosition.TryGetValue((p.X, p.Y), out v) ? v : -1;
            }

            var segments = BreakLineSegments();
            if (breakLineStart != null && breakLineEnd != null)
            {
                segments.Add((breakLineStart, breakLineEnd));
            }
            foreach (var (s, e) in segments)
            {
                int vs = VertexOf(s), ve = VertexOf(e);
                // Segments with an end missing from the mesh, or whose two ends share one vertex,
                // are skipped.
                if (vs >= 0 && ve >= 0 && vs != ve)
                {
                    mesh.InsertSegment(vs, ve);
                }
            }

            var defaultSurface = GetSurface(1);
            // Triangle corners are vertex indices; vertexPoint maps each back to its model point.
            foreach (var tri in mesh.Triangles())
            {
                var a = vertexPoint[tri[0]];
                var b = vertexPoint[tri[1]];
                var c = vertexPoint[tri[2]];
                var surface = defaultSurface;
                if (oldTriangles != null)
                {
                    // A centroid outside every old triangle, or over one with no surface, keeps
                    // the default surface.
                    var old = oldTriangles.Find((a.X + b.X + c.X) / 3.0, (a.Y + b.Y + c.Y) / 3.0);
                    if (old?.Surface != null)
                    {
                        surface = old.Surface;
                    }
                }
                AttachTriangle(surface, a, b, c);
            }
        }

        /// <summary>
        /// Puts a point into the existing triangles (adding it to Points when missing): the triangle
        /// under it is split (or the two beside the edge it lies on), or, outside the triangles, it
        /// is joined to the boundary edges it can see; then edges are flipped until the triangles
        /// around it meet the Delaunay rule again. Breakline edges and edges between different
        /// surfaces are not flipped. A point already in triangles, or on an existing corner, is
        /// left as it is; a model without triangles is not triangulated here.
        /// </summary>
        public void InsertPointIntoTriangleModel(DTMPoint point)
        {
            if (point == null)
            {
                return;
            }
            // The point is added to Points even when the mesh is then left unchanged.
            if (!Points.Contains(point))
            {
                Points.Add(point);
            }
            // A point that already has triangles is already in the mesh, so nothing is done.
            if (point.Triangles.Count > 0 || Triangles.Count == 0)
            {
                return;
            }
            // Breaklines are stored both ways round, so an edge can be tested without knowing its
            // direction.
            var constraints = ConstraintSet();
            var created = new List<Triangle>();
            var host = FindTriangle(point.X, point.Y);
            if (host != null)
            {
                var corners = new[] { host.Point1, host.Point2, host.Point3 };
                double size = Math.Sqrt(Math.Abs(host.SignedArea2()));
                // Tolerance scales with the host's size, the square root of twice its area: a host
                // of area 50 gives size 10 and tolerance 1e-8; the 1e-6 floor stops tiny triangles
                // from giving a zero tolerance.
                double tolerance = Math.Max(size, 1e-6) * 1e-9;
                foreach (var c in corners)
                {
                    // Within tolerance of a corner the point would make degenerate triangles, so
                    // the mesh is left as it is.
                    if (Math.Abs(c.X - point.X) <= tolerance && Math.Abs(c.Y - point.Y) <= tolerance)
                    {
                        return;
                    }
                }
                DTMPoint edgeA = null, edgeB = null;
                for (int i = 0; i < 3; i++)
                {
                    var a = corners[i];
                    var b = corners[(i + 1) % 3];
                    // DistanceToLine counts only points whose foot falls strictly between a and b,
                    // so a point near a corner is not taken as lying on the edge.
                    if (DistanceToLine(a, b, point.X, point.Y) <= tolerance)
                    {
                        edgeA = a;
                        edgeB = b;
                        break;
                    }
                }
                var surface = host.Surface;
                // On an edge, the host and the triangle across that edge are each split in two,
                // each half keeping its old surface; splitting only the host would leave the
                // neighbour with a point lying on its edge.
                if (edgeA != null)
                {
                    var c = host.OtherPoint(edgeA, edgeB);
                    var other = Neighbour(host, edgeA, edgeB);
                    DetachTriangle(host);
                    created.Add(MakeTriangle(surface, edgeA, point, c));
                    created.Add(MakeTriangle(surface, point, edgeB, c));
                    if (other != null)
                    {
                        var d = other.OtherPoint(edgeA, edgeB);
                        var otherSurface = other.Surface;
                        DetachTriangle(other);
                        created.Add(MakeTriangle(otherSurface, edgeA, d, point));
                        created.Add(MakeTriangle(otherSurface, point, d, edgeB));
                    }
                    // If the split edge was a breakline, its two halves become constraints so that
                    // Legalize will not flip them away.
                    if (constraints.Contains((edgeA, edgeB)))
                    {
                        AddConstraint(constraints, edgeA, point);
                        AddConstraint(constraints, point, edgeB);
                    }
                }
                else
                {
                    // Strictly inside: the host is replaced by three triangles meeting at the
                    // point, all on the host's surface.
                    DetachTriangle(host);
                    created.Add(MakeTriangle(surface, corners[0], corners[1], point));
                    created.Add(MakeTriangle(surface, corners[1], corners[2], point));
                    created.Add(MakeTriangle(surface, corners[2], corners[0], point));
                }
            }
            else
            {
                // Outside the mesh the point is joined to the boundary edges it can see.
                created.AddRange(JoinToBoundary(point));
            }
            // Flipping starts from the new triangles only, since only edges around the point can
            // have stopped meeting the Delaunay rule.
            Legalize(point, created, constraints);
            // Breaklines through the point become edges again.
            foreach (var (a, b) in constraints.Where(c => c.Item1 == point).ToList())
            {
                // Because constraints hold both directions, the Item1 == point filter picks each
                // breakline ending at the point once, with b as its far end; b must have triangles
                // to be reached by flips.
                if (b.Triangles.Count > 0)
                {
                    EnforceSegment(point, b, constraints);
                }
            }
        }

        /// <summary>
        /// Takes a point out of the triangles (it stays in Points): its triangles are removed and
        /// the hole is filled again with Delaunay triangles of the surrounding points, on the
        /// surface most of the removed triangles had. At the edge of the model only the part of
        /// the hole inside the old outline is filled.
        /// </summary>
        public void RemovePointFromTriangleModel(DTMPoint point)
        {
            // A null point, or one in no triangle, leaves the mesh unchanged.
            if (point == null || point.Triangles.Count == 0)
            {
                return;
            }
            var fan = point.Triangles.Where(t => t.IsComplete).ToList();
            // The fill takes the surface most removed triangles had; ties go to the surface
            // grouping meets first, and with no surfaces at all surface 1 is used.
            var surface = fan.Where(t => t.Surface != null).GroupBy(t => t.Surface)
                .OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault() ?? GetSurface(1);
            var next = new Dictionary<DTMPoint, DTMPoint>();
            foreach (var t in fan)
            {
                DTMPoint a, b;
                // a and b are the two corners other than the point, taken in the triangle's corner
                // order after it.
                if (t.Point1 == point) { a = t.Point2; b = t.Point3; }
                else if (t.Point2 == point) { a = t.Point3; b = t.Point1; }
                else { a = t.Point1; b = t.Point2; }
                // The swap makes point, a, b anticlockwise, so next links each outer point to the
                // one after it going anticlockwise round the removed point.
                if (Orient(point, a, b) < 0)
                {
                    var swap = a;
                    a = b;
                    b = swap;
                }
                // Only the first link out of a point is kept.
                if (!next.ContainsKey(a))
                {
                    next.Add(a, b);
                }
            }
            // All triangles are detached, including incomplete ones left out of fan.
            foreach (var t in point.Triangles.ToList())
            {
                DetachTriangle(t);
            }
            // A point that no link reaches is where an open chain starts.
            var targets = new HashSet<DTMPoint>(next.Values);
            var visited = new HashSet<DTMPoint>();
            // Open chains (the point was on the model's edge) start where no edge ends.
            foreach (var start in next.Keys.Where(k => !targets.Contains(k)).ToList())
            {
                var chain = new List<DTMPoint>();
                var v = start;
                // The walk ends at a point with no link, where v becomes null, or at a point
                // already visited.
                while (v != null && visited.Add(v))
                {
                    chain.Add(v);
                    next.TryGetValue(v, out v);
                }
                // Stopping at an already visited point means the walk ran into an earlier chain;
                // that point is added so the chain ends there.
                if (v != null)
                {
                    chain.Add(v);
                }
                // true marks the polygon as open, so its first and last points are never ear tips
                // and no ear may cover the removed point.
                FillPolygon(chain, point, true, surface);
            }
            // Closed rings (the point was inside the model).
            foreach (var start in next.Keys.ToList())
            {
                // Points not reached from any chain start lie on closed rings round the point.
                if (visited.Contains(start))
                {
                    continue;
                }
                var ring = new List<DTMPoint>();
                var v = start;
                while (v != null && visited.Add(v))
                {
                    ring.Add(v);
                    next.TryGetValue(v, out v);
                }
                // A closed ring is filled as a whole polygon.
                FillPolygon(ring, point, false, surface);
            }
        }

        #region Helpers

        /// <summary>
        /// Fills an anticlockwise polygon (or, when open, the region between a chain and the removed
        /// point) by cutting off ears, preferring ears whose circumcircle holds no other vertex.
        /// </summary>
        private void FillPolygon(List<DTMPoint> polygon, DTMPoint removed, bool open, TriangleSurface surface)
        {
            // The copy is cut down, leaving the caller's list untouched.
            var poly = polygon.ToList();
            int guard = 0;
            while (poly.Count >= 3 && guard++ < 100000)
            {
                int n = poly.Count;
                int best = -1, fallback = -1;
                // For an open chain the two end points are never ear tips, so the chain's ends
                // stay in place until the last triangle.
                int first = open ? 1 : 0, last = open ? n - 2 : n - 1;
                for (int i = first; i <= last; i++)
                {
                    var prev = poly[(i - 1 + n) % n];
                    var cur = poly[i];
                    var nxt = poly[(i + 1) % n];
                    // Only convex corners, turning anticlockwise, can be ears; reflex and straight
                    // corners are skipped.
                    if (Orient(prev, cur, nxt) <= 0)
                    {
                        continue;
                    }
                    bool blocked = false;
                    bool delaunay = true;
                    foreach (var other in poly)
                    {
                        if (other == prev || other == cur || other == nxt)
                        {
                            continue;
                        }
                        // Any other polygon point in or on the ear would make the ear cross the
                        // outline, so the ear is refused.
                        if (InOrOnTriangle(prev, cur, nxt, other))
                        {
                            blocked = true;
                            break;
                        }
                        // A vertex inside the ear's circumcircle does not block the ear but marks
                        // it as not Delaunay.
                        if (InCircle(prev, cur, nxt, other))
                        {
                            delaunay = false;
                        }
                    }
                    if (!blocked && open && InOrOnTriangle(prev, cur, nxt, removed))
                    {
                        blocked = true;
                    }
                    if (blocked)
                    {
                        continue;
                    }
                    // The first valid ear is kept as a fallback, while the first Delaunay ear is
                    // taken at once.
                    if (fallback < 0)
                    {
                        fallback = i;
                    }
                    if (delaunay)
                    {
                        best = i;
                        break;
                    }
                }
                int pick = best >= 0 ? best : fallback;
                // With no ear left, the rest of the polygon stays unfilled.
                if (pick < 0)
                {
                    return;
                }
                // The ear becomes a triangle on the chosen surface and its tip is removed,
                // shrinking the polygon by one point per pass until fewer than three remain.
                AttachTriangle(surface, poly[(pick - 1 + n) % n], poly[pick], poly[(pick + 1) % n]);
                poly.RemoveAt(pick);
            }
        }

        /// <summary>Joins a point outside the triangles to the boundary edges that face it without crossing other edges.</summary>
        private List<Triangle> JoinToBoundary(DTMPoint point)
        {
            var created = new List<Triangle>();
            // edgeCount maps each undirected edge, keyed by KeyOf, to the first triangle that has
            // it; an edge seen twice goes into shared.
            var edgeCount = new Dictionary<(DTMPoint, DTMPoint), Triangle>();
            var shared = new HashSet<(DTMPoint, DTMPoint)>();
            foreach (var t in Triangles)
            {
                if (!t.IsComplete)
                {
                    continue;
                }
                foreach (var (a, b) in new[] { (t.Point1, t.Point2), (t.Point2, t.Point3), (t.Point3, t.Point1) })
                {
                    var key = KeyOf(a, b);
                    if (edgeCount.ContainsKey(key))
                    {
                        shared.Add(key);
                    }
                    else
                    {
                        edgeCount.Add(key, t);
                    }
                }
            }
            // Edges in only one triangle form the boundary of the mesh.
            var boundary = edgeCount.Where(e => !shared.Contains(e.Key)).ToList();
            var segments = boundary.Select(e => e.Key).ToList();
            var candidates = new List<(DTMPoint, DTMPoint, Triangle, double)>();
            foreach (var e in boundary)
            {
                var (a, b) = e.Key;
                var third = e.Value.OtherPoint(a, b);
                double sidePoint = Orient(a, b, point);
                double sideThird = Orient(a, b, third);
                double length = Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
                // An edge is usable only if the point lies strictly on the side away from the
                // triangle's third corner, farther than length·1e-9 from its line. For an edge
                // from (0,0) to (10,0) with the third corner above it, a point at (5,−3) gives
                // sidePoint −30, a distance of 3, so the edge faces the point.
                if (length == 0 || Math.Abs(sidePoint) / length <= length * 1e-9 || Math.Sign(sidePoint) == Math.Sign(sideThird))
                {
                    continue;
                }
                double mx = (a.X + b.X) / 2 - point.X, my = (a.Y + b.Y) / 2 - point.Y;
                candidates.Add((a, b, e.Value, mx * mx + my * my));
            }
            // The nearest edges by midpoint are joined first, so later candidates are tested
            // against the edges those made.
            foreach (var (a, b, t, _) in candidates.OrderBy(c => c.Item4))
            {
                double cx = (a.X + b.X + point.X) / 3.0, cy = (a.Y + b.Y + point.Y) / 3.0;
                if (FindTriangle(cx, cy) != null)
                {
                    continue;
                }
                bool crosses = false;
                foreach (var (s, e) in segments)
                {
                    // Neither new edge may cross a boundary edge or an earlier new edge; meeting
                    // at an end is allowed, since ProperCross needs a strict crossing.
                    if (ProperCross(point, a, s, e) || ProperCross(point, b, s, e))
                    {
                        crosses = true;
                        break;
                    }
                }
                if (crosses)
                {
                    continue;
                }
                // The new triangle takes the surface of the boundary triangle it joins.
                created.Add(MakeTriangle(t.Surface, a, b, point));
                // The new edges are recorded so later candidates cannot cross them.
                segments.Add((point, a));
                segments.Add((point, b));
            }
            return created;
        }

        /// <summary>
        /// Makes a-b a triangle edge by flipping the edges that cross it (within one surface),
        /// as long as no other breakline is in the way.
        /// </summary>
        private void EnforceSegment(DTMPoint a, DTMPoint b, HashSet<(DTMPoint, DTMPoint)> constraints)
        {
            // The box of a-b limits the search to triangles whose boxes overlap it.
            double x0 = Math.Min(a.X, b.X), x1 = Math.Max(a.X, b.X);
            double y0 = Math.Min(a.Y, b.Y), y1 = Math.Max(a.Y, b.Y);
            // One flip per round, then the search starts again, for at most 10000 rounds.
            for (int round = 0; round < 10000; round++)
            {
                // Done once some triangle at a also has b, meaning a-b is already an edge.
                if (a.Triangles.Any(t => t.HasPoint(b)))
                {
                    return;
                }
                bool flipped = false;
                var candidates = Triangles.Where(t => t.IsComplete &&
                    Math.Max(t.Point1.X, Math.Max(t.Point2.X, t.Point3.X)) >= x0 && Math.Min(t.Point1.X, Math.Min(t.Point2.X, t.Point3.X)) <= x1 &&
                    Math.Max(t.Point1.Y, Math.Max(t.Point2.Y, t.Point3.Y)) >= y0 && Math.Min(t.Point1.Y, Math.Min(t.Point2.Y, t.Point3.Y)) <= y1).ToList();
                foreach (var t in candidates)
                {
                    foreach (var (u, v) in new[] { (t.Point1, t.Point2), (t.Point2, t.Point3), (t.Point3, t.Point1) })
                    {
                        // Edges touching a or b cannot cross a-b strictly and are passed over.
                        if (u == a || u == b || v == a || v == b || !ProperCross(a, b, u, v))
                        {
                            continue;
                        }
                        // A breakline crossing a-b cannot be flipped away, so the segment is given
                        // up.
                        if (constraints.Contains((u, v)))
                        {
                            return;
                        }
                        var s = Neighbour(t, u, v);
                        // Flips stay within one surface, so edges on a surface outline or on the
                        // mesh border are left as they are.
                        if (s == null || s.Surface != t.Surface)
                        {
                            continue;
                        }
                        var w1 = t.OtherPoint(u, v);
                        var w2 = s.OtherPoint(u, v);
                        double su = Orient(w1, w2, u), sv = Orient(w1, w2, v);
                        // The flip is valid only when the two triangles form a convex
                        // quadrilateral, with u and v on opposite sides of the new diagonal w1-w2.
                        if (!((su > 0 && sv < 0) || (su < 0 && sv > 0)))
                        {
                            continue;
                        }
                        var surface = t.Surface;
                        DetachTriangle(t);
                        DetachTriangle(s);
                        // The new diagonal w1-w2 replaces u-v; MakeTriangle puts each new triangle
                        // anticlockwise.
                        MakeTriangle(surface, w1, u, w2);
                        MakeTriangle(surface, w1, w2, v);
                        flipped = true;
                        break;
                    }
                    if (flipped)
                    {
                        break;
                    }
                }
                // No crossing edge could be flipped, so a-b stays missing.
                if (!flipped)
                {
                    return;
                }
            }
        }

        /// <summary>Lawson flips around a new point, keeping breakline edges and surface boundaries.</summary>
        private void Legalize(DTMPoint point, List<Triangle> start, HashSet<(DTMPoint, DTMPoint)> constraints)
        {
            // Starts from the triangles made round the point; each flip pushes its two new
            // triangles, both of which have the point.
            var stack = new Stack<Triangle>(start);
            int guard = 0;
            while (stack.Count > 0 && guard++ < 1000000)
            {
                var t = stack.Pop();
                // Triangles already replaced by a flip can still be on the stack; this test skips
                // them.
                if (!t.HasPoint(point) || !point.Triangles.Contains(t))
                {
                    continue;
                }
                // a and b are the corners other than the point, so a-b is the edge opposite it,
                // the only edge here that can need a flip.
                var a = t.Point1 == point ? t.Point2 : t.Point1;
                var b = t.OtherPoint(point, a);
                if (constraints.Contains((a, b)))
                {
                    continue;
                }
                var u = Neighbour(t, a, b);
                // Border edges and edges between two surfaces are not flipped, which keeps surface
                // outlines where they are.
                if (u == null || u.Surface != t.Surface)
                {
                    continue;
                }
                var w = u.OtherPoint(a, b);
                // The quadrilateral must be convex for the flip.
                if (Math.Sign(Orient(a, b, point)) == Math.Sign(Orient(a, b, w)) ||
                    Math.Sign(Orient(point, w, a)) == Math.Sign(Orient(point, w, b)))
                {
                    continue;
                }
                // Flip only when w lies inside the circle through the point, a and b;
                // near-cocircular cases fall within InCircle's tolerance and are left, which stops
                // endless flipping.
                if (!InCircle(point, a, b, w))
                {
                    continue;
                }
                var surface = t.Surface;
                DetachTriangle(t);
                DetachTriangle(u);
                // Both new triangles are pushed so that their edges opposite the point are tested
                // in turn.
                stack.Push(MakeTriangle(surface, point, a, w));
                stack.Push(MakeTriangle(surface, point, w, b));
            }
        }

        /// <summary>The breakline segments as point pairs, both ways round.</summary>
        private HashSet<(DTMPoint, DTMPoint)> ConstraintSet()
        {
            // Built afresh from BreakLineSegments on every call.
            var set = new HashSet<(DTMPoint, DTMPoint)>();
            foreach (var (a, b) in BreakLineSegments())
            {
                AddConstraint(set, a, b);
            }
            return set;
        }

        /// <summary>
        /// Both directions are stored so a lookup works with the edge's ends in either order.
        /// </summary>
        private static void AddConstraint(HashSet<(DTMPoint, DTMPoint)> set, DTMPoint a, DTMPoint b)
        {
            set.Add((a, b));
            set.Add((b, a));
        }

        /// <summary>
        /// Orders the two ends by identity hash so both directions of an edge give the same key;
        /// equal hashes fall back to ordering by X, then Y.
        /// </summary>
        private static (DTMPoint, DTMPoint) KeyOf(DTMPoint a, DTMPoint b)
        {
            int ha = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a);
            int hb = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
            if (ha != hb)
            {
                return ha < hb ? (a, b) : (b, a);
            }
            return a.X < b.X || (a.X == b.X && a.Y <= b.Y) ? (a, b) : (b, a);
        }

        /// <summary>The other triangle that has the edge a-b.</summary>
        private static Triangle Neighbour(Triangle t, DTMPoint a, DTMPoint b)
        {
            // Returns the first other triangle at a that also has b; null when there is none, as
            // on the mesh border.
            foreach (var s in a.Triangles)
            {
                if (s != t && s.HasPoint(b))
                {
                    return s;
                }
            }
            return null;
        }

        /// <summary>A model triangle with its corners put anticlockwise.</summary>
        private Triangle MakeTriangle(TriangleSurface surface, DTMPoint a, DTMPoint b, DTMPoint c)
        {
            // Swapping b and c turns a clockwise order anticlockwise; collinear corners are kept
            // as given.
            if (Orient(a, b, c) < 0)
            {
                var swap = b;
                b = c;
                c = swap;
            }
            return AttachTriangle(surface, a, b, c);
        }

        /// <summary>
        /// Twice the signed area of a, b, c, positive when c lies left of the direction from a to
        /// b; for (0,0), (1,0), (0,1) it is 1.
        /// </summary>
        internal static double Orient(Point2D a, Point2D b, Point2D c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        private static double DistanceToLine(Point2D a, Point2D b, double x, double y)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
            {
                return double.MaxValue;
            }
            // s is the projection of (x, y) on a to b as a fraction of the length; for a = (0,0),
            // b = (10,0) and the point (4, 0.001), s = 0.4 and the distance is 0.001.
            double s = ((x - a.X) * dx + (y - a.Y) * dy) / (length * length);
            // Only feet strictly between a and b count; otherwise MaxValue is returned, so no
            // tolerance test can pass.
            if (s <= 0 || s >= 1)
            {
                return double.MaxValue;
            }
            return Math.Abs(dx * (y - a.Y) - dy * (x - a.X)) / length;
        }

        /// <summary>True when d lies strictly inside the circle through a, b, c (in either order).</summary>
        private static bool InCircle(Point2D a, Point2D b, Point2D c, Point2D d)
        {
            // Making a, b, c anticlockwise fixes the determinant's sign, so a positive value
            // always means inside.
            if (Orient(a, b, c) < 0)
            {
                var swap = b;
                b = c;
                c = swap;
            }
            double adx = a.X - d.X, ady = a.Y - d.Y;
            double bdx = b.X - d.X, bdy = b.Y - d.Y;
            double cdx = c.X - d.X, cdy = c.Y - d.Y;
            double ad = adx * adx + ady * ady, bd = bdx * bdx + bdy * bdy, cd = cdx * cdx + cdy * cdy;
            double det = adx * (bdy * cd - bd * cdy) - ady * (bdx * cd - bd * cdx) + ad * (bdx * cdy - bdy * cdx);
            double scale = (ad + bd + cd);
            // The threshold grows with the squared distances, so cocircular points such as the
            // four corners of a unit square give det 0 and do not count as inside.
            return det > 1e-12 * scale * scale;
        }

        private static bool InOrOnTriangle(Point2D a, Point2D b, Point2D c, Point2D p)
        {
            // Multiplying by the orientation sign accepts either corner order, and the area-scaled
            // tolerance counts a point on an edge as inside.
            double area = Math.Abs(Orient(a, b, c));
            double tolerance = 1e-12 * area;
            double s = Math.Sign(Orient(a, b, c));
            return s * Orient(a, b, p) >= -tolerance && s * Orient(b, c, p) >= -tolerance && s * Orient(c, a, p) >= -tolerance;
        }

        private static bool ProperCross(Point2D p1, Point2D p2, Point2D q1, Point2D q2)
        {
            double d1 = Orient(p1, p2, q1), d2 = Orient(p1, p2, q2);
            double d3 = Orient(q1, q2, p1), d4 = Orient(q1, q2, p2);
            // True only for a strict crossing, with each segment's ends on opposite sides of the
            // other, so shared ends, touching and collinear overlap give false.
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        #endregion
    }

    /// <summary>Uniform grid over triangles for plan look-ups.</summary>
    internal class TriangleGrid
    {
        /// <summary>
        /// Maps a cell index to the triangles whose bounding boxes touch that cell; one triangle
        /// can be listed in many cells.
        /// </summary>
        private readonly Dictionary<(int, int), List<Triangle>> cells = new Dictionary<(int, int), List<Triangle>>();
        private readonly double minX, minY, size;
        /// <summary>
        /// Highest cell indices; Cell clamps to these so no box falls outside the grid.
        /// </summary>
        private readonly int maxI, maxJ;

        public TriangleGrid(IEnumerable<Triangle> triangles)
        {
            // Null and incomplete triangles are left out; with none left the grid is empty, so
            // Find returns null and Candidates yields nothing.
            var list = triangles.Where(t => t != null && t.IsComplete).ToList();
            if (list.Count == 0)
            {
                size = 1;
                return;
            }
            minX = list.Min(t => Math.Min(t.Point1.X, Math.Min(t.Point2.X, t.Point3.X)));
            minY = list.Min(t => Math.Min(t.Point1.Y, Math.Min(t.Point2.Y, t.Point3.Y)));
            double maxX = list.Max(t => Math.Max(t.Point1.X, Math.Max(t.Point2.X, t.Point3.X)));
            double maxY = list.Max(t => Math.Max(t.Point1.Y, Math.Max(t.Point2.Y, t.Point3.Y)));
            // About sqrt(n) cells per side: 100 triangles over a 50 by 20 extent give size 5, maxI
            // 10 and maxJ 4. The 1e-6 floor keeps a point-sized extent from giving size 0.
            size = Math.Max(Math.Max(maxX - minX, maxY - minY), 1e-6) / Math.Max(1.0, Math.Sqrt(list.Count));
            maxI = (int)Math.Floor((maxX - minX) / size);
            maxJ = (int)Math.Floor((maxY - minY) / size);
            foreach (var t in list)
            {
                // Each triangle is listed in every cell its bounding box touches.
                var (x0, y0, x1, y1) = Range(Math.Min(t.Point1.X, Math.Min(t.Point2.X, t.Point3.X)), Math.Min(t.Point1.Y, Math.Min(t.Point2.Y, t.Point3.Y)),
                    Math.Max(t.Point1.X, Math.Max(t.Point2.X, t.Point3.X)), Math.Max(t.Point1.Y, Math.Max(t.Point2.Y, t.Point3.Y)));
                for (int i = x0; i <= x1; i++)
                {
                    for (int j = y0; j <= y1; j++)
                    {
                        if (!cells.TryGetValue((i, j), out var cell))
                        {
                            cell = new List<Triangle>();
                            cells.Add((i, j), cell);
                        }
                        cell.Add(t);
                    }
                }
            }
        }

        private (int, int, int, int) Range(double x0, double y0, double x1, double y1)
        {
            return (Cell(x0 - minX, maxI), Cell(y0 - minY, maxJ), Cell(x1 - minX, maxI), Cell(y1 - minY, maxJ));
        }

        private int Cell(double offset, int max)
        {
            double c = Math.Floor(offset / size);
            // Clamped to 0..max, so offsets beyond the extent land in the edge cells.
            return c < 0 ? 0 : c > max ? max : (int)c;
        }

        /// <summary>A triangle containing (x, y), or null.</summary>
        public Triangle Find(double x, double y)
        {
            // Unlike Range, this index is not clamped: a position whose index lies outside the
            // grid has no cell and gives null, and only triangles in its own cell are tested.
            var key = ((int)Math.Floor((x - minX) / size), (int)Math.Floor((y - minY) / size));
            if (cells.TryGetValue(key, out var cell))
            {
                foreach (var t in cell)
                {
                    if (t.Contains(x, y))
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        /// <summary>Triangles whose boxes may overlap the given box (each once).</summary>
        public IEnumerable<Triangle> Candidates(double x0, double y0, double x1, double y1)
        {
            // seen stops a triangle listed in several cells from being yielded twice.
            var seen = new HashSet<Triangle>();
            var (i0, j0, i1, j1) = Range(x0, y0, x1, y1);
            for (int i = i0; i <= i1; i++)
            {
                for (int j = j0; j <= j1; j++)
                {
                    if (cells.TryGetValue((i, j), out var cell))
                    {
                        foreach (var t in cell)
                        {
                            if (seen.Add(t))
                            {
                                yield return t;
                            }
                        }
                    }
                }
            }
        }
    }
}
