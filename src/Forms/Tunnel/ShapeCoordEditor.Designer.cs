namespace BELRORO.Forms.Tunnel
{
    partial class ShapeCoordEditor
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShapeCoordEditor));
            this.FileMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.version1ShapeFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuAddCircle = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuShift = new System.Windows.Forms.ToolStripMenuItem();
            this.displayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redrawToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuAxis = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuCarriage = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shapeSettingsWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsPanel = new System.Windows.Forms.Panel();
            this.labelVerticalGrade = new System.Windows.Forms.Label();
            this.gradeBox = new System.Windows.Forms.TextBox();
            this.d3Box = new System.Windows.Forms.TextBox();
            this.d2Box = new System.Windows.Forms.TextBox();
            this.d1Box = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cantPanel = new System.Windows.Forms.Panel();
            this.YFromList = new System.Windows.Forms.ComboBox();
            this.LabelYMeasuredFrom = new System.Windows.Forms.Label();
            this.LabelXMeasuredFrom = new System.Windows.Forms.Label();
            this.XAsList = new System.Windows.Forms.ComboBox();
            this.moveList = new System.Windows.Forms.ComboBox();
            this.LabelYMeasuredProfile = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.YAsList = new System.Windows.Forms.ComboBox();
            this.YLinearlyList = new System.Windows.Forms.ComboBox();
            this.LabelYMeasuredLinear = new System.Windows.Forms.Label();
            this.adjustPanel = new System.Windows.Forms.Panel();
            this.LHOffYBox = new System.Windows.Forms.TextBox();
            this.LabelRHCurveOffset = new System.Windows.Forms.Label();
            this.RHOffXBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.RHOffYBox = new System.Windows.Forms.TextBox();
            this.LabelLHCurveOffset = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.LHOffXBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.yLabel = new System.Windows.Forms.Label();
            this.xLabel = new System.Windows.Forms.Label();
            this.tunnelPic = new System.Windows.Forms.PictureBox();
            this.LabelRailCant = new System.Windows.Forms.Label();
            this.cantBox = new System.Windows.Forms.TextBox();
            this.adjustOption = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cantOption = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.CenterYBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.CenterXBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CantPercentBox = new System.Windows.Forms.TextBox();
            this.LabelPercentageOfCant = new System.Windows.Forms.Label();
            this.shapePanel = new System.Windows.Forms.Panel();
            this.PopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ShapeGrid = new System.Windows.Forms.DataGridView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.LayerBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.shapeBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.shapeElementBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.shapeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.shapeElementBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.YMeasuredButton = new BELRORO.Controls.BELMETOButton();
            this.XMeasuredButton = new BELRORO.Controls.BELMETOButton();
            this.YProfileButton = new BELRORO.Controls.BELMETOButton();
            this.belmetoButton1 = new BELRORO.Controls.BELMETOButton();
            this.RHButton = new BELRORO.Controls.BELMETOButton();
            this.LHButton = new BELRORO.Controls.BELMETOButton();
            this.FileMenu.SuspendLayout();
            this.settingsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.cantPanel.SuspendLayout();
            this.adjustPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tunnelPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShapeGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.shapeBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shapeElementBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shapeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shapeElementBindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // FileMenu
            // 
            this.FileMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.displayToolStripMenuItem,
            this.settingsToolStripMenuItem});
            this.FileMenu.Location = new System.Drawing.Point(0, 0);
            this.FileMenu.Name = "FileMenu";
            this.FileMenu.Size = new System.Drawing.Size(1374, 24);
            this.FileMenu.TabIndex = 1;
            this.FileMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.importToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            this.fileToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(120, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.version1ShapeFileToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Visible = false;
            // 
            // version1ShapeFileToolStripMenuItem
            // 
            this.version1ShapeFileToolStripMenuItem.Name = "version1ShapeFileToolStripMenuItem";
            this.version1ShapeFileToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.version1ShapeFileToolStripMenuItem.Text = "Version 1 shape file";
            this.version1ShapeFileToolStripMenuItem.Click += new System.EventHandler(this.version1ShapeFileToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripMenuItem3,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem4,
            this.MenuAddCircle,
            this.MenuShift});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(130, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(130, 6);
            // 
            // MenuAddCircle
            // 
            this.MenuAddCircle.Name = "MenuAddCircle";
            this.MenuAddCircle.Size = new System.Drawing.Size(133, 22);
            this.MenuAddCircle.Text = "Add Circle";
            this.MenuAddCircle.Click += new System.EventHandler(this.MenuAddCircle_Click);
            // 
            // MenuShift
            // 
            this.MenuShift.Name = "MenuShift";
            this.MenuShift.Size = new System.Drawing.Size(133, 22);
            this.MenuShift.Text = "Shift Shape";
            this.MenuShift.Click += new System.EventHandler(this.MenuShift_Click);
            // 
            // displayToolStripMenuItem
            // 
            this.displayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.redrawToolStripMenuItem,
            this.toolStripMenuItem2,
            this.MenuAxis,
            this.MenuCarriage});
            this.displayToolStripMenuItem.Name = "displayToolStripMenuItem";
            this.displayToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.displayToolStripMenuItem.Text = "Display";
            // 
            // redrawToolStripMenuItem
            // 
            this.redrawToolStripMenuItem.Name = "redrawToolStripMenuItem";
            this.redrawToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.redrawToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.redrawToolStripMenuItem.Text = "Redraw";
            this.redrawToolStripMenuItem.Click += new System.EventHandler(this.redrawToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(152, 6);
            // 
            // MenuAxis
            // 
            this.MenuAxis.CheckOnClick = true;
            this.MenuAxis.Name = "MenuAxis";
            this.MenuAxis.Size = new System.Drawing.Size(155, 22);
            this.MenuAxis.Text = "Alignment Axis";
            this.MenuAxis.Click += new System.EventHandler(this.MenuAxis_Click);
            // 
            // MenuCarriage
            // 
            this.MenuCarriage.CheckOnClick = true;
            this.MenuCarriage.Name = "MenuCarriage";
            this.MenuCarriage.Size = new System.Drawing.Size(155, 22);
            this.MenuCarriage.Text = "Carriage";
            this.MenuCarriage.Click += new System.EventHandler(this.MenuCarriage_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.shapeSettingsWizardToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Visible = false;
            // 
            // shapeSettingsWizardToolStripMenuItem
            // 
            this.shapeSettingsWizardToolStripMenuItem.Name = "shapeSettingsWizardToolStripMenuItem";
            this.shapeSettingsWizardToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.shapeSettingsWizardToolStripMenuItem.Text = "Shape settings wizard";
            this.shapeSettingsWizardToolStripMenuItem.Click += new System.EventHandler(this.shapeSettingsWizardToolStripMenuItem_Click);
            // 
            // settingsPanel
            // 
            this.settingsPanel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.settingsPanel.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.settingsPanel.Controls.Add(this.labelVerticalGrade);
            this.settingsPanel.Controls.Add(this.gradeBox);
            this.settingsPanel.Controls.Add(this.d3Box);
            this.settingsPanel.Controls.Add(this.d2Box);
            this.settingsPanel.Controls.Add(this.d1Box);
            this.settingsPanel.Controls.Add(this.label15);
            this.settingsPanel.Controls.Add(this.pictureBox1);
            this.settingsPanel.Controls.Add(this.cantPanel);
            this.settingsPanel.Controls.Add(this.adjustPanel);
            this.settingsPanel.Controls.Add(this.yLabel);
            this.settingsPanel.Controls.Add(this.xLabel);
            this.settingsPanel.Controls.Add(this.tunnelPic);
            this.settingsPanel.Controls.Add(this.LabelRailCant);
            this.settingsPanel.Controls.Add(this.cantBox);
            this.settingsPanel.Controls.Add(this.adjustOption);
            this.settingsPanel.Controls.Add(this.label9);
            this.settingsPanel.Controls.Add(this.label8);
            this.settingsPanel.Controls.Add(this.cantOption);
            this.settingsPanel.Controls.Add(this.label7);
            this.settingsPanel.Controls.Add(this.CenterYBox);
            this.settingsPanel.Controls.Add(this.label5);
            this.settingsPanel.Controls.Add(this.CenterXBox);
            this.settingsPanel.Controls.Add(this.label6);
            this.settingsPanel.Controls.Add(this.CantPercentBox);
            this.settingsPanel.Controls.Add(this.LabelPercentageOfCant);
            this.settingsPanel.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.settingsPanel.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.settingsPanel.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.settingsPanel.Location = new System.Drawing.Point(0, 47);
            this.settingsPanel.MaximumSize = new System.Drawing.Size(600, 0);
            this.settingsPanel.MinimumSize = new System.Drawing.Size(399, 0);
            this.settingsPanel.Name = "settingsPanel";
            this.settingsPanel.Size = new System.Drawing.Size(477, 0);
            this.settingsPanel.TabIndex = 1;
            this.settingsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.settingsPanel_Paint);
            // 
            // labelVerticalGrade
            // 
            this.labelVerticalGrade.AutoSize = true;
            this.labelVerticalGrade.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelVerticalGrade.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelVerticalGrade.Location = new System.Drawing.Point(19, 385);
            this.labelVerticalGrade.Name = "labelVerticalGrade";
            this.labelVerticalGrade.Size = new System.Drawing.Size(124, 13);
            this.labelVerticalGrade.TabIndex = 59;
            this.labelVerticalGrade.Text = "Sample Vertical Grade 1:";
            // 
            // gradeBox
            // 
            this.gradeBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.gradeBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.gradeBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.gradeBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.gradeBox.Location = new System.Drawing.Point(149, 385);
            this.gradeBox.Name = "gradeBox";
            this.gradeBox.Size = new System.Drawing.Size(94, 20);
            this.gradeBox.TabIndex = 58;
            this.gradeBox.Text = "0.000";
            this.gradeBox.TextChanged += new System.EventHandler(this.gradeBox_TextChanged);
            // 
            // d3Box
            // 
            this.d3Box.BackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.d3Box.ForeColor = System.Drawing.Color.White;
            this.d3Box.Location = new System.Drawing.Point(385, 642);
            this.d3Box.Name = "d3Box";
            this.d3Box.Size = new System.Drawing.Size(55, 20);
            this.d3Box.TabIndex = 56;
            this.d3Box.Text = "0.000";
            this.d3Box.TextChanged += new System.EventHandler(this.d3Box_TextChanged);
            // 
            // d2Box
            // 
            this.d2Box.BackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.d2Box.ForeColor = System.Drawing.Color.White;
            this.d2Box.Location = new System.Drawing.Point(212, 642);
            this.d2Box.Name = "d2Box";
            this.d2Box.Size = new System.Drawing.Size(55, 20);
            this.d2Box.TabIndex = 55;
            this.d2Box.Text = "0.000";
            this.d2Box.TextChanged += new System.EventHandler(this.d2Box_TextChanged);
            // 
            // d1Box
            // 
            this.d1Box.BackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.d1Box.ForeColor = System.Drawing.Color.White;
            this.d1Box.Location = new System.Drawing.Point(51, 642);
            this.d1Box.Name = "d1Box";
            this.d1Box.Size = new System.Drawing.Size(55, 20);
            this.d1Box.TabIndex = 54;
            this.d1Box.Text = "0.000";
            this.d1Box.TextChanged += new System.EventHandler(this.d1Box_TextChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.label15.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.label15.Location = new System.Drawing.Point(19, 475);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(119, 13);
            this.label15.TabIndex = 53;
            this.label15.Text = "For throw calculations...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(6, 470);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(468, 202);
            this.pictureBox1.TabIndex = 52;
            this.pictureBox1.TabStop = false;
            // 
            // cantPanel
            // 
            this.cantPanel.Controls.Add(this.YFromList);
            this.cantPanel.Controls.Add(this.LabelYMeasuredFrom);
            this.cantPanel.Controls.Add(this.LabelXMeasuredFrom);
            this.cantPanel.Controls.Add(this.XAsList);
            this.cantPanel.Controls.Add(this.moveList);
            this.cantPanel.Controls.Add(this.LabelYMeasuredProfile);
            this.cantPanel.Controls.Add(this.label14);
            this.cantPanel.Controls.Add(this.YAsList);
            this.cantPanel.Controls.Add(this.YLinearlyList);
            this.cantPanel.Controls.Add(this.LabelYMeasuredLinear);
            this.cantPanel.Controls.Add(this.YMeasuredButton);
            this.cantPanel.Controls.Add(this.XMeasuredButton);
            this.cantPanel.Controls.Add(this.YProfileButton);
            this.cantPanel.Controls.Add(this.belmetoButton1);
            this.cantPanel.Location = new System.Drawing.Point(7, 139);
            this.cantPanel.Name = "cantPanel";
            this.cantPanel.Size = new System.Drawing.Size(366, 151);
            this.cantPanel.TabIndex = 51;
            // 
            // YFromList
            // 
            this.YFromList.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.YFromList.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.YFromList.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.YFromList.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.YFromList.FormattingEnabled = true;
            this.YFromList.Items.AddRange(new object[] {
            "Low Rail",
            "Striing"});
            this.YFromList.Location = new System.Drawing.Point(163, 15);
            this.YFromList.Name = "YFromList";
            this.YFromList.Size = new System.Drawing.Size(141, 21);
            this.YFromList.TabIndex = 9;
            this.YFromList.SelectedIndexChanged += new System.EventHandler(this.YFromList_SelectedIndexChanged);
            // 
            // LabelYMeasuredFrom
            // 
            this.LabelYMeasuredFrom.AutoSize = true;
            this.LabelYMeasuredFrom.Location = new System.Drawing.Point(27, 18);
            this.LabelYMeasuredFrom.Name = "LabelYMeasuredFrom";
            this.LabelYMeasuredFrom.Size = new System.Drawing.Size(93, 13);
            this.LabelYMeasuredFrom.TabIndex = 8;
            this.LabelYMeasuredFrom.Text = "Y Measured From:";
            // 
            // LabelXMeasuredFrom
            // 
            this.LabelXMeasuredFrom.AutoSize = true;
            this.LabelXMeasuredFrom.Location = new System.Drawing.Point(27, 45);
            this.LabelXMeasuredFrom.Name = "LabelXMeasuredFrom";
            this.LabelXMeasuredFrom.Size = new System.Drawing.Size(82, 13);
            this.LabelXMeasuredFrom.TabIndex = 10;
            this.LabelXMeasuredFrom.Text = "X Measured As:";
            // 
            // XAsList
            // 
            this.XAsList.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.XAsList.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.XAsList.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.XAsList.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.XAsList.FormattingEnabled = true;
            this.XAsList.Items.AddRange(new object[] {
            "Horizontal",
            "perpendicular To Cant"});
            this.XAsList.Location = new System.Drawing.Point(163, 42);
            this.XAsList.Name = "XAsList";
            this.XAsList.Size = new System.Drawing.Size(141, 21);
            this.XAsList.TabIndex = 11;
            this.XAsList.SelectedIndexChanged += new System.EventHandler(this.XAsList_SelectedIndexChanged);
            // 
            // moveList
            // 
            this.moveList.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.moveList.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.moveList.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.moveList.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.moveList.FormattingEnabled = true;
            this.moveList.Items.AddRange(new object[] {
            "Rotation",
            "Shifts"});
            this.moveList.Location = new System.Drawing.Point(163, 123);
            this.moveList.Name = "moveList";
            this.moveList.Size = new System.Drawing.Size(141, 21);
            this.moveList.TabIndex = 47;
            this.moveList.SelectedIndexChanged += new System.EventHandler(this.moveList_SelectedIndexChanged);
            // 
            // LabelYMeasuredProfile
            // 
            this.LabelYMeasuredProfile.AutoSize = true;
            this.LabelYMeasuredProfile.Location = new System.Drawing.Point(27, 72);
            this.LabelYMeasuredProfile.Name = "LabelYMeasuredProfile";
            this.LabelYMeasuredProfile.Size = new System.Drawing.Size(126, 13);
            this.LabelYMeasuredProfile.TabIndex = 12;
            this.LabelYMeasuredProfile.Text = "Y Measured In Profile As:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(28, 124);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 13);
            this.label14.TabIndex = 46;
            this.label14.Text = "Shape Moves By";
            // 
            // YAsList
            // 
            this.YAsList.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.YAsList.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.YAsList.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.YAsList.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.YAsList.FormattingEnabled = true;
            this.YAsList.Items.AddRange(new object[] {
            "Vertical",
            "Parallel To Cant"});
            this.YAsList.Location = new System.Drawing.Point(163, 70);
            this.YAsList.Name = "YAsList";
            this.YAsList.Size = new System.Drawing.Size(141, 21);
            this.YAsList.TabIndex = 13;
            this.YAsList.SelectedIndexChanged += new System.EventHandler(this.YAsList_SelectedIndexChanged);
            // 
            // YLinearlyList
            // 
            this.YLinearlyList.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.YLinearlyList.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.YLinearlyList.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.YLinearlyList.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.YLinearlyList.FormattingEnabled = true;
            this.YLinearlyList.Items.AddRange(new object[] {
            "Vertical",
            "Perpendicular To VA"});
            this.YLinearlyList.Location = new System.Drawing.Point(163, 96);
            this.YLinearlyList.Name = "YLinearlyList";
            this.YLinearlyList.Size = new System.Drawing.Size(141, 21);
            this.YLinearlyList.TabIndex = 14;
            this.YLinearlyList.SelectedIndexChanged += new System.EventHandler(this.YLinearlyList_SelectedIndexChanged);
            // 
            // LabelYMeasuredLinear
            // 
            this.LabelYMeasuredLinear.AutoSize = true;
            this.LabelYMeasuredLinear.Location = new System.Drawing.Point(28, 99);
            this.LabelYMeasuredLinear.Name = "LabelYMeasuredLinear";
            this.LabelYMeasuredLinear.Size = new System.Drawing.Size(121, 13);
            this.LabelYMeasuredLinear.TabIndex = 15;
            this.LabelYMeasuredLinear.Text = "Y Measured Linearly As:";
            // 
            // adjustPanel
            // 
            this.adjustPanel.Controls.Add(this.LHOffYBox);
            this.adjustPanel.Controls.Add(this.LabelRHCurveOffset);
            this.adjustPanel.Controls.Add(this.RHOffXBox);
            this.adjustPanel.Controls.Add(this.label3);
            this.adjustPanel.Controls.Add(this.RHOffYBox);
            this.adjustPanel.Controls.Add(this.LabelLHCurveOffset);
            this.adjustPanel.Controls.Add(this.label13);
            this.adjustPanel.Controls.Add(this.LHOffXBox);
            this.adjustPanel.Controls.Add(this.label11);
            this.adjustPanel.Controls.Add(this.label4);
            this.adjustPanel.Controls.Add(this.label10);
            this.adjustPanel.Controls.Add(this.RHButton);
            this.adjustPanel.Controls.Add(this.label2);
            this.adjustPanel.Controls.Add(this.LHButton);
            this.adjustPanel.Controls.Add(this.label1);
            this.adjustPanel.Controls.Add(this.label12);
            this.adjustPanel.Location = new System.Drawing.Point(7, 157);
            this.adjustPanel.Name = "adjustPanel";
            this.adjustPanel.Size = new System.Drawing.Size(367, 79);
            this.adjustPanel.TabIndex = 50;
            // 
            // LHOffYBox
            // 
            this.LHOffYBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.LHOffYBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LHOffYBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LHOffYBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.LHOffYBox.Location = new System.Drawing.Point(250, 47);
            this.LHOffYBox.Name = "LHOffYBox";
            this.LHOffYBox.Size = new System.Drawing.Size(54, 20);
            this.LHOffYBox.TabIndex = 7;
            this.LHOffYBox.Text = "0.000";
            this.LHOffYBox.TextChanged += new System.EventHandler(this.LHOffYBox_TextChanged);
            // 
            // LabelRHCurveOffset
            // 
            this.LabelRHCurveOffset.AutoSize = true;
            this.LabelRHCurveOffset.Location = new System.Drawing.Point(27, 21);
            this.LabelRHCurveOffset.Name = "LabelRHCurveOffset";
            this.LabelRHCurveOffset.Size = new System.Drawing.Size(85, 13);
            this.LabelRHCurveOffset.TabIndex = 0;
            this.LabelRHCurveOffset.Text = "RH Curve Offset";
            // 
            // RHOffXBox
            // 
            this.RHOffXBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.RHOffXBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.RHOffXBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.RHOffXBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.RHOffXBox.Location = new System.Drawing.Point(129, 21);
            this.RHOffXBox.Name = "RHOffXBox";
            this.RHOffXBox.Size = new System.Drawing.Size(54, 20);
            this.RHOffXBox.TabIndex = 1;
            this.RHOffXBox.Text = "0.000";
            this.RHOffXBox.TextChanged += new System.EventHandler(this.RHOffXBox_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(227, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Y:";
            // 
            // RHOffYBox
            // 
            this.RHOffYBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.RHOffYBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.RHOffYBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.RHOffYBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.RHOffYBox.Location = new System.Drawing.Point(250, 21);
            this.RHOffYBox.Name = "RHOffYBox";
            this.RHOffYBox.Size = new System.Drawing.Size(54, 20);
            this.RHOffYBox.TabIndex = 3;
            this.RHOffYBox.Text = "0.000";
            this.RHOffYBox.TextChanged += new System.EventHandler(this.RHOffYBox_TextChanged);
            // 
            // LabelLHCurveOffset
            // 
            this.LabelLHCurveOffset.AutoSize = true;
            this.LabelLHCurveOffset.Location = new System.Drawing.Point(25, 47);
            this.LabelLHCurveOffset.Name = "LabelLHCurveOffset";
            this.LabelLHCurveOffset.Size = new System.Drawing.Size(83, 13);
            this.LabelLHCurveOffset.TabIndex = 4;
            this.LabelLHCurveOffset.Text = "LH Curve Offset";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(189, 50);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(36, 13);
            this.label13.TabIndex = 44;
            this.label13.Text = "* Cant";
            // 
            // LHOffXBox
            // 
            this.LHOffXBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.LHOffXBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LHOffXBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LHOffXBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.LHOffXBox.Location = new System.Drawing.Point(129, 47);
            this.LHOffXBox.Name = "LHOffXBox";
            this.LHOffXBox.Size = new System.Drawing.Size(55, 20);
            this.LHOffXBox.TabIndex = 5;
            this.LHOffXBox.Text = "0.000";
            this.LHOffXBox.TextChanged += new System.EventHandler(this.LHOffXBox_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(189, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 13);
            this.label11.TabIndex = 43;
            this.label11.Text = "* Cant";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(227, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Y:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(304, 47);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(36, 13);
            this.label10.TabIndex = 42;
            this.label10.Text = "* Cant";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(304, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 41;
            this.label2.Text = "* Cant";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(110, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 13);
            this.label1.TabIndex = 24;
            this.label1.Text = "X:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(110, 50);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 13);
            this.label12.TabIndex = 25;
            this.label12.Text = "X:";
            // 
            // yLabel
            // 
            this.yLabel.AutoSize = true;
            this.yLabel.ForeColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.yLabel.Location = new System.Drawing.Point(146, 433);
            this.yLabel.Name = "yLabel";
            this.yLabel.Size = new System.Drawing.Size(34, 13);
            this.yLabel.TabIndex = 49;
            this.yLabel.Text = "0.000";
            // 
            // xLabel
            // 
            this.xLabel.AutoSize = true;
            this.xLabel.ForeColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.xLabel.Location = new System.Drawing.Point(146, 410);
            this.xLabel.Name = "xLabel";
            this.xLabel.Size = new System.Drawing.Size(34, 13);
            this.xLabel.TabIndex = 48;
            this.xLabel.Text = "0.000";
            // 
            // tunnelPic
            // 
            this.tunnelPic.Image = ((System.Drawing.Image)(resources.GetObject("tunnelPic.Image")));
            this.tunnelPic.Location = new System.Drawing.Point(157, 0);
            this.tunnelPic.Name = "tunnelPic";
            this.tunnelPic.Size = new System.Drawing.Size(154, 106);
            this.tunnelPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.tunnelPic.TabIndex = 45;
            this.tunnelPic.TabStop = false;
            this.tunnelPic.Click += new System.EventHandler(this.tunnelPic_Click);
            this.tunnelPic.DoubleClick += new System.EventHandler(this.tunnelPic_DoubleClick);
            this.tunnelPic.MouseEnter += new System.EventHandler(this.tunnelPic_MouseEnter);
            this.tunnelPic.MouseLeave += new System.EventHandler(this.tunnelPic_MouseLeave);
            // 
            // LabelRailCant
            // 
            this.LabelRailCant.AutoSize = true;
            this.LabelRailCant.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelRailCant.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.LabelRailCant.Location = new System.Drawing.Point(19, 363);
            this.LabelRailCant.Name = "LabelRailCant";
            this.LabelRailCant.Size = new System.Drawing.Size(88, 13);
            this.LabelRailCant.TabIndex = 39;
            this.LabelRailCant.Text = "Sample Rail Cant";
            // 
            // cantBox
            // 
            this.cantBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.cantBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cantBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cantBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.cantBox.Location = new System.Drawing.Point(149, 360);
            this.cantBox.Name = "cantBox";
            this.cantBox.Size = new System.Drawing.Size(94, 20);
            this.cantBox.TabIndex = 38;
            this.cantBox.Text = "0.000";
            this.cantBox.TextChanged += new System.EventHandler(this.cantBox_TextChanged);
            // 
            // adjustOption
            // 
            this.adjustOption.AutoSize = true;
            this.adjustOption.Location = new System.Drawing.Point(7, 112);
            this.adjustOption.Name = "adjustOption";
            this.adjustOption.Size = new System.Drawing.Size(124, 17);
            this.adjustOption.TabIndex = 37;
            this.adjustOption.Text = "Adjust Tunnel Centre";
            this.adjustOption.UseVisualStyleBackColor = true;
            this.adjustOption.CheckedChanged += new System.EventHandler(this.adjustOption_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.label9.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.label9.Location = new System.Drawing.Point(19, 433);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 13);
            this.label9.TabIndex = 35;
            this.label9.Text = "Y Offset:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.label8.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.label8.Location = new System.Drawing.Point(19, 410);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 13);
            this.label8.TabIndex = 33;
            this.label8.Text = "X Offset:";
            // 
            // cantOption
            // 
            this.cantOption.AutoSize = true;
            this.cantOption.Checked = true;
            this.cantOption.Location = new System.Drawing.Point(7, 89);
            this.cantOption.Name = "cantOption";
            this.cantOption.Size = new System.Drawing.Size(76, 17);
            this.cantOption.TabIndex = 32;
            this.cantOption.TabStop = true;
            this.cantOption.Text = "Apply Cant";
            this.cantOption.UseVisualStyleBackColor = true;
            this.cantOption.CheckedChanged += new System.EventHandler(this.cantOption_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(30, 41);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 13);
            this.label7.TabIndex = 31;
            this.label7.Text = "X:";
            // 
            // CenterYBox
            // 
            this.CenterYBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CenterYBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CenterYBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CenterYBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.CenterYBox.Location = new System.Drawing.Point(46, 63);
            this.CenterYBox.Name = "CenterYBox";
            this.CenterYBox.Size = new System.Drawing.Size(55, 20);
            this.CenterYBox.TabIndex = 30;
            this.CenterYBox.Text = "0.000";
            this.CenterYBox.TextChanged += new System.EventHandler(this.CenterYBox_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 13);
            this.label5.TabIndex = 29;
            this.label5.Text = "Y:";
            // 
            // CenterXBox
            // 
            this.CenterXBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CenterXBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CenterXBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CenterXBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.CenterXBox.Location = new System.Drawing.Point(47, 38);
            this.CenterXBox.Name = "CenterXBox";
            this.CenterXBox.Size = new System.Drawing.Size(54, 20);
            this.CenterXBox.TabIndex = 28;
            this.CenterXBox.Text = "0.000";
            this.CenterXBox.TextChanged += new System.EventHandler(this.CenterXBox_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 13);
            this.label6.TabIndex = 27;
            this.label6.Text = "Center Offset";
            // 
            // CantPercentBox
            // 
            this.CantPercentBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CantPercentBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CantPercentBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CantPercentBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.CantPercentBox.Location = new System.Drawing.Point(171, 296);
            this.CantPercentBox.Name = "CantPercentBox";
            this.CantPercentBox.Size = new System.Drawing.Size(54, 20);
            this.CantPercentBox.TabIndex = 17;
            this.CantPercentBox.Text = "100";
            this.CantPercentBox.TextChanged += new System.EventHandler(this.CantPercentBox_TextChanged);
            // 
            // LabelPercentageOfCant
            // 
            this.LabelPercentageOfCant.AutoSize = true;
            this.LabelPercentageOfCant.Location = new System.Drawing.Point(35, 296);
            this.LabelPercentageOfCant.Name = "LabelPercentageOfCant";
            this.LabelPercentageOfCant.Size = new System.Drawing.Size(101, 13);
            this.LabelPercentageOfCant.TabIndex = 16;
            this.LabelPercentageOfCant.Text = "Percentage Of Cant";
            // 
            // shapePanel
            // 
            this.shapePanel.BackColor = System.Drawing.Color.LightGray;
            this.shapePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shapePanel.Location = new System.Drawing.Point(0, 0);
            this.shapePanel.Name = "shapePanel";
            this.shapePanel.Size = new System.Drawing.Size(819, 497);
            this.shapePanel.TabIndex = 0;
            this.shapePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.shapePanel_Paint);
            this.shapePanel.Resize += new System.EventHandler(this.shapePanel_Resize);
            // 
            // PopupMenu
            // 
            this.PopupMenu.Name = "PopupMenu";
            this.PopupMenu.Size = new System.Drawing.Size(61, 4);
            this.PopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // ShapeGrid
            // 
            this.ShapeGrid.BackgroundColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.ShapeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ShapeGrid.ContextMenuStrip = this.PopupMenu;
            this.ShapeGrid.DataBindings.Add(new System.Windows.Forms.Binding("BackgroundColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ShapeGrid.DataBindings.Add(new System.Windows.Forms.Binding("GridColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ShapeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShapeGrid.GridColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.ShapeGrid.Location = new System.Drawing.Point(0, 0);
            this.ShapeGrid.Name = "ShapeGrid";
            this.ShapeGrid.Size = new System.Drawing.Size(819, 197);
            this.ShapeGrid.TabIndex = 5;
            this.ShapeGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ShapeGrid_CellContentClick_1);
            this.ShapeGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ShapeGrid_CellEndEdit);
            this.ShapeGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.ShapeGrid_CellEnter);
            this.ShapeGrid.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.ShapeGrid_CellLeave);
            this.ShapeGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.ShapeGrid_RowEnter);
            this.ShapeGrid.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.ShapeGrid_RowLeave);
            this.ShapeGrid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.ShapeGrid_RowPostPaint);
            this.ShapeGrid.Click += new System.EventHandler(this.ShapeGrid_Click);
            this.ShapeGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ShapeGrid_KeyDown);
            this.ShapeGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShapeGrid_MouseUp);
            this.ShapeGrid.Resize += new System.EventHandler(this.ShapeGrid_Resize);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.LayerBox);
            this.splitContainer1.Panel2.Controls.Add(this.label16);
            this.splitContainer1.Panel2.Controls.Add(this.settingsPanel);
            this.splitContainer1.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel2_Paint);
            this.splitContainer1.Size = new System.Drawing.Size(1374, 698);
            this.splitContainer1.SplitterDistance = 819;
            this.splitContainer1.TabIndex = 6;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.shapePanel);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.ShapeGrid);
            this.splitContainer2.Size = new System.Drawing.Size(819, 698);
            this.splitContainer2.SplitterDistance = 497;
            this.splitContainer2.TabIndex = 0;
            // 
            // LayerBox
            // 
            this.LayerBox.BackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.LayerBox.ForeColor = System.Drawing.Color.White;
            this.LayerBox.Location = new System.Drawing.Point(88, 8);
            this.LayerBox.Name = "LayerBox";
            this.LayerBox.Size = new System.Drawing.Size(226, 20);
            this.LayerBox.TabIndex = 3;
            this.LayerBox.TextChanged += new System.EventHandler(this.LayerBox_TextChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(13, 10);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(67, 13);
            this.label16.TabIndex = 2;
            this.label16.Text = "Shape Layer";
            // 
            // shapeBindingSource1
            // 
            this.shapeBindingSource1.DataSource = typeof(BELMETO.Models.Shape);
            // 
            // shapeElementBindingSource
            // 
            this.shapeElementBindingSource.DataSource = typeof(BELMETO.Models.ShapeElement);
            // 
            // shapeBindingSource
            // 
            this.shapeBindingSource.DataSource = typeof(BELMETO.Models.Shape);
            // 
            // shapeElementBindingSource1
            // 
            this.shapeElementBindingSource1.DataSource = typeof(BELMETO.Models.ShapeElement);
            // 
            // YMeasuredButton
            // 
            this.YMeasuredButton.Location = new System.Drawing.Point(12, 18);
            this.YMeasuredButton.Name = "YMeasuredButton";
            this.YMeasuredButton.Size = new System.Drawing.Size(10, 14);
            this.YMeasuredButton.TabIndex = 20;
            this.YMeasuredButton.Text = "?";
            this.YMeasuredButton.UseVisualStyleBackColor = true;
            this.YMeasuredButton.Click += new System.EventHandler(this.YMeasuredButton_Click);
            // 
            // XMeasuredButton
            // 
            this.XMeasuredButton.Location = new System.Drawing.Point(12, 44);
            this.XMeasuredButton.Name = "XMeasuredButton";
            this.XMeasuredButton.Size = new System.Drawing.Size(10, 14);
            this.XMeasuredButton.TabIndex = 21;
            this.XMeasuredButton.Text = "?";
            this.XMeasuredButton.UseVisualStyleBackColor = true;
            this.XMeasuredButton.Click += new System.EventHandler(this.XMeasuredButton_Click);
            // 
            // YProfileButton
            // 
            this.YProfileButton.Location = new System.Drawing.Point(12, 72);
            this.YProfileButton.Name = "YProfileButton";
            this.YProfileButton.Size = new System.Drawing.Size(10, 14);
            this.YProfileButton.TabIndex = 22;
            this.YProfileButton.Text = "?";
            this.YProfileButton.UseVisualStyleBackColor = true;
            this.YProfileButton.Click += new System.EventHandler(this.YProfileButton_Click);
            // 
            // belmetoButton1
            // 
            this.belmetoButton1.Location = new System.Drawing.Point(12, 99);
            this.belmetoButton1.Name = "belmetoButton1";
            this.belmetoButton1.Size = new System.Drawing.Size(10, 14);
            this.belmetoButton1.TabIndex = 23;
            this.belmetoButton1.Text = "?";
            this.belmetoButton1.UseVisualStyleBackColor = true;
            this.belmetoButton1.Click += new System.EventHandler(this.belmetoButton1_Click);
            // 
            // RHButton
            // 
            this.RHButton.Location = new System.Drawing.Point(7, 47);
            this.RHButton.Name = "RHButton";
            this.RHButton.Size = new System.Drawing.Size(10, 14);
            this.RHButton.TabIndex = 18;
            this.RHButton.Text = "?";
            this.RHButton.UseVisualStyleBackColor = true;
            this.RHButton.Click += new System.EventHandler(this.RHButton_Click);
            // 
            // LHButton
            // 
            this.LHButton.Location = new System.Drawing.Point(7, 21);
            this.LHButton.Name = "LHButton";
            this.LHButton.Size = new System.Drawing.Size(10, 14);
            this.LHButton.TabIndex = 19;
            this.LHButton.Text = "?";
            this.LHButton.UseVisualStyleBackColor = true;
            this.LHButton.Click += new System.EventHandler(this.LHButton_Click);
            // 
            // ShapeCoordEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.ClientSize = new System.Drawing.Size(1374, 722);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.FileMenu);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ForeColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.FileMenu;
            this.Name = "ShapeCoordEditor";
            this.Text = "BELMETO Tunnel Shape Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShapeCoordEditor_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ShapeCoordEditor_FormClosed);
            this.Load += new System.EventHandler(this.ShapeCoordEditor_Load);
            this.ResizeEnd += new System.EventHandler(this.ShapeCoordEditor_ResizeEnd);
            this.Resize += new System.EventHandler(this.ShapeCoordEditor_Resize);
            this.FileMenu.ResumeLayout(false);
            this.FileMenu.PerformLayout();
            this.settingsPanel.ResumeLayout(false);
            this.settingsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.cantPanel.ResumeLayout(false);
            this.cantPanel.PerformLayout();
            this.adjustPanel.ResumeLayout(false);
            this.adjustPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tunnelPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShapeGrid)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.shapeBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shapeElementBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shapeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shapeElementBindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip FileMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem version1ShapeFileToolStripMenuItem;
        private System.Windows.Forms.BindingSource shapeElementBindingSource;
        private System.Windows.Forms.BindingSource shapeBindingSource1;
        private System.Windows.Forms.BindingSource shapeBindingSource;
        private System.Windows.Forms.BindingSource shapeElementBindingSource1;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.Panel shapePanel;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem shapeSettingsWizardToolStripMenuItem;
        private System.Windows.Forms.Panel settingsPanel;
        private System.Windows.Forms.ComboBox YAsList;
        private System.Windows.Forms.Label LabelYMeasuredProfile;
        private System.Windows.Forms.ComboBox XAsList;
        private System.Windows.Forms.Label LabelXMeasuredFrom;
        private System.Windows.Forms.ComboBox YFromList;
        private System.Windows.Forms.Label LabelYMeasuredFrom;
        private System.Windows.Forms.TextBox LHOffYBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox LHOffXBox;
        private System.Windows.Forms.Label LabelLHCurveOffset;
        private System.Windows.Forms.TextBox RHOffYBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox RHOffXBox;
        private System.Windows.Forms.Label LabelRHCurveOffset;
        private System.Windows.Forms.TextBox CantPercentBox;
        private System.Windows.Forms.Label LabelPercentageOfCant;
        private System.Windows.Forms.Label LabelYMeasuredLinear;
        private System.Windows.Forms.ComboBox YLinearlyList;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip PopupMenu;
        private BELRORO.Controls.BELMETOButton belmetoButton1;
        private BELRORO.Controls.BELMETOButton YProfileButton;
        private BELRORO.Controls.BELMETOButton XMeasuredButton;
        private BELRORO.Controls.BELMETOButton YMeasuredButton;
        private BELRORO.Controls.BELMETOButton LHButton;
        private BELRORO.Controls.BELMETOButton RHButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox CenterYBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox CenterXBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton cantOption;
        private System.Windows.Forms.RadioButton adjustOption;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label LabelRailCant;
        private System.Windows.Forms.TextBox cantBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox tunnelPic;
        private System.Windows.Forms.ComboBox moveList;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ToolStripMenuItem displayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redrawToolStripMenuItem;
        private System.Windows.Forms.Label yLabel;
        private System.Windows.Forms.Label xLabel;
        private System.Windows.Forms.Panel cantPanel;
        private System.Windows.Forms.Panel adjustPanel;
        private System.Windows.Forms.DataGridView ShapeGrid;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem MenuAxis;
        private System.Windows.Forms.ToolStripMenuItem MenuCarriage;
        private System.Windows.Forms.TextBox d3Box;
        private System.Windows.Forms.TextBox d2Box;
        private System.Windows.Forms.TextBox d1Box;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelVerticalGrade;
        private System.Windows.Forms.TextBox gradeBox;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem MenuAddCircle;
        private System.Windows.Forms.ToolStripMenuItem MenuShift;
        private System.Windows.Forms.TextBox LayerBox;
        private System.Windows.Forms.Label label16;
    }
}
