/*
 * Hosts a borderless TextBox inside a custom control that draws its own bevelled frame, passing
 * Font, Text, colours and TextAlign through to the inner box. The constructor centres the box
 * vertically with a 4-pixel side margin. Clicks on the frame move focus into the box, and the text
 * colour switches between ForeColor while focused and a theme-dependent grey otherwise.
 */
using BELRORO.Controls.Rendering;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Controls
{
	public class BELMETOTextBox : Control
	{
		public TextBox TextBox;

		private IContainer components = null;

		public override Font Font
		{
			get => base.Font;
			set
			{
				TextBox.Font = value;
				base.Font = value;
			}
		}

		public override string Text
		{
			get => TextBox.Text;
			set => TextBox.Text = value;
		}

		public override Color ForeColor
		{
			get => base.ForeColor;
			set
			{
				TextBox.ForeColor = value;
				base.ForeColor = value;
			}
		}

		public override Color BackColor
		{
			get => base.BackColor;
			set
			{
				TextBox.BackColor = value;
				base.BackColor = value;
			}
		}

		public HorizontalAlignment TextAlign
		{
			get => TextBox.TextAlign;
			set => TextBox.TextAlign = value;
		}

		public BELMETOTextBox()
		{
			InitializeComponent();

			TextBox.Font = Font;
			// With the 22-pixel height set in InitializeComponent, a 16-pixel-high box lands at y
			// = (22 - 16) / 2 = 3.
			TextBox.Location = new Point(4, (Height - TextBox.Height) / 2);
			// Width minus 8 mirrors the x of 4, giving a 4-pixel margin on the right too; a
			// 150-pixel control gets a 142-pixel box.
			TextBox.Width = Width - 8;
			TextBox.TextAlign = HorizontalAlignment.Left;
			TextBox.ForeColor = ForeColor;

			MouseClick += delegate (object s, MouseEventArgs e)
			{
				if (e.Button == MouseButtons.Left)
				{
					TextBox.Focus();
				}
			};
			TextBox.GotFocus += (s, e) => TextBox.ForeColor = ForeColor;
			// Any loss of focus overwrites the colour with grey, so ForeColor only shows while the
			// box is focused.
			TextBox.LostFocus += delegate (object s, EventArgs e)
			{
				if (ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme)
				{
					TextBox.ForeColor = Color.FromArgb(183, 183, 183);
				}
				else
				{
					TextBox.ForeColor = Color.FromArgb(68, 68, 68);
				}
			};
		}

		private void InitializeComponent()
		{
			components = new Container();
			TextBox = new TextBox();
			SuspendLayout();
			TextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			TextBox.BorderStyle = BorderStyle.None;
			TextBox.Location = new Point(4, 2);
			TextBox.Name = "entry";
			TextBox.TabIndex = 0;
			BackColor = Color.White;
			Controls.Add(TextBox);
			Cursor = Cursors.IBeam;
			Size = new Size(150, 22);
			ResumeLayout(false);
			PerformLayout();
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
		/// Fills the interior inset by one pixel, then draws dark top and left edges and light
		/// bottom and right edges.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Pen darkPen = new Pen(Color.FromArgb(76, 76, 76), 1f);
			Pen lightPen = new Pen(Color.FromArgb(128, 128, 128), 1f);
			Rectangle fillRect = new Rectangle(1, 1, Width - 3, Height - 3);

			e.Graphics.FillRectangle(new SolidBrush(BackColor), fillRect);
			e.Graphics.DrawLine(darkPen, 0, 0, Width - 1, 0);
			e.Graphics.DrawLine(darkPen, 0, 0, 0, Height - 1);
			e.Graphics.DrawLine(lightPen, 1, Height - 1, Width - 1, Height - 1);
			e.Graphics.DrawLine(lightPen, Width - 1, 1, Width - 1, Height - 1);

			darkPen.Dispose();
			lightPen.Dispose();
			base.OnPaint(e);
		}
	}
}
