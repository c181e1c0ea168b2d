/*
 * Shows a fixed-size dialog with the running assembly's name and version and one OK button. Both
 * values are read from the assembly metadata each time the form is built, and the colours come
 * from the saved theme settings.
 */
using BELRORO.Controls;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    /// <summary>
    /// The program's name and the version of the running assembly.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Assembly assembly = typeof(About).Assembly;
            string name = assembly.GetName().Name;

            Text = "About " + name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            BackColor = Properties.Settings.Default.BackgroundColor;
            ForeColor = Properties.Settings.Default.TextColor;
            // This must be set before the OK button is made, because the button's position is
            // taken from it. With 300 × 120 the button sits at 208, 85, leaving 12 pixels right of
            // and below its 80 × 23 size.
            ClientSize = new Size(300, 120);

            Label title = new Label
            {
                Text = name,
                Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold),
                AutoSize = true,
                Location = new Point(12, 12)
            };
            Label version = new Label
            {
                Text = "Version " + assembly.GetName().Version,
                AutoSize = true,
                Location = new Point(12, 44)
            };
            BELMETOButton ok = new BELMETOButton
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Size = new Size(80, 23),
                Location = new Point(ClientSize.Width - 92, ClientSize.Height - 35),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };

            Controls.Add(title);
            Controls.Add(version);
            Controls.Add(ok);
            // The one button is both accept and cancel button, so Enter and Escape both close the
            // dialog with OK.
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
