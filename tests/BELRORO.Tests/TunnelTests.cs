/*
 * Drives the tunnel features through the running desktop program: each test writes files into a
 * fresh temporary project, opens the real forms or menu items, answers the dialogs they raise
 * through handlers queued on Desk, and then checks labels, grids, written files and view state.
 * The constructor makes the temp folder and a project there, clears the permissions, sets one, and
 * makes the project current; Dispose undoes all of that. Shared helpers lay out a surveyed machine
 * with a straight alignment for the TBM Control tests, and a tube-shaped point cloud for the
 * section tests. OpenTube must be paired with CloseTube on the same instance, because OpenTube
 * stores two settings in a field that CloseTube puts back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Settings;
using BELRORO.Forms;
using BELRORO.Forms.Tunnel;
using BELRORO.Views;
using Xunit;
using static BELRORO.Tests.Reflect;

namespace BELRORO.Tests
{
    /// <summary>
    /// The tunnel jobs (JOBS.md F1, F2, F7 and H1) run as a user runs them, behind the licence
    /// gate: each test grants the tunnel module in its own process first.
    /// </summary>
    [Collection("Desk")]
    public class TunnelTests : IDisposable
    {
        /// <summary>
        /// Temporary folder under the system temp path, named with a new GUID so that repeated runs
        /// never share it; Dispose deletes it.
        /// </summary>
        private readonly string dir;
        /// <summary>
        /// Project name: "Tunnel" plus the first 8 hex digits of a new GUID. Its folder is dir
        /// joined with this name, as ProjectFolder gives it.
        /// </summary>
        private readonly string project;
        /// <summary>
        /// Name of the project that was current before the constructor switched, or null if none
        /// was; Dispose makes it current again.
        /// </summary>
        private string previousProject;

        // A machine 8 m long, its four targets in machine coordinates (X across, Y along from the
        // cutting head, Z up), set on site with its head at E 1000.050, N 2100.000, L 51.030,
        // heading north and pitched nose up by 0.01 rad (10 mm/m).
        private const double Pitch = 0.01;
        /// <summary>
        /// WriteMachineAndAlignment stores these as T1 to T4 in the template, and the survey tests
        /// turn them into site positions through Site, so a fit must give back the head position
        /// exactly. The third, (0, -4, 1.6), lands at N 2095.98420, the row checked in the saved
        /// data set.
        /// </summary>
        private static readonly double[][] Targets =
        {
            new[] { 1.2, -1.5, 0.8 }, new[] { -1.2, -1.5, 0.8 }, new[] { 0.0, -4.0, 1.6 }, new[] { 0.9, -6.5, -0.4 }
        };

        public TunnelTests()
        {
            // The folder is made before the project is added, so the project's ProjectPath points
            // at a folder that exists.
            dir = Path.Combine(Path.GetTempPath(), "tunnel" + Guid.NewGuid().ToString("N"));
            project = "Tunnel" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Directory.CreateDirectory(dir);
            Desk.Run(() =>
            {
                // Desk's answer, message log and dialog queue are emptied, so nothing left over
                // from an earlier test answers a dialog or is counted here.
                Desk.Start();
                Desk.MessageAnswer = null;
                Desk.Messages.Clear();
                Desk.Dialogs.Clear();
                // Every permission is switched off and then index 3 alone is switched on. Each
                // test runs with that single grant, plus index 2 when OpenTube sets it.
                for (int i = 0; i < Program.Permissions.Count; i++) Program.Permissions[i] = false;
                Program.Permissions[3] = true;
                // Saved before the switch so that Dispose can restore it; the ?. gives null when
                // no project is current.
                previousProject = Program.ProjectController.CurrentProject?.Name;
                // The project is added with its path at the temp folder and made current; the
                // helpers below write under ProjectFolder, beneath it.
                Program.ProjectController.AddProject(new Project(project) { ProjectPath = dir });
                Program.ProjectController.SetCurrentProject(project);
            });
            // Shapes are kept in the project's Pictures folder, where the shape dialogs open.
            Directory.CreateDirectory(Pictures);
        }

        /// <summary>
        /// Runs in the reverse order of the constructor. It clears the current alignment, deletes
        /// the registry setting named after this project, brings back the previous project and
        /// clears every permission, then removes the temp folder.
        /// </summary>
        public void Dispose()
        {
            Desk.Run(() =>
            {
                Program.FileController.UpdateAlignment((Alignment)null);
                Program.RegistryController.DeleteRegistrySetting("NRG", "Project", project);
                Program.ProjectController.SetCurrentProject(previousProject);
                for (int i = 0; i < Program.Permissions.Count; i++) Program.Permissions[i] = false;
            });
            // An IOException, such as a file still held open, leaves the folder behind instead of
            // failing a test that has already run.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        #region Helpers

        /// <summary>
        /// Machine, alignment and shape files are all written beneath this folder.
        /// </summary>
        private string ProjectFolder => Path.Combine(dir, project);

        /// <summary>
        /// Created in the constructor. Directory.CreateDirectory also makes ProjectFolder on the
        /// way if it does not exist yet.
        /// </summary>
        private string Pictures => Path.Combine(ProjectFolder, "Pictures");

        /// <summary>
        /// Round-trip format with the invariant culture, so a written coordinate keeps every digit
        /// and a dot decimal whatever the machine's culture: 1000.05 is written as "1000.05".
        /// </summary>
        private static string Number(double value) => value.ToString("R", CultureInfo.InvariantCulture);

        /// <summary>A target's site position: the head plus the machine coordinates turned by the pitch.</summary>
        private static double[] Site(double[] m)
        {
            // Turns the machine Y-Z plane by Pitch about the X axis and adds the head; X is
            // unchanged because the turn is about the across axis. For T3 (0, -4, 1.6): N = 2100 -
            // 4 cos 0.01 - 1.6 sin 0.01 = 2095.98420, and L = 51.03 - 4 sin 0.01 + 1.6 cos 0.01 =
            // 52.58992.
            return new[]
            {
                1000.05 + m[0],
                2100.0 + m[1] * Math.Cos(Pitch) - m[2] * Math.Sin(Pitch),
                51.03 + m[1] * Math.Sin(Pitch) + m[2] * Math.Cos(Pitch)
            };
        }

        /// <summary>
        /// The project's machine template and a straight alignment "Main" running north from
        /// (1000, 2000) at level 50 rising 1 in 100, both where TBM Control looks for them; the
        /// machine saved as the current one is <paramref name="current"/>.
        /// </summary>
        private void WriteMachineAndAlignment(string current = "TBM1")
        {
            // One machine, TBM1, holding the four targets as T1 to T4, written into the project
            // folder by WriteFile.
            var machines = new TunnelMachines(ProjectFolder);
            // StartChainage 40 fits the asserted tunnel chainage of 100 - 40 = 60 at the head, and
            // TBMLength 8 fits the rear at chainage 92.
            var machine = new TBMControlPoints { TBMID = "TBM1", ShieldRadius = 3.1, TBMLength = 8, StartChainage = 40 };
            for (int i = 0; i < Targets.Length; i++)
            {
                machine.Points.Add(new DTMPoint(Targets[i][0], Targets[i][1], Targets[i][2]) { PointID = "T" + (i + 1) });
            }
            machines.MachineCoordinateSets.Add(machine);
            // Passing an empty name leaves no machine chosen, which one test uses to open TBM
            // Control with machines present but none selected.
            machines.CurrentMachine = current;
            machines.WriteFile();

            var alignment = new Alignment();
            // Two points 200 m apart with a rise of 2 m give the 1 in 100 grade: design level
            // 51.000 at chainage 100 and 50.920 at chainage 92.
            alignment.LineToString(new List<Point3D> { new Point3D(1000, 2000, 50), new Point3D(1000, 2200, 52) }, "Main.nst");
            alignment.SaveNST(Path.Combine(ProjectFolder, "Alignment Strings", "Main", "Main.nst"));
        }

        /// <summary>TBM Control as the Tunnel menu makes it, shown, with the alignment "Main" picked.</summary>
        private static TBMControl OpenTbmControl()
        {
            // Shown and pumped for 200 ms so its start-up work runs before the string list is
            // touched.
            var form = new TBMControl();
            form.Show();
            Desk.Pump(200);
            var strings = Field<ComboBox>(form, "stringList");
            // The drop-down handler runs as opening the list would, and then Main is picked; the
            // assert checks that picking it made Main the current alignment.
            Call(form, "stringList_DropDown", strings, EventArgs.Empty);
            strings.SelectedItem = "Main";
            Assert.Equal("Main", Program.FileController.CurrentAlignment?.StringName);
            return form;
        }

        /// <summary>The head and rear figures that the survey of the machine set out above gives.</summary>
        private static void AssertMachinePosition(TBMControl form)
        {
            // Reads the text of a named label on the form.
            string Label(string name) => Field<Label>(form, name).Text;
            // The head is at chainage 100 on a line running north along E 1000, so the offset is
            // 0.050 to the right, and the tunnel chainage is 100 - 40 = 60.
            Assert.Equal("1000.050", Label("HeadEastLabel"));
            Assert.Equal("2100.000", Label("HeadNorthLabel"));
            Assert.Equal("51.030", Label("HeadLevelLabel"));
            Assert.Equal("100.000", Label("HeadCHLabel"));
            Assert.Equal("0.050", Label("HeadOffsetLabel"));
            Assert.Equal("60.000", Label("HeadTunnelCHLabel"));
            // Design level at chainage 100 is 51.000, so the head is 30 mm high and 50 mm right.
            Assert.Equal("0.050", Label("FrontHzLabel"));
            Assert.Equal("0.030", Label("FrontVertLabel"));
            // 0.01 rad times 1000 is 10.0 mm/m. The targets are placed by an exact rotation with
            // no stretch, so the fitted scale is 1.
            Assert.Equal("10.0 mm/m", Label("PitchResultLabel"));
            Assert.Equal("1.000000", Label("ScaleResultLabel"));
            // The rear, 8 m back along the pitched axis: chainage 92.000, level 51.030 - 0.080.
            Assert.Equal("92.000", Label("RearChLabel"));
            Assert.Equal("50.950", Label("RearLevelLabel"));
            // Design level at chainage 92 is 50.920, so the rear is also 30 mm high. Its offset
            // equals the head's because the machine heads due north, along the alignment.
            Assert.Equal("0.030", Label("RearVertLabel"));
            Assert.Equal("0.050", Label("RearHzLabel"));
        }

        /// <summary>The single-shape choice and best-fit method before OpenTube; CloseTube puts them back.</summary>
        private (bool single, int method) tunnelSettings;

        /// <summary>
        /// A tube of points, radius 3.05, its axis 0.10 m right of and 0.05 m above the straight
        /// alignment "Tube" (north from (1000, 2000) at level 50 for 60 m), opened as a cloud with
        /// that alignment current and a design circle of radius 3 about it among the project's shapes.
        /// </summary>
        private PointCloudView OpenTube()
        {
            // Saved first, so CloseTube can put both settings back after SingleShapeSettings has
            // changed them.
            tunnelSettings = (ApplicationSettings.Tunnel.IsSingleShape, ApplicationSettings.Tunnel.BestFitMethod);
            // A fixed seed makes the 20000 points the same on every run.
            var rnd = new Random(3);
            string las = Path.Combine(dir, "tube.las");
            // Each point lies on a circle of radius 3.05 about E 1000.1, L 50.05, at a random
            // angle and at a random northing within 60 m. The axis is therefore 0.10 right of the
            // alignment and 0.05 above it.
            PointCloudJobTests.WriteLas(las, Enumerable.Range(0, 20000).Select(i =>
            {
                double a = rnd.NextDouble() * 2 * Math.PI;
                return new CloudPoint(1000.1 + 3.05 * Math.Cos(a), 2000 + rnd.NextDouble() * 60, 50.05 + 3.05 * Math.Sin(a), 200, 200, 200, 100);
            }).ToList());
            // Two arcs of radius 3, from (0, -3) to (0, 3) and back, form the design circle; it is
            // saved in Pictures, where the settings dialog lists it.
            File.WriteAllLines(Path.Combine(Pictures, "circle.NRGSHP"), new[] { ";BELMETO Shape File Version 2", "[settings]", "layer=", "[elements]", "0,-3,0,3,3,", "0,3,0,-3,3," });
            string nst = Path.Combine(ProjectFolder, "Alignment Strings", "Tube", "Tube.nst");
            // The alignment is saved to its file and then loaded into a new Alignment, so the one
            // made current is what the file holds.
            var made = new Alignment();
            made.LineToString(new List<Point3D> { new Point3D(1000, 2000, 50), new Point3D(1000, 2060, 50) }, "Tube.nst");
            made.SaveNST(nst);
            var alignment = new Alignment();
            alignment.LoadNST(nst);
            // Index 2 is switched on as well, before the cloud is opened.
            Program.Permissions[2] = true;
            PointCloudView view = PointCloudJobTests.OpenCloud(las);
            Program.FileController.UpdateAlignment(alignment);
            return view;
        }

        /// <summary>Tunnel > Settings: Single Shape with the design circle and the best fit at this place in its list, then OK.</summary>
        private static void SingleShapeSettings(int bestFit)
        {
            // The handler accepts only the settings dialog. It sets the controls and posts the OK
            // click with BeginInvoke, so the click runs from the dialog's message loop after the
            // handler has returned.
            Desk.Dialogs.Enqueue(form =>
            {
                if (!(form is DefaultDisplaySettings)) return false;
                Field<RadioButton>(form, "radioSingleShape").Checked = true;
                Field<ComboBox>(form, "comboDesignShape").SelectedItem = "circle.NRGSHP";
                // bestFit is a position in the method list, so what it picks follows that list's
                // order.
                Field<ComboBox>(form, "comboBestFitMethod").SelectedIndex = bestFit;
                form.BeginInvoke(new System.Action(() => Field<Button>(form, "buttonOk").PerformClick()));
                return true;
            });
            Field<ToolStripMenuItem>(Program.MainForm, "MenuPCTunnelSettings").PerformClick();
        }

        /// <summary>Model > Take Sections at chainages 10 to 50 every 10 m, 5 m either side, 0.5 m sweep.</summary>
        private static void TakeSections(PointCloudView view)
        {
            // Picks the Tube alignment and adds chainages 10 to 50 every 10 m as one range, which
            // gives five sections. It then sets the offsets and the sweep and confirms.
            Desk.Dialogs.Enqueue(form =>
            {
                if (!(form is TakeSections)) return false;
                Field<ListBox>(form, "listBoxString").SelectedItem = "Tube";
                Field<TextBox>(form, "entryChStart").Text = "10";
                Field<TextBox>(form, "entryChInterval").Text = "10";
                Field<TextBox>(form, "entryChEnd").Text = "50";
                Field<Button>(form, "buttonAddRange").PerformClick();
                Field<TextBox>(form, "entryOffMinimum").Text = "-5";
                Field<TextBox>(form, "entryOffMaximum").Text = "5";
                Field<TextBox>(form, "entrySweepDistance").Text = "0.5";
                Field<Button>(form, "buttonOk").PerformClick();
                return true;
            });
            Field<ToolStripMenuItem>(Program.MainForm, "MenuPCTakeSections").PerformClick();
            // Waits until the section worker is idle, then pumps so the view can show the new
            // sections.
            Desk.WaitFor(() => !WorkerPool.SectionWorker.IsBusy);
            Desk.Pump(300);
        }

        /// <summary>
        /// Must follow OpenTube on the same instance, because it restores the settings OpenTube
        /// saved. It waits for the render, filter and project workers to go idle before closing,
        /// and answers No to any question the close asks. Then it returns to the first tab, removes
        /// the view, and clears the answer so that later tests start without one.
        /// </summary>
        private void CloseTube(PointCloudView view)
        {
            (ApplicationSettings.Tunnel.IsSingleShape, ApplicationSettings.Tunnel.BestFitMethod) = tunnelSettings;
            Program.FileController.UpdateAlignment((Alignment)null);
            Desk.WaitFor(() => !WorkerPool.RenderWorker.IsBusy && !WorkerPool.FilterWorker.IsBusy && !WorkerPool.ProjectWorker.IsBusy);
            Desk.MessageAnswer = text => DialogResult.No;
            view.CloseCurrentProject();
            Field<TabControl>(Program.MainForm, "TabControlMain").SelectedIndex = 0;
            Program.MainForm.RemoveView(view, true);
            Desk.MessageAnswer = null;
        }

        #endregion

        [Fact]
        public void F1_TunnelSettingsOkAppliesAndSaveSettingsWritesCloudExIni()
        {
            // The settings path is pointed at an ini in the temp folder; the finally block puts
            // back both the path and the interval.
            string ini = Path.Combine(dir, "cloudEx.ini");
            Desk.Run(() =>
            {
                string settingsPath = ApplicationSettings.Window.SettingsPath;
                double interval = ApplicationSettings.Tunnel.ChainageInterval;
                ApplicationSettings.Window.SettingsPath = ini;
                try
                {
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is DefaultDisplaySettings)) return false;
                        Field<TextBox>(form, "entryChainageInterval").Text = "7.5";
                        Field<Button>(form, "buttonOk").PerformClick();
                        return true;
                    });
                    // The handler shows the settings dialog, which the queued handler fills in and
                    // confirms.
                    Call(Program.MainForm, "MenuPCTunnelSettings_Click", null, EventArgs.Empty);
                    Assert.Equal(7.5, ApplicationSettings.Tunnel.ChainageInterval);
                    // OK applies 7.5 to the running settings but writes no file; the file only
                    // appears after Save Settings is pressed.
                    Assert.False(File.Exists(ini));

                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is DefaultDisplaySettings)) return false;
                        // Both clicks are posted to the dialog's loop: Save Settings writes the
                        // ini, then Cancel closes the dialog.
                        form.BeginInvoke(new System.Action(() =>
                        {
                            Field<Button>(form, "buttonSaveSettings").PerformClick();
                            Field<Button>(form, "buttonCancel").PerformClick();
                        }));
                        return true;
                    });
                    Call(Program.MainForm, "MenuPCTunnelSettings_Click", null, EventArgs.Empty);

                    string text = File.ReadAllText(ini);
                    // Only the text from the [Tunnel] header onward is searched, and spaces are
                    // removed so that "key=value" and "key = value" both match.
                    string tunnel = text.Substring(text.IndexOf("[Tunnel]", StringComparison.Ordinal));
                    Assert.Contains("ChainageInterval=7.5", tunnel.Replace(" ", ""));
                }
                finally
                {
                    ApplicationSettings.Window.SettingsPath = settingsPath;
                    ApplicationSettings.Tunnel.ChainageInterval = interval;
                }
            });
        }

        [Fact]
        public void F1_ShapeControlGridExportedToAnShcAndImportedBackIsHandedToTheView()
        {
            string shc = Path.Combine(dir, "control.SHC");
            foreach (string name in new[] { "design.NRGSHP", "profile.NRGSHP" })
            {
                // Two arcs of radius 2 between (0, 0) and (0, 4), a circle about (0, 2). Both
                // files are written so that the grid's items name shapes that exist.
                File.WriteAllText(Path.Combine(Pictures, name), string.Join(Environment.NewLine, ";BELMETO Shape File Version 2", "[settings]", "layer=", "[elements]",
                    "0,0,0,4,2,", "0,4,0,0,2,"));
            }
            Desk.Run(() =>
            {
                bool single = ApplicationSettings.Tunnel.IsSingleShape;
                // Yes, no and the single-shape choice are saved here and restored in the finally
                // block.
                string yes = Program.Language["MB_YES"], no = Program.Language["MB_NO"];
                PointCloudView view = Program.MainForm.CreateNewPointCloudView();
                try
                {
                    // The grid's multiple-shape page, under a language file whose yes and no are Ja and Nein.
                    ApplicationSettings.Tunnel.IsSingleShape = false;
                    // With other words for yes and no, the test shows that the file stores the
                    // morph flag as 1 and 0, and that the import turns those back into true and
                    // false.
                    Program.Language["MB_YES"] = "Ja";
                    Program.Language["MB_NO"] = "Nein";
                    ShapeControl control = view.Geometry.ShapeControl;
                    control.LayerName = "Tunnel";
                    // MorphShape is set on the first item only, so the exported rows end in 1 and
                    // 0.
                    control.ShapeItems.Add(new ShapeControlItem { Chainage = 10, Design = "design.NRGSHP", DynamicProfile = "profile.NRGSHP", MorphShape = true });
                    control.ShapeItems.Add(new ShapeControlItem { Chainage = 40.5, Design = "profile.NRGSHP", DynamicProfile = "None" });
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is DefaultDisplaySettings)) return false;
                        // Export, clear, import and OK run in that order from the dialog's loop.
                        // Clearing in between proves the items come back from the file rather than
                        // staying in the grid.
                        form.BeginInvoke(new System.Action(() =>
                        {
                            Call(form, "buttonExportControl_Click", null, EventArgs.Empty);
                            Call(form, "buttonClearControl_Click", null, EventArgs.Empty);
                            Call(form, "buttonImportControl_Click", null, EventArgs.Empty);
                            Call(form, "buttonOk_Click", null, EventArgs.Empty);
                        }));
                        return true;
                    });
                    // Two file answers are queued for the same file: the first for the export's
                    // save dialog, the second for the import's open dialog.
                    Desk.Dialogs.Enqueue(Desk.FileDialog(shc));
                    Desk.Dialogs.Enqueue(Desk.FileDialog(shc));
                    Call(Program.MainForm, "MenuPCTunnelSettings_Click", null, EventArgs.Empty);

                    // Rows follow the [items] header as chainage, design, dynamic profile and
                    // morph flag; 40.5 keeps its decimal.
                    string[] rows = File.ReadAllLines(shc).SkipWhile(l => l.Trim() != "[items]").Skip(1).ToArray();
                    Assert.Equal(new[] { "10,design.NRGSHP,profile.NRGSHP,1", "40.5,profile.NRGSHP,None,0" }, rows);
                    Assert.Equal(new[] { "10|design.NRGSHP|profile.NRGSHP|True", "40.5|profile.NRGSHP|None|False" },
                        view.Geometry.ShapeControl.ShapeItems.Select(i => Number(i.Chainage) + "|" + i.Design + "|" + i.DynamicProfile + "|" + i.MorphShape).ToArray());
                    // The shape named by the items is also loaded into the view's shape table.
                    Assert.True(view.Geometry.ShapeControl.Shapes.ContainsKey("profile.NRGSHP"));
                }
                finally
                {
                    ApplicationSettings.Tunnel.IsSingleShape = single;
                    Program.Language["MB_YES"] = yes;
                    Program.Language["MB_NO"] = no;
                    Program.MainForm.RemoveView(view, true);
                }
            });
        }

        [Fact]
        public void F1_ExportingAShapeControlWithoutALayerAsksForOneAndOkKeepsItOnTheView()
        {
            string shc = Path.Combine(dir, "control.SHC");
            Desk.Run(() =>
            {
                PointCloudView view = Program.MainForm.CreateNewPointCloudView();
                try
                {
                    // A new view starts with an empty layer name, so the export has to ask for
                    // one.
                    Assert.Equal("", view.Geometry.ShapeControl.LayerName);
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is DefaultDisplaySettings)) return false;
                        form.BeginInvoke(new System.Action(() =>
                        {
                            Call(form, "buttonExportControl_Click", null, EventArgs.Empty);
                            Call(form, "buttonOk_Click", null, EventArgs.Empty);
                        }));
                        return true;
                    });
                    Desk.Dialogs.Enqueue(form =>
                    {
                        // The prompt raised by the export is given Lining and confirmed, and the
                        // queued file answer then takes the save.
                        if (!(form is UserPrompt)) return false;
                        Field<TextBox>(form, "textBox").Text = "Lining";
                        Call(form, "buttonConformation_Click", null, EventArgs.Empty);
                        return true;
                    });
                    Desk.Dialogs.Enqueue(Desk.FileDialog(shc));
                    Call(Program.MainForm, "MenuPCTunnelSettings_Click", null, EventArgs.Empty);

                    // The entered layer is written into the file and, after OK, is kept on the
                    // view.
                    Assert.Contains("layer=Lining", File.ReadAllLines(shc));
                    Assert.Equal("Lining", view.Geometry.ShapeControl.LayerName);
                }
                finally
                {
                    Program.MainForm.RemoveView(view, true);
                }
            });
        }

        [Fact]
        public void F2_EditShapesSavesANewCircleShapeAndHandsItToTheTunnelView()
        {
            string file = Path.Combine(Pictures, "circle.NRGSHP");
            Desk.Run(() =>
            {
                PointCloudView view = Program.MainForm.CreateNewPointCloudView();
                try
                {
                    Desk.Dialogs.Enqueue(form =>
                    {
                        // Adds a circle, saves it under the queued file name and closes the
                        // editor, all posted to the editor's loop.
                        if (!(form is ShapeCoordEditor)) return false;
                        form.BeginInvoke(new System.Action(() =>
                        {
                            Call(form, "MenuAddCircle_Click", null, EventArgs.Empty);
                            Call(form, "saveAsToolStripMenuItem_Click", null, EventArgs.Empty);
                            form.Close();
                        }));
                        return true;
                    });
                    Desk.Dialogs.Enqueue(form =>
                    {
                        // Circle of radius 1.5 centred at (2, 3).
                        if (!(form is ShapeUtility)) return false;
                        Field<TextBox>(form, "XBox").Text = "2";
                        Field<TextBox>(form, "YBox").Text = "3";
                        Field<TextBox>(form, "RadBox").Text = "1.5";
                        Field<Button>(form, "OKButton").PerformClick();
                        return true;
                    });
                    Desk.Dialogs.Enqueue(Desk.FileDialog(file));
                    Call(Program.MainForm, "MenuPCEditShapes_Click", null, EventArgs.Empty);

                    // The circle of radius 1.5 about (2, 3): two arcs, bottom to top and back.
                    string[] elements = File.ReadAllLines(file).SkipWhile(l => l.Trim() != "[elements]").Skip(1).ToArray();
                    // Each row holds two points and a radius: from (2, 1.5) to (2, 4.5) with
                    // radius 1.5, then back, that is 3 - 1.5 and 3 + 1.5 on the centre's X.
                    Assert.Equal(new[] { "2,1.5,2,4.5,1.5,", "2,4.5,2,1.5,1.5," }, elements);
                    // Saving from the editor that the menu opened puts the new shape, with both
                    // arcs, into the view's shape table.
                    Assert.True(view.Geometry.ShapeControl.Shapes.ContainsKey("circle.NRGSHP"));
                    Assert.Equal(2, view.Geometry.ShapeControl.Shapes["circle.NRGSHP"].Elements.Count);
                }
                finally
                {
                    Program.MainForm.RemoveView(view, true);
                }
            });
        }

        [Fact]
        public void F2_EditShapesSaveAsUnderANewNameMovesTheViewsReferences()
        {
            string oldFile = Path.Combine(Pictures, "design.NRGSHP");
            string newFile = Path.Combine(Pictures, "shifted.NRGSHP");
            File.WriteAllText(oldFile, string.Join(Environment.NewLine, ";BELMETO Shape File Version 2", "[settings]", "layer=", "[elements]",
                "0,0,0,4,2,", "0,4,0,0,2,"));
            Desk.Run(() =>
            {
                PointCloudView view = Program.MainForm.CreateNewPointCloudView();
                try
                {
                    // The view starts with the old name both in its shape table and in one control
                    // item, so the save under a new name has references to move.
                    view.Geometry.ShapeControl.Shapes["design.NRGSHP"] = new Shape();
                    view.Geometry.ShapeControl.ShapeItems.Add(new ShapeControlItem { Chainage = 0, Design = "design.NRGSHP", DynamicProfile = "None" });
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is ShapeCoordEditor)) return false;
                        form.BeginInvoke(new System.Action(() =>
                        {
                            // Opens the old file, shifts it, then saves it under a new name; the
                            // file, shift and file answers are queued below in that same order.
                            Call(form, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                            Call(form, "MenuShift_Click", null, EventArgs.Empty);
                            Call(form, "saveAsToolStripMenuItem_Click", null, EventArgs.Empty);
                            form.Close();
                        }));
                        return true;
                    });
                    Desk.Dialogs.Enqueue(Desk.FileDialog(oldFile));
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is ShapeUtility)) return false;
                        // A shift of 1 across and -2 up moves the circle between (0, 0) and (0, 4)
                        // to between (1, -2) and (1, 2).
                        Field<TextBox>(form, "XBox").Text = "1";
                        Field<TextBox>(form, "YBox").Text = "-2";
                        Field<Button>(form, "OKButton").PerformClick();
                        return true;
                    });
                    Desk.Dialogs.Enqueue(Desk.FileDialog(newFile));
                    Call(Program.MainForm, "MenuPCEditShapes_Click", null, EventArgs.Empty);

                    string[] elements = File.ReadAllLines(newFile).SkipWhile(l => l.Trim() != "[elements]").Skip(1).ToArray();
                    Assert.Equal(new[] { "1,-2,1,2,2,", "1,2,1,-2,2," }, elements);
                    // After Save As the old name has left the table, and the control item now
                    // names the new file.
                    Assert.False(view.Geometry.ShapeControl.Shapes.ContainsKey("design.NRGSHP"));
                    Assert.True(view.Geometry.ShapeControl.Shapes.ContainsKey("shifted.NRGSHP"));
                    Assert.Equal("shifted.NRGSHP", view.Geometry.ShapeControl.ShapeItems[0].Design);
                }
                finally
                {
                    Program.MainForm.RemoveView(view, true);
                }
            });
        }

        [Fact]
        public void F2_ShapeWizardFinishWithANonNumericOffsetWarnsAndKeepsTheConfig()
        {
            Desk.Run(() =>
            {
                PointCloudView view = Program.MainForm.CreateNewPointCloudView();
                // config and the two original offsets are captured inside the wizard handler and
                // checked after the view has been removed.
                TunnelConfig config = null;
                double left = double.NaN, right = double.NaN;
                bool open = false;
                try
                {
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is ShapeCoordEditor)) return false;
                        form.BeginInvoke(new System.Action(() =>
                        {
                            Field<ToolStripMenuItem>(form, "shapeSettingsWizardToolStripMenuItem").PerformClick();
                            form.Close();
                        }));
                        return true;
                    });
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is ShapeSettingsWizard)) return false;
                        // The wizard's TunnelConfig is read and its two offsets are kept before
                        // anything is typed.
                        config = Field<TunnelConfig>(form, "TunnelConfig");
                        (left, right) = (config.LeftHandX, config.RightHandX);
                        form.BeginInvoke(new System.Action(() =>
                        {
                            // The left offset is valid and the right one is not. Stepping to the
                            // last page and pressing Finish then exercises the check.
                            Field<TextBox>(form, "leftHandOffXBox").Text = "0.25";
                            Field<TextBox>(form, "rightHandOffXBox").Text = "abc";
                            Button next = Field<Button>(form, "nextButton");
                            while (next.Text != Program.Language["MB_FINISH"]) next.PerformClick();
                            next.PerformClick();
                            // Visible is read straight after Finish: the wizard must still be open
                            // while an offset is not a number. Cancel then closes it.
                            open = form.Visible;
                            Field<Button>(form, "cancelButton").PerformClick();
                        }));
                        return true;
                    });
                    // The menu item is clicked here, rather than its handler being called.
                    Field<ToolStripMenuItem>(Program.MainForm, "MenuPCEditShapes").PerformClick();
                }
                finally
                {
                    Program.MainForm.RemoveView(view, true);
                }
                // Nothing is written while one offset is not a number.
                Assert.Equal((left, right), (config.LeftHandX, config.RightHandX));
                // The message is the language's NotANumber text, filled with the bad entry.
                Assert.Contains(Desk.Messages, m => m.Contains(string.Format(Program.Language.NotANumber, "abc")));
                Assert.True(open);
            });
        }

        [Fact]
        public void F2_RedrawShapeDrawsTheDesignShapeAlongTheAlignmentWithRingsEveryInterval()
        {
            // A tunnel of points 3.2 m about a level alignment running 60 m north from (1000, 2000)
            // at level 50, and a circular design shape of radius 3 about the alignment from chainage 0.
            var rnd = new Random(5);
            // 6000 points at radius 3.2 about E 1000, L 50, spread over 60 m of northing, with
            // colours that follow the angle.
            List<CloudPoint> points = Enumerable.Range(0, 6000).Select(i =>
            {
                double a = rnd.NextDouble() * 2 * Math.PI;
                return new CloudPoint(1000 + 3.2 * Math.Cos(a), 2000 + rnd.NextDouble() * 60, 50 + 3.2 * Math.Sin(a), (byte)(130 + 120 * Math.Cos(a)), 90, (byte)(130 + 120 * Math.Sin(a)), 100);
            }).ToList();
            string las = Path.Combine(dir, "tube.las");
            // WriteLas and OpenCloud are non-public static methods of PointCloudJobTests, reached
            // here through reflection.
            MethodInfo Job(string name) => typeof(PointCloudJobTests).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
            Job("WriteLas").Invoke(null, new object[] { las, points });
            var shape = new Shape();
            // A design circle of radius 3 made of two arcs between (0, -3) and (0, 3), centred on
            // the alignment.
            shape.Elements.Add(new ShapeElement { StartX = 0, StartY = -3, EndX = 0, EndY = 3, Radius = 3 });
            shape.Elements.Add(new ShapeElement { StartX = 0, StartY = 3, EndX = 0, EndY = -3, Radius = 3 });
            Desk.Run(() =>
            {
                double interval = ApplicationSettings.Tunnel.ChainageInterval;
                var view = (PointCloudView)Job("OpenCloud").Invoke(null, new object[] { las });
                var scene = Field<BELRORO.Controls.PCScene>(view, "originalDataControl");
                // The world positions of a render item's vertices, read back from the scene.
                Point3D[] Vertices(BELMETO.Models.Rendering.RenderItemType type)
                {
                    // Each vertex is three floats in the item's XYZ buffer. The scene's GL context
                    // is made current before the buffer is bound and read back.
                    var item = scene.RenderItems[type];
                    var data = new float[item.Count * 3];
                    scene.MakeCurrent();
                    OpenTK.Graphics.OpenGL.GL.BindBuffer(OpenTK.Graphics.OpenGL.BufferTarget.ArrayBuffer, item.VboXyz);
                    OpenTK.Graphics.OpenGL.GL.GetBufferSubData(OpenTK.Graphics.OpenGL.BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(data.Length * sizeof(float)), data);
                    // X and Y are stored relative to the view's centre and are shifted back here;
                    // Z is used as stored.
                    return Enumerable.Range(0, item.Count).Select(i => new Point3D(data[3 * i] + view.B.Center.X, data[3 * i + 1] + view.B.Center.Y, data[3 * i + 2])).ToArray();
                }
                void AssertRings(Point3D[] vertices, params double[] chainages)
                {
                    // Every vertex must lie 3.000 from the axis at E 1000, L 50, measured across
                    // the tube. The distinct northings less 2000, rounded to the millimetre and
                    // sorted, must equal the expected chainages.
                    Assert.All(vertices, v => Assert.Equal(3.0, Math.Sqrt((v.X - 1000) * (v.X - 1000) + (v.Z - 50) * (v.Z - 50)), 3));
                    Assert.Equal(chainages, vertices.Select(v => Math.Round(v.Y - 2000, 3)).Distinct().OrderBy(c => c).ToArray());
                }
                try
                {
                    var alignment = new Alignment();
                    alignment.LineToString(new List<Point3D> { new Point3D(1000, 2000, 50), new Point3D(1000, 2060, 50) }, "Tube.nst");
                    // The straight alignment is made current before any shape is drawn along it.
                    Program.FileController.UpdateAlignment(alignment);
                    view.Geometry.ShapeControl.Shapes["tube.NRGSHP"] = shape;
                    view.Geometry.ShapeControl.ShapeItems.Add(new ShapeControlItem { Chainage = 0, Design = "tube.NRGSHP" });
                    // n is the number of straight pieces the circle breaks into at the settings'
                    // step size; the vertex counts below scale with it.
                    int n = shape.ExplodeShape(0, 0, ApplicationSettings.Tunnel.StepSize).Count;

                    // Slices every 20 m: three bands of two triangles for each of the n pieces of outline.
                    ApplicationSettings.Tunnel.ChainageInterval = 20;
                    view.RedrawShape();
                    Point3D[] mesh = Vertices(BELMETO.Models.Rendering.RenderItemType.TunnelShape);
                    // An interval of 20 over 60 m gives slices at 0, 20, 40 and 60, so three
                    // bands. Each band has n pieces of two triangles with three vertices, 3 × n ×
                    // 6 in all.
                    Assert.Equal(3 * n * 6, mesh.Length);
                    AssertRings(mesh, 0, 20, 40, 60);

                    // Rings every 15 m: five rings of n line pieces.
                    ApplicationSettings.Tunnel.ChainageInterval = 15;
                    // Redraws the rings for the new 15 m interval.
                    view.UpdateShapeInterval();
                    Point3D[] rings = Vertices(BELMETO.Models.Rendering.RenderItemType.TunnelShapeIntervals);
                    // Rings at 0, 15, 30, 45 and 60: five rings of n pieces, each piece a line
                    // with two vertices.
                    Assert.Equal(5 * n * 2, rings.Length);
                    AssertRings(rings, 0, 15, 30, 45, 60);
                }
                finally
                {
                    // Restores the interval and clears the alignment, then closes the cloud the
                    // same way CloseTube does.
                    ApplicationSettings.Tunnel.ChainageInterval = interval;
                    Program.FileController.UpdateAlignment((Alignment)null);
                    Desk.WaitFor(() => !WorkerPool.RenderWorker.IsBusy && !WorkerPool.FilterWorker.IsBusy && !WorkerPool.ProjectWorker.IsBusy);
                    Desk.MessageAnswer = text => DialogResult.No;
                    view.CloseCurrentProject();
                    Field<TabControl>(Program.MainForm, "TabControlMain").SelectedIndex = 0;
                    Program.MainForm.RemoveView(view, true);
                    Desk.MessageAnswer = null;
                }
            });
        }

        [Fact]
        public void F7_ImportedSurveyOfTheTargetsGivesTheMachinesPositionAndDeviation()
        {
            WriteMachineAndAlignment();
            string survey = Path.Combine(dir, "survey.pdf");
            // The survey gives each target's exact site position as ID, E, N and L, separated by
            // commas.
            File.WriteAllLines(survey, Targets.Select((m, i) =>
            {
                double[] s = Site(m);
                return "T" + (i + 1) + "," + Number(s[0]) + "," + Number(s[1]) + "," + Number(s[2]);
            }));
            // A second alignment 1 m east of "Main", which puts the machine 0.950 m left of it.
            var side = new Alignment();
            // Parallel to Main and 1 m east of it, so the head at E 1000.050 is 1000.050 - 1001 =
            // -0.950 from it.
            side.LineToString(new List<Point3D> { new Point3D(1001, 2000, 50), new Point3D(1001, 2200, 52) }, "Side.nst");
            side.SaveNST(Path.Combine(ProjectFolder, "Alignment Strings", "Side", "Side.nst"));
            Desk.Run(() =>
            {
                TBMControl form = OpenTbmControl();
                try
                {
                    // Set before the diagram is drawn, so the later check shows that painting left
                    // clipboard text alone.
                    Clipboard.SetText("kept");
                    Desk.Dialogs.Enqueue(Desk.FileDialog(survey));
                    // Imports the file named by the queued answer, then pumps so the form can fit
                    // the targets and show the result.
                    Call(form, "FileImport_Click", null, EventArgs.Empty);
                    Desk.Pump(200);

                    AssertMachinePosition(form);
                    DataGridView grid = Field<DataGridView>(form, "grid");
                    foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow))
                    {
                        // Each target's vertical residual must be under 0.5 mm, because the survey
                        // is an exact rigid placement of the targets.
                        Assert.True(Math.Abs(Convert.ToDouble(row.Cells["ResZCol"].Value)) < 0.0005);
                    }
                    // Drawing the diagram leaves the clipboard alone.
                    Field<Control>(form, "shapePic").Refresh();
                    Assert.Equal("kept", Clipboard.GetText());

                    // Choosing the other alignment recomputes the offset against Side.
                    Field<ComboBox>(form, "stringList").SelectedItem = "Side";
                    Assert.Equal("-0.950", Field<Label>(form, "HeadOffsetLabel").Text);
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void F7_RowsPastedIntoTheGridAreFittedAndSavedAsADataSet()
        {
            WriteMachineAndAlignment();
            string tmd = Path.Combine(dir, "shift.tmd");
            // Tab-separated rows of ID, E, N and L at six decimals, joined with CRLF.
            string text = string.Join("\r\n", Targets.Select((m, i) =>
            {
                double[] s = Site(m);
                return "T" + (i + 1) + "\t" + s[0].ToString("0.000000") + "\t" + s[1].ToString("0.000000") + "\t" + s[2].ToString("0.000000");
            }));
            Desk.Run(() =>
            {
                TBMControl form = OpenTbmControl();
                try
                {
                    Clipboard.SetText(text);
                    DataGridView grid = Field<DataGridView>(form, "grid");
                    // The key-up handler is called with Ctrl+V, so it reads the clipboard text
                    // into the grid.
                    Call(form, "grid_KeyUp", grid, new KeyEventArgs(Keys.Control | Keys.V));
                    Desk.Pump(200);

                    Assert.Equal(new[] { "T1", "T2", "T3", "T4" },
                        grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["IDCol"].Value?.ToString()).ToArray());
                    AssertMachinePosition(form);

                    Desk.Dialogs.Enqueue(Desk.FileDialog(tmd));
                    Call(form, "saveAsToolStripMenuItem_Click", null, EventArgs.Empty);
                }
                finally
                {
                    form.Close();
                }

                // The data set opens again in a new TBM Control and gives the same position.
                string[] lines = File.ReadAllLines(tmd);
                // One header line starting with "[" and one row for each of the four targets. The
                // T3 row carries 1000.05 and 2095.9842, as Site computes them.
                Assert.Equal(5, lines.Length);
                Assert.StartsWith("[", lines[0]);
                Assert.StartsWith("T3,1000.05,2095.9842", lines[3]);
                // A second form opens the saved set and must give the same position as the fit it
                // was saved from.
                TBMControl reopened = OpenTbmControl();
                try
                {
                    Desk.Dialogs.Enqueue(Desk.FileDialog(tmd));
                    Call(reopened, "Menu_Open_Click", null, EventArgs.Empty);
                    Desk.Pump(200);
                    AssertMachinePosition(reopened);
                }
                finally
                {
                    reopened.Close();
                }
            });
        }

        [Fact]
        public void F7_CreatePdfSavesTheReportOfTheFitAndHandsItToTheDesktopsOpener()
        {
            WriteMachineAndAlignment();
            string survey = Path.Combine(dir, "survey.pdf");
            File.WriteAllLines(survey, Targets.Select((m, i) =>
            {
                double[] s = Site(m);
                return "T" + (i + 1) + "," + Number(s[0]) + "," + Number(s[1]) + "," + Number(s[2]);
            }));
            string report = Path.Combine(dir, "report.pdf");
            // FolderOpener.Record runs the block and returns the path that was handed to the
            // desktop's opener, which must be the saved report.
            string opened = FolderOpener.Record(dir, () => Desk.Run(() =>
            {
                TBMControl form = OpenTbmControl();
                try
                {
                    Desk.Dialogs.Enqueue(Desk.FileDialog(survey));
                    Field<ToolStripMenuItem>(form, "FileImport").PerformClick();
                    Desk.Pump(200);
                    Desk.Dialogs.Enqueue(Desk.FileDialog(report));
                    // The queued answer names report.pdf as the file to save.
                    Field<Button>(form, "nrgButton1").PerformClick();
                }
                finally
                {
                    form.Close();
                }
            }));
            byte[] pdf = File.ReadAllBytes(report);
            // A PDF file begins with the four bytes %PDF.
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
            Assert.Equal(report, opened);
        }

        [Fact]
        public void F7_CorrectingASurveyedEastingInTheGridRefitsTheMachine()
        {
            WriteMachineAndAlignment();
            // T1's easting is keyed 0.2 m out; typing the right one into its cell gives the true fit.
            string survey = Path.Combine(dir, "survey.pdf");
            double[][] site = Targets.Select(Site).ToArray();
            // Only T1's easting is written 0.2 m out; site keeps the true values that the
            // correction types in later.
            File.WriteAllLines(survey, site.Select((s, i) => "T" + (i + 1) + "," + Number(s[0] + (i == 0 ? 0.2 : 0)) + "," + Number(s[1]) + "," + Number(s[2])));
            Desk.Run(() =>
            {
                TBMControl form = OpenTbmControl();
                try
                {
                    Desk.Dialogs.Enqueue(Desk.FileDialog(survey));
                    Call(form, "FileImport_Click", null, EventArgs.Empty);
                    Desk.Pump(200);
                    // The wrong easting must pull the fitted head away from 1000.050 before the
                    // edit is made.
                    Assert.NotEqual("1000.050", Field<Label>(form, "HeadEastLabel").Text);

                    DataGridView grid = Field<DataGridView>(form, "grid");
                    // Edits the WorldXCol cell of the first row as a user would: begin the edit,
                    // type the true easting, end the edit. The pump then lets the form refit from
                    // the grid.
                    grid.CurrentCell = grid["WorldXCol", 0];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = site[0][0].ToString("0.000000");
                    grid.EndEdit();
                    Desk.Pump(200);

                    AssertMachinePosition(form);
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void F7_YawIsShownInMillimetresPerMetre()
        {
            WriteMachineAndAlignment();
            // The machine turned 5 mm/m (0.005 rad) to the left about its head, not pitched.
            const double yaw = 0.005;
            string survey = Path.Combine(dir, "survey.pdf");
            // Each target is turned by yaw about the head in the E-N plane and raised by its Z
            // alone, so there is no pitch; 0.005 rad × 1000 = 5.0 mm/m.
            File.WriteAllLines(survey, Targets.Select((m, i) => "T" + (i + 1) + "," +
                Number(1000.05 + m[0] * Math.Cos(yaw) - m[1] * Math.Sin(yaw)) + "," +
                Number(2100.0 + m[0] * Math.Sin(yaw) + m[1] * Math.Cos(yaw)) + "," + Number(51.03 + m[2])));
            Desk.Run(() =>
            {
                TBMControl form = OpenTbmControl();
                try
                {
                    Desk.Dialogs.Enqueue(Desk.FileDialog(survey));
                    Call(form, "FileImport_Click", null, EventArgs.Empty);
                    Desk.Pump(200);
                    Assert.Equal("5.0 mm/m", Field<Label>(form, "YawResultLabel").Text);
                    Assert.Equal("0.0 mm/m", Field<Label>(form, "PitchResultLabel").Text);
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void F7_CancellingSaveAsLeavesTheOpenDataSetUntouched()
        {
            WriteMachineAndAlignment();
            // Written with trailing zeros, which a rewrite would drop.
            string tmd = Path.Combine(dir, "set.tmd");
            // A header and one row whose trailing zeros in 1000.050 and 2100.000 a rewrite would
            // drop, so comparing the bytes shows whether the file was written again.
            File.WriteAllLines(tmd, new[] { "[first]", "T1,1000.050,2100.000,51.030" });
            byte[] before = File.ReadAllBytes(tmd);
            Desk.Run(() =>
            {
                TBMControl form = OpenTbmControl();
                try
                {
                    Desk.Dialogs.Enqueue(Desk.FileDialog(tmd));
                    Call(form, "Menu_Open_Click", null, EventArgs.Empty);
                    // No answer is queued, so the Save As dialog is cancelled.
                    Call(form, "saveAsToolStripMenuItem_Click", null, EventArgs.Empty);
                }
                finally
                {
                    form.Close();
                }
            });
            Assert.Equal(before, File.ReadAllBytes(tmd));
        }

        [Fact]
        public void F7_ImportingABadSurveyFileSaysItCouldNotBeLoaded()
        {
            WriteMachineAndAlignment();
            string survey = Path.Combine(dir, "bad.pdf");
            // The easting field is text, so the row cannot be read as a target.
            File.WriteAllLines(survey, new[] { "T1,east,2100.000,51.030" });
            Desk.Run(() =>
            {
                TBMControl form = OpenTbmControl();
                try
                {
                    Desk.Dialogs.Enqueue(Desk.FileDialog(survey));
                    Call(form, "FileImport_Click", null, EventArgs.Empty);
                    // The messages are joined so that the check can find the language's MB_0035
                    // text within any of them.
                    Assert.Contains(Program.Language["MB_0035"], string.Join(" | ", Desk.Messages));
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void F1_SingleShapeGivesEverySectionTheDesign()
        {
            Desk.Run(() =>
            {
                PointCloudView view = OpenTube();
                try
                {
                    // Picks entry 2 of the best-fit list, with the design circle as the single
                    // shape.
                    SingleShapeSettings(2);
                    TakeSections(view);
                    List<CrossSection> sections = view.SectionView.CrossSectionList;
                    // One section for each chainage of the 10 m range, in order.
                    Assert.Equal(new[] { 10.0, 20.0, 30.0, 40.0, 50.0 }, sections.Select(c => c.Chainage));
                    // The tube lies 0.05 m outside the circle on average.
                    Assert.All(sections, c => Assert.Equal(0.05, c.Clearances.Average(p => p.Z), 2));
                }
                finally
                {
                    CloseTube(view);
                }
            });
        }

        [Fact]
        public void F4_CircleBestFitFindsTheTubesCentreInTheResultsAndTheLongSection()
        {
            string pdf = Path.Combine(dir, "results.pdf");
            Desk.Run(() =>
            {
                PointCloudView view = OpenTube();
                try
                {
                    // Picks entry 0 of the best-fit list; the long-section values and the regex
                    // after the finally block check the centre and radius that it fits.
                    SingleShapeSettings(0);
                    TakeSections(view);
                    // Any question during the export is answered No, and the file answer names the
                    // results PDF.
                    Desk.MessageAnswer = text => DialogResult.No;
                    Desk.Dialogs.Enqueue(Desk.FileDialog(pdf));
                    Field<ToolStripMenuItem>(Program.MainForm, "MenuPCExportTunnel").PerformClick();

                    List<Point2D> dx = null, dy = null;
                    Desk.Dialogs.Enqueue(f =>
                    {
                        if (!(f is LongSectionReport report)) return false;
                        dx = Field<List<Point2D>>(report, "dxPoints");
                        dy = Field<List<Point2D>>(report, "dyPoints");
                        report.DialogResult = DialogResult.OK;
                        return true;
                    });
                    // Opens the long-section report from the section view's first drop-down,
                    // choosing the item whose text is the language's TT_0032. The queued handler
                    // takes the dx and dy point lists and closes the report with OK.
                    Field<ToolStrip>(view.SectionView, "toolStripSections").Items.OfType<ToolStripDropDownButton>().First().DropDownItems.Cast<ToolStripItem>().First(i => i.Text == Program.Language["TT_0032"]).PerformClick();
                    // Across from the alignment, and the level of the centre: 0.05 above the alignment's 50.
                    Assert.All(dx, p => Assert.Equal(0.10, p.Y, 2));
                    Assert.All(dy, p => Assert.Equal(50.05, p.Y, 2));
                }
                finally
                {
                    CloseTube(view);
                }
            });
            // A row a section: chainage, dX, dY, radius, then the fitted centre's E, N, L.
            Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(SectionTests.PdfText(pdf), @"\d0\.00 +0\.100 +0\.050 +3\.050 +1000\.100 +20\d0\.000 +50\.050").Count);
        }

        [Fact]
        public void G5_FirstTakeListsTheSectionsAndShowsTheFirst()
        {
            Desk.Run(() =>
            {
                PointCloudView view = OpenTube();
                try
                {
                    // The section view stays hidden until sections have been taken.
                    Assert.False(view.SectionView.Visible);
                    TakeSections(view);
                    ToolStripComboBox chainages = Field<ToolStripComboBox>(view.SectionView, "comboChainage");
                    // Five chainages are listed, and the first is selected and shown.
                    Assert.Equal(5, chainages.Items.Count);
                    Assert.Equal(0, chainages.SelectedIndex);
                    Assert.Equal(10.0, view.SectionView.CurrentSection.Chainage);
                }
                finally
                {
                    CloseTube(view);
                }
            });
        }

        [Fact]
        public void F7_TbmControlOpensAndDrawsWithNoMachineTemplate()
        {
            WriteMachineAndAlignment();
            // The template is deleted after it has been written, leaving only the alignment files.
            File.Delete(Path.Combine(ProjectFolder, TunnelMachines.MachineFileName));
            Desk.Run(() =>
            {
                // The alignment "Main" chosen before, as with the string list of the point-cloud menu.
                var alignment = new Alignment();
                alignment.LoadNST(Path.Combine(ProjectFolder, "Alignment Strings", "Main", "Main.nst"));
                Program.FileController.UpdateAlignment(alignment);
                // What the form throws while it paints, which ends the program where nothing catches it.
                var errors = new List<Exception>();
                // Exceptions raised on the UI thread while the form paints reach
                // Application.ThreadException. Collecting them lets the test fail on them instead
                // of the program ending, and the handler is removed again in the finally block.
                System.Threading.ThreadExceptionEventHandler caught = (s, e) => errors.Add(e.Exception);
                Application.ThreadException += caught;
                try
                {
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is TBMControl)) return false;
                        // Pumps so the form can paint before it is closed.
                        Desk.Pump(300);
                        form.Close();
                        return true;
                    });
                    Field<ToolStripMenuItem>(Program.MainForm, "MenuTBMContol").PerformClick();
                }
                finally
                {
                    Application.ThreadException -= caught;
                }
                Assert.Empty(errors);
                Assert.Empty(Desk.Messages);
            });
        }

        [Fact]
        public void F7_TbmControlOpensWithMachinesButNoneChosenAndTheMachineCanThenBeChosen()
        {
            // An empty current name leaves TBM1 in the template but no machine chosen.
            WriteMachineAndAlignment(current: "");
            Desk.Run(() =>
            {
                var errors = new List<Exception>();
                System.Threading.ThreadExceptionEventHandler caught = (s, e) => errors.Add(e.Exception);
                Application.ThreadException += caught;
                int chosen = 0;
                double radius = 0;
                try
                {
                    Desk.Dialogs.Enqueue(form =>
                    {
                        if (!(form is TBMControl)) return false;
                        // None chosen: the fixed outline stands for the machine.
                        var machines = Field<ComboBox>(form, "machineList");
                        // SelectedIndex -1 means no machine is chosen. The outline's first radius
                        // is read before index 0 is picked.
                        chosen = machines.SelectedIndex;
                        radius = Field<Shape>(form, "falseShape").Elements[0].Radius;
                        machines.SelectedIndex = 0;
                        Desk.Pump(200);
                        form.Close();
                        return true;
                    });
                    Field<ToolStripMenuItem>(Program.MainForm, "MenuTBMContol").PerformClick();
                }
                finally
                {
                    Application.ThreadException -= caught;
                }
                Assert.Equal(-1, chosen);
                // Radius of the falseShape outline's first element, as the form sets it while no
                // machine is chosen.
                Assert.Equal(2.85, radius);
                Assert.Empty(errors);
                Assert.Empty(Desk.Messages);
                // The machine chosen is kept as the current one.
                Assert.Equal("TBM1", new TunnelMachines(ProjectFolder).CurrentMachine);
            });
        }

        [Fact]
        public void F1_BasicTunnelSettingsSaveWithALevelThatIsNotANumberWarnsAndWritesNothing()
        {
            Desk.Run(() =>
            {
                // Reads the stored offset level. before keeps its earlier value, or null, for the
                // finally block.
                string Level() => Program.RegistryController.GetRegistrySetting("BELMETO", "Tunnel Settings", "Alignment Offset Level");
                string before = Level();
                // Starts from a known value of 2, which must survive the failed save.
                Program.RegistryController.AddRegistrySetting("BELMETO", "Tunnel Settings", "Alignment Offset Level", "2");
                var form = new BasicTunnelSettings();
                try
                {
                    form.Show();
                    Desk.Pump(200);
                    // A level that is not a number: Save must warn, keep the form open and leave
                    // the stored value at 2.
                    Field<TextBox>(form, "txtAlgOffsetLevel").Text = "abc";
                    Field<Button>(form, "btnSave").PerformClick();
                    Assert.Contains(Desk.Messages, m => m.Contains(string.Format(Program.Language.NotANumber, "abc")));
                    Assert.True(form.Visible);
                    Assert.Equal("2", Level());
                }
                finally
                {
                    form.Dispose();
                    // Deletes the value if there was none before; otherwise writes the old value
                    // back.
                    if (before == null) Program.RegistryController.DeleteRegistrySetting("BELMETO", "Tunnel Settings", "Alignment Offset Level");
                    else Program.RegistryController.AddRegistrySetting("BELMETO", "Tunnel Settings", "Alignment Offset Level", before);
                }
            });
        }
    }
}
