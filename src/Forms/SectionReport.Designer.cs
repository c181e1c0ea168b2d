using BELRORO.Controls;
using BELRORO.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    public partial class SectionReport : Form, ISetup
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BELRORO.Forms.SectionReport));
            this.toolStrip1          = new System.Windows.Forms.ToolStrip();
            this. MenuSettings       = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPrinterSetup     = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuFonts         = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuLogo            = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSetHeaderImage   = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSetFooterImage   = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuClearHeaderImage = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuClearFooterImage = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPageDivision   = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSystemDefault    = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSetSectionProportion = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSetMaximumSize   = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuScale           = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOptions         = new System.Windows.Forms.ToolStripDropDownButton();
            this.flowLayoutPanel1    = new System.Windows.Forms.FlowLayoutPanel();
            this.groupReportType     = new System.Windows.Forms.GroupBox();
            this.radioShowBars         = new System.Windows.Forms.RadioButton();
            this.radioShowTables       = new System.Windows.Forms.RadioButton();
            this.radioNoTables         = new System.Windows.Forms.RadioButton();
            this.comboReportType       = new BELMETOComboBox();
            this.groupLayers         = new System.Windows.Forms.GroupBox();
            this.radioNoBestFit        = new System.Windows.Forms.RadioButton();
            this.radioBestFitPoints    = new System.Windows.Forms.RadioButton();
            this.radioBestFitCircle    = new System.Windows.Forms.RadioButton();
            this.listBoxLayers         = new BELMETOListBox();
            this.checkShowPlan          = new BELMETOCheckBox();
            this.checkAlignmentAxis           = new BELMETOCheckBox();
            this.groupChainage       = new System.Windows.Forms.GroupBox();
            this.buttonChainageNone    = new BELMETOButton();
            this.buttonChainageInvert  = new BELMETOButton();
            this.buttonChainageRange   = new BELMETOButton();
            this.buttonChainageAll     = new BELMETOButton();
            this.listBoxChainages      = new BELMETOListBox();
            this.groupColumns        = new System.Windows.Forms.GroupBox();
            this.buttonColDown         = new BELMETOButton();
            this.buttonColUp           = new BELMETOButton();
            this.listBoxColumns        = new BELMETOListBox();
            this.groupResults        = new System.Windows.Forms.GroupBox();
            this.comboMeasureTo        = new BELMETOComboBox();
            this.comboMeaureFrom       = new BELMETOComboBox();
            this.listBoxResults        = new BELMETOListBox();
            this.checkShowResults       = new BELMETOCheckBox();
            this.checkBoxShowClearances = new BELMETOCheckBox();
            this.flowLayoutPanel2    = new System.Windows.Forms.FlowLayoutPanel();
            this.groupPrinter        = new System.Windows.Forms.GroupBox();
            this.checkTitleBlock       = new BELMETOCheckBox();
            this.colorTitleBlock       = new System.Windows.Forms.PictureBox();
            this.checkData             = new BELMETOCheckBox();
            this.colorData             = new System.Windows.Forms.PictureBox();
            this.checkScale            = new BELMETOCheckBox();
            this.colorScale            = new System.Windows.Forms.PictureBox();
            this.checkString           = new BELMETOCheckBox();
            this.colorString           = new System.Windows.Forms.PictureBox();
            this.groupOrientation      = new System.Windows.Forms.GroupBox();
            this.radioLandscape          = new System.Windows.Forms.RadioButton();
            this.radioPortrait           = new System.Windows.Forms.RadioButton();
            this.buttonFont            = new BELMETOButton();
            this.groupPaper            = new System.Windows.Forms.GroupBox();
            this.comboPaperSize          = new BELMETOComboBox();
            this.LabelSize               = new System.Windows.Forms.Label();
            this.comboPrinters         = new BELMETOComboBox();
            this.groupPageSetup      = new System.Windows.Forms.GroupBox();
            this.picturePageSetup      = new System.Windows.Forms.Panel();
            this.groupGap            = new System.Windows.Forms.GroupBox();
            this.entryGapDown          = new System.Windows.Forms.TextBox();
            this.entryGapAcross        = new System.Windows.Forms.TextBox();
            this.LabelDown2            = new System.Windows.Forms.Label();
            this.LabelAcross2          = new System.Windows.Forms.Label();
            this.label6                = new System.Windows.Forms.Label();
            this.label7                = new System.Windows.Forms.Label();
            this.groupPlots          = new System.Windows.Forms.GroupBox();
            this.numericPlotsDown      = new System.Windows.Forms.NumericUpDown();
            this.numericPlotsAcross    = new System.Windows.Forms.NumericUpDown();
            this.LabelDown1            = new System.Windows.Forms.Label();
            this.LabelAcross1          = new System.Windows.Forms.Label();
            this.groupMargin         = new System.Windows.Forms.GroupBox();
            this.comboMarginBot        = new BELMETOComboBox();
            this.entryMarginBottom     = new System.Windows.Forms.TextBox();
            this.LabelBottom           = new System.Windows.Forms.Label();
            this.comboMarginTop        = new BELMETOComboBox();
            this.entryMarginTop        = new System.Windows.Forms.TextBox();
            this.LabelTop              = new System.Windows.Forms.Label();
            this.comboMarginRight      = new BELMETOComboBox();
            this.entryMarginRight      = new System.Windows.Forms.TextBox();
            this.LabelRight            = new System.Windows.Forms.Label();
            this.comboMarginLeft       = new BELMETOComboBox();
            this.entryMarginLeft       = new System.Windows.Forms.TextBox();
            this.LabelLeft             = new System.Windows.Forms.Label();
            this.groupHeader           = new System.Windows.Forms.GroupBox();
            this.buttonHeaderChange    = new BELMETOButton();
            this.checkShowHeader        = new BELMETOCheckBox();
            this.groupFooter           = new System.Windows.Forms.GroupBox();
            this.buttonChangeFooter    = new BELMETOButton();
            this.checkShowFooter        = new BELMETOCheckBox();
            this.groupPictureBoxVariables = new System.Windows.Forms.GroupBox();
            this.buttonPictureBox      = new BELMETOButton();
            this.panel1                = new System.Windows.Forms.Panel();
            this.fontDialog1           = new System.Windows.Forms.FontDialog();
            this.LabelHScale           = new System.Windows.Forms.Label();
            this.entryVScale           = new System.Windows.Forms.TextBox();
            this.LabelVScale           = new System.Windows.Forms.Label();
            this.entryHScale           = new System.Windows.Forms.TextBox();
            this.colorDialog           = new System.Windows.Forms.ColorDialog();
            this.LabelCH               = new System.Windows.Forms.Label();
            this.pictureWarning        = new System.Windows.Forms.PictureBox();
            this.labelWarning          = new System.Windows.Forms.Label();
            this.buttonOk              = new BELMETOButton();
            this.buttonCancel          = new BELMETOButton();
            this.comboChainage         = new BELMETOComboBox();
            this.buttonPrint           = new BELMETOButton();
            this.buttonPrevPage        = new BELMETOToggleButton();
            this.buttonNextPage        = new BELMETOToggleButton();
            this.buttonZoomExtents     = new BELMETOToggleButton();
            this.buttonZoomOut         = new BELMETOToggleButton();
            this.buttonZoomIn          = new BELMETOToggleButton();
            this.toolStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupReportType.SuspendLayout();
            this.groupLayers.SuspendLayout();
            this.groupChainage.SuspendLayout();
            this.groupColumns.SuspendLayout();
            this.groupResults.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.groupPrinter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.colorTitleBlock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorString)).BeginInit();
            this.groupOrientation.SuspendLayout();
            this.groupPaper.SuspendLayout();
            this.groupPageSetup.SuspendLayout();
            this.groupGap.SuspendLayout();
            this.groupPlots.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPlotsDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericPlotsAcross)).BeginInit();
            this.groupMargin.SuspendLayout();
            this.groupHeader.SuspendLayout();
            this.groupFooter.SuspendLayout();
            this.groupPictureBoxVariables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = Properties.Settings.Default.BackgroundColor;
            this.toolStrip1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSettings,
            this.MenuOptions});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1145, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // MenuSettings
            // 
            this.MenuSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MenuSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPrinterSetup,
            this.toolStripSeparator1,
            this.MenuFonts,
            this.toolStripSeparator2,
            this.MenuLogo,
            this.MenuPageDivision,
            this.MenuScale});
            this.MenuSettings.ForeColor = System.Drawing.Color.White;
            this.MenuSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MenuSettings.Name = "MenuSettings";
            this.MenuSettings.Size = new System.Drawing.Size(61, 25);
            this.MenuSettings.Text = "Settings";
            // 
            // MenuPrinterSetup
            // 
            this.MenuPrinterSetup.Name = "MenuPrinterSetup";
            this.MenuPrinterSetup.Size = new System.Drawing.Size(151, 22);
            this.MenuPrinterSetup.Text = "Printer Setup...";
            this.MenuPrinterSetup.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(148, 6);
            // 
            // MenuFonts
            // 
            this.MenuFonts.Name = "MenuFonts";
            this.MenuFonts.Size = new System.Drawing.Size(151, 22);
            this.MenuFonts.Text = "Fonts...";
            this.MenuFonts.Click += new System.EventHandler(this.fontsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(148, 6);
            // 
            // MenuLogo
            // 
            this.MenuLogo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSetHeaderImage,
            this.MenuSetFooterImage,
            this.toolStripSeparator3,
            this.MenuClearHeaderImage,
            this.MenuClearFooterImage});
            this.MenuLogo.Name = "MenuLogo";
            this.MenuLogo.Size = new System.Drawing.Size(151, 22);
            this.MenuLogo.Text = "Logo";
            // 
            // MenuSetHeaderImage
            // 
            this.MenuSetHeaderImage.Name = "MenuSetHeaderImage";
            this.MenuSetHeaderImage.Size = new System.Drawing.Size(178, 22);
            this.MenuSetHeaderImage.Text = "Set Header Image";
            this.MenuSetHeaderImage.Click += new System.EventHandler(this.setHeaderImageToolStripMenuItem_Click);
            // 
            // MenuSetFooterImage
            // 
            this.MenuSetFooterImage.Name = "MenuSetFooterImage";
            this.MenuSetFooterImage.Size = new System.Drawing.Size(178, 22);
            this.MenuSetFooterImage.Text = "Set Footer Image";
            this.MenuSetFooterImage.Click += new System.EventHandler(this.setFooterImageToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(175, 6);
            // 
            // MenuClearHeaderImage
            // 
            this.MenuClearHeaderImage.Name = "MenuClearHeaderImage";
            this.MenuClearHeaderImage.Size = new System.Drawing.Size(178, 22);
            this.MenuClearHeaderImage.Text = "Clear Header Image";
            this.MenuClearHeaderImage.Click += new System.EventHandler(this.clearHeaderImageToolStripMenuItem_Click);
            // 
            // MenuClearFooterImage
            // 
            this.MenuClearFooterImage.Name = "MenuClearFooterImage";
            this.MenuClearFooterImage.Size = new System.Drawing.Size(178, 22);
            this.MenuClearFooterImage.Text = "Clear Footer Image";
            this.MenuClearFooterImage.Click += new System.EventHandler(this.clearFooterImageToolStripMenuItem_Click);
            // 
            // MenuPageDivision
            // 
            this.MenuPageDivision.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSystemDefault,
            this.MenuSetSectionProportion,
            this.MenuSetMaximumSize});
            this.MenuPageDivision.Name = "MenuPageDivision";
            this.MenuPageDivision.Size = new System.Drawing.Size(151, 22);
            this.MenuPageDivision.Text = "Page Division";
            this.MenuPageDivision.Visible = false;
            // 
            // MenuSystemDefault
            // 
            this.MenuSystemDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MenuSystemDefault.Name = "MenuSystemDefault";
            this.MenuSystemDefault.Size = new System.Drawing.Size(201, 22);
            this.MenuSystemDefault.Text = "System Default";
            // 
            // MenuSetSectionProportion
            // 
            this.MenuSetSectionProportion.Name = "MenuSetSectionProportion";
            this.MenuSetSectionProportion.Size = new System.Drawing.Size(201, 22);
            this.MenuSetSectionProportion.Text = "Set Section Proportion...";
            // 
            // MenuSetMaximumSize
            // 
            this.MenuSetMaximumSize.Name = "MenuSetMaximumSize";
            this.MenuSetMaximumSize.Size = new System.Drawing.Size(201, 22);
            this.MenuSetMaximumSize.Text = "Section Maximum Size";
            // 
            // MenuScale
            // 
            this.MenuScale.Name = "MenuScale";
            this.MenuScale.Size = new System.Drawing.Size(151, 22);
            this.MenuScale.Text = "Scale";
            this.MenuScale.Click += new System.EventHandler(this.scaleToolStripMenuItem_Click);
            // 
            // MenuOptions
            // 
            this.MenuOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MenuOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MenuOptions.Name = "MenuOptions";
            this.MenuOptions.ShowDropDownArrow = false;
            this.MenuOptions.Size = new System.Drawing.Size(53, 22);
            this.MenuOptions.Text = "Options";
            this.MenuOptions.Visible = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.groupReportType);
            this.flowLayoutPanel1.Controls.Add(this.groupLayers);
            this.flowLayoutPanel1.Controls.Add(this.groupChainage);
            this.flowLayoutPanel1.Controls.Add(this.groupColumns);
            this.flowLayoutPanel1.Controls.Add(this.groupResults);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 25);
            this.flowLayoutPanel1.MaximumSize = new System.Drawing.Size(300, 720);
            this.flowLayoutPanel1.MinimumSize = new System.Drawing.Size(300, 720);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(300, 720);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // groupReportType
            // 
            this.groupReportType.BackColor = System.Drawing.Color.Transparent;
            this.groupReportType.Controls.Add(this.radioShowBars);
            this.groupReportType.Controls.Add(this.radioShowTables);
            this.groupReportType.Controls.Add(this.radioNoTables);
            this.groupReportType.Controls.Add(this.comboReportType);
            this.groupReportType.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupReportType.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupReportType.Location = new System.Drawing.Point(3, 3);
            this.groupReportType.Name = "groupReportType";
            this.groupReportType.Size = new System.Drawing.Size(294, 68);
            this.groupReportType.TabIndex = 0;
            this.groupReportType.TabStop = false;
            this.groupReportType.Text = "Report Type";
            // 
            // radioShowBars
            // 
            this.radioShowBars.AutoSize = true;
            this.radioShowBars.Location = new System.Drawing.Point(200, 45);
            this.radioShowBars.Name = "radioShowBars";
            this.radioShowBars.Size = new System.Drawing.Size(76, 17);
            this.radioShowBars.TabIndex = 3;
            this.radioShowBars.Text = "Show Bars";
            this.radioShowBars.UseVisualStyleBackColor = true;
            this.radioShowBars.CheckedChanged += new System.EventHandler(this.radioShowBars_CheckedChanged);
            // 
            // radioShowTables
            // 
            this.radioShowTables.AutoSize = true;
            this.radioShowTables.Location = new System.Drawing.Point(100, 45);
            this.radioShowTables.Name = "radioShowTables";
            this.radioShowTables.Size = new System.Drawing.Size(87, 17);
            this.radioShowTables.TabIndex = 2;
            this.radioShowTables.Text = "Show Tables";
            this.radioShowTables.UseVisualStyleBackColor = true;
            this.radioShowTables.CheckedChanged += new System.EventHandler(this.radioShowTables_CheckedChanged);
            // 
            // radioNoTables
            // 
            this.radioNoTables.AutoSize = true;
            this.radioNoTables.Checked = true;
            this.radioNoTables.Location = new System.Drawing.Point(10, 45);
            this.radioNoTables.Name = "radioNoTables";
            this.radioNoTables.Size = new System.Drawing.Size(74, 17);
            this.radioNoTables.TabIndex = 1;
            this.radioNoTables.TabStop = true;
            this.radioNoTables.Text = "No Tables";
            this.radioNoTables.UseVisualStyleBackColor = true;
            this.radioNoTables.CheckedChanged += new System.EventHandler(this.radioNoTables_CheckedChanged);
            // 
            // comboReportType
            // 
            this.comboReportType.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboReportType.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboReportType.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboReportType.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboReportType.DropDownStyle      = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboReportType.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboReportType.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboReportType.FormattingEnabled = true;
            this.comboReportType.Items.AddRange(new object[] {
            "Section"});
            this.comboReportType.Location = new System.Drawing.Point(10, 20);
            this.comboReportType.Name = "comboReportType";
            this.comboReportType.Size = new System.Drawing.Size(274, 21);
            this.comboReportType.TabIndex = 0;
            this.comboReportType.SelectedIndexChanged += new System.EventHandler(this.comboReportType_SelectedIndexChanged);
            // 
            // groupLayers
            // 
            this.groupLayers.Controls.Add(this.radioNoBestFit);
            this.groupLayers.Controls.Add(this.radioBestFitPoints);
            this.groupLayers.Controls.Add(this.radioBestFitCircle);
            this.groupLayers.Controls.Add(this.listBoxLayers);
            this.groupLayers.Controls.Add(this.checkShowPlan);
            this.groupLayers.Controls.Add(this.checkAlignmentAxis);
            this.groupLayers.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupLayers.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupLayers.Location = new System.Drawing.Point(3, 77);
            this.groupLayers.Name = "groupLayers";
            this.groupLayers.Size = new System.Drawing.Size(294, 190);
            this.groupLayers.TabIndex = 1;
            this.groupLayers.TabStop = false;
            this.groupLayers.Text = "Layers:";
            // 
            // radioNoBestFit
            // 
            this.radioNoBestFit.AutoSize = true;
            this.radioNoBestFit.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioNoBestFit.Location = new System.Drawing.Point(13, 165);
            this.radioNoBestFit.Name = "radioNoBestFit";
            this.radioNoBestFit.Size = new System.Drawing.Size(69, 16);
            this.radioNoBestFit.TabIndex = 9;
            this.radioNoBestFit.TabStop = true;
            this.radioNoBestFit.Text = "No Best Fit";
            this.radioNoBestFit.UseVisualStyleBackColor = true;
            this.radioNoBestFit.CheckedChanged += new System.EventHandler(this.radioNoBestFit_CheckedChanged);
            // 
            // radioBestFitPoints
            // 
            this.radioBestFitPoints.AutoSize = true;
            this.radioBestFitPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioBestFitPoints.Location = new System.Drawing.Point(13, 143);
            this.radioBestFitPoints.Name = "radioBestFitPoints";
            this.radioBestFitPoints.Size = new System.Drawing.Size(83, 16);
            this.radioBestFitPoints.TabIndex = 8;
            this.radioBestFitPoints.Text = "Best Fit Points";
            this.radioBestFitPoints.UseVisualStyleBackColor = true;
            this.radioBestFitPoints.CheckedChanged += new System.EventHandler(this.radioBestFitPoints_CheckedChanged);
            // 
            // radioBestFitCircle
            // 
            this.radioBestFitCircle.AutoSize = true;
            this.radioBestFitCircle.Checked = true;
            this.radioBestFitCircle.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioBestFitCircle.Location = new System.Drawing.Point(13, 121);
            this.radioBestFitCircle.Name = "radioBestFitCircle";
            this.radioBestFitCircle.Size = new System.Drawing.Size(81, 16);
            this.radioBestFitCircle.TabIndex = 7;
            this.radioBestFitCircle.TabStop = true;
            this.radioBestFitCircle.Text = "Best Fit Circle";
            this.radioBestFitCircle.UseVisualStyleBackColor = true;
            this.radioBestFitCircle.CheckedChanged += new System.EventHandler(this.radioBestFitCircle_CheckedChanged);
            // 
            // listBoxLayers
            // 
            this.listBoxLayers.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
            this.listBoxLayers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxLayers.FormattingEnabled = true;
            this.listBoxLayers.ItemHeight = 22;
            this.listBoxLayers.Location = new System.Drawing.Point(9, 19);
            this.listBoxLayers.Name = "listBoxLayers";
            this.listBoxLayers.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxLayers.Size = new System.Drawing.Size(275, 96);
            this.listBoxLayers.TabIndex = 5;
            this.listBoxLayers.SelectedIndexChanged += new System.EventHandler(this.listBoxLayers_SelectedIndexChanged);
            // 
            // checkShowPlan
            // 
            this.checkShowPlan.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkShowPlan.Checked = false;
            this.checkShowPlan.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkShowPlan.Location = new System.Drawing.Point(144, 143);
            this.checkShowPlan.Name = "checkShowPlan";
            this.checkShowPlan.Size = new System.Drawing.Size(132, 16);
            this.checkShowPlan.TabIndex = 2;
            this.checkShowPlan.Text = "Show Plan                                ";
            this.checkShowPlan.UseVisualStyleBackColor = true;
            this.checkShowPlan.Click += new System.EventHandler(this.checkShowPlan_CheckedChanged);
            // 
            // checkAlignmentAxis
            // 
            this.checkAlignmentAxis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkAlignmentAxis.Checked = false;
            this.checkAlignmentAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkAlignmentAxis.Location = new System.Drawing.Point(144, 121);
            this.checkAlignmentAxis.Name = "checkAlignmentAxis";
            this.checkAlignmentAxis.Size = new System.Drawing.Size(132, 16);
            this.checkAlignmentAxis.TabIndex = 1;
            this.checkAlignmentAxis.Text = "Alignment Axis on Section";
            this.checkAlignmentAxis.UseVisualStyleBackColor = true;
            this.checkAlignmentAxis.Click += new System.EventHandler(this.checkAlignmentAxis_CheckedChanged);
            // 
            // groupChainage
            // 
            this.groupChainage.Controls.Add(this.buttonChainageNone);
            this.groupChainage.Controls.Add(this.buttonChainageInvert);
            this.groupChainage.Controls.Add(this.buttonChainageRange);
            this.groupChainage.Controls.Add(this.buttonChainageAll);
            this.groupChainage.Controls.Add(this.listBoxChainages);
            this.groupChainage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupChainage.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupChainage.Location = new System.Drawing.Point(3, 273);
            this.groupChainage.Name = "groupChainage";
            this.groupChainage.Size = new System.Drawing.Size(294, 129);
            this.groupChainage.TabIndex = 6;
            this.groupChainage.TabStop = false;
            this.groupChainage.Text = "Chainage:";
            // 
            // buttonChainageNone
            // 
            this.buttonChainageNone.Location = new System.Drawing.Point(224, 92);
            this.buttonChainageNone.Name = "buttonChainageNone";
            this.buttonChainageNone.Size = new System.Drawing.Size(64, 23);
            this.buttonChainageNone.TabIndex = 4;
            this.buttonChainageNone.Text = "None";
            this.buttonChainageNone.UseVisualStyleBackColor = true;
            this.buttonChainageNone.Click += new System.EventHandler(this.buttonChainageNone_Click);
            // 
            // buttonChainageInvert
            // 
            this.buttonChainageInvert.Location = new System.Drawing.Point(224, 68);
            this.buttonChainageInvert.Name = "buttonChainageInvert";
            this.buttonChainageInvert.Size = new System.Drawing.Size(64, 23);
            this.buttonChainageInvert.TabIndex = 3;
            this.buttonChainageInvert.Text = "Invert";
            this.buttonChainageInvert.UseVisualStyleBackColor = true;
            this.buttonChainageInvert.Click += new System.EventHandler(this.buttonChainageInvert_Click);
            // 
            // buttonChainageRange
            // 
            this.buttonChainageRange.Location = new System.Drawing.Point(224, 43);
            this.buttonChainageRange.Name = "buttonChainageRange";
            this.buttonChainageRange.Size = new System.Drawing.Size(64, 23);
            this.buttonChainageRange.TabIndex = 2;
            this.buttonChainageRange.Text = "Range";
            this.buttonChainageRange.UseVisualStyleBackColor = true;
            this.buttonChainageRange.Click += new System.EventHandler(this.buttonChainageRange_Click);
            // 
            // buttonChainageAll
            // 
            this.buttonChainageAll.Location = new System.Drawing.Point(224, 19);
            this.buttonChainageAll.Name = "buttonChainageAll";
            this.buttonChainageAll.Size = new System.Drawing.Size(64, 23);
            this.buttonChainageAll.TabIndex = 1;
            this.buttonChainageAll.Text = "All";
            this.buttonChainageAll.UseVisualStyleBackColor = true;
            this.buttonChainageAll.Click += new System.EventHandler(this.buttonChainageAll_Click);
            // 
            // listBoxChainages
            // 
            this.listBoxChainages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
            this.listBoxChainages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxChainages.FormattingEnabled = true;
            this.listBoxChainages.ItemHeight = 22;
            this.listBoxChainages.Location = new System.Drawing.Point(9, 19);
            this.listBoxChainages.Name = "listBoxChainages";
            this.listBoxChainages.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxChainages.Size = new System.Drawing.Size(209, 96);
            this.listBoxChainages.TabIndex = 0;
            this.listBoxChainages.SelectedIndexChanged += new System.EventHandler(this.listBoxChainages_SelectedIndexChanged);
            // 
            // groupColumns
            // 
            this.groupColumns.Controls.Add(this.buttonColDown);
            this.groupColumns.Controls.Add(this.buttonColUp);
            this.groupColumns.Controls.Add(this.listBoxColumns);
            this.groupColumns.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupColumns.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupColumns.Location = new System.Drawing.Point(3, 408);
            this.groupColumns.Name = "groupColumns";
            this.groupColumns.Size = new System.Drawing.Size(294, 99);
            this.groupColumns.TabIndex = 4;
            this.groupColumns.TabStop = false;
            this.groupColumns.Text = "Columns:";
            // 
            // buttonColDown
            // 
            this.buttonColDown.Location = new System.Drawing.Point(224, 45);
            this.buttonColDown.Name = "buttonColDown";
            this.buttonColDown.Size = new System.Drawing.Size(64, 23);
            this.buttonColDown.TabIndex = 2;
            this.buttonColDown.Text = "Down";
            this.buttonColDown.UseVisualStyleBackColor = true;
            // 
            // buttonColUp
            // 
            this.buttonColUp.Enabled = false;
            this.buttonColUp.Location = new System.Drawing.Point(224, 19);
            this.buttonColUp.Name = "buttonColUp";
            this.buttonColUp.Size = new System.Drawing.Size(64, 23);
            this.buttonColUp.TabIndex = 1;
            this.buttonColUp.Text = "Up";
            this.buttonColUp.UseVisualStyleBackColor = true;
            // 
            // listBoxColumns
            // 
            this.listBoxColumns.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.listBoxColumns.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxColumns.FormattingEnabled = true;
            this.listBoxColumns.ItemHeight = 22;
            this.listBoxColumns.Items.AddRange(new object[] {
            "Easting",
            "Northing",
            "Offset",
            "Level"});
            this.listBoxColumns.Location = new System.Drawing.Point(7, 19);
            this.listBoxColumns.Name = "listBoxColumns";
            this.listBoxColumns.ScrollAlwaysVisible = true;
            this.listBoxColumns.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxColumns.Size = new System.Drawing.Size(211, 70);
            this.listBoxColumns.TabIndex = 0;
            this.listBoxColumns.SelectedIndexChanged += new System.EventHandler(this.listBoxColumns_SelectedIndexChanged);
            // 
            // groupResults
            // 
            this.groupResults.Controls.Add(this.comboMeasureTo);
            this.groupResults.Controls.Add(this.comboMeaureFrom);
            this.groupResults.Controls.Add(this.listBoxResults);
            this.groupResults.Controls.Add(this.checkShowResults);
            this.groupResults.Controls.Add(this.checkBoxShowClearances);
            this.groupResults.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupResults.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupResults.Location = new System.Drawing.Point(3, 513);
            this.groupResults.Name = "groupResults";
            this.groupResults.Size = new System.Drawing.Size(294, 177);
            this.groupResults.TabIndex = 5;
            this.groupResults.TabStop = false;
            this.groupResults.Text = "Results:";
            // 
            // comboMeasureTo
            // 
            this.comboMeasureTo.BackColor = Properties.Settings.Default.BackgroundColor;
            this.comboMeasureTo.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMeasureTo.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMeasureTo.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMeasureTo.DropDownStyle      = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMeasureTo.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboMeasureTo.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboMeasureTo.FormattingEnabled = true;
            this.comboMeasureTo.Location = new System.Drawing.Point(163, 143);
            this.comboMeasureTo.Name = "comboMeasureTo";
            this.comboMeasureTo.Size = new System.Drawing.Size(121, 21);
            this.comboMeasureTo.TabIndex = 8;
            // 
            // comboMeaureFrom
            // 
            this.comboMeaureFrom.BackColor = Properties.Settings.Default.BackgroundColor;
            this.comboMeaureFrom.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMeaureFrom.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMeaureFrom.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMeaureFrom.DropDownStyle      = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMeaureFrom.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboMeaureFrom.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboMeaureFrom.FormattingEnabled = true;
            this.comboMeaureFrom.Location = new System.Drawing.Point(10, 143);
            this.comboMeaureFrom.Name = "comboMeaureFrom";
            this.comboMeaureFrom.Size = new System.Drawing.Size(121, 21);
            this.comboMeaureFrom.TabIndex = 7;
            // 
            // listBoxResults
            // 
            this.listBoxResults.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
            this.listBoxResults.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxResults.FormattingEnabled = true;
            this.listBoxResults.ItemHeight = 22;
            this.listBoxResults.Location = new System.Drawing.Point(7, 19);
            this.listBoxResults.Name = "listBoxResults";
            this.listBoxResults.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxResults.Size = new System.Drawing.Size(281, 96);
            this.listBoxResults.TabIndex = 0;
            this.listBoxResults.SelectedIndexChanged += new System.EventHandler(this.listBoxResults_SelectedIndexChanged);
            // 
            // checkShowResults
            // 
            this.checkShowResults.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkShowResults.Checked = false;
            this.checkShowResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkShowResults.Location = new System.Drawing.Point(9, 121);
            this.checkShowResults.Name = "checkShowResults";
            this.checkShowResults.Size = new System.Drawing.Size(132, 16);
            this.checkShowResults.TabIndex = 3;
            this.checkShowResults.Text = "Show Results                         ";
            this.checkShowResults.UseVisualStyleBackColor = true;
            this.checkShowResults.Click += new System.EventHandler(this.checkShowResults_CheckedChanged);
            // 
            // checkBoxShowClearances
            // 
            this.checkBoxShowClearances.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkBoxShowClearances.Checked = false;
            this.checkBoxShowClearances.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxShowClearances.Location = new System.Drawing.Point(147, 118);
            this.checkBoxShowClearances.Name = "checkBoxShowClearances";
            this.checkBoxShowClearances.Size = new System.Drawing.Size(141, 23);
            this.checkBoxShowClearances.TabIndex = 6;
            this.checkBoxShowClearances.Text = "Show Clearances";
            this.checkBoxShowClearances.UseVisualStyleBackColor = false;
            this.checkBoxShowClearances.Click += new System.EventHandler(this.checkBoxShowClearances_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.groupPrinter);
            this.flowLayoutPanel2.Controls.Add(this.groupPageSetup);
            this.flowLayoutPanel2.Controls.Add(this.groupMargin);
            this.flowLayoutPanel2.Controls.Add(this.groupHeader);
            this.flowLayoutPanel2.Controls.Add(this.groupFooter);
            this.flowLayoutPanel2.Controls.Add(this.groupPictureBoxVariables);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(845, 25);
            this.flowLayoutPanel2.MaximumSize = new System.Drawing.Size(300, 620);
            this.flowLayoutPanel2.MinimumSize = new System.Drawing.Size(300, 620);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(300, 620);
            this.flowLayoutPanel2.TabIndex = 2;
            // 
            // groupPrinter
            // 
            this.groupPrinter.Controls.Add(this.checkTitleBlock);
            this.groupPrinter.Controls.Add(this.colorTitleBlock);
            this.groupPrinter.Controls.Add(this.checkData);
            this.groupPrinter.Controls.Add(this.colorData);
            this.groupPrinter.Controls.Add(this.checkScale);
            this.groupPrinter.Controls.Add(this.colorScale);
            this.groupPrinter.Controls.Add(this.checkString);
            this.groupPrinter.Controls.Add(this.colorString);
            this.groupPrinter.Controls.Add(this.groupOrientation);
            this.groupPrinter.Controls.Add(this.buttonFont);
            this.groupPrinter.Controls.Add(this.groupPaper);
            this.groupPrinter.Controls.Add(this.comboPrinters);
            this.groupPrinter.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupPrinter.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor; 
            this.groupPrinter.Location = new System.Drawing.Point(3, 3);
            this.groupPrinter.Name = "groupPrinter";
            this.groupPrinter.Size = new System.Drawing.Size(294, 180);
            this.groupPrinter.TabIndex = 0;
            this.groupPrinter.TabStop = false;
            this.groupPrinter.Text = "Printer";
            // 
            // checkTitleBlock
            // 
            this.checkTitleBlock.BackColor = System.Drawing.Color.Transparent;
            this.checkTitleBlock.Checked = true;
            this.checkTitleBlock.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkTitleBlock.Location = new System.Drawing.Point(216, 158);
            this.checkTitleBlock.Name = "checkTitleBlock";
            this.checkTitleBlock.Size = new System.Drawing.Size(72, 18);
            this.checkTitleBlock.TabIndex = 11;
            this.checkTitleBlock.Text = "Title Block";
            this.checkTitleBlock.UseVisualStyleBackColor = false;
            this.checkTitleBlock.Click += new System.EventHandler(this.checkText_CheckedChanged);
            // 
            // colorTitleBlock
            // 
            this.colorTitleBlock.BackColor = System.Drawing.Color.Black;
            this.colorTitleBlock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorTitleBlock.Location = new System.Drawing.Point(195, 158);
            this.colorTitleBlock.Name = "colorTitleBlock";
            this.colorTitleBlock.Size = new System.Drawing.Size(16, 16);
            this.colorTitleBlock.TabIndex = 10;
            this.colorTitleBlock.TabStop = false;
            // 
            // checkData
            // 
            this.checkData.BackColor = System.Drawing.Color.Transparent;
            this.checkData.Checked = true;
            this.checkData.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkData.Location = new System.Drawing.Point(216, 137);
            this.checkData.Name = "checkData";
            this.checkData.Size = new System.Drawing.Size(55, 18);
            this.checkData.TabIndex = 9;
            this.checkData.Text = "Data";
            this.checkData.UseVisualStyleBackColor = false;
            this.checkData.Click += new System.EventHandler(this.checkText_CheckedChanged);
            // 
            // colorData
            // 
            this.colorData.BackColor = System.Drawing.Color.Black;
            this.colorData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorData.Location = new System.Drawing.Point(195, 137);
            this.colorData.Name = "colorData";
            this.colorData.Size = new System.Drawing.Size(16, 16);
            this.colorData.TabIndex = 8;
            this.colorData.TabStop = false;
            // 
            // checkScale
            // 
            this.checkScale.BackColor = System.Drawing.Color.Transparent;
            this.checkScale.Checked = true;
            this.checkScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkScale.Location = new System.Drawing.Point(216, 117);
            this.checkScale.Name = "checkScale";
            this.checkScale.Size = new System.Drawing.Size(58, 18);
            this.checkScale.TabIndex = 7;
            this.checkScale.Text = "Scale";
            this.checkScale.UseVisualStyleBackColor = false;
            this.checkScale.Click += new System.EventHandler(this.checkText_CheckedChanged);
            // 
            // colorScale
            // 
            this.colorScale.BackColor = System.Drawing.Color.Black;
            this.colorScale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorScale.Location = new System.Drawing.Point(195, 117);
            this.colorScale.Name = "colorScale";
            this.colorScale.Size = new System.Drawing.Size(16, 16);
            this.colorScale.TabIndex = 6;
            this.colorScale.TabStop = false;
            // 
            // checkString
            // 
            this.checkString.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkString.Checked = true;
            this.checkString.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkString.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkString.Location = new System.Drawing.Point(216, 96);
            this.checkString.Name = "checkString";
            this.checkString.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkString.Size = new System.Drawing.Size(59, 18);
            this.checkString.TabIndex = 5;
            this.checkString.Text = "String";
            this.checkString.UseVisualStyleBackColor = false;
            this.checkString.Click += new System.EventHandler(this.checkText_CheckedChanged);
            // 
            // colorString
            // 
            this.colorString.BackColor = System.Drawing.Color.Black;
            this.colorString.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorString.Location = new System.Drawing.Point(195, 96);
            this.colorString.Name = "colorString";
            this.colorString.Size = new System.Drawing.Size(16, 16);
            this.colorString.TabIndex = 4;
            this.colorString.TabStop = false;
            // 
            // groupOrientation
            // 
            this.groupOrientation.Controls.Add(this.radioLandscape);
            this.groupOrientation.Controls.Add(this.radioPortrait);
            this.groupOrientation.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupOrientation.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupOrientation.Location = new System.Drawing.Point(10, 103);
            this.groupOrientation.Name = "groupOrientation";
            this.groupOrientation.Size = new System.Drawing.Size(179, 71);
            this.groupOrientation.TabIndex = 3;
            this.groupOrientation.TabStop = false;
            this.groupOrientation.Text = "Orientation";
            // 
            // radioLandscape
            // 
            this.radioLandscape.AutoSize = true;
            this.radioLandscape.Location = new System.Drawing.Point(15, 40);
            this.radioLandscape.Name = "radioLandscape";
            this.radioLandscape.Size = new System.Drawing.Size(78, 17);
            this.radioLandscape.TabIndex = 1;
            this.radioLandscape.Text = "Landscape";
            this.radioLandscape.UseVisualStyleBackColor = true;
            this.radioLandscape.CheckedChanged += new System.EventHandler(this.radioLandscape_CheckedChanged);
            // 
            // radioPortrait
            // 
            this.radioPortrait.AutoSize = true;
            this.radioPortrait.Checked = true;
            this.radioPortrait.Location = new System.Drawing.Point(15, 20);
            this.radioPortrait.Name = "radioPortrait";
            this.radioPortrait.Size = new System.Drawing.Size(58, 17);
            this.radioPortrait.TabIndex = 0;
            this.radioPortrait.TabStop = true;
            this.radioPortrait.Text = "Portrait";
            this.radioPortrait.UseVisualStyleBackColor = true;
            // 
            // buttonFont
            // 
            this.buttonFont.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonFont.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFont.Location = new System.Drawing.Point(195, 67);
            this.buttonFont.Name = "buttonFont";
            this.buttonFont.Size = new System.Drawing.Size(90, 21);
            this.buttonFont.TabIndex = 2;
            this.buttonFont.Text = "Font";
            this.buttonFont.UseVisualStyleBackColor = false;
            this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
            // 
            // groupPaper
            // 
            this.groupPaper.Controls.Add(this.comboPaperSize);
            this.groupPaper.Controls.Add(this.LabelSize);
            this.groupPaper.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupPaper.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupPaper.Location = new System.Drawing.Point(10, 47);
            this.groupPaper.Name = "groupPaper";
            this.groupPaper.Size = new System.Drawing.Size(179, 50);
            this.groupPaper.TabIndex = 1;
            this.groupPaper.TabStop = false;
            this.groupPaper.Text = "Paper:";
            // 
            // comboPaperSize
            // 
            this.comboPaperSize.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboPaperSize.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboPaperSize.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboPaperSize.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboPaperSize.DropDownStyle      = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPaperSize.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboPaperSize.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboPaperSize.FormattingEnabled = true;
            this.comboPaperSize.Items.AddRange(new object[] {
            "A0",
            "A1",
            "A2",
            "A3",
            "A4",
            "A5",
            "Ledger",
            "Legal",
            "Letter"});
            this.comboPaperSize.Location = new System.Drawing.Point(50, 20);
            this.comboPaperSize.Name = "comboPaperSize";
            this.comboPaperSize.Size = new System.Drawing.Size(121, 21);
            this.comboPaperSize.TabIndex = 1;
            this.comboPaperSize.SelectedIndexChanged += new System.EventHandler(this.comboPaperSize_SelectedIndexChanged);
            // 
            // LabelSize
            // 
            this.LabelSize.AutoSize = true;
            this.LabelSize.Location = new System.Drawing.Point(10, 23);
            this.LabelSize.Name = "LabelSize";
            this.LabelSize.Size = new System.Drawing.Size(30, 13);
            this.LabelSize.TabIndex = 0;
            this.LabelSize.Text = "Size:";
            // 
            // comboPrinters
            // 
            this.comboPrinters.BackColor = Properties.Settings.Default.BackgroundColor;
            this.comboPrinters.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboPrinters.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboPrinters.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboPrinters.DropDownStyle      = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPrinters.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboPrinters.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboPrinters.FormattingEnabled = true;
            this.comboPrinters.Location = new System.Drawing.Point(10, 20);
            this.comboPrinters.Name = "comboPrinters";
            this.comboPrinters.Size = new System.Drawing.Size(274, 21);
            this.comboPrinters.TabIndex = 0;
            // 
            // groupPageSetup
            // 
            this.groupPageSetup.Controls.Add(this.picturePageSetup);
            this.groupPageSetup.Controls.Add(this.groupGap);
            this.groupPageSetup.Controls.Add(this.groupPlots);
            this.groupPageSetup.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupPageSetup.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupPageSetup.Location = new System.Drawing.Point(3, 189);
            this.groupPageSetup.Name = "groupPageSetup";
            this.groupPageSetup.Size = new System.Drawing.Size(294, 177);
            this.groupPageSetup.TabIndex = 1;
            this.groupPageSetup.TabStop = false;
            this.groupPageSetup.Text = "Page Setup";
            // 
            // picturePageSetup
            // 
            this.picturePageSetup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picturePageSetup.Location = new System.Drawing.Point(10, 19);
            this.picturePageSetup.Name = "picturePageSetup";
            this.picturePageSetup.Size = new System.Drawing.Size(147, 107);
            this.picturePageSetup.TabIndex = 3;
            this.picturePageSetup.Paint += new System.Windows.Forms.PaintEventHandler(this.picturePageSetup_Paint);
            // 
            // groupGap
            // 
            this.groupGap.Controls.Add(this.entryGapDown);
            this.groupGap.Controls.Add(this.entryGapAcross);
            this.groupGap.Controls.Add(this.LabelDown2);
            this.groupGap.Controls.Add(this.LabelAcross2);
            this.groupGap.Controls.Add(this.label6);
            this.groupGap.Controls.Add(this.label7);
            this.groupGap.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupGap.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupGap.Location = new System.Drawing.Point(173, 92);
            this.groupGap.Name = "groupGap";
            this.groupGap.Size = new System.Drawing.Size(115, 73);
            this.groupGap.TabIndex = 2;
            this.groupGap.TabStop = false;
            this.groupGap.Text = "Gap between plots:";
            // 
            // entryGapDown
            // 
            this.entryGapDown.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryGapDown.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryGapDown.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryGapDown.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryGapDown.Location = new System.Drawing.Point(50, 45);
            this.entryGapDown.Name = "entryGapDown";
            this.entryGapDown.Size = new System.Drawing.Size(36, 20);
            this.entryGapDown.TabIndex = 3;
            this.entryGapDown.Text = "10";
            this.entryGapDown.TextChanged += new System.EventHandler(this.entryGapDown_TextChanged);
            // 
            // entryGapAcross
            // 
            this.entryGapAcross.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryGapAcross.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryGapAcross.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryGapAcross.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryGapAcross.Location = new System.Drawing.Point(50, 20);
            this.entryGapAcross.Name = "entryGapAcross";
            this.entryGapAcross.Size = new System.Drawing.Size(36, 20);
            this.entryGapAcross.TabIndex = 2;
            this.entryGapAcross.Text = "10";
            this.entryGapAcross.TextChanged += new System.EventHandler(this.entryGapAcross_TextChanged);
            // 
            // LabelDown2
            // 
            this.LabelDown2.AutoSize = true;
            this.LabelDown2.Location = new System.Drawing.Point(10, 48);
            this.LabelDown2.Name = "LabelDown2";
            this.LabelDown2.Size = new System.Drawing.Size(35, 13);
            this.LabelDown2.TabIndex = 1;
            this.LabelDown2.Text = "Down";
            // 
            // LabelAcross2
            // 
            this.LabelAcross2.AutoSize = true;
            this.LabelAcross2.Location = new System.Drawing.Point(10, 23);
            this.LabelAcross2.Name = "LabelAcross2";
            this.LabelAcross2.Size = new System.Drawing.Size(39, 13);
            this.LabelAcross2.TabIndex = 0;
            this.LabelAcross2.Text = "Across";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(85, 23);
            this.label6.Margin = new System.Windows.Forms.Padding(0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "mm";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(85, 48);
            this.label7.Margin = new System.Windows.Forms.Padding(0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(23, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "mm";
            // 
            // groupPlots
            // 
            this.groupPlots.Controls.Add(this.numericPlotsDown);
            this.groupPlots.Controls.Add(this.numericPlotsAcross);
            this.groupPlots.Controls.Add(this.LabelDown1);
            this.groupPlots.Controls.Add(this.LabelAcross1);
            this.groupPlots.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupPlots.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupPlots.Location = new System.Drawing.Point(173, 13);
            this.groupPlots.Name = "groupPlots";
            this.groupPlots.Size = new System.Drawing.Size(115, 73);
            this.groupPlots.TabIndex = 1;
            this.groupPlots.TabStop = false;
            this.groupPlots.Text = "Number of plots:";
            // 
            // numericPlotsDown
            // 
            this.numericPlotsDown.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.numericPlotsDown.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericPlotsDown.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericPlotsDown.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.numericPlotsDown.Location = new System.Drawing.Point(60, 45);
            this.numericPlotsDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericPlotsDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericPlotsDown.Name = "numericPlotsDown";
            this.numericPlotsDown.Size = new System.Drawing.Size(48, 20);
            this.numericPlotsDown.TabIndex = 3;
            this.numericPlotsDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericPlotsDown.ValueChanged += new System.EventHandler(this.numericPlotsDown_ValueChanged);
            // 
            // numericPlotsAcross
            // 
            this.numericPlotsAcross.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.numericPlotsAcross.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericPlotsAcross.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericPlotsAcross.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.numericPlotsAcross.Location = new System.Drawing.Point(60, 20);
            this.numericPlotsAcross.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericPlotsAcross.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericPlotsAcross.Name = "numericPlotsAcross";
            this.numericPlotsAcross.Size = new System.Drawing.Size(48, 20);
            this.numericPlotsAcross.TabIndex = 2;
            this.numericPlotsAcross.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericPlotsAcross.ValueChanged += new System.EventHandler(this.numericPlotsAcross_ValueChanged);
            // 
            // LabelDown1
            // 
            this.LabelDown1.AutoSize = true;
            this.LabelDown1.Location = new System.Drawing.Point(10, 48);
            this.LabelDown1.Name = "LabelDown1";
            this.LabelDown1.Size = new System.Drawing.Size(35, 13);
            this.LabelDown1.TabIndex = 1;
            this.LabelDown1.Text = "Down";
            // 
            // LabelAcross1
            // 
            this.LabelAcross1.AutoSize = true;
            this.LabelAcross1.Location = new System.Drawing.Point(10, 23);
            this.LabelAcross1.Name = "LabelAcross1";
            this.LabelAcross1.Size = new System.Drawing.Size(39, 13);
            this.LabelAcross1.TabIndex = 0;
            this.LabelAcross1.Text = "Across";
            // 
            // groupMargin
            // 
            this.groupMargin.Controls.Add(this.comboMarginBot);
            this.groupMargin.Controls.Add(this.entryMarginBottom);
            this.groupMargin.Controls.Add(this.LabelBottom);
            this.groupMargin.Controls.Add(this.comboMarginTop);
            this.groupMargin.Controls.Add(this.entryMarginTop);
            this.groupMargin.Controls.Add(this.LabelTop);
            this.groupMargin.Controls.Add(this.comboMarginRight);
            this.groupMargin.Controls.Add(this.entryMarginRight);
            this.groupMargin.Controls.Add(this.LabelRight);
            this.groupMargin.Controls.Add(this.comboMarginLeft);
            this.groupMargin.Controls.Add(this.entryMarginLeft);
            this.groupMargin.Controls.Add(this.LabelLeft);
            this.groupMargin.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupMargin.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupMargin.Location = new System.Drawing.Point(3, 372);
            this.groupMargin.Name = "groupMargin";
            this.groupMargin.Size = new System.Drawing.Size(294, 81);
            this.groupMargin.TabIndex = 2;
            this.groupMargin.TabStop = false;
            this.groupMargin.Text = "Margin";
            // 
            // comboMarginBot
            // 
            this.comboMarginBot.BackColor = Properties.Settings.Default.BackgroundColor;
            this.comboMarginBot.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMarginBot.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMarginBot.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMarginBot.DropDownStyle      = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMarginBot.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboMarginBot.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboMarginBot.FormattingEnabled = true;
            this.comboMarginBot.Items.AddRange(new object[] {
            "mm",
            "cm",
            "inch",
            "points"});
            this.comboMarginBot.Location = new System.Drawing.Point(233, 43);
            this.comboMarginBot.Name = "comboMarginBot";
            this.comboMarginBot.Size = new System.Drawing.Size(50, 21);
            this.comboMarginBot.TabIndex = 11;
            this.comboMarginBot.TabStop = false;
            this.comboMarginBot.SelectedIndexChanged += new System.EventHandler(this.comboMarginBot_SelectedIndexChanged);
            // 
            // entryMarginBottom
            // 
            this.entryMarginBottom.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryMarginBottom.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMarginBottom.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMarginBottom.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryMarginBottom.Location = new System.Drawing.Point(187, 43);
            this.entryMarginBottom.Name = "entryMarginBottom";
            this.entryMarginBottom.Size = new System.Drawing.Size(40, 20);
            this.entryMarginBottom.TabIndex = 10;
            this.entryMarginBottom.Leave += new System.EventHandler(this.entryMarginBottom_Leave);
            // 
            // LabelBottom
            // 
            this.LabelBottom.AutoSize = true;
            this.LabelBottom.Location = new System.Drawing.Point(146, 46);
            this.LabelBottom.Name = "LabelBottom";
            this.LabelBottom.Size = new System.Drawing.Size(43, 13);
            this.LabelBottom.TabIndex = 9;
            this.LabelBottom.Text = "Bottom:";
            // 
            // comboMarginTop
            // 
            this.comboMarginTop.BackColor = Properties.Settings.Default.BackgroundColor;
            this.comboMarginTop.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMarginTop.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMarginTop.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMarginTop.DropDownStyle      = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMarginTop.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboMarginTop.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboMarginTop.FormattingEnabled = true;
            this.comboMarginTop.Items.AddRange(new object[] {
            "mm",
            "cm",
            "inch",
            "points"});
            this.comboMarginTop.Location = new System.Drawing.Point(90, 43);
            this.comboMarginTop.Name = "comboMarginTop";
            this.comboMarginTop.Size = new System.Drawing.Size(50, 21);
            this.comboMarginTop.TabIndex = 8;
            this.comboMarginTop.TabStop = false;
            this.comboMarginTop.SelectedIndexChanged += new System.EventHandler(this.comboMarginTop_SelectedIndexChanged);
            // 
            // entryMarginTop
            // 
            this.entryMarginTop.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryMarginTop.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMarginTop.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMarginTop.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryMarginTop.Location = new System.Drawing.Point(44, 43);
            this.entryMarginTop.Name = "entryMarginTop";
            this.entryMarginTop.Size = new System.Drawing.Size(40, 20);
            this.entryMarginTop.TabIndex = 7;
            this.entryMarginTop.Leave += new System.EventHandler(this.entryMarginTop_Leave);
            // 
            // LabelTop
            // 
            this.LabelTop.AutoSize = true;
            this.LabelTop.Location = new System.Drawing.Point(9, 46);
            this.LabelTop.Name = "LabelTop";
            this.LabelTop.Size = new System.Drawing.Size(29, 13);
            this.LabelTop.TabIndex = 6;
            this.LabelTop.Text = "Top:";
            // 
            // comboMarginRight
            // 
            this.comboMarginRight.BackColor = Properties.Settings.Default.BackgroundColor;
            this.comboMarginRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMarginRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMarginRight.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMarginRight.DropDownStyle      = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMarginRight.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboMarginRight.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboMarginRight.FormattingEnabled = true;
            this.comboMarginRight.Items.AddRange(new object[] {
            "mm",
            "cm",
            "inch",
            "points"});
            this.comboMarginRight.Location = new System.Drawing.Point(233, 17);
            this.comboMarginRight.Name = "comboMarginRight";
            this.comboMarginRight.Size = new System.Drawing.Size(50, 21);
            this.comboMarginRight.TabIndex = 5;
            this.comboMarginRight.TabStop = false;
            this.comboMarginRight.SelectedIndexChanged += new System.EventHandler(this.comboMarginRight_SelectedIndexChanged);
            // 
            // entryMarginRight
            // 
            this.entryMarginRight.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryMarginRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMarginRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMarginRight.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryMarginRight.Location = new System.Drawing.Point(187, 17);
            this.entryMarginRight.Name = "entryMarginRight";
            this.entryMarginRight.Size = new System.Drawing.Size(40, 20);
            this.entryMarginRight.TabIndex = 4;
            this.entryMarginRight.Leave += new System.EventHandler(this.entryMarginRight_Leave);
            // 
            // LabelRight
            // 
            this.LabelRight.AutoSize = true;
            this.LabelRight.Location = new System.Drawing.Point(146, 20);
            this.LabelRight.Name = "LabelRight";
            this.LabelRight.Size = new System.Drawing.Size(35, 13);
            this.LabelRight.TabIndex = 3;
            this.LabelRight.Text = "Right:";
            // 
            // comboMarginLeft
            // 
            this.comboMarginLeft.BackColor = Properties.Settings.Default.BackgroundColor;
            this.comboMarginLeft.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMarginLeft.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMarginLeft.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboMarginLeft.DropDownStyle      = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMarginLeft.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboMarginLeft.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboMarginLeft.FormattingEnabled = true;
            this.comboMarginLeft.Items.AddRange(new object[] {
            "mm",
            "cm",
            "inch",
            "points"});
            this.comboMarginLeft.Location = new System.Drawing.Point(90, 17);
            this.comboMarginLeft.Name = "comboMarginLeft";
            this.comboMarginLeft.Size = new System.Drawing.Size(50, 21);
            this.comboMarginLeft.TabIndex = 2;
            this.comboMarginLeft.TabStop = false;
            this.comboMarginLeft.SelectedIndexChanged += new System.EventHandler(this.comboMarginLeft_SelectedIndexChanged);
            // 
            // entryMarginLeft
            // 
            this.entryMarginLeft.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryMarginLeft.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMarginLeft.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMarginLeft.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryMarginLeft.Location = new System.Drawing.Point(44, 17);
            this.entryMarginLeft.Name = "entryMarginLeft";
            this.entryMarginLeft.Size = new System.Drawing.Size(40, 20);
            this.entryMarginLeft.TabIndex = 1;
            this.entryMarginLeft.Leave += new System.EventHandler(this.entryMarginLeft_Leave);
            // 
            // LabelLeft
            // 
            this.LabelLeft.AutoSize = true;
            this.LabelLeft.Location = new System.Drawing.Point(10, 20);
            this.LabelLeft.Name = "LabelLeft";
            this.LabelLeft.Size = new System.Drawing.Size(28, 13);
            this.LabelLeft.TabIndex = 0;
            this.LabelLeft.Text = "Left:";
            // 
            // groupHeader
            // 
            this.groupHeader.Controls.Add(this.buttonHeaderChange);
            this.groupHeader.Controls.Add(this.checkShowHeader);
            this.groupHeader.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupHeader.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupHeader.Location = new System.Drawing.Point(3, 459);
            this.groupHeader.Name = "groupHeader";
            this.groupHeader.Size = new System.Drawing.Size(294, 48);
            this.groupHeader.TabIndex = 2;
            this.groupHeader.TabStop = false;
            this.groupHeader.Text = "Header";
            // 
            // buttonHeaderChange
            // 
            this.buttonHeaderChange.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonHeaderChange.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHeaderChange.Location = new System.Drawing.Point(138, 15);
            this.buttonHeaderChange.Name = "buttonHeaderChange";
            this.buttonHeaderChange.Size = new System.Drawing.Size(150, 24);
            this.buttonHeaderChange.TabIndex = 1;
            this.buttonHeaderChange.Text = "Change";
            this.buttonHeaderChange.UseVisualStyleBackColor = false;
            this.buttonHeaderChange.Click += new System.EventHandler(this.buttonHeaderChange_Click);
            // 
            // checkShowHeader
            // 
            this.checkShowHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkShowHeader.Checked = true;
            this.checkShowHeader.Location = new System.Drawing.Point(10, 20);
            this.checkShowHeader.Name = "checkShowHeader";
            this.checkShowHeader.Size = new System.Drawing.Size(91, 17);
            this.checkShowHeader.TabIndex = 0;
            this.checkShowHeader.Text = "Show Header";
            this.checkShowHeader.UseVisualStyleBackColor = true;
            this.checkShowHeader.Click += new System.EventHandler(this.checkShowHeader_CheckedChanged);
            // 
            // groupFooter
            // 
            this.groupFooter.Controls.Add(this.buttonChangeFooter);
            this.groupFooter.Controls.Add(this.checkShowFooter);
            this.groupFooter.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupFooter.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupFooter.Location = new System.Drawing.Point(3, 513);
            this.groupFooter.Name = "groupFooter";
            this.groupFooter.Size = new System.Drawing.Size(294, 48);
            this.groupFooter.TabIndex = 3;
            this.groupFooter.TabStop = false;
            this.groupFooter.Text = "Footer";
            // 
            // buttonChangeFooter
            // 
            this.buttonChangeFooter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonChangeFooter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonChangeFooter.Location = new System.Drawing.Point(138, 15);
            this.buttonChangeFooter.Name = "buttonChangeFooter";
            this.buttonChangeFooter.Size = new System.Drawing.Size(150, 24);
            this.buttonChangeFooter.TabIndex = 2;
            this.buttonChangeFooter.Text = "Change";
            this.buttonChangeFooter.UseVisualStyleBackColor = false;
            this.buttonChangeFooter.Click += new System.EventHandler(this.buttonChangeFooter_Click);
            // 
            // checkShowFooter
            // 
            this.checkShowFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkShowFooter.Checked = true;
            this.checkShowFooter.Location = new System.Drawing.Point(10, 20);
            this.checkShowFooter.Name = "checkShowFooter";
            this.checkShowFooter.Size = new System.Drawing.Size(86, 17);
            this.checkShowFooter.TabIndex = 1;
            this.checkShowFooter.Text = "Show Footer";
            this.checkShowFooter.UseVisualStyleBackColor = true;
            this.checkShowFooter.Click += new System.EventHandler(this.checkShowFooter_CheckedChanged);
            // 
            // groupPictureBoxVariables
            // 
            this.groupPictureBoxVariables.Controls.Add(this.buttonPictureBox);
            this.groupPictureBoxVariables.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupPictureBoxVariables.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupPictureBoxVariables.Location = new System.Drawing.Point(3, 567);
            this.groupPictureBoxVariables.Name = "groupPictureBoxVariables";
            this.groupPictureBoxVariables.Size = new System.Drawing.Size(294, 48);
            this.groupPictureBoxVariables.TabIndex = 4;
            this.groupPictureBoxVariables.TabStop = false;
            this.groupPictureBoxVariables.Text = "Picture Box Variables";
            // 
            // buttonPictureBox
            // 
            this.buttonPictureBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonPictureBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPictureBox.Location = new System.Drawing.Point(138, 15);
            this.buttonPictureBox.Name = "buttonPictureBox";
            this.buttonPictureBox.Size = new System.Drawing.Size(150, 24);
            this.buttonPictureBox.TabIndex = 3;
            this.buttonPictureBox.Text = "Edit";
            this.buttonPictureBox.UseVisualStyleBackColor = false;
            this.buttonPictureBox.Click += new System.EventHandler(this.buttonPictureBox_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(303, 55);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(539, 689);
            this.panel1.TabIndex = 3;
            // 
            // LabelHScale
            // 
            this.LabelHScale.AutoSize = true;
            this.LabelHScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelHScale.Location = new System.Drawing.Point(393, 34);
            this.LabelHScale.Name = "LabelHScale";
            this.LabelHScale.Size = new System.Drawing.Size(48, 13);
            this.LabelHScale.TabIndex = 9;
            this.LabelHScale.Text = "H Scale:";
            // 
            // entryVScale
            // 
            this.entryVScale.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryVScale.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryVScale.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryVScale.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryVScale.Location = new System.Drawing.Point(566, 31);
            this.entryVScale.Name = "entryVScale";
            this.entryVScale.Size = new System.Drawing.Size(60, 20);
            this.entryVScale.TabIndex = 10;
            this.entryVScale.TextChanged += new System.EventHandler(this.entryVScale_TextChanged);
            this.entryVScale.Leave += new System.EventHandler(this.entryVScale_Leave);
            // 
            // LabelVScale
            // 
            this.LabelVScale.AutoSize = true;
            this.LabelVScale.Location = new System.Drawing.Point(512, 34);
            this.LabelVScale.Name = "LabelVScale";
            this.LabelVScale.Size = new System.Drawing.Size(47, 13);
            this.LabelVScale.TabIndex = 11;
            this.LabelVScale.Text = "V Scale:";
            // 
            // entryHScale
            // 
            this.entryHScale.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryHScale.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryHScale.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryHScale.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryHScale.Location = new System.Drawing.Point(446, 31);
            this.entryHScale.Name = "entryHScale";
            this.entryHScale.Size = new System.Drawing.Size(60, 20);
            this.entryHScale.TabIndex = 12;
            this.entryHScale.TextChanged += new System.EventHandler(this.entryHScale_TextChanged);
            this.entryHScale.Leave += new System.EventHandler(this.entryHScale_Leave);
            // 
            // LabelCH
            // 
            this.LabelCH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelCH.AutoSize = true;
            this.LabelCH.Location = new System.Drawing.Point(651, 34);
            this.LabelCH.Name = "LabelCH";
            this.LabelCH.Size = new System.Drawing.Size(25, 13);
            this.LabelCH.TabIndex = 14;
            this.LabelCH.Text = "CH:";
            // 
            // pictureWarning
            // 
            this.pictureWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureWarning.Image = global::BELRORO.Properties.Resources.Warning;
            this.pictureWarning.Location = new System.Drawing.Point(866, 670);
            this.pictureWarning.Name = "pictureWarning";
            this.pictureWarning.Size = new System.Drawing.Size(32, 32);
            this.pictureWarning.TabIndex = 15;
            this.pictureWarning.TabStop = false;
            this.pictureWarning.Visible = false;
            // 
            // labelWarning
            // 
            this.labelWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWarning.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelWarning.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelWarning.Location = new System.Drawing.Point(911, 670);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(225, 42);
            this.labelWarning.TabIndex = 16;
            this.labelWarning.Text = "Warning: The selected plot size is too small to contain all the report information.\r\n";
            this.labelWarning.Visible = false;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOk.Location = new System.Drawing.Point(10, 721);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.Location = new System.Drawing.Point(91, 721);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // comboChainage
            // 
            this.comboChainage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboChainage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboChainage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboChainage.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboChainage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboChainage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboChainage.DrawMode           = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboChainage.FlatStyle          = System.Windows.Forms.FlatStyle.Flat;
            this.comboChainage.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboChainage.FormattingEnabled = true;
            this.comboChainage.Location = new System.Drawing.Point(682, 30);
            this.comboChainage.Name = "comboChainage";
            this.comboChainage.Size = new System.Drawing.Size(100, 21);
            this.comboChainage.TabIndex = 13;
            this.comboChainage.SelectedIndexChanged += new System.EventHandler(this.comboChainage_SelectedIndexChanged);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrint.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPrint.Location = new System.Drawing.Point(986, 721);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(150, 23);
            this.buttonPrint.TabIndex = 0;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.UseVisualStyleBackColor = false;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonPrevPage
            // 
            this.buttonPrevPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrevPage.BackColor = System.Drawing.Color.White;
            this.buttonPrevPage.Enabled = false;
            this.buttonPrevPage.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonPrevPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPrevPage.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrevPage.Image")));
            this.buttonPrevPage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonPrevPage.Location = new System.Drawing.Point(788, 28);
            this.buttonPrevPage.Name = "buttonPrevPage";
            this.buttonPrevPage.Size = new System.Drawing.Size(24, 24);
            this.buttonPrevPage.TabIndex = 8;
            this.buttonPrevPage.UseVisualStyleBackColor = false;
            this.buttonPrevPage.Click += new System.EventHandler(this.buttonPrevPage_Click);
            // 
            // buttonNextPage
            // 
            this.buttonNextPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNextPage.BackColor = System.Drawing.Color.White;
            this.buttonNextPage.Enabled = false;
            this.buttonNextPage.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonNextPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNextPage.Image = ((System.Drawing.Image)(resources.GetObject("buttonNextPage.Image")));
            this.buttonNextPage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonNextPage.Location = new System.Drawing.Point(818, 28);
            this.buttonNextPage.Name = "buttonNextPage";
            this.buttonNextPage.Size = new System.Drawing.Size(24, 24);
            this.buttonNextPage.TabIndex = 7;
            this.buttonNextPage.UseVisualStyleBackColor = false;
            this.buttonNextPage.Click += new System.EventHandler(this.buttonNextPage_Click);
            // 
            // buttonZoomExtents
            // 
            this.buttonZoomExtents.BackColor = System.Drawing.Color.White;
            this.buttonZoomExtents.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonZoomExtents.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonZoomExtents.Image = global::BELRORO.Properties.Resources.ZoomExtents;
            this.buttonZoomExtents.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZoomExtents.Location = new System.Drawing.Point(363, 28);
            this.buttonZoomExtents.Name = "buttonZoomExtents";
            this.buttonZoomExtents.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomExtents.TabIndex = 6;
            this.buttonZoomExtents.UseVisualStyleBackColor = false;
            this.buttonZoomExtents.Click += new System.EventHandler(this.buttonZoomExtents_Click);
            // 
            // buttonZoomOut
            // 
            this.buttonZoomOut.BackColor = System.Drawing.Color.White;
            this.buttonZoomOut.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("buttonZoomOut.Image")));
            this.buttonZoomOut.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZoomOut.Location = new System.Drawing.Point(333, 28);
            this.buttonZoomOut.Name = "buttonZoomOut";
            this.buttonZoomOut.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomOut.TabIndex = 5;
            this.buttonZoomOut.UseVisualStyleBackColor = false;
            this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
            // 
            // buttonZoomIn
            // 
            this.buttonZoomIn.BackColor = System.Drawing.Color.White;
            this.buttonZoomIn.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("buttonZoomIn.Image")));
            this.buttonZoomIn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZoomIn.Location = new System.Drawing.Point(303, 28);
            this.buttonZoomIn.Name = "buttonZoomIn";
            this.buttonZoomIn.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomIn.TabIndex = 4;
            this.buttonZoomIn.UseVisualStyleBackColor = false;
            this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
            // 
            // SectionReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = Properties.Settings.Default.BackgroundColor;
            this.ClientSize = new System.Drawing.Size(1145, 748);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.pictureWarning);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.LabelCH);
            this.Controls.Add(this.comboChainage);
            this.Controls.Add(this.entryHScale);
            this.Controls.Add(this.LabelVScale);
            this.Controls.Add(this.entryVScale);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.LabelHScale);
            this.Controls.Add(this.buttonPrevPage);
            this.Controls.Add(this.buttonNextPage);
            this.Controls.Add(this.buttonZoomExtents);
            this.Controls.Add(this.buttonZoomOut);
            this.Controls.Add(this.buttonZoomIn);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 736);
            this.Name = "SectionReport";
            this.Text = "Cross Section Report Settings";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupReportType.ResumeLayout(false);
            this.groupReportType.PerformLayout();
            this.groupLayers.ResumeLayout(false);
            this.groupLayers.PerformLayout();
            this.groupChainage.ResumeLayout(false);
            this.groupColumns.ResumeLayout(false);
            this.groupResults.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.groupPrinter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.colorTitleBlock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorString)).EndInit();
            this.groupOrientation.ResumeLayout(false);
            this.groupOrientation.PerformLayout();
            this.groupPaper.ResumeLayout(false);
            this.groupPaper.PerformLayout();
            this.groupPageSetup.ResumeLayout(false);
            this.groupGap.ResumeLayout(false);
            this.groupGap.PerformLayout();
            this.groupPlots.ResumeLayout(false);
            this.groupPlots.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPlotsDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericPlotsAcross)).EndInit();
            this.groupMargin.ResumeLayout(false);
            this.groupMargin.PerformLayout();
            this.groupHeader.ResumeLayout(false);
            this.groupFooter.ResumeLayout(false);
            this.groupPictureBoxVariables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private BELMETOButton buttonCancel;
        private BELMETOButton buttonChainageAll;
        private BELMETOButton buttonChainageInvert;
        private BELMETOButton buttonChainageNone;
        private BELMETOButton buttonChainageRange;
        private BELMETOButton buttonChangeFooter;
        private BELMETOButton buttonColDown;
        private BELMETOButton buttonColUp;
        private BELMETOButton buttonFont;
        private BELMETOButton buttonHeaderChange;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonPictureBox;
        private BELMETOButton buttonPrint;
        private BELMETOCheckBox checkAlignmentAxis;
        private BELMETOCheckBox checkBoxShowClearances;
        private BELMETOCheckBox checkData;
        private BELMETOCheckBox checkScale;
        private BELMETOCheckBox checkShowFooter;
        private BELMETOCheckBox checkShowHeader;
        private BELMETOCheckBox checkShowPlan;
        private BELMETOCheckBox checkShowResults;
        private BELMETOCheckBox checkString;
        private BELMETOCheckBox checkTitleBlock;
        private BELMETOComboBox comboChainage;
        private BELMETOComboBox comboMarginBot;
        private BELMETOComboBox comboMarginLeft;
        private BELMETOComboBox comboMarginRight;
        private BELMETOComboBox comboMarginTop;
        private BELMETOComboBox comboMeasureTo;
        private BELMETOComboBox comboMeaureFrom;
        private BELMETOComboBox comboPaperSize;
        private BELMETOComboBox comboPrinters;
        private BELMETOComboBox comboReportType;
        private BELMETOListBox listBoxChainages;
        private BELMETOListBox listBoxColumns;
        private BELMETOListBox listBoxLayers;
        private BELMETOListBox listBoxResults;
        private BELMETOToggleButton buttonNextPage;
        private BELMETOToggleButton buttonPrevPage;
        private BELMETOToggleButton buttonZoomExtents;
        private BELMETOToggleButton buttonZoomIn;
        private BELMETOToggleButton buttonZoomOut;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.GroupBox groupChainage;
        private System.Windows.Forms.GroupBox groupColumns;
        private System.Windows.Forms.GroupBox groupFooter;
        private System.Windows.Forms.GroupBox groupGap;
        private System.Windows.Forms.GroupBox groupHeader;
        private System.Windows.Forms.GroupBox groupLayers;
        private System.Windows.Forms.GroupBox groupMargin;
        private System.Windows.Forms.GroupBox groupOrientation;
        private System.Windows.Forms.GroupBox groupPageSetup;
        private System.Windows.Forms.GroupBox groupPaper;
        private System.Windows.Forms.GroupBox groupPictureBoxVariables;
        private System.Windows.Forms.GroupBox groupPlots;
        private System.Windows.Forms.GroupBox groupPrinter;
        private System.Windows.Forms.GroupBox groupReportType;
        private System.Windows.Forms.GroupBox groupResults;
        private System.Windows.Forms.Label LabelAcross1;
        private System.Windows.Forms.Label LabelAcross2;
        private System.Windows.Forms.Label LabelBottom;
        private System.Windows.Forms.Label LabelCH;
        private System.Windows.Forms.Label LabelDown1;
        private System.Windows.Forms.Label LabelDown2;
        private System.Windows.Forms.Label LabelHScale;
        private System.Windows.Forms.Label LabelLeft;
        private System.Windows.Forms.Label LabelRight;
        private System.Windows.Forms.Label LabelSize;
        private System.Windows.Forms.Label LabelTop;
        private System.Windows.Forms.Label LabelVScale;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.NumericUpDown numericPlotsAcross;
        private System.Windows.Forms.NumericUpDown numericPlotsDown;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel picturePageSetup;
        private System.Windows.Forms.PictureBox colorData;
        private System.Windows.Forms.PictureBox colorScale;
        private System.Windows.Forms.PictureBox colorString;
        private System.Windows.Forms.PictureBox colorTitleBlock;
        private System.Windows.Forms.PictureBox pictureWarning;
        private System.Windows.Forms.RadioButton radioBestFitCircle;
        private System.Windows.Forms.RadioButton radioBestFitPoints;
        private System.Windows.Forms.RadioButton radioLandscape;
        private System.Windows.Forms.RadioButton radioNoBestFit;
        private System.Windows.Forms.RadioButton radioNoTables;
        private System.Windows.Forms.RadioButton radioPortrait;
        private System.Windows.Forms.RadioButton radioShowBars;
        private System.Windows.Forms.RadioButton radioShowTables;
        private System.Windows.Forms.TextBox entryGapAcross;
        private System.Windows.Forms.TextBox entryGapDown;
        private System.Windows.Forms.TextBox entryHScale;
        private System.Windows.Forms.TextBox entryMarginBottom;
        private System.Windows.Forms.TextBox entryMarginLeft;
        private System.Windows.Forms.TextBox entryMarginRight;
        private System.Windows.Forms.TextBox entryMarginTop;
        private System.Windows.Forms.TextBox entryVScale;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton MenuOptions;
        private System.Windows.Forms.ToolStripMenuItem MenuClearFooterImage;
        private System.Windows.Forms.ToolStripMenuItem MenuClearHeaderImage;
        private System.Windows.Forms.ToolStripMenuItem MenuFonts;
        private System.Windows.Forms.ToolStripMenuItem MenuLogo;
        private System.Windows.Forms.ToolStripMenuItem MenuPageDivision;
        private System.Windows.Forms.ToolStripMenuItem MenuPrinterSetup;
        private System.Windows.Forms.ToolStripMenuItem MenuScale;
        private System.Windows.Forms.ToolStripMenuItem MenuSetFooterImage;
        private System.Windows.Forms.ToolStripMenuItem MenuSetHeaderImage;
        private System.Windows.Forms.ToolStripMenuItem MenuSetMaximumSize;
        private System.Windows.Forms.ToolStripMenuItem MenuSetSectionProportion;
        private System.Windows.Forms.ToolStripMenuItem MenuSettings;
        private System.Windows.Forms.ToolStripMenuItem MenuSystemDefault;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

    }
}
