// Stand-in for FarPoint Spread for Windows Forms (FarPoint.Win.Spread.dll): the sheet model
// the grids use - cells, columns, rows, column header, selection ranges and cell types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace FarPoint.Win.Spread.Model
{
    /// <summary>
    /// A block of cells: RowCount rows from Row and ColumnCount columns from Column.
    /// </summary>
    public class CellRange
    {
        public CellRange(int row, int column, int rowCount, int columnCount)
        {
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int Row { get; set; }

        public int Column { get; set; }

        public int RowCount { get; set; }

        public int ColumnCount { get; set; }

        public bool Contains(int row, int column)
        {
            return row >= Row && row < Row + RowCount && column >= Column && column < Column + ColumnCount;
        }
    }

    /// <summary>
    /// Which headers SaveTextFile writes before the cells.
    /// </summary>
    public enum IncludeHeaders
    {
        None = 0,
        RowHeadersCustomOnly = 1,
        ColumnHeadersCustomOnly = 2,
        BothCustomOnly = 3
    }
}

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>
    /// How the cells of a column show and take their values.
    /// </summary>
    public abstract class BaseCellType
    {
        /// <summary>
        /// The value a cell of this type keeps for text typed or set into it.
        /// </summary>
        internal virtual object Parse(string text) => text;
    }

    /// <summary>
    /// Plain text cells (the default).
    /// </summary>
    public class TextCellType : BaseCellType
    {
    }

    /// <summary>
    /// Check box cells holding a bool.
    /// </summary>
    public class CheckBoxCellType : BaseCellType
    {
        internal override object Parse(string text)
        {
            return bool.TryParse(text, out bool value) ? value : (object)false;
        }
    }

    /// <summary>
    /// Drop-down cells holding one of Items.
    /// </summary>
    public class ComboBoxCellType : BaseCellType
    {
        public string[] Items { get; set; } = new string[0];

        public bool Editable { get; set; }
    }

    /// <summary>
    /// Colour cells holding a System.Drawing.Color, shown as their colour and picked with the
    /// colour dialog on a double click.
    /// </summary>
    public class ColorPickerCellType : BaseCellType
    {
        internal override object Parse(string text)
        {
            Color color = Color.FromName(text ?? string.Empty);
            return color.IsKnownColor ? color : Color.Empty;
        }
    }
}

namespace FarPoint.Win.Spread
{
    using FarPoint.Win.Spread.CellType;
    using FarPoint.Win.Spread.Model;

    /// <summary>
    /// One cell of a sheet (or of its column header).
    /// </summary>
    public class Cell
    {
        private readonly SheetView sheet;
        private readonly bool header;

        internal Cell(SheetView sheet, int row, int column, bool header)
        {
            this.sheet = sheet;
            this.header = header;
            Row = row;
            Column = column;
        }

        public int Row { get; }

        public int Column { get; }

        /// <summary>
        /// The cell's text: its value as shown (for a header cell, the column's label).
        /// </summary>
        public string Text
        {
            get => header ? sheet.Columns[Column].Label : sheet.GetText(Row, Column);
            set
            {
                if (header) sheet.Columns[Column].Label = value;
                else sheet.SetText(Row, Column, value);
            }
        }

        public object Value
        {
            get => header ? sheet.Columns[Column].Label : sheet.GetValue(Row, Column);
            set
            {
                if (header) sheet.Columns[Column].Label = Convert.ToString(value, CultureInfo.CurrentCulture);
                else sheet.SetValue(Row, Column, value);
            }
        }
    }

    /// <summary>
    /// The cells of a sheet by row and column.
    /// </summary>
    public class Cells
    {
        private readonly SheetView sheet;
        private readonly bool header;

        internal Cells(SheetView sheet, bool header)
        {
            this.sheet = sheet;
            this.header = header;
        }

        public Cell this[int row, int column] => Get(row, column);

