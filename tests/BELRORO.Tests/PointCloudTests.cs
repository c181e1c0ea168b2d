/*
 * Exercises the point-cloud back end without any UI. Synthetic points are written to LAS and bin
 * files, converted into an octree project on disk, reloaded, and checked against the source
 * points. Points are compared through a string key rounded to three decimals, so order and
 * floating noise don't matter while coordinates stay on the millimetre grid. Each test instance
 * gets its own temporary directory, created in the constructor and deleted in Dispose. Other tests
 * cover clipping-box deletion and saving, the user data file round trip, the 2D grid filter and
 * the ray closest-point query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Export;
using BELMETO.Models;
using BELMETO.Services;
using BELMETO.Tools;
using Xunit;

namespace BELRORO.Tests
{
    public class PointCloudTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps repeated or parallel runs from sharing files.
        /// </summary>
        private readonly string dir;

        public PointCloudTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "pctest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // An IOException while deleting is ignored, so a file still held open does not fail
            // the test; other exceptions still propagate.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>Points on a millimetre grid, so the octree's 1 mm steps keep them exact.</summary>
        private static List<CloudPoint> RandomPoints(int count, int seed, double x0, double y0, double z0)
        {
            // A fixed seed gives each test the same points on every run.
            var rnd = new Random(seed);
            var points = new List<CloudPoint>();
            for (int i = 0; i < count; i++)
            {
                // Offsets are integer millimetres, in the ranges 0 to 49.999 m in X, 0 to 29.999 m
                // in Y and 0 to 4.999 m in Z; a draw of 12345 gives x0 + 12.345. Colours are
                // random bytes and intensity spans the full ushort range.
                points.Add(new CloudPoint(x0 + rnd.Next(0, 50000) / 1000.0, y0 + rnd.Next(0, 30000) / 1000.0, z0 + rnd.Next(0, 5000) / 1000.0,
                    (byte)rnd.Next(256), (byte)rnd.Next(256), (byte)rnd.Next(256), (ushort)rnd.Next(65536)));
            }
            return points;
        }

        /// <summary>A LAS 1.2 file, point format 2 (with RGB, 16-bit colour), scale 0.001.</summary>
        private static void WriteLas(string path, List<CloudPoint> points)
        {
            // Scale 0.001 stores each coordinate as an integer count of millimetres from the
            // offset.
            const double scale = 0.001;
            // Offsets are the floored minimum coordinates, so every stored integer is
            // non-negative.
            double ox = Math.Floor(points.Min(p => p.X)), oy = Math.Floor(points.Min(p => p.Y)), oz = Math.Floor(points.Min(p => p.Z));
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // Header fields in LAS 1.2 order: signature, file source id, global encoding, a
                // 16-byte GUID, version 1.2, then 64 bytes of system identifier and generating
                // software, followed by creation day and year.
                w.Write(Encoding.ASCII.GetBytes("LASF"));
                w.Write((ushort)0); w.Write((ushort)0); w.Write(new byte[16]);
                w.Write((byte)1); w.Write((byte)2);
                w.Write(new byte[64]);
                w.Write((ushort)1); w.Write((ushort)2020);
                // Header size and point data offset are both 227 bytes, the size of a 1.2 header,
                // with no variable-length records.
                w.Write((ushort)227); w.Write((uint)227); w.Write((uint)0);
                // Point format 2 records are 26 bytes: 12 for coordinates, 2 for intensity, 6 zero
                // bytes and 6 for RGB.
                w.Write((byte)2); w.Write((ushort)26); w.Write((uint)points.Count);
                // Twenty bytes of points-by-return counts, five uint values, left zero.
                w.Write(new byte[20]);
                // Scale factors, then offsets, then max and min pairs in X, Y, Z order.
                w.Write(scale); w.Write(scale); w.Write(scale);
                w.Write(ox); w.Write(oy); w.Write(oz);
                w.Write(points.Max(p => p.X)); w.Write(points.Min(p => p.X));
                w.Write(points.Max(p => p.Y)); w.Write(points.Min(p => p.Y));
                w.Write(points.Max(p => p.Z)); w.Write(points.Min(p => p.Z));
                foreach (var p in points)
                {
                    // Coordinates are rounded to millimetre counts; x 512012.345 with offset
                    // 512000 stores 12345.
                    w.Write((int)Math.Round((p.X - ox) / scale));
                    w.Write((int)Math.Round((p.Y - oy) / scale));
                    w.Write((int)Math.Round((p.Z - oz) / scale));
                    // Intensity is followed by six zero bytes for return flags, classification,
                    // scan angle, user data and point source id.
                    w.Write(p.Intensity);
                    w.Write(new byte[6]);
                    // Colour is widened to 16 bits by multiplying by 256, so 255 becomes 65280 and
                    // its high byte still holds the original value.
                    w.Write((ushort)(p.R * 256)); w.Write((ushort)(p.G * 256)); w.Write((ushort)(p.B * 256));
                }
            }
        }

        private Octree Convert(string name, List<string> files)
        {
            // Convert is called directly with an unused BackgroundWorker, so the project file is
            // complete before it is opened and its state is loaded.
            string work = Path.Combine(dir, name);
            string project = Path.Combine(dir, name + ".nrgpc");
            var args = new DoWorkEventArgs(null);
            new Converter(work, name + ".nrgpc", project, files).Convert(new BackgroundWorker(), ref args);
            var octree = new Octree(project);
            octree.LoadStateFromDisk();
            return octree;
        }

        private static List<CloudPoint> AllPoints(Octree octree)
        {
            var nodes = new List<OctreeNode>();
            // GetAllNodes fills the list through ref; every node's points are then loaded and
            // flattened into one list.
            octree.Root.GetAllNodes(ref nodes);
            return nodes.SelectMany(n => n.LoadIntoStore()).ToList();
        }

        private static string Key(Point3D p)
        {
            // Three decimals match the millimetre grid, so a point that went through the LAS
            // integer encoding gives the same key as its source.
            return Math.Round(p.X, 3) + "/" + Math.Round(p.Y, 3) + "/" + Math.Round(p.Z, 3);
        }

        [Fact]
        public void ConvertedProjectHoldsEveryPointOnceWithTheRightBounds()
        {
            var lasPoints = RandomPoints(6000, 1, 512000, 6130000, 40);
            string las = Path.Combine(dir, "scan.las");
            WriteLas(las, lasPoints);
            // The bin points overlap the LAS points in plan, so the octree has to merge both
            // sources.
            var binPoints = RandomPoints(1500, 2, 512020, 6130010, 41);
            string bin = Path.Combine(dir, "scantemp.bin");
            var w = new BinPointWriter(bin);
            var bounds = new Bounds();
            foreach (var p in binPoints)
            {
                w.Write(p.X, p.Y, p.Z, (byte)p.R, (byte)p.G, (byte)p.B, p.Intensity);
                bounds.Update(p.X, p.Y, p.Z);
            }
            // The bounds accumulated alongside the points are written before the file is closed.
            w.WriteBounds(bounds);
            w.Close();

            var octree = Convert("site", new List<string> { las, bin });

            // Sorted key lists make the comparison independent of order and catch both lost and
            // duplicated points.
            var expected = lasPoints.Concat(binPoints).Select(Key).OrderBy(k => k).ToList();
            var stored = AllPoints(octree);
            Assert.Equal(expected, stored.Select(Key).OrderBy(k => k).ToList());
            // Both sources must be counted, so NumAccepted has to equal 6000 + 1500 = 7500.
            Assert.Equal(expected.Count, (long)octree.NumAccepted);
            Assert.True(octree.Root.Children.Count > 0);
            var all = lasPoints.Concat(binPoints).ToList();
            // Tight bounds must match the extremes of the combined input to the millimetre.
            Assert.Equal(all.Min(p => p.X), octree.TightBounds.Min.X, 3);
            Assert.Equal(all.Max(p => p.Y), octree.TightBounds.Max.Y, 3);
            Assert.Equal(all.Max(p => p.Z), octree.TightBounds.Max.Z, 3);
            // R must survive the 16-bit widening and reading back, and intensity must pass through
            // unchanged.
            var first = lasPoints[0];
            var match = stored.First(p => Key(p) == Key(first));
            Assert.Equal(first.R, match.R);
            Assert.Equal(first.Intensity, match.Intensity);
        }

        [Fact]
        public void DeletingAClippingBoxRemovesExactlyThePointsInsideAndSurvivesSaving()
        {
            var points = RandomPoints(8000, 3, 1000, 2000, 10);
            string las = Path.Combine(dir, "del.las");
            WriteLas(las, points);
            var octree = Convert("del", new List<string> { las });

            // The box is 20 m by 15 m in plan, from 1010,2005 to 1030,2020, inside the 50 by 30 m
            // spread of points.
            var box = new ClippingBox();
            box.Points.Add(new Point2D(1010, 2005));
            box.Points.Add(new Point2D(1010, 2020));
            box.Points.Add(new Point2D(1030, 2020));
            box.Points.Add(new Point2D(1030, 2005));
            box.UpdateBounds(0, 100);
            var nodes = new List<OctreeNode>();
            // Only nodes whose extent meets the box bounds are collected, and each deletes its own
            // points that lie inside the box.
            octree.Root.GetNodesForBounds(box.Bounds, ref nodes);
            foreach (var node in nodes)
            {
                node.DeletePoints(box);
            }
            Assert.True(octree.PointsDeleted);
            // Saving and reopening from FilePath makes the check run on what was written to disk.
            octree.SaveFile();

            var reopened = new Octree(octree.FilePath);
            reopened.LoadStateFromDisk();
            // Expected is every source point outside the box; asserting it is smaller catches a
            // box that misses all points.
            var expected = points.Where(p => !box.IsInside(p.X, p.Y, p.Z)).Select(Key).OrderBy(k => k).ToList();
            Assert.True(expected.Count < points.Count);
            Assert.Equal(expected, AllPoints(reopened).Select(Key).OrderBy(k => k).ToList());
            Assert.Equal(expected.Count, (long)reopened.NumAccepted);
        }

        [Fact]
        public void UserDataFileGivesBackLinesCodesAndZones()
        {
            var line = new Line { Code = "KERB", Color = Color.FromArgb(255, 10, 20, 30), IsPoly = true };
            line.Points.Add(new Point3D(1, 2, 3));
            line.Points.Add(new Point3D(4, 5, 6.5));
            var coded = new CodedPoint(7, 8, 9, 200, 100, 50, "TREE", 0.3f);
            var zone = new ZonePolygon { Filtered = true };
            zone.Points.Add(new Point2D(0, 0));
            zone.Points.Add(new Point2D(10, 0));
            zone.Points.Add(new Point2D(10, 10));
            // The bounds passed here give the zone a Z range, which must come back as Min.Z of -5.
            zone.CalculateBounds(new Bounds(0, 0, -5, 10, 10, 5));
            var dezone = new ZonePolygon { IsDeselectionZone = true };
            dezone.Points.Add(new Point2D(2, 2));
            dezone.Points.Add(new Point2D(3, 2));
            dezone.Points.Add(new Point2D(3, 3));
            var filtered = new CloudPoint(5, 5, 1, 1, 2, 3, 400);

            string path = Path.Combine(dir, "user.pcdat");
            // The writer records the cloud project path, which the reader must return unchanged.
            var writer = new BinWriter(path, "C:\\clouds\\site.nrgpc");
            writer.WriteLines(new List<Line> { line });
            writer.WritePoints(new List<CodedPoint> { coded });
            // The same WriteZones call is used twice: the reader must put the zone written with
            // selection true into SelectionZones and the one written with false into
            // DeselectionZones.
            writer.WriteZones(new List<ZonePolygon> { zone }, selection: true);
            writer.WriteZones(new List<ZonePolygon> { dezone }, false);
            writer.WriteFilteredPoints(new List<CloudPoint> { filtered });
            writer.Close();

            var reader = new BinReader(path);
            Assert.True(reader.ReadFile());
            Assert.Equal("C:\\clouds\\site.nrgpc", reader.PointCloudFile);
            var l = Assert.Single(reader.Lines);
            Assert.Equal("KERB", l.Code);
            Assert.True(l.IsPoly);
            Assert.Equal(line.Color.ToArgb(), l.Color.ToArgb());
            Assert.Equal(new[] { "1/2/3", "4/5/6.5" }, l.Points.Select(Key).ToArray());
            var c = Assert.Single(reader.Points);
            Assert.Equal("TREE", c.Code);
            Assert.Equal(Key(coded), Key(c));
            // The coded point's colour must read back as opaque 200,100,50.
            Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), c.Color.ToArgb());
            var s = Assert.Single(reader.SelectionZones);
            Assert.True(s.Filtered);
            Assert.False(s.IsDeselectionZone);
            Assert.Equal(3, s.Points.Count);
            Assert.Equal(-5, s.Bounds.Min.Z);
            var d = Assert.Single(reader.DeselectionZones);
            Assert.True(d.IsDeselectionZone);
            Assert.Equal(3.0, d.Points[2].Y);
            var f = Assert.Single(reader.FilteredPoints);
            Assert.Equal(400, f.Intensity);
        }

        [Fact]
        public void GridFilter2DKeepsOnePointPerCell()
        {
            // Points span 50 by 30 m from the origin, so 5 m cells give at most 10 by 6 = 60
            // occupied cells.
            var points = RandomPoints(8000, 4, 0, 0, 0);
            string las = Path.Combine(dir, "f.las");
            WriteLas(las, points);
            var octree = Convert("f", new List<string> { las });
            var zone = new ZonePolygon();
            zone.Points.Add(new Point2D(-1, -1));
            zone.Points.Add(new Point2D(-1, 40));
            zone.Points.Add(new Point2D(60, 40));
            zone.Points.Add(new Point2D(60, -1));
            zone.CalculateBounds(new Bounds(-1, -1, -10, 60, 40, 10));

            // FILTER2D uses a single 5.0 cell size, one selection zone that encloses every point
            // and no deselection zones.
            var filter = new GridFilter(FilterType.FILTER2D, octree, new[] { 5.0 }, new List<ZonePolygon> { zone }, new List<ZonePolygon>());
            var result = new List<CloudPoint>();
            var worker = new BackgroundWorker();
            var args = new DoWorkEventArgs(null);
            filter.DoFilter(ref result, ref worker, ref args);

            // Cells are counted from the octree's tight minimum; a point at 12.3,7.9 with minimum
            // 0.001,0.002 falls in cell (2,1).
            double x0 = octree.TightBounds.Min.X, y0 = octree.TightBounds.Min.Y;
            var cells = points.Select(p => (Math.Floor((p.X - x0) / 5.0), Math.Floor((p.Y - y0) / 5.0))).Distinct().ToList();
            var kept = result.Select(p => (Math.Floor((p.X - x0) / 5.0), Math.Floor((p.Y - y0) / 5.0))).ToList();
            // Exactly one point per occupied cell is required: the same count as the distinct
            // source cells, with no cell appearing twice.
            Assert.Equal(cells.Count, kept.Count);
            Assert.Equal(kept.Count, kept.Distinct().Count());
        }

        [Fact]
        public void FindClosestPointReturnsTheNearestPoint()
        {
            var points = RandomPoints(10000, 5, 300, 400, 20);
            string las = Path.Combine(dir, "c.las");
            WriteLas(las, points);
            var octree = Convert("c", new List<string> { las });
            // The ray is vertical, so the nearest point is the one closest in plan, which is how
            // the expected point is picked below.
            var ray = new Ray { Origin = new Point3D(321.2345, 411.1111, 100), End = new Point3D(321.2345, 411.1111, -100) };

            double x = 0, y = 0, z = 0;
            byte r = 0, g = 0, b = 0;
            ushort intensity = 0;
            // The point's coordinates, colour and intensity come back through ref parameters; the
            // return value says whether a point was found.
            Assert.True(OctreeInterop.FindClosestPoint(ray, octree, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity));

            // Squared plan distance is enough to rank points, and Z is ignored because the ray is
            // vertical.
            var nearest = points.OrderBy(p => Math.Pow(p.X - 321.2345, 2) + Math.Pow(p.Y - 411.1111, 2)).First();
            Assert.Equal(Key(nearest), Key(new Point3D(x, y, z)));
            Assert.Equal(nearest.Intensity, intensity);
        }
    }
}
