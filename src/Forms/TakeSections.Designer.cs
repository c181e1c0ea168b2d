namespace BELRORO.Forms
{
    partial class TakeSections
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.groupString = new System.Windows.Forms.GroupBox();
            this.listBoxString = new BELRORO.Controls.BELMETOListBox();
            this.groupChainages = new System.Windows.Forms.GroupBox();
            this.comboIntervalType = new BELRORO.Controls.BELMETOComboBox();
            this.buttonAutoPopulate = new BELRORO.Controls.BELMETOButton();
            this.buttonAddRange = new BELRORO.Controls.BELMETOButton();
            this.buttonRemoveChainage = new BELRORO.Controls.BELMETOButton();
            this.buttonChExit = new BELRORO.Controls.BELMETOButton();
            this.buttonChAdd = new BELRORO.Controls.BELMETOButton();
            this.entryAddCh = new System.Windows.Forms.TextBox();
            this.buttonAddChainage = new BELRORO.Controls.BELMETOButton();
            this.buttonClearChainage = new BELRORO.Controls.BELMETOButton();
            this.listBoxCh = new BELRORO.Controls.BELMETOListBox();
            this.entryChEnd = new System.Windows.Forms.TextBox();
            this.entryChInterval = new System.Windows.Forms.TextBox();
            this.entryChStart = new System.Windows.Forms.TextBox();
            this.labelEnd = new System.Windows.Forms.Label();
            this.labelInterval = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.groupOffsets = new System.Windows.Forms.GroupBox();
            this.entrySweepDistance = new System.Windows.Forms.TextBox();
            this.labelSweepDistance = new System.Windows.Forms.Label();
            this.entryOffMaximum = new System.Windows.Forms.TextBox();
            this.entryOffMinimum = new System.Windows.Forms.TextBox();
            this.labelMax = new System.Windows.Forms.Label();
            this.labelMin = new System.Windows.Forms.Label();
            this.buttonOk = new BELRORO.Controls.BELMETOButton();
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOpenChainages = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSaveChainages = new System.Windows.Forms.ToolStripMenuItem();
            this.groupString.SuspendLayout();
            this.groupChainages.SuspendLayout();
            this.groupOffsets.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupString
            // 
            this.groupString.Controls.Add(this.listBoxString);
            this.groupString.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupString.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupString.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupString.Location = new System.Drawing.Point(12, 36);
            this.groupString.Name = "groupString";
            this.groupString.Size = new System.Drawing.Size(200, 469);
            this.groupString.TabIndex = 0;
            this.groupString.TabStop = false;
            this.groupString.Text = "String:";
            // 
            // listBoxString
            // 
            this.listBoxString.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxString.BackColor = System.Drawing.Color.FromArgb(96, 96, 96);
            this.listBoxString.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxString.FormattingEnabled = true;
            this.listBoxString.ItemHeight = 22;
            this.listBoxString.Location = new System.Drawing.Point(15, 17);
            this.listBoxString.Name = "listBoxString";
            this.listBoxString.Size = new System.Drawing.Size(170, 439);
            this.listBoxString.TabIndex = 0;
            this.listBoxString.SelectedIndexChanged += new System.EventHandler(this.listBoxString_SelectedIndexChanged);
            // 
            // groupChainages
            // 
            this.groupChainages.Controls.Add(this.comboIntervalType);
            this.groupChainages.Controls.Add(this.buttonAutoPopulate);
            this.groupChainages.Controls.Add(this.buttonAddRange);
            this.groupChainages.Controls.Add(this.buttonRemoveChainage);
            this.groupChainages.Controls.Add(this.buttonChExit);
            this.groupChainages.Controls.Add(this.buttonChAdd);
            this.groupChainages.Controls.Add(this.entryAddCh);
            this.groupChainages.Controls.Add(this.buttonAddChainage);
            this.groupChainages.Controls.Add(this.buttonClearChainage);
            this.groupChainages.Controls.Add(this.listBoxCh);
            this.groupChainages.Controls.Add(this.entryChEnd);
            this.groupChainages.Controls.Add(this.entryChInterval);
            this.groupChainages.Controls.Add(this.entryChStart);
            this.groupChainages.Controls.Add(this.labelEnd);
            this.groupChainages.Controls.Add(this.labelInterval);
            this.groupChainages.Controls.Add(this.labelStart);
            this.groupChainages.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupChainages.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupChainages.Location = new System.Drawing.Point(218, 36);
            this.groupChainages.Name = "groupChainages";
            this.groupChainages.Size = new System.Drawing.Size(300, 364);
            this.groupChainages.TabIndex = 1;
            this.groupChainages.TabStop = false;
            this.groupChainages.Text = "Chainages:";
            // 
            // comboIntervalType
            // 
            this.comboIntervalType.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboIntervalType.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboIntervalType.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboIntervalType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboIntervalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboIntervalType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboIntervalType.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboIntervalType.FormattingEnabled = true;
            this.comboIntervalType.Location = new System.Drawing.Point(18, 138);
            this.comboIntervalType.Name = "comboIntervalType";
            this.comboIntervalType.Size = new System.Drawing.Size(132, 21);
            this.comboIntervalType.TabIndex = 16;
            // 
            // buttonAutoPopulate
            // 
            this.buttonAutoPopulate.Enabled = false;
            this.buttonAutoPopulate.Location = new System.Drawing.Point(18, 20);
            this.buttonAutoPopulate.Name = "buttonAutoPopulate";
            this.buttonAutoPopulate.Size = new System.Drawing.Size(132, 23);
            this.buttonAutoPopulate.TabIndex = 15;
            this.buttonAutoPopulate.Text = "Auto Chainages";
            this.buttonAutoPopulate.UseVisualStyleBackColor = true;
            this.buttonAutoPopulate.Visible = false;
            this.buttonAutoPopulate.Click += new System.EventHandler(this.buttonAutoPopulate_Click);
            // 
            // buttonAddRange
            // 
            this.buttonAddRange.Location = new System.Drawing.Point(18, 164);
            this.buttonAddRange.Name = "buttonAddRange";
            this.buttonAddRange.Size = new System.Drawing.Size(132, 23);
            this.buttonAddRange.TabIndex = 13;
            this.buttonAddRange.Text = "Add Range";
            this.buttonAddRange.UseVisualStyleBackColor = true;
            this.buttonAddRange.Click += new System.EventHandler(this.buttonAddRange_Click);
            // 
            // buttonRemoveChainage
            // 
            this.buttonRemoveChainage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRemoveChainage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonRemoveChainage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRemoveChainage.Location = new System.Drawing.Point(18, 329);
            this.buttonRemoveChainage.Name = "buttonRemoveChainage";
            this.buttonRemoveChainage.Size = new System.Drawing.Size(132, 23);
            this.buttonRemoveChainage.TabIndex = 12;
            this.buttonRemoveChainage.Text = "Remove Chainage";
            this.buttonRemoveChainage.UseVisualStyleBackColor = false;
            this.buttonRemoveChainage.Click += new System.EventHandler(this.buttonRemoveChainage_Click);
            // 
            // buttonChExit
            // 
            this.buttonChExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonChExit.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonChExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonChExit.Location = new System.Drawing.Point(90, 300);
            this.buttonChExit.Name = "buttonChExit";
            this.buttonChExit.Size = new System.Drawing.Size(60, 23);
            this.buttonChExit.TabIndex = 11;
            this.buttonChExit.Text = "Exit";
            this.buttonChExit.UseVisualStyleBackColor = false;
            this.buttonChExit.Visible = false;
            this.buttonChExit.Click += new System.EventHandler(this.buttonChExit_Click);
            // 
            // buttonChAdd
            // 
            this.buttonChAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonChAdd.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonChAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonChAdd.Location = new System.Drawing.Point(18, 300);
            this.buttonChAdd.Name = "buttonChAdd";
            this.buttonChAdd.Size = new System.Drawing.Size(60, 23);
            this.buttonChAdd.TabIndex = 10;
            this.buttonChAdd.Text = "Add";
            this.buttonChAdd.UseVisualStyleBackColor = false;
            this.buttonChAdd.Visible = false;
            this.buttonChAdd.Click += new System.EventHandler(this.buttonChAdd_Click);
            // 
            // entryAddCh
            // 
            this.entryAddCh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.entryAddCh.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryAddCh.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryAddCh.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryAddCh.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryAddCh.Location = new System.Drawing.Point(18, 274);
            this.entryAddCh.Name = "entryAddCh";
            this.entryAddCh.Size = new System.Drawing.Size(132, 20);
            this.entryAddCh.TabIndex = 9;
            this.entryAddCh.Visible = false;
            this.entryAddCh.Leave += new System.EventHandler(this.entryAddCh_Leave);
            // 
            // buttonAddChainage
            // 
            this.buttonAddChainage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAddChainage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonAddChainage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAddChainage.Location = new System.Drawing.Point(18, 245);
            this.buttonAddChainage.Name = "buttonAddChainage";
            this.buttonAddChainage.Size = new System.Drawing.Size(132, 23);
            this.buttonAddChainage.TabIndex = 8;
            this.buttonAddChainage.Text = "Add Chainage";
            this.buttonAddChainage.UseVisualStyleBackColor = false;
            this.buttonAddChainage.Click += new System.EventHandler(this.buttonAddChainage_Click);
            // 
            // buttonClearChainage
            // 
            this.buttonClearChainage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonClearChainage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonClearChainage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonClearChainage.Location = new System.Drawing.Point(18, 216);
            this.buttonClearChainage.Name = "buttonClearChainage";
            this.buttonClearChainage.Size = new System.Drawing.Size(132, 23);
            this.buttonClearChainage.TabIndex = 7;
            this.buttonClearChainage.Text = "Clear Chainages";
            this.buttonClearChainage.UseVisualStyleBackColor = false;
            this.buttonClearChainage.Click += new System.EventHandler(this.buttonClearChainage_Click);
            // 
            // listBoxCh
            // 
            this.listBoxCh.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxCh.BackColor = System.Drawing.Color.FromArgb(96, 96, 96);
            this.listBoxCh.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxCh.FormattingEnabled = true;
            this.listBoxCh.ItemHeight = 22;
            this.listBoxCh.Location = new System.Drawing.Point(165, 17);
            this.listBoxCh.Name = "listBoxCh";
            this.listBoxCh.Size = new System.Drawing.Size(120, 335);
            this.listBoxCh.TabIndex = 6;
            // 
            // entryChEnd
            // 
            this.entryChEnd.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryChEnd.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChEnd.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChEnd.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryChEnd.Location = new System.Drawing.Point(60, 112);
            this.entryChEnd.Name = "entryChEnd";
            this.entryChEnd.Size = new System.Drawing.Size(90, 20);
            this.entryChEnd.TabIndex = 5;
            this.entryChEnd.Leave += new System.EventHandler(this.entryChEnd_Leave);
            // 
            // entryChInterval
            // 
            this.entryChInterval.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryChInterval.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChInterval.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChInterval.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryChInterval.Location = new System.Drawing.Point(60, 82);
            this.entryChInterval.Name = "entryChInterval";
            this.entryChInterval.Size = new System.Drawing.Size(90, 20);
            this.entryChInterval.TabIndex = 4;
            this.entryChInterval.Leave += new System.EventHandler(this.entryChInterval_Leave);
            // 
            // entryChStart
            // 
            this.entryChStart.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryChStart.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChStart.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChStart.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryChStart.Location = new System.Drawing.Point(60, 52);
            this.entryChStart.Name = "entryChStart";
            this.entryChStart.Size = new System.Drawing.Size(90, 20);
            this.entryChStart.TabIndex = 3;
            this.entryChStart.Leave += new System.EventHandler(this.entryChStart_Leave);
            // 
            // labelEnd
            // 
            this.labelEnd.AutoSize = true;
            this.labelEnd.Location = new System.Drawing.Point(15, 115);
            this.labelEnd.Name = "labelEnd";
            this.labelEnd.Size = new System.Drawing.Size(29, 13);
            this.labelEnd.TabIndex = 2;
            this.labelEnd.Text = "End:";
            // 
            // labelInterval
            // 
            this.labelInterval.AutoSize = true;
            this.labelInterval.Location = new System.Drawing.Point(15, 85);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(45, 13);
            this.labelInterval.TabIndex = 1;
            this.labelInterval.Text = "Interval:";
            // 
            // labelStart
            // 
            this.labelStart.AutoSize = true;
            this.labelStart.Location = new System.Drawing.Point(15, 55);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(32, 13);
            this.labelStart.TabIndex = 0;
            this.labelStart.Text = "Start:";
            // 
            // groupOffsets
            // 
            this.groupOffsets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOffsets.Controls.Add(this.entrySweepDistance);
            this.groupOffsets.Controls.Add(this.labelSweepDistance);
            this.groupOffsets.Controls.Add(this.entryOffMaximum);
            this.groupOffsets.Controls.Add(this.entryOffMinimum);
            this.groupOffsets.Controls.Add(this.labelMax);
            this.groupOffsets.Controls.Add(this.labelMin);
            this.groupOffsets.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupOffsets.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupOffsets.Location = new System.Drawing.Point(218, 406);
            this.groupOffsets.Name = "groupOffsets";
            this.groupOffsets.Size = new System.Drawing.Size(300, 99);
            this.groupOffsets.TabIndex = 2;
            this.groupOffsets.TabStop = false;
            this.groupOffsets.Text = "Offsets:";
            // 
            // entrySweepDistance
            // 
            this.entrySweepDistance.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entrySweepDistance.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySweepDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySweepDistance.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entrySweepDistance.Location = new System.Drawing.Point(120, 68);
            this.entrySweepDistance.Name = "entrySweepDistance";
            this.entrySweepDistance.Size = new System.Drawing.Size(82, 20);
            this.entrySweepDistance.TabIndex = 5;
            this.entrySweepDistance.Text = "0.2";
            this.entrySweepDistance.Leave += new System.EventHandler(this.entrySweepDistance_Leave);
            // 
            // labelSweepDistance
            // 
            this.labelSweepDistance.AutoSize = true;
            this.labelSweepDistance.Location = new System.Drawing.Point(15, 70);
            this.labelSweepDistance.Name = "labelSweepDistance";
            this.labelSweepDistance.Size = new System.Drawing.Size(88, 13);
            this.labelSweepDistance.TabIndex = 4;
            this.labelSweepDistance.Text = "Sweep Distance:";
            // 
            // entryOffMaximum
            // 
            this.entryOffMaximum.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryOffMaximum.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryOffMaximum.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryOffMaximum.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryOffMaximum.Location = new System.Drawing.Point(120, 42);
            this.entryOffMaximum.Name = "entryOffMaximum";
            this.entryOffMaximum.Size = new System.Drawing.Size(82, 20);
            this.entryOffMaximum.TabIndex = 3;
            this.entryOffMaximum.Leave += new System.EventHandler(this.entryOffMaximum_Leave);
            // 
            // entryOffMinimum
            // 
            this.entryOffMinimum.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryOffMinimum.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryOffMinimum.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryOffMinimum.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryOffMinimum.Location = new System.Drawing.Point(120, 17);
            this.entryOffMinimum.Name = "entryOffMinimum";
            this.entryOffMinimum.Size = new System.Drawing.Size(82, 20);
            this.entryOffMinimum.TabIndex = 2;
            this.entryOffMinimum.Leave += new System.EventHandler(this.entryOffMinimum_Leave);
            // 
            // labelMax
            // 
            this.labelMax.AutoSize = true;
            this.labelMax.Location = new System.Drawing.Point(15, 45);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(54, 13);
            this.labelMax.TabIndex = 1;
            this.labelMax.Text = "Maximum:";
            // 
            // labelMin
            // 
            this.labelMin.AutoSize = true;
            this.labelMin.Location = new System.Drawing.Point(15, 20);
            this.labelMin.Name = "labelMin";
            this.labelMin.Size = new System.Drawing.Size(51, 13);
            this.labelMin.TabIndex = 0;
            this.labelMin.Text = "Minimum:";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.Location = new System.Drawing.Point(362, 515);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(443, 515);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.menuStrip1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.menuStrip1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.menuStrip1.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(532, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // MenuFile
            // 
            this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuOpenChainages,
            this.MenuSaveChainages});
            this.MenuFile.Name = "MenuFile";
            this.MenuFile.Size = new System.Drawing.Size(37, 20);
            this.MenuFile.Text = "File";
            // 
            // MenuOpenChainages
            // 
            this.MenuOpenChainages.Name = "MenuOpenChainages";
            this.MenuOpenChainages.Size = new System.Drawing.Size(166, 22);
            this.MenuOpenChainages.Text = "Open Chainages";
            this.MenuOpenChainages.Click += new System.EventHandler(this.MenuImportChainage_Click);
            // 
            // MenuSaveChainages
            // 
            this.MenuSaveChainages.Name = "MenuSaveChainages";
            this.MenuSaveChainages.Size = new System.Drawing.Size(166, 22);
            this.MenuSaveChainages.Text = "Export Chainages";
            this.MenuSaveChainages.Click += new System.EventHandler(this.MenuExportChainage_Click);
            // 
            // TakeSections
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(532, 550);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupOffsets);
            this.Controls.Add(this.groupChainages);
            this.Controls.Add(this.groupString);
            this.Controls.Add(this.menuStrip1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TakeSections";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Take Sections From Point Cloud";
            this.groupString.ResumeLayout(false);
            this.groupChainages.ResumeLayout(false);
            this.groupChainages.PerformLayout();
            this.groupOffsets.ResumeLayout(false);
            this.groupOffsets.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupString;
        private System.Windows.Forms.GroupBox groupChainages;
        private System.Windows.Forms.GroupBox groupOffsets;
        private BELRORO.Controls.BELMETOButton buttonOk;
        private BELRORO.Controls.BELMETOButton buttonCancel;
        private BELRORO.Controls.BELMETOListBox listBoxString;
        private System.Windows.Forms.TextBox entryOffMaximum;
        private System.Windows.Forms.TextBox entryOffMinimum;
        private System.Windows.Forms.Label labelMax;
        private System.Windows.Forms.Label labelMin;
        private System.Windows.Forms.TextBox entryChEnd;
        private System.Windows.Forms.TextBox entryChInterval;
        private System.Windows.Forms.TextBox entryChStart;
        private System.Windows.Forms.Label labelEnd;
        private System.Windows.Forms.Label labelInterval;
        private System.Windows.Forms.Label labelStart;
        private BELRORO.Controls.BELMETOButton buttonAddChainage;
        private BELRORO.Controls.BELMETOButton buttonClearChainage;
        private BELRORO.Controls.BELMETOListBox listBoxCh;
        private BELRORO.Controls.BELMETOButton buttonRemoveChainage;
        private BELRORO.Controls.BELMETOButton buttonChExit;
        private BELRORO.Controls.BELMETOButton buttonChAdd;
        private System.Windows.Forms.TextBox entryAddCh;
        private System.Windows.Forms.TextBox entrySweepDistance;
        private System.Windows.Forms.Label labelSweepDistance;
        private BELRORO.Controls.BELMETOButton buttonAddRange;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MenuFile;
        private System.Windows.Forms.ToolStripMenuItem MenuOpenChainages;
        private System.Windows.Forms.ToolStripMenuItem MenuSaveChainages;
        private BELRORO.Controls.BELMETOButton buttonAutoPopulate;
        private BELRORO.Controls.BELMETOComboBox comboIntervalType;
    }
}
