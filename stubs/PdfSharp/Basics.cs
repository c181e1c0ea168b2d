// Stand-in for PDFsharp's GDI+ build (PdfSharp.dll), part 1: units, sizes, points, colours,
// pens, brushes, fonts, string formats and page sizes, with the System.Drawing conversions src/
// relies on (PointF to XPoint, Font to XFont, Pen to XPen, Image to XImage). Each maps to the
// served PdfSharpCore type for PDF output and to System.Drawing for a Graphics target.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Core = PdfSharpCore.Drawing;

namespace PdfSharp
{
    public enum PageSize
    {
        Undefined = 0,
        A0,
        A1,
        A2,
        A3,
        A4,
        A5,
        Letter,
        Legal,
        Ledger
    }

    public enum PageOrientation
    {
        Portrait = 0,
        Landscape = 1
    }

    /// <summary>
    /// The portrait size of each page size in points.
    /// </summary>
    public static class PageSizeConverter
    {
        public static PdfSharp.Drawing.XSize ToSize(PageSize value)
        {
            switch (value)
            {
                case PageSize.A0: return new PdfSharp.Drawing.XSize(2384, 3370);
                case PageSize.A1: return new PdfSharp.Drawing.XSize(1684, 2384);
                case PageSize.A2: return new PdfSharp.Drawing.XSize(1191, 1684);
                case PageSize.A3: return new PdfSharp.Drawing.XSize(842, 1191);
                case PageSize.A4: return new PdfSharp.Drawing.XSize(595, 842);
                case PageSize.A5: return new PdfSharp.Drawing.XSize(420, 595);
                case PageSize.Letter: return new PdfSharp.Drawing.XSize(612, 792);
                case PageSize.Legal: return new PdfSharp.Drawing.XSize(612, 1008);
                case PageSize.Ledger: return new PdfSharp.Drawing.XSize(1224, 792);
                default: throw new ArgumentException("Page size not supported: " + value, nameof(value));
            }
        }
    }
}

namespace PdfSharp.Drawing
{
    /// <summary>
    /// A length, held in points (1/72 inch), converting to and from a number of points.
    /// </summary>
    public struct XUnit
    {
        private readonly double points;

        private XUnit(double points)
        {
            this.points = points;
        }

        public double Point => points;

        public double Inch => points / 72.0;

        public double Centimeter => points / 72.0 * 2.54;

        public double Millimeter => points / 72.0 * 25.4;

        public static XUnit FromPoint(double value) => new XUnit(value);

        public static XUnit FromInch(double value) => new XUnit(value * 72.0);

        public static XUnit FromCentimeter(double value) => new XUnit(value * 72.0 / 2.54);

        public static XUnit FromMillimeter(double value) => new XUnit(value * 72.0 / 25.4);

        public static implicit operator double(XUnit value) => value.points;

        public static implicit operator XUnit(double points) => new XUnit(points);

        public override string ToString() => points.ToString(System.Globalization.CultureInfo.CurrentCulture);
    }

    public struct XSize
    {
        public XSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public struct XPoint
    {
        public XPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public static implicit operator XPoint(PointF point) => new XPoint(point.X, point.Y);

        public static implicit operator XPoint(System.Drawing.Point point) => new XPoint(point.X, point.Y);
    }

    public struct XColor
    {
        private XColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public static XColor FromArgb(int red, int green, int blue) => FromArgb(255, red, green, blue);

        public static XColor FromArgb(int alpha, int red, int green, int blue)
        {
            return new XColor(Clamp(alpha), Clamp(red), Clamp(green), Clamp(blue));
        }

        public static implicit operator XColor(Color color) => FromArgb(color.A, color.R, color.G, color.B);

        internal Color ToGdi() => Color.FromArgb(A, R, G, B);

        internal Core.XColor ToCore() => Core.XColor.FromArgb(A, R, G, B);

        private static byte Clamp(int value) => (byte)Math.Max(0, Math.Min(255, value));
    }

    public static class XColors
    {
        public static XColor Black => XColor.FromArgb(0, 0, 0);
    }

    public abstract class XBrush
    {
        internal abstract Brush ToGdi();

        internal abstract Core.XBrush ToCore();
    }

    public class XSolidBrush : XBrush
    {
        public XSolidBrush(XColor color)
        {
            Color = color;
        }

        public XColor Color { get; set; }

        internal override Brush ToGdi() => new SolidBrush(Color.ToGdi());

        internal override Core.XBrush ToCore() => new Core.XSolidBrush(Color.ToCore());
    }

    public static class XBrushes
    {
        public static XSolidBrush Black => new XSolidBrush(XColors.Black);
    }

    /// <summary>
    /// A pen: colour and width in points.
    /// </summary>
    public class XPen
    {
        public XPen(XColor color, double width)
        {
            Color = color;
            Width = width;
        }

        public XColor Color { get; set; }

        public double Width { get; set; }

