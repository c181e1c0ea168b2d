/*
 * Owner-drawn combo box whose items are painted by its own DrawItem handler in colours chosen from
 * the application's light or dark theme. The constructor switches on double buffering and
 * fixed-height owner drawing, then hooks the handler. The handler fills each item's bounds with a
 * background brush, then draws the item's ToString text with ClearType hinting. The font and
 * brushes are kept in fields that every draw overwrites.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using BELRORO.Controls.Rendering;

namespace BELRORO.Controls
{
    public class BELMETOComboBox : ComboBox
    {
        private Font font;
        private Brush backgroundColor;
        private Brush textColor;

        public BELMETOComboBox()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;

            DrawMode = DrawMode.OwnerDrawFixed;

            DrawItem += BELMETOComboBox_DrawItem;
        }

        private void BELMETOComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            ComboBox cboSource = sender as ComboBox;

            // An index of -1 arrives when there is no item to draw, and such calls paint nothing.
            if (e.Index < 0 || e.Index > cboSource.Items.Count)
                return;

            font = cboSource.Font;


            if (ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme)
            {
                textColor = Brushes.Black;

                // The highlight applies only while the list is open, so the closed box shows the
                // plain background even when its item is selected.
                if (e.State.HasFlag(DrawItemState.Selected) && cboSource.DroppedDown)
                    backgroundColor = new SolidBrush(Color.FromArgb(220, 220, 220));
                else
                    backgroundColor = new SolidBrush(Color.FromArgb(255, 255, 255));
            }
            else
            {
                textColor = Brushes.White;

                if (e.State.HasFlag(DrawItemState.Selected) && cboSource.DroppedDown)
                    backgroundColor = new SolidBrush(ObjectColors.formColourSecondary);
                else
                    backgroundColor = new SolidBrush(ObjectColors.formColourMain);
            }

            e.Graphics.FillRectangle(backgroundColor, e.Bounds);

            string itemText = cboSource.Items[e.Index].ToString();

            // The hint is set on each item's Graphics before drawing, because every DrawItem call
            // supplies its own Graphics.
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.DrawString(itemText, font, textColor, e.Bounds);
        }

        public override bool Equals(object obj)
        {
            // Instances of any other runtime type, subclasses included, are unequal before the
            // base comparison is reached.
            if (obj.GetType() != GetType())
                return false;

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
