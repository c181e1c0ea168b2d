using BELRORO.Controls;

namespace BELRORO.Forms
{
    partial class AsciiImportDialog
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.labelDelimiter = new System.Windows.Forms.Label();
            this.entrySeperator = new System.Windows.Forms.TextBox();
            this.labelSkipLines = new System.Windows.Forms.Label();
            this.numericSkipLines = new System.Windows.Forms.NumericUpDown();
            this.buttonCancel = new BELRORO.Controls.BELMETOButton();
            this.buttonSetAllFormats = new BELRORO.Controls.BELMETOButton();
            this.gridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ignoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.intensityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.comboSeperator = new BELRORO.Controls.BELMETOComboBox();
            this.labelOtherDelimiter = new System.Windows.Forms.Label();
            this.buttonImport = new BELRORO.Controls.BELMETOButton();
            this.listBoxFiles = new BELRORO.Controls.BELMETOListBox();
            this.buttonSetForExtension = new BELRORO.Controls.BELMETOButton();
            this.groupFormat = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonOffset = new BELRORO.Controls.BELMETOButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSkipLines)).BeginInit();
            this.gridContextMenu.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupFormat.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.BackgroundColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.DataBindings.Add(new System.Windows.Forms.Binding("BackgroundColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.EnableHeadersVisualStyles = false;
            this.dataGridView.GridColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(547, 382);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
            // 
            // labelDelimiter
            // 
            this.labelDelimiter.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelDelimiter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDelimiter.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelDelimiter.Location = new System.Drawing.Point(4, 1);
            this.labelDelimiter.Name = "labelDelimiter";
            this.labelDelimiter.Size = new System.Drawing.Size(79, 27);
            this.labelDelimiter.TabIndex = 2;
            this.labelDelimiter.Text = "Delimiter:";
            this.labelDelimiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // entrySeperator
            // 
            this.entrySeperator.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.entrySeperator.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySeperator.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySeperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entrySeperator.Enabled = false;
            this.entrySeperator.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.entrySeperator.Location = new System.Drawing.Point(90, 32);
            this.entrySeperator.Name = "entrySeperator";
            this.entrySeperator.Size = new System.Drawing.Size(106, 20);
            this.entrySeperator.TabIndex = 4;
            this.entrySeperator.TextChanged += new System.EventHandler(this.entrySeperator_TextChanged);
            // 
            // labelSkipLines
            // 
            this.labelSkipLines.AutoSize = true;
            this.labelSkipLines.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelSkipLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSkipLines.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelSkipLines.Location = new System.Drawing.Point(4, 56);
            this.labelSkipLines.Name = "labelSkipLines";
            this.labelSkipLines.Size = new System.Drawing.Size(79, 26);
            this.labelSkipLines.TabIndex = 7;
            this.labelSkipLines.Text = "Skip Lines:";
            this.labelSkipLines.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericSkipLines
            // 
            this.numericSkipLines.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.numericSkipLines.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericSkipLines.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericSkipLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericSkipLines.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.numericSkipLines.Location = new System.Drawing.Point(90, 59);
            this.numericSkipLines.Name = "numericSkipLines";
            this.numericSkipLines.Size = new System.Drawing.Size(106, 20);
            this.numericSkipLines.TabIndex = 8;
            this.numericSkipLines.ValueChanged += new System.EventHandler(this.numericSkipLines_ValueChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(674, 425);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 24);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSetAllFormats
            // 
            this.buttonSetAllFormats.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSetAllFormats.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonSetAllFormats.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSetAllFormats.Location = new System.Drawing.Point(559, 288);
            this.buttonSetAllFormats.Name = "buttonSetAllFormats";
            this.buttonSetAllFormats.Size = new System.Drawing.Size(200, 24);
            this.buttonSetAllFormats.TabIndex = 11;
            this.buttonSetAllFormats.Text = "Copy Format For All Files";
            this.buttonSetAllFormats.UseVisualStyleBackColor = false;
            this.buttonSetAllFormats.Click += new System.EventHandler(this.buttonSetAllFormats_Click);
            // 
            // gridContextMenu
            // 
            this.gridContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ignoreToolStripMenuItem,
            this.xToolStripMenuItem,
            this.yToolStripMenuItem,
            this.zToolStripMenuItem,
            this.rToolStripMenuItem,
            this.gToolStripMenuItem,
            this.bToolStripMenuItem,
            this.intensityToolStripMenuItem});
            this.gridContextMenu.Name = "gridContextMenu";
            this.gridContextMenu.Size = new System.Drawing.Size(123, 180);
            // 
            // ignoreToolStripMenuItem
            // 
            this.ignoreToolStripMenuItem.Name = "ignoreToolStripMenuItem";
            this.ignoreToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.ignoreToolStripMenuItem.Text = "Ignore";
            this.ignoreToolStripMenuItem.Click += new System.EventHandler(this.ignoreToolStripMenuItem_Click);
            // 
            // xToolStripMenuItem
            // 
            this.xToolStripMenuItem.Name = "xToolStripMenuItem";
            this.xToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.xToolStripMenuItem.Text = "Easting";
            this.xToolStripMenuItem.Click += new System.EventHandler(this.xToolStripMenuItem_Click);
            // 
            // yToolStripMenuItem
            // 
            this.yToolStripMenuItem.Name = "yToolStripMenuItem";
            this.yToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.yToolStripMenuItem.Text = "Northing";
            this.yToolStripMenuItem.Click += new System.EventHandler(this.yToolStripMenuItem_Click);
            // 
            // zToolStripMenuItem
            // 
            this.zToolStripMenuItem.Name = "zToolStripMenuItem";
            this.zToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.zToolStripMenuItem.Text = "Level";
            this.zToolStripMenuItem.Click += new System.EventHandler(this.zToolStripMenuItem_Click);
            // 
            // rToolStripMenuItem
            // 
            this.rToolStripMenuItem.Name = "rToolStripMenuItem";
            this.rToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.rToolStripMenuItem.Text = "R";
            this.rToolStripMenuItem.Click += new System.EventHandler(this.rToolStripMenuItem_Click);
            // 
            // gToolStripMenuItem
            // 
            this.gToolStripMenuItem.Name = "gToolStripMenuItem";
            this.gToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.gToolStripMenuItem.Text = "G";
            this.gToolStripMenuItem.Click += new System.EventHandler(this.gToolStripMenuItem_Click);
            // 
            // bToolStripMenuItem
            // 
            this.bToolStripMenuItem.Name = "bToolStripMenuItem";
            this.bToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.bToolStripMenuItem.Text = "B";
            this.bToolStripMenuItem.Click += new System.EventHandler(this.bToolStripMenuItem_Click);
            // 
            // intensityToolStripMenuItem
            // 
            this.intensityToolStripMenuItem.Name = "intensityToolStripMenuItem";
            this.intensityToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.intensityToolStripMenuItem.Text = "Intensity";
            this.intensityToolStripMenuItem.Click += new System.EventHandler(this.intensityToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelDelimiter, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboSeperator, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelSkipLines, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.numericSkipLines, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelOtherDelimiter, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.entrySeperator, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(559, 318);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 83);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // comboSeperator
            // 
            this.comboSeperator.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.comboSeperator.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboSeperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboSeperator.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboSeperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSeperator.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboSeperator.FormattingEnabled = true;
            this.comboSeperator.Items.AddRange(new object[] {
            "Comma",
            "Space",
            "Tab",
            "Other"});
            this.comboSeperator.Location = new System.Drawing.Point(90, 4);
            this.comboSeperator.Name = "comboSeperator";
            this.comboSeperator.Size = new System.Drawing.Size(106, 21);
            this.comboSeperator.TabIndex = 9;
            this.comboSeperator.SelectedIndexChanged += new System.EventHandler(this.comboSeperator_SelectedIndexChanged);
            // 
            // labelOtherDelimiter
            // 
            this.labelOtherDelimiter.AutoSize = true;
            this.labelOtherDelimiter.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelOtherDelimiter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelOtherDelimiter.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.labelOtherDelimiter.Location = new System.Drawing.Point(4, 29);
            this.labelOtherDelimiter.Name = "labelOtherDelimiter";
            this.labelOtherDelimiter.Size = new System.Drawing.Size(79, 26);
            this.labelOtherDelimiter.TabIndex = 10;
            this.labelOtherDelimiter.Text = "Other Delimiter:";
            this.labelOtherDelimiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImport.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonImport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonImport.Location = new System.Drawing.Point(568, 425);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(100, 24);
            this.buttonImport.TabIndex = 15;
            this.buttonImport.Text = "Import";
            this.buttonImport.UseVisualStyleBackColor = false;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // listBoxFiles
            // 
            this.listBoxFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxFiles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.listBoxFiles.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxFiles.FormattingEnabled = true;
            this.listBoxFiles.ItemHeight = 22;
            this.listBoxFiles.Location = new System.Drawing.Point(559, 19);
            this.listBoxFiles.Name = "listBoxFiles";
            this.listBoxFiles.Size = new System.Drawing.Size(200, 234);
            this.listBoxFiles.TabIndex = 16;
            this.listBoxFiles.SelectedIndexChanged += new System.EventHandler(this.listBoxFiles_SelectedIndexChanged);
            // 
            // buttonSetForExtension
            // 
            this.buttonSetForExtension.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSetForExtension.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonSetForExtension.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSetForExtension.Location = new System.Drawing.Point(559, 259);
            this.buttonSetForExtension.Name = "buttonSetForExtension";
            this.buttonSetForExtension.Size = new System.Drawing.Size(200, 23);
            this.buttonSetForExtension.TabIndex = 17;
            this.buttonSetForExtension.Text = "Copy Format For All .GPF";
            this.buttonSetForExtension.UseVisualStyleBackColor = false;
            this.buttonSetForExtension.Click += new System.EventHandler(this.buttonSetForExtension_Click);
            // 
            // groupFormat
            // 
            this.groupFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupFormat.Controls.Add(this.panel1);
            this.groupFormat.Controls.Add(this.listBoxFiles);
            this.groupFormat.Controls.Add(this.buttonSetForExtension);
            this.groupFormat.Controls.Add(this.tableLayoutPanel1);
            this.groupFormat.Controls.Add(this.buttonSetAllFormats);
            this.groupFormat.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupFormat.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.groupFormat.Location = new System.Drawing.Point(9, 9);
            this.groupFormat.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.groupFormat.Name = "groupFormat";
            this.groupFormat.Size = new System.Drawing.Size(765, 407);
            this.groupFormat.TabIndex = 18;
            this.groupFormat.TabStop = false;
            this.groupFormat.Text = "Format:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dataGridView);
            this.panel1.ForeColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(6, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(547, 382);
            this.panel1.TabIndex = 18;
            // 
            // buttonOffset
            // 
            this.buttonOffset.Location = new System.Drawing.Point(9, 425);
            this.buttonOffset.Name = "buttonOffset";
            this.buttonOffset.Size = new System.Drawing.Size(100, 24);
            this.buttonOffset.TabIndex = 19;
            this.buttonOffset.Text = "Add Offset";
            this.buttonOffset.UseVisualStyleBackColor = true;
            this.buttonOffset.Click += new System.EventHandler(this.buttonOffset_Click);
            // 
            // AsciiImportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.buttonOffset);
            this.Controls.Add(this.groupFormat);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonCancel);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "AsciiImportDialog";
            this.ShowIcon = false;
            this.Text = "ASCII Import";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSkipLines)).EndInit();
            this.gridContextMenu.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupFormat.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Label labelDelimiter;
        private System.Windows.Forms.TextBox entrySeperator;
        private System.Windows.Forms.Label labelSkipLines;
        private System.Windows.Forms.NumericUpDown numericSkipLines;
        private BELMETOButton buttonCancel;
        private BELMETOButton buttonSetAllFormats;
        private System.Windows.Forms.ContextMenuStrip gridContextMenu;
        private System.Windows.Forms.ToolStripMenuItem ignoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem intensityToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private BELMETOComboBox comboSeperator;
        private System.Windows.Forms.Label labelOtherDelimiter;
        private BELMETOButton buttonImport;
        private BELMETOListBox listBoxFiles;
        private BELMETOButton buttonSetForExtension;
        private System.Windows.Forms.GroupBox groupFormat;
        private BELMETOButton buttonOffset;
        private System.Windows.Forms.Panel panel1;
    }
}
