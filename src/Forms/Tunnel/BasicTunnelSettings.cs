/*
 * Edits three tunnel settings stored in the registry: an alignment offset level, a maximum 3D
 * distance and whether that maximum is enabled. The constructor loads them into the controls. Save
 * checks that both numbers parse, writes all three and closes with OK, while Exit closes with
 * Cancel and writes nothing. The checkbox switches the distance box on and off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELRORO.Forms.Tunnel
{
    public class BasicTunnelSettings : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnSave;
        private TextBox txtAlgOffsetLevel;
        private TextBox textBox3;
        private Label label2;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label1;
        private TextBox txtMax3DDist;
        private CheckBox chkMaxDist;

        public BasicTunnelSettings()
        {
            InitializeComponent();
            ReadSettingsFromRegistry();
        }

        private void WriteSettingsToRegistry()
        {
            double algOffLevelValue = Convert.ToDouble(this.txtAlgOffsetLevel.Text);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Tunnel Settings", "Alignment Offset Level", algOffLevelValue.ToString(), null);

            double max3DDistValue = Convert.ToDouble(this.txtMax3DDist.Text);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Tunnel Settings", "Max 3D Distance", max3DDistValue.ToString(), null);

            bool max3DDistEnabled = this.chkMaxDist.Checked;
            Program.RegistryController.AddRegistrySetting("BELMETO", "Tunnel Settings", "Max 3D Distance Enabled", max3DDistEnabled.ToString(), null);
        }

        private void ReadSettingsFromRegistry()
        {
            string algOffLevelValue = Program.RegistryController.GetRegistrySetting("BELMETO", "Tunnel Settings", "Alignment Offset Level", "0");
            string max3DDistValue = Program.RegistryController.GetRegistrySetting("BELMETO", "Tunnel Settings", "Max 3D Distance", "0");
            string max3DDistEnabled = Program.RegistryController.GetRegistrySetting("BELMETO", "Tunnel Settings", "Max 3D Distance Enabled", "false");

            this.txtAlgOffsetLevel.Text = Convert.ToDouble(algOffLevelValue).ToString();
            this.txtMax3DDist.Text = Convert.ToDouble(max3DDistValue).ToString();

            bool max3DDemEnabled;
            // Any text other than "true" or "false", in any letter case, leaves max3DDemEnabled
            // false.
            bool.TryParse(max3DDistEnabled, out max3DDemEnabled);
            this.chkMaxDist.Checked = max3DDemEnabled;

            // Setting Checked to false when it is already false raises no CheckedChanged, so the
            // box's enabled state is set directly here.
            bool isEnabled = this.chkMaxDist.Checked;
            this.txtMax3DDist.Enabled = isEnabled;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A box that is not a number is reported and nothing is written; the form stays open.
            foreach (TextBox box in new[] { txtAlgOffsetLevel, txtMax3DDist })
            {
                // The distance box is checked even while it is disabled, so non-numeric text in it
                // still blocks the save.
                if (!double.TryParse(box.Text, out double value))
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, box.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Nothing is written until both boxes have passed, so a bad second box cannot leave a
            // partial write.
            WriteSettingsToRegistry();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void chkMaxDist_CheckedChanged(object sender, EventArgs e)
        {
            bool isEnabled = this.chkMaxDist.Checked;
            this.txtMax3DDist.Enabled = isEnabled;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicTunnelSettings));
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.txtAlgOffsetLevel = new TextBox();
            this.textBox3 = new TextBox();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.label1 = new Label();
            this.txtMax3DDist = new TextBox();
            this.chkMaxDist = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(159, 207);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(120, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Exit Without Saving";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(33, 207);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(120, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save and Exit";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // txtAlgOffsetLevel
            // 
            this.txtAlgOffsetLevel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtAlgOffsetLevel.Location = new Point(60, 21);
            this.txtAlgOffsetLevel.Name = "txtAlgOffsetLevel";
            this.txtAlgOffsetLevel.Size = new Size(223, 20);
            this.txtAlgOffsetLevel.TabIndex = 2;
            // 
            // textBox3
            // 
            this.textBox3.Location = new Point(84, 45);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(100, 20);
            this.textBox3.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(18, 24);
            this.label2.Name = "label2";
            this.label2.Size = new Size(36, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Level:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtAlgOffsetLevel);
            this.groupBox1.Location = new Point(12, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(289, 61);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alignment Offsets";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.chkMaxDist);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtMax3DDist);
            this.groupBox2.Location = new Point(12, 91);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(289, 87);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Lips / Steps";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(18, 45);
            this.label1.Name = "label1";
            this.label1.Size = new Size(138, 26);
            this.label1.TabIndex = 6;
            this.label1.Text = "Max 3D distance allowed\r\nbetween FG and BG points:";
            // 
            // txtMax3DDist
            // 
            this.txtMax3DDist.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMax3DDist.Enabled = false;
            this.txtMax3DDist.Location = new Point(162, 51);
            this.txtMax3DDist.Name = "txtMax3DDist";
            this.txtMax3DDist.Size = new Size(105, 20);
            this.txtMax3DDist.TabIndex = 2;
            // 
            // chkMaxDist
            // 
            this.chkMaxDist.AutoSize = true;
            this.chkMaxDist.Location = new Point(21, 25);
            this.chkMaxDist.Name = "chkMaxDist";
            this.chkMaxDist.Size = new Size(111, 17);
            this.chkMaxDist.TabIndex = 7;
            this.chkMaxDist.Text = "Enabled/Disabled";
            this.chkMaxDist.UseVisualStyleBackColor = true;
            this.chkMaxDist.CheckedChanged += new EventHandler(this.chkMaxDist_CheckedChanged);
            // 
            // BasicTunnelSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(313, 242);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "BasicTunnelSettings";
            this.Text = "Basic Tunnel Settings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
