namespace BELRORO.Forms
{
  partial class LongSectionReport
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

    private void InitializeComponent()
    {
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.tableDY = new System.Windows.Forms.TableLayoutPanel();
      this.LabelDY = new System.Windows.Forms.Label();
      this.panelDY = new System.Windows.Forms.Panel();
      this.tableDX = new System.Windows.Forms.TableLayoutPanel();
      this.LabelDX = new System.Windows.Forms.Label();
      this.panelDX = new System.Windows.Forms.Panel();
      this.buttonOK = new BELRORO.Controls.BELMETOButton();
      this.buttonCancel = new BELRORO.Controls.BELMETOButton();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.somthingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.somthingElseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      this.tableDY.SuspendLayout();
      this.tableDX.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(0, 24);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
      this.splitContainer1.Panel1MinSize = 200;
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.buttonOK);
      this.splitContainer1.Panel2.Controls.Add(this.buttonCancel);
      this.splitContainer1.Panel2MinSize = 50;
      this.splitContainer1.Size = new System.Drawing.Size(784, 437);
      this.splitContainer1.SplitterDistance = 250;
      this.splitContainer1.TabIndex = 1;
      // 
      // splitContainer2
      // 
      this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer2.Location = new System.Drawing.Point(0, 0);
      this.splitContainer2.Name = "splitContainer2";
      this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer2.Panel1
      // 
      this.splitContainer2.Panel1.Controls.Add(this.tableDY);
      // 
      // splitContainer2.Panel2
      // 
      this.splitContainer2.Panel2.Controls.Add(this.tableDX);
      this.splitContainer2.Size = new System.Drawing.Size(784, 250);
      this.splitContainer2.SplitterDistance = 125;
      this.splitContainer2.TabIndex = 0;
      // 
      // tableDY
      // 
      this.tableDY.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tableDY.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
      this.tableDY.ColumnCount = 2;
      this.tableDY.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableDY.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableDY.Controls.Add(this.LabelDY, 0, 0);
      this.tableDY.Controls.Add(this.panelDY, 1, 0);
      this.tableDY.Location = new System.Drawing.Point(9, 0);
      this.tableDY.Margin = new System.Windows.Forms.Padding(0);
      this.tableDY.Name = "tableDY";
      this.tableDY.RowCount = 1;
      this.tableDY.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableDY.Size = new System.Drawing.Size(766, 125);
      this.tableDY.TabIndex = 0;
      // 
      // LabelDY
      // 
      this.LabelDY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelDY.AutoSize = true;
      this.LabelDY.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.LabelDY.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
      this.LabelDY.Location = new System.Drawing.Point(4, 56);
      this.LabelDY.Name = "LabelDY";
      this.LabelDY.Size = new System.Drawing.Size(21, 13);
      this.LabelDY.TabIndex = 0;
      this.LabelDY.Text = "dy:";
      this.LabelDY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // panelDY
      // 
      this.panelDY.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelDY.BackColor = System.Drawing.Color.DimGray;
      this.panelDY.Location = new System.Drawing.Point(29, 1);
      this.panelDY.Margin = new System.Windows.Forms.Padding(0);
      this.panelDY.Name = "panelDY";
      this.panelDY.Size = new System.Drawing.Size(736, 123);
      this.panelDY.TabIndex = 1;
      this.panelDY.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDY_Paint);
      this.panelDY.Resize += new System.EventHandler(this.panelDY_Resize);
      // 
      // tableDX
      // 
      this.tableDX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tableDX.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
      this.tableDX.ColumnCount = 2;
      this.tableDX.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableDX.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableDX.Controls.Add(this.LabelDX, 0, 0);
      this.tableDX.Controls.Add(this.panelDX, 1, 0);
      this.tableDX.Location = new System.Drawing.Point(9, 0);
      this.tableDX.Name = "tableDX";
      this.tableDX.RowCount = 1;
      this.tableDX.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableDX.Size = new System.Drawing.Size(766, 121);
      this.tableDX.TabIndex = 0;
      // 
      // LabelDX
      // 
      this.LabelDX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelDX.AutoSize = true;
      this.LabelDX.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.LabelDX.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
      this.LabelDX.Location = new System.Drawing.Point(4, 54);
      this.LabelDX.Name = "LabelDX";
      this.LabelDX.Size = new System.Drawing.Size(21, 13);
      this.LabelDX.TabIndex = 0;
      this.LabelDX.Text = "dx:";
      this.LabelDX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // panelDX
      // 
      this.panelDX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelDX.BackColor = System.Drawing.Color.DimGray;
      this.panelDX.Location = new System.Drawing.Point(29, 1);
      this.panelDX.Margin = new System.Windows.Forms.Padding(0);
      this.panelDX.Name = "panelDX";
      this.panelDX.Size = new System.Drawing.Size(736, 119);
      this.panelDX.TabIndex = 1;
      this.panelDX.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDX_Paint);
      this.panelDX.Resize += new System.EventHandler(this.panelDX_Resize);
      // 
      // buttonOK
      // 
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOK.Location = new System.Drawing.Point(618, 148);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.Location = new System.Drawing.Point(699, 148);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 0;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // menuStrip1
      // 
      this.menuStrip1.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
      this.menuStrip1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.menuStrip1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.menuStrip1.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.somthingToolStripMenuItem,
            this.somthingElseToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(784, 24);
      this.menuStrip1.TabIndex = 2;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // somthingToolStripMenuItem
      // 
      this.somthingToolStripMenuItem.Name = "somthingToolStripMenuItem";
      this.somthingToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
      this.somthingToolStripMenuItem.Text = "Somthing";
      // 
      // somthingElseToolStripMenuItem
      // 
      this.somthingElseToolStripMenuItem.Name = "somthingElseToolStripMenuItem";
      this.somthingElseToolStripMenuItem.Size = new System.Drawing.Size(91, 20);
      this.somthingElseToolStripMenuItem.Text = "SomthingElse";
      // 
      // LongSectionReport
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
      this.ClientSize = new System.Drawing.Size(784, 461);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.menuStrip1);
      this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "LongSectionReport";
      this.Text = "LongSectionReport";
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.splitContainer2.Panel1.ResumeLayout(false);
      this.splitContainer2.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
      this.splitContainer2.ResumeLayout(false);
      this.tableDY.ResumeLayout(false);
      this.tableDY.PerformLayout();
      this.tableDX.ResumeLayout(false);
      this.tableDX.PerformLayout();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private System.Windows.Forms.TableLayoutPanel tableDY;
    private System.Windows.Forms.Label LabelDY;
    private System.Windows.Forms.Panel panelDY;
    private System.Windows.Forms.TableLayoutPanel tableDX;
    private System.Windows.Forms.Label LabelDX;
    private System.Windows.Forms.Panel panelDX;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem somthingToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem somthingElseToolStripMenuItem;
    private BELRORO.Controls.BELMETOButton buttonOK;
    private BELRORO.Controls.BELMETOButton buttonCancel;
  }
}
