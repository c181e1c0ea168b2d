using System;
using System.Collections.Generic;

namespace BELMETO.Models
{
    /// <summary>
    /// Constrained Delaunay triangulation in the plan: points are inserted one by one inside a
    /// large enclosing triangle and the Delaunay rule is restored by edge flips (Lawson); segments
    /// are then forced in by flipping away the edges that cross them (Sloan) and marked so that no
    /// later flip removes them. Coordinates are shifted to a local origin for precision.
    /// </summary>
    internal class DelaunayMesh
    {
        private readonly List<double> xs = new List<double>();
        private readonly List<double> ys = new List<double>();
        private readonly List<int> vertTri = new List<int>();
        // Three vertex indices per triangle, anticlockwise; neighbour i is across the edge opposite vertex i.
        private readonly List<int> tv = new List<int>();
        private readonly List<int> tn = new List<int>();
        private readonly List<bool> dead = new List<bool>();
        private readonly HashSet<long> constrained = new HashSet<long>();
        private readonly double originX, originY, tolerance;
        private int lastTri;

        /// <summary>Index of the first real vertex (0-2 are the enclosing triangle).</summary>
        public const int FirstVertex = 3;

        public DelaunayMesh(double minX, double minY, double maxX, double maxY)
        {
            originX = (minX + maxX) / 2.0;
            originY = (minY + maxY) / 2.0;
            double size = Math.Max(Math.Max(maxX - minX, maxY - minY), 1.0);
            tolerance = size * 1e-10;
            double big = size * 1e4;
            AddVertex(-big, -big);
            AddVertex(big, -big);
            AddVertex(0, big);
            NewTriangle(0, 1, 2, -1, -1, -1);
        }

        public int VertexCount
        {
            get { return xs.Count; }
        }

        /// <summary>Inserts a point; returns its vertex index, or that of an existing vertex at the same position.</summary>
        public int Insert(double x, double y)
        {
            x -= originX;
            y -= originY;
            int t = Locate(x, y);
            if (t < 0)
            {
                return -1;
            }
            // Same position as a corner: no new vertex.
            for (int i = 0; i < 3; i++)
            {
                int v = tv[3 * t + i];
                if (Math.Abs(xs[v] - x) <= tolerance && Math.Abs(ys[v] - y) <= tolerance)
                {
                    return v;
                }
            }
            int p = AddVertex(x, y);
            int onEdge = -1;
            for (int i = 0; i < 3; i++)
            {
                int a = tv[3 * t + (i + 1) % 3], b = tv[3 * t + (i + 2) % 3];
                if (OnSegmentLine(a, b, p))
                {
                    onEdge = i;
                    break;
                }
            }
            var stack = new Stack<int>();
            if (onEdge >= 0 && tn[3 * t + onEdge] >= 0)
            {
                SplitEdge(t, onEdge, p, stack);
            }
            else
            {
                SplitTriangle(t, p, stack);
            }
            Legalize(p, stack);
            return p;
        }

        /// <summary>
        /// Forces the segment between two vertices to be an edge and keeps it from being flipped.
        /// Vertices lying on the segment split it. A segment that would cross an earlier forced
        /// segment is left out; returns false then.
        /// </summary>
        public bool InsertSegment(int a, int b)
        {
            return InsertSegment(a, b, 0);
        }

        /// <summary>The finished triangles (vertex indices, anticlockwise), without the enclosing triangle.</summary>
        public List<int[]> Triangles()
        {
            var result = new List<int[]>();
            for (int t = 0; t < dead.Count; t++)
            {
                if (dead[t])
                {
                    continue;
                }
                int a = tv[3 * t], b = tv[3 * t + 1], c = tv[3 * t + 2];
                if (a < FirstVertex || b < FirstVertex || c < FirstVertex)
                {
                    continue;
                }
                result.Add(new[] { a, b, c });
            }
            return result;
        }

        #region Building blocks

        private int AddVertex(double x, double y)
        {
            xs.Add(x);
            ys.Add(y);
            vertTri.Add(-1);
            return xs.Count - 1;
        }

