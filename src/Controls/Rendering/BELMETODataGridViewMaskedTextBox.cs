/*
 * Masked text box that serves as a DataGridView editing control. The grid hands it the grid and
 * row index through the interface properties. ApplyCellStyleToEditingControl then copies the font
 * and, when the current cell is a BELMETODataGridViewMaskedTextCell, that cell's mask. Text goes
 * out through EditingControlFormattedValue. Every text change sets valueChanged and marks the
 * current cell dirty, so the grid commits the text when editing ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Controls.Rendering
{
    public class BELMETODataGridViewMaskedTextBox : MaskedTextBox, IDataGridViewEditingControl
    {
        private DataGridView dataGridView;

        private bool valueChanged = false;

        private int rowIndex;

        public BELMETODataGridViewMaskedTextBox()
        {
            // Starts with no mask, so the control accepts free text until a masked cell's mask is
            // copied in.
            Mask = "";
            // Overwrite mode makes typed characters replace the ones at the caret rather than
            // shifting the rest of the mask.
            InsertKeyMode = InsertKeyMode.Overwrite;
            BorderStyle = BorderStyle.None;

            // Colours are fixed when the control is built, so a theme change later on leaves an
            // existing instance unchanged.
            if (ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme)
            {
                BackColor = Color.FromArgb(255, 255, 255);
                ForeColor = Color.Black;
            }
            else
            {
                BackColor = Color.FromArgb(59, 68, 83);
                ForeColor = Color.White;
            }
        }

        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }

            set { dataGridView = value; }
        }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            set
            {
                // Values that are not strings are ignored and the current Text stays.
                if (value is string)
                    Text = value.ToString();
            }
        }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            // False tells the grid not to move or resize the control when its value changes.
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;

            // Needs EditingControlDataGridView set first. For any other cell type the previous
            // mask stays in force.
            if (dataGridView.CurrentCell is BELMETODataGridViewMaskedTextCell maskedTextCell)
                Mask = maskedTextCell.Mask;
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Modifier bits are stripped, so Shift+Home or Ctrl+Left count as the plain key.
            Keys keyPressed = key & Keys.KeyCode;
            // Only these four caret keys stay with the control. The grid gets every other key, Up,
            // Down, Tab and Enter included, whatever dataGridViewWantsInputKey says.
            if (keyPressed == Keys.End ||
                keyPressed == Keys.Home ||
                keyPressed == Keys.Right ||
                keyPressed == Keys.Left)
                return true;

            return false;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // Returns the same text whatever the error context.
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                SelectAll();
            else
            {
                // With selectAll false the caret goes to the first position with nothing selected.
                SelectionStart = 0;
                SelectionLength = 0;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditingControlValueChanged = true;

            // Every change, keystrokes included, marks the cell dirty; the grid takes the text at
            // the end of the edit, and Escape puts the old value back. Text set before the control
            // is attached to a grid skips this.
            if (EditingControlDataGridView != null)
            {
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }
    }
}
