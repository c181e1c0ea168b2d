namespace BELRORO.Forms.Settings
{
    partial class Settings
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlMain = new BELRORO.Controls.BELMETOWizardTabControl();
            this.applicationGeneralPage = new System.Windows.Forms.TabPage();
            this.displayGeneralPage = new System.Windows.Forms.TabPage();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.alignmentSizeNum = new System.Windows.Forms.NumericUpDown();
            this.alignmentColourPictureBox = new System.Windows.Forms.PictureBox();
            this.alignmentSizeTrackBar = new System.Windows.Forms.TrackBar();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.fgNonContTriColourPictureBox = new System.Windows.Forms.PictureBox();
            this.fgContTriColourPictureBox = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.liveSectionBackgroundColourPictureBox = new System.Windows.Forms.PictureBox();
            this.label28 = new System.Windows.Forms.Label();
            this.modelBackgroundColourPictureBox = new System.Windows.Forms.PictureBox();
            this.label26 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.liveSectionPointSizeNum = new System.Windows.Forms.NumericUpDown();
            this.liveSectionPointColourPictureBox = new System.Windows.Forms.PictureBox();
            this.liveSectionPointSizeTrackBar = new System.Windows.Forms.TrackBar();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.highlightedPointColourPictureBox = new System.Windows.Forms.PictureBox();
            this.highlightedPointSizeTrackBar = new System.Windows.Forms.TrackBar();
            this.highlightedPointSizeNum = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.selectedPointColourPictureBox = new System.Windows.Forms.PictureBox();
            this.selectedPointSizeNum = new System.Windows.Forms.NumericUpDown();
            this.selectedPointSizeTrackBar = new System.Windows.Forms.TrackBar();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.bgSizeTrackBar = new System.Windows.Forms.TrackBar();
            this.bgPointSizeNum = new System.Windows.Forms.NumericUpDown();
            this.groupIntensity = new System.Windows.Forms.GroupBox();
            this.pointSizeTrackBar = new System.Windows.Forms.TrackBar();
            this.pointColourPictureBox = new System.Windows.Forms.PictureBox();
            this.pointSizeNum = new System.Windows.Forms.NumericUpDown();
            this.gridGeneralPage = new System.Windows.Forms.TabPage();
            this.controlModePage = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dtChainageStepSizeNum = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.dtHzStartNum = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.dtVertStartNum = new System.Windows.Forms.NumericUpDown();
            this.treeViewPages = new BELRORO.Controls.BELMETOTreeView();
            this.buttonReset = new BELRORO.Controls.BELMETOButton();
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.buttonOk = new BELRORO.Controls.BELMETOButton();
            this.tabControlMain.SuspendLayout();
            this.displayGeneralPage.SuspendLayout();
            this.groupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alignmentSizeNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alignmentColourPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alignmentSizeTrackBar)).BeginInit();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgNonContTriColourPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgContTriColourPictureBox)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.liveSectionBackgroundColourPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelBackgroundColourPictureBox)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.liveSectionPointSizeNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liveSectionPointColourPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liveSectionPointSizeTrackBar)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.highlightedPointColourPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightedPointSizeTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightedPointSizeNum)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedPointColourPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedPointSizeNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedPointSizeTrackBar)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bgSizeTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bgPointSizeNum)).BeginInit();
            this.groupIntensity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pointSizeTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointColourPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointSizeNum)).BeginInit();
            this.controlModePage.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtChainageStepSizeNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtHzStartNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtVertStartNum)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlMain.Controls.Add(this.applicationGeneralPage);
            this.tabControlMain.Controls.Add(this.displayGeneralPage);
            this.tabControlMain.Controls.Add(this.gridGeneralPage);
            this.tabControlMain.Controls.Add(this.controlModePage);
            this.tabControlMain.Location = new System.Drawing.Point(224, 12);
            this.tabControlMain.Multiline = true;
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(567, 448);
            this.tabControlMain.TabIndex = 14;
            this.tabControlMain.Tag = "1";
            // 
            // applicationGeneralPage
            // 
            this.applicationGeneralPage.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.applicationGeneralPage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.applicationGeneralPage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.applicationGeneralPage.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.applicationGeneralPage.Location = new System.Drawing.Point(4, 22);
            this.applicationGeneralPage.Name = "applicationGeneralPage";
            this.applicationGeneralPage.Padding = new System.Windows.Forms.Padding(3);
            this.applicationGeneralPage.Size = new System.Drawing.Size(559, 422);
            this.applicationGeneralPage.TabIndex = 17;
            this.applicationGeneralPage.Tag = "";
            this.applicationGeneralPage.Text = "General";
            // 
            // displayGeneralPage
            // 
            this.displayGeneralPage.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.displayGeneralPage.Controls.Add(this.groupBox11);
            this.displayGeneralPage.Controls.Add(this.groupBox10);
            this.displayGeneralPage.Controls.Add(this.groupBox5);
            this.displayGeneralPage.Controls.Add(this.groupBox4);
            this.displayGeneralPage.Controls.Add(this.groupBox3);
            this.displayGeneralPage.Controls.Add(this.groupBox2);
            this.displayGeneralPage.Controls.Add(this.groupBox1);
            this.displayGeneralPage.Controls.Add(this.groupIntensity);
            this.displayGeneralPage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.displayGeneralPage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.displayGeneralPage.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.displayGeneralPage.Location = new System.Drawing.Point(4, 22);
            this.displayGeneralPage.Name = "displayGeneralPage";
            this.displayGeneralPage.Padding = new System.Windows.Forms.Padding(3);
            this.displayGeneralPage.Size = new System.Drawing.Size(559, 422);
            this.displayGeneralPage.TabIndex = 19;
            this.displayGeneralPage.Tag = "2";
            this.displayGeneralPage.Text = "General";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.alignmentSizeNum);
            this.groupBox11.Controls.Add(this.alignmentColourPictureBox);
            this.groupBox11.Controls.Add(this.alignmentSizeTrackBar);
            this.groupBox11.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox11.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox11.Location = new System.Drawing.Point(285, 170);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(257, 76);
            this.groupBox11.TabIndex = 142;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Alignment";
            // 
            // alignmentSizeNum
            // 
            this.alignmentSizeNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.alignmentSizeNum.Location = new System.Drawing.Point(139, 32);
            this.alignmentSizeNum.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.alignmentSizeNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.alignmentSizeNum.Name = "alignmentSizeNum";
            this.alignmentSizeNum.Size = new System.Drawing.Size(35, 16);
            this.alignmentSizeNum.TabIndex = 136;
            this.alignmentSizeNum.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.alignmentSizeNum.ValueChanged += new System.EventHandler(this.NumericControl_ValueChanged);
            // 
            // alignmentColourPictureBox
            // 
            this.alignmentColourPictureBox.BackColor = System.Drawing.Color.Black;
            this.alignmentColourPictureBox.Location = new System.Drawing.Point(189, 28);
            this.alignmentColourPictureBox.Name = "alignmentColourPictureBox";
            this.alignmentColourPictureBox.Size = new System.Drawing.Size(38, 23);
            this.alignmentColourPictureBox.TabIndex = 138;
            this.alignmentColourPictureBox.TabStop = false;
            this.alignmentColourPictureBox.Click += new System.EventHandler(this.colourPictureBox_Click);
            // 
            // alignmentSizeTrackBar
            // 
            this.alignmentSizeTrackBar.LargeChange = 1;
            this.alignmentSizeTrackBar.Location = new System.Drawing.Point(15, 25);
            this.alignmentSizeTrackBar.Minimum = 1;
            this.alignmentSizeTrackBar.Name = "alignmentSizeTrackBar";
            this.alignmentSizeTrackBar.Size = new System.Drawing.Size(114, 45);
            this.alignmentSizeTrackBar.TabIndex = 137;
            this.alignmentSizeTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.alignmentSizeTrackBar.Value = 2;
            this.alignmentSizeTrackBar.Scroll += new System.EventHandler(this.TrackBarControl_ValueChanged);
            this.alignmentSizeTrackBar.ValueChanged += new System.EventHandler(this.TrackBarControl_ValueChanged);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.fgNonContTriColourPictureBox);
            this.groupBox10.Controls.Add(this.fgContTriColourPictureBox);
            this.groupBox10.Controls.Add(this.label4);
            this.groupBox10.Controls.Add(this.label5);
            this.groupBox10.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox10.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox10.Location = new System.Drawing.Point(285, 6);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(257, 76);
            this.groupBox10.TabIndex = 130;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Foreground Model Triangles";
            // 
            // fgNonContTriColourPictureBox
            // 
            this.fgNonContTriColourPictureBox.BackColor = System.Drawing.Color.White;
            this.fgNonContTriColourPictureBox.Location = new System.Drawing.Point(189, 47);
            this.fgNonContTriColourPictureBox.Name = "fgNonContTriColourPictureBox";
            this.fgNonContTriColourPictureBox.Size = new System.Drawing.Size(38, 23);
            this.fgNonContTriColourPictureBox.TabIndex = 144;
            this.fgNonContTriColourPictureBox.TabStop = false;
            this.fgNonContTriColourPictureBox.Click += new System.EventHandler(this.colourPictureBox_Click);
            // 
            // fgContTriColourPictureBox
            // 
            this.fgContTriColourPictureBox.BackColor = System.Drawing.Color.White;
            this.fgContTriColourPictureBox.Location = new System.Drawing.Point(189, 19);
            this.fgContTriColourPictureBox.Name = "fgContTriColourPictureBox";
            this.fgContTriColourPictureBox.Size = new System.Drawing.Size(38, 23);
            this.fgContTriColourPictureBox.TabIndex = 142;
            this.fgContTriColourPictureBox.TabStop = false;
            this.fgContTriColourPictureBox.Click += new System.EventHandler(this.colourPictureBox_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label4.Location = new System.Drawing.Point(23, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(161, 13);
            this.label4.TabIndex = 145;
            this.label4.Text = "Non-Contourable Triangle Colour";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label5.Location = new System.Drawing.Point(42, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(138, 13);
            this.label5.TabIndex = 143;
            this.label5.Text = "Contourable Triangle Colour";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.liveSectionBackgroundColourPictureBox);
            this.groupBox5.Controls.Add(this.label28);
            this.groupBox5.Controls.Add(this.modelBackgroundColourPictureBox);
            this.groupBox5.Controls.Add(this.label26);
            this.groupBox5.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox5.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox5.Location = new System.Drawing.Point(285, 88);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(257, 76);
            this.groupBox5.TabIndex = 130;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Screen Colours";
            // 
            // liveSectionBackgroundColourPictureBox
            // 
            this.liveSectionBackgroundColourPictureBox.BackColor = System.Drawing.Color.White;
            this.liveSectionBackgroundColourPictureBox.Location = new System.Drawing.Point(189, 45);
            this.liveSectionBackgroundColourPictureBox.Name = "liveSectionBackgroundColourPictureBox";
            this.liveSectionBackgroundColourPictureBox.Size = new System.Drawing.Size(38, 23);
            this.liveSectionBackgroundColourPictureBox.TabIndex = 140;
            this.liveSectionBackgroundColourPictureBox.TabStop = false;
            this.liveSectionBackgroundColourPictureBox.Click += new System.EventHandler(this.colourPictureBox_Click);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label28.Location = new System.Drawing.Point(23, 50);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(136, 13);
            this.label28.TabIndex = 141;
            this.label28.Text = "Live Section Screen Colour";
            // 
            // modelBackgroundColourPictureBox
            // 
            this.modelBackgroundColourPictureBox.BackColor = System.Drawing.Color.White;
            this.modelBackgroundColourPictureBox.Location = new System.Drawing.Point(189, 17);
            this.modelBackgroundColourPictureBox.Name = "modelBackgroundColourPictureBox";
            this.modelBackgroundColourPictureBox.Size = new System.Drawing.Size(38, 23);
            this.modelBackgroundColourPictureBox.TabIndex = 138;
            this.modelBackgroundColourPictureBox.TabStop = false;
            this.modelBackgroundColourPictureBox.Click += new System.EventHandler(this.colourPictureBox_Click);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label26.Location = new System.Drawing.Point(42, 22);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(106, 13);
            this.label26.TabIndex = 139;
            this.label26.Text = "Model Screen Colour";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.liveSectionPointSizeNum);
            this.groupBox4.Controls.Add(this.liveSectionPointColourPictureBox);
            this.groupBox4.Controls.Add(this.liveSectionPointSizeTrackBar);
            this.groupBox4.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox4.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox4.Location = new System.Drawing.Point(6, 334);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(257, 76);
            this.groupBox4.TabIndex = 137;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Live Section Point";
            // 
            // liveSectionPointSizeNum
            // 
            this.liveSectionPointSizeNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.liveSectionPointSizeNum.Location = new System.Drawing.Point(147, 32);
            this.liveSectionPointSizeNum.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.liveSectionPointSizeNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.liveSectionPointSizeNum.Name = "liveSectionPointSizeNum";
            this.liveSectionPointSizeNum.Size = new System.Drawing.Size(35, 16);
            this.liveSectionPointSizeNum.TabIndex = 143;
            this.liveSectionPointSizeNum.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.liveSectionPointSizeNum.ValueChanged += new System.EventHandler(this.NumericControl_ValueChanged);
            // 
            // liveSectionPointColourPictureBox
            // 
            this.liveSectionPointColourPictureBox.BackColor = System.Drawing.Color.Black;
            this.liveSectionPointColourPictureBox.Location = new System.Drawing.Point(192, 28);
            this.liveSectionPointColourPictureBox.Name = "liveSectionPointColourPictureBox";
            this.liveSectionPointColourPictureBox.Size = new System.Drawing.Size(38, 23);
            this.liveSectionPointColourPictureBox.TabIndex = 141;
            this.liveSectionPointColourPictureBox.TabStop = false;
            this.liveSectionPointColourPictureBox.Click += new System.EventHandler(this.colourPictureBox_Click);
            // 
            // liveSectionPointSizeTrackBar
            // 
            this.liveSectionPointSizeTrackBar.LargeChange = 1;
            this.liveSectionPointSizeTrackBar.Location = new System.Drawing.Point(23, 25);
            this.liveSectionPointSizeTrackBar.Minimum = 1;
            this.liveSectionPointSizeTrackBar.Name = "liveSectionPointSizeTrackBar";
            this.liveSectionPointSizeTrackBar.Size = new System.Drawing.Size(114, 45);
            this.liveSectionPointSizeTrackBar.TabIndex = 143;
            this.liveSectionPointSizeTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.liveSectionPointSizeTrackBar.Value = 2;
            this.liveSectionPointSizeTrackBar.Scroll += new System.EventHandler(this.TrackBarControl_ValueChanged);
            this.liveSectionPointSizeTrackBar.ValueChanged += new System.EventHandler(this.TrackBarControl_ValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.highlightedPointColourPictureBox);
            this.groupBox3.Controls.Add(this.highlightedPointSizeTrackBar);
            this.groupBox3.Controls.Add(this.highlightedPointSizeNum);
            this.groupBox3.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox3.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox3.Location = new System.Drawing.Point(6, 252);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(257, 76);
            this.groupBox3.TabIndex = 136;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Highlighted Point";
            // 
            // highlightedPointColourPictureBox
            // 
            this.highlightedPointColourPictureBox.BackColor = System.Drawing.Color.Blue;
            this.highlightedPointColourPictureBox.Location = new System.Drawing.Point(192, 25);
            this.highlightedPointColourPictureBox.Name = "highlightedPointColourPictureBox";
            this.highlightedPointColourPictureBox.Size = new System.Drawing.Size(38, 23);
            this.highlightedPointColourPictureBox.TabIndex = 137;
            this.highlightedPointColourPictureBox.TabStop = false;
            this.highlightedPointColourPictureBox.Click += new System.EventHandler(this.colourPictureBox_Click);
            // 
            // highlightedPointSizeTrackBar
            // 
            this.highlightedPointSizeTrackBar.LargeChange = 1;
            this.highlightedPointSizeTrackBar.Location = new System.Drawing.Point(23, 23);
            this.highlightedPointSizeTrackBar.Minimum = 1;
            this.highlightedPointSizeTrackBar.Name = "highlightedPointSizeTrackBar";
            this.highlightedPointSizeTrackBar.Size = new System.Drawing.Size(114, 45);
            this.highlightedPointSizeTrackBar.TabIndex = 140;
            this.highlightedPointSizeTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.highlightedPointSizeTrackBar.Value = 2;
            this.highlightedPointSizeTrackBar.Scroll += new System.EventHandler(this.TrackBarControl_ValueChanged);
            this.highlightedPointSizeTrackBar.ValueChanged += new System.EventHandler(this.TrackBarControl_ValueChanged);
            // 
            // highlightedPointSizeNum
            // 
            this.highlightedPointSizeNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.highlightedPointSizeNum.Location = new System.Drawing.Point(147, 30);
            this.highlightedPointSizeNum.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.highlightedPointSizeNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.highlightedPointSizeNum.Name = "highlightedPointSizeNum";
            this.highlightedPointSizeNum.Size = new System.Drawing.Size(35, 16);
            this.highlightedPointSizeNum.TabIndex = 138;
            this.highlightedPointSizeNum.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.highlightedPointSizeNum.ValueChanged += new System.EventHandler(this.NumericControl_ValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.selectedPointColourPictureBox);
            this.groupBox2.Controls.Add(this.selectedPointSizeNum);
            this.groupBox2.Controls.Add(this.selectedPointSizeTrackBar);
            this.groupBox2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox2.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox2.Location = new System.Drawing.Point(6, 170);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(257, 76);
            this.groupBox2.TabIndex = 130;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Selected Point";
            // 
            // selectedPointColourPictureBox
            // 
            this.selectedPointColourPictureBox.BackColor = System.Drawing.Color.Fuchsia;
            this.selectedPointColourPictureBox.Location = new System.Drawing.Point(192, 28);
            this.selectedPointColourPictureBox.Name = "selectedPointColourPictureBox";
            this.selectedPointColourPictureBox.Size = new System.Drawing.Size(38, 23);
            this.selectedPointColourPictureBox.TabIndex = 132;
            this.selectedPointColourPictureBox.TabStop = false;
            this.selectedPointColourPictureBox.Click += new System.EventHandler(this.colourPictureBox_Click);
            // 
            // selectedPointSizeNum
            // 
            this.selectedPointSizeNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.selectedPointSizeNum.Location = new System.Drawing.Point(147, 32);
            this.selectedPointSizeNum.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.selectedPointSizeNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.selectedPointSizeNum.Name = "selectedPointSizeNum";
            this.selectedPointSizeNum.Size = new System.Drawing.Size(35, 16);
            this.selectedPointSizeNum.TabIndex = 133;
            this.selectedPointSizeNum.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.selectedPointSizeNum.ValueChanged += new System.EventHandler(this.NumericControl_ValueChanged);
            // 
            // selectedPointSizeTrackBar
            // 
            this.selectedPointSizeTrackBar.LargeChange = 1;
            this.selectedPointSizeTrackBar.Location = new System.Drawing.Point(23, 25);
            this.selectedPointSizeTrackBar.Minimum = 1;
            this.selectedPointSizeTrackBar.Name = "selectedPointSizeTrackBar";
            this.selectedPointSizeTrackBar.Size = new System.Drawing.Size(114, 45);
            this.selectedPointSizeTrackBar.TabIndex = 135;
            this.selectedPointSizeTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.selectedPointSizeTrackBar.Value = 2;
            this.selectedPointSizeTrackBar.Scroll += new System.EventHandler(this.TrackBarControl_ValueChanged);
            this.selectedPointSizeTrackBar.ValueChanged += new System.EventHandler(this.TrackBarControl_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bgSizeTrackBar);
            this.groupBox1.Controls.Add(this.bgPointSizeNum);
            this.groupBox1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox1.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox1.Location = new System.Drawing.Point(6, 88);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(257, 76);
            this.groupBox1.TabIndex = 130;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Background Model Point";
            // 
            // bgSizeTrackBar
            // 
            this.bgSizeTrackBar.LargeChange = 1;
            this.bgSizeTrackBar.Location = new System.Drawing.Point(23, 25);
            this.bgSizeTrackBar.Minimum = 1;
            this.bgSizeTrackBar.Name = "bgSizeTrackBar";
            this.bgSizeTrackBar.Size = new System.Drawing.Size(114, 45);
            this.bgSizeTrackBar.TabIndex = 146;
            this.bgSizeTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.bgSizeTrackBar.Value = 2;
            this.bgSizeTrackBar.Scroll += new System.EventHandler(this.TrackBarControl_ValueChanged);
            this.bgSizeTrackBar.ValueChanged += new System.EventHandler(this.TrackBarControl_ValueChanged);
            // 
            // bgPointSizeNum
            // 
            this.bgPointSizeNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.bgPointSizeNum.Location = new System.Drawing.Point(147, 33);
            this.bgPointSizeNum.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.bgPointSizeNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.bgPointSizeNum.Name = "bgPointSizeNum";
            this.bgPointSizeNum.Size = new System.Drawing.Size(35, 16);
            this.bgPointSizeNum.TabIndex = 145;
            this.bgPointSizeNum.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.bgPointSizeNum.ValueChanged += new System.EventHandler(this.NumericControl_ValueChanged);
            // 
            // groupIntensity
            // 
            this.groupIntensity.Controls.Add(this.pointSizeTrackBar);
            this.groupIntensity.Controls.Add(this.pointColourPictureBox);
            this.groupIntensity.Controls.Add(this.pointSizeNum);
            this.groupIntensity.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupIntensity.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupIntensity.Location = new System.Drawing.Point(6, 6);
            this.groupIntensity.Name = "groupIntensity";
            this.groupIntensity.Size = new System.Drawing.Size(257, 76);
            this.groupIntensity.TabIndex = 0;
            this.groupIntensity.TabStop = false;
            this.groupIntensity.Text = "Foreground Model Point";
            // 
            // pointSizeTrackBar
            // 
            this.pointSizeTrackBar.LargeChange = 1;
            this.pointSizeTrackBar.Location = new System.Drawing.Point(23, 25);
            this.pointSizeTrackBar.Minimum = 1;
            this.pointSizeTrackBar.Name = "pointSizeTrackBar";
            this.pointSizeTrackBar.Size = new System.Drawing.Size(114, 45);
            this.pointSizeTrackBar.TabIndex = 129;
            this.pointSizeTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.pointSizeTrackBar.Value = 2;
            this.pointSizeTrackBar.Scroll += new System.EventHandler(this.TrackBarControl_ValueChanged);
            this.pointSizeTrackBar.ValueChanged += new System.EventHandler(this.TrackBarControl_ValueChanged);
            // 
            // pointColourPictureBox
            // 
            this.pointColourPictureBox.BackColor = System.Drawing.Color.Black;
            this.pointColourPictureBox.Location = new System.Drawing.Point(192, 29);
            this.pointColourPictureBox.Name = "pointColourPictureBox";
            this.pointColourPictureBox.Size = new System.Drawing.Size(38, 23);
            this.pointColourPictureBox.TabIndex = 127;
            this.pointColourPictureBox.TabStop = false;
            this.pointColourPictureBox.Click += new System.EventHandler(this.colourPictureBox_Click);
            // 
            // pointSizeNum
            // 
            this.pointSizeNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pointSizeNum.Location = new System.Drawing.Point(147, 33);
            this.pointSizeNum.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.pointSizeNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pointSizeNum.Name = "pointSizeNum";
            this.pointSizeNum.Size = new System.Drawing.Size(35, 16);
            this.pointSizeNum.TabIndex = 128;
            this.pointSizeNum.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.pointSizeNum.ValueChanged += new System.EventHandler(this.NumericControl_ValueChanged);
            // 
            // gridGeneralPage
            // 
            this.gridGeneralPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.gridGeneralPage.Location = new System.Drawing.Point(4, 22);
            this.gridGeneralPage.Name = "gridGeneralPage";
            this.gridGeneralPage.Padding = new System.Windows.Forms.Padding(3);
            this.gridGeneralPage.Size = new System.Drawing.Size(559, 422);
            this.gridGeneralPage.TabIndex = 20;
            this.gridGeneralPage.Text = "General";
            // 
            // controlModePage
            // 
            this.controlModePage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.controlModePage.Controls.Add(this.groupBox9);
            this.controlModePage.Controls.Add(this.groupBox8);
            this.controlModePage.Controls.Add(this.groupBox7);
            this.controlModePage.Controls.Add(this.groupBox6);
            this.controlModePage.Location = new System.Drawing.Point(4, 22);
            this.controlModePage.Name = "controlModePage";
            this.controlModePage.Padding = new System.Windows.Forms.Padding(3);
            this.controlModePage.Size = new System.Drawing.Size(559, 422);
            this.controlModePage.TabIndex = 21;
            this.controlModePage.Text = "Control Modes";
            // 
            // groupBox9
            // 
            this.groupBox9.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox9.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox9.Location = new System.Drawing.Point(284, 118);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(269, 102);
            this.groupBox9.TabIndex = 131;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Plan View";
            // 
            // groupBox8
            // 
            this.groupBox8.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox8.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox8.Location = new System.Drawing.Point(284, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(269, 106);
            this.groupBox8.TabIndex = 130;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Street View";
            // 
            // groupBox7
            // 
            this.groupBox7.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox7.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox7.Location = new System.Drawing.Point(6, 118);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(272, 102);
            this.groupBox7.TabIndex = 130;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Orbit";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label3);
            this.groupBox6.Controls.Add(this.dtChainageStepSizeNum);
            this.groupBox6.Controls.Add(this.label2);
            this.groupBox6.Controls.Add(this.dtHzStartNum);
            this.groupBox6.Controls.Add(this.label1);
            this.groupBox6.Controls.Add(this.dtVertStartNum);
            this.groupBox6.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox6.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupBox6.Location = new System.Drawing.Point(6, 6);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(272, 106);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Drive Through";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 13);
            this.label3.TabIndex = 134;
            this.label3.Text = "Chainage Step Size:";
            // 
            // dtChainageStepSizeNum
            // 
            this.dtChainageStepSizeNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dtChainageStepSizeNum.Location = new System.Drawing.Point(139, 76);
            this.dtChainageStepSizeNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.dtChainageStepSizeNum.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.dtChainageStepSizeNum.Name = "dtChainageStepSizeNum";
            this.dtChainageStepSizeNum.Size = new System.Drawing.Size(35, 16);
            this.dtChainageStepSizeNum.TabIndex = 133;
            this.dtChainageStepSizeNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 13);
            this.label2.TabIndex = 132;
            this.label2.Text = "Horizontal Start Offset:";
            // 
            // dtHzStartNum
            // 
            this.dtHzStartNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dtHzStartNum.Location = new System.Drawing.Point(139, 48);
            this.dtHzStartNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.dtHzStartNum.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.dtHzStartNum.Name = "dtHzStartNum";
            this.dtHzStartNum.Size = new System.Drawing.Size(35, 16);
            this.dtHzStartNum.TabIndex = 131;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 130;
            this.label1.Text = "Vertical Start Offset:";
            // 
            // dtVertStartNum
            // 
            this.dtVertStartNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dtVertStartNum.Location = new System.Drawing.Point(139, 21);
            this.dtVertStartNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.dtVertStartNum.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.dtVertStartNum.Name = "dtVertStartNum";
            this.dtVertStartNum.Size = new System.Drawing.Size(35, 16);
            this.dtVertStartNum.TabIndex = 129;
            this.dtVertStartNum.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // treeViewPages
            // 
            this.treeViewPages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
            this.treeViewPages.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeViewPages.ForeColor = System.Drawing.Color.White;
            this.treeViewPages.FullRowSelect = true;
            this.treeViewPages.HideSelection = false;
            this.treeViewPages.Indent = 19;
            this.treeViewPages.ItemHeight = 22;
            this.treeViewPages.LineColor = System.Drawing.Color.Gray;
            this.treeViewPages.Location = new System.Drawing.Point(12, 12);
            this.treeViewPages.Name = "treeViewPages";
            this.treeViewPages.ShowLines = false;
            this.treeViewPages.Size = new System.Drawing.Size(206, 448);
            this.treeViewPages.TabIndex = 12;
            this.treeViewPages.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPages_AfterSelect);
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonReset.AutoEllipsis = true;
            this.buttonReset.Location = new System.Drawing.Point(224, 470);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(104, 23);
            this.buttonReset.TabIndex = 11;
            this.buttonReset.Text = "Reset To Default";
            this.buttonReset.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.AutoEllipsis = true;
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(712, 470);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.AutoEllipsis = true;
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.Location = new System.Drawing.Point(631, 470);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 8;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.ClientSize = new System.Drawing.Size(803, 505);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.treeViewPages);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Name = "Settings";
            this.Text = "Settings";
            this.tabControlMain.ResumeLayout(false);
            this.displayGeneralPage.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alignmentSizeNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alignmentColourPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alignmentSizeTrackBar)).EndInit();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgNonContTriColourPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgContTriColourPictureBox)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.liveSectionBackgroundColourPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelBackgroundColourPictureBox)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.liveSectionPointSizeNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liveSectionPointColourPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liveSectionPointSizeTrackBar)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.highlightedPointColourPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightedPointSizeTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highlightedPointSizeNum)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedPointColourPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedPointSizeNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedPointSizeTrackBar)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bgSizeTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bgPointSizeNum)).EndInit();
            this.groupIntensity.ResumeLayout(false);
            this.groupIntensity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pointSizeTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointColourPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointSizeNum)).EndInit();
            this.controlModePage.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtChainageStepSizeNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtHzStartNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtVertStartNum)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Controls.BELMETOTreeView treeViewPages;
        private Controls.BELMETOButton buttonReset;
        private Controls.BELMETOButton buttonCancel;
        private Controls.BELMETOButton buttonOk;
        private Controls.BELMETOWizardTabControl tabControlMain;
        private System.Windows.Forms.TabPage applicationGeneralPage;
        private System.Windows.Forms.TabPage displayGeneralPage;
        private System.Windows.Forms.GroupBox groupIntensity;
        private System.Windows.Forms.NumericUpDown bgPointSizeNum;
        private System.Windows.Forms.TrackBar bgSizeTrackBar;
        private System.Windows.Forms.TrackBar liveSectionPointSizeTrackBar;
        private System.Windows.Forms.NumericUpDown highlightedPointSizeNum;
        private System.Windows.Forms.TrackBar highlightedPointSizeTrackBar;
        private System.Windows.Forms.TrackBar selectedPointSizeTrackBar;
        private System.Windows.Forms.PictureBox liveSectionPointColourPictureBox;
        private System.Windows.Forms.PictureBox highlightedPointColourPictureBox;
        private System.Windows.Forms.NumericUpDown selectedPointSizeNum;
        private System.Windows.Forms.PictureBox selectedPointColourPictureBox;
        private System.Windows.Forms.TrackBar pointSizeTrackBar;
        private System.Windows.Forms.PictureBox pointColourPictureBox;
        private System.Windows.Forms.NumericUpDown pointSizeNum;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.NumericUpDown liveSectionPointSizeNum;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.PictureBox liveSectionBackgroundColourPictureBox;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.PictureBox modelBackgroundColourPictureBox;
        private System.Windows.Forms.TabPage gridGeneralPage;
        private System.Windows.Forms.TabPage controlModePage;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown dtVertStartNum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown dtHzStartNum;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown dtChainageStepSizeNum;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.PictureBox fgNonContTriColourPictureBox;
        private System.Windows.Forms.PictureBox fgContTriColourPictureBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.PictureBox alignmentColourPictureBox;
        private System.Windows.Forms.NumericUpDown alignmentSizeNum;
        private System.Windows.Forms.TrackBar alignmentSizeTrackBar;
    }
}
