namespace BELRORO.Forms.Tunnel
{
  partial class ShapeSettingsWizard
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShapeSettingsWizard));
      this.cancelButton = new BELRORO.Controls.BELMETOButton();
      this.backButton = new BELRORO.Controls.BELMETOButton();
      this.nextButton = new BELRORO.Controls.BELMETOButton();
      this.wizardTab = new BELRORO.Controls.BELMETOWizardTabControl();
      this.Page1 = new System.Windows.Forms.TabPage();
      this.leftHandOffYBox = new System.Windows.Forms.TextBox();
      this.leftHandOffXBox = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.LabelLHCurveInfo = new System.Windows.Forms.Label();
      this.LabelLHCurve = new System.Windows.Forms.Label();
      this.LeftAxisOffset = new System.Windows.Forms.PictureBox();
      this.Page2 = new System.Windows.Forms.TabPage();
      this.rightHandOffYBox = new System.Windows.Forms.TextBox();
      this.rightHandOffXBox = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.LabelRHCurveInfo = new System.Windows.Forms.Label();
      this.LabelRHCurve = new System.Windows.Forms.Label();
      this.RightAxisOffset = new System.Windows.Forms.PictureBox();
      this.Page3 = new System.Windows.Forms.TabPage();
      this.rightRailPic = new System.Windows.Forms.PictureBox();
      this.leftRailPic = new System.Windows.Forms.PictureBox();
      this.stringPic = new System.Windows.Forms.PictureBox();
      this.lowRailPic = new System.Windows.Forms.PictureBox();
      this.rightRailOption = new System.Windows.Forms.RadioButton();
      this.leftRailOption = new System.Windows.Forms.RadioButton();
      this.stringOption = new System.Windows.Forms.RadioButton();
      this.lowRailOption = new System.Windows.Forms.RadioButton();
      this.LabelYMeasuredFrom = new System.Windows.Forms.Label();
      this.Page4 = new System.Windows.Forms.TabPage();
      this.perpPic = new System.Windows.Forms.PictureBox();
      this.horizPic = new System.Windows.Forms.PictureBox();
      this.perpOption = new System.Windows.Forms.RadioButton();
      this.horizontalOption = new System.Windows.Forms.RadioButton();
      this.LabelXMeasured = new System.Windows.Forms.Label();
      this.Page5 = new System.Windows.Forms.TabPage();
      this.perpCantOption = new System.Windows.Forms.RadioButton();
      this.VertCantOption = new System.Windows.Forms.RadioButton();
      this.LabelYMeasured = new System.Windows.Forms.Label();
      this.vertCantPic = new System.Windows.Forms.PictureBox();
      this.perpCantPic = new System.Windows.Forms.PictureBox();
      this.Page6 = new System.Windows.Forms.TabPage();
      this.vaPic = new System.Windows.Forms.PictureBox();
      this.perpVertOption = new System.Windows.Forms.RadioButton();
      this.vertVertOption = new System.Windows.Forms.RadioButton();
      this.LabelYMeasured2 = new System.Windows.Forms.Label();
      this.Page7 = new System.Windows.Forms.TabPage();
      this.label14 = new System.Windows.Forms.Label();
      this.cantBox = new System.Windows.Forms.TextBox();
      this.LabelPercentOfCant = new System.Windows.Forms.Label();
      this.Page8 = new System.Windows.Forms.TabPage();
      this.listBox1 = new BELRORO.Controls.BELMETOListBox();
      this.LabelCriticalPoints = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.wizardTab.SuspendLayout();
      this.Page1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LeftAxisOffset)).BeginInit();
      this.Page2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.RightAxisOffset)).BeginInit();
      this.Page3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.rightRailPic)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.leftRailPic)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stringPic)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lowRailPic)).BeginInit();
      this.Page4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.perpPic)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.horizPic)).BeginInit();
      this.Page5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.vertCantPic)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.perpCantPic)).BeginInit();
      this.Page6.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.vaPic)).BeginInit();
      this.Page7.SuspendLayout();
      this.Page8.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // cancelButton
      // 
      this.cancelButton.Location = new System.Drawing.Point(16, 497);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(99, 30);
      this.cancelButton.TabIndex = 3;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // backButton
      // 
      this.backButton.Location = new System.Drawing.Point(585, 497);
      this.backButton.Name = "backButton";
      this.backButton.Size = new System.Drawing.Size(103, 32);
      this.backButton.TabIndex = 2;
      this.backButton.Text = "Back";
      this.backButton.UseVisualStyleBackColor = true;
      this.backButton.Click += new System.EventHandler(this.backButton_Click);
      // 
      // nextButton
      // 
      this.nextButton.Location = new System.Drawing.Point(707, 499);
      this.nextButton.Name = "nextButton";
      this.nextButton.Size = new System.Drawing.Size(98, 31);
      this.nextButton.TabIndex = 1;
      this.nextButton.Text = "Next";
      this.nextButton.UseVisualStyleBackColor = true;
      this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
      // 
      // wizardTab
      // 
      this.wizardTab.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
      this.wizardTab.Controls.Add(this.Page1);
      this.wizardTab.Controls.Add(this.Page2);
      this.wizardTab.Controls.Add(this.Page3);
      this.wizardTab.Controls.Add(this.Page4);
      this.wizardTab.Controls.Add(this.Page5);
      this.wizardTab.Controls.Add(this.Page6);
      this.wizardTab.Controls.Add(this.Page7);
      this.wizardTab.Controls.Add(this.Page8);
      this.wizardTab.Location = new System.Drawing.Point(12, 1);
      this.wizardTab.Name = "wizardTab";
      this.wizardTab.SelectedIndex = 0;
      this.wizardTab.Size = new System.Drawing.Size(802, 492);
      this.wizardTab.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
      this.wizardTab.TabIndex = 0;
      // 
      // Page1
      // 
      this.Page1.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.Page1.Controls.Add(this.leftHandOffYBox);
      this.Page1.Controls.Add(this.leftHandOffXBox);
      this.Page1.Controls.Add(this.label4);
      this.Page1.Controls.Add(this.label3);
      this.Page1.Controls.Add(this.LabelLHCurveInfo);
      this.Page1.Controls.Add(this.LabelLHCurve);
      this.Page1.Controls.Add(this.LeftAxisOffset);
      this.Page1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.Page1.Location = new System.Drawing.Point(4, 25);
      this.Page1.Name = "Page1";
      this.Page1.Padding = new System.Windows.Forms.Padding(3);
      this.Page1.Size = new System.Drawing.Size(794, 463);
      this.Page1.TabIndex = 0;
      this.Page1.Text = "tabPage1";
      // 
      // leftHandOffYBox
      // 
      this.leftHandOffYBox.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.leftHandOffYBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.leftHandOffYBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.leftHandOffYBox.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.leftHandOffYBox.Location = new System.Drawing.Point(80, 148);
      this.leftHandOffYBox.Name = "leftHandOffYBox";
      this.leftHandOffYBox.Size = new System.Drawing.Size(100, 20);
      this.leftHandOffYBox.TabIndex = 6;
      this.leftHandOffYBox.Text = "0.000";
      // 
      // leftHandOffXBox
      // 
      this.leftHandOffXBox.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.leftHandOffXBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.leftHandOffXBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.leftHandOffXBox.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.leftHandOffXBox.Location = new System.Drawing.Point(80, 103);
      this.leftHandOffXBox.Name = "leftHandOffXBox";
      this.leftHandOffXBox.Size = new System.Drawing.Size(100, 20);
      this.leftHandOffXBox.TabIndex = 5;
      this.leftHandOffXBox.Text = "0.000";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(59, 148);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(14, 13);
      this.label4.TabIndex = 4;
      this.label4.Text = "Y";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(59, 103);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(14, 13);
      this.label3.TabIndex = 3;
      this.label3.Text = "X";
      // 
      // LabelLHCurveInfo
      // 
      this.LabelLHCurveInfo.AutoSize = true;
      this.LabelLHCurveInfo.Location = new System.Drawing.Point(16, 71);
      this.LabelLHCurveInfo.Name = "LabelLHCurveInfo";
      this.LabelLHCurveInfo.Size = new System.Drawing.Size(164, 13);
      this.LabelLHCurveInfo.TabIndex = 2;
      this.LabelLHCurveInfo.Text = "Tunnel axis offset from alignment.";
      // 
      // LabelLHCurve
      // 
      this.LabelLHCurve.AutoSize = true;
      this.LabelLHCurve.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelLHCurve.Location = new System.Drawing.Point(16, 30);
      this.LabelLHCurve.Name = "LabelLHCurve";
      this.LabelLHCurve.Size = new System.Drawing.Size(104, 13);
      this.LabelLHCurve.TabIndex = 1;
      this.LabelLHCurve.Text = "Left Hand Curve:";
      // 
      // LeftAxisOffset
      // 
      this.LeftAxisOffset.Image = ((System.Drawing.Image)(resources.GetObject("LeftAxisOffset.Image")));
      this.LeftAxisOffset.Location = new System.Drawing.Point(350, 10);
      this.LeftAxisOffset.Name = "LeftAxisOffset";
      this.LeftAxisOffset.Size = new System.Drawing.Size(450, 450);
      this.LeftAxisOffset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.LeftAxisOffset.TabIndex = 0;
      this.LeftAxisOffset.TabStop = false;
      // 
      // Page2
      // 
      this.Page2.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.Page2.Controls.Add(this.rightHandOffYBox);
      this.Page2.Controls.Add(this.rightHandOffXBox);
      this.Page2.Controls.Add(this.label5);
      this.Page2.Controls.Add(this.label6);
      this.Page2.Controls.Add(this.LabelRHCurveInfo);
      this.Page2.Controls.Add(this.LabelRHCurve);
      this.Page2.Controls.Add(this.RightAxisOffset);
      this.Page2.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.Page2.Location = new System.Drawing.Point(4, 25);
      this.Page2.Name = "Page2";
      this.Page2.Padding = new System.Windows.Forms.Padding(3);
      this.Page2.Size = new System.Drawing.Size(794, 463);
      this.Page2.TabIndex = 1;
      this.Page2.Text = "tabPage2";
      // 
      // rightHandOffYBox
      // 
      this.rightHandOffYBox.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.rightHandOffYBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.rightHandOffYBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.rightHandOffYBox.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.rightHandOffYBox.Location = new System.Drawing.Point(81, 148);
      this.rightHandOffYBox.Name = "rightHandOffYBox";
      this.rightHandOffYBox.Size = new System.Drawing.Size(100, 20);
      this.rightHandOffYBox.TabIndex = 13;
      this.rightHandOffYBox.Text = "0.000";
      // 
      // rightHandOffXBox
      // 
      this.rightHandOffXBox.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.rightHandOffXBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.rightHandOffXBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.rightHandOffXBox.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.rightHandOffXBox.Location = new System.Drawing.Point(80, 103);
      this.rightHandOffXBox.Name = "rightHandOffXBox";
      this.rightHandOffXBox.Size = new System.Drawing.Size(100, 20);
      this.rightHandOffXBox.TabIndex = 12;
      this.rightHandOffXBox.Text = "0.000";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(59, 148);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(14, 13);
      this.label5.TabIndex = 11;
      this.label5.Text = "Y";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(59, 103);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(14, 13);
      this.label6.TabIndex = 10;
      this.label6.Text = "X";
      // 
      // LabelRHCurveInfo
      // 
      this.LabelRHCurveInfo.AutoSize = true;
      this.LabelRHCurveInfo.Location = new System.Drawing.Point(16, 71);
      this.LabelRHCurveInfo.Name = "LabelRHCurveInfo";
      this.LabelRHCurveInfo.Size = new System.Drawing.Size(164, 13);
      this.LabelRHCurveInfo.TabIndex = 9;
      this.LabelRHCurveInfo.Text = "Tunnel axis offset from alignment.";
      // 
      // LabelRHCurve
      // 
      this.LabelRHCurve.AutoSize = true;
      this.LabelRHCurve.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelRHCurve.Location = new System.Drawing.Point(16, 30);
      this.LabelRHCurve.Name = "LabelRHCurve";
      this.LabelRHCurve.Size = new System.Drawing.Size(112, 13);
      this.LabelRHCurve.TabIndex = 8;
      this.LabelRHCurve.Text = "Right Hand Curve:";
      // 
      // RightAxisOffset
      // 
      this.RightAxisOffset.Image = ((System.Drawing.Image)(resources.GetObject("RightAxisOffset.Image")));
      this.RightAxisOffset.Location = new System.Drawing.Point(350, 10);
      this.RightAxisOffset.Name = "RightAxisOffset";
      this.RightAxisOffset.Size = new System.Drawing.Size(450, 450);
      this.RightAxisOffset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.RightAxisOffset.TabIndex = 7;
      this.RightAxisOffset.TabStop = false;
      // 
      // Page3
      // 
      this.Page3.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.Page3.Controls.Add(this.rightRailPic);
      this.Page3.Controls.Add(this.leftRailPic);
      this.Page3.Controls.Add(this.stringPic);
      this.Page3.Controls.Add(this.lowRailPic);
      this.Page3.Controls.Add(this.rightRailOption);
      this.Page3.Controls.Add(this.leftRailOption);
      this.Page3.Controls.Add(this.stringOption);
      this.Page3.Controls.Add(this.lowRailOption);
      this.Page3.Controls.Add(this.LabelYMeasuredFrom);
      this.Page3.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.Page3.Location = new System.Drawing.Point(4, 25);
      this.Page3.Name = "Page3";
      this.Page3.Size = new System.Drawing.Size(794, 463);
      this.Page3.TabIndex = 2;
      this.Page3.Text = "tabPage1";
      // 
      // rightRailPic
      // 
      this.rightRailPic.Image = ((System.Drawing.Image)(resources.GetObject("rightRailPic.Image")));
      this.rightRailPic.Location = new System.Drawing.Point(328, 8);
      this.rightRailPic.Name = "rightRailPic";
      this.rightRailPic.Size = new System.Drawing.Size(461, 450);
      this.rightRailPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.rightRailPic.TabIndex = 11;
      this.rightRailPic.TabStop = false;
      // 
      // leftRailPic
      // 
      this.leftRailPic.Image = ((System.Drawing.Image)(resources.GetObject("leftRailPic.Image")));
      this.leftRailPic.Location = new System.Drawing.Point(330, 8);
      this.leftRailPic.Name = "leftRailPic";
      this.leftRailPic.Size = new System.Drawing.Size(461, 450);
      this.leftRailPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.leftRailPic.TabIndex = 10;
      this.leftRailPic.TabStop = false;
      // 
      // stringPic
      // 
      this.stringPic.Image = ((System.Drawing.Image)(resources.GetObject("stringPic.Image")));
      this.stringPic.Location = new System.Drawing.Point(328, 8);
      this.stringPic.Name = "stringPic";
      this.stringPic.Size = new System.Drawing.Size(461, 450);
      this.stringPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.stringPic.TabIndex = 9;
      this.stringPic.TabStop = false;
      // 
      // lowRailPic
      // 
      this.lowRailPic.Image = ((System.Drawing.Image)(resources.GetObject("lowRailPic.Image")));
      this.lowRailPic.Location = new System.Drawing.Point(328, 8);
      this.lowRailPic.Name = "lowRailPic";
      this.lowRailPic.Size = new System.Drawing.Size(461, 450);
      this.lowRailPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.lowRailPic.TabIndex = 8;
      this.lowRailPic.TabStop = false;
      // 
      // rightRailOption
      // 
      this.rightRailOption.AutoSize = true;
      this.rightRailOption.Location = new System.Drawing.Point(53, 197);
      this.rightRailOption.Name = "rightRailOption";
      this.rightRailOption.Size = new System.Drawing.Size(71, 17);
      this.rightRailOption.TabIndex = 6;
      this.rightRailOption.Text = "Right Rail";
      this.rightRailOption.UseVisualStyleBackColor = true;
      this.rightRailOption.CheckedChanged += new System.EventHandler(this.rightRailOption_CheckedChanged);
      // 
      // leftRailOption
      // 
      this.leftRailOption.AutoSize = true;
      this.leftRailOption.Location = new System.Drawing.Point(53, 156);
      this.leftRailOption.Name = "leftRailOption";
      this.leftRailOption.Size = new System.Drawing.Size(64, 17);
      this.leftRailOption.TabIndex = 5;
      this.leftRailOption.Text = "Left Rail";
      this.leftRailOption.UseVisualStyleBackColor = true;
      this.leftRailOption.CheckedChanged += new System.EventHandler(this.leftRailOption_CheckedChanged);
      // 
      // stringOption
      // 
      this.stringOption.AutoSize = true;
      this.stringOption.Location = new System.Drawing.Point(53, 115);
      this.stringOption.Name = "stringOption";
      this.stringOption.Size = new System.Drawing.Size(52, 17);
      this.stringOption.TabIndex = 4;
      this.stringOption.Text = "String";
      this.stringOption.UseVisualStyleBackColor = true;
      this.stringOption.CheckedChanged += new System.EventHandler(this.stringOption_CheckedChanged);
      // 
      // lowRailOption
      // 
      this.lowRailOption.AutoSize = true;
      this.lowRailOption.Checked = true;
      this.lowRailOption.Location = new System.Drawing.Point(53, 73);
      this.lowRailOption.Name = "lowRailOption";
      this.lowRailOption.Size = new System.Drawing.Size(66, 17);
      this.lowRailOption.TabIndex = 3;
      this.lowRailOption.TabStop = true;
      this.lowRailOption.Text = "Low Rail";
      this.lowRailOption.UseVisualStyleBackColor = true;
      this.lowRailOption.CheckedChanged += new System.EventHandler(this.lowRailOption_CheckedChanged);
      // 
      // LabelYMeasuredFrom
      // 
      this.LabelYMeasuredFrom.AutoSize = true;
      this.LabelYMeasuredFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelYMeasuredFrom.Location = new System.Drawing.Point(16, 30);
      this.LabelYMeasuredFrom.Name = "LabelYMeasuredFrom";
      this.LabelYMeasuredFrom.Size = new System.Drawing.Size(272, 13);
      this.LabelYMeasuredFrom.TabIndex = 2;
      this.LabelYMeasuredFrom.Text = "Y measured from and axis centre rotated about";
      // 
      // Page4
      // 
      this.Page4.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.Page4.Controls.Add(this.perpPic);
      this.Page4.Controls.Add(this.horizPic);
      this.Page4.Controls.Add(this.perpOption);
      this.Page4.Controls.Add(this.horizontalOption);
      this.Page4.Controls.Add(this.LabelXMeasured);
      this.Page4.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.Page4.Location = new System.Drawing.Point(4, 25);
      this.Page4.Name = "Page4";
      this.Page4.Size = new System.Drawing.Size(794, 463);
      this.Page4.TabIndex = 3;
      this.Page4.Text = "tabPage1";
      // 
      // perpPic
      // 
      this.perpPic.Image = ((System.Drawing.Image)(resources.GetObject("perpPic.Image")));
      this.perpPic.Location = new System.Drawing.Point(337, 30);
      this.perpPic.Name = "perpPic";
      this.perpPic.Size = new System.Drawing.Size(461, 450);
      this.perpPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.perpPic.TabIndex = 13;
      this.perpPic.TabStop = false;
      // 
      // horizPic
      // 
      this.horizPic.Image = ((System.Drawing.Image)(resources.GetObject("horizPic.Image")));
      this.horizPic.Location = new System.Drawing.Point(328, 13);
      this.horizPic.Name = "horizPic";
      this.horizPic.Size = new System.Drawing.Size(461, 450);
      this.horizPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.horizPic.TabIndex = 12;
      this.horizPic.TabStop = false;
      // 
      // perpOption
      // 
      this.perpOption.AutoSize = true;
      this.perpOption.Location = new System.Drawing.Point(38, 125);
      this.perpOption.Name = "perpOption";
      this.perpOption.Size = new System.Drawing.Size(126, 17);
      this.perpOption.TabIndex = 5;
      this.perpOption.Text = "Perpendicular to cant";
      this.perpOption.UseVisualStyleBackColor = true;
      this.perpOption.CheckedChanged += new System.EventHandler(this.perpOption_CheckedChanged);
      // 
      // horizontalOption
      // 
      this.horizontalOption.AutoSize = true;
      this.horizontalOption.Checked = true;
      this.horizontalOption.Location = new System.Drawing.Point(38, 66);
      this.horizontalOption.Name = "horizontalOption";
      this.horizontalOption.Size = new System.Drawing.Size(72, 17);
      this.horizontalOption.TabIndex = 4;
      this.horizontalOption.TabStop = true;
      this.horizontalOption.Text = "Horizontal";
      this.horizontalOption.UseVisualStyleBackColor = true;
      this.horizontalOption.CheckedChanged += new System.EventHandler(this.horizontalOption_CheckedChanged);
      // 
      // LabelXMeasured
      // 
      this.LabelXMeasured.AutoSize = true;
      this.LabelXMeasured.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelXMeasured.Location = new System.Drawing.Point(16, 30);
      this.LabelXMeasured.Name = "LabelXMeasured";
      this.LabelXMeasured.Size = new System.Drawing.Size(91, 13);
      this.LabelXMeasured.TabIndex = 3;
      this.LabelXMeasured.Text = "Is X measured:";
      // 
      // Page5
      // 
      this.Page5.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.Page5.Controls.Add(this.perpCantOption);
      this.Page5.Controls.Add(this.VertCantOption);
      this.Page5.Controls.Add(this.LabelYMeasured);
      this.Page5.Controls.Add(this.vertCantPic);
      this.Page5.Controls.Add(this.perpCantPic);
      this.Page5.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.Page5.Location = new System.Drawing.Point(4, 25);
      this.Page5.Name = "Page5";
      this.Page5.Size = new System.Drawing.Size(794, 463);
      this.Page5.TabIndex = 4;
      this.Page5.Text = "tabPage1";
      // 
      // perpCantOption
      // 
      this.perpCantOption.AutoSize = true;
      this.perpCantOption.Location = new System.Drawing.Point(35, 128);
      this.perpCantOption.Name = "perpCantOption";
      this.perpCantOption.Size = new System.Drawing.Size(126, 17);
      this.perpCantOption.TabIndex = 17;
      this.perpCantOption.Text = "Perpendicular to cant";
      this.perpCantOption.UseVisualStyleBackColor = true;
      this.perpCantOption.CheckedChanged += new System.EventHandler(this.perpCantOption_CheckedChanged);
      // 
      // VertCantOption
      // 
      this.VertCantOption.AutoSize = true;
      this.VertCantOption.Checked = true;
      this.VertCantOption.Location = new System.Drawing.Point(35, 69);
      this.VertCantOption.Name = "VertCantOption";
      this.VertCantOption.Size = new System.Drawing.Size(67, 17);
      this.VertCantOption.TabIndex = 16;
      this.VertCantOption.TabStop = true;
      this.VertCantOption.Text = "Vertically";
      this.VertCantOption.UseVisualStyleBackColor = true;
      this.VertCantOption.CheckedChanged += new System.EventHandler(this.VertCantOption_CheckedChanged);
      // 
      // LabelYMeasured
      // 
      this.LabelYMeasured.AutoSize = true;
      this.LabelYMeasured.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelYMeasured.Location = new System.Drawing.Point(16, 30);
      this.LabelYMeasured.Name = "LabelYMeasured";
      this.LabelYMeasured.Size = new System.Drawing.Size(91, 13);
      this.LabelYMeasured.TabIndex = 15;
      this.LabelYMeasured.Text = "Is Y measured:";
      // 
      // vertCantPic
      // 
      this.vertCantPic.Image = ((System.Drawing.Image)(resources.GetObject("vertCantPic.Image")));
      this.vertCantPic.Location = new System.Drawing.Point(330, 15);
      this.vertCantPic.Name = "vertCantPic";
      this.vertCantPic.Size = new System.Drawing.Size(461, 450);
      this.vertCantPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.vertCantPic.TabIndex = 14;
      this.vertCantPic.TabStop = false;
      // 
      // perpCantPic
      // 
      this.perpCantPic.Image = ((System.Drawing.Image)(resources.GetObject("perpCantPic.Image")));
      this.perpCantPic.Location = new System.Drawing.Point(328, 13);
      this.perpCantPic.Name = "perpCantPic";
      this.perpCantPic.Size = new System.Drawing.Size(461, 450);
      this.perpCantPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.perpCantPic.TabIndex = 18;
      this.perpCantPic.TabStop = false;
      // 
      // Page6
      // 
      this.Page6.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.Page6.Controls.Add(this.vaPic);
      this.Page6.Controls.Add(this.perpVertOption);
      this.Page6.Controls.Add(this.vertVertOption);
      this.Page6.Controls.Add(this.LabelYMeasured2);
      this.Page6.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.Page6.Location = new System.Drawing.Point(4, 25);
      this.Page6.Name = "Page6";
      this.Page6.Size = new System.Drawing.Size(794, 463);
      this.Page6.TabIndex = 5;
      this.Page6.Text = "tabPage1";
      // 
      // vaPic
      // 
      this.vaPic.Image = ((System.Drawing.Image)(resources.GetObject("vaPic.Image")));
      this.vaPic.Location = new System.Drawing.Point(32, 151);
      this.vaPic.Name = "vaPic";
      this.vaPic.Size = new System.Drawing.Size(732, 302);
      this.vaPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.vaPic.TabIndex = 20;
      this.vaPic.TabStop = false;
      // 
      // perpVertOption
      // 
      this.perpVertOption.AutoSize = true;
      this.perpVertOption.Location = new System.Drawing.Point(32, 128);
      this.perpVertOption.Name = "perpVertOption";
      this.perpVertOption.Size = new System.Drawing.Size(187, 17);
      this.perpVertOption.TabIndex = 19;
      this.perpVertOption.Text = "Perpendicular to vertical alignment";
      this.perpVertOption.UseVisualStyleBackColor = true;
      // 
      // vertVertOption
      // 
      this.vertVertOption.AutoSize = true;
      this.vertVertOption.Checked = true;
      this.vertVertOption.Location = new System.Drawing.Point(32, 69);
      this.vertVertOption.Name = "vertVertOption";
      this.vertVertOption.Size = new System.Drawing.Size(67, 17);
      this.vertVertOption.TabIndex = 18;
      this.vertVertOption.TabStop = true;
      this.vertVertOption.Text = "Vertically";
      this.vertVertOption.UseVisualStyleBackColor = true;
      // 
      // LabelYMeasured2
      // 
      this.LabelYMeasured2.AutoSize = true;
      this.LabelYMeasured2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelYMeasured2.Location = new System.Drawing.Point(16, 30);
      this.LabelYMeasured2.Name = "LabelYMeasured2";
      this.LabelYMeasured2.Size = new System.Drawing.Size(91, 13);
      this.LabelYMeasured2.TabIndex = 16;
      this.LabelYMeasured2.Text = "Is Y measured:";
      // 
      // Page7
      // 
      this.Page7.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.Page7.Controls.Add(this.label14);
      this.Page7.Controls.Add(this.cantBox);
      this.Page7.Controls.Add(this.LabelPercentOfCant);
      this.Page7.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.Page7.Location = new System.Drawing.Point(4, 25);
      this.Page7.Name = "Page7";
      this.Page7.Size = new System.Drawing.Size(794, 463);
      this.Page7.TabIndex = 6;
      this.Page7.Text = "tabPage1";
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(258, 30);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(15, 13);
      this.label14.TabIndex = 19;
      this.label14.Text = "%";
      // 
      // cantBox
      // 
      this.cantBox.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.cantBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.cantBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.cantBox.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.cantBox.Location = new System.Drawing.Point(191, 27);
      this.cantBox.Name = "cantBox";
      this.cantBox.Size = new System.Drawing.Size(61, 20);
      this.cantBox.TabIndex = 18;
      this.cantBox.Text = "100.000";
      // 
      // LabelPercentOfCant
      // 
      this.LabelPercentOfCant.AutoSize = true;
      this.LabelPercentOfCant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelPercentOfCant.Location = new System.Drawing.Point(16, 30);
      this.LabelPercentOfCant.Name = "LabelPercentOfCant";
      this.LabelPercentOfCant.Size = new System.Drawing.Size(169, 13);
      this.LabelPercentOfCant.TabIndex = 17;
      this.LabelPercentOfCant.Text = "Percentage of cant to apply:";
      // 
      // Page8
      // 
      this.Page8.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.Page8.Controls.Add(this.listBox1);
      this.Page8.Controls.Add(this.LabelCriticalPoints);
      this.Page8.Controls.Add(this.pictureBox1);
      this.Page8.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.Page8.Location = new System.Drawing.Point(4, 25);
      this.Page8.Name = "Page8";
      this.Page8.Size = new System.Drawing.Size(794, 463);
      this.Page8.TabIndex = 7;
      this.Page8.Text = "tabPage1";
      // 
      // listBox1
      // 
      this.listBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
      this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.listBox1.FormattingEnabled = true;
      this.listBox1.ItemHeight = 22;
      this.listBox1.Location = new System.Drawing.Point(19, 94);
      this.listBox1.Name = "listBox1";
      this.listBox1.Size = new System.Drawing.Size(197, 95);
      this.listBox1.TabIndex = 19;
      // 
      // LabelCriticalPoints
      // 
      this.LabelCriticalPoints.AutoSize = true;
      this.LabelCriticalPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelCriticalPoints.Location = new System.Drawing.Point(16, 30);
      this.LabelCriticalPoints.Name = "LabelCriticalPoints";
      this.LabelCriticalPoints.Size = new System.Drawing.Size(88, 13);
      this.LabelCriticalPoints.TabIndex = 18;
      this.LabelCriticalPoints.Text = "Critical points:";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(328, 13);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(461, 450);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 15;
      this.pictureBox1.TabStop = false;
      // 
      // ShapeSettingsWizard
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.ClientSize = new System.Drawing.Size(817, 533);
      this.ControlBox = false;
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.backButton);
      this.Controls.Add(this.nextButton);
      this.Controls.Add(this.wizardTab);
      this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "ShapeSettingsWizard";
      this.Text = "Shape Settings Wizard";
      this.Load += new System.EventHandler(this.ShapeSettingsWizard_Load);
      this.wizardTab.ResumeLayout(false);
      this.Page1.ResumeLayout(false);
      this.Page1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LeftAxisOffset)).EndInit();
      this.Page2.ResumeLayout(false);
      this.Page2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.RightAxisOffset)).EndInit();
      this.Page3.ResumeLayout(false);
      this.Page3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.rightRailPic)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.leftRailPic)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stringPic)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lowRailPic)).EndInit();
      this.Page4.ResumeLayout(false);
      this.Page4.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.perpPic)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.horizPic)).EndInit();
      this.Page5.ResumeLayout(false);
      this.Page5.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.vertCantPic)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.perpCantPic)).EndInit();
      this.Page6.ResumeLayout(false);
      this.Page6.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.vaPic)).EndInit();
      this.Page7.ResumeLayout(false);
      this.Page7.PerformLayout();
      this.Page8.ResumeLayout(false);
      this.Page8.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private BELRORO.Controls.BELMETOWizardTabControl wizardTab;
    private System.Windows.Forms.TabPage Page1;
    private System.Windows.Forms.TabPage Page2;
    private System.Windows.Forms.TextBox leftHandOffYBox;
    private System.Windows.Forms.TextBox leftHandOffXBox;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label LabelLHCurveInfo;
    private System.Windows.Forms.Label LabelLHCurve;
    private System.Windows.Forms.PictureBox LeftAxisOffset;
    private System.Windows.Forms.TextBox rightHandOffYBox;
    private System.Windows.Forms.TextBox rightHandOffXBox;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label LabelRHCurveInfo;
    private System.Windows.Forms.Label LabelRHCurve;
    private System.Windows.Forms.PictureBox RightAxisOffset;
    private System.Windows.Forms.TabPage Page3;
    private BELRORO.Controls.BELMETOButton nextButton;
    private BELRORO.Controls.BELMETOButton backButton;
    private BELRORO.Controls.BELMETOButton cancelButton;
    private System.Windows.Forms.PictureBox lowRailPic;
    private System.Windows.Forms.RadioButton rightRailOption;
    private System.Windows.Forms.RadioButton leftRailOption;
    private System.Windows.Forms.RadioButton stringOption;
    private System.Windows.Forms.RadioButton lowRailOption;
    private System.Windows.Forms.Label LabelYMeasuredFrom;
    private System.Windows.Forms.TabPage Page4;
    private System.Windows.Forms.PictureBox rightRailPic;
    private System.Windows.Forms.PictureBox leftRailPic;
    private System.Windows.Forms.PictureBox stringPic;
    private System.Windows.Forms.PictureBox perpPic;
    private System.Windows.Forms.PictureBox horizPic;
    private System.Windows.Forms.RadioButton perpOption;
    private System.Windows.Forms.RadioButton horizontalOption;
    private System.Windows.Forms.Label LabelXMeasured;
    private System.Windows.Forms.TabPage Page5;
    private System.Windows.Forms.PictureBox perpCantPic;
    private System.Windows.Forms.RadioButton perpCantOption;
    private System.Windows.Forms.RadioButton VertCantOption;
    private System.Windows.Forms.Label LabelYMeasured;
    private System.Windows.Forms.PictureBox vertCantPic;
    private System.Windows.Forms.TabPage Page6;
    private System.Windows.Forms.PictureBox vaPic;
    private System.Windows.Forms.RadioButton perpVertOption;
    private System.Windows.Forms.RadioButton vertVertOption;
    private System.Windows.Forms.Label LabelYMeasured2;
    private System.Windows.Forms.TabPage Page7;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.TextBox cantBox;
    private System.Windows.Forms.Label LabelPercentOfCant;
    private System.Windows.Forms.TabPage Page8;
    private BELRORO.Controls.BELMETOListBox listBox1;
    private System.Windows.Forms.Label LabelCriticalPoints;
    private System.Windows.Forms.PictureBox pictureBox1;
  }
}