        private int NewTriangle(int a, int b, int c, int na, int nb, int nc)
        {
            int t = dead.Count;
            tv.Add(a); tv.Add(b); tv.Add(c);
            tn.Add(na); tn.Add(nb); tn.Add(nc);
            dead.Add(false);
            vertTri[a] = t; vertTri[b] = t; vertTri[c] = t;
            return t;
        }

        private void SetTriangle(int t, int a, int b, int c, int na, int nb, int nc)
        {
            tv[3 * t] = a; tv[3 * t + 1] = b; tv[3 * t + 2] = c;
            tn[3 * t] = na; tn[3 * t + 1] = nb; tn[3 * t + 2] = nc;
            vertTri[a] = t; vertTri[b] = t; vertTri[c] = t;
        }

        private void ReplaceNeighbour(int t, int oldN, int newN)
        {
            if (t < 0)
            {
                return;
            }
            for (int i = 0; i < 3; i++)
            {
                if (tn[3 * t + i] == oldN)
                {
                    tn[3 * t + i] = newN;
                    return;
                }
            }
        }

        private int IndexOf(int t, int v)
        {
            for (int i = 0; i < 3; i++)
            {
                if (tv[3 * t + i] == v)
                {
                    return i;
                }
            }
            return -1;
        }

        private static long Key(int a, int b)
        {
            return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
        }

        private double Orient(int a, int b, int c)
        {
            return (xs[b] - xs[a]) * (ys[c] - ys[a]) - (ys[b] - ys[a]) * (xs[c] - xs[a]);
        }

        private double Orient(int a, int b, double x, double y)
        {
            return (xs[b] - xs[a]) * (y - ys[a]) - (ys[b] - ys[a]) * (x - xs[a]);
        }

        /// <summary>True when c lies on the line a-b (within tolerance) and between a and b.</summary>
        private bool OnSegmentLine(int a, int b, int c)
        {
            double dx = xs[b] - xs[a], dy = ys[b] - ys[a];
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
            {
                return false;
            }
            double distance = Math.Abs(Orient(a, b, c)) / length;
            if (distance > tolerance)
            {
                return false;
            }
            double s = ((xs[c] - xs[a]) * dx + (ys[c] - ys[a]) * dy) / (length * length);
            return s > 0 && s < 1;
        }

        /// <summary>True when d lies inside the circle through a, b, c (anticlockwise).</summary>
        private bool InCircle(int a, int b, int c, int d)
        {
            double adx = xs[a] - xs[d], ady = ys[a] - ys[d];
            double bdx = xs[b] - xs[d], bdy = ys[b] - ys[d];
            double cdx = xs[c] - xs[d], cdy = ys[c] - ys[d];
            double ad = adx * adx + ady * ady, bd = bdx * bdx + bdy * bdy, cd = cdx * cdx + cdy * cdy;
            double det = adx * (bdy * cd - bd * cdy) - ady * (bdx * cd - bd * cdx) + ad * (bdx * cdy - bdy * cdx);
            return det > 0;
        }

        /// <summary>Walks from the last triangle to the one containing (x, y).</summary>
        private int Locate(double x, double y)
        {
            int t = lastTri >= 0 && lastTri < dead.Count && !dead[lastTri] ? lastTri : LiveTriangle();
            int steps = 0, limit = dead.Count * 3 + 10;
            int turn = 0;
            while (t >= 0 && steps++ < limit)
            {
                int moved = -1;
                for (int k = 0; k < 3; k++)
                {
                    int i = (k + turn) % 3;
                    int a = tv[3 * t + (i + 1) % 3], b = tv[3 * t + (i + 2) % 3];
                    if (Orient(a, b, x, y) < 0 && tn[3 * t + i] >= 0)
                    {
                        moved = tn[3 * t + i];
                        break;
                    }
                }
                if (moved < 0)
                {
                    lastTri = t;
                    return t;
                }
                t = moved;
                turn = (turn + 1) % 3;
            }
            // Fallback: search every triangle.
            for (int s = 0; s < dead.Count; s++)
            {
                if (dead[s])
                {
                    continue;
                }
                bool inside = true;
                for (int i = 0; i < 3 && inside; i++)
                {
                    int a = tv[3 * s + (i + 1) % 3], b = tv[3 * s + (i + 2) % 3];
                    inside = Orient(a, b, x, y) >= 0;
                }
                if (inside)
                {
                    lastTri = s;
                    return s;
                }
            }
            return -1;
        }

