/*
 * Lets the user edit a tunnel shape, a list of elements that each have a start point, an end point
 * and a radius. The elements are shown in a grid bound to CurrentShape.Elements and drawn in
 * shapePanel. The settings boxes and lists are read back into a TunnelConfig by SettingsChanged,
 * which stores the config on the shape when it differs and repaints. Painting first transforms the
 * shape by the sample cant and grade typed into the form. The Initialising flag mutes
 * SettingsChanged and painting while code fills controls. File commands read and write shape files
 * under the project's Pictures folder and tell the parent view, when it is an ITunnel, about saved
 * shapes.
 */
using BELMETO.Models;
using BELRORO.Controls;
using BELRORO.Properties;
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELRORO.Views;
using BELMETO;

namespace BELRORO.Forms.Tunnel
{
/// <summary>
/// The ShapeCoordEditor class handles the view to display 
/// and edit a belmeto tunnel shape. The shape is displayed in 
/// shape panel and shape settings in a panel within the 
/// Form window.
/// </summary>
    public partial class ShapeCoordEditor : Form
    {
        /// <summary>
        /// The shape every handler reads and edits. FileNew, Open and the version 1 import replace
        /// it, and BindGrid binds the grid to its Elements list.
        /// </summary>
        private Shape CurrentShape = new Shape();
        /// <summary>
        /// Index of the grid row last seen by ShapeGrid_CellEnter. It starts at -1 so the first
        /// cell entered always causes a repaint.
        /// </summary>
        private int CurrentRow = -1;
        private bool ChangesMade;
        /// <summary>
        /// While true, SettingsChanged and shapePanel_Paint do nothing. BindGrid clears it at its
        /// end, so a caller that needs it for longer, as SetCurrentShape does, has to set it again
        /// after BindGrid.
        /// </summary>
        private bool Initialising;
        /// <summary>
        /// Only used through the ITunnel interface. When the view does not implement it, save and
        /// close notifications are skipped.
        /// </summary>
        private Views.View parentView;

        /// <summary>
        /// Initialises the shape editor view
        /// </summary>
        public ShapeCoordEditor(Views.View parentView)
        {
            // SetupText must run after InitializeComponent, because it overwrites the designer's
            // texts and refills the designer's combo box items.
            this.InitializeComponent();
            this.SetupText();
            this.parentView = parentView;
            this.FileMenu.Renderer = new BELMETOToolStripRenderer();
        }

        /// <summary>
        /// Handles the events when the shape editor for load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ShapeCoordEditor_Load(object sender, EventArgs e)
        {
            // Raised so that the selections below do not run SettingsChanged against a shape that
            // is not set up yet.
            this.Initialising = true;
            this.YFromList.SelectedIndex = 0;
            this.XAsList.SelectedIndex = 0;
            this.YAsList.SelectedIndex = 0;
            this.YLinearlyList.SelectedIndex = 0;
            this.moveList.SelectedIndex = 0;
            // CurrentShape is still the field's new Shape here, so the save prompt in FileNew
            // appears only if that shape already reports Changed.
            this.FileNew();
            this.ShapeGrid.AllowUserToDeleteRows = true;

            // The order matters: contextMenuStrip1_Opening reaches the Delete entry as item 2.
            this.PopupMenu.Items.Add(Program.Language["MB_COPY"], null, this.copyToolStripMenuItem_Click);
            this.PopupMenu.Items.Add(Program.Language["MB_PASTE"], null, this.pasteToolStripMenuItem_Click);
            this.PopupMenu.Items.Add(Program.Language["MB_DELETE"], null, this.deleteToolStripMenuItem_Click);

            this.copyToolStripMenuItem.ShortcutKeys = Keys.C | Keys.Control;
            this.pasteToolStripMenuItem.ShortcutKeys = Keys.V | Keys.Control;
            // Delete is bound to Ctrl+D.
            this.deleteToolStripMenuItem.ShortcutKeys = Keys.D | Keys.Control;

            // FileNew's BindGrid has already cleared Initialising by this point. These indexes are
            // already 0, so setting them again raises no SelectedIndexChanged events.
            this.YFromList.SelectedIndex = 0;
            this.XAsList.SelectedIndex = 0;
            this.YAsList.SelectedIndex = 0;
            this.YLinearlyList.SelectedIndex = 0;
            this.moveList.SelectedIndex = 0;
            this.Initialising = false;
            // The designer gives the panel a height of 0, so its final position and size are set
            // here.
            this.settingsPanel.Top = 40;
            this.settingsPanel.Height = 750;
        }

