using BELRORO.Controls.Rendering;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Controls
{
    /// <summary>
    /// Tab control whose tab headers are drawn in the colours of the current theme, the selected
    /// tab lighter than the others.
    /// </summary>
    public class BELMETOTabControl : TabControl
    {
        public BELMETOTabControl()
        {
            // Without OwnerDrawFixed DrawItem is never raised.
            DrawMode = TabDrawMode.OwnerDrawFixed;
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        private static bool IsLightTheme
        {
            get { return ApplicationSettings.Window != null && ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= TabPages.Count)
            {
                return;
            }

            bool light = IsLightTheme;
            bool selected = e.Index == SelectedIndex;

            Color back;
            if (light)
            {
                back = selected ? Color.White : Color.FromArgb(223, 223, 223);
            }
            else
            {
                back = selected ? ObjectColors.formColourSecondary : ObjectColors.formColourMain;
            }
            Color text = light ? Color.Black : ObjectColors.textColour;

            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, e.Bounds, text,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

            base.OnDrawItem(e);
        }
    }
}