        public Cell Get(int row, int column)
        {
            if (column < 0 || column >= sheet.ColumnCount || (!header && (row < 0 || row >= sheet.RowCount)))
            {
                throw new ArgumentOutOfRangeException(nameof(row), "No cell at row " + row + ", column " + column + ".");
            }
            return new Cell(sheet, row, column, header);
        }
    }

    /// <summary>
    /// The column header of a sheet: one row of cells holding the column labels.
    /// </summary>
    public class ColumnHeader
    {
        internal ColumnHeader(SheetView sheet)
        {
            Cells = new Cells(sheet, true);
        }

        public Cells Cells { get; }
    }

    public class Column
    {
        private readonly SheetView sheet;
        private string label;
        private BaseCellType cellType;
        private float width = 100;
        private bool visible = true;
        private bool locked;

        internal Column(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public int Index => sheet.IndexOf(this);

        /// <summary>
        /// The header text; a column without one shows its letter (A, B, ... AA ...).
        /// </summary>
        public string Label
        {
            get => label ?? Letters(Index);
            set { label = value; sheet.Changed(false); }
        }

        public object Tag { get; set; }

        public float Width
        {
            get => width;
            set { width = value; sheet.Changed(false); }
        }

        public bool Visible
        {
            get => visible;
            set { visible = value; sheet.Changed(false); }
        }

        /// <summary>
        /// Whether the user may not edit the column's cells.
        /// </summary>
        public bool Locked
        {
            get => locked;
            set { locked = value; sheet.Changed(false); }
        }

        /// <summary>
        /// How the column's cells show and take values; null is text.
        /// </summary>
        public BaseCellType CellType
        {
            get => cellType;
            set { cellType = value; sheet.Changed(true); }
        }

        private static string Letters(int index)
        {
            string result = "";
            for (int n = index + 1; n > 0; n = (n - 1) / 26)
            {
                result = (char)('A' + (n - 1) % 26) + result;
            }
            return result;
        }
    }

    public class Columns : IEnumerable<Column>
    {
        private readonly SheetView sheet;

        internal Columns(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public int Count => sheet.ColumnCount;

        public Column this[int index] => sheet.ColumnAt(index);

        /// <summary>
        /// The first column whose label (or else tag) is name; null when none is.
        /// </summary>
        public Column this[string name]
        {
            get
            {
                foreach (Column column in this)
                {
                    if (column.Label == name) return column;
                }
                foreach (Column column in this)
                {
                    if (column.Tag is string tag && tag == name) return column;
                }
                return null;
            }
        }

        public IEnumerator<Column> GetEnumerator()
        {
            for (int i = 0; i < sheet.ColumnCount; i++) yield return sheet.ColumnAt(i);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Row
    {
        internal Row(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    public class Rows : IEnumerable<Row>
    {
        private readonly SheetView sheet;

        internal Rows(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public int Count => sheet.RowCount;

        public Row this[int index]
        {
            get
            {
                if (index < 0 || index >= sheet.RowCount) throw new ArgumentOutOfRangeException(nameof(index));
                return new Row(index);
            }
        }

        public IEnumerator<Row> GetEnumerator()
        {
            for (int i = 0; i < sheet.RowCount; i++) yield return new Row(i);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Which of the headers and flags SaveTextFile uses.
    /// </summary>
    [Flags]
    public enum TextFileFlags
    {
        None = 0,
        /// <summary>
        /// Put the cell delimiter around every cell, not only those holding a delimiter.
        /// </summary>
        ForceCellDelimiter = 1,
        /// <summary>
        /// Write the cells' values rather than their shown text.
        /// </summary>
        Unformatted = 4
    }

    /// <summary>
    /// Behaviours of older Spread versions to keep; none are kept.
    /// </summary>
    [Flags]
    public enum LegacyBehaviors
    {
        None = 0
    }

    /// <summary>
    /// Which scroll bars move the view while their thumb is dragged.
    /// </summary>
    public enum ScrollBarTrackPolicy
    {
        Off = 0,
        Vertical = 1,
        Horizontal = 2,
        Both = 3
    }
}
