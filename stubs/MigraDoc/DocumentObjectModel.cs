// Stand-in for MigraDoc's document object model (MigraDoc.DocumentObjectModel.dll): the
// document, sections, page setup, units, fonts, colours, paragraphs, tables and images the
// section report builds. MigraDoc.Rendering (Rendering.cs) lays them out and draws them.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MigraDoc.DocumentObjectModel
{
    using MigraDoc.DocumentObjectModel.Shapes;
    using MigraDoc.DocumentObjectModel.Tables;

    /// <summary>
    /// A length, held in points, converting to and from a number of points.
    /// </summary>
    public struct Unit
    {
        private readonly double points;

        public Unit(double point)
        {
            points = point;
        }

        public double Point => points;

        public double Centimeter => points / 72.0 * 2.54;

        public double Millimeter => points / 72.0 * 25.4;

        public double Inch => points / 72.0;

        public static Unit FromPoint(double value) => new Unit(value);

        public static Unit FromCentimeter(double value) => new Unit(value * 72.0 / 2.54);

        public static Unit FromMillimeter(double value) => new Unit(value * 72.0 / 25.4);

        public static Unit FromInch(double value) => new Unit(value * 72.0);

        public static implicit operator Unit(double points) => new Unit(points);

        public static implicit operator double(Unit value) => value.points;

        /// <summary>
        /// The number of points (as the report settings store a font size).
        /// </summary>
        public override string ToString() => points.ToString(CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// An RGB colour; the default value is empty (inherit).
    /// </summary>
    public struct Color
    {
        private readonly bool isSet;

        private Color(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
            isSet = true;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public bool IsEmpty => !isSet;

        public static Color FromRgb(byte r, byte g, byte b) => new Color(r, g, b);

        internal System.Drawing.Color ToGdi() => System.Drawing.Color.FromArgb(R, G, B);

        public override string ToString() => IsEmpty ? "Empty" : "RGB(" + R + "," + G + "," + B + ")";
    }

    public static class Colors
    {
        public static Color Black => Color.FromRgb(0, 0, 0);
    }

    /// <summary>
    /// A font: family name, size, bold, italic and colour; what is not set is inherited (from
    /// the cell, then Arial 10 pt black).
    /// </summary>
    public class Font
    {
        public Font()
        {
        }

        public Font(string name, Unit size)
        {
            Name = name;
            Size = size;
        }

        public string Name { get; set; }

        public Unit Size { get; set; }

        public bool Bold { get; set; }

        public bool Italic { get; set; }

        public Color Color { get; set; }
    }

    public enum ParagraphAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
        Justify = 3
    }

    /// <summary>
    /// How a paragraph is set; the alignment and font properties left unset are inherited.
    /// </summary>
    public class ParagraphFormat
    {
        private ParagraphAlignment? alignment;

        public Font Font { get; set; }

        public ParagraphAlignment Alignment
        {
            get => alignment ?? ParagraphAlignment.Left;
            set => alignment = value;
        }

        internal ParagraphAlignment? AlignmentSet => alignment;
    }

    /// <summary>
    /// Anything a section, paragraph or cell holds.
    /// </summary>
    public abstract class DocumentObject
    {
    }

    /// <summary>
    /// A paragraph: text, tabs, line breaks and inline images.
    /// </summary>
    public class Paragraph : DocumentObject
    {
        internal List<object> Elements { get; } = new List<object>();

        /// <summary>
        /// Its format; parts not set come from the cell's format.
        /// </summary>
        public ParagraphFormat Format { get; set; } = new ParagraphFormat();

        public void AddText(string text)
        {
            if (!string.IsNullOrEmpty(text)) Elements.Add(text);
        }

        public void AddTab() => Elements.Add(Inline.Tab);

        public void AddLineBreak() => Elements.Add(Inline.LineBreak);

        /// <summary>
        /// Adds an image from a file, or from "base64:" followed by the image bytes.
        /// </summary>
        public Image AddImage(string fileName)
        {
            var image = new Image(fileName);
            Elements.Add(image);
            return image;
        }

        internal enum Inline
        {
            Tab,
            LineBreak
        }
    }

    public enum Orientation
    {
        Portrait = 0,
        Landscape = 1
    }

    public enum PageFormat
    {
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

    /// <summary>
    /// Page size, orientation and margins. A PageWidth or PageHeight set overrides the
    /// format's; landscape exchanges width and height.
    /// </summary>
    public class PageSetup
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;

        public PageFormat PageFormat { get; set; } = PageFormat.A4;

        public Unit PageWidth { get; set; }

        public Unit PageHeight { get; set; }

        public Unit TopMargin { get; set; } = Unit.FromCentimeter(2.5);

        public Unit BottomMargin { get; set; } = Unit.FromCentimeter(2);

        public Unit LeftMargin { get; set; } = Unit.FromCentimeter(2.5);

        public Unit RightMargin { get; set; } = Unit.FromCentimeter(2.5);

        /// <summary>
        /// The portrait width and height of a page format.
        /// </summary>
        public static void GetPageSize(PageFormat pageFormat, out Unit pageWidth, out Unit pageHeight)
        {
            PdfSharp.Drawing.XSize size = PdfSharp.PageSizeConverter.ToSize((PdfSharp.PageSize)Enum.Parse(typeof(PdfSharp.PageSize), pageFormat.ToString()));
            pageWidth = size.Width;
            pageHeight = size.Height;
        }

        internal void GetEffectiveSize(out double width, out double height)
        {
            GetPageSize(PageFormat, out Unit w, out Unit h);
            width = PageWidth.Point > 0 ? PageWidth.Point : w.Point;
            height = PageHeight.Point > 0 ? PageHeight.Point : h.Point;
            if (Orientation == Orientation.Landscape)
            {
                double swap = width;
                width = height;
                height = swap;
            }
        }
    }

    /// <summary>
    /// A section: its objects start on a new page.
    /// </summary>
    public class Section : DocumentObject
    {
        internal List<DocumentObject> Elements { get; } = new List<DocumentObject>();

        public void Add(Image image) => Elements.Add(image);

        public void Add(Table table) => Elements.Add(table);
    }

    public class Document : DocumentObject
    {
        internal List<Section> Sections { get; } = new List<Section>();

        public PageSetup DefaultPageSetup { get; } = new PageSetup();

        public Section AddSection()
        {
            var section = new Section();
            Sections.Add(section);
            return section;
        }

        public Section LastSection => Sections.Count == 0 ? null : Sections[Sections.Count - 1];
    }
}

namespace MigraDoc.DocumentObjectModel.Shapes
{
    public enum ShapePosition
    {
        Undefined = 0,
        Left,
        Right,
        Center,
        Top,
        Bottom,
        Inside,
        Outside
    }

    /// <summary>
    /// Space kept free around a shape.
    /// </summary>
    public class WrapFormat
    {
        public Unit DistanceTop { get; set; }

        public Unit DistanceBottom { get; set; }

        public Unit DistanceLeft { get; set; }

        public Unit DistanceRight { get; set; }
    }

    /// <summary>
    /// An image from a file or from "base64:" bytes. Width and Height left unset come from the
    /// image (at its resolution), or, with LockAspectRatio, from the one that is set.
    /// </summary>
    public class Image : DocumentObject
    {
        private Unit? width;
        private Unit? height;

        public Image()
        {
        }

        public Image(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public Unit Width
        {
            get => width ?? new Unit(0);
            set => width = value;
        }

        public Unit Height
        {
            get => height ?? new Unit(0);
            set => height = value;
        }

        public bool LockAspectRatio { get; set; }

        public ShapePosition Left { get; set; }

        public ShapePosition Top { get; set; }

        public WrapFormat WrapFormat { get; set; } = new WrapFormat();

        internal Unit? WidthSet => width;

        internal Unit? HeightSet => height;
    }
}

namespace MigraDoc.DocumentObjectModel.Tables
{
    public enum VerticalAlignment
    {
        Top = 0,
        Center = 1,
        Bottom = 2
    }

    /// <summary>
    /// The lines of a table's cells: drawn round every cell when Visible.
    /// </summary>
    public class Borders
    {
        public bool Visible { get; set; }

        public Unit Width { get; set; } = 0.5;

        public Color Color { get; set; } = Colors.Black;
    }

    public class Column
    {
        internal Column(Table table)
        {
            Table = table;
        }

        public Table Table { get; }

        public int Index => Table.Columns.IndexOf(this);

        public Unit Width { get; set; } = Unit.FromCentimeter(2.5);
    }

    /// <summary>
    /// A row; Height is its least height (content can make it taller).
    /// </summary>
    public class Row
    {
        private readonly List<Cell> cells = new List<Cell>();

        internal Row(Table table)
        {
            Table = table;
            for (int c = 0; c < table.Columns.Count; c++) cells.Add(new Cell(this, table.Columns[c]));
        }

        public Table Table { get; }

        public int Index => Table.Rows.IndexOf(this);

        public Unit Height { get; set; }

        public Cell this[int index] => cells[index];

        internal void AddCell(Column column) => cells.Add(new Cell(this, column));
    }

    public class Cell
    {
        internal Cell(Row row, Column column)
        {
            Row = row;
            Column = column;
        }

        public Row Row { get; }

        public Column Column { get; }

        /// <summary>
        /// The format of the paragraphs in the cell (what they do not set themselves).
        /// </summary>
        public ParagraphFormat Format { get; set; } = new ParagraphFormat();

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Top;

        /// <summary>
        /// How many rows below this cell it covers.
        /// </summary>
        public int MergeDown { get; set; }

        /// <summary>
        /// How many columns right of this cell it covers.
        /// </summary>
        public int MergeRight { get; set; }

        internal List<Paragraph> Paragraphs { get; } = new List<Paragraph>();

        public Paragraph AddParagraph()
        {
            var paragraph = new Paragraph();
            Paragraphs.Add(paragraph);
            return paragraph;
        }
    }

    public class Table : DocumentObject
    {
        internal List<Column> Columns { get; } = new List<Column>();

        internal List<Row> RowList { get; } = new List<Row>();

        public Table()
        {
            Rows = new RowCollection(this);
        }

        public Borders Borders { get; } = new Borders();

        /// <summary>
        /// Space between a cell's side lines and its paragraphs.
        /// </summary>
        public Unit LeftPadding { get; set; } = Unit.FromCentimeter(0.12);

        public Unit RightPadding { get; set; } = Unit.FromCentimeter(0.12);

        public RowCollection Rows { get; }

        public Column AddColumn()
        {
            var column = new Column(this);
            Columns.Add(column);
            foreach (Row row in RowList) row.AddCell(column);
            return column;
        }

        public Row AddRow()
        {
            var row = new Row(this);
            RowList.Add(row);
            return row;
        }

        public class RowCollection
        {
            private readonly Table table;

            internal RowCollection(Table table)
            {
                this.table = table;
            }

            public Row this[int index] => table.RowList[index];

            public int Count => table.RowList.Count;

            internal int IndexOf(Row row) => table.RowList.IndexOf(row);
        }
    }
}
