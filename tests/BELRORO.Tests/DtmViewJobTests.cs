/*
 * Runs the DTM view tools end to end inside the main window, driving them through the same menu
 * items, toolbar toggle buttons and scene mouse or key handlers a user would trigger, called by
 * reflection. Test models come from Ground, a regular grid with an optional kerb string and level
 * offset, and open through Open, which records every opened view in a static list. Dispose closes
 * the views in that list and clears any current alignment so later tests start from an empty
 * window. Screen and At convert grid coordinates, measured from X0 and Y0, into pixel positions in
 * the scene, so clicks and drags land on known model points. Dialogs and message boxes get their
 * answers from handlers queued on Desk before the action that raises them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELRORO.Controls;
using BELRORO.Modes;
using BELRORO.Services;
using BELRORO.Views;
using Xunit;
using Triangle = BELMETO.Models.Triangle;
using static BELRORO.Tests.Reflect;

namespace BELRORO.Tests
{
    /// <summary>
    /// The DTM view jobs (JOBS.md section 4) run as a user runs them: a model made here is shown
    /// in a DTM tab of the main window, menus and toolbar buttons start the tools, and mouse
    /// events go to the scene, which hands them to the view and on to the active mode.
    /// </summary>
    [Collection("Desk")]
    public class DtmViewJobTests : IDisposable
    {
        /// <summary>
        /// Plan origin of the test grid. Every helper takes coordinates relative to it and adds it
        /// back, so a grid position of (30, 20) is the site point (1030, 2020).
        /// </summary>
        private const double X0 = 1000, Y0 = 2000;

        /// <summary>
        /// Views opened by any test in this class. The list is static, so teardown can reach views
        /// opened inside Desk.Run lambdas, and Dispose empties it after each test.
        /// </summary>
        private static readonly List<DTMView> opened = new List<DTMView>();

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test: it starts the
        /// desk and clears answers, messages and dialog handlers left over from the previous test.
        /// </summary>
        public DtmViewJobTests()
        {
            Desk.Run(() =>
            {
                Desk.Start();
                Desk.MessageAnswer = null;
                Desk.Messages.Clear();
                Desk.Dialogs.Clear();
            });
        }

        public void Dispose()
        {
            Desk.Run(() =>
            {
                // While the views close, any message box raised through Desk is answered No. The
                // answer is reset to null once teardown finishes.
                Desk.MessageAnswer = text => DialogResult.No;
                foreach (DTMView view in opened)
                {
                    view.CloseAllForms();
                    // The true argument is passed to RemoveView for every view opened, so all tabs
                    // a test created are gone before the next test opens its own.
                    Program.MainForm.RemoveView(view, true);
                }
                opened.Clear();
                // EastWestString sets a current alignment. It is cleared here so a later test that
                // expects no alignment does not inherit one.
                if (Program.FileController.CurrentAlignment != null) Program.FileController.UpdateAlignment(null);
                Desk.MessageAnswer = null;
            });
        }

        #region Model and view

        /// <summary>
        /// A surveyed ground model: an 11 x 11 grid, 10 m apart, rising 1 m in 20 m to the east and 1 m in 50 m to the
        /// north, with a kerb string ("KB") along y = 45 from x = 15 to x = 85.
        /// </summary>
        internal static DTM Ground(bool withKerb = true, bool triangulate = true, double raise = 0)
        {
            // The grid points go in row by row from the south-west corner, so a point's index in
            // Points is j * 11 + i, and the kerb points follow at indexes 121 to 128. Several
            // tests use this ordering to find neighbouring rows in the editing table.
            var model = new DTM { Name = "Ground" };
            for (int j = 0; j <= 10; j++)
            {
                for (int i = 0; i <= 10; i++)
                {
                    double x = i * 10, y = j * 10;
                    // PointIDs run from 1 at (0, 0) to 121 at (100, 100); for example (30, 20) has
                    // j = 2, i = 3 and ID 26.
                    model.Points.Add(new DTMPoint(X0 + x, Y0 + y, Level(x, y) + raise) { PointID = (j * 11 + i + 1).ToString() });
                }
            }
            if (withKerb)
            {
                var item = new LineFeatureItem { Code = "KB", Layer = "Kerbs" };
                // Eight kerb points, at x = 15, 25, ..., 85 on y = 45, sit midway between grid
                // rows and columns, 0.15 above the ground level there. For example KB0 at (15, 45)
                // has level 50 + 0.75 + 0.9 + 0.15 = 51.8.
                for (int i = 0; i < 8; i++)
                {
                    double x = 15 + i * 10;
                    var p = new DTMPoint(X0 + x, Y0 + 45, Level(x, 45) + 0.15) { PointID = "KB" + i, Layers = "Kerbs" };
                    model.Points.Add(p);
                    item.Points.Add(p);
                }
                var collection = new LineFeatureCollection();
                // The string's single item is stored under the key "KB1" in a collection keyed
                // "KB". Tests reach it as LineFeatures["KB"].FeatureItems["KB1"][0].
                collection.FeatureItems.Add("KB1", new List<LineFeatureItem> { item });
                model.LineFeatures.Add("KB", collection);
                model.InterpretFeatures();
                model.GeneratePointLayerStrings();
            }
            // With the 11 x 11 grid and no kerb, triangulation gives 10 x 10 cells with two
            // triangles each, 200 in total, covering 100 x 100 of plan area. Tests check that
            // count and area after each edit.
            if (triangulate) model.TriangulateModel(false);
            // As the file readers leave a model: bounds, drawing offset, features and drawing.
            model.InitModel();
            return model;
        }

        /// <summary>
        /// Ground level at a grid position. For example (50, 50) gives 50 + 2.5 + 1 = 53.5, and the
        /// extra raise argument of Ground adds to it.
        /// </summary>
        private static double Level(double x, double y) => 50 + x / 20 + y / 50;

        /// <summary>A new DTM tab with the model, as File > Open makes it.</summary>
        private static DTMView Open(DTM model)
        {
            // The view is added to the opened list straight away, so Dispose can close it even if
            // a later assertion in the test fails.
            DTMView view = Program.MainForm.CreateNewDTMView(model);
            opened.Add(view);
            Program.MainForm.PopulateModelList();
            // Gives the new tab time to lay out and draw, so the scene has its final size before
            // Screen measures it.
            Desk.Pump(300);
            return view;
        }

        /// <summary>Clicks a main-window menu item by its field name.</summary>
        private static void Menu(string name)
        {
            // Field reads the named menu item from the main form by reflection, and PerformClick
            // runs its Click handlers as a user click would.
            Field<ToolStripMenuItem>(Program.MainForm, name).PerformClick();
            Desk.Pump(50);
        }

        /// <summary>Presses a toolbar button of the view the way a user does: it toggles, then acts on mouse up.</summary>
        internal static void Button(DTMView view, string name)
        {
            // The toolbar holds a wrapper item. The pressable control inside it is what reacts to
            // mouse events, so the press goes to that control.
            Press(Field<BELMETOToolStripToggleButton>(view, name).BELMETOToggleButtonControl);
        }

        /// <summary>A click on a toggle button: it toggles on the release, then reports the click.</summary>
        internal static void Press(BELMETOToggleButton button)
        {
            // The position (5, 5) only has to fall inside the button. Down, up and click are
            // raised in that order because the button changes state on the release before
            // reporting the click.
            var args = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            Call(button, "OnMouseDown", args);
            Call(button, "OnMouseUp", args);
            Call(button, "OnClick", EventArgs.Empty);
            Desk.Pump(50);
        }

        /// <summary>The screen position of a plan point (site coordinates from the grid origin).</summary>
        internal static System.Drawing.Point Screen(BELMETOScene scene, double x, double y)
        {
            // Two screen points 100 pixels apart give the plan distance per pixel along each axis,
            // and the target is divided by that. For example, with a.X = 990 and b.X = 1010 the
            // step is 0.2 m per pixel, so x = 30 (site 1030) lands at (1030 - 990) / 0.2 = 200
            // pixels. The sign of the Y step carries any flip between screen and plan axes.
            Point3D a = scene.GetPointFromScreenPoint(0, 0), b = scene.GetPointFromScreenPoint(100, 100);
            return new System.Drawing.Point((int)Math.Round((X0 + x - a.X) / ((b.X - a.X) / 100)), (int)Math.Round((Y0 + y - a.Y) / ((b.Y - a.Y) / 100)));
        }

        /// <summary>
        /// The button defaults to Left, but tests pass None to hover the cursor over a point or
        /// Right to finish a polygon.
        /// </summary>
        private static MouseEventArgs At(BELMETOScene scene, double x, double y, MouseButtons button = MouseButtons.Left)
        {
            System.Drawing.Point p = Screen(scene, x, y);
            return new MouseEventArgs(button, 1, p.X, p.Y, 0);
        }

        private static void Down(BELMETOScene scene, MouseEventArgs e) => Call(scene, "OnMouseDown", e);

        private static void Up(BELMETOScene scene, MouseEventArgs e) => Call(scene, "OnMouseUp", e);

        internal static void Move(BELMETOScene scene, MouseEventArgs e) => Call(scene, "OnMouseMove", e);

        internal static void Click(BELMETOScene scene, double x, double y, MouseButtons button = MouseButtons.Left)
        {
            MouseEventArgs e = At(scene, x, y, button);
            // A buttonless move comes before the press, so the scene and its mode know where the
            // cursor is before the click arrives, as they would after a real mouse move.
            Move(scene, new MouseEventArgs(MouseButtons.None, 0, e.X, e.Y, 0));
            Down(scene, e);
            Up(scene, e);
            Desk.Pump(30);
        }

        private static void Key(BELMETOScene scene, Keys key)
        {
            Call(scene, "OnKeyDown", new KeyEventArgs(key));
            Call(scene, "OnKeyUp", new KeyEventArgs(key));
        }

        private static DTMPoint PointAt(DTM model, double x, double y)
        {
            // Matches within 1e-6 of the site position. Single throws if no point or more than one
            // point lies there, so a mistyped coordinate fails the test at once.
            return model.Points.Single(p => Math.Abs(p.X - (X0 + x)) < 1e-6 && Math.Abs(p.Y - (Y0 + y)) < 1e-6);
        }

        /// <summary>
        /// Treats a missing selection list as no selection, so tests can assert 0 before anything
        /// has been picked.
        /// </summary>
        private static int Selected(DTMScene scene) => scene.SelectedPointsList?.Count ?? 0;

        /// <summary>A left drag: press, moves with the button held, release.</summary>
        private static void Drag(BELMETOScene scene, System.Drawing.Point from, System.Drawing.Point to, MouseButtons button = MouseButtons.Left)
        {
            Down(scene, new MouseEventArgs(button, 1, from.X, from.Y, 0));
            for (int i = 1; i <= 4; i++)
            {
                // Four intermediate moves at a quarter, half, three quarters and the end, with
                // integer division. A drag from x = 100 to 221 passes 130, 160, 190 and 221.
                Move(scene, new MouseEventArgs(button, 0, from.X + (to.X - from.X) * i / 4, from.Y + (to.Y - from.Y) * i / 4, 0));
            }
            Up(scene, new MouseEventArgs(button, 1, to.X, to.Y, 0));
            Desk.Pump(30);
        }

        /// <summary>A key pressed and released in the main window, which hands it to the current view.</summary>
        private static void Press(Keys key)
        {
            // The key goes to the main form, not the scene, so the form's own routing to the
            // current view and its mode is what gets tested.
            Call(Program.MainForm, "OnKeyDown", new KeyEventArgs(key));
            Call(Program.MainForm, "OnKeyUp", new KeyEventArgs(key));
            Desk.Pump(30);
        }

        /// <summary>Plan width of what the scene shows.</summary>
        private static double ShownWidth(BELMETOScene scene)
        {
            // The width comes from the plan X of the scene's left and right edges along the top
            // row, so zoom tests can compare it before and after.
            return scene.GetPointFromScreenPoint(scene.Width, 0).X - scene.GetPointFromScreenPoint(0, 0).X;
        }

        /// <summary>
        /// The plan point under the centre pixel. Zoom and pan tests compare it against the
        /// expected centre of the view.
        /// </summary>
        private static Point3D Centre(BELMETOScene scene) => scene.GetPointFromScreenPoint(scene.Width / 2, scene.Height / 2);

        /// <summary>Queues an answer that reads a plain message box and presses OK.</summary>
        private static void ReadMessageBox(List<string> texts)
        {
            Desk.Dialogs.Enqueue(f =>
            {
                // Desk offers each opening form to the queued handler. Returning false leaves any
                // other dialog to other handlers, so a prompt that appears first does not use up
                // this answer.
                if (!f.GetType().Name.Contains("MessageBox")) return false;
                // The box's text is not read through a known property. Every non-null string field
                // of the form is joined with spaces, so the cut and fill text appears somewhere in
                // the result that the tests search.
                texts.Add(string.Join(" ", f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f) as string).Where(t => t != null)));
                // Setting DialogResult closes a modal form with OK, which lets the code that
                // showed the box carry on.
                f.DialogResult = DialogResult.OK;
                return true;
            });
        }

        /// <summary>Queues an answer that types into the program's one-line prompt and presses Ok.</summary>
        private static void AnswerPrompt(string text)
        {
            Desk.Dialogs.Enqueue(f =>
            {
                // The prompt is found by shape: its first text box and a button labelled exactly
                // "Ok". A form without both is declined, so it can be answered elsewhere.
                TextBox box = f.Controls.OfType<TextBox>().FirstOrDefault();
                Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Ok");
                if (box == null || ok == null) return false;
                box.Text = text;
                ok.PerformClick();
                return true;
            });
        }

        /// <summary>The foreground model's triangles on a surface.</summary>
        private static int OnSurface(DTM model, int id) => model.Triangles.Count(t => t.Surface != null && t.Surface.ID == id);

        /// <summary>
        /// Returns the centroid relative to the grid origin, so band checks read directly in grid
        /// units. For example, a triangle of the cell from y = 40 to 50 has a centroid Y between 40
        /// and 50.
        /// </summary>
        private static Point2D Centroid(Triangle t) => new Point2D((t.Point1.X + t.Point2.X + t.Point3.X) / 3 - X0, (t.Point1.Y + t.Point2.Y + t.Point3.Y) / 3 - Y0);

        private static double Area(DTM model)
        {
            // Half the absolute cross product of two edges gives each triangle's plan area
            // whatever its winding. The sum stays 100 * 100 = 10000 as long as the triangles still
            // cover the grid exactly once.
            return model.Triangles.Sum(t => Math.Abs((t.Point2.X - t.Point1.X) * (t.Point3.Y - t.Point1.Y) - (t.Point3.X - t.Point1.X) * (t.Point2.Y - t.Point1.Y)) / 2);
        }

        /// <summary>Chooses the surface the change-surface tools assign, in the toolbar's surface list.</summary>
        private static void ChooseSurface(DTMView view, int id)
        {
            ToolStripComboBox combo = Field<ToolStripComboBox>(view, "surfaceCombo");
            for (int i = 0; i < combo.Items.Count; i++)
            {
                // Items are matched by either "2:" as a prefix or the text "Surface 2". The loop
                // does not stop, so the last matching item ends up selected.
                if (combo.Items[i].ToString().StartsWith(id + ":") || combo.Items[i].ToString() == "Surface " + id) combo.SelectedIndex = i;
            }
        }

        /// <summary>A straight string west to east along y = 50 through the grid, as the current alignment.</summary>
        private static Alignment EastWestString()
        {
            var alignment = new Alignment();
            // Three nodes at level 52, from x = -10 to 110 along y = 50, so the string runs past
            // both edges of the grid. The GUID fragment gives each test its own .nst file name.
            alignment.LineToString(new List<Point3D> { new Point3D(X0 - 10, Y0 + 50, 52), new Point3D(X0 + 50, Y0 + 50, 52), new Point3D(X0 + 110, Y0 + 50, 52) }, "EW" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".nst");
            Program.FileController.UpdateAlignment(alignment);
            Assert.Same(alignment, Program.FileController.CurrentAlignment);
            return alignment;
        }

        #endregion

        #region D1, D2 selection

        [Fact]
        public void SelectAllAndDeselectAllFromTheEditMenu()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                // Turning off drawing of a layer and putting point 0 on it hides the corner point
                // at (0, 0).
                model.GetLayer("Hidden").Draw = false;
                model.Points[0].Layers = "Hidden";

                Menu("MenuDTMSelectAll");
                // The model has 121 grid points plus 8 kerb points, 129 in all. Select All skips
                // the hidden one, so 128 are selected and point 0 is not among them.
                Assert.Equal(model.Points.Count - 1, Selected(view.GetCurrentScene()));
                Assert.DoesNotContain(model.Points[0], view.GetCurrentScene().SelectedPointsList);

                Menu("MenuDTMDeselectAll");
                Assert.Equal(0, Selected(view.GetCurrentScene()));
            });
        }

        [Fact]
        public void SelectByPolygonTakesTheVisiblePointsInside()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                DTMScene scene = view.GetCurrentScene();
                Menu("MenuDTMSelectByPolygon");
                Assert.IsType<SelectPolygonMode>(view.CurrentInterfaceMode);

                // A triangle holding the grid points (30, 20), (40, 20) and (40, 30).
                Click(scene, 15, 12);
                Click(scene, 45, 12);
                Click(scene, 45, 42);
                Click(scene, 45, 42, MouseButtons.Right);

                // The click triangle has corners (15, 12), (45, 12) and (45, 42), with its
                // hypotenuse on y = x - 3. (30, 20), (40, 20) and (40, 30) lie below that line.
                // (20, 20), (30, 30) and (40, 40) fall on or above it, which leaves three points.
                Assert.Equal(3, Selected(scene));
                Assert.Contains(PointAt(model, 30, 20), scene.SelectedPointsList);
                Assert.Contains(PointAt(model, 40, 20), scene.SelectedPointsList);
                Assert.Contains(PointAt(model, 40, 30), scene.SelectedPointsList);
            });
        }

        [Fact]
        public void CrossingLineSelectsTheStringItCrosses()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                DTMScene scene = view.GetCurrentScene();
                Button(view, "buttonCrossingLine");
                Assert.IsType<CrossingLineMode>(view.CurrentInterfaceMode);

                // A line that misses the kerb selects nothing; one across it selects all its points.
                Click(scene, 5, 5);
                Click(scene, 5, 95);
                // The line along x = 5 stays west of the kerb, which starts at x = 15, so nothing
                // is selected. The next line, from (50, 30) to (52, 60), crosses y = 45 and picks
                // up the whole string of 8 points.
                Assert.Equal(0, Selected(scene));
                Click(scene, 50, 30);
                Click(scene, 52, 60);
                Assert.Equal(8, Selected(scene));
                Assert.True(model.LineFeatures["KB"].FeatureItems["KB1"][0].Points.All(p => scene.SelectedPointsList.Contains(p)));
            });
        }

        #endregion

        #region D3 redraw, zoom and pan

        [Fact]
        public void RedrawBuildsTheDrawingOfAChangedSurface()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                TriangleSurface road = model.CreateNewSurface(System.Drawing.Color.Red, "Road", true, true, false);
                // Ten triangles move to the new Road surface without any redraw. The next
                // assertion shows the surface has no drawing data yet, either null or with zero
                // counts.
                foreach (Triangle t in model.Triangles.Take(10)) t.UpdateSurface(road);
                Assert.True(road.RenderItem == null || road.RenderItem.Count.Sum() == 0);

                Menu("MenuDTMRedraw");
                Assert.NotNull(road.RenderItem);
                Assert.True(road.RenderItem.Count.Sum() > 0);
            });
        }

        [Fact]
        public void ZoomWindowShowsTheWindowDrawn()
        {
            Desk.Run(() =>
            {
                DTMView view = Open(Ground(false));
                DTMScene scene = view.GetCurrentScene();
                Button(view, "buttonZoomWindow");
                Assert.IsType<ZoomWindowMode>(view.CurrentMovementMode);

                Click(scene, 20, 30);
                Click(scene, 60, 50);
                Assert.Null(view.CurrentMovementMode);
                Point3D centre = Centre(scene);
                Assert.Equal(X0 + 40, centre.X, 0);
                Assert.Equal(Y0 + 40, centre.Y, 0);
                // The window is 40 wide and 20 high, centred on (40, 40). The whole window must
                // fit, so the shown width is the larger of 40 and the width that 20 of height
                // gives at the scene's aspect ratio. At 800 x 300 pixels that is 20 * 800 / 300 =
                // 53.3.
                double expected = Math.Max(40, 20.0 * scene.Width / scene.Height);
                Assert.InRange(ShownWidth(scene), expected - 1, expected + 1);
            });
        }

        [Fact]
        public void ZoomRealTimeZoomsInWhileDraggingUp()
        {
            Desk.Run(() =>
            {
                DTMView view = Open(Ground(false));
                DTMScene scene = view.GetCurrentScene();
                double before = ShownWidth(scene);
                Button(view, "buttonZoomRealTime");
                Assert.IsType<ZoomRealTimeMode>(view.CurrentMovementMode);

                var middle = new System.Drawing.Point(scene.Width / 2, scene.Height / 2);
                Drag(scene, middle, new System.Drawing.Point(middle.X, middle.Y - 40));
                // Dragging 40 pixels up zooms in to between 0.6 and 0.72 of the earlier width. The
                // same drag down from the same start point then zooms back out to within 5 percent
                // of where the view began.
                Assert.InRange(ShownWidth(scene) / before, 0.6, 0.72);
                Drag(scene, middle, new System.Drawing.Point(middle.X, middle.Y + 40));
                Assert.InRange(ShownWidth(scene) / before, 0.95, 1.05);
            });
        }

        [Fact]
        public void PanKeepsTheModelUnderTheCursorAndZoomExtentsFramesItAgain()
        {
            Desk.Run(() =>
            {
                DTMView view = Open(Ground(false));
                DTMScene scene = view.GetCurrentScene();
                Point3D home = Centre(scene);
                Button(view, "buttonPan");
                Assert.IsType<PanMode>(view.CurrentMovementMode);

                // The drag starts on the grid point (30, 20)'s neighbour (30, 30) and moves 120
                // pixels right and 60 up. Afterwards the same plan point must sit under the
                // release pixel, and the scene's LastX and LastY must follow the camera.
                System.Drawing.Point from = Screen(scene, 30, 30);
                var to = new System.Drawing.Point(from.X + 120, from.Y - 60);
                Drag(scene, from, to);
                Point3D under = scene.GetPointFromScreenPoint(to.X, to.Y);
                Assert.Equal(X0 + 30, under.X, 0);
                Assert.Equal(Y0 + 30, under.Y, 0);
                Assert.Equal(scene.CameraPosition.X, scene.LastX);
                Assert.Equal(scene.CameraPosition.Y, scene.LastY);

                Menu("MenuDTMZoomExtents");
                Assert.Equal(home.X, Centre(scene).X, 1);
                Assert.Equal(home.Y, Centre(scene).Y, 1);
            });
        }

        #endregion

        #region D4 orbit and plan view

        [Fact]
        public void OrbitTurnsTheViewAndPlanViewReturnsToIt()
        {
            Desk.Run(() =>
            {
                DTMView view = Open(Ground(false));
                DTMScene scene = view.GetCurrentScene();
                Button(view, "buttonOrbit");
                Assert.IsType<OrbitMode>(view.CurrentMovementMode);
                var middle = new System.Drawing.Point(scene.Width / 2, scene.Height / 2);
                // A drag 50 pixels right and 200 down tilts the view out of plan, which the next
                // assertions show through Is2D and a roll other than zero.
                Drag(scene, middle, new System.Drawing.Point(middle.X + 50, middle.Y + 200));
                Assert.False(scene.Is2D);
                Assert.NotEqual(0, scene.Roll);

                Button(view, "buttonPlanView");
                Assert.True(scene.Is2D);
                Assert.Null(view.CurrentMovementMode);

                // Holding Shift orbits too; releasing it ends the orbit.
                Call(Program.MainForm, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
                // Pressing Shift through the main form switches the view into orbit mode, and
                // releasing it clears the movement mode again.
                Assert.IsType<OrbitMode>(view.CurrentMovementMode);
                Call(Program.MainForm, "OnKeyUp", new KeyEventArgs(Keys.ShiftKey));
                Assert.Null(view.CurrentMovementMode);
            });
        }

        #endregion

        #region D5-D7 panels

        [Fact]
        public void EditingTableListsThePointsAndMarksTheSelected()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                Menu("MenuDTMEditingTable");
                // The tableShown flag follows the menu item, and the table has one row per model
                // point in Points order. For example the point at (30, 20) is row 2 * 11 + 3 = 25,
                // and its PointID shows in column 0.
                Assert.True(Field<bool>(view, "tableShown"));
                FarPoint.Win.Spread.SheetView sheet = Field<FarPoint.Win.Spread.FpSpread>(view, "editingTable").Sheets[0];
                Assert.Equal(model.Points.Count, sheet.RowCount);
                int row = model.Points.IndexOf(PointAt(model, 30, 20));
                Assert.Equal(model.Points[row].PointID, sheet.GetText(row, 0));

                Menu("MenuDTMSelectByPolygon");
                Click(view.GetCurrentScene(), 25, 15);
                Click(view.GetCurrentScene(), 35, 15);
                Click(view.GetCurrentScene(), 35, 25);
                Click(view.GetCurrentScene(), 25, 25);
                Click(view.GetCurrentScene(), 25, 25, MouseButtons.Right);
                // The square from (25, 15) to (35, 25) holds only the grid point (30, 20). Its row
                // is marked, and the next row, the point (40, 20), is not.
                Assert.Equal(1, Selected(view.GetCurrentScene()));
                Assert.True(sheet.IsSelected(row, 0));
                Assert.False(sheet.IsSelected(row + 1, 0));

                Menu("MenuDTMEditingTable");
                Assert.False(Field<bool>(view, "tableShown"));
            });
        }

        [Fact]
        public void EditingTableWritesATypedLevelToThePointAndItsTriangles()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                Menu("MenuDTMEditingTable");
                // The spread's first child control is a DataGridView, so the edit goes through the
                // grid's own editing control, as typing into a cell would.
                var grid = (DataGridView)Field<FarPoint.Win.Spread.FpSpread>(view, "editingTable").Controls[0];
                DTMPoint point = PointAt(model, 50, 50);
                List<Triangle> before = point.Triangles.ToList();
                int row = model.Points.IndexOf(point);

                grid.CurrentCell = grid[3, row];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "61.5";
                grid.EndEdit();
                // Column 3 holds the level. The typed 61.5 reaches the point, and none of the
                // point's triangles are the ones it had before, so its triangles were rebuilt. The
                // new ones all belong to the model, and the model is marked as needing a save.
                Assert.Equal(61.5, point.Z);
                Assert.Empty(point.Triangles.Intersect(before));
                Assert.True(point.Triangles.Count >= 3 && point.Triangles.All(model.Triangles.Contains));
                Assert.True(model.SaveRequired);

                // Column 1 holds X. The non-number "east" leaves the point's X unchanged, and the
                // cell goes back to showing the stored X formatted by the application's decimal
                // setting.
                grid.CurrentCell = grid[1, row];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "east";
                grid.EndEdit();
                Assert.Equal(X0 + 50, point.X);
                Assert.Equal(ApplicationSettings.Window.GetDecimalString(X0 + 50), grid[1, row].Value);
                Menu("MenuDTMEditingTable");
            });
        }

        [Fact]
        public void EditingTableMarksScatteredSelectedRowsEachOnItsOwn()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                Menu("MenuDTMEditingTable");
                var table = Field<FarPoint.Win.Spread.FpSpread>(view, "editingTable");
                FarPoint.Win.Spread.SheetView sheet = table.Sheets[0];

                Menu("MenuDTMSelectByPolygon");
                Click(view.GetCurrentScene(), 25, 15);
                Click(view.GetCurrentScene(), 55, 15);
                Click(view.GetCurrentScene(), 55, 45);
                Click(view.GetCurrentScene(), 25, 45);
                Click(view.GetCurrentScene(), 25, 45, MouseButtons.Right);
                // The square from (25, 15) to (55, 45) holds x = 30, 40, 50 and y = 20, 30, 40,
                // nine points. Their rows are 25 to 27, 36 to 38 and 47 to 49. Row 30, the point
                // (80, 20), lies between two selected rows and must stay unmarked in both the
                // sheet and the grid.
                Assert.Equal(9, Selected(view.GetCurrentScene()));
                Assert.Equal(9, sheet.SelectionCount);
                Assert.True(sheet.IsSelected(model.Points.IndexOf(PointAt(model, 50, 40)), 0));
                int between = model.Points.IndexOf(PointAt(model, 80, 20));
                Assert.False(sheet.IsSelected(between, 0));
                Assert.False(((DataGridView)table.Controls[0])[0, between].Selected);
                Menu("MenuDTMEditingTable");
            });
        }

        [Fact]
        public void FindAndReplaceChangesOnlyTheMatchedTextUnlessTheMatchIsExact()
        {
            Desk.Run(() =>
            {
                using (var grid = new FarPoint.Win.Spread.FpSpread())
                {
                    FarPoint.Win.Spread.SheetView sheet = grid.Sheets[0];
                    sheet.RowCount = 1;
                    sheet.ColumnCount = 3;
                    // The sheet is refilled before each call so both runs start from the same
                    // three cells.
                    void Fill() { sheet.SetText(0, 0, "KB12"); sheet.SetText(0, 1, "XX"); sheet.SetText(0, 2, "KB"); }
                    string[] Texts() => Enumerable.Range(0, 3).Select(c => sheet.GetText(0, c)).ToArray();
                    Fill();
                    // Without exactMatch the text is replaced inside longer values, so "KB12"
                    // becomes "FN12" and a lone "KB" becomes "FN". With exactMatch only the cell
                    // equal to "KB" changes. "XX" is left alone in both runs.
                    Assert.True(FPSpreadHelper.FindAndReplace("KB", "FN", grid));
                    Assert.Equal(new[] { "FN12", "XX", "FN" }, Texts());
                    Fill();
                    Assert.True(FPSpreadHelper.FindAndReplace("KB", "FN", grid, exactMatch: true));
                    Assert.Equal(new[] { "KB12", "XX", "FN" }, Texts());
                }
            });
        }

        [Fact]
        public void ModelInfoWindowShowsTheModelsCountsAndExtent()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                Menu("MenuDTMModelInfoWindow");
                Assert.False(Field<SplitContainer>(view, "splitScene").Panel2Collapsed);
                var shown = (ModelProperties)Field<PropertyGrid>(view, "modelInfoGrid").SelectedObject;
                Assert.Equal("Ground", shown.ModelName);
                Assert.Equal(model.Points.Count.ToString(), shown.PointCount);
                Assert.Equal(model.Triangles.Count.ToString(), shown.TriangleCount);
                // The extent is read from the grid: the least X is the origin 1000, and the
                // greatest Y is 2000 + 100, both shown with three decimals.
                Assert.Equal("1000.000", shown.MinX);
                Assert.Equal("2100.000", shown.MaxY);
            });
        }

        [Fact]
        public void StringListListsTheStringsAndSelectsTheOneChosen()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                Menu("MenuDTMStringList");
                ListBox list = Field<ListBox>(view, "stringList");
                Assert.Equal(1, list.Items.Count);
                Assert.Equal("KB", list.Items[0].ToString());
                // Choosing an entry in the list sets the scene's selected line feature item to
                // that string's item object.
                list.SelectedIndex = 0;
                Assert.Same(model.LineFeatures["KB"].FeatureItems["KB1"][0], view.GetCurrentScene().SelectedLineFeatureItem);
            });
        }

        #endregion

        #region D8 line features manager

        [Fact]
        public void FeaturesManagerMakesTheKerbABreakline()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is BELRORO.Forms.FeaturesManager manager)) return false;
                    Field<System.Windows.Forms.Button>(manager, "btnAddFeature").PerformClick();
                    FarPoint.Win.Spread.SheetView sheet = Field<FarPoint.Win.Spread.FpSpread>(manager, "featuresGrid").Sheets[0];
                    // After Add Feature the new row is the active one, so its Feature and
                    // Breakline Type cells are set through the columns' names rather than fixed
                    // indexes.
                    int row = sheet.ActiveRowIndex;
                    sheet.SetText(row, sheet.Columns["Feature"].Index, "KB");
                    sheet.SetText(row, sheet.Columns["Breakline Type"].Index, "BreakLine");
                    Field<System.Windows.Forms.Button>(manager, "btnSaveExit").PerformClick();
                    return true;
                });
                Menu("lineFeaturesManagerToolStripMenuItem");
                // Waits up to 10 seconds for the queued handler to be used up, then pumps so the
                // model changes made after the manager closes are in place before the assertions.
                Desk.WaitFor(() => Desk.Dialogs.Count == 0, 10000);
                Desk.Pump(200);

                Assert.Contains(model.FeaturesDictionary.Values.SelectMany(l => l), f => f.Code == "KB" && f is LineFeature);
                Assert.Equal(BreakLineType.BreakLine, model.LineFeatures["KB"].Feature.BreakLineType);
                Assert.True(model.SaveRequired);
            });
        }

        [Fact]
        public void FeaturesTemplateIsWrittenAndClosed()
        {
            // A unique file in the temp folder, so runs do not share template files. The finally
            // block below deletes it.
            string path = Path.Combine(Path.GetTempPath(), "template" + Guid.NewGuid().ToString("N") + ".belmeto");
            Desk.Run(() =>
            {
                DTMView view = Open(Ground());
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is BELRORO.Forms.FeaturesManager manager)) return false;
                    Field<System.Windows.Forms.Button>(manager, "btnAddFeature").PerformClick();
                    FarPoint.Win.Spread.SheetView sheet = Field<FarPoint.Win.Spread.FpSpread>(manager, "featuresGrid").Sheets[0];
                    sheet.SetText(sheet.ActiveRowIndex, sheet.Columns["Feature"].Index, "KB");
                    // Creating the template asks for a file and then says so; then the manager closes.
                    manager.BeginInvoke(new System.Action(() =>
                    {
                        Field<System.Windows.Forms.Button>(manager, "btnCreateTemplate").PerformClick();
                        Field<System.Windows.Forms.Button>(manager, "btnExit").PerformClick();
                    }));
                    return true;
                });
                // The file dialog answer is queued after the manager's handler, so it is used for
                // the file dialog that Create Template opens.
                Desk.Dialogs.Enqueue(Desk.FileDialog(path));
                Menu("lineFeaturesManagerToolStripMenuItem");
                Desk.WaitFor(() => Desk.Dialogs.Count == 0, 15000);
                Desk.Pump(300);
            });
            try
            {
                Assert.Contains("Template created.", string.Join("|", Desk.Messages));
                // Opening with FileShare.None and write access fails if the program still holds
                // the file open, so this also checks that the template file was closed.
                using (var file = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                using (var reader = new StreamReader(file))
                {
                    string text = reader.ReadToEnd();
                    Assert.Contains("[FEATURES/]", text);
                    Assert.Contains("KB", text);
                }
            }
            finally
            {
                // Removes the template from the controller's list before deleting the file, even
                // when an assertion above failed.
                BELRORO.Services.FeatureTemplateController.RemoveTemplate(path);
                File.Delete(path);
            }
        }

        #endregion

        #region D9, D10 editing the model

        [Fact]
        public void AddPointSplitsTheTriangleUnderTheClick()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                int points = model.Points.Count, triangles = model.Triangles.Count;
                Button(view, "buttonAddPoint");
                Assert.IsType<AddPointMode>(view.CurrentInterfaceMode);

                Click(view.GetCurrentScene(), 53, 56);
                Assert.Equal(points + 1, model.Points.Count);
                // Clicking at (53, 56) lands inside one triangle, which splits into three. That
                // adds one point and a net two triangles, and the outer boundary is unchanged, so
                // the plan area stays 10000.
                Assert.Equal(triangles + 2, model.Triangles.Count);
                DTMPoint added = model.Points.Last();
                Assert.Equal(X0 + 53, added.X, 0);
                Assert.Equal(Y0 + 56, added.Y, 0);
                Assert.True(added.Triangles.Count >= 3);
                Assert.Equal(100 * 100, Area(model), 6);
            });
        }

        [Fact]
        public void DragPointMovesItAndTheTrianglesFollow()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                DTMScene scene = view.GetCurrentScene();
                DTMPoint point = PointAt(model, 50, 50);
                int triangles = model.Triangles.Count;
                Button(view, "buttonDragPoint");
                Assert.IsType<DragPointMode>(view.CurrentInterfaceMode);

                // The drag goes from the grid point (50, 50) to (54, 57), which still lies inside
                // the ring of its neighbours. The point moves, the triangle count stays the same
                // and the area is still 10000.
                Drag(scene, Screen(scene, 50, 50), Screen(scene, 54, 57));
                Assert.Equal(X0 + 54, point.X, 0);
                Assert.Equal(Y0 + 57, point.Y, 0);
                Assert.Equal(triangles, model.Triangles.Count);
                Assert.True(point.Triangles.Count >= 3);
                Assert.Equal(100 * 100, Area(model), 6);
            });
        }

        [Fact]
        public void DragPointEscapedMidDragPutsThePointBackWhereItIs()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                DTMScene scene = view.GetCurrentScene();
                DTMPoint point = PointAt(model, 50, 50);
                Button(view, "buttonDragPoint");

                Down(scene, At(scene, 50, 50));
                Move(scene, At(scene, 52, 53));
                Move(scene, At(scene, 54, 57));
                // Escape goes through the main form after two moves with no release. The point
                // stays at the last dragged position (54, 57) and stays part of a valid
                // triangulation.
                Press(Keys.Escape);
                Assert.Equal(X0 + 54, point.X, 0);
                Assert.Equal(Y0 + 57, point.Y, 0);
                Assert.True(point.Triangles.Count >= 3);
                Assert.Equal(100 * 100, Area(model), 6);
            });
        }

        [Fact]
        public void DragPointReleasedOffTheModelIn3DPutsThePointBack()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                DTMScene scene = view.GetCurrentScene();
                DTMPoint point = PointAt(model, 50, 50);
                Button(view, "buttonOrbit");
                var middle = new System.Drawing.Point(scene.Width / 2, scene.Height / 2);
                Drag(scene, middle, new System.Drawing.Point(middle.X + 50, middle.Y + 200));
                Button(view, "buttonDragPoint");
                Assert.False(scene.Is2D);
                Assert.IsType<DragPointMode>(view.CurrentInterfaceMode);

                // The view turns about the model's middle, which picks (50, 50); the corner's ray misses the model.
                Assert.Null(model.GetModelIntersection(scene.GetRayFromScreenPoint(0, 0), out _));
                // The drag starts at the centre, where the point at (50, 50) is picked, and ends
                // at the corner pixel, where the ray does not hit the model. The point must still
                // have triangles and the area stay whole.
                Drag(scene, middle, new System.Drawing.Point(0, 0));
                Assert.True(point.Triangles.Count >= 3);
                Assert.Equal(100 * 100, Area(model), 6);
            });
        }

        [Fact]
        public void DeletePointTakesItOutAndFillsTheHole()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                DTMPoint point = PointAt(model, 50, 50);
                DTMPoint kerb = model.Points.First(p => p.PointID == "KB3");
                int points = model.Points.Count, triangles = model.Triangles.Count;
                Button(view, "buttonDeletePoint");
                Assert.IsType<DeletePointMode>(view.CurrentInterfaceMode);

                // The click is 0.4 off the point, close enough to pick it. Removing an interior
                // point with its fan and filling the hole leaves one point and two triangles
                // fewer, with the area unchanged.
                Click(view.GetCurrentScene(), 50.4, 50.4);
                Assert.Equal(points - 1, model.Points.Count);
                Assert.DoesNotContain(point, model.Points);
                Assert.Equal(triangles - 2, model.Triangles.Count);
                Assert.DoesNotContain(model.Triangles, t => t.Point1 == point || t.Point2 == point || t.Point3 == point);
                Assert.Equal(100 * 100, Area(model), 6);

                // A string point leaves its string too.
                Click(view.GetCurrentScene(), kerb.X - X0, kerb.Y - Y0);
                // KB3, at (45, 45), was deleted by clicking on it directly. The kerb string keeps
                // its other 7 points.
                Assert.DoesNotContain(kerb, model.LineFeatures["KB"].FeatureItems["KB1"][0].Points);
                Assert.Equal(7, model.LineFeatures["KB"].FeatureItems["KB1"][0].Points.Count);
            });
        }

        [Fact]
        public void AddBreaklineMakesTheTwoPointsAnEdge()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                DTMPoint from = PointAt(model, 30, 30), to = PointAt(model, 60, 50);
                // (30, 30) and (60, 50) are not adjacent grid points, so at first no triangle uses
                // both. After the breakline, some triangle has them as two of its corners.
                Assert.DoesNotContain(model.Triangles, t => new[] { t.Point1, t.Point2, t.Point3 }.Contains(from) && new[] { t.Point1, t.Point2, t.Point3 }.Contains(to));
                Button(view, "buttonAddBreakline");
                Assert.IsType<AddBreakline>(view.CurrentInterfaceMode);

                // Both clicks fall about 1 off the target points, so the mode must snap them to
                // the nearest model points.
                Click(view.GetCurrentScene(), 31, 29);
                Click(view.GetCurrentScene(), 59, 51);
                Assert.Contains(model.Triangles, t => new[] { t.Point1, t.Point2, t.Point3 }.Contains(from) && new[] { t.Point1, t.Point2, t.Point3 }.Contains(to));
                Assert.Equal(100 * 100, Area(model), 6);
            });
        }

        [Fact]
        public void AddBreaklineAndChangeSurfaceByLineEndWhenTheirButtonsAreReleased()
        {
            Desk.Run(() =>
            {
                DTMView view = Open(Ground(false));
                Button(view, "buttonAddBreakline");
                // A second press of the same toggle ends the tool and returns the view to the
                // plain pick-point mode. The same check is made for the surface-by-line and
                // offset-line buttons.
                Assert.Equal(InterfaceModes.AddBreakline, view.CurrentInterfaceMode.Mode);
                Button(view, "buttonAddBreakline");
                Assert.IsType<PickPointMode>(view.CurrentInterfaceMode);

                Button(view, "buttonSurfaceByLine");
                Assert.Equal(InterfaceModes.ChangeSurfaceByLine, view.CurrentInterfaceMode.Mode);
                Button(view, "buttonSurfaceByLine");
                Assert.IsType<PickPointMode>(view.CurrentInterfaceMode);

                Button(view, "buttonOffsetLine");
                Assert.Equal(InterfaceModes.OffsetLine, view.CurrentInterfaceMode.Mode);
                Button(view, "buttonOffsetLine");
                Assert.IsType<PickPointMode>(view.CurrentInterfaceMode);
            });
        }

        [Fact]
        public void TriangulateBuildsTheTriangles()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false, false);
                DTMView view = Open(model);
                Assert.Empty(model.Triangles);
                Button(view, "buttonTriangulate");
                // Built from the 121 grid points only, the triangulation has the 200 triangles of
                // the 10 x 10 grid.
                Assert.Equal(200, model.Triangles.Count);
                Assert.Equal(100 * 100, Area(model), 6);
            });
        }

        #endregion

        #region D11 volume

        [Fact]
        public void VolumeWithinPolygonReportsCutAndFillAgainstThePrimaryBackground()
        {
            var texts = new List<string>();
            Desk.Run(() =>
            {
                DTM existing = Ground(false);
                existing.Name = "Existing";
                Open(existing);
                // The design is the same grid lifted by 1.5 everywhere, so the only difference
                // from the existing ground is fill.
                DTM design = Ground(false, true, 1.5);
                design.Name = "Design";
                DTMView view = Open(design);
                // The existing ground is chosen as the primary background.
                var primary = Field<BELMETOToolStripComboBox>(Program.MainForm, "backgroundModelList").BELMETOComboBoxControl;
                // The combo's index for a model is taken as its index in DTMFiles. The next
                // assertion checks that the choice became background model 0.
                primary.SelectedIndex = Program.FileController.DTMFiles.IndexOf(existing);
                Desk.Pump(50);
                Assert.Same(existing, Program.FileController.BackgroundModels[0]);

                Button(view, "buttonVolume");
                Assert.IsType<VolumeWithinPolygonMode>(view.CurrentInterfaceMode);
                ReadMessageBox(texts);
                DTMScene scene = view.GetCurrentScene();
                Click(scene, 18, 18);
                Click(scene, 62, 18);
                Click(scene, 62, 62);
                Click(scene, 18, 62);
                // The volume polygon closes on a middle click, where the surface tools close
                // theirs with a right click.
                Click(scene, 18, 62, MouseButtons.Middle);
                Desk.WaitFor(() => texts.Count > 0, 10000);
            });
            // The polygon from 18 to 62 wholly contains the cells from 20 to 60, 4 x 4 cells or
            // 1600 of area. At a 1.5 lift that gives 2400 of fill and no cut. Two spaces follow
            // "Fill:" in the reported text.
            Assert.Contains("Cut: " + ApplicationSettings.Window.GetDecimalString(0), texts[0]);
            Assert.Contains("Fill:  " + ApplicationSettings.Window.GetDecimalString(2400), texts[0]);
        }

        #endregion

        #region D12, D13 surfaces

        [Fact]
        public void ChangeSurfaceByLineMovesTheTrianglesCrossed()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                // GetSurface(1) is called so surface 1 exists, and Road is created as the second
                // surface. Both are surfaces the toolbar list can offer.
                model.GetSurface(1);
                model.CreateNewSurface(System.Drawing.Color.Red, "Road", true, true, false);
                DTMView view = Open(model);
                ChooseSurface(view, 2);
                Button(view, "buttonSurfaceByLine");
                Click(view.GetCurrentScene(), -5, 45);
                Click(view.GetCurrentScene(), 105, 45);
                // The line along y = 45 runs past both edges of the grid and passes through the
                // row of cells from y = 40 to 50. That is 10 cells with two triangles each, 20
                // triangles, all with centroids in that band.
                Assert.Equal(20, OnSurface(model, 2));
                Assert.All(model.Triangles.Where(t => t.Surface.ID == 2), t => Assert.InRange(Centroid(t).Y, 40, 50));
            });
        }

        [Fact]
        public void ChangeSurfaceInPolygonMovesTheTrianglesInside()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                model.GetSurface(1);
                model.CreateNewSurface(System.Drawing.Color.Red, "Road", true, true, false);
                DTMView view = Open(model);
                ChooseSurface(view, 2);
                Button(view, "buttonSurfaceInPoly");
                DTMScene scene = view.GetCurrentScene();
                Click(scene, 18, 18);
                Click(scene, 62, 18);
                Click(scene, 62, 62);
                Click(scene, 18, 62);
                Click(scene, 18, 62, MouseButtons.Right);
                // The polygon from 18 to 62 wholly contains the 4 x 4 cells from 20 to 60, which
                // is 32 triangles.
                Assert.Equal(32, OnSurface(model, 2));
            });
        }

        [Fact]
        public void ChangeSurfaceLeftOfAStringMovesOnlyTheTrianglesOnThatSide()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                model.GetSurface(1);
                model.CreateNewSurface(System.Drawing.Color.Red, "Road", true, true, false);
                DTMView view = Open(model);
                ChooseSurface(view, 2);
                Button(view, "buttonSurfaceLeftOfLine");
                Assert.IsType<ChangeSurfaceAttachedToLine>(view.CurrentInterfaceMode);

                // The kerb runs west to east, so its left is the north.
                Click(view.GetCurrentScene(), 50, 45.3);
                // The click at y = 45.3 falls just north of the kerb, which picks the kerb string.
                // Only triangles with centroids north of y = 45 move to surface 2.
                Assert.True(OnSurface(model, 2) > 0);
                Assert.All(model.Triangles.Where(t => t.Surface.ID == 2), t => Assert.True(Centroid(t).Y > 45));
            });
        }

        [Fact]
        public void SurfaceSettingsAddAndLockSurfacesThatTheToolsThenLeaveAlone()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                Button(view, "buttonSurfaceSettings");
                BELRORO.Forms.SurfaceSettings form = Application.OpenForms.OfType<BELRORO.Forms.SurfaceSettings>().Single();
                int surfaces = model.Surfaces.Count;
                // The form's click handler is called directly with the form as sender, which adds
                // one surface to the model.
                Call(form, "AddSurfaceButton_Click", form, EventArgs.Empty);
                Assert.Equal(surfaces + 1, model.Surfaces.Count);

                // A click in the Locked column of the first surface locks it.
                ListView list = Field<ListView>(form, "SurfaceSettingsListView");
                // Column 4 is Locked and column 3 is Dip. The press goes to the centre of the cell
                // bounds of the first row.
                System.Drawing.Rectangle cell = list.Items[0].SubItems[4].Bounds;
                Call(form, "SurfaceSettingsListView_MouseDown", list, new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0));
                Assert.True(model.Surfaces[0].Locked);

                // A click in the Dip column opens its box; the dip typed there is the surface's.
                cell = list.Items[0].SubItems[3].Bounds;
                var e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                // Dip is edited in place: a press and release on the cell shows the form's text
                // box, and Enter in it writes the typed 35 to the surface.
                Call(list, "OnMouseDown", e);
                Call(list, "OnMouseUp", e);
                TextBox box = Field<TextBox>(form, "SurfacesTextBox");
                Assert.True(box.Visible);
                box.Text = "35";
                Call(box, "OnKeyUp", new KeyEventArgs(Keys.Enter));
                Assert.Equal(35, model.Surfaces[0].Dip);
                form.Close();
                Desk.Pump(50);

                ChooseSurface(view, model.Surfaces.Last().ID);
                Button(view, "buttonSurfaceInPoly");
                DTMScene scene = view.GetCurrentScene();
                Click(scene, -5, -5);
                Click(scene, 105, -5);
                Click(scene, 105, 105);
                Click(scene, 105, 105, MouseButtons.Right);
                Assert.Equal(0, OnSurface(model, model.Surfaces.Last().ID));
                // The polygon covers the lower right half of the grid, yet the new surface gets
                // none of its triangles. The locked first surface keeps all 200.
                Assert.Equal(200, OnSurface(model, model.Surfaces[0].ID));
            });
        }

        #endregion

        #region D14 offset line and line selector

        [Fact]
        public void OffsetLineAddsAStringAtTheOffsetEntered()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                Button(view, "buttonOffsetLine");
                // The answer is queued before the click that opens the prompt. "5, 0.5" is an
                // offset of 5 and a level change of 0.5.
                AnswerPrompt("5, 0.5");
                Click(view.GetCurrentScene(), 50, 45.3);
                Desk.WaitFor(() => Desk.Dialogs.Count == 0, 10000);
                Desk.Pump(50);

                PolyLine line = Assert.Single(model.GetPolyLines());
                Assert.Equal(8, line.Nodes.Count);
                // Positive offsets go right of the string's direction: south of a west-east kerb.
                Assert.All(line.Nodes, n => Assert.Equal(Y0 + 40, n.Y, 6));
                // The copy has 8 nodes, one per kerb point, on y = 45 - 5 = 40. Its first level is
                // the kerb's own 0.15 above ground plus 0.5, which is Level(15, 45) + 0.65.
                Assert.Equal(Level(15, 45) + 0.65, line.Nodes[0].Z, 6);
            });
        }

        [Fact]
        public void LineSelectorOffersOffsetLineOnTheRightClick()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                Button(view, "buttonLineSelector");
                Assert.IsType<LineSelectorMode>(view.CurrentInterfaceMode);
                // A right click on the kerb selects its item and opens the context menu that
                // offers Offset Line.
                Click(view.GetCurrentScene(), 50, 45.3, MouseButtons.Right);
                Assert.Same(model.LineFeatures["KB"].FeatureItems["KB1"][0], view.GetCurrentScene().SelectedLineFeatureItem);

                // A negative offset of 3 goes to the left of the west-east kerb, so the new line
                // lies on y = 45 + 3 = 48.
                ToolStripItem offset = OpenMenuItem("Offset Line");
                AnswerPrompt("-3");
                offset.PerformClick();
                Desk.WaitFor(() => Desk.Dialogs.Count == 0, 10000);
                PolyLine line = Assert.Single(model.GetPolyLines());
                Assert.All(line.Nodes, n => Assert.Equal(Y0 + 48, n.Y, 6));
            });
        }

        /// <summary>An item of a context menu that is showing.</summary>
        private static ToolStripItem OpenMenuItem(string text)
        {
            // ToolStripManager keeps its strips in a private static list, read here by reflection.
            // The entries may be weak references or strips, so both forms are unwrapped.
            var strips = (System.Collections.IList)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            foreach (object entry in strips)
            {
                ToolStrip strip = (entry as WeakReference)?.Target as ToolStrip ?? entry as ToolStrip;
                if (strip is ContextMenuStrip menu && menu.Visible)
                {
                    ToolStripItem item = menu.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text);
                    if (item != null) return item;
                }
            }
            // Fails with the text sought when no visible context menu has an item with that exact
            // text.
            throw new InvalidOperationException("No menu shows " + text);
        }

        #endregion

        #region D15 live section

        /// <summary>
        /// The section scene's first model is the section cut from the foreground model. Its points
        /// store distance along the line in X and level in Y.
        /// </summary>
        private static DTM SectionOf(DTMView view) => view.GetCurrentSectionScene().ModelList[0];

        [Fact]
        public void LiveSectionCutsTheModelAlongTheLineAndFollowsItsMiddle()
        {
            Desk.Run(() =>
            {
                DTM model = Ground(false);
                DTMView view = Open(model);
                DTMScene scene = view.GetCurrentScene();
                Button(view, "buttonLiveSection");
                Assert.IsType<LiveSectionMode>(view.CurrentInterfaceMode);
                Click(scene, 5, 50);
                // The hover at (60, 50) lies between the two clicks, as a real mouse move between
                // them would.
                Move(scene, At(scene, 60, 50, MouseButtons.None));
                Click(scene, 95, 50);
                DTM section = SectionOf(view);
                Assert.True(section.Points.Count >= 10);
                Assert.InRange(section.Points.First().Y - Level(scene.TempLine.Points[0].X - X0, 50), -0.02, 0.02);
                Assert.InRange(section.Points.Last().Y - Level(scene.TempLine.Points[1].X - X0, 50), -0.02, 0.02);
                // The line along y = 50 runs from x = 5 to 95. The first and last section levels
                // must match the ground at the line's ends within 0.02, and the line carries three
                // markers.
                Assert.Equal(3, scene.SectionMarkerList.Count);

                // Dragging the middle moves the whole line north.
                Drag(scene, Screen(scene, 50, 50), Screen(scene, 50, 70));
                // Dragging the middle marker 20 north moves both ends to y = 70, and the section
                // is cut again at the new position.
                Assert.Equal(Y0 + 70, scene.TempLine.Points[0].Y, 0);
                Assert.InRange(SectionOf(view).Points.First().Y - Level(scene.TempLine.Points[0].X - X0, scene.TempLine.Points[0].Y - Y0), -0.02, 0.02);
            });
        }

        /// <summary>The live section view's grid lists the section's points: distance along and level.</summary>
        [Fact]
        public void LiveSectionListsItsPointsInTheGrid()
        {
            Desk.Run(() =>
            {
                DTMView view = Open(Ground(false));
                DTMScene scene = view.GetCurrentScene();
                Button(view, "buttonLiveSection");
                Click(scene, 5, 50);
                Click(scene, 95, 50);
                DTM section = SectionOf(view);
                FarPoint.Win.Spread.SheetView sheet = Field<FarPoint.Win.Spread.FpSpread>(view.SectionView, "sectionGrid").Sheets[0];
                Assert.True(section.Points.Count >= 10);
                Assert.Equal(section.Points.Count, sheet.RowCount);
                // Row 3 shows the fourth section point's distance and level, formatted by the same
                // decimal setting the grid uses.
                Assert.Equal(ApplicationSettings.Window.GetDecimalString(section.Points[3].X), sheet.GetText(3, 0));
                Assert.Equal(ApplicationSettings.Window.GetDecimalString(section.Points[3].Y), sheet.GetText(3, 1));
            });
        }

        [Fact]
        public void LiveSectionLockedToTheAlignmentIsSquareToItAndShowsTheStringsItCrosses()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                EastWestString();
                DTMScene scene = view.GetCurrentScene();
                Button(view, "buttonLiveSection");
                // The line from (40, 20) to (60, 80) crosses the alignment on y = 50 at an angle.
                Click(scene, 40, 20);
                Click(scene, 60, 80);

                // Lock to alignment squares the drawn line across the string.
                CrossSectionView sectionView = view.SectionView;
                Press(Field<BELMETOToggleButton>(sectionView, "ShowOnAlignmentToggleButton"));
                // After locking, both ends share x = 40 and keep y = 20 and 80, so the line runs
                // north to south, square to the west-east alignment. The section scene's start and
                // end points match.
                Assert.Equal(X0 + 40, scene.TempLine.Points[0].X, 0);
                Assert.Equal(scene.TempLine.Points[0].X, scene.TempLine.Points[1].X, 6);
                Assert.Equal(Y0 + 20, scene.TempLine.Points[0].Y, 0);
                Assert.Equal(Y0 + 80, scene.TempLine.Points[1].Y, 0);
                SectionScene sectionScene = view.GetCurrentSectionScene();
                Assert.Equal(scene.TempLine.Points[0].X, sectionScene.sectionStartPoint.X, 6);
                Assert.Equal(sectionScene.sectionStartPoint.X, sectionScene.sectionEndPoint.X, 6);

                // The crossing of the kerb shows while line intersections are on.
                Assert.Contains(SectionOf(view).Points, p => p.SectionLabel != null);
                // The kerb point's label appears in the section while line intersections are
                // shown, and no section point has a label after the toggle is turned off.
                Press(Field<BELMETOToggleButton>(sectionView, "ShowLineIntersectionsToggleButton"));
                Assert.DoesNotContain(SectionOf(view).Points, p => p.SectionLabel != null);
            });
        }

        /// <summary>
        /// The polygon volume in the live section: the cut and fill areas between the design's
        /// section and the primary background's section inside a polygon drawn on the section.
        /// </summary>
        [Fact]
        public void VolumeWithinPolygonOnTheSectionReportsTheAreasBetweenTheLines()
        {
            var texts = new List<string>();
            Desk.Run(() =>
            {
                DTM existing = Ground(false);
                Open(existing);
                DTMView view = Open(Ground(false, true, 1.5));
                var primary = Field<BELMETOToolStripComboBox>(Program.MainForm, "backgroundModelList").BELMETOComboBoxControl;
                primary.SelectedIndex = Program.FileController.DTMFiles.IndexOf(existing);
                Desk.Pump(50);
                DTMScene scene = view.GetCurrentScene();
                Button(view, "buttonLiveSection");
                Click(scene, 5, 50);
                Click(scene, 95, 50);
                SectionScene section = view.GetCurrentSectionScene();
                // The section scene holds polylines for both models, the design and the primary
                // background.
                Assert.True(SectionOf(view).GetPolyLines().Count >= 2);

                // Distances 20 to 60 along the section, from below both lines to above them.
                var mode = new VolumeWithinPolygonMode(section);
                // The mode is built on the section scene and fed presses directly. The corners are
                // section coordinates, distance and level, because Screen adds back the X0 and Y0
                // subtracted here.
                foreach (var corner in new[] { (20.0, 40.0), (60.0, 40.0), (60.0, 70.0), (20.0, 70.0) })
                {
                    System.Drawing.Point p = Screen(section, corner.Item1 - X0, corner.Item2 - Y0);
                    mode.DoMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                }
                ReadMessageBox(texts);
                // A middle press closes the polygon; its position does not matter.
                mode.DoMouseDown(new MouseEventArgs(MouseButtons.Middle, 1, 0, 0, 0));
                Desk.WaitFor(() => texts.Count > 0, 10000);
            });
            Assert.Contains("Cut: " + ApplicationSettings.Window.GetDecimalString(0), texts[0]);
            // From distance 20 to 60 the design lies 1.5 above the existing ground, so the fill
            // area is 40 x 1.5 = 60. The test accepts 59 to 61.
            string fill = texts[0].Substring(texts[0].IndexOf("Fill:") + 5).Trim();
            Assert.InRange(double.Parse(fill, System.Globalization.CultureInfo.InvariantCulture), 59, 61);
        }

        #endregion

        #region D16 drive-through and street view

        [Fact]
        public void DriveThroughStepsAlongTheAlignmentAndEscapeReturnsToPlan()
        {
            Desk.Run(() =>
            {
                DTMView view = Open(Ground(false));
                EastWestString();
                DTMScene scene = view.GetCurrentScene();
                // Drive-through first asks for a start chainage. The handler accepts the form's
                // default, which the next assertions expect to be 0.
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is BELRORO.Forms.EnterChainage)) return false;
                    f.AcceptButton.PerformClick();
                    return true;
                });
                Button(view, "buttonDriveThrough");
                Assert.IsType<DriveThroughMode>(view.CurrentControlMode);
                Assert.False(scene.Is2D);
                double start = scene.CurCH;
                Assert.Equal(0, start, 6);

                // The step is the chainage step of the options (Control Mode Settings).
                string step = Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Chainage Step", "1");
                Program.RegistryController.AddRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Chainage Step", "5");
                try
                {
                    Press(Keys.W);
                    Press(Keys.W);
                    // With a step of 5, two W presses advance the chainage by 10 and S steps back
                    // by 5.
                    Assert.Equal(start + 10, scene.CurCH, 6);
                    Press(Keys.S);
                    Assert.Equal(start + 5, scene.CurCH, 6);
                }
                finally
                {
                    Program.RegistryController.AddRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Chainage Step", step);
                }

                Press(Keys.Escape);
                Assert.True(scene.Is2D);
                // Escape leaves drive-through for plan view and the orbit control mode.
                Assert.IsType<OrbitControl>(view.CurrentControlMode);
            });
        }

        [Fact]
        public void StreetViewStandsOnTheModelWhereClickedAndWalks()
        {
            Desk.Run(() =>
            {
                DTMView view = Open(Ground(false));
                DTMScene scene = view.GetCurrentScene();
                Button(view, "buttonStreetView");
                Assert.IsType<StreetViewMode>(view.CurrentControlMode);
                Click(scene, 50, 50);
                var mode = (StreetViewMode)view.CurrentControlMode;
                Assert.False(scene.Is2D);
                Assert.Equal(X0 + 50, mode.X, 0);
                // The viewer stands on the model at the clicked point, with the eye 1.7 above the
                // ground level there: 53.5 + 1.7 = 55.2.
                Assert.Equal(Level(50, 50) + 1.7, mode.Z, 1);

                double x = mode.X, y = mode.Y;
                Press(Keys.W);
                // One W press moves the viewer 1 in plan.
                Assert.Equal(1, Math.Sqrt((mode.X - x) * (mode.X - x) + (mode.Y - y) * (mode.Y - y)), 6);
                Press(Keys.Escape);
                Assert.True(scene.Is2D);
            });
        }

        #endregion

        #region D18 layers and show settings

        [Fact]
        public void HidingALayerLeavesItsPointsOutOfTheSelection()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                CheckedListBox layers = Field<CheckedListBox>(view, "layersList");
                int index = layers.Items.IndexOf("Kerbs");
                Assert.True(layers.GetItemChecked(index));
                // Unchecking "Kerbs" in the layers list turns off drawing of that layer in the
                // model.
                layers.SetItemChecked(index, false);
                Assert.False(model.DrawingLayers["Kerbs"].Draw);

                Menu("MenuDTMSelectAll");
                // With the layer hidden, Select All takes only the 121 grid points, leaving out
                // the 8 kerb points.
                Assert.Equal(121, Selected(view.GetCurrentScene()));
            });
        }

        [Fact]
        public void ShowSettingsTreeSwitchesWhatTheModelDraws()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                TreeView tree = Field<TreeView>(view, "showSettingsTree");
                TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag == model);
                // The tree node whose Tag is the model holds that model's drawing switches. Child
                // 0 controls points and child 3 controls triangles, and unchecking or checking
                // them sets the model's flags.
                node.Nodes[0].Checked = false;
                Assert.False(model.ShowPoints);
                node.Nodes[3].Checked = false;
                Assert.False(model.ShowTriangles);
                node.Nodes[3].Checked = true;
                Assert.True(model.ShowTriangles);
            });
        }

        #endregion

        #region Drawing

        /// <summary>
        /// The scene draws the model for real: a screenshot (left in the temp folder as
        /// dtmview.png) shows the triangles in the scene, and a selection adds the colour of the
        /// selected points.
        /// </summary>
        [Fact]
        public void TheSceneDrawsTheModelAndTheSelection()
        {
            Desk.Run(() =>
            {
                DTM model = Ground();
                DTMView view = Open(model);
                DTMScene scene = view.GetCurrentScene();
                Dictionary<int, int> before = SceneColours(scene);
                Menu("MenuDTMSelectByPolygon");
                Click(scene, 15, 12);
                Click(scene, 65, 12);
                Click(scene, 65, 62);
                Click(scene, 65, 62, MouseButtons.Right);
                Dictionary<int, int> after = SceneColours(scene);

                // The surface colour covers much of the scene.
                System.Drawing.Color surface = System.Drawing.Color.FromArgb(model.Surfaces[0].R, model.Surfaces[0].G, model.Surfaces[0].B);
                // A colour counts as the first surface's colour when all its channels lie within 8
                // of that colour. Those pixels must fill more than a tenth of the scene.
                int surfacePixels = before.Where(c => Near(c.Key, surface)).Sum(c => c.Value);
                Assert.True(surfacePixels > scene.Width * scene.Height / 10, "surface pixels: " + surfacePixels);
                // The selection must add at least one colour, seen on more than 20 pixels, that
                // the first shot did not have.
                Assert.Contains(after, c => c.Value > 20 && !before.ContainsKey(c.Key));
            });
        }

        private static bool Near(int rgb, System.Drawing.Color colour)
        {
            // Takes red, green and blue from bits 16 to 23, 8 to 15 and 0 to 7, and accepts a
            // difference below 8 in each.
            return Math.Abs(((rgb >> 16) & 255) - colour.R) < 8 && Math.Abs(((rgb >> 8) & 255) - colour.G) < 8 && Math.Abs((rgb & 255) - colour.B) < 8;
        }

        /// <summary>The colours the screen shows in the scene, with their pixel counts.</summary>
        private static Dictionary<int, int> SceneColours(DTMScene scene)
        {
            // Windows other tests left open may stand over the main window.
            Program.MainForm.TopMost = true;
            Program.MainForm.BringToFront();
            scene.Invalidate();
            // The redraw is waited for so the screen shows the current scene before the capture.
            Desk.Pump(500);
            string shot = Path.Combine(Path.GetTempPath(), "dtmview.png");
            // Captures the whole root window to a PNG with the import command, then takes the main
            // form out of top-most again.
            Process.Start("import", "-window root " + shot).WaitForExit();
            Program.MainForm.TopMost = false;
            var colours = new Dictionary<int, int>();
            System.Drawing.Point corner = scene.PointToScreen(System.Drawing.Point.Empty);
            using (var image = new System.Drawing.Bitmap(shot))
            {
                for (int y = Math.Max(0, corner.Y); y < Math.Min(image.Height, corner.Y + scene.Height); y++)
                {
                    for (int x = Math.Max(0, corner.X); x < Math.Min(image.Width, corner.X + scene.Width); x++)
                    {
                        // The mask drops the alpha byte, so the same colour counts once whatever
                        // its alpha. The scan is clamped to the image so a scene partly off screen
                        // does not read outside the bitmap.
                        int colour = image.GetPixel(x, y).ToArgb() & 0xFFFFFF;
                        colours[colour] = colours.TryGetValue(colour, out int count) ? count + 1 : 1;
                    }
                }
            }
            return colours;
        }

        #endregion
    }
}
