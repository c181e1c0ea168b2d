using BELRORO.Controls.Rendering;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Controls
{
    /// <summary>
    /// Owner-drawn list box that paints its items in the light or dark theme, with the selected
    /// items highlighted.
    /// </summary>
    public class BELMETOListBox : ListBox
    {
        public BELMETOListBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Without an owner-draw mode DrawItem is never raised; the designers may switch to
            // OwnerDrawVariable, for which OnMeasureItem gives every row ItemHeight.
            DrawMode = DrawMode.OwnerDrawFixed;
            BorderStyle = BorderStyle.FixedSingle;
        }

        private static bool IsLightTheme
        {
            get { return ApplicationSettings.Window != null && ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme; }
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight = ItemHeight;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool light = IsLightTheme;
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

            Color back;
            Color text;
            if (selected)
            {
                back = light ? Color.FromArgb(200, 200, 200) : ObjectColors.formColourSecondary;
                text = light ? Color.Black : ObjectColors.textColour;
            }
            else
            {
                // The list's own back colour is kept for unselected rows, so a designer colour
                // still shows.
                back = BackColor;
                text = light ? Color.Black : ObjectColors.textColour;
            }
            if (!Enabled)
            {
                text = Color.FromArgb(140, 140, 140);
            }

            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }

            if (e.Index >= 0 && e.Index < Items.Count)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, text,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }

            base.OnDrawItem(e);
        }
    }
}
