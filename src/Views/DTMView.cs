using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Native.BELMETOFile;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Modes;
using BELRORO.Properties;
using BELRORO.Services;
using FarPoint.Win.Spread;
using OpenTK.Graphics.OpenGL;
using Action = BELRORO.Services.Action;

namespace BELRORO.Views
{
    /// <summary>
    /// The view of a DTM tab: the model's scene with its toolbar of modes, the show-settings tree
    /// and layer list on the left, the model info window and string list on the right, and the
    /// editing table and live section below. The foreground model is the one held by the scene;
    /// every other open model is drawn behind it as a background model.
    /// </summary>
    public partial class DTMView : View, IDTMView, IFileControl, ISetup, IKeyboard, IInterfaceMode, IMovementMode,
        IControlMode, ICrossSection, IWorkspace, IDatasource
    {
        // Column order of the editing table.
        private const int ColumnID = 0;
        private const int ColumnX = 1;
        private const int ColumnY = 2;
        private const int ColumnZ = 3;
        private const int ColumnLayers = 4;
        private const int ColumnChainage = 5;
        private const int ColumnOffset = 6;
        private const int ColumnCount = 7;

        private readonly DTMScene dtmScene;
        private readonly MenuStrip menuTop;
        private readonly ToolTip viewTooltip = new ToolTip();
        private readonly SplitContainer splitSide;
        private readonly SplitContainer splitSideLists;
        private readonly SplitContainer splitCentre;
        private readonly SplitContainer splitScene;
        private readonly SplitContainer splitInfo;
        private readonly SplitContainer splitBottom;
        private readonly TreeView showSettingsTree;
        private readonly CheckedListBox layersList;
        private readonly PropertyGrid modelInfoGrid;
        private readonly ListBox stringList;
        private readonly Panel helpPanelHost;
        private readonly FpSpread editingTable;
        private readonly Panel sectionHost;
        private readonly ToolStripComboBox surfaceCombo;

        /// <summary>
        /// Forms this view opened without waiting on them; CloseAllForms closes them.
        /// </summary>
        private readonly List<Form> openForms = new List<Form>();

        /// <summary>
        /// Point of the editing table's row; the table lists the foreground model's points in
        /// model order, so a row index is a point index.
        /// </summary>
        private readonly Dictionary<DTMPoint, int> rowOfPoint = new Dictionary<DTMPoint, int>();

        private LiveSectionView liveSectionView;
        private bool updatingLists;
        private bool firstFrameDrawn;

        // Which of the optional panels show.
        private bool tableShown;
        private bool sectionShown;
        private bool infoShown;
        private bool stringsShown;

        #region Toolbar buttons
        private readonly BELMETOToolStripToggleButton buttonPickPoint = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonSelectByPolygon = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonCrossingLine = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonSelectAll = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonDeselectAll = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonZoomWindow = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonZoomRealTime = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonZoomExtents = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonPan = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonOrbit = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonPlanView = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonAddPoint = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonDragPoint = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonDeletePoint = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonAddBreakline = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonTriangulate = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonVolume = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonSurfaceByLine = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonSurfaceInPoly = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonSurfaceLeftOfLine = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonSurfaceRightOfLine = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonSurfaceAttachedToLine = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonSurfaceSettings = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonOffsetLine = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonLineSelector = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonLiveSection = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonDriveThrough = new BELMETOToolStripToggleButton();
        private readonly BELMETOToolStripToggleButton buttonStreetView = new BELMETOToolStripToggleButton();
        #endregion

        public DTMView()
        {
            SuspendLayout();
            Name = "DTMView";
            BackColor = Color.White;

            dtmScene = new DTMScene { Dock = DockStyle.Fill, Name = "dtmScene" };

            menuTop = new MenuStrip
            {
                Dock = DockStyle.Top,
                Padding = new Padding(0),
                Renderer = new BELMETOToolStripRenderer(),
                Stretch = true
            };
            surfaceCombo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 140 };
            menuTop.Items.AddRange(new ToolStripItem[]
            {
                buttonPickPoint, buttonSelectByPolygon, buttonCrossingLine, buttonSelectAll, buttonDeselectAll,
                new ToolStripSeparator(),
                buttonZoomWindow, buttonZoomRealTime, buttonZoomExtents, buttonPan, buttonOrbit, buttonPlanView,
                new ToolStripSeparator(),
                buttonAddPoint, buttonDragPoint, buttonDeletePoint, buttonAddBreakline, buttonTriangulate, buttonVolume,
                new ToolStripSeparator(),
                buttonSurfaceByLine, buttonSurfaceInPoly, buttonSurfaceLeftOfLine, buttonSurfaceRightOfLine,
                buttonSurfaceAttachedToLine, surfaceCombo, buttonSurfaceSettings,
                new ToolStripSeparator(),
                buttonOffsetLine, buttonLineSelector, buttonLiveSection, buttonDriveThrough, buttonStreetView
            });
            foreach (ToolStripItem item in menuTop.Items)
            {
                if (item is BELMETOToolStripToggleButton button)
                {
                    button.AutoSize = false;
                    button.Size = new Size(24, 24);
                    button.Margin = new Padding(3, 1, 0, 2);
                }
            }

            // Left: the show-settings tree above the layer list.
            showSettingsTree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true, HideSelection = false };
            layersList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false, ForeColor = Color.Black, BackColor = Color.White };
            splitSideLists = NewSplit(Orientation.Horizontal);
            splitSideLists.Panel1.Controls.Add(showSettingsTree);
            splitSideLists.Panel2.Controls.Add(layersList);

            // The active mode's help panel sits under the lists while the mode runs.
            helpPanelHost = new Panel { Dock = DockStyle.Bottom, Height = 0, Visible = false };

            splitSide = NewSplit(Orientation.Vertical);
            splitSide.FixedPanel = FixedPanel.Panel1;
            splitSide.Panel1.Controls.Add(splitSideLists);
            splitSide.Panel1.Controls.Add(helpPanelHost);

            // Right of the scene: the model info window above the string list.
            modelInfoGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
            stringList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            splitInfo = NewSplit(Orientation.Horizontal);
            splitInfo.Panel1.Controls.Add(modelInfoGrid);
            splitInfo.Panel2.Controls.Add(stringList);

            splitScene = NewSplit(Orientation.Vertical);
            splitScene.FixedPanel = FixedPanel.Panel2;
            splitScene.Panel1.Controls.Add(dtmScene);
            splitScene.Panel2.Controls.Add(splitInfo);

            // Below the scene: the editing table beside the live section.
            editingTable = new FpSpread(LegacyBehaviors.None, null) { Dock = DockStyle.Fill };
            sectionHost = new Panel { Dock = DockStyle.Fill };
            splitBottom = NewSplit(Orientation.Vertical);
            splitBottom.Panel1.Controls.Add(editingTable);
            splitBottom.Panel2.Controls.Add(sectionHost);

            splitCentre = NewSplit(Orientation.Horizontal);
            splitCentre.FixedPanel = FixedPanel.Panel2;
            splitCentre.Panel1.Controls.Add(splitScene);
            splitCentre.Panel2.Controls.Add(splitBottom);

            splitSide.Panel2.Controls.Add(splitCentre);

            Controls.Add(splitSide);
            Controls.Add(menuTop);

            // Only the scene and the layer/show-settings lists show at first; the View menu
            // toggles the rest.
            ApplyInfoLayout();
            ApplyBottomLayout();

            ResumeLayout(false);
        }

        private static SplitContainer NewSplit(Orientation orientation)
        {
            return new SplitContainer { Dock = DockStyle.Fill, Orientation = orientation, BorderStyle = BorderStyle.None };
        }

        #region Properties

        public InterfaceMode CurrentInterfaceMode { get; set; }

        public MovementMode CurrentMovementMode { get; set; }

        public ControlMode CurrentControlMode { get; set; }

        /// <summary>
        /// The live section view shown under the scene while a live section is taken. It is
        /// created on first use.
        /// </summary>
        public CrossSectionView SectionView { get; set; }

        /// <summary>
        /// The model in the foreground of this view, held by its scene.
        /// </summary>
        public DTM ForegroundModel
        {
            get => dtmScene.ForegroundModel;
            set => dtmScene.ForegroundModel = value;
        }

        #endregion

        #region Setup

        /// <summary>
        /// Second stage of construction, once the view sits in its container: the scene gets its
        /// shaders and events, the translated texts and toolbar are set up, and the default
        /// modes start. The scene's model is given before this runs.
        /// </summary>
        public override void Initialize()
        {
            dtmScene.Type = SceneType.ORIGINAL;
            dtmScene.InitializeShaders(this);
            dtmScene.Paint += DtmScene_Paint;
            dtmScene.SizeChanged += (s, e) => dtmScene.Invalidate();
            dtmScene.MouseMove += DtmScene_MouseMove;
            dtmScene.MouseDown += DtmScene_MouseDown;
            dtmScene.MouseUp += DtmScene_MouseUp;
            dtmScene.MouseWheel += DtmScene_MouseWheel;

            showSettingsTree.AfterCheck += ShowSettingsTree_AfterCheck;
            layersList.ItemCheck += LayersList_ItemCheck;
            stringList.SelectedIndexChanged += StringList_SelectedIndexChanged;
            surfaceCombo.SelectedIndexChanged += SurfaceCombo_SelectedIndexChanged;
            editingTable.CellClick += EditingTable_CellClick;
            editingTable.Change += EditingTable_Change;
            SetupEditingTableColumns();

            // Texts and toolbar (View.Initialize runs SetupText and SetupMenu).
            base.Initialize();

            SetSplit(splitSide, 220);
            SetSplit(splitSideLists, Math.Max(splitSideLists.Height / 2, 100));

            SetDefaultInterfaceMode();
            SetDefaultControlMode();
        }

        /// <summary>
        /// Applies the translated texts; it can run again after the language changes.
        /// </summary>
        public void SetupText()
        {
            var sheet = editingTable.Sheets[0];
            if (sheet.ColumnCount == ColumnCount)
            {
                sheet.Columns[ColumnID].Label = Program.Language["DM_0013"];
                sheet.Columns[ColumnX].Label = Program.Language["AI_0001"];
                sheet.Columns[ColumnY].Label = Program.Language["AI_0002"];
                sheet.Columns[ColumnZ].Label = Program.Language["AI_0003"];
                sheet.Columns[ColumnLayers].Label = "Layers";
                sheet.Columns[ColumnChainage].Label = Program.Language["CO_CHAINAGE"];
                sheet.Columns[ColumnOffset].Label = Program.Language["CO_OFFSET"];
            }
            SectionView?.SetupText();
            (CurrentInterfaceMode?.HelpPanel as ISetup)?.SetupText();
        }

        /// <summary>
        /// Gives each toolbar button its icon, tooltip and handler. Handlers are added with +=, so
        /// this runs once per view. Buttons act on the hosted button's MouseUp, after it has
        /// toggled, so a handler reads the new checked state.
        /// </summary>
        public void SetupMenu()
        {
            SetupButton(buttonPickPoint, Resources.Select, Program.Language["TT_0001"], true, (s, e) => PickPoint());
            SetupButton(buttonSelectByPolygon, Resources.SelectByPoly32, Program.Language["TT_0015"], true,
                (s, e) => ToggleInterface(buttonSelectByPolygon, InterfaceModes.SelectByPolygon, SelectByPolygon));
            SetupButton(buttonCrossingLine, Resources.CrossingLine, Program.Language["TT_0119"], true,
                (s, e) => ToggleInterface(buttonCrossingLine, InterfaceModes.CrossingLine, CrossingLine));
            SetupButton(buttonSelectAll, Resources.SelectAll, Program.Language["TT_0017"], false, (s, e) => SelectAll());
            SetupButton(buttonDeselectAll, Resources.SelectNone, Program.Language["TT_0018"], false, (s, e) => DeselectAll());

            SetupButton(buttonZoomWindow, Resources.ZoomWindow, Program.Language["TT_0002"], true,
                (s, e) => ToggleMovement(buttonZoomWindow, ZoomWindow));
            SetupButton(buttonZoomRealTime, Resources.ZoomRealTime, Program.Language["TT_0003"], true,
                (s, e) => ToggleMovement(buttonZoomRealTime, ZoomRealTime));
            SetupButton(buttonZoomExtents, Resources.ZoomExtents, Program.Language["TT_0004"], false, (s, e) => ZoomExtents());
            SetupButton(buttonPan, Resources.Pan, Program.Language["TT_0005"], true, (s, e) => ToggleMovement(buttonPan, Pan));
            SetupButton(buttonOrbit, Resources.Rotate, Program.Language["TT_0006"], true, (s, e) => ToggleMovement(buttonOrbit, OrbitMovement));
            SetupButton(buttonPlanView, Resources.PlanView, "Plan View", false, (s, e) => PlanView());

            SetupButton(buttonAddPoint, Resources.AddPoint32, Program.Language["TT_0007"], true,
                (s, e) => ToggleInterface(buttonAddPoint, InterfaceModes.AddPoint, AddPoint));
            SetupButton(buttonDragPoint, Resources.DragPoint32, Program.Language["TT_0010"], true,
                (s, e) => ToggleInterface(buttonDragPoint, InterfaceModes.DragPoint, DragPoint));
            SetupButton(buttonDeletePoint, Resources.DeletePoint, Program.Language["TT_0008"], true,
                (s, e) => ToggleInterface(buttonDeletePoint, InterfaceModes.DeletePoint, DeletePoint));
            SetupButton(buttonAddBreakline, Resources.BreakLine, Program.Language["DM_0008"], true,
                (s, e) => ToggleInterface(buttonAddBreakline, InterfaceModes.AddBreakline, AddBreakline));
            SetupButton(buttonTriangulate, Resources.Triangulate, Program.Language["TT_0116"], false, (s, e) => Triangulate());
            SetupButton(buttonVolume, Resources.PolyVol32, "Volume Within Polygon", true,
                (s, e) => ToggleInterface(buttonVolume, InterfaceModes.VolumeByPolygon, VolumeWithinPolygon));

            SetupButton(buttonSurfaceByLine, Resources.ChangeSurfaceByCrossingLine32, "Change Surface By Line", true,
                (s, e) => ToggleInterface(buttonSurfaceByLine, InterfaceModes.ChangeSurfaceByLine, ChangeSurfaceByLine));
            SetupButton(buttonSurfaceInPoly, Resources.ChangeSurfaceWithinPolygon32, "Change Surface In Polygon", true,
                (s, e) => ToggleInterface(buttonSurfaceInPoly, InterfaceModes.ChangeSurfaceInPoly, ChangeSurfaceInPolygon));
            SetupButton(buttonSurfaceLeftOfLine, Resources.ChangeSurfaceLeftofLine32, "Change Surface Left Of Line", true,
                (s, e) => ToggleSurfaceAttachedToLine(buttonSurfaceLeftOfLine, -1));
            SetupButton(buttonSurfaceRightOfLine, Resources.ChangeSurfaceRightofLine32, "Change Surface Right Of Line", true,
                (s, e) => ToggleSurfaceAttachedToLine(buttonSurfaceRightOfLine, 1));
            SetupButton(buttonSurfaceAttachedToLine, Resources.ChangeSurfaceEitherSideofLine32, "Change Surface Attached To Line", true,
                (s, e) => ToggleSurfaceAttachedToLine(buttonSurfaceAttachedToLine, 0));
            SetupButton(buttonSurfaceSettings, Resources.SettingsCog24, Program.Language["DM_0009"], false, (s, e) => OpenSurfaceSettings());
            surfaceCombo.ToolTipText = Program.Language["DM_0009"];

            SetupButton(buttonOffsetLine, Resources.XLine32, "Offset Line", true,
                (s, e) => ToggleInterface(buttonOffsetLine, InterfaceModes.OffsetLine, OffsetLine));
            SetupButton(buttonLineSelector, Resources.PolyLineSelect, "Line Selector", true,
                (s, e) => ToggleInterface(buttonLineSelector, InterfaceModes.LineSelector, LineSelector));
            SetupButton(buttonLiveSection, Resources.LiveSection, Program.Language["TT_0022"], true,
                (s, e) => ToggleInterface(buttonLiveSection, InterfaceModes.LiveSection, LiveSection));
            SetupButton(buttonDriveThrough, Resources.DriveThrough, Program.Language["TT_0019"], true, (s, e) =>
            {
                if (buttonDriveThrough.BELMETOToggleButtonControl.Checked) DriveThrough();
                else if (CurrentControlMode != null && CurrentControlMode.Mode == ControlModes.DriveThrough) CurrentControlMode.CloseMode(CurrentInterfaceMode, true);
            });
            SetupButton(buttonStreetView, Resources.StreetView, Program.Language["TT_0020"], true, (s, e) =>
            {
                if (buttonStreetView.BELMETOToggleButtonControl.Checked) StreetView();
                else if (CurrentControlMode != null && CurrentControlMode.Mode == ControlModes.StreetView) CurrentControlMode.CloseMode(CurrentInterfaceMode, true);
            });
        }

        private void SetupButton(BELMETOToolStripToggleButton button, Image image, string tooltip, bool checkOnClick, MouseEventHandler handler)
        {
            button.BELMETOToggleButtonControl.Image = image;
            button.BELMETOToggleButtonControl.CheckOnClick = checkOnClick;
            button.BELMETOToggleButtonControl.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Left) handler(s, e);
            };
            viewTooltip.SetToolTip(button.BELMETOToggleButtonControl, tooltip);
        }

        /// <summary>
        /// Sets a splitter within what the container allows; a distance that does not fit is
        /// left as it is.
        /// </summary>
        private static void SetSplit(SplitContainer split, int distance)
        {
            int size = split.Orientation == Orientation.Vertical ? split.Width : split.Height;
            int max = size - split.Panel2MinSize - split.SplitterWidth;
            if (max < split.Panel1MinSize) return;
            try
            {
                split.SplitterDistance = Math.Max(split.Panel1MinSize, Math.Min(distance, max));
            }
            catch (Exception) { }
        }

        #endregion

        #region Scene events

        private void DtmScene_Paint(object sender, PaintEventArgs e)
        {
            // The viewport follows the control's size on every frame.
            try
            {
                lock (Program.MainForm.DrawLock)
                {
                    dtmScene.MakeCurrent();
                    GL.Viewport(0, 0, dtmScene.ClientSize.Width, dtmScene.ClientSize.Height);
                }
            }
            catch (Exception) { }
            dtmScene.Draw();

            // The first frame can be shown at the size the GL drawable had when it was made;
            // one more frame, once the layout has settled, fills the whole scene.
            if (!firstFrameDrawn)
            {
                firstFrameDrawn = true;
                BeginInvoke((MethodInvoker)(() => dtmScene.Invalidate()));
            }
        }

        /// <summary>
        /// Mouse input goes to one mode: an active control mode (given the interface and
        /// movement modes), else the movement mode, else the interface mode. The status bar
        /// always shows the model coordinates under the cursor.
        /// </summary>
        private void DtmScene_MouseMove(object sender, MouseEventArgs e)
        {
            if (CurrentControlMode != null)
            {
                CurrentControlMode.DoMouseMove(e, CurrentInterfaceMode, CurrentMovementMode);
            }
            else if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoMouseMove(e);
            }
            else if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseMove(e);
            }
            else if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                dtmScene.Pan(e);
            }
            UpdateMouseCoords(e);
        }

        private void DtmScene_MouseDown(object sender, MouseEventArgs e)
        {
            dtmScene.Focus();
            if (CurrentControlMode != null)
            {
                CurrentControlMode.DoMouseDown(e, CurrentInterfaceMode, CurrentMovementMode);
            }
            else if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoMouseDown(e);
            }
            else if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseDown(e);
            }
            else
            {
                dtmScene.MouseStartX = e.X;
                dtmScene.MouseStartY = e.Y;
            }
        }

        private void DtmScene_MouseUp(object sender, MouseEventArgs e)
        {
            if (CurrentControlMode != null)
            {
                CurrentControlMode.DoMouseUp(e, CurrentInterfaceMode, CurrentMovementMode);
            }
            else if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoMouseUp(e);
            }
            else if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseUp(e);
            }
            else if (e.Button == MouseButtons.Middle)
            {
                dtmScene.PanFinal();
            }
        }

        private void DtmScene_MouseWheel(object sender, MouseEventArgs e)
        {
            if (CurrentControlMode != null)
            {
                CurrentControlMode.DoMouseWheel(e, CurrentInterfaceMode, CurrentMovementMode);
            }
            else if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoMouseWheel(e);
            }
            else if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseWheel(e);
            }
            else
            {
                dtmScene.Zoom(e);
            }
            dtmScene.Invalidate();
        }

        /// <summary>
        /// Shows the plan coordinates under the cursor, with the height of the foreground model
        /// there when the cursor is over a triangle, and the chainage and offset on the current
        /// alignment.
        /// </summary>
        private void UpdateMouseCoords(MouseEventArgs e)
        {
            if (ViewContainer == null) return;
            Point3D point = GetModelPointIn3D(e);
            if (point == null || double.IsNaN(point.X) || double.IsInfinity(point.X))
            {
                ViewContainer.UpdateCoords(1e20, 1e20, -999);
                return;
            }
            double level = -999;
            if (dtmScene.Is2D && ForegroundModel != null && ForegroundModel.Triangles.Count > 0)
            {
                Ray ray = dtmScene.GetRayFromScreenPoint(e.X, e.Y);
                Point3D hit = ForegroundModel.GetModelIntersection(ray, out BELMETO.Models.Triangle triangle);
                if (hit != null) level = hit.Z;
            }
            else if (!dtmScene.Is2D)
            {
                level = point.Z;
            }
            ViewContainer.UpdateCoords(point.X, point.Y, level);
            if (Program.FileController.CurrentAlignment != null)
            {
                ViewContainer.UpdateChOffsetFromCoords(point.X, point.Y, level);
            }
        }

        #endregion

        #region Keyboard

        /// <summary>
        /// Each key goes to one mode, in the order the mouse uses: control, movement, interface.
        /// </summary>
        public void DoKeyDown(object sender, KeyEventArgs e)
        {
            if (CurrentControlMode != null)
            {
                CurrentControlMode.DoKeyDown(e, CurrentInterfaceMode, CurrentMovementMode);
            }
            else if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoKeyDown(e);
            }
            else if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoKeyDown(e);
            }
        }

        /// <summary>
        /// Same order as DoKeyDown, so a mode that saw a key go down also sees it come up.
        /// </summary>
        public void DoKeyUp(object sender, KeyEventArgs e)
        {
            if (CurrentControlMode != null)
            {
                CurrentControlMode.DoKeyUp(e, CurrentInterfaceMode, CurrentMovementMode);
            }
            else if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoKeyUp(e);
            }
            else if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoKeyUp(e);
            }
        }

        #endregion

        #region IFileControl

        /// <summary>
        /// Makes the model this view's foreground: the scene frames it (an empty model gets a
        /// small default frame around the origin), selections are cleared, and the tab title,
        /// window title, lists and table follow the model.
        /// </summary>
        public override void LoadForegroundModel(DTM model)
        {
            if (model == null) return;

            Program.MainForm.Cursor = Cursors.WaitCursor;
            try
            {
                dtmScene.ForegroundModel = model;
                dtmScene.SelectedPointsList = null;
                dtmScene.HighlightedPointsList = null;
                dtmScene.UnloadRenderItem(RenderItemType.SelectedPoints);
                dtmScene.UnloadRenderItem(RenderItemType.HighlightedPoints);
                dtmScene.DeselectAllLines();

                Bounds frame = model.Bounds != null && model.Bounds.IsValid ? model.Bounds : new Bounds(0, 0, 0, 0, 0, 0);
                dtmScene.InitializeBounds(frame);

                if (Parent is TabPage page)
                {
                    page.Text = model.Name;
                }
                if (ViewContainer != null && ViewContainer.CurrentView == this)
                {
                    ViewContainer.SetupTitle(model.FilePath);
                }

                UpdateView();
            }
            finally
            {
                Program.MainForm.Cursor = Cursors.Default;
            }
        }

        public DTM GetForeGroundModel()
        {
            return ForegroundModel;
        }

        /// <summary>
        /// Drops the model from the scene. When it was the foreground, an empty model takes its
        /// place, so the view always has one.
        /// </summary>
        public void UnloadModel(DTM model)
        {
            if (model == null) return;
            dtmScene.UnloadModelFromScene(model);
            if (model == ForegroundModel)
            {
                DTM empty = Program.FileController.CreateNewModel();
                Program.FileController.AddFile(empty);
                LoadForegroundModel(empty);
            }
            else
            {
                UpdateView();
            }
        }

        /// <summary>
        /// True for the foreground model and for the open models drawn behind it.
        /// </summary>
        public bool ContainsFile(DTM file)
        {
            if (file == null) return false;
            return file == ForegroundModel || Program.FileController.DTMFiles.Contains(file);
        }

        public void UpdateModel(DTM oldModel, DTM newModel)
        {
            if (oldModel == ForegroundModel)
            {
                LoadForegroundModel(newModel);
            }
            else
            {
                UpdateView();
            }
        }

        /// <summary>
        /// Redraws the scene and refills the panels from the current models.
        /// </summary>
        public void UpdateView()
        {
            SetupShowSettingsTreeView();
            LoadLayersList();
            fillSurfaceList();
            LoadModelInfo();
            LoadStringList();
            LoadEditingTable();
            dtmScene.Invalidate();
        }

        /// <summary>
        /// A model with unsaved changes can be saved; the text handed back is its file name.
        /// </summary>
        public bool CanSave(ref string fileName)
        {
            if (ForegroundModel == null) return false;
            if (!ForegroundModel.SaveRequired) return false;
            fileName = ForegroundModel.Name;
            return true;
        }

        /// <summary>
        /// Saves the foreground model to its .belmeto file, or asks for one when it has none.
        /// </summary>
        public bool SaveModel()
        {
            if (ForegroundModel == null) return false;
            if (!ForegroundModel.SaveModel()) return false;
            AfterSave();
            return true;
        }

        /// <summary>
        /// Saves the foreground model under a new .belmeto file chosen by the user.
        /// </summary>
        public bool SaveModelAs()
        {
            if (ForegroundModel == null) return false;
            if (!ForegroundModel.ExportToBELMETO()) return false;
            Program.FileController.AddFileToRecents(ForegroundModel);
            AfterSave();
            return true;
        }

        private void AfterSave()
        {
            if (Parent is TabPage page) page.Text = ForegroundModel.Name;
            ViewContainer?.SetupTitle(ForegroundModel.FilePath);
            Program.MainForm.PopulateModelList();
        }

        /// <summary>
        /// Closes the foreground model (asking to save it when it has changes) and leaves an
        /// empty model in its place. Returns false when the user cancels.
        /// </summary>
        public bool CloseFile()
        {
            DTM model = ForegroundModel;
            if (model == null) return true;
            if (model.IsEmpty && !model.SaveRequired && (model.FilePath == null || model.FilePath == System.IO.Path.GetTempPath()))
            {
                return true;
            }
            if (!Program.FileController.UnloadFile(model))
            {
                return false;
            }
            // UnloadFile asks every view holding the model to unload it, which gives this view an
            // empty model; a view not yet listed gets one here.
            if (ForegroundModel == model)
            {
                DTM empty = Program.FileController.CreateNewModel();
                Program.FileController.AddFile(empty);
                LoadForegroundModel(empty);
            }
            Program.MainForm.PopulateModelList();
            return true;
        }

        #endregion

        #region Panels

        /// <summary>
        /// Closes the forms this view opened and left open (features manager, surface settings).
        /// </summary>
        public void CloseAllForms()
        {
            foreach (Form form in openForms.ToList())
            {
                if (!form.IsDisposed) form.Close();
            }
            openForms.Clear();
        }

        private void TrackForm(Form form)
        {
            openForms.Add(form);
            form.FormClosed += (s, e) => openForms.Remove(form);
        }

        public void ToggleEditingTable(bool show)
        {
            tableShown = show;
            ApplyBottomLayout();
            if (show) LoadEditingTable();
        }

        public void ToggleModelInfoWindow(bool show)
        {
            infoShown = show;
            ApplyInfoLayout();
            if (show) LoadModelInfo();
        }

        public void ToggleStringList(bool show)
        {
            stringsShown = show;
            ApplyInfoLayout();
            if (show) LoadStringList();
        }

        /// <summary>
        /// Right of the scene: the model info window above the string list, either alone, or
        /// nothing when neither is shown.
        /// </summary>
        private void ApplyInfoLayout()
        {
            if (!infoShown && !stringsShown)
            {
                splitScene.Panel2Collapsed = true;
                return;
            }
            bool wasHidden = splitScene.Panel2Collapsed;
            splitScene.Panel2Collapsed = false;
            if (infoShown && stringsShown)
            {
                splitInfo.Panel1Collapsed = false;
                splitInfo.Panel2Collapsed = false;
                SetSplit(splitInfo, splitInfo.Height / 2);
            }
            else if (infoShown)
            {
                splitInfo.Panel1Collapsed = false;
                splitInfo.Panel2Collapsed = true;
            }
            else
            {
                splitInfo.Panel2Collapsed = false;
                splitInfo.Panel1Collapsed = true;
            }
            if (wasHidden) SetSplit(splitScene, splitScene.Width - 260);
        }

        /// <summary>
        /// Below the scene: the editing table beside the live section, either alone, or nothing
        /// when neither is shown.
        /// </summary>
        private void ApplyBottomLayout()
        {
            if (!tableShown && !sectionShown)
            {
                splitCentre.Panel2Collapsed = true;
                return;
            }
            bool wasHidden = splitCentre.Panel2Collapsed;
            splitCentre.Panel2Collapsed = false;
            if (tableShown && sectionShown)
            {
                splitBottom.Panel1Collapsed = false;
                splitBottom.Panel2Collapsed = false;
                SetSplit(splitBottom, splitBottom.Width / 2);
            }
            else if (tableShown)
            {
                splitBottom.Panel1Collapsed = false;
                splitBottom.Panel2Collapsed = true;
            }
            else
            {
                splitBottom.Panel2Collapsed = false;
                splitBottom.Panel1Collapsed = true;
            }
            if (wasHidden) SetSplit(splitCentre, splitCentre.Height - 240);
        }

        /// <summary>
        /// Shows or hides the live section under the scene.
        /// </summary>
        private void ShowSectionPanel(bool show)
        {
            sectionShown = show;
            ApplyBottomLayout();
        }

        /// <summary>
        /// Shows the active mode's help panel under the side lists, or hides the host without one.
        /// </summary>
        private void ShowHelpPanel(InterfaceMode mode)
        {
            helpPanelHost.Controls.Clear();
            if (mode?.HelpPanel == null)
            {
                helpPanelHost.Visible = false;
                helpPanelHost.Height = 0;
                return;
            }
            mode.HelpPanel.Dock = DockStyle.Fill;
            helpPanelHost.Controls.Add(mode.HelpPanel);
            helpPanelHost.Height = Math.Max(mode.HelpPanel.Height, 120);
            helpPanelHost.Visible = true;
        }

        /// <summary>
        /// Fills the tree with the foreground model and every background model, each with a check
        /// box for the model and one for each kind of item it draws.
        /// </summary>
        public void SetupShowSettingsTreeView()
        {
            updatingLists = true;
            showSettingsTree.BeginUpdate();
            try
            {
                showSettingsTree.Nodes.Clear();
                if (ForegroundModel != null)
                {
                    showSettingsTree.Nodes.Add(ModelNode(ForegroundModel, Program.Language["DM_0019"]));
                }
                Program.FileController.SetBackgroundModels(ForegroundModel);
                foreach (DTM model in Program.FileController.BackgroundModels ?? new List<DTM>())
                {
                    if (model == null) continue;
                    showSettingsTree.Nodes.Add(ModelNode(model, Program.Language["DM_0020"]));
                }
                showSettingsTree.ExpandAll();
            }
            finally
            {
                showSettingsTree.EndUpdate();
                updatingLists = false;
            }
        }

        private static TreeNode ModelNode(DTM model, string role)
        {
            var node = new TreeNode(role + ": " + model.Name) { Tag = model, Checked = model.ShowSettingsEnabled };
            node.Nodes.Add(SettingNode("Points", model.ShowPoints));
            node.Nodes.Add(SettingNode(Program.Language["DM_0007"], model.ShowLines));
            node.Nodes.Add(SettingNode(Program.Language["DM_0009"], model.ShowSurfaces));
            node.Nodes.Add(SettingNode(Program.Language["DM_0010"], model.ShowTriangles));
            node.Nodes.Add(SettingNode(Program.Language["DM_0011"], model.ShowNonContourableTriangles));
            node.Nodes.Add(SettingNode("Blocks", model.ShowBlocks));
            node.Nodes.Add(SettingNode("Alignment", model.ShowAlignment));
            return node;
        }

        private static TreeNode SettingNode(string text, bool shown)
        {
            return new TreeNode(text) { Checked = shown };
        }

        /// <summary>
        /// Writes a changed check box back to its model and redraws.
        /// </summary>
        private void ShowSettingsTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (updatingLists || e.Node == null) return;
            DTM model = (e.Node.Tag ?? e.Node.Parent?.Tag) as DTM;
            if (model == null) return;
            if (e.Node.Parent == null)
            {
                model.ShowSettingsEnabled = e.Node.Checked;
            }
            else
            {
                bool shown = e.Node.Checked;
                switch (e.Node.Index)
                {
                    case 0: model.ShowPoints = shown; break;
                    case 1: model.ShowLines = shown; break;
                    case 2: model.ShowSurfaces = shown; break;
                    case 3: model.ShowTriangles = shown; break;
                    case 4: model.ShowNonContourableTriangles = shown; break;
                    case 5: model.ShowBlocks = shown; break;
                    case 6: model.ShowAlignment = shown; break;
                }
            }
            model.RenderModel();
            dtmScene.Invalidate();
        }

        /// <summary>
        /// Lists the foreground model's drawing layers, checked where the layer is drawn.
        /// </summary>
        public void LoadLayersList()
        {
            updatingLists = true;
            try
            {
                layersList.Items.Clear();
                if (ForegroundModel?.DrawingLayers == null) return;
                foreach (KeyValuePair<string, DrawingLayer> layer in ForegroundModel.DrawingLayers)
                {
                    layersList.Items.Add(layer.Key, layer.Value.Draw);
                }
            }
            finally
            {
                updatingLists = false;
            }
        }

        private void LayersList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (updatingLists || ForegroundModel?.DrawingLayers == null) return;
            string name = layersList.Items[e.Index] as string;
            if (name == null || !ForegroundModel.DrawingLayers.TryGetValue(name, out DrawingLayer layer)) return;
            layer.Draw = e.NewValue == CheckState.Checked;
            ForegroundModel.RenderModel();
            dtmScene.Invalidate();
        }

        /// <summary>
        /// Lists the foreground model's surfaces for the change-surface tools, making sure the
        /// model has at least its first surface. The chosen surface is kept when it still exists.
        /// </summary>
        public void fillSurfaceList()
        {
            if (ForegroundModel == null) return;
            if (ForegroundModel.Surfaces.Count == 0)
            {
                ForegroundModel.GetSurface(1);
            }
            int keep = SelectedSurfaceID();
            updatingLists = true;
            try
            {
                surfaceCombo.Items.Clear();
                foreach (TriangleSurface surface in ForegroundModel.Surfaces)
                {
                    surfaceCombo.Items.Add(new SurfaceItem(surface));
                }
                int index = surfaceCombo.Items.Cast<SurfaceItem>().ToList().FindIndex(i => i.Surface.ID == keep);
                if (index < 0) index = surfaceCombo.Items.Cast<SurfaceItem>().ToList().FindIndex(i => i.Surface.ID != 0);
                if (index < 0 && surfaceCombo.Items.Count > 0) index = 0;
                surfaceCombo.SelectedIndex = index;
            }
            finally
            {
                updatingLists = false;
            }
        }

        /// <summary>
        /// ID of the surface chosen for the change-surface tools; 1 when none is chosen.
        /// </summary>
        private int SelectedSurfaceID()
        {
            return (surfaceCombo.SelectedItem as SurfaceItem)?.Surface.ID ?? 1;
        }

        private void SurfaceCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (updatingLists) return;
            if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.surfaceSelectionIndex = SelectedSurfaceID();
            }
        }

        private sealed class SurfaceItem
        {
            public SurfaceItem(TriangleSurface surface)
            {
                Surface = surface;
            }

            public TriangleSurface Surface { get; }

            public override string ToString()
            {
                return string.IsNullOrEmpty(Surface.Name) ? "Surface " + Surface.ID : Surface.ID + ": " + Surface.Name;
            }
        }

        /// <summary>
        /// Opens the surface settings of the foreground model beside the view; it edits the
        /// surfaces as the user works, and the model is drawn again with them when it closes. It
        /// closes with the tab (CloseAllForms).
        /// </summary>
        private void OpenSurfaceSettings()
        {
            if (ForegroundModel == null) return;
            Form open = openForms.FirstOrDefault(f => f is SurfaceSettings && !f.IsDisposed);
            if (open != null)
            {
                open.Activate();
                return;
            }
            var form = new SurfaceSettings();
            TrackForm(form);
            form.FormClosed += (s, e) =>
            {
                if (IsDisposed || ForegroundModel == null) return;
                ForegroundModel.RenderModel();
                fillSurfaceList();
                dtmScene.Invalidate();
            };
            form.Show(ViewContainer);
        }

        /// <summary>
        /// Shows the foreground model's properties: name, source, counts and plan extent.
        /// </summary>
        private void LoadModelInfo()
        {
            DTM model = ForegroundModel;
            if (model == null)
            {
                modelInfoGrid.SelectedObject = null;
                return;
            }
            ModelProperties properties = model.Properties ?? new ModelProperties();
            properties.ModelName = model.Name;
            if (string.IsNullOrEmpty(properties.SourceFile) && model.FilePath != System.IO.Path.GetTempPath())
            {
                properties.SourceFile = model.FilePath;
            }
            properties.PointCount = model.Points.Count.ToString();
            properties.TriangleCount = model.Triangles.Count.ToString();
            if (model.Bounds != null && model.Bounds.IsValid)
            {
                properties.MinX = model.Bounds.Min.X.ToString("0.000");
                properties.MinY = model.Bounds.Min.Y.ToString("0.000");
                properties.MaxX = model.Bounds.Max.X.ToString("0.000");
                properties.MaxY = model.Bounds.Max.Y.ToString("0.000");
            }
            model.Properties = properties;
            modelInfoGrid.SelectedObject = properties;
        }

        /// <summary>
        /// Lists the strings of the foreground model: its feature strings by code and its
        /// polylines.
        /// </summary>
        private void LoadStringList()
        {
            updatingLists = true;
            try
            {
                stringList.Items.Clear();
                if (ForegroundModel == null) return;
                foreach (LineFeatureCollection collection in ForegroundModel.LineFeatures.Values)
                {
                    foreach (KeyValuePair<string, List<LineFeatureItem>> items in collection.FeatureItems)
                    {
                        foreach (LineFeatureItem item in items.Value)
                        {
                            stringList.Items.Add(new StringItem(item.Code ?? items.Key, item, null));
                        }
                    }
                }
                int number = 1;
                foreach (PolyLine line in ForegroundModel.GetPolyLines())
                {
                    stringList.Items.Add(new StringItem("Polyline " + number++ + " (" + line.Layer + ")", null, line));
                }
            }
            finally
            {
                updatingLists = false;
            }
        }

        private sealed class StringItem
        {
            public StringItem(string name, LineFeatureItem feature, PolyLine line)
            {
                Name = name;
                Feature = feature;
                Line = line;
            }

            public string Name { get; }

            public LineFeatureItem Feature { get; }

            public PolyLine Line { get; }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Selects the chosen string in the scene.
        /// </summary>
        private void StringList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (updatingLists) return;
            if (!(stringList.SelectedItem is StringItem item)) return;
            dtmScene.DeselectAllLines();
            if (item.Feature != null)
            {
                dtmScene.SelectedLineFeatureItem = item.Feature;
                dtmScene.RedrawSelectedLineFeatureItem();
            }
            else if (item.Line != null)
            {
                dtmScene.SelectedPolyLine = item.Line;
                dtmScene.RedrawSelectedPolyLine();
            }
            dtmScene.Invalidate();
        }

        #endregion

        #region Editing table

        private void SetupEditingTableColumns()
        {
            SheetView sheet = editingTable.Sheets[0];
            sheet.ColumnCount = ColumnCount;
            // Chainage and offset come from the alignment; the other columns edit the point.
            for (int c = ColumnChainage; c < ColumnCount; c++)
            {
                sheet.Columns[c].Locked = true;
            }
        }

        /// <summary>
        /// Lists the foreground model's points, one row each in model order, while the table is
        /// shown (or always, for an export). Chainage and offset come from the current alignment.
        /// </summary>
        private void LoadEditingTable(bool evenWhenHidden = false)
        {
            rowOfPoint.Clear();
            if ((!tableShown && !evenWhenHidden) || ForegroundModel == null) return;
            SheetView sheet = editingTable.Sheets[0];
            FillPointRows(sheet);
            FillChainageColumns();
            RefreshGridRowColours();
        }

        private void FillPointRows(SheetView sheet)
        {
            var points = ForegroundModel.Points;
            sheet.RowCount = points.Count;
            for (int row = 0; row < points.Count; row++)
            {
                DTMPoint point = points[row];
                rowOfPoint[point] = row;
                sheet.SetText(row, ColumnID, point.PointID ?? (row + 1).ToString());
                sheet.SetText(row, ColumnX, ApplicationSettings.Window.GetDecimalString(point.X));
                sheet.SetText(row, ColumnY, ApplicationSettings.Window.GetDecimalString(point.Y));
                sheet.SetText(row, ColumnZ, ApplicationSettings.Window.GetDecimalString(point.Z));
                sheet.SetText(row, ColumnLayers, point.Layers);
            }
        }

        /// <summary>
        /// Fills the chainage and offset of each row from the current alignment; they are blank
        /// without one, or where a point lies off it.
        /// </summary>
        public void GenerateGridValuesForVisibleCells()
        {
            if (!tableShown) return;
            FillChainageColumns();
        }

        private void FillChainageColumns()
        {
            if (ForegroundModel == null) return;
            SheetView sheet = editingTable.Sheets[0];
            Alignment alignment = Program.FileController.CurrentAlignment;
            int rows = Math.Min(sheet.RowCount, ForegroundModel.Points.Count);
            for (int row = 0; row < rows; row++)
            {
                string chainage = "";
                string offset = "";
                if (alignment != null)
                {
                    DTMPoint point = ForegroundModel.Points[row];
                    if (alignment.Horizontal.GetChainageAndOffset(point, out AlignmentVector5 result) && result != null)
                    {
                        chainage = ApplicationSettings.Window.GetDecimalString(result.chainage);
                        offset = ApplicationSettings.Window.GetDecimalString(result.offset);
                    }
                }
                sheet.SetText(row, ColumnChainage, chainage);
                sheet.SetText(row, ColumnOffset, offset);
            }
        }

        /// <summary>
        /// Marks the rows of the selected points as the table's selection.
        /// </summary>
        public void RefreshGridRowColours()
        {
            if (!tableShown) return;
            SheetView sheet = editingTable.Sheets[0];
            sheet.ClearSelection();
            if (dtmScene.SelectedPointsList == null) return;
            foreach (DTMPoint point in dtmScene.SelectedPointsList)
            {
                if (rowOfPoint.TryGetValue(point, out int row) && row < sheet.RowCount)
                {
                    sheet.AddSelection(row, 0, 1, ColumnCount);
                }
            }
        }

        /// <summary>
        /// A click on a row highlights its point in the scene.
        /// </summary>
        private void EditingTable_CellClick(object sender, CellClickEventArgs e)
        {
            if (ForegroundModel == null || e.Row < 0 || e.Row >= ForegroundModel.Points.Count) return;
            HighlightPoint(e.Row, false);
        }

        /// <summary>
        /// A changed cell is written to its point. A new X, Y or level takes the point out of the
        /// triangles and puts it back, as a drag does; a cell that does not parse shows the point's
        /// value again.
        /// </summary>
        private void EditingTable_Change(object sender, ChangeEventArgs e)
        {
            if (ForegroundModel == null || e.Row >= ForegroundModel.Points.Count) return;
            DTMPoint point = ForegroundModel.Points[e.Row];
            string text = e.View.GetText(e.Row, e.Column);
            if (e.Column == ColumnID) point.PointID = text;
            else if (e.Column == ColumnLayers) point.Layers = text;
            else if (!double.TryParse(text, out double value))
            {
                LoadEditingTable();
                return;
            }
            else
            {
                ForegroundModel.RemovePointFromTriangleModel(point);
                if (e.Column == ColumnX) point.X = value;
                else if (e.Column == ColumnY) point.Y = value;
                else point.Z = value;
                ForegroundModel.InsertPointIntoTriangleModel(point);
            }
            ModelChanged();
        }

        private void SelectRowOfPoint(DTMPoint point)
        {
            if (!tableShown || point == null) return;
            if (rowOfPoint.TryGetValue(point, out int row))
            {
                editingTable.Sheets[0].ActiveRowIndex = row;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseAllForms();
                viewTooltip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
