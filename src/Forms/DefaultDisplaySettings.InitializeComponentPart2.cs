/*
 * Lays out settings tab pages whose colors follow saved settings; swatches share one click
 * handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BELRORO.Properties;

namespace BELRORO.Forms
{
    public partial class DefaultDisplaySettings
    {
        private void InitializeComponentPart2()
        {
            // 
            // comboOriPointColor
            // 
            this.comboOriPointColor.Size = new Size(250, 21);
            this.comboOriPointColor.TabIndex = 5;
            //
            //LabelOriBackgroundColor
            //
            this.LabelOriBackgroundColor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelOriBackgroundColor.AutoSize = true;
            this.LabelOriBackgroundColor.ForeColor = Properties.Settings.Default.TextColor;
            this.LabelOriBackgroundColor.Location = new Point(3, 56);
            this.LabelOriBackgroundColor.Margin = new Padding(3);
            this.LabelOriBackgroundColor.Name = "LabelOriBackgroundColor";
            this.LabelOriBackgroundColor.Size = new Size(104, 21);
            this.LabelOriBackgroundColor.TabIndex = 2;
            this.LabelOriBackgroundColor.Text = "Background Color:";
            this.LabelOriBackgroundColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pictureOriBackgroundColor
            // 
            this.pictureOriBackgroundColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.pictureOriBackgroundColor.BackColor = Color.White;
            this.pictureOriBackgroundColor.BorderStyle = BorderStyle.FixedSingle;
            this.pictureOriBackgroundColor.Location = new Point(113, 56);
            this.pictureOriBackgroundColor.Name = "pictureOriBackgroundColor";
            this.pictureOriBackgroundColor.Size = new Size(250, 21);
            this.pictureOriBackgroundColor.TabIndex = 6;
            this.pictureOriBackgroundColor.TabStop = false;
            this.pictureOriBackgroundColor.Click += new EventHandler(this.pictureBoxColor_Click);
            // 
            // stringGraphicsPage
            // 
            this.stringGraphicsPage.BackColor = Properties.Settings.Default.BackgroundColor;
            this.stringGraphicsPage.BorderStyle = BorderStyle.FixedSingle;
            this.stringGraphicsPage.Controls.Add(this.groupString);
            this.stringGraphicsPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.stringGraphicsPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.stringGraphicsPage.ForeColor = Properties.Settings.Default.TextColor;
            this.stringGraphicsPage.Location = new Point(4, 40);
            this.stringGraphicsPage.Name = "stringGraphicsPage";
            this.stringGraphicsPage.Padding = new Padding(3);
            this.stringGraphicsPage.Size = new Size(699, 408);
            this.stringGraphicsPage.TabIndex = 9;
            this.stringGraphicsPage.Text = "String Graphics";
            // 
            // groupString
            // 
            this.groupString.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupString.Controls.Add(this.tableString);
            this.groupString.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.groupString.ForeColor = Properties.Settings.Default.TextColor;
            this.groupString.Location = new Point(6, 6);
            this.groupString.Name = "groupString";
            this.groupString.Size = new Size(379, 90);
            this.groupString.TabIndex = 3;
            this.groupString.TabStop = false;
            this.groupString.Text = "String:";
            // 
            // tableString
            // 
            this.tableString.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableString.ColumnCount = 2;
            this.tableString.ColumnStyles.Add(new ColumnStyle());
            this.tableString.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableString.Controls.Add(this.pictureStringColor, 1, 0);
            this.tableString.Controls.Add(this.LabelStringColor, 0, 0);
            this.tableString.Controls.Add(this.numericStringThickness, 1, 1);
            this.tableString.Controls.Add(this.LabelStringThickness, 0, 1);
            this.tableString.Location = new Point(6, 19);
            this.tableString.Name = "tableString";
            this.tableString.RowCount = 2;
            this.tableString.RowStyles.Add(new RowStyle());
            this.tableString.RowStyles.Add(new RowStyle());
            this.tableString.Size = new Size(366, 52);
            this.tableString.TabIndex = 4;
            // 
            // pictureStringColor
            // 
            this.pictureStringColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.pictureStringColor.BackColor = Color.White;
            this.pictureStringColor.BorderStyle = BorderStyle.FixedSingle;
            this.pictureStringColor.Cursor = Cursors.Default;
            this.pictureStringColor.Location = new Point(98, 3);
            this.pictureStringColor.Name = "pictureStringColor";
            this.pictureStringColor.Size = new Size(265, 20);
            this.pictureStringColor.TabIndex = 3;
            this.pictureStringColor.TabStop = false;
            this.pictureStringColor.Click += new EventHandler(this.pictureBoxColor_Click);
            // 
            // LabelStringColor
            // 
            this.LabelStringColor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelStringColor.AutoSize = true;
            this.LabelStringColor.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.LabelStringColor.ForeColor = Properties.Settings.Default.TextColor;
            this.LabelStringColor.Location = new Point(3, 3);
            this.LabelStringColor.Margin = new Padding(3);
            this.LabelStringColor.Name = "LabelStringColor";
            this.LabelStringColor.Size = new Size(89, 20);
            this.LabelStringColor.TabIndex = 2;
            this.LabelStringColor.Text = "String Color:";
            this.LabelStringColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericStringThickness
            // 
            this.numericStringThickness.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.numericStringThickness.BackColor = Properties.Settings.Default.BackgroundColor;
            this.numericStringThickness.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.numericStringThickness.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.numericStringThickness.ForeColor = Properties.Settings.Default.TextColor;
            this.numericStringThickness.Location = new Point(98, 29);
            this.numericStringThickness.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericStringThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericStringThickness.Name = "numericStringThickness";
            this.numericStringThickness.Size = new Size(265, 20);
            this.numericStringThickness.TabIndex = 1;
            this.numericStringThickness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LabelStringThickness
            // 
            this.LabelStringThickness.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelStringThickness.AutoSize = true;
            this.LabelStringThickness.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.LabelStringThickness.ForeColor = Properties.Settings.Default.TextColor;
            this.LabelStringThickness.Location = new Point(3, 26);
            this.LabelStringThickness.Margin = new Padding(3, 0, 3, 3);
            this.LabelStringThickness.Name = "LabelStringThickness";
            this.LabelStringThickness.Size = new Size(89, 23);
            this.LabelStringThickness.TabIndex = 0;
            this.LabelStringThickness.Text = "String Thickness:";
            this.LabelStringThickness.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // linePage
            // 
            this.linePage.BackColor = Properties.Settings.Default.BackgroundColor;
            this.linePage.BorderStyle = BorderStyle.FixedSingle;
            this.linePage.Controls.Add(this.groupLinePoints);
            this.linePage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.linePage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.linePage.ForeColor = Properties.Settings.Default.TextColor;
            this.linePage.Location = new Point(4, 40);
            this.linePage.Name = "linePage";
            this.linePage.Padding = new Padding(3);
            this.linePage.Size = new Size(699, 408);
            this.linePage.TabIndex = 6;
            this.linePage.Text = "Lines";
            // 
            // groupLinePoints
            // 
            this.groupLinePoints.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupLinePoints.Controls.Add(this.tableLinePoints);
            this.groupLinePoints.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.groupLinePoints.ForeColor = Properties.Settings.Default.TextColor;
            this.groupLinePoints.Location = new Point(6, 6);
            this.groupLinePoints.Name = "groupLinePoints";
            this.groupLinePoints.Size = new Size(685, 152);
            this.groupLinePoints.TabIndex = 0;
            this.groupLinePoints.TabStop = false;
            this.groupLinePoints.Text = "Line Points:";
            // 
            // tableLinePoints
            // 
            this.tableLinePoints.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLinePoints.ColumnCount = 1;
            this.tableLinePoints.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLinePoints.Controls.Add(this.checkShowLinePoints, 0, 0);
            this.tableLinePoints.Controls.Add(this.checkUseLineColor, 0, 1);
            this.tableLinePoints.Controls.Add(this.tableLayoutPanel7, 0, 2);
            this.tableLinePoints.Location = new Point(6, 19);
            this.tableLinePoints.Name = "tableLinePoints";
            this.tableLinePoints.RowCount = 3;
            this.tableLinePoints.RowStyles.Add(new RowStyle());
            this.tableLinePoints.RowStyles.Add(new RowStyle());
            this.tableLinePoints.RowStyles.Add(new RowStyle());
            this.tableLinePoints.Size = new Size(673, 114);
            this.tableLinePoints.TabIndex = 8;
            // 
            // checkShowLinePoints
            // 
            this.checkShowLinePoints.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.checkShowLinePoints.BackColor = Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkShowLinePoints.Checked = false;
            this.checkShowLinePoints.Location = new Point(3, 3);
            this.checkShowLinePoints.Name = "checkShowLinePoints";
            this.checkShowLinePoints.Size = new Size(667, 23);
            this.checkShowLinePoints.TabIndex = 1;
            this.checkShowLinePoints.Text = "Show Points on Line";
            this.checkShowLinePoints.UseVisualStyleBackColor = true;
            // 
            // checkUseLineColor
            // 
            this.checkUseLineColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.checkUseLineColor.BackColor = Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkUseLineColor.Checked = false;
            this.checkUseLineColor.Location = new Point(3, 32);
            this.checkUseLineColor.Name = "checkUseLineColor";
            this.checkUseLineColor.Size = new Size(667, 23);
            this.checkUseLineColor.TabIndex = 3;
            this.checkUseLineColor.Text = "Use Line Color for Points";
            this.checkUseLineColor.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.LabelLinePointsSize, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.LabelLinePointsColor, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.numericLinePointSize, 1, 1);
            this.tableLayoutPanel7.Controls.Add(this.pictureLinePointColor, 1, 0);
            this.tableLayoutPanel7.Location = new Point(0, 60);
            this.tableLayoutPanel7.Margin = new Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 2;
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel7.Size = new Size(673, 52);
            this.tableLayoutPanel7.TabIndex = 4;
            // 
            // LabelLinePointsSize
            // 
            this.LabelLinePointsSize.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelLinePointsSize.AutoSize = true;
            this.LabelLinePointsSize.Location = new Point(3, 26);
            this.LabelLinePointsSize.Margin = new Padding(3, 0, 3, 3);
            this.LabelLinePointsSize.Name = "LabelLinePointsSize";
            this.LabelLinePointsSize.Size = new Size(61, 23);
            this.LabelLinePointsSize.TabIndex = 5;
            this.LabelLinePointsSize.Text = "Point Size:";
            this.LabelLinePointsSize.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelLinePointsColor
            // 
            this.LabelLinePointsColor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelLinePointsColor.AutoSize = true;
            this.LabelLinePointsColor.Location = new Point(3, 3);
            this.LabelLinePointsColor.Margin = new Padding(3);
            this.LabelLinePointsColor.Name = "LabelLinePointsColor";
            this.LabelLinePointsColor.Size = new Size(61, 20);
            this.LabelLinePointsColor.TabIndex = 4;
            this.LabelLinePointsColor.Text = "Point Color:";
            this.LabelLinePointsColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericLinePointSize
            // 
            this.numericLinePointSize.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.numericLinePointSize.BackColor = Properties.Settings.Default.BackgroundColor;
            this.numericLinePointSize.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.numericLinePointSize.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.numericLinePointSize.ForeColor = Properties.Settings.Default.TextColor;
            this.numericLinePointSize.Location = new Point(70, 29);
            this.numericLinePointSize.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericLinePointSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLinePointSize.Name = "numericLinePointSize";
            this.numericLinePointSize.Size = new Size(600, 20);
            this.numericLinePointSize.TabIndex = 7;
            this.numericLinePointSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // pictureLinePointColor
            // 
            this.pictureLinePointColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.pictureLinePointColor.BackColor = Color.White;
            this.pictureLinePointColor.BorderStyle = BorderStyle.FixedSingle;
            this.pictureLinePointColor.Location = new Point(70, 3);
            this.pictureLinePointColor.Name = "pictureLinePointColor";
            this.pictureLinePointColor.Size = new Size(600, 20);
            this.pictureLinePointColor.TabIndex = 6;
            this.pictureLinePointColor.TabStop = false;
            this.pictureLinePointColor.Click += new EventHandler(this.pictureBoxColor_Click);
            // 
            // pointPage
            // 
            this.pointPage.BackColor = Properties.Settings.Default.BackgroundColor;
            this.pointPage.BorderStyle = BorderStyle.FixedSingle;
            this.pointPage.Controls.Add(this.groupPointDefaults);
            this.pointPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.pointPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.pointPage.ForeColor = Properties.Settings.Default.TextColor;
            this.pointPage.Location = new Point(4, 40);
            this.pointPage.Name = "pointPage";
            this.pointPage.Padding = new Padding(3);
            this.pointPage.Size = new Size(699, 408);
            this.pointPage.TabIndex = 7;
            this.pointPage.Text = "Points";
            // 
            // groupPointDefaults
            // 
            this.groupPointDefaults.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupPointDefaults.Controls.Add(this.tablePointDefaults);
            this.groupPointDefaults.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.groupPointDefaults.ForeColor = Properties.Settings.Default.TextColor;
            this.groupPointDefaults.Location = new Point(6, 6);
            this.groupPointDefaults.Name = "groupPointDefaults";
            this.groupPointDefaults.Size = new Size(685, 121);
            this.groupPointDefaults.TabIndex = 0;
            this.groupPointDefaults.TabStop = false;
            this.groupPointDefaults.Text = "Point Defaults:";
            // 
            // tablePointDefaults
            // 
            this.tablePointDefaults.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tablePointDefaults.ColumnCount = 1;
            this.tablePointDefaults.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tablePointDefaults.Controls.Add(this.tableLayoutPanel9, 0, 1);
            this.tablePointDefaults.Controls.Add(this.checkUseFeatureColor, 0, 0);
            this.tablePointDefaults.Location = new Point(6, 19);
            this.tablePointDefaults.Name = "tablePointDefaults";
            this.tablePointDefaults.RowCount = 2;
            this.tablePointDefaults.RowStyles.Add(new RowStyle());
            this.tablePointDefaults.RowStyles.Add(new RowStyle());
            this.tablePointDefaults.Size = new Size(673, 83);
            this.tablePointDefaults.TabIndex = 6;
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLayoutPanel9.ColumnCount = 2;
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel9.Controls.Add(this.picturePointColor, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.LabelPointPointColor, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.LabelPointPointSize, 0, 1);
            this.tableLayoutPanel9.Controls.Add(this.numericPointSize, 1, 1);
            this.tableLayoutPanel9.Location = new Point(0, 30);
            this.tableLayoutPanel9.Margin = new Padding(0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 2;
            this.tableLayoutPanel9.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel9.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel9.Size = new Size(673, 52);
            this.tableLayoutPanel9.TabIndex = 1;
            // 
            // picturePointColor
            // 
            this.picturePointColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.picturePointColor.BackColor = Color.White;
            this.picturePointColor.BorderStyle = BorderStyle.FixedSingle;
            this.picturePointColor.Location = new Point(70, 3);
            this.picturePointColor.Name = "picturePointColor";
            this.picturePointColor.Size = new Size(600, 20);
            this.picturePointColor.TabIndex = 3;
            this.picturePointColor.TabStop = false;
            this.picturePointColor.Click += new EventHandler(this.pictureBoxColor_Click);
            // 
            // LabelPointPointColor
            // 
            this.LabelPointPointColor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelPointPointColor.AutoSize = true;
            this.LabelPointPointColor.Location = new Point(3, 3);
            this.LabelPointPointColor.Margin = new Padding(3);
            this.LabelPointPointColor.Name = "LabelPointPointColor";
            this.LabelPointPointColor.Size = new Size(61, 20);
            this.LabelPointPointColor.TabIndex = 2;
            this.LabelPointPointColor.Text = "Point Color:";
            this.LabelPointPointColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelPointPointSize
            // 
            this.LabelPointPointSize.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelPointPointSize.AutoSize = true;
            this.LabelPointPointSize.Location = new Point(3, 26);
            this.LabelPointPointSize.Margin = new Padding(3, 0, 3, 3);
            this.LabelPointPointSize.Name = "LabelPointPointSize";
            this.LabelPointPointSize.Size = new Size(61, 23);
            this.LabelPointPointSize.TabIndex = 4;
            this.LabelPointPointSize.Text = "Point Size:";
            this.LabelPointPointSize.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericPointSize
            // 
            this.numericPointSize.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.numericPointSize.BackColor = Properties.Settings.Default.BackgroundColor;
            this.numericPointSize.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.numericPointSize.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.numericPointSize.ForeColor = Properties.Settings.Default.TextColor;
            this.numericPointSize.Location = new Point(70, 29);
            this.numericPointSize.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericPointSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericPointSize.Name = "numericPointSize";
            this.numericPointSize.Size = new Size(600, 20);
            this.numericPointSize.TabIndex = 5;
            this.numericPointSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkUseFeatureColor
            // 
            this.checkUseFeatureColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.checkUseFeatureColor.BackColor = Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkUseFeatureColor.Checked = true;
            this.checkUseFeatureColor.Location = new Point(3, 3);
            this.checkUseFeatureColor.Name = "checkUseFeatureColor";
            this.checkUseFeatureColor.Size = new Size(667, 23);
            this.checkUseFeatureColor.TabIndex = 1;
            this.checkUseFeatureColor.Text = "Use Feature Color";
            this.checkUseFeatureColor.UseVisualStyleBackColor = true;
            // 
            // driveThroughPage
            // 
            this.driveThroughPage.BackColor = Properties.Settings.Default.BackgroundColor;
            this.driveThroughPage.BorderStyle = BorderStyle.FixedSingle;
            this.driveThroughPage.Controls.Add(this.groupDriveThroughSettings);
            this.driveThroughPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.driveThroughPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.driveThroughPage.ForeColor = Properties.Settings.Default.TextColor;
            this.driveThroughPage.Location = new Point(4, 40);
            this.driveThroughPage.Name = "driveThroughPage";
            this.driveThroughPage.Padding = new Padding(3);
            this.driveThroughPage.Size = new Size(699, 408);
            this.driveThroughPage.TabIndex = 8;
            this.driveThroughPage.Text = "Drive Through";
            // 
            // groupDriveThroughSettings
            // 
            this.groupDriveThroughSettings.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupDriveThroughSettings.Controls.Add(this.tableDriveThrough);
            this.groupDriveThroughSettings.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.groupDriveThroughSettings.ForeColor = Properties.Settings.Default.TextColor;
            this.groupDriveThroughSettings.Location = new Point(6, 6);
            this.groupDriveThroughSettings.Name = "groupDriveThroughSettings";
            this.groupDriveThroughSettings.Size = new Size(685, 116);
            this.groupDriveThroughSettings.TabIndex = 0;
            this.groupDriveThroughSettings.TabStop = false;
            this.groupDriveThroughSettings.Text = "Drive Through Settings:";
            // 
            // tableDriveThrough
            // 
            this.tableDriveThrough.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableDriveThrough.ColumnCount = 2;
            this.tableDriveThrough.ColumnStyles.Add(new ColumnStyle());
            this.tableDriveThrough.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableDriveThrough.Controls.Add(this.entryHorizontalOffset, 1, 0);
            this.tableDriveThrough.Controls.Add(this.LabelHorizontalOffset, 0, 0);
            this.tableDriveThrough.Controls.Add(this.LabelChainageStepSize, 0, 2);
            this.tableDriveThrough.Controls.Add(this.LabelVerticalOffset, 0, 1);
            this.tableDriveThrough.Controls.Add(this.entryChainageStepSize, 1, 2);
            this.tableDriveThrough.Controls.Add(this.entryVerticalOffset, 1, 1);
            this.tableDriveThrough.Location = new Point(6, 19);
            this.tableDriveThrough.Name = "tableDriveThrough";
            this.tableDriveThrough.RowCount = 3;
            this.tableDriveThrough.RowStyles.Add(new RowStyle());
            this.tableDriveThrough.RowStyles.Add(new RowStyle());
            this.tableDriveThrough.RowStyles.Add(new RowStyle());
            this.tableDriveThrough.Size = new Size(673, 78);
            this.tableDriveThrough.TabIndex = 6;
            // 
            // entryHorizontalOffset
            // 
            this.entryHorizontalOffset.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.entryHorizontalOffset.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryHorizontalOffset.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entryHorizontalOffset.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entryHorizontalOffset.ForeColor = Properties.Settings.Default.TextColor;
            this.entryHorizontalOffset.Location = new Point(112, 3);
            this.entryHorizontalOffset.Name = "entryHorizontalOffset";
            this.entryHorizontalOffset.Size = new Size(558, 20);
            this.entryHorizontalOffset.TabIndex = 3;
            // 
            // LabelHorizontalOffset
            // 
            this.LabelHorizontalOffset.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelHorizontalOffset.AutoSize = true;
            this.LabelHorizontalOffset.Location = new Point(3, 2);
            this.LabelHorizontalOffset.Margin = new Padding(3, 2, 3, 3);
            this.LabelHorizontalOffset.Name = "LabelHorizontalOffset";
            this.LabelHorizontalOffset.Size = new Size(103, 21);
            this.LabelHorizontalOffset.TabIndex = 0;
            this.LabelHorizontalOffset.Text = "Horizontal Offset:";
            this.LabelHorizontalOffset.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelChainageStepSize
            // 
            this.LabelChainageStepSize.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelChainageStepSize.AutoSize = true;
            this.LabelChainageStepSize.Location = new Point(3, 54);
            this.LabelChainageStepSize.Margin = new Padding(3, 2, 3, 3);
            this.LabelChainageStepSize.Name = "LabelChainageStepSize";
            this.LabelChainageStepSize.Size = new Size(103, 21);
            this.LabelChainageStepSize.TabIndex = 2;
            this.LabelChainageStepSize.Text = "Chainage Step Size:";
            this.LabelChainageStepSize.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelVerticalOffset
            // 
            this.LabelVerticalOffset.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.LabelVerticalOffset.AutoSize = true;
            this.LabelVerticalOffset.Location = new Point(3, 28);
            this.LabelVerticalOffset.Margin = new Padding(3, 2, 3, 3);
            this.LabelVerticalOffset.Name = "LabelVerticalOffset";
            this.LabelVerticalOffset.Size = new Size(103, 21);
            this.LabelVerticalOffset.TabIndex = 1;
            this.LabelVerticalOffset.Text = "Vertical Offset:";
            this.LabelVerticalOffset.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // entryChainageStepSize
            // 
            this.entryChainageStepSize.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.entryChainageStepSize.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryChainageStepSize.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entryChainageStepSize.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entryChainageStepSize.ForeColor = Properties.Settings.Default.TextColor;
            this.entryChainageStepSize.Location = new Point(112, 55);
            this.entryChainageStepSize.Name = "entryChainageStepSize";
            this.entryChainageStepSize.Size = new Size(558, 20);
            this.entryChainageStepSize.TabIndex = 5;
            // 
            // entryVerticalOffset
            // 
            this.entryVerticalOffset.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.entryVerticalOffset.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryVerticalOffset.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entryVerticalOffset.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entryVerticalOffset.ForeColor = Properties.Settings.Default.TextColor;
            this.entryVerticalOffset.Location = new Point(112, 29);
            this.entryVerticalOffset.Name = "entryVerticalOffset";
            this.entryVerticalOffset.Size = new Size(558, 20);
            this.entryVerticalOffset.TabIndex = 4;
            // 
            // visualIndicatorPage
            // 
            this.visualIndicatorPage.BackColor = Properties.Settings.Default.BackgroundColor;
            this.visualIndicatorPage.BorderStyle = BorderStyle.FixedSingle;
            this.visualIndicatorPage.Controls.Add(this.group3DView);
            this.visualIndicatorPage.Controls.Add(this.group2DView);
            this.visualIndicatorPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.visualIndicatorPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.visualIndicatorPage.ForeColor = Properties.Settings.Default.TextColor;
            this.visualIndicatorPage.Location = new Point(4, 40);
            this.visualIndicatorPage.Name = "visualIndicatorPage";
            this.visualIndicatorPage.Padding = new Padding(3);
            this.visualIndicatorPage.Size = new Size(699, 408);
            this.visualIndicatorPage.TabIndex = 10;
            this.visualIndicatorPage.Text = "Visual Indicator";
            // 
            // group3DView
            // 
            this.group3DView.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.group3DView.Controls.Add(this.table3DView);
            this.group3DView.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.group3DView.ForeColor = Properties.Settings.Default.TextColor;
            this.group3DView.Location = new Point(6, 102);
            this.group3DView.Name = "group3DView";
            this.group3DView.Size = new Size(776, 148);
            this.group3DView.TabIndex = 1;
            this.group3DView.TabStop = false;
            this.group3DView.Text = "3D View:";
            // 
            // table3DView
            // 
            this.table3DView.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.table3DView.ColumnCount = 1;
            this.table3DView.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.table3DView.Controls.Add(this.checkShowAxis, 0, 0);
            this.table3DView.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.table3DView.Location = new Point(6, 19);
            this.table3DView.Name = "table3DView";
            this.table3DView.RowCount = 2;
            this.table3DView.RowStyles.Add(new RowStyle());
            this.table3DView.RowStyles.Add(new RowStyle());
            this.table3DView.Size = new Size(764, 110);
            this.table3DView.TabIndex = 0;
            // 
            // checkShowAxis
            // 
            this.checkShowAxis.Anchor = AnchorStyles.Left;
            this.checkShowAxis.BackColor = Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkShowAxis.Checked = false;
            this.checkShowAxis.Location = new Point(3, 3);
            this.checkShowAxis.Name = "checkShowAxis";
            this.checkShowAxis.Size = new Size(416, 25);
            this.checkShowAxis.TabIndex = 0;
            this.checkShowAxis.Text = "Show Indicator Axis";
            this.checkShowAxis.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 112F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.Label3DIndicatorColor, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.picture3DIndicatorColor, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.Label3DIndicatorOpacity, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.combo3DIndicatorOpacity, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.Label3DIndicatorSize, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.entryIndicator3DSize, 1, 2);
            this.tableLayoutPanel1.Location = new Point(0, 31);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(764, 79);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // Label3DIndicatorColor
            // 
            this.Label3DIndicatorColor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.Label3DIndicatorColor.AutoSize = true;
            this.Label3DIndicatorColor.Location = new Point(3, 3);
            this.Label3DIndicatorColor.Margin = new Padding(3);
            this.Label3DIndicatorColor.Name = "Label3DIndicatorColor";
            this.Label3DIndicatorColor.Size = new Size(106, 20);
            this.Label3DIndicatorColor.TabIndex = 0;
            this.Label3DIndicatorColor.Text = "Indicator Color:";
            this.Label3DIndicatorColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // picture3DIndicatorColor
            // 
            this.picture3DIndicatorColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.picture3DIndicatorColor.BackColor = Color.White;
            this.picture3DIndicatorColor.BorderStyle = BorderStyle.FixedSingle;
            this.picture3DIndicatorColor.Location = new Point(115, 3);
            this.picture3DIndicatorColor.Name = "picture3DIndicatorColor";
            this.picture3DIndicatorColor.Size = new Size(646, 20);
            this.picture3DIndicatorColor.TabIndex = 1;
            this.picture3DIndicatorColor.TabStop = false;
            this.picture3DIndicatorColor.Click += new EventHandler(this.pictureBoxColor_Click);
            // 
            // Label3DIndicatorOpacity
            // 
            this.Label3DIndicatorOpacity.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.Label3DIndicatorOpacity.AutoSize = true;
            this.Label3DIndicatorOpacity.Location = new Point(3, 27);
            this.Label3DIndicatorOpacity.Margin = new Padding(3, 1, 3, 3);
            this.Label3DIndicatorOpacity.Name = "Label3DIndicatorOpacity";
            this.Label3DIndicatorOpacity.Size = new Size(106, 23);
            this.Label3DIndicatorOpacity.TabIndex = 2;
            this.Label3DIndicatorOpacity.Text = "Indicator Opacity:";
            this.Label3DIndicatorOpacity.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // combo3DIndicatorOpacity
            // 
            this.combo3DIndicatorOpacity.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.combo3DIndicatorOpacity.BackColor = Properties.Settings.Default.BackgroundColor;
            this.combo3DIndicatorOpacity.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.combo3DIndicatorOpacity.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.combo3DIndicatorOpacity.DrawMode = DrawMode.OwnerDrawFixed;
            this.combo3DIndicatorOpacity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combo3DIndicatorOpacity.FlatStyle = FlatStyle.Flat;
            this.combo3DIndicatorOpacity.ForeColor = Properties.Settings.Default.TextColor;
            this.combo3DIndicatorOpacity.FormattingEnabled = true;
            this.combo3DIndicatorOpacity.Items.AddRange(new object[] {
            "100%",
            "75%",
            "50%",
            "25%"});
            this.combo3DIndicatorOpacity.Location = new Point(115, 29);
            this.combo3DIndicatorOpacity.Name = "combo3DIndicatorOpacity";
            this.combo3DIndicatorOpacity.Size = new Size(646, 21);
            this.combo3DIndicatorOpacity.TabIndex = 3;
            // 
            // Label3DIndicatorSize
            // 
            this.Label3DIndicatorSize.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.Label3DIndicatorSize.AutoSize = true;
            this.Label3DIndicatorSize.Location = new Point(3, 55);
            this.Label3DIndicatorSize.Margin = new Padding(3, 2, 3, 3);
            this.Label3DIndicatorSize.Name = "Label3DIndicatorSize";
            this.Label3DIndicatorSize.Size = new Size(106, 21);
            this.Label3DIndicatorSize.TabIndex = 4;
            this.Label3DIndicatorSize.Text = "Indicator Size:";
            this.Label3DIndicatorSize.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // entryIndicator3DSize
            // 
            this.entryIndicator3DSize.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.entryIndicator3DSize.BackColor = Properties.Settings.Default.BackgroundColor;
            this.entryIndicator3DSize.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entryIndicator3DSize.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entryIndicator3DSize.ForeColor = Properties.Settings.Default.TextColor;
            this.entryIndicator3DSize.Location = new Point(115, 56);
            this.entryIndicator3DSize.Name = "entryIndicator3DSize";
            this.entryIndicator3DSize.Size = new Size(646, 20);
            this.entryIndicator3DSize.TabIndex = 5;
            // 
            // group2DView
            // 
            this.group2DView.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.group2DView.Controls.Add(this.table2DView);
            this.group2DView.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.group2DView.ForeColor = Properties.Settings.Default.TextColor;
            this.group2DView.Location = new Point(6, 6);
            this.group2DView.Name = "group2DView";
            this.group2DView.Size = new Size(776, 90);
            this.group2DView.TabIndex = 0;
            this.group2DView.TabStop = false;
            this.group2DView.Text = "2D View:";
            // 
            // table2DView
            // 
            this.table2DView.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.table2DView.ColumnCount = 2;
            this.table2DView.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 112F));
            this.table2DView.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.table2DView.Controls.Add(this.Label2DIndicatorColor, 0, 0);
            this.table2DView.Controls.Add(this.Label2DIndicatorLineWidth, 0, 1);
            this.table2DView.Controls.Add(this.picture2DIndicatorColor, 1, 0);
            this.table2DView.Controls.Add(this.numeric2DIndicatorLineWidth, 1, 1);
            this.table2DView.Location = new Point(6, 19);
            this.table2DView.Name = "table2DView";
            this.table2DView.RowCount = 2;
            this.table2DView.RowStyles.Add(new RowStyle());
            this.table2DView.RowStyles.Add(new RowStyle());
            this.table2DView.Size = new Size(764, 52);
            this.table2DView.TabIndex = 0;
            // 
            // Label2DIndicatorColor
            // 
            this.Label2DIndicatorColor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.Label2DIndicatorColor.AutoSize = true;
            this.Label2DIndicatorColor.Location = new Point(3, 3);
            this.Label2DIndicatorColor.Margin = new Padding(3);
            this.Label2DIndicatorColor.Name = "Label2DIndicatorColor";
            this.Label2DIndicatorColor.Size = new Size(106, 20);
            this.Label2DIndicatorColor.TabIndex = 0;
            this.Label2DIndicatorColor.Text = "Indicator Color:";
            this.Label2DIndicatorColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Label2DIndicatorLineWidth
            // 
            this.Label2DIndicatorLineWidth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.Label2DIndicatorLineWidth.AutoSize = true;
            this.Label2DIndicatorLineWidth.Location = new Point(3, 26);
            this.Label2DIndicatorLineWidth.Margin = new Padding(3, 0, 3, 3);
            this.Label2DIndicatorLineWidth.Name = "Label2DIndicatorLineWidth";
            this.Label2DIndicatorLineWidth.Size = new Size(106, 23);
            this.Label2DIndicatorLineWidth.TabIndex = 1;
            this.Label2DIndicatorLineWidth.Text = "Indicator Line Width:";
            this.Label2DIndicatorLineWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // picture2DIndicatorColor
            // 
            this.picture2DIndicatorColor.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.picture2DIndicatorColor.BackColor = Color.White;
            this.picture2DIndicatorColor.BorderStyle = BorderStyle.FixedSingle;
            this.picture2DIndicatorColor.Location = new Point(115, 3);
            this.picture2DIndicatorColor.Name = "picture2DIndicatorColor";
            this.picture2DIndicatorColor.Size = new Size(646, 20);
            this.picture2DIndicatorColor.TabIndex = 2;
            this.picture2DIndicatorColor.TabStop = false;
            this.picture2DIndicatorColor.Click += new EventHandler(this.pictureBoxColor_Click);
            // 
            // numeric2DIndicatorLineWidth
            // 
            this.numeric2DIndicatorLineWidth.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.numeric2DIndicatorLineWidth.BackColor = Properties.Settings.Default.BackgroundColor;
            this.numeric2DIndicatorLineWidth.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.numeric2DIndicatorLineWidth.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.numeric2DIndicatorLineWidth.ForeColor = Properties.Settings.Default.TextColor;
            this.numeric2DIndicatorLineWidth.Location = new Point(115, 29);
            this.numeric2DIndicatorLineWidth.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numeric2DIndicatorLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numeric2DIndicatorLineWidth.Name = "numeric2DIndicatorLineWidth";
            this.numeric2DIndicatorLineWidth.Size = new Size(646, 20);
            this.numeric2DIndicatorLineWidth.TabIndex = 3;
            this.numeric2DIndicatorLineWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // shapeDisplayPage
            // 
            this.shapeDisplayPage.BackColor = Properties.Settings.Default.BackgroundColor;
            this.shapeDisplayPage.BorderStyle = BorderStyle.FixedSingle;
            this.shapeDisplayPage.Controls.Add(this.groupShapeDisplay);
            this.shapeDisplayPage.Controls.Add(this.groupShapeColor);
            this.shapeDisplayPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.shapeDisplayPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.shapeDisplayPage.ForeColor = Properties.Settings.Default.TextColor;
            this.shapeDisplayPage.Location = new Point(4, 40);
        }
    }
}
