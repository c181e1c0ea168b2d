/*
 * Drives the real main window, project manager, options dialog and menus through Desk.Run,
 * reaching private fields and handlers through the Reflect helpers Field and Call. The constructor
 * makes a unique temporary folder that serves as the parent of every test project and records the
 * registry's current project. Dispose unregisters every project whose folder exists under that
 * parent, puts back or deletes the current-project entry, clears the current alignment and deletes
 * the folder. Program's controllers and MainForm are shared by all tests, so tests that replace or
 * fill them undo this in finally blocks. Display-settings tests take a snapshot of their registry
 * section first and Restore it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Settings;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Views;
using FarPoint.Win.Spread;
using Xunit;
using static BELRORO.Tests.Reflect;

namespace BELRORO.Tests
{
    /// <summary>
    /// The start, projects, the alignment ("String") combos, the primary background and the DTM
    /// options (JOBS.md A1, B1-B3, D17), run through the program's own code on the UI thread that
    /// owns the main window. They write the registry and the documents folder of the user running
    /// them, so run them with a temporary HOME.
    /// </summary>
    [Collection("Desk")]
    public class StartTests : IDisposable
    {
        private readonly string dir;
        private readonly string currentProject;

        public StartTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "startjobs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Start runs on the UI thread through Desk.Run before the registry is read, so every
            // test begins with the main window set up.
            Desk.Run(() => Desk.Start());
            // This is kept for Dispose. A null here means no project was current, and Dispose then
            // deletes the entry rather than setting one.
            currentProject = Program.RegistryController.GetRegistrySetting("NRG", "CurrentProject", "CurrentProject");
        }

        public void Dispose()
        {
            Desk.Run(() =>
            {
                // Project folders are named after their projects, so the folder names under the
                // temporary parent are the registry keys to remove. Only projects whose folder
                // exists there are removed.
                foreach (string name in Directory.GetDirectories(dir).Select(Path.GetFileName))
                {
                    Program.RegistryController.DeleteRegistrySetting("NRG", "Project", name);
                }
                if (currentProject == null) Program.RegistryController.DeleteRegistrySetting("NRG", "CurrentProject", "CurrentProject");
                else Program.ProjectController.SetCurrentProject(currentProject);
                // Passing null clears any alignment a test made current, which the String combos
                // otherwise keep showing.
                Program.FileController.UpdateAlignment(null);
            });
            // An IOException is ignored so that a file still held open leaves the folder behind
            // rather than failing the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>A project folder in the temporary folder, registered and made current.</summary>
        private Project CurrentTestProject(string name)
        {
            // ProjectPath is the parent folder. The project's own folder is ProjectPath joined
            // with Name, as the title and project-folder tests expect.
            var project = new Project(name) { ProjectPath = dir };
            Assert.True(Program.ProjectController.AddProject(project));
            Program.ProjectController.SetCurrentProject(name);
            return project;
        }

        /// <summary>A straight alignment string saved where the String combo looks for it.</summary>
        private static void SaveAlignment(Project project, string name)
        {
            var alignment = new Alignment { StringName = name };
            // Both elements have bearing 0 and radius 0. This gives a straight line from (1000,
            // 2000) at chainage 0 to (1000, 2100) at chainage 100.
            alignment.Horizontal.Elements.Add(new HorizontalElement { Chainage = 0, X = 1000, Y = 2000, Bearing = 0, Radius = 0 });
            alignment.Horizontal.Elements.Add(new HorizontalElement { Chainage = 100, X = 1000, Y = 2100, Bearing = 0, Radius = 0 });
            // The file goes in the project folder, then "Alignment Strings", then a folder named
            // after the string, and is named after the string with the .nst extension.
            alignment.SaveNST(Path.Combine(project.ProjectPath, project.Name, "Alignment Strings", name, name + ".nst"));
        }

        [Fact]
        public void StartShowsOneDtmTabWithAnUntitledModelInEvaluationMode()
        {
            Desk.Run(() =>
            {
                // The shared window and file controller are kept, and a new FileController is
                // used, so the new window starts without models left by other tests.
                MainWindow shared = Program.MainForm;
                FileController sharedFiles = Program.FileController;
                Program.FileController = new FileController();
                var window = new MainWindow();
                Program.MainForm = window;
                try
                {
                    window.Show();
                    // The checks below see the window's state after Desk.Pump(300) returns.
                    Desk.Pump(300);
                    Assert.Equal(1, window.NumberOfViews);
                    Assert.Equal("Untitled Model 1", Assert.IsType<DTMView>(window.CurrentView).ForegroundModel.Name);
                    Assert.Contains("(Evaluation Mode)", window.Text);
                    Assert.Equal("Activate...", Field<ToolStripMenuItem>(window, "mnuActDeact").Text);
                }
                finally
                {
                    // MainForm points back at the shared window before the test window is
                    // disposed.
                    Program.MainForm = shared;
                    window.Dispose();
                    Program.FileController = sharedFiles;
                }
            });
        }

        [Fact]
        public void TitleNamesTheCurrentProject()
        {
            Desk.Run(() =>
            {
                CurrentTestProject("Title Project");
                // With an empty argument, the expected title is "BELRORO (Evaluation Mode) - "
                // followed by the parent folder and the project name.
                Program.MainForm.SetupTitle("");
                Assert.StartsWith("BELRORO (Evaluation Mode) - ", Program.MainForm.Text);
                Assert.EndsWith(dir + "\\Title Project", Program.MainForm.Text);
            });
        }

        [Fact]
        public void ImportProjectIniRegistersTheIniFolderWithItsExtentsAndMakesItCurrent()
        {
            Desk.Run(() =>
            {
                string folder = Path.Combine(dir, "Bridge");
                Directory.CreateDirectory(folder);
                // The project should be named after the folder "Bridge", get this folder as its
                // ProjectPath, take the scale factor 0.9996 and take the extents 100, 200, 300 and
                // 400.
                File.WriteAllText(Path.Combine(folder, "project.ini"), "[settings]\nscale factor=0.9996\n[extents]\nminx=100\nminy=200\nmaxx=300\nmaxy=400\n");

                Program.ProjectController.ImportProjectIni(Path.Combine(folder, "project.ini"));

                Assert.Equal("Bridge", Program.RegistryController.GetRegistrySetting("NRG", "CurrentProject", "CurrentProject"));
                Project stored = Program.ProjectController.GetProject("Bridge");
                Assert.Equal(folder, stored.ProjectPath);
                Assert.Equal(0.9996, stored.ScaleFactor);
                // Comparing arrays checks all four extents in one assertion, in the order min X,
                // min Y, max X, max Y.
                Assert.Equal(new[] { 100.0, 200, 300, 400 }, new[] { stored.ExtentsMinX, stored.ExtentsMinY, stored.ExtentsMaxX, stored.ExtentsMaxY });
            });
        }

        [Fact]
        public void ImportProjectIniWithoutExtentsAddsNothing()
        {
            Desk.Run(() =>
            {
                string folder = Path.Combine(dir, "NoExtents");
                Directory.CreateDirectory(folder);
                // Without an [extents] section, the import must not register a project for the
                // folder.
                File.WriteAllText(Path.Combine(folder, "project.ini"), "[settings]\nscale factor=2\n");

                Program.ProjectController.ImportProjectIni(Path.Combine(folder, "project.ini"));

                Assert.Null(Program.RegistryController.GetRegistrySetting("NRG", "Project", "NoExtents"));
            });
        }

        [Fact]
        public void ProjectManagerMakeCurrentMakesTheSelectedRowCurrent()
        {
            Desk.Run(() =>
            {
                CurrentTestProject("Chosen Project");
                using (var manager = new ProjectManager())
                {
                    manager.Show();
                    Desk.Pump(100);
                    // The row is found by the name in column 0. Single fails if the name is
                    // missing or appears twice.
                    SheetView sheet = Field<FpSpread>(manager, "projectsGrid").Sheets[0];
                    int row = Enumerable.Range(0, sheet.RowCount).Single(r => sheet.GetText(r, 0) == "Chosen Project");
                    sheet.ActiveRowIndex = row;
                    // Moving the current project away means the button click has to set it back.
                    Program.ProjectController.SetCurrentProject("Default Project");

                    // Call runs the private click handler with the manager as sender.
                    Call(manager, "MakeCurrentButton_Click", manager, EventArgs.Empty);

                    Assert.Equal("Chosen Project", Program.RegistryController.GetRegistrySetting("NRG", "CurrentProject", "CurrentProject"));
                    Assert.Equal("Current Project: Chosen Project", Field<Label>(manager, "currentProjectLabel").Text);
                    manager.Close();
                }
            });
        }

        [Fact]
        public void ProjectManagerShowsTheCurrentRowAfterARefreshAndAClickOnItMakesItCurrent()
        {
            Desk.Run(() =>
            {
                CurrentTestProject("First Project");
                CurrentTestProject("Second Project");
                // Index 1 is whichever project GetAllProjects returns second, not necessarily
                // "Second Project".
                string current = Program.ProjectController.GetAllProjects()[1].Name;
                Program.ProjectController.SetCurrentProject(current);
                using (var manager = new ProjectManager())
                {
                    manager.Show();
                    Desk.Pump(100);
                    // A queued response presses OK on the EditProject dialog that the Edit button
                    // opens, so the click returns and the grid refreshes.
                    Desk.Dialogs.Enqueue(DtmFileJobTests.Press<EditProject>("OK"));
                    Field<Button>(manager, "EditProjectButton").PerformClick();
                    var grid = (DataGridView)Field<FpSpread>(manager, "projectsGrid").Controls[0];
                    // After the refresh, every selected cell must lie in row 1, the current
                    // project's row.
                    Assert.Equal(new[] { 1 }, grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct());
                    Program.ProjectController.SetCurrentProject("Default Project");

                    // The click lands 5 pixels inside the top-left corner of column 0 in row 1.
                    // The three protected handlers are called in the order a real mouse click
                    // raises them.
                    Rectangle cell = grid.GetCellDisplayRectangle(0, 1, false);
                    var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0);
                    Call(grid, "OnMouseDown", click);
                    Call(grid, "OnMouseUp", click);
                    Call(grid, "OnMouseClick", click);

                    Assert.Equal(current, Program.RegistryController.GetRegistrySetting("NRG", "CurrentProject", "CurrentProject"));
                    Assert.Equal("Current Project: " + current, Field<Label>(manager, "currentProjectLabel").Text);
                    manager.Close();
                }
            });
        }

        [Fact]
        public void StringComboListsTheProjectAlignmentsAndMakesTheChosenOneCurrent()
        {
            Desk.Run(() =>
            {
                SaveAlignment(CurrentTestProject("String Project"), "Main Line");
                BELMETOComboBox combo = Field<BELMETOToolStripComboBox>(Program.MainForm, "MenuDTMComboString").BELMETOComboBoxControl;

                // The DropDown handler fills the list from the project's alignment folder. Setting
                // SelectedItem afterwards must make that alignment current.
                Call(Program.MainForm, "ComboString_DropDown", combo, EventArgs.Empty);
                Assert.Contains("Main Line", combo.Items.Cast<object>().Select(o => o.ToString()));
                combo.SelectedItem = "Main Line";

                Assert.Equal("Main Line", Program.FileController.CurrentAlignment?.StringName);
            });
        }

        [Fact]
        public void PointCloudStringComboListsAndChoosesLikeTheDtmOne()
        {
            Desk.Run(() =>
            {
                SaveAlignment(CurrentTestProject("PC String Project"), "Tunnel Axis");
                BELMETOComboBox combo = Field<BELMETOToolStripComboBox>(Program.MainForm, "MenuPCComboString").BELMETOComboBoxControl;

                // The same DropDown handler serves both combos, and the combo passed as sender
                // decides which one is filled.
                Call(Program.MainForm, "ComboString_DropDown", combo, EventArgs.Empty);
                combo.SelectedItem = "Tunnel Axis";

                Assert.Equal("Tunnel Axis", Program.FileController.CurrentAlignment?.StringName);
            });
        }

        [Fact]
        public void StringCombosShowAnAlignmentMadeCurrentElsewhere()
        {
            Desk.Run(() =>
            {
                var alignment = new Alignment { StringName = "Elsewhere" };
                // The alignment is made current through FileController alone. Both combos must
                // show it without any event of their own.
                Program.FileController.UpdateAlignment(alignment);

                Assert.Equal("Elsewhere", Field<BELMETOToolStripComboBox>(Program.MainForm, "MenuDTMComboString").BELMETOComboBoxControl.SelectedItem);
                Assert.Equal("Elsewhere", Field<BELMETOToolStripComboBox>(Program.MainForm, "MenuPCComboString").BELMETOComboBoxControl.SelectedItem);
            });
        }

        [Fact]
        public void PrimaryBackgroundComboPutsTheChosenModelFirstAmongTheBackgrounds()
        {
            Desk.Run(() =>
            {
                // Two new models give the list at least two entries. The test relies on a model's
                // index in the list matching its index in DTMFiles.
                DTM first = Program.FileController.CreateNewModel();
                DTM second = Program.FileController.CreateNewModel();
                Program.FileController.AddFile(first);
                Program.FileController.AddFile(second);
                try
                {
                    Program.MainForm.PopulateModelList(null);
                    var list = Field<BELMETOToolStripComboBox>(Program.MainForm, "backgroundModelList").BELMETOComboBoxControl;

                    list.SelectedIndex = Program.FileController.DTMFiles.IndexOf(second);
                    // Choosing a model in the combo must move it to index 0 of BackgroundModels,
                    // and choosing the other must move that one there instead.
                    Assert.Same(second, Program.FileController.BackgroundModels[0]);
                    list.SelectedIndex = Program.FileController.DTMFiles.IndexOf(first);
                    Assert.Same(first, Program.FileController.BackgroundModels[0]);
                    Assert.Same(first, Program.MainForm.PrimaryModel());
                }
                finally
                {
                    // The models are removed and the list is rebuilt even when an assertion fails,
                    // so later tests see the list as it was.
                    Program.FileController.DTMFiles.Remove(first);
                    Program.FileController.DTMFiles.Remove(second);
                    Program.MainForm.PopulateModelList(null);
                }
            });
        }

        [Fact]
        public void ShowProjectFolderOpensTheCurrentProjectsFolder()
        {
            // Record runs the action and returns what was handed to the desktop's opener, so no
            // folder is really opened.
            string opened = FolderOpener.Record(dir, () => Desk.Run(() =>
            {
                CurrentTestProject("Shown Project");
                Call(Program.MainForm, "MenuDTMProjectFolder_Click", null, EventArgs.Empty);
            }));
            Assert.Equal(Path.Combine(dir, "Shown Project"), opened);
        }

        [Fact]
        public void DisplaySettingsNeverSavedStartAsTheOptionsDefaults()
        {
            Desk.Run(() =>
            {
                // The snapshot is null if the section did not exist. Deleting the section makes
                // the defaults look as if they were never saved.
                string[,] saved = Program.RegistryController.GetAllSettingsFromSection("BELMETO", "Display Settings");
                Program.RegistryController.DeleteRegistrySection("BELMETO", "Display Settings");
                try
                {
                    BELRORO.Forms.Settings.Settings.SaveDefaultDisplaySettings();

                    // The scenes read these with no default of their own.
                    Assert.Equal("2", Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Point Size"));
                    // Colours are stored as the text of their ToArgb integer.
                    Assert.Equal(Color.Black.ToArgb().ToString(), Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Point Colour"));
                    Assert.Equal(Color.Pink.ToArgb().ToString(), Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Selected Point Colour"));
                    Assert.Equal(Color.White.ToArgb().ToString(), Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Live Section Background Colour"));
                }
                finally
                {
                    Restore(saved);
                }
            });
        }

        [Fact]
        public void OptionsOkSavesTheChosenValuesAndTheDialogReadsThemBack()
        {
            Desk.Run(() =>
            {
                string[,] saved = Program.RegistryController.GetAllSettingsFromSection("BELMETO", "Display Settings");
                try
                {
                    using (var options = new BELRORO.Forms.Settings.Settings())
                    {
                        // The controls are set directly and OK is pressed through its private
                        // handler. A second dialog then shows whether the values are read back on
                        // opening.
                        Field<NumericUpDown>(options, "pointSizeNum").Value = 7;
                        Field<PictureBox>(options, "pointColourPictureBox").BackColor = Color.FromArgb(255, 10, 20, 30);
                        Call(options, "buttonOk_Click", options, EventArgs.Empty);
                    }

                    Assert.Equal("7", Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Point Size"));
                    using (var options = new BELRORO.Forms.Settings.Settings())
                    {
                        Assert.Equal(7, Field<NumericUpDown>(options, "pointSizeNum").Value);
                        Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), Field<PictureBox>(options, "pointColourPictureBox").BackColor.ToArgb());
                    }
                }
                finally
                {
                    Restore(saved);
                }
            });
        }

        private static void Restore(string[,] saved)
        {
            // The section is deleted first so that keys the test added don't survive. A null
            // snapshot means the section did not exist, so it stays deleted.
            Program.RegistryController.DeleteRegistrySection("BELMETO", "Display Settings");
            if (saved == null) return;
            for (int i = 0; i < saved.GetLength(0); i++)
            {
                Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", saved[i, 0], saved[i, 1]);
            }
        }

        [Fact]
        public void HelpContentsHandsTheHelpFileToTheDesktopsOpener()
        {
            // The help file is created in the temporary folder, and the installation path is
            // pointed there below, so the menu finds it.
            File.WriteAllText(Path.Combine(dir, "BELRORO.chm"), "help");
            // The installation path is kept and set back in the finally block, since other tests
            // share ApplicationSettings.
            string installation = ApplicationSettings.Window.InstallationPath;
            string opened = FolderOpener.Record(dir, () => Desk.Run(() =>
            {
                try
                {
                    ApplicationSettings.Window.InstallationPath = dir;
                    Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMContents").PerformClick();
                }
                finally
                {
                    ApplicationSettings.Window.InstallationPath = installation;
                }
            }));
            // The expected text is the installation path followed by two forward slashes and the
            // file name, matched exactly rather than built with Path.Combine.
            Assert.Equal(dir + "//BELRORO.chm", opened);
        }

        [Fact]
        public void BuyFullLicenseHandsThePricesAddressToTheDesktopsOpener()
        {
            // The menu item's click is performed and only the exact text handed to the opener is
            // checked.
            string opened = FolderOpener.Record(dir, () => Desk.Run(() =>
                Field<ToolStripMenuItem>(Program.MainForm, "buyFullLicenseToolStripMenuItem").PerformClick()));
            Assert.Equal("https://www.vendor.example/Prices.html", opened);
        }
    }
}