        private int LiveTriangle()
        {
            for (int t = dead.Count - 1; t >= 0; t--)
            {
                if (!dead[t])
                {
                    return t;
                }
            }
            return -1;
        }

        private void SplitTriangle(int t, int p, Stack<int> stack)
        {
            int a = tv[3 * t], b = tv[3 * t + 1], c = tv[3 * t + 2];
            int na = tn[3 * t], nb = tn[3 * t + 1], nc = tn[3 * t + 2];
            int t1 = NewTriangle(p, b, c, na, -1, -1);
            int t2 = NewTriangle(p, c, a, nb, -1, -1);
            // t becomes (p, a, b)
            SetTriangle(t, p, a, b, nc, t1, t2);
            tn[3 * t1 + 1] = t2; tn[3 * t1 + 2] = t;
            tn[3 * t2 + 1] = t; tn[3 * t2 + 2] = t1;
            ReplaceNeighbour(na, t, t1);
            ReplaceNeighbour(nb, t, t2);
            stack.Push(t); stack.Push(t1); stack.Push(t2);
            lastTri = t;
        }

        /// <summary>Splits the edge opposite corner i of t (and the neighbour across it) at p.</summary>
        private void SplitEdge(int t, int i, int p, Stack<int> stack)
        {
            int a = tv[3 * t + i], b = tv[3 * t + (i + 1) % 3], c = tv[3 * t + (i + 2) % 3];
            int nab = tn[3 * t + (i + 2) % 3], nca = tn[3 * t + (i + 1) % 3];
            int u = tn[3 * t + i];
            // u is (c, b, d) rotated: d is the corner of u not on the edge.
            int d = -1;
            for (int k = 0; k < 3; k++)
            {
                int v = tv[3 * u + k];
                if (v != b && v != c)
                {
                    d = v;
                }
            }
            int ncd = -1, ndb = -1;
            for (int k = 0; k < 3; k++)
            {
                int opposite = tv[3 * u + k];
                if (opposite == b) ncd = tn[3 * u + k];
                if (opposite == c) ndb = tn[3 * u + k];
            }
            bool wasConstrained = constrained.Remove(Key(b, c));
            // t: (a, b, p), t1: (a, p, c), u: (d, c, p), u1: (d, p, b)
            int t1 = NewTriangle(a, p, c, -1, -1, -1);
            int u1 = NewTriangle(d, p, b, -1, -1, -1);
            SetTriangle(t, a, b, p, u1, t1, nab);
            SetTriangle(t1, a, p, c, u, nca, t);
            SetTriangle(u, d, c, p, t1, u1, ncd);
            SetTriangle(u1, d, p, b, t, ndb, u);
            ReplaceNeighbour(nca, t, t1);
            ReplaceNeighbour(ndb, u, u1);
            if (wasConstrained)
            {
                constrained.Add(Key(b, p));
                constrained.Add(Key(p, c));
            }
            stack.Push(t); stack.Push(t1); stack.Push(u); stack.Push(u1);
            lastTri = t;
        }

        /// <summary>Restores the Delaunay rule around the new vertex p by flipping.</summary>
        private void Legalize(int p, Stack<int> stack)
        {
            int guard = 0;
            while (stack.Count > 0 && guard++ < 10000000)
            {
                int t = stack.Pop();
                if (dead[t])
                {
                    continue;
                }
                int i = IndexOf(t, p);
                if (i < 0)
                {
                    continue;
                }
                int u = tn[3 * t + i];
                if (u < 0)
                {
                    continue;
                }
                int a = tv[3 * t + (i + 1) % 3], b = tv[3 * t + (i + 2) % 3];
                if (constrained.Contains(Key(a, b)))
                {
                    continue;
                }
                int w = -1;
                for (int k = 0; k < 3; k++)
                {
                    int v = tv[3 * u + k];
                    if (v != a && v != b) w = v;
                }
                if (InCircle(p, a, b, w))
                {
                    Flip(t, i);
                    stack.Push(t);
                    stack.Push(u);
                }
            }
        }

