using System;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Modes;
using BELRORO.Services;
using Action = BELRORO.Services.Action;

namespace BELRORO.Views
{
    /// <summary>
    /// The modes of a DTM view: which editing tool (interface mode), navigation (movement mode)
    /// and camera control (control mode) are active, the toolbar buttons that show them, and the
    /// toolbar and menu commands that start them. Pick point is the resting interface mode and
    /// orbit-on-Shift the resting control mode.
    /// </summary>
    public partial class DTMView
    {
        #region Starting modes

        /// <summary>
        /// Starts an editing tool when its button is checked and ends it when unchecked.
        /// </summary>
        private void ToggleInterface(BELMETOToolStripToggleButton button, InterfaceModes mode, System.Action start)
        {
            if (button.BELMETOToggleButtonControl.Checked)
            {
                start();
            }
            else if (CurrentInterfaceMode != null && !(CurrentInterfaceMode is PickPointMode))
            {
                // Starting a tool releases every other tool's button, so a released button is the
                // running tool's.
                InterfaceMode closing = CurrentInterfaceMode;
                closing.CloseMode(false);
                CloseCurrentInterfaceMode(SceneType.ORIGINAL, closing.Mode);
            }
        }

        private void ToggleMovement(BELMETOToolStripToggleButton button, System.Action start)
        {
            if (button.BELMETOToggleButtonControl.Checked)
            {
                start();
            }
            else
            {
                UncheckLastMovementMode();
            }
        }

