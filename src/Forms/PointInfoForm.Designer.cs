namespace BELRORO.Forms {
	partial class PointInfoForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelPointInfo = new System.Windows.Forms.Label();
			this.tablePointInfo = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.labelPointInfo, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tablePointInfo, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(84, 39);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// labelPointInfo
			// 
			this.labelPointInfo.AutoSize = true;
			this.labelPointInfo.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.labelPointInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelPointInfo.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
			this.labelPointInfo.Location = new System.Drawing.Point(4, 1);
			this.labelPointInfo.Name = "labelPointInfo";
			this.labelPointInfo.Size = new System.Drawing.Size(76, 20);
			this.labelPointInfo.TabIndex = 0;
			this.labelPointInfo.Text = "Point Info";
			this.labelPointInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tablePointInfo
			// 
			this.tablePointInfo.AutoSize = true;
			this.tablePointInfo.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			this.tablePointInfo.ColumnCount = 2;
			this.tablePointInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tablePointInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tablePointInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tablePointInfo.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
			this.tablePointInfo.Location = new System.Drawing.Point(4, 25);
			this.tablePointInfo.Name = "tablePointInfo";
			this.tablePointInfo.RowCount = 1;
			this.tablePointInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tablePointInfo.Size = new System.Drawing.Size(76, 10);
			this.tablePointInfo.TabIndex = 1;
			// 
			// PointInfoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
			this.ClientSize = new System.Drawing.Size(84, 39);
			this.ControlBox = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PointInfoForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PointInfoForm";
			this.TopMost = true;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PointInfoForm_KeyDown);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label labelPointInfo;
		private System.Windows.Forms.TableLayoutPanel tablePointInfo;
	}
}
