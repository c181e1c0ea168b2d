/*
 * Shows one cross section at a time in an OpenGL SectionScene, with a spreadsheet grid beside it
 * listing the shown section's points. The view keeps a list of taken sections (CrossSectionList,
 * kept in chainage order) and an optional LiveSection; SetupMode fills the chainage combo from the
 * list, and picking an entry calls DrawSection, which builds the scene model, sets CurrentSection
 * and refills the grid. Mouse input on the scene goes first to middle-button pan and wheel zoom,
 * then to a movement mode (zoom window) when one is active, otherwise to the interface mode (pick
 * point). The same lists feed the file exports and printed reports. Initialize must run before any
 * drawing because it binds the GL context and hooks the scene's events; Exit or FormClosed unhook
 * them and ReturnCrossSection hooks them again, so these calls must alternate.
 */
using FarPoint.Win.Spread.CellType;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static FarPoint.Win.Spread.KeyboardHandler;

using BELRORO.Controls;
using BELRORO.Modes;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Services;
using OpenTK.Graphics.OpenGL;
using OpenTK;
using BELRORO.Forms;

namespace BELRORO.Views
{
    public partial class CrossSectionView : View, ISetup, ICrossSection, IMovementMode
    {
        // The modes.
        private InterfaceMode CurrentInterfaceMode;

        //cross section data list
        public List<BELMETO.Models.CrossSection> CrossSectionList = new List<BELMETO.Models.CrossSection>();

        public CrossSectionView SectionView { get; set; }

        /// <summary>
        /// False after AddToChainages, and true after RemoveAllChainageSections or a completed
        /// SaveChainages; each change is copied to the host view when that view implements
        /// ICrossSection.
        /// </summary>
        public bool SavedChainages { get; set; }

        // The view scene.
        public MovementMode CurrentMovementMode { get; set; }

        /// <summary>
        /// The constructor points this at the sectionScene field, so both names refer to the same
        /// control. Mode objects and the paint and resize handlers use the property, while many
        /// methods use the field directly.
        /// </summary>
        public SectionScene SectionScene { get; set; }

        /// <summary>
        /// When set, the lock-to-alignment and intersection buttons act on this terrain view's
        /// scene. Coordinate readouts also go to its container rather than to the scene's parent
        /// view.
        /// </summary>
        public DTMView ParentDTMView { get; set; }

        // Additional data.
        public BELMETO.Models.CrossSection LiveSection;
        public BELMETO.Models.CrossSectionType Type { get; set; }
        public ViewData geometry;

        /// <summary>
        /// With the composited extended style, Windows paints the control and all its child windows
        /// bottom-to-top with double buffering, which cuts flicker when the scene, buttons and grid
        /// repaint together.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        #region Column headers
        /// <summary>
        /// Each header pair holds the localized caption (Item1, read from Program.Language on every
        /// get) and a fixed English name (Item2). Printed tables use Item1. CalculateSectionResults
        /// re-keys results by Item2, and lookups such as Results.ContainsKey(Radius) compare the
        /// whole tuple.
        /// </summary>
        public (string, string) Easting => (Program.Language["AI_0001"], "Easting");
        public (string, string) Northing => (Program.Language["AI_0002"], "Northing");
        public (string, string) Offset => (Program.Language["CO_OFFSET"], "Offset");
        public (string, string) Level => (Program.Language["AI_0003"], "Level");
        public (string, string) ColName => (Program.Language["SR_0062"], "Name");
        public (string, string) ActualChaiange => (Program.Language["SR_0063"] + " " + Program.Language["CO_CHAINAGE"], "Actual Chaiange");
        public (string, string) SlopeChainage => (Program.Language["SR_0064"] + " " + Program.Language["CO_CHAINAGE"], "Slope Chainage");
        public (string, string) CrossFall => (Program.Language["SR_0065"] + " %", "Cross Fall %");
        public (string, string) DX => (Program.Language["SR_0066"], "dX");
        public (string, string) DY => (Program.Language["SR_0067"], "dY");
        public (string, string) Clearance => (Program.Language["DS_0024"], "Clearance");
        public (string, string) NewClearance => (Program.Language["MW_0002"] + " " + Program.Language["DS_0024"], "New Clearance");
        public (string, string) BestFitCircleClearance => (Program.Language["CS_0008"] + " " + Program.Language["DS_0024"], "Best Fit Circle Clearance");
        public (string, string) Difference => (Program.Language["SR_0065"], "Difference");
        public (string, string) Thickness => (Program.Language["SR_0069"], "Thickness");
        public (string, string) MinClearance => (Program.Language["SR_0070"], "Min Clearance");
        public (string, string) MaxClearance => (Program.Language["SR_0071"], "Max Clearance");
        public (string, string) CircleFitCentreX => (Program.Language["SR_0072"], "Circle Fit Centre X");
        public (string, string) CircleFitCentreY => (Program.Language["SR_0073"], "Circle Fit Centre Y");
        public (string, string) Radius => (Program.Language["SC_0022"], "Radius");
        public (string, string) CircleFitE => (Program.Language["SR_0074"], "Circle Fit E");
        public (string, string) CircleFitN => (Program.Language["SR_0075"], "Circle Fit N");
        public (string, string) CircleFitL => (Program.Language["SR_0076"], "Circle Fit L");
        public (string, string) MinClearanceAfterShift => (Program.Language["SR_0077"], "Min Clearance After Shift");
        public (string, string) MaxClearanceAfterShift => (Program.Language["SR_0078"], "Max Clearance After Shift");
        public (string, string) Overbreak => (Program.Language["SR_0079"], "Overbreak");
        public (string, string) Underbreak => (Program.Language["SR_0080"], "Underbreak");
        public (string, string) AlignmentE => (Program.Language["SR_0081"], "Alignment E");
        public (string, string) AlignmentN => (Program.Language["SR_0082"], "Alignment N");
        public (string, string) AlignmentL => (Program.Language["SR_0083"], "Alignment L");
        public (string, string) CircleFitAxisOffsetX => (Program.Language["SR_0084"], "Circle Fit Axis Offset X");
        public (string, string) CircleFitAxisOffsetY => (Program.Language["SR_0085"], "Circle Fit Axis Offset Y");
        public (string, string) TunnelCentreE => (Program.Language["SR_0086"], "Tunnel Centre E");
        public (string, string) TunnelCentreN => (Program.Language["SR_0087"], "Tunnel Centre N");
        public (string, string) TunnelCentreL => (Program.Language["SR_0088"], "Tunnel Centre L");
        public (string, string) Cant => (Program.Language["SR_0089"], "Cant");
        public (string, string) BestFitDX => (Program.Language["SR_0090"], "Best Fit dX");
        public (string, string) BestFitDY => (Program.Language["SR_0091"], "Best Fit dY");
        public (string, string) BestFitE => (Program.Language["SR_0092"], "Best Fit E");
        public (string, string) BestFitN => (Program.Language["SR_0093"], "Best Fit N");
        public (string, string) BestFitL => (Program.Language["SR_0094"], "Best Fit L");
        public (string, string) TotalOverbreak => (Program.Language["SR_0107"], "Total Overbreak");
        public (string, string) TotalUnderbreak => (Program.Language["SR_0108"], "Total Underbreak");
        #endregion

