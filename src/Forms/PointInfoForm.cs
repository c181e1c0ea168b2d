/*
 * Shows a point's details in a small popup and closes it when it loses focus, on Escape or on any
 * mouse-wheel turn. The constructor runs the designer layout, then SetupMenu fills the two-column
 * table. Each row puts a caption from Program.Language on the left and a value on the right, with
 * numbers formatted by ApplicationSettings.Window.GetDecimalString. X, Y, Z and colour always fill
 * rows 0–3; chainage/offset, code and clearance rows are appended after them only when their
 * values are supplied. The start position is manual, so the caller must set Location.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELRORO.Properties;

namespace BELRORO.Forms {
	public partial class PointInfoForm : Form {

		/// <summary>
		/// Window class style bit OR-ed into CreateParams to give the popup a drop shadow
		/// (CS_DROPSHADOW).
		/// </summary>
		const int shadowParam = 0x20000;
		/// <summary>
		/// Optional numeric values default to the 1e20 sentinel, which SetupMenu reads as "not
		/// given" and uses to leave their rows out. The colour defaults to black when r, g and b
		/// are omitted.
		/// </summary>
		public PointInfoForm(double x, double y, double z, byte r = 0, byte g = 0, byte b = 0, string code = null, double clearance = 1e20,
			double chainage = 1e20, double offset = 1e20) {

			// InitializeComponent must run first because it creates tablePointInfo and
			// labelPointInfo, which SetupMenu writes into.
			InitializeComponent();

			// With a manual start position, Windows does not place the popup, so it appears
			// wherever the caller puts it.
			StartPosition = FormStartPosition.Manual;

			// The form's own KeyDown is wired in the designer, but the wheel handler is hooked
			// here.
			SetupMenu(x, y, z, r, g, b, code, clearance, chainage, offset);
			MouseWheel += new MouseEventHandler(PointInfoForm_MouseWheel);
		}

		/// <summary>
		/// Builds the table rows from the arguments and adds new controls to tablePointInfo without
		/// removing any already there. For example, with code "TP" and clearance 0.35 but no
		/// chainage, the rows are X, Y, Z and Color (0–3), Code (4) and clearance (5), so RowCount
		/// ends at 6.
		/// </summary>
		public void SetupMenu(double x, double y, double z, byte r = 0, byte g = 0, byte b = 0, string code = null, double clearance = 1e20,
			double chainage = 1e20, double offset = 1e20) {

			labelPointInfo.Text = Program.Language["GU_0028"];

			// The four fixed rows (X, Y, Z, colour) go at explicit indices 0–3. Every optional row
			// after them grows RowCount by one and goes at RowCount - 1, so optional rows appear
			// in the order the blocks run.
			tablePointInfo.RowCount = 4;

			System.Windows.Forms.Label labelX = new System.Windows.Forms.Label();
			labelX.Text = Program.Language["AI_0001"];
			labelX.TextAlign = ContentAlignment.MiddleLeft;
			labelX.AutoSize = true;
			labelX.ForeColor = Properties.Settings.Default.TextColor;
			labelX.Dock = DockStyle.Left;
			System.Windows.Forms.Label labelXValue = new System.Windows.Forms.Label();
			labelXValue.Text = ApplicationSettings.Window.GetDecimalString(x);
			labelXValue.TextAlign = ContentAlignment.MiddleRight;
			labelXValue.AutoSize = true;
			labelXValue.ForeColor = Properties.Settings.Default.TextColor;
			labelXValue.Dock = DockStyle.Right;
			tablePointInfo.Controls.Add(labelX, 0, 0);
			tablePointInfo.Controls.Add(labelXValue, 1, 0);
			// Each row gets its own 20-pixel absolute style, so the table height grows by one
			// fixed step for each row added.
			tablePointInfo.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));

			System.Windows.Forms.Label labelY = new System.Windows.Forms.Label();
			labelY.Text = Program.Language["AI_0002"];
			labelY.TextAlign = ContentAlignment.MiddleLeft;
			labelY.AutoSize = true;
			labelY.ForeColor = Properties.Settings.Default.TextColor;
			labelY.Dock = DockStyle.Left;
			System.Windows.Forms.Label labelYValue = new System.Windows.Forms.Label();
			labelYValue.Text = ApplicationSettings.Window.GetDecimalString(y);
			labelYValue.TextAlign = ContentAlignment.MiddleRight;
			labelYValue.AutoSize = true;
			labelYValue.ForeColor = Properties.Settings.Default.TextColor;
			labelYValue.Dock = DockStyle.Right;
			tablePointInfo.Controls.Add(labelY, 0, 1);
			tablePointInfo.Controls.Add(labelYValue, 1, 1);
			tablePointInfo.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));

			System.Windows.Forms.Label labelZ = new System.Windows.Forms.Label();
			labelZ.Text = Program.Language["AI_0003"];
			labelZ.TextAlign = ContentAlignment.MiddleLeft;
			labelZ.AutoSize = true;
			labelZ.ForeColor = Properties.Settings.Default.TextColor;
			labelZ.Dock = DockStyle.Left;
			System.Windows.Forms.Label labelZValue = new System.Windows.Forms.Label();
			labelZValue.Text = ApplicationSettings.Window.GetDecimalString(z);
			labelZValue.TextAlign = ContentAlignment.MiddleRight;
			labelZValue.AutoSize = true;
			labelZValue.ForeColor = Properties.Settings.Default.TextColor;
			labelZValue.Dock = DockStyle.Right;
			tablePointInfo.Controls.Add(labelZ, 0, 2);
			tablePointInfo.Controls.Add(labelZValue, 1, 2);
			tablePointInfo.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));

			System.Windows.Forms.Label labelColor = new System.Windows.Forms.Label();
			labelColor.Text = Program.Language["Color"];
			labelColor.TextAlign = ContentAlignment.MiddleLeft;
			labelColor.AutoSize = true;
			labelColor.ForeColor = Properties.Settings.Default.TextColor;
			labelColor.Dock = DockStyle.Left;
			System.Windows.Forms.Panel colorPanel = new System.Windows.Forms.Panel();
			// The swatch is opaque, built only from r, g and b, and Fill docking makes it span the
			// value column.
			colorPanel.BackColor = Color.FromArgb(r, g, b);
			colorPanel.Size = new Size(60, 20);
			colorPanel.BorderStyle = BorderStyle.FixedSingle;
			colorPanel.Dock = DockStyle.Fill;
			tablePointInfo.Controls.Add(labelColor, 0, 3);
			tablePointInfo.Controls.Add(colorPanel, 1, 3);
			tablePointInfo.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));

			// Chainage and offset are shown only as a pair. If either one is still exactly 1e20,
			// both rows are left out; for example, chainage 12.5 with offset left at the default
			// adds neither row.
			if (chainage != 1e20 && offset != 1e20) {
				tablePointInfo.RowCount++;
				System.Windows.Forms.Label labelChainage = new System.Windows.Forms.Label();
				labelChainage.Text = Program.Language["CO_CHAINAGE"];
				labelChainage.TextAlign = ContentAlignment.MiddleLeft;
				labelChainage.AutoSize = true;
				labelChainage.ForeColor = Properties.Settings.Default.TextColor;
				labelChainage.Dock = DockStyle.Left;
				System.Windows.Forms.Label labelChainageValue = new System.Windows.Forms.Label();
				labelChainageValue.Text = ApplicationSettings.Window.GetDecimalString(chainage);
				labelChainageValue.TextAlign = ContentAlignment.MiddleRight;
				labelChainageValue.AutoSize = true;
				labelChainageValue.ForeColor = Properties.Settings.Default.TextColor;
				labelChainageValue.Dock = DockStyle.Right;
				tablePointInfo.Controls.Add(labelChainage, 0, tablePointInfo.RowCount - 1);
				tablePointInfo.Controls.Add(labelChainageValue, 1, tablePointInfo.RowCount - 1);
				tablePointInfo.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));

				tablePointInfo.RowCount++;
				System.Windows.Forms.Label labelOffset = new System.Windows.Forms.Label();
				labelOffset.Text = Program.Language["CO_OFFSET"];
				labelOffset.TextAlign = ContentAlignment.MiddleLeft;
				labelOffset.AutoSize = true;
				labelOffset.ForeColor = Properties.Settings.Default.TextColor;
				labelOffset.Dock = DockStyle.Left;
				System.Windows.Forms.Label labelOffsetValue = new System.Windows.Forms.Label();
				labelOffsetValue.Text = ApplicationSettings.Window.GetDecimalString(offset);
				labelOffsetValue.TextAlign = ContentAlignment.MiddleRight;
				labelOffsetValue.AutoSize = true;
				labelOffsetValue.ForeColor = Properties.Settings.Default.TextColor;
				labelOffsetValue.Dock = DockStyle.Right;
				tablePointInfo.Controls.Add(labelOffset, 0, tablePointInfo.RowCount - 1);
				tablePointInfo.Controls.Add(labelOffsetValue, 1, tablePointInfo.RowCount - 1);
				tablePointInfo.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			}

			// Both a null code and an empty code skip the row. The code text is shown as given,
			// with no number formatting.
			if (code != null && code != "") {
				tablePointInfo.RowCount++;
				System.Windows.Forms.Label labelCode = new System.Windows.Forms.Label();
				labelCode.Text = Program.Language["CO_CODE"];
				labelCode.TextAlign = ContentAlignment.MiddleLeft;
				labelCode.AutoSize = true;
				labelCode.ForeColor = Properties.Settings.Default.TextColor;
				labelCode.Dock = DockStyle.Left;
				System.Windows.Forms.Label labelCodeValue = new System.Windows.Forms.Label();
				labelCodeValue.Text = code;
				labelCodeValue.TextAlign = ContentAlignment.MiddleRight;
				labelCodeValue.AutoSize = true;
				labelCodeValue.ForeColor = Properties.Settings.Default.TextColor;
				labelCodeValue.Dock = DockStyle.Right;
				tablePointInfo.Controls.Add(labelCode, 0, tablePointInfo.RowCount - 1);
				tablePointInfo.Controls.Add(labelCodeValue, 1, tablePointInfo.RowCount - 1);
				tablePointInfo.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			}

			// The test is exact equality with the sentinel, so any other value, including 0 or a
			// negative one, adds the clearance row.
			if (clearance != 1e20) {
				tablePointInfo.RowCount++;
				System.Windows.Forms.Label labelClearance = new System.Windows.Forms.Label();
				labelClearance.Text = Program.Language["DS_0024"];
				labelClearance.TextAlign = ContentAlignment.MiddleLeft;
				labelClearance.AutoSize = true;
				labelClearance.ForeColor = Properties.Settings.Default.TextColor;
				labelClearance.Dock = DockStyle.Left;
				System.Windows.Forms.Label labelClearanceValue = new System.Windows.Forms.Label();
				labelClearanceValue.Text = ApplicationSettings.Window.GetDecimalString(clearance);
				labelClearanceValue.TextAlign = ContentAlignment.MiddleRight;
				labelClearanceValue.AutoSize = true;
				labelClearanceValue.ForeColor = Properties.Settings.Default.TextColor;
				labelClearanceValue.Dock = DockStyle.Right;
				tablePointInfo.Controls.Add(labelClearance, 0, tablePointInfo.RowCount - 1);
				tablePointInfo.Controls.Add(labelClearanceValue, 1, tablePointInfo.RowCount - 1);
				tablePointInfo.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			}

			// Repaints the table once all rows have been added.
			tablePointInfo.Invalidate();

		}

		/// <summary>
		/// Adds the shadow bit to the class style the base form already returns, leaving the other
		/// styles unchanged.
		/// </summary>
		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				cp.ClassStyle |= shadowParam;
				return cp;
			}
		}
		/// <summary>
		/// Losing focus closes the popup, so clicking anywhere else dismisses it without a separate
		/// close control. A close already under way (Mono raises LostFocus again while the closed
		/// form is disposed) is not started again.
		/// </summary>
		protected override void OnLostFocus(EventArgs e) {
			if (!Disposing) Close();
			base.OnLostFocus(e);
		}

		/// <summary>
		/// Only Escape closes the popup; the handler ignores every other key.
		/// </summary>
		private void PointInfoForm_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape) {
				Close();
			}
		}

		/// <summary>
		/// Any wheel movement, in either direction and by any amount, closes the popup instead of
		/// scrolling it.
		/// </summary>
		private void PointInfoForm_MouseWheel(object sender, MouseEventArgs e) {
			Close();
		}
	}
}
