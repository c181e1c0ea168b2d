// Stand-in for PDFsharp's GDI+ build (PdfSharp.dll), part 2: XGraphics, which draws either on
// a PDF page (handed on to the served PdfSharpCore's XGraphics) or on a System.Drawing
// Graphics (preview and printing), in points, with text placed the same way on both.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using PdfSharpCore.Fonts;
using Core = PdfSharpCore.Drawing;

namespace PdfSharp.Drawing
{
    /// <summary>
    /// A drawing surface in points, origin top left. On a Graphics it draws with the Graphics'
    /// own transform as it stands at each call, taking one world unit as one point.
    /// </summary>
    public class XGraphics : IDisposable
    {
        private static Core.XGraphics measureContext;
        private readonly Core.XGraphics core;
        private readonly Graphics gdi;

        private XGraphics(Core.XGraphics core, XSize pageSize)
        {
            this.core = core;
            PageSize = pageSize;
        }

        private XGraphics(Graphics gdi, XSize pageSize)
        {
            this.gdi = gdi;
            PageSize = pageSize;
        }

        /// <summary>
        /// The size of the page in points.
        /// </summary>
        public XSize PageSize { get; }

        public static XGraphics FromPdfPage(PdfSharp.Pdf.PdfPage page)
        {
            Core.XGraphics core = Core.XGraphics.FromPdfPage(page.Core);
            return new XGraphics(core, new XSize(page.Width, page.Height));
        }

        /// <summary>
        /// Draws on a GDI+ surface whose page is size (in points).
        /// </summary>
        public static XGraphics FromGraphics(Graphics graphics, XSize size)
        {
            return new XGraphics(graphics, size);
        }

        public void DrawLine(XPen pen, XPoint pt1, XPoint pt2)
        {
            DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
        }

        public void DrawLine(XPen pen, double x1, double y1, double x2, double y2)
        {
            if (core != null)
            {
                core.DrawLine(pen.ToCore(), x1, y1, x2, y2);
                return;
            }
            using (Pen gdiPen = pen.ToGdi())
            {
                gdi.DrawLine(gdiPen, (float)x1, (float)y1, (float)x2, (float)y2);
            }
        }

        public void DrawRectangle(XPen pen, double x, double y, double width, double height)
        {
            if (core != null)
            {
                core.DrawRectangle(pen.ToCore(), x, y, width, height);
                return;
            }
            using (Pen gdiPen = pen.ToGdi())
            {
                gdi.DrawRectangle(gdiPen, (float)x, (float)y, (float)width, (float)height);
            }
        }

        public void DrawRectangle(XBrush brush, double x, double y, double width, double height)
        {
            if (core != null)
            {
                core.DrawRectangle(brush.ToCore(), x, y, width, height);
                return;
            }
            using (Brush gdiBrush = brush.ToGdi())
            {
                gdi.FillRectangle(gdiBrush, (float)x, (float)y, (float)width, (float)height);
            }
        }

        /// <summary>
        /// Draws image stretched over the rectangle x, y, width, height (points).
        /// </summary>
        public void DrawImage(XImage image, double x, double y, double width, double height)
        {
            if (core != null)
            {
                core.DrawImage(image.ToCore(), x, y, width, height);
                return;
            }
            InterpolationMode mode = gdi.InterpolationMode;
            gdi.InterpolationMode = InterpolationMode.HighQualityBicubic;
            gdi.DrawImage(image.Gdi, (float)x, (float)y, (float)width, (float)height);
            gdi.InterpolationMode = mode;
        }

        /// <summary>
        /// Draws text with its baseline at y, starting at x.
        /// </summary>
        public void DrawString(string s, XFont font, XBrush brush, double x, double y)
        {
            DrawString(s, font, brush, new XPoint(x, y), XStringFormat.BaseLineLeft);
        }

        public void DrawString(string s, XFont font, XBrush brush, double x, double y, XStringFormat format)
        {
            DrawString(s, font, brush, new XPoint(x, y), format);
        }

        /// <summary>
        /// Draws one line of text placed against point by format (see XStringFormat).
        /// </summary>
        public void DrawString(string s, XFont font, XBrush brush, XPoint point, XStringFormat format)
        {
            if (string.IsNullOrEmpty(s)) return;
            format = format ?? XStringFormat.BaseLineLeft;
            XSize size = MeasureString(s, font);
            double left = point.X;
            if (format.Alignment == XStringAlignment.Center) left -= size.Width / 2;
            else if (format.Alignment == XStringAlignment.Far) left -= size.Width;
            double top = point.Y;
            switch (format.LineAlignment)
            {
                case XLineAlignment.Center: top -= size.Height / 2; break;
                case XLineAlignment.Far: top -= size.Height; break;
                case XLineAlignment.BaseLine: top -= font.Ascent; break;
            }

            if (core != null)
            {
                core.DrawString(s, font.Core, brush.ToCore(), new Core.XRect(left, top, size.Width, size.Height), Core.XStringFormats.TopLeft);
                return;
            }
            using (System.Drawing.Font gdiFont = font.ToGdi())
            using (Brush gdiBrush = brush.ToGdi())
            {
                TextRenderingHint hint = gdi.TextRenderingHint;
                gdi.TextRenderingHint = TextRenderingHint.AntiAlias;
                // GDI+ puts the cell ascent of the font below the origin, so the top of the
                // line box goes where the measured box starts.
                gdi.DrawString(s, gdiFont, gdiBrush, (float)left, (float)top, StringFormat.GenericTypographic);
                gdi.TextRenderingHint = hint;
            }
        }

        /// <summary>
        /// The width of the text and the line height of the font, in points.
        /// </summary>
        public XSize MeasureString(string text, XFont font) => MeasureText(text, font);

        internal static XSize MeasureText(string text, XFont font)
        {
            lock (typeof(XGraphics))
            {
                Core.XSize size = MeasureContext.MeasureString(text ?? string.Empty, font.Core);
                return new XSize(size.Width, font.GetHeight());
            }
        }

        public void Dispose()
        {
            core?.Dispose();
        }

        private static Core.XGraphics MeasureContext
        {
            get
            {
                if (measureContext == null)
                {
                    FontResolution.Register();
                    measureContext = Core.XGraphics.CreateMeasureContext(new Core.XSize(2000, 2000), Core.XGraphicsUnit.Point, Core.XPageDirection.Downwards);
                }
                return measureContext;
            }
        }
    }

    /// <summary>
    /// Resolves font families for PdfSharpCore from the fonts installed here; a family that is
    /// not installed (Arial on Linux) falls back to a metric-compatible or common sans face.
    /// </summary>
    internal sealed class FontResolution : IFontResolver
    {
        private static readonly object gate = new object();
        private static bool registered;
        private static readonly string[] fallbacks = { "Liberation Sans", "Arimo", "DejaVu Sans", "FreeSans", "Arial" };
        private readonly PdfSharpCore.Utils.FontResolver system = new PdfSharpCore.Utils.FontResolver { NullIfFontNotFound = true };

        public static void Register()
        {
            lock (gate)
            {
                if (registered) return;
                registered = true;
                GlobalFontSettings.FontResolver = new FontResolution();
            }
        }

        public string DefaultFontName => system.DefaultFontName;

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            FontResolverInfo info = system.ResolveTypeface(familyName, isBold, isItalic);
            foreach (string fallback in fallbacks)
            {
                if (info != null) break;
                info = system.ResolveTypeface(fallback, isBold, isItalic);
            }
            return info ?? system.ResolveTypeface(system.DefaultFontName, isBold, isItalic);
        }

        public byte[] GetFont(string faceName) => system.GetFont(faceName);
    }
}