        /// <summary>
        /// Flips the edge opposite corner i of t. t = (v, a, b) and its neighbour u = (b, a, w)
        /// become t = (v, a, w) and u = (v, w, b).
        /// </summary>
        private void Flip(int t, int i)
        {
            int v = tv[3 * t + i], a = tv[3 * t + (i + 1) % 3], b = tv[3 * t + (i + 2) % 3];
            int u = tn[3 * t + i];
            int tOppA = tn[3 * t + (i + 1) % 3]; // edge (b, v)
            int tOppB = tn[3 * t + (i + 2) % 3]; // edge (v, a)
            int w = -1, uOppA = -1, uOppB = -1;
            for (int k = 0; k < 3; k++)
            {
                int x = tv[3 * u + k];
                if (x != a && x != b) w = x;
                if (x == a) uOppA = tn[3 * u + k]; // edge (w, b)
                if (x == b) uOppB = tn[3 * u + k]; // edge (a, w)
            }
            SetTriangle(t, v, a, w, uOppB, u, tOppB);
            SetTriangle(u, v, w, b, uOppA, tOppA, t);
            ReplaceNeighbour(uOppB, u, t);
            ReplaceNeighbour(tOppA, t, u);
        }

        /// <summary>The live triangle that has the edge a-b, with the index of the corner opposite it.</summary>
        private bool FindEdge(int a, int b, out int t, out int i)
        {
            foreach (var s in TrianglesAround(a))
            {
                int j = IndexOf(s, b);
                if (j >= 0)
                {
                    t = s;
                    int k = IndexOf(s, a);
                    i = 3 - j - k;
                    return true;
                }
            }
            t = -1;
            i = -1;
            return false;
        }

        private List<int> TrianglesAround(int v)
        {
            var result = new List<int>();
            int start = vertTri[v];
            if (start < 0 || dead[start] || IndexOf(start, v) < 0)
            {
                for (int s = 0; s < dead.Count; s++)
                {
                    if (!dead[s] && IndexOf(s, v) >= 0)
                    {
                        start = s;
                        break;
                    }
                }
                if (start < 0)
                {
                    return result;
                }
                vertTri[v] = start;
            }
            int t = start;
            // Anticlockwise around v: from (v, x, y) cross the edge (v, y), opposite x.
            do
            {
                result.Add(t);
                int i = IndexOf(t, v);
                int next = tn[3 * t + (i + 1) % 3];
                if (next < 0)
                {
                    break;
                }
                t = next;
            } while (t != start && result.Count < 100000);
            if (t == start)
            {
                return result;
            }
            // Open fan: walk the other way as well.
            t = start;
            while (true)
            {
                int i = IndexOf(t, v);
                int prev = tn[3 * t + (i + 2) % 3];
                if (prev < 0 || result.Contains(prev))
                {
                    break;
                }
                result.Add(prev);
                t = prev;
            }
            return result;
        }

