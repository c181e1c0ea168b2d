namespace BELRORO.Modes
{
	partial class AddPointPanel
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
			this.groupPointOptions = new System.Windows.Forms.GroupBox();
			this.entrySectionSweep = new System.Windows.Forms.TextBox();
			this.LabelSectionLength = new System.Windows.Forms.Label();
			this.LabelSectionSweep = new System.Windows.Forms.Label();
			this.buttonExitMode = new BELRORO.Controls.BELMETOButton();
			this.listboxRecentCodes = new BELRORO.Controls.BELMETOListBox();
			this.LabelRecents = new System.Windows.Forms.Label();
			this.comboBoxCode = new BELRORO.Controls.BELMETOComboBox();
			this.LabelCode = new System.Windows.Forms.Label();
			this.entrySectionLength = new System.Windows.Forms.TextBox();
			this.groupPointOptions.SuspendLayout();
			this.SuspendLayout();
			this.groupPointOptions.Controls.Add(this.entrySectionLength);
			this.groupPointOptions.Controls.Add(this.entrySectionSweep);
			this.groupPointOptions.Controls.Add(this.LabelSectionLength);
			this.groupPointOptions.Controls.Add(this.LabelSectionSweep);
			this.groupPointOptions.Controls.Add(this.buttonExitMode);
			this.groupPointOptions.Controls.Add(this.listboxRecentCodes);
			this.groupPointOptions.Controls.Add(this.LabelRecents);
			this.groupPointOptions.Controls.Add(this.comboBoxCode);
			this.groupPointOptions.Controls.Add(this.LabelCode);
			this.groupPointOptions.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.groupPointOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupPointOptions.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
			this.groupPointOptions.Location = new System.Drawing.Point(0, 0);
			this.groupPointOptions.Name = "groupPointOptions";
			this.groupPointOptions.Size = new System.Drawing.Size(240, 284);
			this.groupPointOptions.TabIndex = 0;
			this.groupPointOptions.TabStop = false;
			this.groupPointOptions.Text = "Add Point Options:";
			this.entrySectionSweep.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
			this.entrySectionSweep.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.entrySectionSweep.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.entrySectionSweep.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
			this.entrySectionSweep.Location = new System.Drawing.Point(103, 187);
			this.entrySectionSweep.Name = "entrySectionSweep";
			this.entrySectionSweep.Size = new System.Drawing.Size(120, 20);
			this.entrySectionSweep.TabIndex = 8;
			this.entrySectionSweep.Leave += new System.EventHandler(this.entrySectionSweep_Leave);
			this.LabelSectionLength.AutoSize = true;
			this.LabelSectionLength.Location = new System.Drawing.Point(15, 220);
			this.LabelSectionLength.Name = "LabelSectionLength";
			this.LabelSectionLength.Size = new System.Drawing.Size(82, 13);
			this.LabelSectionLength.TabIndex = 7;
			this.LabelSectionLength.Text = "Section Length:";
			this.LabelSectionSweep.AutoSize = true;
			this.LabelSectionSweep.Location = new System.Drawing.Point(15, 190);
			this.LabelSectionSweep.Name = "LabelSectionSweep";
			this.LabelSectionSweep.Size = new System.Drawing.Size(82, 13);
			this.LabelSectionSweep.TabIndex = 6;
			this.LabelSectionSweep.Text = "Section Sweep:";
			this.buttonExitMode.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonExitMode.Location = new System.Drawing.Point(123, 245);
			this.buttonExitMode.Name = "buttonExitMode";
			this.buttonExitMode.Size = new System.Drawing.Size(100, 23);
			this.buttonExitMode.TabIndex = 5;
			this.buttonExitMode.Text = "Exit Mode";
			this.buttonExitMode.UseVisualStyleBackColor = true;
			this.buttonExitMode.Click += new System.EventHandler(this.buttonExitMode_Click);
			this.listboxRecentCodes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.listboxRecentCodes.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
			this.listboxRecentCodes.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.listboxRecentCodes.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.listboxRecentCodes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.listboxRecentCodes.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
			this.listboxRecentCodes.FormattingEnabled = true;
			this.listboxRecentCodes.ItemHeight = 22;
			this.listboxRecentCodes.Items.AddRange(new object[] {
            "Item1",
            "Item2",
            "Item3",
            "Item4",
            "Item5"});
			this.listboxRecentCodes.Location = new System.Drawing.Point(18, 65);
			this.listboxRecentCodes.Name = "listboxRecentCodes";
			this.listboxRecentCodes.Size = new System.Drawing.Size(205, 118);
			this.listboxRecentCodes.TabIndex = 3;
			this.listboxRecentCodes.SelectedIndexChanged += new System.EventHandler(this.listboxRecentCodes_SelectedIndexChanged);
			this.LabelRecents.AutoSize = true;
			this.LabelRecents.Location = new System.Drawing.Point(15, 49);
			this.LabelRecents.Name = "LabelRecents";
			this.LabelRecents.Size = new System.Drawing.Size(50, 13);
			this.LabelRecents.TabIndex = 2;
			this.LabelRecents.Text = "Recents:";
			this.comboBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
			this.comboBoxCode.Size = new System.Drawing.Size(167, 21);
			this.comboBoxCode.TabIndex = 1;
			this.comboBoxCode.SelectedIndexChanged += new System.EventHandler(this.comboBoxCode_SelectedIndexChanged);
			this.comboBoxCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxCode_KeyDown);
			this.comboBoxCode.Leave += new System.EventHandler(this.comboBoxCode_Leave);
			this.LabelCode.AutoSize = true;
			this.LabelCode.Location = new System.Drawing.Point(15, 20);
			this.LabelCode.Name = "LabelCode";
			this.LabelCode.Size = new System.Drawing.Size(35, 13);
			this.LabelCode.TabIndex = 0;
			this.LabelCode.Text = "Code:";
			this.entrySectionLength.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
			this.entrySectionLength.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.entrySectionLength.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.entrySectionLength.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
			this.entrySectionLength.Location = new System.Drawing.Point(103, 217);
			this.entrySectionLength.Name = "entrySectionLength";
			this.entrySectionLength.Size = new System.Drawing.Size(120, 20);
			this.entrySectionLength.TabIndex = 9;
			this.entrySectionLength.Leave += new System.EventHandler(this.entrySectionLength_Leave);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
			this.Controls.Add(this.groupPointOptions);
			this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.Name = "AddPointPanel";
			this.Size = new System.Drawing.Size(240, 284);
			this.groupPointOptions.ResumeLayout(false);
			this.groupPointOptions.PerformLayout();
			this.ResumeLayout(false);
		}

		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				System.Windows.Forms.CreateParams baseParms = base.CreateParams;
				baseParms.ExStyle |= 0x02000000;   // WS_EX_COMPOSITED
				return baseParms;
			}
		}

		private System.Windows.Forms.GroupBox groupPointOptions;
		private System.Windows.Forms.Label LabelCode;
		private BELRORO.Controls.BELMETOComboBox comboBoxCode;
		private System.Windows.Forms.Label LabelRecents;
		private BELRORO.Controls.BELMETOListBox listboxRecentCodes;
		private BELRORO.Controls.BELMETOButton buttonExitMode;
		private System.Windows.Forms.Label LabelSectionLength;
		private System.Windows.Forms.Label LabelSectionSweep;
		private System.Windows.Forms.TextBox entrySectionSweep;
		private System.Windows.Forms.TextBox entrySectionLength;
	}
}
