/*
 * Lets the settings dialog import, edit, export and clear a table that places shapes along
 * chainage, and checks and saves the display settings. Import reads a shape control file into the
 * grid and into the form's x, y, sweepAngle and layerName fields. Export rebuilds the control from
 * those fields and the grid rows, using the shape set of the current geometry, and writes it to a
 * file. Validation stops at the first bad entry and shows the tree page that holds it.
 * SaveAllSettings compares each control with the stored value before overwriting it, and sets the
 * Update and Redraw flags that tell the caller what must be refreshed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;

namespace BELRORO.Forms
{
    public partial class DefaultDisplaySettings : Form, ISetup
    {
        #region ShapeControl

        /// <summary>
        /// Reads a shape control file chosen by the user, copies its placement values into the form
        /// fields, sets RedrawShape, and rebuilds both the grid and the shape lists of its combo
        /// columns. If the dialog is cancelled, nothing on the form changes.
        /// </summary>
        private void buttonImportControl_Click(object sender, EventArgs e)
        {
            var openDialog = new OpenFileDialog();
            openDialog.Filter = "Shape Control Files (*.SHC;) | *.SHC";
            openDialog.Title = Program.Language["MB_0133"];

            // The start folder is the folder of the current alignment's string file when a
            // geometry and an alignment are loaded; otherwise the project folders are tried.
            if (parentView.Geometry != null && Program.FileController.CurrentAlignment != null)
            {
                string path = System.IO.Path.GetDirectoryName(Program.FileController.CurrentAlignment.StringFile);
                openDialog.InitialDirectory = path;
            }
            else if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
            {
                // Uses the project's Pictures folder if it exists, then the project folder itself;
                // if neither exists, the dialog keeps its default start folder.
                var picturePath = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Pictures";

                if (System.IO.Directory.Exists(picturePath))
                {
                    openDialog.InitialDirectory = picturePath;
                }
                else if (System.IO.Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name))
                {
                    openDialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
                }
            }
            
            // The control is created before the dialog opens but is only filled when the user
            // confirms a file.
            var importShapeControl = new ShapeControl();
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                // SetupShapes is called with the project's Pictures folder and the tunnel gauge
                // before Import, and the Shapes keys it leaves on the control later fill the combo
                // columns.
                importShapeControl.SetupShapes(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "/Pictures/", ApplicationSettings.Tunnel.Gauge);
                importShapeControl.Import(openDialog.FileName, ApplicationSettings.Tunnel.Gauge);
                // These fields hold the placement that export writes back out, so a later export
                // keeps the imported position, angle and layer.
                x = importShapeControl.X;
                y = importShapeControl.Y;
                sweepAngle = importShapeControl.Angle;
                layerName = importShapeControl.LayerName;
                RedrawShape = true;

                // Both combo columns are rebuilt so that the localized MW_0056 text is the first
                // choice, followed by each imported shape name; a grid cell whose value is not in
                // this list would not match any choice.
                colDesign.Items.Clear();
                colDynamic.Items.Clear();
                colDesign.Items.Add(Program.Language["MW_0056"]);
                colDynamic.Items.Add(Program.Language["MW_0056"]);

                foreach (var shape in importShapeControl.Shapes.Keys)
                {
                    colDesign.Items.Add(shape);
                    colDynamic.Items.Add(shape);
                }

                dataGridShapeControl.Rows.Clear();
                foreach (var item in importShapeControl.ShapeItems)
                {
                    // The placeholder text is the default, so an item whose Design or
                    // DynamicProfile is null or the literal "None" shows the placeholder rather
                    // than a raw value.
                    string tempDesign = Program.Language["MW_0056"];
                    string tempDynamic = Program.Language["MW_0056"];

                    if (item.Design != "None" && item.Design != null)
                    {
                        tempDesign = item.Design;
                    }

                    if (item.DynamicProfile != "None" && item.DynamicProfile != null)
                    {
                        tempDynamic = item.DynamicProfile;
                    }

                    // Cells are added in the column order chainage, design, dynamic profile,
                    // morph; the morph flag is shown as the localized yes or no text, which export
                    // compares against again.
                    dataGridShapeControl.Rows.Add(
                        item.Chainage,
                        tempDesign,
                        tempDynamic,
                        item.MorphShape ? Program.Language["MB_YES"] : Program.Language["MB_NO"]);
                }
            }
        }

        /// <summary>
        /// Builds a new shape control from the form's placement fields and the grid rows, and
        /// writes it to a file the user picks. parentView.Geometry is dereferenced without a check,
        /// so a geometry must be loaded.
        /// </summary>
        private void buttonExportControl_Click(object sender, EventArgs e)
        {
            var currentControl = parentView.Geometry.ShapeControl;
            var exportShapeControl = new ShapeControl
            {
                X = x,
                Y = y,
                Angle = sweepAngle,
                LayerName = layerName
            };
            // The shape set comes from the current geometry's control, not from an earlier import,
            // and the rows below are checked against this set.
            exportShapeControl.Shapes = currentControl.Shapes;

            // With an empty layer name the user is asked for one; cancelling that prompt ends the
            // export before anything is built or written.
            if (exportShapeControl.LayerName == "")
            {
                var specifyLayer = new UserPrompt(Program.Language["MB_0141"],
                    Program.Language["MB_0142"], "", false);
                if (specifyLayer.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                exportShapeControl.LayerName = specifyLayer.Value;
                // The layer name is also written back to the current geometry's control and to
                // the dialog's field that OK saves, even if the save dialog below is cancelled.
                layerName = currentControl.LayerName = specifyLayer.Value;
            }

            // Each grid row except the new-row placeholder becomes one ShapeControlItem, in grid
            // order.
            foreach (DataGridViewRow row in dataGridShapeControl.Rows)
            {
                if (!row.IsNewRow)
                {
                    // An empty or unparsable chainage cell is stored as 1E+20; for example, a row
                    // inserted from the context menu and left blank exports with chainage 1E+20.
                    if (!double.TryParse(row.Cells[colChainage.Name].Value?.ToString(), out double chainage))
                    {
                        chainage = 1E+20;
                    }

                    // A cell with no value is treated as the placeholder, which the branches below
                    // write as "None".
                    var selectedDesign = (string)row.Cells[colDesign.Name].Value ?? Program.Language["MW_0056"];
                    var selectedDynamic = (string)row.Cells[colDynamic.Name].Value ?? Program.Language["MW_0056"];
                    // Morph is true only when the cell text equals the localized yes text exactly;
                    // any other value, including null, gives false.
                    bool morphHere = row.Cells[colMorph.Name].Value?.ToString() == Program.Language["MB_YES"];

                    var item = new ShapeControlItem();
                    item.Chainage = chainage;
                    // The placeholder becomes "None", a name found in Shapes is kept, and any
                    // other name also becomes "None". For example, a shape listed by an earlier
                    // import but missing from the current geometry's shapes is exported as "None".
                    if (selectedDesign == Program.Language["MW_0056"])
                    {
                        item.Design = "None";
                    }
                    else if (exportShapeControl.Shapes.ContainsKey(selectedDesign))
                    {
                        item.Design = selectedDesign;
                    }
                    else
                    {
                        item.Design = "None";
                    }

                    // The dynamic profile follows the same three cases as the design column.
                    if (selectedDynamic == Program.Language["MW_0056"])
                    {
                        item.DynamicProfile = "None";
                    }
                    else if (exportShapeControl.Shapes.ContainsKey(selectedDynamic))
                    {
                        item.DynamicProfile = selectedDynamic;
                    }
                    else
                    {
                        item.DynamicProfile = "None";
                    }

                    item.MorphShape = morphHere;

                    exportShapeControl.ShapeItems.Add(item);
                }
            }

            // The save folder is chosen like the import folder, except that the project folder is
            // used as the fallback without checking that it exists.
            var saveDialog = new SaveFileDialog();
            saveDialog.Filter = "Shape Control Files (*.SHC;) | *.SHC";
            saveDialog.Title = Program.Language["MB_0140"];

            if (parentView.Geometry != null && Program.FileController.CurrentAlignment != null)
            {
                string path = System.IO.Path.GetDirectoryName(Program.FileController.CurrentAlignment.StringFile);
                saveDialog.InitialDirectory = path;
            }
            else if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
            {
                var picturePath = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Pictures";

                if (System.IO.Directory.Exists(picturePath))
                {
                    saveDialog.InitialDirectory = picturePath;
                }
                else
                {
                    saveDialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
                }
            }

            // The file is written only on OK; if the save dialog is cancelled, a layer name
            // entered above still stays on the form and the geometry.
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                exportShapeControl.Export(saveDialog.FileName);
            }
        }

        /// <summary>
        /// After a Yes answer, gives the current geometry's control an empty item list, flags the
        /// shape for redraw and empties the grid. Placement values and shape definitions are left
        /// as they are.
        /// </summary>
        private void buttonClearControl_Click(object sender, EventArgs e)
        {
            if (BELMETOMessageBox.Show(Program.Language["MB_0138"],
                    Program.Language["MB_0139"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                DialogResult.Yes)
            {
                parentView.Geometry.ShapeControl.ShapeItems = new List<ShapeControlItem>();
                RedrawShape = true;
                dataGridShapeControl.Rows.Clear();
            }
        }

        /// <summary>
        /// Imports shapes through ImportShapes, the same method the single-shape button calls.
        /// </summary>
        private void buttonImportShape_Click(object sender, EventArgs e)
        {
            ImportShapes();
        }

        /// <summary>
        /// Shares ImportShapes with the multiple-shape button, so both groups import the same way.
        /// </summary>
        private void buttonSingleImportShape_Click(object sender, EventArgs e)
        {
            ImportShapes();
        }

        /// <summary>
        /// Draws the tooltip by hand: the bounds are filled with the tooltip's back colour, then
        /// the text is drawn 3 pixels right and 2 pixels down from the corner, wrapped at word
        /// breaks and cut with an ellipsis if it does not fit.
        /// </summary>
        private void displayTooltip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // The brush is created for each paint and disposed by the using block.
            using (var backBrush = new SolidBrush(displayTooltip.BackColor))
            {
                e.Graphics.FillRectangle(backBrush, e.Bounds);
            }

            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font,
                new Point(e.Bounds.X + 3, e.Bounds.Y + 2),
                displayTooltip.ForeColor, TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl | TextFormatFlags.EndEllipsis);
        }

        /// <summary>
        /// CheckedChanged also fires on the radio button that becomes unchecked, so only the
        /// checked one acts; it shows its own group and hides the other.
        /// </summary>
        private void radioSingleShape_CheckedChanged(object sender, EventArgs e)
        {
            if (radioSingleShape.Checked)
            {
                groupSingleShape.Visible = true;
                groupMultipleShapes.Visible = false;
            }
        }

        /// <summary>
        /// Mirrors the single-shape handler, so exactly one of the two groups is visible after
        /// either button is checked.
        /// </summary>
        private void radioMultipleShapes_CheckedChanged(object sender, EventArgs e)
        {
            if (radioMultipleShapes.Checked)
            {
                groupMultipleShapes.Visible = true;
                groupSingleShape.Visible = false;
            }
        }

        /// <summary>
        /// Only a right click on a data cell opens the menu, because header clicks have a row or
        /// column index of -1. The row is kept in lastSelectedRow for the insert and delete
        /// handlers, and the menu opens at the main form's mouse position.
        /// </summary>
        private void dataGridShapeControl_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            //Check for right click
            if (e.Button == MouseButtons.Right && e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                lastSelectedRow = e.RowIndex;
                dataGridRightClickMenuStrip.Show(Program.MainForm.GetMousePos());
            }
        }

        /// <summary>
        /// Inserts an empty row above the row last right-clicked. The new row has a blank chainage,
        /// placeholder shapes and morph set to no, so it exports with chainage 1E+20 unless it is
        /// edited.
        /// </summary>
        private void ContextMenuInsertRow_Click(object sender, EventArgs e)
        {
            // The grid may have shrunk since the click, for example after a delete or a clear, so
            // an index past the end is ignored.
            if (lastSelectedRow >= dataGridShapeControl.Rows.Count)
            {
                return;
            }
            dataGridShapeControl.Rows.Insert(lastSelectedRow, new object[] { "", Program.Language["MW_0056"], Program.Language["MW_0056"], Program.Language["MB_NO"] });
            dataGridShapeControl.Invalidate();
        }

        /// <summary>
        /// Removes the row last right-clicked if it still exists. DataGridView does not allow the
        /// new-row placeholder to be removed, so that row is left alone.
        /// </summary>
        private void ContextMenuDeleteRow_Click(object sender, EventArgs e)
        {
            if (lastSelectedRow < dataGridShapeControl.Rows.Count && !dataGridShapeControl.Rows[lastSelectedRow].IsNewRow)
            {
                dataGridShapeControl.Rows.RemoveAt(lastSelectedRow);
            }
            else
            {
                return;
            }
            dataGridShapeControl.Invalidate();
        }
        #endregion

        /// <summary>
        /// Writes ApplicationSettings as it currently stands and confirms with a message; control
        /// values not yet copied in by SaveAllSettings are not part of that save.
        /// </summary>
        private void buttonSaveSettings_Click(object sender, EventArgs e)
        {
            ApplicationSettings.SaveSettings();
            BELMETOMessageBox.Show(Program.Language["MB_0212"], Program.Language["MB_0043"], MessageBoxButtons.OK);
        }

        /// <summary>
        /// Recomputes the intensity colour list whenever the number of colours changes, so the
        /// colours shown match the new count.
        /// </summary>
        private void comboNumColors_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateIntensityColors();
        }

        /// <summary>
        /// Performs validation on all input values, and marks the relevant treenode if it is invalid.
        /// </summary>
        /// <returns>True if settings are valid, false if not</returns>
        private bool ValidateAllSettings()
        {
            // Validate generalVisualIndicator.
            if (!double.TryParse(entryIndicator3DSize.Text, out _))
            {
                // Each failure shows its message, selects the tree page whose node name holds the
                // field, and focuses the field; Find searches all child nodes, and indexing its
                // result requires a node with that name to exist.
                BELMETOMessageBox.Show(Program.Language["MB_0157"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("generalVisualIndicator", true)[0];
                entryIndicator3DSize.Focus();
                return false;
            }

            // Validate generalVisualIndicator. We know it is a double.
            if (double.Parse(entryIndicator3DSize.Text) <= 0)
            {
                BELMETOMessageBox.Show(String.Format(Program.Language["MB_0154"], Program.Language["DS_0037"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("generalVisualIndicator", true)[0];
                entryIndicator3DSize.Focus();
                return false;
            }

            // Validate generalIntensity.
            if (!double.TryParse(entryMinimumIntensity.Text, out double minIntensity))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, Program.Language["DS_0051"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("generalIntensity", true)[0];
                entryMinimumIntensity.Focus();
                return false;
            }

            // Validate generalIntensity
            if (minIntensity < 0)
            {
                BELMETOMessageBox.Show(String.Format(Program.Language["MB_0154"], Program.Language["DS_0051"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("generalIntensity", true)[0];
                entryMinimumIntensity.Focus();
                return false;
            }

            // Validate generalIntensity
            if (!double.TryParse(entryMaximumIntensity.Text, out double maxIntensity))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, Program.Language["DS_0052"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("generalIntensity", true)[0];
                entryMaximumIntensity.Focus();
                return false;
            }

            // Validate generalIntensity
            if (maxIntensity < 0)
            {
                BELMETOMessageBox.Show(String.Format(Program.Language["MB_0154"], Program.Language["DS_0052"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("generalIntensity", true)[0];
                entryMaximumIntensity.Focus();
                return false;
            }

            // Validate generalIntensity
            if (maxIntensity <= minIntensity)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0213"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("generalIntensity", true)[0];
                entryMaximumIntensity.Focus();
                return false;
            }

            // Validate pointCloudDriveThrough.
            if (!double.TryParse(entryHorizontalOffset.Text, out _))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0097"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudDriveThrough", true)[0];
                entryHorizontalOffset.Focus();
                return false;
            }
            if (!double.TryParse(entryVerticalOffset.Text, out _))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0098"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudDriveThrough", true)[0];
                entryVerticalOffset.Focus();
                return false;
            }
            if (!double.TryParse(entryChainageStepSize.Text, out _))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language["MB_0099"], Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudDriveThrough", true)[0];
                entryChainageStepSize.Focus();
                return false;
            }
            if (double.Parse(entryChainageStepSize.Text) <= 0)
            {
                BELMETOMessageBox.Show(String.Format(Program.Language["MB_0100"], Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudDriveThrough", true)[0];
                entryChainageStepSize.Focus();
                return false;
            }

            // Validate tunnel.
            if (!ValidateTunnelSettings())
            {
                return false;
            }

            // Validate pointCloudSection.
            if (!ValidateSectionSettings())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates if all settings in the tunnel page are valid.
        /// </summary>
        /// <returns>True if valid, false if invalid</returns>
        private bool ValidateTunnelSettings()
        {
            // When Program.GetTunnel() returns false, the tunnel pages are not checked at all and
            // count as valid.
            if (!Program.GetTunnel())
            {
                return true;
            }
            
            // Validate tunnelBestFit.
            if (!double.TryParse(entryExcludeClearances.Text, out _) && entryExcludeClearances.Text.Replace(" ","") != "")
            {
                BELMETOMessageBox.Show(Program.Language["MB_0104"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelBestFit", true)[0];
                entryExcludeClearances.Focus();
                return false;
            }
            // The tolerance only needs to parse; there is no range check on it.
            if (!double.TryParse(entryTolerance.Text, out _))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0105"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelBestFit", true)[0];
                entryTolerance.Focus();
                return false;
            }

            // Validate tunnelOverUnderBreak.
            if (!double.TryParse(entryStepSizeCalculation.Text, out _))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0106"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelOverUnderBreak", true)[0];
                entryStepSizeCalculation.Focus();
                return false;
            }

            // The step size must be greater than zero; for example, 0 or -1 fails here, while 0.5
            // passes.
            if (double.Parse(entryStepSizeCalculation.Text) <= 0)
            {
                BELMETOMessageBox.Show(String.Format(Program.Language["MB_0154"], Program.Language["TS_0114"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelOverUnderBreak", true)[0];
                entryStepSizeCalculation.Focus();
                return false;
            }

            // Validate tunnelShapeDisplay.
            if (!double.TryParse(entryChainageInterval.Text, out _))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language["MB_0108"], Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelShapeDisplay", true)[0];
                entryChainageInterval.Focus();
                return false;
            }

            // The chainage interval must also be greater than zero, after the parse check above.
            if (double.Parse(entryChainageInterval.Text) <= 0)
            {
                BELMETOMessageBox.Show(String.Format(Program.Language["MB_0109"], Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelShapeDisplay", true)[0];
                entryChainageInterval.Focus();
                return false;
            }

            return true;

        }


        /// <summary>
        /// Checks that the section length, the two sweep distances and the three increments each
        /// parse as numbers, in that order; every failure points to the sectionBounds page. No sign
        /// or range is checked here.
        /// </summary>
        private bool ValidateSectionSettings()
        {
            if (!double.TryParse(entrySectionLength.Text, out _))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, Program.Language["GU_0006"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entrySectionLength.Focus();
                return false;
            }
            if (!double.TryParse(entrySectionSweepDistance.Text, out _))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, Program.Language["GU_0004"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entrySectionSweepDistance.Focus();
                return false;
            }
            if (!double.TryParse(entrySectionVtSweepDistance.Text, out _))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, Program.Language["GU_0045"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entrySectionVtSweepDistance.Focus();
                return false;
            }

            if (!double.TryParse(entryLengthIncrement.Text, out _))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, Program.Language["GU_0014"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entryLengthIncrement.Focus();
                return false;
            }

            if (!double.TryParse(entrySweepIncrement.Text, out _))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, Program.Language["GU_0015"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entrySweepIncrement.Focus();
                return false;
            }

            if (!double.TryParse(entryBearingIncrement.Text, out _))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, Program.Language["GU_0016"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entryBearingIncrement.Focus();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Save all settings in all pages to ApplicationSettings, and look for changes that affects the drawn objects.
        /// </summary>
        private void SaveAllSettings()
        {
            // The new values are read before anything is stored, so they can be compared with the
            // old ones held in ApplicationSettings.
            int s = (int)numericDecimal.Value;
            int t = comboTheme.SelectedIndex;
            // SelectedItem must not be null here, because ToString is called on it.
            string k = comboLanguage.SelectedItem.ToString();

            // Check for changes that requires UI update.
            if (s != ApplicationSettings.Window.DecimalPlaces)
            {
                UpdateDecimals = true;
            }
            if (t != ApplicationSettings.Window.Theme)
            {
                UpdateTheme = true;
            }
            if (k != ApplicationSettings.Window.LanguageFile)
            {
                UpdateLanguage = true;
            }

            ApplicationSettings.Window.DecimalPlaces = (int)numericDecimal.Value;
            ApplicationSettings.Window.Theme = comboTheme.SelectedIndex;
            ApplicationSettings.Window.LanguageFile = comboLanguage.SelectedItem.ToString();

            // pointCloudVisualIndicator
            double.TryParse(entryIndicator3DSize.Text, out double SelectedIndicatorSizeScale);
            var SelectedIndicatorOpacity = (OpacityPercent)combo3DIndicatorOpacity.SelectedIndex;

            // UpdateIndicator reacts only to the two colours, the 3D opacity and the 3D size;
            // changing only the 2D line width or the axis option does not set it.
            if (
                ApplicationSettings.PointCloud.Indicator2DColor != picture2DIndicatorColor.BackColor ||
                ApplicationSettings.PointCloud.Indicator3DColor != picture3DIndicatorColor.BackColor ||
                ApplicationSettings.PointCloud.Indicator3DOpacity != SelectedIndicatorOpacity ||
                ApplicationSettings.PointCloud.Indicator3DSize != SelectedIndicatorSizeScale)
            {
                UpdateIndicator = true;
            }

            ApplicationSettings.PointCloud.Indicator2DColor = picture2DIndicatorColor.BackColor;
            ApplicationSettings.PointCloud.Indicator2DLineWidth = (float)numeric2DIndicatorLineWidth.Value;
            ApplicationSettings.PointCloud.ShowIndicatorAxis = checkShowAxis.Checked;
            ApplicationSettings.PointCloud.Indicator3DColor = picture3DIndicatorColor.BackColor;
            ApplicationSettings.PointCloud.Indicator3DOpacity = SelectedIndicatorOpacity;
            ApplicationSettings.PointCloud.Indicator3DSize = SelectedIndicatorSizeScale;

            // pointCloudPlasticLine
            if (ApplicationSettings.PointCloud.StringColor != pictureStringColor.BackColor)
            {
                RedrawString = true;
            }

            ApplicationSettings.PointCloud.StringColor = pictureStringColor.BackColor;
            ApplicationSettings.PointCloud.StringThickness = (int)numericStringThickness.Value;

            // pointCloudVisualPoints
            var SelectedOriPointColor = (ColorType)comboOriPointColor.SelectedIndex;
            var SelectedSelPointColor = (ColorType)comboSelPointColor.SelectedIndex;
            if (ApplicationSettings.PointCloud.OriPointColor != SelectedOriPointColor)
            {
                RedrawOri = true;
            }
            if (ApplicationSettings.PointCloud.SelPointColor != SelectedSelPointColor)
            {
                RedrawSel = true;
            }

            ApplicationSettings.PointCloud.OriPointSize = (int)numericOriPointSize.Value;
            ApplicationSettings.PointCloud.OriPointColor = SelectedOriPointColor;
            ApplicationSettings.PointCloud.OriBackgroundColor = pictureOriBackgroundColor.BackColor;

            ApplicationSettings.PointCloud.SelPointSize = (int)numericSelPointSize.Value;
            ApplicationSettings.PointCloud.SelPointColor = SelectedSelPointColor;
            ApplicationSettings.PointCloud.SelBackgroundColor = pictureSelBackgroundColor.BackColor;

            // Snapping to user data is on only when the second entry of the combo, index 1, is
            // selected.
            ApplicationSettings.Window.SnapToUserData = comboSnapPointTo.SelectedIndex == 1;

            // pointCloudLine and pointCloudFeature
            if (ApplicationSettings.Line.UseLineColor != checkUseLineColor.Checked ||
                (!checkUseLineColor.Checked && ApplicationSettings.Line.PointColor != pictureLinePointColor.BackColor))
            {
                RedrawLines = true;
            }
            ApplicationSettings.Line.ShowPoints = checkShowLinePoints.Checked;
            ApplicationSettings.Line.UseLineColor = checkUseLineColor.Checked;
            ApplicationSettings.Line.PointColor = pictureLinePointColor.BackColor;
            ApplicationSettings.Line.PointSize = (int)numericLinePointSize.Value;

            // Points follow the same rule as lines, with the feature colour option in place of the
            // line colour option.
            if (ApplicationSettings.Point.UseFeatureColor != checkUseFeatureColor.Checked ||
                (!checkUseFeatureColor.Checked && ApplicationSettings.Point.PointColor != picturePointColor.BackColor))
            {
                RedrawPoints = true;
            }
            ApplicationSettings.Point.UseFeatureColor = checkUseFeatureColor.Checked;
            ApplicationSettings.Point.PointColor = picturePointColor.BackColor;
            ApplicationSettings.Point.PointSize = (int)numericPointSize.Value;

            // pointCloudDriveThrough
            double.TryParse(entryHorizontalOffset.Text, out double SelectedHorizontalOffset);
            double.TryParse(entryVerticalOffset.Text, out double SelectedVerticalOffset);
            double.TryParse(entryChainageStepSize.Text, out double SelectedChainageStepSize);

            // Only the two drive-through offsets are compared; a change in step size alone does
            // not set RedrawDriveThrough.
            if (ApplicationSettings.PointCloud.DriveThroughHorizontalOffset != SelectedHorizontalOffset ||
                ApplicationSettings.PointCloud.DriveThroughVerticalOffset != SelectedVerticalOffset)
            {
                RedrawDriveThrough = true;
            }

            ApplicationSettings.PointCloud.DriveThroughHorizontalOffset = SelectedHorizontalOffset;
            ApplicationSettings.PointCloud.DriveThroughVerticalOffset = SelectedVerticalOffset;
            ApplicationSettings.PointCloud.ChainageStepSize = SelectedChainageStepSize;


            // pointCloudIntensity
            double.TryParse(entryMinimumIntensity.Text, out double SelectedMinIntensity);
            double.TryParse(entryMaximumIntensity.Text, out double SelectedMaxIntensity);

            // OriPointColor and SelPointColor already hold the newly selected modes here, so the
            // intensity check runs when either cloud is about to be coloured by intensity.
            if (ApplicationSettings.PointCloud.OriPointColor == ColorType.Intensity || ApplicationSettings.PointCloud.SelPointColor == ColorType.Intensity)
            {
                // Variable is true if certain options has been changed.
                bool didAnyIntensityChange = false;

                // Check for any changes that will affect the display of point cloud.
                if (ApplicationSettings.PointCloud.IntensityConverter.MinIntensity != (int)SelectedMinIntensity ||
                    ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity != (int)SelectedMaxIntensity)
                {
                    didAnyIntensityChange = true;
                }
                else if (ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode != comboOutOfRange.SelectedIndex ||
                    ApplicationSettings.PointCloud.NumColors != comboNumColors.SelectedIndex)
                {
                    didAnyIntensityChange = true;
                }
                else if (intensityColors.Count != ApplicationSettings.PointCloud.IntensityColors.Count)
                {
                    didAnyIntensityChange = true;
                }
                else
                {
                    for (int i = 0; i < intensityColors.Count; i++)
                    {
                        var thisCol = intensityColors[i];
                        var otherCol = ApplicationSettings.PointCloud.IntensityColors[i];
                        if (thisCol.R != otherCol.R || thisCol.G != otherCol.G || thisCol.B != otherCol.B)
                        {
                            didAnyIntensityChange = true;
                            break;
                        }
                    }
                }

                // Only a cloud whose colour mode is intensity is redrawn for an intensity change.
                if (didAnyIntensityChange &&
                    ApplicationSettings.PointCloud.OriPointColor == ColorType.Intensity)
                {
                    RedrawOri = true;
                }

                if (didAnyIntensityChange &&
                    ApplicationSettings.PointCloud.SelPointColor == ColorType.Intensity)
                {
                    RedrawSel = true;
                }
            }

            // The intensity values are stored whatever the colour mode is, so they are in place if
            // intensity colouring is chosen later.
            ApplicationSettings.PointCloud.IntensityConverter.MinIntensity = (int)SelectedMinIntensity;
            ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity = (int)SelectedMaxIntensity;
            ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode = comboOutOfRange.SelectedIndex;

            ApplicationSettings.PointCloud.NumColors = comboNumColors.SelectedIndex;
            // ToList stores a new list, so later edits to the dialog's intensityColors list do not
            // change the saved one.
            ApplicationSettings.PointCloud.IntensityColors = intensityColors.ToList();
            // The colour list is built from NumColors + 2 indices; for example, a selected index
            // of 3 asks GenerateColorIndices for 5 indices. GenerateIntensityFraction is called
            // last, once min, max, mode and the colour list hold their new values.
            ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList = ApplicationSettings.PointCloud.IntensityConverter.GenerateColorList(
                ApplicationSettings.PointCloud.IntensityConverter.GenerateColorIndices(ApplicationSettings.PointCloud.NumColors + 2), ApplicationSettings.PointCloud.IntensityColors);
            ApplicationSettings.PointCloud.IntensityConverter.GenerateIntensityFraction();

            // Save last visited node
            ApplicationSettings.Window.LastOptionsNode = treeViewPages.SelectedNode.Name;

            // Tunnel
            SaveTunnelSettings();

            // Section
            SaveSectionSettings();
        }
    }
}