        /// <summary>
        /// Sets up the text.
        /// </summary>
        private void SetupText()
        {
            // All visible text comes from Program.Language, looked up by key.
            this.Text = Program.Language["SC_0001"];
            this.fileToolStripMenuItem.Text = Program.Language["MN_FILE"];
            this.newToolStripMenuItem.Text = Program.Language["MW_0002"];
            this.openToolStripMenuItem.Text = Program.Language["MW_0003"];
            this.saveToolStripMenuItem.Text = Program.Language["MB_SAVE"];
            this.saveAsToolStripMenuItem.Text = Program.Language["MB_SAVEAS"] + "...";
            this.importToolStripMenuItem.Text = Program.Language["MW_0006"];
            this.version1ShapeFileToolStripMenuItem.Text = Program.Language["SC_0002"];
            this.editToolStripMenuItem.Text = Program.Language["MN_EDIT"];
            this.copyToolStripMenuItem.Text = Program.Language["MB_COPY"];
            this.pasteToolStripMenuItem.Text = Program.Language["MB_PASTE"];
            this.deleteToolStripMenuItem.Text = Program.Language["MB_DELETE"];
            this.settingsToolStripMenuItem.Text = Program.Language["MN_SETTINGS"];
            this.shapeSettingsWizardToolStripMenuItem.Text = Program.Language["SC_0003"];
            this.LabelRailCant.Text = Program.Language["SC_0004"] + ":";
            this.labelVerticalGrade.Text = Program.Language["SC_0036"] + ":";
            this.LabelRHCurveOffset.Text = Program.Language["SC_0005"] + ":";
            this.LabelLHCurveOffset.Text = Program.Language["SC_0006"] + ":";
            this.LabelYMeasuredFrom.Text = Program.Language["SC_0007"] + ":";
            this.LabelXMeasuredFrom.Text = Program.Language["SC_0008"] + ":";
            this.LabelYMeasuredProfile.Text = Program.Language["SC_0009"] + ":";
            this.LabelYMeasuredLinear.Text = Program.Language["SC_0010"] + ":";
            this.LabelPercentageOfCant.Text = Program.Language["SC_0011"];

            // YFromList gets four entries in place of the designer's two. The chosen index 0 to 3
            // is stored in config.YFrom.
            this.YFromList.Items.Clear();
            this.YFromList.Items.Add(Program.Language["SC_0012"]);
            this.YFromList.Items.Add(Program.Language["MW_0043"]);
            this.YFromList.Items.Add(Program.Language["SC_0013"]);
            this.YFromList.Items.Add(Program.Language["SC_0014"]);

            // XAsList and YAsList get two entries each. Their indexes become config.MeasureX and
            // config.MeasureY. YLinearlyList and moveList keep their designer items.
            this.XAsList.Items.Clear();
            this.XAsList.Items.Add(Program.Language["SC_0015"]);
            this.XAsList.Items.Add(Program.Language["SC_0035"]);

            this.YAsList.Items.Clear();
            this.YAsList.Items.Add(Program.Language.Vertical);
            this.YAsList.Items.Add(Program.Language["SC_0016"]);
        }

        /// <summary>
        /// Rebinds the grid.
        /// </summary>
        private void BindGrid()
        {
            // Rebuilds the grid's columns and binds the grid to CurrentShape.Elements.
            // Initialising is held true so that events raised while rebinding do not repaint or
            // rebuild the config.
            this.Initialising = true;

            if (this.ShapeGrid.Columns.Count > 0)
            {
                // Columns are removed from the last one back to the first, so each RemoveAt index
                // stays valid.
                for (int i = this.ShapeGrid.Columns.Count - 1; i > -1; i--)
                {
                    this.ShapeGrid.Columns.RemoveAt(i);
                }
            }

            //setup the table
            //add the columns
            this.ShapeGrid.AutoGenerateColumns = false;
            // Each column is bound by DataPropertyName to a ShapeElement property and shown with
            // format N3. For example, 2.5 is displayed as 2.500.
            var startxCol = new DataGridViewTextBoxColumn();
            startxCol.Name = "StartX";
            startxCol.HeaderText = Program.Language["SC_0018"];
            startxCol.DataPropertyName = "StartX";
            startxCol.DefaultCellStyle.Format = "N3";
            this.ShapeGrid.Columns.Add(startxCol);

            var startyCol = new DataGridViewTextBoxColumn();
            startyCol.Name = "StartY";
            startyCol.HeaderText = Program.Language["SC_0019"];
            startyCol.DataPropertyName = "StartY";
            startyCol.DefaultCellStyle.Format = "N3";
            this.ShapeGrid.Columns.Add(startyCol);

            var endxCol = new DataGridViewTextBoxColumn();
            endxCol.Name = "EndX";
            endxCol.HeaderText = Program.Language["SC_0020"];
            endxCol.DataPropertyName = "EndX";
            endxCol.DefaultCellStyle.Format = "N3";
            this.ShapeGrid.Columns.Add(endxCol);

            var endyCol = new DataGridViewTextBoxColumn();
            endyCol.Name = "EndY";
            endyCol.HeaderText = Program.Language["SC_0021"];
            endyCol.DataPropertyName = "EndY";
            endyCol.DefaultCellStyle.Format = "N3";
            this.ShapeGrid.Columns.Add(endyCol);

            var radiusCol = new DataGridViewTextBoxColumn();
            radiusCol.Name = "Radius";
            radiusCol.HeaderText = Program.Language["SC_0022"];
            radiusCol.DataPropertyName = "Radius";
            radiusCol.DefaultCellStyle.Format = "N3";
            this.ShapeGrid.Columns.Add(radiusCol);

            // The grid is unbound first, so it binds again to the rebuilt columns even when the
            // element list is the same one.
            this.ShapeGrid.DataSource = null;
            this.ShapeGrid.DataSource = this.CurrentShape.Elements;
            this.ShapeGrid.ClearSelection();

            // Selects the last grid row. This needs at least one row to exist.
            this.ShapeGrid.Rows[this.ShapeGrid.Rows.Count - 1].Selected = true;

            this.Initialising = false;
        }