        /// <summary>
        /// Ends the current movement and editing modes and starts the given editing tool, unless
        /// the active control mode bans it or it needs the plan view and the scene is in 3D; a
        /// refused tool leaves pick point active.
        /// </summary>
        private void StartInterfaceMode(InterfaceModes mode, Func<InterfaceMode> create, bool planOnly = false, int side = 0)
        {
            UncheckLastMovementMode();
            UncheckLastInterfaceMode();

            if (planOnly && !dtmScene.Is2D)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(mode, false, side);
                SetDefaultInterfaceMode();
                return;
            }
            if (!CanActivateMode(mode))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], mode, CurrentControlMode.Mode), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(mode, false, side);
                SetDefaultInterfaceMode();
                return;
            }

            CurrentInterfaceMode = create();
            CurrentInterfaceMode.surfaceSelectionIndex = SelectedSurfaceID();
            CheckModeButton(InterfaceModes.PickPoint, false);
            CheckModeButton(mode, true, side);
            ShowHelpPanel(CurrentInterfaceMode);
            Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            dtmScene.Focus();
        }

        private void PickPoint()
        {
            UncheckLastMovementMode();
            SetDefaultInterfaceMode();
            CheckModeButton(InterfaceModes.PickPoint, true);
        }

        private void SelectByPolygon()
        {
            StartInterfaceMode(InterfaceModes.SelectByPolygon, () => new SelectPolygonMode(dtmScene), true);
        }

        private void CrossingLine()
        {
            StartInterfaceMode(InterfaceModes.CrossingLine, () => new CrossingLineMode(dtmScene), true);
        }

        private void AddPoint()
        {
            StartInterfaceMode(InterfaceModes.AddPoint, () => new AddPointMode(dtmScene));
        }

        private void DragPoint()
        {
            StartInterfaceMode(InterfaceModes.DragPoint, () => new DragPointMode(dtmScene));
        }

        private void DeletePoint()
        {
            StartInterfaceMode(InterfaceModes.DeletePoint, () => new DeletePointMode(dtmScene));
        }

        private void AddBreakline()
        {
            StartInterfaceMode(InterfaceModes.AddBreakline, () => new AddBreakline(dtmScene));
        }

        private void VolumeWithinPolygon()
        {
            StartInterfaceMode(InterfaceModes.VolumeByPolygon, () => new VolumeWithinPolygonMode(dtmScene), true);
        }

        private void ChangeSurfaceByLine()
        {
            StartInterfaceMode(InterfaceModes.ChangeSurfaceByLine, () => new ChangeSurfaceByLine(dtmScene));
        }

        private void ChangeSurfaceInPolygon()
        {
            StartInterfaceMode(InterfaceModes.ChangeSurfaceInPoly, () => new ChangeSurfaceInPoly(dtmScene), true);
        }

        /// <summary>
        /// side -1 changes the triangles left of the clicked line, 1 those to its right and 0 all
        /// triangles attached to it.
        /// </summary>
        private void ToggleSurfaceAttachedToLine(BELMETOToolStripToggleButton button, int side)
        {
            if (button.BELMETOToggleButtonControl.Checked)
            {
                StartInterfaceMode(InterfaceModes.ChangeSurfaceAttachedToLine, () => new ChangeSurfaceAttachedToLine(dtmScene, side), false, side);
            }
            else if (CurrentInterfaceMode != null && !(CurrentInterfaceMode is PickPointMode))
            {
                InterfaceMode closing = CurrentInterfaceMode;
                closing.CloseMode(false);
                CloseCurrentInterfaceMode(SceneType.ORIGINAL, closing.Mode);
            }
        }

        private void OffsetLine()
        {
            StartInterfaceMode(InterfaceModes.OffsetLine, () => new OffsetLineMode(dtmScene));
        }

        private void LineSelector()
        {
            StartInterfaceMode(InterfaceModes.LineSelector, () => new LineSelectorMode(dtmScene));
        }

        /// <summary>
        /// Starts the live section: the section panel opens under the scene, and the section is
        /// drawn there as the line is drawn in the scene.
        /// </summary>
        private void LiveSection()
        {
            SectionScene sectionScene = GetCurrentSectionScene();
            StartInterfaceMode(InterfaceModes.LiveSection, () => new LiveSectionMode(dtmScene, sectionScene));
            if (CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
            {
                ShowSectionPanel(true);
            }
        }

        private void ZoomWindow()
        {
            if (!dtmScene.Is2D)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(MovementModes.ZoomWindow, false);
                return;
            }
            StartMovementMode(MovementModes.ZoomWindow, () => new ZoomWindowMode(dtmScene));
        }

        private void ZoomRealTime()
        {
            StartMovementMode(MovementModes.ZoomRealTime, () => new ZoomRealTimeMode(dtmScene));
        }

        private void Pan()
        {
            StartMovementMode(MovementModes.Pan, () => new PanMode(dtmScene));
        }

        private void StartMovementMode(MovementModes mode, Func<MovementMode> create)
        {
            if (!CanActivateMode(mode))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], mode, CurrentControlMode.Mode), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(mode, false);
                return;
            }
            UncheckLastMovementMode(true);
            CurrentMovementMode = create();
            CheckModeButton(mode, true);
            Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            dtmScene.Focus();
        }

        /// <summary>
        /// Drives along the current alignment from a chainage the user picks. Without an
        /// alignment, or when the drive cannot start, the button is released.
        /// </summary>
        private void DriveThrough()
        {
            if (Program.FileController.CurrentAlignment == null)
            {
                CheckModeButton(ControlModes.DriveThrough, false);
                BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            double start = -999999;
            if (!dtmScene.StartDriveThrough(ref start))
            {
                CheckModeButton(ControlModes.DriveThrough, false);
                return;
            }

            StartControlMode(ControlModes.DriveThrough, () => new DriveThroughMode(dtmScene, start));
        }

        /// <summary>
        /// Street view: the next click on the model puts the eye there. The modes it bans are
        /// ended and their buttons disabled until it ends.
        /// </summary>
        private void StreetView()
        {
            StartControlMode(ControlModes.StreetView, () => new StreetViewMode(dtmScene));
        }

        /// <summary>
        /// Ends the last control mode and makes the new one current. The modes it bans are ended
        /// and their buttons disabled until it ends.
        /// </summary>
        private void StartControlMode(ControlModes mode, Func<ControlMode> create)
        {
            UncheckLastControlMode();
            CurrentControlMode = create();
            CheckModeButton(mode, true);
            Program.MainForm.UpdateHelpText(CurrentControlMode.HelpText);
            if (CurrentMovementMode != null && CurrentControlMode.BannedMovementModes.Contains(CurrentMovementMode.Mode))
            {
                UncheckLastMovementMode();
            }
            if (CurrentInterfaceMode != null && CurrentControlMode.BannedInterfaceModes.Contains(CurrentInterfaceMode.Mode))
            {
                SetDefaultInterfaceMode();
            }
            foreach (InterfaceModes banned in CurrentControlMode.BannedInterfaceModes)
            {
                EnableDisableButton(banned, false);
            }
            foreach (MovementModes banned in CurrentControlMode.BannedMovementModes)
            {
                EnableDisableButton(banned, false);
            }
            dtmScene.Invalidate();
            dtmScene.Focus();
        }

        /// <summary>
        /// Builds the triangles of the foreground model again from its points and breaklines,
        /// keeping the surfaces of the old triangles.
        /// </summary>
        private void Triangulate()
        {
            DTM model = ForegroundModel;
            if (model == null) return;
            if (model.Points.Count < 3)
            {
                BELMETOMessageBox.Show("The model needs at least three points to triangulate.", Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Program.MainForm.Cursor = Cursors.WaitCursor;
            try
            {
                model.TriangulateModel(true);
                model.SaveRequired = true;
                model.RenderModel();
            }
            finally
            {
                Program.MainForm.Cursor = Cursors.Default;
            }
            UpdateView();
        }

        private void SelectAll()
        {
            if (ForegroundModel == null) return;
            dtmScene.SelectedPointsList = new System.Collections.Generic.HashSet<DTMPoint>(
                ForegroundModel.Points.Where(p => ForegroundModel.IsOneOrMoreLayerVisible(p)));
            dtmScene.RedrawSelectedPoints();
        }

        private void DeselectAll()
        {
            dtmScene.SelectedPointsList = null;
            dtmScene.RedrawSelectedPoints();
            dtmScene.DeselectAllLines();
        }

        #endregion

        #region IDTMView navigation

        /// <summary>
        /// Returns the scene to the plan view, keeping the current zoom.
        /// </summary>
        public void PlanView()
        {
            if (CurrentMovementMode != null && CurrentMovementMode.Mode == MovementModes.Orbit)
            {
                UncheckLastMovementMode();
            }
            dtmScene.ResetZoom();
            dtmScene.Invalidate();
        }

        /// <summary>
        /// Starts orbiting: a left drag turns the view about the model.
        /// </summary>
        public void OrbitMovement()
        {
            if (CurrentMovementMode != null && CurrentMovementMode.Mode == MovementModes.Orbit)
            {
                return;
            }
            StartMovementMode(MovementModes.Orbit, () => new OrbitMode(dtmScene));
        }

        public void ZoomExtents()
        {
            dtmScene.ResetZoomToExtents(true, false);
            dtmScene.Invalidate();
        }

        /// <summary>
        /// Ends any editing tool and returns to pick point.
        /// </summary>
        public void SetDefaultInterfaceMode()
        {
            if (CurrentInterfaceMode is PickPointMode)
            {
                CheckModeButton(InterfaceModes.PickPoint, true);
                return;
            }
            UncheckLastInterfaceMode();
            CurrentInterfaceMode = new PickPointMode(dtmScene);
            CheckModeButton(InterfaceModes.PickPoint, true);
            if (CurrentMovementMode != null)
            {
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
        }

        /// <summary>
        /// Starts the resting control mode when none is active: orbiting while Shift is held,
        /// Escape back to plan view.
        /// </summary>
        public void SetDefaultControlMode()
        {
            if (CurrentControlMode != null) return;
            CurrentControlMode = new OrbitControl(dtmScene);
            string help = CurrentMovementMode?.HelpText ?? CurrentInterfaceMode?.HelpText;
            if (help != null) Program.MainForm.UpdateHelpText(help);
        }

        #endregion

        #region IInterfaceMode

        /// <summary>
        /// Ends the current editing tool without choosing another: its button is released and
        /// its help panel removed.
        /// </summary>
        public void UncheckLastInterfaceMode()
        {
            InterfaceMode closing = CurrentInterfaceMode;
            if (closing == null) return;
            CurrentInterfaceMode = null;
            closing.CloseMode(false);
            AfterInterfaceModeClosed(closing.Mode);
        }

        /// <summary>
        /// Called when a tool has ended (its own CloseMode, or its button released): the button
        /// is released and pick point takes over. A tool of the live section scene is handed to
        /// the section view.
        /// </summary>
        public void CloseCurrentInterfaceMode(SceneType type, InterfaceModes mode)
        {
            if (type == SceneType.CROSSSECTION)
            {
                SectionView?.CloseCurrentMode(mode);
                return;
            }
            if (CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == mode)
            {
                CurrentInterfaceMode = null;
            }
            AfterInterfaceModeClosed(mode);
            SetDefaultInterfaceMode();
        }

        private void AfterInterfaceModeClosed(InterfaceModes mode)
        {
            CheckModeButton(mode, false, 0, mode == InterfaceModes.ChangeSurfaceAttachedToLine);
            ShowHelpPanel(null);
            if (mode == InterfaceModes.LiveSection)
            {
                ShowSectionPanel(false);
            }
        }

        /// <summary>
        /// Sets the checked state of a tool's button. The change-surface-attached-to-line tool
        /// has a button per side (-1 left, 1 right, 0 both); uncheckAll releases all three.
        /// </summary>
        public void CheckModeButton(InterfaceModes mode, bool isChecked, int side = 0, bool uncheckAll = false)
        {
            if (mode == InterfaceModes.ChangeSurfaceAttachedToLine && uncheckAll)
            {
                buttonSurfaceLeftOfLine.BELMETOToggleButtonControl.Checked = false;
                buttonSurfaceRightOfLine.BELMETOToggleButtonControl.Checked = false;
                buttonSurfaceAttachedToLine.BELMETOToggleButtonControl.Checked = false;
                if (!isChecked) return;
            }
            BELMETOToolStripToggleButton button = InterfaceButton(mode, side);
            if (button != null)
            {
                button.BELMETOToggleButtonControl.Checked = isChecked;
            }
        }

        public void EnableDisableButton(InterfaceModes mode, bool enabled)
        {
            if (mode == InterfaceModes.ChangeSurfaceAttachedToLine)
            {
                buttonSurfaceLeftOfLine.Enabled = enabled;
                buttonSurfaceRightOfLine.Enabled = enabled;
                buttonSurfaceAttachedToLine.Enabled = enabled;
                return;
            }
            BELMETOToolStripToggleButton button = InterfaceButton(mode, 0);
            if (button != null)
            {
                button.Enabled = enabled;
            }
        }

        private BELMETOToolStripToggleButton InterfaceButton(InterfaceModes mode, int side)
        {
            switch (mode)
            {
                case InterfaceModes.PickPoint: return buttonPickPoint;
                case InterfaceModes.SelectByPolygon: return buttonSelectByPolygon;
                case InterfaceModes.CrossingLine: return buttonCrossingLine;
                case InterfaceModes.AddPoint: return buttonAddPoint;
                case InterfaceModes.DragPoint: return buttonDragPoint;
                case InterfaceModes.DeletePoint: return buttonDeletePoint;
                case InterfaceModes.AddBreakline: return buttonAddBreakline;
                case InterfaceModes.VolumeByPolygon: return buttonVolume;
                case InterfaceModes.ChangeSurfaceByLine: return buttonSurfaceByLine;
                case InterfaceModes.ChangeSurfaceInPoly: return buttonSurfaceInPoly;
                case InterfaceModes.ChangeSurfaceAttachedToLine:
                    return side < 0 ? buttonSurfaceLeftOfLine : side > 0 ? buttonSurfaceRightOfLine : buttonSurfaceAttachedToLine;
                case InterfaceModes.OffsetLine: return buttonOffsetLine;
                case InterfaceModes.LineSelector: return buttonLineSelector;
                case InterfaceModes.LiveSection: return buttonLiveSection;
                default: return null;
            }
        }

        #endregion

        #region IMovementMode

        /// <summary>
        /// Ends the current pan, zoom or orbit. With newMovement another one is about to start,
        /// so the help text is left to it.
        /// </summary>
        public void UncheckLastMovementMode(bool newMovement = false)
        {
            MovementMode closing = CurrentMovementMode;
            if (closing == null) return;
            CurrentMovementMode = null;
            closing.CloseMode(false);
            CheckModeButton(closing.Mode, false);
            if (!newMovement && CurrentInterfaceMode != null)
            {
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            dtmScene.Invalidate();
        }

        /// <summary>
        /// Called when a movement mode has ended itself (Escape, or Shift released while
        /// orbiting). A movement mode of the live section scene is handed to the section view.
        /// </summary>
        public void CloseCurrentMovementMode(SceneType type, bool newMovement = false)
        {
            if (type == SceneType.CROSSSECTION)
            {
                SectionView?.CloseCurrentMovementMode(type, newMovement);
                return;
            }
            if (CurrentMovementMode == null) return;
            CheckModeButton(CurrentMovementMode.Mode, false);
            if (newMovement) return;
            CurrentMovementMode = null;
            if (CurrentInterfaceMode != null)
            {
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            dtmScene.Invalidate();
        }

        public void CheckModeButton(MovementModes mode, bool isChecked)
        {
            BELMETOToolStripToggleButton button = MovementButton(mode);
            if (button != null)
            {
                button.BELMETOToggleButtonControl.Checked = isChecked;
            }
        }

        public void EnableDisableButton(MovementModes mode, bool enabled)
        {
            BELMETOToolStripToggleButton button = MovementButton(mode);
            if (button != null)
            {
                button.Enabled = enabled;
            }
        }

        private BELMETOToolStripToggleButton MovementButton(MovementModes mode)
        {
            switch (mode)
            {
                case MovementModes.ZoomWindow: return buttonZoomWindow;
                case MovementModes.ZoomRealTime: return buttonZoomRealTime;
                case MovementModes.Pan: return buttonPan;
                case MovementModes.Orbit: return buttonOrbit;
                default: return null;
            }
        }

        #endregion

        #region IControlMode

        /// <summary>
        /// Ends the current control mode without starting the resting one; the caller starts
        /// another.
        /// </summary>
        public void UncheckLastControlMode()
        {
            ControlMode closing = CurrentControlMode;
            if (closing == null) return;
            CurrentControlMode = null;
            closing.CloseMode(CurrentInterfaceMode, false);
            ReleaseBans(closing);
            CheckModeButton(closing.Mode, false);
        }

        /// <summary>
        /// Called when a control mode has ended itself: the buttons it banned work again, its
        /// button is released and the resting control mode takes over.
        /// </summary>
        public void CloseCurrentControlMode(SceneType type, ControlModes mode)
        {
            if (type == SceneType.CROSSSECTION) return;
            ControlMode closing = CurrentControlMode;
            CurrentControlMode = null;
            if (closing != null)
            {
                ReleaseBans(closing);
            }
            CheckModeButton(mode, false);
            SetDefaultControlMode();
            if (CurrentMovementMode != null)
            {
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
            else if (CurrentInterfaceMode != null)
            {
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            dtmScene.Invalidate();
        }

        private void ReleaseBans(ControlMode mode)
        {
            foreach (InterfaceModes banned in mode.BannedInterfaceModes)
            {
                EnableDisableButton(banned, true);
            }
            foreach (MovementModes banned in mode.BannedMovementModes)
            {
                EnableDisableButton(banned, true);
            }
        }

        public void CheckModeButton(ControlModes mode, bool isChecked)
        {
            if (mode == ControlModes.DriveThrough)
            {
                buttonDriveThrough.BELMETOToggleButtonControl.Checked = isChecked;
            }
            else if (mode == ControlModes.StreetView)
            {
                buttonStreetView.BELMETOToggleButtonControl.Checked = isChecked;
            }
        }

        public void EnableDisableButton(ControlModes mode, bool enabled)
        {
            switch (mode)
            {
                case ControlModes.DriveThrough:
                    buttonDriveThrough.Enabled = enabled;
                    break;
                case ControlModes.StreetView:
                    buttonStreetView.Enabled = enabled;
                    break;
                case ControlModes.PlanView:
                    buttonPlanView.Enabled = enabled;
                    break;
            }
        }

        /// <summary>
        /// A tool can start unless the active control mode bans it.
        /// </summary>
        public bool CanActivateMode(InterfaceModes mode)
        {
            return CurrentControlMode == null || !CurrentControlMode.BannedInterfaceModes.Contains(mode);
        }

        public bool CanActivateMode(MovementModes mode)
        {
            return CurrentControlMode == null || !CurrentControlMode.BannedMovementModes.Contains(mode);
        }

        #endregion

        #region Toolbar actions

        /// <summary>
        /// Carries out the DTM menu commands that reach this view.
        /// </summary>
        public override void DoToolBarAction(Action action)
        {
            switch (action)
            {
                case Action.PickPoint:
                case Action.SetDefaultInterfaceMode:
                    PickPoint();
                    break;
                case Action.ZoomWindow:
                    CheckModeButton(MovementModes.ZoomWindow, true);
                    ZoomWindow();
                    break;
                case Action.ZoomRealTime:
                    CheckModeButton(MovementModes.ZoomRealTime, true);
                    ZoomRealTime();
                    break;
                case Action.ZoomExtents:
                    ZoomExtents();
                    break;
                case Action.Pan:
                    CheckModeButton(MovementModes.Pan, true);
                    Pan();
                    break;
                case Action.Rotate:
                case Action.OrbitMovement:
                    OrbitMovement();
                    break;
                case Action.DriveThrough:
                    CheckModeButton(ControlModes.DriveThrough, true);
                    DriveThrough();
                    break;
                case Action.StreetView:
                    CheckModeButton(ControlModes.StreetView, true);
                    StreetView();
                    break;
                case Action.LiveSection:
                    LiveSection();
                    break;
                case Action.AddPoint:
                    AddPoint();
                    break;
                case Action.DragPoint:
                    DragPoint();
                    break;
                case Action.DeletePoint:
                    DeletePoint();
                    break;
                case Action.SelectByPolygon:
                    SelectByPolygon();
                    break;
                case Action.SelectAll:
                    SelectAll();
                    break;
                case Action.DeselectAll:
                    DeselectAll();
                    break;
                case Action.Redraw:
                    ForegroundModel?.RenderModel();
                    dtmScene.Invalidate();
                    SectionView?.GetCurrentSectionScene()?.Invalidate();
                    break;
            }
        }

        #endregion
    }
}
