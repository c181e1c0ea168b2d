// Stand-in for MigraDoc's renderer (MigraDoc.Rendering.dll): lays out the document's sections
// page by page and draws an image or a table onto an XGraphics - a PDF page (through
// PdfSharpCore) or a Graphics (preview, printing) alike, so both show the same layout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Tables;
using PdfSharp.Drawing;

namespace MigraDoc.Rendering
{
    /// <summary>
    /// A rectangle on the page, in points.
    /// </summary>
    public class Area
    {
        internal Area(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public XUnit X { get; }

        public XUnit Y { get; }

        public XUnit Width { get; }

        public XUnit Height { get; }
    }

    public class LayoutInfo
    {
        internal LayoutInfo(Area contentArea)
        {
            ContentArea = contentArea;
        }

        /// <summary>
        /// Where the object's content sits on its page.
        /// </summary>
        public Area ContentArea { get; }
    }

    /// <summary>
    /// Where one top-level object of a section was placed.
    /// </summary>
    public abstract class RenderInfo
    {
        public DocumentObject DocumentObject { get; internal set; }

        public LayoutInfo LayoutInfo { get; internal set; }

        public int PageNumber { get; internal set; }
    }

    public class ImageRenderInfo : RenderInfo
    {
    }

    public class TableRenderInfo : RenderInfo
    {
    }

    /// <summary>
    /// The document laid out on pages: every section starts a page; an object that does not fit
    /// below the one before goes to the next page.
    /// </summary>
    public class FormattedDocument
    {
        private readonly List<RenderInfo> infos = new List<RenderInfo>();

        internal FormattedDocument(Document document)
        {
            // Only DefaultPageSetup is read, so every section gets the same size and margins here;
            // MigraDoc uses each section's own PageSetup and also draws headers and footers, which
            // this stub never places.
            document.DefaultPageSetup.GetEffectiveSize(out double pageWidth, out double pageHeight);
            PageSetup setup = document.DefaultPageSetup;
            double contentWidth = pageWidth - setup.LeftMargin - setup.RightMargin;
            double bottom = pageHeight - setup.BottomMargin;
            int page = 0;
            foreach (Section section in document.Sections)
            {
                page++;
                double y = setup.TopMargin;
                bool pageEmpty = true;
                foreach (DocumentObject element in section.Elements)
                {
                    double width, height, x = setup.LeftMargin;
                    RenderInfo info;
                    if (element is Image image)
                    {
                        Layout.ImageSize(image, out width, out height);
                        if (image.Left == ShapePosition.Center) x += (contentWidth - width) / 2;
                        else if (image.Left == ShapePosition.Right) x += contentWidth - width;
                        info = new ImageRenderInfo();
                    }
                    else if (element is Table table)
                    {
                        TableLayout layout = new TableLayout(table);
                        width = layout.Width;
                        height = layout.Height;
                        info = new TableRenderInfo();
                    }
                    else
                    {
                        // Paragraphs and any other element are skipped without taking space in
                        // this stub, whereas MigraDoc lays them out as well.
                        continue;
                    }
                    // A table is placed as one block: it moves whole to the next page, and if it
                    // is taller than the page it runs past the bottom margin; MigraDoc splits
                    // tables between rows across pages.
                    if (!pageEmpty && y + height > bottom)
                    {
                        page++;
                        y = setup.TopMargin;
                    }
                    info.DocumentObject = element;
                    info.PageNumber = page;
                    info.LayoutInfo = new LayoutInfo(new Area(x, y, width, height));
                    infos.Add(info);
                    y += height;
                    pageEmpty = false;
                }
            }
            PageCount = page;
        }

        public int PageCount { get; }

        /// <summary>
        /// The objects placed on a page (numbered from 1), in order.
        /// </summary>
        public RenderInfo[] GetRenderInfos(int page)
        {
            return infos.Where(i => i.PageNumber == page).ToArray();
        }
    }

    public class DocumentRenderer
    {
        private readonly Document document;

