/*
 * Shows a modal prompt for a chainage and an offset along one alignment, and labels it with the
 * name of that alignment's string file. The constructor builds the controls, fills in the
 * localized captions and then the file name. On OK, each entry is parsed, and a blank or all-space
 * entry counts as zero. A value that is not a number, or a chainage outside the horizontal range,
 * shows a warning and leaves the dialog open. Only a valid input stores the public values and sets
 * an OK result, which the caller reads after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO;
using BELMETO.Models;
using System.Diagnostics.SymbolStore;
using System.IO;
using netDxf.Entities;
using System.Security.Principal;
using FarPoint.Win.Spread.CellType;
using Microsoft.VisualBasic;
using FarPoint.Win.Spread;

namespace BELRORO.Forms
{
  public class GoToChainageDialog : Form
  {
    private Alignment alignment;  // Alignment being queried
    /// <summary>
    /// Written only by a successful OK, so after a cancel both fields keep their previous values,
    /// which start at zero.
    /// </summary>
    public double Chainage;  // Returned value for chainage
    public double Offset;  // Retruned value for offset

    private System.ComponentModel.IContainer components = null;
    private BELRORO.Controls.BELMETOButton buttonOk;
    private BELRORO.Controls.BELMETOButton buttonCancel;
    private System.Windows.Forms.Label labelString;
    private System.Windows.Forms.Label labelChainage;
    private System.Windows.Forms.TextBox entryChainage;
    private System.Windows.Forms.Label labelOffset;
    private System.Windows.Forms.TextBox entryOffset;
    private System.Windows.Forms.Label labelStringName;
    private System.Windows.Forms.GroupBox groupBox1;

    public GoToChainageDialog(Alignment alignment)
    {
      InitializeComponent();
      // With no title-bar buttons, the dialog closes through OK, Cancel or the Escape key.
      this.ControlBox = false;
      SetupText();

      this.alignment = alignment;
      // Must run after the alignment field is set, because it reads the alignment's StringFile.
      SetupMenu();  // Fillin in string box
    }

    //===========
    // SetupText
    //===========
    private void SetupText()
    {
      this.Text = Program.Language["GC_0001"];
      labelString.Text = Program.Language["MW_0043"];
      labelChainage.Text = Program.Language["CO_CHAINAGE"];
      labelOffset.Text = Program.Language["CO_OFFSET"];
      buttonOk.Text = Program.Language["MB_OK"];
      buttonCancel.Text = Program.Language["MB_CANCEL"];
    }

    //===========
    // SetupMenu
    //===========
    public void SetupMenu()
    {
      // Fillin Alignment text box
      labelStringName.Text = System.IO.Path.GetFileNameWithoutExtension(this.alignment.StringFile);
    }

    //===========
    // buttonOk_Click
    //===========
    private void buttonOk_Click(object sender, EventArgs e)
    {
      // Get chainage from entryChainage
      double chainage;
      if (!double.TryParse(entryChainage.Text, out chainage))
      {
        // Only spaces are removed, so an empty or all-space entry is treated as zero rather than
        // rejected.
        if (entryChainage.Text.Replace(" ", "") == "")
        {
          chainage = 0;
        }
        else
        {
          BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryChainage.Text),
            Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
      }

      // Get offset from entryOffset
      double offset;
      if (!double.TryParse(entryOffset.Text, out offset))
      {
        if (entryOffset.Text.Replace(" ", "") == "")
        {
          offset = 0;
        }
        else
        {
          BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryOffset.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
      }

      // Check chainage validity
      if (!(chainage <= this.alignment.Horizontal.MaxChainage) || !(chainage >= this.alignment.Horizontal.MinChainage))
      {
        // The negated comparisons also reject NaN. For example, a range of 0 to 500 accepts 500
        // and rejects 500.1. The offset has no range check.
        BELMETOMessageBox.Show(string.Format(Program.Language["MB_0072"], Program.Language["CO_CHAINAGE"]), Program.Language["GC_0001"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      Chainage = chainage;
      Offset = offset;
      // The fields are set first so they hold valid values when a modal caller sees the OK result.
      DialogResult = DialogResult.OK;
    }

    //===========
    // buttonCancel_Click
    //===========
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    //===========
    // GoToChainageDialog_Load
    //===========
    private void GoToChainageDialog_Load(object sender, EventArgs e)
    {
      ActiveControl = entryChainage;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The data bindings keep the colours in step with changes to the TextColor and BackgroundColor
    /// settings.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonOk = new BELRORO.Controls.BELMETOButton();
      this.buttonCancel = new BELRORO.Controls.BELMETOButton();
      this.labelString = new System.Windows.Forms.Label();
      this.labelChainage = new System.Windows.Forms.Label();
      this.entryChainage = new System.Windows.Forms.TextBox();
      this.labelOffset = new System.Windows.Forms.Label();
      this.entryOffset = new System.Windows.Forms.TextBox();
      this.labelStringName = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      //
      // buttonOk
      //
      this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
      this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.buttonOk.Location = new System.Drawing.Point(42, 142);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(75, 24);
      this.buttonOk.TabIndex = 2;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = false;
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      //
      // buttonCancel
      //
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.buttonCancel.Location = new System.Drawing.Point(123, 142);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 24);
      this.buttonCancel.TabIndex = 3;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = false;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      //
      // labelString
      //
      this.labelString.AutoSize = true;
      this.labelString.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.labelString.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.labelString.Location = new System.Drawing.Point(15, 20);
      this.labelString.Name = "labelString";
      this.labelString.Size = new System.Drawing.Size(37, 13);
      this.labelString.TabIndex = 4;
      this.labelString.Text = "String:";
      //
      // labelChainage
      //
      this.labelChainage.AutoSize = true;
      this.labelChainage.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.labelChainage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.labelChainage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.labelChainage.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.labelChainage.Location = new System.Drawing.Point(15, 50);
      this.labelChainage.Name = "labelChainage";
      this.labelChainage.Size = new System.Drawing.Size(55, 13);
      this.labelChainage.TabIndex = 6;
      this.labelChainage.Text = "Chainage:";
      //
      // entryChainage
      //
      this.entryChainage.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.entryChainage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.entryChainage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.entryChainage.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.entryChainage.Location = new System.Drawing.Point(70, 47);
      this.entryChainage.Name = "entryChainage";
      this.entryChainage.Size = new System.Drawing.Size(100, 20);
      this.entryChainage.TabIndex = 0;
      //
      // labelOffset
      //
      this.labelOffset.AutoSize = true;
      this.labelOffset.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.labelOffset.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.labelOffset.Location = new System.Drawing.Point(15, 80);
      this.labelOffset.Name = "labelOffset";
      this.labelOffset.Size = new System.Drawing.Size(38, 13);
      this.labelOffset.TabIndex = 8;
      this.labelOffset.Text = "Offset:";
      //
      // entryOffset
      //
      this.entryOffset.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.entryOffset.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.entryOffset.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.entryOffset.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.entryOffset.Location = new System.Drawing.Point(70, 77);
      this.entryOffset.Name = "entryOffset";
      this.entryOffset.Size = new System.Drawing.Size(100, 20);
      this.entryOffset.TabIndex = 9;
      //
      // labelStringName
      //
      this.labelStringName.AutoSize = true;
      this.labelStringName.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.labelStringName.ForeColor = BELRORO.Properties.Settings.Default.TextColor;
      this.labelStringName.Location = new System.Drawing.Point(70, 20);
      this.labelStringName.Name = "labelStringName";
      this.labelStringName.Size = new System.Drawing.Size(65, 13);
      this.labelStringName.TabIndex = 10;
      this.labelStringName.Text = "String Name";
      //
      // groupBox1
      //
      this.groupBox1.AutoSize = true;
      this.groupBox1.Controls.Add(this.entryChainage);
      this.groupBox1.Controls.Add(this.labelString);
      this.groupBox1.Controls.Add(this.labelStringName);
      this.groupBox1.Controls.Add(this.entryOffset);
      this.groupBox1.Controls.Add(this.labelOffset);
      this.groupBox1.Controls.Add(this.labelChainage);
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(186, 117);
      this.groupBox1.TabIndex = 11;
      this.groupBox1.TabStop = false;
      //
      // GoToChainageDialog
      //
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = BELRORO.Properties.Settings.Default.BackgroundColor;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(209, 178);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOk);
      this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "GoToChainageDialog";
      this.ShowIcon = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Enter Point Along String";
      this.Load += new System.EventHandler(this.GoToChainageDialog_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
