using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using BELMETO;

namespace BELRORO.Forms {
    /// <summary>Form to define the default settings for each dialog of the program.</summary>
    public partial class DefaultDisplaySettings: Form, ISetup {

        #region Methods

        /// <summary>Refactored from designer... the underbreak, overbreak and section page controls.</summary>
        void InitializeComponentPart4() {
            tableUnderbreak.Size = new Size(460, 55);
            tableUnderbreak.TabIndex = 0;
            // 
            // checkDisplayUnderbreak
            // 
            checkDisplayUnderbreak.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkDisplayUnderbreak.BackColor = Color.FromArgb(76, 76, 76);
            checkDisplayUnderbreak.Checked = false;
            checkDisplayUnderbreak.Location = new Point(3, 3);
            checkDisplayUnderbreak.Name = "checkDisplayUnderbreak";
            checkDisplayUnderbreak.Size = new Size(454, 23);
            checkDisplayUnderbreak.TabIndex = 0;
            checkDisplayUnderbreak.Text = "Display Underbreak";
            checkDisplayUnderbreak.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel5.ColumnCount = 2;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 116F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel5.Controls.Add(LabelUnderbreakShading, 0, 0);
            tableLayoutPanel5.Controls.Add(panelUnderbreakShading, 1, 0);
            tableLayoutPanel5.Location = new Point(0, 29);
            tableLayoutPanel5.Margin = new Padding(0);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 1;
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel5.Size = new Size(460, 26);
            tableLayoutPanel5.TabIndex = 1;
            // 
            // LabelUnderbreakShading
            // 
            LabelUnderbreakShading.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelUnderbreakShading.AutoSize = true;
            LabelUnderbreakShading.Location = new Point(3, 3);
            LabelUnderbreakShading.Margin = new Padding(3);
            LabelUnderbreakShading.Name = "LabelUnderbreakShading";
            LabelUnderbreakShading.Size = new Size(110, 20);
            LabelUnderbreakShading.TabIndex = 0;
            LabelUnderbreakShading.Text = "Underbreak Shading:";
            LabelUnderbreakShading.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelUnderbreakShading
            // 
            panelUnderbreakShading.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            panelUnderbreakShading.BorderStyle = BorderStyle.FixedSingle;
            panelUnderbreakShading.Location = new Point(119, 3);
            panelUnderbreakShading.Name = "panelUnderbreakShading";
            panelUnderbreakShading.Size = new Size(338, 20);
            panelUnderbreakShading.TabIndex = 1;
            panelUnderbreakShading.Click += panelUnderbreakShading_Click;
            panelUnderbreakShading.Paint += panelUnderbreakShading_Paint;
            // 
            // groupOverbreak
            // 
            groupOverbreak.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            groupOverbreak.Controls.Add(tableOverbreak);
            groupOverbreak.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupOverbreak.ForeColor = Properties.Settings.Default.TextColor;
            groupOverbreak.Location = new Point(6, 105);
            groupOverbreak.Name = "groupOverbreak";
            groupOverbreak.Size = new Size(472, 93);
            groupOverbreak.TabIndex = 1;
            groupOverbreak.TabStop = false;
            groupOverbreak.Text = "Overbreak:";
            // 
            // tableOverbreak
            // 
            tableOverbreak.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            tableOverbreak.ColumnCount = 1;
            tableOverbreak.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableOverbreak.Controls.Add(checkDisplayOverbreak, 0, 0);
            tableOverbreak.Controls.Add(tableLayoutPanel6, 0, 1);
            tableOverbreak.Location = new Point(6, 19);
            tableOverbreak.Name = "tableOverbreak";
            tableOverbreak.RowCount = 2;
            tableOverbreak.RowStyles.Add(new RowStyle());
            tableOverbreak.RowStyles.Add(new RowStyle());
            tableOverbreak.Size = new Size(460, 55);
            tableOverbreak.TabIndex = 0;
            // 
            // checkDisplayOverbreak
            // 
            checkDisplayOverbreak.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkDisplayOverbreak.BackColor = Color.FromArgb(76, 76, 76);
            checkDisplayOverbreak.Checked = false;
            checkDisplayOverbreak.Location = new Point(3, 3);
            checkDisplayOverbreak.Name = "checkDisplayOverbreak";
            checkDisplayOverbreak.Size = new Size(454, 23);
            checkDisplayOverbreak.TabIndex = 0;
            checkDisplayOverbreak.Text = "Display Overbreak";
            checkDisplayOverbreak.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel6
            // 
            tableLayoutPanel6.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel6.ColumnCount = 2;
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 116F));
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel6.Controls.Add(LabelOverbreakShading, 0, 0);
            tableLayoutPanel6.Controls.Add(panelOverbreakShading, 1, 0);
            tableLayoutPanel6.Location = new Point(0, 29);
            tableLayoutPanel6.Margin = new Padding(0);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            tableLayoutPanel6.RowCount = 1;
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel6.Size = new Size(460, 26);
            tableLayoutPanel6.TabIndex = 1;
            // 
            // LabelOverbreakShading
            // 
            LabelOverbreakShading.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelOverbreakShading.AutoSize = true;
            LabelOverbreakShading.Location = new Point(3, 3);
            LabelOverbreakShading.Margin = new Padding(3);
            LabelOverbreakShading.Name = "LabelOverbreakShading";
            LabelOverbreakShading.Size = new Size(110, 20);
            LabelOverbreakShading.TabIndex = 0;
            LabelOverbreakShading.Text = "Overbreak Shading:";
            LabelOverbreakShading.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelOverbreakShading
            // 
            panelOverbreakShading.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            panelOverbreakShading.BorderStyle = BorderStyle.FixedSingle;
            panelOverbreakShading.Location = new Point(119, 3);
            panelOverbreakShading.Name = "panelOverbreakShading";
            panelOverbreakShading.Size = new Size(338, 20);
            panelOverbreakShading.TabIndex = 1;
            panelOverbreakShading.Click += panelOverbreakShading_Click;
            panelOverbreakShading.Paint += panelOverbreakShading_Paint;
            // 
            // groupUnderOverShape
            // 
            groupUnderOverShape.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            groupUnderOverShape.Controls.Add(tableUnderOverShape);
            groupUnderOverShape.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupUnderOverShape.ForeColor = Properties.Settings.Default.TextColor;
            groupUnderOverShape.Location = new Point(6, 6);
            groupUnderOverShape.Name = "groupUnderOverShape";
            groupUnderOverShape.Size = new Size(472, 93);
            groupUnderOverShape.TabIndex = 0;
            groupUnderOverShape.TabStop = false;
            groupUnderOverShape.Text = "Shape:";
            // 
            // tableUnderOverShape
            // 
            tableUnderOverShape.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            tableUnderOverShape.ColumnCount = 1;
            tableUnderOverShape.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 460F));
            tableUnderOverShape.Controls.Add(checkApplyCurveFitting, 0, 0);
            tableUnderOverShape.Controls.Add(tableLayoutPanel4, 0, 1);
            tableUnderOverShape.Location = new Point(6, 19);
            tableUnderOverShape.Name = "tableUnderOverShape";
            tableUnderOverShape.RowCount = 2;
            tableUnderOverShape.RowStyles.Add(new RowStyle());
            tableUnderOverShape.RowStyles.Add(new RowStyle());
            tableUnderOverShape.Size = new Size(460, 55);
            tableUnderOverShape.TabIndex = 0;
            // 
            // checkApplyCurveFitting
            // 
            checkApplyCurveFitting.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkApplyCurveFitting.BackColor = Color.FromArgb(76, 76, 76);
            checkApplyCurveFitting.Checked = false;
            checkApplyCurveFitting.Location = new Point(3, 3);
            checkApplyCurveFitting.Name = "checkApplyCurveFitting";
            checkApplyCurveFitting.Size = new Size(454, 23);
            checkApplyCurveFitting.TabIndex = 0;
            checkApplyCurveFitting.Text = "Apply Curve Fitting";
            checkApplyCurveFitting.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.Controls.Add(LabelStepSizeCalculation, 0, 0);
            tableLayoutPanel4.Controls.Add(entryStepSizeCalculation, 1, 0);
            tableLayoutPanel4.Location = new Point(0, 29);
            tableLayoutPanel4.Margin = new Padding(0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.Size = new Size(460, 26);
            tableLayoutPanel4.TabIndex = 1;
            // 
            // LabelStepSizeCalculation
            // 
            LabelStepSizeCalculation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelStepSizeCalculation.AutoSize = true;
            LabelStepSizeCalculation.Location = new Point(3, 2);
            LabelStepSizeCalculation.Margin = new Padding(3, 2, 3, 3);
            LabelStepSizeCalculation.Name = "LabelStepSizeCalculation";
            LabelStepSizeCalculation.Size = new Size(110, 21);
            LabelStepSizeCalculation.TabIndex = 0;
            LabelStepSizeCalculation.Text = "Step Size Calculation:";
            LabelStepSizeCalculation.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // entryStepSizeCalculation
            // 
            entryStepSizeCalculation.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryStepSizeCalculation.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            entryStepSizeCalculation.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryStepSizeCalculation.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryStepSizeCalculation.ForeColor = Properties.Settings.Default.TextColor;
            entryStepSizeCalculation.Location = new Point(119, 3);
            entryStepSizeCalculation.Name = "entryStepSizeCalculation";
            entryStepSizeCalculation.Size = new Size(338, 20);
            entryStepSizeCalculation.TabIndex = 1;
            // 
            // sectionBoundsPage
            // 
            sectionBoundsPage.BackColor = Properties.Settings.Default.BackgroundColor;
            sectionBoundsPage.Controls.Add(groupSectionIncrements);
            sectionBoundsPage.Controls.Add(groupSectionBounds);
            sectionBoundsPage.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            sectionBoundsPage.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            sectionBoundsPage.ForeColor = Properties.Settings.Default.TextColor;
            sectionBoundsPage.Location = new Point(4, 40);
            sectionBoundsPage.Name = "sectionBoundsPage";
            sectionBoundsPage.Padding = new Padding(3);
            sectionBoundsPage.Size = new Size(699, 408);
            sectionBoundsPage.TabIndex = 16;
            sectionBoundsPage.Text = "Section Bounds";
            // 
            // groupSectionIncrements
            // 
            groupSectionIncrements.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            groupSectionIncrements.Controls.Add(tableLayoutPanel10);
            groupSectionIncrements.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupSectionIncrements.ForeColor = Properties.Settings.Default.TextColor;
            groupSectionIncrements.Location = new Point(6, 212);
            groupSectionIncrements.Name = "groupSectionIncrements";
            groupSectionIncrements.Size = new Size(472, 115);
            groupSectionIncrements.TabIndex = 1;
            groupSectionIncrements.TabStop = false;
            groupSectionIncrements.Text = "Add Line / Point Increments:";
            // 
            // tableLayoutPanel10
            // 
            tableLayoutPanel10.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            tableLayoutPanel10.ColumnCount = 2;
            tableLayoutPanel10.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 108F));
            tableLayoutPanel10.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel10.Controls.Add(LabelLengthIncrement, 0, 0);
            tableLayoutPanel10.Controls.Add(LabelSweepIncrement, 0, 1);
            tableLayoutPanel10.Controls.Add(LabelBearingIncrement, 0, 2);
            tableLayoutPanel10.Controls.Add(entryLengthIncrement, 1, 0);
            tableLayoutPanel10.Controls.Add(entrySweepIncrement, 1, 1);
            tableLayoutPanel10.Controls.Add(entryBearingIncrement, 1, 2);
            tableLayoutPanel10.Location = new Point(6, 18);
            tableLayoutPanel10.Name = "tableLayoutPanel10";
            tableLayoutPanel10.RowCount = 3;
            tableLayoutPanel10.RowStyles.Add(new RowStyle());
            tableLayoutPanel10.RowStyles.Add(new RowStyle());
            tableLayoutPanel10.RowStyles.Add(new RowStyle());
            tableLayoutPanel10.Size = new Size(460, 78);
            tableLayoutPanel10.TabIndex = 0;
            // 
            // LabelLengthIncrement
            // 
            LabelLengthIncrement.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelLengthIncrement.AutoSize = true;
            LabelLengthIncrement.Location = new Point(3, 2);
            LabelLengthIncrement.Margin = new Padding(3, 2, 3, 3);
            LabelLengthIncrement.Name = "LabelLengthIncrement";
            LabelLengthIncrement.Size = new Size(102, 21);
            LabelLengthIncrement.TabIndex = 0;
            LabelLengthIncrement.Text = "Length Increment:";
            LabelLengthIncrement.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelSweepIncrement
            // 
            LabelSweepIncrement.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSweepIncrement.AutoSize = true;
            LabelSweepIncrement.Location = new Point(3, 28);
            LabelSweepIncrement.Margin = new Padding(3, 2, 3, 3);
            LabelSweepIncrement.Name = "LabelSweepIncrement";
            LabelSweepIncrement.Size = new Size(102, 21);
            LabelSweepIncrement.TabIndex = 1;
            LabelSweepIncrement.Text = "Sweep Increment:";
            LabelSweepIncrement.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelBearingIncrement
            // 
            LabelBearingIncrement.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelBearingIncrement.AutoSize = true;
            LabelBearingIncrement.Location = new Point(3, 54);
            LabelBearingIncrement.Margin = new Padding(3, 2, 3, 3);
            LabelBearingIncrement.Name = "LabelBearingIncrement";
            LabelBearingIncrement.Size = new Size(102, 21);
            LabelBearingIncrement.TabIndex = 2;
            LabelBearingIncrement.Text = "Bearing Increment:";
            LabelBearingIncrement.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // entryLengthIncrement
            // 
            entryLengthIncrement.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryLengthIncrement.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            entryLengthIncrement.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryLengthIncrement.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryLengthIncrement.ForeColor = Properties.Settings.Default.TextColor;
            entryLengthIncrement.Location = new Point(111, 3);
            entryLengthIncrement.Name = "entryLengthIncrement";
            entryLengthIncrement.Size = new Size(346, 20);
            entryLengthIncrement.TabIndex = 3;
            // 
            // entrySweepIncrement
            // 
            entrySweepIncrement.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entrySweepIncrement.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            entrySweepIncrement.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entrySweepIncrement.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entrySweepIncrement.ForeColor = Properties.Settings.Default.TextColor;
            entrySweepIncrement.Location = new Point(111, 29);
            entrySweepIncrement.Name = "entrySweepIncrement";
            entrySweepIncrement.Size = new Size(346, 20);
            entrySweepIncrement.TabIndex = 4;
            // 
            // entryBearingIncrement
            // 
            entryBearingIncrement.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryBearingIncrement.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            entryBearingIncrement.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryBearingIncrement.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryBearingIncrement.ForeColor = Properties.Settings.Default.TextColor;
            entryBearingIncrement.Location = new Point(111, 55);
            entryBearingIncrement.Name = "entryBearingIncrement";
            entryBearingIncrement.Size = new Size(346, 20);
            entryBearingIncrement.TabIndex = 5;
            // 
            // groupSectionBounds
            // 
            groupSectionBounds.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            groupSectionBounds.AutoSize = true;
            groupSectionBounds.Controls.Add(tableSectionBounds);
            groupSectionBounds.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupSectionBounds.ForeColor = Properties.Settings.Default.TextColor;
            groupSectionBounds.Location = new Point(6, 6);
            groupSectionBounds.Name = "groupSectionBounds";
            groupSectionBounds.Size = new Size(472, 200);
            groupSectionBounds.TabIndex = 0;
            groupSectionBounds.TabStop = false;
            groupSectionBounds.Text = "Section Bounds:";
            // 
            // tableSectionBounds
            // 
            tableSectionBounds.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            tableSectionBounds.AutoSize = true;
            tableSectionBounds.ColumnCount = 1;
            tableSectionBounds.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableSectionBounds.Controls.Add(checkPerpToLine, 0, 0);
            tableSectionBounds.Controls.Add(checkLockToAlignment, 0, 1);
            tableSectionBounds.Controls.Add(tableLayoutPanel8, 0, 2);
            tableSectionBounds.Location = new Point(6, 19);
            tableSectionBounds.Name = "tableSectionBounds";
            tableSectionBounds.RowCount = 3;
            tableSectionBounds.RowStyles.Add(new RowStyle());
            tableSectionBounds.RowStyles.Add(new RowStyle());
            tableSectionBounds.RowStyles.Add(new RowStyle());
            tableSectionBounds.Size = new Size(460, 162);
            tableSectionBounds.TabIndex = 0;
            // 
            // checkPerpToLine
            // 
            checkPerpToLine.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkPerpToLine.BackColor = Color.FromArgb(76, 76, 76);
            checkPerpToLine.Checked = false;
            checkPerpToLine.Location = new Point(3, 3);
            checkPerpToLine.Name = "checkPerpToLine";
            checkPerpToLine.Size = new Size(454, 23);
            checkPerpToLine.TabIndex = 0;
            checkPerpToLine.Text = "Perpendicular to Add Line";
            checkPerpToLine.UseVisualStyleBackColor = false;
            // 
            // checkLockToAlignment
            // 
            checkLockToAlignment.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkLockToAlignment.BackColor = Color.FromArgb(76, 76, 76);
            checkLockToAlignment.Checked = false;
            checkLockToAlignment.Location = new Point(3, 32);
            checkLockToAlignment.Name = "checkLockToAlignment";
            checkLockToAlignment.Size = new Size(454, 23);
            checkLockToAlignment.TabIndex = 1;
            checkLockToAlignment.Text = "Lock To Alignment";
            checkLockToAlignment.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel8
            // 
            tableLayoutPanel8.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel8.AutoSize = true;
            tableLayoutPanel8.ColumnCount = 2;
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 108F));
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel8.Controls.Add(LabelSectionLength, 0, 0);
            tableLayoutPanel8.Controls.Add(LabelSectionSweepDistance, 0, 1);
            tableLayoutPanel8.Controls.Add(LabelSectionBearing, 0, 2);
            tableLayoutPanel8.Controls.Add(entrySectionLength, 1, 0);
            tableLayoutPanel8.Controls.Add(entrySectionSweepDistance, 1, 1);
            tableLayoutPanel8.Controls.Add(numericSectionBearing, 1, 2);
            tableLayoutPanel8.Controls.Add(LabelSectionVtSweepDistance, 0, 3);
            tableLayoutPanel8.Controls.Add(entrySectionVtSweepDistance, 1, 3);
            tableLayoutPanel8.Location = new Point(0, 58);
            tableLayoutPanel8.Margin = new Padding(0);
            tableLayoutPanel8.Name = "tableLayoutPanel8";
            tableLayoutPanel8.RowCount = 4;
            tableLayoutPanel8.RowStyles.Add(new RowStyle());
            tableLayoutPanel8.RowStyles.Add(new RowStyle());
            tableLayoutPanel8.RowStyles.Add(new RowStyle());
            tableLayoutPanel8.RowStyles.Add(new RowStyle());
            tableLayoutPanel8.Size = new Size(460, 104);
            tableLayoutPanel8.TabIndex = 2;
            // 
            // LabelSectionLength
            // 
            LabelSectionLength.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSectionLength.AutoSize = true;
            LabelSectionLength.Location = new Point(3, 2);
            LabelSectionLength.Margin = new Padding(3, 2, 3, 3);
            LabelSectionLength.Name = "LabelSectionLength";
            LabelSectionLength.Size = new Size(102, 21);
            LabelSectionLength.TabIndex = 0;
            LabelSectionLength.Text = "Section Length:";
            LabelSectionLength.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelSectionSweepDistance
            // 
            LabelSectionSweepDistance.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSectionSweepDistance.AutoSize = true;
            LabelSectionSweepDistance.Location = new Point(3, 28);
            LabelSectionSweepDistance.Margin = new Padding(3, 2, 3, 3);
            LabelSectionSweepDistance.Name = "LabelSectionSweepDistance";
            LabelSectionSweepDistance.Size = new Size(102, 21);
            LabelSectionSweepDistance.TabIndex = 1;
            LabelSectionSweepDistance.Text = "Sweep Distance:";
            LabelSectionSweepDistance.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelSectionBearing
            // 
            LabelSectionBearing.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSectionBearing.AutoSize = true;
            LabelSectionBearing.Location = new Point(3, 52);
            LabelSectionBearing.Margin = new Padding(3, 0, 3, 3);
            LabelSectionBearing.Name = "LabelSectionBearing";
            LabelSectionBearing.Size = new Size(102, 23);
            LabelSectionBearing.TabIndex = 2;
            LabelSectionBearing.Text = "Section Bearing:";
            LabelSectionBearing.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // entrySectionLength
            // 
            entrySectionLength.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entrySectionLength.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            entrySectionLength.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entrySectionLength.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entrySectionLength.ForeColor = Properties.Settings.Default.TextColor;
            entrySectionLength.Location = new Point(111, 3);
            entrySectionLength.Name = "entrySectionLength";
            entrySectionLength.Size = new Size(346, 20);
            entrySectionLength.TabIndex = 3;
            // 
            // entrySectionSweepDistance
            // 
            entrySectionSweepDistance.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entrySectionSweepDistance.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            entrySectionSweepDistance.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entrySectionSweepDistance.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entrySectionSweepDistance.ForeColor = Properties.Settings.Default.TextColor;
            entrySectionSweepDistance.Location = new Point(111, 29);
            entrySectionSweepDistance.Name = "entrySectionSweepDistance";
            entrySectionSweepDistance.Size = new Size(346, 20);
            entrySectionSweepDistance.TabIndex = 4;
            // 
            // numericSectionBearing
            // 
            numericSectionBearing.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            numericSectionBearing.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            numericSectionBearing.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericSectionBearing.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericSectionBearing.ForeColor = Properties.Settings.Default.TextColor;
            numericSectionBearing.Location = new Point(111, 55);
            numericSectionBearing.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            numericSectionBearing.Name = "numericSectionBearing";
            numericSectionBearing.Size = new Size(346, 20);
            numericSectionBearing.TabIndex = 5;
            // 
            // LabelSectionVtSweepDistance
            // 
            LabelSectionVtSweepDistance.Anchor = AnchorStyles.Left;
            LabelSectionVtSweepDistance.AutoSize = true;
            LabelSectionVtSweepDistance.Location = new Point(3, 84);
            LabelSectionVtSweepDistance.Name = "LabelSectionVtSweepDistance";
            LabelSectionVtSweepDistance.Size = new Size(101, 13);
            LabelSectionVtSweepDistance.TabIndex = 6;
            LabelSectionVtSweepDistance.Text = "Vt Sweep Distance:";
            LabelSectionVtSweepDistance.TextAlign = ContentAlignment.MiddleLeft;
            LabelSectionVtSweepDistance.Visible = false;
            // 
            // entrySectionVtSweepDistance
            // 
            entrySectionVtSweepDistance.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entrySectionVtSweepDistance.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            entrySectionVtSweepDistance.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entrySectionVtSweepDistance.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entrySectionVtSweepDistance.ForeColor = Properties.Settings.Default.TextColor;
            entrySectionVtSweepDistance.Location = new Point(111, 81);
            entrySectionVtSweepDistance.Name = "entrySectionVtSweepDistance";
            entrySectionVtSweepDistance.Size = new Size(346, 20);
            entrySectionVtSweepDistance.TabIndex = 7;
            entrySectionVtSweepDistance.Visible = false;
            // 
            // sectionDisplayPage
            // 
            sectionDisplayPage.BackColor = Properties.Settings.Default.BackgroundColor;
            sectionDisplayPage.Controls.Add(groupSectionPrint);
            sectionDisplayPage.Controls.Add(groupSectionDisplay);
            sectionDisplayPage.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            sectionDisplayPage.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            sectionDisplayPage.ForeColor = Properties.Settings.Default.TextColor;
            sectionDisplayPage.Location = new Point(4, 40);
            sectionDisplayPage.Name = "sectionDisplayPage";
            sectionDisplayPage.Padding = new Padding(3);
            sectionDisplayPage.Size = new Size(699, 408);
            sectionDisplayPage.TabIndex = 17;
            sectionDisplayPage.Text = "Section Display";
            // 
            // groupSectionPrint
            // 
            groupSectionPrint.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            groupSectionPrint.Controls.Add(tableSectionPrint);
            groupSectionPrint.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupSectionPrint.ForeColor = Properties.Settings.Default.TextColor;
            groupSectionPrint.Location = new Point(6, 134);
            groupSectionPrint.Name = "groupSectionPrint";
            groupSectionPrint.Size = new Size(472, 67);
            groupSectionPrint.TabIndex = 1;
            groupSectionPrint.TabStop = false;
            groupSectionPrint.Text = "Print:";
            groupSectionPrint.Visible = false;
            // 
            // tableSectionPrint
            // 
            tableSectionPrint.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            tableSectionPrint.ColumnCount = 1;
            tableSectionPrint.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableSectionPrint.Controls.Add(checkSectionShowPlotArea, 0, 0);
            tableSectionPrint.Location = new Point(6, 19);
            tableSectionPrint.Name = "tableSectionPrint";
            tableSectionPrint.RowCount = 1;
            tableSectionPrint.RowStyles.Add(new RowStyle());
            tableSectionPrint.Size = new Size(460, 29);
            tableSectionPrint.TabIndex = 0;
            // 
            // checkSectionShowPlotArea
            // 
            checkSectionShowPlotArea.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkSectionShowPlotArea.BackColor = Color.FromArgb(76, 76, 76);
            checkSectionShowPlotArea.Checked = false;
            checkSectionShowPlotArea.Location = new Point(3, 3);
            checkSectionShowPlotArea.Name = "checkSectionShowPlotArea";
            checkSectionShowPlotArea.Size = new Size(454, 23);
            checkSectionShowPlotArea.TabIndex = 0;
            checkSectionShowPlotArea.Text = "Show Plot Area";
            checkSectionShowPlotArea.UseVisualStyleBackColor = false;
            // 
            // groupSectionDisplay
            // 
            groupSectionDisplay.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            groupSectionDisplay.Controls.Add(tableSectionDisplay);
            groupSectionDisplay.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupSectionDisplay.ForeColor = Properties.Settings.Default.TextColor;
            groupSectionDisplay.Location = new Point(6, 6);
            groupSectionDisplay.Name = "groupSectionDisplay";
            groupSectionDisplay.Size = new Size(472, 122);
            groupSectionDisplay.TabIndex = 0;
            groupSectionDisplay.TabStop = false;
            groupSectionDisplay.Text = "Display";
            // 
            // tableSectionDisplay
            // 
            tableSectionDisplay.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            tableSectionDisplay.ColumnCount = 1;
            tableSectionDisplay.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableSectionDisplay.Controls.Add(checkSectionShowBounds, 0, 0);
            tableSectionDisplay.Controls.Add(checkShowDirectionArrow, 0, 1);
            tableSectionDisplay.Controls.Add(tableLayoutPanel15, 0, 2);
            tableSectionDisplay.Location = new Point(6, 19);
            tableSectionDisplay.Name = "tableSectionDisplay";
            tableSectionDisplay.RowCount = 3;
            tableSectionDisplay.RowStyles.Add(new RowStyle());
            tableSectionDisplay.RowStyles.Add(new RowStyle());
            tableSectionDisplay.RowStyles.Add(new RowStyle());
            tableSectionDisplay.Size = new Size(460, 84);
            tableSectionDisplay.TabIndex = 0;
            // 
            // checkSectionShowBounds
            // 
            checkSectionShowBounds.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkSectionShowBounds.BackColor = Color.FromArgb(76, 76, 76);
            checkSectionShowBounds.Checked = false;
            checkSectionShowBounds.Location = new Point(3, 3);
            checkSectionShowBounds.Name = "checkSectionShowBounds";
            checkSectionShowBounds.Size = new Size(454, 23);
            checkSectionShowBounds.TabIndex = 0;
            checkSectionShowBounds.Text = "Show Bounds";
            checkSectionShowBounds.UseVisualStyleBackColor = false;
            // 
            // checkShowDirectionArrow
            // 
            checkShowDirectionArrow.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkShowDirectionArrow.BackColor = Color.FromArgb(76, 76, 76);
            checkShowDirectionArrow.Checked = false;
            checkShowDirectionArrow.Location = new Point(3, 32);
            checkShowDirectionArrow.Name = "checkShowDirectionArrow";
            checkShowDirectionArrow.Size = new Size(454, 23);
            checkShowDirectionArrow.TabIndex = 1;
            checkShowDirectionArrow.Text = "Show Direction Arrow";
            checkShowDirectionArrow.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel15
            // 
            tableLayoutPanel15.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel15.ColumnCount = 2;
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 101F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel15.Controls.Add(LabelSectionBackgroundColor, 0, 0);
            tableLayoutPanel15.Controls.Add(pictureSectionBackgroundColor, 1, 0);
            tableLayoutPanel15.Location = new Point(0, 58);
            tableLayoutPanel15.Margin = new Padding(0);
            tableLayoutPanel15.Name = "tableLayoutPanel15";
            tableLayoutPanel15.RowCount = 1;
            tableLayoutPanel15.RowStyles.Add(new RowStyle());
            tableLayoutPanel15.Size = new Size(460, 26);
            tableLayoutPanel15.TabIndex = 2;
            // 
            // LabelSectionBackgroundColor
            // 
            LabelSectionBackgroundColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSectionBackgroundColor.AutoSize = true;
            LabelSectionBackgroundColor.Location = new Point(3, 3);
            LabelSectionBackgroundColor.Margin = new Padding(3);
            LabelSectionBackgroundColor.Name = "LabelSectionBackgroundColor";
            LabelSectionBackgroundColor.Size = new Size(95, 20);
            LabelSectionBackgroundColor.TabIndex = 0;
            LabelSectionBackgroundColor.Text = "Background Color:";
            LabelSectionBackgroundColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pictureSectionBackgroundColor
            // 
            pictureSectionBackgroundColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pictureSectionBackgroundColor.BorderStyle = BorderStyle.FixedSingle;
            pictureSectionBackgroundColor.Location = new Point(104, 3);
            pictureSectionBackgroundColor.Name = "pictureSectionBackgroundColor";
            pictureSectionBackgroundColor.Size = new Size(353, 20);
            pictureSectionBackgroundColor.TabIndex = 1;
            pictureSectionBackgroundColor.TabStop = false;
            pictureSectionBackgroundColor.Click += pictureBoxColor_Click;
            // 
            // sectionPointsPage
            // 
            sectionPointsPage.BackColor = Properties.Settings.Default.BackgroundColor;
            sectionPointsPage.Controls.Add(groupSectionClosestPoint);
            sectionPointsPage.Controls.Add(groupSectionPoints);
            sectionPointsPage.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            sectionPointsPage.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            sectionPointsPage.ForeColor = Properties.Settings.Default.TextColor;
            sectionPointsPage.Location = new Point(4, 40);
            sectionPointsPage.Name = "sectionPointsPage";
            sectionPointsPage.Padding = new Padding(3);
            sectionPointsPage.Size = new Size(699, 408);
            sectionPointsPage.TabIndex = 18;
            sectionPointsPage.Text = "Section Points";
            // 
            // groupSectionClosestPoint
            // 
            groupSectionClosestPoint.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            groupSectionClosestPoint.Controls.Add(tableSectionClosestPoint);
            groupSectionClosestPoint.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupSectionClosestPoint.ForeColor = Properties.Settings.Default.TextColor;
            groupSectionClosestPoint.Location = new Point(6, 131);
            groupSectionClosestPoint.Name = "groupSectionClosestPoint";
            groupSectionClosestPoint.Size = new Size(472, 148);
            groupSectionClosestPoint.TabIndex = 1;
            groupSectionClosestPoint.TabStop = false;
            groupSectionClosestPoint.Text = "Closest Point:";
            // 
            // tableSectionClosestPoint
            // 
            tableSectionClosestPoint.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            tableSectionClosestPoint.ColumnCount = 1;
            tableSectionClosestPoint.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableSectionClosestPoint.Controls.Add(checkShowSectionClosestPoint, 0, 0);
            tableSectionClosestPoint.Controls.Add(tableLayoutPanel13, 0, 1);
            tableSectionClosestPoint.Controls.Add(checkSectionClosestPointUseColor, 0, 2);
            tableSectionClosestPoint.Controls.Add(tableLayoutPanel14, 0, 3);
            tableSectionClosestPoint.Location = new Point(6, 19);
            tableSectionClosestPoint.Name = "tableSectionClosestPoint";
            tableSectionClosestPoint.RowCount = 4;
            tableSectionClosestPoint.RowStyles.Add(new RowStyle());
            tableSectionClosestPoint.RowStyles.Add(new RowStyle());
            tableSectionClosestPoint.RowStyles.Add(new RowStyle());
            tableSectionClosestPoint.RowStyles.Add(new RowStyle());
            tableSectionClosestPoint.Size = new Size(460, 110);
            tableSectionClosestPoint.TabIndex = 0;
            // 
            // checkShowSectionClosestPoint
            // 
            checkShowSectionClosestPoint.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkShowSectionClosestPoint.BackColor = Color.FromArgb(76, 76, 76);
            checkShowSectionClosestPoint.Checked = false;
            checkShowSectionClosestPoint.Location = new Point(3, 3);
            checkShowSectionClosestPoint.Name = "checkShowSectionClosestPoint";
            checkShowSectionClosestPoint.Size = new Size(454, 23);
            checkShowSectionClosestPoint.TabIndex = 0;
            checkShowSectionClosestPoint.Text = "Show Closest Point";
            checkShowSectionClosestPoint.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel13
            // 
            tableLayoutPanel13.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel13.ColumnCount = 2;
            tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel13.Controls.Add(LabelSectionClosestPointSize, 0, 0);
            tableLayoutPanel13.Controls.Add(numericSectionClosestPointSize, 1, 0);
            tableLayoutPanel13.Location = new Point(0, 29);
            tableLayoutPanel13.Margin = new Padding(0);
            tableLayoutPanel13.Name = "tableLayoutPanel13";
            tableLayoutPanel13.RowCount = 1;
            tableLayoutPanel13.RowStyles.Add(new RowStyle());
            tableLayoutPanel13.Size = new Size(460, 26);
            tableLayoutPanel13.TabIndex = 1;
            // 
            // LabelSectionClosestPointSize
            // 
            LabelSectionClosestPointSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelSectionClosestPointSize.AutoSize = true;
            LabelSectionClosestPointSize.Location = new Point(3, 1);
            LabelSectionClosestPointSize.Margin = new Padding(3, 1, 3, 3);
            LabelSectionClosestPointSize.Name = "LabelSectionClosestPointSize";
            LabelSectionClosestPointSize.Size = new Size(94, 22);
            LabelSectionClosestPointSize.TabIndex = 0;
            LabelSectionClosestPointSize.Text = "Closest Point Size:";
            LabelSectionClosestPointSize.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericSectionClosestPointSize
            // 
            numericSectionClosestPointSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            numericSectionClosestPointSize.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            numericSectionClosestPointSize.DataBindings.Add(new Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericSectionClosestPointSize.DataBindings.Add(new Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericSectionClosestPointSize.ForeColor = Properties.Settings.Default.TextColor;
            numericSectionClosestPointSize.Location = new Point(103, 3);
            numericSectionClosestPointSize.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            numericSectionClosestPointSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        }

        #endregion

    }

}