        public DocumentRenderer(Document document)
        {
            this.document = document ?? throw new ArgumentNullException(nameof(document));
        }

        /// <summary>
        /// The layout made by PrepareDocument.
        /// </summary>
        public FormattedDocument FormattedDocument { get; private set; }

        public void PrepareDocument()
        {
            FormattedDocument = new FormattedDocument(document);
        }

        /// <summary>
        /// Draws an image or a table with its top left at (xPosition, yPosition); a table takes
        /// its columns' widths, an image its own size.
        /// </summary>
        public void RenderObject(XGraphics gfx, XUnit xPosition, XUnit yPosition, XUnit width, DocumentObject documentObject)
        {
            // The width argument is ignored here and a paragraph throws; MigraDoc renders
            // paragraphs too, wrapping them to width.
            switch (documentObject)
            {
                case Image image:
                    Layout.ImageSize(image, out double w, out double h);
                    Layout.DrawImage(gfx, image, xPosition, yPosition, w, h);
                    break;
                case Table table:
                    new TableLayout(table).Draw(gfx, xPosition, yPosition);
                    break;
                default:
                    throw new ArgumentException("Only images and tables can be rendered on their own.", nameof(documentObject));
            }
        }
    }

    /// <summary>
    /// Image sizes and drawing, and paragraph line layout.
    /// </summary>
    internal static class Layout
    {
        /// <summary>
        /// A fixed 1.25 cm stop; MigraDoc takes Document.DefaultTabStop and the paragraph's own
        /// TabStops, which this stub never reads.
        /// </summary>
        private const double DefaultTabStop = 1.25 / 2.54 * 72.0;

