using System.Windows.Forms;
using System.Drawing;

namespace BELRORO.Forms
{
	public partial class DefaultDisplaySettings : Form , ISetup
	{

        private void InitializeComponentPart5()
        {
            this.numericSectionClosestPointSize.Name = "numericSectionClosestPointSize";
            this.numericSectionClosestPointSize.Size = new System.Drawing.Size(354, 20);
            this.numericSectionClosestPointSize.TabIndex = 1;
            this.numericSectionClosestPointSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkSectionClosestPointUseColor
            // 
            this.checkSectionClosestPointUseColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.checkSectionClosestPointUseColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkSectionClosestPointUseColor.Checked = false;
            this.checkSectionClosestPointUseColor.Location = new System.Drawing.Point(3, 58);
            this.checkSectionClosestPointUseColor.Name = "checkSectionClosestPointUseColor";
            this.checkSectionClosestPointUseColor.Size = new System.Drawing.Size(454, 23);
            this.checkSectionClosestPointUseColor.TabIndex = 2;
            this.checkSectionClosestPointUseColor.Text = "Use Original Color:";
            this.checkSectionClosestPointUseColor.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel14
            // 
            this.tableLayoutPanel14.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLayoutPanel14.ColumnCount = 2;
            this.tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel14.Controls.Add(this.LabelSectionClosestPointColor, 0, 0);
            this.tableLayoutPanel14.Controls.Add(this.pictureSectionClosestPointColor, 1, 0);
            this.tableLayoutPanel14.Location = new System.Drawing.Point(0, 84);
            this.tableLayoutPanel14.Margin = new Padding(0);
            this.tableLayoutPanel14.Name = "tableLayoutPanel14";
            this.tableLayoutPanel14.RowCount = 1;
            this.tableLayoutPanel14.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel14.Size = new System.Drawing.Size(460, 26);
            this.tableLayoutPanel14.TabIndex = 3;
            // 
            // LabelSectionClosestPointColor
            // 
            this.LabelSectionClosestPointColor.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.LabelSectionClosestPointColor.AutoSize = true;
            this.LabelSectionClosestPointColor.Location = new System.Drawing.Point(3, 3);
            this.LabelSectionClosestPointColor.Margin = new Padding(3);
            this.LabelSectionClosestPointColor.Name = "LabelSectionClosestPointColor";
            this.LabelSectionClosestPointColor.Size = new System.Drawing.Size(94, 20);
            this.LabelSectionClosestPointColor.TabIndex = 0;
            this.LabelSectionClosestPointColor.Text = "Point Color:";
            this.LabelSectionClosestPointColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pictureSectionClosestPointColor
            // 
            this.pictureSectionClosestPointColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.pictureSectionClosestPointColor.BorderStyle = BorderStyle.FixedSingle;
            this.pictureSectionClosestPointColor.Location = new System.Drawing.Point(103, 3);
            this.pictureSectionClosestPointColor.Name = "pictureSectionClosestPointColor";
            this.pictureSectionClosestPointColor.Size = new System.Drawing.Size(354, 20);
            this.pictureSectionClosestPointColor.TabIndex = 1;
            this.pictureSectionClosestPointColor.TabStop = false;
            this.pictureSectionClosestPointColor.Click += new System.EventHandler(this.pictureBoxColor_Click);
            // 
            // groupSectionPoints
            // 
            this.groupSectionPoints.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.groupSectionPoints.Controls.Add(this.tableSectionPoints);
            this.groupSectionPoints.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupSectionPoints.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupSectionPoints.Location = new System.Drawing.Point(6, 6);
            this.groupSectionPoints.Name = "groupSectionPoints";
            this.groupSectionPoints.Size = new System.Drawing.Size(472, 119);
            this.groupSectionPoints.TabIndex = 0;
            this.groupSectionPoints.TabStop = false;
            this.groupSectionPoints.Text = "Points:";
            // 
            // tableSectionPoints
            // 
            this.tableSectionPoints.ColumnCount = 1;
            this.tableSectionPoints.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableSectionPoints.Controls.Add(this.tableLayoutPanel11, 0, 0);
            this.tableSectionPoints.Controls.Add(this.checkSectionPointsUseOriginalColor, 0, 1);
            this.tableSectionPoints.Controls.Add(this.tableLayoutPanel12, 0, 2);
            this.tableSectionPoints.Location = new System.Drawing.Point(6, 19);
            this.tableSectionPoints.Name = "tableSectionPoints";
            this.tableSectionPoints.RowCount = 3;
            this.tableSectionPoints.RowStyles.Add(new RowStyle());
            this.tableSectionPoints.RowStyles.Add(new RowStyle());
            this.tableSectionPoints.RowStyles.Add(new RowStyle());
            this.tableSectionPoints.Size = new System.Drawing.Size(460, 81);
            this.tableSectionPoints.TabIndex = 0;
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLayoutPanel11.ColumnCount = 2;
            this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel11.Controls.Add(this.LabelSectionPointSize, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.numericSectionPointSize, 1, 0);
            this.tableLayoutPanel11.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel11.Margin = new Padding(0);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 1;
            this.tableLayoutPanel11.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel11.Size = new System.Drawing.Size(460, 26);
            this.tableLayoutPanel11.TabIndex = 0;
            // 
            // LabelSectionPointSize
            // 
            this.LabelSectionPointSize.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.LabelSectionPointSize.AutoSize = true;
            this.LabelSectionPointSize.Location = new System.Drawing.Point(3, 0);
            this.LabelSectionPointSize.Margin = new Padding(3, 0, 3, 3);
            this.LabelSectionPointSize.Name = "LabelSectionPointSize";
            this.LabelSectionPointSize.Size = new System.Drawing.Size(94, 23);
            this.LabelSectionPointSize.TabIndex = 0;
            this.LabelSectionPointSize.Text = "Point Size:";
            this.LabelSectionPointSize.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericSectionPointSize
            // 
            this.numericSectionPointSize.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.numericSectionPointSize.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.numericSectionPointSize.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericSectionPointSize.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericSectionPointSize.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.numericSectionPointSize.Location = new System.Drawing.Point(103, 3);
            this.numericSectionPointSize.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericSectionPointSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericSectionPointSize.Name = "numericSectionPointSize";
            this.numericSectionPointSize.Size = new System.Drawing.Size(354, 20);
            this.numericSectionPointSize.TabIndex = 1;
            this.numericSectionPointSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkSectionPointsUseOriginalColor
            // 
            this.checkSectionPointsUseOriginalColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.checkSectionPointsUseOriginalColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkSectionPointsUseOriginalColor.Checked = false;
            this.checkSectionPointsUseOriginalColor.Location = new System.Drawing.Point(3, 29);
            this.checkSectionPointsUseOriginalColor.Name = "checkSectionPointsUseOriginalColor";
            this.checkSectionPointsUseOriginalColor.Size = new System.Drawing.Size(454, 23);
            this.checkSectionPointsUseOriginalColor.TabIndex = 1;
            this.checkSectionPointsUseOriginalColor.Text = "Use Original Color";
            this.checkSectionPointsUseOriginalColor.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLayoutPanel12.ColumnCount = 2;
            this.tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel12.Controls.Add(this.LabelSectionPointColor, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.pictureSectionPointColor, 1, 0);
            this.tableLayoutPanel12.Location = new System.Drawing.Point(0, 55);
            this.tableLayoutPanel12.Margin = new Padding(0);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 1;
            this.tableLayoutPanel12.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel12.Size = new System.Drawing.Size(460, 26);
            this.tableLayoutPanel12.TabIndex = 2;
            // 
            // LabelSectionPointColor
            // 
            this.LabelSectionPointColor.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.LabelSectionPointColor.AutoSize = true;
            this.LabelSectionPointColor.Location = new System.Drawing.Point(3, 3);
            this.LabelSectionPointColor.Margin = new Padding(3);
            this.LabelSectionPointColor.Name = "LabelSectionPointColor";
            this.LabelSectionPointColor.Size = new System.Drawing.Size(94, 20);
            this.LabelSectionPointColor.TabIndex = 0;
            this.LabelSectionPointColor.Text = "Point Color:";
            this.LabelSectionPointColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pictureSectionPointColor
            // 
            this.pictureSectionPointColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.pictureSectionPointColor.BorderStyle = BorderStyle.FixedSingle;
            this.pictureSectionPointColor.Location = new System.Drawing.Point(103, 3);
            this.pictureSectionPointColor.Name = "pictureSectionPointColor";
            this.pictureSectionPointColor.Size = new System.Drawing.Size(354, 20);
            this.pictureSectionPointColor.TabIndex = 1;
            this.pictureSectionPointColor.TabStop = false;
            this.pictureSectionPointColor.Click += new System.EventHandler(this.pictureBoxColor_Click);
            // 
            // intensityPage
            // 
            this.intensityPage.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.intensityPage.Controls.Add(this.groupColorRange);
            this.intensityPage.Controls.Add(this.groupIntensity);
            this.intensityPage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.intensityPage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.intensityPage.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.intensityPage.Location = new System.Drawing.Point(4, 40);
            this.intensityPage.Name = "intensityPage";
            this.intensityPage.Padding = new System.Windows.Forms.Padding(3);
            this.intensityPage.Size = new System.Drawing.Size(699, 408);
            this.intensityPage.TabIndex = 19;
            this.intensityPage.Text = "Intensity";
            // 
            // groupColorRange
            // 
            this.groupColorRange.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.groupColorRange.Controls.Add(this.tableLayoutPanel17);
            this.groupColorRange.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupColorRange.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupColorRange.Location = new System.Drawing.Point(6, 133);
            this.groupColorRange.Name = "groupColorRange";
            this.groupColorRange.Size = new System.Drawing.Size(472, 126);
            this.groupColorRange.TabIndex = 1;
            this.groupColorRange.TabStop = false;
            this.groupColorRange.Text = "Color Range:";
            // 
            // tableLayoutPanel17
            // 
            this.tableLayoutPanel17.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLayoutPanel17.ColumnCount = 1;
            this.tableLayoutPanel17.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel17.Controls.Add(this.tableLayoutPanel18, 0, 0);
            this.tableLayoutPanel17.Controls.Add(this.tableIntensityColors, 0, 1);
            this.tableLayoutPanel17.Location = new System.Drawing.Point(6, 19);
            this.tableLayoutPanel17.Name = "tableLayoutPanel17";
            this.tableLayoutPanel17.RowCount = 2;
            this.tableLayoutPanel17.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel17.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel17.Size = new System.Drawing.Size(460, 88);
            this.tableLayoutPanel17.TabIndex = 0;
            // 
            // tableLayoutPanel18
            // 
            this.tableLayoutPanel18.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tableLayoutPanel18.AutoSize = true;
            this.tableLayoutPanel18.ColumnCount = 2;
            this.tableLayoutPanel18.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 156F));
            this.tableLayoutPanel18.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel18.Controls.Add(this.LabelNumColors, 0, 0);
            this.tableLayoutPanel18.Controls.Add(this.comboNumColors, 1, 0);
            this.tableLayoutPanel18.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel18.Margin = new Padding(0);
            this.tableLayoutPanel18.Name = "tableLayoutPanel18";
            this.tableLayoutPanel18.RowCount = 1;
            this.tableLayoutPanel18.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel18.Size = new System.Drawing.Size(460, 27);
            this.tableLayoutPanel18.TabIndex = 0;
            // 
            // LabelNumColors
            // 
            this.LabelNumColors.Anchor = AnchorStyles.Left;
            this.LabelNumColors.AutoSize = true;
            this.LabelNumColors.Location = new System.Drawing.Point(3, 7);
            this.LabelNumColors.Name = "LabelNumColors";
            this.LabelNumColors.Size = new System.Drawing.Size(91, 13);
            this.LabelNumColors.TabIndex = 0;
            this.LabelNumColors.Text = "Number of Colors:";
            this.LabelNumColors.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboNumColors
            // 
            this.comboNumColors.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboNumColors.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNumColors.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNumColors.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNumColors.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboNumColors.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboNumColors.FlatStyle = FlatStyle.Flat;
            this.comboNumColors.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNumColors.FormattingEnabled = true;
            this.comboNumColors.Items.AddRange(new object[] {
            "2",
            "3",
            "4",
            "5",
            "6"});
            this.comboNumColors.Location = new System.Drawing.Point(159, 3);
            this.comboNumColors.Name = "comboNumColors";
            this.comboNumColors.Size = new System.Drawing.Size(298, 21);
            this.comboNumColors.TabIndex = 1;
            this.comboNumColors.SelectedIndexChanged += new System.EventHandler(this.comboNumColors_SelectedIndexChanged);
            // 
            // tableIntensityColors
            // 
            this.tableIntensityColors.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableIntensityColors.ColumnCount = 1;
            this.tableIntensityColors.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableIntensityColors.Location = new System.Drawing.Point(3, 37);
            this.tableIntensityColors.Margin = new Padding(3, 10, 3, 3);
            this.tableIntensityColors.Name = "tableIntensityColors";
            this.tableIntensityColors.RowCount = 1;
            this.tableIntensityColors.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableIntensityColors.Size = new System.Drawing.Size(454, 48);
            this.tableIntensityColors.TabIndex = 1;
            // 
            // groupIntensity
            // 
            this.groupIntensity.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.groupIntensity.Controls.Add(this.tableIntensitySettings);
            this.groupIntensity.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupIntensity.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupIntensity.Location = new System.Drawing.Point(6, 6);
            this.groupIntensity.Name = "groupIntensity";
            this.groupIntensity.Size = new System.Drawing.Size(472, 121);
            this.groupIntensity.TabIndex = 0;
            this.groupIntensity.TabStop = false;
            this.groupIntensity.Text = "Intensity Settings:";
            // 
            // tableIntensitySettings
            // 
            this.tableIntensitySettings.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableIntensitySettings.ColumnCount = 2;
            this.tableIntensitySettings.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 156F));
            this.tableIntensitySettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableIntensitySettings.Controls.Add(this.LabelMinimumIntensity, 0, 0);
            this.tableIntensitySettings.Controls.Add(this.LabelMaximumIntensity, 0, 1);
            this.tableIntensitySettings.Controls.Add(this.entryMinimumIntensity, 1, 0);
            this.tableIntensitySettings.Controls.Add(this.entryMaximumIntensity, 1, 1);
            this.tableIntensitySettings.Controls.Add(this.LabelOutOfRange, 0, 2);
            this.tableIntensitySettings.Controls.Add(this.comboOutOfRange, 1, 2);
            this.tableIntensitySettings.Location = new System.Drawing.Point(6, 24);
            this.tableIntensitySettings.Name = "tableIntensitySettings";
            this.tableIntensitySettings.RowCount = 3;
            this.tableIntensitySettings.RowStyles.Add(new RowStyle());
            this.tableIntensitySettings.RowStyles.Add(new RowStyle());
            this.tableIntensitySettings.RowStyles.Add(new RowStyle());
            this.tableIntensitySettings.Size = new System.Drawing.Size(460, 79);
            this.tableIntensitySettings.TabIndex = 0;
            // 
            // LabelMinimumIntensity
            // 
            this.LabelMinimumIntensity.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.LabelMinimumIntensity.AutoSize = true;
            this.LabelMinimumIntensity.Location = new System.Drawing.Point(3, 6);
            this.LabelMinimumIntensity.Name = "LabelMinimumIntensity";
            this.LabelMinimumIntensity.Size = new System.Drawing.Size(150, 13);
            this.LabelMinimumIntensity.TabIndex = 0;
            this.LabelMinimumIntensity.Text = "Minimum Intensity:";
            // 
            // LabelMaximumIntensity
            // 
            this.LabelMaximumIntensity.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.LabelMaximumIntensity.AutoSize = true;
            this.LabelMaximumIntensity.Location = new System.Drawing.Point(3, 32);
            this.LabelMaximumIntensity.Name = "LabelMaximumIntensity";
            this.LabelMaximumIntensity.Size = new System.Drawing.Size(150, 13);
            this.LabelMaximumIntensity.TabIndex = 1;
            this.LabelMaximumIntensity.Text = "Maximum Intensity:";
            // 
            // entryMinimumIntensity
            // 
            this.entryMinimumIntensity.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.entryMinimumIntensity.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryMinimumIntensity.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMinimumIntensity.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMinimumIntensity.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryMinimumIntensity.Location = new System.Drawing.Point(159, 3);
            this.entryMinimumIntensity.Name = "entryMinimumIntensity";
            this.entryMinimumIntensity.Size = new System.Drawing.Size(298, 20);
            this.entryMinimumIntensity.TabIndex = 2;
            // 
            // entryMaximumIntensity
            // 
            this.entryMaximumIntensity.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.entryMaximumIntensity.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryMaximumIntensity.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMaximumIntensity.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMaximumIntensity.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryMaximumIntensity.Location = new System.Drawing.Point(159, 29);
            this.entryMaximumIntensity.Name = "entryMaximumIntensity";
            this.entryMaximumIntensity.Size = new System.Drawing.Size(298, 20);
            this.entryMaximumIntensity.TabIndex = 3;
            // 
            // LabelOutOfRange
            // 
            this.LabelOutOfRange.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.LabelOutOfRange.AutoSize = true;
            this.LabelOutOfRange.Location = new System.Drawing.Point(3, 59);
            this.LabelOutOfRange.Name = "LabelOutOfRange";
            this.LabelOutOfRange.Size = new System.Drawing.Size(150, 13);
            this.LabelOutOfRange.TabIndex = 4;
            this.LabelOutOfRange.Text = "Show Out of Range Points as:";
            // 
            // comboOutOfRange
            // 
            this.comboOutOfRange.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.comboOutOfRange.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboOutOfRange.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboOutOfRange.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboOutOfRange.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboOutOfRange.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboOutOfRange.FlatStyle = FlatStyle.Flat;
            this.comboOutOfRange.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboOutOfRange.FormattingEnabled = true;
            this.comboOutOfRange.Location = new System.Drawing.Point(159, 55);
            this.comboOutOfRange.Name = "comboOutOfRange";
            this.comboOutOfRange.Size = new System.Drawing.Size(298, 21);
            this.comboOutOfRange.TabIndex = 5;
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonReset.AutoEllipsis = true;
            this.buttonReset.Location = new System.Drawing.Point(12, 466);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(100, 23);
            this.buttonReset.TabIndex = 5;
            this.buttonReset.Text = "Reset To Default";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // treeView
            // 
            this.treeViewPages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
            this.treeViewPages.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            this.treeViewPages.ForeColor = System.Drawing.Color.White;
            this.treeViewPages.FullRowSelect = true;
            this.treeViewPages.HideSelection = false;
            this.treeViewPages.Indent = 19;
            this.treeViewPages.ItemHeight = 22;
            this.treeViewPages.LineColor = System.Drawing.Color.Gray;
            this.treeViewPages.Location = new System.Drawing.Point(3, 3);
            this.treeViewPages.Name = "treeViewPages";
            this.treeViewPages.ShowLines = false;
            this.treeViewPages.Size = new System.Drawing.Size(184, 362);
            this.treeViewPages.TabIndex = 6;
            this.treeViewPages.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPages_AfterSelect);
            this.treeViewPages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewPages_KeyDown);
            // 
            // displayTooltip
            // 
            this.displayTooltip.AutoPopDelay = 5000;
            this.displayTooltip.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.displayTooltip.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.displayTooltip.InitialDelay = 150;
            this.displayTooltip.OwnerDraw = true;
            this.displayTooltip.ReshowDelay = 100;
            this.displayTooltip.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.displayTooltip_Draw);
            // 
            // dataGridRightClickMenuStrip
            // 
            this.dataGridRightClickMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuInsertRow,
            this.ContextMenuDeleteRow});
            this.dataGridRightClickMenuStrip.Name = "dataGridRightClickMenuStrip";
            this.dataGridRightClickMenuStrip.Size = new System.Drawing.Size(134, 48);
            // 
            // ContextMenuInsertRow
            // 
            this.ContextMenuInsertRow.Name = "ContextMenuInsertRow";
            this.ContextMenuInsertRow.Size = new System.Drawing.Size(133, 22);
            this.ContextMenuInsertRow.Text = "Insert Row";
            this.ContextMenuInsertRow.Click += new System.EventHandler(this.ContextMenuInsertRow_Click);
            // 
            // ContextMenuDeleteRow
            // 
            this.ContextMenuDeleteRow.Name = "ContextMenuDeleteRow";
            this.ContextMenuDeleteRow.Size = new System.Drawing.Size(133, 22);
            this.ContextMenuDeleteRow.Text = "Delete Row";
            this.ContextMenuDeleteRow.Click += new System.EventHandler(this.ContextMenuDeleteRow_Click);
            // 
            // buttonSaveSettings
            // 
            this.buttonSaveSettings.AutoEllipsis = true;
            this.buttonSaveSettings.Location = new System.Drawing.Point(118, 466);
            this.buttonSaveSettings.Name = "buttonSaveSettings";
            this.buttonSaveSettings.Size = new System.Drawing.Size(100, 23);
            this.buttonSaveSettings.TabIndex = 7;
            this.buttonSaveSettings.Text = "Save Settings";
            this.buttonSaveSettings.UseVisualStyleBackColor = true;
            this.buttonSaveSettings.Click += new System.EventHandler(this.buttonSaveSettings_Click);
            // 
            // DefaultDisplaySettings
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(899, 501);
            this.Controls.Add(this.buttonSaveSettings);
            this.Controls.Add(this.treeViewPages);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.tabControlSettings);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 450);
            this.Name = "DefaultDisplaySettings";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Default Display Settings";
            this.tabControlSettings.ResumeLayout(false);
            this.displayPage.ResumeLayout(false);
            this.groupDefaultSettings.ResumeLayout(false);
            this.tableDefaultSettings.ResumeLayout(false);
            this.tableDefaultSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDecimal)).EndInit();
            this.pointCloudPage.ResumeLayout(false);
            this.groupBoxPCSettings.ResumeLayout(false);
            this.tablePCSettings.ResumeLayout(false);
            this.tablePCSettings.PerformLayout();
            this.groupSelectedPoints.ResumeLayout(false);
            this.TableSel.ResumeLayout(false);
            this.TableSel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSelPointSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSelBackgroundColor)).EndInit();
            this.groupOriginalPoints.ResumeLayout(false);
            this.tableOri.ResumeLayout(false);
            this.tableOri.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericOriPointSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureOriBackgroundColor)).EndInit();
            this.stringGraphicsPage.ResumeLayout(false);
            this.groupString.ResumeLayout(false);
            this.tableString.ResumeLayout(false);
            this.tableString.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStringColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericStringThickness)).EndInit();
            this.linePage.ResumeLayout(false);
            this.groupLinePoints.ResumeLayout(false);
            this.tableLinePoints.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericLinePointSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLinePointColor)).EndInit();
            this.pointPage.ResumeLayout(false);
            this.groupPointDefaults.ResumeLayout(false);
            this.tablePointDefaults.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturePointColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericPointSize)).EndInit();
            this.driveThroughPage.ResumeLayout(false);
            this.groupDriveThroughSettings.ResumeLayout(false);
            this.tableDriveThrough.ResumeLayout(false);
            this.tableDriveThrough.PerformLayout();
            this.visualIndicatorPage.ResumeLayout(false);
            this.group3DView.ResumeLayout(false);
            this.table3DView.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture3DIndicatorColor)).EndInit();
            this.group2DView.ResumeLayout(false);
            this.table2DView.ResumeLayout(false);
            this.table2DView.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture2DIndicatorColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric2DIndicatorLineWidth)).EndInit();
            this.shapeDisplayPage.ResumeLayout(false);
            this.groupShapeDisplay.ResumeLayout(false);
            this.tableShapeDisplay.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupShapeColor.ResumeLayout(false);
            this.tableShapeColor.ResumeLayout(false);
            this.tableShapeColor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureShapeColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRailColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIntervalColor)).EndInit();
            this.shapeControlPage.ResumeLayout(false);
            this.shapeControlPage.PerformLayout();
            this.groupSingleShape.ResumeLayout(false);
            this.tableLayoutPanel16.ResumeLayout(false);
            this.tableLayoutPanel16.PerformLayout();
            this.groupMultipleShapes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridShapeControl)).EndInit();
            this.bestFitPage.ResumeLayout(false);
            this.groupTolerance.ResumeLayout(false);
            this.groupTolerance.PerformLayout();
            this.tableTolerance.ResumeLayout(false);
            this.tableTolerance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureWithinTolerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureOutOfTolerance)).EndInit();
            this.groupBestFit.ResumeLayout(false);
            this.tableBestFit.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.overUnderbreakPage.ResumeLayout(false);
            this.groupUnderbreak.ResumeLayout(false);
            this.tableUnderbreak.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.groupOverbreak.ResumeLayout(false);
            this.tableOverbreak.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.groupUnderOverShape.ResumeLayout(false);
            this.tableUnderOverShape.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.sectionBoundsPage.ResumeLayout(false);
            this.sectionBoundsPage.PerformLayout();
            this.groupSectionIncrements.ResumeLayout(false);
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.groupSectionBounds.ResumeLayout(false);
            this.groupSectionBounds.PerformLayout();
            this.tableSectionBounds.ResumeLayout(false);
            this.tableSectionBounds.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSectionBearing)).EndInit();
            this.sectionDisplayPage.ResumeLayout(false);
            this.groupSectionPrint.ResumeLayout(false);
            this.tableSectionPrint.ResumeLayout(false);
            this.groupSectionDisplay.ResumeLayout(false);
            this.tableSectionDisplay.ResumeLayout(false);
            this.tableLayoutPanel15.ResumeLayout(false);
            this.tableLayoutPanel15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSectionBackgroundColor)).EndInit();
            this.sectionPointsPage.ResumeLayout(false);
            this.groupSectionClosestPoint.ResumeLayout(false);
            this.tableSectionClosestPoint.ResumeLayout(false);
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSectionClosestPointSize)).EndInit();
            this.tableLayoutPanel14.ResumeLayout(false);
            this.tableLayoutPanel14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSectionClosestPointColor)).EndInit();
            this.groupSectionPoints.ResumeLayout(false);
            this.tableSectionPoints.ResumeLayout(false);
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSectionPointSize)).EndInit();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSectionPointColor)).EndInit();
            this.intensityPage.ResumeLayout(false);
            this.groupColorRange.ResumeLayout(false);
            this.tableLayoutPanel17.ResumeLayout(false);
            this.tableLayoutPanel17.PerformLayout();
            this.tableLayoutPanel18.ResumeLayout(false);
            this.tableLayoutPanel18.PerformLayout();
            this.groupIntensity.ResumeLayout(false);
            this.tableIntensitySettings.ResumeLayout(false);
            this.tableIntensitySettings.PerformLayout();
            this.dataGridRightClickMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
