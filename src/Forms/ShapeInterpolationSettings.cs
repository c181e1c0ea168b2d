/*
 * Edits a radial interpolation setup: a centre point and a sweep angle, with a small diagram that
 * previews the angle. The constructor stores the incoming values and then calls SetupMenu, which
 * copies them into the text boxes. The sweep angle is kept in radians in SweepAngle. It is shown
 * in the user's bearing format and converted back when OK is accepted. OK parses the boxes in
 * order and closes the dialog only if all three are numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELRORO.Forms
{
    public class ShapeInterpolationSettings : System.Windows.Forms.Form, ISetup
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelDesc;
        private System.Windows.Forms.PictureBox pictureDiagram;
        private System.Windows.Forms.Label labelCentreX;
        private System.Windows.Forms.Label labelCentreY;
        private System.Windows.Forms.Label labelCenterDesc;
        private System.Windows.Forms.TextBox entryCentreX;
        private System.Windows.Forms.TextBox entryCentreY;
        private System.Windows.Forms.Label labelSweepAngle;
        private System.Windows.Forms.TextBox entrySweepAngle;
        private Controls.BELMETOButton buttonOk;
        private Controls.BELMETOButton buttonCancel;
        private System.Windows.Forms.Label labelBrgFormat;

        public double CentreX { get; set; }
        public double CentreY { get; set; }
        /// <summary>
        /// Holds radians, not the displayed unit; SetupMenu and buttonOk_Click convert between the
        /// two through ApplicationSettings.Window.
        /// </summary>
        public double SweepAngle { get; set; }

        public ShapeInterpolationSettings(double centreX, double centreY, double sweepAngle)
        {
            InitializeComponent();
            ControlBox = false;
            SetupText();

            CentreX = centreX;
            CentreY = centreY;
            SweepAngle = sweepAngle;
            // Must follow the property assignments, because SetupMenu reads the properties to fill
            // the text boxes.
            SetupMenu();
        }

        /// <summary>
        /// Replaces the designer's English texts with strings from Program.Language. The bearing
        /// unit label is set in SetupMenu instead.
        /// </summary>
        public void SetupText()
        {
            Text = Program.Language["TS_0133"];
            labelDesc.Text = Program.Language["MB_0137"];
            labelCentreX.Text = Program.Language["TS_0129"];
            labelCentreY.Text = Program.Language["TS_0130"];
            labelCenterDesc.Text = Program.Language["TS_0131"];
            labelSweepAngle.Text = Program.Language["TS_0132"];
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        public void SetupMenu()
        {
            entryCentreX.Text = CentreX.ToString();
            entryCentreY.Text = CentreY.ToString();
            // Converts the stored radians into the current bearing format for display.
            entrySweepAngle.Text = ApplicationSettings.Window.GetBrgFromRadians(SweepAngle).ToString();

            // If BrgFormat matches none of these cases, the label keeps its designer text
            // "(Degrees)".
            switch (ApplicationSettings.Window.BrgFormat)
            {
                case "Degrees":
                    labelBrgFormat.Text = Program.Language["GU_0029"];
                    break;
                case "Radians":
                    labelBrgFormat.Text = Program.Language["GU_0030"];
                    break;
                case "Grads":
                    labelBrgFormat.Text = Program.Language["GU_0031"];
                    break;
            }
        }

        /// <summary>
        /// Each box is checked in turn. On the first failure a warning is shown and the method
        /// returns without setting DialogResult, so the dialog stays open. Fields parsed before the
        /// failure have already been written to their properties.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            double entryValue;

            //Validate Centre X
            if (!double.TryParse(entryCentreX.Text, out entryValue))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0134"], Program.Language.InvalidInput,
                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            CentreX = entryValue;

            //Validate Centre Y
            if (!double.TryParse(entryCentreY.Text, out entryValue))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0135"], Program.Language.InvalidInput,
                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            CentreY = entryValue;

            //Validate Sweep Angle
            if (!double.TryParse(entrySweepAngle.Text, out entryValue))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0136"], Program.Language.InvalidInput,
                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            // Inverse of the conversion in SetupMenu, so SweepAngle leaves the dialog in radians
            // whatever format was typed.
            SweepAngle = ApplicationSettings.Window.GetBrgInRadians(entryValue);

            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Repaints the diagram only when the text parses; unparsable text leaves the current
        /// drawing until some other repaint happens.
        /// </summary>
        private void entrySweepAngle_TextChanged(object sender, EventArgs e)
        {
            double entryValue;
            if (double.TryParse(entrySweepAngle.Text, out entryValue))
                pictureDiagram.Invalidate();
        }

        private void pictureDiagram_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            int circleX = pictureDiagram.ClientSize.Width / 2;
            int circleY = pictureDiagram.ClientSize.Height / 2;
            double radius = BELMETO.Maths.Vector.FnDistance(circleX, circleY, 0, 0) / 2;

            using (System.Drawing.Pen pen = new System.Drawing.Pen(BELRORO.Properties.Settings.Default.TextColor))
            {
                List<BELMETO.Models.Point2D> points = BELMETO.Maths.Geometry.GenerateArc(circleX, (circleY + radius), circleX, (circleY + radius), radius, 60);

                // Joins consecutive generated points; the line after the loop closes the outline
                // from the last point back to the first.
                for (int i = 0; i < points.Count - 1; i++)
                {
                    BELMETO.Models.Point2D firstPoint = points[i];
                    BELMETO.Models.Point2D nextPoint = points[i + 1];

                    e.Graphics.DrawLine(pen, (float)firstPoint.X, (float)firstPoint.Y, (float)nextPoint.X, (float)nextPoint.Y);
                }
                e.Graphics.DrawLine(pen, (float)points.Last().X, (float)points.Last().Y, (float)points.First().X, (float)points.First().Y);

                double entryValue;
                double angle;

                double vertexX1 = 0;
                double vertexY1 = 0;

                double vertexX2 = 0;
                double vertexY2 = 0;

                double heading = 0;

                // The parse result is ignored. On failure the out value is 0, and 0 is what gets
                // converted.
                double.TryParse(entrySweepAngle.Text, out entryValue);
                angle = ApplicationSettings.Window.GetBrgInRadians(entryValue);

                // Required because the loop below advances heading by angle; a zero or negative
                // step would never reach 2π. In that case only the outline is drawn.
                if (angle <= 0)
                    return;

                // One spoke per step until a full turn. An angle of π/2 gives headings 0, π/2, π
                // and 3π/2, which is four spokes, because the fifth heading equals 2π and fails
                // the test.
                while (heading < 2 * Math.PI)
                {
                    // The two calls use the same heading at 0.4 and 1.1 times the radius, giving
                    // the inner and outer ends of one spoke.
                    BELMETO.Maths.Trig.PRC(circleX, circleY, heading, radius * 0.4, ref vertexX1, ref vertexY1, 1);
                    BELMETO.Maths.Trig.PRC(circleX, circleY, heading, radius * 1.1, ref vertexX2, ref vertexY2, 1);
                    e.Graphics.DrawLine(pen, (float)vertexX1, (float)vertexY1, (float)vertexX2, (float)vertexY2);

                    heading += angle;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box colours and the form colours are bound to Properties.Settings.Default with
        /// OnPropertyChanged, so they follow changes to BackgroundColor and TextColor. The literal
        /// texts here are overwritten by SetupText in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDesc = new System.Windows.Forms.Label();
            this.pictureDiagram = new System.Windows.Forms.PictureBox();
            this.labelCentreX = new System.Windows.Forms.Label();
            this.labelCentreY = new System.Windows.Forms.Label();
            this.labelCenterDesc = new System.Windows.Forms.Label();
            this.entryCentreX = new System.Windows.Forms.TextBox();
            this.entryCentreY = new System.Windows.Forms.TextBox();
            this.labelSweepAngle = new System.Windows.Forms.Label();
            this.entrySweepAngle = new System.Windows.Forms.TextBox();
            this.buttonOk = new Controls.BELMETOButton();
            this.buttonCancel = new Controls.BELMETOButton();
            this.labelBrgFormat = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDesc
            // 
            this.labelDesc.Location = new System.Drawing.Point(12, 9);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(324, 58);
            this.labelDesc.TabIndex = 0;
            this.labelDesc.Text = "Shapes are interpolated at the vertices of each shape and at points\r\non their per" +
    "imeters selected radially according to the following\r\nparameters:";
            // 
            // pictureDiagram
            // 
            this.pictureDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureDiagram.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureDiagram.Location = new System.Drawing.Point(186, 70);
            this.pictureDiagram.Name = "pictureDiagram";
            this.pictureDiagram.Size = new System.Drawing.Size(150, 150);
            this.pictureDiagram.TabIndex = 1;
            this.pictureDiagram.TabStop = false;
            this.pictureDiagram.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureDiagram_Paint);
            // 
            // labelCentreX
            // 
            this.labelCentreX.AutoSize = true;
            this.labelCentreX.Location = new System.Drawing.Point(12, 73);
            this.labelCentreX.Name = "labelCentreX";
            this.labelCentreX.Size = new System.Drawing.Size(51, 13);
            this.labelCentreX.TabIndex = 2;
            this.labelCentreX.Text = "Centre X:";
            // 
            // labelCentreY
            // 
            this.labelCentreY.AutoSize = true;
            this.labelCentreY.Location = new System.Drawing.Point(12, 103);
            this.labelCentreY.Name = "labelCentreY";
            this.labelCentreY.Size = new System.Drawing.Size(51, 13);
            this.labelCentreY.TabIndex = 3;
            this.labelCentreY.Text = "Centre Y:";
            // 
            // labelCenterDesc
            // 
            this.labelCenterDesc.AutoSize = true;
            this.labelCenterDesc.Location = new System.Drawing.Point(12, 125);
            this.labelCenterDesc.Name = "labelCenterDesc";
            this.labelCenterDesc.Size = new System.Drawing.Size(131, 13);
            this.labelCenterDesc.TabIndex = 4;
            this.labelCenterDesc.Text = "relative to the shape origin";
            // 
            // entryCentreX
            // 
            this.entryCentreX.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryCentreX.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCentreX.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCentreX.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryCentreX.Location = new System.Drawing.Point(91, 70);
            this.entryCentreX.Name = "entryCentreX";
            this.entryCentreX.Size = new System.Drawing.Size(89, 20);
            this.entryCentreX.TabIndex = 5;
            // 
            // entryCentreY
            // 
            this.entryCentreY.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryCentreY.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCentreY.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCentreY.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryCentreY.Location = new System.Drawing.Point(91, 100);
            this.entryCentreY.Name = "entryCentreY";
            this.entryCentreY.Size = new System.Drawing.Size(89, 20);
            this.entryCentreY.TabIndex = 6;
            // 
            // labelSweepAngle
            // 
            this.labelSweepAngle.AutoSize = true;
            this.labelSweepAngle.Location = new System.Drawing.Point(12, 155);
            this.labelSweepAngle.Name = "labelSweepAngle";
            this.labelSweepAngle.Size = new System.Drawing.Size(73, 13);
            this.labelSweepAngle.TabIndex = 7;
            this.labelSweepAngle.Text = "Sweep Angle:";
            // 
            // entrySweepAngle
            // 
            this.entrySweepAngle.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entrySweepAngle.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySweepAngle.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySweepAngle.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entrySweepAngle.Location = new System.Drawing.Point(91, 152);
            this.entrySweepAngle.Name = "entrySweepAngle";
            this.entrySweepAngle.Size = new System.Drawing.Size(89, 20);
            this.entrySweepAngle.TabIndex = 8;
            this.entrySweepAngle.TextChanged += new System.EventHandler(this.entrySweepAngle_TextChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(180, 226);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 9;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(261, 226);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelBrgFormat
            // 
            this.labelBrgFormat.AutoSize = true;
            this.labelBrgFormat.Location = new System.Drawing.Point(12, 168);
            this.labelBrgFormat.Name = "labelBrgFormat";
            this.labelBrgFormat.Size = new System.Drawing.Size(53, 13);
            this.labelBrgFormat.TabIndex = 11;
            this.labelBrgFormat.Text = "(Degrees)";
            // 
            // ShapeInterpolationSettings
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(349, 259);
            this.Controls.Add(this.labelBrgFormat);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.entrySweepAngle);
            this.Controls.Add(this.labelSweepAngle);
            this.Controls.Add(this.entryCentreY);
            this.Controls.Add(this.entryCentreX);
            this.Controls.Add(this.labelCenterDesc);
            this.Controls.Add(this.labelCentreY);
            this.Controls.Add(this.labelCentreX);
            this.Controls.Add(this.pictureDiagram);
            this.Controls.Add(this.labelDesc);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShapeInterpolationSettings";
            this.ShowIcon = false;
            this.Text = "Shape Interpolation";
            ((System.ComponentModel.ISupportInitialize)(this.pictureDiagram)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