        /// <summary>
        /// InitializeComponent has to run first because it creates sectionScene, which the
        /// SectionScene property is then set to.
        /// </summary>
        public CrossSectionView()
        {
            InitializeComponent();
            InitializeSectionTools();
            SectionScene = sectionScene;
            // Lock to alignment and the intersections act on a terrain live section only.
            ShowOnAlignmentToggleButton.Visible = ShowLineIntersectionsToggleButton.Visible = ShowModelIntersectionsToggleButton.Visible = this is LiveSectionView;
        }
        // Setup the view.
        public override void Initialize()
        {
            // The scene's GL context is made current before shaders are created, so the shader
            // setup and later GL calls act on this scene.
            sectionScene.MakeCurrent();
            sectionScene.InitializeShaders(this);

            // The scene starts with empty bounds. It gets real ones when DrawSection,
            // LoadForegroundModel or ZoomExtents passes in model bounds.
            sectionScene.InitializeBounds(new Bounds());
            // Each paint first resets the GL viewport to the scene's client size and then draws.
            // The viewport therefore matches the control even when no resize event arrived.
            sectionScene.Paint += (object sender, PaintEventArgs e) => CrossSection_Paint(SectionScene);
            sectionScene.Resize += (object sender, EventArgs e) => CrossSection_Resize(SectionScene);
            // The type set in InitializeComponent (DEFAULT) is replaced here; DrawSection sets
            // CROSSSECTION again on every draw.
            sectionScene.Type = SceneType.CROSSSECTION;
            // Exit and CrossSectionForm_FormClosed remove these four handlers and
            // ReturnCrossSection adds them back. Adding them twice without a removal in between
            // would run each handler twice per event.
            sectionScene.MouseMove += CrossSection_MouseMove;
            sectionScene.MouseDown += CrossSection_MouseDown;
            sectionScene.MouseUp += CrossSection_MouseUp;
            sectionScene.MouseWheel += CrossSection_MouseWheel;

            // Set mode.
            this.CurrentInterfaceMode = new PickPointMode(this.SectionScene);
          
            // With no movement mode, every move, press and release that is not a middle-button pan
            // goes to the pick point mode.
            this.CurrentMovementMode = null;

            // Menu setup.
            this.SetupMenu();
        }

        // Setup the text.
        public void SetupText()
        {

        }

        // Setup the menu.
        public void SetupMenu()
        {
            // Setup the tool bar.
            this.buttonPickPoint.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.buttonPickPoint_MouseUp);
            // Removing before adding keeps exactly one subscription however often SetupMenu runs;
            // removing a handler that is not attached does nothing. InitializeComponent has
            // already attached this handler once, and this pair leaves it attached once.
            this.buttonPickPoint.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonPickPoint_MouseUp);
            // The tooltip texts are read from the language table on each call, so calling
            // SetupMenu again refreshes them.
            this.toolTip1.SetToolTip(this.buttonPickPoint, Program.Language["TT_0001"]);

