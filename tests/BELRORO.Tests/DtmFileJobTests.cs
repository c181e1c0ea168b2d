/*
 * Drives the terrain-model file jobs through the main window as a user would, each test inside
 * Desk.Run. The constructor and Dispose put the window back to one selected terrain tab holding an
 * untouched new model, with all permissions off and no queued dialogs or messages. Tests queue
 * answers in Desk.Dialogs before they click, then call a menu handler or drop files. Files under
 * test are written to a per-test temporary folder, and results are compared through sorted point
 * keys. The order within a test matters: a dialog answer must be queued before the action that
 * opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BELMETO.Import;
using BELMETO.Models;
using BELMETO.Native.BELMETOFile;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Views;
using Xunit;
using Triangle = BELMETO.Models.Triangle;
using static BELRORO.Tests.Reflect;

namespace BELRORO.Tests
{
    /// <summary>
    /// The terrain-model file jobs (JOBS.md section 3) run from the main window's own menus, with
    /// the dialogs answered the way a user answers them.
    /// </summary>
    [Collection("Desk")]
    public class DtmFileJobTests : IDisposable
    {
        /// <summary>
        /// Per-test scratch folder for written models and import files. Dispose deletes it.
        /// </summary>
        private readonly string dir;

        public DtmFileJobTests()
        {
            // Guid "N" formatting gives 32 hex digits with no hyphens, so each test gets its own
            // folder and parallel or leftover runs do not collide.
            dir = Path.Combine(Path.GetTempPath(), "dtmjobs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Desk.Run(() =>
            {
                Desk.Start();
                Desk.MessageAnswer = null;
                Desk.Messages.Clear();
                Desk.Dialogs.Clear();
                // Every permission is turned off, so licence-gated items such as Save start
                // disabled. Tests that need one switch it on themselves.
                for (int i = 0; i < Program.Permissions.Count; i++) Program.Permissions[i] = false;
                Fresh();
            });
        }

        /// <summary>
        /// Undoes whatever a test left open: pop-out windows, extra terrain tabs and unsaved
        /// models. The next test then starts from the same single tab.
        /// </summary>
        public void Dispose()
        {
            Desk.Run(() =>
            {
                Desk.Dialogs.Clear();
                // Any "save changes?" prompt raised while windows and views close is answered No,
                // so the cleanup never blocks on a dialog.
                Desk.MessageAnswer = text => DialogResult.No;
                // ToList copies the matching forms first, because closing a form changes
                // Application.OpenForms while it is being enumerated.
                foreach (Form form in Application.OpenForms.OfType<ViewContainer>().Where(f => f != Program.MainForm).ToList())
                {
                    form.Close();
                }
                List<DTMView> views = Program.FileController.CurrentViews.OfType<DTMView>().ToList();
                // The first terrain view is kept and reset by Fresh; every other one is removed.
                foreach (DTMView view in views.Skip(1))
                {
                    // The flag is cleared first so the removal does not stop to ask about unsaved
                    // edits.
                    view.ForegroundModel.SaveRequired = false;
                    Program.MainForm.RemoveView(view, true);
                }
                Fresh();
                Desk.MessageAnswer = null;
                for (int i = 0; i < Program.Permissions.Count; i++) Program.Permissions[i] = false;
            });
            // A file still held open can make the delete fail with IOException. That is ignored,
            // leaving the folder in the temp directory.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        #region Helpers

        /// <summary>
        /// Fails the test at once if the selected view is not a terrain view.
        /// </summary>
        private static DTMView Current => Assert.IsType<DTMView>(Program.MainForm.CurrentView);

        /// <summary>
        /// Read by reflection from the main window's private field.
        /// </summary>
        private static TabControl Tabs => Field<TabControl>(Program.MainForm, "TabControlMain");

        /// <summary>The first terrain tab, selected, holding an untouched new model.</summary>
        private static void Fresh()
        {
            // With no terrain view at all, a new one is created, and that new view is already
            // untouched, so nothing else is needed.
            DTMView first = Program.FileController.CurrentViews.OfType<DTMView>().FirstOrDefault();
            if (first == null)
            {
                Program.MainForm.CreateNewDTMView();
                return;
            }
            Tabs.SelectedTab = (TabPage)first.Parent;
            // A model counts as untouched only when its path is still the temp path a new model
            // gets, nothing is waiting to be saved and it has no content. Any of these failing
            // replaces it with a new model in the same view.
            if (first.ForegroundModel.FilePath != Path.GetTempPath() || first.ForegroundModel.SaveRequired || !first.ForegroundModel.IsEmpty)
            {
                first.ForegroundModel.SaveRequired = false;
                Program.FileController.ReplaceModel(Program.FileController.CreateNewModel(), first);
            }
            // Lets the window process the messages raised by the tab switch or replacement before
            // the test goes on.
            Desk.Pump(50);
        }

        /// <summary>Clicks a menu item of the main window by its handler, as the menu does.</summary>
        private static void Menu(string handler)
        {
            // Invokes the private click handler by name with a null sender and empty args, the
            // same entry point the menu item uses.
            Call(Program.MainForm, handler, null, EventArgs.Empty);
            Desk.Pump(50);
        }

        /// <summary>Drops files on the main window.</summary>
        private static void Drop(params string[] paths)
        {
            // Builds the same FileDrop data Explorer supplies, so the main window's drop handler
            // takes its normal path for these paths.
            var data = new DataObject(DataFormats.FileDrop, paths);
            Call(Program.MainForm, "MainWindow_DragDrop", Program.MainForm, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Desk.Pump(50);
        }

        /// <summary>Answers the dialog of the given type by clicking the button with that text.</summary>
        internal static Func<Form, bool> Press<T>(string button) where T : Form
        {
            // The returned predicate is queued in Desk.Dialogs. It answers only a form of type T
            // and returns false for any other form.
            return form =>
            {
                if (!(form is T)) return false;
                // First throws when no button has exactly that text, which fails the test instead
                // of leaving the dialog open.
                form.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                return true;
            };
        }

        private static string Key(Point3D p)
        {
            // Three decimals in the invariant culture, so for example (1000, 2000, 10) becomes
            // "1000.000,2000.000,10.000" on any machine locale.
            return string.Format(CultureInfo.InvariantCulture, "{0:0.000},{1:0.000},{2:0.000}", p.X, p.Y, p.Z);
        }

        private static List<string> Keys(DTM dtm)
        {
            // Sorting makes the comparison independent of the order in which a reader or writer
            // stores the points.
            return dtm.Points.Select(Key).OrderBy(k => k).ToList();
        }

        /// <summary>A 3 x 3 grid of points (10 m apart, level x/10 + y/100 + z0) with its eight triangles.</summary>
        private static DTM Grid(string name, double x0, double y0, double z0 = 10)
        {
            var dtm = new DTM { Name = name };
            var p = new DTMPoint[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Point (i, j) lies at (x0 + 10i, y0 + 10j) with level z0 + i + j/10 and ID
                    // name plus i*3 + j + 1. For name "north" at (1000, 2000), north1 is (1000,
                    // 2000, 10) and north9 is (1020, 2020, 12.2).
                    p[i, j] = new DTMPoint(x0 + i * 10, y0 + j * 10, z0 + i + j / 10.0) { PointID = name + (i * 3 + j + 1) };
                    dtm.Points.Add(p[i, j]);
                }
            }
            // All eight triangles share this one surface.
            var surface = dtm.GetSurface(1);
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // Each 10 m cell is split on its diagonal from p[i, j] to p[i+1, j+1]. That
                    // gives 2 triangles in each of the 4 cells, 8 in all.
                    dtm.Triangles.Add(new Triangle(surface, p[i, j], p[i + 1, j], p[i + 1, j + 1]));
                    dtm.Triangles.Add(new Triangle(surface, p[i, j], p[i + 1, j + 1], p[i, j + 1]));
                }
            }
            return dtm;
        }

        private string Native(string name, double x0, double y0)
        {
            string path = Path.Combine(dir, name + ".belmeto");
            // Writing is part of the setup, so a failed write stops the test here, before the UI
            // is involved.
            Assert.True(new BELMETOWrite().WriteFile(Grid(name, x0, y0), path, "Test"));
            return path;
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Opens a native file by File > Open into the current (untouched) tab.</summary>
        private static DTMView Open(string path)
        {
            // The file dialog answer is queued first, because clicking Open shows that dialog
            // straight away.
            Desk.Dialogs.Enqueue(Desk.FileDialog(path));
            Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMOpenDTM").PerformClick();
            Desk.Pump(50);
            return Current;
        }

        #endregion

        #region New, Open, Recent

        [Fact]
        public void C1_FileNewAddsATabWithTheNextUntitledModel()
        {
            Desk.Run(() =>
            {
                // Opening into an untouched tab reuses it, so the count taken here must not
                // change.
                int tabs = Tabs.TabCount;
                Menu("MenuDTMNew_Click");
                DTMView view = Current;
                Assert.Equal(tabs + 1, Tabs.TabCount);
                Assert.NotSame(Program.FileController.CurrentViews.OfType<DTMView>().First(), view);
                Assert.StartsWith("Untitled Model ", view.ForegroundModel.Name);
                Assert.Equal(view.ForegroundModel.Name, Tabs.SelectedTab.Text);
                Assert.Equal(Path.GetTempPath(), view.ForegroundModel.FilePath);
                Assert.False(view.ForegroundModel.SaveRequired);
                Assert.True(view.ForegroundModel.DrawingLayers.ContainsKey("Default"));
                Assert.Contains(view.ForegroundModel, Program.FileController.DTMFiles);
            });
        }

        [Fact]
        public void C2_FileOpenReadsTheBelmetoIntoTheUntouchedTabAndListsItInRecents()
        {
            string path = Native("north", 1000, 2000);
            Desk.Run(() =>
            {
                int tabs = Tabs.TabCount;
                DTMView view = Open(path);
                Assert.Equal(tabs, Tabs.TabCount);
                // Comparing against a freshly built grid checks every position and level, not only
                // the count.
                Assert.Equal(Keys(Grid("north", 1000, 2000)), Keys(view.ForegroundModel));
                Assert.Equal(8, view.ForegroundModel.Triangles.Count);
                Assert.Equal(path, view.ForegroundModel.FilePath);
                // Each recent entry is an array whose third element is the full path.
                Assert.Contains(Program.FileController.GetRecentFiles(), r => r[2] == path);
                Assert.Empty(Desk.Messages);
            });
        }

        [Fact]
        public void C2_DroppingOnAnOpenModelMergesItOnMerge()
        {
            // The south grid spans y 1900 to 1920 and the north grid y 2000 to 2020, so they share
            // no point. Merged, that is 9 + 9 = 18 points and 8 + 8 = 16 triangles.
            string north = Native("north", 1000, 2000), south = Native("south", 1000, 1900);
            Desk.Run(() =>
            {
                DTMView view = Open(north);
                // Queued before the drop, because dropping onto a tab that already holds a model
                // asks whether to merge, open a new tab or cancel.
                Desk.Dialogs.Enqueue(Press<BELMETOAppendToCurrentModel>("Merge"));
                Drop(south);
                DTM merged = view.ForegroundModel;
                // The merged model takes the dropped name first, then the open one. It has no file
                // yet, so it needs a save and carries the temp path.
                Assert.Equal("south_&_north", merged.Name);
                Assert.Equal(18, merged.Points.Count);
                Assert.Equal(16, merged.Triangles.Count);
                Assert.True(merged.SaveRequired);
                Assert.Equal(Path.GetTempPath(), merged.FilePath);
            });
        }

        [Fact]
        public void C20_MergingBesideAPointCloudTabOpensTheMergedModelInPlaceOfItsParts()
        {
            string north = Native("north", 1000, 2000), south = Native("south", 1000, 1900);
            Desk.Run(() =>
            {
                // A point-cloud tab sits beside the terrain tabs, and the merge must still find
                // and replace the right views.
                PointCloudView cloud = Program.MainForm.CreateNewPointCloudView();
                try
                {
                    Fresh();
                    DTM first = Open(north).ForegroundModel;
                    Program.MainForm.CreateNewDTMView();
                    DTM second = Open(south).ForegroundModel;
                    // Merges the two open models under the name "both". The assertions below
                    // require it to be the current view and neither part to remain in any terrain
                    // view.
                    Program.FileController.MergeModels(new ModelSet { first, second }, "both");
                    Assert.Equal("both", Current.ForegroundModel.Name);
                    Assert.Equal(18, Current.ForegroundModel.Points.Count);
                    Assert.DoesNotContain(Program.FileController.CurrentViews.OfType<DTMView>(), v => v.ForegroundModel == first || v.ForegroundModel == second);
                }
                finally
                {
                    // Cleanup runs even on failure: closing the cloud project may prompt, and No
                    // keeps that prompt from blocking.
                    Desk.MessageAnswer = text => DialogResult.No;
                    cloud.CloseCurrentProject();
                    Program.MainForm.RemoveView(cloud, true);
                    Desk.MessageAnswer = null;
                }
            });
        }

        [Fact]
        public void C2_DroppingOnAnOpenModelOpensANewTabOnNewTab()
        {
            string north = Native("north", 1000, 2000), south = Native("south", 1000, 1900);
            Desk.Run(() =>
            {
                DTMView first = Open(north);
                int tabs = Tabs.TabCount;
                // "New Tab" opens the dropped file in a tab of its own and leaves the open model
                // untouched.
                Desk.Dialogs.Enqueue(Press<BELMETOAppendToCurrentModel>("New Tab"));
                Drop(south);
                Assert.Equal(tabs + 1, Tabs.TabCount);
                Assert.NotSame(first, Current);
                Assert.Equal(south, Current.ForegroundModel.FilePath);
                Assert.Equal(north, first.ForegroundModel.FilePath);
            });
        }

        [Fact]
        public void C2_DroppingOnAnOpenModelChangesNothingOnCancel()
        {
            string north = Native("north", 1000, 2000), south = Native("south", 1000, 1900);
            Desk.Run(() =>
            {
                DTMView first = Open(north);
                int tabs = Tabs.TabCount, files = Program.FileController.DTMFiles.Count;
                // "Cancel" must leave tabs, the current view and the list of loaded models as they
                // were.
                Desk.Dialogs.Enqueue(Press<BELMETOAppendToCurrentModel>("Cancel"));
                Drop(south);
                Assert.Equal(tabs, Tabs.TabCount);
                Assert.Same(first, Current);
                Assert.Equal(north, first.ForegroundModel.FilePath);
                Assert.Equal(files, Program.FileController.DTMFiles.Count);
            });
        }

        [Fact]
        public void C2_AFileTheCodeCannotReadShowsUnableToLoad()
        {
            // Text that is not a model, under the native extension, has to fail to read and be
            // reported rather than replace the model.
            string bad = Write("broken.belmeto", "this is not a model\n");
            Desk.Run(() =>
            {
                DTM before = Current.ForegroundModel;
                Open(bad);
                Assert.Contains(Desk.Messages, m => m.Contains("Unable to load the selected file."));
                Assert.Same(before, Current.ForegroundModel);
            });
        }

        [Fact]
        public void C2_ADroppedFileOfAKindNoReaderKnowsShowsUnableToLoad()
        {
            // A .doc extension matches no reader, so the drop ends in the same message.
            string notes = Write("notes.doc", "minutes of the site meeting\n");
            Desk.Run(() =>
            {
                DTM before = Current.ForegroundModel;
                Drop(notes);
                Assert.Contains(Desk.Messages, m => m.Contains("Unable to load the selected file."));
                Assert.Same(before, Current.ForegroundModel);
            });
        }

        [Fact]
        public void C2_AFileWhoseNameIsPartOfItsExtensionOpens()
        {
            // The file is "to.belmeto", whose name "to" also ends the extension, and it must still
            // open with its 9 points.
            string path = Native("to", 1000, 2000);
            Desk.Run(() =>
            {
                DTMView view = Open(path);
                Assert.Empty(Desk.Messages);
                Assert.Equal(9, view.ForegroundModel.Points.Count);
            });
        }

        [Fact]
        public void C2_OpeningBesideAPointCloudTabPlacesTheModelWithoutAnError()
        {
            string path = Native("north", 1000, 2000);
            Desk.Run(() =>
            {
                PointCloudView cloud = Program.MainForm.CreateNewPointCloudView();
                try
                {
                    Fresh();
                    DTMView view = Open(path);
                    Assert.Empty(Desk.Messages);
                    Assert.Equal(path, view.ForegroundModel.FilePath);
                }
                finally
                {
                    Desk.MessageAnswer = text => DialogResult.No;
                    cloud.CloseCurrentProject();
                    Program.MainForm.RemoveView(cloud, true);
                    Desk.MessageAnswer = null;
                }
            });
        }

        [Fact]
        public void C3_TheRecentMenuListsOpenedFilesAndOpensTheOneClicked()
        {
            string north = Native("north", 1000, 2000), south = Native("south", 1000, 1900);
            Desk.Run(() =>
            {
                // Fresh after each open gives the next file an untouched tab, so both files are
                // opened and recorded as recents.
                Open(north);
                Fresh();
                Open(south);
                Fresh();
                var file = Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMFile");
                var recent = Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMRecent");
                // The File menu builds its submenus when it opens, so this handler runs first to
                // fill and enable the Recent item.
                Call(Program.MainForm, "MenuDTMFile_DropDownOpening", file, EventArgs.Empty);
                Assert.True(recent.Enabled);
                Assert.True(recent.HasDropDownItems);
                Call(Program.MainForm, "MenuDTMRecent_DropDownOpening", recent, EventArgs.Empty);
                List<string> texts = recent.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToList();
                Assert.StartsWith("south.belmeto - ", texts[0]);
                Assert.EndsWith("\n" + south, texts[0]);
                Assert.StartsWith("north.belmeto - ", texts[1]);
                // Index 1 is the older file, north, and clicking it opens north again with its 9
                // points.
                recent.DropDownItems[1].PerformClick();
                Assert.Equal(north, Current.ForegroundModel.FilePath);
                Assert.Equal(9, Current.ForegroundModel.Points.Count);
            });
        }

        #endregion

        #region Save

        [Fact]
        public void C4_SaveIsOfferedOnlyWithTheLicenceAndWritesTheModelToItsFile()
        {
            string path = Native("north", 1000, 2000);
            Desk.Run(() =>
            {
                DTMView view = Open(path);
                var file = Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMFile");
                var save = Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMSave");
                Call(Program.MainForm, "MenuDTMFile_DropDownOpening", file, EventArgs.Empty);
                // With every permission off, Save stays disabled even though a model is open.
                Assert.False(save.Enabled);

                // The first permission is the one that enables Save, as the next assertion shows.
                Program.Permissions[0] = true;
                Call(Program.MainForm, "MenuDTMFile_DropDownOpening", file, EventArgs.Empty);
                Assert.True(save.Enabled);
                // The added point makes the saved file differ from the one Native wrote: 9 + 1 =
                // 10 points when read back.
                view.ForegroundModel.Points.Add(new DTMPoint(1050, 2050, 99) { PointID = "NEW" });
                view.ForegroundModel.SaveRequired = true;
                Menu("MenuDTMSave_Click");
                Assert.False(view.ForegroundModel.SaveRequired);
                DTM read = new BELMETORead().ReadFile(path);
                Assert.Equal(10, read.Points.Count);
                Assert.Contains(read.Points, p => p.PointID == "NEW" && p.Z == 99);
            });
        }

        [Fact]
        public void C4_ClosingANewModelWhoseSaveAsIsCancelledKeepsIt()
        {
            Desk.Run(() =>
            {
                Program.Permissions[0] = true;
                DTMView view = Current;
                DTM model = view.ForegroundModel;
                model.Points.Add(new DTMPoint(1, 2, 3));
                model.SaveRequired = true;
                // The save dialog is matched by its runtime type name, since it has no public form
                // type to test with "is".
                Desk.Dialogs.Enqueue(form =>
                {
                    if (form.GetType().FullName != "System.Windows.Forms.CommonDialog+DialogForm") return false;
                    form.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                    return true;
                });
                // A new model has no file to save to, so closing it asks for one. Cancelling that
                // dialog must stop the close and keep the model loaded and unsaved.
                Assert.False(view.CloseFile());
                Assert.Same(model, view.ForegroundModel);
                Assert.True(model.SaveRequired);
                Assert.Contains(model, Program.FileController.DTMFiles);
            });
        }

        [Fact]
        public void C5_SaveAsWritesANewBelmetoAndTheModelTakesItsName()
        {
            string path = Native("north", 1000, 2000);
            string copy = Path.Combine(dir, "copy.belmeto");
            Desk.Run(() =>
            {
                DTMView view = Open(path);
                Program.Permissions[0] = true;
                // The answer for the Save As file dialog, queued before the handler shows it.
                Desk.Dialogs.Enqueue(Desk.FileDialog(copy));
                Menu("MenuDTMSaveAs_Click");
                Assert.Equal(copy, view.ForegroundModel.FilePath);
                Assert.Equal("copy.belmeto", view.ForegroundModel.Name);
                Assert.Equal("copy.belmeto", Tabs.SelectedTab.Text);
                Assert.Equal(Keys(Grid("north", 1000, 2000)), Keys(new BELMETORead().ReadFile(copy)));
                // Save As records the chosen folder in the registry under this project's "Export
                // Path" setting.
                Assert.Equal(dir, Program.RegistryController.GetRegistrySetting("BELMETO", "BELMETO", Program.ProjectController.CurrentProject.Name + " - Export Path"));
            });
        }

        #endregion

        #region Imports

        [Fact]
        public void C6_ImportLandXmlMergesTheTickedSurfacesIntoTheTab()
        {
            string xml = Write("site.xml",
                "<?xml version=\"1.0\"?>\n" +
                "<LandXML xmlns=\"http://www.landxml.org/schema/LandXML-1.2\" version=\"1.2\">\n" +
                " <Surfaces><Surface name=\"Ground\">\n" +
                "  <Definition surfType=\"TIN\"><Pnts><P id=\"1\">0 0 1</P><P id=\"2\">0 10 2</P><P id=\"3\">10 10 3</P><P id=\"4\">10 0 4</P></Pnts>\n" +
                "   <Faces><F>1 2 3</F><F>1 3 4</F></Faces></Definition>\n" +
                " </Surface></Surfaces>\n" +
                " <Alignments><Alignment name=\"ML\" staStart=\"100\"><CoordGeom>\n" +
                "  <Line><Start>0 0</Start><End>100 0</End></Line>\n" +
                " </CoordGeom></Alignment></Alignments>\n" +
                "</LandXML>");
            Desk.Run(() =>
            {
                var project = Program.ProjectController.CurrentProject;
                // The import writes each alignment to a string file under the project folder.
                // Deleting it first means the assertion below proves this import wrote it.
                string nst = Path.Combine(project.ProjectPath, project.Name, "Alignment Strings", "ML", "ML.nst");
                if (File.Exists(nst)) File.Delete(nst);
                Desk.Dialogs.Enqueue(Desk.FileDialog(xml));
                // The model selector is accepted with its default ticks, so the single surface
                // "Ground" is merged.
                Desk.Dialogs.Enqueue(Press<ModelSelector>("OK"));
                Menu("MenuDTMImportLandXML_Click");
                DTM model = Current.ForegroundModel;
                Assert.True(File.Exists(nst));
                Assert.Equal("site.xml", model.Name);
                // Each P holds northing, easting and level, as the keys show: P2 "0 10 2" becomes
                // x 10, y 0, level 2, and P4 "10 0 4" becomes x 0, y 10.
                Assert.Equal(new[] { "0.000,0.000,1.000", "0.000,10.000,4.000", "10.000,0.000,2.000", "10.000,10.000,3.000" }, Keys(model));
                Assert.Equal(2, model.Triangles.Count);
            });
        }

        /// <summary>
        /// Formats a number as a 23-character D-exponent field with a 0.x mantissa of 17 digits,
        /// matching the FORMAT(3D23.17) line below.
        /// </summary>
        private static string D(double v)
        {
            // Zero has no logarithm, so it gets its own fixed field of the same width.
            if (v == 0) return "0.00000000000000000D+00";
            // Worked example for 2065.5: log10 is about 3.31, its floor is 3, so e = 4 and the
            // mantissa m = 0.20655.
            int e = (int)Math.Floor(Math.Log10(Math.Abs(v))) + 1;
            double m = Math.Abs(v) / Math.Pow(10, e);
            // "0.20655000000000000" minus its leading "0." leaves the 17 digits.
            string digits = m.ToString("0.00000000000000000", CultureInfo.InvariantCulture).Substring(2);
            // That gives "0.20655000000000000D+04" for 2065.5. A negative value drops the leading
            // zero ("-.") and keeps the same 23 characters.
            return (v < 0 ? "-." : "0.") + digits + "D" + (e < 0 ? "-" : "+") + Math.Abs(e).ToString("00");
        }

        [Fact]
        public void C7_ImportGenioReadsTheStringsAndPointsIntoTheTab()
        {
            var text = new StringBuilder();
            text.AppendLine("GENIO   GROUND");
            text.AppendLine("001FORMAT(3D23.17)");
            text.AppendLine("080,A000,    ,5=       0.0,       0.0,100007703");
            // Three coordinate records follow the string header line, one record per line with
            // three D fields each.
            foreach (var p in new[] { (2065.5, 1989.75, 31.0), (2063.5, 1989.5, 31.5), (2063.75, 1988.75, 32.0) })
            {
                text.AppendLine(D(p.Item1) + D(p.Item2) + D(p.Item3));
            }
            // A point record whose coordinates follow on the next line. Together with the three
            // string points, the model holds 4 points.
            text.AppendLine("080,LAMP,P");
            text.AppendLine(D(2070) + D(1990) + D(30));
            text.AppendLine("FINISH");
            string genio = Write("ground.txt", text.ToString());
            Desk.Run(() =>
            {
                Desk.Dialogs.Enqueue(Desk.FileDialog(genio));
                Desk.Dialogs.Enqueue(Press<ModelSelector>("OK"));
                Menu("MenuDTMImportGENIO_Click");
                DTM model = Current.ForegroundModel;
                Assert.Equal("ground.txt", model.Name);
                Assert.Equal(4, model.Points.Count);
                // The string's points must come in as a line feature keyed "A" and the separate
                // point as a "LAMP" point feature.
                Assert.True(model.LineFeatures.ContainsKey("A"));
                Assert.True(model.PointFeatures.ContainsKey("LAMP"));
            });
        }

        /// <summary>
        /// BinaryWriter always writes little-endian, so the bytes from BitConverter are reversed
        /// for the header fields the file stores big-endian.
        /// </summary>
        private static byte[] BigEndian(int v)
        {
            byte[] b = BitConverter.GetBytes(v);
            Array.Reverse(b);
            return b;
        }

        [Fact]
        public void C8_ImportShapeReadsItsPointsAndRingsIntoTheTab()
        {
            string shp = Path.Combine(dir, "parcels.shp");
            var records = new MemoryStream();
            var w = new BinaryWriter(records);
            // Record 1 has record number and length in big-endian (18 words = 36 bytes: a 4-byte
            // type and four doubles), then the type and x 5, y 6, z 7 and one more double, all
            // little-endian.
            w.Write(BigEndian(1)); w.Write(BigEndian(18)); w.Write(11); w.Write(5.0); w.Write(6.0); w.Write(7.0); w.Write(0.0);
            var ring = new[] { (0.0, 0.0, 1.0), (10.0, 0.0, 2.0), (10.0, 10.0, 3.0), (0.0, 0.0, 1.0) };
            // Content bytes: type 4, box 32, part and point counts 8, one part start 4, 4 xy pairs
            // 64, z range 16, 4 levels 32. That is 160 bytes, or 80 words.
            int words = (4 + 32 + 8 + 4 + ring.Length * 16 + 16 + ring.Length * 8) / 2;
            w.Write(BigEndian(2)); w.Write(BigEndian(words)); w.Write(15);
            w.Write(0.0); w.Write(0.0); w.Write(10.0); w.Write(10.0);
            // One part of 4 points, starting at point 0.
            w.Write(1); w.Write(ring.Length); w.Write(0);
            // The ring closes on its first point, so (0, 0, 1) appears twice in the file.
            foreach (var p in ring) { w.Write(p.Item1); w.Write(p.Item2); }
            // The z range of the ring: 1 to 3.
            w.Write(1.0); w.Write(3.0);
            foreach (var p in ring) { w.Write(p.Item3); }
            w.Flush();
            using (var file = new BinaryWriter(File.Create(shp)))
            {
                // The header is 4 + 20 + 4 + 4 + 4 + 64 = 100 bytes, which is why the file length
                // below adds 100 before halving the byte count into words.
                file.Write(BigEndian(9994));
                file.Write(new byte[20]);
                file.Write(BigEndian((int)((100 + records.Length) / 2)));
                file.Write(1000);
                file.Write(15);
                // The 64 bytes of bounds are left zero.
                file.Write(new byte[64]);
                file.Write(records.ToArray());
            }
            Desk.Run(() =>
            {
                Desk.Dialogs.Enqueue(Desk.FileDialog(shp));
                Menu("eSRIShapeToolStripMenuItem_Click");
                DTM model = Current.ForegroundModel;
                // The repeated closing point shows up once, so 3 ring corners plus the lone point
                // give 4 keys.
                Assert.Equal(new[] { "0.000,0.000,1.000", "10.000,0.000,2.000", "10.000,10.000,3.000", "5.000,6.000,7.000" }, Keys(model));
                Assert.True(model.GetPolyLines().Single().IsClosed);
                Assert.Equal(shp, model.FilePath);
            });
        }

        [Fact]
        public void C9_ImportAscJoinsTheChosenTilesIntoOneModel()
        {
            string west = Write("west.asc", "ncols 2\nnrows 2\nxllcenter 0\nyllcenter 0\ncellsize 1\n1 1\n1 1\n");
            string east = Write("east.asc", "ncols 2\nnrows 2\nxllcenter 2\nyllcenter 0\ncellsize 1\n2 2\n2 2\n");
            Desk.Run(() =>
            {
                // Both tiles are given as a quoted, space-separated list, as a multi-select file
                // dialog returns them.
                Desk.Dialogs.Enqueue(Desk.FileDialog("\"" + west + "\" \"" + east + "\""));
                Menu("MENU_DTM_ImportASC_Click");
                DTM model = Current.ForegroundModel;
                Assert.Equal("ASC Import", model.Name);
                // West gives x 0 and 1, east x 2 and 3, each with y 0 and 1, so the joined 4 x 2
                // grid has 8 points. Its 3 cells of 2 triangles give 6.
                Assert.Equal(8, model.Points.Count);
                Assert.Equal(6, model.Triangles.Count);
            });
        }

        [Fact]
        public void C9_ADroppedAscTileIsReadOnItsOwn()
        {
            string tile = Write("tile.asc", "ncols 3\nnrows 2\nxllcorner 100\nyllcorner 200\ncellsize 10\nNODATA_value -9999\n1 2 3\n4 -9999 6\n");
            Desk.Run(() =>
            {
                Drop(tile);
                DTM model = Current.ForegroundModel;
                Assert.Equal("ASC Import", model.Name);
                // Corner origin (100, 200) and size 10 put centres at x 105, 115 and 125. The
                // first text row is the top row, at y 215. The -9999 cell at (115, 205) is
                // skipped, leaving 5 points.
                Assert.Equal(new[] { "105.000,205.000,4.000", "105.000,215.000,1.000", "115.000,215.000,2.000", "125.000,205.000,6.000", "125.000,215.000,3.000" }, Keys(model));
            });
        }

        [Fact]
        public void C9_ImportAscOverAModelWithPointsKeepsOnlyTheCellsInsideItOnYes()
        {
            string north = Native("north", 1000, 2000);
            // 5 x 5 cells of 10 m from (985, 1985): centres 990 ... 1030; the model covers 1000 ... 1020.
            string tile = Write("wide.asc", "ncols 5\nnrows 5\nxllcorner 985\nyllcorner 1985\ncellsize 10\n" + string.Concat(Enumerable.Repeat("7 7 7 7 7\n", 5)));
            Desk.Run(() =>
            {
                DTMView first = Open(north);
                Desk.Dialogs.Enqueue(Desk.FileDialog(tile));
                // Answers the question box with Yes and records its title, so the test can check
                // which job asked.
                Desk.Dialogs.Enqueue(form =>
                {
                    if (form.GetType().Name != "MessageBoxForm") return false;
                    Desk.Messages.Add(form.Text);
                    form.DialogResult = DialogResult.Yes;
                    return true;
                });
                // After the tile is cut to the model, the result opens in a new tab rather than
                // merging.
                Desk.Dialogs.Enqueue(Press<BELMETOAppendToCurrentModel>("New Tab"));
                Menu("MENU_DTM_ImportASC_Click");
                Assert.Contains("ASC Import", Desk.Messages);
                DTM model = Current.ForegroundModel;
                Assert.NotSame(first, Current);
                Assert.Equal("ASC Import", model.Name);
                // Only centres with x and y in 1000 to 1020 lie inside the open grid: 3 x 3 = 9 of
                // the 25.
                Assert.Equal(9, model.Points.Count);
                Assert.All(model.Points, p => Assert.InRange(p.X, 1000, 1020));
            });
        }

        [Fact]
        public void C10_ImportDxfKeepsTheTickedLayersAndNeedsASave()
        {
            var doc = new netDxf.DxfDocument();
            doc.AddEntity(new netDxf.Entities.Point(new netDxf.Vector3(5, 5, 1)) { Layer = new netDxf.Tables.Layer("Spots") });
            doc.AddEntity(new netDxf.Entities.Point(new netDxf.Vector3(6, 6, 2)) { Layer = new netDxf.Tables.Layer("Spots") });
            doc.AddEntity(new netDxf.Entities.Line(new netDxf.Vector3(30, 0, 0), new netDxf.Vector3(30, 10, 0)) { Layer = new netDxf.Tables.Layer("Fences") });
            string dxf = Path.Combine(dir, "drawing.dxf");
            Assert.True(doc.Save(dxf));
            Desk.Run(() =>
            {
                Desk.Dialogs.Enqueue(Desk.FileDialog(dxf));
                // "Import" accepts the dialog with its layers ticked as given, bringing in both
                // the Spots points and the Fences line.
                Desk.Dialogs.Enqueue(Press<DXFImportDlg>("Import"));
                Menu("MENU_DTM_ImportDXF_Click");
                DTM model = Current.ForegroundModel;
                Assert.Equal("drawing.dxf", model.Name);
                Assert.Contains("5.000,5.000,1.000", Keys(model));
                // The line on Fences comes in as the model's only standard line, with its end at
                // (30, 10, 0).
                Assert.Equal("30.000,10.000,0.000", Key(model.GetStandardLines().Single().EndPoint));
                Assert.True(model.SaveRequired);
            });
        }

        [Fact]
        public void C11_ImportAsciiReadsThePointsWithTheColumnsChosenInTheDialog()
        {
            string csv = Write("levels.csv", "id,north,east,level\nP1,2000.5,1000.25,10.5\nP2,2001.5,1003.25,11.5\nP3,2004.0,1001.0,12.0\n");
            Desk.Run(() =>
            {
                Desk.Dialogs.Enqueue(Desk.FileDialog(csv));
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is AsciiImportDialog dialog)) return false;
                    // "-yxz" skips the ID column and reads north as y, east as x and level as z,
                    // so P1 becomes key 1000.250,2000.500,10.500. The one header line is skipped.
                    dialog.Formats[0] = new AsciiFormat { Delimiter = ",", SkipLines = 1, Format = "-yxz" };
                    dialog.DialogResult = DialogResult.OK;
                    return true;
                });
                Menu("MenuDTMImportASCII_Click");
                DTM model = Current.ForegroundModel;
                Assert.Equal("levels.csv", model.Name);
                Assert.Equal(new[] { "1000.250,2000.500,10.500", "1001.000,2004.000,12.000", "1003.250,2001.500,11.500" }, Keys(model));
            });
        }

        [Fact]
        public void C11_ImportAsciiWithTabChosenSplitsATabSeparatedFile()
        {
            string txt = Write("levels.txt", "P1\t1000.25\t2000.5\t10.5\nP2\t1003.25\t2001.5\t11.5\n");
            int columns = 0;
            Desk.Run(() =>
            {
                Desk.Dialogs.Enqueue(Desk.FileDialog(txt));
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is AsciiImportDialog dialog)) return false;
                    // Picks the separator in the dialog's own combo box. The columns count below
                    // is read after it has re-split the preview.
                    Field<ComboBox>(dialog, "comboSeperator").SelectedIndex = 2;
                    DataGridView grid = Field<DataGridView>(dialog, "dataGridView");
                    columns = grid.ColumnCount;
                    // Columns 2 to 4 named Easting, Northing, Level from their header's right-click menu.
                    string[] items = { "xToolStripMenuItem", "yToolStripMenuItem", "zToolStripMenuItem" };
                    // Right-clicks the header of columns 2 to 4 and names each from its menu. Min
                    // guards the loop when fewer columns were split.
                    for (int c = 1; c < Math.Min(columns, 4); c++)
                    {
                        Call(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(c, -1, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
                        Field<ToolStripMenuItem>(dialog, items[c - 1]).PerformClick();
                    }
                    Field<Button>(dialog, "buttonImport").PerformClick();
                    return true;
                });
                Menu("MenuDTMImportASCII_Click");
                Assert.Equal(4, columns);
                Assert.Equal(new[] { "1000.250,2000.500,10.500", "1003.250,2001.500,11.500" }, Keys(Current.ForegroundModel));
            });
        }

        [Fact]
        public void C11_AnEmptyPtsFileOpensTheDialogAndCancelLeavesTheModel()
        {
            string pts = Write("empty.pts", "");
            Desk.Run(() =>
            {
                DTM before = Current.ForegroundModel;
                Desk.Dialogs.Enqueue(Desk.FileDialog(pts));
                // The Cancel button text comes from the language table, so the press works in
                // whatever language is loaded.
                Desk.Dialogs.Enqueue(Press<AsciiImportDialog>(Program.Language["MB_CANCEL"]));
                Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMImportASCII").PerformClick();
                // An empty queue shows both the file dialog and the import dialog were shown and
                // answered, even though the file had no lines.
                Assert.Empty(Desk.Dialogs);
                Assert.Empty(Desk.Messages);
                Assert.Same(before, Current.ForegroundModel);
            });
        }

        [Fact]
        public void C12_ImportGpfReadsThePointsCodesAndTriangles()
        {
            string gpf = Write("survey.gpf", SurveyFiles.GpfHeader + "\n1,TREE,5.0,5.0,1.0\n2,,0.0,0.0,1.0\n3,,10.0,0.0,2.0\n4,,10.0,10.0,3.0\n");
            // Written beside survey.gpf under the same name, so the reader finds its triangle
            // file; this line gives one triangle.
            Write("survey.tri", "2,3,4,1\n");
            Desk.Run(() =>
            {
                Desk.Dialogs.Enqueue(Desk.FileDialog(gpf));
                Menu("gPFToolStripMenuItem_Click");
                DTM model = Current.ForegroundModel;
                Assert.Equal("survey.gpf", model.Name);
                Assert.Equal(4, model.Points.Count);
                Assert.Single(model.Triangles);
                Assert.True(model.PointFeatures.ContainsKey("TREE"));
            });
        }

        [Fact]
        public void C12_ADroppedPdfSurveyFileIsReadAsPoints()
        {
            // The "; control" line gives no point. The fifth field of CP2 becomes its point code.
            string pdf = Write("stations.pdf", "; control\nCP1,100.0,200.0,10.0\nCP2,110.0,200.0,11.0,PEG\n");
            Desk.Run(() =>
            {
                Drop(pdf);
                DTM model = Current.ForegroundModel;
                Assert.Equal(new[] { "100.000,200.000,10.000", "110.000,200.000,11.000" }, Keys(model));
                Assert.Equal("CP2", model.PointFeatures["PEG"].Points.Single().PointID);
            });
        }

        #endregion

        #region Exports

        private DTMView OpenGrid()
        {
            return Open(Native("north", 1000, 2000));
        }

        [Fact]
        public void C14_ExportLandXmlWritesTheSurfaceAndRemembersTheFolder()
        {
            string xml = Path.Combine(dir, "out.xml");
            Desk.Run(() =>
            {
                OpenGrid();
                Desk.Dialogs.Enqueue(Desk.FileDialog(xml));
                Menu("MenuDTMExportLandXML_Click");
                // Reading the export back through the LandXML importer checks that its surface has
                // the grid's 9 points and 8 triangles.
                DTM read = LandXMLImport.Import(xml).Models.Single();
                Assert.Equal(Keys(Grid("north", 1000, 2000)), Keys(read));
                Assert.Equal(8, read.Triangles.Count);
                // The LandXML export stores its folder under its own "Land XML" key, apart from
                // Save As.
                Assert.Equal(dir, Program.RegistryController.GetRegistrySetting("BELMETO", "Land XML", Program.ProjectController.CurrentProject.Name + " - Export Path"));
            });
        }

        [Fact]
        public void C15_ExportDxfWritesPointsAndFaces()
        {
            string dxf = Path.Combine(dir, "out.dxf");
            Desk.Run(() =>
            {
                OpenGrid();
                Desk.Dialogs.Enqueue(Desk.FileDialog(dxf));
                Menu("MenuDTMExportDXF_Click");
                var import = new DXFImport(dxf);
                Assert.NotNull(import.DXFFile);
                DTM read = import.ExtractDTM();
                // Positions can come back more than once from the DXF file, so the distinct keys
                // are what is compared.
                Assert.Equal(Keys(Grid("north", 1000, 2000)), Keys(read).Distinct().ToList());
                Assert.Equal(8, read.Triangles.Count);
            });
        }

        [Fact]
        public void C16_ExportGenioWritesAFileTheGenioReaderReadsBack()
        {
            string txt = Path.Combine(dir, "out.txt");
            Desk.Run(() =>
            {
                OpenGrid();
                Desk.Dialogs.Enqueue(Desk.FileDialog(txt));
                Menu("MenuDTMExportMX_Click");
                // The GENIO export is checked by reading it back with the GENIO importer, which
                // must find one model.
                DTM read = new MXGENIOImporter().ImportGENIO(txt).Models.Single();
                Assert.Equal(Keys(Grid("north", 1000, 2000)), Keys(read));
                Assert.Equal(8, read.Triangles.Count);
            });
        }

        [Fact]
        public void C17_ExportGpfWritesTheModelAndTheModelTakesTheFileName()
        {
            string gpf = Path.Combine(dir, "out.gpf");
            Desk.Run(() =>
            {
                DTMView view = OpenGrid();
                Desk.Dialogs.Enqueue(Desk.FileDialog(gpf));
                Menu("gPFToolStripMenuItem1_Click");
                // Unlike the CSV export, the GPF export renames the model and its tab after the
                // written file.
                DTM read = SurveyFiles.ReadGPF(gpf);
                Assert.Equal(Keys(Grid("north", 1000, 2000)), Keys(read));
                Assert.Equal(8, read.Triangles.Count);
                Assert.Equal("out.gpf", view.ForegroundModel.Name);
                Assert.Equal(gpf, view.ForegroundModel.FilePath);
                Assert.Equal("out.gpf", Tabs.SelectedTab.Text);
            });
        }

        private static List<string[]> Rows(string path, string delimiter)
        {
            // Blank lines are skipped. StringSplitOptions.None keeps empty fields, so column
            // positions stay fixed.
            return File.ReadAllLines(path).Where(l => l.Length > 0).Select(l => l.Split(new[] { delimiter }, StringSplitOptions.None)).ToList();
        }

        [Fact]
        public void C18_ExportCsvWritesOneCommaRowPerPoint()
        {
            string csv = Path.Combine(dir, "out.csv");
            Desk.Run(() =>
            {
                // An edit not yet saved is still unsaved after the export, which holds only the points.
                OpenGrid().ForegroundModel.SaveRequired = true;
                Desk.Dialogs.Enqueue(Desk.FileDialog(csv));
                Menu("cSVToolStripMenuItem_Click");
                Assert.True(Current.ForegroundModel.SaveRequired);
                List<string[]> rows = Rows(csv, ",");
                Assert.Equal(9, rows.Count);
                // north1 is the grid's first point, at (1000, 2000) with level 10.
                Assert.Contains(rows, r => r[0] == "north1" && double.Parse(r[1], CultureInfo.InvariantCulture) == 1000 && double.Parse(r[2], CultureInfo.InvariantCulture) == 2000 && double.Parse(r[3], CultureInfo.InvariantCulture) == 10);
            });
        }

        [Fact]
        public void C19_ExportTsvWritesOneTabRowPerPoint()
        {
            string tsv = Path.Combine(dir, "out.tsv");
            Desk.Run(() =>
            {
                OpenGrid();
                Desk.Dialogs.Enqueue(Desk.FileDialog(tsv));
                Menu("tSVToolStripMenuItem_Click");
                List<string[]> rows = Rows(tsv, "\t");
                Assert.Equal(9, rows.Count);
                // north9 is the far corner of the grid, at (1020, 2020).
                Assert.Contains(rows, r => r[0] == "north9" && double.Parse(r[1], CultureInfo.InvariantCulture) == 1020 && double.Parse(r[2], CultureInfo.InvariantCulture) == 2020);
            });
        }

        #endregion

        #region Tab menu

        /// <summary>Right-clicks the selected tab and returns the menu it shows.</summary>
        private static ContextMenuStrip TabMenu()
        {
            // Right-clicks the centre of the selected tab's header rectangle.
            System.Drawing.Rectangle rect = Tabs.GetTabRect(Tabs.SelectedIndex);
            Call(Tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0));
            Desk.Pump(100);
            // The shown menu is not reachable from the tab control, so it is found in
            // ToolStripManager's private static list of weak references to live tool strips.
            var strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // Last picks the most recently created visible menu that offers "Reload File", which
            // is the tab menu just shown.
            return strips.Select(r => r.Target).OfType<ContextMenuStrip>().Last(m => m.Visible && m.Items.Cast<ToolStripItem>().Any(i => i.Text == "Reload File"));
        }

        private static void Pick(ContextMenuStrip menu, string text)
        {
            // StartsWith lets callers name items whose text carries a suffix.
            menu.Items.Cast<ToolStripItem>().First(i => i.Text.StartsWith(text)).PerformClick();
            // Closing the menu and pumping keep a leftover open menu from being found by the next
            // TabMenu call.
            menu.Close();
            Desk.Pump(100);
        }

        [Fact]
        public void C21_ReloadFileReadsTheModelAgainAndDropsUnsavedEdits()
        {
            string path = Native("north", 1000, 2000);
            Desk.Run(() =>
            {
                DTMView view = Open(path);
                view.ForegroundModel.Points.Add(new DTMPoint(1, 1, 1));
                view.ForegroundModel.SaveRequired = true;
                Pick(TabMenu(), "Reload File");
                Assert.Same(view, Current);
                Assert.Equal(path, view.ForegroundModel.FilePath);
                Assert.Equal(9, view.ForegroundModel.Points.Count);
                Assert.False(view.ForegroundModel.SaveRequired);
            });
        }

        [Fact]
        public void C21_CloseTabRemovesTheTabAndItsModel()
        {
            Desk.Run(() =>
            {
                Menu("MenuDTMNew_Click");
                DTMView view = Current;
                int tabs = Tabs.TabCount;
                Pick(TabMenu(), "Close Tab");
                Assert.Equal(tabs - 1, Tabs.TabCount);
                Assert.DoesNotContain(view, Program.FileController.CurrentViews);
                Assert.DoesNotContain(view.ForegroundModel, Program.FileController.DTMFiles);
            });
        }

        [Fact]
        public void C21_ClosingATabBeforeAnotherShowsTheTabThatTakesItsPlace()
        {
            Desk.Run(() =>
            {
                ToolStripMenuItem newModel = Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMNew");
                newModel.PerformClick();
                newModel.PerformClick();
                DTMView next = Current;
                // Selects the second of the two new tabs from the end, so closing it leaves the
                // last tab to take its place.
                Tabs.SelectedIndex = Tabs.TabCount - 2;
                Pick(TabMenu(), "Close Tab");
                Assert.Same(next, Current);
                Assert.True(next.Visible);
                // Closes the remaining new tab too, so only the tabs that were there before are
                // left.
                Pick(TabMenu(), "Close Tab");
            });
        }

        [Fact]
        public void C21_RemovingAModelTakesThatModelOutOfTheBackgrounds()
        {
            Desk.Run(() =>
            {
                var files = new FileController();
                DTM a = files.CreateNewModel(), b = files.CreateNewModel(), c = files.CreateNewModel();
                files.AddFile(a);
                files.AddFile(b);
                files.AddFile(c);
                // With a set as the foreground, the other two become backgrounds. After b is
                // removed, only c may remain.
                files.SetBackgroundModels(a);
                files.RemoveFile(b);
                Assert.Equal(new[] { c }, files.BackgroundModels);
            });
        }

        [Fact]
        public void C21_OpenFileLocationOpensTheModelsFolder()
        {
            string path = Native("north", 1000, 2000);
            // The value Record returns, with surrounding quotes trimmed, must be the folder that
            // holds the opened file.
            string opened = FolderOpener.Record(dir, () => Desk.Run(() =>
            {
                Open(path);
                Pick(TabMenu(), "Open File Location");
            }));
            Assert.Equal(dir, opened.Trim('"'));
        }

        [Fact]
        public void C21_PopOutMovesTheViewToItsOwnWindowAndBackOnClose()
        {
            Desk.Run(() =>
            {
                Menu("MenuDTMNew_Click");
                DTMView view = Current;
                int tabs = Tabs.TabCount;
                Pick(TabMenu(), "Pop out View");
                // The popped-out view lives in the one ViewContainer other than the main window.
                ViewContainer window = Application.OpenForms.OfType<ViewContainer>().Single(f => f != Program.MainForm);
                Assert.Same(view, window.CurrentView);
                Assert.Same(window, view.ViewContainer);
                Assert.Equal(tabs - 1, Tabs.TabCount);
                window.Close();
                Desk.Pump(100);
                // Closing that window puts the view back as a tab of the main window and makes it
                // current again.
                Assert.Equal(tabs, Tabs.TabCount);
                Assert.Same(view, Program.MainForm.CurrentView);
                Assert.Same(Program.MainForm, view.ViewContainer);
            });
        }

        #endregion
    }
}
