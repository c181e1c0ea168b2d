/*
 * A fixed-size modal dialog whose three buttons each close it with their own DialogResult (Yes for
 * Merge, No for New Tab, Cancel for Cancel), so ShowDialog returns the choice.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Asks where an opened model goes: Yes merges it into the current model, No opens it in a new
    /// tab, Cancel drops it.
    /// </summary>
    public class BELMETOAppendToCurrentModel : Form
    {
        public BELMETOAppendToCurrentModel()
        {
            Text = "Open Model";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 110);

            var message = new Label
            {
                Text = "A model is already open in the current view. Merge the new model into it, or open the new model in a new tab?",
                Location = new Point(12, 12),
                Size = new Size(396, 44)
            };

            // A button with a DialogResult closes the modal form with that value when clicked, so
            // no click handlers are needed.
            var merge = new Button { Text = "Merge", DialogResult = DialogResult.Yes, Location = new Point(102, 70), Size = new Size(96, 28) };
            var newTab = new Button { Text = "New Tab", DialogResult = DialogResult.No, Location = new Point(204, 70), Size = new Size(96, 28) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(306, 70), Size = new Size(96, 28) };

            Controls.Add(message);
            Controls.Add(merge);
            Controls.Add(newTab);
            Controls.Add(cancel);
            // Enter chooses New Tab rather than Merge, and Escape returns Cancel.
            AcceptButton = newTab;
            CancelButton = cancel;
        }
    }
}
