/*
 * Drives the program's point-cloud work end to end on one UI thread, as a user would. Each test
 * writes a synthetic cloud to its own temporary folder (Ground feeding WriteLas or WriteXyz).
 * Inside Desk.Run it opens the cloud through menu items or view methods, queues answers for the
 * modal dialogs it expects, and waits on Desk.WaitFor until the background workers go idle. It
 * then checks octree point counts, GL buffers, files or settings. Desk's timer answers message
 * boxes through MessageAnswer and other modal forms through the Dialogs queue. The constructor
 * resets that shared Desk state, and Dispose closes every point-cloud view before the next test.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BELMETO.Engines;
using BELMETO.Export;
using BELMETO.Models;
using BELMETO.Tools;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Modes;
using BELRORO.ShapeClasses;
using BELRORO.Views;
using OpenTK.Graphics.OpenGL;
using Xunit;
using Action = BELRORO.Services.Action;
using Timer = System.Windows.Forms.Timer;
using static BELRORO.Tests.Reflect;

namespace BELRORO.Tests
{
    /// <summary>
    /// The point-cloud jobs (JOBS.md section 5) run as a user runs them: on one UI thread that
    /// owns the main window, with the program's dialogs answered the way a user answers them.
    /// </summary>
    [Collection("Desk")]
    public class PointCloudJobTests : IDisposable
    {
        /// <summary>
        /// Per-test folder with a GUID in its name, so no two tests share files. Every LAS, XYZ,
        /// project, export and user-data file a test makes goes here, and Dispose deletes it.
        /// </summary>
        private readonly string dir;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test and leaves the
        /// shared UI thread in a known state.
        /// </summary>
        public PointCloudJobTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "pcjobs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Desk.Run(() =>
            {
                // Start returns at once when the main window already exists, so only the first
                // test pays for building it and later tests reuse the same window.
                Desk.Start();
                // Answers or texts left by an earlier test are dropped here. Otherwise a stale
                // queued answer could be applied to this test's first dialog.
                Desk.MessageAnswer = null;
                Desk.Messages.Clear();
                Desk.Dialogs.Clear();
                // Every permission starts off. The tests that need one (export, sections) set
                // their own index after this reset.
                for (int i = 0; i < Program.Permissions.Count; i++) Program.Permissions[i] = false;
            });
        }

        public void Dispose()
        {
            Desk.Run(() =>
            {
                // A cloud still loading is let finish, as its workers report back to the view.
                Desk.WaitFor(() => !WorkerPool.RenderWorker.IsBusy && !WorkerPool.FilterWorker.IsBusy && !WorkerPool.SectionWorker.IsBusy
                    && !WorkerPool.ProjectWorker.IsBusy && !WorkerPool.ExportWorker.IsBusy);
                // Prompts raised while closing are answered No rather than Desk's default of Yes.
                Desk.MessageAnswer = text => DialogResult.No;
                // ToList takes a snapshot first, because RemoveView may change CurrentViews while
                // the loop is still running.
                foreach (PointCloudView view in Program.FileController.CurrentViews.OfType<PointCloudView>().ToList())
                {
                    view.CloseCurrentProject();
                    Field<TabControl>(Program.MainForm, "TabControlMain").SelectedIndex = 0;
                    Program.MainForm.RemoveView(view, true);
                }
                Desk.MessageAnswer = null;
                for (int i = 0; i < Program.Permissions.Count; i++) Program.Permissions[i] = false;
            });
            // A file still held open makes the delete throw IOException. That leaves the folder
            // behind but does not fail the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        #region Clouds

        /// <summary>
        /// A 60 x 40 m sloping ground with a mound, on a millimetre grid, coloured by height.
        /// </summary>
        private static List<CloudPoint> Ground(int count, int seed, double x0 = 1000, double y0 = 2000)
        {
            // The same seed gives the same cloud, so a test's counts can be repeated. x is drawn
            // from [0, 60) and y from [0, 40) in 1 mm steps, then shifted by x0 and y0. The
            // defaults therefore cover 1000–1060 by 2000–2040.
            var rnd = new Random(seed);
            var points = new List<CloudPoint>();
            for (int i = 0; i < count; i++)
            {
                double x = rnd.Next(0, 60000) / 1000.0, y = rnd.Next(0, 40000) / 1000.0;
                double r2 = (x - 30) * (x - 30) + (y - 20) * (y - 20);
                // z is a tilt of 5 cm per metre plus a Gaussian mound centred at (30, 20), rounded
                // to the millimetre. At the corner (0, 0), r2 = 1300 and the mound term is about
                // 0, so z = 10. At the centre, z = 10 + 1.5 + 3 = 14.5. That is why the tests
                // expect picked heights between 10 and 15.
                double z = Math.Round(10 + 0.05 * x + 3 * Math.Exp(-r2 / 60), 3);
                // Red grows with height: at z = 14.5 it is (14.5 − 10) × 45 = 202. The Min caps it
                // at 255. Green stays below 240 because x is under 60, and blue stays above 55
                // because y is under 40, so neither cast wraps.
                byte red = (byte)Math.Min(255, (z - 10) * 45), green = (byte)(x * 4), blue = (byte)(255 - y * 5);
                points.Add(new CloudPoint(x0 + x, y0 + y, z, red, green, blue, (ushort)rnd.Next(1000)));
            }
            return points;
        }

        /// <summary>A LAS 1.2 file, point format 2 (RGB), scale 0.001.</summary>
        internal static void WriteLas(string path, List<CloudPoint> points)
        {
            // The offsets are the floored minima, so every stored integer is non-negative. For
            // example, X = 1012.345 with an X offset of 1000 is written as 12345.
            const double scale = 0.001;
            double ox = Math.Floor(points.Min(p => p.X)), oy = Math.Floor(points.Min(p => p.Y)), oz = Math.Floor(points.Min(p => p.Z));
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // The public header follows: signature, then file source ID, global encoding and a
                // zeroed 16-byte project GUID.
                w.Write(Encoding.ASCII.GetBytes("LASF"));
                w.Write((ushort)0); w.Write((ushort)0); w.Write(new byte[16]);
                // Version 1.2, followed by 64 zeroed bytes for the system and software names.
                w.Write((byte)1); w.Write((byte)2);
                w.Write(new byte[64]);
                // The creation day and year come next.
                w.Write((ushort)1); w.Write((ushort)2020);
                // Header size and point-data offset are both 227, because zero variable-length
                // records sit between the header and the points.
                w.Write((ushort)227); w.Write((uint)227); w.Write((uint)0);
                // Point format 2 uses 26-byte records: 12 bytes of coordinates, 2 of intensity, 6
                // zeroed and 6 of RGB.
                w.Write((byte)2); w.Write((ushort)26); w.Write((uint)points.Count);
                // The five by-return counts are left zero.
                w.Write(new byte[20]);
                w.Write(scale); w.Write(scale); w.Write(scale);
                w.Write(ox); w.Write(oy); w.Write(oz);
                // The extents follow LAS order: maximum before minimum for each axis.
                w.Write(points.Max(p => p.X)); w.Write(points.Min(p => p.X));
                w.Write(points.Max(p => p.Y)); w.Write(points.Min(p => p.Y));
                w.Write(points.Max(p => p.Z)); w.Write(points.Min(p => p.Z));
                foreach (var p in points)
                {
                    w.Write((int)Math.Round((p.X - ox) / scale));
                    w.Write((int)Math.Round((p.Y - oy) / scale));
                    w.Write((int)Math.Round((p.Z - oz) / scale));
                    w.Write(p.Intensity);
                    // Return, classification, scan angle, user data and point source ID are left
                    // zero.
                    w.Write(new byte[6]);
                    // Each 8-bit channel is moved into the high byte of the 16-bit field, so 202
                    // is written as 51712.
                    w.Write((ushort)(p.R * 256)); w.Write((ushort)(p.G * 256)); w.Write((ushort)(p.B * 256));
                }
            }
        }

        /// <summary>"X Y Z I" lines under one header line.</summary>
        private static void WriteXyz(string path, List<CloudPoint> points)
        {
            // One header line, then invariant-culture values at three decimals. That keeps the
            // cloud's millimetre grid exactly and matches the SkipLines = 1, "xyzi" format the
            // ASCII tests use.
            using (var w = new StreamWriter(path))
            {
                w.WriteLine("X Y Z I");
                foreach (var p in points)
                {
                    w.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:0.000} {1:0.000} {2:0.000} {3}", p.X, p.Y, p.Z, p.Intensity));
                }
            }
        }

        internal string Las(string name, int count, int seed)
        {
            // The converted project appears beside the LAS as name.nrgpc, which E1 checks for.
            string path = Path.Combine(dir, name + ".las");
            WriteLas(path, Ground(count, seed));
            return path;
        }

        /// <summary>
        /// A new point-cloud tab with the LAS file converted into it: the terrain tab's
        /// File > Open > Point Cloud, the file typed into its dialog.
        /// </summary>
        internal static PointCloudView OpenCloud(string las)
        {
            // Opening starts from the first tab, whose terrain menu holds the Point Cloud entry.
            // The pump lets the tab switch be processed before the click.
            Field<TabControl>(Program.MainForm, "TabControlMain").SelectedIndex = 0;
            Desk.Pump(50);
            // The file answer is queued before the click, because PerformClick blocks inside the
            // modal file dialog until Desk's timer answers it.
            Desk.Dialogs.Enqueue(Desk.FileDialog(las));
            Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMOpenPC").PerformClick();
            // By this point the click has made a new point-cloud tab current.
            PointCloudView view = Assert.IsType<PointCloudView>(Program.MainForm.CurrentView);
            WaitForCloud(view);
            return view;
        }

        private static void WaitForCloud(PointCloudView view)
        {
            // The octree shows up first. The render, project and filter workers then finish, and
            // the closing pump lets their completion events run on this thread before any
            // assertion.
            Desk.WaitFor(() => view.CurrentOctree != null);
            Desk.WaitFor(() => !WorkerPool.RenderWorker.IsBusy && !WorkerPool.ProjectWorker.IsBusy && !WorkerPool.FilterWorker.IsBusy);
            Desk.Pump(200);
        }

        /// <summary>
        /// The view's scenes are reached by field name: the plan of the whole cloud here, the
        /// selection in Selected.
        /// </summary>
        private static PCScene Original(PointCloudView view) => Field<PCScene>(view, "originalDataControl");

        private static PCScene Selected(PointCloudView view) => Field<PCScene>(view, "selectedDataControl");

        /// <summary>The screen position of a plan point in a scene (plan views map linearly).</summary>
        internal static System.Drawing.Point Screen(PCScene scene, double x, double y)
        {
            // Two screen points are mapped into the world, which gives the metres per pixel on
            // each axis; this holds only while the plan is linear. For example, if (0, 0) maps to
            // (995, 2045) and (100, 100) to (1005, 2035), the scales are 0.1 and −0.1. The point
            // (1000, 2040) then lands on pixel (50, 50).
            Point3D a = scene.GetPointFromScreenPoint(0, 0), b = scene.GetPointFromScreenPoint(100, 100);
            return new System.Drawing.Point((int)Math.Round((x - a.X) / ((b.X - a.X) / 100)), (int)Math.Round((y - a.Y) / ((b.Y - a.Y) / 100)));
        }

        internal static void Click(PCScene scene, double x, double y, MouseButtons button = MouseButtons.Left)
        {
            // The pixel is worked out afresh at every click, so a click after a pan or zoom still
            // lands on the world point asked for.
            System.Drawing.Point p = Screen(scene, x, y);
            var args = new MouseEventArgs(button, 1, p.X, p.Y, 0);
            // Down and up go to the scene at the same pixel with no move between them, so the
            // scene sees a plain click.
            Call(scene, "OnMouseDown", args);
            Call(scene, "OnMouseUp", args);
            Desk.Pump(50);
        }

        private static long CountInside(Octree octree, Func<CloudPoint, bool> inside)
        {
            // Points are counted across every node of the octree, not only the nodes a scene
            // holds, and each node's points come from LoadIntoStore. The result therefore does not
            // depend on what has been drawn.
            var nodes = new List<OctreeNode>();
            octree.Root.GetAllNodes(ref nodes);
            return nodes.SelectMany(n => n.LoadIntoStore()).LongCount(inside);
        }

        #endregion

        [Fact]
        public void E1_ConvertingALasOpensItsCloudInANewPointCloudTabWithThePointCloudMenu()
        {
            // 4000 points with seed 1. The assertions cover the octree's count, the converted
            // file, the point-cloud menu strip replacing the terrain one, and the original scene
            // drawing the octree.
            string las = Las("site", 4000, 1);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                Assert.Equal(4000L, (long)view.CurrentOctree.NumAccepted);
                Assert.True(File.Exists(Path.Combine(dir, "site.nrgpc")));
                Assert.Same(view, Program.MainForm.CurrentView);
                Assert.True(Field<MenuStrip>(Program.MainForm, "MenuPC").Visible && Field<MenuStrip>(Program.MainForm, "MenuPC").Enabled);
                Assert.False(Field<MenuStrip>(Program.MainForm, "MenuDTM").Visible);
                Assert.Same(view.CurrentOctree, Original(view).ForegroundModel);
                Assert.True(view.CurrentOctree.SceneNodes[Original(view)].Count > 0);
            });
        }

        [Fact]
        public void E1_FileOpenPointCloudFromTheTerrainTabOpensAConvertedProjectInAPointCloudTab()
        {
            // The first OpenCloud converts the LAS. Back on the terrain tab, the same menu entry
            // is then given the resulting .nrgpc, and the test expects a second view with all 3000
            // points.
            string las = Las("again", 3000, 2);
            Desk.Run(() =>
            {
                OpenCloud(las);
                Field<TabControl>(Program.MainForm, "TabControlMain").SelectedIndex = 0;
                Desk.Pump(100);
                Assert.False(Program.MainForm.CurrentView is PointCloudView);
                Desk.Dialogs.Enqueue(Desk.FileDialog(Path.Combine(dir, "again.nrgpc")));
                Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMOpenPC").PerformClick();
                PointCloudView view = Assert.IsType<PointCloudView>(Program.MainForm.CurrentView);
                WaitForCloud(view);
                Assert.Equal(3000L, (long)view.CurrentOctree.NumAccepted);
                Assert.True(Field<MenuStrip>(Program.MainForm, "MenuPC").Visible && Field<MenuStrip>(Program.MainForm, "MenuPC").Enabled);
            });
        }

        [Fact]
        public void E1_LoadBackgroundModelDrawsTheModelsTrianglesUnderTheCloud()
        {
            string las = Las("terrain", 3000, 4);
            // Two triangles over the cloud's 60 x 40 m, written by the program's own writer.
            var model = new DTM { Name = "under" };
            // The four corners span the cloud's 60 × 40 m at heights 10 and 13. The IDs u1 to u4
            // are set before the points are added to the model.
            DTMPoint[] p = { new DTMPoint(1000, 2000, 10), new DTMPoint(1060, 2000, 13), new DTMPoint(1060, 2040, 13), new DTMPoint(1000, 2040, 10) };
            for (int i = 0; i < p.Length; i++)
            {
                p[i].PointID = "u" + (i + 1);
                model.Points.Add(p[i]);
            }
            // The two triangles are corners 0-1-2 and 0-2-3, which is the vertex order the drawn
            // buffer is checked against.
            model.Triangles.Add(new Triangle(model.GetSurface(1), p[0], p[1], p[2]));
            model.Triangles.Add(new Triangle(model.GetSurface(1), p[0], p[2], p[3]));
            string path = Path.Combine(dir, "under.belmeto");
            Assert.True(new BELMETO.Native.BELMETOFile.BELMETOWrite().WriteFile(model, path, "Test"));
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                Desk.Dialogs.Enqueue(Desk.FileDialog(path));
                Call(Program.MainForm, "MenuPCLoadBackgroundModel_Click", null, EventArgs.Empty);
                // The background model's XYZ buffer is read straight back from GL. This needs the
                // scene's context made current before the bind.
                var item = Original(view).RenderItems[BELMETO.Models.Rendering.RenderItemType.BackgroundModel];
                var data = new float[item.Count * 3];
                Original(view).MakeCurrent();
                GL.BindBuffer(BufferTarget.ArrayBuffer, item.VboXyz);
                GL.GetBufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(data.Length * sizeof(float)), data);
                Point3D centre = view.B.Center;
                var expected = new[] { 0, 1, 2, 0, 2, 3 }.Select(i => $"{p[i].X:0.000} {p[i].Y:0.000} {p[i].Z:0.000}");
                // X and Y are drawn relative to view.B.Center, so the test adds that centre back.
                // Z is compared as stored.
                var drawn = Enumerable.Range(0, item.Count).Select(i => $"{data[3 * i] + centre.X:0.000} {data[3 * i + 1] + centre.Y:0.000} {data[3 * i + 2]:0.000}");
                Assert.Equal(expected, drawn);
            });
        }

        [Fact]
        public void E2_ImportingAnXyzFileConvertsItWithTheColumnsChosenInTheAsciiDialog()
        {
            // 2500 points through an XYZ file into a fresh, empty view.
            var points = Ground(2500, 3);
            string xyz = Path.Combine(dir, "ascii.xyz");
            WriteXyz(xyz, points);
            Desk.Run(() =>
            {
                PointCloudView view = Program.MainForm.CreateNewPointCloudView();
                // Two answers are queued in the order the dialogs appear: first the file dialog,
                // then the ASCII dialog. The ASCII answer returns false for any other form, so it
                // waits at the front of the queue until its own dialog shows.
                Desk.Dialogs.Enqueue(Desk.FileDialog(xyz));
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is AsciiImportDialog dialog)) return false;
                    // Space delimiter, one header line skipped, and columns X Y Z intensity,
                    // matching WriteXyz.
                    dialog.Formats[0] = new AsciiFormat { Delimiter = " ", SkipLines = 1, Format = "xyzi" };
                    dialog.OffsetMode = 0;
                    dialog.DialogResult = DialogResult.OK;
                    return true;
                });
                view.ImportPointCloud(PointCloudFileFormat.ALL);
                WaitForCloud(view);
                Assert.Equal(2500L, (long)view.CurrentOctree.NumAccepted);
                Assert.Equal(points.Max(p => p.X), view.CurrentOctree.TightBounds.Max.X, 3);
                // Conversion leaves no temporary .bin files in the folder.
                Assert.False(Directory.GetFiles(dir, "*temp*.bin").Any());
            });
        }

        [Fact]
        public void E2_AsciiReaderFeedsEveryXyzPointToTheConverter()
        {
            // The reader, bin writer and converter are chained by hand, without the UI, to show
            // that every point read reaches the octree.
            var points = Ground(5000, 20);
            string xyz = Path.Combine(dir, "scan.xyz");
            WriteXyz(xyz, points);
            var reader = new AsciiReader(xyz, new AsciiFormat { Delimiter = " ", SkipLines = 1, Format = "xyzi" }, new List<double>(), new List<double>());
            string bin = Path.Combine(dir, "scantemp.bin");
            var writer = new BinPointWriter(bin);
            var bounds = new Bounds();
            double x = 0, y = 0, z = 0;
            byte r = 0, g = 0, b = 0;
            ushort intensity = 0;
            int read = 0;
            // ReadNextPoint fills the ref values and returns false at the end of the file. Each
            // point is written and widens the bounds as it goes.
            while (reader.ReadNextPoint(ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
            {
                writer.Write(x, y, z, r, g, b, intensity);
                bounds.Update(x, y, z);
                read++;
            }
            reader.Close();
            // The bounds are known only after the last point, so they are written just before the
            // writer is closed.
            writer.WriteBounds(bounds);
            writer.Close();
            Assert.Equal(5000, read);

            var args = new DoWorkEventArgs(null);
            // Convert takes a worker and ref work arguments, and is given fresh ones here. Its
            // output is then reopened from disk and counted.
            new Converter(Path.Combine(dir, "scan"), "scan.nrgpc", Path.Combine(dir, "scan.nrgpc"), new List<string> { bin }).Convert(new BackgroundWorker(), ref args);
            var octree = new Octree(Path.Combine(dir, "scan.nrgpc"));
            octree.LoadStateFromDisk();
            Assert.Equal(5000, CountInside(octree, p => true));
            Assert.Equal(points.Max(p => p.X), octree.TightBounds.Max.X, 3);
        }

        [Fact]
        public void E3_MergingASecondCloudKeepsTheProjectNameAndHoldsBothClouds()
        {
            // The second cloud starts at x = 1070, so it covers 1070–1130 and does not overlap the
            // first cloud's 1000–1060.
            string first = Las("merge", 2000, 4);
            string second = Path.Combine(dir, "extra.las");
            WriteLas(second, Ground(1500, 5, 1070, 2000));
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(first);
                Desk.Dialogs.Enqueue(Desk.FileDialog(second));
                view.MergePointCloud(PointCloudFileFormat.ALL);
                // The merge runs in the background, so the test waits until the octree holds 2000
                // + 1500 = 3500 points.
                Desk.WaitFor(() => view.CurrentOctree.NumAccepted == 3500);
                // Separators are normalised so the path comparison holds for either slash. The
                // project keeps the first file's name.
                Assert.Equal(Path.Combine(dir, "merge.nrgpc").Replace('\\', '/'), view.CurrentOctree.FilePath.Replace('\\', '/'));
                // Reopening from disk shows that the merged count was written to the file, not
                // only held in memory.
                var reopened = new Octree(view.CurrentOctree.FilePath);
                reopened.LoadStateFromDisk();
                Assert.Equal(3500L, (long)reopened.NumAccepted);
            });
        }

        [Fact]
        public void E4_E13_DeletingAnAreaAndSavingRemovesExactlyThePointsInside()
        {
            string las = Las("cut", 4000, 6);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                var box = new ClippingBox();
                // The box is 1010–1030 by 2010–2020 in plan. Its height range of −1000 to 1000
                // leaves no point out on account of z.
                box.Points = new List<Point2D> { new Point2D(1010, 2010), new Point2D(1010, 2020), new Point2D(1030, 2020), new Point2D(1030, 2010) };
                box.Bounds = new Bounds(1010, 2010, -1000, 1030, 2020, 1000);
                // The count includes the edges, so points exactly on the box's sides are expected
                // to be deleted as well.
                long inside = CountInside(view.CurrentOctree, p => p.X >= 1010 && p.X <= 1030 && p.Y >= 2010 && p.Y <= 2020);
                Assert.True(inside > 0);

                view.DeletePointsFromOctree(box);
                string save = "";
                // CanSave must allow the save before SaveModel writes the changes that the reopen
                // below reads.
                Assert.True(view.CanSave(ref save));
                view.SaveModel();

                var reopened = new Octree(view.CurrentOctree.FilePath);
                reopened.LoadStateFromDisk();
                Assert.Equal(4000 - inside, CountInside(reopened, p => true));
                // This check stays 1 mm inside each edge, and no point may remain there.
                Assert.Equal(0, CountInside(reopened, p => p.X > 1010.001 && p.X < 1029.999 && p.Y > 2010.001 && p.Y < 2019.999));
            });
        }

        [Fact]
        public void E4_DeleteAreaRemovesTheRectangleOfItsTwoLeftClicksEvenAfterAPanBetweenThem()
        {
            string las = Las("cutpan", 4000, 27);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                // The clicked rectangle is 1010–1030 by 2010–2020, and the panned one is 1030–1050
                // by 2020–2030. That second rectangle is what would go if the middle-click point
                // were taken as a corner. Both are shrunk by 0.5 m so boundary points cannot tip
                // either count.
                Func<CloudPoint, bool> clicked = p => p.X > 1010.5 && p.X < 1029.5 && p.Y > 2010.5 && p.Y < 2019.5;
                Func<CloudPoint, bool> panned = p => p.X > 1030.5 && p.X < 1049.5 && p.Y > 2020.5 && p.Y < 2029.5;
                long beyond = CountInside(view.CurrentOctree, panned);
                Assert.True(beyond > 0 && CountInside(view.CurrentOctree, clicked) > 0);
                DtmViewJobTests.Press(Field<BELMETOToolStripToggleButton>(view, "buttonDeleteArea").BELMETOToggleButtonControl);
                Assert.IsType<DeleteAreaMode>(view.CurrentInterfaceMode);
                Click(Original(view), 1010, 2010);
                // The middle click comes between the two left clicks. Because Click recomputes the
                // pixel, the third click still reaches (1030, 2020) whatever the view did.
                Click(Original(view), 1050, 2030, MouseButtons.Middle);
                Click(Original(view), 1030, 2020);
                Assert.Equal(0, CountInside(view.CurrentOctree, clicked));
                // Points in the panned rectangle must survive untouched, showing the middle click
                // was not taken as a corner.
                Assert.Equal(beyond, CountInside(view.CurrentOctree, panned));
            });
        }

        [Fact]
        public void E5_ExportingTheSelectionWritesEveryPointToAGpf()
        {
            string las = Las("export", 3000, 7);
            string gpf = Path.Combine(dir, "out.gpf");
            Desk.Run(() =>
            {
                // The test turns this permission on before the view is opened.
                Program.Permissions[1] = true;
                PointCloudView view = OpenCloud(las);
                view.DoToolBarAction(Action.SelectAll);
                WaitForCloud(view);
                // The export menu is answered with "selected points" checked and Export pressed.
                // The file dialog answer queued after it names the output.
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is ExportMenu menu)) return false;
                    Field<CheckBox>(menu, "checkExportSelectedPoints").Checked = true;
                    Field<Button>(menu, "buttonExport").PerformClick();
                    return true;
                });
                Desk.Dialogs.Enqueue(Desk.FileDialog(gpf));
                view.Export(OutPutFormat.GPF);
                // The export runs on its own worker, so the test waits for the worker to finish
                // and the file to exist, then pumps so the completion is handled.
                Desk.WaitFor(() => !WorkerPool.ExportWorker.IsBusy && File.Exists(gpf));
                Desk.Pump(300);
                ZonePolygon zone = view.Geometry.SelectionZones.Single();
                long inside = CountInside(view.CurrentOctree, p => zone.InPoly2D(p.X, p.Y));
                // Select All makes one zone that should hold nearly all 3000 points. The file is
                // expected to have exactly one more non-blank line than the points counted inside
                // it.
                Assert.True(inside > 2990);
                Assert.Equal(inside + 1, File.ReadAllLines(gpf).Count(l => l.Trim().Length > 0));
            });
        }

        [Fact]
        public void E6_GeoReferencedPngComesWithAWorldFileOfThePlanView()
        {
            string las = Las("png", 2000, 8);
            string png = Path.Combine(dir, "plan.png");
            Desk.Run(() =>
            {
                Program.Permissions[1] = true;
                PointCloudView view = OpenCloud(las);
                Desk.Dialogs.Enqueue(Desk.FileDialog(png));
                Call(Program.MainForm, "MenuPCExportGeoRefImage_Click", null, EventArgs.Empty);
                Assert.True(File.Exists(png));
                // A world file has six lines: pixel width, two rotation terms, pixel height, then
                // the X and Y of the upper-left pixel.
                string[] world = File.ReadAllLines(Path.Combine(dir, "plan.wld"));
                Assert.Equal(6, world.Length);
                PCScene scene = Original(view);
                // Line five must be the X of the plan's top-left screen pixel, to 3 decimals. The
                // positive width and negative height show a north-up image.
                Assert.Equal(scene.GetPointFromScreenPoint(0, 0).X, double.Parse(world[4]), 3);
                Assert.True(double.Parse(world[0]) > 0 && double.Parse(world[3]) < 0);
            });
        }

        [Fact]
        public void E7_UserDataIsSavedClearedLoadedAndSavedAgainToTheSameFile()
        {
            string las = Las("user", 2000, 9);
            string pcdat = Path.Combine(dir, "user.pcdat");
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                var line = new Line { Points = new List<Point3D> { new Point3D(1005, 2005, 11), new Point3D(1020, 2025, 12) }, Code = "KERB" };
                view.Geometry.Lines.Add(line);
                view.Geometry.Points.Add(new CodedPoint(1010, 2010, 11, 255, 0, 0, "TREE", 0.2f));
                Desk.Dialogs.Enqueue(Desk.FileDialog(pcdat));
                // The first save is given a file name through the dialog answer queued just before
                // it.
                view.SaveUserData(true);
                Assert.True(File.Exists(pcdat));

                view.ClearUserData();
                Assert.Empty(view.Geometry.Lines);
                Assert.Empty(view.Geometry.Points);

                Desk.Dialogs.Enqueue(Desk.FileDialog(pcdat));
                // Loading back from the same file must restore exactly the line and the point that
                // ClearUserData removed.
                view.LoadUserData();
                Assert.Equal("KERB", view.Geometry.Lines.Single().Code);
                Assert.Equal("TREE", view.Geometry.Points.Single().Code);

                // This save is not given a file dialog, yet the same file is written again and
                // user.backup appears beside it.
                view.SaveUserData(false);
                Assert.True(File.Exists(pcdat));
                Assert.True(File.Exists(Path.Combine(dir, "user.backup")));
            });
        }

        [Fact]
        public void E8_ABackupWrittenWhileWorkingIsOfferedAndRestoredByTheNextView()
        {
            string las = Las("crash", 2000, 10);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                view.Geometry.Lines.Add(new Line { Points = new List<Point3D> { new Point3D(1001, 2001, 10), new Point3D(1002, 2002, 10) }, Code = "EDGE" });
                // RunBackup is called directly, with null for its single argument, instead of
                // waiting for it to run by itself.
                Call(view, "RunBackup", new object[] { null });
                Assert.True(File.Exists(ApplicationSettings.Window.BackupPath));

                // Yes accepts the restore offer that the next new view shows when a backup exists.
                Desk.MessageAnswer = text => DialogResult.Yes;
                PointCloudView restored = Program.MainForm.CreateNewPointCloudView();
                WaitForCloud(restored);
                // MB_0064 is the offer's text, recorded by Desk when it answered the message box.
                Assert.Contains(Desk.Messages, m => m == Program.Language["MB_0064"]);
                Assert.Equal("EDGE", restored.Geometry.Lines.Single().Code);
                Assert.Equal(2000L, (long)restored.CurrentOctree.NumAccepted);

                // No answers the close prompts. The backup file must be gone once the project
                // closes.
                Desk.MessageAnswer = text => DialogResult.No;
                restored.CloseCurrentProject();
                Assert.False(File.Exists(ApplicationSettings.Window.BackupPath));
            });
        }

        [Fact]
        public void E9_SelectAllAndAPolygonSelectionCountTheSelectedPoints()
        {
            string las = Las("select", 3000, 11);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                view.DoToolBarAction(Action.SelectAll);
                WaitForCloud(view);
                // Select All selects all 3000 points and makes exactly one selection zone.
                Assert.Equal(3000L, Selected(view).PointsCount);
                Assert.Single(view.Geometry.SelectionZones);

                // Yes accepts the confirmation that DeselectAll asks for.
                Desk.MessageAnswer = text => DialogResult.Yes;
                view.DoToolBarAction(Action.DeselectAll);
                Assert.Equal(0L, Selected(view).PointsCount);

                view.DoToolBarAction(Action.SelectByPolygon);
                PCScene scene = Original(view);
                // Four left clicks trace the rectangle 1010–1040 by 2010–2030, and the right click
                // ends the polygon. The count of points inside the last zone must equal the
                // selection count.
                Click(scene, 1010, 2010);
                Click(scene, 1010, 2030);
                Click(scene, 1040, 2030);
                Click(scene, 1040, 2010);
                Click(scene, 1040, 2010, MouseButtons.Right);
                WaitForCloud(view);
                ZonePolygon zone = view.Geometry.SelectionZones.Last();
                long inside = CountInside(view.CurrentOctree, p => zone.InPoly2D(p.X, p.Y));
                Assert.True(inside > 500);
                Assert.Equal(inside, Selected(view).PointsCount);
                Assert.True(view.CurrentOctree.SelectedSceneNodes[Selected(view)].Count > 0);
            });
        }

        [Fact]
        public void E9_SelectWithinClosedLineSelectsThePointsInsideTheNearestClosedLine()
        {
            string las = Las("within", 3000, 23);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                // OPEN has three vertices but is not marked IsPoly. PLOT is closed, covering
                // 1010–1030 by 2010–2030.
                view.Geometry.Lines.Add(new Line { Code = "OPEN", Points = new List<Point3D> { new Point3D(1001, 2001, 10), new Point3D(1050, 2001, 10), new Point3D(1050, 2039, 10) } });
                view.Geometry.Lines.Add(new Line { Code = "PLOT", IsPoly = true, Points = new List<Point3D> { new Point3D(1010, 2010, 10), new Point3D(1030, 2010, 10), new Point3D(1030, 2030, 10), new Point3D(1010, 2030, 10) } });
                view.DoToolBarAction(Action.SelectWithinClosedLine);
                Assert.IsType<SelectWithinClosedLineMode>(view.CurrentInterfaceMode);
                // The click at (1028, 2012) lies 2 m from PLOT's edges but 11 m from OPEN's
                // nearest segment, at y = 2001. PLOT is therefore the line taken, and the zone
                // copies its four corners.
                Click(Original(view), 1028, 2012);
                WaitForCloud(view);
                ZonePolygon zone = view.Geometry.SelectionZones.Single();
                Assert.Equal(4, zone.Points.Count);
                long inside = CountInside(view.CurrentOctree, p => p.X > 1010 && p.X < 1030 && p.Y > 2010 && p.Y < 2030);
                Assert.Equal(inside, Selected(view).PointsCount);
            });
        }

        [Fact]
        public void E10_AFilterThinsTheSelectionAndRemovingItClearsTheFilteredPoints()
        {
            string las = Las("filter", 3000, 12);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                view.DoToolBarAction(Action.SelectAll);
                WaitForCloud(view);
                // The filter dialog is answered with a 2D distance of 5. The dialog is matched by
                // type name only.
                Desk.Dialogs.Enqueue(f =>
                {
                    if (f.GetType().Name != "FilterByCoordinate") return false;
                    Field<RadioButton>(f, "checkBox2DDistance").Checked = true;
                    Field<TextBox>(f, "entry2DDistance").Text = "5";
                    Field<Button>(f, "buttonOk").PerformClick();
                    return true;
                });
                view.DoToolBarAction(Action.Filter);
                // The filter runs in the background, so the test waits for the first filtered
                // points and then for the workers.
                Desk.WaitFor(() => Selected(view).FilteredPoints.Count > 0);
                WaitForCloud(view);
                int filtered = Selected(view).FilteredPoints.Count;
                // The filtered count must fall between 20 and 200, and every zone is flagged
                // Filtered.
                Assert.InRange(filtered, 20, 200);
                Assert.All(view.Geometry.SelectionZones, z => Assert.True(z.Filtered));

                // Yes accepts ClearFilter's confirmation. Afterwards no filtered points remain and
                // no zone stays flagged.
                Desk.MessageAnswer = text => DialogResult.Yes;
                view.DoToolBarAction(Action.ClearFilter);
                Assert.Empty(Selected(view).FilteredPoints);
                Assert.All(view.Geometry.SelectionZones, z => Assert.False(z.Filtered));
            });
        }

        [Fact]
        public void E10_ADistanceThatIsNotANumberWarnsAndCancelKeepsTheEarlierFilter()
        {
            string las = Las("filterkept", 1000, 12);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                view.DoToolBarAction(Action.SelectAll);
                WaitForCloud(view);
                // An earlier 2D filter of 5 is stored first, so the test can show it survives the
                // cancelled dialog.
                ApplicationSettings.PointCloud.FilterType = BELMETO.Models.FilterType.FILTER2D;
                ApplicationSettings.PointCloud.FilterArguments = new List<double> { 5 };
                Desk.Dialogs.Enqueue(f =>
                {
                    if (f.GetType().Name != "FilterByCoordinate") return false;
                    Field<RadioButton>(f, "checkBox3DDistance").Checked = true;
                    Field<TextBox>(f, "entry3DDistance").Text = "abc";
                    // The warning is modal, so the clicks run once the dialog's loop is going.
                    f.BeginInvoke(new System.Action(() =>
                    {
                        // OK meets "abc" and raises the not-a-number message, which Desk answers
                        // in a nested tick. Cancel then closes the dialog.
                        Field<Button>(f, "buttonOk").PerformClick();
                        Field<Button>(f, "buttonCancel").PerformClick();
                    }));
                    return true;
                });
                view.DoToolBarAction(Action.Filter);
                // The warning text must be among the messages Desk recorded.
                Assert.Contains(string.Format(Program.Language.NotANumber, "abc"), Desk.Messages);
                Assert.Equal(BELMETO.Models.FilterType.FILTER2D, ApplicationSettings.PointCloud.FilterType);
                Assert.Equal(new[] { 5.0 }, ApplicationSettings.PointCloud.FilterArguments);
                // The cancelled dialog leaves the stored filter unchanged and filters no points.
                Assert.Empty(Selected(view).FilteredPoints);
            });
        }

        [Fact]
        public void E11_AddPointModePutsACodedPointOnTheCloudPointClicked()
        {
            string las = Las("coded", 3000, 13);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                view.DoToolBarAction(Action.AddPoint);
                Assert.IsType<AddPointMode>(view.CurrentInterfaceMode);
                // The coded point must land within 1 m of the click in plan. Its height comes from
                // the cloud, which lies between 10 and about 14.6.
                Click(Original(view), 1030, 2020);
                CodedPoint point = view.Geometry.Points.Single();
                Assert.True(Math.Abs(point.X - 1030) < 1 && Math.Abs(point.Y - 2020) < 1);
                Assert.InRange(point.Z, 10, 15);

                // Yes accepts the confirmation that ClearPoints asks for.
                Desk.MessageAnswer = text => DialogResult.Yes;
                view.DoToolBarAction(Action.ClearPoints);
                Assert.Empty(view.Geometry.Points);
            });
        }

        [Fact]
        public void E12_ABreakLineCutsTheUserLinesItCrosses()
        {
            string las = Las("breaks", 1000, 14);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                // FENCE runs along y = 2010 from x = 1000 to 1040, with z rising 10, 12, 14. WALL
                // ends at x = 1005, so the break line at x = 1030 crosses only FENCE.
                view.Geometry.Lines.Add(new Line { Code = "FENCE", Points = new List<Point3D> { new Point3D(1000, 2010, 10), new Point3D(1020, 2010, 12), new Point3D(1040, 2010, 14) } });
                view.Geometry.Lines.Add(new Line { Code = "WALL", Points = new List<Point3D> { new Point3D(1000, 2030, 10), new Point3D(1005, 2030, 10) } });
                view.DoBreakLines(new Line { Points = new List<Point3D> { new Point3D(1030, 2000, 0), new Point3D(1030, 2040, 0) } });
                Assert.Equal(3, view.Geometry.Lines.Count);
                Line left = view.Geometry.Lines[0], right = view.Geometry.Lines[1];
                Assert.Equal("FENCE", right.Code);
                // The cut falls midway between (1020, z 12) and (1040, z 14), so the new end point
                // has z = 13.
                Assert.Equal(1030, left.Points.Last().X, 6);
                Assert.Equal(13, left.Points.Last().Z, 6);
                Assert.Equal(1030, right.Points.First().X, 6);
                // After the split, IDs run 0, 1, 2 in list order, and the user data is marked
                // unsaved.
                Assert.Equal(new[] { 0, 1, 2 }, view.Geometry.Lines.Select(l => l.ID));
                Assert.False(view.SavedUserData);
            });
        }

        [Fact]
        public void E12_ALineStartedAfterOneWasContinuedFromItsEndIsANewLine()
        {
            string las = Las("lines", 200, 28);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                PCScene scene = Original(view);
                // finish queues the answer for the line-finishing dialog, with "start line" set as
                // asked. It then middle-clicks at (1030, 2030) to bring that dialog up.
                System.Action<bool> finish = more =>
                {
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is FinalizeLineDialog)) return false;
                        Field<CheckBox>(form, "checkStartLine").Checked = more;
                        Field<Button>(form, "buttonAccept").PerformClick();
                        return true;
                    });
                    Click(scene, 1030, 2030, MouseButtons.Middle);
                };
                Field<ToolStripMenuItem>(Program.MainForm, "MenuPCAddLine").PerformClick();
                Click(scene, 1010, 2010);
                Click(scene, 1020, 2010);
                finish(true);
                // This middle click on the first line's end continues that line, and the next left
                // click makes its third point.
                Click(scene, 1020, 2010, MouseButtons.Middle);
                Click(scene, 1030, 2010);
                finish(true);
                Click(scene, 1010, 2030);
                Click(scene, 1020, 2030);
                finish(false);
                // Expected: 1010 → 1020 → 1030 along y = 2010 as one 3-point line, then a separate
                // 2-point line along y = 2030.
                Assert.Equal(new[] { 3, 2 }, view.Geometry.Lines.Select(l => l.Points.Count));
            });
        }

        [Fact]
        public void E14_RotateStartsAnOrbitAndPanAndZoomExtentsKeepTheView()
        {
            string las = Las("orbit", 1000, 15);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                view.DoToolBarAction(Action.Rotate);
                Assert.IsType<OrbitMode>(view.CurrentMovementMode);
                view.DoToolBarAction(Action.Pan);
                Assert.IsType<PanMode>(view.CurrentMovementMode);
                view.DoToolBarAction(Action.ZoomExtents);
                Point3D centre = Original(view).GetPointFromScreenPoint(Original(view).Width / 2, Original(view).Height / 2);
                // With precision 0 the X values are rounded before comparison, so the view's
                // centre after Zoom Extents must match the cloud's centre to the nearest metre.
                Assert.Equal(view.CurrentOctree.TightBounds.Center.X, centre.X, 0);
                Assert.Equal("Centre on Chainage and Offset", Field<ToolStripMenuItem>(Program.MainForm, "MenuPCCenterOnChainageAndOffset").Text);
            });
        }

        [Fact]
        public void E15_TheViewMenuSwitchesPartsOfEachScene()
        {
            Desk.Run(() =>
            {
                // No cloud is needed. The menu item is flipped twice, and each call must carry the
                // checked state into the setting, so the setting ends at its starting value.
                ToolStripMenuItem item = Field<ToolStripMenuItem>(Program.MainForm, "MenuPCSelPointCloud");
                item.Checked = !ApplicationSettings.PointCloud.SelShowPointCloud;
                Call(Program.MainForm, "UpdateShowMenu", item, EventArgs.Empty);
                Assert.Equal(item.Checked, ApplicationSettings.PointCloud.SelShowPointCloud);
                item.Checked = !item.Checked;
                Call(Program.MainForm, "UpdateShowMenu", item, EventArgs.Empty);
                Assert.Equal(item.Checked, ApplicationSettings.PointCloud.SelShowPointCloud);
            });
        }

        [Fact]
        public void H1_APointColourChosenInOptionsRecoloursTheOpenCloud()
        {
            string las = Las("recolour", 1000, 24);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                ColorType before = ApplicationSettings.PointCloud.OriPointColor;
                try
                {
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is DefaultDisplaySettings)) return false;
                        // The options dialog is answered with the height-map colouring.
                        Field<ComboBox>(form, "comboOriPointColor").SelectedIndex = (int)ColorType.HeightMap;
                        Field<Button>(form, "buttonOk").PerformClick();
                        return true;
                    });
                    Call(Program.MainForm, "MenuPCOptions_Click", null, EventArgs.Empty);
                    WaitForCloud(view);

                    // The colours the scene draws are read back from the node's GL colour buffer.
                    OctreeNode node = view.CurrentOctree.SceneNodes[Original(view)].First(n => n.RenderItem != null);
                    // The expected colours are worked out on the CPU for the first drawn node. The
                    // node's GL colour buffer is then read back from the main window's
                    // buffer-store context for comparison.
                    BELRORO.Services.GeometryExtensionMethods.LoadVertices(node, ColorType.HeightMap);
                    float[] expected = node.Colors, shown = new float[expected.Length];
                    node.Vertices = node.Colors = null;
                    Program.MainForm.VertexBufferStore.MakeCurrent();
                    GL.BindBuffer(BufferTarget.ArrayBuffer, node.RenderItem.VboRgba);
                    GL.GetBufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(shown.Length * sizeof(float)), shown);
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    Assert.Equal(expected, shown);
                }
                finally
                {
                    // ApplicationSettings is shared by every test in the process, so the colour
                    // choice is put back even if an assertion fails.
                    ApplicationSettings.PointCloud.OriPointColor = before;
                }
            });
        }

        [Fact]
        public void E23_OpenDtmFromThePointCloudMenuOpensTheModelInANewTerrainTabAndItsRecentList()
        {
            string las = Las("beside", 1000, 25);
            string file = Path.Combine(dir, "beside.belmeto");
            var model = new DTM { Name = "beside" };
            // Three points and no triangles, written to a model file with the program's writer.
            foreach (var p in new[] { new DTMPoint(1000, 2000, 10), new DTMPoint(1010, 2000, 11), new DTMPoint(1000, 2010, 12) }) model.Points.Add(p);
            new BELMETO.Native.BELMETOFile.BELMETOWrite().WriteFile(model, file, "Test");
            Desk.Run(() =>
            {
                PointCloudView cloud = OpenCloud(las);
                int tabs = Field<TabControl>(Program.MainForm, "TabControlMain").TabCount;
                Desk.Dialogs.Enqueue(Desk.FileDialog(file));
                // The append dialog is answered with New Tab rather than joining the model to a
                // current one.
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is BELMETO.Native.BELMETOFile.BELMETOAppendToCurrentModel)) return false;
                    f.Controls.OfType<Button>().First(b => b.Text == "New Tab").PerformClick();
                    return true;
                });
                Call(Program.MainForm, "MenuPCOpenDTM_Click", null, EventArgs.Empty);
                Desk.Pump(300);
                // No MB_0035 message may appear. One more tab must exist, holding a terrain view
                // with the three points.
                Assert.DoesNotContain(Desk.Messages, m => m.Contains(Program.Language["MB_0035"]));
                Assert.Equal(tabs + 1, Field<TabControl>(Program.MainForm, "TabControlMain").TabCount);
                DTMView view = Assert.IsType<DTMView>(Program.MainForm.CurrentView);
                Assert.Equal(3, view.ForegroundModel.Points.Count);

                // Back on the cloud's tab, File > Recent offers the model just opened.
                Program.MainForm.MakeViewActive(cloud);
                ToolStripMenuItem recent = Field<ToolStripMenuItem>(Program.MainForm, "MenuPCRecent");
                // The File drop-down's opening handler must enable Recent, and Recent's own
                // opening handler must list the model file with either kind of separator.
                Call(Program.MainForm, "MenuPCFile_DropDownOpening", null, EventArgs.Empty);
                Assert.True(recent.Enabled);
                Call(Program.MainForm, "MenuPCRecent_DropDownOpening", recent, EventArgs.Empty);
                Assert.Contains(recent.DropDownItems.Cast<ToolStripItem>(), i => i.Text.Contains(file.Replace('/', '\\')) || i.Text.Contains(file));
            });
        }

        [Fact]
        public void E16_TheFeatureFileChosenIsTheOneRead()
        {
            string features = Path.Combine(dir, "mine.ini");
            // A features file with one point code and empty break-line and line sections.
            File.WriteAllText(features, "[Points]\r\nMYTREE=0,128,0,TREE,1\r\n[Break Lines]\r\n[Lines]\r\n");
            Desk.Run(() =>
            {
                string before = ApplicationSettings.Window.FeaturesPath;
                try
                {
                    Desk.Dialogs.Enqueue(f =>
                    {
                        if (!(f is FeaturesDialog dialog)) return false;
                        // The dialog's path and cancel flag are set through reflection instead of
                        // through its controls.
                        typeof(FeaturesDialog).GetProperty("FeaturesPath").SetValue(dialog, features);
                        typeof(FeaturesDialog).GetProperty("Cancelled").SetValue(dialog, false);
                        dialog.DialogResult = DialogResult.OK;
                        return true;
                    });
                    Program.MainForm.OpenFeaturesFile();
                    Assert.Equal(features, ApplicationSettings.Window.FeaturesPath);
                }
                finally
                {
                    // The earlier features path and settings are put back for the following tests.
                    ApplicationSettings.Window.FeaturesPath = before;
                    ApplicationSettings.Feature = File.Exists(before ?? "") ? new BELRORO.Settings.FeatureSettings(before) : new BELRORO.Settings.FeatureSettings();
                }
            });
        }

        [Fact]
        public void E17_ALiveSectionDrawnOnTheCloudShowsThePointsWithinItsSweep()
        {
            string las = Las("live", 4000, 24);
            Desk.Run(() =>
            {
                double sweep = ApplicationSettings.Section.SweepDistance;
                try
                {
                    // A sweep of 1 is taken by the bands below as 0.5 m on each side of the
                    // section line.
                    ApplicationSettings.Section.SweepDistance = 1;
                    PointCloudView view = OpenCloud(las);
                    view.DoToolBarAction(Action.LiveSection);
                    Assert.IsType<LiveSectionMode>(view.CurrentInterfaceMode);
                    // The two clicks draw the section along y = 2020 from x = 1010 to 1050.
                    Click(Original(view), 1010, 2020);
                    Click(Original(view), 1050, 2020);
                    Desk.WaitFor(() => !WorkerPool.SectionWorker.IsBusy);
                    Desk.Pump(300);
                    CrossSection section = view.SectionView.LiveSection;
                    // The section's count must fall between a band 0.45 m from the line, shrunk
                    // 0.2 m at each end, and a band 0.55 m from it, grown 0.2 m. Points near the
                    // sweep edge or the line's ends may then go either way.
                    long inner = CountInside(view.CurrentOctree, p => p.X > 1010.2 && p.X < 1049.8 && Math.Abs(p.Y - 2020) < 0.45);
                    long outer = CountInside(view.CurrentOctree, p => p.X > 1009.8 && p.X < 1050.2 && Math.Abs(p.Y - 2020) < 0.55);
                    Assert.InRange(section.OriginalPoints.Count, inner, outer);
                    Assert.True(inner > 20);
                }
                finally
                {
                    ApplicationSettings.Section.SweepDistance = sweep;
                }
            });
        }

        [Fact]
        public void E17_ClearingTheSectionStripReleasesEveryBuffer()
        {
            string las = Las("section", 1000, 16);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                SimpleSection strip = Field<SimpleSection>(view, "crossSectionDataControl");
                // Six floats are two XYZ points, so entry "a" records a count of 2 at index 3.
                // "cPoint" goes into the one-time buffers.
                Program.MainForm.LoadBufferToDictionary(strip, strip.PointBuffers, "a", new float[] { 0, 0, 0, 1, 1, 1 }, new float[] { 1, 0, 0, 0, 1, 0 });
                Program.MainForm.LoadBufferToDictionary(strip, strip.PointBuffers, "b", new float[] { 0, 0, 0 }, new float[] { 1, 1, 1 });
                Program.MainForm.LoadBufferToDictionary(strip, strip.OneTimeBuffers, "cPoint", new float[] { 0, 0, 0 }, new float[] { 1, 1, 1 });
                Assert.Equal(2, (int)strip.PointBuffers["a"][3]);
                // ClearSection must empty both dictionaries.
                view.ClearSection(strip);
                Assert.Empty(strip.PointBuffers);
                Assert.Empty(strip.OneTimeBuffers);
            });
        }

        [Fact]
        public void E19_PointToPointShowsTheDistanceBetweenTheTwoPointsClicked()
        {
            string las = Las("cogo", 1000, 17);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                view.DoToolBarAction(Action.PointToPoint);
                Assert.IsType<PointToPointMode>(view.CurrentInterfaceMode);
                Click(Original(view), 1010, 2010);
                Click(Original(view), 1022, 2015);
                // From (1010, 2010) to (1022, 2015) the plan distance is √(12² + 5²) = 13. The 0.2
                // m margin allows for the points actually picked from the cloud.
                Assert.InRange(double.Parse(Field<TextBox>(view, "entryDistance").Text, CultureInfo.InvariantCulture), 12.8, 13.2);
                Assert.Contains("13.", Field<TextBox>(view, "entryCogoResult").Text);
            });
        }

        [Fact]
        public void E19_OneClickOnThePointToPointButtonStartsItsModeAndASecondClosesIt()
        {
            string las = Las("ruler", 1000, 26);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                BELMETOToggleButton button = Field<BELMETOToolStripToggleButton>(view, "buttonPointToPoint").BELMETOToggleButtonControl;
                // The button's down and up handlers are called directly, the same way Click does
                // for scenes.
                var args = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                Call(button, "OnMouseDown", args);
                Call(button, "OnMouseUp", args);
                Assert.IsType<PointToPointMode>(view.CurrentInterfaceMode);
                Call(button, "OnMouseDown", args);
                Call(button, "OnMouseUp", args);
                // The second press returns the view to PickPointMode and unchecks the button.
                Assert.IsType<PickPointMode>(view.CurrentInterfaceMode);
                Assert.False(button.Checked);
            });
        }

        [Fact]
        public void E19_OnANewInstallThePointToPointBearingIsShownInDegrees()
        {
            string las = Las("bearing", 1000, 27);
            BELRORO.Settings.WindowSettings window = ApplicationSettings.Window;
            Desk.Run(() =>
            {
                try
                {
                    // The start's own settings, with no belmeto.ini in the documents folder.
                    ApplicationSettings.Window = new BELRORO.Settings.WindowSettings(new string[0], Application.ExecutablePath);
                    PointCloudView view = OpenCloud(las);
                    view.DoToolBarAction(Action.PointToPoint);
                    Click(Original(view), 1010, 2010);
                    Click(Original(view), 1022, 2015);
                    // The bearing of (12, 5) from north is atan(12 / 5) ≈ 67.38°, that is
                    // 67°22'48". The pattern accepts 66 to 68 degrees written in degrees, minutes
                    // and seconds.
                    Assert.Matches("^6[6-8]°[0-5][0-9]'[0-5][0-9]\"$", Field<TextBox>(view, "entryBearing").Text);
                }
                finally
                {
                    ApplicationSettings.Window = window;
                }
            });
        }

        [Fact]
        public void E20_EscapeClosesThePointPopupOnceAndTheProgramGoesOn()
        {
            string las = Las("popup", 2000, 28);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                // A right click on the cloud opens exactly one point popup.
                Click(Original(view), 1020, 2015, MouseButtons.Right);
                PointInfoForm popup = Assert.Single(Application.OpenForms.OfType<PointInfoForm>());
                var closed = 0;
                popup.FormClosed += (s, e) => closed++;
                // The closing handler counts closings, so the single Escape must close the popup
                // once and dispose it while the cloud's view stays current.
                Call(popup, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Desk.Pump(200);
                Assert.Equal(1, closed);
                Assert.True(popup.IsDisposed);
                Assert.Same(view, Program.MainForm.CurrentView);
            });
        }

        [Fact]
        public void E20_PickingShowsTheCloudPointUnderTheCursorInTheDataGrid()
        {
            string las = Las("pick", 3000, 18);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                // A freshly opened view starts in PickPointMode, so a plain left click picks.
                Assert.IsType<PickPointMode>(view.CurrentInterfaceMode);
                Click(Original(view), 1020, 2015);
                PointCloudViewSettings settings = Field<PointCloudViewSettings>(view, "settings");
                // The picked position must lie within 1 m of the click. Its height must lie in the
                // cloud's range, and the coordinates are shown if the check fails.
                Assert.True(Math.Abs(settings.lastPointX - 1020) < 1 && Math.Abs(settings.lastPointY - 2015) < 1, settings.lastPointX + "," + settings.lastPointY);
                Assert.InRange(settings.lastPointZ, 10, 15);
            });
        }

        /// <summary>
        /// Turns a user line across the cloud into the alignment string named as the line's
        /// code, through the LineToString button and the name prompt.
        /// </summary>
        internal static Alignment MakeString(PointCloudView view, string name)
        {
            // The line runs along y = 2020 from x = 1005 through 1030 to 1055, 50 m in all. The
            // click lands on its middle vertex.
            view.Geometry.Lines.Add(new Line { Code = name, Points = new List<Point3D> { new Point3D(1005, 2020, 11), new Point3D(1030, 2020, 12), new Point3D(1055, 2020, 13) } });
            view.DoToolBarAction(Action.LineToString);
            Assert.IsType<LineToStringMode>(view.CurrentInterfaceMode);
            // The name prompt is confirmed as offered, so the string is named after the line's
            // code.
            Desk.Dialogs.Enqueue(f =>
            {
                if (!(f is UserPrompt prompt)) return false;
                Field<Button>(prompt, "buttonConformation").PerformClick();
                return true;
            });
            Click(Original(view), 1030, 2020);
            Desk.Pump(200);
            // The string made becomes the file controller's current alignment.
            return Program.FileController.CurrentAlignment;
        }

        [Fact]
        public void E21_ALineBecomesTheCurrentAlignmentString()
        {
            string las = Las("string", 2000, 21);
            Desk.Run(() =>
            {
                PointCloudView view = OpenCloud(las);
                // A random suffix gives each test's string a name no other test uses.
                Alignment alignment = MakeString(view, "CL" + Guid.NewGuid().ToString("N").Substring(0, 6));
                Assert.NotNull(alignment);
                Assert.Equal(view.Geometry.Lines.Last().Code, alignment.StringName);
                // The chainage range equals the line's 25 + 25 = 50 m length.
                Assert.Equal(50, alignment.Horizontal.MaxChainage - alignment.Horizontal.MinChainage, 3);
            });
        }

        [Fact]
        public void E18_SectionsAreTakenAtTheChainagesChosenAndOutlinedOnThePlan()
        {
            string las = Las("sections", 4000, 22);
            Desk.Run(() =>
            {
                // The test turns this permission on before the view is opened.
                Program.Permissions[2] = true;
                PointCloudView view = OpenCloud(las);
                Assert.NotNull(MakeString(view, "SX" + Guid.NewGuid().ToString("N").Substring(0, 6)));
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is TakeSections dialog)) return false;
                    // The sections dialog is given chainages 10, 25 and 40 along the 50 m string,
                    // offsets of ±10 m and a sweep of 0.5.
                    dialog.Chainages.Clear();
                    dialog.Chainages.AddRange(new[] { 10.0, 25.0, 40.0 });
                    Field<TextBox>(dialog, "entryOffMinimum").Text = "-10";
                    Field<TextBox>(dialog, "entryOffMaximum").Text = "10";
                    Field<TextBox>(dialog, "entrySweepDistance").Text = "0.5";
                    Call(dialog, "buttonOk_Click", null, EventArgs.Empty);
                    return true;
                });
                view.DoToolBarAction(Action.TakeSections);
                // Sections are taken on the section worker. The test waits for it and pumps before
                // reading the list.
                Desk.WaitFor(() => !WorkerPool.SectionWorker.IsBusy);
                Desk.Pump(300);
                List<CrossSection> sections = view.SectionView.CrossSectionList;
                Assert.Equal(new[] { 10.0, 25.0, 40.0 }, sections.Select(c => c.Chainage));
                // Each section must catch more than 10 cloud points.
                Assert.All(sections, c => Assert.True(c.OriginalPoints.Count > 10));
                // Each section's four-sided outline is drawn on the plan as four line pairs, and
                // goes with the sections.
                Assert.Equal(3 * 8, Original(view).RenderItems[BELMETO.Models.Rendering.RenderItemType.SectionBounds].Count);
                view.SectionView.RemoveAllChainageSections();
                // Removing every chainage section drops the outline render item altogether.
                Assert.False(Original(view).RenderItems.ContainsKey(BELMETO.Models.Rendering.RenderItemType.SectionBounds));
            });
        }
    }

    /// <summary>
    /// Every test class in "Desk" shares the one UI thread and main window. DisableParallelization
    /// keeps this collection from running alongside any other.
    /// </summary>
    [CollectionDefinition("Desk", DisableParallelization = true)]
    public class DeskCollection
    {
    }

    /// <summary>
    /// One UI thread for every test: it owns the main window, pumps messages while tests wait,
    /// and answers modal dialogs: message boxes by MessageAnswer (Yes, else OK, by default) and
    /// other dialogs by the answers queued in Dialogs, in order. A dialog nobody answers is
    /// cancelled after three seconds.
    /// </summary>
    internal static class Desk
    {
        /// <summary>
        /// Bodies queued for the UI thread, run one at a time in the order added.
        /// </summary>
        private static readonly BlockingCollection<System.Action> work = new BlockingCollection<System.Action>();
        /// <summary>
        /// Guards the one-time creation of the UI thread when tests call Run together.
        /// </summary>
        private static readonly object gate = new object();
        private static Thread thread;
        /// <summary>
        /// A WinForms timer created on the UI thread. It ticks there both in Pump and WaitFor and
        /// inside a modal dialog's own loop, which is how blocked ShowDialog calls get answered.
        /// </summary>
        private static Timer timer;
        /// <summary>
        /// When each modal form was first met, for the three-second cancel.
        /// </summary>
        private static readonly Dictionary<Form, Stopwatch> seen = new Dictionary<Form, Stopwatch>();
        /// <summary>
        /// Forms being answered now. A form in this set is skipped, so a nested tick does not take
        /// it again.
        /// </summary>
        private static readonly HashSet<Form> handled = new HashSet<Form>();

        /// <summary>
        /// Chooses a message box's button from its text. If it is null, or no button matches its
        /// result, the box falls back to Yes, then OK, then the first button.
        /// </summary>
        public static Func<string, DialogResult?> MessageAnswer;
        /// <summary>
        /// Text of every message box answered, plus a "cancelled" line for each dialog given up on.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Only the front answer is tried on each unanswered modal form. It is removed only when it
        /// returns true, so answers must be queued in the order the dialogs appear.
        /// </summary>
        public static readonly Queue<Func<Form, bool>> Dialogs = new Queue<Func<Form, bool>>();

        /// <summary>
        /// Runs the body on the UI thread and blocks the calling test until it ends. It waits up to
        /// two minutes, then rethrows the body's exception with its original stack.
        /// </summary>
        public static void Run(System.Action body)
        {
            lock (gate)
            {
                if (thread == null)
                {
                    // The thread is created once, on the first Run, and lives for the whole
                    // process. As a background thread it does not keep the process alive.
                    thread = new Thread(() =>
                    {
                        // With this context, background-worker progress and completion events come
                        // back to this thread.
                        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                        foreach (System.Action action in work.GetConsumingEnumerable())
                        {
                            action();
                        }
                    }) { IsBackground = true };
                    // Windows Forms dialogs need a single-threaded apartment.
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                }
            }
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try { body(); }
                catch (Exception e) { error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e; }
                finally { done.Set(); }
            });
            // On timeout the body is still running on the UI thread, and later Run calls queue
            // behind it.
            if (!done.Wait(TimeSpan.FromMinutes(2))) throw new TimeoutException("The UI thread did not finish.");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>The program's own start, without its message loop.</summary>
        public static void Start()
        {
            // Runs once per process. Later calls find the window already built.
            if (Program.MainForm != null) return;
            // Mono's file dialog falls back to the desktop folder when the folder it last showed
            // is gone (an earlier test's), and shows a message nobody answers while that folder
            // is missing, which a fresh home lacks.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            Program.Initialize(new string[0]);
            // A backup left by an earlier process would be offered to the first new view, as E8
            // shows, so it is deleted first.
            if (File.Exists(ApplicationSettings.Window.BackupPath)) File.Delete(ApplicationSettings.Window.BackupPath);
            // Started before the main window is built, so modal dialogs that opening it shows are
            // answered too.
            timer = new Timer { Interval = 100 };
            timer.Tick += Answer;
            timer.Start();
            Program.MainForm = new MainWindow();
            Program.MainForm.Show();
            // Lets the window finish showing before any test uses it.
            Pump(500);
        }

        public static void Pump(int milliseconds)
        {
            // Processes messages for the given time in 5 ms steps. Timer ticks, and so dialog
            // answers, run inside it.
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static void WaitFor(Func<bool> condition, int milliseconds = 90000)
        {
            // Processes messages until the condition holds. Past the limit (90 s by default) it
            // throws, listing the recorded messages so a dialog that blocked progress shows up in
            // the failure.
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > milliseconds) throw new TimeoutException("Still waiting after " + milliseconds + " ms; messages: " + string.Join(" | ", Messages));
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>Types a path into a file dialog's name box and presses Open or Save.</summary>
        public static Func<Form, bool> FileDialog(string path)
        {
            return form =>
            {
                // Matches only the file dialog's form type. Returning false leaves the answer
                // queued for the next modal form.
                if (form.GetType().FullName != "System.Windows.Forms.CommonDialog+DialogForm") return false;
                // Only controls of exactly ComboBox type count, not subclasses. The second such
                // box is taken as the file-name box.
                List<ComboBox> boxes = form.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
                Button button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "Save");
                if (boxes.Count < 2 || button == null) return false;
                boxes[1].Text = path;
                button.PerformClick();
                return true;
            };
        }

        private static void Answer(object sender, EventArgs e)
        {
            // A snapshot is taken, because answering a form can open or close others during the
            // loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // The main window, hidden or non-modal forms, disposed forms and forms already
                // being answered are left alone.
                if (form == Program.MainForm || !form.Visible || !form.Modal || form.IsDisposed || handled.Contains(form)) continue;
                if (!seen.ContainsKey(form)) seen[form] = Stopwatch.StartNew();
                // A form being answered is marked first, so a dialog its answer opens is answered
                // in a nested tick without this form being taken again.
                handled.Add(form);
                if (form is BELMETOMessageBox)
                {
                    // The message text is the joined text of the box's labels, and it is recorded
                    // before the button is chosen.
                    string text = string.Join(" ", form.Controls.OfType<Label>().Select(l => l.Text));
                    Messages.Add(text);
                    List<Button> buttons = form.Controls.OfType<Button>().ToList();
                    DialogResult? wanted = MessageAnswer?.Invoke(text);
                    Button pick = buttons.FirstOrDefault(b => wanted.HasValue && b.DialogResult == wanted.Value)
                        ?? buttons.FirstOrDefault(b => b.DialogResult == DialogResult.Yes)
                        ?? buttons.FirstOrDefault(b => b.DialogResult == DialogResult.OK)
                        ?? buttons.First();
                    // Setting DialogResult on a modal form closes it. The box stays in handled, so
                    // it is not taken again.
                    form.DialogResult = pick.DialogResult;
                    continue;
                }
                bool answered = false;
                try
                {
                    // The front answer is applied to this form. If it returns false, the queue
                    // does not advance.
                    answered = Dialogs.Count > 0 && Dialogs.Peek()(form);
                }
                finally
                {
                    if (answered) Dialogs.Dequeue();
                }
                if (answered)
                {
                    // An answer that leaves its dialog open (a file that is refused, say) gives way
                    // to cancelling it a little later.
                    handled.Remove(form);
                    seen[form] = Stopwatch.StartNew();
                    continue;
                }
                // A form unanswered for three seconds is logged and then cancelled: through its
                // Cancel button if it has one, otherwise by setting Cancel as its result.
                if (seen[form].ElapsedMilliseconds > 3000)
                {
                    Messages.Add("cancelled " + form.GetType().Name + ": " + form.Text);
                    Button cancel = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Cancel");
                    cancel?.PerformClick();
                    if (!form.IsDisposed && form.Visible) form.DialogResult = DialogResult.Cancel;
                    continue;
                }
                // Still waiting and under the limit, so the form is unmarked and the next tick
                // tries it again.
                handled.Remove(form);
            }
        }
    }
}
