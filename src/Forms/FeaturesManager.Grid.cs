/*
 * Fills the first sheet of featuresGrid from LineFeaturesList and adds blank rows on request. The
 * columns and their cell types are built only on the first fill. Every cell write goes through
 * SetRow, which finds columns by label, so the labels array alone decides the column order.
 */
using System;
using System.Drawing;
using System.Linq;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using BELMETO.Models;

namespace BELRORO.Forms {
	public partial class FeaturesManager {
		/// <summary>
		/// One row per line feature, in the columns ReadGrid reads back by label.
		/// </summary>
		public void PopulateGrid() {
			SheetView sv = featuresGrid.Sheets[0];
			// The "Feature" column is checked so the columns are built only once. The Layer combo
			// items are therefore taken from Model.DrawingLayers at that first call only.
			if(sv.Columns["Feature"] == null) {
				string[] labels = { "Feature", "Show", "Layer", "Colour", "Linetype", "Lineweight", "Lineweight By Layer", "Breakline Type" };
				sv.ColumnCount = labels.Length;
				for(int c = 0; c < labels.Length; c++) sv.Columns[c].Label = labels[c];

				sv.Columns["Show"].CellType = new CheckBoxCellType();
				sv.Columns["Colour"].CellType = new ColorPickerCellType();
				sv.Columns["Lineweight By Layer"].CellType = new CheckBoxCellType();
				sv.Columns["Breakline Type"].CellType = new ComboBoxCellType { Items = Enum.GetNames(typeof(BreakLineType)) };
				sv.Columns["Layer"].CellType = new ComboBoxCellType { Items = Model.DrawingLayers.Keys.ToArray(), Editable = true };
			}

			// Setting the count to zero first discards rows left from an earlier fill, before the
			// sheet is sized to the list.
			sv.RowCount = 0;
			sv.RowCount = LineFeaturesList.Count;
			for(int i = 0; i < LineFeaturesList.Count; i++) {
				Feature f = LineFeaturesList[i];
				LineFeature lf = f as LineFeature;
				// The code shown is FieldCode, or Code when FieldCode is null. Entries that are
				// not LineFeature get a blank linetype, weight 1, no by-layer weight and
				// BreakLineType.None. Colour.FromArgb with three values gives an opaque colour.
				SetRow(sv, i, f.FieldCode ?? f.Code, f.Show, f.Layer, Color.FromArgb(f.R, f.G, f.B), lf?.PlanFeature ?? "", lf?.LineWeight ?? 1, lf?.LwByLayer ?? false, (lf?.BreakLineType ?? BreakLineType.None).ToString());
			}
		}

		/// <summary>
		/// A blank feature row above the active row, or at the end when no row is active.
		/// </summary>
		public void InsertRow() {
			SheetView sv = featuresGrid.Sheets[0];
			// With 5 rows and row 2 active, the new row goes in at 2 and the old row 2 moves to 3.
			// With no active row (-1) or an index of 5 or more, it is appended at 5.
			int row = sv.ActiveRowIndex >= 0 && sv.ActiveRowIndex < sv.RowCount ? sv.ActiveRowIndex : sv.RowCount;
			sv.AddRows(row, 1);
			SetRow(sv, row, "", true, "Default", Color.Black, "", 1, false, BreakLineType.None.ToString());
			// The new row becomes active, so the next insert goes above it.
			sv.ActiveRowIndex = row;
		}

		/// <summary>
		/// Writes one row by looking up columns by label. The columns must already exist, which
		/// only PopulateGrid ensures.
		/// </summary>
		private static void SetRow(SheetView sv, int row, string code, bool show, string layer, Color colour, string linetype, int lineWeight, bool lwByLayer, string breakLineType) {
			sv.SetText(row, sv.Columns["Feature"].Index, code);
			sv.SetValue(row, sv.Columns["Show"].Index, show);
			sv.SetText(row, sv.Columns["Layer"].Index, layer);
			sv.SetValue(row, sv.Columns["Colour"].Index, colour);
			sv.SetText(row, sv.Columns["Linetype"].Index, linetype);
			// The weight is stored as text, so the cell holds its decimal string form.
			sv.SetText(row, sv.Columns["Lineweight"].Index, lineWeight.ToString());
			sv.SetValue(row, sv.Columns["Lineweight By Layer"].Index, lwByLayer);
			sv.SetText(row, sv.Columns["Breakline Type"].Index, breakLineType);
		}
	}
}
