using System;
using System.Windows.Forms;

namespace BELRORO.Controls.Rendering
{
    /// <summary>
    /// Text cell edited through a BELMETODataGridViewMaskedTextBox, which takes its input mask from
    /// the cell.
    /// </summary>
    public class BELMETODataGridViewMaskedTextCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// The MaskedTextBox mask used while the cell is edited; empty allows any text.
        /// </summary>
        public string Mask { get; set; } = "";

        public override Type EditType
        {
            get { return typeof(BELMETODataGridViewMaskedTextBox); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            if (DataGridView.EditingControl is BELMETODataGridViewMaskedTextBox editor)
            {
                editor.Mask = Mask ?? "";
                editor.Text = initialFormattedValue as string ?? "";
            }
        }

        public override object Clone()
        {
            BELMETODataGridViewMaskedTextCell cell = (BELMETODataGridViewMaskedTextCell)base.Clone();
            cell.Mask = Mask;
            return cell;
        }
    }
}
