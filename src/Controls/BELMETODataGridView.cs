using BELRORO.Controls.Rendering;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Controls
{
    /// <summary>
    /// Data grid in the colours of the current theme: flat headers, themed cells and grid lines.
    /// Styles the designer assigns afterwards take precedence.
    /// </summary>
    public class BELMETODataGridView : DataGridView
    {
        public BELMETODataGridView()
        {
            DoubleBuffered = true;
            // Header colours only apply when the visual styles of the system are off.
            EnableHeadersVisualStyles = false;
            BorderStyle = BorderStyle.None;

            bool light = ApplicationSettings.Window != null && ApplicationSettings.Window.Theme == ApplicationSettings.eThemes.lighttheme;
            Color back = light ? Color.White : ObjectColors.formColourMain;
            Color header = light ? Color.FromArgb(223, 223, 223) : ObjectColors.formLineColour;
            Color text = light ? Color.Black : ObjectColors.textColour;
            Color selection = light ? Color.FromArgb(200, 200, 200) : ObjectColors.formColourSecondary;

            BackgroundColor = back;
            GridColor = light ? Color.FromArgb(191, 191, 191) : ObjectColors.borderUnfocused;

            DefaultCellStyle.BackColor = back;
            DefaultCellStyle.ForeColor = text;
            DefaultCellStyle.SelectionBackColor = selection;
            DefaultCellStyle.SelectionForeColor = text;

            ColumnHeadersDefaultCellStyle.BackColor = header;
            ColumnHeadersDefaultCellStyle.ForeColor = text;
            ColumnHeadersDefaultCellStyle.SelectionBackColor = header;
            ColumnHeadersDefaultCellStyle.SelectionForeColor = text;

            RowHeadersDefaultCellStyle.BackColor = header;
            RowHeadersDefaultCellStyle.ForeColor = text;
            RowHeadersDefaultCellStyle.SelectionBackColor = selection;
            RowHeadersDefaultCellStyle.SelectionForeColor = text;
        }

        /// <summary>
        /// Text the designer stores with the grid; the grid itself does not read it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FormattedText { get; set; }

        /// <summary>
        /// Text the designer stores with the grid for the cell being edited; the grid itself does
        /// not read it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string EditedFormattedText { get; set; }
    }
}
