namespace BELRORO.Forms
{
    partial class FinalizeLineDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinalizeLineDialog));
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.buttonAccept = new BELRORO.Controls.BELMETOButton();
            this.checkStartLine = new BELRORO.Controls.BELMETOCheckBox();
            this.radioClosePoly = new System.Windows.Forms.RadioButton();
            this.radioFinish = new System.Windows.Forms.RadioButton();
            this.groupLineStyle = new System.Windows.Forms.GroupBox();
            this.labelRecents = new System.Windows.Forms.Label();
            this.listboxRecentFeatures = new BELRORO.Controls.BELMETOListBox();
            this.comboCode = new BELRORO.Controls.BELMETOComboBox();
            this.labelCode = new System.Windows.Forms.Label();
            this.groupLineEnding = new System.Windows.Forms.GroupBox();
            this.buttonExitMode = new BELRORO.Controls.BELMETOButton();
            this.groupLineStyle.SuspendLayout();
            this.groupLineEnding.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(123, 361);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(96, 24);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAccept
            // 
            this.buttonAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonAccept.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonAccept.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAccept.Location = new System.Drawing.Point(11, 361);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(96, 24);
            this.buttonAccept.TabIndex = 1;
            this.buttonAccept.Text = "Accept";
            this.buttonAccept.UseVisualStyleBackColor = false;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // checkStartLine
            // 
            this.checkStartLine.BackColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.checkStartLine.Checked = false;
            this.checkStartLine.Location = new System.Drawing.Point(15, 75);
            this.checkStartLine.Name = "checkStartLine";
            this.checkStartLine.Size = new System.Drawing.Size(90, 17);
            this.checkStartLine.TabIndex = 3;
            this.checkStartLine.Text = "Start new line";
            this.checkStartLine.UseVisualStyleBackColor = true;
            // 
            // radioClosePoly
            // 
            this.radioClosePoly.AutoSize = true;
            this.radioClosePoly.Location = new System.Drawing.Point(15, 45);
            this.radioClosePoly.Name = "radioClosePoly";
            this.radioClosePoly.Size = new System.Drawing.Size(183, 17);
            this.radioClosePoly.TabIndex = 2;
            this.radioClosePoly.TabStop = true;
            this.radioClosePoly.Text = "Finish and Close Polygon (Key: C)";
            this.radioClosePoly.UseVisualStyleBackColor = true;
            // 
            // radioFinish
            // 
            this.radioFinish.AutoSize = true;
            this.radioFinish.Checked = true;
            this.radioFinish.Location = new System.Drawing.Point(15, 25);
            this.radioFinish.Name = "radioFinish";
            this.radioFinish.Size = new System.Drawing.Size(110, 17);
            this.radioFinish.TabIndex = 0;
            this.radioFinish.TabStop = true;
            this.radioFinish.Text = "Finish (Key: Enter)";
            this.radioFinish.UseVisualStyleBackColor = true;
            // 
            // groupLineStyle
            // 
            this.groupLineStyle.Controls.Add(this.labelRecents);
            this.groupLineStyle.Controls.Add(this.listboxRecentFeatures);
            this.groupLineStyle.Controls.Add(this.comboCode);
            this.groupLineStyle.Controls.Add(this.labelCode);
            this.groupLineStyle.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupLineStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupLineStyle.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.groupLineStyle.Location = new System.Drawing.Point(12, 12);
            this.groupLineStyle.Name = "groupLineStyle";
            this.groupLineStyle.Size = new System.Drawing.Size(208, 204);
            this.groupLineStyle.TabIndex = 3;
            this.groupLineStyle.TabStop = false;
            this.groupLineStyle.Text = "Line Style:";
            // 
            // labelRecents
            // 
            this.labelRecents.AutoSize = true;
            this.labelRecents.Location = new System.Drawing.Point(15, 55);
            this.labelRecents.Name = "labelRecents";
            this.labelRecents.Size = new System.Drawing.Size(50, 13);
            this.labelRecents.TabIndex = 3;
            this.labelRecents.Text = "Recents:";
            // 
            // listboxRecentFeatures
            // 
            this.listboxRecentFeatures.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.listboxRecentFeatures.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.listboxRecentFeatures.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.listboxRecentFeatures.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listboxRecentFeatures.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.listboxRecentFeatures.FormattingEnabled = true;
            this.listboxRecentFeatures.ItemHeight = 22;
            this.listboxRecentFeatures.Items.AddRange(new object[] {
            "Line1",
            "Line2",
            "Line3",
            "Line4",
            "Line5"});
            this.listboxRecentFeatures.Location = new System.Drawing.Point(14, 71);
            this.listboxRecentFeatures.Name = "listboxRecentFeatures";
            this.listboxRecentFeatures.Size = new System.Drawing.Size(183, 118);
            this.listboxRecentFeatures.TabIndex = 2;
            this.listboxRecentFeatures.SelectedIndexChanged += new System.EventHandler(this.listboxRecentFeatures_SelectedIndexChanged);
            // 
            // comboCode
            // 
            this.comboCode.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboCode.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboCode.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboCode.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboCode.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboCode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboCode.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.comboCode.FormattingEnabled = true;
            this.comboCode.Location = new System.Drawing.Point(56, 22);
            this.comboCode.Name = "comboCode";
            this.comboCode.Size = new System.Drawing.Size(141, 21);
            this.comboCode.TabIndex = 1;
            this.comboCode.SelectedIndexChanged += new System.EventHandler(this.comboCode_SelectedIndexChanged);
            this.comboCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboCode_KeyDown);
            this.comboCode.Leave += new System.EventHandler(this.comboCode_Leave);
            // 
            // labelCode
            // 
            this.labelCode.AutoSize = true;
            this.labelCode.Location = new System.Drawing.Point(15, 25);
            this.labelCode.Name = "labelCode";
            this.labelCode.Size = new System.Drawing.Size(35, 13);
            this.labelCode.TabIndex = 0;
            this.labelCode.Text = "Code:";
            // 
            // groupLineEnding
            // 
            this.groupLineEnding.Controls.Add(this.checkStartLine);
            this.groupLineEnding.Controls.Add(this.radioFinish);
            this.groupLineEnding.Controls.Add(this.radioClosePoly);
            this.groupLineEnding.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupLineEnding.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.groupLineEnding.Location = new System.Drawing.Point(11, 222);
            this.groupLineEnding.Name = "groupLineEnding";
            this.groupLineEnding.Size = new System.Drawing.Size(209, 100);
            this.groupLineEnding.TabIndex = 4;
            this.groupLineEnding.TabStop = false;
            this.groupLineEnding.Text = "Line Ending:";
            // 
            // buttonExitMode
            // 
            this.buttonExitMode.Location = new System.Drawing.Point(11, 328);
            this.buttonExitMode.Name = "buttonExitMode";
            this.buttonExitMode.Size = new System.Drawing.Size(208, 23);
            this.buttonExitMode.TabIndex = 5;
            this.buttonExitMode.Text = "Exit Mode";
            this.buttonExitMode.UseVisualStyleBackColor = true;
            this.buttonExitMode.Click += new System.EventHandler(this.buttonExitMode_Click);
            // 
            // FinalizeLineDialog
            // 
            this.AcceptButton = this.buttonAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(232, 397);
            this.Controls.Add(this.buttonExitMode);
            this.Controls.Add(this.groupLineEnding);
            this.Controls.Add(this.groupLineStyle);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.buttonCancel);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FinalizeLineDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Line Creation";
            this.groupLineStyle.ResumeLayout(false);
            this.groupLineStyle.PerformLayout();
            this.groupLineEnding.ResumeLayout(false);
            this.groupLineEnding.PerformLayout();
            this.ResumeLayout(false);
        }

        private BELRORO.Controls.BELMETOButton buttonCancel;
        private BELRORO.Controls.BELMETOButton buttonAccept;
        private System.Windows.Forms.RadioButton radioClosePoly;
        private System.Windows.Forms.RadioButton radioFinish;
        private BELRORO.Controls.BELMETOCheckBox checkStartLine;
        private System.Windows.Forms.GroupBox groupLineStyle;
        private BELRORO.Controls.BELMETOComboBox comboCode;
        private System.Windows.Forms.Label labelCode;
        private System.Windows.Forms.GroupBox groupLineEnding;
        private System.Windows.Forms.Label labelRecents;
        private BELRORO.Controls.BELMETOListBox listboxRecentFeatures;
        private BELRORO.Controls.BELMETOButton buttonExitMode;
    }
}
