/*
 * Shows a small fixed dialog with a path box, a Browse button, OK and Cancel. Browse only fills
 * the box, and the path is checked only when OK is pressed. OK trims the text, warns and keeps the
 * dialog open if no file exists there, and otherwise stores the path and closes with OK. Enter
 * triggers OK and Escape triggers Cancel.
 */
using BELRORO.Controls;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    /// <summary>
    /// Picks the features file (an .ini with [Points], [Break Lines] and [Lines]). Cancelled stays
    /// true unless OK is pressed with a path to an existing file; FeaturesPath is then that path.
    /// </summary>
    public class FeaturesDialog : Form
    {
        private readonly TextBox entryPath;

        public bool Cancelled { get; private set; } = true;

        public string FeaturesPath { get; private set; }

        public FeaturesDialog() : this(null)
        {
        }

        public FeaturesDialog(string featuresPath)
        {
            // FeaturesPath starts as the path passed in, so a caller that reads it after Cancel
            // still gets that starting value, which may be null.
            FeaturesPath = featuresPath;

            Text = "Features File";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // The colours come from the user's saved settings, so the dialog follows the
            // application's theme.
            BackColor = Properties.Settings.Default.BackgroundColor;
            ForeColor = Properties.Settings.Default.TextColor;
            ClientSize = new Size(460, 100);

            Label label = new Label
            {
                Text = "Features file:",
                AutoSize = true,
                Location = new Point(12, 15)
            };
            // A null starting path shows as an empty box, so the code below can always read Text
            // without a null check.
            entryPath = new TextBox
            {
                Text = featuresPath ?? "",
                Location = new Point(12, 35),
                Size = new Size(350, 20),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };
            BELMETOButton browse = new BELMETOButton
            {
                Text = "Browse...",
                Location = new Point(368, 34),
                Size = new Size(80, 23),
                Anchor = AnchorStyles.Top | AnchorStyles.Right
            };
            browse.Click += Browse_Click;
            BELMETOButton ok = new BELMETOButton
            {
                Text = "OK",
                Location = new Point(282, 66),
                Size = new Size(80, 23),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            ok.Click += Ok_Click;
            BELMETOButton cancel = new BELMETOButton
            {
                Text = "Cancel",
                DialogResult = DialogResult.Cancel,
                Location = new Point(368, 66),
                Size = new Size(80, 23),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };

            Controls.Add(label);
            Controls.Add(entryPath);
            Controls.Add(browse);
            Controls.Add(ok);
            Controls.Add(cancel);
            // With AcceptButton set, Enter runs the same validation in Ok_Click as clicking OK
            // does.
            AcceptButton = ok;
            // Cancel has DialogResult.Cancel, so when the form is shown with ShowDialog it closes
            // without running Ok_Click and Cancelled stays true.
            CancelButton = cancel;
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog open = new OpenFileDialog())
            {
                open.Title = "Select Features File";
                open.Filter = "Features File (*.ini)|*.ini|All Files (*.*)|*.*";
                open.Multiselect = false;
                // The browser opens at the current file only when the box holds an existing file.
                // An empty or bad path makes File.Exists false, so the picker starts in its
                // default folder.
                if (File.Exists(entryPath.Text))
                {
                    open.InitialDirectory = Path.GetDirectoryName(entryPath.Text);
                    open.FileName = Path.GetFileName(entryPath.Text);
                }
                if (open.ShowDialog(this) == DialogResult.OK)
                {
                    // Picking a file only updates the box. The path is not stored until OK passes
                    // the existence check.
                    entryPath.Text = open.FileName;
                }
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are trimmed before the check, and the trimmed path is the one
            // stored.
            string path = entryPath.Text.Trim();
            if (!File.Exists(path))
            {
                BELMETOMessageBox.Show(Program.Language.FileNotFound, Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returning leaves the dialog open with Cancelled still true, so the user can
                // correct the path.
                return;
            }
            FeaturesPath = path;
            Cancelled = false;
            // When the form is shown with ShowDialog, setting DialogResult closes it, after
            // FeaturesPath and Cancelled have been updated.
            DialogResult = DialogResult.OK;
        }
    }
}
