// Stand-in for FarPoint Spread's FpSpread control (FarPoint.Win.Spread.dll): a spreadsheet
// control of sheets, built on a DataGridView that shows the active sheet, with Spread's events
// (CellClick, SelectionChanged, Change) and search.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);

    /// <summary>
    /// A click on a cell: its row and column, the mouse button and position.
    /// </summary>
    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(SheetView view, int row, int column, int x, int y, MouseButtons button, bool columnHeader, bool rowHeader)
        {
            View = view;
            Row = row;
            Column = column;
            X = x;
            Y = y;
            Button = button;
            ColumnHeader = columnHeader;
            RowHeader = rowHeader;
        }

        public SheetView View { get; }

        public int Row { get; }

        public int Column { get; }

        public int X { get; }

        public int Y { get; }

        public MouseButtons Button { get; }

        public bool ColumnHeader { get; }

        public bool RowHeader { get; }
    }

    /// <summary>
    /// A change of selection made by the user: the sheet and the range now selected.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(SheetView view, CellRange range)
        {
            View = view;
            Range = range;
        }

        public SheetView View { get; }

        public CellRange Range { get; }
    }

    /// <summary>
    /// A cell whose value the user changed: the sheet and the cell's row and column.
    /// </summary>
    public class ChangeEventArgs : EventArgs
    {
        public ChangeEventArgs(SheetView view, int row, int column)
        {
            View = view;
            Row = row;
            Column = column;
        }

        public SheetView View { get; }

        public int Row { get; }

        public int Column { get; }
    }

    /// <summary>
    /// Spread's keyboard handler type. CrossSectionView imports it statically and uses none
    /// of its members; keys are handled by the DataGridView.
    /// </summary>
    public class KeyboardHandler
    {
    }

    /// <summary>
    /// The sheets of an FpSpread.
    /// </summary>
    public class SheetViewCollection : IEnumerable<SheetView>
    {
        private readonly FpSpread owner;
        private readonly List<SheetView> sheets = new List<SheetView>();

        internal SheetViewCollection(FpSpread owner)
        {
            this.owner = owner;
        }

        public int Count => sheets.Count;

        public SheetView this[int index] => sheets[index];

        public int Add(SheetView sheet)
        {
            sheet.Owner = owner;
            sheets.Add(sheet);
            return sheets.Count - 1;
        }

        public int IndexOf(SheetView sheet) => sheets.IndexOf(sheet);

        public IEnumerator<SheetView> GetEnumerator() => sheets.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A spreadsheet control. It starts with one empty sheet; the active sheet is shown in a
    /// DataGridView whose cells mirror the sheet's values, and edits in the grid go back to
    /// the sheet.
    /// </summary>
    public class FpSpread : Control, ISupportInitialize
    {
        private readonly SpreadGrid grid;
        private int activeSheetIndex;
        private int updating;
        private bool initializing;

        public FpSpread()
        {
            Sheets = new SheetViewCollection(this);
            grid = new SpreadGrid
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect,
                MultiSelect = true,
                BackgroundColor = SystemColors.Window
            };
            grid.CellMouseClick += Grid_CellMouseClick;
            grid.SelectionChanged += Grid_SelectionChanged;
            grid.CellValueChanged += Grid_CellValueChanged;
            grid.CurrentCellDirtyStateChanged += Grid_CurrentCellDirtyStateChanged;
            grid.CellDoubleClick += Grid_CellDoubleClick;
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.MouseClick += (s, e) => OnMouseClick(e);
            grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            grid.MouseDown += (s, e) => OnMouseDown(e);
            grid.MouseUp += (s, e) => OnMouseUp(e);
            grid.KeyDown += (s, e) => OnKeyDown(e);
            grid.KeyUp += (s, e) => OnKeyUp(e);
            Controls.Add(grid);
            Sheets.Add(new SheetView());
        }

        /// <summary>
        /// As the designer code makes it. The saved sheet layout in the form's resources is
        /// Spread's own format and is not read: the control starts with one empty sheet.
        /// </summary>
        public FpSpread(LegacyBehaviors legacyBehaviors, object resourceObject) : this()
        {
            LegacyBehaviors = legacyBehaviors;
        }

        public LegacyBehaviors LegacyBehaviors { get; set; }

        /// <summary>
        /// Kept as set: the DataGridView always moves the view while a scroll thumb is dragged.
        /// </summary>
        public ScrollBarTrackPolicy ScrollBarTrackPolicy { get; set; } = ScrollBarTrackPolicy.Both;

        public SheetViewCollection Sheets { get; }

        public int ActiveSheetIndex
        {
            get => activeSheetIndex;
            set
            {
                if (value < 0 || value >= Sheets.Count) throw new ArgumentOutOfRangeException(nameof(value));
                activeSheetIndex = value;
                ShowSheet(ActiveSheet, true);
            }
        }

        public SheetView ActiveSheet
        {
            get => Sheets[activeSheetIndex];
            set
            {
                int index = Sheets.IndexOf(value);
                if (index < 0) index = Sheets.Add(value);
                ActiveSheetIndex = index;
            }
        }

        /// <summary>
        /// Raised when the user clicks a cell (not a header).
        /// </summary>
        public event CellClickEventHandler CellClick;

        /// <summary>
        /// Raised when the user changes the selection or clicks a cell (not when code selects).
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// Raised after the user changes a cell's value (not when code does).
        /// </summary>
        public event ChangeEventHandler Change;

        public SheetView GetSheet(int index) => Sheets[index];

        /// <summary>
        /// Finds the first cell of sheet sheetIndex from (rowStart, columnStart), row by row, whose
        /// text matches searchString; returns the cell (and its place in foundRow, foundColumn), or
        /// null when none matches.
        /// </summary>
        public Cell Search(int sheetIndex, string searchString, bool matchCase, bool exactMatch, bool useRegularExpression, bool useWildCards, int rowStart, int columnStart, ref int foundRow, ref int foundColumn)
        {
            Cell cell = Sheets[sheetIndex].Find(searchString ?? string.Empty, matchCase, exactMatch, useRegularExpression, useWildCards, rowStart, columnStart);
            if (cell != null)
            {
                foundRow = cell.Row;
                foundColumn = cell.Column;
            }
            return cell;
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            ShowSheet(ActiveSheet, true);
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            grid.ContextMenuStrip = ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        #region Showing the active sheet

        private bool Shows(SheetView sheet) => !initializing && Sheets.Count > 0 && sheet == ActiveSheet;

        /// <summary>
        /// Brings the grid's columns (and, for a shape change, its rows and cells) in line with the sheet.
        /// </summary>
        internal void ShowSheet(SheetView sheet, bool shape)
        {
            if (!Shows(sheet)) return;
            updating++;
            try
            {
                bool rebuild = grid.Columns.Count != sheet.ColumnCount;
                for (int c = 0; !rebuild && c < sheet.ColumnCount; c++)
                {
                    rebuild = grid.Columns[c].GetType() != GridColumnType(sheet.Columns[c].CellType);
                }
                if (rebuild)
                {
                    grid.Rows.Clear();
                    grid.Columns.Clear();
                    for (int c = 0; c < sheet.ColumnCount; c++)
                    {
                        grid.Columns.Add(NewGridColumn(sheet.Columns[c].CellType));
                    }
                    shape = true;
                }
                for (int c = 0; c < sheet.ColumnCount; c++)
                {
                    Column column = sheet.Columns[c];
                    DataGridViewColumn gridColumn = grid.Columns[c];
                    gridColumn.HeaderText = column.Label;
                    gridColumn.Width = Math.Max(2, (int)column.Width);
                    gridColumn.Visible = column.Visible;
                    gridColumn.ReadOnly = column.Locked || column.CellType is ColorPickerCellType;
                    gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    if (gridColumn is DataGridViewComboBoxColumn combo && column.CellType is ComboBoxCellType comboType)
                    {
                        combo.Items.Clear();
                        combo.Items.AddRange(comboType.Items ?? new string[0]);
                    }
                }
                if (shape && sheet.ColumnCount > 0)
                {
                    if (sheet.RowCount == 0) grid.Rows.Clear();
                    else grid.RowCount = sheet.RowCount;
                    for (int r = 0; r < sheet.RowCount; r++)
                    {
                        for (int c = 0; c < sheet.ColumnCount; c++) ShowValue(sheet, r, c);
                    }
                }
            }
            finally
            {
                updating--;
            }
        }

        internal void ShowCell(SheetView sheet, int row, int column)
        {
            if (!Shows(sheet) || row >= grid.RowCount || column >= grid.ColumnCount) return;
            updating++;
            try
            {
                ShowValue(sheet, row, column);
            }
            finally
            {
                updating--;
            }
        }

        internal void ReadActiveCell(SheetView sheet, ref int row, ref int column)
        {
            if (!Shows(sheet) || grid.CurrentCell == null) return;
            row = grid.CurrentCell.RowIndex;
            column = grid.CurrentCell.ColumnIndex;
        }

        internal void ShowActiveCell(SheetView sheet)
        {
            if (!Shows(sheet) || grid.RowCount == 0 || grid.ColumnCount == 0) return;
            int row = sheet.ActiveRowIndexStored;
            int column = sheet.ActiveColumnIndexStored;
            if (row < 0 || row >= grid.RowCount) return;
            column = Math.Min(Math.Max(column, 0), grid.ColumnCount - 1);
            if (!grid.Columns[column].Visible)
            {
                DataGridViewColumn visible = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
                if (visible == null) return;
                column = visible.Index;
            }
            updating++;
            try
            {
                grid.CurrentCell = grid[column, row];
            }
            finally
            {
                updating--;
            }
        }

        /// <summary>
        /// The grid's selection: the ranges set last while the grid shows just their cells,
        /// otherwise (the user changed it) one range around the selected cells.
        /// </summary>
        internal void ReadSelection(SheetView sheet, List<CellRange> selections)
        {
            if (!Shows(sheet) || grid.ColumnCount == 0) return;
            DataGridViewCell[] cells = grid.SelectedCells.Cast<DataGridViewCell>().ToArray();
            if (new HashSet<DataGridViewCell>(selections.SelectMany(CellsOf)).SetEquals(cells)) return;
            selections.Clear();
            if (cells.Length == 0) return;
            int top = cells.Min(c => c.RowIndex), bottom = cells.Max(c => c.RowIndex);
            int left = cells.Min(c => c.ColumnIndex), right = cells.Max(c => c.ColumnIndex);
            selections.Add(new CellRange(top, left, bottom - top + 1, right - left + 1));
        }

        internal void ShowSelection(SheetView sheet)
        {
            if (!Shows(sheet)) return;
            updating++;
            try
            {
                grid.ClearSelection();
                foreach (CellRange range in sheet.SelectionsStored)
                {
                    foreach (DataGridViewCell cell in CellsOf(range)) cell.Selected = true;
                }
            }
            finally
            {
                updating--;
            }
        }

        /// <summary>
        /// The grid's cells in a range; a negative start or count reaches the sheet's edge.
        /// </summary>
        private IEnumerable<DataGridViewCell> CellsOf(CellRange range)
        {
            int firstRow = range.Row < 0 ? 0 : range.Row;
            int lastRow = range.Row < 0 || range.RowCount < 0 ? grid.RowCount - 1 : Math.Min(range.Row + range.RowCount, grid.RowCount) - 1;
            int firstColumn = range.Column < 0 ? 0 : range.Column;
            int lastColumn = range.Column < 0 || range.ColumnCount < 0 ? grid.ColumnCount - 1 : Math.Min(range.Column + range.ColumnCount, grid.ColumnCount) - 1;
            for (int r = firstRow; r <= lastRow; r++)
            {
                for (int c = firstColumn; c <= lastColumn; c++) yield return grid[c, r];
            }
        }

        private void ShowValue(SheetView sheet, int row, int column)
        {
            object value = sheet.GetValue(row, column);
            DataGridViewCell cell = grid[column, row];
            switch (sheet.Columns[column].CellType)
            {
                case CheckBoxCellType _:
                    cell.Value = value is bool b && b;
                    break;
                case ColorPickerCellType _:
                    Color color = value is Color c ? c : Color.Empty;
                    cell.Value = SheetView.Format(color, System.Globalization.CultureInfo.CurrentCulture);
                    cell.Style.BackColor = color.IsEmpty ? Color.Empty : color;
                    cell.Style.SelectionBackColor = color.IsEmpty ? Color.Empty : color;
                    cell.Style.ForeColor = color.IsEmpty || color.GetBrightness() > 0.5f ? Color.Black : Color.White;
                    cell.Style.SelectionForeColor = cell.Style.ForeColor;
                    break;
                default:
                    cell.Value = SheetView.Format(value, System.Globalization.CultureInfo.CurrentCulture);
                    break;
            }
        }

        private static Type GridColumnType(BaseCellType cellType)
        {
            switch (cellType)
            {
                case CheckBoxCellType _: return typeof(DataGridViewCheckBoxColumn);
                case ComboBoxCellType _: return typeof(DataGridViewComboBoxColumn);
                default: return typeof(DataGridViewTextBoxColumn);
            }
        }

        private static DataGridViewColumn NewGridColumn(BaseCellType cellType)
        {
            return (DataGridViewColumn)Activator.CreateInstance(GridColumnType(cellType));
        }

        #endregion

        #region Grid events

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (updating > 0 || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            SheetView sheet = ActiveSheet;
            if (e.RowIndex >= sheet.RowCount || e.ColumnIndex >= sheet.ColumnCount) return;
            object value = grid[e.ColumnIndex, e.RowIndex].Value;
            updating++;
            try
            {
                if (sheet.Columns[e.ColumnIndex].CellType is CheckBoxCellType) sheet.SetValue(e.RowIndex, e.ColumnIndex, value is bool b && b);
                else sheet.SetValue(e.RowIndex, e.ColumnIndex, value as string ?? SheetView.Format(value, System.Globalization.CultureInfo.CurrentCulture));
            }
            finally
            {
                updating--;
            }
            Change?.Invoke(this, new ChangeEventArgs(sheet, e.RowIndex, e.ColumnIndex));
        }

        private void Grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box change reaches the sheet at once rather than when the cell is left.
            if (grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell)
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            SheetView sheet = ActiveSheet;
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= sheet.ColumnCount) return;
            Column column = sheet.Columns[e.ColumnIndex];
            if (!(column.CellType is ColorPickerCellType) || column.Locked) return;
            using (var dialog = new ColorDialog())
            {
                if (sheet.GetValue(e.RowIndex, e.ColumnIndex) is Color current) dialog.Color = current;
                if (dialog.ShowDialog(this) == DialogResult.OK) sheet.SetValue(e.RowIndex, e.ColumnIndex, dialog.Color);
            }
        }

        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            CellClick?.Invoke(this, new CellClickEventArgs(ActiveSheet, e.RowIndex, e.ColumnIndex, e.X, e.Y, e.Button, false, false));
            // A left click selects its cell anew, also one that was selected already.
            if (e.Button == MouseButtons.Left && !grid.SelectionReported) ReportSelection();
        }

        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            if (updating > 0 || initializing || grid.UserInput == 0) return;
            ReportSelection();
        }

        private void ReportSelection()
        {
            grid.SelectionReported = true;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(ActiveSheet, ActiveSheet.GetSelection(0)));
        }

        #endregion

        /// <summary>
        /// The DataGridView of the control; it counts the mouse and key input being handled, so
        /// that only selection changes the user makes are reported, and notes whether the
        /// selection was reported since the last mouse press.
        /// </summary>
        private sealed class SpreadGrid : DataGridView
        {
            public int UserInput { get; private set; }

            public bool SelectionReported { get; set; }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                UserInput++;
                SelectionReported = false;
                try { base.OnMouseDown(e); }
                finally { UserInput--; }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                UserInput++;
                try { base.OnMouseMove(e); }
                finally { UserInput--; }
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                UserInput++;
                try { base.OnKeyDown(e); }
                finally { UserInput--; }
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                UserInput++;
                try { return base.ProcessDialogKey(keyData); }
                finally { UserInput--; }
            }
        }
    }
}
