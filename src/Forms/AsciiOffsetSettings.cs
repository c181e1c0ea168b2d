/*
 * Shows a modal dialog for choosing how points are offset: either no offset, or a radial offset
 * with a length, an alignment string and X/Y string offsets. Both constructors fill the public
 * fields. SetupText must run before SetupMenu, because SetupMenu adds the placeholder text that
 * SetupText builds. SetupMenu then copies the fields into the controls and lists the alignment
 * strings found in the current project. On OK, buttonOk_Click checks the entries, writes them back
 * to the fields and sets the DialogResult; the caller reads the fields afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace BELRORO.Forms
{
   public partial class AsciiOffsetSettings : Form, ISetup
    {
        /// <summary>
        /// Mode 0 is no offset and 1 is radial offset. SetupMenu handles only these two values; for
        /// any other value the controls keep their designer state, with no offset checked.
        /// </summary>
        public int OffsetMode;
        public double OffsetLength;
        /// <summary>
        /// Holds the full path to the chosen .nst file, or null when no alignment string is chosen.
        /// </summary>
        public string AlignmentPath;
        public double StringOffsetX;
        public double StringOffsetY;

        /// <summary>
        /// The localized placeholder that SetupMenu puts at index 0 of comboString to mean no
        /// alignment string.
        /// </summary>
        string none;

        /// <summary>
        /// Create a new instance of <code>Forms.AsciiOffsetSettings</code>.
        /// </summary>
        public AsciiOffsetSettings()
        {
            InitializeComponent();
            SetupText();

            OffsetMode = 0;
            OffsetLength = 0.0;
            AlignmentPath = null;
            StringOffsetX = 0.0;
            StringOffsetY = 0.0;

            // This call must come after the fields are assigned, because SetupMenu reads them to
            // fill the controls.
            SetupMenu();
        }

        /// <summary>
        /// Function for initializing the menu using existing values for this instance of the dialog.
        /// </summary>
        /// <param name="offsetMode">The offset mode.</param>
        /// <param name="offsetLength">The length to offset the string by.</param>
        /// <param name="alignmentPath">The alignment path.</param>
        /// <param name="stringOffsetX">The distance to offset the string by in X.</param>
        /// <param name="stringOffsetY">The distance to offset the string by in Y.</param>
        public AsciiOffsetSettings(int offsetMode, double offsetLength, string alignmentPath, double stringOffsetX, double stringOffsetY)
        {
            InitializeComponent();
            SetupText();

            OffsetMode = offsetMode;
            OffsetLength = offsetLength;
            AlignmentPath = alignmentPath;
            StringOffsetX = stringOffsetX;
            StringOffsetY = stringOffsetY;

            // As in the default constructor, the fields are set before SetupMenu copies them into
            // the controls.
            SetupMenu();
        }

        /// <summary>
        /// Function for setting up all text in the form based on the currently selected language.
        /// </summary>
        public void SetupText()
        {
            Text = Program.Language["AI_0016"];
            groupOffset.Text = Program.Language["CO_OFFSET"] + ":";
            radioNoOffset.Text = Program.Language["AI_0017"];
            radioRadialOffset.Text = Program.Language["AI_0018"];
            LabelOffsetLength.Text = Program.Language["AI_0019"] + ":";
            LabelString.Text = Program.Language["MW_0043"] + ":";
            LabelStringOffsetX.Text = Program.Language["AI_0020"] + ":";
            LabelStringOffsetY.Text = Program.Language["AI_0021"] + ":";
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];

            // Wraps the upper-cased localized word in angle brackets, so the placeholder looks
            // different from the folder names listed after it.
            none = "<" + Program.Language["MW_0056"].ToUpper() + ">";
        }

        /// <summary>
        /// Function for initializing the menu.
        /// </summary>
        public void SetupMenu()
        {
            // Set values
            entryOffsetLength.Text = ApplicationSettings.Window.GetDecimalString(OffsetLength);
            entryStringOffsetX.Text = ApplicationSettings.Window.GetDecimalString(StringOffsetX);
            entryStringOffsetY.Text = ApplicationSettings.Window.GetDecimalString(StringOffsetY);

            // The list is cleared first so that calling this method again does not repeat entries.
            comboString.Items.Clear();
            comboString.Items.Add(none);

            int selection;

            if (Program.ProjectController.CurrentProject != null && Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
            {
                string alignmentPath = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\";

                if (Directory.Exists(alignmentPath))
                {
                    // A subfolder counts as an alignment string only if it holds a .nst file named
                    // after the folder; for example, a folder "Road1" needs "Road1/Road1.nst". The
                    // combo lists folder names, not paths.
                    foreach (string directory in Directory.GetDirectories(alignmentPath))
                    {
                        if (File.Exists(directory + "/" + Path.GetFileName(directory) + ".nst"))
                        {
                            comboString.Items.Add(Path.GetFileName(directory));
                        }
                    }
                }
            }

            // When AlignmentPath is null, no index is set here and the selection stays at -1.
            // buttonOk_Click treats -1 the same as the placeholder.
            if (AlignmentPath != null)
            {
                // The stored path ends in "<folder>\<folder>.nst", so its name without the
                // extension matches a listed folder name.
                string alignmentName = Path.GetFileNameWithoutExtension(AlignmentPath);

                if (comboString.Items.Contains(alignmentName))
                {
                    comboString.SelectedIndex = comboString.Items.IndexOf(alignmentName);
                }
                else
                {
                    // Select <NONE> by default
                    comboString.SelectedIndex = 0;
                }
            }

            // Select offset
            selection = OffsetMode;

            // Keeps the radio buttons and the visibility of the radial fields in step with the
            // mode.
            switch (selection)
            {
                case 0:
                    radioNoOffset.Checked = true;
                    radioRadialOffset.Checked = false;
                    tableRadialOffset.Visible = false;
                    break;
                case 1:
                    radioNoOffset.Checked = false;
                    radioRadialOffset.Checked = true;
                    tableRadialOffset.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// A routine that responds to clicks on the ok button.
        /// </summary>
        /// <param name="sender">Calling object.</param>
        /// <param name="e">Event information.</param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            double offsetLength;
            double stringOffsetX;
            double stringOffsetY;

            // Each failed parse shows a message naming the bad field and returns before any field
            // is changed. The DialogResult is not set, so the dialog stays open and the fields
            // keep their earlier values.
            if (!double.TryParse(entryOffsetLength.Text, out offsetLength))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0069"], Program.Language["AI_0019"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (!double.TryParse(entryStringOffsetX.Text, out stringOffsetX))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0069"], Program.Language["AI_0020"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (!double.TryParse(entryStringOffsetY.Text, out stringOffsetY))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0069"], Program.Language["AI_0021"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Get selected offset:
            if (radioNoOffset.Checked)
            {
                OffsetMode = 0;
            }
            else if (radioRadialOffset.Checked)
            {
                OffsetMode = 1;
            }

            // Get selected alignment path:
            if (comboString.SelectedIndex <= 0)
            {
                AlignmentPath = null;
            }
            else
            {
                // Rebuilds the full path from the chosen folder name in the same layout that
                // SetupMenu checked. If the file is gone by now, the path becomes null.
                string alignmentPath = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\" + comboString.SelectedItem.ToString() + "\\" + comboString.SelectedItem.ToString() + ".nst";

                if (File.Exists(alignmentPath))
                {
                    AlignmentPath = alignmentPath;
                }
                else
                {
                    AlignmentPath = null;
                }
            }

            // These fields are assigned only after all three parses have succeeded.
            OffsetLength = offsetLength;
            StringOffsetX = stringOffsetX;
            StringOffsetY = stringOffsetY;

            // Setting DialogResult on a form shown with ShowDialog closes it, and the caller can
            // then read the updated fields.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A routine that responds to clicks on the cancel button.
        /// </summary>
        /// <param name="sender">Calling object.</param>
        /// <param name="e">Event information.</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Event handler for "Forms.AsciiOffsetSettings.radioRadialOffset"'s Radio Button changing checked state.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event information.</param>
        private void radioRadialOffset_CheckedChanged(object sender, EventArgs e)
        {
            // The two radio buttons share a group, so checking no offset unchecks this button and
            // hides the radial fields.
            tableRadialOffset.Visible = radioRadialOffset.Checked;
        }
    }
}
