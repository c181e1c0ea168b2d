namespace BELRORO.Forms
{
    partial class ReportFooterDialog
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
            this.groupFooter = new System.Windows.Forms.GroupBox();
            this.entryNote10 = new System.Windows.Forms.TextBox();
            this.comboNote10 = new BELRORO.Controls.BELMETOComboBox();
            this.entryNote9 = new System.Windows.Forms.TextBox();
            this.comboNote9 = new BELRORO.Controls.BELMETOComboBox();
            this.entryNote8 = new System.Windows.Forms.TextBox();
            this.comboNote8 = new BELRORO.Controls.BELMETOComboBox();
            this.entryNote7 = new System.Windows.Forms.TextBox();
            this.comboNote7 = new BELRORO.Controls.BELMETOComboBox();
            this.entryNote6 = new System.Windows.Forms.TextBox();
            this.comboNote6 = new BELRORO.Controls.BELMETOComboBox();
            this.entryNote5 = new System.Windows.Forms.TextBox();
            this.comboNote5 = new BELRORO.Controls.BELMETOComboBox();
            this.entryNote4 = new System.Windows.Forms.TextBox();
            this.comboNote4 = new BELRORO.Controls.BELMETOComboBox();
            this.entryNote3 = new System.Windows.Forms.TextBox();
            this.comboNote3 = new BELRORO.Controls.BELMETOComboBox();
            this.entryNote2 = new System.Windows.Forms.TextBox();
            this.comboNote2 = new BELRORO.Controls.BELMETOComboBox();
            this.entryNote1 = new System.Windows.Forms.TextBox();
            this.comboNote1 = new BELRORO.Controls.BELMETOComboBox();
            this.labelNotes = new System.Windows.Forms.Label();
            this.entryPlotTitle3 = new System.Windows.Forms.TextBox();
            this.entryPlotTitle2 = new System.Windows.Forms.TextBox();
            this.entryPlotTitle1 = new System.Windows.Forms.TextBox();
            this.labelPlotTitle = new System.Windows.Forms.Label();
            this.entryDrawingNumber = new System.Windows.Forms.TextBox();
            this.labelDrawingNumber = new System.Windows.Forms.Label();
            this.labelLogo = new System.Windows.Forms.Label();
            this.entryLogo = new System.Windows.Forms.TextBox();
            this.buttonChangeFooter = new BELRORO.Controls.BELMETOButton();
            this.pictureLogo = new System.Windows.Forms.PictureBox();
            this.buttonOk = new BELRORO.Controls.BELMETOButton();
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.groupFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // groupFooter
            // 
            this.groupFooter.Controls.Add(this.entryNote10);
            this.groupFooter.Controls.Add(this.comboNote10);
            this.groupFooter.Controls.Add(this.entryNote9);
            this.groupFooter.Controls.Add(this.comboNote9);
            this.groupFooter.Controls.Add(this.entryNote8);
            this.groupFooter.Controls.Add(this.comboNote8);
            this.groupFooter.Controls.Add(this.entryNote7);
            this.groupFooter.Controls.Add(this.comboNote7);
            this.groupFooter.Controls.Add(this.entryNote6);
            this.groupFooter.Controls.Add(this.comboNote6);
            this.groupFooter.Controls.Add(this.entryNote5);
            this.groupFooter.Controls.Add(this.comboNote5);
            this.groupFooter.Controls.Add(this.entryNote4);
            this.groupFooter.Controls.Add(this.comboNote4);
            this.groupFooter.Controls.Add(this.entryNote3);
            this.groupFooter.Controls.Add(this.comboNote3);
            this.groupFooter.Controls.Add(this.entryNote2);
            this.groupFooter.Controls.Add(this.comboNote2);
            this.groupFooter.Controls.Add(this.entryNote1);
            this.groupFooter.Controls.Add(this.comboNote1);
            this.groupFooter.Controls.Add(this.labelNotes);
            this.groupFooter.Controls.Add(this.entryPlotTitle3);
            this.groupFooter.Controls.Add(this.entryPlotTitle2);
            this.groupFooter.Controls.Add(this.entryPlotTitle1);
            this.groupFooter.Controls.Add(this.labelPlotTitle);
            this.groupFooter.Controls.Add(this.entryDrawingNumber);
            this.groupFooter.Controls.Add(this.labelDrawingNumber);
            this.groupFooter.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupFooter.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupFooter.Location = new System.Drawing.Point(12, 12);
            this.groupFooter.Name = "groupFooter";
            this.groupFooter.Size = new System.Drawing.Size(565, 298);
            this.groupFooter.TabIndex = 0;
            this.groupFooter.TabStop = false;
            this.groupFooter.Text = "Footer";
            // 
            // entryNote10
            // 
            this.entryNote10.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote10.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote10.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote10.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote10.Location = new System.Drawing.Point(349, 262);
            this.entryNote10.Name = "entryNote10";
            this.entryNote10.Size = new System.Drawing.Size(200, 20);
            this.entryNote10.TabIndex = 26;
            // 
            // comboNote10
            // 
            this.comboNote10.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote10.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote10.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote10.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote10.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote10.FormattingEnabled = true;
            this.comboNote10.Location = new System.Drawing.Point(269, 261);
            this.comboNote10.Name = "comboNote10";
            this.comboNote10.Size = new System.Drawing.Size(74, 21);
            this.comboNote10.TabIndex = 25;
            // 
            // entryNote9
            // 
            this.entryNote9.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote9.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote9.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote9.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote9.Location = new System.Drawing.Point(349, 235);
            this.entryNote9.Name = "entryNote9";
            this.entryNote9.Size = new System.Drawing.Size(200, 20);
            this.entryNote9.TabIndex = 24;
            // 
            // comboNote9
            // 
            this.comboNote9.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote9.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote9.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote9.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote9.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote9.FormattingEnabled = true;
            this.comboNote9.Location = new System.Drawing.Point(269, 234);
            this.comboNote9.Name = "comboNote9";
            this.comboNote9.Size = new System.Drawing.Size(74, 21);
            this.comboNote9.TabIndex = 23;
            // 
            // entryNote8
            // 
            this.entryNote8.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote8.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote8.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote8.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote8.Location = new System.Drawing.Point(349, 208);
            this.entryNote8.Name = "entryNote8";
            this.entryNote8.Size = new System.Drawing.Size(200, 20);
            this.entryNote8.TabIndex = 22;
            // 
            // comboNote8
            // 
            this.comboNote8.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote8.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote8.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote8.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote8.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote8.FormattingEnabled = true;
            this.comboNote8.Location = new System.Drawing.Point(269, 207);
            this.comboNote8.Name = "comboNote8";
            this.comboNote8.Size = new System.Drawing.Size(74, 21);
            this.comboNote8.TabIndex = 21;
            // 
            // entryNote7
            // 
            this.entryNote7.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote7.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote7.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote7.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote7.Location = new System.Drawing.Point(349, 181);
            this.entryNote7.Name = "entryNote7";
            this.entryNote7.Size = new System.Drawing.Size(200, 20);
            this.entryNote7.TabIndex = 20;
            // 
            // comboNote7
            // 
            this.comboNote7.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote7.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote7.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote7.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote7.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote7.FormattingEnabled = true;
            this.comboNote7.Location = new System.Drawing.Point(269, 180);
            this.comboNote7.Name = "comboNote7";
            this.comboNote7.Size = new System.Drawing.Size(74, 21);
            this.comboNote7.TabIndex = 19;
            // 
            // entryNote6
            // 
            this.entryNote6.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote6.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote6.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote6.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote6.Location = new System.Drawing.Point(349, 154);
            this.entryNote6.Name = "entryNote6";
            this.entryNote6.Size = new System.Drawing.Size(200, 20);
            this.entryNote6.TabIndex = 18;
            // 
            // comboNote6
            // 
            this.comboNote6.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote6.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote6.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote6.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote6.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote6.FormattingEnabled = true;
            this.comboNote6.Location = new System.Drawing.Point(269, 153);
            this.comboNote6.Name = "comboNote6";
            this.comboNote6.Size = new System.Drawing.Size(74, 21);
            this.comboNote6.TabIndex = 17;
            // 
            // entryNote5
            // 
            this.entryNote5.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote5.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote5.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote5.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote5.Location = new System.Drawing.Point(349, 127);
            this.entryNote5.Name = "entryNote5";
            this.entryNote5.Size = new System.Drawing.Size(200, 20);
            this.entryNote5.TabIndex = 16;
            // 
            // comboNote5
            // 
            this.comboNote5.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote5.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote5.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote5.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote5.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote5.FormattingEnabled = true;
            this.comboNote5.Location = new System.Drawing.Point(269, 126);
            this.comboNote5.Name = "comboNote5";
            this.comboNote5.Size = new System.Drawing.Size(74, 21);
            this.comboNote5.TabIndex = 15;
            // 
            // entryNote4
            // 
            this.entryNote4.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote4.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote4.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote4.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote4.Location = new System.Drawing.Point(349, 100);
            this.entryNote4.Name = "entryNote4";
            this.entryNote4.Size = new System.Drawing.Size(200, 20);
            this.entryNote4.TabIndex = 14;
            // 
            // comboNote4
            // 
            this.comboNote4.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote4.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote4.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote4.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote4.FormattingEnabled = true;
            this.comboNote4.Location = new System.Drawing.Point(269, 99);
            this.comboNote4.Name = "comboNote4";
            this.comboNote4.Size = new System.Drawing.Size(74, 21);
            this.comboNote4.TabIndex = 13;
            // 
            // entryNote3
            // 
            this.entryNote3.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote3.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote3.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote3.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote3.Location = new System.Drawing.Point(349, 73);
            this.entryNote3.Name = "entryNote3";
            this.entryNote3.Size = new System.Drawing.Size(200, 20);
            this.entryNote3.TabIndex = 12;
            // 
            // comboNote3
            // 
            this.comboNote3.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote3.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote3.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote3.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote3.FormattingEnabled = true;
            this.comboNote3.Location = new System.Drawing.Point(269, 72);
            this.comboNote3.Name = "comboNote3";
            this.comboNote3.Size = new System.Drawing.Size(74, 21);
            this.comboNote3.TabIndex = 11;
            // 
            // entryNote2
            // 
            this.entryNote2.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote2.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote2.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote2.Location = new System.Drawing.Point(349, 45);
            this.entryNote2.Name = "entryNote2";
            this.entryNote2.Size = new System.Drawing.Size(200, 20);
            this.entryNote2.TabIndex = 10;
            // 
            // comboNote2
            // 
            this.comboNote2.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote2.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote2.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote2.FormattingEnabled = true;
            this.comboNote2.Location = new System.Drawing.Point(269, 44);
            this.comboNote2.Name = "comboNote2";
            this.comboNote2.Size = new System.Drawing.Size(74, 21);
            this.comboNote2.TabIndex = 9;
            // 
            // entryNote1
            // 
            this.entryNote1.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryNote1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryNote1.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryNote1.Location = new System.Drawing.Point(349, 18);
            this.entryNote1.Name = "entryNote1";
            this.entryNote1.Size = new System.Drawing.Size(200, 20);
            this.entryNote1.TabIndex = 8;
            // 
            // comboNote1
            // 
            this.comboNote1.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboNote1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboNote1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboNote1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNote1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNote1.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.comboNote1.FormattingEnabled = true;
            this.comboNote1.Location = new System.Drawing.Point(269, 17);
            this.comboNote1.Name = "comboNote1";
            this.comboNote1.Size = new System.Drawing.Size(74, 21);
            this.comboNote1.TabIndex = 7;
            // 
            // labelNotes
            // 
            this.labelNotes.AutoSize = true;
            this.labelNotes.Location = new System.Drawing.Point(225, 20);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(38, 13);
            this.labelNotes.TabIndex = 6;
            this.labelNotes.Text = "Notes:";
            // 
            // entryPlotTitle3
            // 
            this.entryPlotTitle3.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryPlotTitle3.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryPlotTitle3.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryPlotTitle3.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryPlotTitle3.Location = new System.Drawing.Point(13, 148);
            this.entryPlotTitle3.Name = "entryPlotTitle3";
            this.entryPlotTitle3.Size = new System.Drawing.Size(180, 20);
            this.entryPlotTitle3.TabIndex = 5;
            // 
            // entryPlotTitle2
            // 
            this.entryPlotTitle2.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryPlotTitle2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryPlotTitle2.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryPlotTitle2.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryPlotTitle2.Location = new System.Drawing.Point(13, 122);
            this.entryPlotTitle2.Name = "entryPlotTitle2";
            this.entryPlotTitle2.Size = new System.Drawing.Size(180, 20);
            this.entryPlotTitle2.TabIndex = 4;
            // 
            // entryPlotTitle1
            // 
            this.entryPlotTitle1.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryPlotTitle1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryPlotTitle1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryPlotTitle1.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryPlotTitle1.Location = new System.Drawing.Point(13, 96);
            this.entryPlotTitle1.Name = "entryPlotTitle1";
            this.entryPlotTitle1.Size = new System.Drawing.Size(180, 20);
            this.entryPlotTitle1.TabIndex = 3;
            // 
            // labelPlotTitle
            // 
            this.labelPlotTitle.AutoSize = true;
            this.labelPlotTitle.Location = new System.Drawing.Point(10, 80);
            this.labelPlotTitle.Name = "labelPlotTitle";
            this.labelPlotTitle.Size = new System.Drawing.Size(51, 13);
            this.labelPlotTitle.TabIndex = 2;
            this.labelPlotTitle.Text = "Plot Title:";
            // 
            // entryDrawingNumber
            // 
            this.entryDrawingNumber.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryDrawingNumber.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryDrawingNumber.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryDrawingNumber.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryDrawingNumber.Location = new System.Drawing.Point(13, 36);
            this.entryDrawingNumber.Name = "entryDrawingNumber";
            this.entryDrawingNumber.Size = new System.Drawing.Size(180, 20);
            this.entryDrawingNumber.TabIndex = 1;
            // 
            // labelDrawingNumber
            // 
            this.labelDrawingNumber.AutoSize = true;
            this.labelDrawingNumber.Location = new System.Drawing.Point(10, 20);
            this.labelDrawingNumber.Name = "labelDrawingNumber";
            this.labelDrawingNumber.Size = new System.Drawing.Size(89, 13);
            this.labelDrawingNumber.TabIndex = 0;
            this.labelDrawingNumber.Text = "Drawing Number:";
            // 
            // labelLogo
            // 
            this.labelLogo.AutoSize = true;
            this.labelLogo.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelLogo.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelLogo.Location = new System.Drawing.Point(22, 322);
            this.labelLogo.Name = "labelLogo";
            this.labelLogo.Size = new System.Drawing.Size(31, 13);
            this.labelLogo.TabIndex = 1;
            this.labelLogo.Text = "Logo";
            // 
            // entryLogo
            // 
            this.entryLogo.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryLogo.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLogo.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLogo.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entryLogo.Location = new System.Drawing.Point(25, 338);
            this.entryLogo.Name = "entryLogo";
            this.entryLogo.ReadOnly = true;
            this.entryLogo.Size = new System.Drawing.Size(383, 20);
            this.entryLogo.TabIndex = 2;
            // 
            // buttonChangeFooter
            // 
            this.buttonChangeFooter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonChangeFooter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonChangeFooter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonChangeFooter.Location = new System.Drawing.Point(414, 338);
            this.buttonChangeFooter.Name = "buttonChangeFooter";
            this.buttonChangeFooter.Size = new System.Drawing.Size(31, 20);
            this.buttonChangeFooter.TabIndex = 3;
            this.buttonChangeFooter.Text = "...";
            this.buttonChangeFooter.UseVisualStyleBackColor = false;
            this.buttonChangeFooter.Click += new System.EventHandler(this.buttonChangeFooter_Click);
            // 
            // pictureLogo
            // 
            this.pictureLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureLogo.Location = new System.Drawing.Point(461, 322);
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.Size = new System.Drawing.Size(100, 57);
            this.pictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureLogo.TabIndex = 4;
            this.pictureLogo.TabStop = false;
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.Location = new System.Drawing.Point(200, 385);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(297, 385);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ReportFooterDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(589, 421);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.pictureLogo);
            this.Controls.Add(this.buttonChangeFooter);
            this.Controls.Add(this.entryLogo);
            this.Controls.Add(this.labelLogo);
            this.Controls.Add(this.groupFooter);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportFooterDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Print Cross Sections";
            this.groupFooter.ResumeLayout(false);
            this.groupFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupFooter;
        private System.Windows.Forms.TextBox entryNote2;
        private Controls.BELMETOComboBox comboNote2;
        private System.Windows.Forms.TextBox entryNote1;
        private Controls.BELMETOComboBox comboNote1;
        private System.Windows.Forms.Label labelNotes;
        private System.Windows.Forms.TextBox entryPlotTitle3;
        private System.Windows.Forms.TextBox entryPlotTitle2;
        private System.Windows.Forms.TextBox entryPlotTitle1;
        private System.Windows.Forms.Label labelPlotTitle;
        private System.Windows.Forms.TextBox entryDrawingNumber;
        private System.Windows.Forms.Label labelDrawingNumber;
        private Controls.BELMETOComboBox comboNote3;
        private System.Windows.Forms.TextBox entryNote10;
        private Controls.BELMETOComboBox comboNote10;
        private System.Windows.Forms.TextBox entryNote9;
        private Controls.BELMETOComboBox comboNote9;
        private System.Windows.Forms.TextBox entryNote8;
        private Controls.BELMETOComboBox comboNote8;
        private System.Windows.Forms.TextBox entryNote7;
        private Controls.BELMETOComboBox comboNote7;
        private System.Windows.Forms.TextBox entryNote6;
        private Controls.BELMETOComboBox comboNote6;
        private System.Windows.Forms.TextBox entryNote5;
        private Controls.BELMETOComboBox comboNote5;
        private System.Windows.Forms.TextBox entryNote4;
        private Controls.BELMETOComboBox comboNote4;
        private System.Windows.Forms.TextBox entryNote3;
        private System.Windows.Forms.Label labelLogo;
        private System.Windows.Forms.TextBox entryLogo;
        private Controls.BELMETOButton buttonChangeFooter;
        private System.Windows.Forms.PictureBox pictureLogo;
        private Controls.BELMETOButton buttonOk;
        private Controls.BELMETOButton buttonCancel;
    }
}
