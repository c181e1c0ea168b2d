/*
 * Builds and shows a modal message box laid out by hand in the saved theme colours. The private
 * constructor places an optional system icon, a label sized to the wrapped text, and a
 * right-aligned row of buttons, then sizes the window around them. CreateButtons both returns the
 * buttons for that layout and sets which of them answer Enter and Escape. Each public Show
 * overload fills in defaults and ends in the four-argument one, which makes, shows and disposes
 * the box.
 */
using BELRORO.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    /// <summary>
    /// Message box in the colours of the current theme. Show returns the DialogResult of the button
    /// pressed, as MessageBox.Show does; closing the box returns the cancel answer of its buttons.
    /// </summary>
    public class BELMETOMessageBox : Form
    {
        /// <summary>
        /// Width in pixels at which the message wraps; a short single line gives a narrower label.
        /// </summary>
        private const int MaxTextWidth = 420;

        private BELMETOMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Text = caption ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Properties.Settings.Default.BackgroundColor;
            ForeColor = Properties.Settings.Default.TextColor;
            // The font is set before the text is measured below, since the measurement uses the
            // form's Font.
            Font = new Font("Microsoft Sans Serif", 8.25F);

            // The message label's left edge is 12 with no icon, otherwise 12 past the icon's right
            // edge. For example, an icon 32 pixels wide at 12 ends at 44, so the text starts at
            // 56.
            int left = 12;
            Icon systemIcon = GetIcon(icon);
            PictureBox picture = null;
            if (systemIcon != null)
            {
                picture = new PictureBox
                {
                    Image = systemIcon.ToBitmap(),
                    SizeMode = PictureBoxSizeMode.AutoSize,
                    Location = new Point(12, 12)
                };
                Controls.Add(picture);
                left = picture.Right + 12;
            }

            // Long text wraps at MaxTextWidth; the label is sized from the measured text.
            Size textSize = TextRenderer.MeasureText(text ?? "", Font, new Size(MaxTextWidth, 0), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
            Label message = new Label
            {
                Text = text ?? "",
                AutoSize = false,
                Size = new Size(textSize.Width + 4, textSize.Height + 4),
                Location = new Point(left, 12),
                ForeColor = ForeColor,
                BackColor = Color.Transparent,
                UseMnemonic = false
            };
            Controls.Add(message);

            List<BELMETOButton> created = CreateButtons(buttons);
            // The buttons go 16 pixels below whichever is lower, the text or the icon.
            int contentBottom = Math.Max(message.Bottom, picture != null ? picture.Bottom : 0);
            int buttonTop = contentBottom + 16;
            // Buttons are 80 wide with 6-pixel gaps, so three need 3 × 80 + 2 × 6 = 252.
            // CreateButtons always returns at least one button, so this is never negative.
            int buttonsWidth = created.Count * 80 + (created.Count - 1) * 6;
            // The width fits the text with margins and the button row with 12 on each side, and is
            // at least 180. A lone OK button needs 104, so a short message gives 180.
            int width = Math.Max(left + message.Width + 12, buttonsWidth + 24);
            width = Math.Max(width, 180);

            // Buttons are right-aligned with a 12-pixel margin. For width 180 and one button, x =
            // 180 − 12 − 80 = 88.
            int x = width - 12 - buttonsWidth;
            foreach (BELMETOButton button in created)
            {
                button.Location = new Point(x, buttonTop);
                Controls.Add(button);
                x += button.Width + 6;
            }

            ClientSize = new Size(width, buttonTop + 23 + 12);
        }

        private List<BELMETOButton> CreateButtons(MessageBoxButtons buttons)
        {
            // Results are listed in left-to-right button order. MessageBoxButtons.OK and any other
            // value fall to the default single OK button.
            List<DialogResult> results = new List<DialogResult>();
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    results.AddRange(new[] { DialogResult.OK, DialogResult.Cancel });
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    results.AddRange(new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore });
                    break;
                case MessageBoxButtons.YesNoCancel:
                    results.AddRange(new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel });
                    break;
                case MessageBoxButtons.YesNo:
                    results.AddRange(new[] { DialogResult.Yes, DialogResult.No });
                    break;
                case MessageBoxButtons.RetryCancel:
                    results.AddRange(new[] { DialogResult.Retry, DialogResult.Cancel });
                    break;
                default:
                    results.Add(DialogResult.OK);
                    break;
            }

            List<BELMETOButton> created = new List<BELMETOButton>();
            foreach (DialogResult result in results)
            {
                BELMETOButton button = new BELMETOButton
                {
                    Text = ButtonText(result),
                    DialogResult = result,
                    Size = new Size(80, 23),
                    TabIndex = created.Count
                };
                created.Add(button);
            }

            // The first button answers Enter. Escape and the close box give Cancel where there is
            // one, No for Yes/No, otherwise the only button.
            AcceptButton = created[0];
            // For Yes/No/Cancel the Cancel button is found first, so No is not the Escape answer
            // there.
            BELMETOButton cancel = created.Find(b => b.DialogResult == DialogResult.Cancel)
                ?? created.Find(b => b.DialogResult == DialogResult.No)
                ?? (created.Count == 1 ? created[0] : null);
            if (cancel != null)
            {
                CancelButton = cancel;
            }
            else
            {
                // Abort/Retry/Ignore has no cancel answer, so the box can only be left by a button.
                ControlBox = false;
            }
            return created;
        }

        /// <summary>
        /// Captions are fixed English words. Every result CreateButtons produces has a case, so the
        /// enum-name fallback serves only other values.
        /// </summary>
        private static string ButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.OK: return "OK";
                case DialogResult.Cancel: return "Cancel";
                case DialogResult.Abort: return "Abort";
                case DialogResult.Retry: return "Retry";
                case DialogResult.Ignore: return "Ignore";
                case DialogResult.Yes: return "Yes";
                case DialogResult.No: return "No";
                default: return result.ToString();
            }
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            // Hand, Stop and Error share one value, as do Exclamation and Warning, and Asterisk and
            // Information.
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                // None gives no icon, so the constructor adds no picture and the text starts at
                // 12.
                default: return null;
            }
        }

        /// <summary>
        /// The shorter overloads default to an empty caption, a single OK button and no icon.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (BELMETOMessageBox box = new BELMETOMessageBox(text, caption, buttons, icon))
            {
                // Shown over the active window when there is one, so it centres on it.
                Form owner = Form.ActiveForm;
                // An active form that belongs to another thread is not used as owner, and the box
                // is shown without one. The using block then disposes the box once its result is
                // returned.
                return owner != null && !owner.InvokeRequired ? box.ShowDialog(owner) : box.ShowDialog();
            }
        }
    }
}