        /// <summary>
        /// The bitmap an image names (a file, or "base64:" bytes); null when it cannot be read.
        /// </summary>
        internal static System.Drawing.Image Load(Image image)
        {
            try
            {
                string name = image.Name ?? string.Empty;
                if (name.StartsWith("base64:", StringComparison.Ordinal))
                {
                    byte[] bytes = Convert.FromBase64String(name.Substring(7));
                    using (var stream = new MemoryStream(bytes))
                    {
                        return new System.Drawing.Bitmap(System.Drawing.Image.FromStream(stream));
                    }
                }
                if (File.Exists(name))
                {
                    using (var source = System.Drawing.Image.FromFile(name))
                    {
                        return new System.Drawing.Bitmap(source);
                    }
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is ArgumentException || exception is IOException || exception is OutOfMemoryException)
            {
            }
            return null;
        }

        /// <summary>
        /// The drawn size in points: set sides as given; with LockAspectRatio one set side gives
        /// the other; unset sides come from the image at its resolution.
        /// </summary>
        internal static void ImageSize(Image image, out double width, out double height)
        {
            // The image's ScaleWidth, ScaleHeight and Resolution are not applied in this stub,
            // unlike MigraDoc.
            double naturalWidth = 72, naturalHeight = 72;
            using (System.Drawing.Image bitmap = Load(image))
            {
                if (bitmap != null)
                {
                    naturalWidth = bitmap.Width * 72.0 / (bitmap.HorizontalResolution > 0 ? bitmap.HorizontalResolution : 96.0);
                    naturalHeight = bitmap.Height * 72.0 / (bitmap.VerticalResolution > 0 ? bitmap.VerticalResolution : 96.0);
                }
            }
            Unit? setWidth = image.WidthSet, setHeight = image.HeightSet;
            if (setWidth.HasValue && setHeight.HasValue)
            {
                width = setWidth.Value;
                height = setHeight.Value;
            }
            else if (setWidth.HasValue)
            {
                width = setWidth.Value;
                height = image.LockAspectRatio && naturalWidth > 0 ? width * naturalHeight / naturalWidth : naturalHeight;
            }
            else if (setHeight.HasValue)
            {
                height = setHeight.Value;
                width = image.LockAspectRatio && naturalHeight > 0 ? height * naturalWidth / naturalHeight : naturalWidth;
            }
            else
            {
                width = naturalWidth;
                height = naturalHeight;
            }
        }

        internal static void DrawImage(XGraphics gfx, Image image, double x, double y, double width, double height)
        {
            System.Drawing.Image bitmap = Load(image);
            if (bitmap == null)
            {
                // As MigraDoc does for a missing image: a crossed frame where it would be.
                var pen = new XPen(XColor.FromArgb(255, 0, 0), 0.5);
                gfx.DrawRectangle(pen, x, y, width, height);
                gfx.DrawLine(pen, x, y, x + width, y + height);
                gfx.DrawLine(pen, x + width, y, x, y + height);
                return;
            }
            using (bitmap)
            {
                gfx.DrawImage(XImage.FromGdiPlusImage(bitmap), x, y, width, height);
            }
        }

        /// <summary>
        /// The font a paragraph's text is set in: its own, then the cell's, then Arial 10 pt black.
        /// </summary>
        internal static void EffectiveFont(Paragraph paragraph, ParagraphFormat cellFormat, out XFont font, out XBrush brush)
        {
            // Paragraph and document styles and underline play no part here, unlike MigraDoc,
            // where a paragraph inherits its font from its style and the Normal style.
            DocumentObjectModel.Font own = paragraph.Format?.Font, cell = cellFormat?.Font;
            string name = !string.IsNullOrWhiteSpace(own?.Name) ? own.Name : !string.IsNullOrWhiteSpace(cell?.Name) ? cell.Name : "Arial";
            double size = own != null && own.Size.Point > 0 ? own.Size.Point : cell != null && cell.Size.Point > 0 ? cell.Size.Point : 10;
            DocumentObjectModel.Font styleSource = own ?? cell;
            XFontStyle style = XFontStyle.Regular;
            if (styleSource != null && styleSource.Bold) style |= XFontStyle.Bold;
            if (styleSource != null && styleSource.Italic) style |= XFontStyle.Italic;
            DocumentObjectModel.Color color = own != null && !own.Color.IsEmpty ? own.Color : cell != null && !cell.Color.IsEmpty ? cell.Color : Colors.Black;
            font = new XFont(name, size, style);
            brush = new XSolidBrush(XColor.FromArgb(color.R, color.G, color.B));
        }

        internal static ParagraphAlignment EffectiveAlignment(Paragraph paragraph, ParagraphFormat cellFormat)
        {
            return paragraph.Format?.AlignmentSet ?? cellFormat?.AlignmentSet ?? ParagraphAlignment.Left;
        }

        /// <summary>
        /// Breaks a paragraph into lines no wider than width (words wrap at spaces; a tab goes to
        /// the next 1.25 cm stop).
        /// </summary>
        internal static List<Line> BreakLines(Paragraph paragraph, ParagraphFormat cellFormat, double width)
        {
            // Indents, SpaceBefore, SpaceAfter and LineSpacing of the paragraph format are not
            // applied in this stub; MigraDoc applies them.
            EffectiveFont(paragraph, cellFormat, out XFont font, out XBrush brush);
            double lineHeight = font.GetHeight();
            double ascent = font.Ascent;
            var lines = new List<Line>();
            var line = new Line(lineHeight, ascent);
            lines.Add(line);

            void NewLine()
            {
                line = new Line(lineHeight, ascent);
                lines.Add(line);
            }

            foreach (object element in paragraph.Elements)
            {
                if (element is Paragraph.Inline inline)
                {
                    if (inline == Paragraph.Inline.LineBreak)
                    {
                        NewLine();
                    }
                    else
                    {
                        line.X = (Math.Floor(line.X / DefaultTabStop + 1e-9) + 1) * DefaultTabStop;
                    }
                }
                else if (element is Image image)
                {
                    ImageSize(image, out double w, out double h);
                    if (line.Items.Count > 0 && line.X + w > width) NewLine();
                    line.Items.Add(new Item { X = line.X, Image = image, Width = w, Height = h });
                    line.X += w;
                    line.Width = line.X;
                    line.Ascent = Math.Max(line.Ascent, h);
                    line.Height = Math.Max(line.Height, h + (lineHeight - ascent));
                }
                else if (element is string text)
                {
                    foreach (string word in SplitWords(text))
                    {
                        double w = XGraphics.MeasureText(word, font).Width;
                        bool space = word.Trim().Length == 0;
                        if (!space && line.Items.Count > 0 && line.X + w > width) NewLine();
                        if (space && line.Items.Count == 0 && lines.Count > 1) continue;
                        line.Items.Add(new Item { X = line.X, Text = word, Font = font, Brush = brush, Width = w });
                        line.X += w;
                        if (!space) line.Width = line.X;
                    }
                }
            }
            return lines;
        }

        private static IEnumerable<string> SplitWords(string text)
        {
            int start = 0;
            for (int i = 1; i <= text.Length; i++)
            {
                if (i == text.Length || (text[i] == ' ') != (text[i - 1] == ' '))
                {
                    yield return text.Substring(start, i - start);
                    start = i;
                }
            }
        }

        internal static void DrawLines(XGraphics gfx, List<Line> lines, ParagraphAlignment alignment, double left, double top, double width)
        {
            double y = top;
            foreach (Line line in lines)
            {
                double offset = 0;
                // Justify falls through to left alignment in this stub; MigraDoc stretches the
                // spaces of justified lines.
                if (alignment == ParagraphAlignment.Center) offset = (width - line.Width) / 2;
                else if (alignment == ParagraphAlignment.Right) offset = width - line.Width;
                foreach (Item item in line.Items)
                {
                    double x = left + offset + item.X;
                    if (item.Image != null)
                    {
                        DrawImage(gfx, item.Image, x, y + line.Ascent - item.Height, item.Width, item.Height);
                    }
                    else if (item.Text.Trim().Length > 0)
                    {
                        gfx.DrawString(item.Text, item.Font, item.Brush, new XPoint(x, y + line.Ascent), XStringFormat.BaseLineLeft);
                    }
                }
                y += line.Height;
            }
        }

        internal sealed class Line
        {
            public Line(double height, double ascent)
            {
                Height = height;
                Ascent = ascent;
            }

            public List<Item> Items { get; } = new List<Item>();

            public double X { get; set; }

            public double Width { get; set; }

            public double Height { get; set; }

            public double Ascent { get; set; }
        }

        internal sealed class Item
        {
            public double X;
            public double Width;
            public double Height;
            public string Text;
            public XFont Font;
            public XBrush Brush;
            public Image Image;
        }
    }