        /// <summary>
        /// A GDI+ pen's colour and width (its width taken as points).
        /// </summary>
        public static implicit operator XPen(Pen pen) => new XPen(pen.Color, pen.Width);

        internal Pen ToGdi() => new Pen(Color.ToGdi(), (float)Width);

        internal Core.XPen ToCore() => new Core.XPen(Color.ToCore(), Width);
    }

    [Flags]
    public enum XFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
        Underline = 4,
        Strikeout = 8
    }

    /// <summary>
    /// A font: family, size in points and style. Its metrics are PdfSharpCore's for the font
    /// file the family resolves to, so text is measured alike for a PDF page and a Graphics.
    /// </summary>
    public class XFont
    {
        private Core.XFont core;

        public XFont(string familyName, double emSize, XFontStyle style = XFontStyle.Regular)
        {
            Name = string.IsNullOrWhiteSpace(familyName) ? "Arial" : familyName;
            Size = emSize;
            Style = style;
        }

        /// <summary>
        /// The family, size (in points) and style of a GDI+ font.
        /// </summary>
        public XFont(System.Drawing.Font font) : this(font.FontFamily.Name, font.SizeInPoints, (XFontStyle)(int)font.Style)
        {
        }

        public static implicit operator XFont(System.Drawing.Font font) => new XFont(font);

        public string Name { get; }

        public double Size { get; }

        public XFontStyle Style { get; }

        public bool Bold => (Style & XFontStyle.Bold) != 0;

        public bool Italic => (Style & XFontStyle.Italic) != 0;

        /// <summary>
        /// The line spacing in points.
        /// </summary>
        public double GetHeight() => Core.GetHeight();

        /// <summary>
        /// The height above the baseline in points.
        /// </summary>
        internal double Ascent => Size * Core.CellAscent / Core.FontFamily.GetEmHeight(Core.Style);

        internal Core.XFont Core
        {
            get
            {
                if (core == null)
                {
                    FontResolution.Register();
                    core = new Core.XFont(Name, Size, (Core.XFontStyle)(int)Style);
                }
                return core;
            }
        }

        /// <summary>
        /// The GDI+ font to draw with on a Graphics whose world units are points.
        /// </summary>
        internal System.Drawing.Font ToGdi() => new System.Drawing.Font(Name, (float)Size, (FontStyle)(int)(Style & XFontStyle.BoldItalic), GraphicsUnit.World);
    }

    public enum XStringAlignment
    {
        Near = 0,
        Center = 1,
        Far = 2
    }

    public enum XLineAlignment
    {
        Near = 0,
        Center = 1,
        Far = 2,
        BaseLine = 3
    }

    /// <summary>
    /// Where text stands against the point it is drawn at: Alignment horizontally (Near: starts
    /// there), LineAlignment vertically (Near: its top there, BaseLine: its baseline there).
    /// </summary>
    public class XStringFormat
    {
        public XStringAlignment Alignment { get; set; }

        public XLineAlignment LineAlignment { get; set; }

        public static XStringFormat TopLeft => new XStringFormat { Alignment = XStringAlignment.Near, LineAlignment = XLineAlignment.Near };

        public static XStringFormat Center => new XStringFormat { Alignment = XStringAlignment.Center, LineAlignment = XLineAlignment.Center };

        internal static XStringFormat BaseLineLeft => new XStringFormat { Alignment = XStringAlignment.Near, LineAlignment = XLineAlignment.BaseLine };
    }

    /// <summary>
    /// A raster image, kept as a GDI+ image and as PNG bytes for PdfSharpCore.
    /// </summary>
    public class XImage : IDisposable
    {
        private byte[] png;
        private Core.XImage core;

        private XImage(System.Drawing.Image image)
        {
            Gdi = image;
        }

        internal System.Drawing.Image Gdi { get; }

        public int PixelWidth => Gdi.Width;

        public int PixelHeight => Gdi.Height;

        /// <summary>
        /// Width and height in points at the image's resolution (96 dpi when it has none).
        /// </summary>
        public double PointWidth => Gdi.Width * 72.0 / (Gdi.HorizontalResolution > 0 ? Gdi.HorizontalResolution : 96.0);

        public double PointHeight => Gdi.Height * 72.0 / (Gdi.VerticalResolution > 0 ? Gdi.VerticalResolution : 96.0);

        public static XImage FromGdiPlusImage(System.Drawing.Image image) => new XImage(image);

        public static XImage FromFile(string path) => new XImage(System.Drawing.Image.FromFile(path));

        public static implicit operator XImage(System.Drawing.Image image) => FromGdiPlusImage(image);

        internal Core.XImage ToCore()
        {
            if (core == null)
            {
                if (png == null)
                {
                    using (var stream = new MemoryStream())
                    {
                        Gdi.Save(stream, ImageFormat.Png);
                        png = stream.ToArray();
                    }
                }
                byte[] bytes = png;
                core = Core.XImage.FromStream(() => new MemoryStream(bytes));
            }
            return core;
        }

        public void Dispose()
        {
            core?.Dispose();
        }
    }
}
