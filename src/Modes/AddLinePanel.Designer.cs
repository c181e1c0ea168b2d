namespace BELRORO.Modes
{
    partial class AddLinePanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupLineOptions = new System.Windows.Forms.GroupBox();
            this.entrySectionLength = new System.Windows.Forms.TextBox();
            this.entrySectionSweep = new System.Windows.Forms.TextBox();
            this.LabelSectionLength = new System.Windows.Forms.Label();
            this.LabelSectionSweep = new System.Windows.Forms.Label();
            this.LabelRecents = new System.Windows.Forms.Label();
            this.listBoxRecentCodes = new BELRORO.Controls.BELMETOListBox();
            this.buttonExitMode = new BELRORO.Controls.BELMETOButton();
            this.checkBoxPerpendicular = new BELRORO.Controls.BELMETOCheckBox();
            this.comboBoxCode = new BELRORO.Controls.BELMETOComboBox();
            this.LabelCode = new System.Windows.Forms.Label();
            this.groupLineOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupLineOptions
            // 
            this.groupLineOptions.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.groupLineOptions.Controls.Add(this.entrySectionLength);
            this.groupLineOptions.Controls.Add(this.entrySectionSweep);
            this.groupLineOptions.Controls.Add(this.LabelSectionLength);
            this.groupLineOptions.Controls.Add(this.LabelSectionSweep);
            this.groupLineOptions.Controls.Add(this.LabelRecents);
            this.groupLineOptions.Controls.Add(this.listBoxRecentCodes);
            this.groupLineOptions.Controls.Add(this.buttonExitMode);
            this.groupLineOptions.Controls.Add(this.checkBoxPerpendicular);
            this.groupLineOptions.Controls.Add(this.comboBoxCode);
            this.groupLineOptions.Controls.Add(this.LabelCode);
            this.groupLineOptions.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupLineOptions.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupLineOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupLineOptions.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupLineOptions.Location = new System.Drawing.Point(0, 0);
            this.groupLineOptions.Name = "groupLineOptions";
            this.groupLineOptions.Size = new System.Drawing.Size(240, 321);
            this.groupLineOptions.TabIndex = 0;
            this.groupLineOptions.TabStop = false;
            this.groupLineOptions.Text = "Add Line Options:";
            // 
            // entrySectionLength
            // 
            this.entrySectionLength.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entrySectionLength.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionLength.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionLength.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entrySectionLength.Location = new System.Drawing.Point(103, 217);
            this.entrySectionLength.Name = "entrySectionLength";
            this.entrySectionLength.Size = new System.Drawing.Size(121, 20);
            this.entrySectionLength.TabIndex = 15;
            this.entrySectionLength.Leave += new System.EventHandler(this.entrySectionLength_Leave);
            // 
            // entrySectionSweep
            // 
            this.entrySectionSweep.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entrySectionSweep.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionSweep.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionSweep.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entrySectionSweep.Location = new System.Drawing.Point(103, 187);
            this.entrySectionSweep.Name = "entrySectionSweep";
            this.entrySectionSweep.Size = new System.Drawing.Size(121, 20);
            this.entrySectionSweep.TabIndex = 14;
            this.entrySectionSweep.Leave += new System.EventHandler(this.entrySectionSweep_Leave);
            // 
            // LabelSectionLength
            // 
            this.LabelSectionLength.AutoSize = true;
            this.LabelSectionLength.Location = new System.Drawing.Point(15, 220);
            this.LabelSectionLength.Name = "LabelSectionLength";
            this.LabelSectionLength.Size = new System.Drawing.Size(82, 13);
            this.LabelSectionLength.TabIndex = 13;
            this.LabelSectionLength.Text = "Section Length:";
            // 
            // LabelSectionSweep
            // 
            this.LabelSectionSweep.AutoSize = true;
            this.LabelSectionSweep.Location = new System.Drawing.Point(15, 190);
            this.LabelSectionSweep.Name = "LabelSectionSweep";
            this.LabelSectionSweep.Size = new System.Drawing.Size(82, 13);
            this.LabelSectionSweep.TabIndex = 12;
            this.LabelSectionSweep.Text = "Section Sweep:";
            // 
            // LabelRecents
            // 
            this.LabelRecents.AutoSize = true;
            this.LabelRecents.Location = new System.Drawing.Point(15, 49);
            this.LabelRecents.Name = "LabelRecents";
            this.LabelRecents.Size = new System.Drawing.Size(50, 13);
            this.LabelRecents.TabIndex = 11;
            this.LabelRecents.Text = "Recents:";
            // 
            // listBoxRecentCodes
            // 
            this.listBoxRecentCodes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxRecentCodes.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.listBoxRecentCodes.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.listBoxRecentCodes.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.listBoxRecentCodes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxRecentCodes.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.listBoxRecentCodes.FormattingEnabled = true;
            this.listBoxRecentCodes.ItemHeight = 22;
            this.listBoxRecentCodes.Items.AddRange(new object[] {
            "Item1",
            "Item2",
            "Item3",
            "Item4",
            "Item5"});
            this.listBoxRecentCodes.Location = new System.Drawing.Point(18, 65);
            this.listBoxRecentCodes.Name = "listBoxRecentCodes";
            this.listBoxRecentCodes.Size = new System.Drawing.Size(206, 118);
            this.listBoxRecentCodes.TabIndex = 10;
            this.listBoxRecentCodes.SelectedIndexChanged += new System.EventHandler(this.listBoxRecentCodes_SelectedIndexChanged);
            // 
            // buttonExitMode
            // 
            this.buttonExitMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExitMode.Location = new System.Drawing.Point(124, 279);
            this.buttonExitMode.Name = "buttonExitMode";
            this.buttonExitMode.Size = new System.Drawing.Size(100, 23);
            this.buttonExitMode.TabIndex = 8;
            this.buttonExitMode.Text = "Exit Mode";
            this.buttonExitMode.UseVisualStyleBackColor = true;
            this.buttonExitMode.Click += new System.EventHandler(this.buttonExitMode_Click);
            // 
            // checkBoxPerpendicular
            // 
            this.checkBoxPerpendicular.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkBoxPerpendicular.Checked = false;
            this.checkBoxPerpendicular.Location = new System.Drawing.Point(18, 250);
            this.checkBoxPerpendicular.Name = "checkBoxPerpendicular";
            this.checkBoxPerpendicular.Size = new System.Drawing.Size(172, 23);
            this.checkBoxPerpendicular.TabIndex = 7;
            this.checkBoxPerpendicular.Text = "Section Perpendicular To Line";
            this.checkBoxPerpendicular.UseVisualStyleBackColor = false;
            this.checkBoxPerpendicular.Click += new System.EventHandler(this.checkBoxPerpendicular_Click);
            // 
            // comboBoxCode
            // 
            this.comboBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCode.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxCode.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxCode.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboBoxCode.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBoxCode.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBoxCode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxCode.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboBoxCode.FormattingEnabled = true;
            this.comboBoxCode.Location = new System.Drawing.Point(56, 17);
            this.comboBoxCode.Name = "comboBoxCode";
            this.comboBoxCode.Size = new System.Drawing.Size(168, 21);
            this.comboBoxCode.TabIndex = 2;
            this.comboBoxCode.SelectedIndexChanged += new System.EventHandler(this.comboBoxCode_SelectedIndexChanged);
            this.comboBoxCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxCode_KeyDown);
            this.comboBoxCode.Leave += new System.EventHandler(this.comboBoxCode_Leave);
            // 
            // LabelCode
            // 
            this.LabelCode.AutoSize = true;
            this.LabelCode.Location = new System.Drawing.Point(15, 20);
            this.LabelCode.Name = "LabelCode";
            this.LabelCode.Size = new System.Drawing.Size(35, 13);
            this.LabelCode.TabIndex = 0;
            this.LabelCode.Text = "Code:";
            // 
            // AddLinePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.Controls.Add(this.groupLineOptions);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Name = "AddLinePanel";
            this.Size = new System.Drawing.Size(240, 321);
            this.groupLineOptions.ResumeLayout(false);
            this.groupLineOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupLineOptions;
        private Controls.BELMETOComboBox comboBoxCode;
        private System.Windows.Forms.Label LabelCode;
        private Controls.BELMETOButton buttonExitMode;
        private Controls.BELMETOCheckBox checkBoxPerpendicular;
        private System.Windows.Forms.Label LabelRecents;
        private Controls.BELMETOListBox listBoxRecentCodes;
        private System.Windows.Forms.Label LabelSectionSweep;
        private System.Windows.Forms.Label LabelSectionLength;
        private System.Windows.Forms.TextBox entrySectionLength;
        private System.Windows.Forms.TextBox entrySectionSweep;
    }
}
