/*
 * Shows three check boxes that choose whether to export line features, point features and selected
 * points, and hands the choices back through public fields. Callers can preset the line and
 * selected-point flags through the second constructor. SetupExport copies all three fields into
 * the boxes, and the Export button copies the boxes back and clears Cancelled. When
 * Program.GetPointCloud returns false, the line and point boxes are disabled, greyed and given a
 * licence tooltip and click message. Callers should read the fields only after the form has
 * closed.
 */
using System;
using System.Windows.Forms;
using BELRORO.Properties;

namespace BELRORO.Forms
{
    public class ExportMenu : Form
    {
        /// <summary>
        /// Each of the three flags is overwritten from its check box when Export is clicked.
        /// </summary>
        public bool ExportLines;

        public bool ExportSelected;

        public bool ExportPoints;

        /// <summary>
        /// Defaults to false; set to true by Cancel or Escape, and to false by Export.
        /// </summary>
        public bool Cancelled;

        System.ComponentModel.IContainer components;
        Controls.BELMETOButton buttonExport;
        Controls.BELMETOButton buttonCancel;
        Controls.BELMETOCheckBox checkExportLines;
        Controls.BELMETOCheckBox checkExportSelectedPoints;
        Controls.BELMETOCheckBox checkExportPoints;
        GroupBox panel1;

        /// <summary>
        /// All three flags stay false here, so SetupExport leaves every box unchecked.
        /// </summary>
        public ExportMenu()
        {
            this.InitializeComponent();
            this.ControlBox = false;
            this.SetupText();
            this.SetupExport();
        }

        public ExportMenu(bool lines, bool selected)
        {
            this.InitializeComponent();
            this.ControlBox = false;
            this.SetupText();
            // The flags are set before SetupExport so that it can copy them into the check boxes;
            // ExportPoints has no parameter and stays false.
            this.ExportLines = lines;
            this.ExportSelected = selected;
            this.SetupExport();
        }

        void SetupText()
        {
            this.Text = Program.Language["MW_0008"];
            this.buttonCancel.Text = Program.Language["MB_CANCEL"];
            this.buttonExport.Text = Program.Language["MW_0008"];
        }

        public void SetupExport()
        {
            //Cloud export is not activated yet and should not be allowed to be ticked
            if (!Program.GetPointCloud())
            {
                checkExportLines.Checked = false;
                checkExportLines.Enabled = false;
                checkExportLines.Click += (s, e) => { BELMETOMessageBox.Show(Program.Language.CloudExLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information); return; };
                checkExportLines.ForeColor = System.Drawing.Color.LightGray;
                checkExportPoints.Checked = false;
                checkExportPoints.Enabled = false;
                checkExportPoints.Click += (s, e) => { BELMETOMessageBox.Show(Program.Language.CloudExLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information); return; };
                checkExportPoints.ForeColor = System.Drawing.Color.LightGray;
                // The tooltip shows the same licence text on the two greyed boxes.
                ToolTip toolTip = new ToolTip();
                toolTip.SetToolTip(checkExportLines, Program.Language.CloudExLicence);
                toolTip.SetToolTip(checkExportPoints, Program.Language.CloudExLicence);
            }
            // This runs on both branches after the licence block, so each box ends up matching its
            // field.
            checkExportLines.Checked = ExportLines;
            checkExportSelectedPoints.Checked = ExportSelected;
            checkExportPoints.Checked = ExportPoints;
        }

        /// <summary>
        /// Each flag takes the checked state of its box, and Cancelled is set false before Close,
        /// so the caller treats these choices as confirmed.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            if (checkExportLines.Checked == true)
            {
                ExportLines = true;
            }
            else
            {
                ExportLines = false;
            }
            if (checkExportSelectedPoints.Checked == true)
            {
                ExportSelected = true;
            }
            else
            {
                ExportSelected = false;
            }
            if (checkExportPoints.Checked == true)
            {
                ExportPoints = true;
            }
            else
            {
                ExportPoints = false;
            }

            Cancelled = false;
            this.Close();
        }

        /// <summary>
        /// Escape also lands here, because buttonCancel is the form's CancelButton.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            this.Close();
        }

        #region "Boiler Plate Code"

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.buttonExport = new Controls.BELMETOButton();
            this.buttonCancel = new Controls.BELMETOButton();
            this.checkExportPoints = new Controls.BELMETOCheckBox();
            this.checkExportSelectedPoints = new Controls.BELMETOCheckBox();
            this.checkExportLines = new Controls.BELMETOCheckBox();
            this.panel1 = new GroupBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonExport.FlatStyle = FlatStyle.Flat;
            this.buttonExport.Location = new System.Drawing.Point(68, 134);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 24);
            this.buttonExport.TabIndex = 0;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += buttonExport_Click;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(149, 134);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += buttonCancel_Click;
            // 
            // checkExportPoints
            // 
            this.checkExportPoints.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkExportPoints.Checked = false;
            this.checkExportPoints.Location = new System.Drawing.Point(15, 45);
            this.checkExportPoints.Name = "checkExportPoints";
            this.checkExportPoints.Size = new System.Drawing.Size(127, 17);
            this.checkExportPoints.TabIndex = 2;
            this.checkExportPoints.Text = "Export Point Features";
            this.checkExportPoints.UseVisualStyleBackColor = true;
            // 
            // checkExportSelectedPoints
            // 
            this.checkExportSelectedPoints.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkExportSelectedPoints.Checked = false;
            this.checkExportSelectedPoints.Location = new System.Drawing.Point(15, 75);
            this.checkExportSelectedPoints.Name = "checkExportSelectedPoints";
            this.checkExportSelectedPoints.Size = new System.Drawing.Size(133, 17);
            this.checkExportSelectedPoints.TabIndex = 1;
            this.checkExportSelectedPoints.Text = "Export Selected Points";
            this.checkExportSelectedPoints.UseVisualStyleBackColor = true;
            // 
            // checkExportLines
            // 
            this.checkExportLines.BackColor = System.Drawing.Color.White;
            this.checkExportLines.Checked = false;
            this.checkExportLines.ForeColor = System.Drawing.Color.White;
            this.checkExportLines.Location = new System.Drawing.Point(15, 15);
            this.checkExportLines.Name = "checkExportLines";
            this.checkExportLines.Size = new System.Drawing.Size(123, 17);
            this.checkExportLines.TabIndex = 0;
            this.checkExportLines.Text = "Export Line Features";
            this.checkExportLines.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkExportPoints);
            this.panel1.Controls.Add(this.checkExportSelectedPoints);
            this.panel1.Controls.Add(this.checkExportLines);
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(209, 109);
            this.panel1.TabIndex = 2;
            this.panel1.TabStop = false;
            // 
            // ExportMenu
            // 
            this.AcceptButton = this.buttonExport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(239, 170);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonExport);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ExportMenu";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Export";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            #endregion
        }
    }
}
