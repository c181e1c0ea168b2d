using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BELRORO.Controls
{
    /// <summary>
    /// Makes this item available from the designer in both MenuStrip and ToolStrip.
    /// </summary>
    [ToolStripItemDesignerAvailability(
        ToolStripItemDesignerAvailability.MenuStrip |
        ToolStripItemDesignerAvailability.ToolStrip)]
    public class BELMETOToolStripToggleButton : ToolStripControlHost
    {
        /// <summary>
        /// Null if Control is anything else. The constructor always hosts a BELMETOToggleButton.
        /// </summary>
        public BELMETOToggleButton BELMETOToggleButtonControl => Control as BELMETOToggleButton;

        public BELMETOToolStripToggleButton() : base(new BELMETOToggleButton())
        {

        }

        /// <summary>
        /// The hosted button's mouse-up is raised as this item's MouseUp, after the button has
        /// flipped Checked; Mono's host raises no mouse events of its own.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            control.MouseUp += (s, e) => OnMouseUp(e);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
        }
    }
}