            this.buttonZoomWindow.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.buttonZoomWindow_MouseUp);
            this.buttonZoomWindow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonZoomWindow_MouseUp);
            this.toolTip1.SetToolTip(this.buttonZoomWindow, Program.Language["TT_0002"]);

            // InitializeComponent does not attach this Click handler, so the zoom extents button
            // does nothing until SetupMenu has run.
            this.buttonZoomExtents.Click -= new System.EventHandler(this.buttonZoomExtents_Click);
            this.buttonZoomExtents.Click += new System.EventHandler(this.buttonZoomExtents_Click);
            this.toolTip1.SetToolTip(this.buttonZoomExtents, Program.Language["TT_0004"]);

            this.buttonReport.Click -= new System.EventHandler(this.buttonReport_Click);
            this.buttonReport.Click += new System.EventHandler(this.buttonReport_Click);
            this.toolTip1.SetToolTip(this.buttonReport, Program.Language["TT_0029"]);
            // Mode setup.
            this.SetupMode();
        }
        public void AddScene()
        {
        }
        /// <summary>
        /// Lists the taken sections in the chainage combo and shows the one selected before (the
        /// first when there was none); with no taken sections the live section stays shown.
        /// </summary>
        public void SetupMode()
        {
            // The selected index is saved before Items.Clear resets it to -1. The change handler
            // is detached while refilling so that adding items draws no section. Setting
            // SelectedIndex after re-attaching draws the chosen section through
            // comboChainage_SelectedIndexChanged. Worked cases: a saved index of 5 with three
            // sections gives Min(5, 2) = 2, and a saved index of -1 gives Max(0, -1) = 0.
            int index = comboChainage.SelectedIndex;
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
            comboChainage.Items.Clear();
            foreach (BELMETO.Models.CrossSection section in CrossSectionList) comboChainage.Items.Add(ChainageText(section));
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;
            if (CrossSectionList.Count > 0) comboChainage.SelectedIndex = Math.Max(0, Math.Min(index, CrossSectionList.Count - 1));
            else if (LiveSection != null) DrawSection(LiveSection);
        }
        /// <summary>
        /// Does the same teardown as Exit without the repaint: it undocks the scene, clears its
        /// temporary line and detaches the four mouse handlers before the parent view's
        /// ReturnCrossSection docks the scene and re-attaches them.
        /// </summary>
        private void CrossSectionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.SectionScene.Dock = DockStyle.None;
            this.SectionScene.TempLine = new Line();
            this.SectionScene.MouseMove -= CrossSection_MouseMove;
            this.SectionScene.MouseUp -= CrossSection_MouseUp;
            this.SectionScene.MouseDown -= CrossSection_MouseDown;
            this.SectionScene.MouseWheel -= CrossSection_MouseWheel;
            (SectionScene.ParentView as ICrossSection)?.ReturnCrossSection();
        }

        /// <summary>
        /// Each load returns the view to pick point mode with its button shown as checked, whatever
        /// mode was active before.
        /// </summary>
        private void CrossSectionForm_Load(object sender, EventArgs e)
        {
            this.buttonPickPoint.Checked = true;
            this.CurrentInterfaceMode = new PickPointMode(this.SectionScene);
            sectionScene.Invalidate();
        }

        /// <summary>
        /// Stores the view's client size in the section settings.
        /// </summary>
        private void CrossSectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Section window size:
            ApplicationSettings.Section.Width = this.ClientSize.Width;
            ApplicationSettings.Section.Height = this.ClientSize.Height;
        }

        /// <summary>
        /// Resetting the viewport before each draw keeps the projection matched to the current
        /// size.
        /// </summary>
        private void CrossSection_Paint(GLControl control)
        {
            this.CrossSection_Resize(control);
            this.sectionScene.Draw();
        }

        /// <summary>
        /// Sets the viewport of the current GL context to the whole client area in pixels, for
        /// example 801 × 392 at the size InitializeComponent gives the scene.
        /// </summary>
        private void CrossSection_Resize(GLControl control)
        {
            GL.Viewport(0, 0, control.ClientSize.Width, control.ClientSize.Height);
        }

        /// <summary>
        /// Control.MouseButtons gives the buttons held now rather than the event's button, so a pan
        /// continues for as long as the middle button stays down. A pan is checked before the
        /// modes, so it works in every mode.
        /// </summary>
        private void CrossSection_MouseMove(object sender, MouseEventArgs e)
        {
            if ((MouseButtons & MouseButtons.Middle) != 0)
            {
                this.sectionScene.Pan(e);
                sectionScene.Invalidate();
            }
            else if (this.CurrentMovementMode != null)
            {
                this.CurrentMovementMode.DoMouseMove(e);
            }
            else if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.DoMouseMove(e);
            }
            // Coordinates in the status display update on every move that leaves the place of the
            // last move or press, whatever mode or pan is active; the move Mono sends at a press's
            // place would write over a pick's readout.
            if (e.Location != mouseAt) this.UpdateMouseCoords(e);
            mouseAt = e.Location;
        }

        /// <summary>
        /// Taking the focus here lets later wheel events reach the scene. A zoom happens only when
        /// no button is held, so turning the wheel during a drag or pan does nothing.
        /// </summary>
        private void CrossSection_MouseWheel(object sender, MouseEventArgs e)
        {
            this.sectionScene.Focus();
            if ((MouseButtons & MouseButtons.Right) == 0 && (MouseButtons & MouseButtons.Left) == 0 && (MouseButtons & MouseButtons.Middle) == 0)
            {
                this.sectionScene.Zoom(e);
                sectionScene.Invalidate();
            }
        }

        /// <summary>
        /// Releasing the middle button ends a pan through PanFinal. Other buttons follow the same
        /// order as moves: the movement mode first, then the interface mode.
        /// </summary>
        private void CrossSection_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                this.sectionScene.PanFinal();
            }
            else if (this.CurrentMovementMode != null)
            {
                this.CurrentMovementMode.DoMouseUp(e);
            }
            else if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.DoMouseUp(e);
            }
        }

        // Where the mouse last moved or was pressed in the scene.
        private System.Drawing.Point mouseAt;

        private void CrossSection_MouseDown(object sender, MouseEventArgs e)
        {
            // A press gives the scene the focus, as the terrain view's scene takes it: Mono hands the
            // wheel to the focused window.
            this.sectionScene.Focus();
            mouseAt = e.Location;
            // The branches are tried in order. In pick mode with the section locked, every press
            // (including the middle button) goes to the parent view's SectionClick. Otherwise an
            // active movement mode takes the press. An unlocked left or right press in pick mode
            // picks a point in this view. Everything else, such as a middle press, goes to the
            // interface mode.
            if (this.CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.PickPoint && ApplicationSettings.Section.SectionLocked)
            {
                (sectionScene.ParentView as ICrossSection)?.SectionClick(sender, e);
            }
            else if (this.CurrentMovementMode != null)
            {
                this.CurrentMovementMode.DoMouseDown(e);
            }
            else if (this.CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.PickPoint && (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right))
            {
                // A pick (left or right) is in the section shown, not in the view that holds it (the
                // scene's parent); a middle press goes to the mode, which marks where a pan starts.
                SectionClick(sender, e);
            }
            else if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.DoMouseDown(e);
            }
        }

        private void CrossSection_Resized(object sender, EventArgs e)
        {

        }

        private void CrossSectionForm_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Needs a current alignment and ParentDTMView; the button is shown only on a
        /// LiveSectionView. If the terrain scene has no temporary line yet, an empty one is created
        /// and the method returns with the flag already set.
        /// </summary>
        private void ShowOnAlignmentToggleButton_Click(object sender, EventArgs e)
        {
            if (this.ShowOnAlignmentToggleButton.Checked)
            {
                if (Program.FileController.CurrentAlignment == null)
                {
                    MessageBox.Show("Please select an alignment string.");
                    this.ShowOnAlignmentToggleButton.Checked = false;
                    return;
                }
                SectionScene.showSectionOnAlignment = true;
                DTMScene scene = this.ParentDTMView.GetCurrentScene();
                if (scene.TempLine == null)
                {
                    scene.TempLine = new Line();
                    return;
                }
                if (scene.TempLine == null || scene.TempLine.PointCount == 0)
                {
                    return; 
                }
                // Only the line's first point is passed to GetSectionExtents. Both ends come back
                // through its out parameters, so the last point read here is replaced by the
                // returned end.
                Point3D start = scene.TempLine.Points[0];
                Point3D end = scene.TempLine.Points[scene.TempLine.Points.Count - 1];
                if (Program.FileController.CurrentAlignment.Horizontal.GetSectionExtents(start, out start, out end))
                {
                    SectionScene.showSectionOnAlignment = true;
                }
                else
                {
                    ShowOnAlignmentToggleButton.Checked = false;
                    return; 
                }

                // The terrain line is replaced by a two-point line between the returned ends, and
                // the section is generated from the terrain view's foreground model along it.
                scene.TempLine = new Line();
                scene.AddLinePoint(start);
                scene.AddLinePoint(end);
                SectionScene.GenerateCrossSection(ParentDTMView.ForegroundModel, start, end);

                scene.Invalidate();
            }
            else
            {
                // Unchecking only clears the flag; the terrain line and section already made stay
                // as they are.
                SectionScene.showSectionOnAlignment = false;
            }
        }
        private void ShowLineIntersectionsToggleButton_Click(object sender, EventArgs e)
        {
            // A terrain line with at least two points is needed. Otherwise the method returns
            // before the flag is read, so it keeps its previous value.
            if (ParentDTMView?.GetCurrentScene()?.TempLine == null ||
                ParentDTMView?.GetCurrentScene()?.TempLine?.Points.Count < 2)
            {
                return;
            }
            // When the chain gives null, ?? supplies 0; otherwise the index is Count − 1, so four
            // points give index 3.
            int lastPoint = ParentDTMView?.GetCurrentScene()?.TempLine?.Points?.Count - 1 ?? 0;
            Point3D start = ParentDTMView.GetCurrentScene().TempLine?.Points?[0];
            Point3D end = ParentDTMView.GetCurrentScene().TempLine?.Points?[lastPoint];
            if (ShowLineIntersectionsToggleButton.Checked)
            {
                SectionScene.getLineIntersections = true;
            }
            else
            {
                SectionScene.getLineIntersections = false;
            }

            // The section is taken again with the new setting.
            SectionScene.ResetZoomToExtents(true, false);
            // The flag is read when the section is generated again. After the zoom reset, the
            // terrain view's UpdateSection takes the section again.
            ParentDTMView.UpdateSection();
        }
        private void ShowModelIntersectionsToggleButton_Click(object sender, EventArgs e)
        {
            // The same two-point guard as the line intersections toggle, applied to the model
            // intersection flag.
            if (ParentDTMView?.GetCurrentScene()?.TempLine == null ||
               ParentDTMView?.GetCurrentScene()?.TempLine?.Points.Count < 2)
            {
                return;
            }
            int lastPoint = ParentDTMView.GetCurrentScene()?.TempLine?.Points?.Count - 1 ?? 0;
            Point3D start = ParentDTMView.GetCurrentScene()?.TempLine?.Points?[0];
            Point3D end = ParentDTMView.GetCurrentScene()?.TempLine?.Points?[lastPoint];
            if (ShowModelIntersectionsToggleButton.Checked)
            {
                SectionScene.getModelIntersections = true;
            }
            else
            {
                SectionScene.getModelIntersections = false;
            }

            // The section is taken again with the new setting.
            SectionScene.ResetZoomToExtents(true, false);
            // The terrain view takes the section again, now with or without model intersections.
            ParentDTMView.UpdateSection();
        }

        /// <summary>
        /// When the button ends up checked, the current interface mode is closed and the button
        /// checked again. No new mode object is created, so CurrentInterfaceMode keeps the same
        /// instance.
        /// </summary>
        private void buttonPickPoint_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.buttonPickPoint.Checked == true)
            {
                this.UncheckModeButtons();
                this.buttonPickPoint.Checked = true;
            }
        }
  
        /// <summary>
        /// UncheckMovementButtons clears this button as well, so it is checked again before the new
        /// ZoomWindowMode becomes the movement mode. When unchecked, any active movement mode is
        /// closed.
        /// </summary>
        private void buttonZoomWindow_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.buttonZoomWindow.Checked == true)
            {
                UncheckMovementButtons();

                this.buttonZoomWindow.Checked = true;
                this.CurrentMovementMode = new ZoomWindowMode(this.SectionScene);
            }
            else
            {
                this.CloseCurrentMovementMode(SceneType.CROSSSECTION);
            }
        }

        private void buttonZoomExtents_Click(object sender, EventArgs e)
        {
            // Resets the scene's zoom. ZoomExtents, used by the toolbar action, also rebuilds the
            // model's bounds from its points.
            this.sectionScene.ResetZoomToExtents(true, false);
        }

        private void buttonPrevSection_Click(object sender, EventArgs e)
        {
            // Moving the selection fires comboChainage_SelectedIndexChanged, which draws the
            // section; at the first entry nothing changes.
            if (comboChainage.SelectedIndex > 0) comboChainage.SelectedIndex--;
        }

        private void buttonNextSection_Click(object sender, EventArgs e)
        {
            // With three entries at index 2 nothing happens, because the index is already
            // Items.Count − 1.
            if (comboChainage.SelectedIndex < comboChainage.Items.Count - 1) comboChainage.SelectedIndex++;
        }

        /// <summary>
        /// A null model returns at once, before the cursor is changed.
        /// </summary>
        public void LoadForegroundModel(DTM model)
        {
            SectionScene.MakeCurrent();
            DTM foreModel;
            if (model != null)
            {
                foreModel = model;
            }
            else
            {
                return;
            }

            Program.MainForm.Cursor = Cursors.WaitCursor;

            foreach (DTMPoint point in foreModel.Points)
            {
                if (point.Type != PointType.FalsePoint && point.Type != PointType.Coordinate)
                {
                    break;
                }
            }

            // The main window's title is set from the model's file path.
            Program.MainForm.SetupTitle(model.FilePath);

            // The scene's bounds come from the model's own stored bounds.
            SectionScene.InitializeBounds(foreModel.Bounds);

            // Reset the dynamic models.
            SectionScene.SelectedPointsList?.Clear();
            SectionScene.SelectedPointsList = null;
            SectionScene.UnloadRenderItem(RenderItemType.SelectedPoints);

            SectionScene.Invalidate();
            // Forces a garbage collection once the old selection data is released.
            GC.Collect();

            Program.MainForm.Cursor = Cursors.Default;

            // ZoomExtents works on the first model in the scene's ModelList, which this method
            // does not set.
            this.ZoomExtents();
        }

        private void buttonTunnelSettings_Click(object sender, EventArgs e)
        {
            // Available only when Program.GetTunnel allows it; the display settings are then
            // opened in tunnel mode.
            if (Program.GetTunnel())
            {
                Program.MainForm.UpdateDefaultDisplaySettings(SettingsMode.Tunnel);
            }
        }

        /// <summary>
        /// Writes the points of the taken sections to a long section file (.lsc) in the
        /// alignment's folder, on the layer named in the export dialog, in the order it chose:
        /// by chainage (then along the section), by height, or radially about each section's
        /// design centre (its alignment point when it has no design shape).
        /// </summary>
        private void menuExportLongSection_Click(object sender, EventArgs e)
        {
            // The export is gated by the cross-section licence check.
            if (!Program.GetCrossection())
            {
                BELMETOMessageBox.Show(Program.Language.SectionsLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A chainage of 1e+20 marks a section not placed on the alignment. Such sections, and
            // sections with no points, are left out.
            List<BELMETO.Models.CrossSection> list = SectionsToUse().Where(s => s.Chainage != 1e+20 && s.OriginalPoints.Count > 0).ToList();
            // An alignment is needed because the save dialog opens in its folder.
            if (list.Count == 0 || Program.FileController.CurrentAlignment == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string layerName;
            LongSectionSort sort;
            // The dialog is disposed once its layer name and sort choice have been read; a cancel
            // ends the export before any file prompt.
            using (ExportLongSection exportDialog = new ExportLongSection())
            {
                exportDialog.ShowDialog();
                if (exportDialog.Cancelled) return;
                layerName = exportDialog.LayerName;
                sort = exportDialog.SortOption;
            }
            using (SaveFileDialog prompt = new SaveFileDialog())
            {
                prompt.Title = Program.Language["MB_0049"];
                prompt.Filter = "Long Section File (*.lsc;) | *.lsc;";
                prompt.InitialDirectory = Program.FileController.CurrentAlignment.Directory();
                if (prompt.ShowDialog() != DialogResult.OK) return;

                // Every point is paired with its section, so sorting by height mixes points from
                // all sections in one sequence.
                var points = list.SelectMany(section => section.OriginalPoints.Select(p => new { section, p }));
                // These orderings run lazily, only when the loop below walks them. That happens
                // after StreamWriter has already created the file.
                if (sort == LongSectionSort.CHAINAGE) points = points.OrderBy(a => a.section.Chainage).ThenBy(a => a.p.X);
                else if (sort == LongSectionSort.HEIGHT) points = points.OrderBy(a => a.p.Y);
                else points = points.OrderBy(a => a.section.Chainage).ThenBy(a =>
                {
                    // The radial key is whatever Trig.RPC returns for the point about this centre,
                    // and it is used only within one chainage.
                    Point2D centre = a.section.DesignShape != null ? a.section.DesignShape.ShapeCentre : a.section.StringCenter;
                    return BELMETO.Maths.Trig.RPC(centre.X, centre.Y, a.p.X, a.p.Y);
                });
                using (StreamWriter writer = new StreamWriter(prompt.FileName))
                {
                    // The same layout as the section file: layers, then one line per point,
                    // "layer",level,along,"",chainage+out-of-plane distance.
                    writer.WriteLine(";Long Section File Version 1");
                    writer.WriteLine("[layers]");
                    writer.WriteLine(layerName + " =");
                    writer.WriteLine("[points]");
                    foreach (var a in points)
                        writer.WriteLine("\"" + layerName + "\"," + a.p.Y.ToString(CultureInfo.InvariantCulture) + "," + a.p.X.ToString(CultureInfo.InvariantCulture) + ",\"\"," + (a.section.Chainage + a.p.Z).ToString(CultureInfo.InvariantCulture));
                }
                // Shown only after the writer has been disposed and the file closed.
                BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void MenuSectionFile_Click(object sender, EventArgs e)
        {
            if (!Program.GetCrossection())
            {
                BELMETOMessageBox.Show(Program.Language.SectionsLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Get the point cloud from the DTM View.
            IPointCloudView view = sectionScene.ParentView as IPointCloudView;
            if (view == null) return;
            if (view.CurrentOctree == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Compare the list and keep points with chainage.
            List<BELMETO.Models.CrossSection> list = new List<BELMETO.Models.CrossSection>();
            foreach (BELMETO.Models.CrossSection section in this.CrossSectionList)
            {
                if (section.OriginalPoints.Count > 0 && section.Chainage != 1e+20)
                {
                    list.Add(section);
                }
            }
            // When no taken section qualifies, the live section is used instead, under the same
            // point and chainage tests.
            if (list.Count <= 0)
            {
                if (LiveSection != null && LiveSection.OriginalPoints.Count > 0 && LiveSection.Chainage != 1e+20)
                {
                    list.Add(LiveSection);
                }
                else
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Get the alignment for the project directory.
            if (Program.FileController.CurrentAlignment == null) return;
            Alignment alignment = Program.FileController.CurrentAlignment;
            string folder = alignment.Directory();
            // With no alignment folder the export ends without a message.
            if (folder == "") return;

            // Display the save dialog.
            using (SaveFileDialog prompt = new SaveFileDialog())
            {
                // Configure.
                prompt.Title = Program.Language["MB_0049"];
                prompt.Filter = "Section File (*.SEC;) | *.SEC;";
                prompt.InitialDirectory = folder;
                
                // Get the save file path.
                if (prompt.ShowDialog() != DialogResult.OK) return;
                
                // Get a name for the layer.
                string layerName = "";
                using (UserPrompt promptLayer = new UserPrompt(Program.Language["MB_0148"], Program.Language["MB_0149"], "", true))
                {
                    promptLayer.ShowDialog();
                    layerName = promptLayer.Value;
                }
                // An empty layer name, including when the prompt is dismissed with nothing typed,
                // stops the export after the file has been chosen but before anything is written.
                if (layerName == "")
                {
                    BELMETOMessageBox.Show( Program.Language["MB_0161"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    return;
                }

                string filePath = prompt.FileName;

                // Write the file.
                if (alignment.Horizontal.Elements.Count > 0)
                {
                    using (StreamWriter writer = new StreamWriter(filePath))
                    {
                        writer.WriteLine(";NRG Section File Version 2");
                        writer.WriteLine("[layers]");
                        writer.WriteLine(layerName + " =");
                        writer.WriteLine("[points]");

                        foreach (BELMETO.Models.CrossSection section in list)
                        {
                            foreach (BELMETO.Models.SectionPoint originalPoint in section.OriginalPoints)
                            {
                                // Each point becomes one line: "layer",Y,X,"",Chainage+Z. Y is
                                // written before X, and the last field adds the point's Z to the
                                // section chainage. For example, layer L1, X 2.5, Y 10, Z 0.3 at
                                // chainage 120 gives "L1",10,2.5,"",120.3. ToString() uses the
                                // invariant culture, so the decimal separator is always a point
                                // whatever the user's regional settings.
                                writer.WriteLine("\"" + layerName + "\"," + originalPoint.Y.ToString(CultureInfo.InvariantCulture) + "," + originalPoint.X.ToString(CultureInfo.InvariantCulture) + ",\"\"," + (section.Chainage + originalPoint.Z).ToString(CultureInfo.InvariantCulture));
                            }
                        }

                        // Finish writing the file.
                        writer.Close();
                        BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0162"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Exit();
        }

        /// <summary>
        /// After Items.Clear the index is -1, which the range test ignores.
        /// </summary>
        private void comboChainage_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = comboChainage.SelectedIndex;
            if (index >= 0 && index < CrossSectionList.Count) DrawSection(CrossSectionList[index]);
        }

        private void buttonAddToChainages_Click(object sender, EventArgs e)
        {
            AddToChainage();
        }

        private void MenuNew_Click(object sender, EventArgs e)
        {
            // Drops only the taken sections; the live section remains.
            RemoveAllChainageSections();
        }

        private void printSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The chosen printer settings are kept in printerSettings for later printing;
            // cancelling keeps the previous ones.
            using (PrintDialog dialog = new PrintDialog { PrinterSettings = printerSettings ?? new PrinterSettings(), UseEXDialog = true })
            {
                if (dialog.ShowDialog() == DialogResult.OK) printerSettings = dialog.PrinterSettings;
            }
        }

        private void MenuPrintReport_Click(object sender, EventArgs e)
        {
            PrintReport();
        }

        private void MenuPrintResults_Click(object sender, EventArgs e)
        {
            this.PrintWriggleResults();
        }

        private void MenuPrintOverbreak_Click(object sender, EventArgs e)
        {
            this.PrintOverbreakResults();
        }
        private void buttonReport_Click(object sender, EventArgs e)
        {
            PrintReport();
        }

        /// <summary>Prints the points of the sections: chainage, name, easting, northing, offset and level.</summary>
        private void MenuPrintColumns_Click(object sender, EventArgs e)
        {
            // One row per original point of each section, in section order and then point order.
            List<string[]> rows = new List<string[]>();
            foreach (BELMETO.Models.CrossSection section in SectionsToUse())
            {
                foreach (SectionPoint p in section.OriginalPoints)
                {
                    // The plan point that Trig.PRC returns from SectionCenter, Bearing and p.X is
                    // printed as easting (its X) and northing (its Y).
                    Point2D plan = BELMETO.Maths.Trig.PRC(section.SectionCenter.X, section.SectionCenter.Y, section.Bearing, p.X);
                    // The offset is p.X less StringCenter.X; for example, 12.5 with a centre of 10
                    // prints 2.5.
                    rows.Add(new[] { ChainageText(section), section.Name, ApplicationSettings.Window.GetDecimalString(plan.X), ApplicationSettings.Window.GetDecimalString(plan.Y),
                        ApplicationSettings.Window.GetDecimalString(p.X - section.StringCenter.X), ApplicationSettings.Window.GetDecimalString(p.Y) });
                }
            }
            PrintTable(Program.Language["CS_0018"], new[] { Program.Language["CO_CHAINAGE"], ColName.Item1, Easting.Item1, Northing.Item1, Offset.Item1, Level.Item1 }, rows);
        }

        /// <summary>The long section report: the best fit centre's dX and dY against chainage.</summary>
        private void MenuPrintLongSection_Click(object sender, EventArgs e)
        {
            // The report needs an alignment; without one a warning is shown.
            if (Program.FileController.CurrentAlignment == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (LongSectionReport report = new LongSectionReport(SectionsToUse(), Program.FileController.CurrentAlignment))
            {
                report.SetupText();
                report.ShowDialog();
            }
        }

        private void collapseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Exit();
        }

        private void dataGridSectionPoints_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {

        }

        private void dataGridSectionPoints_SelectionChanged(object sender, EventArgs e)
        {
        }

        #region Precursors to implement IScene
        public void ResetCrossSection()
        {
        }
        /// <summary>
        /// Collapse/Exit: a terrain live section is ended as the terrain view's own cancel ends it
        /// (line removed, section hidden), and the scene is docked and listened to again for the
        /// next time the view is shown (a live section, or a cloud's sections expanded or taken).
        /// </summary>
        public void ReturnCrossSection()
        {
            // Any terrain section in progress is cancelled before the scene is laid out again.
            ParentDTMView?.CancelSection();
            // Undocked, the scene takes back its last set size while Mono leaves its window at the
            // docked size, so docking would find nothing to change and keep that stale height
            // (the section squashed, or 0 high and dead); a height other than the one it holds
            // first resizes the window, so docking lays it out again.
            this.sectionScene.Height = this.sectionScene.Height == 0 ? 1 : 0;
            this.sectionScene.Dock = DockStyle.Left;
            // Pairs with the detaching done in Exit and FormClosed; calling this twice without a
            // detach in between would attach every handler twice.
            this.sectionScene.MouseMove += CrossSection_MouseMove;
            this.sectionScene.MouseUp += CrossSection_MouseUp;
            this.sectionScene.MouseDown += CrossSection_MouseDown;
            this.sectionScene.MouseWheel += CrossSection_MouseWheel;
        }
        public void RedrawSection()
        {
            // Draws the current section again; with no current section nothing happens.
            if (CurrentSection != null) DrawSection(CurrentSection);
        }
        public void GetCrossSection(BELMETOScene scene, MouseEventArgs e)
        {
        }
        public void CancelSection()
        {
            (HostView as ICrossSection)?.CancelSection();
        }
        public void UpdateSection()
        {
            // Only repaints the scene; no section is taken again.
            sectionScene.Invalidate();
        }
        public void DrawSectionScale()
        {
        }
        /// <summary>
        /// The point of the shown section nearest the click: its row made current in the grid, and
        /// its offset and level shown with the coordinates.
        /// </summary>
        public void SectionClick(object sender, MouseEventArgs e)
        {
            Point3D at = sectionScene.GetPointFromScreenPoint(e.X, e.Y);
            // Calculation points are used when there are any, the same choice LoadGrid makes, so
            // the index of the nearest point is also its row in the grid.
            List<SectionPoint> points = CurrentSection == null ? null : CurrentSection.CalculationPoints.Count > 0 ? CurrentSection.CalculationPoints : CurrentSection.OriginalPoints;
            // A terrain cut builds no section: the terrain view shows its nearest point.
            if (CurrentSection == null) ParentDTMView?.SectionClick(sender, e);
            // A click off the scene, or a section with no points, ends here after any terrain
            // forwarding.
            if (at == null || points == null || points.Count == 0) return;
            // Nearest by squared distance in the section plane. For a click at (2, 1) with points
            // (0, 0) and (3, 1), the squared distances are 5 and 1, giving row 1. OrderBy is
            // stable, so the lower index wins a tie.
            int row = Enumerable.Range(0, points.Count).OrderBy(i => Math.Pow(points[i].X - at.X, 2) + Math.Pow(points[i].Y - at.Y, 2)).First();
            SelectPointInGrid(row);
            ((View)ParentDTMView ?? SectionScene.ParentView)?.ViewContainer?.UpdateCoords(Offset.Item1 + ": " + sectionGrid.Sheets[0].GetText(row, 0) + ", " + Level.Item1 + ": " + sectionGrid.Sheets[0].GetText(row, 1));
        }

        public void ManageSectionChainages()
        {
            (HostView as ICrossSection)?.ManageSectionChainages();
        }
        public void AddSectionBounds(BELMETO.Models.CrossSection section)
        {
            (HostView as ICrossSection)?.AddSectionBounds(section);
        }
        public void ClearBounds()
        {

        }
        public void UpdateSectionBoundsColor(BELMETO.Models.CrossSection crossSec)
        {

        }
        public void ClearSectionBounds()
        {
            (HostView as ICrossSection)?.ClearSectionBounds();
        }
        public void UpdateSectionClippingBox(BELMETO.Models.CrossSection section, BELMETOScene scene, MouseEventArgs e)
        {

        }
        public SectionScene GetCurrentSectionScene()
        {
            SectionScene type = new SectionScene();
            type = SectionScene;
            return type;
        }
        /// <summary>
        /// Adds a section to the taken chainages (replacing one at the same chainage), keeps them
        /// in chainage order, marks the chainages unsaved, draws its bounds in the holding view
        /// and shows it.
        /// </summary>
        public void AddToChainages(BELMETO.Models.CrossSection section)
        {
            // A missing section, or one with the 1e+20 chainage, brings a warning and is not
            // added.
            if (section == null || section.Chainage == 1e+20)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Chainages closer than 1e-6 count as the same, so 100.0000004 replaces a section at
            // 100.
            CrossSectionList.RemoveAll(s => Math.Abs(s.Chainage - section.Chainage) < 1e-6);
            AddSection(section);
            // After the removal above, chainages are unique, so the order of the sort is fully
            // set.
            CrossSectionList.Sort((a, b) => a.Chainage.CompareTo(b.Chainage));
            SavedChainages = false;
            if (HostView is ICrossSection host) host.SavedChainages = false;
            AddSectionBounds(section);
            // SetupMode rebuilds the combo and draws its chosen entry. Selecting the new section's
            // index afterwards draws that section when the index differs.
            SetupMode();
            comboChainage.SelectedIndex = CrossSectionList.IndexOf(section);
        }
        #endregion

        #region Movement Button Method

        /// <summary>
        /// Both branches leave the zoom window button unchecked. An active mode is first closed and
        /// then cleared, so the next mouse events go to the interface mode.
        /// </summary>
        private void UncheckMovementButtons()
        {
            if (this.CurrentMovementMode != null)
            {
                this.CurrentMovementMode.CloseMode(false);
                if (this.CurrentMovementMode.Mode == MovementModes.ZoomWindow)
                {
                    this.buttonZoomWindow.Checked = false;
                }
                else
                {
                    this.buttonZoomWindow.Checked = false;
                    this.buttonZoomWindow.Invalidate();
                }
                this.CurrentMovementMode = null;
            }
            else
            {
                this.buttonZoomWindow.Checked = false;
                this.buttonZoomWindow.Invalidate();
            }
        }

        public void UncheckLastMovementMode(bool newMovement = false)
        {
            // Closes any active movement mode through CloseCurrentMovementMode.
            this.CloseCurrentMovementMode(SceneType.ORIGINAL, newMovement);
        }

        #endregion

        #region Interface Button Method

        /// <summary>
        /// Closes the interface mode without replacing it.
        /// </summary>
        private void UncheckModeButtons()
        {
            if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.CloseMode(false);
            }
        }

        public void CheckModeButton(MovementModes mode, bool isChecked)
        {
            // Only the zoom window mode has a button in this view; other modes are ignored.
            switch (mode)
            {
                case MovementModes.ZoomWindow:
                    this.buttonZoomWindow.Checked = isChecked;
                    break;
                default:
                    break;
            }
        }

        public void EnableDisableButton(MovementModes mode, bool enable)
        {
        }
        #endregion

        #region Cross Section Method
        private void UpdateDataGrid(BELMETO.Models.CrossSection section)
        {
        }

        #endregion

        #region Methods from IScene Implementation
        // Close the current interface mode.
        public void CloseCurrentMode(InterfaceModes mode)
        {
            // Closes whichever interface mode is current, whatever mode is passed in.
            if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.CloseMode(false);
            }
        }

        // If there is a movement mode then close the movement mode.
        public void CloseCurrentMovementMode(SceneType type, bool newMovement = false)
        {
            // Does nothing when no movement mode is active; otherwise UncheckMovementButtons
            // closes and clears it.
            if (this.CurrentMovementMode != null)
            {
                this.UncheckMovementButtons(); 
            }
        }

        // Zoom to the extents of the whole model.
        public void ZoomExtents()
        {
            Bounds modelBounds = null;

            // Only the first model in the scene's list is used. With no list or no model, nothing
            // changes.
            DTM model = sectionScene.ModelList?.FirstOrDefault();

            // Update the view.
            if (model != null)
            {
                // UpdateBounds is set just before it is tested, so the bounds are always rebuilt
                // from the points.
                model.UpdateBounds = true;

                // Use the points to find the extents.
                if (model.UpdateBounds)
                {
                    // Starting point.
                    if (model.Points.Count > 0)
                    {
                        // Every point except false points widens the bounds. A model with no
                        // points leaves the scene's zoom unchanged.
                        modelBounds = new Bounds();
                        foreach (DTMPoint point in model.Points)
                        {
                            if (point.Type != PointType.FalsePoint)
                            {
                                // Update the bounds from the model.
                                modelBounds.Update(point);
                            }
                        }
                        model.Bounds = modelBounds;
                        // The model is offset to the centre of its new bounds before it is
                        // rendered again.
                        model.ModelOffset = modelBounds.Center;
                        model.UpdateBounds = false;

                        // Render the model.
                        model.RenderModel(null);
                        // The current section's points are drawn again on the re-rendered model so
                        // they stay visible.
                        if (CurrentSection != null) RenderSectionPoints(model, CurrentSection);
                        sectionScene.InitializeBounds(modelBounds);
                        sectionScene.Invalidate();
                    }
                }
            } 
        }

        // Redraw and add the scale.
        public void RedrawScale()
        {

        }

        /// <summary>
        /// Shows the section in the scene (its points, design shape, dynamic profile, rails and
        /// best fit, zoomed to their extents) and lists its points in the grid.
        /// </summary>
        public void DrawSection(BELMETO.Models.CrossSection section)
        {
            // A null section is ignored and leaves the current one shown.
            if (section == null) return;
            SetupScene();
            // CurrentSection is set before the model is built, because LoadGrid reads it at the
            // end.
            CurrentSection = section;
            DTM model = BuildSectionModel(section);
            // The scene's context is made current before the old model is deleted and the new one
            // rendered.
            sectionScene.MakeSceneCurrent();
            // On the first draw a list with one empty slot is created; slot 0 always holds the
            // drawn section's model.
            if (sectionScene.ModelList == null) sectionScene.ModelList = new ModelSet { null };
            if (sectionScene.ModelList[0] != null) sectionScene.ModelList[0].DeleteModel();
            sectionScene.ModelList[0] = model;
            sectionScene.foregroundModelSectionTakenFrom = model;
            model.RenderModel();
            RenderSectionPoints(model, section);
            sectionScene.Type = SceneType.CROSSSECTION;
            // The scene's bounds come from the new section model, so the view fits that section.
            sectionScene.InitializeBounds(model.Bounds);
            sectionScene.Invalidate();
            LoadGrid();
        }
        /// <summary>Draws the shown section again in the section point colours now set.</summary>
        public void UpdateSectionPointColor()
        {
            RedrawSection();
        }
        /// <summary>Draws the shown section again with its closest point in the colour now set.</summary>
        public void UpdateSectionClosestPointColor()
        {
            RedrawSection();
        }
        public void RemoveAllSections()
        {
            // Drops the live section as well, so nothing is drawn once the taken sections are
            // cleared.
            LiveSection = null;
            RemoveAllChainageSections();
        }
        /// <summary>Drops the taken chainages and their bounds; the live section, if any, is shown again.</summary>
        public void RemoveAllChainageSections()
        {
            CrossSectionList.Clear();
            ClearSectionBounds();
            // With no taken chainages there is nothing unsaved.
            SavedChainages = true;
            if (HostView is ICrossSection host) host.SavedChainages = true;
            // The current section and its model are cleared before SetupMode runs. With no live
            // section, the scene and grid are then left empty; otherwise SetupMode draws the live
            // section.
            CurrentSection = null;
            if (sectionScene.ModelList != null && sectionScene.ModelList[0] != null)
            {
                sectionScene.ModelList[0].DeleteModel();
                sectionScene.ModelList[0] = null;
            }
            SetupMode();
            LoadGrid();
            sectionScene.Invalidate();
        }
        public void AddSection(BELMETO.Models.CrossSection section)
        {
            // Each added section is marked for printing. Report scales are worked out only when
            // one of them is missing or not positive.
            section.Print = true;
            if (section.CurScaleX <= 0 || section.CurScaleY <= 0) UpdateSectionScaleTo(section);
            CrossSectionList.Add(section);
        }
        public void RedrawShapes(Alignment alignment, Shape calculationShape, List<Shape> displayShapes)
        {

        }

        public void RedrawBestFit()
        {

        }

        /// <summary>Works out the report scales of every section from the report settings.</summary>
        public void UpdateScaleTo()
        {
            // The live section's scales are updated as well, even when it is not in the list.
            foreach (BELMETO.Models.CrossSection section in CrossSectionList) UpdateSectionScaleTo(section);
            if (LiveSection != null) UpdateSectionScaleTo(LiveSection);
        }
        public void UpdateSectionScaleTo(BELMETO.Models.CrossSection section)
        {
            // Both scales start at 0. When the report settings give none that are positive, the
            // section keeps its previous scales.
            double scaleX = 0, scaleY = 0;
            ApplicationSettings.Report.GetScaleForSection(section.SectionBounds, ref scaleX, ref scaleY);
            if (scaleX <= 0 || scaleY <= 0) return;
            // The base scale and the current scale both take the computed value.
            section.ScaleX = section.CurScaleX = scaleX;
            section.ScaleY = section.CurScaleY = scaleY;
        }
        /// <summary>
        /// The section's results (with the fit it carries; the report re-fits before it asks),
        /// keyed by the view's columns so that the report's result choices find them. Runs on
        /// the section worker too, so it touches no control.
        /// </summary>
        public void CalculateSectionResults(BELMETO.Models.CrossSection section, int bestFitMethod = -1)
        {
            if (section == null) return;
            // CalculateResults fills section.Results. Each key is then replaced by the view's
            // column pair with the same English name, for example a key ending in "Radius" becomes
            // Radius. Keys with no matching column stay as they are. If two keys map to one
            // column, the later value wins.
            section.CalculateResults();
            Dictionary<string, (string, string)> columns = ResultColumns();
            Dictionary<(string, string), string> results = new Dictionary<(string, string), string>();
            foreach (KeyValuePair<(string, string), string> result in section.Results)
                results[columns.TryGetValue(result.Key.Item2, out (string, string) column) ? column : result.Key] = result.Value;
            section.Results = results;
        }
        public void CalculateSectionData(BELMETO.Models.CrossSection section, int bestFitMethod = -1)
        {
            // A null section is ignored.
            section?.CalculateData();
        }
        /// <summary>
        /// Opens the section report on the given sections, or on the taken chainages (the live
        /// section when none are taken). Sections without report scales get them first.
        /// </summary>
        public void PrintReport(List<BELMETO.Models.CrossSection> sections = null)
        {
            // The report is gated by the cross-section licence check.
            if (!Program.GetCrossection())
            {
                BELMETOMessageBox.Show(Program.Language.SectionsLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            sections = sections ?? SectionsToUse();
            // An empty set of sections gives a warning and no report.
            if (sections.Count == 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SetupScene();
            foreach (BELMETO.Models.CrossSection section in sections)
            {
                if (section.CurScaleX <= 0 || section.CurScaleY <= 0) UpdateSectionScaleTo(section);
            }
            // The report is given this view, along with the sections, and is disposed when its
            // dialog closes.
            using (SectionReport report = new SectionReport(this, sections))
            {
                report.SetupMenu();
                report.ShowDialog();
            }
        }

        public void AddToChainage()
        {
            // The live section is preferred over the one shown; when both are null, AddToChainages
            // shows a warning.
            AddToChainages(LiveSection ?? CurrentSection);
        }

        public void SelectPointInGrid(int index)
        {
            // Indexes outside the grid's rows are ignored.
            if (index >= 0 && index < sectionGrid.Sheets[0].RowCount) sectionGrid.Sheets[0].ActiveRowIndex = index;
        }
        #endregion

        /// <summary>
        /// The taken sections and the live section placed on the alignment take their design and
        /// dynamic shapes again from the current alignment and the shape control, with the tunnel
        /// settings now set; the shown section is drawn again.
        /// </summary>
        public void UpdateSectionShapes()
        {
            // Available only when Program.GetTunnel allows it.
            if (!Program.GetTunnel()) return;
            System.ComponentModel.BackgroundWorker worker = null;
            foreach (BELMETO.Models.CrossSection section in AlignmentSections())
            {
                // The shape control comes from the scene's parent view, or from this view when the
                // scene has no parent.
                section.GetSectionShapes(Program.FileController.CurrentAlignment, (SectionScene.ParentView ?? this).Geometry.ShapeControl, ApplicationSettings.Tunnel, ref worker);
                // Results are worked out again after the shapes change, so printed values follow
                // the new shapes.
                CalculateSectionResults(section, -1);
            }
            RedrawSection();
        }
        /// <summary>
        /// The sections with a design shape are fitted again by the best fit method now set (and
        /// hold vertical), their fitted shapes, data and results worked out again; the shown
        /// section is drawn again.
        /// </summary>
        public void UpdateSectionBestFit()
        {
            if (!Program.GetTunnel()) return;
            // The order matters: the best fit is computed first, then the fitted shapes from it,
            // then the data, and the results last.
            foreach (BELMETO.Models.CrossSection section in AlignmentSections().Where(s => s.DesignShape != null))
            {
                section.CalculateBestFit(ApplicationSettings.Tunnel, true, ApplicationSettings.Tunnel.BestFitMethod);
                section.CalculateFittedShapes(Program.FileController.CurrentAlignment, (SectionScene.ParentView ?? this).Geometry.ShapeControl, ApplicationSettings.Tunnel);
                CalculateSectionData(section, -1);
                CalculateSectionResults(section, ApplicationSettings.Tunnel.BestFitMethod);
            }
            RedrawSection();
        }
        /// <summary>The taken sections and the live section that have a chainage on the alignment.</summary>
        private IEnumerable<BELMETO.Models.CrossSection> AlignmentSections()
        {
            // Distinct drops the live section when it is also in the list, using the section
            // type's default equality. ToList takes a snapshot before the loops change the
            // sections.
            return CrossSectionList.Concat(new[] { LiveSection }).Where(s => s != null && s.Chainage != 1e20).Distinct().ToList();
        }
        /// <summary>Saves the taken chainages as one comma-separated line (.csv/.txt), the form Take Sections reads.</summary>
        public void SaveChainages()
        {
            // Sections with the 1e+20 chainage are left out; if none remain, an error message is
            // shown and no dialog opens.
            List<double> chainages = CrossSectionList.Where(s => s.Chainage != 1e+20).Select(s => s.Chainage).ToList();
            if (chainages.Count <= 0)
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0170"], Program.Language["CO_CHAINAGES"]), Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = Program.Language["MB_0049"];
                dialog.Filter = string.Format(Program.Language["MB_0167"], Program.Language["CO_CHAINAGE"]) + "(*.csv; *.txt;) | *.csv; *.txt;";
                if (Program.FileController.CurrentAlignment != null) dialog.InitialDirectory = Program.FileController.CurrentAlignment.Directory();
                if (dialog.ShowDialog() != DialogResult.OK) return;
                // Chainages are joined with commas on one line in list (chainage) order; 100, 120
                // and 140 give 100,120,140.
                File.WriteAllText(dialog.FileName, string.Join(",", chainages.Select(c => c.ToString())));
                SavedChainages = true;
                if (HostView is ICrossSection host) host.SavedChainages = true;
            }
        }

        #region Methods from View Implementation
        // Do an action.
        public override void DoToolBarAction(Services.Action action)
        {
            // Actions not listed here are ignored by this view.
            switch (action)
            {
                case Services.Action.ZoomExtents:
                    ZoomExtents();
                    break;
                case Services.Action.ZoomWindow:
                    // The button is checked and its MouseUp handler called directly, so the
                    // toolbar takes the same path as a click on the button.
                    buttonZoomWindow.Checked = true;
                    buttonZoomWindow_MouseUp(buttonZoomWindow, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    break;
                case Services.Action.PickPoint:
                    // Any movement mode is closed and the pick button checked; the existing
                    // interface mode is kept.
                    CloseCurrentMovementMode(SceneType.CROSSSECTION);
                    buttonPickPoint.Checked = true;
                    break;
                case Services.Action.TakeSections:
                    ManageSectionChainages();
                    break;
                case Services.Action.Redraw:
                    // Redraw here means working out the report scales again and then drawing the
                    // section again.
                    ReScale();
                    break;
            }
        }
        #endregion

        #region Old CrossSectionForm implementations
        private void UpdateMouseCoords(MouseEventArgs e)
        {
            // A null point, such as one off the section, shows NA for every axis. Z is always
            // reported as N/A. The coordinates go to the container of the DTM view, or of the
            // view holding the section scene (a point cloud view has no DTM view).
            Point3D point = this.SectionScene.GetPointFromScreenPoint(e.X, e.Y);
            string strZ = "N/A";

            string coords = "";
            if (point == null) coords = "X: NA, Y: NA, Z: NA";
            else{ coords = "X: " + ApplicationSettings.Window.GetDecimalString(point.X) + ", Y: " +
                                ApplicationSettings.Window.GetDecimalString(point.Y) + ", Z: " +
                                strZ;
}

            ((View)ParentDTMView ?? SectionScene.ParentView)?.ViewContainer?.UpdateCoords(coords);
        }

        private void Exit()
        {
            // The scene is undocked and its temporary line cleared. The scene is repainted before
            // its mouse handlers are detached and its parent view is asked to take it back.
            this.sectionScene.Dock = DockStyle.None;
            this.sectionScene.TempLine = new Line();
            this.sectionScene.Invalidate();
            this.sectionScene.MouseMove -= CrossSection_MouseMove;
            this.sectionScene.MouseUp -= CrossSection_MouseUp;
            this.sectionScene.MouseDown -= CrossSection_MouseDown;
            this.sectionScene.MouseWheel -= CrossSection_MouseWheel;

            (SectionScene.ParentView as ICrossSection)?.ReturnCrossSection();
        }
        #endregion

        private void Redraw()
        {
            // Draws the current section again and repaints the scene.
            RedrawSection();
            sectionScene.Invalidate();
        }

        private void ReScale()
        {
            // Scales are updated before the redraw, so the redraw uses them.
            UpdateScaleTo();
            Redraw();
        }

        /// <summary>
        /// Prints the tunnel (wriggle) results of the sections with a design shape: for each
        /// chainage the best fit centre's offset from the design centre (dX, dY), the fitted
        /// radius for a circle fit, and the best fit centre's E, N, L.
        /// </summary>
        public void PrintWriggleResults()
        {
            List<string[]> rows = new List<string[]>();
            foreach (BELMETO.Models.CrossSection section in SectionsToUse().Where(s => s.DesignShape != null))
            {
                // Results are worked out again just before printing.
                CalculateSectionResults(section);
                // A circle fit is detected by the presence of a Radius result. It then selects the
                // circle-fit columns, while the headers keep the best fit captions.
                bool circle = section.Results.ContainsKey(Radius);
                rows.Add(new[] { ChainageText(section),
                    ResultOf(section, circle ? CircleFitAxisOffsetX : BestFitDX), ResultOf(section, circle ? CircleFitAxisOffsetY : BestFitDY), ResultOf(section, Radius),
                    ResultOf(section, circle ? CircleFitE : BestFitE), ResultOf(section, circle ? CircleFitN : BestFitN), ResultOf(section, circle ? CircleFitL : BestFitL) });
            }
            PrintTable(Program.Language["CS_0017"], new[] { Program.Language["CO_CHAINAGE"], DX.Item1, DY.Item1, Radius.Item1, BestFitE.Item1, BestFitN.Item1, BestFitL.Item1 }, rows);
        }

        /// <summary>Prints the over- and underbreak areas and the least and greatest clearance of each section with a design shape, and the totals.</summary>
        public void PrintOverbreakResults()
        {
            List<string[]> rows = new List<string[]>();
            // Each section's over- and underbreak are added to running totals; for example, 0.4
            // and 0.6 give 1.0.
            double over = 0, under = 0;
            foreach (BELMETO.Models.CrossSection section in SectionsToUse().Where(s => s.DesignShape != null))
            {
                CalculateSectionResults(section);
                over += section.Overbreak;
                under += section.Underbreak;
                rows.Add(new[] { ChainageText(section), ApplicationSettings.Window.GetDecimalString(section.Overbreak), ApplicationSettings.Window.GetDecimalString(section.Underbreak),
                    ResultOf(section, MinClearance), ResultOf(section, MaxClearance) });
            }
            // The totals row is added only when at least one section was printed.
            if (rows.Count > 0) rows.Add(new[] { TotalOverbreak.Item1 + " / " + TotalUnderbreak.Item1, ApplicationSettings.Window.GetDecimalString(over), ApplicationSettings.Window.GetDecimalString(under), "", "" });
            PrintTable(Overbreak.Item1 + " / " + Underbreak.Item1, new[] { Program.Language["CO_CHAINAGE"], Overbreak.Item1, Underbreak.Item1, MinClearance.Item1, MaxClearance.Item1 }, rows);
        }

        /// <summary>Prints each point's departure from the design shape (its clearance, positive outside) with its chainage, offset and level.</summary>
        public void PrintTunnelDepartures()
        {
            List<string[]> rows = new List<string[]>();
            foreach (BELMETO.Models.CrossSection section in SectionsToUse().Where(s => s.DesignShape != null))
            {
                // Each clearance entry holds offset (X less StringCenter.X), level (Y) and
                // clearance (Z); X 11.2 with a centre of 10 prints an offset of 1.2.
                foreach (Point3D c in section.Clearances)
                    rows.Add(new[] { ChainageText(section), ApplicationSettings.Window.GetDecimalString(c.X - section.StringCenter.X), ApplicationSettings.Window.GetDecimalString(c.Y), ApplicationSettings.Window.GetDecimalString(c.Z) });
            }
            PrintTable(Clearance.Item1, new[] { Program.Language["CO_CHAINAGE"], Offset.Item1, Level.Item1, Clearance.Item1 }, rows);
        }

        #region Other stuff
        public void LoadGrid()
        {
            // Layout is suspended while the grid is rebuilt.
            sectionGrid.SuspendLayout();

            // Setting the row count to 0 clears the previous rows. When neither branch below
            // applies, the grid stays empty with its previous columns.
            sectionGrid.Sheets[0].RowCount = 0;

            // One row per point of the shown section (the points its results use): offset from
            // the alignment, level and, on a tunnel section, the clearance to the design shape.
            BELMETO.Models.CrossSection section = CurrentSection;
            if (section != null)
            {
                List<SectionPoint> points = section.CalculationPoints.Count > 0 ? section.CalculationPoints : section.OriginalPoints;
                // The clearance column is shown only when there is one clearance per point, so
                // Clearances[i] belongs to points[i]. Twenty points with twenty clearances give
                // three columns, and with nineteen give two.
                bool clearances = section.Clearances.Count == points.Count && points.Count > 0;
                sectionGrid.Sheets[0].ColumnCount = clearances ? 3 : 2;
                sectionGrid.Sheets[0].ColumnHeader.Cells[0, 0].Text = Offset.Item1;
                sectionGrid.Sheets[0].ColumnHeader.Cells[0, 1].Text = Level.Item1;
                if (clearances) sectionGrid.Sheets[0].ColumnHeader.Cells[0, 2].Text = Clearance.Item1;
                sectionGrid.Sheets[0].RowCount = points.Count;
                for (int i = 0; i < points.Count; i++)
                {
                    sectionGrid.Sheets[0].SetText(i, 0, ApplicationSettings.Window.GetDecimalString(points[i].X - section.StringCenter.X));
                    sectionGrid.Sheets[0].SetText(i, 1, ApplicationSettings.Window.GetDecimalString(points[i].Y));
                    if (clearances) sectionGrid.Sheets[0].SetText(i, 2, ApplicationSettings.Window.GetDecimalString(section.Clearances[i].Z));
                }
            }
            else if (ParentDTMView != null && sectionScene.ModelList != null && sectionScene.ModelList.Count > 0 && sectionScene.ModelList[0] != null)
            {
                // A DTM's live section: one row per point of the foreground model's section, its
                // distance along the section line and its level.
                System.ComponentModel.BindingList<DTMPoint> points = sectionScene.ModelList[0].Points;
                sectionGrid.Sheets[0].ColumnCount = 2;
                sectionGrid.Sheets[0].ColumnHeader.Cells[0, 0].Text = Program.Language["PC_0007"];
                sectionGrid.Sheets[0].ColumnHeader.Cells[0, 1].Text = Level.Item1;
                sectionGrid.Sheets[0].RowCount = points.Count;
                for (int i = 0; i < points.Count; i++)
                {
                    // The distance along the section is printed as it is, not as an offset from a
                    // centre.
                    sectionGrid.Sheets[0].SetText(i, 0, ApplicationSettings.Window.GetDecimalString(points[i].X));
                    sectionGrid.Sheets[0].SetText(i, 1, ApplicationSettings.Window.GetDecimalString(points[i].Y));
                }
            }

            // Layout resumes once every row is set.
            sectionGrid.ResumeLayout();
        }
        #endregion
    }

}
