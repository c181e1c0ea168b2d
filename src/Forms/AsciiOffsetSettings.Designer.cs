namespace BELRORO.Forms
{
    partial class AsciiOffsetSettings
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
            this.groupOffset = new System.Windows.Forms.GroupBox();
            this.tableRadialOffset = new System.Windows.Forms.TableLayoutPanel();
            this.LabelOffsetLength = new System.Windows.Forms.Label();
            this.LabelString = new System.Windows.Forms.Label();
            this.LabelStringOffsetX = new System.Windows.Forms.Label();
            this.LabelStringOffsetY = new System.Windows.Forms.Label();
            this.entryOffsetLength = new System.Windows.Forms.TextBox();
            this.comboString = new BELRORO.Controls.BELMETOComboBox();
            this.entryStringOffsetX = new System.Windows.Forms.TextBox();
            this.entryStringOffsetY = new System.Windows.Forms.TextBox();
            this.radioRadialOffset = new System.Windows.Forms.RadioButton();
            this.radioNoOffset = new System.Windows.Forms.RadioButton();
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.buttonOk = new BELRORO.Controls.BELMETOButton();
            this.groupOffset.SuspendLayout();
            this.tableRadialOffset.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupOffset
            // 
            this.groupOffset.Controls.Add(this.tableRadialOffset);
            this.groupOffset.Controls.Add(this.radioRadialOffset);
            this.groupOffset.Controls.Add(this.radioNoOffset);
            this.groupOffset.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupOffset.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupOffset.Location = new System.Drawing.Point(12, 12);
            this.groupOffset.Name = "groupOffset";
            this.groupOffset.Size = new System.Drawing.Size(329, 193);
            this.groupOffset.TabIndex = 0;
            this.groupOffset.TabStop = false;
            this.groupOffset.Text = "Offset:";
            // 
            // tableRadialOffset
            // 
            this.tableRadialOffset.AutoSize = true;
            this.tableRadialOffset.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableRadialOffset.ColumnCount = 2;
            this.tableRadialOffset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableRadialOffset.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableRadialOffset.Controls.Add(this.LabelOffsetLength, 0, 0);
            this.tableRadialOffset.Controls.Add(this.LabelString, 0, 1);
            this.tableRadialOffset.Controls.Add(this.LabelStringOffsetX, 0, 2);
            this.tableRadialOffset.Controls.Add(this.LabelStringOffsetY, 0, 3);
            this.tableRadialOffset.Controls.Add(this.entryOffsetLength, 1, 0);
            this.tableRadialOffset.Controls.Add(this.comboString, 1, 1);
            this.tableRadialOffset.Controls.Add(this.entryStringOffsetX, 1, 2);
            this.tableRadialOffset.Controls.Add(this.entryStringOffsetY, 1, 3);
            this.tableRadialOffset.Location = new System.Drawing.Point(6, 67);
            this.tableRadialOffset.Name = "tableRadialOffset";
            this.tableRadialOffset.RowCount = 4;
            this.tableRadialOffset.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableRadialOffset.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableRadialOffset.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableRadialOffset.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableRadialOffset.Size = new System.Drawing.Size(317, 110);
            this.tableRadialOffset.TabIndex = 2;
            this.tableRadialOffset.Visible = false;
            // 
            // LabelOffsetLength
            // 
            this.LabelOffsetLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelOffsetLength.AutoSize = true;
            this.LabelOffsetLength.Location = new System.Drawing.Point(4, 7);
            this.LabelOffsetLength.Name = "LabelOffsetLength";
            this.LabelOffsetLength.Size = new System.Drawing.Size(151, 13);
            this.LabelOffsetLength.TabIndex = 0;
            this.LabelOffsetLength.Text = "Offset Length:";
            this.LabelOffsetLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelString
            // 
            this.LabelString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelString.AutoSize = true;
            this.LabelString.Location = new System.Drawing.Point(4, 35);
            this.LabelString.Name = "LabelString";
            this.LabelString.Size = new System.Drawing.Size(151, 13);
            this.LabelString.TabIndex = 1;
            this.LabelString.Text = "String:";
            this.LabelString.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelStringOffsetX
            // 
            this.LabelStringOffsetX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelStringOffsetX.AutoSize = true;
            this.LabelStringOffsetX.Location = new System.Drawing.Point(4, 62);
            this.LabelStringOffsetX.Name = "LabelStringOffsetX";
            this.LabelStringOffsetX.Size = new System.Drawing.Size(151, 13);
            this.LabelStringOffsetX.TabIndex = 2;
            this.LabelStringOffsetX.Text = "String Offset X:";
            this.LabelStringOffsetX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelStringOffsetY
            // 
            this.LabelStringOffsetY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelStringOffsetY.AutoSize = true;
            this.LabelStringOffsetY.Location = new System.Drawing.Point(4, 89);
            this.LabelStringOffsetY.Name = "LabelStringOffsetY";
            this.LabelStringOffsetY.Size = new System.Drawing.Size(151, 13);
            this.LabelStringOffsetY.TabIndex = 3;
            this.LabelStringOffsetY.Text = "String Offset Y:";
            this.LabelStringOffsetY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // entryOffsetLength
            // 
            this.entryOffsetLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entryOffsetLength.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryOffsetLength.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryOffsetLength.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryOffsetLength.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryOffsetLength.Location = new System.Drawing.Point(162, 4);
            this.entryOffsetLength.Name = "entryOffsetLength";
            this.entryOffsetLength.Size = new System.Drawing.Size(151, 20);
            this.entryOffsetLength.TabIndex = 4;
            // 
            // comboString
            // 
            this.comboString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboString.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboString.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboString.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboString.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboString.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboString.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboString.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboString.FormattingEnabled = true;
            this.comboString.Location = new System.Drawing.Point(162, 31);
            this.comboString.Name = "comboString";
            this.comboString.Size = new System.Drawing.Size(151, 21);
            this.comboString.TabIndex = 5;
            // 
            // entryStringOffsetX
            // 
            this.entryStringOffsetX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entryStringOffsetX.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryStringOffsetX.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryStringOffsetX.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryStringOffsetX.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryStringOffsetX.Location = new System.Drawing.Point(162, 59);
            this.entryStringOffsetX.Name = "entryStringOffsetX";
            this.entryStringOffsetX.Size = new System.Drawing.Size(151, 20);
            this.entryStringOffsetX.TabIndex = 6;
            // 
            // entryStringOffsetY
            // 
            this.entryStringOffsetY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entryStringOffsetY.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryStringOffsetY.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryStringOffsetY.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryStringOffsetY.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryStringOffsetY.Location = new System.Drawing.Point(162, 86);
            this.entryStringOffsetY.Name = "entryStringOffsetY";
            this.entryStringOffsetY.Size = new System.Drawing.Size(151, 20);
            this.entryStringOffsetY.TabIndex = 7;
            // 
            // radioRadialOffset
            // 
            this.radioRadialOffset.AutoSize = true;
            this.radioRadialOffset.Location = new System.Drawing.Point(6, 44);
            this.radioRadialOffset.Name = "radioRadialOffset";
            this.radioRadialOffset.Size = new System.Drawing.Size(165, 17);
            this.radioRadialOffset.TabIndex = 1;
            this.radioRadialOffset.Text = "Offset Radially from Alignment";
            this.radioRadialOffset.UseVisualStyleBackColor = true;
            this.radioRadialOffset.CheckedChanged += new System.EventHandler(this.radioRadialOffset_CheckedChanged);
            // 
            // radioNoOffset
            // 
            this.radioNoOffset.AutoSize = true;
            this.radioNoOffset.Checked = true;
            this.radioNoOffset.Location = new System.Drawing.Point(6, 21);
            this.radioNoOffset.Name = "radioNoOffset";
            this.radioNoOffset.Size = new System.Drawing.Size(70, 17);
            this.radioNoOffset.TabIndex = 0;
            this.radioNoOffset.TabStop = true;
            this.radioNoOffset.Text = "No Offset";
            this.radioNoOffset.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(266, 217);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(185, 217);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // AsciiOffsetSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.ClientSize = new System.Drawing.Size(353, 252);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupOffset);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AsciiOffsetSettings";
            this.ShowIcon = false;
            this.Text = "Offset Points";
            this.groupOffset.ResumeLayout(false);
            this.groupOffset.PerformLayout();
            this.tableRadialOffset.ResumeLayout(false);
            this.tableRadialOffset.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupOffset;
        private System.Windows.Forms.TableLayoutPanel tableRadialOffset;
        private System.Windows.Forms.Label LabelOffsetLength;
        private System.Windows.Forms.Label LabelString;
        private System.Windows.Forms.Label LabelStringOffsetX;
        private System.Windows.Forms.Label LabelStringOffsetY;
        private System.Windows.Forms.RadioButton radioRadialOffset;
        private System.Windows.Forms.RadioButton radioNoOffset;
        private System.Windows.Forms.TextBox entryOffsetLength;
        private BELRORO.Controls.BELMETOComboBox comboString;
        private System.Windows.Forms.TextBox entryStringOffsetX;
        private System.Windows.Forms.TextBox entryStringOffsetY;
        private BELRORO.Controls.BELMETOButton buttonCancel;
        private BELRORO.Controls.BELMETOButton buttonOk;
    }
}
