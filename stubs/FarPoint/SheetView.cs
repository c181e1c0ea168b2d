// Stand-in for FarPoint Spread's SheetView (FarPoint.Win.Spread.dll): one sheet of cells with
// its columns, active cell, selections and text export. The sheet holds the values; the
// FpSpread showing it mirrors them in its DataGridView.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public class SheetView
    {
        private readonly List<Column> columns = new List<Column>();
        private readonly List<List<object>> rows = new List<List<object>>();
        private readonly List<CellRange> selections = new List<CellRange>();
        private int activeRow;
        private int activeColumn;

        public SheetView()
        {
            Cells = new Cells(this, false);
            Columns = new Columns(this);
            Rows = new Rows(this);
            ColumnHeader = new ColumnHeader(this);
        }

        /// <summary>
        /// The control showing this sheet, if any.
        /// </summary>
        internal FpSpread Owner { get; set; }

        public string SheetName { get; set; } = "Sheet1";

        /// <summary>
        /// The data member of a bound data source (the sheet here is never bound).
        /// </summary>
        public string DataMember { get; set; } = string.Empty;

        public Cells Cells { get; }

        public Columns Columns { get; }

        public Rows Rows { get; }

        public ColumnHeader ColumnHeader { get; }

        public int RowCount
        {
            get => rows.Count;
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
                Owner?.ReadActiveCell(this, ref activeRow, ref activeColumn);
                while (rows.Count > value) rows.RemoveAt(rows.Count - 1);
                while (rows.Count < value) rows.Add(NewRow());
                selections.Clear();
                Changed(true);
                // The active cell stays where it was rather than where the grid starts its rows.
                Owner?.ShowActiveCell(this);
            }
        }

        public int ColumnCount
        {
            get => columns.Count;
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
                while (columns.Count > value)
                {
                    columns.RemoveAt(columns.Count - 1);
                    foreach (List<object> row in rows) row.RemoveAt(row.Count - 1);
                }
                while (columns.Count < value)
                {
                    columns.Add(new Column(this));
                    foreach (List<object> row in rows) row.Add(null);
                }
                selections.Clear();
                Changed(true);
            }
        }

        /// <summary>
        /// The row of the active cell; -1 when the sheet has no rows.
        /// </summary>
        public int ActiveRowIndex
        {
            get
            {
                Owner?.ReadActiveCell(this, ref activeRow, ref activeColumn);
                return RowCount == 0 ? -1 : Math.Min(Math.Max(activeRow, 0), RowCount - 1);
            }
            set
            {
                activeRow = value;
                Owner?.ShowActiveCell(this);
            }
        }

        /// <summary>
        /// The column of the active cell; -1 when the sheet has no columns.
        /// </summary>
        public int ActiveColumnIndex
        {
            get
            {
                Owner?.ReadActiveCell(this, ref activeRow, ref activeColumn);
                return ColumnCount == 0 ? -1 : Math.Min(Math.Max(activeColumn, 0), ColumnCount - 1);
            }
            set
            {
                activeColumn = value;
                Owner?.ShowActiveCell(this);
            }
        }

        public object GetValue(int row, int column)
        {
            CheckCell(row, column);
            return rows[row][column];
        }

        /// <summary>
        /// Sets a cell's value; a cell beyond the last column adds columns up to it.
        /// </summary>
        public void SetValue(int row, int column, object value)
        {
            EnsureColumn(column);
            CheckCell(row, column);
            rows[row][column] = value;
            Owner?.ShowCell(this, row, column);
        }

        /// <summary>
        /// The cell's value as text ("" for an empty cell).
        /// </summary>
        public string GetText(int row, int column)
        {
            return Format(GetValue(row, column), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Sets a cell from text, which its column's cell type turns into a value (a check box
        /// cell keeps a bool). A cell beyond the last column adds columns up to it.
        /// </summary>
        public void SetText(int row, int column, string text)
        {
            EnsureColumn(column);
            BaseCellType type = columns[column].CellType;
            SetValue(row, column, type == null ? text : type.Parse(text));
        }

        /// <summary>
        /// Inserts count empty rows before row.
        /// </summary>
        public void AddRows(int row, int count)
        {
            if (row < 0 || row > RowCount) throw new ArgumentOutOfRangeException(nameof(row));
            for (int i = 0; i < count; i++) rows.Insert(row, NewRow());
            selections.Clear();
            Changed(true);
        }

        /// <summary>
        /// Removes count rows from row; the active row stays on the row now at its place.
        /// </summary>
        public void RemoveRows(int row, int count)
        {
            if (row < 0 || row >= RowCount || count <= 0) return;
            count = Math.Min(count, RowCount - row);
            int active = ActiveRowIndex;
            rows.RemoveRange(row, count);
            selections.Clear();
            if (active >= row + count) activeRow = active - count;
            else if (active >= row) activeRow = Math.Min(row, RowCount - 1);
            Changed(true);
            Owner?.ShowActiveCell(this);
        }

        internal int ActiveRowIndexStored => activeRow;

        internal int ActiveColumnIndexStored => activeColumn;

        internal List<CellRange> SelectionsStored => selections;

        #region Selection

        /// <summary>
        /// The index-th selected range, or null when there is none.
        /// </summary>
        public CellRange GetSelection(int index)
        {
            List<CellRange> current = Selections();
            return index >= 0 && index < current.Count ? current[index] : null;
        }

        public int SelectionCount => Selections().Count;

        public void AddSelection(int row, int column, int rowCount, int columnCount)
        {
            Owner?.ReadSelection(this, selections);
            selections.Add(new CellRange(row, column, rowCount, columnCount));
            Owner?.ShowSelection(this);
        }

        public void ClearSelection()
        {
            selections.Clear();
            Owner?.ShowSelection(this);
        }

        public bool IsSelected(int row, int column)
        {
            return Selections().Any(r => r.Contains(row, column));
        }

        internal List<CellRange> Selections()
        {
            Owner?.ReadSelection(this, selections);
            return selections;
        }

        #endregion

        /// <summary>
        /// Writes the cells to a delimited text file: rows end with rowDelimiter (a line break
        /// when empty), cells are parted by columnDelimiter (a tab when empty) and wrapped in
        /// cellDelimiter when it is given and a cell holds a delimiter (always with
        /// ForceCellDelimiter). Unformatted writes values, otherwise the shown text. Returns false
        /// when the file could not be written.
        /// </summary>
        public bool SaveTextFile(string fileName, TextFileFlags textFileFlags, IncludeHeaders includeHeaders, string rowDelimiter, string columnDelimiter, string cellDelimiter)
        {
            string rowEnd = string.IsNullOrEmpty(rowDelimiter) ? "\r\n" : rowDelimiter;
            string separator = string.IsNullOrEmpty(columnDelimiter) ? "\t" : columnDelimiter;
            bool unformatted = (textFileFlags & TextFileFlags.Unformatted) != 0;
            bool force = (textFileFlags & TextFileFlags.ForceCellDelimiter) != 0;
            bool columnHeaders = includeHeaders == IncludeHeaders.ColumnHeadersCustomOnly || includeHeaders == IncludeHeaders.BothCustomOnly;
            bool rowHeaders = includeHeaders == IncludeHeaders.RowHeadersCustomOnly || includeHeaders == IncludeHeaders.BothCustomOnly;

            string Quote(string text)
            {
                if (string.IsNullOrEmpty(cellDelimiter)) return text;
                bool needed = force || text.Contains(separator) || text.Contains(rowEnd) || text.Contains(cellDelimiter);
                return needed ? cellDelimiter + text.Replace(cellDelimiter, cellDelimiter + cellDelimiter) + cellDelimiter : text;
            }

            var builder = new StringBuilder();
            if (columnHeaders)
            {
                var header = new List<string>();
                if (rowHeaders) header.Add("");
                header.AddRange(columns.Select(c => Quote(c.Label)));
                builder.Append(string.Join(separator, header)).Append(rowEnd);
            }
            for (int r = 0; r < RowCount; r++)
            {
                var line = new List<string>();
                if (rowHeaders) line.Add(Quote((r + 1).ToString(CultureInfo.InvariantCulture)));
                for (int c = 0; c < ColumnCount; c++)
                {
                    object value = rows[r][c];
                    line.Add(Quote(unformatted ? Format(value, CultureInfo.InvariantCulture) : Format(value, CultureInfo.CurrentCulture)));
                }
                builder.Append(string.Join(separator, line)).Append(rowEnd);
            }

            try
            {
                File.WriteAllText(fileName, builder.ToString(), new UTF8Encoding(false));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// The first cell from (rowStart, columnStart), row by row, whose text matches; null when none does.
        /// </summary>
        internal Cell Find(string searchString, bool matchCase, bool exactMatch, bool useRegularExpression, bool useWildCards, int rowStart, int columnStart)
        {
            System.Text.RegularExpressions.Regex pattern = null;
            var options = matchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase;
            if (useRegularExpression)
            {
                pattern = new System.Text.RegularExpressions.Regex(exactMatch ? "^(?:" + searchString + ")$" : searchString, options);
            }
            else if (useWildCards)
            {
                string body = System.Text.RegularExpressions.Regex.Escape(searchString).Replace("\\*", ".*").Replace("\\?", ".");
                pattern = new System.Text.RegularExpressions.Regex(exactMatch ? "^" + body + "$" : body, options);
            }

            StringComparison comparison = matchCase ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            for (int r = Math.Max(rowStart, 0); r < RowCount; r++)
            {
                for (int c = r == rowStart ? Math.Max(columnStart, 0) : 0; c < ColumnCount; c++)
                {
                    string text = GetText(r, c);
                    bool found = pattern != null
                        ? pattern.IsMatch(text)
                        : exactMatch ? string.Equals(text, searchString, comparison) : text.IndexOf(searchString, comparison) >= 0;
                    if (found) return new Cell(this, r, c, false);
                }
            }
            return null;
        }

        internal int IndexOf(Column column) => columns.IndexOf(column);

        internal Column ColumnAt(int index)
        {
            if (index < 0 || index >= columns.Count) throw new ArgumentOutOfRangeException(nameof(index));
            return columns[index];
        }

        /// <summary>
        /// Tells the showing control that the columns or row count (shape) or the column looks changed.
        /// </summary>
        internal void Changed(bool shape)
        {
            Owner?.ShowSheet(this, shape);
        }

        internal static string Format(object value, IFormatProvider provider)
        {
            switch (value)
            {
                case null: return string.Empty;
                case System.Drawing.Color color: return color.IsEmpty ? string.Empty : color.IsNamedColor ? color.Name : color.R + "," + color.G + "," + color.B;
                default: return Convert.ToString(value, provider);
            }
        }

        private List<object> NewRow() => Enumerable.Repeat<object>(null, columns.Count).ToList();

        private void EnsureColumn(int column)
        {
            if (column >= ColumnCount) ColumnCount = column + 1;
        }

        private void CheckCell(int row, int column)
        {
            if (row < 0 || row >= RowCount || column < 0 || column >= ColumnCount)
            {
                throw new ArgumentOutOfRangeException(nameof(row), "No cell at row " + row + ", column " + column + ".");
            }
        }
    }
}
