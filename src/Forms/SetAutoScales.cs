/*
 * A modal dialog for editing the list of scale values stored in
 * ApplicationSettings.Report.AutoScales. The constructor copies the stored list into the list box.
 * Generating from a range, adding one value, removing the selection and resetting to defaults all
 * change only the list box items. Only the OK handler writes back, converting each item to double
 * and replacing the stored list, so Cancel leaves the settings as they were. The single-value
 * entry box and its OK/Cancel buttons stay hidden until Add Scale shows them, and are hidden again
 * after a successful add or a cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    public class SetAutoScales : Form
    {
        #region Forms Objects
        private IContainer components;
        private Label LabelFirstScale;
        private TextBox entryFirstScale;
        private Label LabelInterval;
        private TextBox entryInterval;
        private Label LabelLastScale;
        private TextBox entryLastScale;
        private GroupBox panel1;
        private Controls.BELMETOButton buttonAddCancel;
        private Controls.BELMETOButton buttonAddOk;
        private TextBox entryAddScale;
        private Controls.BELMETOButton buttonDefaultScales;
        private Controls.BELMETOButton buttonRemoveScale;
        private Controls.BELMETOButton buttonAddScale;
        private Controls.BELMETOListBox listboxAutoScales;
        private Controls.BELMETOButton buttonOk;
        private Controls.BELMETOButton buttonCancel;
        private Controls.BELMETOButton buttonGenerateScales;
        private Label label2;
        private Label label1;
        private GroupBox panel2;
        #endregion


        #region Constructors
        public SetAutoScales()
        {
            // InitializeComponent must run first because it creates the controls that SetupText
            // and the list loading touch.
            InitializeComponent();
            SetupText();
            listboxAutoScales.Items.Clear();
            foreach (double pScale in ApplicationSettings.Report.AutoScales)
            {
                listboxAutoScales.Items.Add(pScale);
            }
        }

        /// <summary>
        /// Replaces designer texts with strings looked up by key in Program.Language; the add
        /// OK/Cancel buttons and the two "1:" labels are not set here and keep their designer text.
        /// </summary>
        private void SetupText()
        {
            this.Text = Program.Language["AS_0001"];
            LabelFirstScale.Text = Program.Language["AS_0002"];
            LabelInterval.Text = Program.Language["GU_0001"];
            LabelLastScale.Text = Program.Language["AS_0003"];
            buttonGenerateScales.Text = Program.Language["AS_0004"];
            buttonAddScale.Text = Program.Language["AS_0005"];
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
            buttonRemoveScale.Text = Program.Language["AS_0006"];
            buttonDefaultScales.Text = Program.Language["AS_0007"];
        }
        #endregion


        #region Events
        /// <summary>
        /// Assigns a new list rather than clearing the old one, so an empty list box stores an
        /// empty list. Items that fail to convert are skipped without any message.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e) // Ok [Clicked]
        {
            ApplicationSettings.Report.AutoScales = new List<double>();
            foreach (Object pObject in listboxAutoScales.Items)
            {
                try
                {
                    double pScale = Convert.ToDouble(pObject);
                    ApplicationSettings.Report.AutoScales.Add(pScale);
                }
                catch
                {

                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// No settings are written; because the designer sets this button's DialogResult to Cancel,
        /// the caller sees Cancel.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e) // Cancel [Click]
        {
            this.Close();
        }

        /// <summary>
        /// Replaces whatever the list holds with a fixed list that is already in ascending order,
        /// so SortScales is not needed afterwards.
        /// </summary>
        private void buttonDefaultScales_Click(object sender, EventArgs e) // Default Scales [Click]
        {
            listboxAutoScales.Items.Clear();
            List<double> pScales = new List<double>();
            pScales.Add(0.1);
            pScales.Add(0.2);
            pScales.Add(0.5);
            pScales.Add(0.75);
            pScales.Add(1);
            pScales.Add(2);
            pScales.Add(4);
            pScales.Add(10);
            pScales.Add(12.5);
            pScales.Add(20);
            pScales.Add(25);
            pScales.Add(40);
            pScales.Add(50);
            pScales.Add(100);
            pScales.Add(125);
            pScales.Add(150);
            pScales.Add(200);
            pScales.Add(250);
            pScales.Add(400);
            pScales.Add(500);
            pScales.Add(750);
            pScales.Add(800);
            pScales.Add(1000);
            pScales.Add(1250);
            pScales.Add(2000);
            pScales.Add(2500);
            pScales.Add(3000);
            pScales.Add(4000);
            pScales.Add(5000);
            pScales.Add(6000);
            pScales.Add(7000);
            pScales.Add(8000);
            pScales.Add(9000);
            pScales.Add(10000);
            pScales.Add(20000);
            pScales.Add(25000);
            pScales.Add(30000);
            pScales.Add(40000);
            pScales.Add(50000);
            pScales.Add(60000);
            pScales.Add(70000);
            pScales.Add(80000);
            pScales.Add(90000);
            pScales.Add(100000);
            pScales.Add(200000);
            pScales.Add(250000);
            pScales.Add(300000);
            pScales.Add(400000);
            pScales.Add(600000);
            pScales.Add(700000);
            pScales.Add(800000);
            pScales.Add(900000);
            pScales.Add(1000000);
            pScales.Add(2000000);
            pScales.Add(2500000);
            pScales.Add(3000000);
            pScales.Add(4000000);
            pScales.Add(5000000);
            pScales.Add(6000000);
            pScales.Add(7000000);
            pScales.Add(8000000);
            pScales.Add(9000000);
            foreach (double pScale in pScales)
            {
                listboxAutoScales.Items.Add(pScale);
            }
        }

        /// <summary>
        /// Always removes SelectedItems[0], because each removal shrinks the selection; the loop
        /// ends once nothing is selected. With a multi-selection of three items it runs three
        /// times.
        /// </summary>
        private void buttonRemoveScale_Click(object sender, EventArgs e) // Remove Scales [Click]
        {
            while (listboxAutoScales.SelectedItems.Count > 0)
            {
                listboxAutoScales.Items.Remove(listboxAutoScales.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Discards the typed value and hides the entry controls; the list itself is not changed.
        /// </summary>
        private void buttonAddCancel_Click(object sender, EventArgs e) // Add Cancel [Click]
        {
            entryAddScale.Visible = false;
            entryAddScale.Text = "";
            buttonAddCancel.Visible = false;
            buttonAddOk.Visible = false;
        }

        /// <summary>
        /// TryParse rejects text that is not a number, and the next check rejects zero and
        /// negatives, so the untouched "0.0" prefill fails the second check.
        /// </summary>
        private void buttonAddOk_Click(object sender, EventArgs e) // Add Ok [Clicked]
        {
            double pScale = 0;
            if (!Double.TryParse(entryAddScale.Text, out pScale))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0092"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (pScale <= 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0093"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Contains compares the boxed double values, so "100" and "100.0" count as the same
            // scale. On a duplicate the method returns with the entry controls still visible.
            if (listboxAutoScales.Items.Contains(Convert.ToDouble(entryAddScale.Text)))
                return;
            
            listboxAutoScales.Items.Add(Convert.ToDouble(entryAddScale.Text));
            // Keeps the list in ascending order after the new value is appended at the end.
            SortScales();
            entryAddScale.Visible = false;
            entryAddScale.Text = "";
            buttonAddCancel.Visible = false;
            buttonAddOk.Visible = false;
        }

        private void buttonAddScale_Click(object sender, EventArgs e) // Add Scale [Click]
        {
            entryAddScale.Visible = true;
            // Prefills a value that the positive-value check rejects, so the user must type a real
            // scale.
            entryAddScale.Text = "0.0";
            buttonAddCancel.Visible = true;
            buttonAddOk.Visible = true;

        }

        /// <summary>
        /// The Remove button is usable only while something is selected; the designer starts it
        /// disabled.
        /// </summary>
        private void listboxAutoScales_SelectedIndexChanged(object sender, EventArgs e) // Auto Scales ListBox [Selected Index Changed]
        {
            if (listboxAutoScales.SelectedItems.Count > 0)
            {
                buttonRemoveScale.Enabled = true;
            }
            else
            {
                buttonRemoveScale.Enabled = false;
            }

        }

        private void buttonGenerateScales_Click(object sender, EventArgs e) // Generate Scales [Click]
        {
            double firstscale = 0, interval = 0, lastscale = 0;
            try
            {
                firstscale = Convert.ToDouble(entryFirstScale.Text);
                if (firstscale <= 0)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0094"], LabelFirstScale.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                interval = Convert.ToDouble(entryInterval.Text);
                if (interval <= 0)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0094"], LabelInterval.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                lastscale = Convert.ToDouble(entryLastScale.Text);
                if (lastscale <= 0)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0094"], LabelLastScale.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch
            {
                BELMETOMessageBox.Show(Program.Language["MB_0095"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Requires room for at least one step past the first scale before the last. With first
            // 100 and interval 50, a last scale of 150 is rejected while 151 passes.
            if (lastscale <= firstscale + interval)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0096"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            List<double> pScales = new List<double>();
            // Count of grid steps that lie below the last scale. Example: 100, 50, 300
            // gives 4 and yields 100, 150, 200, 250, then 300; 100, 70, 300 gives 3 and yields
            // 100, 170, 240, then 300.
            int itemCount = (int)Math.Ceiling((lastscale - firstscale) / interval);
            // Adds first + i*interval for each i below itemCount. Because of the ceiling, every
            // one of these values lies below the last scale.
            for (int i = 0; i < itemCount; i++)
            {
                pScales.Add(firstscale + (i * interval));
            }
            // The last scale is always appended, even when it does not fall on the interval grid.
            pScales.Add(lastscale);
            // Generated values replace the current list rather than being merged into it.
            listboxAutoScales.Items.Clear();
            foreach (double pScale in pScales)
            {
                listboxAutoScales.Items.Add(pScale);
            }
        }

        /// <summary>
        /// Reads every item back as a double, sorts ascending and rebuilds the list box. Only
        /// doubles are added anywhere in this form, so the conversion here has numbers to work on.
        /// </summary>
        private void SortScales()
        {
            List<double> pScales = new List<double>();
            foreach (Object pObject in listboxAutoScales.Items)
            {
                pScales.Add(Convert.ToDouble(pObject));
            }

            pScales.Sort();
            listboxAutoScales.Items.Clear();
            foreach (double pScale in pScales)
            {
                listboxAutoScales.Items.Add(pScale);
            }
            pScales.Clear();
            pScales = null;
        }
        #endregion


        #region Forms Generated Code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box and group box colors are bound to Properties.Settings.Default with
        /// OnPropertyChanged, so changing those settings recolors the open dialog. The OK and
        /// Cancel buttons are also AcceptButton and CancelButton, so Enter and Escape trigger their
        /// click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelFirstScale = new Label();
            this.entryFirstScale = new TextBox();
            this.LabelInterval = new Label();
            this.entryInterval = new TextBox();
            this.LabelLastScale = new Label();
            this.entryLastScale = new TextBox();
            this.panel1 = new GroupBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.buttonGenerateScales = new Controls.BELMETOButton();
            this.panel2 = new GroupBox();
            this.buttonAddCancel = new Controls.BELMETOButton();
            this.buttonAddOk = new Controls.BELMETOButton();
            this.entryAddScale = new TextBox();
            this.buttonDefaultScales = new Controls.BELMETOButton();
            this.buttonRemoveScale = new Controls.BELMETOButton();
            this.buttonAddScale = new Controls.BELMETOButton();
            this.listboxAutoScales = new Controls.BELMETOListBox();
            this.buttonOk = new Controls.BELMETOButton();
            this.buttonCancel = new Controls.BELMETOButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelFirstScale
            // 
            this.LabelFirstScale.AutoSize = true;
            this.LabelFirstScale.Location = new Point(15, 20);
            this.LabelFirstScale.Name = "LabelFirstScale";
            this.LabelFirstScale.Size = new Size(57, 13);
            this.LabelFirstScale.TabIndex = 0;
            this.LabelFirstScale.Text = "First scale:";
            // 
            // entryFirstScale
            // 
            this.entryFirstScale.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryFirstScale.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryFirstScale.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryFirstScale.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.entryFirstScale.Location = new Point(110, 17);
            this.entryFirstScale.Name = "entryFirstScale";
            this.entryFirstScale.Size = new Size(100, 20);
            this.entryFirstScale.TabIndex = 1;
            // 
            // LabelInterval
            // 
            this.LabelInterval.AutoSize = true;
            this.LabelInterval.Location = new Point(15, 50);
            this.LabelInterval.Name = "LabelInterval";
            this.LabelInterval.Size = new Size(45, 13);
            this.LabelInterval.TabIndex = 2;
            this.LabelInterval.Text = "Interval:";
            // 
            // entryInterval
            // 
            this.entryInterval.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryInterval.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryInterval.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryInterval.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.entryInterval.Location = new Point(110, 47);
            this.entryInterval.Name = "entryInterval";
            this.entryInterval.Size = new Size(100, 20);
            this.entryInterval.TabIndex = 3;
            // 
            // LabelLastScale
            // 
            this.LabelLastScale.AutoSize = true;
            this.LabelLastScale.Location = new Point(15, 80);
            this.LabelLastScale.Name = "LabelLastScale";
            this.LabelLastScale.Size = new Size(63, 13);
            this.LabelLastScale.TabIndex = 4;
            this.LabelLastScale.Text = "Last Scale: ";
            // 
            // entryLastScale
            // 
            this.entryLastScale.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryLastScale.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLastScale.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLastScale.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.entryLastScale.Location = new Point(110, 77);
            this.entryLastScale.Name = "entryLastScale";
            this.entryLastScale.Size = new Size(100, 20);
            this.entryLastScale.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.buttonGenerateScales);
            this.panel1.Controls.Add(this.LabelLastScale);
            this.panel1.Controls.Add(this.entryLastScale);
            this.panel1.Controls.Add(this.LabelFirstScale);
            this.panel1.Controls.Add(this.entryInterval);
            this.panel1.Controls.Add(this.LabelInterval);
            this.panel1.Controls.Add(this.entryFirstScale);
            this.panel1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.panel1.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.panel1.Location = new Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(252, 138);
            this.panel1.TabIndex = 6;
            this.panel1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(95, 20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(16, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "1:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(95, 80);
            this.label1.Name = "label1";
            this.label1.Size = new Size(16, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "1:";
            // 
            // buttonGenerateScales
            // 
            this.buttonGenerateScales.BackColor = Color.WhiteSmoke;
            this.buttonGenerateScales.FlatStyle = FlatStyle.Popup;
            this.buttonGenerateScales.Location = new Point(135, 103);
            this.buttonGenerateScales.Name = "buttonGenerateScales";
            this.buttonGenerateScales.Size = new Size(75, 23);
            this.buttonGenerateScales.TabIndex = 6;
            this.buttonGenerateScales.Text = "Generate";
            this.buttonGenerateScales.UseVisualStyleBackColor = false;
            this.buttonGenerateScales.Click += new EventHandler(this.buttonGenerateScales_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonAddCancel);
            this.panel2.Controls.Add(this.buttonAddOk);
            this.panel2.Controls.Add(this.entryAddScale);
            this.panel2.Controls.Add(this.buttonDefaultScales);
            this.panel2.Controls.Add(this.buttonRemoveScale);
            this.panel2.Controls.Add(this.buttonAddScale);
            this.panel2.Controls.Add(this.listboxAutoScales);
            this.panel2.Location = new Point(12, 156);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(252, 195);
            this.panel2.TabIndex = 7;
            this.panel2.TabStop = false;
            // 
            // buttonAddCancel
            // 
            this.buttonAddCancel.BackColor = Color.WhiteSmoke;
            this.buttonAddCancel.FlatStyle = FlatStyle.Popup;
            this.buttonAddCancel.Location = new Point(188, 75);
            this.buttonAddCancel.Name = "buttonAddCancel";
            this.buttonAddCancel.Size = new Size(50, 24);
            this.buttonAddCancel.TabIndex = 6;
            this.buttonAddCancel.Text = "Cancel";
            this.buttonAddCancel.UseVisualStyleBackColor = false;
            this.buttonAddCancel.Visible = false;
            this.buttonAddCancel.Click += new EventHandler(this.buttonAddCancel_Click);
            // 
            // buttonAddOk
            // 
            this.buttonAddOk.BackColor = Color.WhiteSmoke;
            this.buttonAddOk.FlatStyle = FlatStyle.Popup;
            this.buttonAddOk.Location = new Point(128, 75);
            this.buttonAddOk.Name = "buttonAddOk";
            this.buttonAddOk.Size = new Size(50, 24);
            this.buttonAddOk.TabIndex = 5;
            this.buttonAddOk.Text = "OK";
            this.buttonAddOk.UseVisualStyleBackColor = false;
            this.buttonAddOk.Visible = false;
            this.buttonAddOk.Click += new EventHandler(this.buttonAddOk_Click);
            // 
            // entryAddScale
            // 
            this.entryAddScale.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryAddScale.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryAddScale.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryAddScale.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.entryAddScale.Location = new Point(128, 49);
            this.entryAddScale.Name = "entryAddScale";
            this.entryAddScale.Size = new Size(110, 20);
            this.entryAddScale.TabIndex = 4;
            this.entryAddScale.Visible = false;
            // 
            // buttonDefaultScales
            // 
            this.buttonDefaultScales.BackColor = Color.WhiteSmoke;
            this.buttonDefaultScales.FlatStyle = FlatStyle.Popup;
            this.buttonDefaultScales.Location = new Point(130, 156);
            this.buttonDefaultScales.Name = "buttonDefaultScales";
            this.buttonDefaultScales.Size = new Size(107, 23);
            this.buttonDefaultScales.TabIndex = 3;
            this.buttonDefaultScales.Text = "Default Scales";
            this.buttonDefaultScales.UseVisualStyleBackColor = false;
            this.buttonDefaultScales.Click += new EventHandler(this.buttonDefaultScales_Click);
            // 
            // buttonRemoveScale
            // 
            this.buttonRemoveScale.BackColor = Color.WhiteSmoke;
            this.buttonRemoveScale.Enabled = false;
            this.buttonRemoveScale.FlatStyle = FlatStyle.Popup;
            this.buttonRemoveScale.Location = new Point(130, 127);
            this.buttonRemoveScale.Name = "buttonRemoveScale";
            this.buttonRemoveScale.Size = new Size(108, 23);
            this.buttonRemoveScale.TabIndex = 2;
            this.buttonRemoveScale.Text = "Remove Scale";
            this.buttonRemoveScale.UseVisualStyleBackColor = false;
            this.buttonRemoveScale.Click += new EventHandler(this.buttonRemoveScale_Click);
            // 
            // buttonAddScale
            // 
            this.buttonAddScale.BackColor = Color.WhiteSmoke;
            this.buttonAddScale.FlatStyle = FlatStyle.Popup;
            this.buttonAddScale.Location = new Point(128, 19);
            this.buttonAddScale.Name = "buttonAddScale";
            this.buttonAddScale.Size = new Size(110, 24);
            this.buttonAddScale.TabIndex = 1;
            this.buttonAddScale.Text = "Add Scale";
            this.buttonAddScale.UseVisualStyleBackColor = false;
            this.buttonAddScale.Click += new EventHandler(this.buttonAddScale_Click);
            // 
            // listboxAutoScales
            // 
            this.listboxAutoScales.BackColor = Color.FromArgb(211, 211, 211);
            this.listboxAutoScales.DrawMode = DrawMode.OwnerDrawVariable;
            this.listboxAutoScales.FormattingEnabled = true;
            this.listboxAutoScales.ItemHeight = 22;
            this.listboxAutoScales.Location = new Point(12, 19);
            this.listboxAutoScales.Name = "listboxAutoScales";
            this.listboxAutoScales.SelectionMode = SelectionMode.MultiExtended;
            this.listboxAutoScales.Size = new Size(112, 160);
            this.listboxAutoScales.TabIndex = 0;
            this.listboxAutoScales.SelectedIndexChanged += new EventHandler(this.listboxAutoScales_SelectedIndexChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = Color.WhiteSmoke;
            this.buttonOk.Cursor = Cursors.Default;
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.FlatStyle = FlatStyle.Popup;
            this.buttonOk.Location = new Point(61, 357);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 24);
            this.buttonOk.TabIndex = 8;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = Color.WhiteSmoke;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.Location = new Point(142, 357);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 24);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // SetAutoScales
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(277, 393);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetAutoScales";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Set Auto Scales";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
