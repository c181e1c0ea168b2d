/*
 * Shows a dialog that asks for a layer name and one of three sort orders for a long-section
 * export. The chosen values are left in public properties for the caller to read after the form
 * closes. The constructor builds the controls, replaces their designer captions with translated
 * text and pre-fills the name box. OK and Cancel are also the form's accept and cancel buttons, so
 * Enter and Escape follow the same paths.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models;
using System.Drawing;

namespace BELRORO.Forms
{
    public class ExportLongSection : Form
    {
        System.ComponentModel.IContainer components;
        RadioButton radioHeight;
        RadioButton radioChainage;
        RadioButton radioRadially;
        Label labelSortBy;
        TextBox entryLayerName;
        Label labelLayerName;
        Controls.BELMETOButton buttonOk;
        Controls.BELMETOButton buttonCancel;
        GroupBox groupLayer;

        public string LayerName { get; set; }
        public LongSectionSort SortOption { get; set; }
        public bool Cancelled { get; set; } = false;

        public ExportLongSection(string layerName = "")
        {
            // InitializeComponent must run first, because SetupText and the pre-fill write to
            // controls it creates.
            InitializeComponent();
            this.ControlBox = false;
            SetupText();
            this.entryLayerName.Text = layerName;
        }

        void SetupText()
        {
            Text = Program.Language["EL_0001"];
            labelLayerName.Text = Program.Language["EL_0002"] + ":";
            labelSortBy.Text = Program.Language["EL_0003"] + ":";
            radioRadially.Text = Program.Language["EL_0004"];
            radioChainage.Text = Program.Language["CO_CHAINAGE"];
            radioHeight.Text = Program.Language["EL_0005"];
            buttonOk.Text = Program.Language["MW_0008"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Cancelled = false;
            // Only an exact empty string falls back to "Layer1"; a name made of spaces is kept as
            // typed.
            if (this.entryLayerName.Text == "")
            {
                this.LayerName = "Layer1";
            }
            else
            {
                this.LayerName = this.entryLayerName.Text;
            }

            // The three radio buttons share one group box, so at most one is checked, and chainage
            // starts checked; if none were checked, SortOption would keep its earlier value.
            if (this.radioChainage.Checked)
            {
                this.SortOption = LongSectionSort.CHAINAGE;
            }
            else if (this.radioHeight.Checked)
            {
                this.SortOption = LongSectionSort.HEIGHT;
            }
            else if (this.radioRadially.Checked)
            {
                this.SortOption = LongSectionSort.RADIALLY;
            }

            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Escape also lands here, because buttonCancel is the form's CancelButton.
            this.Cancelled = true;
            this.Close();
        }

        #region "Boiler Plate Code"

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.radioHeight = new RadioButton();
            this.radioChainage = new RadioButton();
            this.radioRadially = new RadioButton();
            this.labelSortBy = new Label();
            this.entryLayerName = new TextBox();
            this.labelLayerName = new Label();
            this.buttonOk = new Controls.BELMETOButton();
            this.buttonCancel = new Controls.BELMETOButton();
            this.groupLayer = new GroupBox();
            this.groupLayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioHeight
            // 
            this.radioHeight.AutoSize = true;
            this.radioHeight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioHeight.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.radioHeight.Location = new System.Drawing.Point(30, 121);
            this.radioHeight.Name = "radioHeight";
            this.radioHeight.Size = new System.Drawing.Size(56, 17);
            this.radioHeight.TabIndex = 5;
            this.radioHeight.Text = "Height";
            this.radioHeight.UseVisualStyleBackColor = true;
            // 
            // radioChainage
            // 
            this.radioChainage.AutoSize = true;
            this.radioChainage.Checked = true;
            this.radioChainage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioChainage.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.radioChainage.Location = new System.Drawing.Point(30, 101);
            this.radioChainage.Name = "radioChainage";
            this.radioChainage.Size = new System.Drawing.Size(70, 17);
            this.radioChainage.TabIndex = 4;
            this.radioChainage.TabStop = true;
            this.radioChainage.Text = "Chainage";
            this.radioChainage.UseVisualStyleBackColor = true;
            // 
            // radioRadially
            // 
            this.radioRadially.AutoSize = true;
            this.radioRadially.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioRadially.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.radioRadially.Location = new System.Drawing.Point(30, 81);
            this.radioRadially.Name = "radioRadially";
            this.radioRadially.Size = new System.Drawing.Size(62, 17);
            this.radioRadially.TabIndex = 3;
            this.radioRadially.Text = "Radially";
            this.radioRadially.UseVisualStyleBackColor = true;
            // 
            // labelSortBy
            // 
            this.labelSortBy.AutoSize = true;
            this.labelSortBy.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelSortBy.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.labelSortBy.Location = new System.Drawing.Point(15, 66);
            this.labelSortBy.Name = "labelSortBy";
            this.labelSortBy.Size = new System.Drawing.Size(44, 13);
            this.labelSortBy.TabIndex = 2;
            this.labelSortBy.Text = "Sort By:";
            // 
            // entryLayerName
            // 
            this.entryLayerName.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entryLayerName.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLayerName.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLayerName.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.entryLayerName.Location = new System.Drawing.Point(15, 36);
            this.entryLayerName.Name = "entryLayerName";
            this.entryLayerName.Size = new System.Drawing.Size(180, 20);
            this.entryLayerName.TabIndex = 1;
            // 
            // labelLayerName
            // 
            this.labelLayerName.AutoSize = true;
            this.labelLayerName.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelLayerName.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
            this.labelLayerName.Location = new System.Drawing.Point(15, 20);
            this.labelLayerName.Name = "labelLayerName";
            this.labelLayerName.Size = new System.Drawing.Size(67, 13);
            this.labelLayerName.TabIndex = 0;
            this.labelLayerName.Text = "Layer Name:";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(66, 180);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Export";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += buttonOk_Click;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(147, 180);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += buttonCancel_Click;
            // 
            // groupLayer
            // 
            this.groupLayer.Controls.Add(this.labelLayerName);
            this.groupLayer.Controls.Add(this.radioHeight);
            this.groupLayer.Controls.Add(this.entryLayerName);
            this.groupLayer.Controls.Add(this.labelSortBy);
            this.groupLayer.Controls.Add(this.radioChainage);
            this.groupLayer.Controls.Add(this.radioRadially);
            this.groupLayer.Location = new System.Drawing.Point(12, 12);
            this.groupLayer.Name = "groupLayer";
            this.groupLayer.Size = new System.Drawing.Size(210, 149);
            this.groupLayer.TabIndex = 6;
            this.groupLayer.TabStop = false;
            // 
            // ExportLongSection
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(234, 217);
            this.Controls.Add(this.groupLayer);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportLongSection";
            this.ShowIcon = false;
            this.Text = "Export Settings";
            this.groupLayer.ResumeLayout(false);
            this.groupLayer.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
