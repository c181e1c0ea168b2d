/*
 * Themes tool strip and menu painting from the application's light or dark setting. Item text,
 * check marks, hover arrows, separators, menu item backgrounds and the strip background each read
 * the current theme on every call, so a theme change shows on the next repaint.
 */
using BELRORO.Controls.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BELRORO.Controls
{
	public class BELMETOToolStripRenderer : ToolStripRenderer
	{
		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			if (ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme)
			{
				e.TextColor = e.Item.Enabled ? Color.Black : Color.Gray;
			}
			else
			{
				e.TextColor = e.Item.Enabled ? Color.White : Color.Gray;
			}
			base.OnRenderItemText(e);
		}

		protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
		{
			// Check mark sized from item height: for a 22-pixel item, size = 9 and the canvas is
			// 7x9 at (10, 6), so the short stroke runs from (10, 11) to (13.6, 13) and the long
			// one from about (13.5, 13) to (17, 6).
			int h = e.Item.Height;
			int size = h / 2 - 2;
			Rectangle checkCanvas = new Rectangle(10, (h - size) / 2, size - 2, size);
			// Saved so the anti-aliasing switched on for the tick does not carry over to later
			// drawing on the same Graphics.
			SmoothingMode prevousSmoothing = e.Graphics.SmoothingMode;
			Pen checkPen = null;

			if (ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme)
			{
				checkPen = new Pen(Color.Black, 1.6f);
			}
			else
			{
				checkPen = new Pen(Color.White, 1.6f);
			}
			// draw governed by canvas position and size
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.DrawLine(checkPen, checkCanvas.Left, checkCanvas.Bottom - size / 2, checkCanvas.Left + size / 2.5f, checkCanvas.Bottom - 2);
			e.Graphics.DrawLine(checkPen, checkCanvas.Left + size / 2.6f, checkCanvas.Bottom - 2, checkCanvas.Right, checkCanvas.Top);
			// restore previous smoothing
			e.Graphics.SmoothingMode = prevousSmoothing;
		}

		protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
		{
			// Only a hovered, unpressed item gets the fixed grey arrow; otherwise the colour
			// passed in is kept.
			if (e.Item.Selected && !e.Item.Pressed)
			{
				e.ArrowColor = Color.FromArgb(89, 89, 89);
			}
			base.OnRenderArrow(e);
		}

		protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
		{
			// A 1-pixel line at y = 2 across the item, in the same colour for both themes.
			e.Graphics.FillRectangle(new SolidBrush(ObjectColors.formColourSecondary), 0, 2, e.Item.Width, 1);
		}

		/// <summary>
		/// Fills the whole item bounds itself without calling the base renderer, highlighting
		/// selected or pressed items.
		/// </summary>
		protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
		{
			if (ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme)
			{
				if (e.Item.Selected || e.Item.Pressed)
				{
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(220, 220, 220)), 0, 0, e.Item.Width, e.Item.Height);
				}
				else
				{
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 255, 255)), 0, 0, e.Item.Width, e.Item.Height);
				}
			}
			else
			{
				if (e.Item.Selected || e.Item.Pressed)
				{
					e.Graphics.FillRectangle(new SolidBrush(ObjectColors.formColourSecondary), 0, 0, e.Item.Width, e.Item.Height);
				}
				else
				{
					e.Graphics.FillRectangle(new SolidBrush(ObjectColors.formColourMain), 0, 0, e.Item.Width, e.Item.Height);
				}
			}
		}

		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
			if (ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme)
			{
				e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 255, 255)), e.AffectedBounds);
			}
			else
			{
				e.Graphics.FillRectangle(new SolidBrush(ObjectColors.formColourMain), e.AffectedBounds);
			}
		}
	}
}
