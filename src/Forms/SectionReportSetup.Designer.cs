namespace BELRORO.Forms
{
    partial class SectionReportSetup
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupSectionDrawings = new System.Windows.Forms.GroupBox();
            this.entryCenterOffset = new System.Windows.Forms.TextBox();
            this.radioCenterOffset = new System.Windows.Forms.RadioButton();
            this.radioSectionCentered = new System.Windows.Forms.RadioButton();
            this.radioZeroOffset = new System.Windows.Forms.RadioButton();
            this.groupScales = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.entryVertical = new System.Windows.Forms.TextBox();
            this.labelVertical = new System.Windows.Forms.Label();
            this.entryHorizontal = new System.Windows.Forms.TextBox();
            this.labelHorizontal = new System.Windows.Forms.Label();
            this.radioManualScales = new System.Windows.Forms.RadioButton();
            this.radioAutoAll = new System.Windows.Forms.RadioButton();
            this.radioAutoEach = new System.Windows.Forms.RadioButton();
            this.groupAutoScales = new System.Windows.Forms.GroupBox();
            this.radioFitToPlotArea = new System.Windows.Forms.RadioButton();
            this.buttonSetAutoScales = new BELRORO.Controls.BELMETOButton();
            this.entryScaleXTimes = new System.Windows.Forms.TextBox();
            this.radioScaleXTimes = new System.Windows.Forms.RadioButton();
            this.radioScaleIndependant = new System.Windows.Forms.RadioButton();
            this.buttonOk = new BELRORO.Controls.BELMETOButton();
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.groupSectionDrawings.SuspendLayout();
            this.groupScales.SuspendLayout();
            this.groupAutoScales.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupSectionDrawings
            // 
            this.groupSectionDrawings.Controls.Add(this.entryCenterOffset);
            this.groupSectionDrawings.Controls.Add(this.radioCenterOffset);
            this.groupSectionDrawings.Controls.Add(this.radioSectionCentered);
            this.groupSectionDrawings.Controls.Add(this.radioZeroOffset);
            this.groupSectionDrawings.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupSectionDrawings.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupSectionDrawings.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupSectionDrawings.Location = new System.Drawing.Point(12, 12);
            this.groupSectionDrawings.Name = "groupSectionDrawings";
            this.groupSectionDrawings.Size = new System.Drawing.Size(240, 150);
            this.groupSectionDrawings.TabIndex = 0;
            this.groupSectionDrawings.TabStop = false;
            this.groupSectionDrawings.Text = "Section Drawings";
            // 
            // entryCenterOffset
            // 
            this.entryCenterOffset.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryCenterOffset.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCenterOffset.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCenterOffset.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryCenterOffset.Location = new System.Drawing.Point(117, 70);
            this.entryCenterOffset.Name = "entryCenterOffset";
            this.entryCenterOffset.Size = new System.Drawing.Size(80, 20);
            this.entryCenterOffset.TabIndex = 3;
            this.entryCenterOffset.Text = "500.000";
            // 
            // radioCenterOffset
            // 
            this.radioCenterOffset.AutoSize = true;
            this.radioCenterOffset.Location = new System.Drawing.Point(15, 70);
            this.radioCenterOffset.Name = "radioCenterOffset";
            this.radioCenterOffset.Size = new System.Drawing.Size(105, 17);
            this.radioCenterOffset.TabIndex = 2;
            this.radioCenterOffset.TabStop = true;
            this.radioCenterOffset.Text = "Center Offset at: ";
            this.radioCenterOffset.UseVisualStyleBackColor = true;
            // 
            // radioSectionCentered
            // 
            this.radioSectionCentered.AutoSize = true;
            this.radioSectionCentered.Checked = true;
            this.radioSectionCentered.Location = new System.Drawing.Point(15, 45);
            this.radioSectionCentered.Name = "radioSectionCentered";
            this.radioSectionCentered.Size = new System.Drawing.Size(106, 17);
            this.radioSectionCentered.TabIndex = 1;
            this.radioSectionCentered.TabStop = true;
            this.radioSectionCentered.Text = "Section centered";
            this.radioSectionCentered.UseVisualStyleBackColor = true;
            // 
            // radioZeroOffset
            // 
            this.radioZeroOffset.AutoSize = true;
            this.radioZeroOffset.Location = new System.Drawing.Point(15, 20);
            this.radioZeroOffset.Name = "radioZeroOffset";
            this.radioZeroOffset.Size = new System.Drawing.Size(111, 17);
            this.radioZeroOffset.TabIndex = 0;
            this.radioZeroOffset.Text = "Zero offset central";
            this.radioZeroOffset.UseVisualStyleBackColor = true;
            // 
            // groupScales
            // 
            this.groupScales.Controls.Add(this.label2);
            this.groupScales.Controls.Add(this.label1);
            this.groupScales.Controls.Add(this.entryVertical);
            this.groupScales.Controls.Add(this.labelVertical);
            this.groupScales.Controls.Add(this.entryHorizontal);
            this.groupScales.Controls.Add(this.labelHorizontal);
            this.groupScales.Controls.Add(this.radioManualScales);
            this.groupScales.Controls.Add(this.radioAutoAll);
            this.groupScales.Controls.Add(this.radioAutoEach);
            this.groupScales.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupScales.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupScales.Location = new System.Drawing.Point(267, 12);
            this.groupScales.Name = "groupScales";
            this.groupScales.Size = new System.Drawing.Size(240, 150);
            this.groupScales.TabIndex = 1;
            this.groupScales.TabStop = false;
            this.groupScales.Text = "Scales";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(132, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "1:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(132, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "1:";
            // 
            // entryVertical
            // 
            this.entryVertical.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryVertical.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryVertical.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryVertical.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryVertical.Location = new System.Drawing.Point(149, 117);
            this.entryVertical.Name = "entryVertical";
            this.entryVertical.Size = new System.Drawing.Size(60, 20);
            this.entryVertical.TabIndex = 6;
            this.entryVertical.Text = "500";
            // 
            // labelVertical
            // 
            this.labelVertical.AutoSize = true;
            this.labelVertical.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelVertical.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelVertical.Location = new System.Drawing.Point(30, 120);
            this.labelVertical.Name = "labelVertical";
            this.labelVertical.Size = new System.Drawing.Size(75, 13);
            this.labelVertical.TabIndex = 5;
            this.labelVertical.Text = "Vertical Scale:";
            // 
            // entryHorizontal
            // 
            this.entryHorizontal.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryHorizontal.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryHorizontal.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryHorizontal.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryHorizontal.Location = new System.Drawing.Point(149, 92);
            this.entryHorizontal.Name = "entryHorizontal";
            this.entryHorizontal.Size = new System.Drawing.Size(60, 20);
            this.entryHorizontal.TabIndex = 4;
            this.entryHorizontal.Text = "500";
            // 
            // labelHorizontal
            // 
            this.labelHorizontal.AutoSize = true;
            this.labelHorizontal.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelHorizontal.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelHorizontal.Location = new System.Drawing.Point(30, 95);
            this.labelHorizontal.Name = "labelHorizontal";
            this.labelHorizontal.Size = new System.Drawing.Size(87, 13);
            this.labelHorizontal.TabIndex = 3;
            this.labelHorizontal.Text = "Horizontal Scale:";
            // 
            // radioManualScales
            // 
            this.radioManualScales.AutoSize = true;
            this.radioManualScales.Location = new System.Drawing.Point(15, 70);
            this.radioManualScales.Name = "radioManualScales";
            this.radioManualScales.Size = new System.Drawing.Size(95, 17);
            this.radioManualScales.TabIndex = 2;
            this.radioManualScales.TabStop = true;
            this.radioManualScales.Text = "Manual Scales";
            this.radioManualScales.UseVisualStyleBackColor = true;
            // 
            // radioAutoAll
            // 
            this.radioAutoAll.AutoSize = true;
            this.radioAutoAll.Location = new System.Drawing.Point(15, 45);
            this.radioAutoAll.Name = "radioAutoAll";
            this.radioAutoAll.Size = new System.Drawing.Size(161, 17);
            this.radioAutoAll.TabIndex = 1;
            this.radioAutoAll.TabStop = true;
            this.radioAutoAll.Text = "Auto scales for all Chainages";
            this.radioAutoAll.UseVisualStyleBackColor = true;
            // 
            // radioAutoEach
            // 
            this.radioAutoEach.AutoSize = true;
            this.radioAutoEach.Checked = true;
            this.radioAutoEach.Location = new System.Drawing.Point(15, 20);
            this.radioAutoEach.Name = "radioAutoEach";
            this.radioAutoEach.Size = new System.Drawing.Size(170, 17);
            this.radioAutoEach.TabIndex = 0;
            this.radioAutoEach.TabStop = true;
            this.radioAutoEach.Text = "Auto scales for each Chainage";
            this.radioAutoEach.UseVisualStyleBackColor = true;
            // 
            // groupAutoScales
            // 
            this.groupAutoScales.Controls.Add(this.radioFitToPlotArea);
            this.groupAutoScales.Controls.Add(this.buttonSetAutoScales);
            this.groupAutoScales.Controls.Add(this.entryScaleXTimes);
            this.groupAutoScales.Controls.Add(this.radioScaleXTimes);
            this.groupAutoScales.Controls.Add(this.radioScaleIndependant);
            this.groupAutoScales.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupAutoScales.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupAutoScales.Location = new System.Drawing.Point(267, 168);
            this.groupAutoScales.Name = "groupAutoScales";
            this.groupAutoScales.Size = new System.Drawing.Size(241, 150);
            this.groupAutoScales.TabIndex = 2;
            this.groupAutoScales.TabStop = false;
            this.groupAutoScales.Text = "Auto scales";
            // 
            // radioFitToPlotArea
            // 
            this.radioFitToPlotArea.AutoSize = true;
            this.radioFitToPlotArea.Location = new System.Drawing.Point(15, 68);
            this.radioFitToPlotArea.Name = "radioFitToPlotArea";
            this.radioFitToPlotArea.Size = new System.Drawing.Size(98, 17);
            this.radioFitToPlotArea.TabIndex = 4;
            this.radioFitToPlotArea.TabStop = true;
            this.radioFitToPlotArea.Text = "Fit To Plot Area";
            this.radioFitToPlotArea.UseVisualStyleBackColor = true;
            // 
            // buttonSetAutoScales
            // 
            this.buttonSetAutoScales.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonSetAutoScales.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSetAutoScales.Location = new System.Drawing.Point(15, 100);
            this.buttonSetAutoScales.Name = "buttonSetAutoScales";
            this.buttonSetAutoScales.Size = new System.Drawing.Size(120, 24);
            this.buttonSetAutoScales.TabIndex = 3;
            this.buttonSetAutoScales.Text = "Set Auto Scales...";
            this.buttonSetAutoScales.UseVisualStyleBackColor = false;
            this.buttonSetAutoScales.Click += new System.EventHandler(this.buttonSetAutoScales_Click);
            // 
            // entryScaleXTimes
            // 
            this.entryScaleXTimes.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryScaleXTimes.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryScaleXTimes.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryScaleXTimes.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryScaleXTimes.Location = new System.Drawing.Point(179, 45);
            this.entryScaleXTimes.Name = "entryScaleXTimes";
            this.entryScaleXTimes.Size = new System.Drawing.Size(45, 20);
            this.entryScaleXTimes.TabIndex = 2;
            this.entryScaleXTimes.Text = "1";
            // 
            // radioScaleXTimes
            // 
            this.radioScaleXTimes.AutoSize = true;
            this.radioScaleXTimes.Checked = true;
            this.radioScaleXTimes.Location = new System.Drawing.Point(15, 45);
            this.radioScaleXTimes.Name = "radioScaleXTimes";
            this.radioScaleXTimes.Size = new System.Drawing.Size(168, 17);
            this.radioScaleXTimes.TabIndex = 1;
            this.radioScaleXTimes.TabStop = true;
            this.radioScaleXTimes.Text = "X scale must be Y scale times:";
            this.radioScaleXTimes.UseVisualStyleBackColor = true;
            // 
            // radioScaleIndependant
            // 
            this.radioScaleIndependant.AutoSize = true;
            this.radioScaleIndependant.Location = new System.Drawing.Point(15, 20);
            this.radioScaleIndependant.Name = "radioScaleIndependant";
            this.radioScaleIndependant.Size = new System.Drawing.Size(158, 17);
            this.radioScaleIndependant.TabIndex = 0;
            this.radioScaleIndependant.Text = "X and Y scales independant";
            this.radioScaleIndependant.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.Location = new System.Drawing.Point(177, 324);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(267, 324);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // SectionReportSetup
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(520, 359);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupAutoScales);
            this.Controls.Add(this.groupScales);
            this.Controls.Add(this.groupSectionDrawings);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SectionReportSetup";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Set Cross Section Defaults";
            this.groupSectionDrawings.ResumeLayout(false);
            this.groupSectionDrawings.PerformLayout();
            this.groupScales.ResumeLayout(false);
            this.groupScales.PerformLayout();
            this.groupAutoScales.ResumeLayout(false);
            this.groupAutoScales.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupSectionDrawings;
        private System.Windows.Forms.TextBox entryCenterOffset;
        private System.Windows.Forms.RadioButton radioCenterOffset;
        private System.Windows.Forms.RadioButton radioSectionCentered;
        private System.Windows.Forms.RadioButton radioZeroOffset;
        private System.Windows.Forms.GroupBox groupScales;
        private System.Windows.Forms.TextBox entryVertical;
        private System.Windows.Forms.Label labelVertical;
        private System.Windows.Forms.TextBox entryHorizontal;
        private System.Windows.Forms.Label labelHorizontal;
        private System.Windows.Forms.RadioButton radioManualScales;
        private System.Windows.Forms.RadioButton radioAutoAll;
        private System.Windows.Forms.RadioButton radioAutoEach;
        private System.Windows.Forms.GroupBox groupAutoScales;
        private BELRORO.Controls.BELMETOButton buttonSetAutoScales;
        private System.Windows.Forms.TextBox entryScaleXTimes;
        private System.Windows.Forms.RadioButton radioScaleXTimes;
        private System.Windows.Forms.RadioButton radioScaleIndependant;
        private BELRORO.Controls.BELMETOButton buttonOk;
        private BELRORO.Controls.BELMETOButton buttonCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioFitToPlotArea;
    }
}