        /// <summary>
        /// Sets the current shape - the selected shape
        /// </summary>
        /// <param name="shp">The shp.</param>
        private void SetCurrentShape(Shape shp)
        {
            // Makes shp the edited shape and copies its config into every settings control.
            this.CurrentShape = shp;
            this.BindGrid();
            // Set after BindGrid, which clears it. This keeps each box assignment below from
            // running SettingsChanged, which would rebuild the config from boxes that are only
            // partly filled.
            this.Initialising = true;
            this.CenterXBox.Text = this.CurrentShape.config.CenterOffsetX.ToString();
            this.CenterYBox.Text = this.CurrentShape.config.CenterOffsetY.ToString();
            this.RHOffXBox.Text = this.CurrentShape.config.RightHandX.ToString();
            this.RHOffYBox.Text = this.CurrentShape.config.RightHandY.ToString();
            this.LHOffXBox.Text = this.CurrentShape.config.LeftHandX.ToString();
            this.LHOffYBox.Text = this.CurrentShape.config.LeftHandY.ToString();
            this.YFromList.SelectedIndex = this.CurrentShape.config.YFrom;
            this.XAsList.SelectedIndex = this.CurrentShape.config.MeasureX;
            this.YAsList.SelectedIndex = this.CurrentShape.config.MeasureY;
            this.YLinearlyList.SelectedIndex = this.CurrentShape.config.YVert;
            this.CantPercentBox.Text = this.CurrentShape.config.CantPercent.ToString();
            // An ApplyCant of 0 selects the cant option. Setting Checked raises
            // cantOption_CheckedChanged, which swaps the cant and adjust panels even while
            // Initialising is true.
            this.cantOption.Checked = this.CurrentShape.config.ApplyCant == 0;
            this.adjustOption.Checked = !this.cantOption.Checked;

            // IgnoreRotaition true maps to moveList index 1 and false to index 0, the reverse of
            // the mapping in SettingsChanged.
            if (this.CurrentShape.config.IgnoreRotaition)
            {
                this.moveList.SelectedIndex = 1;
            }
            else
            {
                this.moveList.SelectedIndex = 0;
            }

            this.d1Box.Text = this.CurrentShape.config.CarrriageDim1.ToString();
            this.d2Box.Text = this.CurrentShape.config.CarrriageDim2.ToString();
            this.d3Box.Text = this.CurrentShape.config.CarrriageDim3.ToString();
            // LayerBox_TextChanged does not check Initialising, so a changed layer name here also
            // marks the shape as Changed.
            this.LayerBox.Text = this.CurrentShape.LayerName;
            this.Initialising = false;
            // Refreshed only after Initialising is cleared, because shapePanel_Paint draws nothing
            // while it is set.
            this.shapePanel.Refresh();
        }

