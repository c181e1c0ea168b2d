using BELRORO.Controls;

namespace BELRORO.Forms
{
    partial class ReportPictureBoxVariables
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Release all resources used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Where items are initialised.
        /// </summary>
        private void InitializeComponent()
        {
            LabelBotLeft1 = new System.Windows.Forms.Label();
            comboBottomLeft1 = new System.Windows.Forms.ComboBox();
            LabelBotLeft2 = new System.Windows.Forms.Label();
            comboBottomLeft2 = new System.Windows.Forms.ComboBox();
            entryBottomLeft1 = new System.Windows.Forms.TextBox();
            entryBottomLeft2 = new System.Windows.Forms.TextBox();
            entryMiddleRight = new System.Windows.Forms.TextBox();
            comboMiddleRight = new System.Windows.Forms.ComboBox();
            LabelMiddleRight = new System.Windows.Forms.Label();
            entryTopRight = new System.Windows.Forms.TextBox();
            comboTopRight = new System.Windows.Forms.ComboBox();
            LabelTopRight = new System.Windows.Forms.Label();
            labelTitle = new System.Windows.Forms.Label();
            comboTitle = new System.Windows.Forms.ComboBox();
            entryTitle = new System.Windows.Forms.TextBox();
            buttonOk = new BELMETOButton();
            buttonCancel = new BELMETOButton();
            SuspendLayout();
            // 
            // LabelBotLeft1
            // 
            LabelBotLeft1.AutoSize = true;
            LabelBotLeft1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            LabelBotLeft1.ForeColor = Properties.Settings.Default.TextColor;
            LabelBotLeft1.Location = new System.Drawing.Point(15, 20);
            LabelBotLeft1.Name = "LabelBotLeft1";
            LabelBotLeft1.Size = new System.Drawing.Size(73, 13);
            LabelBotLeft1.TabIndex = 0;
            LabelBotLeft1.Text = "Bottom Left 1:";
            // 
            // comboBottomLeft1
            // 
            comboBottomLeft1.BackColor = Properties.Settings.Default.BackgroundColor;
            comboBottomLeft1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboBottomLeft1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboBottomLeft1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBottomLeft1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            comboBottomLeft1.ForeColor = Properties.Settings.Default.TextColor;
            comboBottomLeft1.FormattingEnabled = true;
            comboBottomLeft1.Items.AddRange(new object[] { "None", "Comment", "Project Name", "SPL", "Shape Name", "Tunnel Chainage" });
            comboBottomLeft1.Location = new System.Drawing.Point(100, 17);
            comboBottomLeft1.Name = "comboBottomLeft1";
            comboBottomLeft1.Size = new System.Drawing.Size(100, 21);
            comboBottomLeft1.TabIndex = 1;
            // 
            // LabelBotLeft2
            // 
            LabelBotLeft2.AutoSize = true;
            LabelBotLeft2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            LabelBotLeft2.ForeColor = Properties.Settings.Default.TextColor;
            LabelBotLeft2.Location = new System.Drawing.Point(15, 50);
            LabelBotLeft2.Name = "LabelBotLeft2";
            LabelBotLeft2.Size = new System.Drawing.Size(73, 13);
            LabelBotLeft2.TabIndex = 2;
            LabelBotLeft2.Text = "Bottom Left 2:";
            // 
            // comboBottomLeft2
            // 
            comboBottomLeft2.BackColor = Properties.Settings.Default.BackgroundColor;
            comboBottomLeft2.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboBottomLeft2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboBottomLeft2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBottomLeft2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            comboBottomLeft2.ForeColor = Properties.Settings.Default.TextColor;
            comboBottomLeft2.FormattingEnabled = true;
            comboBottomLeft2.Items.AddRange(new object[] { "None", "Comment", "Project Name", "SPL", "Shape Name", "Tunnel Chainage" });
            comboBottomLeft2.Location = new System.Drawing.Point(100, 47);
            comboBottomLeft2.Name = "comboBottomLeft2";
            comboBottomLeft2.Size = new System.Drawing.Size(100, 21);
            comboBottomLeft2.TabIndex = 3;
            // 
            // entryBottomLeft1
            // 
            entryBottomLeft1.BackColor = Properties.Settings.Default.BackgroundColor;
            entryBottomLeft1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryBottomLeft1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryBottomLeft1.ForeColor = Properties.Settings.Default.TextColor;
            entryBottomLeft1.Location = new System.Drawing.Point(210, 17);
            entryBottomLeft1.Name = "entryBottomLeft1";
            entryBottomLeft1.ReadOnly = true;
            entryBottomLeft1.Size = new System.Drawing.Size(100, 20);
            entryBottomLeft1.TabIndex = 4;
            // 
            // entryBottomLeft2
            // 
            entryBottomLeft2.BackColor = Properties.Settings.Default.BackgroundColor;
            entryBottomLeft2.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryBottomLeft2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryBottomLeft2.ForeColor = Properties.Settings.Default.TextColor;
            entryBottomLeft2.Location = new System.Drawing.Point(210, 47);
            entryBottomLeft2.Name = "entryBottomLeft2";
            entryBottomLeft2.ReadOnly = true;
            entryBottomLeft2.Size = new System.Drawing.Size(100, 20);
            entryBottomLeft2.TabIndex = 5;
            // 
            // entryMiddleRight
            // 
            entryMiddleRight.BackColor = Properties.Settings.Default.BackgroundColor;
            entryMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryMiddleRight.ForeColor = Properties.Settings.Default.TextColor;
            entryMiddleRight.Location = new System.Drawing.Point(210, 77);
            entryMiddleRight.Name = "entryMiddleRight";
            entryMiddleRight.ReadOnly = true;
            entryMiddleRight.Size = new System.Drawing.Size(100, 20);
            entryMiddleRight.TabIndex = 8;
            // 
            // comboMiddleRight
            // 
            comboMiddleRight.BackColor = Properties.Settings.Default.BackgroundColor;
            comboMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboMiddleRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboMiddleRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            comboMiddleRight.ForeColor = Properties.Settings.Default.TextColor;
            comboMiddleRight.FormattingEnabled = true;
            comboMiddleRight.Items.AddRange(new object[] { "None", "Comment", "Project Name", "SPL", "Shape Name", "Tunnel Chainage" });
            comboMiddleRight.Location = new System.Drawing.Point(100, 77);
            comboMiddleRight.Name = "comboMiddleRight";
            comboMiddleRight.Size = new System.Drawing.Size(100, 21);
            comboMiddleRight.TabIndex = 7;
            // 
            // LabelMiddleRight
            // 
            LabelMiddleRight.AutoSize = true;
            LabelMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            LabelMiddleRight.ForeColor = Properties.Settings.Default.TextColor;
            LabelMiddleRight.Location = new System.Drawing.Point(15, 80);
            LabelMiddleRight.Name = "LabelMiddleRight";
            LabelMiddleRight.Size = new System.Drawing.Size(69, 13);
            LabelMiddleRight.TabIndex = 6;
            LabelMiddleRight.Text = "Middle Right:";
            // 
            // entryTopRight
            // 
            entryTopRight.BackColor = Properties.Settings.Default.BackgroundColor;
            entryTopRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryTopRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryTopRight.ForeColor = Properties.Settings.Default.TextColor;
            entryTopRight.Location = new System.Drawing.Point(210, 107);
            entryTopRight.Name = "entryTopRight";
            entryTopRight.ReadOnly = true;
            entryTopRight.Size = new System.Drawing.Size(100, 20);
            entryTopRight.TabIndex = 11;
            // 
            // comboTopRight
            // 
            comboTopRight.BackColor = Properties.Settings.Default.BackgroundColor;
            comboTopRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboTopRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboTopRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboTopRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            comboTopRight.ForeColor = Properties.Settings.Default.TextColor;
            comboTopRight.FormattingEnabled = true;
            comboTopRight.Items.AddRange(new object[] { "None", "Comment", "Project Name", "SPL", "Shape Name", "Tunnel Chainage" });
            comboTopRight.Location = new System.Drawing.Point(100, 107);
            comboTopRight.Name = "comboTopRight";
            comboTopRight.Size = new System.Drawing.Size(100, 21);
            comboTopRight.TabIndex = 10;
            // 
            // LabelTopRight
            // 
            LabelTopRight.AutoSize = true;
            LabelTopRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            LabelTopRight.ForeColor = Properties.Settings.Default.TextColor;
            LabelTopRight.Location = new System.Drawing.Point(15, 110);
            LabelTopRight.Name = "LabelTopRight";
            LabelTopRight.Size = new System.Drawing.Size(57, 13);
            LabelTopRight.TabIndex = 9;
            LabelTopRight.Text = "Top Right:";
            // 
            // labelTitle
            // 
            labelTitle.AutoSize = true;
            labelTitle.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            labelTitle.ForeColor = Properties.Settings.Default.TextColor;
            labelTitle.Location = new System.Drawing.Point(15, 140);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new System.Drawing.Size(30, 13);
            labelTitle.TabIndex = 12;
            labelTitle.Text = "Title:";
            // 
            // comboTitle
            // 
            comboTitle.BackColor = Properties.Settings.Default.BackgroundColor;
            comboTitle.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboTitle.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            comboTitle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            comboTitle.ForeColor = Properties.Settings.Default.TextColor;
            comboTitle.FormattingEnabled = true;
            comboTitle.Items.AddRange(new object[] { "None", "Comment", "Project Name", "SPL", "Shape Name", "Tunnel Chainage" });
            comboTitle.Location = new System.Drawing.Point(100, 137);
            comboTitle.Name = "comboTitle";
            comboTitle.Size = new System.Drawing.Size(100, 21);
            comboTitle.TabIndex = 13;
            // 
            // entryTitle
            // 
            entryTitle.BackColor = Properties.Settings.Default.BackgroundColor;
            entryTitle.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryTitle.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            entryTitle.ForeColor = Properties.Settings.Default.TextColor;
            entryTitle.Location = new System.Drawing.Point(210, 138);
            entryTitle.Name = "entryTitle";
            entryTitle.ReadOnly = true;
            entryTitle.Size = new System.Drawing.Size(100, 20);
            entryTitle.TabIndex = 14;
            // 
            // buttonOk
            // 
            buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            buttonOk.Location = new System.Drawing.Point(78, 173);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 23);
            buttonOk.TabIndex = 15;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = false;
            buttonOk.Click += new System.EventHandler(buttonOk_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            buttonCancel.Location = new System.Drawing.Point(175, 173);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 16;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // ReportPictureBoxVariables
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = Properties.Settings.Default.BackgroundColor;
            ClientSize = new System.Drawing.Size(329, 208);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Controls.Add(entryTitle);
            Controls.Add(comboTitle);
            Controls.Add(labelTitle);
            Controls.Add(entryTopRight);
            Controls.Add(comboTopRight);
            Controls.Add(LabelTopRight);
            Controls.Add(entryMiddleRight);
            Controls.Add(comboMiddleRight);
            Controls.Add(LabelMiddleRight);
            Controls.Add(entryBottomLeft2);
            Controls.Add(entryBottomLeft1);
            Controls.Add(comboBottomLeft2);
            Controls.Add(LabelBotLeft2);
            Controls.Add(comboBottomLeft1);
            Controls.Add(LabelBotLeft1);
            DataBindings.Add(new System.Windows.Forms.Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReportPictureBoxVariables";
            ShowIcon = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            Text = "Edit Variables";
            ResumeLayout(false);
            PerformLayout();
        }

        private System.Windows.Forms.Label LabelBotLeft1;
        private System.Windows.Forms.ComboBox comboBottomLeft1;
        private System.Windows.Forms.Label LabelBotLeft2;
        private System.Windows.Forms.ComboBox comboBottomLeft2;
        private System.Windows.Forms.TextBox entryBottomLeft1;
        private System.Windows.Forms.TextBox entryBottomLeft2;
        private System.Windows.Forms.TextBox entryMiddleRight;
        private System.Windows.Forms.ComboBox comboMiddleRight;
        private System.Windows.Forms.Label LabelMiddleRight;
        private System.Windows.Forms.TextBox entryTopRight;
        private System.Windows.Forms.ComboBox comboTopRight;
        private System.Windows.Forms.Label LabelTopRight;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ComboBox comboTitle;
        private System.Windows.Forms.TextBox entryTitle;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;
    }
}
