/*
 * A small dialog that collects an X offset, a Y offset and, for one usage, a radius, and exposes
 * them through properties once it closes with OK. Callers call SetUsage before showing it. That
 * sets the localized captions and decides whether the radius row appears.
 */
using BELRORO.Controls;
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

namespace BELRORO.Forms.Tunnel
{
    public class ShapeUtility : Form
    {
        private IContainer components;
        private Label XOffsetLabel;
        private TextBox XBox;
        private TextBox YBox;
        private Label YOffsetLabel;
        private TextBox RadBox;
        private Label RadLabel;
        private BELMETOButton OKButton;
        private BELMETOButton CancelButton;

        public double Xoffset { get; set; }
        public double Yoffset { get; set; }
        public double Radius { get; set; }

        public ShapeUtility()
        {
            InitializeComponent();
        }

        private void belmetoButton2_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog, so callers see Cancel and keep the old
            // property values.
            DialogResult = DialogResult.Cancel;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            double radius = 0.0;
            // When the radius row is hidden, Radius is stored as 0.
            if (RadBox.Visible == true)
            {
                // Text that fails to parse leaves radius at 0, so it gets the same message as a
                // typed zero.
                double.TryParse(RadBox.Text, out radius);
                if (radius == 0)
                {
                    BELMETOMessageBox.Show("Please enter a non-zero radius", "Create Circle", MessageBoxButtons.OK);
                    return;
                }
            }
            Radius = radius;
            // The local is reused for the offsets; unparseable offset text becomes 0 without any
            // warning.
            double.TryParse(XBox.Text, out radius);
            Xoffset = radius;
            double.TryParse(YBox.Text, out radius);
            Yoffset = radius;
            DialogResult = DialogResult.OK;
        }

        public void SetUsage(int usage)
        {
            XOffsetLabel.Text = Program.Language["SC_0039"];
            YOffsetLabel.Text = Program.Language["SC_0040"];
            OKButton.Text = Program.Language["MB_OK"];
            CancelButton.Text = Program.Language["MB_CANCEL"];
            // Usage 0 keeps the radius field; any other value hides its label and box.
            if (usage == 0)
            {
                Text = Program.Language["SC_0037"];
            }
            else
            {
                RadLabel.Visible = false;
                RadBox.Visible = false;
                Text = Program.Language["SC_0038"];
            }
        }

        private void ShapeUtility_Load(object sender, EventArgs e)
        {
            // Makes Enter act as OK.
            AcceptButton = OKButton;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.XOffsetLabel = new Label();
            this.XBox = new TextBox();
            this.YBox = new TextBox();
            this.YOffsetLabel = new Label();
            this.RadBox = new TextBox();
            this.RadLabel = new Label();
            this.CancelButton = new BELMETOButton();
            this.OKButton = new BELMETOButton();
            this.SuspendLayout();
            // 
            // XOffsetLabel
            // 
            this.XOffsetLabel.AutoSize = true;
            this.XOffsetLabel.ForeColor = Color.White;
            this.XOffsetLabel.Location = new Point(12, 28);
            this.XOffsetLabel.Name = "XOffsetLabel";
            this.XOffsetLabel.Size = new Size(45, 13);
            this.XOffsetLabel.TabIndex = 0;
            this.XOffsetLabel.Text = "X Offset";
            // 
            // XBox
            // 
            this.XBox.BackColor = Color.FromArgb(68, 68, 68);
            this.XBox.ForeColor = Color.White;
            this.XBox.Location = new Point(92, 25);
            this.XBox.Name = "XBox";
            this.XBox.Size = new Size(100, 20);
            this.XBox.TabIndex = 1;
            this.XBox.Text = "0.000";
            // 
            // YBox
            // 
            this.YBox.BackColor = Color.FromArgb(68, 68, 68);
            this.YBox.ForeColor = Color.White;
            this.YBox.Location = new Point(92, 51);
            this.YBox.Name = "YBox";
            this.YBox.Size = new Size(100, 20);
            this.YBox.TabIndex = 3;
            this.YBox.Text = "0.000";
            // 
            // YOffsetLabel
            // 
            this.YOffsetLabel.AutoSize = true;
            this.YOffsetLabel.ForeColor = Color.White;
            this.YOffsetLabel.Location = new Point(12, 54);
            this.YOffsetLabel.Name = "YOffsetLabel";
            this.YOffsetLabel.Size = new Size(45, 13);
            this.YOffsetLabel.TabIndex = 2;
            this.YOffsetLabel.Text = "Y Offset";
            // 
            // RadBox
            // 
            this.RadBox.BackColor = Color.FromArgb(68, 68, 68);
            this.RadBox.ForeColor = Color.White;
            this.RadBox.Location = new Point(92, 77);
            this.RadBox.Name = "RadBox";
            this.RadBox.Size = new Size(100, 20);
            this.RadBox.TabIndex = 5;
            this.RadBox.Text = "0.000";
            // 
            // RadLabel
            // 
            this.RadLabel.AutoSize = true;
            this.RadLabel.ForeColor = Color.White;
            this.RadLabel.Location = new Point(12, 80);
            this.RadLabel.Name = "RadLabel";
            this.RadLabel.Size = new Size(40, 13);
            this.RadLabel.TabIndex = 4;
            this.RadLabel.Text = "Radius";
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new Point(117, 122);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(75, 23);
            this.CancelButton.TabIndex = 7;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new EventHandler(this.belmetoButton2_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new Point(27, 122);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // ShapeUtility
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(68, 68, 68);
            this.ClientSize = new Size(221, 150);
            this.ControlBox = false;
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.RadBox);
            this.Controls.Add(this.RadLabel);
            this.Controls.Add(this.YBox);
            this.Controls.Add(this.YOffsetLabel);
            this.Controls.Add(this.XBox);
            this.Controls.Add(this.XOffsetLabel);
            this.Name = "ShapeUtility";
            this.Text = "CreateCircleDlg";
            this.Load += new EventHandler(this.ShapeUtility_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
