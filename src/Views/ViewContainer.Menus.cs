/*
 * Builds the main window's menus and routes their clicks. Point-cloud and DTM menu items call
 * shared file commands, or pass a Services.Action to CurrentView, or reach the view through its
 * interfaces when it implements them. The recent-files submenus are filled lazily: each File
 * menu's DropDownOpening puts one placeholder into Recent, and Recent's own DropDownOpening then
 * rebuilds it through SetupRecents. The alignment combo boxes are refilled from the project's
 * Alignment Strings folder each time they drop down, and choosing an entry loads its .nst file
 * into FileController. PopulateModelList and PrimaryModel share one invariant: combo index i
 * stands for DTMFiles[i].
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Services;
using BELRORO.Forms;
using BELRORO.Controls;
using System.Diagnostics;

namespace BELRORO.Views
{
    public partial class ViewContainer : Form, ISetup
    {
        /// <summary>
        /// Setup a specified Drop Down menu with recent items.
        /// </summary>
        /// <param name="recents"><see cref="ToolStripMenuItem"/></param>
        internal virtual void SetupRecents(ToolStripMenuItem recents)
        {
            // Callers pass `sender as ToolStripMenuItem`, so a sender of any other type arrives
            // here as null and nothing is built.
            if (recents == null) return;

            // Each entry is read as a string array in the order it is stored: timestamp, size, path.
            List<string[]> recentFilesList = Program.FileController.GetRecentFiles();

            //if we have Recent Files list and it is more than 0 then setup the recent menu otherwise disable it
            if (recentFilesList != null && recentFilesList.Count > 0)
            {
                // Old entries are removed before the rebuild, including the "temp" placeholder
                // added by the File menu handlers. The else branch clears nothing, so a disabled
                // Recent menu keeps whatever items it last had.
                recents.DropDownItems.Clear();
                for (int i = 0; i < recentFilesList.Count; i++)
                {
                    // Each entry must hold at least three strings. Index 1 is never read here:
                    // only the timestamp at 0 and the path at 2 are used.
                    string[] strings = recentFilesList[i];
                    string timestamp = strings[0];
                    string filePath = strings[2];
                    string name = Path.GetFileName(filePath);
                    // Worked example: path C:\Jobs\site.belmeto with timestamp T gives a two-line
                    // caption, "site.belmeto - T" followed by the full path.
                    ToolStripMenuItem item = new ToolStripMenuItem(name + " - " + timestamp + "\n" + filePath);
                    // filePath is declared inside the loop body, so each lambda captures its own
                    // entry's path rather than the last one in the list.
                    item.Click += (s, args) =>
                    {
                        // Existence is checked at click time, not when the menu is built, because
                        // the file can disappear in between. A missing file only brings up a
                        // warning with an OK button; nothing is opened and nothing is removed from
                        // the recent list.
                        if (!File.Exists(filePath))
                        {
                            BELMETOMessageBox.Show("The selected file doesn't exist on this system. It maybe that a network location is temporarily unavailable, or the file may have been deleted. Would you like to remove the file from the recent list?", Program.Language.FileNotFound, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // The three trailing arguments are passed as null. How the file is opened,
                        // and any effect on the recent list, is left to FileController.FileOpen.
                        Program.FileController.FileOpen(filePath, null, null, null);
                    };
                    //check we are loading a Native file format and display the BELMETO icon.
                    if (Path.GetExtension(filePath).ToLower() == ".belmeto")
                    {
                        //add the BELMETO icon here.
                        item.ImageScaling = ToolStripItemImageScaling.None;
                        // ToLower makes the extension test case-insensitive, so SITE.BELMETO also
                        // gets the icon. ImageScaling None keeps the 24x24 resource at its own
                        // size instead of scaling it to the menu's image size.
                        item.ImageAlign = ContentAlignment.MiddleLeft;
                        item.Image = BELRORO.Properties.Resources.NRG24x24;
                    }

                    recents.DropDownItems.Add(item);
                }
                // Recent is enabled only on this branch, after at least one item has been added.
                recents.Enabled = true;
            }
            else
            {
                recents.Enabled = false;
            }
        }

        /// <summary>
        /// Open the installed help file.
        /// </summary>
        internal virtual void Contents()
        {
            // When InstallationPath is null the method returns silently, with no message, unlike
            // InstallationFolder.
            if (ApplicationSettings.Window.InstallationPath != null)
            {
                //launch help if it exists
                string helpfile = ApplicationSettings.Window.InstallationPath + "//BELRORO.chm";
                // The help file is looked for directly under the installation folder. A missing
                // file shows message MB_0214 and the shell is never started.
                if (File.Exists(helpfile))
                {
                    // The desktop's opener opens it with the program associated with its file
                    // type.
                    OpenFolder(helpfile);
                }
                else
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0214"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Opens the Installation folder in Windows Explorer. Each folder is opened through the
        /// shell, which is Explorer on Windows and the desktop's folder opener elsewhere.
        /// </summary>
        internal virtual void InstallationFolder()
        {
            //open the installation directory using explorer.
            if (ApplicationSettings.Window.InstallationPath == null || !Directory.Exists(ApplicationSettings.Window.InstallationPath))
            {
                // A null path and a folder that no longer exists lead to the same warning, and
                // OpenFolder is not called for either.
                BELMETOMessageBox.Show(Program.Language["MB_0020"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            OpenFolder(ApplicationSettings.Window.InstallationPath);
        }

        /// <summary>
        /// Opens the Project folder in Windows Explorer.
        /// </summary>
        internal virtual void ProjectFolder()
        {
            //open the project directory using explorer.
            if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name == null || !Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name))
            {
                // The folder is ProjectPath and Name joined by a backslash; OpenFolder converts
                // that backslash to the platform separator before launching.
                BELMETOMessageBox.Show(Program.Language["MB_0018"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            OpenFolder(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name);
        }

        /// <summary>
        /// Opens the Support folder in Windows Explorer.
        /// </summary>
        internal virtual void SupportFolder()
        {
            //open the support directory using explorer.
            if (ApplicationSettings.Window.SupportPath == null || !Directory.Exists(ApplicationSettings.Window.SupportPath))
            {
                // Same pattern as InstallationFolder, but using SupportPath and message MB_0021.
                BELMETOMessageBox.Show(Program.Language["MB_0021"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            OpenFolder(ApplicationSettings.Window.SupportPath);
        }

        /// <summary>
        /// Opens a folder, file or web address in Explorer on Windows and elsewhere in the
        /// desktop's opener, which needs a path with this system's separators. A bare folder,
        /// document or address is no program, and Mono cannot start it.
        /// </summary>
        internal static void OpenFolder(string folder)
        {
            // Worked example: on Linux "Projects\Site\" becomes "Projects/Site". On Windows the
            // backslashes stay and only the trailing one is trimmed. A null argument throws
            // NullReferenceException from Replace.
            folder = folder.Replace('\\', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
            // The path is wrapped in double quotes so that a path containing spaces reaches the
            // opener as one argument. Win32NT starts explorer; every other platform value starts
            // xdg-open.
            Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT ? "explorer" : "xdg-open", "\"" + folder + "\"");
        }

        /// <summary>
        /// Show the About Dialog.
        /// </summary>
        internal virtual void About()
        {
            //show the about dialog.
            BELRORO.Forms.About about = new BELRORO.Forms.About();
            // ShowDialog is modal, so this method does not return until the About window is
            // closed.
            about.ShowDialog();
        }

        /// <summary>
        /// Gets ALL Alignment Strings, fetches the area and produces a list of Alignment Strings.
        /// </summary>
        internal virtual void GetAlignments(BELMETOToolStripComboBox alignmentComboBox)
        {
            // The main form shows the wait cursor while the Alignment Strings folder is scanned;
            // the cursor is reset to Default on the last line.
            Program.MainForm.Cursor = Cursors.WaitCursor;
            // The handler is detached while items are cleared and the selection is restored.
            // Otherwise those changes could raise SelectedIndexChanged, and
            // ComboString_SelectedIndexChanged would reload or clear the current alignment partway
            // through the rebuild.
            alignmentComboBox.BELMETOComboBoxControl.SelectedIndexChanged -= ComboString_SelectedIndexChanged; //Temporarily remove the hook to the Events

            // The old selection is kept as an object. Items.Contains later compares with Equals,
            // so a string item matches an equal string read again from disk.
            object oldItem = alignmentComboBox.BELMETOComboBoxControl.SelectedItem; //store the selected item

            //Refresh Alignment Strings.
            List<string> stringsList = Helpers.GetAlignmentList(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\");
            alignmentComboBox.BELMETOComboBoxControl.Items.Clear();
            // Index 0 always holds the none entry, so the list is never empty even when the
            // project has no alignment folders.
            alignmentComboBox.BELMETOComboBoxControl.Items.Add("<" + Program.Language["MW_0056"].ToUpper() + ">"); //always add a NONE option.
            foreach (string str in stringsList)
            {
                alignmentComboBox.BELMETOComboBoxControl.Items.Add(str);
            }
            // Three cases, worked. If nothing was selected, index 0 (none) is chosen. If "Road A"
            // was selected but the folder now yields only "Road B", the items become [none, Road
            // A, Road B] with Road A selected. Otherwise the old item is selected again.
            if (oldItem == null)
            {
                alignmentComboBox.BELMETOComboBoxControl.SelectedItem = alignmentComboBox.BELMETOComboBoxControl.Items[0];
            }
            else if (!alignmentComboBox.BELMETOComboBoxControl.Items.Contains(oldItem))
            {
                // Inserting directly after the none entry keeps the previous alignment visible and
                // selected even though it was not found in the folder this time.
                alignmentComboBox.BELMETOComboBoxControl.Items.Insert(1, oldItem);
                alignmentComboBox.BELMETOComboBoxControl.SelectedItem = oldItem;
            }
            else
            {
                alignmentComboBox.BELMETOComboBoxControl.SelectedItem = oldItem;
            }
            // The handler is reattached only after the selection is restored, so restoring the
            // previous choice does not trigger a reload.
            alignmentComboBox.BELMETOComboBoxControl.SelectedIndexChanged += ComboString_SelectedIndexChanged; //Reestablish the Events Hook
            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Gets ALL Alignment Strings, fetches the area and produces a list of Alignment Strings.
        /// </summary>
        internal virtual void GetAlignments(BELMETOComboBox alignmentComboBox)
        {
            // Same steps as the BELMETOToolStripComboBox overload, applied to the combo box itself
            // instead of its BELMETOComboBoxControl.
            Program.MainForm.Cursor = Cursors.WaitCursor;
            alignmentComboBox.SelectedIndexChanged -= ComboString_SelectedIndexChanged; //Temporarily remove the hook to the Events

            object oldItem = alignmentComboBox.SelectedItem; //store the selected item

            //Refresh Alignment Strings.
            List<string> stringsList = Helpers.GetAlignmentList(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\");
            alignmentComboBox.Items.Clear();
            alignmentComboBox.Items.Add("<" + Program.Language["MW_0056"].ToUpper() + ">"); //always add a NONE option.
            foreach (string str in stringsList)
            {
                alignmentComboBox.Items.Add(str);
            }
            if (oldItem == null)
            {
                alignmentComboBox.SelectedItem = alignmentComboBox.Items[0];
            }
            else if (!alignmentComboBox.Items.Contains(oldItem))
            {
                // As in the other overload, a previous selection missing from the folder is kept
                // at index 1, just after the none entry.
                alignmentComboBox.Items.Insert(1, oldItem);
                alignmentComboBox.SelectedItem = oldItem;
            }
            else
            {
                alignmentComboBox.SelectedItem = oldItem;
            }
            alignmentComboBox.SelectedIndexChanged += ComboString_SelectedIndexChanged; //Reestablish the Events Hook
            Program.MainForm.Cursor = Cursors.Default;
        }

        #region Point Cloud Menu Code

        private void MenuPCNew_Click(object sender, EventArgs e)
        {
            FileNew();
        }

        private void MenuPCOpenDTM_Click(object sender, EventArgs e)
        {
            FileOpenDTM();
        }

        private void MenuPCOpenPC_Click(object sender, EventArgs e)
        {
            FileOpenPointCloud();
        }

        private void MenuPCLoadBackgroundModel_Click(object sender, EventArgs e)
        {
            FileLoadBackgroundModel();
        }

        private void MenuPCSave_Click(object sender, EventArgs e)
        {
            FileSave();
        }

        private void MenuPCClose_Click(object sender, EventArgs e)
        {
            // Close runs FileNew, the same as New, so closing the model means starting an empty
            // one.
            FileNew();
        }

        private void MenuPCImportLandXML_Click(object sender, EventArgs e)
        {
            FileImportLandXML();
        }

        /// <summary>
        /// Does the same DXF import as MenuDTMImportDXF_Click, from the point-cloud menu.
        /// </summary>
        private void MenuDTMmportDXF(object sender, EventArgs e)
        {
            FileImportDXF();
        }

        private void MenuPCImportGENIO_Click(object sender, EventArgs e)
        {
            FileImportGENIO();
        }

        private void MenuPCImportPointCloud_Click(object sender, EventArgs e)
        {
            FileImportPointCloud();
        }

        private void MenuPCMergePointCloud_Click(object sender, EventArgs e)
        {
            FileMergePointCloud();
        }

        private void MenuPCExportGPF_Click(object sender, EventArgs e)
        {
            // The pattern match does nothing when there is no current view or it is not an
            // IPointCloudView. The same guard applies to the user-data and chainage items below.
            if (CurrentView is IPointCloudView view)
                view.Export(OutPutFormat.GPF);
        }

        private void MenuPCExportGeoRefImage_Click(object sender, EventArgs e)
        {
            // When Program.GetPointCloud() returns false, the licence message is shown and no
            // image is taken.
            if (!Program.GetPointCloud())
            {
                BELMETOMessageBox.Show(Program.Language.CloudExLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (CurrentView is IPointCloudView view)
                view.TakeGeoReferencedPng();
        }

        private void MenuPCLoadUserData_Click(object sender, EventArgs e)
        {
            if (CurrentView is IPointCloudView view)
                view.LoadUserData();
        }

        private void MenuPCClearUserData_Click(object sender, EventArgs e)
        {
            if (CurrentView is IPointCloudView view)
                view.ClearUserData();
        }

        private void MenuPCSaveUserData_Click(object sender, EventArgs e)
        {
            // Save and Save As differ only in this flag: false for Save, true for Save As.
            if (CurrentView is IPointCloudView view)
                view.SaveUserData(false);
        }

        private void MenuPCSaveUserDataAs_Click(object sender, EventArgs e)
        {
            if (CurrentView is IPointCloudView view)
                view.SaveUserData(true);
        }

        private void MenuPCExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MenuPCFile_DropDownOpening(object sender, EventArgs e)
        {
            //do we have a Point Cloud displayed?
            if (!Program.GetPointCloud())
            {
                // When GetPointCloud is false, Save is reset to its plain label and disabled
                // whatever view is shown.
                MenuPCSave.Text = Program.Language["MB_SAVE"];
                MenuPCSave.Enabled = false;
            }
            else
            {
                //setup the save menu item.
                if (CurrentView is IFileControl fileControl)
                {
                    // CanSave fills save through ref with the format label. For example, if it
                    // sets save to "X", the item reads MB_SAVE followed by " X". When the view is
                    // not an IFileControl, Save keeps the text and enabled state from its previous
                    // opening.
                    string save = "";
                    //Is the file able to be save and what is the format it can be saved as?
                    if (fileControl.CanSave(ref save))
                    {
                        MenuPCSave.Text = Program.Language["MB_SAVE"] + " " + save;
                        MenuPCSave.Enabled = true;
                    }
                    else
                    {
                        MenuPCSave.Text = Program.Language["MB_SAVE"];
                        MenuPCSave.Enabled = false;
                    }
                }
            }
            //show the recent menu if we have one (the list SetupRecents fills it from).
            if (Program.FileController.GetRecentFiles()?.Count > 0)
            {
                // For a null list, `?.Count` gives null, and null > 0 is false, so both a null and
                // an empty list disable Recent. The list is fetched here only to decide this;
                // SetupRecents reads it again when the submenu opens.
                MenuPCRecent.DropDownItems.Clear();
                MenuPCRecent.DropDownItems.Add("temp"); //important to add a blank item so the DropDownOpening event will get triggered below.
                MenuPCRecent.Enabled = true;
            }
            else
            {
                MenuPCRecent.Enabled = false;
            }
        }

        /// <summary>
        /// Triggered when the Recent Menu is opened, fills the menu with all the allowable file types from the Application settings recent files.
        /// </summary>
        private void MenuPCRecent_DropDownOpening(object sender, EventArgs e)
        {
            // Rebuilds Recent every time it opens, replacing the placeholder, so the entries match
            // the recent list at that moment.
            SetupRecents(sender as ToolStripMenuItem);
        }

        private void MenuPCSelectAll_Click(object sender, EventArgs e)
        {
            // These edit and view items only forward a Services.Action to CurrentView. With no
            // current view, `?.` skips the call, and how each action is carried out is up to the
            // view.
            CurrentView?.DoToolBarAction(Services.Action.SelectAll);
        }

        private void MenuPCDeselectAll_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.DeselectAll);
        }

        private void MenuPCSelectPoint_Click(object sender, EventArgs e)
        {
            //selects a single point.
            CurrentView?.DoToolBarAction(Services.Action.SelectPoint);
        }

        private void MenuPCSelectByPolygon_Click(object sender, EventArgs e)
        {
            //allows the user to select points with a polygon.
            CurrentView?.DoToolBarAction(Services.Action.SelectByPolygon);
        }

        private void MenuPCDeselectByPolygon_Click(object sender, EventArgs e)
        {
            //allows the user to remove points with a polygon.
            CurrentView?.DoToolBarAction(Services.Action.DeselectByPolygon);
        }

        private void MenuPCAddFilter_Click(object sender, EventArgs e)
        {
            //apply the selection to a filter.
            CurrentView?.DoToolBarAction(Services.Action.Filter);
        }

        private void MenuPCRemoveFilter_Click(object sender, EventArgs e)
        {
            //Remove the filter on selection.
            CurrentView?.DoToolBarAction(Services.Action.ClearFilter);
        }

        private void MenuPCAddPoint_Click(object sender, EventArgs e)
        {
            //adds points to display.
            CurrentView?.DoToolBarAction(Services.Action.AddPoint);
        }

        private void MenuPCDragPoints_Click(object sender, EventArgs e)
        {
            //drags existing points to new positions.
            CurrentView?.DoToolBarAction(Services.Action.DragPoint);
        }

        private void MenuPCRemoveAllPoints_Click(object sender, EventArgs e)
        {
            //removes all display points.
            CurrentView?.DoToolBarAction(Services.Action.ClearPoints);
        }

        private void MenuPCDeletePoint_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.DeletePoint);
        }

        private void MenuPCAddLine_Click(object sender, EventArgs e)
        {
            //adds a line to display.
            CurrentView?.DoToolBarAction(Services.Action.AddLine);
        }

        private void MenuPCInsertPointOnLine_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.InsertPointOnLine);
        }

        private void MenuPCDragLinePoints_Click(object sender, EventArgs e)
        {
            //Move points on lines.
            CurrentView?.DoToolBarAction(Services.Action.DragPoint);
        }

        private void MenuPCRemoveAllLines_Click(object sender, EventArgs e)
        {
            //Remove all display lines.
            CurrentView?.DoToolBarAction(Services.Action.ClearLines);
        }

        private void MenuPCDeleteLinePoint_Click(object sender, EventArgs e)
        {
            // Sends the same DeletePoint action as MenuPCDeletePoint_Click.
            CurrentView?.DoToolBarAction(Services.Action.DeletePoint);
        }

        private void MenuPCDeleteLine_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.DeleteLine);
        }

        private void MenuPCRedraw_Click(object sender, EventArgs e)
        {
            //Redraw the graphics.
            CurrentView?.DoToolBarAction(Services.Action.Redraw);
        }

        private void MenuPCZoomWindow_Click(object sender, EventArgs e)
        {
            //zoom window
            CurrentView?.DoToolBarAction(Services.Action.ZoomWindow);
        }

        private void MenuPCZoomRealTime_Click(object sender, EventArgs e)
        {
            //zoom realtime
            CurrentView?.DoToolBarAction(Services.Action.ZoomRealTime);
        }

        private void MenuPCZoomExtents_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.ZoomExtents);
        }

        private void MenuPCPan_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.Pan);
        }

        private void MenuPCRotate_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.Rotate);
        }

        private void MenuPCCenterOnChainageAndOffset_Click(object sender, EventArgs e)
        {
            //centers on a location
            if (CurrentView is IPointCloudView view)
                view.ChOffClick();
        }

        private void MenuPCFeatureFile_Click(object sender, EventArgs e)
        {
            OpenFeaturesFile();
        }

        private void MenuPCOriginalScene_DropDownOpening(object sender, EventArgs e)
        {
            // The check marks are reread from settings on every opening, so they show the stored
            // values rather than whatever state the items were last left in.
            MenuPCOriLines.Checked = ApplicationSettings.PointCloud.OriShowLines;
            MenuPCOriPoints.Checked = ApplicationSettings.PointCloud.OriShowPoints;
            MenuPCOriPointCloud.Checked = ApplicationSettings.PointCloud.OriShowPointCloud;
            MenuPCOriString.Checked = ApplicationSettings.PointCloud.OriShowString;
            MenuPCOriSelection.Checked = ApplicationSettings.PointCloud.OriShowSelectionZones;
            MenuPCOriDeselection.Checked = ApplicationSettings.PointCloud.OriShowDeselectionZones;
            MenuPCOriShape.Checked = ApplicationSettings.PointCloud.OriShowShape;
            MenuPCOriSection.Checked = ApplicationSettings.PointCloud.OriShowSectionMarkers;
        }

        private void MenuPCSelectionScene_DropDownOpening(object sender, EventArgs e)
        {
            // Same as the original-scene submenu, for the eight Sel flags.
            MenuPCSelLines.Checked = ApplicationSettings.PointCloud.SelShowLines;
            MenuPCSelPoints.Checked = ApplicationSettings.PointCloud.SelShowPoints;
            MenuPCSelPointCloud.Checked = ApplicationSettings.PointCloud.SelShowPointCloud;
            MenuPCSelString.Checked = ApplicationSettings.PointCloud.SelShowString;
            MenuPCSelSelection.Checked = ApplicationSettings.PointCloud.SelShowSelectionZones;
            MenuPCSelDeselection.Checked = ApplicationSettings.PointCloud.SelShowDeselectionZones;
            MenuPCSelShape.Checked = ApplicationSettings.PointCloud.SelShowShape;
            MenuPCSelSection.Checked = ApplicationSettings.PointCloud.SelShowSectionMarkers;
        }

        private void UpdateShowMenu(object sender, EventArgs e)
        {
            // All sixteen flags, eight Ori and eight Sel, are written from the check marks
            // whichever item raised the event; sender is not read. Redraw is sent last so the view
            // draws with the new flags.
            ApplicationSettings.PointCloud.OriShowLines = MenuPCOriLines.Checked;
            ApplicationSettings.PointCloud.OriShowPoints = MenuPCOriPoints.Checked;
            ApplicationSettings.PointCloud.OriShowPointCloud = MenuPCOriPointCloud.Checked;
            ApplicationSettings.PointCloud.OriShowString = MenuPCOriString.Checked;
            ApplicationSettings.PointCloud.OriShowSelectionZones = MenuPCOriSelection.Checked;
            ApplicationSettings.PointCloud.OriShowDeselectionZones = MenuPCOriDeselection.Checked;
            ApplicationSettings.PointCloud.OriShowShape = MenuPCOriShape.Checked;
            ApplicationSettings.PointCloud.OriShowSectionMarkers = MenuPCOriSection.Checked;
            ApplicationSettings.PointCloud.SelShowLines = MenuPCSelLines.Checked;
            ApplicationSettings.PointCloud.SelShowPoints = MenuPCSelPoints.Checked;
            ApplicationSettings.PointCloud.SelShowPointCloud = MenuPCSelPointCloud.Checked;
            ApplicationSettings.PointCloud.SelShowString = MenuPCSelString.Checked;
            ApplicationSettings.PointCloud.SelShowSelectionZones = MenuPCSelSelection.Checked;
            ApplicationSettings.PointCloud.SelShowDeselectionZones = MenuPCSelDeselection.Checked;
            ApplicationSettings.PointCloud.SelShowShape = MenuPCSelShape.Checked;
            ApplicationSettings.PointCloud.SelShowSectionMarkers = MenuPCSelSection.Checked;
            CurrentView?.DoToolBarAction(Services.Action.Redraw);
        }

        private void MenuPCTakeSections_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.TakeSections);
        }

        private void MenuPCTunnelSettings_Click(object sender, EventArgs e)
        {
            // Opens the display settings in Tunnel mode; MenuPCOptions_Click opens the same
            // settings in All mode.
            UpdateDefaultDisplaySettings(SettingsMode.Tunnel);
        }

        private void MenuPCEditShapes_Click(object sender, EventArgs e)
        {
            // The editor receives CurrentView as it is, which may be null, and is shown modally.
            BELRORO.Forms.Tunnel.ShapeCoordEditor shapeCoordEditor = new BELRORO.Forms.Tunnel.ShapeCoordEditor(CurrentView);
            shapeCoordEditor.ShowDialog();
        }

        private void MenuPCChainages_Click(object sender, EventArgs e)
        {
            if (CurrentView is ICrossSection view)
                view.ManageSectionChainages();
        }

        private void MenuPCPrintSection_Click(object sender, EventArgs e)
        {
            // Only runs when the view is an ICrossSection with a SectionView set; otherwise
            // nothing happens. The export, overbreak and departure items use the same guard.
            if (CurrentView is ICrossSection view)
                view.SectionView?.PrintReport();
        }

        private void MenuPCExportTunnel_Click(object sender, EventArgs e)
        {
            // This export item runs PrintWriggleResults on the section view.
            if (CurrentView is ICrossSection view)
                view.SectionView?.PrintWriggleResults();
        }

        private void MenuPCPrintOverbreak_Click(object sender, EventArgs e)
        {
            if (CurrentView is ICrossSection view)
                view.SectionView?.PrintOverbreakResults();
        }

        private void MenuPCPrintDepartures_Click(object sender, EventArgs e)
        {
            if (CurrentView is ICrossSection view)
                view.SectionView?.PrintTunnelDepartures();
        }

        private void MenuPCOptions_Click(object sender, EventArgs e)
        {
            UpdateDefaultDisplaySettings(SettingsMode.All);
        }

        private void MenuPCContents_Click(object sender, EventArgs e)
        {
            // The help, folder and About items are shared with the DTM menu through the same
            // methods.
            Contents();
        }

        private void MenuPCInstallationFolder_Click(object sender, EventArgs e)
        {
            InstallationFolder();
        }

        private void MenuPCProjectFolder_Click(object sender, EventArgs e)
        {
            ProjectFolder();
        }

        private void MenuPCSupportFolder_Click(object sender, EventArgs e)
        {
            SupportFolder();
        }

        private void MenuPCAbout_Click(object sender, EventArgs e)
        {
            About();
        }
        #endregion

        #region DTM Menu Code

        private void MenuDTMNew_Click(object sender, EventArgs e)
        {
            FileNew();
        }

        private void MenuDTMOpenDTM_Click(object sender, EventArgs e)
        {
            FileOpenDTM();
        }

        private void MenuDTMOpenPC_Click(object sender, EventArgs e)
        {
            FileOpenPointCloud();
        }

        private void MenuDTMLoadBackgroundModel_Click(object sender, EventArgs e)
        {
            FileLoadBackgroundModel();
        }

        private void MenuDTMSave_Click(object sender, EventArgs e)
        {
            FileSave();
        }

        private void MenuDTMSaveAs_Click(object sender, EventArgs e)
        {
            FileSaveAs();
        }

        private void MenuDTMClose_Click(object sender, EventArgs e)
        {
            // As in the point-cloud menu, Close runs FileNew.
            FileNew();
        }

        private void MenuDTMImportLandXML_Click(object sender, EventArgs e)
        {
            FileImportLandXML();
        }

        private void MenuDTMImportDXF_Click(object sender, EventArgs e)
        {
            FileImportDXF();
        }

        private void MenuDTMImportGENIO_Click(object sender, EventArgs e)
        {
            FileImportGENIO();
        }

        private void MenuDTMImportPointCloud_Click(object sender, EventArgs e)
        {
            FileImportPointCloud();
        }

        private void MenuDTMExportLandXML_Click(object sender, EventArgs e)
        {
            FileExportLandXML();
        }

        private void MenuDTMExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MenuDTMFile_DropDownOpening(object sender, EventArgs e)
        {
            //do we have a DTM displayed?
            if (!Program.GetDTM())
            {
                // Without a DTM, both Save and Save As are disabled and Save gets its plain label.
                MenuDTMSave.Text = Program.Language["MB_SAVE"];
                MenuDTMSave.Enabled = false;
                MenuDTMSaveAs.Enabled = false;
            }
            else
            {
                //setup the save menu item.
                if (CurrentView is IFileControl fileControl)
                {
                    // Unlike the point-cloud menu, CanSave is not called here. Any IFileControl
                    // view enables both items, and because save stays empty the label is MB_SAVE
                    // followed by a space.
                    string save = "";
                    MenuDTMSave.Text = Program.Language["MB_SAVE"] + " " + save;
                    MenuDTMSave.Enabled = true;
                    MenuDTMSaveAs.Enabled = true;
                }
            }
            // The recent list is fetched only to decide whether Recent is enabled; SetupRecents
            // fetches it again when the submenu opens.
            List<string[]> recentFilesList = Program.FileController.GetRecentFiles();
            //we have Recent Files list and it is more than 0 then setup the recent menu otherwise disable it
            if (recentFilesList != null && recentFilesList.Count > 0)
            {
                // As in the point-cloud menu, one placeholder gives the submenu a drop-down, so
                // MenuDTMRecent_DropDownOpening fires and SetupRecents replaces it.
                MenuDTMRecent.DropDownItems.Clear();
                MenuDTMRecent.DropDownItems.Add("temp");
                MenuDTMRecent.Enabled = true;
            }
            else
            {
                MenuDTMRecent.Enabled = false;
            }
        }

        /// <summary>
        /// Triggered when the Recent Menu is opened, fills the menu with all the allowable file types from the Application settings recent files.
        /// </summary>
        private void MenuDTMRecent_DropDownOpening(object sender, EventArgs e)
        {
            // The sender is the DTM Recent item, which SetupRecents clears and refills.
            SetupRecents(sender as ToolStripMenuItem);
        }

        private void MenuDTMSelectAll_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.SelectAll);
        }

        private void MenuDTMDeselectAll_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.DeselectAll);
        }

        private void MenuDTMSelectByPolygon_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.SelectByPolygon);
        }

        private void MenuDTMRedraw_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Services.Action.Redraw);
        }

        private void MenuDTMZoomExtents_Click(object sender, EventArgs e)
        {
            //Zoom Extents
            CurrentView?.DoToolBarAction(Services.Action.ZoomExtents);
        }

        private void MenuDTMEditingTable_Click(object sender, EventArgs e)
        {
            // The item checks itself on click (CheckOnClick), and its new state is passed to the
            // view. Without a DTM view only the check mark changes.
            if (CurrentView is IDTMView view)
                view.ToggleEditingTable(MenuDTMEditingTable.Checked);
        }

        private void MenuDTMModelInfoWindow_Click(object sender, EventArgs e)
        {
            // The item checks itself on click (CheckOnClick); its new state is passed to the view.
            if (CurrentView is IDTMView view)
                view.ToggleModelInfoWindow(MenuDTMModelInfoWindow.Checked);
        }

        private void MenuDTMStringList_Click(object sender, EventArgs e)
        {
            // The item checks itself on click (CheckOnClick); its new state is passed to the view.
            if (CurrentView is IDTMView view)
                view.ToggleStringList(MenuDTMStringList.Checked);
        }

        private void MenuDTMView_DropDownOpening(object sender, EventArgs e)
        {
            // All three marks are cleared only when the view is not an IDTMView. With a DTM view
            // the marks stay as the clicks left them.
            if (!(CurrentView is IDTMView))
            {
                MenuDTMEditingTable.Checked = false;
                MenuDTMModelInfoWindow.Checked = false;
                MenuDTMStringList.Checked = false;
            }
        }

        private void MenuDTMOptions_Click(object sender, EventArgs e)
        {
            // The settings dialog is modal, so the code below runs only after it closes.
            BELRORO.Forms.Settings.Settings settings = new BELRORO.Forms.Settings.Settings();
            settings.ShowDialog();

            // Without a DTM view the method returns here. Otherwise the foreground model is
            // re-rendered with a null argument and the scene is invalidated, so the repaint shows
            // the new settings. The last line is reached only when the cast succeeds.
            if (!(CurrentView is IDTMView view))
                return;
            else
                view.GetCurrentScene().ForegroundModel.RenderModel(null);

            (CurrentView as IDTMView)?.GetCurrentScene().Invalidate();
        }

        private void MenuDTMContents_Click(object sender, EventArgs e)
        {
            Contents();
        }

        private void MenuDTMInstallationFolder_Click(object sender, EventArgs e)
        {
            InstallationFolder();
        }

        private void MenuDTMProjectFolder_Click(object sender, EventArgs e)
        {
            ProjectFolder();
        }

        private void MenuDTMSupportFolder_Click(object sender, EventArgs e)
        {
            SupportFolder();
        }

        private void MenuDTMAbout_Click(object sender, EventArgs e)
        {
            About();
        }
        #endregion

        #region Standard Menu Code

        private void ComboString_DropDown(object sender, EventArgs e)
        {
            // The list is refilled on every drop-down so it matches the Alignment Strings folder
            // at the moment it opens.
            GetAlignments(sender as BELMETOComboBox);
        }

        private void ComboString_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Get the Alignment filename from the Control and set the current TIN2D's Alignment
            ComboBox comboString = sender as ComboBox;
            // A sender that is not a ComboBox is ignored.
            if (comboString == null) return;
            object f = comboString.SelectedItem;
            // No selection, or an item whose text equals Program.Language.NONE, clears the current
            // alignment.
            if (f == null || f.ToString() == Program.Language.NONE)
            {
                Program.FileController.UpdateAlignment(null);
                return;
            }

            //if the selected alignment has not changed don't waste time updating it.
            if (Program.FileController.CurrentAlignment != null && Program.FileController.CurrentAlignment.StringName == f.ToString())
                return;

            if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name == null) return;
            // Worked example: item "Main" gives ProjectPath\Name\Alignment Strings\Main\Main.nst,
            // so the folder and the file both take the item's name.
            string alignmentPath = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\" + f.ToString() + "\\" + f.ToString() + ".nst";
            // A missing file clears the alignment so that the previous one is not kept while the
            // combo shows a different name.
            if (!File.Exists(alignmentPath))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Program.FileController.UpdateAlignment(null);
                return;
            }

            try
            {
                // LoadNST fills a fresh object, and UpdateAlignment receives it only after loading
                // returns without an exception, so a partly loaded alignment is never handed over.
                BELMETO.Models.Alignment alignment = new BELMETO.Models.Alignment();
                alignment.LoadNST(alignmentPath);
                Program.FileController.UpdateAlignment(alignment);

                // Grid values are regenerated after the alignment changes, so the visible cells
                // reflect it. A point-cloud view has no grid.
                (this.CurrentView as DTMView)?.GenerateGridValuesForVisibleCells();
            }
            catch
            {
                // Any exception from loading, updating or grid regeneration shows the same MB_0024
                // error as a missing file, then clears the alignment.
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Program.FileController.UpdateAlignment(null);
                return;
            }
        }

        /// <summary>
        /// Refresh Model List
        /// </summary>
        public void PopulateModelList(DTM CurrentModel = null)
        {
            // The items are rebuilt one for one from DTMFiles so that combo index i is
            // DTMFiles[i], which PrimaryModel depends on. When DTMFiles is empty, the list stays
            // empty with no selection.
            backgroundModelList.BELMETOComboBoxControl.Items.Clear();
            if (Program.FileController.DTMFiles.Count > 0)
            {
                foreach (DTM file in Program.FileController.DTMFiles)
                {
                    // A null entry gets a "<NONE>" item instead of being skipped, which keeps the
                    // indices aligned.
                    if (file == null)
                        backgroundModelList.BELMETOComboBoxControl.Items.Add("<NONE>");
                    else
                    {
                        // A null FilePath is overwritten in the DTM object itself, not just for
                        // display. The item shows Name when it is non-empty, otherwise the file
                        // name taken from FilePath.
                        if (file.FilePath == null) file.FilePath = "Untittled";
                        if (file.Name != null && file.Name != "")
                            backgroundModelList.BELMETOComboBoxControl.Items.Add(file.Name);
                        else
                            backgroundModelList.BELMETOComboBoxControl.Items.Add(Path.GetFileName(file.FilePath));
                    }
                }

                int index = 0;
                // Example: for [A, B, C] with CurrentModel B, index 1 is selected; with
                // CurrentModel omitted, the last index, 2, is selected. Because CurrentModel
                // defaults to null, a list such as [null, A] matches Contains(null), and the first
                // null, index 0, is selected. With duplicates, IndexOf returns the first.
                if (Program.FileController.DTMFiles.Contains(CurrentModel))
                {
                    index = Program.FileController.DTMFiles.IndexOf(CurrentModel);
                }
                else
                {
                    // A count of 1 gives 0, which is also the last index, so this branch always
                    // selects the last model.
                    if (Program.FileController.DTMFiles.Count > 1)
                        index = Program.FileController.DTMFiles.Count - 1;
                    else
                        index = 0;
                }
                
                // Setting SelectedIndex raises SelectedIndexChanged on the control, so any
                // handlers attached to it run here.
                backgroundModelList.BELMETOComboBoxControl.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Returns the Primary/Current Model in play; This is the selected on the ComboBox.
        /// </summary>
        /// <returns></returns>
        public DTM PrimaryModel()
        {
            int modelIndex = 0;
            // SelectedIndex is -1 when nothing is selected, which fails the range check and
            // returns null. A "<NONE>" item also yields null, because it stands for a null
            // DTMFiles element.
            modelIndex = backgroundModelList.BELMETOComboBoxControl.SelectedIndex;
            if(modelIndex < Program.FileController.DTMFiles.Count && modelIndex >= 0)
                return Program.FileController.DTMFiles.ElementAt(modelIndex);
            return null;
        }
        #endregion
    }
}