        /// <summary>True when segments p1-p2 and q1-q2 cross at a point inside both.</summary>
        private bool ProperCross(int p1, int p2, int q1, int q2)
        {
            double d1 = Orient(p1, p2, q1), d2 = Orient(p1, p2, q2);
            double d3 = Orient(q1, q2, p1), d4 = Orient(q1, q2, p2);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        private bool InsertSegment(int a, int b, int depth)
        {
            if (a == b || a < FirstVertex || b < FirstVertex || depth > 1000)
            {
                return false;
            }
            if (FindEdge(a, b, out _, out _))
            {
                constrained.Add(Key(a, b));
                return true;
            }
            // A vertex lying on the segment splits it.
            foreach (var t in TrianglesAround(a))
            {
                for (int k = 0; k < 3; k++)
                {
                    int c = tv[3 * t + k];
                    if (c != a && c != b && c >= FirstVertex && OnSegmentLine(a, b, c))
                    {
                        return InsertSegment(a, c, depth + 1) & InsertSegment(c, b, depth + 1);
                    }
                }
            }
            // Collect the edges the segment crosses, walking from a to b.
            var crossing = new List<(int, int)>();
            int current = -1, left = -1, right = -1;
            foreach (var t in TrianglesAround(a))
            {
                int i = IndexOf(t, a);
                int c = tv[3 * t + (i + 1) % 3], d = tv[3 * t + (i + 2) % 3];
                if (Orient(a, c, b) > 0 && Orient(a, d, b) < 0)
                {
                    current = t;
                    right = c;
                    left = d;
                    break;
                }
            }
            if (current < 0)
            {
                return false;
            }
            int steps = 0;
            while (steps++ < 1000000)
            {
                if (constrained.Contains(Key(left, right)))
                {
                    return false;
                }
                crossing.Add((left, right));
                int next = -1;
                for (int k = 0; k < 3; k++)
                {
                    int corner = tv[3 * current + k];
                    if (corner != left && corner != right)
                    {
                        next = tn[3 * current + k];
                    }
                }
                if (next < 0)
                {
                    return false;
                }
                int e = -1;
                for (int k = 0; k < 3; k++)
                {
                    int corner = tv[3 * next + k];
                    if (corner != left && corner != right) e = corner;
                }
                if (e == b)
                {
                    break;
                }
                if (OnSegmentLine(a, b, e))
                {
                    return InsertSegment(a, e, depth + 1) & InsertSegment(e, b, depth + 1);
                }
                if (Orient(a, b, e) > 0)
                {
                    left = e;
                }
                else
                {
                    right = e;
                }
                current = next;
            }
            // Sloan: flip crossing edges of convex quadrilaterals until none crosses the segment.
            var queue = new Queue<(int, int)>(crossing);
            var created = new List<(int, int)>();
            int guard = 0, limit = crossing.Count * crossing.Count * 4 + 1000;
            while (queue.Count > 0 && guard++ < limit)
            {
                var (k, l) = queue.Dequeue();
                if (!FindEdge(k, l, out int t, out int i))
                {
                    continue;
                }
                int u = tn[3 * t + i];
                if (u < 0)
                {
                    continue;
                }
                int v = tv[3 * t + i];
                int ea = tv[3 * t + (i + 1) % 3], eb = tv[3 * t + (i + 2) % 3];
                int w = -1;
                for (int m = 0; m < 3; m++)
                {
                    int x = tv[3 * u + m];
                    if (x != ea && x != eb) w = x;
                }
                // Convex quadrilateral v, ea, w, eb: the diagonal v-w must separate ea and eb.
                bool convex = Orient(v, w, ea) < 0 && Orient(v, w, eb) > 0;
                if (!convex)
                {
                    queue.Enqueue((k, l));
                    continue;
                }
                Flip(t, i);
                if (v != a && v != b && w != a && w != b && ProperCross(a, b, v, w))
                {
                    queue.Enqueue((v, w));
                }
                else
                {
                    created.Add((v, w));
                }
            }
            if (!FindEdge(a, b, out _, out _))
            {
                return false;
            }
            constrained.Add(Key(a, b));
            // Restore the Delaunay rule on the new edges (never flipping forced ones).
            bool changed = true;
            int rounds = 0;
            while (changed && rounds++ < 1000)
            {
                changed = false;
                for (int n = 0; n < created.Count; n++)
                {
                    var (k, l) = created[n];
                    if (constrained.Contains(Key(k, l)) || !FindEdge(k, l, out int t, out int i))
                    {
                        continue;
                    }
                    int u = tn[3 * t + i];
                    if (u < 0)
                    {
                        continue;
                    }
                    int v = tv[3 * t + i];
                    int ea = tv[3 * t + (i + 1) % 3], eb = tv[3 * t + (i + 2) % 3];
                    int w = -1;
                    for (int m = 0; m < 3; m++)
                    {
                        int x = tv[3 * u + m];
                        if (x != ea && x != eb) w = x;
                    }
                    if (InCircle(v, ea, eb, w) && Orient(v, w, ea) < 0 && Orient(v, w, eb) > 0)
                    {
                        Flip(t, i);
                        created[n] = (v, w);
                        changed = true;
                    }
                }
            }
            return true;
        }

        #endregion
    }
}
