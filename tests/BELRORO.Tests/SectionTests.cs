/*
 * Drives the section jobs on the shared UI thread that Desk provides. Job wraps each test in
 * Desk.Run: it starts the desk and builds the shared model once through Setup, queues the test's
 * dialog answers, turns on the two gated permissions, and puts the permissions and report settings
 * back in a finally block. Dialog answers are Func<Form, bool> predicates that return false for a
 * form they do not handle; they post their clicks with BeginInvoke so that the clicks run from the
 * dialog's own message loop. Tests that only read use the static sectionView, while tests that add
 * sections or change display settings build a fresh view through OwnView or a cloud through
 * TubeSections. Results are checked through private fields reached by reflection, through PDF text
 * from pdftotext, through page counts from PdfSharpCore, and through colours read back from OpenGL
 * buffers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Settings;
using BELRORO.Views;
using Xunit;

namespace BELRORO.Tests
{
    /// <summary>
    /// The section jobs as a user runs them: tunnel sections taken at chainages 20, 40 and 60
    /// through a ring of points of radius 3.1 about a circular design of radius 3, shown in the
    /// section view of a point cloud view, then reported, written to a section file and printed
    /// as results. Modal dialogs are answered from inside their message loops.
    /// </summary>
    [Collection("Desk")]
    public class SectionTests
    {
        /// <summary>
        /// A fresh GUID folder under the temp path for each process run; the saved alignment and
        /// every file a test writes go here.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "sections-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Built once by Setup and then shared by every test that does not make a view of its own,
        /// so those tests see the three ring sections it holds.
        /// </summary>
        private static CrossSectionView sectionView;
        /// <summary>
        /// The alignment as read back from the NST file; Ring uses it to place shapes, and tests
        /// hand it to the file controller.
        /// </summary>
        private static Alignment alignment;

        #region Harness (the shared UI thread, Desk, answers the dialogs)

        /// <summary>
        /// Depth-first walk that yields each child before that child's own descendants; c itself is
        /// not yielded, so a control with no children gives nothing.
        /// </summary>
        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control x in All(k)) yield return x;
            }
        }

        /// <summary>Types into the dialog's text box, then presses the button with this text.</summary>
        private static Func<Form, bool> Type(string text, string buttonText) => f =>
        {
            // The first text box in depth-first order is used, so a dialog with several boxes gets
            // the text in the first one only.
            TextBox box = All(f).OfType<TextBox>().FirstOrDefault();
            Button button = All(f).OfType<Button>().FirstOrDefault(b => b.Text == buttonText);
            // Returns false when the form lacks a text box or the named button, which marks this
            // answer as not matching that form.
            if (box == null || button == null) return false;
            box.Text = text;
            // The click is posted rather than run now, so it runs after this answer returns and
            // the dialog's modal loop then handles the close.
            f.BeginInvoke(new System.Action(() => button.PerformClick()));
            return true;
        };

        /// <summary>The section report: Save As PDF chosen, Print pressed, then the report closed.</summary>
        private static Func<Form, bool> ReportToPdf() => f =>
        {
            // Only the section report form matches; every other form returns false.
            if (!(f is BELRORO.Forms.SectionReport)) return false;
            // The printer choice is set before Print is pressed, so the print runs with entry 0.
            Field<ComboBox>(f, "comboPrinters").SelectedIndex = 0;
            f.BeginInvoke(new System.Action(() =>
            {
                // PerformClick runs synchronously, so Print, including any file dialog it opens,
                // finishes before Cancel closes the report.
                Field<Button>(f, "buttonPrint").PerformClick();
                Field<Button>(f, "buttonCancel").PerformClick();
            }));
            return true;
        };

        /// <summary>Runs a job on the UI thread with these dialog answers; "open the saved report?" is answered No.</summary>
        private static void Job(System.Action job, params Func<Form, bool>[] dialogs)
        {
            // Everything, Setup included, runs inside Desk.Run so that WinForms and GL calls
            // happen on the desk's UI thread.
            Desk.Run(() =>
            {
                // Setup must come after Desk.Start; after its first call, Setup returns at once.
                Desk.Start();
                Setup();
                // Only a message containing the MB_0086 text gets No; for any other message the
                // hook returns null, which gives no answer.
                Desk.MessageAnswer = text => text.Contains(Program.Language["MB_0086"]) ? DialogResult.No : (DialogResult?)null;
                // Answers are queued in the order the test passes them, so a test lists them in
                // the order its dialogs open.
                foreach (Func<Form, bool> dialog in dialogs) Desk.Dialogs.Enqueue(dialog);
                // Behind the gate: the section and tunnel jobs are licensed for the job only, and
                // the report settings it changes are put back afterwards.
                bool sections = Program.Permissions[2], tunnel = Program.Permissions[3];
                // A copy is taken before any change, and the finally block assigns it back, so
                // every change the job makes to Report is dropped afterwards.
                BELRORO.Settings.SectionReportSettings report = ApplicationSettings.Report.Copy();
                Program.Permissions[2] = true;
                Program.Permissions[3] = true;
                // One plot across and one down puts each section on its own page; with the three
                // shared sections, a report runs to 3 pages.
                ApplicationSettings.Report.PlotsAcross = 1;
                ApplicationSettings.Report.PlotsDown = 1;
                // The finally block runs even when an assertion inside the job throws, so a
                // failing test does not leave the gates open for the next test.
                try
                {
                    job();
                }
                finally
                {
                    Program.Permissions[2] = sections;
                    Program.Permissions[3] = tunnel;
                    ApplicationSettings.Report = report;
                    // Any leftover answers are dropped, so an answer this job never used cannot
                    // answer a form in a later test.
                    Desk.MessageAnswer = null;
                    Desk.Dialogs.Clear();
                }
            });
        }

        /// <summary>
        /// Walks from the runtime type up through each base type, because GetField with NonPublic
        /// does not return private fields declared on a base class. The most derived match wins,
        /// and the result is null when no field has the name or its value is not a T.
        /// </summary>
        private static T Field<T>(object o, string name) where T : class
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o) as T;
            }
            return null;
        }

        /// <summary>
        /// Calls an event handler by name with o as the sender and EventArgs.Empty. It only fits
        /// handlers with two parameters declared on the runtime type itself; a name that is not
        /// found makes Invoke run on null.
        /// </summary>
        private static void Call(object o, string name) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, new object[] { o, EventArgs.Empty });

        #endregion

        #region The model

        /// <summary>
        /// Once per run: the program's settings and main window, a straight alignment north
        /// from (0,0) at level 0 with a circular design of radius 3 centred 3 m above it, and
        /// three sections taken through a ring of radius 3.1, added to a section view popped out
        /// in its own window.
        /// </summary>
        private static void Setup()
        {
            // A second call does nothing, so the folder, the window and the sections are made once
            // per process.
            if (sectionView != null) return;
            Directory.CreateDirectory(Folder);

            // The string name matches the Alignment name that Ring gives each section, and the
            // name of the NST folder.
            Alignment made = new Alignment { StringName = "Tunnel" };
            made.Horizontal.AddStraight(0, 0, 0, 100);
            made.Vertical.AddPoint(0, 0, 0);
            made.Vertical.AddPoint(100, 0, 0);
            // The NST file is put in a folder named after the string.
            string nst = Path.Combine(Folder, "Tunnel", "Tunnel.nst");
            Directory.CreateDirectory(Path.GetDirectoryName(nst));
            // The alignment is saved and then loaded into a new object, so the tests work with
            // what the NST round trip gives back.
            made.SaveNST(nst);
            alignment = new Alignment();
            alignment.LoadNST(nst);

            sectionView = new CrossSectionView { Dock = DockStyle.Fill };
            Form window = new Form { Width = 1000, Height = 500 };
            window.Controls.Add(sectionView);
            // The window is never closed or disposed; it hosts the shared view for the rest of the
            // run.
            window.Show();
            // The sections are added out of order (40, 20, 60);
            // SectionsAreListedInChainageOrderAndStepped expects the list to come out as 20, 40,
            // 60.
            foreach (double chainage in new[] { 40.0, 20.0, 60.0 })
                sectionView.AddToChainages(Ring(sectionView, chainage, 0, Design(3)));
        }

        /// <summary>A shape control with a circular design of this radius centred 3 m above the alignment, from chainage 0.</summary>
        private static ShapeControl Design(double radius)
        {
            Shape circle = new Shape();
            // Both elements run between the bottom (0, 3 − r) and the top (0, 3 + r), one in each
            // direction, so together they close the circle centred at level 3; for r = 3 they run
            // from level 0 to level 6.
            circle.Elements.Add(new ShapeElement { StartX = 0, StartY = 3 - radius, EndX = 0, EndY = 3 + radius, Radius = radius });
            circle.Elements.Add(new ShapeElement { StartX = 0, StartY = 3 + radius, EndX = 0, EndY = 3 - radius, Radius = radius });
            ShapeControl control = new ShapeControl();
            // The key must match the Design name in the shape item below, or the item points at no
            // shape.
            control.Shapes.Add("Circle.NRGSHP", circle);
            // An item at chainage 0 applies the design to every section taken at or beyond the
            // start.
            control.ShapeItems.Add(new ShapeControlItem { Chainage = 0, Design = "Circle.NRGSHP" });
            return control;
        }

        /// <summary>
        /// A section at the chainage through a ring of points of radius 3.1 about (x, 3) across the
        /// alignment, in the given colour, with its shapes from the control and its results.
        /// </summary>
        private static BELMETO.Models.CrossSection Ring(CrossSectionView view, double chainage, double x, ShapeControl control, byte r = 0, byte g = 0, byte b = 0)
        {
            // The Alignment name "Tunnel" matches the StringName of the saved alignment.
            BELMETO.Models.CrossSection section = new BELMETO.Models.CrossSection { Chainage = chainage, Name = "Ring", Alignment = "Tunnel" };
            // A 20 m line from offset 10 to offset −10 across the alignment at this chainage, with
            // a sweep distance of 1.0, bounds the section.
            section.GenerateBoundsFromLineAndSweepDistance(new Point2D(10, chainage), new Point2D(-10, chainage), 1.0);
            // The step of 2 degrees over 0–358 gives 180 points, the count that the grid, drawing
            // and file tests expect per section.
            for (int i = 0; i < 360; i += 2)
            {
                // At angle 0, sin is 0 and cos is 1, so the first point is the top: offset x and
                // level 3 + 3.1 = 6.1. At 180 degrees the point is the bottom, at level −0.1.
                double angle = i * Math.PI / 180;
                section.AddPoint(x + 3.1 * Math.Sin(angle), chainage, 3 + 3.1 * Math.Cos(angle), r, g, b);
            }
            // Calculations run on the points exactly as added.
            section.CalculationPoints = section.OriginalPoints;
            // A null worker is passed by reference, so no background worker takes part in building
            // the shapes.
            BackgroundWorker worker = null;
            section.GetSectionShapes(alignment, control, new TunnelSettings(), ref worker);
            // The results are worked out before the section is returned, so callers can read
            // Results and Clearances straight away.
            view.CalculateSectionResults(section, -1);
            return section;
        }

        /// <summary>
        /// Runs a test on a section view of its own in its own window (closed afterwards), with
        /// the section display settings put back after it.
        /// </summary>
        private static void OwnView(Action<CrossSectionView> test)
        {
            // The live settings object is kept and a copy is put in its place, so whatever the
            // test changes lands on the copy and the original is left as it was.
            BELRORO.Settings.SectionSettings settings = ApplicationSettings.Section;
            ApplicationSettings.Section = settings.Copy();
            CrossSectionView view = new CrossSectionView { Dock = DockStyle.Fill };
            try
            {
                // Disposing the form disposes its child controls too, so the view goes with its
                // window when the test ends.
                using (Form window = new Form { Width = 800, Height = 400 })
                {
                    window.Controls.Add(view);
                    window.Show();
                    test(view);
                }
            }
            finally
            {
                // Putting the kept object back restores the display settings even when the test
                // throws.
                ApplicationSettings.Section = settings;
            }
        }

        /// <summary>The colours of the vertices of a buffer of the view's scene, as the scene draws them.</summary>
        private static System.Drawing.Color[] Colours(CrossSectionView view, uint buffer, int count)
        {
            // Three floats per vertex are read, taken as red, green and blue.
            float[] data = new float[3 * count];
            // The scene's context must be current, or the buffer name would be looked up in
            // another GL context.
            view.SectionScene.MakeCurrent();
            OpenTK.Graphics.OpenGL.GL.BindBuffer(OpenTK.Graphics.OpenGL.BufferTarget.ArrayBuffer, buffer);
            // The byte count is the array length times 4, so exactly count vertices are read from
            // the start of the buffer.
            OpenTK.Graphics.OpenGL.GL.GetBufferSubData(OpenTK.Graphics.OpenGL.BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(data.Length * sizeof(float)), data);
            // Each component from 0 to 1 is scaled to 0–255 and rounded: a green of 200/255 ≈
            // 0.784 comes back as 200. FromArgb with three values gives alpha 255, which matches
            // the colours the tests compare against.
            return Enumerable.Range(0, count).Select(i => System.Drawing.Color.FromArgb((int)Math.Round(data[3 * i] * 255), (int)Math.Round(data[3 * i + 1] * 255), (int)Math.Round(data[3 * i + 2] * 255))).ToArray();
        }

        /// <summary>
        /// A GUID name in the run folder, so no two tests write to the same file.
        /// </summary>
        private static string NewFile(string extension) => Path.Combine(Folder, Guid.NewGuid().ToString("N") + extension);

        internal static string PdfText(string pdf)
        {
            // pdftotext must be on the PATH. "-layout" keeps each table row on one line and "-"
            // sends the text to standard output; the quotes keep a path with spaces whole.
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            // Standard output is read to the end before WaitForExit, so a full pipe cannot stall
            // the child process while the test waits on it.
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        private static int PdfPages(string pdf)
        {
            // Import mode opens the PDF only to read its structure; the page count is all that is
            // used.
            return PdfSharpCore.Pdf.IO.PdfReader.Open(pdf, PdfSharpCore.Pdf.IO.PdfDocumentOpenMode.Import).PageCount;
        }

        #endregion

        /// <summary>
        /// Stepping from the last section: Prev goes 60 → 40 → 20, a further Prev stays on 20, and
        /// Next then goes to 40.
        /// </summary>
        [Fact]
        public void SectionsAreListedInChainageOrderAndStepped()
        {
            Job(() =>
            {
                CrossSectionView sections = sectionView;
                Assert.Equal(new[] { 20.0, 40.0, 60.0 }, sections.CrossSectionList.Select(s => s.Chainage));
                // Index 2 of the sorted list is chainage 60.
                Field<ToolStripComboBox>(sections, "comboChainage").SelectedIndex = 2;
                Call(sections, "buttonPrevSection_Click");
                Assert.Equal(40.0, sections.CurrentSection.Chainage);
                // The first Prev moves to 20 and the second finds no earlier section, which is why
                // the assert after them still expects 20.
                Call(sections, "buttonPrevSection_Click");
                Call(sections, "buttonPrevSection_Click");
                Assert.Equal(20.0, sections.CurrentSection.Chainage);
                Call(sections, "buttonNextSection_Click");
                Assert.Equal(40.0, sections.CurrentSection.Chainage);
            });
        }

        [Fact]
        public void ShownSectionIsDrawnWithItsDesignAndListedInTheGrid()
        {
            Job(() =>
            {
                CrossSectionView sections = sectionView;
                // Index 0 shows the section at chainage 20.
                Field<ToolStripComboBox>(sections, "comboChainage").SelectedIndex = 0;
                // The drawn model for the shown section holds one point per ring point: 180.
                DTM drawn = sections.SectionScene.ModelList[0];
                Assert.Equal(180, drawn.Points.Count);
                // The design circle is drawn as standard lines on the "Design" layer.
                Assert.Contains(drawn.GetStandardLines(), l => l.Layer == "Design");
                FarPoint.Win.Spread.FpSpread grid = Field<FarPoint.Win.Spread.FpSpread>(sections, "sectionGrid");
                // The grid has one row per ring point; column 2 of the first row holds that
                // point's clearance.
                Assert.Equal(180, grid.Sheets[0].RowCount);
                // The clearance of each point of the ring to the design circle is 0.1.
                Assert.Equal(ApplicationSettings.Window.GetDecimalString(0.1), grid.Sheets[0].GetText(0, 2));
            });
        }

        [Fact]
        public void ReportPdfHasAPagePerSectionAndParsesAndOpensWhenAsked()
        {
            string pdf = NewFile(".pdf");
            // The message count is taken first so the check below only looks at messages added by
            // this job.
            int messages = Desk.Messages.Count;
            // FolderOpener.Record runs the job and returns the path that was handed to the
            // desktop's opener.
            string opened = FolderOpener.Record(Folder, () => Job(() =>
            {
                // Clears the hook that Job set, so the "open the saved report?" question is not
                // answered No here.
                Desk.MessageAnswer = null;
                // The tunnel section report, with the overbreak among its results.
                ApplicationSettings.Report.ReportType = BELRORO.Services.ReportType.TunnelSection;
                // ShowResults must be on for the selected results to be printed at all.
                ApplicationSettings.Report.ShowResults = true;
                // Item2 of the overbreak tuple is the result name the report looks up; it is the
                // only result selected.
                ApplicationSettings.Report.SelectedReportResults = new List<string> { sectionView.Overbreak.Item2 };
                // This opens the report, which ReportToPdf answers; its Print opens the file
                // dialog that FileDialog(pdf) answers with the path.
                Field<Button>(sectionView, "buttonReport").PerformClick();
            }, ReportToPdf(), Desk.FileDialog(pdf)));
            // "Open it?" answered Yes: the desktop's opener is handed the report, and no failure is told.
            Assert.Equal(pdf, opened);
            // MB_0087 must not appear among the new messages.
            Assert.DoesNotContain(Desk.Messages.Skip(messages), m => m.Contains(Program.Language["MB_0087"]));
            Assert.True(File.Exists(pdf));
            // Three pages, one per shared section, because Job sets one plot across and one down.
            // The figure checked next is π × (3.1² − 3²) = π × 0.61 ≈ 1.916 per section.
            Assert.Equal(3, PdfPages(pdf));
            // The results are printed to three decimals.
            Assert.Contains((Math.PI * (3.1 * 3.1 - 3 * 3)).ToString("0.000"), PdfText(pdf));
        }

        /// <summary>The report's Picture Box button: Tunnel Chainage chosen for the title, OK; then opened again and cancelled.</summary>
        [Fact]
        public void ReportPictureBoxNotesOpenAgainAfterATunnelChainageTitle()
        {
            // Records the title text seen when the dialog opens again, or the name of any
            // exception the clicks throw.
            var seen = new List<string>();
            // Wraps an answer so it only takes the picture box variables dialog.
            Func<Form, bool> Notes(System.Action<Form> answer) => f =>
            {
                if (!(f is BELRORO.Forms.ReportPictureBoxVariables)) return false;
                answer(f);
                return true;
            };
            Job(() =>
            {
                // The report's answer is queued first; the two notes answers are queued from
                // inside it, once the report is showing, so they sit behind it in the queue.
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is BELRORO.Forms.SectionReport)) return false;
                    Button notes = Field<Button>(f, "buttonPictureBox");
                    Desk.Dialogs.Enqueue(Notes(v =>
                    {
                        // Index 5 is the Tunnel Chainage title that the test's summary names.
                        Field<ComboBox>(v, "comboTitle").SelectedIndex = 5;
                        v.BeginInvoke(new System.Action(() => Field<Button>(v, "buttonOk").PerformClick()));
                    }));
                    Desk.Dialogs.Enqueue(Notes(v =>
                    {
                        // The second opening only reads the title box and cancels.
                        seen.Add(Field<TextBox>(v, "entryTitle").Text);
                        v.BeginInvoke(new System.Action(() => Field<Button>(v, "buttonCancel").PerformClick()));
                    }));
                    f.BeginInvoke(new System.Action(() =>
                    {
                        // Each PerformClick opens the notes dialog modally and returns once it has
                        // closed, so the second click opens it again after the OK. Any exception
                        // is recorded rather than left to end the job.
                        try { notes.PerformClick(); notes.PerformClick(); }
                        catch (Exception e) { seen.Add(e.GetType().Name); }
                        // Cancel closes the report after both notes dialogs, so Job's call to
                        // PerformClick on buttonReport returns.
                        Field<Button>(f, "buttonCancel").PerformClick();
                    }));
                    return true;
                });
                Field<Button>(sectionView, "buttonReport").PerformClick();
            });
            // Exactly one entry: the reopened title box read "N/A", and neither click threw.
            Assert.Equal(new[] { "N/A" }, seen);
        }

        /// <summary>The report's No Tables radio, checked after Show Tables, is what the report's settings hold.</summary>
        [Fact]
        public void ReportNoTablesIsStoredAsNoTables()
        {
            // Nullable, so if the report never opens, chosen stays null and the assert fails.
            BELRORO.Services.ShowReportType? chosen = null;
            Job(() =>
            {
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is BELRORO.Forms.SectionReport)) return false;
                    f.BeginInvoke(new System.Action(() =>
                    {
                        // Show Tables is checked first, so checking No Tables is a real change
                        // from another radio.
                        Field<RadioButton>(f, "radioShowTables").Checked = true;
                        Field<RadioButton>(f, "radioNoTables").Checked = true;
                        // The value is read from the form's private settings field before Cancel
                        // closes it.
                        chosen = Field<BELRORO.Settings.SectionReportSettings>(f, "settings").ShowReportType;
                        Field<Button>(f, "buttonCancel").PerformClick();
                    }));
                    return true;
                });
                Field<Button>(sectionView, "buttonReport").PerformClick();
            });
            Assert.Equal(BELRORO.Services.ShowReportType.NoTables, chosen);
        }

        [Fact]
        public void SectionFileHoldsEveryPointOnTheLayer()
        {
            // Checks the section file's header and that it holds each point of the three sections
            // on layer L1, including the top of the ring at chainage 20.
            string sec = NewFile(".SEC");
            Job(() =>
            {
                // The section file is written from the section view of a point cloud view with a cloud open.
                PointCloudView view = Program.MainForm.CreateNewPointCloudView();
                view.CurrentOctree = new Octree(Path.Combine(Folder, "Ring.bpc"));
                Program.FileController.UpdateAlignment(alignment);
                // The shared view's three sections are given to this view, so the file should hold
                // 3 × 180 = 540 points.
                view.SectionView.CrossSectionList.AddRange(sectionView.CrossSectionList);
                view.SectionView.SetupMode();
                // The file dialog is answered first with the path; then the layer prompt gets "L1"
                // and OK.
                Call(view.SectionView, "MenuSectionFile_Click");
            }, Desk.FileDialog(sec), Type("L1", "OK"));
            string[] lines = File.ReadAllLines(sec);
            // Four header lines come before the points, and the layer entry is the name typed in.
            Assert.Equal(new[] { ";NRG Section File Version 2", "[layers]", "L1 =", "[points]" }, lines.Take(4));
            // Each point: "layer",level,along,"",chainage + out of plane. The top of the ring at
            // chainage 20 is level 6.1, on the alignment, in the plane.
            List<double[]> points = lines.Skip(4).Select(l => l.Split(',')).Where(f => f[0] == "\"L1\"" && f[3] == "\"\"")
                .Select(f => new[] { double.Parse(f[1]), double.Parse(f[2]), double.Parse(f[4]) }).ToList();
            // Every line after the header is a point: 540.
            Assert.Equal(3 * 180, lines.Length - 4);
            // All 540 are on layer L1 with an empty fourth field, so none were dropped by the
            // filter.
            Assert.Equal(3 * 180, points.Count);
            // Within 1e-9: level 6.1, along 0 and chainage 20 is the first point of the
            // chainage-20 ring, at angle 0.
            Assert.Contains(points, p => Math.Abs(p[0] - 6.1) < 1e-9 && Math.Abs(p[1]) < 1e-9 && Math.Abs(p[2] - 20) < 1e-9);
        }

        [Fact]
        public void LongSectionFileListsThePointsInChainageOrder()
        {
            // Here the name prompt comes before the file dialog, the reverse of the section file's
            // order, so the answers are queued that way round.
            string lsc = NewFile(".lsc");
            Job(() =>
            {
                Program.FileController.UpdateAlignment(alignment);
                Call(sectionView, "menuExportLongSection_Click");
            }, Type("LS", Program.Language["MW_0008"]), Desk.FileDialog(lsc));
            string[] lines = File.ReadAllLines(lsc);
            // The first line is skipped unchecked; the next three are the layer header with the
            // typed name "LS".
            Assert.Equal(new[] { "[layers]", "LS =", "[points]" }, lines.Skip(1).Take(3));
            // Field 4 is the chainage; all 540 points must already be in ascending order.
            List<double> chainages = lines.Skip(4).Select(l => double.Parse(l.Split(',')[4])).ToList();
            Assert.Equal(3 * 180, chainages.Count);
            Assert.Equal(chainages.OrderBy(c => c), chainages);
        }

        [Fact]
        public void TunnelResultsPrintTheFittedCircle()
        {
            string pdf = NewFile(".pdf");
            Job(() =>
            {
                // Circle fits are worked out on the shared sections before printing, so the
                // wriggle results have a fitted circle to print.
                foreach (BELMETO.Models.CrossSection section in sectionView.CrossSectionList)
                    section.CalculateBestFit(ApplicationSettings.Tunnel, true, (int)BELMETO.Converters.BestFitEquationType.Circle);
                sectionView.PrintWriggleResults();
            }, Desk.FileDialog(pdf));
            // The ring's circle: radius 3.1, centred on the design centre.
            string[] rows = PdfText(pdf).Split('\n').Where(l => l.Contains("3.100")).ToArray();
            // One row per section holds the radius 3.100 …
            Assert.Equal(3, rows.Length);
            // … and each of those rows also holds 0.000, since each ring is centred on the design
            // centre.
            Assert.All(rows, r => Assert.Contains("0.000", r));
        }

        [Fact]
        public void LongSectionReportPlotsTheBestFitCentresAlongTheAlignment()
        {
            // dx is taken from the long section report's private list while the report is open;
            // differing gets one pixel count per chart.
            List<Point2D> dx = null;
            var differing = new List<int>();
            // The job runs on a view of its own, so the three sections added here do not join the
            // shared view.
            Job(() => OwnView(view =>
            {
                // The current alignment is kept and put back in the finally block, so later tests
                // see the one they had.
                Alignment current = Program.FileController.CurrentAlignment;
                Program.FileController.UpdateAlignment(alignment);
                try
                {
                    // Chainages 10, 30 and 50 with ring centres 0.2, 0 and −0.1 across: the
                    // distances along should be 0, 20 and 40, and the offsets 0.2 and −0.1 from
                    // the middle one.
                    foreach (var (chainage, x) in new[] { (10.0, 0.2), (30.0, 0.0), (50.0, -0.1) })
                    {
                        BELMETO.Models.CrossSection section = Ring(view, chainage, x, Design(3));
                        section.CalculateBestFit(ApplicationSettings.Tunnel, true, (int)BELMETO.Converters.BestFitEquationType.Circle);
                        view.AddToChainages(section);
                    }
                    Desk.Dialogs.Enqueue(f =>
                    {
                        if (!(f is BELRORO.Forms.LongSectionReport report)) return false;
                        dx = Field<List<Point2D>>(report, "dxPoints");
                        // A repaint of only the right half of each chart draws there what a full
                        // repaint draws.
                        foreach (string name in new[] { "panelDX", "panelDY" })
                        {
                            Panel panel = Field<Panel>(report, name);
                            // The right half: left = W / 2 and width = W − W / 2, so an odd width
                            // is fully covered; W = 301 gives left 150 and width 151.
                            System.Drawing.Rectangle strip = new System.Drawing.Rectangle(panel.ClientSize.Width / 2, 0, panel.ClientSize.Width - panel.ClientSize.Width / 2, panel.ClientSize.Height);
                            System.Drawing.Bitmap whole = Paint(panel, panel.ClientRectangle), part = Paint(panel, strip);
                            // Counts the pixels in the strip where the clipped paint differs from
                            // the full paint; both charts must give 0.
                            differing.Add(Enumerable.Range(strip.Left, strip.Width).Sum(x => Enumerable.Range(0, strip.Height).Count(y => whole.GetPixel(x, y) != part.GetPixel(x, y))));
                        }
                        // Setting DialogResult closes the modal report, so the menu handler
                        // returns.
                        report.DialogResult = DialogResult.OK;
                        return true;
                    });
                    Call(view, "MenuPrintLongSection_Click");
                }
                finally
                {
                    Program.FileController.UpdateAlignment(current);
                }
            }));
            // Distance along from the first section, and the centre's offset across: 0.2 and
            // -0.1 either side of the middle section's.
            Assert.Equal(new[] { 0.0, 20.0, 40.0 }, dx.Select(p => Math.Round(p.X, 3)));
            // These magnitudes come from ring offsets of 0.2 and −0.1 against 0, compared to three
            // decimals.
            Assert.Equal(0.2, Math.Abs(dx[0].Y - dx[1].Y), 3);
            Assert.Equal(0.1, Math.Abs(dx[2].Y - dx[1].Y), 3);
            // The signs must be opposite, but which side is positive is left free.
            Assert.True(Math.Sign(dx[0].Y - dx[1].Y) == -Math.Sign(dx[2].Y - dx[1].Y));
            Assert.Equal(new[] { 0, 0 }, differing);
        }

        /// <summary>The panel painted, as Windows asks it to repaint the clip, into a bitmap of its size.</summary>
        private static System.Drawing.Bitmap Paint(Panel panel, System.Drawing.Rectangle clip)
        {
            // Pixels outside the clip keep the new bitmap's initial value in both bitmaps, so the
            // comparison only sees what was drawn inside the strip.
            var bitmap = new System.Drawing.Bitmap(panel.ClientSize.Width, panel.ClientSize.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            {
                // The clip drops drawing outside the rectangle, as a partial repaint would.
                g.SetClip(clip);
                // Reflect.Call invokes the panel's OnPaint directly with these arguments, without
                // waiting for a real paint message.
                Reflect.Call(panel, "OnPaint", new PaintEventArgs(g, clip));
            }
            return bitmap;
        }

        [Fact]
        public void OverbreakResultsPrintTheAreasAndTotals()
        {
            string pdf = NewFile(".pdf");
            // The file dialog is answered with the PDF path.
            Job(() => sectionView.PrintOverbreakResults(), Desk.FileDialog(pdf));
            Assert.Equal(1, PdfPages(pdf));
            string text = PdfText(pdf);
            // π × 0.61 ≈ 1.916 per ring; the total for the three sections is about 5.749.
            double ring = Math.PI * (3.1 * 3.1 - 3 * 3);
            Assert.Contains(ApplicationSettings.Window.GetDecimalString(ring), text);
            Assert.Contains(ApplicationSettings.Window.GetDecimalString(3 * ring), text);
        }

        [Fact]
        public void DeparturesPrintEveryPointsClearance()
        {
            string pdf = NewFile(".pdf");
            Job(() => sectionView.PrintTunnelDepartures(), Desk.FileDialog(pdf));
            string text = PdfText(pdf);
            // 540 rows do not fit on one page.
            Assert.True(PdfPages(pdf) >= 2);
            // Counts lines ending in the 0.1 clearance, which is 3.1 − 3 for each point; it should
            // be one line per point, 3 × 180.
            int rows = text.Split('\n').Count(l => l.TrimEnd().EndsWith(ApplicationSettings.Window.GetDecimalString(0.1)));
            Assert.Equal(3 * 180, rows);
        }

        [Fact]
        public void ChangedShapeControlGivesTheSectionsTheirNewDesign()
        {
            // A new design radius reaches both the clearances and the drawn design of a section
            // already in the view.
            Job(() => OwnView(view =>
            {
                view.AddToChainages(Ring(view, 30, 0, Design(3)));
                Program.FileController.UpdateAlignment(alignment);
                // The shape control now holds a design of radius 3.05: what Settings > Tunnel asks for.
                view.Geometry.ShapeControl = Design(3.05);
                // UpdateSectionShapes rebuilds the shapes from the view's Geometry shape control.
                view.UpdateSectionShapes();
                // The Z of each clearance is the distance to the new design, checked to four
                // decimals.
                Assert.All(view.CrossSectionList[0].Clearances, c => Assert.Equal(0.05, c.Z, 4));
                List<BELMETO.Maths.StandardLine> design = view.SectionScene.ModelList[0].GetStandardLines().Where(l => l.Layer == "Design").ToList();
                Assert.NotEmpty(design);
                // Each design line starts at distance 3.05 from (0, 3), the design centre in
                // offset and level.
                Assert.All(design, l => Assert.Equal(3.05, Math.Sqrt(l.StartPoint.X * l.StartPoint.X + (l.StartPoint.Y - 3) * (l.StartPoint.Y - 3)), 3));
            }));
        }

        [Fact]
        public void ChangedBestFitMethodGivesTheSectionsThatMethodsResults()
        {
            // The setting is kept and restored in the finally block, since the test changes it on
            // the live settings.
            int method = ApplicationSettings.Tunnel.BestFitMethod;
            Job(() => OwnView(view =>
            {
                // A ring 0.2 m right of the design's centre.
                BELMETO.Models.CrossSection section = Ring(view, 30, 0.2, Design(3));
                view.AddToChainages(section);
                try
                {
                    // Circle fit: the results hold the radius and the axis offset, formatted with
                    // "0.000" as "3.100" and "0.200".
                    ApplicationSettings.Tunnel.BestFitMethod = (int)BELMETO.Converters.BestFitEquationType.Circle;
                    view.UpdateSectionBestFit();
                    Assert.Equal(3.1.ToString("0.000"), section.Results[view.Radius]);
                    Assert.Equal(0.2.ToString("0.000"), section.Results[view.CircleFitAxisOffsetX]);
                    // Matrix fit: the offset comes out under BestFitDX, and the circle's Radius
                    // entry is no longer present.
                    ApplicationSettings.Tunnel.BestFitMethod = (int)BELMETO.Converters.BestFitEquationType.Matrix;
                    view.UpdateSectionBestFit();
                    Assert.Equal(0.2.ToString("0.000"), section.Results[view.BestFitDX]);
                    // Without the Radius key, the update replaced the results instead of adding to
                    // them.
                    Assert.False(section.Results.ContainsKey(view.Radius));
                }
                finally
                {
                    ApplicationSettings.Tunnel.BestFitMethod = method;
                }
            }));
        }

        [Fact]
        public void ChangedSectionPointColourRecoloursTheDrawnPoints()
        {
            Job(() => OwnView(view =>
            {
                // The ring's own colour is (0, 200, 0), so the two settings give visibly different
                // results.
                view.AddToChainages(Ring(view, 30, 0, Design(3), 0, 200, 0));
                System.Drawing.Color[] Drawn()
                {
                    // The all-points render item of the first model; Count[0] is its vertex count,
                    // used to size the read.
                    var item = view.SectionScene.ModelList[0].AllPointsRenderItem;
                    return Colours(view, item.VboRgba, item.Count[0]);
                }
                // With UsePointColor off, every point takes PointColor.
                ApplicationSettings.Section.UsePointColor = false;
                ApplicationSettings.Section.PointColor = System.Drawing.Color.FromArgb(255, 0, 0);
                view.UpdateSectionPointColor();
                // All 180 ring points are drawn.
                Assert.Equal(180, Drawn().Length);
                Assert.All(Drawn(), c => Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0), c));
                // Back to the points' original colours.
                ApplicationSettings.Section.UsePointColor = true;
                // With UsePointColor on again, the points go back to their own green.
                view.UpdateSectionPointColor();
                Assert.All(Drawn(), c => Assert.Equal(System.Drawing.Color.FromArgb(0, 200, 0), c));
            }));
        }

        [Fact]
        public void ChangedClosestPointColourRecoloursTheMarkedPoint()
        {
            Job(() => OwnView(view =>
            {
                // The section taken with the cursor nearest the top of the ring.
                BELMETO.Models.CrossSection section = Ring(view, 30, 0, Design(3), 0, 200, 0);
                // The closest point is the top of the ring in green, so its own colour differs
                // from the blue chosen below.
                section.ClosestPoint = new CloudPoint(0, 30, 6.1, 0, 200, 0, 0);
                view.AddToChainages(section);
                // Read again each time, so each check sees the render item as it is after the
                // update.
                BELMETO.Models.Rendering.RenderItem Marker() => view.SectionScene.RenderItems[BELMETO.Models.Rendering.RenderItemType.SectionMarkerPoint];
                // ShowClosest is turned on so that the marker is drawn.
                ApplicationSettings.Section.ShowClosest = true;
                ApplicationSettings.Section.UseClosestPointColor = false;
                ApplicationSettings.Section.ClosestPointColor = System.Drawing.Color.FromArgb(0, 0, 255);
                view.UpdateSectionClosestPointColor();
                // A single marker vertex, coloured with the chosen blue while UseClosestPointColor
                // is off.
                Assert.Equal(new[] { System.Drawing.Color.FromArgb(0, 0, 255) }, Colours(view, Marker().VboRgba, Marker().Count));
                // In its own colour.
                ApplicationSettings.Section.UseClosestPointColor = true;
                view.UpdateSectionClosestPointColor();
                // With UseClosestPointColor on, the marker takes the closest point's own green.
                Assert.Equal(new[] { System.Drawing.Color.FromArgb(0, 200, 0) }, Colours(view, Marker().VboRgba, Marker().Count));
            }));
        }

        #region Section view tools

        /// <summary>
        /// Runs a test on a cloud's section view: a tube of radius 3.05 about offset 0.10 and level
        /// 50.05, in rings 1 m apart along a straight string, opened as a user opens it, with
        /// sections taken at chainages 10, 20 and 30 by Model > Take Sections; the first is shown.
        /// </summary>
        private static void TubeSections(Action<CrossSectionView> test)
        {
            // A straight string from (1005, 2020) to (1055, 2020), 50 m long, rising from level 11
            // to 13.
            Alignment plan = new Alignment();
            plan.LineToString(new List<Point3D> { new Point3D(1005, 2020, 11), new Point3D(1055, 2020, 13) }, null);
            List<CloudPoint> tube = new List<CloudPoint>();
            // Rings at chainages 5 to 45 inclusive, 41 of them, of 36 points each (every 10
            // degrees): 1476 points, covering the section chainages 10, 20 and 30.
            for (double chainage = 5; chainage <= 45; chainage++)
            {
                for (int i = 0; i < 360; i += 10)
                {
                    // At i = 180, sin is 0 and cos is −1, so the lowest point lies at offset 0.10
                    // and level 50.05 − 3.05 = 47.00; that is where the pick tests click.
                    Point2D p = plan.Horizontal.CoordsAtChAndOffset(chainage, 0.10 + 3.05 * Math.Sin(i * Math.PI / 180));
                    tube.Add(new CloudPoint(p.X, p.Y, 50.05 + 3.05 * Math.Cos(i * Math.PI / 180), 200, 200, 200, 100));
                }
            }
            string las = NewFile(".las");
            // The points are written as a LAS file and opened as a cloud through the point cloud
            // job helpers.
            PointCloudJobTests.WriteLas(las, tube);
            PointCloudView cloud = PointCloudJobTests.OpenCloud(las);
            try
            {
                // A random six-character suffix gives each call a string name of its own.
                PointCloudJobTests.MakeString(cloud, "TB" + Guid.NewGuid().ToString("N").Substring(0, 6));
                TakeTubeSections();
                // The queued UI work runs before the test reads the view.
                Desk.Pump(300);
                test(cloud.SectionView);
            }
            finally
            {
                // Any question raised while closing is answered No.
                Desk.MessageAnswer = text => DialogResult.No;
                cloud.CloseCurrentProject();
                // The first tab of the main form is selected before the cloud's view is removed.
                Field<TabControl>(Program.MainForm, "TabControlMain").SelectedIndex = 0;
                Program.MainForm.RemoveView(cloud, true);
            }
        }

        /// <summary>Point Cloud > Take Sections at chainages 10, 20 and 30 of the tube.</summary>
        private static void TakeTubeSections()
        {
            Desk.Dialogs.Enqueue(f =>
            {
                if (!(f is BELRORO.Forms.TakeSections dialog)) return false;
                // The dialog's own chainage list is replaced with just these three.
                dialog.Chainages.Clear();
                dialog.Chainages.AddRange(new[] { 10.0, 20.0, 30.0 });
                // Offsets from −10 to 10 take in the whole tube, whose radius is 3.05, at a sweep
                // of 0.5.
                Field<TextBox>(dialog, "entryOffMinimum").Text = "-10";
                Field<TextBox>(dialog, "entryOffMaximum").Text = "10";
                Field<TextBox>(dialog, "entrySweepDistance").Text = "0.5";
                Field<Button>(dialog, "buttonOk").PerformClick();
                return true;
            });
            // The menu opens the Take Sections dialog that the answer above handles.
            Field<ToolStripMenuItem>(Program.MainForm, "MenuPCTakeSections").PerformClick();
            // The sections are taken on the section worker, so the method waits until it is idle
            // before any test reads them.
            Desk.WaitFor(() => !WorkerPool.SectionWorker.IsBusy);
        }

        /// <summary>A click at a point (site coordinates) of a scene, as the terrain tests click.</summary>
        private static void ClickAt(BELRORO.Controls.BELMETOScene scene, double x, double y) => DtmViewJobTests.Click(scene, x - 1000, y - 2000);

        /// <summary>
        /// The pick is made at the lowest point, (StringCenter.X + 0.10, 47.00); the grid's active
        /// row and the status bar should then show that offset and level.
        /// </summary>
        [Fact]
        public void PickInACloudSectionGivesTheNearestPointOfTheSectionAndItsRow()
        {
            Job(() => TubeSections(view =>
            {
                // The ring's lowest point.
                ClickAt(view.SectionScene, view.CurrentSection.StringCenter.X + 0.10, 47.00);
                FarPoint.Win.Spread.SheetView sheet = Field<FarPoint.Win.Spread.FpSpread>(view, "sectionGrid").Sheets[0];
                string offset = ApplicationSettings.Window.GetDecimalString(0.10), level = ApplicationSettings.Window.GetDecimalString(47.00);
                // Column 0 of the active row holds the offset and column 1 the level.
                Assert.Equal(offset, sheet.GetText(sheet.ActiveRowIndex, 0));
                Assert.Equal(level, sheet.GetText(sheet.ActiveRowIndex, 1));
                // The status bar reads "<offset name>: <offset>, <level name>: <level>", using the
                // view's own labels.
                Assert.Equal(view.Offset.Item1 + ": " + offset + ", " + view.Level.Item1 + ": " + level, Field<ToolStripStatusLabel>(Program.MainForm, "StatusEastNorth").Text);
            }));
        }

        [Fact]
        public void ZoomWindowInACloudSectionEndsAfterTheSecondCorner()
        {
            Job(() => TubeSections(view =>
            {
                // Zoom Window is a toggle; pressing it starts a movement mode on the view.
                var zoom = Field<BELRORO.Controls.BELMETOToggleButton>(view, "buttonZoomWindow");
                DtmViewJobTests.Press(zoom);
                Assert.NotNull(view.CurrentMovementMode);
                double centre = view.CurrentSection.StringCenter.X;
                // The corners lie 1 m either side of the centre and run from level 46 to 48 around
                // the ring's bottom.
                ClickAt(view.SectionScene, centre - 1, 46);
                ClickAt(view.SectionScene, centre + 1, 48);
                // After the second corner, both the toggle and the movement mode are cleared.
                Assert.False(zoom.Checked);
                Assert.Null(view.CurrentMovementMode);
            }));
        }

        [Fact]
        public void ACloudSectionOffersNoTerrainToggles()
        {
            Job(() => TubeSections(view =>
            {
                Assert.True(view.Visible);
                // The toggle's name is the assert message, so a failure names the toggle still
                // visible.
                foreach (string toggle in new[] { "ShowOnAlignmentToggleButton", "ShowLineIntersectionsToggleButton", "ShowModelIntersectionsToggleButton" })
                    Assert.False(Field<BELRORO.Controls.BELMETOToggleButton>(view, toggle).Visible, toggle);
            }));
        }

        [Fact]
        public void TunnelSettingsButtonIsTippedWithTheNameOfTheSettingsItOpens()
        {
            // The title of the dialog the button opens; it stays null if no settings dialog opens.
            string title = null;
            Job(() =>
            {
                ToolStripButton button = Field<ToolStripButton>(sectionView, "buttonTunnelSettings");
                Desk.Dialogs.Enqueue(f =>
                {
                    if (!(f is BELRORO.Forms.DefaultDisplaySettings)) return false;
                    title = f.Text;
                    // Cancel closes the dialog without saving.
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                });
                button.PerformClick();
                // The button's tooltip must be the start of the dialog's title.
                Assert.StartsWith(button.ToolTipText, title);
            });
            Assert.StartsWith("Tunnel Settings", title);
        }

        /// <summary>
        /// Tunnel Settings and Section Settings from the section view's buttons, and Settings >
        /// Options: a mistyped entry, the user on another page, OK. The message shows, the dialog
        /// stays open on the entry's page, and the corrected entry is taken by OK.
        /// </summary>
        [Fact]
        public void AMistypedSettingsEntryKeepsTheDialogOpenOnItsPage()
        {
            var seen = new List<string>();
            Job(() =>
            {
                // One case per way in: the button or menu item, the entry to mistype, and the bad
                // text (empty, "ten" or "low").
                var cases = new (ToolStripItem open, string entry, string bad)[]
                {
                    (Field<ToolStripButton>(sectionView, "buttonTunnelSettings"), "entryTolerance", ""),
                    (Field<ToolStripButton>(sectionView, "buttonSectionSettings"), "entrySectionLength", "ten"),
                    (Field<ToolStripMenuItem>(Program.MainForm, "MenuPCOptions"), "entryMinimumIntensity", "low"),
                };
                foreach (var c in cases)
                {
                    Desk.Dialogs.Enqueue(f =>
                    {
                        if (!(f is BELRORO.Forms.DefaultDisplaySettings)) return false;
                        TextBox entry = Field<TextBox>(f, c.entry);
                        TreeView pages = Field<TreeView>(f, "treeViewPages");
                        // The entry's valid text is kept, so it can be put back after the bad OK.
                        string good = entry.Text;
                        f.BeginInvoke(new System.Action(() =>
                        {
                            // The last page is selected so the user is away from the entry's page
                            // when pressing OK.
                            pages.SelectedNode = pages.Nodes[pages.Nodes.Count - 1];
                            entry.Text = c.bad;
                            // A throwing OK is recorded and the dialog cancelled; the expected
                            // list has no exception names in it.
                            try { Field<Button>(f, "buttonOk").PerformClick(); }
                            catch (Exception e) { seen.Add(c.entry + " " + e.GetType().Name); f.DialogResult = DialogResult.Cancel; return; }
                            // "shown" needs the dialog still open and the selected tab holding the
                            // entry, so the rejected OK has switched back to the entry's page.
                            seen.Add(c.entry + (f.Visible && Field<TabControl>(f, "tabControlSettings").SelectedTab.Contains(entry) ? " shown" : " not shown"));
                            // With the good text back, OK is pressed again, so the dialog closes.
                            entry.Text = good;
                            Field<Button>(f, "buttonOk").PerformClick();
                        }));
                        return true;
                    });
                    c.open.PerformClick();
                    // The queue is empty once each dialog has been answered, which proves the
                    // right form opened.
                    Assert.Empty(Desk.Dialogs);
                }
            });
            Assert.Equal(new[] { "entryTolerance shown", "entrySectionLength shown", "entryMinimumIntensity shown" }, seen);
        }

        /// <summary>File > Collapse (or another File item) on the section view's strip.</summary>
        private static void Collapse(CrossSectionView view, string item = "MB_COLLAPSE")
        {
            // The File menu is the first drop-down button on the section strip; its items are
            // found by their text in the program's language.
            ToolStrip strip = Field<ToolStrip>(view, "toolStripSections");
            ToolStripDropDownButton file = strip.Items.OfType<ToolStripDropDownButton>().First();
            file.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == Program.Language[item]).PerformClick();
            // The collapse's queued UI work runs before the caller checks the view.
            Desk.Pump(50);
        }

        [Fact]
        public void CollapseEndsATerrainLiveSectionAsCancellingItDoes()
        {
            Job(() =>
            {
                // A terrain view is made on DtmViewJobTests' ground model and removed in the
                // finally block.
                DTMView view = Program.MainForm.CreateNewDTMView(DtmViewJobTests.Ground(false));
                try
                {
                    Desk.Pump(300);
                    BELRORO.Controls.DTMScene scene = view.GetCurrentScene();
                    DtmViewJobTests.Button(view, "buttonLiveSection");
                    // Two clicks from (5, 50) to (95, 50) draw the live section line across the
                    // ground.
                    DtmViewJobTests.Click(scene, 5, 50);
                    DtmViewJobTests.Click(scene, 95, 50);
                    Assert.True(view.SectionView.Visible);
                    System.Drawing.Point middle = new System.Drawing.Point(view.SectionView.SectionScene.Width / 2, view.SectionView.SectionScene.Height / 2);
                    // A wheel notch (button 4, pressed then released) in the section scene gives
                    // the section view the mouse before it is collapsed.
                    X(view.SectionView.SectionScene, 4, 1, middle);
                    X(view.SectionView.SectionScene, 5, 1, middle);
                    Collapse(view.SectionView);
                    Assert.False(view.SectionView.Visible);
                    // Collapsing clears the temporary section line and leaves live section mode.
                    Assert.Empty(scene.TempLine.Points);
                    Assert.False(view.CurrentInterfaceMode is BELRORO.Modes.LiveSectionMode);
                    // The wheel zooms the plan straight away.
                    float zoom = scene.ProjectedZoom;
                    // A wheel notch the other way (button 5) in the plan; the zoom should grow by
                    // 1.01⁴ ≈ 1.0406.
                    X(scene, 4, 5, new System.Drawing.Point(scene.Width / 2, scene.Height / 2));
                    X(scene, 5, 5, new System.Drawing.Point(scene.Width / 2, scene.Height / 2));
                    Assert.Equal(zoom * Math.Pow(1.01, 4), scene.ProjectedZoom, 3);
                }
                finally
                {
                    // Any question raised while closing is answered No.
                    Desk.MessageAnswer = text => DialogResult.No;
                    view.CloseAllForms();
                    Program.MainForm.RemoveView(view, true);
                }
            });
        }

        #endregion

        #region Section views by mouse

        /// <summary>
        /// The main form's status bar text, where picks and cursor positions are read out.
        /// </summary>
        private static string Readout() => Field<ToolStripStatusLabel>(Program.MainForm, "StatusEastNorth").Text;

        /// <summary>A pick at the lowest point of the tube's ring; its readout.</summary>
        private static string PickLowest(CrossSectionView view)
        {
            ClickAt(view.SectionScene, view.CurrentSection.StringCenter.X + 0.10, 47.00);
            // This is the readout a pick at the lowest point should give; it is built from the
            // view's labels and not read from the status bar.
            return view.Offset.Item1 + ": " + ApplicationSettings.Window.GetDecimalString(0.10) + ", " + view.Level.Item1 + ": " + ApplicationSettings.Window.GetDecimalString(47.00);
        }

        /// <summary>The screen point of a section scene at an offset (or distance) and level.</summary>
        private static System.Drawing.Point At(BELRORO.Controls.BELMETOScene scene, double x, double y) => DtmViewJobTests.Screen(scene, x - 1000, y - 2000);

        /// <summary>
        /// Xlib from libX11 is loaded by name, so these calls need an X server running.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] xevent);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern int XFlush(IntPtr display);
        /// <summary>
        /// Opened on first use and kept for the rest of the run.
        /// </summary>
        private static IntPtr display;

        /// <summary>
        /// A mouse event from the X server at a point of the control's window: press (4), release
        /// (5) or motion (6) of a button (1 left, 2 middle, 4 and 5 the wheel), with the buttons
        /// held (Button2Mask 1 &lt;&lt; 9 for the middle). Mono reads it as the user's: it keeps
        /// the held buttons (Control.MouseButtons) and hands the wheel to the focused window.
        /// </summary>
        private static void X(Control control, int type, int button, System.Drawing.Point at, int held = 0)
        {
            // A null name opens the display named by the DISPLAY environment variable.
            if (display == IntPtr.Zero) display = XOpenDisplay(IntPtr.Zero);
            // XButtonEvent/XMotionEvent on LP64: type, window at 32, time at 56, x and y at 64,
            // state and button at 80, same_screen at 88.
            long[] e = new long[24];
            // 24 longs is the size of an XEvent; slot 0 is the event type.
            e[0] = type;
            // Slot 4 is byte 32, the window that receives the event.
            e[4] = (long)control.Handle;
            // Slot 7 is byte 56, the time, taken as the tick count cast to uint.
            e[7] = (uint)Environment.TickCount;
            // Slot 8, byte 64, packs x into the low four bytes and y into the high four, which on
            // a little-endian machine is the order XButtonEvent lays them out.
            e[8] = (long)at.Y << 32 | (uint)at.X;
            // Slot 10, byte 80: the held-button state in the low half and the button number in the
            // high half.
            e[10] = (long)button << 32 | (uint)held;
            // Slot 11, byte 88, sets same_screen to true.
            e[11] = 1;
            // With propagate false and an empty mask, the event goes to the client that created
            // the window, which is this process.
            XSendEvent(display, control.Handle, false, IntPtr.Zero, e);
            // The flush sends the event now, and the pump lets the control handle it before the
            // next event.
            XFlush(display);
            Desk.Pump(50);
        }

        /// <summary>
        /// A pick followed by a middle-button drag: the world point that was under the scene's
        /// centre ends up under the cursor where the drag stops.
        /// </summary>
        [Fact]
        public void MiddleDragAfterAPickMovesACloudSectionWithTheCursor()
        {
            Job(() => TubeSections(view =>
            {
                BELRORO.Controls.SectionScene scene = view.SectionScene;
                System.Drawing.Point pick = At(scene, view.CurrentSection.StringCenter.X + 0.10, 47.00), from = new System.Drawing.Point(scene.Width / 2, scene.Height / 2);
                // A left press and release at the lowest point come before the drag.
                X(scene, 4, 1, pick);
                X(scene, 5, 1, pick);
                // The world point under the centre is read before the drag starts.
                Point3D grabbed = scene.GetPointFromScreenPoint(from.X, from.Y);
                X(scene, 4, 2, from);
                // Two motions of (20, 10) and then (40, 20) pixels, each with Button2Mask held so
                // they count as a middle drag.
                X(scene, 6, 0, new System.Drawing.Point(from.X + 20, from.Y + 10), 1 << 9);
                X(scene, 6, 0, new System.Drawing.Point(from.X + 40, from.Y + 20), 1 << 9);
                // The middle release at the drag's end finishes the pan.
                X(scene, 5, 2, new System.Drawing.Point(from.X + 40, from.Y + 20), 1 << 9);
                Point3D under = scene.GetPointFromScreenPoint(from.X + 40, from.Y + 20);
                // The point now under the cursor equals the grabbed one to two decimals, so the
                // view moved with the cursor.
                Assert.Equal(grabbed.X, under.X, 2);
                Assert.Equal(grabbed.Y, under.Y, 2);
            }));
        }

        [Fact]
        public void APicksReadoutStaysUntilTheMouseMoves()
        {
            Job(() => TubeSections(view =>
            {
                // The readout a pick at the lowest point gives.
                string pick = PickLowest(view);
                // Mono's move at the press's place, then a move away.
                System.Drawing.Point at = At(view.SectionScene, view.CurrentSection.StringCenter.X + 0.10, 47.00);
                // A move reported at the pick's own screen point leaves the readout as the pick
                // set it.
                DtmViewJobTests.Move(view.SectionScene, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
                Assert.Equal(pick, Readout());
                // A move 5 pixels away replaces the pick's text with the cursor's "X: " readout.
                DtmViewJobTests.Move(view.SectionScene, new MouseEventArgs(MouseButtons.None, 0, at.X + 5, at.Y, 0));
                Assert.StartsWith("X: ", Readout());
            }));
        }

        [Fact]
        public void PickInATerrainLiveSectionGivesTheNearestSectionPoint()
        {
            Job(() =>
            {
                // A terrain view with a live section drawn from (5, 50) to (95, 50); it is removed
                // in the finally block.
                DTMView view = Program.MainForm.CreateNewDTMView(DtmViewJobTests.Ground(false));
                try
                {
                    Desk.Pump(300);
                    DtmViewJobTests.Button(view, "buttonLiveSection");
                    DtmViewJobTests.Click(view.GetCurrentScene(), 5, 50);
                    DtmViewJobTests.Click(view.GetCurrentScene(), 95, 50);
                    // The fourth point of the drawn section model, as distance and level.
                    DTMPoint point = view.GetCurrentSectionScene().ModelList[0].Points[3];
                    // A click 0.01 beside that point picks it, the nearest section point.
                    ClickAt(view.SectionView.SectionScene, point.X + 0.01, point.Y + 0.01);
                    // A terrain section reads "Distance" and "Level", the point's own values.
                    Assert.Equal("Distance: " + ApplicationSettings.Window.GetDecimalString(point.X) + ", Level: " + ApplicationSettings.Window.GetDecimalString(point.Y), Readout());
                }
                finally
                {
                    Desk.MessageAnswer = text => DialogResult.No;
                    view.CloseAllForms();
                    Program.MainForm.RemoveView(view, true);
                }
            });
        }

        /// <summary>
        /// Three cycles: two of collapse then expand after a press in the scene, and one of File
        /// &gt; Exit then taking the sections again.
        /// </summary>
        [Fact]
        public void ACloudSectionCollapsedAndExpandedTakesTheMouseAndKeepsItsShape()
        {
            Job(() => TubeSections(view =>
            {
                System.Drawing.Size size = view.SectionScene.Size;
                System.Drawing.Point middle = new System.Drawing.Point(size.Width / 2, size.Height / 2);
                // The section scene's parent view is the cloud view, whose menu expands the
                // section view again.
                PointCloudView cloud = (PointCloudView)view.SectionScene.ParentView;
                // Two collapses after a press in the scene, then File > Exit and sections taken again.
                for (int cycle = 0; cycle < 3; cycle++)
                {
                    // A left press and release in the middle of the scene before each cycle.
                    X(view.SectionScene, 4, 1, middle);
                    X(view.SectionScene, 5, 1, middle);
                    if (cycle < 2)
                    {
                        Collapse(view);
                        Field<ToolStripMenuItem>(cloud, "expandToolStripMenuItem").PerformClick();
                    }
                    else
                    {
                        // Exit closes the section view, so the sections are taken again to bring
                        // it back.
                        Collapse(view, "MB_EXIT");
                        TakeTubeSections();
                    }
                    Desk.Pump(100);
                    // The scene keeps the size it had before the cycle.
                    Assert.Equal(size, view.SectionScene.Size);
                    Field<Button>(view, "buttonZoomExtents").PerformClick();
                    // Zoom Extents must give a finite zoom; the message names the zoom and the
                    // cycle.
                    Assert.False(float.IsInfinity(view.SectionScene.ProjectedZoom) || float.IsNaN(view.SectionScene.ProjectedZoom), "zoom " + view.SectionScene.ProjectedZoom + " after cycle " + cycle);
                    // The pick readout still matches, so the scene takes the mouse again.
                    Assert.Equal(PickLowest(view), Readout());
                }
            }));
        }

        /// <summary>
        /// A click, then one wheel notch (button 5) in the middle of the scene, should scale the
        /// zoom by 1.01⁴.
        /// </summary>
        [Fact]
        public void WheelZoomsACloudSectionAStepANotchAfterAClick()
        {
            Job(() => TubeSections(view =>
            {
                BELRORO.Controls.SectionScene scene = view.SectionScene;
                System.Drawing.Point at = new System.Drawing.Point(scene.Width / 2, scene.Height / 2);
                // The click comes before the notch, so the scene already has the mouse when the
                // wheel turns.
                X(scene, 4, 1, at);
                X(scene, 5, 1, at);
                float zoom = scene.ProjectedZoom;
                // A notch toward the user.
                X(scene, 4, 5, at);
                X(scene, 5, 5, at);
                // One notch: zoom × 1.01⁴ ≈ zoom × 1.0406, checked to three decimals.
                Assert.Equal(zoom * Math.Pow(1.01, 4), scene.ProjectedZoom, 3);
            }));
        }

        #endregion
    }
}
