/*
 * Checks a machine's position against the alignment. Survey readings of points on the machine are
 * paired by ID with the chosen machine's control points. A transformation computed from those
 * pairs then gives the head and rear positions, their chainage, offset and deviations, and pitch,
 * roll and yaw. Readings live in ObsData, one Readings entry per survey, and the reading picked in
 * SurveyList is copied into SurveyData, which the grid shows. Changes to the reading, machine,
 * alignment or scale mostly go through MatchData, which rebuilds CommonPoints and calls ReCalc to
 * refit and fill the result labels. Painting, the machine graphics and the PDF export then read
 * those labels back as numbers, so they rely on ReCalc having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using BELMETO.Models;
using BELMETO;
using BELMETO.Maths;

namespace BELRORO.Forms
{
    public partial class TBMControl : Form
    {
        
        // this is the survey data shown in the grid
        // it is calculated from the initial data within the ObsDat variable
        // which may contain multiple sets of survey readings
        private TBMDTM SurveyData = new TBMDTM();
        /// <summary>
        /// Built while the form's fields initialise, from the current project's folder, so a
        /// project must already be open when this form is created. PopulateMachineList later calls
        /// ReadFile on it to load the machines and their control points.
        /// </summary>
        public TunnelMachines MachineSet = new TunnelMachines(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name);
        /// <summary>
        /// The paired survey and control points of the reading on show, in the order the survey
        /// points appear. ReCalc adds them to the transformation in this same order, so residual i
        /// belongs to CommonPoints[i]. MatchData replaces the whole list each time.
        /// </summary>
        private List<BoundTBM> CommonPoints = new List<BoundTBM>();

        /// <summary>
        /// Head, rear and cross-hair points drawn over the outline; shapePic_Paint replaces it with
        /// the result of CalcMachineGraphics on every paint.
        /// </summary>
        private MachineGraphics MainTBM = new MachineGraphics();

        // this is an 'invented' shape so we can use the shape methods to 
        // draw out the TBM and calculate clearances
        private Shape falseShape = new Shape();

        /// <summary>
        /// ReCalc creates a fresh transformation on every run, so control points from an earlier
        /// fit never carry over; CalcMachineGraphics and the paint code read its results
        /// afterwards.
        /// </summary>
        private BursaWolfTransformation ThisTransformation = new BursaWolfTransformation();

        private string SurveyDataFile = "";
        /// <summary>
        /// Pixel height of the header band at the top of shapePic; the header line, the header
        /// divider and the lower result line are all placed from it.
        /// </summary>
        private const int DRAWING_TOP = 68;
        /// <summary>
        /// Pixel inset of the border frame, used for the on-screen frame and for the margins of the
        /// exported PDF page.
        /// </summary>
        private const int BORDER_WIDTH = 4;
        /// <summary>
        /// All survey readings of the open data set. FileData is listed in SurveyList in the same
        /// order, so a list index picks the same reading.
        /// </summary>
        private SurveySet ObsData = new SurveySet();

        [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
        public static extern long BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        public TBMControl()
        {
            // The designer's controls must exist before the grid columns below can be bound.
            InitializeComponent();

            // Starts CommonPoints with one blank pair, so the list holds a row before the first
            // MatchData replaces it.
            BoundTBM InitalSet = new BoundTBM();
            CommonPoints.Add(InitalSet);

            // Columns are bound by position, not by name. PasteIntoGrid assumes columns 0 to 3 are
            // point ID and survey X, Y, Z, so reordering the columns changes what a paste writes.
            grid.AutoGenerateColumns = false;
            // The grid shows SurveyData.TransformationData, so each time SurveyData is replaced
            // the grid must be rebound, as MatchData, ReCalc and FileNew do.
            grid.DataSource = SurveyData.TransformationData;

            grid.Columns[0].DataPropertyName = nameof(BoundTBM.PointID);
            grid.Columns[1].DataPropertyName = nameof(BoundTBM.SurveyX);
            grid.Columns[2].DataPropertyName = nameof(BoundTBM.SurveyY);
            grid.Columns[3].DataPropertyName = nameof(BoundTBM.SurveyZ);
            grid.Columns[4].DataPropertyName = nameof(BoundTBM.Offset);
            grid.Columns[5].DataPropertyName = nameof(BoundTBM.Chainage);
            grid.Columns[6].DataPropertyName = nameof(BoundTBM.HtDiff);
            grid.Columns[7].DataPropertyName = nameof(BoundTBM.TransformedX);
            grid.Columns[8].DataPropertyName = nameof(BoundTBM.TransformedY);
            grid.Columns[9].DataPropertyName = nameof(BoundTBM.TransformedZ);
            grid.Columns[10].DataPropertyName = nameof(BoundTBM.ControlX);
            grid.Columns[11].DataPropertyName = nameof(BoundTBM.ControlY);
            grid.Columns[12].DataPropertyName = nameof(BoundTBM.ControlZ);
            grid.Columns[13].DataPropertyName = nameof(BoundTBM.ResidualX);
            grid.Columns[14].DataPropertyName = nameof(BoundTBM.ResidualY);
            grid.Columns[15].DataPropertyName = nameof(BoundTBM.ResidualZ);

            // Order matters here. The machine list must be filled before CreateFalseShape reads
            // machineList.SelectedIndex. The alignment combo is set last, to the no-alignment
            // entry, without firing its load handler.
            PopulateMachineList();
            CreateFalseShape();
            UpdateAlignmentString(Program.Language.NONE);
        }

        /// <summary>
        /// Clears the open data set and every view of it. A changed set first prompts the user.
        /// Cancel, or a Yes whose WriteData returns false, stops here and returns false, so callers
        /// such as Menu_Open do not go on; No drops the changes.
        /// </summary>
        private bool FileNew ()
        {
            if (ObsData != null && ObsData.DataChanged == true)
            {
                DialogResult DlgRes = MessageBox.Show(ObsData.FileName + " has changed. Do you want to save it?", "Save Data",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question );
                if (DlgRes == DialogResult.Cancel)
                {
                    return false;
                }
                if (DlgRes == DialogResult.Yes)
                {
                    // A failed save keeps the set and returns false, so nothing unsaved is
                    // discarded.
                    if (ObsData.WriteData("")==false)
                    {
                        return false;
                    }
                }
            }

            // Each piece of per-set state is replaced. The grid is then rebound to the new
            // SurveyData list; clearing DataSource first makes the grid drop its old binding.
            CommonPoints = new List<BoundTBM>();
            ObsData = new SurveySet();
            SurveyData = new TBMDTM();
            SurveyList.Text = "";
            PopulateSurveyList();
            MainTBM = new MachineGraphics();
            grid.DataSource = null;
            grid.DataSource = SurveyData.TransformationData;
            CreateFalseShape();
            shapePic.Invalidate();
            grid.Invalidate();
            return true;
        }

        /// <summary>
        /// Selects alignmentName in the alignment combo, adding it if it is absent. The selection
        /// handler is kept off for this change, so showing a name does not reload the alignment
        /// file.
        /// </summary>
        public void UpdateAlignmentString (string alignmentName)
        {
            // call the method reliantly on the form loaded
            if (InvokeRequired)
            {
                // Re-enters on the UI thread when called from another thread, because a WinForms
                // control may only be touched from the thread that created it.
                Invoke(new MethodInvoker(() => { UpdateAlignmentString(alignmentName); }));
                return;
            }

            // Detaching the handler first keeps the SelectedItem assignment below from loading the
            // alignment through ComboString_SelectedIndexChanged.
            stringList.SelectedIndexChanged -= ComboString_SelectedIndexChanged;
            if (!stringList.Items.Contains(alignmentName))
            { stringList.Items.Add(alignmentName); }

            stringList.SelectedIndexChanged -= ComboString_SelectedIndexChanged;

            if (!stringList.Items.Contains(alignmentName))
            { stringList.Items.Add(alignmentName); }

            stringList.SelectedItem = alignmentName;
            stringList.SelectedItem = alignmentName;

            stringList.SelectedIndexChanged += ComboString_SelectedIndexChanged;
            stringList.SelectedIndexChanged += ComboString_SelectedIndexChanged;

        }

        /// <summary>
        /// Loads the alignment chosen in the combo, hands it to Program.FileController, then
        /// re-matches the survey. A null or no-alignment choice clears the current alignment.
        /// Picking the alignment that is already loaded does nothing. Both of these return before
        /// MatchData.
        /// </summary>
        private void ComboString_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only events from a BELMETOComboBox are handled; any other sender is ignored.
            Controls.BELMETOComboBox parent = (sender as Controls.BELMETOComboBox);
            if (parent == null) { return; }

            object selectedObject = parent.SelectedItem;

            // user has changed the selected alignment
            if (selectedObject == null || selectedObject.ToString() == Program.Language.NONE)
            {
                Program.FileController.UpdateAlignment((BELMETO.Models.Alignment)null);
                return;
            }

            if (Program.FileController.CurrentAlignment != null && (Program.FileController.CurrentAlignment.StringName == selectedObject.ToString()))
            {
                return;
            }

            if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name == null)
            {
                return;
            }

            // Alignment files sit under the project at Alignment Strings\<name>\<name>.nst; an
            // alignment named A1 is read from Alignment Strings\A1\A1.nst.
            string selectedPath = Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                                    Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\" + selectedObject.ToString() + "\\" + selectedObject.ToString() + ".nst";

            // A missing file clears the current alignment instead of leaving the old one in place,
            // so the rest of the form stops using an alignment that is no longer selected.
            if (!System.IO.File.Exists(selectedPath))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Program.FileController.UpdateAlignment((BELMETO.Models.Alignment)null);
                return;
            }

            // create the selected alignment and call the method to load data into the program 
            try
            {
                // Any exception from LoadNST also clears the alignment, so a partly read alignment
                // is never handed on.
                BELMETO.Models.Alignment currentString = new BELMETO.Models.Alignment();
                currentString.LoadNST(selectedPath);
                Program.FileController.UpdateAlignment(currentString);
            }
            catch
            {
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Program.FileController.UpdateAlignment((BELMETO.Models.Alignment)null);
            }
            // Runs after a load and after a load failure, so the survey is re-matched against
            // whatever alignment FileController now holds.
            MatchData();
        }

        

        /// <summary>
        /// Rebuilds falseShape, the drawing outline that stands for the machine. It takes the
        /// shield radius and centre offsets of the machine chosen in machineList, or a fixed 2.85
        /// radius with a -2.1 centre offset when no machine sets are loaded or none is chosen.
        /// </summary>
        private void CreateFalseShape()
        {
            // create a false shape (that  used at design stage) that represents our TBM so we can display results

            falseShape = new Shape();

            // Indexes MachineCoordinateSets with machineList.SelectedIndex. This relies on
            // PopulateMachineList adding items in the same order; with none selected the fixed
            // outline is drawn.
            if (MachineSet != null && MachineSet.MachineCoordinateSets != null && MachineSet.MachineCoordinateSets.Count > 0 && machineList.SelectedIndex >= 0)
            {
                // The front and back arcs run from -r + 2.1 to r + 2.1, around a centre at height
                // 2.1; a shield radius of 3.0 spans -0.9 to 5.1.
                ShapeElement front = new ShapeElement();
                front.StartX = 0;
                front.StartY = -MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius + 2.1;
                front.EndX = 0;
                front.EndY = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius + 2.1;
                front.Radius = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius;

                ShapeElement back = new ShapeElement();
                back.StartX = 0;
                back.StartY = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius + 2.1;
                back.EndX = 0;
                back.EndY = -MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius + 2.1;
                back.Radius = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius;

                // The outline is placed from the chosen machine's own centre offsets, instead of
                // the fixed -2.1 used when no machine is chosen.
                falseShape.config.CenterOffsetX = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetX;
                falseShape.config.CenterOffsetY = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;

                ShapeElement RearWheel1 = new ShapeElement();
                ShapeElement RearWheel2 = new ShapeElement();
                CreateCircularShapeElements(2.0, ref RearWheel1, ref RearWheel2);

                ShapeElement FrontWheel1 = new ShapeElement();
                ShapeElement FrontWheel2 = new ShapeElement();
                CreateCircularShapeElements(1.0, ref FrontWheel1, ref FrontWheel2);

                // A reference circle sized from scaleBox. The text is read as a number, divided by
                // 1000 and doubled into a radius, so 50 gives 0.05 and a radius of 0.1 around
                // height 2.1. Text that does not parse leaves vardouble at 0, as TryParse sets it,
                // giving a zero radius.
                ShapeElement scaleobject1 = new ShapeElement();
                ShapeElement scaleobject2 = new ShapeElement();
                double vardouble = 0.05;
                var rslt = double.TryParse(scaleBox.Text, out vardouble);
                if (rslt == true)
                {
                    vardouble /= 1000;
                }
                CreateCircularShapeElements(vardouble * 2, ref scaleobject1, ref scaleobject2);

                falseShape.Elements.Add(scaleobject1);
                falseShape.Elements.Add(scaleobject2);

                falseShape.config.ApplyCant = 1;
            }
            else
            {
                // Fallback outline: a circle of radius 2.85 from two arcs, with the centre offset
                // 2.1 down.
                ShapeElement front = new ShapeElement();
                front.StartX = 0;
                front.StartY = -2.85;
                front.EndX = 0;
                front.EndY = 2.85;
                front.Radius = 2.85;

                ShapeElement back = new ShapeElement();
                back.StartX = 0;
                back.StartY = 2.85;
                back.EndX = 0;
                back.EndY = -2.85;
                back.Radius = 2.85;

                falseShape.Elements.Add(front);
                falseShape.Elements.Add(back);
                falseShape.config.CenterOffsetX = 0;
                falseShape.config.CenterOffsetY = -2.1;
            }

            // Repaints so the new outline shows at once.
            shapePic.Invalidate();
        }

        /// <summary>
        /// Rebuilds machineList from the machine file each time. It then reselects
        /// MachineSet.CurrentMachine by its ID if that ID is still listed. With no machines the
        /// list stays empty and nothing is selected.
        /// </summary>
        private void PopulateMachineList()
        {
            if (MachineSet != null)
            {
                machineList.Items.Clear();

                // Re-reading the file picks up changes saved in TBMEditor, which
                // MachineEditor_Click opens just before calling this.
                MachineSet.ReadFile();

                // An empty machine file stops before any selection, leaving no machine chosen, so
                // CreateFalseShape draws the fixed outline.
                if (MachineSet.MachineCoordinateSets.Count == 0) { return; }
                foreach (TBMControlPoints machine in MachineSet.MachineCoordinateSets)
                {
                    machineList.Items.Add(machine.TBMID);
                }

                if (MachineSet.CurrentMachine != "")
                {
                    int index = machineList.Items.IndexOf(MachineSet.CurrentMachine);
                    // IndexOf gives -1 for an ID no longer in the file, and that case leaves the
                    // selection as it is.
                    if (index >= 0 && index < machineList.Items.Count)
                    {
                        machineList.SelectedIndex = index;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs each point of the reading on show with the chosen machine's control point of the
        /// same ID, then refits through ReCalc and rebinds the grid. Paired points get their
        /// control coordinates and, where the alignment places them, chainage, offset and height
        /// difference. Unpaired ones get -999 control and residual entries in SurveyData and are
        /// left out of the fit.
        /// </summary>
        private void MatchData()
        {
            if (MachineSet == null || SurveyData == null) { return; }

            // CommonPoints is rebuilt from scratch, so pairs from an earlier reading or machine
            // never survive a rematch.
            CommonPoints = new List<BoundTBM>();
            BoundTBM objCommonPoints = new BoundTBM();

            // An empty reading skips the pairing and leaves CommonPoints empty, and ReCalc then
            // keeps the previous result labels.
            if (SurveyData.Points.Count > 0)
            {
                // Falls back to an empty Alignment object when FileController holds none.
                Alignment currentAlignment = new Alignment();
                if (Program.FileController.CurrentAlignment != null) { currentAlignment = Program.FileController.CurrentAlignment; }


                // get the machine set and find the control points
                MachineSet.CurrentMachine = machineList.Text;
                TBMControlPoints ControlPoints = new TBMControlPoints();

                // An empty machine list passes an empty ID to GetCurrentMachine.
                string currentMachine = "";
                if (machineList.Items.Count > 0)
                { currentMachine = machineList.Text; }

                // A machine with no control points (no template) leaves CommonPoints empty, and
                // ReCalc then skips the fit.
                ControlPoints = MachineSet.GetCurrentMachine(currentMachine);

                if (ControlPoints != null)
                {
                    int i = -1;

                    foreach (BELMETO.Models.DTMPoint point in SurveyData.Points)
                    {
                        i++;
                        BoundTBM newPoint = new BoundTBM();


                        // Pairing is by PointID through GetPoint; a null result means the machine
                        // has no control point of that ID.
                        DTMPoint item = ControlPoints.GetPoint(point.PointID);
                        if (item == null)
                        {
                            // -999 marks an unpaired point in the control and residual columns;
                            // the continue keeps it out of CommonPoints and so out of the fit.
                            item = new DTMPoint();
                            item.X = -999;
                            item.Y = -999;
                            item.Z = -999;
                            SurveyData.AddControl(point.PointID, -999, -999, -999);

                            SurveyData.AddResidual(point.PointID, -999, -999, -999);

                            continue;
                        }

                        // Arbitrary holds the surveyed coordinates and Origin the machine's
                        // control coordinates for the same point ID.
                        newPoint.PointID = point.PointID;
                        newPoint.ArbitraryX = point.X;
                        newPoint.ArbitraryY = point.Y;
                        newPoint.ArbitraryZ = point.Z;

                        newPoint.OriginX = item.X;
                        newPoint.OriginY = item.Y;
                        newPoint.OriginZ = item.Z;

                        SurveyData.AddControl(newPoint.PointID, newPoint.OriginX, newPoint.OriginY, newPoint.OriginZ);

                        CommonPoints.Add(newPoint);

                        if (currentAlignment != null)
                        {
                            AlignmentVector5 result = new AlignmentVector5();
                            Point2D testpoint = new Point2D(newPoint.ArbitraryX, newPoint.ArbitraryY);
                            // Chainage and offset come from the surveyed easting and northing; a
                            // point the alignment cannot place keeps its default chainage, offset
                            // and height difference.
                            bool success = currentAlignment.Horizontal.GetChainageAndOffset(testpoint, ref result);

                            if (success == true)
                            {
                                // Values are rounded to three decimals by formatting and parsing
                                // back; for example, 1234.56789 becomes 1234.568.
                                newPoint.Chainage = double.Parse(result.chainage.ToString("0.000"));
                                newPoint.Offset = double.Parse(result.offset.ToString("0.000"));
                                if (currentAlignment.Vertical != null)
                                {
                                    // When an alignment is loaded, ReCalc recomputes chainage,
                                    // offset and height difference for every pair it fits and
                                    // overwrites these values.
                                    newPoint.HtDiff = double.Parse((currentAlignment.Vertical.GradeLevel(newPoint.Chainage) - newPoint.ArbitraryZ).ToString("0.000"));
                                }
                            }
                        }

                    }
                }

            }

            // ReCalc runs even for an empty reading; with no pairs it leaves the result labels as
            // they were.
            ReCalc();
            // Rebinding shows the control and residual entries added to SurveyData above.
            grid.DataSource = SurveyData.TransformationData;
        }

        /// <summary>
        /// Pastes tab-separated clipboard text into the reading on show, starting at the current
        /// cell. It then rebuilds SurveyData from that reading and re-matches, so the pasted points
        /// take part in the fit.
        /// </summary>
        private void PasteIntoGrid()
        {

            int newrow = grid.DisplayedRowCount(true);

            // An empty grid has no current cell: the paste then starts at the first row and column.
            int currentrow = grid.CurrentCell?.RowIndex ?? 0;
            int columnind = grid.CurrentCell?.ColumnIndex ?? 0;

            // Get the text of the whole clipboard.
            string all_text = Clipboard.GetText();

            // Split it into lines.
            string[] lines = all_text.Split('\n');

            // The rows go into the reading on show (a new one when there is none), so they are
            // kept with the data set. Each line holds tab-separated values for the columns from
            // the current one on: point ID, easting, northing, level. Rows past the last point
            // are added; a line whose coordinates are not numbers is left out.
            if (ObsData.FileData.Count == 0)
            {
                ObsData.FileData.Add(new Readings { ReadingID = DateTime.Now.ToString("dddd, dd MMMM yyyy HH:mm:ss") });
                PopulateSurveyList();
            }
            // Clamps the list selection into FileData, so no selection (-1) uses the first
            // reading; with three readings, -1 gives 0 and 5 gives 2.
            int index = Math.Max(0, Math.Min(SurveyList.SelectedIndex, ObsData.FileData.Count - 1));
            IList<DTMPoint> points = ObsData.FileData[index].Data.Points;

            foreach (string line in lines)
            {
                // Rows copied from a spreadsheet end in \r\n; splitting on \n and trimming \r
                // leaves only the cell text. Pasting 12.5, 30.25 and 4.1, tab-separated, at column
                // 1 fills X, Y and Z of that row.
                string[] items = line.TrimEnd('\r').Split('\t');
                double[] values = new double[4];
                bool valid = line.Trim().Length > 0;
                // Only columns 0 to 3 are checked and written, and cells further right are
                // ignored. Column 0 is taken as text and the rest must parse as numbers. One bad
                // number drops the whole line without moving to the next row.
                for (int i = 0; valid && i < items.Length && columnind + i <= 3; i++)
                {
                    valid = columnind + i == 0 || double.TryParse(items[i].Trim(), out values[columnind + i]);
                }
                if (!valid) { continue; }

                // Rows past the end of the reading are appended as blank points at 0, 0, 0, so a
                // paste can lengthen the survey.
                if (currentrow >= points.Count) { points.Add(new DTMPoint(0, 0, 0) { PointID = "" }); }
                DTMPoint point = points[currentrow];
                for (int i = 0; i < items.Length && columnind + i <= 3; i++)
                {
                    switch (columnind + i)
                    {
                        case 0: point.PointID = items[i].Trim(); break;
                        case 1: point.X = values[1]; break;
                        case 2: point.Y = values[2]; break;
                        case 3: point.Z = values[3]; break;
                    }
                }
                currentrow++;
            }

            // Marking the set changed makes FileNew ask before discarding it. SurveyData is
            // rebuilt from the edited reading, so the grid and the fit see the pasted values.
            ObsData.DataChanged = true;
            SurveyData = new TBMDTM(ObsData.FileData[index].Data);
            MatchData();
        }

        /// <summary>
        /// Writes clipboard cells straight into grid cells from the current cell onward and colours
        /// each changed cell tomato. Rows stop at the grid's last row or at the first empty line,
        /// and columns stop at the grid's last column.
        /// </summary>
        private void PasteClipboard()
        {
            try
            {
                // split the clipboard text into a string array of lines
                string[] lines = Clipboard.GetText().Split('\n');

                if (SurveyData == null) { SurveyData = new TBMDTM(); }

                if (lines.Length > SurveyData.Points.Count)
                {
                    for (int i = 0; i < SurveyData.Points.Count; i++)
                    {
                        BELMETO.Models.DTMPoint newPoint = new BELMETO.Models.DTMPoint();
                        SurveyData.Points.Add(newPoint);
                    }
                }

                int i2 = 0;
                int startrow = grid.CurrentCell.RowIndex;
                int startcol = grid.CurrentCell.ColumnIndex;

                foreach (string row in lines)
                {
                    if (startrow >= grid.RowCount) { break; }
                    if (row.Length <= 0) { break; }

                    // split into columns
                    string[] items = row.Split('\t');

                    for (int i = 0; i < items.GetLength(0); i++)
                    {

                        if (startcol + i >= grid.ColumnCount) { break; }

                        DataGridViewCell dvCell = grid[startcol + i, startrow];

                        if (dvCell.ReadOnly == false)
                        {
                            if (dvCell.Value.ToString() != items[i])
                            {
                                // Convert.ChangeType turns the text into the cell's value type; a
                                // FormatException from it ends the paste with the message in the
                                // catch below.
                                dvCell.Value = Convert.ChangeType(items[i], dvCell.ValueType);
                                dvCell.Style.BackColor = System.Drawing.Color.Tomato;
                            }
                            else
                            {
                                i2++;
                            }
                        }
                    }
                    startrow += 1;
                    if (i2 > 0) { MessageBox.Show(string.Format("{0} updates failed due to read only column setting", i2)); }
                }
            }
            catch (FormatException)
            {
                MessageBox.Show("The data you pasted is in the wrong format for the cell");
            }
        }

        /// <summary>
        /// Fits the transformation from the pairs and fills every result label: residuals,
        /// transformed coordinates, rotations, scale and translations. It then fills the head and
        /// rear positions with their chainage, offset and deviation from the alignment. It needs an
        /// alignment and at least one pair, and otherwise returns with the labels unchanged.
        /// </summary>
        private void ReCalc()
        {

            Alignment currentAlignment = new Alignment();
            currentAlignment = Program.FileController.CurrentAlignment;
            if (currentAlignment == null) { return; }

            // get the machine set and find the control points
            TBMControlPoints ControlPoints = new TBMControlPoints();
            // With no machine named, ControlPoints stays a new TBMControlPoints, and
            // CentreOffsetY, StartChainage and TBMLength below take that object's values.
            if (machineList.Text != "")
            {
                ControlPoints = MachineSet.GetCurrentMachine(machineList.Text);
            }

            if (CommonPoints != null && CommonPoints.Count > 0)
            {
                ThisTransformation = new BursaWolfTransformation();

                foreach (BoundTBM point in CommonPoints)
                {
                    if (Program.FileController.CurrentAlignment != null)
                    {
                        AlignmentVector5 result = new AlignmentVector5();
                        Point2D testpoint = new Point2D(point.ArbitraryX, point.ArbitraryY);
                        bool success = currentAlignment.Horizontal.GetChainageAndOffset(testpoint, ref result);

                        if (success == true)
                        {
                            point.Chainage = double.Parse(result.chainage.ToString("0.000"));
                            point.Offset = double.Parse(result.offset.ToString("0.000"));
                            if (currentAlignment.Vertical != null)
                            {
                                // Surveyed level minus grade level, rounded to three decimals; a
                                // point at 43.125 on a grade of 43.100 gives 0.025.
                                point.HtDiff = double.Parse((point.ArbitraryZ - currentAlignment.Vertical.GradeLevel(point.Chainage)).ToString("0.000"));
                                double temp = currentAlignment.Vertical.GradeLevel(point.Chainage);
                            }
                        }

                        // From the machine's control point to its surveyed position, so the
                        // machine's origin transforms to the head position on site.
                        ThisTransformation.AddControlPoint(point.ControlX, point.ControlY, point.ControlZ,
                           point.ArbitraryX, point.ArbitraryY, point.ArbitraryZ);
                    }
                    else
                    {
                        ThisTransformation.AddControlPoint(point.ControlX, point.ControlY, point.ControlZ,
                             point.ArbitraryX, point.ArbitraryY, point.ArbitraryZ);

                    }
                }

                // The fit is computed once, after every pair has been added.
                ThisTransformation.InitialiseTransformation();

                // residuals
                int i = -1;
                foreach (BoundTBM point in CommonPoints)
                {
                    i++;
                    DTMPoint residual = new DTMPoint();
                    residual = ThisTransformation.GetControlResidual(i);

                    if (residual != null)
                    {
                        // Residuals keep four decimals; 0.00234567 becomes 0.0023.
                        point.ResidualX = double.Parse(residual.X.ToString("0.0000"));
                        point.ResidualY = double.Parse(residual.Y.ToString("0.0000"));
                        point.ResidualZ = double.Parse(residual.Z.ToString("0.0000"));

                        SurveyData.AddResidual(point.PointID, residual.X, residual.Y, residual.Z);
                    }
                }

                // calc the transformed coordinates
                foreach (BoundTBM point in CommonPoints)
                {
                    double newX = 0.0, newY = 0.0, newZ = 0.0;
                    // Each pair's offset, chainage and height difference are passed in that order
                    // as machine-frame coordinates. The head below uses 0, 0, 0 and the rear uses
                    // 0, minus the length, 0, so the second value runs along the machine.
                    ThisTransformation.TransformCoordinate(point.Offset, point.Chainage, point.HtDiff, ref newX, ref newY, ref newZ);
                    point.TransformedX = double.Parse(newX.ToString("0.000"));
                    point.TransformedY = double.Parse(newY.ToString("0.000"));
                    point.TransformedZ = double.Parse(newZ.ToString("0.000"));
                }

                // Pitch, roll and yaw show omega, phi and kappa times 1000 in mm/m, so an omega of
                // 0.0025 shows as 2.5 mm/m; the raw angles, scale and translations show to six
                // decimals below.
                PitchResultLabel.Text = (ThisTransformation.ResultOmega() * 1000).ToString("0.0") + " mm/m";
                RollResultLabel.Text = (ThisTransformation.ResultPhi() * 1000).ToString("0.0") + " mm/m";
                YawResultLabel.Text = (ThisTransformation.ResultKappa() * 1000).ToString("0.0") + " mm/m";
                ScaleResultLabel.Text = ThisTransformation.ResultScale().ToString("0.000000");

                OmegaResultLabel.Text = ThisTransformation.ResultOmega().ToString("0.000000");
                PhiResultLabel.Text = ThisTransformation.ResultPhi().ToString("0.000000");
                KappaResultLabel.Text = ThisTransformation.ResultKappa().ToString("0.000000");

                TXResultLabel.Text = ThisTransformation.ResultTranslationX().ToString("0.000000");
                TYResultLabel.Text = ThisTransformation.ResultTranslationY().ToString("0.000000");
                TZResultLabel.Text = ThisTransformation.ResultTranslationZ().ToString("0.000000");

                // transform head
                double headEasting = 0.0, headNorthing = 0.0, headHeight = 0.0;
                // The machine-frame origin is the head, so transforming 0, 0, 0 gives the head's
                // site easting, northing and level.
                ThisTransformation.TransformCoordinate(0, 0, 0, ref headEasting, ref headNorthing, ref headHeight);
                HeadEastLabel.Text = headEasting.ToString("0.000");
                HeadNorthLabel.Text = headNorthing.ToString("0.000");
                HeadLevelLabel.Text = headHeight.ToString("0.000");

                AlignmentVector5 result1 = new AlignmentVector5();
                // If the head cannot be placed on the alignment, the chainage, offset and
                // deviation labels keep their earlier text.
                if (currentAlignment.Horizontal.GetChainageAndOffset(new Point2D(headEasting, headNorthing), ref result1) == true)
                {
                    HeadCHLabel.Text = result1.chainage.ToString("0.000");
                    HeadOffsetLabel.Text = result1.offset.ToString("0.000");

                    // The tunnel centre's offset at this chainage comes from the machine's
                    // CentreOffsetY and the cant there. The horizontal deviation is the alignment
                    // offset minus its X, so an offset of 0.030 with no cant gives 0.030. The
                    // vertical deviation is the head level minus grade plus its Y, so a head at
                    // 43.125 over a grade of 45.200 with CentreOffsetY -2.1 gives 43.125 - 43.100
                    // = 0.025.
                    Point2D tunnelOffset = TunnelOffset(currentAlignment, result1.chainage, ControlPoints.CentreOffsetY);

                    FrontHzLabel.Text = (result1.offset - tunnelOffset.X).ToString("0.000");

                    double computedHeight = currentAlignment.Vertical.GradeLevel(result1.chainage) + tunnelOffset.Y;
                    // The head level is parsed back from its label, so the value used is the one
                    // already rounded to three decimals.
                    FrontVertLabel.Text = (double.Parse(HeadLevelLabel.Text) - computedHeight).ToString("0.000");
                }

                // Tunnel chainage is the head chainage less the machine's StartChainage, so
                // 1250.400 with a start of 1200.000 gives 50.400. It reads HeadCHLabel, so after a
                // failed lookup above it uses the earlier text.
                HeadTunnelCHLabel.Text = (double.Parse(HeadCHLabel.Text) - ControlPoints.StartChainage).ToString("0.000");

                // transform rear
                ThisTransformation.TransformCoordinate(0.0, -Math.Abs(ControlPoints.TBMLength), 0.0, ref headEasting, ref headNorthing, ref headHeight);

                RearLevelLabel.Text = headHeight.ToString("0.000");
                RearEastLabel.Text = headEasting.ToString("0.000");
                RearNorthLabel.Text = headNorthing.ToString("0.000");

                // Applies the same chainage, tunnel offset and deviation steps as for the head,
                // this time to the rear point.
                if (currentAlignment.Horizontal.GetChainageAndOffset(new Point2D(headEasting, headNorthing), ref result1) == true)
                {
                    RearChLabel.Text = result1.chainage.ToString("0.000");
                    RearOffsetLabel.Text = result1.offset.ToString("0.000");

                    Point2D tunnelOffset = TunnelOffset(currentAlignment, result1.chainage, ControlPoints.CentreOffsetY);

                    RearHzLabel.Text = (result1.offset - tunnelOffset.X).ToString("0.000");

                    double computedHeight = currentAlignment.Vertical.GradeLevel(result1.chainage) + tunnelOffset.Y;
                    RearVertLabel.Text = (double.Parse(RearLevelLabel.Text) - computedHeight).ToString("0.000");
                }

                RearTunnelChainageLabel.Text = (double.Parse(RearChLabel.Text) - ControlPoints.StartChainage).ToString("0.000");

                // Rebinds and repaints so the grid and the drawing show the new fit.
                grid.DataSource = null;
                grid.DataSource = SurveyData.TransformationData;
                grid.Invalidate();
                shapePic.Invalidate();
            }



        }

        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void grid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Ctrl+V pastes through PasteIntoGrid. Down on the last row appends a blank pair to
        /// CommonPoints and rebinds the grid.
        /// </summary>
        private void grid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                PasteIntoGrid();
                return;
            }

            if (e.KeyCode == Keys.Down)
            {
                if (CommonPoints == null) { return; }
                if (grid.CurrentCell != null)
                {
                    int currentrow = grid.CurrentCell.RowIndex;
                    int columnind = grid.CurrentCell.ColumnIndex;

                    // CommonPoints.Count - 1 is the last pair's row; on that row or beyond it, a
                    // new blank BoundTBM is appended.
                    if (currentrow >= CommonPoints.Count - 1)
                    {
                        BoundTBM histItem = new BoundTBM();
                        grid.DataSource = null;
                        CommonPoints.Add(histItem);
                        grid.DataSource = SurveyData.TransformationData;
                        grid.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the machine editor modally. After it closes, the outline and the machine list are
        /// rebuilt so that saved edits show.
        /// </summary>
        private void MachineEditor_Click(object sender, EventArgs e)
        {
            TBMEditor Editor = new TBMEditor();
            Editor.ShowDialog();

            CreateFalseShape();
            PopulateMachineList();
        }

        /// <summary>
        /// Imports one or more coordinate files chosen by the user. Each file whose ReadData
        /// succeeds is appended to ObsData as a new reading whose ID is the import time, so files
        /// read in the same second share an ID text. A cancelled dialog returns with nothing
        /// changed. Otherwise the survey list is rebuilt, the set is marked changed and the data is
        /// re-matched.
        /// </summary>
        private void OpenSurveyFiles ()
        {
            // initialise the open file dialog
            OpenFileDialog OS = new OpenFileDialog();
            OS.Multiselect = false;
            OS.Title = Program.Language["MB_0117"];

            if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
            {
                OS.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
            }
            OS.Filter = "Coordinate Files (*.gpf; *.pdf;) | *.gpf; *.pdf;";
            OS.Multiselect = true;

            DTM thisDTM = new DTM();

            if (OS.ShowDialog() == DialogResult.OK)
            {
                foreach (string sFile in OS.FileNames)
                {
                    TBMSurveyData importData = new TBMSurveyData();
                    importData.FileName = sFile;

                    if (importData.ReadData())
                    {
                        Readings newObsDP = new Readings();
                        newObsDP.ReadingID = DateTime.Now.ToString("dddd, dd MMMM yyyy HH:mm:ss");
                        newObsDP.Data.Points = importData.Coordinates.Points;
                        ObsData.FileData.Add(newObsDP);
                    }
                }
            }
            else { return; }

            PopulateSurveyList();

            int index = 0;
            if (SurveyList.Items.Count > 0 && ObsData != null)
            {
                index = SurveyList.SelectedIndex;
                if (index > 0 && index <= ObsData.FileData.Count)
                {
                    SurveyData = new TBMDTM(ObsData.FileData.ElementAt(index).Data);
                }
            }

            ObsData.DataChanged = true;
            MatchData();
        }



        /// <summary>
        /// Rebuilds SurveyList from ObsData.FileData in the same order, selects the first reading
        /// if there is one, and shows the data file name in the window title.
        /// </summary>
        private void PopulateSurveyList()
        {
            if (ObsData != null)
            {
                SurveyList.Items.Clear();
                foreach (Readings obs in ObsData.FileData)
                {
                    SurveyList.Items.Add(obs.ReadingID);
                }

                if (SurveyList.Items.Count > 0)
                { SurveyList.SelectedIndex = 0; }

                SurveyList.Invalidate();
                shapePic.Invalidate();
                this.Text = "TBMControl - " + ObsData.FileName;
            }
        }

        private void FileImport_Click(object sender, EventArgs e)
        {
            OpenSurveyFiles();
        }

        /// <summary>
        /// A new machine changes both the outline and the control points, so the shape and the
        /// pairing are both redone.
        /// </summary>
        private void machineList_SelectedIndexChanged(object sender, EventArgs e)
        {
            MachineSet.CurrentMachine = machineList.Text;
            CreateFalseShape();
            MatchData();
            shapePic.Invalidate();
            grid.Invalidate();
        }

        private void grid_EditModeChanged(object sender, EventArgs e)
        {
        }

        private void grid_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any committed cell edit recomputes the match and the fit. The row's ID and survey
        /// coordinates go into the reading on show first, as a paste does, so the fit and a saved
        /// data set use them.
        /// </summary>
        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Writes the edited row back only when a reading is selected and the row exists in
            // both the reading and the grid list. Rows past either end are not copied, but the
            // match still runs.
            int index = SurveyList.SelectedIndex;
            if (index >= 0 && index < ObsData.FileData.Count && e.RowIndex < ObsData.FileData[index].Data.Points.Count && e.RowIndex < SurveyData.TransformationData.Count)
            {
                BoundTBM row = SurveyData.TransformationData[e.RowIndex];
                DTMPoint point = ObsData.FileData[index].Data.Points[e.RowIndex];
                point.PointID = row.PointID;
                point.X = row.SurveyX;
                point.Y = row.SurveyY;
                point.Z = row.SurveyZ;
                ObsData.DataChanged = true;
                SurveyData = new TBMDTM(ObsData.FileData[index].Data);
            }
            MatchData();
        }

        /// <summary>
        /// Draws the report sheet: a header with logo and names, the machine outline with the
        /// survey points at the head chainage, the front and rear results, pitch, roll and yaw, and
        /// an arrow for the sign of each deviation. It draws nothing without pairs, and only the
        /// header without an alignment. Its numbers are parsed back from the labels that ReCalc
        /// filled.
        /// </summary>
        private void shapePic_Paint(object sender, PaintEventArgs e)
        {
            if (CommonPoints != null && CommonPoints.Count > 0)
            {

                double scale = 50;
                double.TryParse(scaleBox.Text, out scale);

                List<Point2D> SurveyPoints = new List<Point2D>();

                // The outline and the alignment details are taken at the head chainage, not at the
                // surveyed points.
                double AlignmentCH = double.Parse(HeadCHLabel.Text);
                ChainageLabel.Text = "Alignment details @ CH: " + AlignmentCH.ToString("0.000");
                double AlignmentLevel = 0.0;

                Alignment currentAlignment = new Alignment();
                if (Program.FileController.CurrentAlignment != null)
                {
                    currentAlignment = Program.FileController.CurrentAlignment;
                    // The level and cant shown in the labels are read at the head chainage.
                    AlignmentLevel = currentAlignment.Vertical.GradeLevel(AlignmentCH);
                    AlgLevelLabel.Text = AlignmentLevel.ToString("0.000");
                    AlgCantLabel.Text = currentAlignment.GetCantAtChainage(AlignmentCH).ToString("0.000");
                }

                // add transformed survey data to points to be drawn
                foreach (BoundTBM point in CommonPoints)
                {
                    AlignmentVector5 result = new AlignmentVector5();
                    currentAlignment.Horizontal.GetChainageAndOffset(point.ArbitraryX, point.ArbitraryY, ref result);
                    
                    // Each surveyed point is drawn at its own alignment offset plus the head
                    // offset, at its surveyed level.
                    Point2D MeasuredPoint = new Point2D();
                    MeasuredPoint.X = result.offset + double.Parse(HeadOffsetLabel.Text);
                    MeasuredPoint.Y = point.ArbitraryZ;
                    SurveyPoints.Add(MeasuredPoint);
                }

                //measured the Front Survey Target
                if (SurveyPoints.Count > 0)
                {
                    // The head itself is added as the last point, at the head offset and level.
                    Point2D HeadSurveyPoint = new Point2D();
                    HeadSurveyPoint.X = double.Parse(HeadOffsetLabel.Text);
                    HeadSurveyPoint.Y = double.Parse(HeadLevelLabel.Text);
                    SurveyPoints.Add(HeadSurveyPoint);
                }

                SolidBrush blackBrush = new SolidBrush(Color.Black);
                Pen blackPen = new Pen(blackBrush, 2);

                // Frame inset by BORDER_WIDTH, a header line at DRAWING_TOP, and a divider up the
                // middle of the header.
                e.Graphics.DrawRectangle(blackPen, BORDER_WIDTH, BORDER_WIDTH, shapePic.Width - BORDER_WIDTH - (BORDER_WIDTH /2), shapePic.Height - BORDER_WIDTH - (BORDER_WIDTH / 2));
                e.Graphics.DrawLine(blackPen, BORDER_WIDTH, DRAWING_TOP, shapePic.Width - BORDER_WIDTH, DRAWING_TOP);
                e.Graphics.DrawLine(blackPen, (shapePic.Width - BORDER_WIDTH) / 2, DRAWING_TOP, (shapePic.Width - BORDER_WIDTH) / 2, BORDER_WIDTH );

                Font drawFont = new Font("Arial", 18, FontStyle.Bold);
                e.Graphics.DrawString("Survey Systems", drawFont, blackBrush, new Point(76, 6));
                e.Graphics.DrawString("TBM Check", drawFont, blackBrush, new Point(76, 36));
                // The selected reading's ID is written in the right half of the header.
                e.Graphics.DrawString(SurveyList.Text, drawFont, blackBrush, new Point((BORDER_WIDTH + shapePic.Width) / 2 + 6, 6));
                drawFont.Dispose();

                Bitmap NRGLogo = new Bitmap(Properties.Resources.NRGLogotransparent);
                e.Graphics.DrawImage(NRGLogo, 16, 6, 60, 60);
                NRGLogo.Dispose();

                drawFont = new Font("Arial", 12, FontStyle.Bold);
                // The contract shown is the last folder of the project path; a path ending in
                // \Site shows Site.
                String[] path = (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name).Split(System.IO.Path.DirectorySeparatorChar);
                SizeF stringSize = e.Graphics.MeasureString("Contract: " + path.Last(), drawFont);

                e.Graphics.DrawString("Contract: " + path.Last(), drawFont, blackBrush, new Point(292, 12));
                double MinimumWidth = shapePic.Width - (292 + (int)stringSize.Width);

                // nothing more to draw without an alignment
                if (Program.FileController.CurrentAlignment == null) { return; }

                stringSize = e.Graphics.MeasureString("Alignnment: " + Program.FileController.CurrentAlignment.StringName, drawFont);

                e.Graphics.DrawString("Alignnment: " + Program.FileController.CurrentAlignment.StringName, drawFont, blackBrush, new Point(292, 36));
                if (shapePic.Width - (293 + (int)stringSize.Width) < MinimumWidth)
                { MinimumWidth = shapePic.Width - (293 + (int)stringSize.Width); }

                drawFont.Dispose();

                // The outline is placed for the alignment at the head chainage before drawing, and
                // CalcMachineGraphics supplies the head, rear and cross points drawn over it.
                Shape newShape = falseShape.GetTansformedShape(currentAlignment, AlignmentCH);

                MachineGraphics FrontRotatedPoints = CalcMachineGraphics();
                MainTBM = FrontRotatedPoints;

                newShape.DrawShape(e, shapePic, -1, true, false, SurveyPoints, null, MainTBM, 0.0, 0.0, 200, true);

                // resultbox
                drawFont = new Font("Arial", 14, FontStyle.Bold);
                Font labelFont = new Font("Arial", 20, FontStyle.Bold);
                // The front results stack at y 88, 118 and 148 beside the FRONT label, which is at
                // 118; the rear block is fixed from the bottom of the picture.
                int resultheight = 118;
                e.Graphics.DrawString("FRONT", labelFont, blackBrush, 10, resultheight);
                resultheight = resultheight - 30;
                e.Graphics.DrawString("CH: " + HeadCHLabel.Text, drawFont, blackBrush, 150, resultheight);

                resultheight = resultheight + 30;
                e.Graphics.DrawString("TCH: " + HeadTunnelCHLabel.Text, drawFont, blackBrush, 150, resultheight);

                resultheight = resultheight + 30;
                e.Graphics.DrawString("Alt: " + HeadLevelLabel.Text, drawFont, blackBrush, 150, resultheight);

                e.Graphics.DrawLine(blackPen, 4, 185, shapePic.Width - 4, 185);

                resultheight = shapePic.Height - 100;
                e.Graphics.DrawString("REAR", labelFont, blackBrush, 10, resultheight);
                e.Graphics.DrawString("CH: " + RearChLabel.Text, drawFont, blackBrush, 150, shapePic.Height - 120);
                e.Graphics.DrawString("TCH: " + RearTunnelChainageLabel.Text, drawFont, blackBrush, 150, shapePic.Height - 90);
                e.Graphics.DrawString("Alt: " + RearLevelLabel.Text, drawFont, blackBrush, 150, shapePic.Height - 60);

                e.Graphics.DrawLine(blackPen, 4, shapePic.Height - DRAWING_TOP-85, shapePic.Width - 4, shapePic.Height-DRAWING_TOP-85);

                labelFont.Dispose();

                // height of the drawing area below the header
                var PersentageY = (shapePic.Height - DRAWING_TOP);

                // create graphics showing design roll, pitch and yaw
                Bitmap NRGRoll = new Bitmap(Properties.Resources.Roll);
                // The icons sit at 40, 50 and 60 percent of the height below the header; a
                // 768-pixel picture leaves 700, giving rows at 280, 350 and 420.
                e.Graphics.DrawImage(NRGRoll, 16, (int)(PersentageY * 0.4) , 60, 60);
                NRGRoll.Dispose();
                e.Graphics.DrawString("Roll: "+ RollResultLabel.Text, drawFont, blackBrush, 76, (int)(PersentageY * 0.4)+24);

                Bitmap NRGPitch = new Bitmap(Properties.Resources.Pitch);
                e.Graphics.DrawImage(NRGPitch, 16, (int)(PersentageY * 0.5), 60, 60);
                NRGPitch.Dispose();
                e.Graphics.DrawString("Pitch: " + PitchResultLabel.Text, drawFont, blackBrush, 76, (int)(PersentageY * 0.5) + 24);

                Bitmap NRGYaw = new Bitmap(Properties.Resources.Yaw);
                e.Graphics.DrawImage(NRGYaw, 16, (int)(PersentageY * 0.6), 60, 60);
                NRGYaw.Dispose();
                e.Graphics.DrawString("Yaw: " + YawResultLabel.Text, drawFont, blackBrush, 76, (int)(PersentageY * 0.6) + 24);

                e.Graphics.DrawString("Hz Deviation: " + RearHzLabel.Text, drawFont, blackBrush, shapePic.Width / 2, shapePic.Height - 155 + 24);
                e.Graphics.DrawString("Vert Deviation: " + RearVertLabel.Text, drawFont, blackBrush, shapePic.Width / 2, shapePic.Height - 95 + 24);

                e.Graphics.DrawString("Hz Deviation: " + FrontHzLabel.Text, drawFont, blackBrush, shapePic.Width / 2, 142);
                e.Graphics.DrawString("Vert Deviation: " + FrontVertLabel.Text, drawFont, blackBrush, shapePic.Width / 2, 102);

                // directional arrows
                Bitmap Down = new Bitmap(Properties.Resources.TBMDown);
                Bitmap Up = new Bitmap(Properties.Resources.TBMUp);
                Bitmap Right = new Bitmap(Properties.Resources.TBMRight);
                Bitmap Left = new Bitmap(Properties.Resources.TBMLeft);

                // print + / - crosshair indicators
                if (double.Parse(RearVertLabel.Text) >= 0)
                {
                    // A deviation of zero or more shows the down arrow and a negative one the up
                    // arrow. Horizontally, zero or more shows left and negative shows right. Rear
                    // arrows sit near the bottom and front arrows near the top.
                    e.Graphics.DrawImage(Down, shapePic.Width / 2 - 60, shapePic.Height - 90, 50, 50);
                }
                else
                {
                    e.Graphics.DrawImage(Up, shapePic.Width / 2 - 60, shapePic.Height - 90, 50, 50);
                }
                if (double.Parse(RearHzLabel.Text) >= 0)
                {
                    e.Graphics.DrawImage(Left, shapePic.Width / 2 - 60, shapePic.Height - 140, 50, 50);
                }
                else
                {
                    e.Graphics.DrawImage(Right, shapePic.Width / 2 - 60, shapePic.Height - 140, 50, 50);
                }
                if (double.Parse(FrontVertLabel.Text) >= 0)
                {
                    e.Graphics.DrawImage(Down, shapePic.Width / 2 - 60, 78, 50, 50);
                }
                else
                {
                    e.Graphics.DrawImage(Up, shapePic.Width / 2 - 60, 78, 50, 50);
                }
                if (double.Parse(FrontHzLabel.Text) >= 0)
                {
                    e.Graphics.DrawImage(Left, shapePic.Width / 2 - 60, 128, 50, 50);
                }
                else
                {
                    e.Graphics.DrawImage(Right, shapePic.Width / 2 - 60, 128, 50, 50);
                }

                // Divider at three quarters of the width, between the front and rear result lines.
                e.Graphics.DrawLine(blackPen, shapePic.Width - (shapePic.Width / 4), 185, shapePic.Width - (shapePic.Width / 4), shapePic.Height - DRAWING_TOP - 85);

                Down.Dispose();
                Up.Dispose();
                Right.Dispose();
                Left.Dispose();

                blackBrush.Dispose();
                blackPen.Dispose();
                drawFont.Dispose();
            }
        }

        /// <summary>
        /// Returns the largest of 0.05 and the absolute front and rear horizontal and vertical
        /// deviations, passed to Vector.RoundUpToNearest with a step of 0.05. The 0.05 entry is a
        /// floor. With deviations 0.012, -0.080, 0.030 and 0.004, the largest is 0.080.
        /// </summary>
        private double CalcScaleRadius()
        {
            double tmpScale = 0.0;

            double[] input = new double[5] { 0.05f, Math.Abs(double.Parse(FrontHzLabel.Text)), Math.Abs(double.Parse(RearHzLabel.Text)), Math.Abs(double.Parse(FrontVertLabel.Text)), Math.Abs(double.Parse(RearVertLabel.Text)) };
            for (int i = 0; i < 5; i++)
            {
                if (input[i] > tmpScale)
                {
                    tmpScale = input[i];
                }
            }
            return Vector.RoundUpToNearest(tmpScale, 0.05);
        }

        /// <summary>
        /// Gives the tunnel centre's offset from the alignment at chainage ch. Without cant it is
        /// (0, yOffset). With cant, yOffset is tilted by the cant angle and half the cant is added
        /// to the height. For cant 0.15 and yOffset -2.1 the angle is about 0.0997, giving X about
        /// -0.210 and Y about -2.0896 + 0.075 = -2.015.
        /// </summary>
        private Point2D TunnelOffset(Alignment alg, double ch, double yOffset)
        {
            double cant = alg.GetCantAtChainage(ch);
            if (cant != 0)
            {
                Point2D point = new Point2D(0.0, 0.0);
                double tAngle = CantToAngle(cant);
                point.X = Math.Tan(tAngle) * yOffset;
                point.Y = Math.Cos(tAngle) * yOffset + Math.Abs(cant) / 2;
                return point;
            }
            else
            {
                return new Point2D(0.0, yOffset);
            }
        }

        /// <summary>
        /// Returns the angle in radians whose sine is Cant over Gauge; 0.15 over the default 1.507
        /// gives about 0.0997. A cant larger than the gauge makes Math.Asin return NaN.
        /// </summary>
        private double CantToAngle(double Cant, double Gauge = 1.507)
        {
            return Math.Asin(Cant / (Gauge));
        }


        /// <summary>
        /// Builds the head, rear and cross-hair points drawn over the outline, in offset and level
        /// units, and returns null without an alignment. The rear sits at its horizontal deviation
        /// plus the rear offset less yaw/1000. Its height is head level plus pitch/1000 times the
        /// machine length, so a pitch of 5 and a length of 10 raise it 0.05. Top and bottom sit on
        /// the rear X, 0.04 above and below it, and left and right sit 0.04 either side, tilted by
        /// roll/1000.
        /// </summary>
        private MachineGraphics CalcMachineGraphics()
        {
            Alignment alg = null;
            if (Program.FileController.CurrentAlignment != null)
            {
                alg = Program.FileController.CurrentAlignment;
            }

            if (alg == null) { return null; }

            double jCant = 0.0;
            if (alg != null)
            {
                // A head chainage of exactly 0 leaves the cant correction at 0; otherwise it is
                // minus half the cant there, so a cant of 0.15 gives -0.075.
                if (double.Parse(HeadCHLabel.Text) != 0.0)
                {

                    double jChainage = 0.0;
                    if (double.TryParse(HeadCHLabel.Text, out jChainage) == true)
                    {
                        jCant = -alg.GetCantAtChainage(jChainage) / 2;
                    }
                }
            }

            TBMControlPoints ControlPoints = new TBMControlPoints();
            string currentMachine = "";
            if (machineList.Items.Count > 0)
            { currentMachine = machineList.Text; }

            ControlPoints = MachineSet.GetCurrentMachine(currentMachine);

            if (alg != null)
            {
                MachineGraphics machineVectors = new MachineGraphics();

                // main 2 points line
                double PointLength = 0.04;
                // The head point is its horizontal deviation plus the head offset, at the head
                // level plus the cant correction.
                machineVectors.FrontVector.X = double.Parse(FrontHzLabel.Text) + double.Parse(HeadOffsetLabel.Text);
                machineVectors.FrontVector.Y = double.Parse(HeadLevelLabel.Text) + jCant;
                machineVectors.RearVector.X = double.Parse(RearHzLabel.Text) + double.Parse(RearOffsetLabel.Text) - ThisTransformation.ResultYaw / 1000;
                machineVectors.RearVector.Y = double.Parse(HeadLevelLabel.Text) + jCant + (ThisTransformation.ResultPitch / 1000) * ControlPoints.TBMLength;

                machineVectors.TopVector.X = machineVectors.RearVector.X + PointLength;
                machineVectors.BottomVector.X = machineVectors.RearVector.X;
                machineVectors.TopVector.Y = machineVectors.RearVector.Y + PointLength;
                machineVectors.TopVector.X = machineVectors.RearVector.X;
                machineVectors.BottomVector.Y = machineVectors.RearVector.Y - PointLength;

                machineVectors.LeftVector.X = machineVectors.RearVector.X - PointLength;
                machineVectors.RightVector.X = machineVectors.RearVector.X + PointLength;

                machineVectors.RightVector.Y = machineVectors.RearVector.Y + ThisTransformation.ResultRoll / 1000;
                machineVectors.LeftVector.Y = machineVectors.RearVector.Y - ThisTransformation.ResultRoll / 1000;

                return machineVectors;

            }

            return null;

        }


        /// <summary>
        /// Averages the chainage of the pairs, using 0 when the sum or the count is zero. The label
        /// text and the returned value, however, end as the head chainage parsed from HeadCHLabel.
        /// </summary>
        private double MeanChainage()
        {
            double sumOfCH = 0.0;
            int totalPoints = 0;
            double meanCH = 0.0;
            double minCH = Double.PositiveInfinity;


            foreach (BoundTBM point in CommonPoints)
            {
                totalPoints += 1;
                sumOfCH += point.Chainage;
                if (point.Chainage < minCH)
                {
                    minCH = point.Chainage;
                }
            }
            if (sumOfCH != 0 && totalPoints != 0)
            {
                meanCH = sumOfCH / totalPoints;
            }
            else
            {
                meanCH = 0.0;
            }
            ChainageLabel.Text = "Alignment Details @ Ch: " + meanCH.ToString("0.000");

            // use the front cutting edge as the CH
            double FrontCH = double.Parse(HeadCHLabel.Text);
            ChainageLabel.Text = "Alignment Details @ Ch: " + FrontCH.ToString("0.000");

            return FrontCH;
        }
  

        private void label19_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills two arcs of the given radius that together form a circle centred at (0, 2.1): the
        /// first runs from 2.1 - r up to 2.1 + r and the second runs back down. A radius of 0.1
        /// spans 2.0 to 2.2.
        /// </summary>
        private void CreateCircularShapeElements(double radius, ref ShapeElement Element1, ref ShapeElement Element2)
        {
            Element1 = new ShapeElement();
            Element1.StartX = 0;
            Element1.EndX = 0;
            Element1.StartY = -radius + 2.1;
            Element1.EndY = radius + 2.1;
            Element1.Radius = radius;

            Element2 = new ShapeElement();
            Element2.StartX = 0;
            Element2.EndX = 0;
            Element2.StartY = radius + 2.1;
            Element2.EndY = -radius + 2.1;
            Element2.Radius = radius;
        }

        private void previewPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Imports files, then loads whichever reading the list now has selected.
        /// </summary>
        private void AddSurveyButton_Click(object sender, EventArgs e)
        {
            OpenSurveyFiles();
            SurveyList_Click(sender, e);
        }

        /// <summary>
        /// Loads the selected reading into SurveyData and re-matches; an index past FileData is
        /// ignored. DoEvents lets the pending repaint run before returning.
        /// </summary>
        private void SurveyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SurveyList.SelectedIndex < 0) { return; }
            if (SurveyList.SelectedIndex < ObsData.FileData.Count)
            {
                int index = SurveyList.SelectedIndex;
                SurveyData = new TBMDTM(ObsData.FileData.ElementAt(index).Data);
                MatchData();
                Application.DoEvents();
            }
        }

        private void SurveyList_Click(object sender, EventArgs e)
        {
            if (SurveyList.SelectedIndex < 0) { return; }
            if (SurveyList.SelectedIndex < ObsData.FileData.Count)
            {
                int index = SurveyList.SelectedIndex;
                SurveyData = new TBMDTM(ObsData.FileData.ElementAt(index).Data);
                MatchData();
            }
        }

        /// <summary>
        /// Steps to the previous reading, wrapping from the first to the last; with four readings,
        /// index 0 goes to 3.
        /// </summary>
        private void LastButton_Click(object sender, EventArgs e)
        {
            if (SurveyList.Items.Count <= 0)
            {
                SurveyList.SelectedIndex = SurveyList.Items.Count - 1;
            }

            int numRow = SurveyList.SelectedIndex - 1;

            if (numRow < 0) { numRow = SurveyList.Items.Count - 1; }
            SurveyList.SelectedIndex = numRow;
        }

        /// <summary>
        /// Steps to the next reading, wrapping from the last back to 0; it does nothing when the
        /// list is empty.
        /// </summary>
        private void nextButton_Click(object sender, EventArgs e)
        {
            if (SurveyList.Items.Count <= 0) { return; }
            int numRow = SurveyList.SelectedIndex + 1;

            if (numRow >= SurveyList.Items.Count) { numRow = 0; }
            SurveyList.SelectedIndex = numRow;
        }

        /// <summary>
        /// Copies the drawing to the clipboard and builds a one-page PDF. The page holds the
        /// drawing scaled to the page width, a table of the grid's visible columns for each pair,
        /// and the rear and front positions and deviations. It then asks where to save the file and
        /// opens it.
        /// </summary>
        private void nrgButton1_Click(object sender, EventArgs e)
        {
            if (CommonPoints == null) { return; }

            // get the image of the diagram and export it
            System.Drawing.Bitmap result = GetImage();
            Clipboard.SetImage(result);

            PdfSharp.Pdf.PdfDocument PdfCreate = new PdfSharp.Pdf.PdfDocument();
            PdfCreate.Info.Title = "Created by Survey Suite";

            // build a page
            PdfSharp.Pdf.PdfPage ThisPage;
            ThisPage = PdfCreate.AddPage(); // new initialises ThisPage

            // create an drawing object
            PdfSharp.Drawing.XGraphics ThisGraphic;
            ThisGraphic = PdfSharp.Drawing.XGraphics.FromPdfPage(ThisPage); // new initialises ThisGrahic

            // Pixels per page unit, chosen so the drawing spans the page less its borders; a
            // 1190-pixel picture on a 595-wide page gives 2, so it is drawn 587 wide.
            double DrawingScale = shapePic.Width / (double)ThisPage.Width;

            ThisGraphic.DrawImage(result, BORDER_WIDTH, BORDER_WIDTH, shapePic.Width / DrawingScale - BORDER_WIDTH*2, shapePic.Height / DrawingScale - BORDER_WIDTH * 2);

            Pen m = new Pen(System.Drawing.Color.Black);

            double linepos = shapePic.Height / DrawingScale + 20;

            // font for the column header..
            System.Drawing.Font drawFont = new System.Drawing.Font("Arial", 8);
            System.Drawing.Font headFont = new System.Drawing.Font("Arial", 9, FontStyle.Bold);

            // calc the widthe required
            float ColumnWidthEx = ((float)ThisPage.Width / 10) - 6;
            // Rows are spaced at half the on-screen height of grid row 1.
            var rowHeight = (float)grid.GetRowDisplayRectangle(1, false).Height/2;

            int rowlength = CommonPoints.Count;
            int columnlength = grid.DisplayedColumnCount(false);
            int posy = (int)linepos;

            ThisGraphic.DrawString("Survey Data Comparisons", headFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width / 2, posy, PdfSharp.Drawing.XStringFormat.Center);
            posy += 20;


            // print out the cell contents
            for (int x = 0; x < rowlength; x++)
            {
                int PosX = 20;
                DataGridViewRow row = grid.Rows[x];


                // Column headers are drawn once, above the first row.
                if (x == 0)
                {
                    // paint the column headers
                    for (int y = 0; y < grid.Columns.Count; y++)
                    {
                        if (grid.Columns[y].Visible == true)
                        {
                            ThisGraphic.DrawString(grid.Columns[y].HeaderText, headFont, PdfSharp.Drawing.XBrushes.Black, PosX, posy);
                            PosX += (int)ColumnWidthEx;
                        }
                    }
                    posy += 20;
                    PosX = 20;
                }

                foreach (DataGridViewCell Cell in row.Cells)
                {
                    // Only the cells of visible columns, so each value sits under its header.
                    if (Cell != null && Cell.OwningColumn.Visible)
                    {
                        if (Cell.Value != null)
                        {
                            // get the string from the gridcell..

                            string cellText = Cell.Value.ToString();

                            ThisGraphic.DrawString(cellText, drawFont, PdfSharp.Drawing.XBrushes.Black, PosX, posy);
                            PosX += (int)ColumnWidthEx;
                        }
                    }
                }
                posy += (int)rowHeight;
            }
            result.Dispose();

            // Draws an outer frame round the page and a second box from the end of the table to
            // the bottom, which holds the position block below.
            ThisGraphic.DrawRectangle(m, BORDER_WIDTH, BORDER_WIDTH, (double)ThisPage.Width-(BORDER_WIDTH*2), (double)ThisPage.Height-(BORDER_WIDTH*2));
            ThisGraphic.DrawRectangle(m, BORDER_WIDTH, (double)posy, (double)ThisPage.Width - (BORDER_WIDTH * 2), ThisPage.Height - (double)posy - (BORDER_WIDTH*2));

            // survey position
            posy += 20;
            // Rear values run down the left at x 50 and front values down the right, 150 in from
            // the edge, in 10-unit steps.
            ThisGraphic.DrawString("Position / Deviation", headFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width / 2, posy, PdfSharp.Drawing.XStringFormat.Center);
            posy += 20;

            ThisGraphic.DrawString("Rear", headFont, PdfSharp.Drawing.XBrushes.Black, 50, posy, PdfSharp.Drawing.XStringFormat.TopLeft);
            ThisGraphic.DrawString("Front", headFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width - 150, posy, PdfSharp.Drawing.XStringFormat.TopLeft);

            posy += 10;
            ThisGraphic.DrawString("Chainage: " + RearChLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, 50, posy, PdfSharp.Drawing.XStringFormat.TopLeft);
            ThisGraphic.DrawString("Chainage: " + HeadCHLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width - 150, posy, PdfSharp.Drawing.XStringFormat.TopLeft);

            posy += 10;
            ThisGraphic.DrawString("Alignment Offset: " + RearOffsetLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, 50, posy, PdfSharp.Drawing.XStringFormat.TopLeft);
            ThisGraphic.DrawString("Alignment Offset: " + HeadOffsetLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width - 150, posy, PdfSharp.Drawing.XStringFormat.TopLeft);

            posy += 10;
            ThisGraphic.DrawString("Easting: " + RearEastLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, 50, posy, PdfSharp.Drawing.XStringFormat.TopLeft);
            ThisGraphic.DrawString("Easting: " + HeadEastLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width - 150, posy, PdfSharp.Drawing.XStringFormat.TopLeft);

            posy += 10;
            ThisGraphic.DrawString("Northing: " + RearNorthLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, 50, posy, PdfSharp.Drawing.XStringFormat.TopLeft);
            ThisGraphic.DrawString("Northing: " + HeadNorthLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width - 150, posy, PdfSharp.Drawing.XStringFormat.TopLeft);

            posy += 10;
            ThisGraphic.DrawString("Level: " + RearLevelLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, 50, posy, PdfSharp.Drawing.XStringFormat.TopLeft);
            ThisGraphic.DrawString("Level: " + HeadLevelLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width - 150, posy, PdfSharp.Drawing.XStringFormat.TopLeft);

            // deviation
            posy += 10;
            ThisGraphic.DrawString("Hz Deviation: " + RearHzLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, 50, posy, PdfSharp.Drawing.XStringFormat.TopLeft);
            ThisGraphic.DrawString("Hz Deviation: " + FrontHzLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width - 150, posy, PdfSharp.Drawing.XStringFormat.TopLeft);

            posy += 10;
            ThisGraphic.DrawString("Vert Deviation: " + RearVertLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, 50, posy, PdfSharp.Drawing.XStringFormat.TopLeft);
            ThisGraphic.DrawString("Vert Deviation: " + FrontVertLabel.Text, drawFont, PdfSharp.Drawing.XBrushes.Black, ThisPage.Width - 150, posy, PdfSharp.Drawing.XStringFormat.TopLeft);
            drawFont.Dispose();

            System.Windows.Forms.SaveFileDialog fs = new System.Windows.Forms.SaveFileDialog();
            fs.Title = "Save PDF";
            fs.InitialDirectory = ApplicationSettings.Window.ExportPath;
            fs.Filter = "Portable Data File (*.PDF) | *.pdf";
            fs.ShowDialog();
            string currentName = fs.FileName;
            // A dialog closed without a file name ends the export here, before anything is saved.
            if (currentName == "") { return; }
            PdfCreate.Save(currentName);
            // The desktop's opener shows the saved file; with no opener, the file stays as it is.
            try
            {
                if (currentName != "" && currentName != null)
                { Views.ViewContainer.OpenFolder(currentName); }
            }
            catch (System.ComponentModel.Win32Exception) { }

        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void RearNorthLabel_Click(object sender, EventArgs e)
        {

        }

        private void RearEastLabel_Click(object sender, EventArgs e)
        {

        }

        private void RearOffsetLabel_Click(object sender, EventArgs e)
        {

        }

        private void HeadLevelLabel_Click(object sender, EventArgs e)
        {

        }

        private void HeadNorthLabel_Click(object sender, EventArgs e)
        {

        }

        private void HeadEastLabel_Click(object sender, EventArgs e)
        {

        }

        private void label12_Click(object sender, EventArgs e)
        {

        }

        private void label16_Click(object sender, EventArgs e)
        {

        }

        private void HeadOffsetLabel_Click(object sender, EventArgs e)
        {

        }

        private void RearLevelLabel_Click(object sender, EventArgs e)
        {

        }

        private void printPreview_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reloads the reading at SurveyList's index, re-matches and repaints; DoEvents lets that
        /// paint run straight away.
        /// </summary>
        private void stringList_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = SurveyList.SelectedIndex;
            if (index < 0) { return; }

            SurveyData = new TBMDTM(ObsData.FileData.ElementAt(index).Data);

            MatchData();
            shapePic.Invalidate();
            Application.DoEvents();
        }

        private void stringList_DropDown(object sender, EventArgs e)
        {
            GetAlignments(sender as Controls.BELMETOComboBox);
        }

        /// <summary>
        /// Refills the alignment combo from the project's Alignment Strings folder, with a first
        /// entry built from language text MW_0056 in angle brackets and upper case. The earlier
        /// choice is kept; if it is no longer on disk, it is inserted at index 1 so it stays
        /// selected. The selection handler is off meanwhile, so refilling loads no alignment, and
        /// the main window shows a wait cursor.
        /// </summary>
        internal virtual void GetAlignments(Controls.BELMETOComboBox alignmentComboBox)
        {
            Program.MainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            alignmentComboBox.SelectedIndexChanged -= ComboString_SelectedIndexChanged;
            object selectedString = alignmentComboBox.SelectedItem;
            List<string> alignmentList = BELMETO.Models.Helpers.GetAlignmentList(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\");

            alignmentComboBox.Items.Clear();
            alignmentComboBox.Items.Add("<" + Program.Language["MW_0056"].ToUpper() + ">");

            foreach (var item in alignmentList)
            {
                alignmentComboBox.Items.Add(item);
            }

            if (selectedString == null)
            {
                // With nothing chosen before, the first, no-alignment entry is selected.
                alignmentComboBox.SelectedItem = alignmentComboBox.Items[0];
            }
            else
            {
                if (!alignmentComboBox.Items.Contains(selectedString))
                {
                  alignmentComboBox.Items.Insert(1, selectedString);
                  alignmentComboBox.SelectedItem = selectedString;
                }
                else
                {
                  alignmentComboBox.SelectedItem = selectedString;
                }

            }

            // Reattached only after the selection has been restored, so restoring it does not
            // reload the alignment.
            alignmentComboBox.SelectedIndexChanged += ComboString_SelectedIndexChanged;

            Program.MainForm.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void Menu_New_Click(object sender, EventArgs e)
        {
            FileNew();
        }

        /// <summary>
        /// Opens a set only after FileNew has cleared the old one, so cancelling the save prompt
        /// also cancels the open.
        /// </summary>
        private void Menu_Open_Click(object sender, EventArgs e)
        {
            if (FileNew() == false) { return; }
            ObsData.ReadData("");
            PopulateSurveyList();
        }

        /// <summary>
        /// Asks for a .tmd file name and writes the whole set there through WriteData.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ObsData != null)
            {
                // initialise the save file dialog
                SaveFileDialog SaveOB = new SaveFileDialog();
                SaveOB.Title = "Save observation data";
                SaveOB.InitialDirectory = ApplicationSettings.Window.ExportPath;
                SaveOB.Filter = "TBM Monitoring Data (*.TMD) | *.tmd";
                // A cancelled dialog writes nothing, not even the file already open.
                if (SaveOB.ShowDialog() != DialogResult.OK) { return; }

                string currentName = SaveOB.FileName;
                ObsData.WriteData(currentName);
            }
        }

        /// <summary>
        /// Writes the set through ObsData.WriteData, as FileNew does when the user chooses to save.
        /// </summary>
        private void Menu_Save_Click(object sender, EventArgs e)
        {
            if (ObsData != null)
            {
                ObsData.WriteData("");
            }
        }

        private void stringList_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closing the alignment drop-down reloads the reading on show, re-matches and repaints.
        /// </summary>
        private void stringList_DropDownClosed(object sender, EventArgs e)
        {
            int index = SurveyList.SelectedIndex;
            if (index < 0) { return; }

            SurveyData = new TBMDTM(ObsData.FileData.ElementAt(index).Data);

            MatchData();
            Application.DoEvents();
            shapePic.Invalidate();
        }

        /// <summary>
        /// Only text that parses as a number rebuilds the outline's reference circle and
        /// re-matches, so partial input such as a lone minus sign is ignored until it parses.
        /// </summary>
        private void scaleBox_TextChanged(object sender, EventArgs e)
        {
            double vardouble = 0.0;
            var rslt = double.TryParse(scaleBox.Text, out vardouble);
            if (rslt == false) { return; }
            CreateFalseShape();
            MatchData();
        }

        /// <summary>
        /// Copies shapePic's pixels from the form's device context into a new bitmap with BitBlt.
        /// shapePic's form-relative position is used as a negative destination offset, so the
        /// control's corner lands at 0, 0; at (200, 30) the form is drawn from (-200, -30). Both
        /// device contexts are released before the bitmap is returned, and nrgButton1_Click
        /// disposes it after use.
        /// </summary>
        public Bitmap GetImage()
        {
            Graphics controlgraphics = this.CreateGraphics();
            Size controlsize = shapePic.Size;
            Bitmap controlimage = new Bitmap(controlsize.Width, controlsize.Height, controlgraphics);
            Graphics inmemorygraphics = Graphics.FromImage(controlimage);
            IntPtr dc1 = controlgraphics.GetHdc();

            IntPtr dc2 = inmemorygraphics.GetHdc();

            Rectangle ControlParent = shapePic.ClientRectangle;
            System.Drawing.Point createPoint = this.PointToScreen(shapePic.Location);
            System.Drawing.Point RelP = BELMETO.Models.Helpers.RelativeToForm(shapePic);
            BitBlt(dc2, -RelP.X, -RelP.Y, shapePic.Width + RelP.X, shapePic.Height + RelP.Y, dc1, 0, 0, 13369376);
            controlgraphics.ReleaseHdc(dc1);
            inmemorygraphics.ReleaseHdc(dc2);

            return controlimage;
        }
    }
}
