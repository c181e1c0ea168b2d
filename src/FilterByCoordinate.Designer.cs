namespace BELRORO {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class FilterByCoordinate : Form {
		
		//Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupFilterByDistance;
        private System.Windows.Forms.TextBox entry3DDistance;
        private System.Windows.Forms.TextBox entry2DDistance;
        private System.Windows.Forms.Label labelZ;
        private System.Windows.Forms.TextBox entryCustomZ;
        private System.Windows.Forms.Label labelY;
        private System.Windows.Forms.TextBox entryCustomY;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.TextBox entryCustomX;

        private BELRORO.Controls.BELMETOButton buttonOk;
        private BELRORO.Controls.BELMETOButton buttonCancel;

        private System.Windows.Forms.RadioButton checkBoxCustom;
        private System.Windows.Forms.RadioButton checkBox2DDistance;
        private System.Windows.Forms.RadioButton checkBox3DDistance;

        public FilterByCoordinate() {
            this.InitializeComponent();
            this.ControlBox = false;
            this.SetupText();

            this.buttonOk.Click += this.Apply;
            this.buttonCancel.Click += this.Cancel;

            this.checkBox2DDistance.CheckedChanged += this.checkBox2DDistance_Checked;
            this.checkBox3DDistance.CheckedChanged += this.checkBox3DDistance_Checked;
            this.checkBoxCustom.CheckedChanged += this.checkBoxCustom_Checked;

            switch (ApplicationSettings.PointCloud.FilterType) {
                case BELMETO.Models.FilterType.FILTER3D:
                    this.checkBox3DDistance.Checked = true;
                    if (ApplicationSettings.PointCloud.FilterArguments != null && ApplicationSettings.PointCloud.FilterArguments.Count > 0)
                        this.entry3DDistance.Text = ApplicationSettings.PointCloud.FilterArguments[0].ToString();
                    break;
                case BELMETO.Models.FilterType.FILTER2D:
                    this.checkBox2DDistance.Checked = true;
                    if (ApplicationSettings.PointCloud.FilterArguments != null && ApplicationSettings.PointCloud.FilterArguments.Count > 0)
                        this.entry2DDistance.Text = ApplicationSettings.PointCloud.FilterArguments[0].ToString();
                    break;
                case BELMETO.Models.FilterType.FILTERCUSTOM:
                    this.checkBoxCustom.Checked = true;
                    if (ApplicationSettings.PointCloud.FilterArguments != null && ApplicationSettings.PointCloud.FilterArguments.Count > 2) {
                        this.entryCustomX.Text = ApplicationSettings.PointCloud.FilterArguments[0].ToString();
                        this.entryCustomY.Text = ApplicationSettings.PointCloud.FilterArguments[1].ToString();
                        this.entryCustomZ.Text = ApplicationSettings.PointCloud.FilterArguments[2].ToString();
                    }
                    break;
            }
        }

        private void SetupText() {
            this.Text = Program.Language["FC_0001"];

			this.groupFilterByDistance.Text = Program.Language["FC_0002"] + ":";
            this.checkBox3DDistance.Text = Program.Language["FC_0003"];
            this.checkBox2DDistance.Text = Program.Language["FC_0004"];
            this.checkBoxCustom.Text = Program.Language["FC_0005"];
            this.labelX.Text = Program.Language["CO_X"] + ":";
            this.labelY.Text = Program.Language["CO_Y"] + ":";
            this.labelZ.Text = Program.Language["CO_Z"] + ":";

            this.buttonOk.Text = Program.Language["MB_APPLY"];
            this.buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        private void checkBox3DDistance_Checked(object sender, EventArgs e) {
            this.entry3DDistance.Enabled = true;
            this.entry2DDistance.Enabled = false;
            this.entryCustomX.Enabled = false;
            this.entryCustomY.Enabled = false;
            this.entryCustomZ.Enabled = false;
        }

        private void checkBox2DDistance_Checked(object sender, EventArgs e) {
            this.entry3DDistance.Enabled = false;
            this.entry2DDistance.Enabled = true;
            this.entryCustomX.Enabled = false;
            this.entryCustomY.Enabled = false;
            this.entryCustomZ.Enabled = false;
        }

        private void checkBoxCustom_Checked(object sender, EventArgs e) {
            this.entry3DDistance.Enabled = false;
            this.entry2DDistance.Enabled = false;
            this.entryCustomX.Enabled = true;
            this.entryCustomY.Enabled = true;
            this.entryCustomZ.Enabled = true;
        }

        private void Apply(object sender, EventArgs e) {
            if (this.checkBox3DDistance.Checked) {
                if (this.entry3DDistance.Text == "") {
                    BELRORO.Forms.BELMETOMessageBox.Show(Program.Language["MB_0068"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                double tmplng3D = 0;
                if (!double.TryParse(this.entry3DDistance.Text, out tmplng3D)) {
                    BELRORO.Forms.BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, this.entry3DDistance.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                ApplicationSettings.PointCloud.FilterType = BELMETO.Models.FilterType.FILTER3D;
                ApplicationSettings.PointCloud.FilterArguments = new List<double>();
                ApplicationSettings.PointCloud.FilterArguments.Add(tmplng3D);
            } else if (this.checkBox2DDistance.Checked) {
                if (this.entry2DDistance.Text == "") {
                    BELRORO.Forms.BELMETOMessageBox.Show(Program.Language["MB_0068"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                double tmplng2D = 0;
                if (!double.TryParse(this.entry2DDistance.Text, out tmplng2D)) {
                    BELRORO.Forms.BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, this.entry2DDistance.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                ApplicationSettings.PointCloud.FilterType = BELMETO.Models.FilterType.FILTER2D;
                ApplicationSettings.PointCloud.FilterArguments = new List<double>();
                ApplicationSettings.PointCloud.FilterArguments.Add(tmplng2D);
            } else if (this.checkBoxCustom.Checked) {
                if (this.entryCustomX.Text == "" &&
                    this.entryCustomY.Text == "" &&
                    this.entryCustomZ.Text == "") {

                    BELRORO.Forms.BELMETOMessageBox.Show(Program.Language["MB_0068"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                double tmplngX = 0;
                double tmplngY = 0;
                double tmplngZ = 0;
                if (!double.TryParse(this.entryCustomX.Text, out tmplngX) && this.entryCustomX.Text != "") {
                    BELRORO.Forms.BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, this.entryCustomX.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!double.TryParse(this.entryCustomY.Text, out tmplngY) && this.entryCustomY.Text != "") {
                    BELRORO.Forms.BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, this.entryCustomY.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!double.TryParse(this.entryCustomZ.Text, out tmplngZ) && this.entryCustomZ.Text != "") {
                    BELRORO.Forms.BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, this.entryCustomZ.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                ApplicationSettings.PointCloud.FilterType = BELMETO.Models.FilterType.FILTERCUSTOM;
                ApplicationSettings.PointCloud.FilterArguments = new List<double>();
                ApplicationSettings.PointCloud.FilterArguments.Add(tmplngX);
                ApplicationSettings.PointCloud.FilterArguments.Add(tmplngY);
                ApplicationSettings.PointCloud.FilterArguments.Add(tmplngZ);
            } else {
                BELRORO.Forms.BELMETOMessageBox.Show(Program.Language["MB_0071"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        private void Cancel(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.groupFilterByDistance = new System.Windows.Forms.GroupBox();
            this.checkBoxCustom = new System.Windows.Forms.RadioButton();
            this.checkBox2DDistance = new System.Windows.Forms.RadioButton();
            this.checkBox3DDistance = new System.Windows.Forms.RadioButton();
            this.labelZ = new System.Windows.Forms.Label();
            this.entryCustomZ = new System.Windows.Forms.TextBox();
            this.labelY = new System.Windows.Forms.Label();
            this.entryCustomY = new System.Windows.Forms.TextBox();
            this.labelX = new System.Windows.Forms.Label();
            this.entryCustomX = new System.Windows.Forms.TextBox();
            this.entry2DDistance = new System.Windows.Forms.TextBox();
            this.entry3DDistance = new System.Windows.Forms.TextBox();
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.buttonOk = new BELRORO.Controls.BELMETOButton();
            this.groupFilterByDistance.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupFilterByDistance
            // 
            this.groupFilterByDistance.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.groupFilterByDistance.Controls.Add(this.checkBoxCustom);
            this.groupFilterByDistance.Controls.Add(this.checkBox2DDistance);
            this.groupFilterByDistance.Controls.Add(this.checkBox3DDistance);
            this.groupFilterByDistance.Controls.Add(this.labelZ);
            this.groupFilterByDistance.Controls.Add(this.entryCustomZ);
            this.groupFilterByDistance.Controls.Add(this.labelY);
            this.groupFilterByDistance.Controls.Add(this.entryCustomY);
            this.groupFilterByDistance.Controls.Add(this.labelX);
            this.groupFilterByDistance.Controls.Add(this.entryCustomX);
            this.groupFilterByDistance.Controls.Add(this.entry2DDistance);
            this.groupFilterByDistance.Controls.Add(this.entry3DDistance);
            this.groupFilterByDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupFilterByDistance.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupFilterByDistance.Location = new System.Drawing.Point(12, 12);
            this.groupFilterByDistance.Name = "groupFilterByDistance";
            this.groupFilterByDistance.Size = new System.Drawing.Size(309, 176);
            this.groupFilterByDistance.TabIndex = 0;
            this.groupFilterByDistance.TabStop = false;
            this.groupFilterByDistance.Text = "Filter by Distance:";
            // 
            // checkBoxCustom
            // 
            this.checkBoxCustom.AutoSize = true;
            this.checkBoxCustom.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxCustom.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.checkBoxCustom.Location = new System.Drawing.Point(31, 91);
            this.checkBoxCustom.Name = "checkBoxCustom";
            this.checkBoxCustom.Size = new System.Drawing.Size(60, 17);
            this.checkBoxCustom.TabIndex = 13;
            this.checkBoxCustom.TabStop = true;
            this.checkBoxCustom.Text = "Custom";
            this.checkBoxCustom.UseVisualStyleBackColor = true;
            // 
            // checkBox2DDistance
            // 
            this.checkBox2DDistance.AutoSize = true;
            this.checkBox2DDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox2DDistance.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.checkBox2DDistance.Location = new System.Drawing.Point(31, 57);
            this.checkBox2DDistance.Name = "checkBox2DDistance";
            this.checkBox2DDistance.Size = new System.Drawing.Size(84, 17);
            this.checkBox2DDistance.TabIndex = 12;
            this.checkBox2DDistance.TabStop = true;
            this.checkBox2DDistance.Text = "2D Distance";
            this.checkBox2DDistance.UseVisualStyleBackColor = true;
            // 
            // checkBox3DDistance
            // 
            this.checkBox3DDistance.AutoSize = true;
            this.checkBox3DDistance.Checked = true;
            this.checkBox3DDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox3DDistance.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.checkBox3DDistance.Location = new System.Drawing.Point(31, 22);
            this.checkBox3DDistance.Name = "checkBox3DDistance";
            this.checkBox3DDistance.Size = new System.Drawing.Size(84, 17);
            this.checkBox3DDistance.TabIndex = 11;
            this.checkBox3DDistance.TabStop = true;
            this.checkBox3DDistance.Text = "3D Distance";
            this.checkBox3DDistance.UseVisualStyleBackColor = true;
            // 
            // labelZ
            // 
            this.labelZ.AutoSize = true;
            this.labelZ.Location = new System.Drawing.Point(100, 144);
            this.labelZ.Name = "labelZ";
            this.labelZ.Size = new System.Drawing.Size(17, 13);
            this.labelZ.TabIndex = 10;
            this.labelZ.Text = "Z:";
            this.labelZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // entryCustomZ
            // 
            this.entryCustomZ.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryCustomZ.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCustomZ.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCustomZ.Enabled = false;
            this.entryCustomZ.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryCustomZ.Location = new System.Drawing.Point(122, 141);
            this.entryCustomZ.Name = "entryCustomZ";
            this.entryCustomZ.Size = new System.Drawing.Size(84, 20);
            this.entryCustomZ.TabIndex = 9;
            // 
            // labelY
            // 
            this.labelY.AutoSize = true;
            this.labelY.Location = new System.Drawing.Point(99, 118);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(17, 13);
            this.labelY.TabIndex = 8;
            this.labelY.Text = "Y:";
            this.labelY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // entryCustomY
            // 
            this.entryCustomY.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryCustomY.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCustomY.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCustomY.Enabled = false;
            this.entryCustomY.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryCustomY.Location = new System.Drawing.Point(122, 115);
            this.entryCustomY.Name = "entryCustomY";
            this.entryCustomY.Size = new System.Drawing.Size(84, 20);
            this.entryCustomY.TabIndex = 7;
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Location = new System.Drawing.Point(100, 93);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(17, 13);
            this.labelX.TabIndex = 6;
            this.labelX.Text = "X:";
            this.labelX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // entryCustomX
            // 
            this.entryCustomX.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryCustomX.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCustomX.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCustomX.Enabled = false;
            this.entryCustomX.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryCustomX.Location = new System.Drawing.Point(122, 89);
            this.entryCustomX.Name = "entryCustomX";
            this.entryCustomX.Size = new System.Drawing.Size(84, 20);
            this.entryCustomX.TabIndex = 5;
            // 
            // entry2DDistance
            // 
            this.entry2DDistance.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entry2DDistance.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entry2DDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entry2DDistance.Enabled = false;
            this.entry2DDistance.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entry2DDistance.Location = new System.Drawing.Point(122, 54);
            this.entry2DDistance.Name = "entry2DDistance";
            this.entry2DDistance.Size = new System.Drawing.Size(84, 20);
            this.entry2DDistance.TabIndex = 3;
            // 
            // entry3DDistance
            // 
            this.entry3DDistance.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entry3DDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entry3DDistance.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entry3DDistance.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entry3DDistance.Location = new System.Drawing.Point(122, 19);
            this.entry3DDistance.Name = "entry3DDistance";
            this.entry3DDistance.Size = new System.Drawing.Size(84, 20);
            this.entry3DDistance.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(246, 194);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(165, 194);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "Apply";
            this.buttonOk.UseVisualStyleBackColor = false;
            // 
            // FilterByCoordinate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.ClientSize = new System.Drawing.Size(333, 230);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupFilterByDistance);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterByCoordinate";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Options";
            this.groupFilterByDistance.ResumeLayout(false);
            this.groupFilterByDistance.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
	}
}
