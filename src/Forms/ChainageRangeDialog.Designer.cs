namespace BELRORO.Forms
{
    partial class ChainageRangeDialog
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
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.buttonOk = new BELRORO.Controls.BELMETOButton();
            this.labelChStart = new System.Windows.Forms.Label();
            this.labelChEnd = new System.Windows.Forms.Label();
            this.entryChStart = new System.Windows.Forms.TextBox();
            this.entryChEnd = new System.Windows.Forms.TextBox();
            this.listBoxChainage = new BELRORO.Controls.BELMETOListBox();
            this.buttonAddCh = new BELRORO.Controls.BELMETOButton();
            this.entryChAdd = new System.Windows.Forms.TextBox();
            this.buttonChAdd = new BELRORO.Controls.BELMETOButton();
            this.buttonChCancel = new BELRORO.Controls.BELMETOButton();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(288, 173);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(207, 173);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelChStart
            // 
            this.labelChStart.AutoSize = true;
            this.labelChStart.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelChStart.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelChStart.Location = new System.Drawing.Point(12, 15);
            this.labelChStart.Name = "labelChStart";
            this.labelChStart.Size = new System.Drawing.Size(80, 13);
            this.labelChStart.TabIndex = 2;
            this.labelChStart.Text = "Chainage Start:";
            // 
            // labelChEnd
            // 
            this.labelChEnd.AutoSize = true;
            this.labelChEnd.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelChEnd.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelChEnd.Location = new System.Drawing.Point(12, 45);
            this.labelChEnd.Name = "labelChEnd";
            this.labelChEnd.Size = new System.Drawing.Size(77, 13);
            this.labelChEnd.TabIndex = 3;
            this.labelChEnd.Text = "Chainage End:";
            // 
            // entryChStart
            // 
            this.entryChStart.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryChStart.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChStart.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChStart.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryChStart.Location = new System.Drawing.Point(98, 12);
            this.entryChStart.Name = "entryChStart";
            this.entryChStart.Size = new System.Drawing.Size(100, 20);
            this.entryChStart.TabIndex = 4;
            this.entryChStart.Enter += new System.EventHandler(this.entryChStart_Enter);
            this.entryChStart.Leave += new System.EventHandler(this.entryChStart_Leave);
            // 
            // entryChEnd
            // 
            this.entryChEnd.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryChEnd.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChEnd.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChEnd.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryChEnd.Location = new System.Drawing.Point(98, 42);
            this.entryChEnd.Name = "entryChEnd";
            this.entryChEnd.Size = new System.Drawing.Size(100, 20);
            this.entryChEnd.TabIndex = 5;
            this.entryChEnd.Enter += new System.EventHandler(this.entryChEnd_Enter);
            this.entryChEnd.Leave += new System.EventHandler(this.entryChEnd_Leave);
            // 
            // listBoxChainage
            // 
            this.listBoxChainage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxChainage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
            this.listBoxChainage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxChainage.FormattingEnabled = true;
            this.listBoxChainage.ItemHeight = 22;
            this.listBoxChainage.Location = new System.Drawing.Point(208, 12);
            this.listBoxChainage.Name = "listBoxChainage";
            this.listBoxChainage.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxChainage.Size = new System.Drawing.Size(155, 151);
            this.listBoxChainage.TabIndex = 6;
            // 
            // buttonAddCh
            // 
            this.buttonAddCh.Location = new System.Drawing.Point(15, 140);
            this.buttonAddCh.Name = "buttonAddCh";
            this.buttonAddCh.Size = new System.Drawing.Size(183, 23);
            this.buttonAddCh.TabIndex = 7;
            this.buttonAddCh.Text = "Add Chainage";
            this.buttonAddCh.UseVisualStyleBackColor = true;
            this.buttonAddCh.Click += new System.EventHandler(this.buttonAddCh_Click);
            // 
            // entryChAdd
            // 
            this.entryChAdd.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryChAdd.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChAdd.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryChAdd.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryChAdd.Location = new System.Drawing.Point(15, 114);
            this.entryChAdd.Name = "entryChAdd";
            this.entryChAdd.Size = new System.Drawing.Size(183, 20);
            this.entryChAdd.TabIndex = 8;
            this.entryChAdd.Visible = false;
            this.entryChAdd.WordWrap = false;
            // 
            // buttonChAdd
            // 
            this.buttonChAdd.Location = new System.Drawing.Point(15, 85);
            this.buttonChAdd.Name = "buttonChAdd";
            this.buttonChAdd.Size = new System.Drawing.Size(90, 23);
            this.buttonChAdd.TabIndex = 9;
            this.buttonChAdd.Text = "Add";
            this.buttonChAdd.UseVisualStyleBackColor = true;
            this.buttonChAdd.Visible = false;
            this.buttonChAdd.Click += new System.EventHandler(this.buttonChAdd_Click);
            // 
            // buttonChCancel
            // 
            this.buttonChCancel.Location = new System.Drawing.Point(108, 85);
            this.buttonChCancel.Name = "buttonChCancel";
            this.buttonChCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonChCancel.TabIndex = 10;
            this.buttonChCancel.Text = "Cancel";
            this.buttonChCancel.UseVisualStyleBackColor = true;
            this.buttonChCancel.Visible = false;
            this.buttonChCancel.Click += new System.EventHandler(this.buttonChCancel_Click);
            // 
            // ChainageRangeDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(375, 211);
            this.ControlBox = false;
            this.Controls.Add(this.buttonChCancel);
            this.Controls.Add(this.buttonChAdd);
            this.Controls.Add(this.entryChAdd);
            this.Controls.Add(this.buttonAddCh);
            this.Controls.Add(this.listBoxChainage);
            this.Controls.Add(this.entryChEnd);
            this.Controls.Add(this.entryChStart);
            this.Controls.Add(this.labelChEnd);
            this.Controls.Add(this.labelChStart);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximumSize = new System.Drawing.Size(391, 250);
            this.Name = "ChainageRangeDialog";
            this.Text = "Chainage Range";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private BELRORO.Controls.BELMETOButton buttonCancel;
        private BELRORO.Controls.BELMETOButton buttonOk;
        private System.Windows.Forms.Label labelChStart;
        private System.Windows.Forms.Label labelChEnd;
        private System.Windows.Forms.TextBox entryChStart;
        private System.Windows.Forms.TextBox entryChEnd;
        private BELRORO.Controls.BELMETOListBox listBoxChainage;
        private BELRORO.Controls.BELMETOButton buttonAddCh;
        private System.Windows.Forms.TextBox entryChAdd;
        private BELRORO.Controls.BELMETOButton buttonChAdd;
        private BELRORO.Controls.BELMETOButton buttonChCancel;
    }
}
