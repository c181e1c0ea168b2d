/*
 * Lets the user pick a fill pattern and a color. Eight sample panels each paint one FillType
 * through Shading.DrawShading, and a ninth panel previews the chosen pattern and color together.
 * Clicking a sample stores its type in ShadingType and repaints only the preview. Picking a color
 * stores it in ShadingColor and repaints every panel. The public fields are the dialog's result:
 * the caller seeds them through the constructor and reads them back after the dialog closes with
 * OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELMETO;
using BELMETO.Models;
using BELRORO.Services;

namespace BELRORO.Forms
{
    public class ShadingDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used by every sample except None, and by the preview. It is set by the color picker and
        /// read back by the caller.
        /// </summary>
        public Color ShadingColor;
        /// <summary>
        /// Each sample's click handler overwrites this. Neither field is reset on Cancel, so
        /// callers should only trust them when the result is OK.
        /// </summary>
        public FillType ShadingType;
        private System.ComponentModel.IContainer components;
        private GroupBox groupShadingType;
        private Controls.BELMETOButton buttonSetColor;
        private Controls.BELMETOButton buttonOk;
        private Controls.BELMETOButton buttonCancel;
        private Panel panelCurrentShading;
        private Panel panelDiagonalCrossgrid;
        private Panel panelCrossgrid;
        private Panel panelDiagonalRight;
        private Panel panelDiagonalLeft;
        private Panel panelVerticalLines;
        private Panel panelHorizontalLines;
        private Panel panelSolidFill;
        private Panel panelNone;

        /// <summary>
        /// Unlike the other constructor, this hides the title-bar control box, and it leaves
        /// ShadingColor and ShadingType at their default values.
        /// </summary>
        public ShadingDialog()
        {
            InitializeComponent();
            this.ControlBox = false;
            this.SetupText();

        }

        /// <summary>
        /// Both fields are set before the form is shown. For example, red with FillType.CROSSGRID
        /// makes the first paint draw the patterned samples in red and the preview as a red
        /// crossgrid.
        /// </summary>
        public ShadingDialog(Color shadingColor, FillType shadingType)
        {
            InitializeComponent();
            this.SetupText();
            this.ShadingColor = shadingColor;
            this.ShadingType = shadingType;
        }

        /// <summary>
        /// Replaces the designer's fixed English captions with localized strings. It must follow
        /// InitializeComponent, because the controls do not exist before it.
        /// </summary>
        private void SetupText()
        {
            this.Text = Program.Language["SD_0001"];
            this.groupShadingType.Text = Program.Language["SD_0002"];
            this.buttonSetColor.Text = Program.Language["SD_0003"];
            this.buttonOk.Text = Program.Language["MB_OK"];
            this.buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        // Set color
        private void buttonSetColor_Click(object sender, EventArgs e)
        {
            // The picker starts on the current color. Only an OK result updates ShadingColor and
            // triggers the full repaint.
            var dlg = new ColorDialog();
            dlg.Color = this.ShadingColor;

            if(dlg.ShowDialog() == DialogResult.OK)
            {
                this.ShadingColor = dlg.Color;
                this.RedrawShading();
            }
        }

        // Ok button
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult closes a modally shown form, after which the caller reads the
            // two public fields.
            this.DialogResult = DialogResult.OK;
        }

        // Cancel button
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        // Draw None example shading
        private void panelNone_Paint(object sender, PaintEventArgs e)
        {
            // Filled with the background-color setting rather than ShadingColor, so this sample
            // does not follow the picked color.
            Shading.DrawShading(FillType.NONE, e.Graphics, Properties.Settings.Default.BackgroundColor);
        }

        // Draw solid example shading
        private void panelSolidFill_Paint(object sender, PaintEventArgs e)
        {
            Shading.DrawShading(FillType.SOLIDFILL, e.Graphics, this.ShadingColor);
        }

        // Draw horizontal example shading
        private void panelHorizontalLines_Paint(object sender, PaintEventArgs e)
        {
            Shading.DrawShading(FillType.HORIZONTALLINES, e.Graphics, this.ShadingColor);
        }

        // Draw vertical example shading
        private void panelVerticalLines_Paint(object sender, PaintEventArgs e)
        {
            Shading.DrawShading(FillType.VERTICALLINES, e.Graphics, this.ShadingColor);
        }

        // Draw diagonal left example shading
        private void panelDiagonalLeft_Paint(object sender, PaintEventArgs e)
        {
            Shading.DrawShading(FillType.DIAGONALLEFT, e.Graphics, this.ShadingColor);
        }

        // Draw diagonal right example shading
        private void panelDiagonalRight_Paint(object sender, PaintEventArgs e)
        {
            Shading.DrawShading(FillType.DIAGONALRIGHT, e.Graphics, this.ShadingColor);
        }

        // Draw crossgrid example shading
        private void panelCrossgrid_Paint(object sender, PaintEventArgs e)
        {
            Shading.DrawShading(FillType.CROSSGRID, e.Graphics, this.ShadingColor);
        }

        // Draw diagonal crossgrid example shading
        private void panelDiagonalCrossgrid_Paint(object sender, PaintEventArgs e)
        {
            Shading.DrawShading(FillType.DIAGONALCROSSGRID, e.Graphics, this.ShadingColor);
        }

        // Draw the current shading
        private void panelCurrentShading_Paint(object sender, PaintEventArgs e)
        {
            // Draws the selected pattern, so it must be invalidated whenever ShadingType or
            // ShadingColor changes.
            Shading.DrawShading(this.ShadingType, e.Graphics, this.ShadingColor);
        }

        // Set None as current shading
        private void panelNone_Click(object sender, EventArgs e)
        {
            this.ShadingType = FillType.NONE;
            // Only the preview depends on ShadingType, so the samples need no repaint here.
            this.panelCurrentShading.Invalidate();
        }

        // Set SolidFill as current shading
        private void panelSolidFill_Click(object sender, EventArgs e)
        {
            this.ShadingType = FillType.SOLIDFILL;
            this.panelCurrentShading.Invalidate();
        }

        // Set Horizontal as current shading
        private void panelHorizontalLines_Click(object sender, EventArgs e)
        {
            this.ShadingType = FillType.HORIZONTALLINES;
            this.panelCurrentShading.Invalidate();
        }

        // Set Vertical as current shading
        private void panelVerticalLines_Click(object sender, EventArgs e)
        {
            this.ShadingType = FillType.VERTICALLINES;
            this.panelCurrentShading.Invalidate();
        }

        // Set DiagonalLeft as current shading
        private void panelDiagonalLeft_Click(object sender, EventArgs e)
        {
            this.ShadingType = FillType.DIAGONALLEFT;
            this.panelCurrentShading.Invalidate();
        }

        // Set DiagonalRight as current shading
        private void panelDiagonalRight_Click(object sender, EventArgs e)
        {
            this.ShadingType = FillType.DIAGONALRIGHT;
            this.panelCurrentShading.Invalidate();
        }

        // Set Crossgrid as current shading
        private void panelCrossgrid_Click(object sender, EventArgs e)
        {
            this.ShadingType = FillType.CROSSGRID;
            this.panelCurrentShading.Invalidate();
        }

        // Set DiagonalCrossgrid as current shading
        private void panelDiagonalCrossgrid_Click(object sender, EventArgs e)
        {
            this.ShadingType = FillType.DIAGONALCROSSGRID;
            this.panelCurrentShading.Invalidate();
        }

        // Redraw all the shadings in the dialog
        private void RedrawShading()
        {
            // Runs after a color change, because the patterned samples and the preview all paint
            // with ShadingColor. Invalidate only queues the repaint for the next paint cycle.
            this.panelNone.Invalidate();
            this.panelSolidFill.Invalidate();
            this.panelHorizontalLines.Invalidate();
            this.panelVerticalLines.Invalidate();
            this.panelDiagonalLeft.Invalidate();
            this.panelDiagonalRight.Invalidate();
            this.panelCrossgrid.Invalidate();
            this.panelDiagonalCrossgrid.Invalidate();
            this.panelCurrentShading.Invalidate();
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a fixed 300x300 window with two rows of four 50-pixel samples and the preview
        /// beside the Set Color button. Colors are bound to the settings with OnPropertyChanged, so
        /// they follow setting changes while the dialog is open. Enter maps to OK and Escape to
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupShadingType = new System.Windows.Forms.GroupBox();
            this.panelCurrentShading = new System.Windows.Forms.Panel();
            this.panelDiagonalCrossgrid = new System.Windows.Forms.Panel();
            this.panelCrossgrid = new System.Windows.Forms.Panel();
            this.panelDiagonalRight = new System.Windows.Forms.Panel();
            this.panelDiagonalLeft = new System.Windows.Forms.Panel();
            this.panelVerticalLines = new System.Windows.Forms.Panel();
            this.panelHorizontalLines = new System.Windows.Forms.Panel();
            this.panelSolidFill = new System.Windows.Forms.Panel();
            this.panelNone = new System.Windows.Forms.Panel();
            this.buttonSetColor = new Controls.BELMETOButton();
            this.buttonOk = new Controls.BELMETOButton();
            this.buttonCancel = new Controls.BELMETOButton();
            this.groupShadingType.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupShadingType
            // 
            this.groupShadingType.Controls.Add(this.panelCurrentShading);
            this.groupShadingType.Controls.Add(this.panelDiagonalCrossgrid);
            this.groupShadingType.Controls.Add(this.panelCrossgrid);
            this.groupShadingType.Controls.Add(this.panelDiagonalRight);
            this.groupShadingType.Controls.Add(this.panelDiagonalLeft);
            this.groupShadingType.Controls.Add(this.panelVerticalLines);
            this.groupShadingType.Controls.Add(this.panelHorizontalLines);
            this.groupShadingType.Controls.Add(this.panelSolidFill);
            this.groupShadingType.Controls.Add(this.panelNone);
            this.groupShadingType.Controls.Add(this.buttonSetColor);
            this.groupShadingType.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupShadingType.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupShadingType.Location = new System.Drawing.Point(12, 12);
            this.groupShadingType.Name = "groupShadingType";
            this.groupShadingType.Size = new System.Drawing.Size(260, 208);
            this.groupShadingType.TabIndex = 0;
            this.groupShadingType.TabStop = false;
            this.groupShadingType.Text = "Shading Type:";
            // 
            // panelCurrentShading
            // 
            this.panelCurrentShading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCurrentShading.Location = new System.Drawing.Point(198, 144);
            this.panelCurrentShading.Name = "panelCurrentShading";
            this.panelCurrentShading.Size = new System.Drawing.Size(50, 50);
            this.panelCurrentShading.TabIndex = 18;
            this.panelCurrentShading.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCurrentShading_Paint);
            // 
            // panelDiagonalCrossgrid
            // 
            this.panelDiagonalCrossgrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDiagonalCrossgrid.Location = new System.Drawing.Point(198, 82);
            this.panelDiagonalCrossgrid.Name = "panelDiagonalCrossgrid";
            this.panelDiagonalCrossgrid.Size = new System.Drawing.Size(50, 50);
            this.panelDiagonalCrossgrid.TabIndex = 17;
            this.panelDiagonalCrossgrid.Click += new System.EventHandler(this.panelDiagonalCrossgrid_Click);
            this.panelDiagonalCrossgrid.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDiagonalCrossgrid_Paint);
            // 
            // panelCrossgrid
            // 
            this.panelCrossgrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCrossgrid.Location = new System.Drawing.Point(136, 82);
            this.panelCrossgrid.Name = "panelCrossgrid";
            this.panelCrossgrid.Size = new System.Drawing.Size(50, 50);
            this.panelCrossgrid.TabIndex = 16;
            this.panelCrossgrid.Click += new System.EventHandler(this.panelCrossgrid_Click);
            this.panelCrossgrid.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCrossgrid_Paint);
            // 
            // panelDiagonalRight
            // 
            this.panelDiagonalRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDiagonalRight.Location = new System.Drawing.Point(74, 82);
            this.panelDiagonalRight.Name = "panelDiagonalRight";
            this.panelDiagonalRight.Size = new System.Drawing.Size(50, 50);
            this.panelDiagonalRight.TabIndex = 15;
            this.panelDiagonalRight.Click += new System.EventHandler(this.panelDiagonalRight_Click);
            this.panelDiagonalRight.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDiagonalRight_Paint);
            // 
            // panelDiagonalLeft
            // 
            this.panelDiagonalLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDiagonalLeft.Location = new System.Drawing.Point(12, 82);
            this.panelDiagonalLeft.Name = "panelDiagonalLeft";
            this.panelDiagonalLeft.Size = new System.Drawing.Size(50, 50);
            this.panelDiagonalLeft.TabIndex = 14;
            this.panelDiagonalLeft.Click += new System.EventHandler(this.panelDiagonalLeft_Click);
            this.panelDiagonalLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDiagonalLeft_Paint);
            // 
            // panelVerticalLines
            // 
            this.panelVerticalLines.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelVerticalLines.Location = new System.Drawing.Point(198, 20);
            this.panelVerticalLines.Name = "panelVerticalLines";
            this.panelVerticalLines.Size = new System.Drawing.Size(50, 50);
            this.panelVerticalLines.TabIndex = 13;
            this.panelVerticalLines.Click += new System.EventHandler(this.panelVerticalLines_Click);
            this.panelVerticalLines.Paint += new System.Windows.Forms.PaintEventHandler(this.panelVerticalLines_Paint);
            // 
            // panelHorizontalLines
            // 
            this.panelHorizontalLines.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHorizontalLines.Location = new System.Drawing.Point(136, 20);
            this.panelHorizontalLines.Name = "panelHorizontalLines";
            this.panelHorizontalLines.Size = new System.Drawing.Size(50, 50);
            this.panelHorizontalLines.TabIndex = 12;
            this.panelHorizontalLines.Click += new System.EventHandler(this.panelHorizontalLines_Click);
            this.panelHorizontalLines.Paint += new System.Windows.Forms.PaintEventHandler(this.panelHorizontalLines_Paint);
            // 
            // panelSolidFill
            // 
            this.panelSolidFill.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSolidFill.Location = new System.Drawing.Point(74, 20);
            this.panelSolidFill.Name = "panelSolidFill";
            this.panelSolidFill.Size = new System.Drawing.Size(50, 50);
            this.panelSolidFill.TabIndex = 11;
            this.panelSolidFill.Click += new System.EventHandler(this.panelSolidFill_Click);
            this.panelSolidFill.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSolidFill_Paint);
            // 
            // panelNone
            // 
            this.panelNone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelNone.Location = new System.Drawing.Point(12, 20);
            this.panelNone.Name = "panelNone";
            this.panelNone.Size = new System.Drawing.Size(50, 50);
            this.panelNone.TabIndex = 10;
            this.panelNone.Click += new System.EventHandler(this.panelNone_Click);
            this.panelNone.Paint += new System.Windows.Forms.PaintEventHandler(this.panelNone_Paint);
            // 
            // buttonSetColor
            // 
            this.buttonSetColor.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonSetColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSetColor.Location = new System.Drawing.Point(12, 169);
            this.buttonSetColor.Name = "buttonSetColor";
            this.buttonSetColor.Size = new System.Drawing.Size(174, 25);
            this.buttonSetColor.TabIndex = 9;
            this.buttonSetColor.Text = "Set Color...";
            this.buttonSetColor.UseVisualStyleBackColor = false;
            this.buttonSetColor.Click += new System.EventHandler(this.buttonSetColor_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.Location = new System.Drawing.Point(116, 226);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(197, 226);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ShadingDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupShadingType);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(300, 300);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "ShadingDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Select Shading";
            this.groupShadingType.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
