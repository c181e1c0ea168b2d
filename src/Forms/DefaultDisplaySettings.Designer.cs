using BELMETO;
using BELRORO.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    public partial class DefaultDisplaySettings
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            buttonCancel = new BELMETOButton();
            buttonOk = new BELMETOButton();
            tabControlSettings = new BELMETOWizardTabControl();
            displayPage = new TabPage();
            groupDefaultSettings = new GroupBox();
            tableDefaultSettings = new TableLayoutPanel();
            comboLanguage = new BELMETOComboBox();
            LabelDecimalPlaces = new Label();
            LabelLanguage = new Label();
            numericDecimal = new NumericUpDown();
            comboTheme = new BELMETOComboBox();
            LabelTheme = new Label();
            pointCloudPage = new TabPage();
            groupBoxPCSettings = new GroupBox();
            tablePCSettings = new TableLayoutPanel();
            LabelSnapPointTo = new Label();
            comboSnapPointTo = new BELMETOComboBox();
            groupSelectedPoints = new GroupBox();
            TableSel = new TableLayoutPanel();
            LabelSelPointSize = new Label();
            LabelSelPointColor = new Label();
            LabelSelBackgroundColor = new Label();
            numericSelPointSize = new NumericUpDown();
            comboSelPointColor = new BELMETOComboBox();
            pictureSelBackgroundColor = new PictureBox();
            groupOriginalPoints = new GroupBox();
            tableOri = new TableLayoutPanel();
            LabelOriPointSize = new Label();
            numericOriPointSize = new NumericUpDown();
            LabelOriPointColor = new Label();
            comboOriPointColor = new BELMETOComboBox();
            LabelOriBackgroundColor = new Label();
            pictureOriBackgroundColor = new PictureBox();
            stringGraphicsPage = new TabPage();
            groupString = new GroupBox();
            tableString = new TableLayoutPanel();
            pictureStringColor = new PictureBox();
            LabelStringColor = new Label();
            numericStringThickness = new NumericUpDown();
            LabelStringThickness = new Label();
            linePage = new TabPage();
            groupLinePoints = new GroupBox();
            tableLinePoints = new TableLayoutPanel();
            checkShowLinePoints = new BELMETOCheckBox();
            checkUseLineColor = new BELMETOCheckBox();
            tableLayoutPanel7 = new TableLayoutPanel();
            LabelLinePointsSize = new Label();
            LabelLinePointsColor = new Label();
            numericLinePointSize = new NumericUpDown();
            pictureLinePointColor = new PictureBox();
            pointPage = new TabPage();
            groupPointDefaults = new GroupBox();
            tablePointDefaults = new TableLayoutPanel();
            tableLayoutPanel9 = new TableLayoutPanel();
            picturePointColor = new PictureBox();
            LabelPointPointColor = new Label();
            LabelPointPointSize = new Label();
            numericPointSize = new NumericUpDown();
            checkUseFeatureColor = new BELMETOCheckBox();
            driveThroughPage = new TabPage();
            groupDriveThroughSettings = new GroupBox();
            tableDriveThrough = new TableLayoutPanel();
            entryHorizontalOffset = new TextBox();
            LabelHorizontalOffset = new Label();
            LabelChainageStepSize = new Label();
            LabelVerticalOffset = new Label();
            entryChainageStepSize = new TextBox();
            entryVerticalOffset = new TextBox();
            visualIndicatorPage = new TabPage();
            group3DView = new GroupBox();
            table3DView = new TableLayoutPanel();
            checkShowAxis = new BELMETOCheckBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            Label3DIndicatorColor = new Label();
            picture3DIndicatorColor = new PictureBox();
            Label3DIndicatorOpacity = new Label();
            combo3DIndicatorOpacity = new BELMETOComboBox();
            Label3DIndicatorSize = new Label();
            entryIndicator3DSize = new TextBox();
            group2DView = new GroupBox();
            table2DView = new TableLayoutPanel();
            Label2DIndicatorColor = new Label();
            Label2DIndicatorLineWidth = new Label();
            picture2DIndicatorColor = new PictureBox();
            numeric2DIndicatorLineWidth = new NumericUpDown();
            shapeDisplayPage = new TabPage();
            groupShapeDisplay = new GroupBox();
            tableShapeDisplay = new TableLayoutPanel();
            checkShowRails = new BELMETOCheckBox();
            checkShowInterval = new BELMETOCheckBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            LabelChainageInterval = new Label();
            entryChainageInterval = new TextBox();
            groupShapeColor = new GroupBox();
            tableShapeColor = new TableLayoutPanel();
            LabelShapeColor = new Label();
            LabelShapeOpacity = new Label();
            LabelRailColor = new Label();
            LabelIntervalColor = new Label();
            pictureShapeColor = new PictureBox();
            comboShapeOpacity = new BELMETOComboBox();
            pictureRailColor = new PictureBox();
            pictureIntervalColor = new PictureBox();
            shapeControlPage = new TabPage();
            groupSingleShape = new GroupBox();
            buttonSingleImportShape = new BELMETOButton();
            tableLayoutPanel16 = new TableLayoutPanel();
            LabelDesign = new Label();
            LabelDynamicProfile = new Label();
            comboDesignShape = new BELMETOComboBox();
            comboDynamicProfile = new BELMETOComboBox();
            radioMultipleShapes = new RadioButton();
            radioSingleShape = new RadioButton();
            LabelShapeControlType = new Label();
            groupMultipleShapes = new GroupBox();
            buttonImportShape = new BELMETOButton();
            buttonClearControl = new BELMETOButton();
            buttonExportControl = new BELMETOButton();
            buttonImportControl = new BELMETOButton();
            buttonControlParams = new BELMETOButton();
            dataGridShapeControl = new DataGridView();
            colChainage = new DataGridViewTextBoxColumn();
            colDesign = new DataGridViewComboBoxColumn();
            colDynamic = new DataGridViewComboBoxColumn();
            colMorph = new DataGridViewComboBoxColumn();
            bestFitPage = new TabPage();
            groupTolerance = new GroupBox();
            tableTolerance = new TableLayoutPanel();
            LabelToleranceThreshold = new Label();
            LabelWithinTolerance = new Label();
            LabelOutOfTolerance = new Label();
            entryTolerance = new TextBox();
            pictureWithinTolerance = new PictureBox();
            pictureOutOfTolerance = new PictureBox();
            groupBestFit = new GroupBox();
            tableBestFit = new TableLayoutPanel();
            checkHoldVertical = new BELMETOCheckBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            LabelExcludeClearances = new Label();
            entryExcludeClearances = new TextBox();
            LabelBestFitMethod = new Label();
            comboBestFitMethod = new BELMETOComboBox();
            overUnderbreakPage = new TabPage();
            groupUnderbreak = new GroupBox();
            tableUnderbreak = new TableLayoutPanel();
            checkDisplayUnderbreak = new BELMETOCheckBox();
            tableLayoutPanel5 = new TableLayoutPanel();
            LabelUnderbreakShading = new Label();
            panelUnderbreakShading = new Panel();
            groupOverbreak = new GroupBox();
            tableOverbreak = new TableLayoutPanel();
            checkDisplayOverbreak = new BELMETOCheckBox();
            tableLayoutPanel6 = new TableLayoutPanel();
            LabelOverbreakShading = new Label();
            panelOverbreakShading = new Panel();
            groupUnderOverShape = new GroupBox();
            tableUnderOverShape = new TableLayoutPanel();
            checkApplyCurveFitting = new BELMETOCheckBox();
            tableLayoutPanel4 = new TableLayoutPanel();
            LabelStepSizeCalculation = new Label();
            entryStepSizeCalculation = new TextBox();
            sectionBoundsPage = new TabPage();
            groupSectionIncrements = new GroupBox();
            tableLayoutPanel10 = new TableLayoutPanel();
            LabelLengthIncrement = new Label();
            LabelSweepIncrement = new Label();
            LabelBearingIncrement = new Label();
            entryLengthIncrement = new TextBox();
            entrySweepIncrement = new TextBox();
            entryBearingIncrement = new TextBox();
            groupSectionBounds = new GroupBox();
            tableSectionBounds = new TableLayoutPanel();
            checkPerpToLine = new BELMETOCheckBox();
            checkLockToAlignment = new BELMETOCheckBox();
            tableLayoutPanel8 = new TableLayoutPanel();
            LabelSectionLength = new Label();
            LabelSectionSweepDistance = new Label();
            LabelSectionBearing = new Label();
            entrySectionLength = new TextBox();
            entrySectionSweepDistance = new TextBox();
            numericSectionBearing = new NumericUpDown();
            LabelSectionVtSweepDistance = new Label();
            entrySectionVtSweepDistance = new TextBox();
            sectionDisplayPage = new TabPage();
            groupSectionPrint = new GroupBox();
            tableSectionPrint = new TableLayoutPanel();
            checkSectionShowPlotArea = new BELMETOCheckBox();
            groupSectionDisplay = new GroupBox();
            tableSectionDisplay = new TableLayoutPanel();
            checkSectionShowBounds = new BELMETOCheckBox();
            checkShowDirectionArrow = new BELMETOCheckBox();
            tableLayoutPanel15 = new TableLayoutPanel();
            LabelSectionBackgroundColor = new Label();
            pictureSectionBackgroundColor = new PictureBox();
            sectionPointsPage = new TabPage();
            groupSectionClosestPoint = new GroupBox();
            tableSectionClosestPoint = new TableLayoutPanel();
            checkShowSectionClosestPoint = new BELMETOCheckBox();
            tableLayoutPanel13 = new TableLayoutPanel();
            LabelSectionClosestPointSize = new Label();
            numericSectionClosestPointSize = new NumericUpDown();
            checkSectionClosestPointUseColor = new BELMETOCheckBox();
            tableLayoutPanel14 = new TableLayoutPanel();
            LabelSectionClosestPointColor = new Label();
            pictureSectionClosestPointColor = new PictureBox();
            groupSectionPoints = new GroupBox();
            tableSectionPoints = new TableLayoutPanel();
            tableLayoutPanel11 = new TableLayoutPanel();
            LabelSectionPointSize = new Label();
            numericSectionPointSize = new NumericUpDown();
            checkSectionPointsUseOriginalColor = new BELMETOCheckBox();
            tableLayoutPanel12 = new TableLayoutPanel();
            LabelSectionPointColor = new Label();
            pictureSectionPointColor = new PictureBox();
            intensityPage = new TabPage();
            groupColorRange = new GroupBox();
            tableLayoutPanel17 = new TableLayoutPanel();
            tableLayoutPanel18 = new TableLayoutPanel();
            LabelNumColors = new Label();
            comboNumColors = new BELMETOComboBox();
            tableIntensityColors = new TableLayoutPanel();
            groupIntensity = new GroupBox();
            tableIntensitySettings = new TableLayoutPanel();
            LabelMinimumIntensity = new Label();
            LabelMaximumIntensity = new Label();
            entryMinimumIntensity = new TextBox();
            entryMaximumIntensity = new TextBox();
            LabelOutOfRange = new Label();
            comboOutOfRange = new BELMETOComboBox();
            buttonReset = new BELMETOButton();
            treeViewPages = new BELMETOTreeView();
            displayTooltip = new ToolTip(components);
            dataGridRightClickMenuStrip = new ContextMenuStrip(components);
            ContextMenuInsertRow = new ToolStripMenuItem();
            ContextMenuDeleteRow = new ToolStripMenuItem();
            buttonSaveSettings = new BELMETOButton();
            tabControlSettings.SuspendLayout();
            displayPage.SuspendLayout();
            groupDefaultSettings.SuspendLayout();
            tableDefaultSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericDecimal).BeginInit();
            pointCloudPage.SuspendLayout();
            groupBoxPCSettings.SuspendLayout();
            tablePCSettings.SuspendLayout();
            groupSelectedPoints.SuspendLayout();
            TableSel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericSelPointSize).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureSelBackgroundColor).BeginInit();
            groupOriginalPoints.SuspendLayout();
            tableOri.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericOriPointSize).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureOriBackgroundColor).BeginInit();
            stringGraphicsPage.SuspendLayout();
            groupString.SuspendLayout();
            tableString.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureStringColor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericStringThickness).BeginInit();
            linePage.SuspendLayout();
            groupLinePoints.SuspendLayout();
            tableLinePoints.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericLinePointSize).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureLinePointColor).BeginInit();
            pointPage.SuspendLayout();
            groupPointDefaults.SuspendLayout();
            tablePointDefaults.SuspendLayout();
            tableLayoutPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picturePointColor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericPointSize).BeginInit();
            driveThroughPage.SuspendLayout();
            groupDriveThroughSettings.SuspendLayout();
            tableDriveThrough.SuspendLayout();
            visualIndicatorPage.SuspendLayout();
            group3DView.SuspendLayout();
            table3DView.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picture3DIndicatorColor).BeginInit();
            group2DView.SuspendLayout();
            table2DView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picture2DIndicatorColor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numeric2DIndicatorLineWidth).BeginInit();
            shapeDisplayPage.SuspendLayout();
            groupShapeDisplay.SuspendLayout();
            tableShapeDisplay.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            groupShapeColor.SuspendLayout();
            tableShapeColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureShapeColor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureRailColor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureIntervalColor).BeginInit();
            shapeControlPage.SuspendLayout();
            groupSingleShape.SuspendLayout();
            tableLayoutPanel16.SuspendLayout();
            groupMultipleShapes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridShapeControl).BeginInit();
            bestFitPage.SuspendLayout();
            groupTolerance.SuspendLayout();
            tableTolerance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureWithinTolerance).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureOutOfTolerance).BeginInit();
            groupBestFit.SuspendLayout();
            tableBestFit.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            overUnderbreakPage.SuspendLayout();
            groupUnderbreak.SuspendLayout();
            tableUnderbreak.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            groupOverbreak.SuspendLayout();
            tableOverbreak.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            groupUnderOverShape.SuspendLayout();
            tableUnderOverShape.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            sectionBoundsPage.SuspendLayout();
            groupSectionIncrements.SuspendLayout();
            tableLayoutPanel10.SuspendLayout();
            groupSectionBounds.SuspendLayout();
            tableSectionBounds.SuspendLayout();
            tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericSectionBearing).BeginInit();
            sectionDisplayPage.SuspendLayout();
            groupSectionPrint.SuspendLayout();
            tableSectionPrint.SuspendLayout();
            groupSectionDisplay.SuspendLayout();
            tableSectionDisplay.SuspendLayout();
            tableLayoutPanel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureSectionBackgroundColor).BeginInit();
            sectionPointsPage.SuspendLayout();
            groupSectionClosestPoint.SuspendLayout();
            tableSectionClosestPoint.SuspendLayout();
            tableLayoutPanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericSectionClosestPointSize).BeginInit();
            tableLayoutPanel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureSectionClosestPointColor).BeginInit();
            groupSectionPoints.SuspendLayout();
            tableSectionPoints.SuspendLayout();
            tableLayoutPanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericSectionPointSize).BeginInit();
            tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureSectionPointColor).BeginInit();
            intensityPage.SuspendLayout();
            groupColorRange.SuspendLayout();
            tableLayoutPanel17.SuspendLayout();
            tableLayoutPanel18.SuspendLayout();
            groupIntensity.SuspendLayout();
            tableIntensitySettings.SuspendLayout();
            dataGridRightClickMenuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.AutoEllipsis = true;
            buttonCancel.BackColor = Color.WhiteSmoke;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.Location = new Point(816, 466);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.AutoEllipsis = true;
            buttonOk.BackColor = Color.WhiteSmoke;
            buttonOk.FlatStyle = FlatStyle.Popup;
            buttonOk.Location = new Point(735, 466);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 1;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = false;
            buttonOk.Click += buttonOk_Click;
            // 
            // tabControlSettings
            // 
            tabControlSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControlSettings.Controls.Add(displayPage);
            tabControlSettings.Controls.Add(pointCloudPage);
            tabControlSettings.Controls.Add(stringGraphicsPage);
            tabControlSettings.Controls.Add(linePage);
            tabControlSettings.Controls.Add(pointPage);
            tabControlSettings.Controls.Add(driveThroughPage);
            tabControlSettings.Controls.Add(visualIndicatorPage);
            tabControlSettings.Controls.Add(shapeDisplayPage);
            tabControlSettings.Controls.Add(shapeControlPage);
            tabControlSettings.Controls.Add(bestFitPage);
            tabControlSettings.Controls.Add(overUnderbreakPage);
            tabControlSettings.Controls.Add(sectionBoundsPage);
            tabControlSettings.Controls.Add(sectionDisplayPage);
            tabControlSettings.Controls.Add(sectionPointsPage);
            tabControlSettings.Controls.Add(intensityPage);
            tabControlSettings.Location = new Point(193, 3);
            tabControlSettings.Multiline = true;
            tabControlSettings.Name = "tabControlSettings";
            tabControlSettings.SelectedIndex = 0;
            tabControlSettings.Size = new Size(707, 452);
            tabControlSettings.TabIndex = 4;
            tabControlSettings.KeyDown += tabControlSettings_KeyDown;
            // 
            // displayPage
            // 
            displayPage.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            displayPage.BorderStyle = BorderStyle.FixedSingle;
            displayPage.Controls.Add(groupDefaultSettings);
            displayPage.DataBindings.Add(new Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            displayPage.DataBindings.Add(new Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            displayPage.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            displayPage.Location = new Point(4, 40);
            displayPage.Name = "displayPage";
            displayPage.Padding = new Padding(3);
            displayPage.Size = new Size(699, 408);
            displayPage.TabIndex = 4;
            displayPage.Text = "Display";
            // 
            // groupDefaultSettings
            // 
            groupDefaultSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupDefaultSettings.Controls.Add(tableDefaultSettings);
            groupDefaultSettings.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupDefaultSettings.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            groupDefaultSettings.Location = new Point(6, 6);
            groupDefaultSettings.Name = "groupDefaultSettings";
            groupDefaultSettings.Size = new Size(685, 118);
            groupDefaultSettings.TabIndex = 0;
            groupDefaultSettings.TabStop = false;
            groupDefaultSettings.Text = "Default Settings:";
            // 
            // tableDefaultSettings
            // 
            tableDefaultSettings.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableDefaultSettings.ColumnCount = 2;
            tableDefaultSettings.ColumnStyles.Add(new ColumnStyle());
            tableDefaultSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableDefaultSettings.Controls.Add(comboLanguage, 1, 2);
            tableDefaultSettings.Controls.Add(LabelDecimalPlaces, 0, 0);
            tableDefaultSettings.Controls.Add(LabelLanguage, 0, 2);
            tableDefaultSettings.Controls.Add(numericDecimal, 1, 0);
            tableDefaultSettings.Controls.Add(comboTheme, 1, 1);
            tableDefaultSettings.Controls.Add(LabelTheme, 0, 1);
            tableDefaultSettings.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            tableDefaultSettings.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            tableDefaultSettings.Location = new Point(6, 19);
            tableDefaultSettings.Name = "tableDefaultSettings";
            tableDefaultSettings.RowCount = 3;
            tableDefaultSettings.RowStyles.Add(new RowStyle());
            tableDefaultSettings.RowStyles.Add(new RowStyle());
            tableDefaultSettings.RowStyles.Add(new RowStyle());
            tableDefaultSettings.Size = new Size(673, 80);
            tableDefaultSettings.TabIndex = 1;
            // 
            // comboLanguage
            // 
            comboLanguage.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            comboLanguage.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            comboLanguage.DataBindings.Add(new Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            comboLanguage.DataBindings.Add(new Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            comboLanguage.DrawMode = DrawMode.OwnerDrawFixed;
            comboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            comboLanguage.FlatStyle = FlatStyle.Flat;
            comboLanguage.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            comboLanguage.FormattingEnabled = true;
            comboLanguage.Location = new Point(92, 56);
            comboLanguage.Name = "comboLanguage";
            comboLanguage.Size = new Size(578, 21);
            comboLanguage.TabIndex = 6;
            // 
            // LabelDecimalPlaces
            // 
            LabelDecimalPlaces.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelDecimalPlaces.AutoSize = true;
            LabelDecimalPlaces.DataBindings.Add(new Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            LabelDecimalPlaces.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            LabelDecimalPlaces.Location = new Point(3, 0);
            LabelDecimalPlaces.Margin = new Padding(3, 0, 3, 3);
            LabelDecimalPlaces.Name = "LabelDecimalPlaces";
            LabelDecimalPlaces.Size = new Size(83, 23);
            LabelDecimalPlaces.TabIndex = 0;
            LabelDecimalPlaces.Text = "Decimal Places:";
            LabelDecimalPlaces.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelLanguage
            // 
            LabelLanguage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelLanguage.AutoSize = true;
            LabelLanguage.Location = new Point(3, 54);
            LabelLanguage.Margin = new Padding(3, 1, 3, 3);
            LabelLanguage.Name = "LabelLanguage";
            LabelLanguage.Size = new Size(83, 23);
            LabelLanguage.TabIndex = 5;
            LabelLanguage.Text = "Language:";
            LabelLanguage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericDecimal
            // 
            numericDecimal.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            numericDecimal.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            numericDecimal.DataBindings.Add(new Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericDecimal.DataBindings.Add(new Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericDecimal.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            numericDecimal.Location = new Point(92, 3);
            numericDecimal.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            numericDecimal.Name = "numericDecimal";
            numericDecimal.Size = new Size(578, 20);
            numericDecimal.TabIndex = 1;
            numericDecimal.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // comboTheme
            // 
            comboTheme.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            comboTheme.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            comboTheme.DataBindings.Add(new Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            comboTheme.DataBindings.Add(new Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            comboTheme.DrawMode = DrawMode.OwnerDrawFixed;
            comboTheme.DropDownStyle = ComboBoxStyle.DropDownList;
            comboTheme.FlatStyle = FlatStyle.Flat;
            comboTheme.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            comboTheme.FormattingEnabled = true;
            comboTheme.Items.AddRange(new object[] { "Light", "Dark" });
            comboTheme.Location = new Point(92, 29);
            comboTheme.Name = "comboTheme";
            comboTheme.Size = new Size(578, 21);
            comboTheme.TabIndex = 1;
            // 
            // LabelTheme
            // 
            LabelTheme.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelTheme.AutoSize = true;
            LabelTheme.Location = new Point(3, 27);
            LabelTheme.Margin = new Padding(3, 1, 3, 3);
            LabelTheme.Name = "LabelTheme";
            LabelTheme.Size = new Size(83, 23);
            LabelTheme.TabIndex = 2;
            LabelTheme.Text = "Theme:";
            LabelTheme.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pointCloudPage
            // 
            pointCloudPage.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            pointCloudPage.BorderStyle = BorderStyle.FixedSingle;
            pointCloudPage.Controls.Add(groupBoxPCSettings);
            pointCloudPage.Controls.Add(groupSelectedPoints);
            pointCloudPage.Controls.Add(groupOriginalPoints);
            pointCloudPage.DataBindings.Add(new Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            pointCloudPage.DataBindings.Add(new Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            pointCloudPage.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            pointCloudPage.Location = new Point(4, 40);
            pointCloudPage.Name = "pointCloudPage";
            pointCloudPage.Padding = new Padding(3);
            pointCloudPage.Size = new Size(699, 408);
            pointCloudPage.TabIndex = 5;
            pointCloudPage.Text = "Point Cloud Display";
            // 
            // groupBoxPCSettings
            // 
            groupBoxPCSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxPCSettings.Controls.Add(tablePCSettings);
            groupBoxPCSettings.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            groupBoxPCSettings.Location = new Point(6, 250);
            groupBoxPCSettings.Name = "groupBoxPCSettings";
            groupBoxPCSettings.Size = new Size(379, 65);
            groupBoxPCSettings.TabIndex = 2;
            groupBoxPCSettings.TabStop = false;
            groupBoxPCSettings.Text = "Settings:";
            // 
            // tablePCSettings
            // 
            tablePCSettings.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tablePCSettings.ColumnCount = 2;
            tablePCSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tablePCSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tablePCSettings.Controls.Add(LabelSnapPointTo, 0, 0);
            tablePCSettings.Controls.Add(comboSnapPointTo, 1, 0);
            tablePCSettings.Location = new Point(6, 19);
            tablePCSettings.Name = "tablePCSettings";
            tablePCSettings.RowCount = 1;
            tablePCSettings.RowStyles.Add(new RowStyle());
            tablePCSettings.Size = new Size(367, 27);
            tablePCSettings.TabIndex = 2;
            // 
            // LabelSnapPointTo
            // 
            LabelSnapPointTo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSnapPointTo.AutoSize = true;
            LabelSnapPointTo.Location = new Point(3, 1);
            LabelSnapPointTo.Margin = new Padding(3, 1, 3, 3);
            LabelSnapPointTo.Name = "LabelSnapPointTo";
            LabelSnapPointTo.Size = new Size(104, 23);
            LabelSnapPointTo.TabIndex = 0;
            LabelSnapPointTo.Text = "Snap Pick Point To:";
            LabelSnapPointTo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboSnapPointTo
            // 
            comboSnapPointTo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            comboSnapPointTo.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            comboSnapPointTo.DrawMode = DrawMode.OwnerDrawFixed;
            comboSnapPointTo.DropDownStyle = ComboBoxStyle.DropDownList;
            comboSnapPointTo.FlatStyle = FlatStyle.Flat;
            comboSnapPointTo.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            comboSnapPointTo.FormattingEnabled = true;
            comboSnapPointTo.Location = new Point(113, 3);
            comboSnapPointTo.Name = "comboSnapPointTo";
            comboSnapPointTo.Size = new Size(251, 21);
            comboSnapPointTo.TabIndex = 1;
            // 
            // groupSelectedPoints
            // 
            groupSelectedPoints.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupSelectedPoints.Controls.Add(TableSel);
            groupSelectedPoints.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            groupSelectedPoints.Location = new Point(6, 130);
            groupSelectedPoints.Name = "groupSelectedPoints";
            groupSelectedPoints.Size = new Size(379, 117);
            groupSelectedPoints.TabIndex = 1;
            groupSelectedPoints.TabStop = false;
            groupSelectedPoints.Text = "Selected Points:";
            // 
            // TableSel
            // 
            TableSel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            TableSel.ColumnCount = 2;
            TableSel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            TableSel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            TableSel.Controls.Add(LabelSelPointSize, 0, 0);
            TableSel.Controls.Add(LabelSelPointColor, 0, 1);
            TableSel.Controls.Add(LabelSelBackgroundColor, 0, 2);
            TableSel.Controls.Add(numericSelPointSize, 1, 0);
            TableSel.Controls.Add(comboSelPointColor, 1, 1);
            TableSel.Controls.Add(pictureSelBackgroundColor, 1, 2);
            TableSel.Location = new Point(6, 19);
            TableSel.Name = "TableSel";
            TableSel.RowCount = 3;
            TableSel.RowStyles.Add(new RowStyle());
            TableSel.RowStyles.Add(new RowStyle());
            TableSel.RowStyles.Add(new RowStyle());
            TableSel.Size = new Size(367, 79);
            TableSel.TabIndex = 7;
            // 
            // LabelSelPointSize
            // 
            LabelSelPointSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSelPointSize.AutoSize = true;
            LabelSelPointSize.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            LabelSelPointSize.Location = new Point(3, 0);
            LabelSelPointSize.Margin = new Padding(3, 0, 3, 3);
            LabelSelPointSize.Name = "LabelSelPointSize";
            LabelSelPointSize.Size = new Size(104, 23);
            LabelSelPointSize.TabIndex = 0;
            LabelSelPointSize.Text = "Point Size:";
            LabelSelPointSize.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelSelPointColor
            // 
            LabelSelPointColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSelPointColor.AutoSize = true;
            LabelSelPointColor.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            LabelSelPointColor.Location = new Point(3, 27);
            LabelSelPointColor.Margin = new Padding(3, 1, 3, 3);
            LabelSelPointColor.Name = "LabelSelPointColor";
            LabelSelPointColor.Size = new Size(104, 23);
            LabelSelPointColor.TabIndex = 2;
            LabelSelPointColor.Text = "Point Color:";
            LabelSelPointColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelSelBackgroundColor
            // 
            LabelSelBackgroundColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSelBackgroundColor.AutoSize = true;
            LabelSelBackgroundColor.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            LabelSelBackgroundColor.Location = new Point(3, 56);
            LabelSelBackgroundColor.Margin = new Padding(3);
            LabelSelBackgroundColor.Name = "LabelSelBackgroundColor";
            LabelSelBackgroundColor.Size = new Size(104, 20);
            LabelSelBackgroundColor.TabIndex = 4;
            LabelSelBackgroundColor.Text = "Background Color:";
            LabelSelBackgroundColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericSelPointSize
            // 
            numericSelPointSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            numericSelPointSize.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            numericSelPointSize.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            numericSelPointSize.Location = new Point(113, 3);
            numericSelPointSize.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            numericSelPointSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericSelPointSize.Name = "numericSelPointSize";
            numericSelPointSize.Size = new Size(251, 20);
            numericSelPointSize.TabIndex = 1;
            numericSelPointSize.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // comboSelPointColor
            // 
            comboSelPointColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            comboSelPointColor.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            comboSelPointColor.DrawMode = DrawMode.OwnerDrawFixed;
            comboSelPointColor.DropDownStyle = ComboBoxStyle.DropDownList;
            comboSelPointColor.FlatStyle = FlatStyle.Flat;
            comboSelPointColor.FormattingEnabled = true;
            comboSelPointColor.Items.AddRange(new object[] { "RGB", "Height Map", "Grayscale", "Intensity" });
            comboSelPointColor.Location = new Point(113, 29);
            comboSelPointColor.Name = "comboSelPointColor";
            comboSelPointColor.Size = new Size(251, 21);
            comboSelPointColor.TabIndex = 3;
            // 
            // pictureSelBackgroundColor
            // 
            pictureSelBackgroundColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pictureSelBackgroundColor.BackColor = Color.White;
            pictureSelBackgroundColor.BorderStyle = BorderStyle.FixedSingle;
            pictureSelBackgroundColor.Location = new Point(113, 56);
            pictureSelBackgroundColor.Name = "pictureSelBackgroundColor";
            pictureSelBackgroundColor.Size = new Size(251, 20);
            pictureSelBackgroundColor.TabIndex = 6;
            pictureSelBackgroundColor.TabStop = false;
            pictureSelBackgroundColor.Click += pictureBoxColor_Click;
            // 
            // groupOriginalPoints
            // 
            groupOriginalPoints.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupOriginalPoints.Controls.Add(tableOri);
            groupOriginalPoints.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            groupOriginalPoints.Location = new Point(6, 6);
            groupOriginalPoints.Name = "groupOriginalPoints";
            groupOriginalPoints.Size = new Size(379, 118);
            groupOriginalPoints.TabIndex = 0;
            groupOriginalPoints.TabStop = false;
            groupOriginalPoints.Text = "Original Points:";
            // 
            // tableOri
            // 
            tableOri.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableOri.ColumnCount = 2;
            tableOri.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableOri.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableOri.Controls.Add(LabelOriPointSize, 0, 0);
            tableOri.Controls.Add(numericOriPointSize, 1, 0);
            tableOri.Controls.Add(LabelOriPointColor, 0, 1);
            tableOri.Controls.Add(comboOriPointColor, 1, 1);
            tableOri.Controls.Add(LabelOriBackgroundColor, 0, 2);
            tableOri.Controls.Add(pictureOriBackgroundColor, 1, 2);
            tableOri.Location = new Point(6, 19);
            tableOri.Name = "tableOri";
            tableOri.RowCount = 3;
            tableOri.RowStyles.Add(new RowStyle());
            tableOri.RowStyles.Add(new RowStyle());
            tableOri.RowStyles.Add(new RowStyle());
            tableOri.Size = new Size(366, 80);
            tableOri.TabIndex = 7;
            // 
            // LabelOriPointSize
            // 
            LabelOriPointSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelOriPointSize.AutoSize = true;
            LabelOriPointSize.BackColor = Color.Transparent;
            LabelOriPointSize.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            LabelOriPointSize.Location = new Point(3, 0);
            LabelOriPointSize.Margin = new Padding(3, 0, 3, 3);
            LabelOriPointSize.Name = "LabelOriPointSize";
            LabelOriPointSize.Size = new Size(104, 23);
            LabelOriPointSize.TabIndex = 0;
            LabelOriPointSize.Text = "Point Size:";
            LabelOriPointSize.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericOriPointSize
            // 
            numericOriPointSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            numericOriPointSize.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            numericOriPointSize.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            numericOriPointSize.Location = new Point(113, 3);
            numericOriPointSize.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            numericOriPointSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericOriPointSize.Name = "numericOriPointSize";
            numericOriPointSize.Size = new Size(250, 20);
            numericOriPointSize.TabIndex = 4;
            numericOriPointSize.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // LabelOriPointColor
            // 
            LabelOriPointColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelOriPointColor.AutoSize = true;
            LabelOriPointColor.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            LabelOriPointColor.Location = new Point(3, 27);
            LabelOriPointColor.Margin = new Padding(3, 1, 3, 3);
            LabelOriPointColor.Name = "LabelOriPointColor";
            LabelOriPointColor.Size = new Size(104, 23);
            LabelOriPointColor.TabIndex = 1;
            LabelOriPointColor.Text = "Point Color:";
            LabelOriPointColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboOriPointColor
            // 
            comboOriPointColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            comboOriPointColor.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            comboOriPointColor.DrawMode = DrawMode.OwnerDrawFixed;
            comboOriPointColor.DropDownStyle = ComboBoxStyle.DropDownList;
            comboOriPointColor.FlatStyle = FlatStyle.Flat;
            comboOriPointColor.FormattingEnabled = true;
            comboOriPointColor.Items.AddRange(new object[] { "RGB", "Height Map", "Grayscale", "Intensity", "Clearance" });
            comboOriPointColor.Location = new Point(113, 29);
            comboOriPointColor.Name = "comboOriPointColor";
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }


    }
}
