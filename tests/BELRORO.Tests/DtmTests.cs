/*
 * Exercises DTM triangulation, breaklines, point insertion and removal, volume calculation and
 * model merging through xUnit facts. Each fact builds points with SquareModel, Plane or a local
 * builder, calls TriangulateModel or another DTM method, and then checks the result with shared
 * helpers. Orient gives the signed area, Crosses finds proper segment crossings,
 * AssertValidTriangulation checks coverage and adjacency, and AssertDelaunay checks the
 * empty-circumcircle rule. The helpers read only Triangles, Points and each point's Triangles
 * list, so they can be run again after any mutating call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELMETO.Maths;
using BELMETO.Models;
using Xunit;

namespace BELRORO.Tests
{
    public class DtmTests
    {
        // A 10 x 10 square with interior points at fixed pseudo-random places (no three hull points in line).
        private static DTM SquareModel(int interior, int seed = 7)
        {
            var dtm = new DTM();
            dtm.Points.Add(new DTMPoint(0, 0, 0));
            dtm.Points.Add(new DTMPoint(10, 0, 1));
            dtm.Points.Add(new DTMPoint(10, 10, 2));
            dtm.Points.Add(new DTMPoint(0, 10, 3));
            var random = new Random(seed);
            for (int i = 0; i < interior; i++)
            {
                // Interior coordinates fall in [0.5, 9.5), so no interior point lies on a hull
                // edge and the hull stays the four corners; the fixed seed makes every run use the
                // same layout.
                dtm.Points.Add(new DTMPoint(0.5 + random.NextDouble() * 9, 0.5 + random.NextDouble() * 9, random.NextDouble()));
            }
            return dtm;
        }

        /// <summary>
        /// Returns twice the signed area of triangle a-b-c, positive when c lies left of a→b; for
        /// (0,0), (10,0), (0,10) it gives 10·10 − 0·0 = 100.
        /// </summary>
        private static double Orient(Point2D a, Point2D b, Point2D c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        private static bool Crosses(Point2D p1, Point2D p2, Point2D q1, Point2D q2)
        {
            double d1 = Orient(p1, p2, q1), d2 = Orient(p1, p2, q2), d3 = Orient(q1, q2, p1), d4 = Orient(q1, q2, p2);
            // The strict inequalities count only proper crossings: a segment that shares an
            // endpoint with a-b or only touches it gives a zero product and is not reported.
            return d1 * d2 < 0 && d3 * d4 < 0;
        }

        // A valid triangulation of the square: no flat triangle, every inner edge shared by two
        // triangles lying on opposite sides, areas adding up to the square, points knowing their triangles.
        private static void AssertValidTriangulation(DTM dtm, double area)
        {
            // Keyed by the unordered endpoint pair of each triangle edge; the list collects the
            // third vertex of every triangle using that edge.
            var edges = new Dictionary<(DTMPoint, DTMPoint), List<DTMPoint>>();
            double total = 0;
            foreach (var t in dtm.Triangles)
            {
                // The signed area is made absolute, so neither winding order is assumed, while
                // near-zero values reject degenerate triangles.
                double a = Orient(t.Point1, t.Point2, t.Point3) / 2;
                Assert.True(Math.Abs(a) > 1e-12, "flat triangle");
                total += Math.Abs(a);
                foreach (var (p, q, r) in new[] { (t.Point1, t.Point2, t.Point3), (t.Point2, t.Point3, t.Point1), (t.Point3, t.Point1, t.Point2) })
                {
                    // Ordering the pair by hash code makes (p, q) and (q, p) land on the same key.
                    var key = p.GetHashCode() < q.GetHashCode() ? (p, q) : (q, p);
                    if (!edges.TryGetValue(key, out var thirds))
                    {
                        edges[key] = thirds = new List<DTMPoint>();
                    }
                    thirds.Add(r);
                }
                Assert.Contains(t, t.Point1.Triangles);
                Assert.Contains(t, t.Point2.Triangles);
                Assert.Contains(t, t.Point3.Triangles);
            }
            foreach (var pair in edges)
            {
                Assert.True(pair.Value.Count <= 2, "edge used by more than two triangles");
                if (pair.Value.Count == 2)
                {
                    var (p, q) = pair.Key;
                    // The two opposite vertices must lie on opposite sides of the shared edge,
                    // giving a negative product; the same sign would mean the triangles overlap.
                    Assert.True(Orient(p, q, pair.Value[0]) * Orient(p, q, pair.Value[1]) < 0, "overlapping triangles");
                }
            }
            // With no overlaps, areas summing to the expected value to six decimals mean the
            // triangles cover the region without gaps.
            Assert.Equal(area, total, 6);
        }

        private static void AssertDelaunay(DTM dtm)
        {
            // Only points belonging to some triangle are tested, so a point removed from the
            // model, whose Triangles list is empty, is ignored.
            var used = dtm.Points.Where(p => p.Triangles.Count > 0).ToList();
            foreach (var t in dtm.Triangles)
            {
                Point2D a = t.Point1, b = t.Point2, c = t.Point3;
                // The in-circle determinant below changes sign with orientation, so b and c are
                // swapped to make a-b-c counter-clockwise.
                if (Orient(a, b, c) < 0)
                {
                    var s = b; b = c; c = s;
                }
                foreach (var d in used)
                {
                    if (t.Point1 == d || t.Point2 == d || t.Point3 == d) continue;
                    double adx = a.X - d.X, ady = a.Y - d.Y, bdx = b.X - d.X, bdy = b.Y - d.Y, cdx = c.X - d.X, cdy = c.Y - d.Y;
                    // The determinant is positive when d lies strictly inside the circumcircle;
                    // the 1e-9 tolerance lets cocircular points pass.
                    double det = (adx * adx + ady * ady) * (bdx * cdy - cdx * bdy) - (bdx * bdx + bdy * bdy) * (adx * cdy - cdx * ady) + (cdx * cdx + cdy * cdy) * (adx * bdy - bdx * ady);
                    Assert.True(det <= 1e-9, "point inside a circumcircle");
                }
            }
        }

        [Fact]
        public void TriangulatingGivesTwoNMinusTwoMinusHullTriangles()
        {
            var dtm = SquareModel(10);
            dtm.TriangulateModel(false, null, null);
            // n = 14 points, 4 on the hull: 2n - 2 - h = 22.
            Assert.Equal(22, dtm.Triangles.Count);
            AssertValidTriangulation(dtm, 100);
            AssertDelaunay(dtm);
        }

        [Fact]
        public void NoTriangleCrossesABreakline()
        {
            var dtm = SquareModel(0);
            var a = new DTMPoint(1, 5, 0);
            var b = new DTMPoint(9, 5, 0);
            dtm.Points.Add(a);
            dtm.Points.Add(b);
            // Points just above and below the middle of a-b: the plain Delaunay edge joins them across a-b.
            dtm.Points.Add(new DTMPoint(5, 5.3, 0));
            dtm.Points.Add(new DTMPoint(5, 4.7, 0));
            dtm.TriangulateModel(false, null, null);
            // This first confirms that the unconstrained triangulation crosses a-b, so the later
            // absence of crossings shows the breakline had an effect.
            Assert.Contains(dtm.Triangles, t => Crosses(a, b, t.Point1, t.Point2) || Crosses(a, b, t.Point2, t.Point3) || Crosses(a, b, t.Point3, t.Point1));

            // Registers the two-point line a-b as a line feature of the model, then triangulates
            // again with it in place.
            var feature = new LineFeature("BL", new string[0], true);
            var collection = new LineFeatureCollection(feature);
            collection.FeatureItems.Add("BL1", new List<LineFeatureItem> { new LineFeatureItem { Code = "BL1", Points = new List<DTMPoint> { a, b }, FeatureCollection = collection } });
            dtm.LineFeatures.Add("BL", collection);
            dtm.TriangulateModel(false, null, null);

            Assert.DoesNotContain(dtm.Triangles, t => Crosses(a, b, t.Point1, t.Point2) || Crosses(a, b, t.Point2, t.Point3) || Crosses(a, b, t.Point3, t.Point1));
            // Besides nothing crossing it, a-b itself must appear as an edge of some triangle.
            Assert.Contains(dtm.Triangles, t => t.Point1 == a && (t.Point2 == b || t.Point3 == b) || t.Point2 == a && (t.Point1 == b || t.Point3 == b) || t.Point3 == a && (t.Point1 == b || t.Point2 == b));
            // Same count as any triangulation of these points: n = 8, h = 4.
            Assert.Equal(10, dtm.Triangles.Count);
            AssertValidTriangulation(dtm, 100);
        }

        [Fact]
        public void InsertingAndRemovingAPointKeepsAValidDelaunayTriangulation()
        {
            var dtm = SquareModel(12, 3);
            dtm.TriangulateModel(false, null, null);
            int before = dtm.Triangles.Count;

            var p = new DTMPoint(4.2, 6.1, 1);
            dtm.InsertPointIntoTriangleModel(p);
            Assert.Contains(p, dtm.Points);
            // With h fixed, adding one interior point raises 2n − 2 − h by exactly two.
            Assert.Equal(before + 2, dtm.Triangles.Count);
            Assert.NotEmpty(p.Triangles);
            AssertValidTriangulation(dtm, 100);
            AssertDelaunay(dtm);

            // Removal must restore the earlier triangle count and leave both the model and p's own
            // triangle list free of p.
            dtm.RemovePointFromTriangleModel(p);
            Assert.Empty(p.Triangles);
            Assert.Equal(before, dtm.Triangles.Count);
            AssertValidTriangulation(dtm, 100);
            AssertDelaunay(dtm);
        }

        [Fact]
        public void RemovingAHullPointShrinksTheModelToTheRemainingPoints()
        {
            var dtm = SquareModel(12, 5);
            dtm.TriangulateModel(false, null, null);
            var corner = dtm.Points[2]; // (10, 10)
            // Captured before removal, while corner is still in Points, so the expected hull is
            // built from exactly the points left afterwards.
            var remaining = dtm.Points.Where(q => q != corner).ToList();
            dtm.RemovePointFromTriangleModel(corner);

            Assert.Empty(corner.Triangles);
            Assert.DoesNotContain(dtm.Triangles, t => t.Point1 == corner || t.Point2 == corner || t.Point3 == corner);
            // Area equals the convex hull of the remaining points (gift wrap).
            var hull = new List<DTMPoint>();
            // The point with the smallest X (ties broken by smallest Y) is always on the hull, so
            // the wrap starts there.
            var start = remaining.OrderBy(q => q.X).ThenBy(q => q.Y).First();
            var current = start;
            do
            {
                hull.Add(current);
                var next = remaining.First(q => q != current);
                foreach (var q in remaining)
                {
                    // Any point right of current→next replaces next, so the final choice has every
                    // point on its left or in line, giving a counter-clockwise walk.
                    if (q != current && Orient(current, next, q) < 0) next = q;
                }
                current = next;
            } while (current != start && hull.Count <= remaining.Count);
            double area = 0;
            for (int i = 0; i < hull.Count; i++)
            {
                var a = hull[i];
                var b = hull[(i + 1) % hull.Count];
                // Shoelace sum: half its absolute value is the polygon area passed to the validity
                // check.
                area += a.X * b.Y - b.X * a.Y;
            }
            AssertValidTriangulation(dtm, Math.Abs(area) / 2);
        }

        /// <summary>
        /// Builds a flat (divisions + 1) by (divisions + 1) grid at level z covering size × size
        /// and triangulates it; Plane(10, 1, 1) gives just the four corners.
        /// </summary>
        private static DTM Plane(double size, double z, int divisions)
        {
            var dtm = new DTM();
            for (int i = 0; i <= divisions; i++)
            {
                for (int j = 0; j <= divisions; j++)
                {
                    dtm.Points.Add(new DTMPoint(i * size / divisions, j * size / divisions, z));
                }
            }
            dtm.TriangulateModel(false, null, null);
            return dtm;
        }

        [Fact]
        public void PrismOneMetreAboveIsOneHundredCubicMetresOfFill()
        {
            // Foreground: 10 m x 10 m at level 1; background: a larger plane at level 0, split differently.
            var foreground = Plane(10, 1, 1);
            var background = Plane(20, 0, 3);
            // The foreground sits 1 above the background across its 10 × 10 extent, so the fill is
            // 10 · 10 · 1 = 100; the background's different subdivision means triangle edges do
            // not line up.
            var result = foreground.CalculateVolume(background);
            Assert.Equal(100.0, result.Fill, 6);
            Assert.Equal(0.0, result.Cut, 6);

            var below = Plane(10, -1, 2);
            // A foreground 1 below the background gives the same 100 as cut instead of fill.
            var reversed = below.CalculateVolume(background);
            Assert.Equal(100.0, reversed.Cut, 6);
            Assert.Equal(0.0, reversed.Fill, 6);
        }

        [Fact]
        public void MergingTwoModelsKeepsAllPointsAndFeatures()
        {
            // Four points zigzag from x0 to x0 + 3 with Y alternating 0 and 1; the first three
            // form a line feature, the fourth carries a point feature.
            DTM Model(string code, double x0)
            {
                var dtm = new DTM();
                var pts = Enumerable.Range(0, 4).Select(i => new DTMPoint(x0 + i, i % 2, 0)).ToList();
                foreach (var q in pts) dtm.Points.Add(q);
                var collection = new LineFeatureCollection(new LineFeature(code, new[] { "255", "0", "0" }, false));
                collection.FeatureItems.Add(code + "1", new List<LineFeatureItem> { new LineFeatureItem { Code = code + "1", Points = pts.Take(3).ToList(), FeatureCollection = collection } });
                dtm.LineFeatures.Add(code, collection);
                dtm.AddPointFeature(pts[3], new PointFeature(code + "P", new string[0]));
                dtm.TriangulateModel(false, null, null);
                return dtm;
            }
            var first = Model("KB", 0);
            // The 100 offset keeps the two models' points well apart.
            var second = Model("FW", 100);
            var set = new ModelSet { first, second };

            var merged = set.MergeModels();

            Assert.Equal(8, merged.Points.Count);
            // The merged triangle count equals the sum of the two models' counts.
            Assert.Equal(first.Triangles.Count + second.Triangles.Count, merged.Triangles.Count);
            Assert.Equal(new[] { "FW", "KB" }, merged.LineFeatures.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "FWP", "KBP" }, merged.PointFeatures.Keys.OrderBy(k => k));
            foreach (var collection in merged.LineFeatures.Values)
            {
                var item = collection.FeatureItems.Values.Single().Single();
                Assert.Equal(3, item.Points.Count);
                // Feature points must be the merged model's own point objects, not points left out
                // of Points.
                Assert.All(item.Points, q => Assert.Contains(q, merged.Points));
            }
            // The originals keep their own points.
            Assert.Equal(4, first.Points.Count);
            // The first model's point is not found among the merged points, so the merged model
            // holds point objects of its own.
            Assert.DoesNotContain(first.Points[0], merged.Points);
        }
    }
}
