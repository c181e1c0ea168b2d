/*
 * Drives the point-cloud view through the main form's menus and simulated mouse clicks, then
 * checks the result by rendering the scene control into a bitmap and reading its pixels. Each test
 * writes a LAS file through the shared PointCloudJobTests helper and does all UI work inside
 * Desk.Run. The class owns that helper and disposes it. Pixel checks compare against the
 * background colour the application settings give for the scene's type, so they hold whatever that
 * colour is set to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Views;
using Xunit;
using static BELRORO.Tests.Reflect;

namespace BELRORO.Tests
{
    /// <summary>
    /// What the point-cloud scenes draw (JOBS.md E6, E12, E15), read back from the drawn scene.
    /// </summary>
    [Collection("Desk")]
    public class PointCloudSceneTests : IDisposable
    {
        /// <summary>
        /// Writes the LAS files and opens them in the view; it is disposed with this instance, so
        /// its files live only as long as one test.
        /// </summary>
        private readonly PointCloudJobTests jobs = new PointCloudJobTests();

        public void Dispose() => jobs.Dispose();

        private static Bitmap Drawn(PCScene scene)
        {
            // Renders the control at its client size; the caller owns the returned bitmap and must
            // dispose it.
            var bitmap = new Bitmap(scene.ClientSize.Width, scene.ClientSize.Height);
            scene.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        /// <summary>The pixels of the drawn scene that are not its background colour.</summary>
        private static int Shown(PCScene scene)
        {
            // Every pixel that differs from the background is counted, so a hidden cloud must give
            // exactly zero, whatever colour the background is.
            int background = ApplicationSettings.PointCloud.GetBackgroundColor(scene.Type).ToArgb(), count = 0;
            using (Bitmap bitmap = Drawn(scene))
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() != background) count++;
            return count;
        }

        /// <summary>The colours of a pixel and its eight neighbours.</summary>
        private static List<int> Around(Bitmap bitmap, Point p) =>
            (from dx in new[] { -1, 0, 1 } from dy in new[] { -1, 0, 1 } select bitmap.GetPixel(p.X + dx, p.Y + dy).ToArgb()).ToList();

        [Fact]
        public void TheViewMenuHidesTheCloudAndShowsItAgain()
        {
            string las = jobs.Las("shown", 3000, 31);
            Desk.Run(() =>
            {
                PCScene scene = Field<PCScene>(PointCloudJobTests.OpenCloud(las), "originalDataControl");
                ToolStripMenuItem item = Field<ToolStripMenuItem>(Program.MainForm, "MenuPCOriPointCloud");
                // Both drop-down handlers are invoked directly, as opening the two menus would,
                // before the menu item is clicked.
                Call(Program.MainForm, "MenuPCOriginalScene_DropDownOpening", null, EventArgs.Empty);
                Call(Program.MainForm, "MenuPCSelectionScene_DropDownOpening", null, EventArgs.Empty);
                // The count taken while the cloud is shown is the baseline: a second click on the
                // same item must restore exactly this many pixels, and it must exceed 1000 so an
                // empty scene cannot pass.
                int shown = Shown(scene);
                item.PerformClick();
                Assert.Equal(0, Shown(scene));
                item.PerformClick();
                Assert.Equal(shown, Shown(scene));
                Assert.True(shown > 1000, shown + " cloud pixels");
            });
        }

        [Fact]
        public void ALineAddedOnTheCloudIsDrawnWhereItLies()
        {
            string las = jobs.Las("line", 200, 32);
            Desk.Run(() =>
            {
                PointCloudView view = PointCloudJobTests.OpenCloud(las);
                PCScene scene = Field<PCScene>(view, "originalDataControl");
                // World point 1030,2020 is midway between the line ends clicked below at 1010 and
                // 1050, so before the line exists its 3x3 pixel neighbourhood must be all
                // background.
                Point middle = PointCloudJobTests.Screen(scene, 1030, 2020);
                int background = ApplicationSettings.PointCloud.GetBackgroundColor(scene.Type).ToArgb();
                using (Bitmap before = Drawn(scene))
                    Assert.All(Around(before, middle), c => Assert.Equal(background, c));

                Field<ToolStripMenuItem>(Program.MainForm, "MenuPCAddLine").PerformClick();
                PointCloudJobTests.Click(scene, 1010, 2020);
                PointCloudJobTests.Click(scene, 1050, 2020);
                // The handler is queued before the middle click that raises FinalizeLineDialog; it
                // returns false for any other form, leaving that form unhandled.
                Desk.Dialogs.Enqueue(form =>
                {
                    if (!(form is FinalizeLineDialog)) return false;
                    Field<Button>(form, "buttonAccept").PerformClick();
                    return true;
                });
                // A middle click at the last point ends the line, after which the view's geometry
                // must hold exactly one line.
                PointCloudJobTests.Click(scene, 1050, 2020, MouseButtons.Middle);
                Assert.Single(view.Geometry.Lines);
                // Only one of the nine pixels around the midpoint has to differ from the
                // background, so a line drawn one pixel off still counts.
                using (Bitmap after = Drawn(scene))
                    Assert.Contains(Around(after, middle), c => c != background);
            });
        }

        [Fact]
        public void TheGeoReferencedImageHoldsTheCloudsColoursWhereTheCloudIs()
        {
            string las = jobs.Las("image", 2000, 33);
            string png = Path.Combine(Path.GetDirectoryName(las), "image.png");
            Desk.Run(() =>
            {
                // Permission index 1 is switched on before the export menu item is used.
                Program.Permissions[1] = true;
                PointCloudView view = PointCloudJobTests.OpenCloud(las);
                PCScene scene = Field<PCScene>(view, "originalDataControl");
                // The queued file-dialog answer makes the export write image.png beside the LAS
                // file.
                Desk.Dialogs.Enqueue(Desk.FileDialog(png));
                Field<ToolStripMenuItem>(Program.MainForm, "MenuPCExportGeoRefImage").PerformClick();
                using (var image = new Bitmap(png))
                {
                    // The checked points are those loaded from the nodes the octree lists for this
                    // scene.
                    List<CloudPoint> drawn = view.CurrentOctree.SceneNodes[scene].SelectMany(n => n.LoadIntoStore()).ToList();
                    // A point counts as found when its exact RGB appears in the 3x3 pixels around
                    // its scene screen position, so the exported image has to share the scene's
                    // pixel mapping.
                    int found = drawn.Count(p => Around(image, PointCloudJobTests.Screen(scene, p.X, p.Y)).Contains(Color.FromArgb(p.R, p.G, p.B).ToArgb()));
                    // More than 100 points must be drawn and over 80% found; with 1000 drawn
                    // points, at least 801 must match.
                    Assert.True(drawn.Count > 100 && found > drawn.Count * 0.8, found + " of " + drawn.Count + " points in their colours");
                }
            });
        }
    }
}
