using System.Drawing;
using System.Drawing.Drawing2D;
using BELMETO.Models;

namespace BELRORO.Services
{
    /// <summary>
    /// Paints a shading (fill) pattern over the visible area of a Graphics, as used for the
    /// overbreak and underbreak previews.
    /// </summary>
    public static class Shading
    {
        /// <summary>
        /// NONE and SOLIDFILL fill the area with the colour; the line patterns draw hatching in
        /// the colour on a clear background.
        /// </summary>
        public static void DrawShading(FillType fillType, Graphics graphics, Color colour)
        {
            if (graphics == null)
            {
                return;
            }
            RectangleF area = graphics.VisibleClipBounds;
            HatchStyle style;
            switch (fillType)
            {
                case FillType.HORIZONTALLINES:
                    style = HatchStyle.Horizontal;
                    break;
                case FillType.VERTICALLINES:
                    style = HatchStyle.Vertical;
                    break;
                case FillType.DIAGONALLEFT:
                    style = HatchStyle.ForwardDiagonal;
                    break;
                case FillType.DIAGONALRIGHT:
                    style = HatchStyle.BackwardDiagonal;
                    break;
                case FillType.CROSSGRID:
                    style = HatchStyle.Cross;
                    break;
                case FillType.DIAGONALCROSSGRID:
                    style = HatchStyle.DiagonalCross;
                    break;
                default:
                    using (var brush = new SolidBrush(colour))
                    {
                        graphics.FillRectangle(brush, area);
                    }
                    return;
            }
            using (var hatch = new HatchBrush(style, colour, Color.Transparent))
            {
                graphics.FillRectangle(hatch, area);
            }
        }
    }
}
