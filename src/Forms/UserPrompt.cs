/*
 * Asks the user for one line of text. The caller supplies the prompt, caption and starting text,
 * and after an OK result reads the entered text from Value. Confirming an empty box is refused
 * with a warning unless the constructor allowed empty input.
 */
using System;
using System.Windows.Forms;
using BELMETO;

namespace BELRORO.Forms
{
    public class UserPrompt : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Label textLabel;
        private TextBox textBox;
        private Controls.BELMETOButton buttonConformation;
        /// <summary>
        /// Stays empty until a confirmation passes the check.
        /// </summary>
        public string Value = "";
        private bool canBeEmpty;

        public UserPrompt()
        {
            this.InitializeComponent();
            this.buttonConformation.Text = Program.Language["MB_OK"];
        }

        public UserPrompt(string text, string caption, string defaultValue, bool canBeEmpty = false)
        {
            this.InitializeComponent();
            this.Text = caption;
            this.textLabel.Text = text;
            this.textBox.Text = defaultValue;
            this.canBeEmpty = canBeEmpty;
        }

        private void buttonConformation_Click(object sender, EventArgs e)
        {
            // Only an exactly empty string is rejected, so whitespace passes. Returning early
            // keeps the dialog open so the user can type again.
            if(this.textBox.Text == "" && !this.canBeEmpty)
            {
                BELMETOMessageBox.Show(
                    Program.Language["MB_0027"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this.Value = this.textBox.Text;
            this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textLabel = new System.Windows.Forms.Label();
            this.textBox = new System.Windows.Forms.TextBox();
            this.buttonConformation = new Controls.BELMETOButton();
            this.SuspendLayout();
            // 
            // textLabel
            // 
            this.textLabel.AutoSize = true;
            this.textLabel.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textLabel.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.textLabel.Location = new System.Drawing.Point(15, 20);
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = new System.Drawing.Size(24, 13);
            this.textLabel.TabIndex = 0;
            this.textLabel.Text = "text";
            this.textLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // textBox
            // 
            this.textBox.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.textBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBox.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::BELRORO.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBox.ForeColor = global::BELRORO.Properties.Settings.Default.TextColor;
            this.textBox.Location = new System.Drawing.Point(15, 45);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(357, 20);
            this.textBox.TabIndex = 1;
            // 
            // buttonConformation
            // 
            this.buttonConformation.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonConformation.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonConformation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonConformation.Location = new System.Drawing.Point(272, 71);
            this.buttonConformation.Name = "buttonConformation";
            this.buttonConformation.Size = new System.Drawing.Size(100, 24);
            this.buttonConformation.TabIndex = 2;
            this.buttonConformation.Text = "OK";
            this.buttonConformation.UseVisualStyleBackColor = false;
            this.buttonConformation.Click += new System.EventHandler(this.buttonConformation_Click);
            // 
            // UserPrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::BELRORO.Properties.Settings.Default.BackgroundColor;
            this.ClientSize = new System.Drawing.Size(384, 111);
            this.Controls.Add(this.buttonConformation);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.textLabel);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::BELRORO.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserPrompt";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UserPrompt";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
