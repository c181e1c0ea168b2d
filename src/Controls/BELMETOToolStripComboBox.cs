using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BELRORO.Controls
{
    /// <summary>
    /// Hosts a themed BELMETOComboBox on a menu or tool strip.
    /// </summary>
    [ToolStripItemDesignerAvailability(
        ToolStripItemDesignerAvailability.MenuStrip |
        ToolStripItemDesignerAvailability.ToolStrip)]
    public class BELMETOToolStripComboBox : ToolStripControlHost
    {
        /// <summary>
        /// The hosted combo box. The constructor always hosts a BELMETOComboBox.
        /// </summary>
        public BELMETOComboBox BELMETOComboBoxControl => Control as BELMETOComboBox;

        public BELMETOToolStripComboBox() : base(new BELMETOComboBox())
        {
            // The strip lists fixed choices (models, strings), so the text is not editable.
            BELMETOComboBoxControl.DropDownStyle = ComboBoxStyle.DropDownList;
            BELMETOComboBoxControl.FlatStyle = FlatStyle.Flat;
        }
    }
}
