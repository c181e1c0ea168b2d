/*
 * Drives the main form's menus, title and status strip. SetupText fills every item of the
 * point-cloud and DTM menu strips from the Program.Language table, and SetupMenu shows the strip
 * that matches CurrentView. The status-strip methods format easting/northing/level and
 * chainage/offset text, with 1e+20 marking a missing value and -999 meaning no level, and convert
 * between the two through the current alignment. Methods that can be reached from other threads
 * re-enter themselves on the UI thread with Invoke before touching controls. The File handlers
 * mostly forward to CurrentView through whichever interface it implements. The display-settings
 * handler reloads the language, repaints the theme and redraws according to the flags the dialog
 * returns.
 */
using BELMETO.Models;
using BELMETO.Services;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BELRORO.Views
{
    public partial class ViewContainer : Form
    {
        /// <summary>
        /// Setup the application text based on language type
        /// </summary>
        public void SetupText()
        {
            ///////////////////////////////////////////////////////Setup Menu and Toolstrip - PointCloud//////////

            MenuPCFile.Text = Program.Language["MN_FILE"];
            // Each caption is looked up in Program.Language by key, and one key can serve several
            // items. For example, MenuPCOpenPC, MenuPCImportPointCloud, MenuPCMergePointCloud and
            // both scene point-cloud entries all show the MW_0042 string.
            MenuPCNew.Text = Program.Language["MW_0002"];
            MenuPCOpen.Text = Program.Language["MW_0003"];
            MenuPCOpenDTM.Text = Program.Language["MW_0074"];
            MenuPCOpenPC.Text = Program.Language["MW_0042"];
            MenuPCLoad.Text = Program.Language["MB_LOAD"];
            MenuPCLoadBackgroundModel.Text = Program.Language["DM_0020"];
            MenuPCSave.Text = Program.Language["MB_SAVE"];
            MenuPCRecent.Text = Program.Language["MW_0004"];
            MenuPCClose.Text = Program.Language["MW_0005"];
            MenuPCImport.Text = Program.Language["MW_0006"];
            // LandXML and GPF are format names, so they are set as fixed text that stays the same
            // in every language.
            MenuPCImportLandXML.Text = "LandXML";
            MenuPCImportPointCloud.Text = Program.Language["MW_0042"];
            MenuPCMerge.Text = Program.Language["MB_MERGE"];
            MenuPCMergePointCloud.Text = Program.Language["MW_0042"];
            MenuPCExport.Text = Program.Language["MW_0008"];
            MenuPCExportGPF.Text = "GPF";
            MenuPCExportGeoRefImage.Text = Program.Language["MW_0007"];
            MenuPCLoadUserData.Text = Program.Language["MW_0009"];
            MenuPCClearUserData.Text = Program.Language["MW_0060"];
            MenuPCSaveUserData.Text = Program.Language["MW_0010"];
            MenuPCSaveUserDataAs.Text = Program.Language["MW_0011"];
            MenuPCExit.Text = Program.Language["MW_0012"];

            MenuPCEdit.Text = Program.Language["MN_EDIT"];
            MenuPCSelect.Text = Program.Language["MW_0013"];
            MenuPCSelectAll.Text = Program.Language["MW_0014"];
            MenuPCDeselectAll.Text = Program.Language["MW_0015"];
            MenuPCSelectPoint.Text = Program.Language["MW_0016"];
            MenuPCSelectByPolygon.Text = Program.Language["MW_0017"];
            MenuPCDeselectByPolygon.Text = Program.Language["MW_0018"];
            MenuPCFilter.Text = Program.Language["MW_0019"];
            MenuPCAddFilter.Text = Program.Language["MW_0073"];
            MenuPCRemoveFilter.Text = Program.Language["MW_0021"];
            MenuPCPoints.Text = Program.Language["MW_0022"];
            MenuPCAddPoint.Text = Program.Language["MW_0023"];
            MenuPCDragPoints.Text = Program.Language["MW_0024"];
            MenuPCRemoveAllPoints.Text = Program.Language["MW_0025"];
            MenuPCDeletePoint.Text = Program.Language["MW_0026"];
            MenuPCLines.Text = Program.Language["MW_0027"];
            MenuPCAddLine.Text = Program.Language["MW_0028"];
            MenuPCInsertPointOnLine.Text = Program.Language["MW_0029"];
            MenuPCDragPoints.Text = Program.Language["MW_0024"];
            MenuPCRemoveAllLines.Text = Program.Language["MW_0030"];
            MenuPCDeleteLinePoint.Text = Program.Language["MW_0026"];
            MenuPCDeleteLine.Text = Program.Language["TT_0111"];

            MenuPCDisplay.Text = Program.Language["MN_DISPLAY"];
            MenuPCRedraw.Text = Program.Language["MW_0032"];
            MenuPCZoomWindow.Text = Program.Language["MW_0033"];
            MenuPCZoomRealTime.Text = Program.Language["MW_0034"];
            MenuPCZoomExtents.Text = Program.Language["MW_0035"];
            MenuPCPan.Text = Program.Language["MW_0036"];
            MenuPCRotate.Text = Program.Language["MW_0037"];
            MenuPCCenterOnChainageAndOffset.Text = Program.Language["MW_0061"];
            MenuPCFeatureFile.Text = Program.Language["MW_0038"];

            MenuPCView.Text = Program.Language["MN_VIEW"];
            MenuPCOriginalScene.Text = Program.Language["MW_0040"];
            MenuPCOriLines.Text = Program.Language["MW_0027"];
            MenuPCOriPoints.Text = Program.Language["MW_0022"];
            MenuPCOriPointCloud.Text = Program.Language["MW_0042"];
            MenuPCOriString.Text = Program.Language["MW_0043"];
            MenuPCOriSelection.Text = Program.Language["MW_0044"];
            MenuPCOriDeselection.Text = Program.Language["MW_0045"];
            MenuPCOriShape.Text = Program.Language["MW_0046"];
            MenuPCOriSection.Text = Program.Language["MW_0067"];
            MenuPCSelectionScene.Text = Program.Language["MW_0041"];
            MenuPCSelLines.Text = Program.Language["MW_0027"];
            MenuPCSelPoints.Text = Program.Language["MW_0022"];
            MenuPCSelPointCloud.Text = Program.Language["MW_0042"];
            MenuPCSelString.Text = Program.Language["MW_0043"];
            MenuPCSelSelection.Text = Program.Language["MW_0044"];
            MenuPCSelDeselection.Text = Program.Language["MW_0045"];
            MenuPCSelShape.Text = Program.Language["MW_0046"];
            MenuPCSelSection.Text = Program.Language["MW_0067"];

            MenuPCModel.Text = Program.Language["MN_MODEL"];
            MenuPCTakeSections.Text = Program.Language["MW_0047"];

            MenuPCTunnel.Text = Program.Language["PC_0005"];
            MenuPCTunnelSettings.Text = Program.Language["MN_SETTINGS"];
            MenuPCEditShapes.Text = Program.Language["MW_0062"];
            MenuPCChainages.Text = Program.Language["CO_CHAINAGES"];
            MenuPCPrintSection.Text = Program.Language["MB_0147"];
            MenuPCExportTunnel.Text = Program.Language["CS_0017"];
            MenuPCPrintOverbreak.Text = Program.Language["MW_0065"];
            MenuPCPrintDepartures.Text = Program.Language["MW_0068"];

            MenuPCSettings.Text = Program.Language["MN_SETTINGS"];
            MenuPCOptions.Text = Program.Language["MN_OPTIONS"];

            MenuPCHelp.Text = Program.Language["MN_HELP"];
            MenuPCContents.Text = Program.Language["MN_CONTENTS"];
            MenuPCShowFolder.Text = Program.Language["MW_0050"];
            MenuPCInstallationFolder.Text = Program.Language["MW_0051"];
            MenuPCProjectFolder.Text = Program.Language["MW_0052"];
            MenuPCSupportFolder.Text = Program.Language["MW_0053"];
            // The About caption is the looked-up word followed by the product name, which is not
            // translated.
            MenuPCAbout.Text = Program.Language["MW_0055"] + " BELRORO...";

            /////////////////////////////////////////////Setup Menu and Toolstrip - DTM/////////////////////////

            MenuDTMFile.Text = Program.Language["MN_FILE"];
            // Both strips live on the form at the same time, and SetupMenu only decides which one
            // is visible. So the DTM strip is filled here too, whatever view is current.
            MenuDTMNew.Text = Program.Language["MW_0002"];
            MenuDTMOpen.Text = Program.Language["MW_0003"];
            MenuDTMOpenDTM.Text = Program.Language["MW_0074"];
            MenuDTMOpenPC.Text = Program.Language["MW_0042"];
            MenuDTMSave.Text = Program.Language["MB_SAVE"];
            // Save As gets an ellipsis appended to the looked-up text.
            MenuDTMSaveAs.Text = Program.Language["MB_SAVEAS"] + "...";
            MenuDTMRecent.Text = Program.Language["MW_0004"];
            MenuDTMImport.Text = Program.Language["MW_0006"];
            MenuDTMImportLandXML.Text = "LandXML";
            MenuDTMImportPointCloud.Text = Program.Language["MW_0042"];
            MenuDTMExport.Text = Program.Language["MW_0008"];
            MenuDTMExportLandXML.Text = "LandXML";
            MenuDTMExit.Text = Program.Language["MW_0012"];

            MenuDTMEdit.Text = Program.Language["MN_EDIT"];
            MenuDTMSelect.Text = Program.Language["MW_0013"];
            MenuDTMSelectAll.Text = Program.Language["MW_0014"];
            MenuDTMDeselectAll.Text = Program.Language["MW_0015"];
            MenuDTMSelectByPolygon.Text = Program.Language["MW_0017"];

            MenuDTMDisplay.Text = Program.Language["MN_DISPLAY"];
            MenuDTMRedraw.Text = Program.Language["MW_0032"];
            MenuDTMZoomExtents.Text = Program.Language["MW_0035"];

            MenuDTMView.Text = Program.Language["MN_VIEW"];
            MenuDTMEditingTable.Text = Program.Language["DM_0021"];
            MenuDTMModelInfoWindow.Text = Program.Language["DM_0022"];
            MenuDTMStringList.Text = Program.Language["DS_0060"];

            MenuDTMSettings.Text = Program.Language["MN_SETTINGS"];
            MenuDTMOptions.Text = Program.Language["MN_OPTIONS"];

            MenuDTMHelp.Text = Program.Language["MN_HELP"];
            MenuDTMContents.Text = Program.Language["MN_CONTENTS"];

            MenuDTMShowFolder.Text = Program.Language["MW_0050"];
            MenuDTMInstallationFolder.Text = Program.Language["MW_0051"];
            MenuDTMProjectFolder.Text = Program.Language["MW_0052"];
            MenuDTMSupportFolder.Text = Program.Language["MW_0053"];
            MenuDTMAbout.Text = Program.Language["MW_0055"] + " BELRORO...";

            // Puts the current language's NONE entry into both alignment combos and selects it.
            // This runs after the captions so it uses the table that is now loaded.
            UpdateAlignmentString(Program.Language.NONE);
        }

        /// <summary>
        /// Setup the menu renderer
        /// </summary>
        public void SetupMenu()
        {
            // Both strips get a new custom renderer each time this runs.
            MenuDTM.Renderer = new Controls.BELMETOToolStripRenderer();
            MenuPC.Renderer = new Controls.BELMETOToolStripRenderer();

            // With no view open, the DTM strip is shown. A view that implements neither interface
            // leaves the visibility of both strips as it was.
            if (CurrentView == null)
            {
                MenuDTM.Visible = true;
                MenuPC.Visible = false;
            }
            else if (CurrentView is IPointCloudView)
            {
                // The designer leaves the point-cloud strip disabled; a point-cloud view enables it.
                MenuPC.Enabled = true;
                MenuPC.Visible = true;
                MenuDTM.Visible = false;
            }
            else if (CurrentView is IDTMView)
            {
                MenuDTM.Visible = true;
                MenuPC.Visible = false;
            }

            // The tunnel menu is shown or hidden from Program.GetTunnel() on every call, whichever
            // strip is visible.
            if (Program.GetTunnel())
            {
                MenuPCTunnel.Visible = true;
            }
            else
            {
                MenuPCTunnel.Visible = false;
            }
        }

        #region GuiMethods

        /// <summary>
        /// Runs each time the form is invalidated. It reads the background colour from the window
        /// settings again and invalidates the status strip and its labels, so a theme change
        /// reaches them as well.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            BackColor = ApplicationSettings.Window.GetBackgroundColor(); ;

            StatusMain.Invalidate();
            StatusWarningLabel.Invalidate();
            StatusChOff.Invalidate();
            StatusEastNorth.Invalidate();
            StatusProgressLabel.Invalidate();

            base.OnInvalidated(e);
        }

        /// <summary>
        /// Control.MousePosition is in screen coordinates, not relative to this form.
        /// </summary>
        public Point GetMousePos()
        {
            return Control.MousePosition;
        }

        /// <summary>
        /// Builds the E/N/L status text. An easting or northing of 1e+20 prints the language's NA
        /// text, and a level of -999 (the default) leaves the L part out. For example, (1000.5,
        /// 1e+20) gives "E: " plus GetDecimalString(1000.5), then ", N: " plus NA, and no level.
        /// </summary>
        public void UpdateCoords(double easting, double northing, double level = -999)
        {
            string coordText = "";

            if (easting != 1e+20)
            {
                coordText += "E: " + ApplicationSettings.Window.GetDecimalString(easting);
            }
            else
            {
                coordText += "E: " + Program.Language.NA;
            }

            if (northing != 1e+20)
            {
                coordText += ", N: " + ApplicationSettings.Window.GetDecimalString(northing);
            }
            else
            {
                coordText += ", N: " + Program.Language.NA;
            }

            // The level is appended only when it is known; unlike E and N, it has no NA form.
            if (level != -999)
            {
                coordText += ", L: " + ApplicationSettings.Window.GetDecimalString(level);
            }

            // The string overload handles the move to the UI thread, so this overload can be
            // called from any thread.
            UpdateCoords(coordText);
        }

        /// <summary>
        /// When called off the UI thread, re-enters itself through Invoke and returns. Invoke
        /// blocks the caller until the label has been set.
        /// </summary>
        public void UpdateCoords(string coordText)
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    UpdateCoords(coordText);
                }));
                return;
            }
            StatusEastNorth.Text = coordText;
        }

        /// <summary>
        /// Shows chainage/offset and the matching world coordinates for a point given along the
        /// current alignment. The shape name is added only when shapeControl has at least one shape
        /// item, and elev is added to the vertical grade level at ch.
        /// </summary>
        public void UpdateCoordsFromChOffset(double ch, double off, BELMETO.Models.ShapeControl shapeControl = null, double elev = 0)
        {
            if (Program.FileController.CurrentAlignment != null)
            {

                // A null ShapeItems makes the ?.Count comparison false, so that case also falls
                // through to the empty shape text.
                if (shapeControl != null && shapeControl.ShapeItems?.Count >= 1)
                {
                    UpdateChOffset(ch, off, shapeControl.GetShapeString(ch, Program.FileController.CurrentAlignment));
                }
                else
                {
                    UpdateChOffset(ch, off, "");
                }

                // Horizontal is used here without a null check, so any alignment that reaches this
                // branch must have a horizontal part.
                var coords = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(ch, off);

                // With no vertical elements, the level keeps its default and is omitted. With
                // elements, if GradeLevel(250) is 12.0 and elev is 1.5, then L shows 13.5.
                if (Program.FileController.CurrentAlignment.Vertical?.Elements?.Count > 0)
                {
                    var lev = Program.FileController.CurrentAlignment.Vertical.GradeLevel(ch) + elev;
                    UpdateCoords(coords.X, coords.Y, lev);
                }
                else
                {
                    UpdateCoords(coords.X, coords.Y);
                }
            }
            else
            {
                // With no current alignment, both status labels show NA for every value.
                UpdateChOffset(1e+20, 1e+20, "");
                UpdateCoords(1e+20, 1e+20, -999);
            }
        }

        /// <summary>
        /// Builds the chainage/offset text using the same 1e+20 sentinel as UpdateCoords and
        /// appends the shape name when shape is not empty. It writes StatusChOff directly, with no
        /// Invoke check of its own.
        /// </summary>
        public void UpdateChOffset(double ch, double off, string shape = "")
        {
            string chOffText = "";

            if (ch != 1e+20)
            {
                chOffText += Program.Language["CO_CH"] + ": " + ApplicationSettings.Window.GetDecimalString(ch);
            }
            else
            {
                chOffText += Program.Language["CO_CH"] + ": " + Program.Language.NA;
            }

            if (off != 1e+20)
            {
                chOffText += ", " + Program.Language["CO_OFF"] + ": " + ApplicationSettings.Window.GetDecimalString(off);
            }
            else
            {
                chOffText += ", " + Program.Language["CO_OFF"] + ": " + Program.Language.NA;
            }

            // add the shape string if active
            if (shape != null && shape != "")
            {
                chOffText += ", " + Program.Language["MW_0046"] + ": " + shape;
            }

            StatusChOff.Text = chOffText;
        }

        /// <summary>
        /// Overload for ready-made text. It moves to the UI thread the same way
        /// UpdateCoords(string) does.
        /// </summary>
        public void UpdateChOffset(string chOffText)
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    UpdateChOffset(chOffText);
                }));
                return;
            }
            StatusChOff.Text = chOffText;
        }

        /// <summary>
        /// The reverse of UpdateCoordsFromChOffset. The coordinates are always shown first, then
        /// the alignment is asked for the chainage and offset of that point.
        /// </summary>
        public void UpdateChOffsetFromCoords(double easting, double northing, double level)
        {
            UpdateCoords(easting, northing, level);

            if (Program.FileController.CurrentAlignment != null)
            {
                // GetChainageAndOffset fills avctrl by ref and returns whether it found a result.
                // A null Horizontal makes the ?. call yield null, which fails the == true test, so
                // that case and a failed lookup both show NA.
                AlignmentVector5 avctrl = new AlignmentVector5();
                if (Program.FileController.CurrentAlignment.Horizontal?.GetChainageAndOffset(new Point2D(easting, northing), ref avctrl) == true)
                {
                    UpdateChOffset(avctrl.chainage, avctrl.offset);
                }
                else
                {
                    UpdateChOffset(1e+20, 1e+20, "");
                }
            }
            else
            {
                UpdateChOffset(1e+20, 1e+20, "");
            }
        }

        /// <summary>
        /// Writes the help or warning text into the status strip, moving to the UI thread when
        /// needed.
        /// </summary>
        public void UpdateHelpText(string helpText)
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    UpdateHelpText(helpText);
                }));
                return;
            }
            StatusWarningLabel.Text = helpText;
        }

        /// <summary>
        /// Shows the progress label and bar. Marquee mode animates without a real value. Block mode
        /// starts at 0 of a 0..100 range, so later UpdateProgressBar calls read as percentages.
        /// EndProgressBar hides the bar again.
        /// </summary>
        public void StartProgressBar(string message, bool marqueeProgress = true)
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    StartProgressBar(message, marqueeProgress);
                }));
                return;
            }

            StatusProgressLabel.Text = message;
            if (marqueeProgress)
            {
                StatusProgressBar.Value = 100;
                StatusProgressBar.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                StatusProgressBar.Value = 0;
                StatusProgressBar.Maximum = 100;
                StatusProgressBar.Style = ProgressBarStyle.Blocks;
            }
            StatusProgressBar.Enabled = true;
            StatusProgressBar.Visible = true;
        }

        /// <summary>
        /// Resets the bar to an empty, hidden block bar and clears the label, so the next
        /// StartProgressBar begins from a known state.
        /// </summary>
        public void EndProgressBar()
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    EndProgressBar();
                }));
                return;
            }

            StatusProgressBar.Style = ProgressBarStyle.Blocks;
            StatusProgressBar.Value = 0;
            StatusProgressBar.Enabled = false;
            StatusProgressBar.Visible = false;
            StatusProgressLabel.Text = "";
        }

        /// <summary>
        /// Sets the label and the bar value, clamping percent to the bar's range because
        /// ProgressBar.Value throws outside Minimum..Maximum. With the 0..100 range set by
        /// StartProgressBar, 130 becomes 100 and -5 becomes 0.
        /// </summary>
        public void UpdateProgressBar(string message, int percent)
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    UpdateProgressBar(message, percent);
                }));
                return;
            }

            StatusProgressLabel.Text = message;
            if (percent >= StatusProgressBar.Maximum)
            {
                StatusProgressBar.Value = StatusProgressBar.Maximum;
            }
            else if (percent <= StatusProgressBar.Minimum)
            {
                StatusProgressBar.Value = StatusProgressBar.Minimum;
            }
            else
            {
                StatusProgressBar.Value = percent;
            }
        }

        /// <summary>
        /// Same clamping as the overload above, but the label text is left unchanged.
        /// </summary>
        public void UpdateProgressBar(int percent)
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    UpdateProgressBar(percent);
                }));
                return;
            }

            if (percent >= StatusProgressBar.Maximum)
            {
                StatusProgressBar.Value = StatusProgressBar.Maximum;
            }
            else if (percent <= StatusProgressBar.Minimum)
            {
                StatusProgressBar.Value = StatusProgressBar.Minimum;
            }
            else
            {
                StatusProgressBar.Value = percent;
            }
        }
        #endregion

        /// <summary>
        /// Reports whether keyboard focus is in a text box or combo box. It follows ActiveControl
        /// down through nested IContainerControl controls to the innermost focused control, then
        /// tests that control's type.
        /// </summary>
        public bool CheckForFocusedEntry()
        {

            Control control = this;
            while (control is IContainerControl)
            {
                Control next;
                // A container with no active control ends the walk, and that container itself is
                // the control tested.
                if ((next = (control as IContainerControl)?.ActiveControl) == null)
                {
                    break;
                }

                control = next;
            }

            // The type must be TextBox or ComboBox exactly, or a class derived directly from one.
            // RichTextBox and MaskedTextBox derive from TextBoxBase rather than TextBox, so they
            // return false.
            Type confirmType = control.GetType();
            if (confirmType == typeof(TextBox))
            {
                return true;
            }

            if (confirmType == typeof(ComboBox))
            {
                return true;
            }

            if (confirmType.BaseType == typeof(TextBox))
            {
                return true;
            }

            if (confirmType.BaseType == typeof(ComboBox))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Lets the user pick a features file. When a different path is chosen, it rebuilds the
        /// feature settings from that file. The last point and line features are copied out before
        /// the settings object is replaced, then copied into the new one, so the user's last
        /// choices survive the switch.
        /// </summary>
        public void OpenFeaturesFile()
        {
            Forms.FeaturesDialog hd;

            // With no saved path, the dialog starts from its own default; otherwise it starts at
            // the current path.
            if (ApplicationSettings.Window.FeaturesPath == null)
            {
                hd = new Forms.FeaturesDialog();
            }
            else
            {
                hd = new Forms.FeaturesDialog(ApplicationSettings.Window.FeaturesPath);
            }
            hd.ShowDialog();

            if (hd.Cancelled)
            {
                return;
            }

            // Choosing the path already in use changes nothing, so the settings are not rebuilt.
            if (ApplicationSettings.Window.FeaturesPath == hd.FeaturesPath)
            {
                return;
            }
            ApplicationSettings.Window.FeaturesPath = hd.FeaturesPath;

            BELMETO.Models.Feature pfeature = null;
            BELMETO.Models.Feature lfeature = null;

            // Copies are taken because the old settings object, which holds these features, is
            // replaced below.
            if (ApplicationSettings.Feature.LastPointFeature != null)
            {
                pfeature = ApplicationSettings.Feature.LastPointFeature.Copy();
            }

            if (ApplicationSettings.Feature.LastLineFeature != null)
            {
                lfeature = ApplicationSettings.Feature.LastLineFeature.Copy();
            }

            // The new settings are built from the path chosen in the dialog.
            ApplicationSettings.Feature = new Settings.FeatureSettings(ApplicationSettings.Window.FeaturesPath);

            if (pfeature != null)
            {
                ApplicationSettings.Feature.LastPointFeature = pfeature.Copy();
            }

            if (lfeature != null)
            {
                ApplicationSettings.Feature.LastLineFeature = lfeature.Copy();
            }

            // Only a point-cloud view's help panel is refreshed after the features change.
            if (CurrentView is IPointCloudView)
            {
                ((IPointCloudView)CurrentView).UpdateHelpPanel();
            }
        }

        /// <summary>
        /// Opens the display settings in the given mode. After OK the dialog's Update/Redraw
        /// flags say what changed, and the current view (and its section view) redraws that.
        /// </summary>
        public void UpdateDefaultDisplaySettings(Services.SettingsMode mode)
        {
            Forms.DefaultDisplaySettings dialog = new Forms.DefaultDisplaySettings(mode, CurrentView);
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // The language is built again as at start: the built-in English, then the chosen file.
            if (dialog.UpdateLanguage)
            {
                // A new Language object replaces the old one. The "Default" setting keeps the
                // built-in table. Any other name is read from SupportPath +
                // BELRORO\Languages\<name>.ini, which relies on SupportPath ending with a
                // separator.
                Program.Language = new Settings.Language();
                Program.Language.Setup();
                if (ApplicationSettings.Window.LanguageFile != "Default")
                {
                    Program.Language.ReadLanguageFile(ApplicationSettings.Window.SupportPath + "BELRORO\\Languages\\" + ApplicationSettings.Window.LanguageFile + ".ini");
                }
                // Both the form's menus and the current view's own captions are refreshed after
                // the table is replaced.
                SetupText();
                (CurrentView as ISetup)?.SetupText();
            }

            // The controls read the theme when they paint.
            if (dialog.UpdateTheme)
            {
                // Calling Invalidate and then Update repaints each child immediately instead of
                // waiting for the message loop.
                InvalidateControls(this);
            }

            // Point colours are built as a cloud's nodes load, so every cloud loads them again.
            if (dialog.RedrawOri)
            {
                Program.FileController.UpdatePointCloudColor(SceneType.ORIGINAL);
            }
            if (dialog.RedrawSel)
            {
                Program.FileController.UpdatePointCloudColor(SceneType.SELECTION);
            }

            // The remaining flags act only on the view types that understand them, so a flag meant
            // for a view type that is not current has no effect.
            if (CurrentView is IPointCloudView pointCloudView)
            {
                if (dialog.UpdateDecimals)
                {
                    pointCloudView.UpdateDecimals();
                }
                if (dialog.RedrawLines)
                {
                    pointCloudView.RedrawLines();
                }
                if (dialog.RedrawPoints)
                {
                    pointCloudView.RedrawPoints();
                }
                if (dialog.RedrawDriveThrough)
                {
                    pointCloudView.RedrawDriveThrough();
                }
                // Colour changes for either scene, string changes and indicator changes need a
                // full redraw, which is only called on a concrete PointCloudView.
                if (dialog.RedrawOri || dialog.RedrawSel || dialog.RedrawString || dialog.UpdateIndicator)
                {
                    (CurrentView as PointCloudView)?.Redraw();
                }
            }

            if (CurrentView is ITunnel tunnel)
            {
                if (dialog.UpdateShapeColor)
                {
                    tunnel.UpdateShapeColor();
                }
                if (dialog.UpdateIntervalColor)
                {
                    tunnel.UpdateShapeInterval();
                }
                // Shape changes, general redraws and rail colour changes are all covered by the
                // one shape redraw.
                if (dialog.RedrawShape || dialog.Redraw || dialog.UpdateRailColor)
                {
                    tunnel.RedrawShape();
                }
            }

            // Section updates need an open section view; when SectionView is null they are all
            // skipped.
            if (CurrentView is ICrossSection crossSection && crossSection.SectionView != null)
            {
                if (dialog.UpdateSectionShape || dialog.RedrawShading)
                {
                    crossSection.SectionView.UpdateSectionShapes();
                }
                if (dialog.UpdateSectionBestFit)
                {
                    crossSection.SectionView.UpdateSectionBestFit();
                }
                if (dialog.UpdateSectionPoints)
                {
                    crossSection.SectionView.UpdateSectionPointColor();
                }
                if (dialog.UpdateSectionClosestPoint)
                {
                    crossSection.SectionView.UpdateSectionClosestPointColor();
                }
                if (dialog.RedrawSection)
                {
                    crossSection.RedrawSection();
                }
            }
        }

        #region Control
        /// <summary>
        /// Invalidate a control and its children
        /// </summary>
        /// <param name="control">The control</param>
        private void InvalidateControls(Control control)
        {
            // Recurses depth-first through the whole control tree below the given control.
            foreach (Control c in control.Controls)
            {
                if (c != null)
                {
                    c.Invalidate();
                    c.Update();
                    InvalidateControls(c);
                }
            }
        }
        #endregion

        /// <summary>
        /// Makes sure both alignment combos list the name, then selects it there, moving to the UI
        /// thread first if needed. A name already in a combo is not added a second time.
        /// </summary>
        public void UpdateAlignmentString(string alignmentName)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateAlignmentString(alignmentName); }));
                return;
            }

            // Both menus' combos show the alignment. The alignment is already current, so the
            // selection handler this raises finds nothing changed and loads nothing.
            ComboBox[] combos = { MenuDTMComboString.BELMETOComboBoxControl, MenuPCComboString.BELMETOComboBoxControl };
            foreach (ComboBox combo in combos)
            {
                if (!combo.Items.Contains(alignmentName))
                {
                    combo.Items.Add(alignmentName);
                }
                combo.SelectedItem = alignmentName;
            }
        }

        public void SetupTitle(string name)
        {
            string title = "";

            int flag = 0;

            // flag stays 0 when Permissions has no true entry, including when it is empty. In that
            // case the title carries the MB_0234 text in brackets.
            foreach (bool b in Program.Permissions)
            {
                if (b)
                {
                    flag = 1;
                    break;
                }
            }

            if (flag == 0)
            {
                title = "BELRORO (" + Program.Language["MB_0234"] + ") - ";
            }
            else
            {
                title = "BELRORO - ";
            }

            if (Program.ProjectController.CurrentProject.ProjectPath + @"\" + Program.ProjectController.CurrentProject.Name == null)
            {
                title += Program.Language["MW_0059"];
            }
            else
            {
                // The project part of the title is ProjectPath, a backslash, then the project
                // Name.
                title = title + Program.ProjectController.CurrentProject.ProjectPath + @"\" + Program.ProjectController.CurrentProject.Name;
            }

            // A name that is null, empty, under a Local\Temp path or the temp folder itself (the
            // path of a model never saved) is not appended to the title.
            if (name != null && name != "" && !name.Contains(@"Local\Temp") && name != System.IO.Path.GetTempPath())
            {
                title = title + " - " + name;
            }

            Text = title;
        }

        /// <summary>
        /// Centres the form using the size of the working area. For example, a 1920x1040 working
        /// area and an 800x600 form give Location (560, 220).
        /// </summary>
        public void CenterScreen()
        {
            Screen screen = Screen.FromControl(this);
            Location = new Point((screen.WorkingArea.Width - Width) / 2, (screen.WorkingArea.Height - Height) / 2);
        }

        internal virtual void FileNew()
        {
            // Starts a new DTM view on the main form, passing null as its argument.
            Program.MainForm.CreateNewDTMView(null);
        }

        internal virtual void FileOpenDTM()
        {
            Program.FileController.FileOpen(null, null, null, null);
        }

        internal virtual void FileOpenPointCloud()
        {
            // A point-cloud view opens the cloud in place (closing its own first); from any other
            // view the cloud opens in a new point-cloud tab.
            IPointCloudView view = CurrentView as IPointCloudView;
            // When the current view is not a point-cloud view, a new one is created and the cloud
            // is opened there.
            if (view == null)
            {
                view = Program.MainForm.CreateNewPointCloudView();
            }
            view.OpenPointCloud();
        }

        /// <summary>
        /// Reads a model chosen as File > Open chooses one and hands it to the point-cloud view to
        /// draw behind its cloud; a file that cannot be read gets Open's message.
        /// </summary>
        internal virtual void FileLoadBackgroundModel()
        {
            // The dialog offers only .belmeto files.
            OpenFileDialog openFile = new OpenFileDialog { Title = Program.Language["MB_0117"], Filter = "BELMETO File (*.belmeto;) | *.belmeto; " };
            if (openFile.ShowDialog() != DialogResult.OK)
                return;
            // Any exception while reading or loading shows the same message as a failed open. If
            // the current view is not a PointCloudView, the ?. call skips its arguments, so
            // nothing is read or drawn.
            try
            {
                (CurrentView as PointCloudView)?.LoadBackgroundModel(FileController.LoadFile(openFile.FileName), new BELMETO.Models.Rendering.ShowSettings());
            }
            catch (Exception)
            {
                Forms.BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        internal virtual void FileSave()
        {
            // Save, Save As and Close go through IFileControl, and a view without it ignores them.
            if (CurrentView is IFileControl)
            {
                ((IFileControl)CurrentView).SaveModel();
            }
        }

        internal virtual void FileSaveAs()
        {
            if (CurrentView is IFileControl)
            {
                ((IFileControl)CurrentView).SaveModelAs();
            }
        }

        internal virtual void FileClose()
        {
            if (CurrentView is IFileControl)
            {
                ((IFileControl)CurrentView).CloseFile();
            }
        }

        internal virtual void FileExit()
        {
            // Closing this form is the whole exit step here.
            Close();
        }

        internal virtual void FileImportPointCloud()
        {
            // Import and merge both offer every point-cloud format.
            if (CurrentView is IPointCloudView)
            {
                ((IPointCloudView)CurrentView).ImportPointCloud(PointCloudFileFormat.ALL);
            }
        }

        /// <summary>
        /// Merge a pointcloud into the current view
        /// </summary>
        internal virtual void FileMergePointCloud()
        {
            if (CurrentView is IPointCloudView)
            {
                ((IPointCloudView)CurrentView).MergePointCloud(PointCloudFileFormat.ALL);
            }
        }

        internal virtual void FileImportLandXML()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ImportLandXML();
            }
            // The cursor is reset to default after the import, and also when the current view is
            // not a DTM view.
            Program.MainForm.Cursor = Cursors.Default;
        }

        internal virtual void FileImportDXF()
        {
            // This and the DTM import and export handlers below act only when the current view is
            // an IDTMView; otherwise they do nothing.
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ImportDXF();
            }
        }


        internal virtual void FileImportShape()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ImportSHP();
            }
        }

        internal virtual void FileImportASC()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ImportASC();
            }
        }

        internal virtual void FileImportASCII()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ImportASCII();
            }
        }

        internal virtual void FileImportGPF()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ImportGPF();
            }
        }
        internal virtual void FileExportDXF()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ExportDXF();
            }
        }

        internal virtual void FileExportMX()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ExportMX();
            }
        }

        internal virtual void FileExportGPF()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ExportGPF();
            }
        }

        internal virtual void FileExportLandXML()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ExportLandXML();
            }
        }

        internal virtual void FileExportCSV()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ExportCSV();
            }
        }

        internal virtual void FileExportTSV()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ExportTSV();
            }
        }

        internal virtual void FileImportGENIO()
        {
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).ImportGENIO();
            }
        }

        internal virtual void OpenFeaturesManager()
        {
            // Opens the features manager of a DTM view; other views ignore the command.
            if (CurrentView is IDTMView)
            {
                ((IDTMView)CurrentView).OpenFeaturesManager();
            }
        }
    }
}
