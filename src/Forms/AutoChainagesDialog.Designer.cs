namespace BELRORO.Forms
{
    partial class AutoChainagesDialog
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
            this.groupMethod = new System.Windows.Forms.GroupBox();
            this.radioIntervalUserDefined = new System.Windows.Forms.RadioButton();
            this.radioInterval2xSweepDistance = new System.Windows.Forms.RadioButton();
            this.radioIntervalNextPoint = new System.Windows.Forms.RadioButton();
            this.LabelIntervalFrom = new System.Windows.Forms.Label();
            this.LabelStartChainageFrom = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioStartChainageFirstPoint = new System.Windows.Forms.RadioButton();
            this.radioStartChainageUserDefined = new System.Windows.Forms.RadioButton();
            this.groupParameter = new System.Windows.Forms.GroupBox();
            this.entryStartChainage = new System.Windows.Forms.TextBox();
            this.entryInterval = new System.Windows.Forms.TextBox();
            this.entrySweepDistance = new System.Windows.Forms.TextBox();
            this.entryDiscard = new System.Windows.Forms.TextBox();
            this.LabelDiscardSuf = new System.Windows.Forms.Label();
            this.LabelDiscardPre = new System.Windows.Forms.Label();
            this.LabelSweepDistance = new System.Windows.Forms.Label();
            this.LabelInterval = new System.Windows.Forms.Label();
            this.LabelStartChainage = new System.Windows.Forms.Label();
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.buttonOk = new BELRORO.Controls.BELMETOButton();
            this.groupMethod.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupParameter.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupMethod
            // 
            this.groupMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupMethod.AutoSize = true;
            this.groupMethod.Controls.Add(this.radioIntervalUserDefined);
            this.groupMethod.Controls.Add(this.radioInterval2xSweepDistance);
            this.groupMethod.Controls.Add(this.radioIntervalNextPoint);
            this.groupMethod.Controls.Add(this.LabelIntervalFrom);
            this.groupMethod.Controls.Add(this.LabelStartChainageFrom);
            this.groupMethod.Controls.Add(this.panel1);
            this.groupMethod.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupMethod.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupMethod.Location = new System.Drawing.Point(12, 12);
            this.groupMethod.Name = "groupMethod";
            this.groupMethod.Size = new System.Drawing.Size(318, 196);
            this.groupMethod.TabIndex = 0;
            this.groupMethod.TabStop = false;
            this.groupMethod.Text = "Method:";
            // 
            // radioIntervalUserDefined
            // 
            this.radioIntervalUserDefined.AutoSize = true;
            this.radioIntervalUserDefined.Location = new System.Drawing.Point(35, 160);
            this.radioIntervalUserDefined.Name = "radioIntervalUserDefined";
            this.radioIntervalUserDefined.Size = new System.Drawing.Size(87, 17);
            this.radioIntervalUserDefined.TabIndex = 6;
            this.radioIntervalUserDefined.TabStop = true;
            this.radioIntervalUserDefined.Text = "User Defined";
            this.radioIntervalUserDefined.UseVisualStyleBackColor = true;
            this.radioIntervalUserDefined.CheckedChanged += new System.EventHandler(this.radioIntervalUserDefined_CheckedChanged);
            // 
            // radioInterval2xSweepDistance
            // 
            this.radioInterval2xSweepDistance.AutoSize = true;
            this.radioInterval2xSweepDistance.Location = new System.Drawing.Point(35, 140);
            this.radioInterval2xSweepDistance.Name = "radioInterval2xSweepDistance";
            this.radioInterval2xSweepDistance.Size = new System.Drawing.Size(120, 17);
            this.radioInterval2xSweepDistance.TabIndex = 5;
            this.radioInterval2xSweepDistance.TabStop = true;
            this.radioInterval2xSweepDistance.Text = "2 x Sweep Distance";
            this.radioInterval2xSweepDistance.UseVisualStyleBackColor = true;
            this.radioInterval2xSweepDistance.CheckedChanged += new System.EventHandler(this.radioInterval2xSweepDistance_CheckedChanged);
            // 
            // radioIntervalNextPoint
            // 
            this.radioIntervalNextPoint.AutoSize = true;
            this.radioIntervalNextPoint.Checked = true;
            this.radioIntervalNextPoint.Location = new System.Drawing.Point(35, 120);
            this.radioIntervalNextPoint.Name = "radioIntervalNextPoint";
            this.radioIntervalNextPoint.Size = new System.Drawing.Size(74, 17);
            this.radioIntervalNextPoint.TabIndex = 4;
            this.radioIntervalNextPoint.TabStop = true;
            this.radioIntervalNextPoint.Text = "Next Point";
            this.radioIntervalNextPoint.UseVisualStyleBackColor = true;
            this.radioIntervalNextPoint.CheckedChanged += new System.EventHandler(this.radioIntervalNextPoint_CheckedChanged);
            // 
            // LabelIntervalFrom
            // 
            this.LabelIntervalFrom.AutoSize = true;
            this.LabelIntervalFrom.Location = new System.Drawing.Point(15, 100);
            this.LabelIntervalFrom.Name = "LabelIntervalFrom";
            this.LabelIntervalFrom.Size = new System.Drawing.Size(71, 13);
            this.LabelIntervalFrom.TabIndex = 3;
            this.LabelIntervalFrom.Text = "Interval From:";
            // 
            // LabelStartChainageFrom
            // 
            this.LabelStartChainageFrom.AutoSize = true;
            this.LabelStartChainageFrom.Location = new System.Drawing.Point(15, 20);
            this.LabelStartChainageFrom.Name = "LabelStartChainageFrom";
            this.LabelStartChainageFrom.Size = new System.Drawing.Size(106, 13);
            this.LabelStartChainageFrom.TabIndex = 0;
            this.LabelStartChainageFrom.Text = "Start Chainage From:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioStartChainageFirstPoint);
            this.panel1.Controls.Add(this.radioStartChainageUserDefined);
            this.panel1.Location = new System.Drawing.Point(18, 36);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(152, 61);
            this.panel1.TabIndex = 7;
            // 
            // radioStartChainageFirstPoint
            // 
            this.radioStartChainageFirstPoint.AutoSize = true;
            this.radioStartChainageFirstPoint.Checked = true;
            this.radioStartChainageFirstPoint.Location = new System.Drawing.Point(17, 3);
            this.radioStartChainageFirstPoint.Name = "radioStartChainageFirstPoint";
            this.radioStartChainageFirstPoint.Size = new System.Drawing.Size(71, 17);
            this.radioStartChainageFirstPoint.TabIndex = 1;
            this.radioStartChainageFirstPoint.TabStop = true;
            this.radioStartChainageFirstPoint.Text = "First Point";
            this.radioStartChainageFirstPoint.UseVisualStyleBackColor = true;
            this.radioStartChainageFirstPoint.CheckedChanged += new System.EventHandler(this.radioStartChainageFirstPoint_CheckedChanged);
            // 
            // radioStartChainageUserDefined
            // 
            this.radioStartChainageUserDefined.AutoSize = true;
            this.radioStartChainageUserDefined.Location = new System.Drawing.Point(17, 23);
            this.radioStartChainageUserDefined.Name = "radioStartChainageUserDefined";
            this.radioStartChainageUserDefined.Size = new System.Drawing.Size(87, 17);
            this.radioStartChainageUserDefined.TabIndex = 2;
            this.radioStartChainageUserDefined.Text = "User Defined";
            this.radioStartChainageUserDefined.UseVisualStyleBackColor = true;
            this.radioStartChainageUserDefined.CheckedChanged += new System.EventHandler(this.radioStartChainageUserDefined_CheckedChanged);
            // 
            // groupParameter
            // 
            this.groupParameter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupParameter.AutoSize = true;
            this.groupParameter.Controls.Add(this.entryStartChainage);
            this.groupParameter.Controls.Add(this.entryInterval);
            this.groupParameter.Controls.Add(this.entrySweepDistance);
            this.groupParameter.Controls.Add(this.entryDiscard);
            this.groupParameter.Controls.Add(this.LabelDiscardSuf);
            this.groupParameter.Controls.Add(this.LabelDiscardPre);
            this.groupParameter.Controls.Add(this.LabelSweepDistance);
            this.groupParameter.Controls.Add(this.LabelInterval);
            this.groupParameter.Controls.Add(this.LabelStartChainage);
            this.groupParameter.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupParameter.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupParameter.Location = new System.Drawing.Point(12, 216);
            this.groupParameter.Name = "groupParameter";
            this.groupParameter.Size = new System.Drawing.Size(318, 146);
            this.groupParameter.TabIndex = 1;
            this.groupParameter.TabStop = false;
            this.groupParameter.Text = "Parameters:";
            // 
            // entryStartChainage
            // 
            this.entryStartChainage.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryStartChainage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryStartChainage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryStartChainage.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryStartChainage.Location = new System.Drawing.Point(175, 17);
            this.entryStartChainage.Name = "entryStartChainage";
            this.entryStartChainage.Size = new System.Drawing.Size(100, 20);
            this.entryStartChainage.TabIndex = 8;
            this.entryStartChainage.Visible = false;
            // 
            // entryInterval
            // 
            this.entryInterval.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryInterval.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryInterval.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryInterval.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryInterval.Location = new System.Drawing.Point(175, 47);
            this.entryInterval.Name = "entryInterval";
            this.entryInterval.Size = new System.Drawing.Size(100, 20);
            this.entryInterval.TabIndex = 7;
            this.entryInterval.Visible = false;
            // 
            // entrySweepDistance
            // 
            this.entrySweepDistance.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entrySweepDistance.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySweepDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySweepDistance.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entrySweepDistance.Location = new System.Drawing.Point(175, 77);
            this.entrySweepDistance.Name = "entrySweepDistance";
            this.entrySweepDistance.Size = new System.Drawing.Size(100, 20);
            this.entrySweepDistance.TabIndex = 6;
            // 
            // entryDiscard
            // 
            this.entryDiscard.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryDiscard.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryDiscard.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryDiscard.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryDiscard.Location = new System.Drawing.Point(175, 107);
            this.entryDiscard.Name = "entryDiscard";
            this.entryDiscard.Size = new System.Drawing.Size(100, 20);
            this.entryDiscard.TabIndex = 5;
            // 
            // LabelDiscardSuf
            // 
            this.LabelDiscardSuf.AutoSize = true;
            this.LabelDiscardSuf.Location = new System.Drawing.Point(276, 110);
            this.LabelDiscardSuf.Name = "LabelDiscardSuf";
            this.LabelDiscardSuf.Size = new System.Drawing.Size(36, 13);
            this.LabelDiscardSuf.TabIndex = 4;
            this.LabelDiscardSuf.Text = "Points";
            // 
            // LabelDiscardPre
            // 
            this.LabelDiscardPre.AutoSize = true;
            this.LabelDiscardPre.Location = new System.Drawing.Point(15, 110);
            this.LabelDiscardPre.Name = "LabelDiscardPre";
            this.LabelDiscardPre.Size = new System.Drawing.Size(154, 13);
            this.LabelDiscardPre.TabIndex = 3;
            this.LabelDiscardPre.Text = "Discard Sections with less than";
            this.LabelDiscardPre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelSweepDistance
            // 
            this.LabelSweepDistance.AutoSize = true;
            this.LabelSweepDistance.Location = new System.Drawing.Point(15, 80);
            this.LabelSweepDistance.Name = "LabelSweepDistance";
            this.LabelSweepDistance.Size = new System.Drawing.Size(88, 13);
            this.LabelSweepDistance.TabIndex = 2;
            this.LabelSweepDistance.Text = "Sweep Distance:";
            // 
            // LabelInterval
            // 
            this.LabelInterval.AutoSize = true;
            this.LabelInterval.Location = new System.Drawing.Point(15, 50);
            this.LabelInterval.Name = "LabelInterval";
            this.LabelInterval.Size = new System.Drawing.Size(45, 13);
            this.LabelInterval.TabIndex = 1;
            this.LabelInterval.Text = "Interval:";
            this.LabelInterval.Visible = false;
            // 
            // LabelStartChainage
            // 
            this.LabelStartChainage.AutoSize = true;
            this.LabelStartChainage.Location = new System.Drawing.Point(15, 20);
            this.LabelStartChainage.Name = "LabelStartChainage";
            this.LabelStartChainage.Size = new System.Drawing.Size(80, 13);
            this.LabelStartChainage.TabIndex = 0;
            this.LabelStartChainage.Text = "Start Chainage:";
            this.LabelStartChainage.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(255, 368);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(174, 368);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // AutoChainagesDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(342, 403);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupParameter);
            this.Controls.Add(this.groupMethod);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoChainagesDialog";
            this.ShowIcon = false;
            this.Text = "Auto Chainages";
            this.groupMethod.ResumeLayout(false);
            this.groupMethod.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupParameter.ResumeLayout(false);
            this.groupParameter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupMethod;
        private System.Windows.Forms.GroupBox groupParameter;
        private Controls.BELMETOButton buttonCancel;
        private Controls.BELMETOButton buttonOk;
        private System.Windows.Forms.RadioButton radioIntervalUserDefined;
        private System.Windows.Forms.RadioButton radioInterval2xSweepDistance;
        private System.Windows.Forms.RadioButton radioIntervalNextPoint;
        private System.Windows.Forms.Label LabelIntervalFrom;
        private System.Windows.Forms.RadioButton radioStartChainageUserDefined;
        private System.Windows.Forms.RadioButton radioStartChainageFirstPoint;
        private System.Windows.Forms.Label LabelStartChainageFrom;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox entryStartChainage;
        private System.Windows.Forms.TextBox entryInterval;
        private System.Windows.Forms.TextBox entrySweepDistance;
        private System.Windows.Forms.TextBox entryDiscard;
        private System.Windows.Forms.Label LabelDiscardSuf;
        private System.Windows.Forms.Label LabelDiscardPre;
        private System.Windows.Forms.Label LabelSweepDistance;
        private System.Windows.Forms.Label LabelInterval;
        private System.Windows.Forms.Label LabelStartChainage;
    }
}
