/*
 * Dialog that reads an extension code and passes it, with the flags it was given, to the licence
 * object. A blank code or a refused extension leaves the dialog open with the reason shown below
 * the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using wyDay.TurboActivate;

namespace BELRORO.Port
{
    /// <summary>
    /// Takes a trial extension code from the user and hands it to the licence; OK only when the
    /// licence accepted it, otherwise the refusal is shown and the dialog stays open.
    /// </summary>
    public class TrialExtension : Form
    {
        /// <summary>
        /// Both the licence object and the flags come from the caller and are passed unchanged to
        /// ExtendTrial.
        /// </summary>
        private readonly TurboActivate ta;
        private readonly TA_Flags flags;
        private readonly TextBox codeBox;
        private readonly Label messageLabel;

        public TrialExtension(TurboActivate ta, TA_Flags flags)
        {
            this.ta = ta;
            this.flags = flags;

            Text = "Extend trial";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 140);

            var prompt = new Label { Location = new Point(12, 12), Size = new Size(356, 20), Text = "Trial extension code:" };
            codeBox = new TextBox { Location = new Point(12, 34), Size = new Size(356, 20) };
            // This label shows the empty-code prompt and any refusal message, and each new attempt
            // replaces the previous text.
            messageLabel = new Label { Location = new Point(12, 60), Size = new Size(356, 36) };
            var extendButton = new Button { Text = "Extend", Location = new Point(196, 104), Size = new Size(80, 26) };
            // Cancel closes the dialog with DialogResult.Cancel without touching the licence.
            var cancelButton = new Button { Text = "Cancel", Location = new Point(288, 104), Size = new Size(80, 26), DialogResult = DialogResult.Cancel };
            extendButton.Click += ExtendButton_Click;

            Controls.Add(prompt);
            Controls.Add(codeBox);
            Controls.Add(messageLabel);
            Controls.Add(extendButton);
            Controls.Add(cancelButton);
            // Enter runs ExtendButton_Click.
            AcceptButton = extendButton;
            CancelButton = cancelButton;
        }

        private void ExtendButton_Click(object sender, EventArgs e)
        {
            string code = codeBox.Text.Trim();
            // A code that is empty after trimming is never sent to the licence.
            if (code.Length == 0)
            {
                messageLabel.Text = "Enter the extension code.";
                return;
            }
            try
            {
                // A refusal throws, which skips setting OK and closing.
                ta.ExtendTrial(code, flags);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (TurboActivateException exception)
            {
                // Only TurboActivateException is caught here, and other exceptions propagate. The
                // dialog stays open so another code can be tried.
                messageLabel.Text = "Failed to extend the trial: " + exception.Message;
            }
        }
    }
}