    /// <summary>
    /// A table laid out: column lefts from their widths, row heights from Row.Height grown to
    /// fit the cells' paragraphs (a merged cell grows the last row it covers).
    /// </summary>
    internal sealed class TableLayout
    {
        private readonly Table table;
        private readonly double[] columnLeft;
        private readonly double[] rowTop;
        private readonly double[] rowHeight;

        public TableLayout(Table table)
        {
            this.table = table;
            int columns = table.Columns.Count, rows = table.Rows.Count;
            columnLeft = new double[columns + 1];
            for (int c = 0; c < columns; c++) columnLeft[c + 1] = columnLeft[c] + table.Columns[c].Width;
            rowHeight = new double[rows];
            // Height always acts as a minimum in this stub; MigraDoc reads Row.HeightRule, where
            // Exactly keeps the height even when the content needs more.
            for (int r = 0; r < rows; r++) rowHeight[r] = Math.Max(0, table.Rows[r].Height);

            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    Cell cell = table.Rows[r][c];
                    if (Covered(r, c)) continue;
                    int lastRow = Math.Min(rows - 1, r + Math.Max(0, cell.MergeDown));
                    double needed = ContentHeight(cell, CellWidth(c, cell));
                    double span = 0;
                    for (int k = r; k <= lastRow; k++) span += rowHeight[k];
                    if (needed > span) rowHeight[lastRow] += needed - span;
                }
            }
            rowTop = new double[rows + 1];
            for (int r = 0; r < rows; r++) rowTop[r + 1] = rowTop[r] + rowHeight[r];
        }

