/*
 * A fixed dialog asks the user to re-verify this copy's activation online. The verify button calls
 * IsGenuine with the check interval and grace period given to the constructor. A genuine result
 * closes the dialog with OK. A copy found no longer activated sets noLongerActivated and closes
 * with Cancel. Any other result, or a TurboActivateException, only rewrites the message so the
 * user can try again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using wyDay.TurboActivate;

namespace BELRORO.Views
{
    /// <summary>
    /// Asks the user to re-verify an activation that could not be confirmed at start-up. OK means
    /// the licence checked as genuine; otherwise noLongerActivated tells whether the check found
    /// the copy no longer activated (start-up goes on as a trial) or simply failed (start-up ends).
    /// </summary>
    public class ReVerifyNow : Form
    {
        private readonly TurboActivate ta;
        /// <summary>
        /// Passed unchanged to IsGenuine on every click; daysBetweenChecks also fills the message
        /// text.
        /// </summary>
        private readonly uint daysBetweenChecks;
        private readonly uint gracePeriodLength;
        private readonly Label messageLabel;
        private readonly Button verifyButton;
        private readonly Button cancelButton;

        /// <summary>
        /// Set when a re-verification found that the copy is no longer activated.
        /// </summary>
        public bool noLongerActivated;

        public ReVerifyNow(TurboActivate ta, uint daysBetweenChecks, uint gracePeriodLength)
        {
            this.ta = ta;
            this.daysBetweenChecks = daysBetweenChecks;
            this.gracePeriodLength = gracePeriodLength;

            Text = "Re-verify licence";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 130);

            messageLabel = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(356, 70),
                Text = "The activation of this copy must be verified every " + daysBetweenChecks +
                       " days and could not be verified. Connect to the internet and re-verify now."
            };
            verifyButton = new Button { Text = "Re-verify now", Location = new Point(176, 92), Size = new Size(100, 26) };
            // Cancel closes the dialog through DialogResult alone and leaves noLongerActivated
            // false, so the caller can tell a plain cancel from a copy found deactivated.
            cancelButton = new Button { Text = "Cancel", Location = new Point(282, 92), Size = new Size(86, 26), DialogResult = DialogResult.Cancel };
            verifyButton.Click += VerifyButton_Click;

            Controls.Add(messageLabel);
            Controls.Add(verifyButton);
            Controls.Add(cancelButton);
            // Enter runs a verify and Esc a cancel.
            AcceptButton = verifyButton;
            CancelButton = cancelButton;
        }

        private void VerifyButton_Click(object sender, EventArgs e)
        {
            try
            {
                IsGenuineResult result = ta.IsGenuine(daysBetweenChecks, gracePeriodLength, true, false);
                // GenuineFeaturesChanged counts as success just like Genuine.
                if (result == IsGenuineResult.Genuine || result == IsGenuineResult.GenuineFeaturesChanged)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
                // After a failed check, a local IsActivated call decides: only a copy no longer
                // activated ends the dialog, while a network or other failure keeps it open for
                // another try.
                if (!ta.IsActivated())
                {
                    noLongerActivated = true;
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }
                // InternetError gets a connection hint; any other result shows its enum name in
                // brackets.
                messageLabel.Text = result == IsGenuineResult.InternetError
                    ? "The activation server could not be reached. Check the internet connection and try again."
                    : "The activation could not be verified (" + result + ").";
            }
            catch (TurboActivateException exception)
            {
                // The exception message is shown and the dialog stays open; noLongerActivated
                // keeps its value.
                messageLabel.Text = "Failed to re-verify: " + exception.Message;
            }
        }
    }
}
