/*
 * Drives the point-cloud view's tool modes and project life cycle: it enables, disables and checks
 * the toolbar buttons for interface, movement and control modes, and closes active modes in a
 * fixed order. A control mode carries lists of banned interface and movement modes.
 * CanActivateMode consults those lists, and closing the control mode enables their buttons again.
 * Closing a project runs up to three save prompts, any of which can cancel, before it closes
 * modes, scenes and geometry. Export gathers options through dialogs and hands the writing to a
 * shared background worker, whose completion handler closes the writer and offers to open the
 * result. The remaining methods copy, restore, redraw and highlight the shared Geometry lists,
 * chosen by a string key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELRORO.Controls;
using BELRORO.Forms;
using BELMETO.Models;
using System.Drawing;
using System.IO;
using BELRORO.Modes;
using System.ComponentModel;
using BELMETO.Services;
using GlmNet;
using BELMETO.Export;
using System.Linq;

namespace BELRORO.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        /// <summary>
        /// Switches the enable state of the selected button
        /// </summary>
        public void EnableDisableButton(InterfaceModes mode, bool enabled)
        {
            // Maps each interface mode to its toolbar button; a mode with no case here is ignored.
            switch (mode)
            {
                case InterfaceModes.AddLine:
                    buttonAddLine.Enabled = enabled;
                    break;
                case InterfaceModes.AddPoint:
                    buttonAddPoint.Enabled = enabled;
                    break;
                case InterfaceModes.DeselectByPolygon:
                    buttonDeselectByPolygon.Enabled = enabled;
                    break;
                case InterfaceModes.LiveSection:
                    buttonLiveSection.Enabled = enabled;
                    break;
                case InterfaceModes.PickPoint:
                    buttonPickPoint.Enabled = enabled;
                    break;
                case InterfaceModes.PointToPoint:
                    buttonPointToPoint.Enabled = enabled;
                    break;
                case InterfaceModes.SelectByPolygon:
                    buttonSelectByPolygon.Enabled = enabled;
                    break;
                case InterfaceModes.DragPoint:
                    buttonDragPoint.Enabled = enabled;
                    break;
                case InterfaceModes.InsertPointOnLine:
                    buttonInsertPointOnLine.Enabled = enabled;
                    break;
                case InterfaceModes.DeletePoint:
                    buttonDeletePoint.Enabled = enabled;
                    break;
                case InterfaceModes.LineToString:
                    buttonLineToString.Enabled = enabled;
                    break;
                case InterfaceModes.BreakLine:
                    buttonBreakLines.Enabled = enabled;
                    break;
                case InterfaceModes.DeleteArea:
                    buttonDeleteArea.Enabled = enabled;
                    break;
            }
        }

        /// <summary>
        /// Unchecks the last movement mode, and sets the interface mode to the pick point mode
        /// </summary>
        public void UncheckLastMovementMode(bool newMovement = false)
        {
            // With no active movement mode there is nothing to close. Otherwise the mode's own
            // CloseMode runs first, then the view-level close for the ORIGINAL scene, which also
            // restores the help text and may clear the field.
            if (CurrentMovementMode != null)
            {
                CurrentMovementMode.CloseMode(false);
                CloseCurrentMovementMode(SceneType.ORIGINAL, newMovement);
            }
        }

        /// <summary>
        /// Closes the current movementmode, and sets the interface mode to the pick point mode
        /// </summary>
        public void CloseCurrentMovementMode(SceneType type, bool newMovement = false)
        {
            // A cross-section scene's mode is the section view's: it closes there, and the main
            // view's buttons and modes are left untouched.
            if (type == SceneType.CROSSSECTION)
            {
                // The null-conditional call makes this a no-op when no section view exists.
                SectionView?.CloseCurrentMovementMode(type);
                return;
            }
            // Reached only for non-cross-section scenes. It needs CurrentMovementMode to be set,
            // because its Mode is read without a null check; the callers in this file check it
            // first.
            CheckModeButton(CurrentMovementMode.Mode, false);

            // When newMovement is true, only the button is unchecked; the help text, the interface
            // mode and the CurrentMovementMode field are left as they are.
            if (!newMovement)
            {
                if (CurrentInterfaceMode != null)
                {
                    Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
                }
                else
                {
                    // With no interface mode active, the view falls back to a new PickPointMode on
                    // the current scene, so this path always leaves an interface mode in place.
                    CurrentInterfaceMode = new PickPointMode(GetCurrentScene());
                    Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
                }
                // The mode is closed and the field cleared only after the help text has been
                // switched, so later calls see no active movement mode.
                CurrentMovementMode.CloseMode(false);
                CurrentMovementMode = null;
            }
        }

        /// <summary>
        /// Checks the state of the selected movement mode
        /// </summary>
        public void CheckModeButton(MovementModes mode, bool isChecked)
        {
            // Movement buttons are toggle controls, so the checked state is set on the inner
            // BELMETOToggleButtonControl rather than on the button itself. Unlisted modes are
            // ignored.
            switch (mode)
            {
                case MovementModes.Pan:
                    buttonPan.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case MovementModes.ZoomRealTime:
                    buttonZoomRealTime.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case MovementModes.ZoomWindow:
                    buttonZoomWindow.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
            }
        }

        /// <summary>
        /// Switches the enable state of the selected button
        /// </summary>
        public void EnableDisableButton(MovementModes mode, bool enabled)
        {
            // Movement modes without a case here are ignored.
            switch (mode)
            {
                case MovementModes.Pan:
                    buttonPan.Enabled = enabled;
                    break;
                case MovementModes.ZoomRealTime:
                    buttonZoomRealTime.Enabled = enabled;
                    break;
                case MovementModes.ZoomWindow:
                    buttonZoomWindow.Enabled = enabled;
                    break;
            }
        }

        /// <summary>
        /// Unchecks the last control mode
        /// </summary>
        public void UncheckLastControlMode()
        {
            // The control mode receives the current interface mode when it closes. The view-level
            // close then re-enables buttons and resets the help text.
            if (CurrentControlMode != null)
            {
                CurrentControlMode.CloseMode(CurrentInterfaceMode, false);
                // CurrentControlMode.Mode is evaluated as an argument before the call sets the
                // field to null.
                CloseCurrentControlMode(SceneType.ORIGINAL, CurrentControlMode.Mode);
            }
        }

        /// <summary>
        /// Closes the selected control mode
        /// </summary>
        public void CloseCurrentControlMode(SceneType type, ControlModes mode)
        {
            // Control modes belong to the main view, so a cross-section request returns without
            // touching buttons or state.
            if (type == SceneType.CROSSSECTION)
            {
                return;
            }
            // CurrentControlMode must be non-null here, because it is dereferenced directly.
            CurrentControlMode.CloseMode(CurrentInterfaceMode, false);
            // Every interface and movement mode that this control mode bans gets its button
            // enabled again.
            foreach (InterfaceModes bannedMode in CurrentControlMode.BannedInterfaceModes)
            {
                EnableDisableButton(bannedMode, true);
            }
            foreach (MovementModes bannedMode in CurrentControlMode.BannedMovementModes)
            {
                EnableDisableButton(bannedMode, true);
            }

            // After that, the polygon buttons are set by scene type: on the original scene only
            // SelectByPolygon is usable, and on the selection scene only DeselectByPolygon. Other
            // scene types keep whatever state the loops above left.
            SceneType sceneType = GetCurrentScene().Type;
            switch (sceneType)
            {
                case SceneType.ORIGINAL:
                    EnableDisableButton(InterfaceModes.DeselectByPolygon, false);
                    EnableDisableButton(InterfaceModes.SelectByPolygon, true);
                    break;
                case SceneType.SELECTION:
                    EnableDisableButton(InterfaceModes.SelectByPolygon, false);
                    EnableDisableButton(InterfaceModes.DeselectByPolygon, true);
                    break;
            }

            // The field is cleared before the help text is chosen. The help text then prefers the
            // movement mode, falls back to the interface mode, and stays unchanged if neither is
            // active.
            CurrentControlMode = null;
            if (CurrentMovementMode != null)
            {
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
            else if (CurrentInterfaceMode != null)
            {
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            // Uses the mode argument, because the field is already null at this point.
            CheckModeButton(mode, false);
        }

        /// <summary>
        /// Checks the state of the selected control mode
        /// </summary>
        public void CheckModeButton(ControlModes mode, bool isChecked)
        {
            // Only DriveThrough and StreetView have toggle buttons here; other control modes leave
            // the UI unchanged.
            switch (mode)
            {
                case ControlModes.DriveThrough:
                    buttonDriveThrough.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case ControlModes.StreetView:
                    buttonStreetView.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
            }
        }

        /// <summary>
        /// Switches the enable state of the selected button
        /// </summary>
        public void EnableDisableButton(ControlModes mode, bool enabled)
        {
            // Control modes without a case here are ignored.
            switch (mode)
            {
                case ControlModes.DriveThrough:
                    buttonDriveThrough.Enabled = enabled;
                    break;
                case ControlModes.StreetView:
                    buttonStreetView.Enabled = enabled;
                    break;
            }
        }

        /// <summary>
        /// Finds if the interface mode can be activated
        /// </summary>
        public bool CanActivateMode(InterfaceModes mode)
        {
            // With no active control mode nothing is banned, so every interface mode is allowed.
            if (CurrentControlMode == null)
            {
                return true;
            }
            // Otherwise the answer is whether the mode is absent from the control mode's banned
            // list.
            if (CurrentControlMode.BannedInterfaceModes.Contains(mode))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds if the movement mode can be activated
        /// </summary>
        public bool CanActivateMode(MovementModes mode)
        {
            // Same rule as the interface overload, checked against BannedMovementModes.
            if (CurrentControlMode == null)
            {
                return true;
            }
            if (CurrentControlMode.BannedMovementModes.Contains(mode))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called when a new project is opened
        /// </summary>
        public bool CloseCurrentProject()
        {
            // Each of the three prompts below can abort the close. Cancel returns false before
            // anything is closed, so the caller can keep the current project open.
            if (!SavedUserData)
            {
                // The user-data prompt appears only when something would be lost: any line, point,
                // selection or deselection zone, or filtered point in the selection data control.
                if (Geometry.Lines.Count > 0 || Geometry.Points.Count > 0 || Geometry.SelectionZones.Count > 0 || Geometry.DeselectionZones.Count > 0 || selectedDataControl.FilteredPoints.Count > 0)
                {
                    DialogResult result = BELMETOMessageBox.Show(Program.Language["MB_0179"], Program.Language["MB_0180"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    switch (result)
                    {
                        // No skips saving but continues the close, so the unsaved data is dropped
                        // when the geometry is cleared below.
                        case DialogResult.No:
                            break;
                        case DialogResult.Yes:
                            // Passes true exactly when no user-data file path is set.
                            SaveUserData(ApplicationSettings.Window.UserDataFile == "");
                            SavedUserData = true;
                            break;
                        case DialogResult.Cancel:
                            return false;
                    }
                }
            }

            if (!SavedChainages)
            {
                // This is a lifted comparison: with no section view the left side is null, Count >
                // 0 evaluates to false, and the prompt is skipped.
                if (SectionView?.CrossSectionList.Count > 0)
                {
                    DialogResult result = BELMETOMessageBox.Show(String.Format(Program.Language["MB_0187"], Program.Language["CO_CHAINAGES"]), String.Format(Program.Language["MB_0188"], Program.Language["CO_CHAINAGES"]), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    switch (result)
                    {
                        case DialogResult.No:
                            break;
                        case DialogResult.Yes:
                            SectionView?.SaveChainages();
                            SavedChainages = true;
                            break;
                        case DialogResult.Cancel:
                            return false;
                    }
                }
            }

            // Compared with true because PointsDeleted on a null octree yields a null bool.
            if (CurrentOctree?.PointsDeleted == true)
            {
                DialogResult result = BELMETOMessageBox.Show(Program.Language["MB_0218"], Program.Language["MB_0219"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                switch (result)
                {
                    case DialogResult.Yes:
                        CurrentOctree.SaveFile();
                        break;
                    case DialogResult.No:
                        // Declining discards the deletions: each modified node closes its
                        // temporary state with false, and the modified list is replaced with an
                        // empty one.
                        foreach (OctreeNode node in CurrentOctree.ModifiedNodes)
                        {
                            node.CloseTemporaryNode(false);
                        }
                        CurrentOctree.ModifiedNodes = new List<OctreeNode>();
                        break;
                    case DialogResult.Cancel:
                        return false;
                }
            }
            // From here the close cannot be cancelled. The backup timer is disposed before its
            // backup file is removed.
            backupTimer?.Dispose();
            if (File.Exists(ApplicationSettings.Window.BackupPath))
            {
                File.Delete(ApplicationSettings.Window.BackupPath);
            }
            ApplicationSettings.Window.CloudPath = null;
            CurrentOctree = null;
            // Modes are closed before the scenes are closed: movement first, then control, then
            // interface. Each close reads its own field, which is why each call is guarded by a
            // null check.
            if (CurrentMovementMode != null)
            {
                CloseCurrentMovementMode(SceneType.ORIGINAL);
            }
            if (CurrentControlMode != null)
            {
                CloseCurrentControlMode(SceneType.ORIGINAL, CurrentControlMode.Mode);
            }
            if (CurrentInterfaceMode != null)
            {
                CloseCurrentInterfaceMode(SceneType.ORIGINAL, CurrentInterfaceMode.Mode);
            }
            // Both data controls close their scenes and the cross-section data is cleared before
            // the geometry lists are emptied.
            originalDataControl.CloseScene();
            selectedDataControl.CloseScene();
            ClearSection(crossSectionDataControl);
            propertyMainScene.SelectedObject = null;
            Geometry.Clear();
            // A forced collection runs after the octree and scene references have been dropped.
            GC.Collect();
            // Both flags are set to true so that an empty project does not trigger save prompts on
            // the next close.
            SavedChainages = true;
            SavedUserData = true;
            return true;
        }

        public void SaveCurrentProject()
        {
            // Asks before writing the octree back. Only Yes saves; No and Cancel both return, and
            // a null octree makes the save a no-op.
            DialogResult result = BELMETOMessageBox.Show(Program.Language["MB_0220"], Program.Language["MB_0219"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (result != DialogResult.Yes)
            {
                return;
            }
            CurrentOctree?.SaveFile();
        }

        /// <summary>
        /// Call this function to export one or more specific geometry to a file
        /// </summary>
        public void Export(OutPutFormat format)
        {
            // Export needs either the point-cloud licence or the DTM licence; with neither, it
            // stops with a message.
            if (!Program.GetPointCloud() && !Program.GetDTM())
            {
                BELMETOMessageBox.Show(Program.Language.CloudExLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Stops early when there is nothing to write: no lines, selection zones or points, and
            // no selected points. A null selected-points list counts as empty.
            if (Geometry.Lines.Count <= 0 && Geometry.SelectionZones.Count <= 0 && Geometry.Points.Count <= 0 && (selectedDataControl.SelectedPoints == null || selectedDataControl.SelectedPoints.Count <= 0))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ExportMenu exportWindow = new ExportMenu();
            // ShowDialog blocks until the options window closes, and its flags are read
            // afterwards.
            exportWindow.ShowDialog();

            if (exportWindow.Cancelled)
            {
                return;
            }

            // The window can close without Cancelled set yet with no category ticked; that case
            // gets the same "nothing to export" message.
            if (!exportWindow.ExportLines && !exportWindow.ExportSelected && !exportWindow.ExportPoints)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Error);
                return;
            }

            // The file filter comes from the chosen output format.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = OctreeInterop.GetOutputFilter(format),
                Title = Program.Language["MB_0049"],
            };
            // The starting folder is the project path joined to the project name with a backslash.
            if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
            {
                saveFileDialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
            }

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Strips the extension to build a base path for sibling files. For example, a chosen
            // D:\exp\out.gpf gives D:\exp\out, so the sibling files are D:\exp\out.tri and
            // D:\exp\out.prs.
            string path = Path.GetDirectoryName(saveFileDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
            // A .tri or .prs left over from an earlier export with the same base name is deleted
            // before writing.
            if (File.Exists(path + ".tri"))
            {
                File.Delete(path + ".tri");
            }
            if (File.Exists(path + ".prs"))
            {
                File.Delete(path + ".prs");
            }

            PointWriter writer = null;
            // Only BINARY and GPF create writers. XYZ and any other format leave writer null and
            // end at the message below.
            switch (format)
            {
                case OutPutFormat.BINARY:
                    writer = new BinPointWriter(saveFileDialog.FileName);
                    break;
                case OutPutFormat.GPF:
                    writer = new GpfPointWriter(saveFileDialog.FileName);
                    break;
                case OutPutFormat.XYZ:
                    break;
            }

            if (writer == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0050"], Program.Language.Error);
                return;
            }

            // The export worker is shared, so a second export is refused while one is still
            // running.
            if (WorkerPool.ExportWorker.IsBusy)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0051"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Runs as the worker's DoWork handler, off the UI thread, and captures writer and
            // exportWindow from this call. Categories are written in order: lines, then selected
            // points, then coded points, all through the same writer.
            void ExportWorkerDoWork(object sender, DoWorkEventArgs args)
            {
                // Export features first
                if (exportWindow.ExportLines && Geometry.Lines.Count >= 1)
                {
                    this.ExportLines(writer);
                }

                // Selected points come from three sources in turn: octree nodes matched against
                // the zones, then the active filtered points, then the active selected points of
                // the selection data control.
                if (exportWindow.ExportSelected && Geometry.SelectionZones.Count >= 1)
                {
                    // All selected output uses the colour type configured for the selection scene.
                    BELMETO.Models.ColorType outputColor = ApplicationSettings.PointCloud.GetColorType(SceneType.SELECTION);
                    List<BELMETO.Models.Polygon> zones = new List<Polygon>();
                    foreach (var item in Geometry.SelectionZones)
                    {
                        if (!item.Filtered)
                        {
                            zones.Add(item);
                        }
                    }
                    // The octree walk runs only if at least one zone is not marked Filtered. The
                    // node query still receives the full selection and deselection zone lists.
                    if (zones.Count > 0)
                    {
                        List<OctreeNode> exportNodes = new List<OctreeNode>();
                        // FindExportNodes fills exportNodes by reference, starting at the octree
                        // root and using the selection control's model bounds.
                        FindExportNodes(selectedDataControl.ModelBounds, CurrentOctree.Root, ref exportNodes);

                        foreach (OctreeNode node in exportNodes)
                        {
                            List<CloudPoint> points = node.GetSelectedPoints(Geometry.SelectionZones, Geometry.DeselectionZones);
                            // Nodes that return no points are skipped, so no empty batch is
                            // written.
                            if (points.Count > 0)
                            {
                                writer.WriteAllPoints(points, selectedDataControl.ModelBounds, outputColor, ApplicationSettings.PointCloud.IntensityConverter);
                            }
                        }
                    }

                    // These two lists are written whenever ExportSelected is on and at least one
                    // selection zone exists, whether or not the octree walk ran.
                    List<CloudPoint> unexportedFeatureSelection = selectedDataControl.GetActiveFilteredPoints();
                    if (unexportedFeatureSelection.Count > 0)
                    {
                        writer.WriteAllPoints(unexportedFeatureSelection, selectedDataControl.ModelBounds, outputColor, ApplicationSettings.PointCloud.IntensityConverter);
                    }

                    List<CloudPoint> unexportedSelection = selectedDataControl.GetActiveSelectedPoints();
                    if (unexportedSelection.Count > 0)
                    {
                        writer.WriteAllPoints(unexportedSelection, selectedDataControl.ModelBounds, outputColor,
                            ApplicationSettings.PointCloud.IntensityConverter);
                    }


                }

                if (exportWindow.ExportPoints && Geometry.Points.Count >= 1)
                {
                    // Coded points use the overload that takes no bounds, colour or intensity
                    // arguments.
                    writer.WriteAllPoints(Geometry.Points);
                }
            }

            // BackgroundWorker raises this after DoWork ends, including when DoWork threw; the
            // exception then arrives in args.Error.
            void ExportWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
            {
                // Removes the exact delegate instances stored in WorkerPool, so a later export on
                // the shared worker does not run this export's handlers again.
                WorkerPool.ExportWorker.DoWork -= WorkerPool.ExportWorkerDoWork;
                WorkerPool.ExportWorker.RunWorkerCompleted -= WorkerPool.ExportWorkerCompleted;

                // The writer is closed before any of the early returns below, so it is closed
                // whether the run was cancelled, failed, or the form is gone.
                writer.CloseWriter();
                writer = null;

                // The IsClosed check and the dialogs below run under the main form's CloseLock. A
                // closed form or a cancelled run returns without any message.
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed || args.Cancelled == true)
                    {
                        return;
                    }

                    if (args.Error != null)
                    {
                        BELMETOMessageBox.Show(args.Error.Message, Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // A presentation file is written only when a features file path is set.
                    if (ApplicationSettings.Window.FeaturesPath != null)
                    {
                        // The presentation file sits beside the export, with its extension
                        // swapped for .prs.
                        File.WriteAllText(path + ".prs",
                            ";Presentation File - FORMAT V1.0\r\n\r\n[Features]\r\nFeatures File=" +
                            ApplicationSettings.Window.FeaturesPath);
                    }

                    // Dtm_map.exe is looked for beside the running executable. If it is present,
                    // the user may open the exported file with it; otherwise a message is shown.
                    var executableLocation = Path.GetDirectoryName(Application.ExecutablePath);
                    if (File.Exists(executableLocation + "\\Dtm_map.exe"))
                    {
                        if (BELMETOMessageBox.Show(Program.Language["MB_0052"], Program.Language["MB_0053"],
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            System.Diagnostics.Process.Start(executableLocation + "\\Dtm_map.exe", saveFileDialog.FileName);
                        }
                    }
                    else
                    {
                        BELMETOMessageBox.Show(Program.Language["MB_0054"], Program.Language["MB_0053"]);
                    }
                }
            }
            // The local functions are stored in WorkerPool so the completion handler can remove
            // the same instances. Both handlers are attached before RunWorkerAsync starts the
            // work.
            WorkerPool.ExportWorkerDoWork = ExportWorkerDoWork;
            WorkerPool.ExportWorkerCompleted = ExportWorkerCompleted;
            WorkerPool.ExportWorker.DoWork += WorkerPool.ExportWorkerDoWork;
            WorkerPool.ExportWorker.RunWorkerCompleted += WorkerPool.ExportWorkerCompleted;
            WorkerPool.ExportWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Backs up the current geometry
        /// </summary>
        public void BackupGlobalData(string type)
        {
            // Each key replaces any earlier backup for that key with a new list holding each live
            // item's Copy(). Keys are case-sensitive and must be Lines, Points, SelectionZones or
            // DeselectionZones.
            switch (type)
            {
                case "Lines":
                    Geometry.backupLines = new List<Line>();
                    foreach (Line item in Geometry.Lines)
                    {
                        Geometry.backupLines.Add(item.Copy());
                    }
                    break;
                case "Points":
                    Geometry.backupPoints = new List<CodedPoint>();
                    foreach (CodedPoint item in Geometry.Points)
                    {
                        Geometry.backupPoints.Add(item.Copy());
                    }
                    break;
                case "SelectionZones":
                    Geometry.backupSelectionZones = new List<ZonePolygon>();
                    foreach (ZonePolygon item in Geometry.SelectionZones)
                    {
                        Geometry.backupSelectionZones.Add(item.Copy());
                    }
                    break;
                case "DeselectionZones":
                    Geometry.backupDeselectionZones = new List<ZonePolygon>();
                    foreach (ZonePolygon item in Geometry.DeselectionZones)
                    {
                        Geometry.backupDeselectionZones.Add(item.Copy());
                    }
                    break;
                // Any other key only shows an error box and leaves every backup as it was.
                default:
                    BELMETOMessageBox.Show("Unrecognized type: " + type, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        /// <summary>
        /// Restores the backed up geometry
        /// </summary>
        public void RestoreGlobalData(string type)
        {
            // Needs a prior BackupGlobalData for the same key. The backup list is enumerated
            // without a null check and set to null afterwards, so each backup supports one
            // restore.
            PCScene scene = GetCurrentScene();
            switch (type)
            {
                case "Lines":
                    // A new list replaces the live one and is filled with copies of the backup
                    // items.
                    Geometry.Lines = new List<Line>();
                    foreach (Line item in Geometry.backupLines)
                    {
                        Geometry.Lines.Add(item.Copy());
                    }
                    Geometry.backupLines = null;
                    break;
                case "Points":
                    Geometry.Points = new List<CodedPoint>();
                    foreach (CodedPoint item in Geometry.backupPoints)
                    {
                        Geometry.Points.Add(item.Copy());
                    }
                    Geometry.backupPoints = null;
                    break;
                case "SelectionZones":
                    Geometry.SelectionZones = new List<ZonePolygon>();
                    foreach (ZonePolygon item in Geometry.backupSelectionZones)
                    {
                        Geometry.SelectionZones.Add(item.Copy());
                    }
                    Geometry.backupSelectionZones = null;

                    // After zones are restored, the scene's SelectionPolygon is reset to a new,
                    // empty polygon.
                    scene.SelectionPolygon = new ZonePolygon();
                    break;
                case "DeselectionZones":
                    Geometry.DeselectionZones = new List<ZonePolygon>();
                    foreach (ZonePolygon item in Geometry.backupDeselectionZones)
                    {
                        Geometry.DeselectionZones.Add(item.Copy());
                    }
                    Geometry.backupDeselectionZones = null;

                    scene.SelectionPolygon = new ZonePolygon();
                    break;
                default:
                    BELMETOMessageBox.Show("Unrecognized type: " + type, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            // The scene is invalidated in every case, including an unrecognised key.
            scene.Invalidate();
        }

        /// <summary>
        /// Updates the current geometry
        /// </summary>
        public void UpdateGlobalData(string type)
        {
            PCScene scene = GetCurrentScene();
            switch (type)
            {
                // Lines and points need no recomputation; only the final Invalidate applies to
                // them.
                case "Lines":
                case "Points":
                    break;
                case "SelectionZones":
                    // Grows a new Bounds over every selection zone's bounds, then redraws the
                    // selection within that region.
                    Bounds bounds = new Bounds();
                    foreach (ZonePolygon item in Geometry.SelectionZones)
                    {
                        bounds.Update(item.Bounds);
                    }
                    RedrawSelection(bounds, false);
                    break;
                case "DeselectionZones":
                    // This branch also takes its region from the bounds of the selection zones.
                    Bounds bounds2 = new Bounds();
                    foreach (ZonePolygon item in Geometry.SelectionZones)
                    {
                        bounds2.Update(item.Bounds);
                    }
                    RedrawSelection(bounds2, false);
                    break;
                default:
                    BELMETOMessageBox.Show("Unrecognized type: " + type, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            scene.Invalidate();
        }

        /// <summary>
        /// Highlights the selected zone
        /// </summary>
        public void HighlightZone(string type, object item)
        {
            // Any exception is caught and only written to the console. Examples are an item with
            // no Value property, or a Value that is not a ZonePolygon.
            try
            {
                PCScene scene = GetCurrentScene();

                int n = 0;
                switch (type)
                {
                    case "SelectionZones":
                        // A null item returns before anything changes, so the scene is not
                        // invalidated.
                        if (item == null)
                        {
                            return;
                        }
                        // The zone is read by reflection from the item's Value property, so any
                        // item type that exposes Value is accepted.
                        ZonePolygon selectedZone = (ZonePolygon)item.GetType().GetProperty("Value").GetValue(item, null);
                        // A copy of the zone, not the stored zone itself, becomes the scene's
                        // SelectionPolygon.
                        scene.SelectionPolygon = selectedZone.Copy();
                        // Each zone point takes three floats, and the counter n advances through
                        // both arrays together.
                        float[] vertices = new float[selectedZone.Points.Count * 3];
                        float[] colors = new float[selectedZone.Points.Count * 3];

                        Point3D center = scene.ModelBounds.Center;
                        double centerX = center.X;
                        double centerY = center.Y;
                        for (int i = 0; i < selectedZone.Points.Count; ++i)
                        {
                            Point2D pt = selectedZone.Points[i];
                            // Vertices are centred on the model. With centre (100, 200) and zone
                            // point (105, 190), the vertex is (5, -10, Max.Z), and each colour
                            // triple is (0, 0, 1).
                            vertices[n] = (float)(pt.X - centerX);
                            colors[n++] = 0;
                            vertices[n] = (float)(pt.Y - centerY);
                            colors[n++] = 0;
                            vertices[n] = (float)(scene.ModelBounds.Max.Z);
                            colors[n++] = 1;
                        }
                        scene.Invalidate();
                        break;
                    case "DeselectionZones":
                        if (item == null)
                        {
                            return;
                        }
                        ZonePolygon deselectedZone = (ZonePolygon)item.GetType().GetProperty("Value").GetValue(item, null);
                        scene.SelectionPolygon = deselectedZone.Copy();
                        float[] verticesDeselected = new float[deselectedZone.Points.Count * 3];
                        float[] colorsDeselected = new float[deselectedZone.Points.Count * 3];

                        // The centre here is built per axis as Min plus half of Size; for example,
                        // Min.X 10 and Size.X 40 give 30.
                        var centerXDeselected = scene.ModelBounds.Min.X + ((scene.ModelBounds.Size.X) / 2);
                        var centerYDeselected = scene.ModelBounds.Min.Y + ((scene.ModelBounds.Size.Y) / 2);
                        for (int i = 0; i < deselectedZone.Points.Count; ++i)
                        {
                            Point2D pt = deselectedZone.Points[i];
                            verticesDeselected[n] = (float)(pt.X - centerXDeselected);
                            colorsDeselected[n++] = 0;
                            verticesDeselected[n] = (float)(pt.Y - centerYDeselected);
                            colorsDeselected[n++] = 0;
                            verticesDeselected[n] = (float)(scene.ModelBounds.Max.Z);
                            colorsDeselected[n++] = 1;
                        }
                        scene.Invalidate();
                        break;
                }
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
            }
        }
    }
}
