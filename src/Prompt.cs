/*
 * Builds a modal input dialog on the fly, with a label, a text box prefilled with the default
 * value and an Ok button, and returns the typed text.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BELRORO {
    public static class Prompt {
        public static string ShowDialog(string text, string caption, string defaultValue) {
            Form prompt = new Form()
            {
                Width = 500,
                Height = 150,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                Text = caption,
                StartPosition = FormStartPosition.CenterScreen,
                BackColor = Color.White,
                ShowIcon = false,
                MinimizeBox = false,
                MaximizeBox = false,
                SizeGripStyle = SizeGripStyle.Hide
            };
            Label textLabel = new Label() { Left = 50, Top = 20, Text = text };
            TextBox inputBox = new TextBox() { Left = 50, Top = 50, Width = 400, Text = defaultValue };
            // Giving the button DialogResult.OK makes a click end the modal loop with that result.
            Button confirmation = new Button() { Text = "Ok", Left = 350, Width = 100, Top = 70, DialogResult = DialogResult.OK, FlatStyle = FlatStyle.Flat };
            confirmation.Click += (sender, e) => { prompt.Close(); };
            prompt.Controls.Add(inputBox);
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(textLabel);
            // Pressing Enter in the text box also clicks Ok.
            prompt.AcceptButton = confirmation;

            // ShowDialog blocks until the form closes; closing it from the title bar gives an
            // empty string, the same as an emptied text box.
            return prompt.ShowDialog() == DialogResult.OK ? inputBox.Text : "";
        }
    }
}
