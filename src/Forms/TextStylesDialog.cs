/*
 * Lets the user pick a font for each text style in a dictionary keyed by the fixed names "String",
 * "Scale", "Data", "Title Block" and "File". The list shows localized labels, and GetNameFromItem
 * turns the selected label back into its key, so both directions rely on the same five label
 * fields. Selecting an entry fills the summary, the font text and the sample. Change... writes the
 * chosen font straight into the dictionary, and OK and Cancel only set DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BELRORO.Controls;

namespace BELRORO.Forms
{
    public class TextStylesDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private Label LabelStyle;
        private BELMETOListBox listTextTypes;
        private GroupBox groupTitle;
        private BELMETOButton buttonChange;
        private Label labelFontType;
        private Label labelSummary;
        private Label LabelSample;
        private TextBox entrySample;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;
        private FontDialog fontDialog;

        public bool Cancelled { get; set; } = true;
        /// <summary>
        /// The second constructor replaces this with the caller's dictionary, so each change made
        /// in the dialog lands in the caller's object at once, whether the dialog later ends with
        /// OK or Cancel.
        /// </summary>
        public Dictionary<string, Font> TextStyles = new Dictionary<string, Font>();

        /// <summary>
        /// These labels are read once when the form is built, and SetupComponents and
        /// GetNameFromItem both compare against them, so both see identical strings. If two labels
        /// were equal, GetNameFromItem would return the first matching key.
        /// </summary>
        private string stringText = Program.Language["MW_0043"];
        private string scaleText = Program.Language["SR_0025"];
        private string dataText = Program.Language["PC_0003"];
        private string titleBlockText = Program.Language["SR_0026"];
        private string fileText = Program.Language["MN_FILE"];

        /// <summary>
        /// TextStyles stays empty and SetupComponents is not called, so the list has no entries to
        /// edit.
        /// </summary>
        public TextStylesDialog()
        {
            InitializeComponent();
            SetupText();
        }

        public TextStylesDialog(Dictionary<string, Font> textStyles)
        {
            InitializeComponent();
            SetupText();

            TextStyles = textStyles;
            SetupComponents();
        }

        private void SetupText()
        {
            Text = Program.Language["TS_0001"];

            LabelStyle.Text = Program.Language["TS_0002"] + ":";
            LabelSample.Text = Program.Language["TS_0007"] + ":";

            buttonChange.Text = Program.Language["MB_CHANGE"];
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        private void SetupComponents()
        {
            listTextTypes.Items.Clear();
            // Keys other than the five known names add no entry, and list order follows the
            // dictionary's key order.
            foreach (string key in TextStyles.Keys)
            {
                switch (key)
                {
                    case "String": listTextTypes.Items.Add(stringText); break;
                    case "Scale": listTextTypes.Items.Add(scaleText); break;
                    case "Data": listTextTypes.Items.Add(dataText); break;
                    case "Title Block": listTextTypes.Items.Add(titleBlockText); break;
                    case "File": listTextTypes.Items.Add(fileText); break;
                }
            }
            // At least one known key is required, because with none Items[0] throws. Selecting the
            // first entry raises SelectedIndexChanged, which fills the labels and the sample.
            listTextTypes.SelectedItem = listTextTypes.Items[0];
        }

        private void buttonChange_Click(object sender, EventArgs e)
        {
            DialogResult result = fontDialog.ShowDialog(this);
            // The designer gives buttonChange a DialogResult of Cancel, which would close the form
            // after the click; resetting it to None keeps the form open.
            DialogResult = DialogResult.None;

            if (result == DialogResult.OK)
            {
                if (listTextTypes.SelectedItem != null)
                {
                    string item = listTextTypes.SelectedItem.ToString();
                    string name = GetNameFromItem(item);

                    // The label and sample below update even when the key is absent, so the
                    // display can show a font that was not stored.
                    if (TextStyles.ContainsKey(name))
                    {
                        TextStyles[name] = fontDialog.Font;
                    }

                    labelFontType.Text = GetTextForFont(fontDialog.Font);
                    entrySample.Font = fontDialog.Font;
                }
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void listTextTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listTextTypes.SelectedItem != null)
            {
                string item = listTextTypes.SelectedItem.ToString();

                string name = GetNameFromItem(item);

                // A label that matches none of the fields maps to "", which fails this check, and
                // the previous display stays as it was.
                if (TextStyles.ContainsKey(name))
                {
                    fontDialog.Font = TextStyles[name];
                    labelSummary.Text = GetSummaryForItem(name);
                    labelFontType.Text = GetTextForFont(TextStyles[name]);
                    entrySample.Font = TextStyles[name];
                    entrySample.ForeColor = GetColorFromItem(name);
                    groupTitle.Text = item + ":";
                }
            }
        }

        private string GetSummaryForItem(string item)
        {
            switch (item)
            {
                case "String": return Program.Language["TS_0003"];
                case "Scale": return Program.Language["TS_0004"];
                case "Data": return Program.Language["TS_0005"];
                case "Title Block": return Program.Language["TS_0006"];
                case "File": return "";
                default: return "";
            }
        }

        /// <summary>
        /// The colour is rebuilt from R, G and B alone, so alpha is always 255. "File" and unknown
        /// keys fall back to opaque black.
        /// </summary>
        private Color GetColorFromItem(string item)
        {
            switch (item)
            {
                case "String": return Color.FromArgb(ApplicationSettings.Report.StringFont.Color.R,
                    ApplicationSettings.Report.StringFont.Color.G, ApplicationSettings.Report.StringFont.Color.B);
                case "Scale": return Color.FromArgb(ApplicationSettings.Report.ScaleFont.Color.R,
                    ApplicationSettings.Report.ScaleFont.Color.G, ApplicationSettings.Report.ScaleFont.Color.B);
                case "Data": return Color.FromArgb(ApplicationSettings.Report.DataFont.Color.R,
                    ApplicationSettings.Report.DataFont.Color.G, ApplicationSettings.Report.DataFont.Color.B);
                case "Title Block": return Color.FromArgb(ApplicationSettings.Report.TitleBlockFont.Color.R,
                    ApplicationSettings.Report.TitleBlockFont.Color.G, ApplicationSettings.Report.TitleBlockFont.Color.B);
                default: return Color.FromArgb(0, 0, 0);
            }
        }

        /// <summary>
        /// For a 10-point Arial font this gives "Arial  (10 pt)", with two spaces before the
        /// bracket.
        /// </summary>
        private string GetTextForFont(Font font)
        {
            return font.Name + "  (" + font.SizeInPoints.ToString() + " pt)";
        }

        /// <summary>
        /// This reverses the label mapping used in SetupComponents, and text that matches none of
        /// the five labels gives "".
        /// </summary>
        private string GetNameFromItem(string item)
        {
            if (item == stringText) return "String";
            else if (item == scaleText) return "Scale";
            else if (item == dataText) return "Data";
            else if (item == titleBlockText) return "Title Block";
            else if (item == fileText) return "File";

            return "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The data bindings keep the colours of the form, the group box and the sample in step
        /// with the application's colour settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelStyle = new Label();
            this.listTextTypes = new BELMETOListBox();
            this.groupTitle = new GroupBox();
            this.buttonChange = new BELMETOButton();
            this.labelFontType = new Label();
            this.labelSummary = new Label();
            this.LabelSample = new Label();
            this.entrySample = new TextBox();
            this.buttonOk = new BELMETOButton();
            this.buttonCancel = new BELMETOButton();
            this.fontDialog = new FontDialog();
            this.groupTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelStyle
            // 
            this.LabelStyle.AutoSize = true;
            this.LabelStyle.Location = new Point(12, 9);
            this.LabelStyle.Name = "LabelStyle";
            this.LabelStyle.Size = new Size(33, 13);
            this.LabelStyle.TabIndex = 0;
            this.LabelStyle.Text = "Style:";
            // 
            // listTextTypes
            // 
            this.listTextTypes.BackColor = Color.FromArgb(211, 211, 211);
            this.listTextTypes.DrawMode = DrawMode.OwnerDrawVariable;
            this.listTextTypes.FormattingEnabled = true;
            this.listTextTypes.ItemHeight = 22;
            this.listTextTypes.Location = new Point(15, 25);
            this.listTextTypes.Name = "listTextTypes";
            this.listTextTypes.ScrollAlwaysVisible = true;
            this.listTextTypes.Size = new Size(91, 108);
            this.listTextTypes.TabIndex = 1;
            this.listTextTypes.SelectedIndexChanged += new EventHandler(this.listTextTypes_SelectedIndexChanged);
            // 
            // groupTitle
            // 
            this.groupTitle.Controls.Add(this.buttonChange);
            this.groupTitle.Controls.Add(this.labelFontType);
            this.groupTitle.Controls.Add(this.labelSummary);
            this.groupTitle.DataBindings.Add(new Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.groupTitle.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.groupTitle.Location = new Point(112, 25);
            this.groupTitle.Name = "groupTitle";
            this.groupTitle.Size = new Size(260, 108);
            this.groupTitle.TabIndex = 2;
            this.groupTitle.TabStop = false;
            this.groupTitle.Text = "Title";
            // 
            // buttonChange
            // 
            this.buttonChange.BackColor = Color.WhiteSmoke;
            this.buttonChange.DialogResult = DialogResult.Cancel;
            this.buttonChange.FlatStyle = FlatStyle.Popup;
            this.buttonChange.Location = new Point(179, 79);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new Size(75, 23);
            this.buttonChange.TabIndex = 2;
            this.buttonChange.Text = "Change...";
            this.buttonChange.UseVisualStyleBackColor = false;
            this.buttonChange.Click += new EventHandler(this.buttonChange_Click);
            // 
            // labelFontType
            // 
            this.labelFontType.AutoSize = true;
            this.labelFontType.Location = new Point(10, 50);
            this.labelFontType.Margin = new Padding(0);
            this.labelFontType.Name = "labelFontType";
            this.labelFontType.Size = new Size(88, 13);
            this.labelFontType.TabIndex = 1;
            this.labelFontType.Text = "Arial Narrow (8pt)";
            // 
            // labelSummary
            // 
            this.labelSummary.AutoSize = true;
            this.labelSummary.Location = new Point(10, 25);
            this.labelSummary.Margin = new Padding(0);
            this.labelSummary.Name = "labelSummary";
            this.labelSummary.Size = new Size(142, 13);
            this.labelSummary.TabIndex = 0;
            this.labelSummary.Text = "Used for titles of reports, etc.";
            // 
            // LabelSample
            // 
            this.LabelSample.AutoSize = true;
            this.LabelSample.Location = new Point(12, 136);
            this.LabelSample.Name = "LabelSample";
            this.LabelSample.Size = new Size(45, 13);
            this.LabelSample.TabIndex = 3;
            this.LabelSample.Text = "Sample:";
            // 
            // entrySample
            // 
            this.entrySample.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.entrySample.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entrySample.DataBindings.Add(new Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entrySample.ForeColor = Color.White;
            this.entrySample.Location = new Point(15, 152);
            this.entrySample.Multiline = true;
            this.entrySample.Name = "entrySample";
            this.entrySample.Size = new Size(357, 44);
            this.entrySample.TabIndex = 4;
            this.entrySample.Text = "BELMETO Survey System";
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = Color.WhiteSmoke;
            this.buttonOk.FlatStyle = FlatStyle.Popup;
            this.buttonOk.Location = new Point(112, 209);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 24);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = Color.WhiteSmoke;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.FlatStyle = FlatStyle.Popup;
            this.buttonCancel.Location = new Point(193, 209);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 24);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // TextStylesDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(384, 261);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.entrySample);
            this.Controls.Add(this.LabelSample);
            this.Controls.Add(this.groupTitle);
            this.Controls.Add(this.listTextTypes);
            this.Controls.Add(this.LabelStyle);
            this.DataBindings.Add(new Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.DataBindings.Add(new Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            this.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextStylesDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Text Styles";
            this.groupTitle.ResumeLayout(false);
            this.groupTitle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