        public double Width => columnLeft[columnLeft.Length - 1];

        public double Height => rowTop[rowTop.Length - 1];

        public void Draw(XGraphics gfx, double x, double y)
        {
            int columns = table.Columns.Count, rows = table.Rows.Count;
            // Only the table-wide Borders are drawn, as a full frame round each cell; MigraDoc
            // also takes row, column and cell borders side by side, and cell shading.
            XPen border = table.Borders.Visible && table.Borders.Width.Point > 0
                ? new XPen(XColor.FromArgb(table.Borders.Color.R, table.Borders.Color.G, table.Borders.Color.B), table.Borders.Width)
                : null;
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    if (Covered(r, c)) continue;
                    Cell cell = table.Rows[r][c];
                    int lastRow = Math.Min(rows - 1, r + Math.Max(0, cell.MergeDown));
                    int lastColumn = Math.Min(columns - 1, c + Math.Max(0, cell.MergeRight));
                    double left = x + columnLeft[c], right = x + columnLeft[lastColumn + 1];
                    double top = y + rowTop[r], bottom = y + rowTop[lastRow + 1];

                    double inner = CellWidth(c, cell);
                    double content = ContentHeight(cell, inner);
                    // Top and bottom padding are not applied in this stub, so text starts at the
                    // cell's top edge; MigraDoc offsets it by them.
                    double textTop = top;
                    if (cell.VerticalAlignment == VerticalAlignment.Center) textTop = top + (bottom - top - content) / 2;
                    else if (cell.VerticalAlignment == VerticalAlignment.Bottom) textTop = bottom - content;
                    foreach (Paragraph paragraph in cell.Paragraphs)
                    {
                        List<Layout.Line> lines = Layout.BreakLines(paragraph, cell.Format, inner);
                        Layout.DrawLines(gfx, lines, Layout.EffectiveAlignment(paragraph, cell.Format), left + table.LeftPadding, textTop, inner);
                        textTop += lines.Sum(l => l.Height);
                    }

                    if (border != null)
                    {
                        gfx.DrawLine(border, left, top, right, top);
                        gfx.DrawLine(border, right, top, right, bottom);
                        gfx.DrawLine(border, right, bottom, left, bottom);
                        gfx.DrawLine(border, left, bottom, left, top);
                    }
                }
            }
        }

        /// <summary>
        /// Whether a cell lies under another cell's merge.
        /// </summary>
        private bool Covered(int row, int column)
        {
            for (int r = 0; r <= row; r++)
            {
                for (int c = 0; c <= column; c++)
                {
                    if (r == row && c == column) continue;
                    Cell cell = table.Rows[r][c];
                    if (r + Math.Max(0, cell.MergeDown) >= row && c + Math.Max(0, cell.MergeRight) >= column && !CoveredDirect(r, c)) return true;
                }
            }
            return false;
        }

        private bool CoveredDirect(int row, int column)
        {
            for (int r = 0; r <= row; r++)
            {
                for (int c = 0; c <= column; c++)
                {
                    if (r == row && c == column) continue;
                    Cell cell = table.Rows[r][c];
                    if (r + Math.Max(0, cell.MergeDown) >= row && c + Math.Max(0, cell.MergeRight) >= column) return true;
                }
            }
            return false;
        }

        private double CellWidth(int column, Cell cell)
        {
            int lastColumn = Math.Min(table.Columns.Count - 1, column + Math.Max(0, cell.MergeRight));
            return Math.Max(0, columnLeft[lastColumn + 1] - columnLeft[column] - table.LeftPadding - table.RightPadding);
        }

        private static double ContentHeight(Cell cell, double width)
        {
            double height = 0;
            foreach (Paragraph paragraph in cell.Paragraphs)
            {
                height += Layout.BreakLines(paragraph, cell.Format, width).Sum(l => l.Height);
            }
            return height;
        }
    }
}
