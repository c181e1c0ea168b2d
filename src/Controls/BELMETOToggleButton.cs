/*
 * Paints a Button entirely by hand and adds a Checked state that flips on left mouse release when
 * CheckOnClick is set. The mouse overrides record in currentState whether the pointer is outside,
 * over or pressing the button, then repaint. OnPaint picks its fill from Checked first, then
 * Enabled with that state, then the disabled look, each in a light or dark palette chosen by the
 * application theme. After the background and border it draws an optional image placed by
 * ImageAlign and text placed by TextAlign, which moves down one pixel while the button is pressed.
 */
using BELRORO.Controls.Rendering;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace BELRORO.Controls
{
	public class BELMETOToggleButton : Button
	{
		private IContainer components = null;

		/// <summary>
		/// Starts at None; only the mouse overrides change it, and only the enabled, unchecked
		/// branch of OnPaint reads it.
		/// </summary>
		private State currentState;

		private bool isChecked;

		[DefaultValue(false)]
		[Category("Appearance")]
		[Browsable(true)]
		public bool CheckOnClick { get; set; }

		[Browsable(true)]
		[DefaultValue(false)]
		[Category("Appearance")]
		public bool Checked
		{
			get => isChecked;
			set
			{
				// Repaints so the checked fill appears at once, whether Checked is set by code or
				// by OnMouseUp.
				isChecked = value;
				Invalidate();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
		}

		public BELMETOToggleButton() => InitializeComponent();

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

			float _arrowDepression = 0;

			Pen _borderPen = null;
			LinearGradientMode _gradientMode = LinearGradientMode.Vertical;
			LinearGradientBrush bgTopBrush = null;
			LinearGradientBrush bgBottomBrush = null;
			Color _fontColor = ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme ? Color.Black : Color.White;
			// One pixel smaller than the client area because DrawRectangle covers width plus one
			// pixel; on a 75x23 button the border runs from 0,0 to 74,22.
			Rectangle _rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);

			bool isWhiteTheme = ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme;

			// Checked wins over every other state: a checked button keeps the pressed-looking fill
			// even while disabled or hovered, and only its border follows focus.
			if (Checked)
			{
				if (Focused)
				{
					_borderPen = new Pen(ObjectColors.borderFocus, 1f);
				}
				else
				{
					_borderPen = new Pen(ObjectColors.borderUnfocused, 1f);
				}
				if (isWhiteTheme)
				{
					bgTopBrush = new LinearGradientBrush(_rect, Color.FromArgb(177, 177, 177), Color.FromArgb(207, 207, 207), _gradientMode);
					bgBottomBrush = new LinearGradientBrush(_rect, Color.FromArgb(183, 183, 183), Color.FromArgb(223, 223, 223), _gradientMode);
				}
				else
				{
					bgTopBrush = new LinearGradientBrush(_rect, ObjectColors.mDown, ObjectColors.mDown, _gradientMode);
					bgBottomBrush = new LinearGradientBrush(_rect, ObjectColors.mDown, ObjectColors.mDown, _gradientMode);
				}
				// Two-layer fill: the top brush covers the whole rectangle and the bottom brush
				// the rectangle shrunk by one pixel on each side, leaving a 1-pixel rim of the
				// first gradient; inflating back restores _rect for the border.
				e.Graphics.FillRectangle(bgTopBrush, _rect);
				_rect.Inflate(-1, -1);
				e.Graphics.FillRectangle(bgBottomBrush, _rect);
				_rect.Inflate(1, 1);
				e.Graphics.DrawRectangle(_borderPen, _rect);
			}
			else if (Enabled)
			{
				if (Focused)
				{
					_borderPen = new Pen(ObjectColors.borderFocus, 1f);
				}
				else
				{
					_borderPen = new Pen(ObjectColors.borderUnfocused, 1f);
				}
				switch (currentState)
				{
					case State.None:
						if (isWhiteTheme)
						{
							bgTopBrush = new LinearGradientBrush(_rect, Color.FromArgb(238, 238, 238), Color.FromArgb(192, 192, 192), _gradientMode);
							bgBottomBrush = new LinearGradientBrush(_rect, Color.FromArgb(255, 255, 255), Color.FromArgb(238, 238, 238), _gradientMode);
						}
						else
						{
							bgTopBrush = new LinearGradientBrush(_rect, ObjectColors.noState, ObjectColors.noState, _gradientMode);
							bgBottomBrush = new LinearGradientBrush(_rect, ObjectColors.noState, ObjectColors.noState, _gradientMode);
						}
						e.Graphics.FillRectangle(bgTopBrush, _rect);
						_rect.Inflate(-1, -1);
						e.Graphics.FillRectangle(bgBottomBrush, _rect);
						_rect.Inflate(1, 1);
						break;
					case State.MouseOver:
						if (isWhiteTheme)
						{
							bgTopBrush = new LinearGradientBrush(_rect, Color.FromArgb(255, 255, 255), Color.FromArgb(202, 202, 202), _gradientMode);
							bgBottomBrush = new LinearGradientBrush(_rect, Color.FromArgb(233, 233, 233), Color.FromArgb(196, 196, 196), _gradientMode);
						}
						else
						{
							bgTopBrush = new LinearGradientBrush(_rect, ObjectColors.mOver, ObjectColors.mOver, _gradientMode);
							bgBottomBrush = new LinearGradientBrush(_rect, ObjectColors.mOver, ObjectColors.mOver, _gradientMode);
						}
						e.Graphics.FillRectangle(bgTopBrush, _rect);
						_rect.Inflate(-1, -1);
						e.Graphics.FillRectangle(bgBottomBrush, _rect);
						_rect.Inflate(1, 1);
						break;
					case State.MouseDown:
						// Moves the text down one pixel while the button is held; each DrawString
						// call adds it to the vertical position.
						_arrowDepression = 1f;
						if (isWhiteTheme)
						{
							bgTopBrush = new LinearGradientBrush(_rect, Color.FromArgb(207, 207, 207), Color.FromArgb(177, 177, 177), _gradientMode);
							bgBottomBrush = new LinearGradientBrush(_rect, Color.FromArgb(223, 223, 223), Color.FromArgb(183, 183, 183), _gradientMode);
						}
						else
						{
							bgTopBrush = new LinearGradientBrush(_rect, ObjectColors.mDown, ObjectColors.mDown, _gradientMode);
							bgBottomBrush = new LinearGradientBrush(_rect, ObjectColors.mDown, ObjectColors.mDown, _gradientMode);
						}
						e.Graphics.FillRectangle(bgTopBrush, _rect);
						_rect.Inflate(-1, -1);
						e.Graphics.FillRectangle(bgBottomBrush, _rect);
						_rect.Inflate(1, 1);
						break;
				}
				e.Graphics.DrawRectangle(_borderPen, _rect);
			}
			else
			{
				// The disabled look ignores focus and mouse state and always uses the disabled
				// border colour.
				if (isWhiteTheme)
				{
					bgTopBrush = new LinearGradientBrush(_rect, Color.FromArgb(191, 191, 191), Color.FromArgb(180, 180, 180), _gradientMode);
					bgBottomBrush = new LinearGradientBrush(_rect, Color.FromArgb(197, 197, 197), Color.FromArgb(182, 182, 182), _gradientMode);
				}
				else
				{
					bgTopBrush = new LinearGradientBrush(_rect, ObjectColors.objDisabled, ObjectColors.objDisabled, _gradientMode);
					bgBottomBrush = new LinearGradientBrush(_rect, ObjectColors.objDisabled, ObjectColors.objDisabled, _gradientMode);
				}
				_borderPen = new Pen(ObjectColors.borderDisabled, 1f);
				e.Graphics.FillRectangle(bgTopBrush, _rect);
				_rect.Inflate(-1, -1);
				e.Graphics.FillRectangle(bgBottomBrush, _rect);
				_rect.Inflate(1, 1);
				e.Graphics.DrawRectangle(_borderPen, _rect);
			}

			// Integer division, so a 150-pixel-wide button gets 5 and anything under 30 pixels
			// gets 0; it pads MiddleLeft images and the image-aware centred text.
			int SpacingOffsetFromSideEach = Width / 30;

			if (Image != null)
			{
				float imgWidth = (float)Image.Width;
				float imgHeight = (float)Image.Height;

				#region Image Positioning
				// Images are drawn at their natural size; only MiddleLeft is padded from the edge,
				// while the other left and right alignments touch the control's edge.
				switch (ImageAlign)
				{
					case ContentAlignment.TopLeft:
						e.Graphics.DrawImage(Image, 0, 0, imgWidth, imgHeight);
						break;
					case ContentAlignment.MiddleLeft:
						e.Graphics.DrawImage(Image, SpacingOffsetFromSideEach, Height / 2 - imgHeight / 2, imgWidth, imgHeight);
						break;
					case ContentAlignment.BottomLeft:
						e.Graphics.DrawImage(Image, 0, Height - imgHeight, imgWidth, imgHeight);
						break;
					case ContentAlignment.TopCenter:
						e.Graphics.DrawImage(Image, Width / 2 - imgWidth / 2, 0, imgWidth, imgHeight);
						break;
					case ContentAlignment.MiddleCenter:
						e.Graphics.DrawImage(Image, Width / 2 - imgWidth / 2, Height / 2 - imgHeight / 2, imgWidth, imgHeight);
						break;
					case ContentAlignment.BottomCenter:
						e.Graphics.DrawImage(Image, Width / 2 - imgWidth / 2, Height - imgHeight, imgWidth, imgHeight);
						break;
					case ContentAlignment.TopRight:
						e.Graphics.DrawImage(Image, Width - imgWidth, 0, imgWidth, imgHeight);
						break;
					case ContentAlignment.MiddleRight:
						e.Graphics.DrawImage(Image, Width - imgWidth, Height / 2 - imgHeight / 2, imgWidth, imgHeight);
						break;
					case ContentAlignment.BottomRight:
						e.Graphics.DrawImage(Image, Width - imgWidth, Height - imgHeight, imgWidth, imgHeight);
						break;
				}
				#endregion
			}

			#region Font Properties
			string text = Text;
			// Measured with the button width as the layout limit, so long text wraps and its
			// height grows; that size becomes the drawing rectangle below.
			SizeF stringSize = e.Graphics.MeasureString(Text, Font, Width);

			// Only MiddleLeft and MiddleCenter draw text; any other TextAlign leaves the button
			// without a caption.
			if (TextAlign == ContentAlignment.MiddleLeft)
			{
				e.Graphics.DrawString(text, Font, new SolidBrush(_fontColor), new RectangleF(new PointF(0, (Height - stringSize.Height) / 2 + _arrowDepression), stringSize));
			}
			else if (TextAlign == ContentAlignment.MiddleCenter)
			{
				if (Image != null)
				{
					// Centres the text in the space right of the image: with Width 150, a 16-pixel
					// image, text 40 wide and spacing 5, x = (150 + 16) / 2 - 20 - 5 = 58, against
					// 55 without an image.
					e.Graphics.DrawString(text, Font, new SolidBrush(_fontColor), new RectangleF(new PointF((Width + Image.Width) / 2 - stringSize.Width / 2 - SpacingOffsetFromSideEach, (Height - stringSize.Height) / 2 + _arrowDepression), stringSize));
				}
				else
				{
					e.Graphics.DrawString(text, Font, new SolidBrush(_fontColor), new RectangleF(new PointF(Width / 2 - stringSize.Width / 2, (Height - stringSize.Height) / 2 + _arrowDepression), stringSize));
				}
			}
			#endregion

			// Every paint branch above assigns both brushes and the pen, so all three are non-null
			// here.
			bgTopBrush.Dispose();
			bgBottomBrush.Dispose();
			_borderPen.Dispose();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			currentState = State.None;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			currentState = State.MouseOver;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			currentState = State.MouseDown;
			Invalidate();
			base.OnMouseDown(mevent);
		}

		/// <summary>
		/// Checked flips before base.OnMouseUp, so MouseUp handlers, including the tool-strip
		/// host's, already see the new value; where the button was released is not checked.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			if (mevent.Button == MouseButtons.Left && CheckOnClick)
			{
				if (Checked)
				{
					Checked = false;
				}
				else
				{
					Checked = true;
				}
			}

			// Returns to the hover look, taking the pointer to be still over the button;
			// OnMouseLeave resets it to None.
			currentState = State.MouseOver;

			Invalidate();

			base.OnMouseUp(mevent);
		}

		private enum State
		{
			None,
			MouseOver,
			MouseDown
		}
	}
}
