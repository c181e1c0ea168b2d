using System;
using System.Windows.Forms;

namespace BELRORO.Modes
{
    /// <summary>
    /// The help panel of the live section tool: what to do next, and whether the section is
    /// laid square to the current alignment.
    /// </summary>
    public class LiveSectionPanel : UserControl, ISetup
    {
        private readonly LiveSectionMode mode;
        private readonly Label labelTitle;
        private readonly Label labelHelp;
        private readonly CheckBox checkLockToAlignment;

        public LiveSectionPanel(LiveSectionMode mode)
        {
            this.mode = mode;
            Height = 120;
            Padding = new Padding(6);

            labelTitle = new Label { Dock = DockStyle.Top, Height = 20, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) };
            labelHelp = new Label { Dock = DockStyle.Fill };
            checkLockToAlignment = new CheckBox { Dock = DockStyle.Bottom, Height = 24 };
            checkLockToAlignment.CheckedChanged += CheckLockToAlignment_CheckedChanged;

            Controls.Add(labelHelp);
            Controls.Add(checkLockToAlignment);
            Controls.Add(labelTitle);

            SetupText();
            SetupMenu();
        }

        public void SetupText()
        {
            labelTitle.Text = Program.Language["CS_0019"];
            labelHelp.Text = mode?.HelpText ?? "";
            checkLockToAlignment.Text = Program.Language["GU_0011"];
        }

        /// <summary>
        /// Shows the current state: the help text of the tool and the lock setting.
        /// </summary>
        public void SetupMenu()
        {
            labelHelp.Text = mode?.HelpText ?? "";
            checkLockToAlignment.CheckedChanged -= CheckLockToAlignment_CheckedChanged;
            checkLockToAlignment.Checked = mode?.SectionScene?.showSectionOnAlignment ?? ApplicationSettings.Section.LockToAlignment;
            checkLockToAlignment.CheckedChanged += CheckLockToAlignment_CheckedChanged;
        }

        /// <summary>
        /// Locking needs a current alignment; without one the box is cleared again.
        /// </summary>
        private void CheckLockToAlignment_CheckedChanged(object sender, EventArgs e)
        {
            bool locked = checkLockToAlignment.Checked;
            if (locked && Program.FileController.CurrentAlignment == null)
            {
                BELRORO.Forms.BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                checkLockToAlignment.Checked = false;
                return;
            }
            ApplicationSettings.Section.LockToAlignment = locked;
            if (mode?.SectionScene != null)
            {
                mode.SectionScene.showSectionOnAlignment = locked;
            }
            // A line already drawn is squared to the alignment and its section taken again.
            mode?.UpdatePanel();
        }
    }
}
