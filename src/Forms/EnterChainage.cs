using System;
using System.Globalization;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    /// <summary>
    /// Asks where a drive-through starts: at the alignment's first chainage (as given) or at a
    /// chainage the user types. useCustom and chainage hold the answer once OK is pressed.
    /// </summary>
    public class EnterChainage : Form
    {
        private readonly CheckBox checkCustom;
        private readonly TextBox entryChainage;
        private readonly Button buttonOK;
        private readonly Button buttonCancel;

        public EnterChainage(double startChainage)
        {
            chainage = startChainage;

            Text = Program.Language["CO_CHAINAGE"];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 110);

            checkCustom = new CheckBox { Left = 12, Top = 12, Width = 270, Text = "Start at chainage:" };
            entryChainage = new TextBox
            {
                Left = 30, Top = 40, Width = 250, Enabled = false,
                Text = startChainage.ToString("0.000", CultureInfo.InvariantCulture)
            };
            buttonOK = new Button { Text = Program.Language["MB_OK"], Left = 124, Top = 74, Width = 75 };
            buttonCancel = new Button { Text = Program.Language["MB_CANCEL"], Left = 205, Top = 74, Width = 75, DialogResult = DialogResult.Cancel };

            checkCustom.CheckedChanged += (s, e) => entryChainage.Enabled = checkCustom.Checked;
            buttonOK.Click += ButtonOK_Click;

            Controls.Add(checkCustom);
            Controls.Add(entryChainage);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// The chainage to start at: the one given, or the one typed when useCustom is set.
        /// </summary>
        public double chainage { get; private set; }

        /// <summary>
        /// Whether the user chose a chainage of their own.
        /// </summary>
        public bool useCustom { get; private set; }

        /// <summary>
        /// A typed chainage must be a number; otherwise the dialog stays open.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (checkCustom.Checked)
            {
                string text = entryChainage.Text.Trim();
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) &&
                    !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    entryChainage.Focus();
                    entryChainage.SelectAll();
                    return;
                }
                chainage = value;
                useCustom = true;
            }
            else
            {
                useCustom = false;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