        /// <summary>
        /// Handles the Click event of the fileToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void fileToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the openToolStripMenuItem control for the file tool.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Call open
            BELMETO.Models.Shape shpNew = new BELMETO.Models.Shape();
            // The shape takes the gauge from the tunnel application settings before the file is
            // read.
            shpNew.Gauge = ApplicationSettings.Tunnel.Gauge;
            // ReadShapeFile is given an empty file name and the project's Pictures folder. The
            // shape is shown only if the call returns true.
            if (shpNew.ReadShapeFile(String.Empty, Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Pictures"))
            {
                this.SetCurrentShape(shpNew);
                return;
            }

            BELMETOMessageBox.Show("Failed to read shape. Please ensure that the shape file has not been corrupted.", "Read Failed", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Handles the Click event of the saveToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes to the shape's current FileName in the Pictures folder, then passes the shape
            // to the parent view if it is an ITunnel.
            this.CurrentShape.WriteShapeFile(this.CurrentShape.FileName, Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Pictures");
            (this.parentView as ITunnel)?.UpdateShapeFile(this.CurrentShape);
        }

        /// <summary>
        /// Handles the Click event of the version1ShapeFileToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void version1ShapeFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Imports a version 1 .Shp file into a new shape.
            OpenFileDialog openDialogue = new OpenFileDialog();
            openDialogue.Title = Program.Language["MB_0119"];
            if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
            {
                // The dialog starts in the project's Pictures folder when that folder exists,
                // otherwise in the project folder.
                if (Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Pictures"))
                {
                    openDialogue.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Pictures";
                }
                else
                {
                    openDialogue.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
                }
            }

            openDialogue.Filter = "BELMETO Shape Files | *.Shp";
            if (openDialogue.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Open the file 
            if (File.Exists(openDialogue.FileName) == true)
            {
                BELMETO.Models.Shape shapeNew = new BELMETO.Models.Shape();
                shapeNew.Gauge = ApplicationSettings.Tunnel.Gauge;
                // ImportSHP returns false on failure. The current shape is then kept and a warning
                // is shown.
                if (shapeNew.ImportSHP(openDialogue.FileName))
                {
                    this.SetCurrentShape(shapeNew);
                    return;
                }

                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Reached when the chosen file no longer exists.
            BELMETOMessageBox.Show(Program.Language["MB_0039"], Program.Language["MB_0040"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Handles the Click event of the toolStripMenuItem2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // The File > New menu item is wired to this handler.
            this.FileNew();
        }

        /// <summary>
        /// This function is called when File -> New is 
        /// selected from the menu. The user is prompted to 
        /// save if a changed shape has not been saved 
        /// before creating a new default shape ready for 
        /// editing.
        /// </summary>
        private void FileNew()
        {
            // Check if changes have been made
            if (this.CurrentShape != null && this.CurrentShape.Changed == true)
            {
                // Prompt to save the file
                var result = BELMETOMessageBox.Show("Save changes to the current shape?", "Changes Made", MessageBoxButtons.YesNoCancel);
                // Cancel leaves the current shape untouched. Yes saves it to its existing FileName
                // before it is replaced. No discards it.
                if (result == DialogResult.Cancel)
                {
                    // Don't quit or create a new shape
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    // Save the current shape
                    this.CurrentShape.WriteShapeFile(this.CurrentShape.FileName, Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Pictures");
                }
            }

            // Create a new shape
            this.CurrentShape = new Shape();
            this.CurrentShape.Gauge = ApplicationSettings.Tunnel.Gauge;
            // The new shape holds exactly one element, all zeros, which the grid shows as the
            // starting row.
            this.CurrentShape.Elements.Clear();
            var newElement = new ShapeElement();
            newElement.StartX = 0;
            newElement.StartY = 0;
            newElement.EndX = 0;
            newElement.EndY = 0;
            newElement.Radius = 0;

            // Clear the default row and add a new row
            ShapeGrid.AllowUserToAddRows = true;

            //add an empty element
            this.CurrentShape.Elements.Add(newElement);
            // Changed is cleared after the default element is added. A fresh shape therefore does
            // not trigger the save prompt in a later FileNew or on closing unless it is edited.
            this.BindGrid();
            this.ChangesMade = false;
            this.CurrentShape.Changed = false;
        }

        /// <summary>
        /// Handles the KeyDown event of the ShapeGrid control. This
        /// ensures that a new row is added if the user presses enter
        /// and there is only one remaining blank row.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void ShapeGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Down on the last grid row appends a new element and binds the grid again.
            if (e.KeyCode == Keys.Down)
            {
                if (this.ShapeGrid.CurrentRow.Index == this.ShapeGrid.Rows.Count - 1)
                {
                    ShapeElement newElement = new ShapeElement();
                    ShapeElement lastElement = new ShapeElement();

                    // Create a new element, initialising with the end of the last element
                    if (this.CurrentShape.Elements.Count > 1)
                    {
                        // When there are two or more elements, the new one continues from the last
                        // one. For example, a last element ending at (2.5, 1.0) with radius 3
                        // gives a new element starting at (2.5, 1.0) with radius 3 and the same
                        // layer. With a single element, the new one keeps ShapeElement's defaults.
                        lastElement = this.CurrentShape.Elements.ElementAt(this.CurrentShape.Elements.Count - 1);
                        newElement.StartX = lastElement.EndX;
                        newElement.StartY = lastElement.EndY;
                        newElement.Radius = lastElement.Radius;
                        newElement.Layer = lastElement.Layer;
                    }

                    // Unbound while the list grows; BindGrid binds the grid again.
                    this.ShapeGrid.DataSource = null;
                    this.CurrentShape.Elements.Add(newElement);
                    this.BindGrid();

                    this.ShapeGrid.Invalidate();
                    // BindGrid selects the last row too. It is selected again after the
                    // Invalidate.
                    this.ShapeGrid.Rows[this.ShapeGrid.Rows.Count - 1].Selected = true;
                }
            }
        }

        private void ShapeGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void ShapeGrid_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void ShapeGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void ShapeGrid_CellContentClick_1(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void ShapeCoordEditor_Resize(object sender, EventArgs e)
        {
        }

        private void ShapeSplitter_SizeChanged(object sender, EventArgs e)
        {
        }

        private void shapePanel_Paint(object sender, PaintEventArgs e)
        {
            // Draws a transformed copy of CurrentShape. The stored elements are not changed.
            double cantDeg = 0;
            double gradeRad = 0;
            double grade = 0;

            if (this.Initialising == false)
            {
                // Get the cant angle and gradient angle
                if (Double.TryParse(this.cantBox.Text, out cantDeg) == false)
                {
                    // Text that is not a number counts as zero cant.
                    cantDeg = 0;
                }

                if (Double.TryParse(this.gradeBox.Text, out grade) == false)
                {
                    gradeRad = 0;
                }
                else
                {
                    if (grade != 0)
                    {
                        // The grade box holds n of a 1:n grade, and the angle is atan(1/n). For
                        // example, 100 gives atan(0.01), about 0.0099997 radians. A grade of 0 or
                        // text that is not a number gives 0.
                        gradeRad = Math.Atan(1.0f / grade);
                    }
                    else
                    {
                        gradeRad = 0;
                    }
                }

                // Transform the shape based on the current settings
                Shape ShapeTmp = this.CurrentShape.GetTansformedShape(0, cantDeg, gradeRad);

                // Paint the current shape and highlight the point which is being linked to
                int hl_pt = 0;
                try
                {
                    // With no current row, CurrentRow is null and the handler falls back to
                    // highlighting element 0.
                    hl_pt = this.ShapeGrid.CurrentRow.Index;
                }
                catch (NullReferenceException)
                {
                }

                // The Display menu's Alignment Axis and Carriage check states decide whether those
                // overlays are drawn.
                ShapeTmp.DrawShape(e, this.shapePanel, hl_pt, this.MenuAxis.Checked, this.MenuCarriage.Checked);

                //display the current XY of the mouse
                this.xLabel.Text = ApplicationSettings.Window.GetDecimalString(ShapeTmp.DispXOffset);
                // The labels show the transformed shape's DispXOffset and DispYOffset as decimal
                // strings.
                this.yLabel.Text = ApplicationSettings.Window.GetDecimalString(ShapeTmp.DispYOffset);
            }
        }

        private void ShapeGrid_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void ShapeGrid_Resize(object sender, EventArgs e)
        {
        }

        private void shapePanel_Resize(object sender, EventArgs e)
        {
        }

        private void ShapeCoordEditor_ResizeEnd(object sender, EventArgs e)
        {
            // Repaints once when the user finishes resizing, not on every size step.
            this.shapePanel.Refresh();
        }

        private void shapeSettingsWizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The wizard edits the shape's config object. On OK, SetCurrentShape reloads every
            // settings control from that config.
            ShapeSettingsWizard frm = new ShapeSettingsWizard(this.CurrentShape.config);
            frm.ShowDialog();
            if (frm.OKED)
            {
                this.CurrentShape.Changed = true;
                this.SetCurrentShape(this.CurrentShape);
            }
            this.shapePanel.Refresh();
            this.ChangesMade = true;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            this.shapePanel.Refresh();
        }

        private void ShapeGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Repaints so the edited cell's value appears in the drawing.
            this.shapePanel.Refresh();
            this.ChangesMade = true;
        }

        private void RHOffXBox_TextChanged(object sender, EventArgs e)
        {
            // Every settings text box and list handler funnels into SettingsChanged.
            this.SettingsChanged();
        }

        /// <summary>
        /// This subroutine is called when the layout settings have been changed.
        /// </summary>
        private void SettingsChanged()
        {
            // Does nothing while Initialising is true or when there is no shape.
            if (this.Initialising == false && this.CurrentShape != null)
            {
                double delVal = 0.0;
                TunnelConfig new_config = new TunnelConfig();

                // A failed TryParse sets delVal to 0. A box holding "abc" therefore gives 0, not
                // the previous value.
                Double.TryParse(this.CenterXBox.Text, out delVal);
                new_config.CenterOffsetX = delVal;

                Double.TryParse(this.CenterYBox.Text, out delVal);
                new_config.CenterOffsetY = delVal;

                Double.TryParse(this.RHOffXBox.Text, out delVal);
                new_config.RightHandX = delVal;

                Double.TryParse(this.RHOffYBox.Text, out delVal);
                new_config.RightHandY = delVal;

                Double.TryParse(this.LHOffXBox.Text, out delVal);
                new_config.LeftHandX = delVal;

                Double.TryParse(this.LHOffYBox.Text, out delVal);
                new_config.LeftHandY = delVal;

                // Stored as 0 for the cant option and 1 for the adjust option, the same mapping
                // SetCurrentShape reads back.
                if (this.cantOption.Checked == true)
                {
                    new_config.ApplyCant = 0;
                }
                else
                {
                    new_config.ApplyCant = 1;
                }

                // Each list stores its SelectedIndex, which is -1 when nothing is selected.
                new_config.YFrom = this.YFromList.SelectedIndex;
                new_config.MeasureX = this.XAsList.SelectedIndex;
                new_config.MeasureY = this.YAsList.SelectedIndex;
                new_config.YVert = this.YLinearlyList.SelectedIndex;

                Double.TryParse(this.CantPercentBox.Text, out delVal);
                new_config.CantPercent = delVal;

                // moveList index 0 ("Rotation") means rotation is not ignored. Any other index
                // means it is.
                if (this.moveList.SelectedIndex == 0)
                {
                    new_config.IgnoreRotaition = false;
                }
                else
                {
                    new_config.IgnoreRotaition = true;
                }

                Double.TryParse(this.d1Box.Text, out delVal);
                new_config.CarrriageDim1 = delVal;

                Double.TryParse(this.d2Box.Text, out delVal);
                new_config.CarrriageDim2 = delVal;
                
                Double.TryParse(this.d3Box.Text, out delVal);
                new_config.CarrriageDim3 = delVal;

                // Check for changes - do this so as not to initialise the 
                // shape view - it takes too long
                if (this.CurrentShape.config.Equals(new_config) == false)
                {
                    // The config is replaced and the shape marked Changed only when Equals reports
                    // a difference.
                    this.CurrentShape.Changed = true;
                    this.CurrentShape.config = new_config;
                }

                // Repaints even when the config is unchanged. This is how edits to the sample cant
                // and grade boxes, which are not part of the config, reach the drawing.
                this.shapePanel.Refresh();
            }
        }

        private void RHOffYBox_TextChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void LHOffXBox_TextChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void LHOffYBox_TextChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void YFromList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void XAsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void YAsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void YLinearlyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void CantPercentBox_TextChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copied text includes the column headers.
            this.ShapeGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            Clipboard.SetDataObject(this.ShapeGrid.GetClipboardContent());
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // BindGrid runs after pasting so the grid reloads from the element list.
            this.PasteClipboard();
            this.BindGrid();
            this.shapePanel.Refresh();
        }

        private void PasteClipboard()
        {
            try
            {
                // Clipboard text is read as rows split on newlines, with tab-separated cells,
                // written from the current cell rightwards and downwards.
                string[] lines = Clipboard.GetText().Split('\n');
                int iFail = 0, iRow = this.ShapeGrid.CurrentCell.RowIndex;
                int iCol = this.ShapeGrid.CurrentCell.ColumnIndex;
                DataGridViewCell oCell;
                foreach (string line in lines)
                {
                    // Pasting stops at the grid's last row or at the first empty line, such as the
                    // empty piece after a trailing newline.
                    if (iRow < this.ShapeGrid.RowCount && line.Length > 0)
                    {
                        string[] values = line.Split('\t');
                        for (int i = 0; i < values.GetLength(0); i++)
                        {
                            if (iCol + i < this.ShapeGrid.ColumnCount)
                            {
                                oCell = this.ShapeGrid[iCol + i, iRow];
                                if (!oCell.ReadOnly)
                                {
                                    // Only cells whose text differs are written. Equal values are
                                    // counted in iFail.
                                    if (Convert.ToString(oCell.Value) != values[i])
                                    {
                                        // The text is converted to the cell's ValueType. Text that
                                        // is not a number throws FormatException, and cells
                                        // already written keep their new values.
                                        oCell.Value = Convert.ChangeType(values[i], oCell.ValueType);
                                    }
                                    else
                                    {
                                        iFail++;
                                    }
                                }
                            }
                            else { break; }
                        }
                        // Moves to the next grid row for the next clipboard line.
                        iRow++;
                    }
                    else { break; }
                }
            }
            catch (FormatException)
            {
                // Warns the user when a pasted value cannot be converted.
                BELMETOMessageBox.Show(Program.Language["MB_0101"], Program.Language["MB_0102"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ShapeGrid.SelectedRows.Count > 0)
                {
                    // When SelectedRows runs in ascending or descending order, both branches
                    // remove the highest row index first. Each RemoveAt then leaves the indexes of
                    // the rows still to be removed unchanged.
                    if (this.ShapeGrid.SelectedRows[0].Index < this.ShapeGrid.SelectedRows[this.ShapeGrid.SelectedRows.Count - 1].Index)
                    {
                        for (int i = this.ShapeGrid.SelectedRows.Count - 1; i > -1; i--)
                        {
                            // Rows at or past Elements.Count, such as the grid's new-entry row,
                            // have no element and are skipped.
                            if (this.ShapeGrid.SelectedRows[i].Index < this.CurrentShape.Elements.Count)
                            {
                                this.CurrentShape.Elements.RemoveAt(this.ShapeGrid.SelectedRows[i].Index);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < this.ShapeGrid.SelectedRows.Count; i++)
                        {
                            if (this.ShapeGrid.SelectedRows[i].Index < this.CurrentShape.Elements.Count)
                            {
                                this.CurrentShape.Elements.RemoveAt(this.ShapeGrid.SelectedRows[i].Index);
                            }
                        }
                    }

                    // The grid is bound again to the shortened element list.
                    this.BindGrid();

                    this.shapePanel.Refresh();
                    this.shapePanel.Refresh();
                }
            }
            catch
            {
                // Any exception during removal is reported with a warning message box.
                BELMETOMessageBox.Show(Program.Language["MB_0103"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ShapeGrid_Click(object sender, EventArgs e)
        {
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Delete, item 2 of the popup menu, is enabled only while at least one whole row is
            // selected.
            this.PopupMenu.Items[2].Enabled = this.ShapeGrid.SelectedRows.Count > 0;
        }

        private void ShapeGrid_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void ShapeGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void ShapeGrid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
        }

        private void ShapeGrid_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void ShapeGrid_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Repaints only when the current row changes, so moving between cells of the same row
            // does not redraw the highlight.
            if (this.CurrentRow != this.ShapeGrid.CurrentRow.Index)
            {
                this.CurrentRow = this.ShapeGrid.CurrentRow.Index;
                this.shapePanel.Refresh();
            }
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The Edit menu's Delete item is shown only while rows are selected.
            this.deleteToolStripMenuItem.Visible = this.ShapeGrid.SelectedRows.Count > 0;
        }

        private void RHButton_Click(object sender, EventArgs e)
        {
            // Each "?" button opens TunnelPicture at a fixed help page: RHButton shows page 1 and
            // LHButton page 2.
            TunnelPicture PicFrm = new TunnelPicture();
            PicFrm.Page(1);
            PicFrm.ShowDialog();
        }

        private void LHButton_Click(object sender, EventArgs e)
        {
            TunnelPicture PicFrm = new TunnelPicture();
            PicFrm.Page(2);
            PicFrm.ShowDialog();
        }

        private void YMeasuredButton_Click(object sender, EventArgs e)
        {
            TunnelPicture PicFrm = new TunnelPicture();
            // Help pages 3 to 6 follow the YFromList index.
            PicFrm.Page(this.YFromList.SelectedIndex + 3);
            PicFrm.ShowDialog();
        }

        private void XMeasuredButton_Click(object sender, EventArgs e)
        {
            TunnelPicture PicFrm = new TunnelPicture();
            // X measured horizontally, index 0, shows page 7. Any other choice shows page 8.
            if (this.XAsList.SelectedIndex == 0)
            {
                PicFrm.Page(7);
            }
            else
            {
                PicFrm.Page(8);
            }

            PicFrm.ShowDialog();
        }

        private void YProfileButton_Click(object sender, EventArgs e)
        {
            TunnelPicture PicFrm = new TunnelPicture();
            if (this.YAsList.SelectedIndex == 0)
            {
                PicFrm.Page(9);
            }
            else
            {
                PicFrm.Page(10);
            }

            PicFrm.Page(4);
            PicFrm.ShowDialog();
        }

        private void belmetoButton1_Click(object sender, EventArgs e)
        {
            TunnelPicture PicFrm = new TunnelPicture();
            // This help page is shown in a shorter window, 385 pixels tall.
            PicFrm.Height = 385;
            PicFrm.Page(11);
            PicFrm.ShowDialog();
        }

        private void IgnoreCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void CenterXBox_TextChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void CenterYBox_TextChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void ShapeSplitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
        }

        private void cantOption_CheckedChanged(object sender, EventArgs e)
        {
            // Either the cant panel or the adjust panel is visible, following the radio choice.
            // The two radio buttons share a group, so this single handler covers both, and
            // adjustOption_CheckedChanged is left empty.
            if (this.cantOption.Checked == true)
            {
                this.cantPanel.Visible = true;
                this.adjustPanel.Visible = false;
            }
            else
            {
                this.cantPanel.Visible = false;
                this.adjustPanel.Visible = true;
            }

            this.SettingsChanged();
        }

        private void label10_Click(object sender, EventArgs e)
        {
        }

        private void adjustOption_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void tunnelPic_Click(object sender, EventArgs e)
        {
        }

        private void tunnelPic_MouseLeave(object sender, EventArgs e)
        {
        }

        private void tunnelPic_MouseEnter(object sender, EventArgs e)
        {
        }

        private void cantBox_TextChanged(object sender, EventArgs e)
        {
            // The sample cant is not part of TunnelConfig. SettingsChanged is called here for the
            // repaint it always ends with.
            this.SettingsChanged();
        }

        private void moveList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void settingsPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        private void redrawToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // F5 re-reads every settings control and repaints.
            this.SettingsChanged();
        }

        private void tunnelPic_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking toggles the picture size. Any height over 157 counts as enlarged and
            // returns it to 154 x 106 at x 157. Otherwise it grows to 460 x 343 at x 0, drawn in
            // front of the other controls.
            if (this.tunnelPic.Height > 157)
            {
                this.tunnelPic.Left = 157;
                this.tunnelPic.Width = 154;
                this.tunnelPic.Height = 106;
                return;
            }

            this.tunnelPic.Left = 0;
            this.tunnelPic.Width = 460;
            this.tunnelPic.Height = 343;
            this.tunnelPic.BringToFront();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // WriteShapeFile is given an empty name, and the shape's FileName after the call is
            // compared with the name it had before.
            string oldName = this.CurrentShape.FileName;
            this.CurrentShape.WriteShapeFile(String.Empty, Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Pictures");

            // An unsaved shape or an unchanged name only updates the file. A new name lets the
            // parent view move references from oldName to the shape.
            if (oldName == String.Empty || oldName == this.CurrentShape.FileName)
            {
                (this.parentView as ITunnel)?.UpdateShapeFile(this.CurrentShape);
                return;
            }

            (this.parentView as ITunnel)?.UpdateShapeReference(oldName, this.CurrentShape);
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
        }

        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        private void ShapeCoordEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // FileNew asks whether to save changes and, unless cancelled, replaces the shape with
            // a one-element default.
            this.FileNew();
            // Closing is cancelled while the remaining shape has more than one element or a file
            // name. This is what happens when the save prompt was cancelled and the old shape was
            // kept.
            if (this.CurrentShape.Elements.Count > 1 | this.CurrentShape.FileName != String.Empty)
            {
                e.Cancel = true;
                return;
            }
        }

        private void ShapeCoordEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            // After the form closes, the parent view is asked to redraw its shape when it reports
            // UpdateShape.
            if ((this.parentView as ITunnel) == null)
            {
                return;
            }

            if ((this.parentView as ITunnel).UpdateShape)
            {
                (this.parentView as ITunnel).RedrawShape();
            }
        }

        private void gradeBox_TextChanged(object sender, EventArgs e)
        {
            // The grade is read only when painting. SettingsChanged is called for its repaint.
            this.SettingsChanged();
        }

        private void MenuAxis_Click(object sender, EventArgs e)
        {
            // The Alignment Axis and Carriage items toggle on click, and the repaint picks up the
            // new check state.
            this.shapePanel.Refresh();
        }

        private void MenuCarriage_Click(object sender, EventArgs e)
        {
            this.shapePanel.Refresh();
        }

        private void d1Box_TextChanged(object sender, EventArgs e)
        {
            // The three carriage dimension boxes feed CarrriageDim1 to CarrriageDim3 through
            // SettingsChanged.
            this.SettingsChanged();
        }

        private void d2Box_TextChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void d3Box_TextChanged(object sender, EventArgs e)
        {
            this.SettingsChanged();
        }

        private void MenuAddCircle_Click(object sender, EventArgs e)
        {
            // Usage 0 makes ShapeUtility ask for a circle's centre and radius.
            ShapeUtility frm = new ShapeUtility();
            frm.SetUsage(0);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Get the position from the circle to add
                Double xPos = frm.Xoffset;
                Double yPos = frm.Yoffset;
                Double radius = frm.Radius;

                // The grid lets go of the element list while it is emptied and refilled;
                // SetCurrentShape binds it again below.
                this.ShapeGrid.DataSource = null;

                // Clear the default row
                if (this.CurrentShape.Elements.Count == 1)
                {
                    // A shape with exactly one element, such as FileNew's zero row, loses that
                    // element before the circle is added.
                    this.CurrentShape.Elements.RemoveAt(0);
                }

                // Add an element
                ShapeElement newElement = new ShapeElement();
                // The circle is two half arcs of radius r through the centre's vertical line. For
                // a centre (0, 5) and r = 2, the first goes from (0, 3) to (0, 7).
                newElement.StartX = xPos;
                newElement.StartY = yPos - radius;
                newElement.EndX = xPos;
                newElement.EndY = yPos + radius;
                newElement.Radius = radius;
                this.CurrentShape.Elements.Add(newElement);

                // Add a second element
                newElement = new ShapeElement();
                // The second arc runs back from (0, 7) to (0, 3), closing the circle.
                newElement.StartX = xPos;
                newElement.StartY = yPos + radius;
                newElement.EndX = xPos;
                newElement.EndY = yPos - radius;
                newElement.Radius = radius;
                this.CurrentShape.Elements.Add(newElement);

                // Update the grid
                this.CurrentShape.Changed = true;
                // SetCurrentShape binds the grid again and repaints.
                this.SetCurrentShape(this.CurrentShape);
            }
        }

        private void MenuShift_Click(object sender, EventArgs e)
        {
            // Usage 1 makes ShapeUtility ask for an X and Y offset.
            ShapeUtility frm = new ShapeUtility();
            frm.SetUsage(1);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Get the position of the shift
                Double xPos = frm.Xoffset;
                Double yPos = frm.Yoffset;

                // Shift the elements
                foreach (ShapeElement element in this.CurrentShape.Elements)
                {
                    // Start and end points move by the offset while radii stay as they are. For
                    // example, an offset of (1, -0.5) moves (2, 3) to (3, 2.5).
                    element.StartX = element.StartX + xPos;
                    element.StartY = element.StartY + yPos;
                    element.EndX = element.EndX + xPos;
                    element.EndY = element.EndY + yPos;
                }

                // Update the grid
                this.CurrentShape.Changed = true;
                // SetCurrentShape rebinds the grid so the shifted values appear.
                this.SetCurrentShape(this.CurrentShape);
            }
        }

        private void LayerBox_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change to the box, including when SetCurrentShape fills it, and each
            // change marks the shape as Changed.
            this.CurrentShape.LayerName = this.LayerBox.Text;
            this.CurrentShape.Changed = true;
        }
    }

}
