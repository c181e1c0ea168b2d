/*
 * Hosts a point cloud workspace: an original scene and a selection scene in tabs, a cross-section
 * control, a collapsible cross-section panel, a property grid and toolbars of toggle buttons that
 * each pick an interaction mode. The constructor builds the designer controls and localises their
 * text; Initialize must then run once to wire the scenes, restore splitter positions, start in
 * PickPointMode, hook up the buttons through SetupMenu and offer a restore from a backup file.
 * Keys go to at most one of three mode slots, in the order control, movement, interface. Closing
 * an interface mode removes its help panel, falls back to PickPointMode and clears the closed
 * mode's button through CheckModeButton.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BELMETO;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Modes;
using BELRORO.Properties;
using BELRORO.ShapeClasses;
using OpenTK;
using SharpGL;
using Font = System.Drawing.Font;
using BELMETO.Models;
using Point2 = System.Drawing.Point;

namespace BELRORO.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel,
        ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        /// <summary>
        /// The active tool for clicks and keys. Initialize and CloseCurrentInterfaceMode set it to
        /// a PickPointMode, so after Initialize it is only null if something outside this class
        /// clears it.
        /// </summary>
        public InterfaceMode CurrentInterfaceMode { get; set; }

        /// <summary>
        /// Null when no movement mode is running. When set, it gets key events before the interface
        /// mode, and CloseCurrentInterfaceMode shows its help text instead of the interface mode's.
        /// </summary>
        public MovementMode CurrentMovementMode { get; set; }

        /// <summary>
        /// Highest-priority key receiver. When non-null, DoKeyDown and DoKeyUp hand it the event
        /// together with the current interface mode, and the other two slots get nothing.
        /// </summary>
        public ControlMode CurrentControlMode { get; set; }

        /// <summary>
        /// Built in the constructor with a reference back to this view and shown in the data tab's
        /// property grid by Initialize, so edits made there go straight into this object.
        /// </summary>
        public PointCloudViewSettings settings;

        public bool TunnelMode { get; set; }

        public bool UpdateShape { get; set; }

        public Octree CurrentOctree { get; set; }

        /// <summary>
        /// Null until Initialize creates it, which is why SetupText and CloseCurrentInterfaceMode
        /// check for null before using it.
        /// </summary>
        public CrossSectionView SectionView { get; set; }

        public Bounds B = new Bounds();
        private List<MouseEventArgs> sectionEvents = new List<MouseEventArgs>();
        private int tabDisplayStartIndex;
        private System.Threading.Timer backupTimer;
        private int numSections;
        /// <summary>
        /// Filled from the language table at construction and filled again by SetupText, so it
        /// follows a language change.
        /// </summary>
        private string liveSection = Program.Language["CS_0019"];

        private bool redrawSelectedScene;

        private System.ComponentModel.IContainer components;
        private ToolTip viewTooltip;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer1;
        private SimpleSection crossSectionDataControl;
        private ToolStripContainer toolStripContainer1;
        private BELMETOTabControl tabControlMain;
        private TabPage originalTabPage;
        private PCScene originalDataControl;
        private TabPage selectedTabPage;
        private PCScene selectedDataControl;
        private MenuStrip menuTop;
        private BELMETOToolStripToggleButton buttonPickPoint;
        private BELMETOToolStripToggleButton buttonZoomWindow;
        private BELMETOToolStripToggleButton buttonZoomRealTime;
        private BELMETOToolStripToggleButton buttonZoomExtents;
        private BELMETOToolStripToggleButton buttonPan;
        private BELMETOToolStripToggleButton buttonRotate;
        private MenuStrip menuLeft;
        private BELMETOToolStripToggleButton buttonAddPoint;
        private BELMETOToolStripToggleButton buttonAddLine;
        private BELMETOToolStripToggleButton buttonSelectByPolygon;
        private BELMETOToolStripToggleButton buttonDeselectByPolygon;
        private BELMETOToolStripToggleButton buttonSelectAll;
        private BELMETOToolStripToggleButton buttonDeselectAll;
        private BELMETOToolStripToggleButton buttonDriveThrough;
        private BELMETOToolStripToggleButton buttonStreetView;
        private BELMETOToolStripToggleButton buttonTakeSections;
        private BELMETOToolStripToggleButton buttonLiveSection;
        private BELMETOToolStripToggleButton buttonPointToPoint;
        private BELMETOToolStripToggleButton buttonFilter;
        private BELMETOToolStripToggleButton buttonFilterClear;
        private BELMETOToolStripToggleButton buttonDragPoint;
        private BELMETOToolStripToggleButton buttonInsertPointOnLine;
        private BELMETOToolStripToggleButton buttonDeletePoint;
        private SplitContainer splitContainer3;
        private MenuStrip sectionMenuStrip;
        private ToolStripMenuItem expandToolStripMenuItem;
        private BELMETOToolStripToggleButton buttonPrintSection;
        private TableLayoutPanel tableLayoutPanel1;
        private BELMETOTabControl tabDisplay;
        private TabPage TabDataPage;
        private PropertyGrid propertyMainScene;
        private TabPage TabCoGoPage;
        private TextBox entryBearing;
        private TextBox entryCogoResult;
        private TextBox entryDistance;
        private Label labelBearing;
        private Label labelDistance;
        private BELMETOToolStripToggleButton buttonLineToString;
        private BELMETOToolStripToggleButton buttonSelectWithinClosedLine;
        private BELMETOToolStripToggleButton buttonBreakLines;
        private BELMETOToolStripToggleButton buttonDeleteArea;

        /// <summary>
        /// Runs before Initialize, so SetupText meets a null SectionView and a null interface mode
        /// here. Its null checks let the call go through without touching either.
        /// </summary>
        public PointCloudView()
        {
            this.InitializeComponent();
            // Created after InitializeComponent so the designer controls exist when the settings
            // object is built around this view.
            this.settings = new PointCloudViewSettings(this);

            this.sectionMenuStrip.Renderer = new BELMETOToolStripRenderer();

            // Runs last because every label and tab it writes to is created by InitializeComponent
            // above.
            this.SetupText();
        }

        /// <summary>
        /// Must run once, after construction. It subscribes event handlers with += and calls
        /// SetupMenu, so a second call would attach every handler again.
        /// </summary>
        public override void Initialize()
        {
            //Original Point Cloud Control
            this.originalDataControl.ParentView = this;
            // Each scene is tagged with its SceneType. CloseCurrentInterfaceMode receives that
            // type and uses it to decide whether a close goes to the cross-section view or to this
            // view's own mode.
            this.originalDataControl.Type = SceneType.ORIGINAL;
            this.originalDataControl.InitializeShaders(this);
            // Each scene starts from its own fresh Bounds instance rather than a shared one.
            this.originalDataControl.InitializeBounds(new Bounds());

            this.propertyMainScene.SelectedObject = this.settings;

            //Selected Point Cloud Control
            this.selectedDataControl.ParentView = this;
            this.selectedDataControl.Type = SceneType.SELECTION;
            this.selectedDataControl.InitializeShaders(this);
            this.selectedDataControl.InitializeBounds(new Bounds());
            // The selection scene starts with empty, non-null point lists, so code that adds to or
            // counts them needs no null check before the first selection or filter.
            this.selectedDataControl.SelectedPoints = new List<CloudPoint>();
            this.selectedDataControl.FilteredPoints = new List<CloudPoint>();
            // The designer leaves the line being drawn null; the modes add to it.
            this.originalDataControl.TempLine = new Line();
            this.selectedDataControl.TempLine = new Line();

            //Cross Sections Control
            this.crossSectionDataControl.ParentView = this;
            this.crossSectionDataControl.Type = SceneType.CROSSSECTION;
            // The cross-section control takes its Bounds and a flag through one Initialize call
            // instead of the separate shader and bounds calls the two point scenes use.
            this.crossSectionDataControl.Initialize(new Bounds(), true);
            // The cross-section control's draw, click and double-click events all come back to
            // handlers on this view.
            this.crossSectionDataControl.OpenGLDraw += CrossSectionDataControl_OpenGLDraw;
            this.crossSectionDataControl.MouseClick += SectionClick;
            this.crossSectionDataControl.MouseDoubleClick += crossSectionDataControl_MouseDoubleClick;
            // Both splitter positions come from stored application settings. Each SplitterMoved
            // handler is attached only after the stored distance is set, so applying the saved
            // value cannot reach the handler.
            var splitDist1 = ApplicationSettings.PointCloud.SplitDist1;
            this.splitContainer1.SplitterDistance = splitDist1;
            this.splitContainer1.SplitterMoved += splitContainer1_SplitterMoved;

            var splitDist2 = ApplicationSettings.PointCloud.SplitDist2;
            this.splitContainer2.SplitterDistance = splitDist2;
            this.splitContainer2.SplitterMoved += splitContainer2_SplitterMoved;

            // The starting mode is built against whichever scene GetCurrentScene returns at this
            // moment, and its toggle button is checked to match.
            this.CurrentInterfaceMode = new PickPointMode(this.GetCurrentScene());
            this.buttonPickPoint.BELMETOToggleButtonControl.Checked = true;
            Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);

            // With no movement mode, DoKeyDown and DoKeyUp pass keys straight to the interface
            // mode unless a control mode is set.
            this.CurrentMovementMode = null;

            // The cross-section view fills the second panel of splitContainer3 but starts hidden
            // because that panel is collapsed.
            this.SectionView = new CrossSectionView();
            this.splitContainer3.Panel2.Controls.Add(this.SectionView);
            this.SectionView.Dock = DockStyle.Fill;
            this.splitContainer3.Panel2Collapsed = true;

            // Buttons are wired only after the starting mode exists, so no button handler can run
            // before CurrentInterfaceMode has a value.
            this.SetupMenu();

            // The && short-circuits, so the user is asked only when the backup file exists, and
            // LoadFromBackup runs only on a Yes answer.
            if ((File.Exists(ApplicationSettings.Window.BackupPath)) && (BELMETOMessageBox.Show(Program.Language["MB_0064"], Program.Language["MB_0065"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes))
            {
                this.LoadFromBackup();
            }
        }

        /// <summary>
        /// Can be called again after a language change to refresh every visible caption, including
        /// those of the cross-section view and the active mode's help panel.
        /// </summary>
        public void SetupText()
        {
            this.originalTabPage.Text = Program.Language["PC_0001"];
            this.selectedTabPage.Text = Program.Language["PC_0002"];
            this.TabDataPage.Text = Program.Language["PC_0003"];
            this.TabCoGoPage.Text = Program.Language["PC_0004"];
            this.labelBearing.Text = Program.Language["PC_0006"];
            this.labelDistance.Text = Program.Language["PC_0007"];
            this.liveSection = Program.Language["CS_0019"];
            // The expand item's caption is the localised word with a fixed "<< " prefix put in
            // front.
            this.expandToolStripMenuItem.Text = "<< " + Program.Language["MB_EXPAND"];

            if (this.SectionView != null)
            {
                this.SectionView.SetupText();
            }
            // The help panel is cast to ISetup, so a help panel that does not implement ISetup
            // throws InvalidCastException here.
            if (this.CurrentInterfaceMode != null && this.CurrentInterfaceMode.HelpPanel != null)
            {
                ((ISetup)this.CurrentInterfaceMode.HelpPanel).SetupText();
            }
        }

        public void LoadGrid() { }

        /// <summary>
        /// Handlers are added with += and never removed, so this must run only once per view or
        /// each press fires its handler twice. Buttons react on MouseUp, once the button has
        /// flipped Checked, rather than Click.
        /// </summary>
        public void SetupMenu()
        {
            // Select By Click
            this.buttonPickPoint.MouseUp += this.buttonPickPoint_Click;
            // Every button below follows the same four steps: a MouseUp handler, an image from the
            // resources, a CheckOnClick setting and a localised tooltip set on the inner toggle
            // control.
            this.buttonPickPoint.BELMETOToggleButtonControl.Image = Resources.Select;
            this.buttonPickPoint.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonPickPoint.BELMETOToggleButtonControl, Program.Language["TT_0001"]);

            // Zoom To Window
            this.buttonZoomWindow.MouseUp += this.buttonZoomWindow_Click;
            this.buttonZoomWindow.BELMETOToggleButtonControl.Image = Resources.ZoomWindow;
            this.buttonZoomWindow.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonZoomWindow.BELMETOToggleButtonControl, Program.Language["TT_0002"]);

            // Zoom Real time
            this.buttonZoomRealTime.MouseUp += this.buttonZoomRealTime_Click;
            this.buttonZoomRealTime.BELMETOToggleButtonControl.Image = Resources.ZoomRealTime;
            this.buttonZoomRealTime.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonZoomRealTime.BELMETOToggleButtonControl, Program.Language["TT_0003"]);

            // Zoom Extents
            this.buttonZoomExtents.MouseUp += this.buttonZoomExtents_Click;
            this.buttonZoomExtents.BELMETOToggleButtonControl.Image = Resources.ZoomExtents;
            // Zoom Extents is a one-shot action, so CheckOnClick is false and the button does not
            // stay pressed after a click. Select All, Deselect All, Take Sections, Filter and
            // Print Section are set up the same way.
            this.buttonZoomExtents.BELMETOToggleButtonControl.CheckOnClick = false;
            this.viewTooltip.SetToolTip(this.buttonZoomExtents.BELMETOToggleButtonControl, Program.Language["TT_0004"]);

            // Pan
            this.buttonPan.MouseUp += this.buttonPan_Click;
            this.buttonPan.BELMETOToggleButtonControl.Image = Resources.Pan;
            this.buttonPan.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonPan.BELMETOToggleButtonControl, Program.Language["TT_0005"]);

            // Rotation
            this.buttonRotate.MouseUp += this.buttonRotate_Click;
            this.buttonRotate.BELMETOToggleButtonControl.Image = Resources.Rotate;
            this.buttonRotate.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonRotate.BELMETOToggleButtonControl, Program.Language["TT_0006"]);

            // Add Point
            this.buttonAddPoint.MouseUp += this.buttonAddPoint_Click;
            this.buttonAddPoint.BELMETOToggleButtonControl.Image = Resources.AddFeature;
            this.buttonAddPoint.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(buttonAddPoint.BELMETOToggleButtonControl, Program.Language["TT_0007"]);

            //Delete Point
            this.buttonDeletePoint.MouseUp += this.buttonDeletePoint_Click;
            this.buttonDeletePoint.BELMETOToggleButtonControl.Image = Resources.DeletePoint;
            this.buttonDeletePoint.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonDeletePoint.BELMETOToggleButtonControl, Program.Language["TT_0008"]);

            //Drag Point
            this.buttonDragPoint.MouseUp += this.buttonDragPoint_Click;
            this.buttonDragPoint.BELMETOToggleButtonControl.Image = Resources.DragPoint;
            this.buttonDragPoint.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonDragPoint.BELMETOToggleButtonControl, Program.Language["TT_0010"]);

            // Add Line
            this.buttonAddLine.MouseUp += this.buttonAddLine_Click;
            this.buttonAddLine.BELMETOToggleButtonControl.Image = Resources.AddLine;
            this.buttonAddLine.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonAddLine.BELMETOToggleButtonControl, Program.Language["TT_0011"]);

            // Insert Point On Line stays pressed while active, like the other editing tools.
            this.buttonInsertPointOnLine.MouseUp += this.buttonInsertPointOnLine_Click;
            this.buttonInsertPointOnLine.BELMETOToggleButtonControl.Image = Resources.InsertPoint;
            this.buttonInsertPointOnLine.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonInsertPointOnLine.BELMETOToggleButtonControl, Program.Language["TT_0012"]);

            // Select By Polygon
            this.buttonSelectByPolygon.MouseUp += this.buttonSelectByPolygon_Click;
            this.buttonSelectByPolygon.BELMETOToggleButtonControl.Image = Resources.SelectPolygon;
            this.buttonSelectByPolygon.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonSelectByPolygon.BELMETOToggleButtonControl, Program.Language["TT_0015"]);

            // Deselect By Polygon
            this.buttonDeselectByPolygon.MouseUp += this.buttonDeselectByPolygon_Click;
            this.buttonDeselectByPolygon.BELMETOToggleButtonControl.Image = Resources.DeselectPolygon;
            this.buttonDeselectByPolygon.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonDeselectByPolygon.BELMETOToggleButtonControl, Program.Language["TT_0016"]);

            //SelectWithinClosedLine
            this.buttonSelectWithinClosedLine.MouseUp += this.buttonSelectWithinClosedLine_Click;
            this.buttonSelectWithinClosedLine.BELMETOToggleButtonControl.Image = Resources.PolyLineSelect;
            this.buttonSelectWithinClosedLine.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonSelectWithinClosedLine.BELMETOToggleButtonControl, Program.Language["TT_0105"]);
            // Select All
            this.buttonSelectAll.MouseUp += this.buttonSelectAll_Click;
            this.buttonSelectAll.BELMETOToggleButtonControl.Image = Resources.SelectAll;
            this.buttonSelectAll.BELMETOToggleButtonControl.CheckOnClick = false;
            this.viewTooltip.SetToolTip(this.buttonSelectAll.BELMETOToggleButtonControl, Program.Language["TT_0017"]);

            // Deselect All
            this.buttonDeselectAll.MouseUp += this.buttonDeselectAll_Click;
            this.buttonDeselectAll.BELMETOToggleButtonControl.Image = Resources.SelectNone;
            this.buttonDeselectAll.BELMETOToggleButtonControl.CheckOnClick = false;
            this.viewTooltip.SetToolTip(this.buttonDeselectAll.BELMETOToggleButtonControl, Program.Language["TT_0018"]);

            // Drive Through
            this.buttonDriveThrough.MouseUp += this.buttonDriveThrough_Click;
            this.buttonDriveThrough.BELMETOToggleButtonControl.Image = Resources.DriveThrough;
            this.buttonDriveThrough.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonDriveThrough.BELMETOToggleButtonControl, Program.Language["TT_0019"]);

            // Street View
            this.buttonStreetView.MouseUp += this.buttonStreetView_Click;
            this.buttonStreetView.BELMETOToggleButtonControl.Image = Resources.StreetView;
            this.buttonStreetView.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonStreetView.BELMETOToggleButtonControl, Program.Language["TT_0020"]);

            // Take Sections
            this.buttonTakeSections.MouseUp += this.buttonTakeSections_Click;
            this.buttonTakeSections.BELMETOToggleButtonControl.Image = Resources.TakeSections;
            this.buttonTakeSections.BELMETOToggleButtonControl.CheckOnClick = false;
            this.viewTooltip.SetToolTip(this.buttonTakeSections.BELMETOToggleButtonControl, Program.Language["TT_0021"]);

            // Take Single Section
            this.buttonLiveSection.MouseUp += this.buttonCrossSection_Click;
            this.buttonLiveSection.BELMETOToggleButtonControl.Image = Resources.LiveSection;
            this.buttonLiveSection.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonLiveSection.BELMETOToggleButtonControl, Program.Language["TT_0022"]);

            this.buttonLineToString.MouseUp += this.buttonLineToString_Click;
            this.buttonLineToString.BELMETOToggleButtonControl.Image = Resources.LineToString;
            this.buttonLineToString.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonLineToString.BELMETOToggleButtonControl, Program.Language["TT_0104"]);

            // Point To Point
            this.buttonPointToPoint.MouseUp += this.buttonPointToPoint_Click;
            this.buttonPointToPoint.BELMETOToggleButtonControl.Image = Resources.Ruler;
            this.buttonPointToPoint.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonPointToPoint.BELMETOToggleButtonControl, Program.Language["TT_0023"]);

            // Filter Points
            this.buttonFilter.MouseUp += this.buttonFilter_Click;
            this.buttonFilter.BELMETOToggleButtonControl.Image = Resources.FilterPoints;
            this.buttonFilter.BELMETOToggleButtonControl.CheckOnClick = false;
            this.viewTooltip.SetToolTip(this.buttonFilter.BELMETOToggleButtonControl, Program.Language["TT_0024"]);

            // Remove Filter
            this.buttonFilterClear.MouseUp += this.buttonRemoveFilter_Click;
            // This button sets Checked rather than CheckOnClick, so CheckOnClick keeps whatever
            // value the designer gave it.
            this.buttonFilterClear.BELMETOToggleButtonControl.Image = Resources.ClearFilter;
            this.buttonFilterClear.BELMETOToggleButtonControl.Checked = false;
            this.viewTooltip.SetToolTip(this.buttonFilterClear.BELMETOToggleButtonControl, Program.Language["TT_0025"]);

            // Print Section
            this.buttonPrintSection.MouseUp += this.buttonPrintSection_Click;
            this.buttonPrintSection.BELMETOToggleButtonControl.Image = Resources.Report;
            this.buttonPrintSection.BELMETOToggleButtonControl.CheckOnClick = false;
            this.viewTooltip.SetToolTip(this.buttonPrintSection.BELMETOToggleButtonControl, Program.Language["TT_0029"]);

            this.buttonBreakLines.MouseUp += this.buttonBreakLines_Click;
            this.buttonBreakLines.BELMETOToggleButtonControl.Image = Resources.BreakLine;
            this.buttonBreakLines.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonBreakLines.BELMETOToggleButtonControl, Program.Language["TT_0110"]);

            this.buttonDeleteArea.MouseUp += this.buttonDeleteArea_Click;
            this.buttonDeleteArea.BELMETOToggleButtonControl.Image = Resources.DeleteArea;
            this.buttonDeleteArea.BELMETOToggleButtonControl.CheckOnClick = true;
            this.viewTooltip.SetToolTip(this.buttonDeleteArea.BELMETOToggleButtonControl, Program.Language["TT_0112"]);
        }

        /// <summary>
        /// Exactly one mode receives the key, chosen by priority. For example, with no control mode
        /// and a movement mode running, the movement mode gets the key and the interface mode does
        /// not. If all three slots are null, the key is ignored.
        /// </summary>
        public void DoKeyDown(object sender, KeyEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                // The control mode is also given the interface mode, so it can act on the active
                // tool while it holds key priority.
                this.CurrentControlMode.DoKeyDown(e, this.CurrentInterfaceMode);
            }
            else if (this.CurrentMovementMode != null)
            {
                this.CurrentMovementMode.DoKeyDown(e);
            }
            else if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.DoKeyDown(e);
            }
        }

        /// <summary>
        /// Uses the same priority order as DoKeyDown, so a key's down and up events reach the same
        /// mode as long as no mode changes between them.
        /// </summary>
        public void DoKeyUp(object sender, KeyEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoKeyUp(e, this.CurrentInterfaceMode);
            }
            else if (this.CurrentMovementMode != null)
            {
                this.CurrentMovementMode.DoKeyUp(e);
            }
            else if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.DoKeyUp(e);
            }
        }

        /// <summary>
        /// Does nothing when no interface mode is set. It always passes SceneType.ORIGINAL, so the
        /// close takes this view's own branch and never the cross-section branch.
        /// </summary>
        public void UncheckLastInterfaceMode()
        {
            if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.CloseMode(false);
                // The mode value is read from the current mode before CloseCurrentInterfaceMode
                // replaces it, so the button that gets unchecked belongs to the mode being closed.
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, this.CurrentInterfaceMode.Mode);
            }
        }

        /// <summary>
        /// For CROSSSECTION, the close is handed to SectionView, and nothing happens if SectionView
        /// is still null. For every other type, CurrentInterfaceMode must be non-null, because it
        /// is dereferenced without a check.
        /// </summary>
        public void CloseCurrentInterfaceMode(SceneType type, InterfaceModes mode)
        {
            if (type == SceneType.CROSSSECTION)
            {
                this.SectionView?.CloseCurrentMode(mode);
            }
            else
            {
                // The help panel is taken out of tableLayoutPanel1 before the mode is replaced,
                // because afterwards there is no longer a reference to the old mode's panel.
                if (this.CurrentInterfaceMode.HelpPanel != null)
                {
                    this.tableLayoutPanel1.Controls.Remove(this.CurrentInterfaceMode.HelpPanel);
                }
                this.CurrentInterfaceMode.CloseMode(false);
                // After any close the view falls back to point picking, built against the scene
                // that is current at that moment.
                this.CurrentInterfaceMode = new PickPointMode(this.GetCurrentScene());
                this.buttonPickPoint.BELMETOToggleButtonControl.Checked = true;
                // A running movement mode's help text takes precedence over the new pick mode's
                // help text.
                if (this.CurrentMovementMode != null)
                {
                    Program.MainForm.UpdateHelpText(this.CurrentMovementMode.HelpText);
                }
                else if (this.CurrentInterfaceMode != null)
                {
                    Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
                }

                // This runs last, after the pick button has been checked, and clears the toggle
                // button that belongs to the closed mode.
                this.CheckModeButton(mode, false);
            }
        }

        /// <summary>
        /// Sets only the one button mapped to the given mode and leaves every other button as it
        /// is. A mode with no case here, such as a navigation or zoom tool, changes no button.
        /// </summary>
        public void CheckModeButton(InterfaceModes mode, bool isChecked, int side = 0, bool uncheckAll = false)
        {
            switch (mode)
            {
                // Each case writes isChecked directly, so the same call can both press and release
                // a button. For example, CheckModeButton(InterfaceModes.AddLine, false) releases
                // Add Line and leaves the other buttons unchanged.
                case InterfaceModes.AddLine:
                    this.buttonAddLine.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.AddPoint:
                    this.buttonAddPoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.DeselectByPolygon:
                    this.buttonDeselectByPolygon.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                // LiveSection maps to buttonLiveSection, whose MouseUp handler is
                // buttonCrossSection_Click.
                case InterfaceModes.LiveSection:
                    this.buttonLiveSection.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.PickPoint:
                    this.buttonPickPoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.PointToPoint:
                    this.buttonPointToPoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.SelectByPolygon:
                    this.buttonSelectByPolygon.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.DragPoint:
                    this.buttonDragPoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.InsertPointOnLine:
                    this.buttonInsertPointOnLine.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.DeletePoint:
                    this.buttonDeletePoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.LineToString:
                    this.buttonLineToString.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.SelectWithinClosedLine:
                    this.buttonSelectWithinClosedLine.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                // BreakLine maps to buttonBreakLines, with a plural name, and DeleteArea maps to
                // buttonDeleteArea. Both are toggle buttons set to stay pressed in SetupMenu.
                case InterfaceModes.BreakLine:
                    this.buttonBreakLines.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.DeleteArea:
                    this.buttonDeleteArea.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
            }
        }
    }
}
