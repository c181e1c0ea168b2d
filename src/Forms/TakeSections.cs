/*
 * Dialog where the user picks an alignment string, builds a list of section chainages and sets the
 * offset and sweep values used to take sections from a point cloud. The constructors store the
 * view and alignment, then SetupText fills the captions and the interval-type items before
 * SetupMenu fills the string list, offsets and starting chainages. Selecting a string loads its
 * .nst file into Alignment and sets startCh and endCh. The add, range, auto, clear, remove and
 * import actions all edit Chainages and rebuild listBoxCh from it, so both lists stay in the same
 * order. On OK the offsets are written to ApplicationSettings.Report, the update flags and String
 * are set, and the dialog closes for the caller to read Alignment, Chainages, String and the
 * flags.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;
using BELMETO.Models;
using BELRORO.Views;
using View = BELRORO.Views.View;

namespace BELRORO.Forms
{
    public partial class TakeSections : Form, ISetup
    {
        #region Properties
        /// <summary>
        /// Set to true on OK only when the selected string differs from the one the dialog opened
        /// with.
        /// </summary>
        public bool UpdateAlignment { get; set; }
        /// <summary>
        /// Set to true on OK, with the string unchanged, when the offset values differ from the
        /// stored settings or the chainage set differs from startChainages.
        /// </summary>
        public bool UpdateChainages { get; set; }
        #endregion

        #region Members
        /// <summary>
        /// Chainage of the first horizontal element of the loaded alignment. It is set only in
        /// listBoxString_SelectedIndexChanged and bounds single additions, the start and end Leave
        /// clamps, and the OK filter.
        /// </summary>
        private double startCh;
        private double endCh;
        /// <summary>
        /// Replaced with a freshly loaded alignment whenever a string is selected, so callers read
        /// it after the dialog closes.
        /// </summary>
        public Alignment Alignment;

        /// <summary>
        /// Names offered in the string list. SetupMenu shows only the names whose .nst file exists.
        /// </summary>
        private List<string> alignments = new List<string>();

        /// <summary>
        /// Name of the string currently selected. On OK it is compared with startAlignment and
        /// copied to String.
        /// </summary>
        private string currentAlignment;
        /// <summary>
        /// Name of the string the dialog opened with. It stays fixed, which lets OK tell whether
        /// the string was changed.
        /// </summary>
        private string startAlignment;
        /// <summary>
        /// Chainages passed in at construction. They seed Chainages in SetupMenu and are the
        /// baseline OK compares against to set UpdateChainages.
        /// </summary>
        private List<double> startChainages;

        /// <summary>
        /// The working chainage list and the dialog's main result. listBoxCh always shows these
        /// values in the same order, so list indices map straight onto this list.
        /// </summary>
        public List<double> Chainages = new List<double>();
        /// <summary>
        /// Name of the chosen string, written on OK.
        /// </summary>
        public string String = "N/A";

        /// <summary>
        /// Starts from the view's flag when the view is an ICrossSection. Any edit sets it to
        /// false, import and export set it to true, and OK writes it back to the view.
        /// </summary>
        private bool savedChainages;
        private View currentView;
        #endregion

        #region View New Constructors
        /// <summary>
        /// Opens the dialog with no starting chainages, so startChainages is an empty list and OK
        /// compares against that.
        /// </summary>
        public TakeSections(View currentView,List<string> alignments, Alignment alignment, ulong points = 0)
        {
            InitializeComponent();
            SetupText();
            this.currentView = currentView;

            // Hides the title-bar buttons, so the dialog closes only through OK, Cancel or the
            // Escape key mapped to Cancel.
            ControlBox = false;
            menuStrip1.Renderer = new Controls.BELMETOToolStripRenderer();

            this.Alignment = alignment;
            this.alignments = alignments;
            this.currentAlignment = alignment.StringName;
            this.startAlignment = currentAlignment;
            this.startChainages = new List<double>();

            // Only a view that implements ICrossSection supplies the saved flag. Otherwise
            // savedChainages keeps its default of false.
            if (this.currentView is ICrossSection)
            {
                this.savedChainages = (this.currentView as ICrossSection).SavedChainages;
            }

            // The auto-chainage button is shown only when the view reports between 1 and 50000
            // points inclusive. With 0 or more than 50000 it stays hidden and disabled.
            if (points > 0 && points <= 50000)
            {
                buttonAutoPopulate.Visible = true;
                buttonAutoPopulate.Enabled = true;
            }
            else
            {
                buttonAutoPopulate.Visible = false;
                buttonAutoPopulate.Enabled = false;
            }

            SetupMenu();
        }
        /// <summary>
        /// Same as the first constructor, except that the given chainages become the starting list.
        /// They are loaded into Chainages in SetupMenu.
        /// </summary>
        public TakeSections(View currentView, List<string> alignments, Alignment alignment, List<double> startChainages, ulong points = 0)
        {
            InitializeComponent();
            SetupText();
            this.currentView = currentView;
            menuStrip1.Renderer = new Controls.BELMETOToolStripRenderer();

            ControlBox = false;

            this.Alignment = alignment;
            this.alignments = alignments;
            this.currentAlignment = alignment.StringName;
            this.startAlignment = currentAlignment;
            // The list reference is kept, not copied, and SetupMenu adds its values to Chainages
            // one by one.
            this.startChainages = startChainages;

            if (this.currentView is ICrossSection)
            {
                this.savedChainages = (this.currentView as ICrossSection).SavedChainages;
            }

            if (points > 0 && points <= 50000)
            {
                buttonAutoPopulate.Visible = true;
                buttonAutoPopulate.Enabled = true;
            }
            else
            {
                buttonAutoPopulate.Visible = false;
                buttonAutoPopulate.Enabled = false;
            }
            SetupMenu();
        }
        #endregion

        // Language
        public void SetupText()
        {
            // General
            Text = Program.Language["PC_0019"];
            // Each caption is looked up in Program.Language by key. Some keys are combined, with a
            // colon added or one word formatted into another.
            groupString.Text = Program.Language["MW_0043"] + ":";
            groupChainages.Text = Program.Language["CO_CHAINAGES"] + ":";
            labelStart.Text = Program.Language["MB_START"] + ":";
            labelInterval.Text = Program.Language["GU_0001"] + ":";
            labelEnd.Text = Program.Language["MB_END"] + ":";
            buttonClearChainage.Text = Program.Language["MB_CLEAR"] + " " + Program.Language["CO_CHAINAGES"];
            buttonAddChainage.Text = Program.Language["MB_ADD"] + " " + Program.Language["CO_CHAINAGE"];
            buttonChAdd.Text = Program.Language["MB_ADD"];
            buttonChExit.Text = Program.Language["MB_EXIT"];
            buttonRemoveChainage.Text = Program.Language["MB_REMOVE"] + " " + Program.Language["CO_CHAINAGE"];
            groupOffsets.Text = Program.Language["CO_OFFSETS"] + ":";
            labelMin.Text = Program.Language["GU_0002"] + ":";
            labelMax.Text = Program.Language["GU_0003"] + ":";
            labelSweepDistance.Text = Program.Language["GU_0004"];
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
            buttonAddRange.Text = Program.Language["GU_0025"];

            MenuOpenChainages.Text = string.Format(Program.Language["CS_0022"], Program.Language["CO_CHAINAGES"]);
            MenuSaveChainages.Text = string.Format(Program.Language["CS_0021"], Program.Language["CO_CHAINAGES"]);

            // The item order matters. buttonAddRange_Click casts SelectedIndex straight to
            // Services.IntervalMode, so this order must match the numeric values of that enum.
            comboIntervalType.Items.Clear();
            comboIntervalType.Items.Add(Program.Language["SC_0015"]);
            comboIntervalType.Items.Add(Program.Language["SR_0064"]);
        }
        public void SetupMenu()
        {
            // Needs the items added in SetupText, which is why both constructors call SetupText
            // before SetupMenu.
            comboIntervalType.SelectedIndex = 0;

            // Strings list
            listBoxString.Items.Clear();
            foreach (string name in alignments)
            {
                // A name is listed only when ProjectPath\Name/Alignment Strings/<name>/<name>.nst
                // exists. The same path is built again when a string is selected.
                if (File.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                        Program.ProjectController.CurrentProject.Name + "/Alignment Strings/" +
                        name + "/" + name + ".nst"))
                {
                    listBoxString.Items.Add(name);
                }
            }

            // Select alignment
            if (listBoxString.Items.Contains(startAlignment))
                listBoxString.SelectedItem = startAlignment;

            // Offsets
            entryOffMinimum.Text = ApplicationSettings.Window.GetDecimalString(ApplicationSettings.Report.MinOffset);
            // Offset values are shown with GetDecimalString, while the Leave handlers and OK parse
            // them back with double.TryParse in the current culture.
            entryOffMaximum.Text = ApplicationSettings.Window.GetDecimalString(ApplicationSettings.Report.MaxOffset);
            entrySweepDistance.Text = ApplicationSettings.Window.GetDecimalString(ApplicationSettings.Report.SweepDistance);
            entryAddCh.Text =  ApplicationSettings.Window.GetDecimalString(0);

            // Chainages are filled only after the string is selected above. That selection raises
            // SelectedIndexChanged while Chainages is still empty, so the handler does not ask
            // whether to clear them.
            if (startChainages != null && startChainages.Count >= 1)
            {
                listBoxCh.Items.Clear();
                foreach (double ch in startChainages)
                {
                    listBoxCh.Items.Add(ApplicationSettings.Window.GetDecimalString(ch));
                    Chainages.Add(ch);
                }
            }
        }
        /// <summary>
        /// Loads the selected string's .nst file into a new Alignment, offers to clear the current
        /// chainages, then shows the alignment's first and last element chainages as the range
        /// start and end with an interval of 0.
        /// </summary>
        private void listBoxString_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxString.SelectedItem == null)
                return;

            string alignment = listBoxString.SelectedItem.ToString();
            currentAlignment = alignment;

            string alignPath = Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                        Program.ProjectController.CurrentProject.Name + "/Alignment Strings/" +
                        alignment + "/" + alignment + ".nst";

            // A missing file leaves the previous Alignment, startCh and endCh in place and only
            // warns.
            if (!File.Exists(alignPath))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0129"],Program.Language.FileNotFound,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }

            Alignment = new Alignment();
            Alignment.LoadNST(alignPath);
            // Answering No keeps the existing chainages even if they fall outside the new
            // alignment. OK later drops any that lie outside startCh to endCh when the string has
            // changed.
            if (Chainages.Count >= 1)
            {
                if (BELMETOMessageBox.Show(string.Format(Program.Language["MB_0130"],Program.Language["CO_CHAINAGES"]), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Chainages.Clear();
                    listBoxCh.Items.Clear();
                }
            }
            // These bounds come from the horizontal elements. buttonAddRange_Click clamps to
            // Horizontal.MinChainage and MaxChainage instead.
            startCh = this.Alignment.Horizontal.Elements.FirstOrDefault().Chainage;
            endCh = this.Alignment.Horizontal.Elements.LastOrDefault().Chainage;
            entryChStart.Text = ApplicationSettings.Window.GetDecimalString(startCh);
            entryChEnd.Text = ApplicationSettings.Window.GetDecimalString(endCh);
            entryChInterval.Text = ApplicationSettings.Window.GetDecimalString(0);
        }
        /// <summary>
        /// Adds the single chainage typed in entryAddCh. It must parse and lie within startCh to
        /// endCh inclusive, and a failed check leaves the inputs open so the value can be
        /// corrected.
        /// </summary>
        private void buttonChAdd_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(entryAddCh.Text, out double ch))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryAddCh.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (ch < startCh || ch > endCh)
            {
                BELMETOMessageBox.Show(string.Format( Program.Language["MB_0072"], entryAddCh.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // An exact duplicate is skipped without a message, but the inputs still close. The
            // list is sorted so the list box indices keep matching Chainages.
            if (!Chainages.Contains(ch))
            {
                Chainages.Add(ch);
                Chainages.Sort();

                // Update list
                listBoxCh.Items.Clear();
                foreach (double c in Chainages)
                {
                    listBoxCh.Items.Add(ApplicationSettings.Window.GetDecimalString(c));
                }
                savedChainages = false;
            }
            // Close inputs
            entryAddCh.Visible = false;
            // The add controls are hidden again whether or not a value was added.
            buttonChAdd.Visible = false;
            buttonChExit.Visible = false;
        }
        /// <summary>
        /// Closes the single-add inputs and resets the text, so nothing is added.
        /// </summary>
        private void buttonChExit_Click(object sender, EventArgs e)
        {
            // Close inputs
            entryAddCh.Text = "0.000";
            entryAddCh.Visible = false;
            buttonChAdd.Visible = false;
            buttonChExit.Visible = false;
        }
        /// <summary>
        /// Removes every selected row from Chainages by index, then rebuilds the list box. This
        /// relies on listBoxCh and Chainages holding the same values in the same order.
        /// </summary>
        private void buttonRemoveChainage_Click(object sender, EventArgs e)
        {
            // Remove selected chainages
            if(listBoxCh.SelectedItems != null)
            {
                // Indices are removed from highest to lowest so earlier removals do not shift the
                // later ones. For example, selecting rows 1 and 3 of [a,b,c,d] removes d and then
                // b, leaving [a,c].
                foreach (int index in listBoxCh.SelectedIndices.Cast<int>().OrderByDescending(i => i))
                {
                    if (index >= 0 && index < Chainages.Count) { Chainages.RemoveAt(index); }
                }

                // Update list
                listBoxCh.Items.Clear();
                foreach (double ch in Chainages)
                {
                    listBoxCh.Items.Add(ApplicationSettings.Window.GetDecimalString(ch));
                }
                savedChainages = false;
            }
        }
        /// <summary>
        /// Clears all chainages only after the user confirms with Yes.
        /// </summary>
        private void buttonClearChainage_Click(object sender, EventArgs e)
        {
            if (BELMETOMessageBox.Show(string.Format(Program.Language["MB_0073"], Program.Language["CO_CHAINAGES"].ToLower()), Program.Language["MB_0074"], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                listBoxCh.Items.Clear();
                Chainages.Clear();
                savedChainages = false;
            }
        }
        /// <summary>
        /// Shows the hidden entry box and its Add and Exit buttons. buttonChAdd_Click and
        /// buttonChExit_Click hide them again.
        /// </summary>
        private void buttonAddChainage_Click(object sender, EventArgs e)
        {
            entryAddCh.Visible = true;
            buttonChAdd.Visible = true;
            buttonChExit.Visible = true;
        }
        /// <summary>
        /// Validates the offset and sweep inputs, works out whether the caller must rebuild the
        /// alignment or the sections, stores the offsets, and closes with OK. Any failed check
        /// returns without setting DialogResult, so the dialog stays open.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Offsets
            if (!double.TryParse(entryOffMinimum.Text, out double minOffset))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0075"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!double.TryParse(entryOffMaximum.Text, out double maxOffset))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0076"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!double.TryParse(entrySweepDistance.Text, out double sweep))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0077"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A sweep of zero or less is rejected here as well, since the Leave check can be
            // skipped by pressing Enter, which triggers the accept button.
            if (sweep <= 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0078"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Chainages
            if (currentAlignment != startAlignment)
            {
                // When the string has changed, UpdateChainages is not evaluated. Instead,
                // chainages outside the new alignment's startCh to endCh range are dropped in
                // place.
                UpdateAlignment = true;

                // The index moves forward only when the item is kept, because RemoveAt shifts the
                // next item into the current slot.
                int i = 0;
                while (i < Chainages.Count)
                {
                    double ch = Chainages[i];
                    if (ch >= startCh && ch <= endCh)
                    {
                        i++;
                    }
                    else
                    {
                        Chainages.RemoveAt(i);
                    }
                }
            }
            else
            {
                // The new offsets are compared with the stored settings before being written
                // below. Writing them first would always make them equal.
                if (ApplicationSettings.Report.MinOffset != minOffset ||
                    ApplicationSettings.Report.MaxOffset != maxOffset ||
                    ApplicationSettings.Report.SweepDistance != sweep)
                {
                    UpdateChainages = true;
                }

                // With equal counts, the set is treated as changed when any starting chainage is
                // missing from the current list. For example, {10,20} against {10,30} has equal
                // counts, but 20 is missing, so UpdateChainages becomes true.
                if (!UpdateChainages && startChainages != null)
                {
                    if (startChainages.Count != Chainages.Count)
                    {
                        UpdateChainages = true;
                    }
                    else
                    {
                        foreach (double ch in startChainages)
                        {
                            if (!Chainages.Contains(ch))
                            {
                                UpdateChainages = true;
                                break;
                            }
                        }
                    }
                }
            }
            // Offsets
            ApplicationSettings.Report.MinOffset = minOffset;
            // The offsets are written to the shared settings even when nothing changed.
            ApplicationSettings.Report.MaxOffset = maxOffset;
            ApplicationSettings.Report.SweepDistance = sweep;
            this.String = currentAlignment;
            // Passes the saved state back to the view so it knows whether the current chainages
            // match a file.
            if (this.currentView is ICrossSection)
            {
                (this.currentView as ICrossSection).SavedChainages = this.savedChainages;
            }

            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// The Cancel button also carries DialogResult.Cancel in the designer and is the form's
        /// CancelButton, so Escape closes the dialog the same way.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// When focus leaves the start box, a non-number gets a warning and focus goes back to the
        /// box. A number outside startCh to endCh is replaced by the nearer bound.
        /// </summary>
        private void entryChStart_Leave(object sender, EventArgs e)
        {
            double entryCh = 0;
            if (!double.TryParse(entryChStart.Text, out entryCh))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryChStart.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryChStart.Focus();
                return;
            }
            else if (entryCh < startCh)
            {
                // The clamped value is written with ToString in the current culture, not
                // GetDecimalString, so it can show more decimals than the other fields.
                entryChStart.Text = startCh.ToString();
            }
            else if (entryCh > endCh)
            {
                entryChStart.Text = endCh.ToString();
            }
        }
        /// <summary>
        /// Checks only that the interval parses. A value of zero or less is rejected later by
        /// buttonAddRange_Click.
        /// </summary>
        private void entryChInterval_Leave(object sender, EventArgs e)
        {
            double entryCh = 0;
            if (!double.TryParse(entryChInterval.Text, out entryCh))
            {
                // A blank or all-space entry is quietly set to "0" instead of raising a warning.
                if (entryChInterval.Text.Replace(" ", "") == "")
                {
                    entryChInterval.Text = "0";
                    return;
                }
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryChInterval.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryChInterval.Focus();
                return;
            }
        }
        /// <summary>
        /// Same check and clamp as the start box, applied to the range end.
        /// </summary>
        private void entryChEnd_Leave(object sender, EventArgs e)
        {
            double entryCh = 0;
            if (!double.TryParse(entryChEnd.Text, out entryCh))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryChEnd.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryChEnd.Focus();
                return;
            }
            else if (entryCh < startCh)
            {
                entryChEnd.Text = startCh.ToString();
            }
            else if (entryCh > endCh)
            {
                entryChEnd.Text = endCh.ToString();
            }
        }
        /// <summary>
        /// Checks only that the value parses. The range check against startCh and endCh happens
        /// when Add is pressed.
        /// </summary>
        private void entryAddCh_Leave(object sender, EventArgs e)
        {
            double entryCh = 0;
            if (!double.TryParse(entryAddCh.Text, out entryCh))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryAddCh.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryAddCh.Focus();
                return;
            }
        }
        /// <summary>
        /// Checks only that the value parses. There is no relation enforced between minimum and
        /// maximum here or on OK.
        /// </summary>
        private void entryOffMinimum_Leave(object sender, EventArgs e)
        {
            double entryOff = 0;
            if (!double.TryParse(entryOffMinimum.Text, out entryOff))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryOffMinimum.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryOffMinimum.Focus();
                return;
            }
        }
        private void entryOffMaximum_Leave(object sender, EventArgs e)
        {
            double entryOff = 0;
            if (!double.TryParse(entryOffMaximum.Text, out entryOff))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryOffMaximum.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryOffMaximum.Focus();
                return;
            }
        }
        /// <summary>
        /// Warns and keeps focus on the box for a non-number, a negative value or zero, each with
        /// its own message.
        /// </summary>
        private void entrySweepDistance_Leave(object sender, EventArgs e)
        {
            double sweep = 0;
            if (!double.TryParse(entrySweepDistance.Text, out sweep))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entrySweepDistance.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entrySweepDistance.Focus();
                return;
            }
            else if (sweep < 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0080"],Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entrySweepDistance.Focus();
                return;
            }
            else if (sweep == 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0081"],Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entrySweepDistance.Focus();
                return;
            }
        }
        /// <summary>
        /// Adds evenly spaced chainages from the range boxes to Chainages, either along the
        /// horizontal chainage or along vertical length, then sorts and redisplays the list.
        /// </summary>
        private void buttonAddRange_Click(object sender, EventArgs e)
        {
            // These bounds come from the horizontal alignment itself, not from the startCh and
            // endCh fields set when a string is selected.
            double alignMinCh = this.Alignment.Horizontal.MinChainage;
            double alignMaxCh = this.Alignment.Horizontal.MaxChainage;

            // The local startCh and endCh hide the fields of the same name for the rest of this
            // method.
            if (!double.TryParse(entryChStart.Text, out double startCh))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0126"],Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!double.TryParse(entryChInterval.Text, out double interval))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0108"],Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Zero or a negative interval is rejected because both loops below step by the
            // interval and would never reach the end.
            if (interval <= 0)
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0109"],Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!double.TryParse(entryChEnd.Text, out double endCh))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0127"],Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Out-of-range values are clamped to the alignment bounds instead of rejected. If
            // start ends up above end, the loops add nothing.
            if (startCh < alignMinCh)
            {
                startCh = alignMinCh;
            }
            else if (startCh > alignMaxCh)
            {
                startCh = alignMaxCh;
            }
            if (endCh < alignMinCh)
            {
                endCh = alignMinCh;
            }
            else if (endCh > alignMaxCh)
            {
                endCh = alignMaxCh;
            }

            // With no interval type selected, the method returns without a message.
            if (comboIntervalType.SelectedIndex == -1)
                return;

            // Index 0 and 1 are cast straight to enum values, so they depend on the item order set
            // in SetupText.
            Services.IntervalMode intervalMode = (Services.IntervalMode)comboIntervalType.SelectedIndex;
            List<double> doneChainages = new List<double>();
            if (intervalMode == Services.IntervalMode.Horizontal)
            {
                // Counts up from start while the counter is not past end. For example, start 100,
                // interval 25 and end 180 give 100, 125, 150 and 175, and 180 is not reached.
                double counter = startCh;
                while (counter <= endCh)
                {
                    doneChainages.Add(counter);
                    counter = counter + interval;
                }
            }
            else if (intervalMode == Services.IntervalMode.Slope)
            {
                // Converts both ends to vertical lengths, steps by the interval in that measure,
                // and converts each step back to a chainage, so points are evenly spaced along the
                // vertical profile.
                double startVc = Alignment.Vertical.VerticalLengthAtChainage(startCh);
                double endVc = Alignment.Vertical.VerticalLengthAtChainage(endCh);

                double vCounter = startVc;
                while (vCounter <= endVc)
                {
                    doneChainages.Add(Alignment.Vertical.ChainageAtVerticalLength(vCounter));
                    vCounter = vCounter + interval;
                }
            }
            // Add chainages
            foreach (double ch in doneChainages)
            {
                // Only exact duplicates of existing values are skipped.
                if (!Chainages.Contains(ch))
                {
                    Chainages.Add(ch);
                }
            }
            // Sort by size
            Chainages.Sort();
            // Rebuilt after the sort so the list box indices match Chainages for removal.
            listBoxCh.Items.Clear();
            foreach (double c in Chainages)
            {
                listBoxCh.Items.Add(ApplicationSettings.Window.GetDecimalString(c));
            }
            savedChainages = false;
        }
        /// <summary>
        /// Builds chainages from the point cloud itself. Every point is projected onto the
        /// alignment, and the sorted chainages are grouped either on a fixed grid or into clusters.
        /// A group that holds at least the dialog's minimum point count yields one section
        /// chainage.
        /// </summary>
        private void buttonAutoPopulate_Click(object sender, EventArgs e)
        {
            double ch;
            double interval;

            // 1e+20 in the stored setting means no previous value, so the dialog is seeded with 0
            // instead.
            if (ApplicationSettings.Section.LastStartChaiange != 1e+20)
                ch = ApplicationSettings.Section.LastStartChaiange;
            else
                ch = 0;

            if (ApplicationSettings.Section.LastInterval != 1e+20)
                interval = ApplicationSettings.Section.LastInterval;
            else
                interval = 0;

            // The sweep box value is used only when it parses and is positive. Otherwise the
            // stored section sweep setting is used.
            if (!double.TryParse(entrySweepDistance.Text, out double sweep))
                sweep = ApplicationSettings.Section.SweepDistance;
            else if (sweep <= 0)
                sweep = ApplicationSettings.Section.SweepDistance;

            using (AutoChainagesDialog dialog = new AutoChainagesDialog(ch, interval,sweep))
            {
                if (dialog.ShowDialog() == DialogResult.Cancel)
                    return;

                // Every return after this point resets the main form cursor to Default first. Any
                // new early exit has to do the same.
                Program.MainForm.Cursor = Cursors.WaitCursor;

                // The dialog's start and interval are stored for next time even when the user then
                // declines to replace the list.
                ApplicationSettings.Section.LastStartChaiange = dialog.StartChainage;
                ApplicationSettings.Section.LastInterval = dialog.Interval;
                entrySweepDistance.Text = ApplicationSettings.Window.GetDecimalString(dialog.SweepDistance);
                sweep = dialog.SweepDistance;

                // Existing chainages are replaced, not merged, so the user is asked first.
                if (listBoxCh.Items.Count > 0)
                {
                    // Are you sure?
                    if (BELMETOMessageBox.Show(string.Format(Program.Language["MB_0177"],  Program.Language["CO_CHAINAGES"]),
                        string.Format(Program.Language["MB_0178"], Program.Language["CO_CHAINAGES"]) , MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning) != DialogResult.Yes) { Program.MainForm.Cursor = Cursors.Default; return; }
                }
                Chainages.Clear();
                listBoxCh.Items.Clear();

                // Create the points
                List<CloudPoint> points = (this.currentView as IPointCloudView)?.GetAllPoints();
                // A view that is not an IPointCloudView, or has no points, leaves the list cleared
                // and empty.
                if (points == null || points.Count <= 0)
                {
                    Program.MainForm.Cursor = Cursors.Default;
                    return;
                }

                // Only points for which GetChainageAndOffset returns true contribute a chainage,
                // and the same vector is reused for each call.
                List<double> ccChainages = new List<double>(points.Count);
                AlignmentVector5 outputVector5 = new AlignmentVector5();
                foreach (CloudPoint point in points)
                {
                    if (this.Alignment.Horizontal.GetChainageAndOffset(point, ref outputVector5))
                    {
                        ccChainages.Add(outputVector5.chainage);
                    }
                }
                points.Clear();
                // Sorting is required. Both grouping passes below walk the chainages from the
                // smallest up, always taking the first item.
                ccChainages.Sort();
                if (ccChainages.Count <= 0)
                {
                    Program.MainForm.Cursor = Cursors.Default;
                    return;
                }

                double startChain;
                double intervalChain = 0;
                // What is the starting chainage
                if (dialog.StartChainageMethod == 1) //user set
                {
                    // A start method of 1 uses the dialog's start chainage. Any other value starts
                    // at the smallest projected chainage.
                    startChain = dialog.StartChainage;
                }
                else
                {
                    startChain = ccChainages.First(); //set to smallest chainage
                }
                // What is the interval
                if(dialog.IntervalMethod == 1) //Twice the sweep
                {
                    // Method 1 spaces grid targets at twice the sweep, so adjacent windows of plus
                    // and minus the sweep just touch. Method 2 uses the dialog interval. Any other
                    // method leaves it at 0 and uses the cluster pass instead.
                    intervalChain = sweep * 2.0;
                }
                else if(dialog.IntervalMethod == 2) //user set
                {
                    intervalChain = dialog.Interval;
                }

                // Drops chainages below the start. If none remain, the method ends with an empty
                // list.
                while (ccChainages.First() < startChain)
                {
                    ccChainages.RemoveAt(0);
                    if (ccChainages.Count <= 0)
                    {
                        Program.MainForm.Cursor = Cursors.Default;
                        return;
                    }
                }

                // Grid pass: each chainage is snapped to the nearest multiple of the interval from
                // the start, and the chainages that follow within plus or minus the sweep of that
                // target count toward it.
                if (dialog.IntervalMethod == 1 ||
                    dialog.IntervalMethod == 2)
                {
                    // Interval is either (two times the sweep) or user set
                    List<double> sweepStack = new List<double>();
                    double minChain = ccChainages.First();
                    // Math.Round uses round-half-to-even by default. For example, (25 - 0) / 10 =
                    // 2.5 rounds to 2, giving a target of 20.
                    double target = Math.Round((minChain - startChain) / intervalChain);
                    double minTarget = startChain + (target * intervalChain);
                    // Sweep the init values of section
                    double targetMin = minTarget - sweep;
                    double targetMax = minTarget + sweep;
                    // Add the first chainage
                    sweepStack.Add(minChain);
                    // The first chainage is counted toward its target without being checked
                    // against the window.
                    ccChainages.RemoveAt(0);

                    // Worked example with start 0, interval 10, sweep 2 and a minimum of 2. From
                    // 0.5, 1.2, 9, 9.5 and 10.8: 0.5 gives target 0 and window [-2,2], and 1.2
                    // joins. 9 falls outside, so 0 is emitted and target 10 with window [8,12]
                    // begins. 9.5 and 10.8 join, and 10 is emitted when the last one is consumed.
                    while (ccChainages.Count > 0)
                    {
                        // Take the first value
                        minChain = ccChainages.First();
                        // Is it within the criteria
                        if (minChain >= targetMin && minChain <= targetMax)
                        {
                            // Add it to the list
                            sweepStack.Add(minChain);
                            // Remove from the list
                            ccChainages.RemoveAt(0);
                            // Checking if it was the last to go
                            if(ccChainages.Count <= 0)
                            {
                                //Process the stack
                                if (sweepStack.Count >= dialog.MinSectionPoints)
                                {
                                    Chainages.Add(minTarget);
                                }
                            }
                        }
                        else
                        {
                            // A chainage outside the window closes the current group. Its target
                            // is emitted if the group is large enough, and the chainage starts the
                            // next group.
                            if (sweepStack.Count >= dialog.MinSectionPoints)
                            {
                                Chainages.Add(minTarget);
                            }
                            // The window moves to the grid target nearest the chainage that broke
                            // the group, so empty grid steps between groups are skipped.
                            target = Math.Round((minChain - startChain) / intervalChain);
                            minTarget = startChain + (target * intervalChain);
                            // Sweep the init values of section
                            targetMin = minTarget - sweep;
                            targetMax = minTarget + sweep;

                            sweepStack = new List<double>();
                            sweepStack.Add(minChain);
                            ccChainages.RemoveAt(0);
                        }
                    }
                    
                }
                else
                {
                    // Cluster pass, used when neither interval method applies. Points are grouped
                    // by proximity, each group is re-centred on its average, and that average
                    // becomes the section chainage.
                    List<double> sweepStack = new List<double>();
                    double minChain = ccChainages.First();
                    // The first window is plus or minus the sweep around the first chainage. Later
                    // groups use a different window, set further below.
                    double target = minChain + sweep;
                    // Sweep the init values of section
                    double targetMin = minChain - sweep;
                    double targetMax = minChain + sweep;

                    sweepStack.Add(minChain);
                    ccChainages.RemoveAt(0);
                    
                    // Marks that the current group has already been re-centred once. While it is
                    // false, a chainage outside the window is kept and tested again against the
                    // re-centred window.
                    bool done = false;
                    while (ccChainages.Count > 0)
                    {
                        // Take the first value
                        minChain = ccChainages.First();
                        // Is it within the criteria
                        if (minChain >= targetMin && minChain <= targetMax)
                        {
                            // Add it to the list
                            sweepStack.Add(minChain);
                            // Remove from the list
                            ccChainages.RemoveAt(0);
                            // Checking if it was the last to go
                            if (ccChainages.Count <= 0)
                            {
                                // The last chainage has joined, so the group is re-centred on its
                                // average, trimmed to plus or minus the sweep and emitted if it
                                // still holds enough points.
                                target = sweepStack.Average();
                                targetMin = target - sweep;
                                targetMax = target + sweep;

                                for (int index = 0; index < sweepStack.Count;) {
                                    double chain = sweepStack[index];
                                    if (chain < targetMin || chain > targetMax) {
                                        sweepStack.RemoveAt(index);
                                    } else {
                                        index++;
                                    }
                                }

                                if (sweepStack.Count >= dialog.MinSectionPoints)
                                {
                                    Chainages.Add(target);
                                }
                            }
                        }
                        else if (done == false)
                        {
                            // The first miss does not consume the chainage. The window is
                            // re-centred on the group's average and out-of-range members are
                            // dropped, then the same chainage is tried again on the next pass.
                            target = sweepStack.Average();
                            targetMin = target - sweep;
                            targetMax = target + sweep;
                            for (int index = 0; index < sweepStack.Count;) {
                                double chain = sweepStack[index];
                                if (chain < targetMin || chain > targetMax) {
                                    sweepStack.RemoveAt(index);
                                } else {
                                    index++;
                                }
                            }
                            // For example, with sweep 1 and 10, 10.5, 11, 12.5: 12.5 misses
                            // [9,11]. The average of 10.5 gives [9.5,11.5], which keeps all three
                            // members, and 12.5 is tried again.
                            done = true;
                        }
                        else
                        {
                            // A second miss in a row closes the group. Its average is emitted if
                            // it has enough points, and the missing chainage starts a new group.
                            done = false;

                            if (sweepStack.Count >= dialog.MinSectionPoints)
                            {
                                Chainages.Add(target);
                            }
                            // The new window is [chainage, chainage + 2 × sweep], starting at the
                            // new chainage rather than centred on it. For 12.5 with sweep 1 that
                            // is [12.5,14.5].
                            target = minChain + sweep;
                            // Sweep the init values of section
                            targetMin = target - sweep;
                            targetMax = target + sweep;
                            sweepStack = new List<double>();
                            sweepStack.Add(minChain);
                            ccChainages.RemoveAt(0);
                        }
                    }
                }

                // Chainages is not sorted here. Its order comes from the order in which the passes
                // above emitted their targets.
                listBoxCh.Items.Clear();
                foreach (double c in Chainages)
                {
                    listBoxCh.Items.Add(ApplicationSettings.Window.GetDecimalString(c));
                }

                savedChainages = false;
                // The main form cursor is reset on the normal path too, matching each early return
                // above.
                Program.MainForm.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Reads chainages from a CSV or text file, replacing the current list after confirmation
        /// when it is not empty. The dialog opens in the string's folder if it exists, otherwise in
        /// the project folder.
        /// </summary>
        private void MenuImportChainage_Click(object sender, EventArgs e)
        {
            if (Chainages.Count >= 0)
            {
                // The initial folder is set only when a project is open. Otherwise the file dialog
                // picks its own starting folder.
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Title = Program.Language["MB_0166"];
                dialog.Filter = string.Format(Program.Language["MB_0167"],Program.Language["CO_CHAINAGE"]) + "(*.csv; *.txt;) | *.csv; *.txt;";
                dialog.Multiselect = false;
                if (Program.ProjectController.CurrentProject != null)
                {
                    if (Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                        Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\" +
                        Alignment.StringName))
                    {
                        dialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                            Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\" +
                            Alignment.StringName;
                    }
                    else
                    {
                        dialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                            Program.ProjectController.CurrentProject.Name;
                    }
                }
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string csvFile = dialog.FileName;
                    List<double> chainages = new List<double>();
                    // Get all to sting list
                    foreach (string line in File.ReadAllLines(csvFile))
                    {
                        // Every comma-separated field on every line is tried as a number in the
                        // invariant culture. Fields that fail to parse are skipped without a
                        // message.
                        string[] splitLine = line.Split(',');
                        foreach (string r in splitLine)
                        {
                            if (double.TryParse(r, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double ch))
                            {
                                // Exact duplicates within the file are kept only once, and file
                                // order is otherwise preserved.
                                if (!chainages.Contains(ch))
                                {
                                    chainages.Add(ch);
                                }
                            }
                        }

                    }
                    // Check if there are points already added
                    if (Chainages.Count >= 1)
                    {
                        // Answering anything but Yes leaves the current chainages untouched.
                        if (BELMETOMessageBox.Show(string.Format(Program.Language["MB_0168"],Program.Language["CO_CHAINAGES"]),
                            string.Format(Program.Language["MB_0169"],Program.Language["CO_CHAINAGE"]), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    // The public Chainages field now points to a new list object rather than the
                    // one it held before.
                    Chainages = chainages;

                    listBoxCh.Items.Clear();
                    foreach (double c in Chainages)
                    {
                        listBoxCh.Items.Add(ApplicationSettings.Window.GetDecimalString(c));
                    }

                    // The list now matches a file, so it is marked as saved.
                    savedChainages = true;
                }
            }
        }
        /// <summary>
        /// Writes the chainages to a chosen file as one comma-separated line, refusing with a
        /// message when the list is empty.
        /// </summary>
        private void MenuExportChainage_Click(object sender, EventArgs e)
        {
            if (Chainages.Count <= 0)
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0170"], Program.Language["CO_CHAINAGES"]), Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Initial folder choice is the same as for import: the string's folder if it exists,
            // otherwise the project folder.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = Program.Language["MB_0049"];
            dialog.Filter = string.Format(Program.Language["MB_0167"],Program.Language["CO_CHAINAGE"]) + "(*.csv; *.txt;) | *.csv; *.txt;";
            if (Program.ProjectController.CurrentProject != null)
            {
                if (Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                    Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\" +
                    Alignment.StringName))
                {
                    dialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                        Program.ProjectController.CurrentProject.Name + "\\Alignment Strings\\" +
                        Alignment.StringName;
                }
                else
                {
                    dialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" +
                        Program.ProjectController.CurrentProject.Name;
                }
            }
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                string savePoint = dialog.FileName;
                string csv = "";
                // Written as one comma-separated line using ToString in the invariant culture, not
                // GetDecimalString. The import above reads this format.
                for (int i = 0; i < Chainages.Count; i++)
                {
                    if (i == 0)
                    {
                        csv += Chainages[i].ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        csv += "," + Chainages[i].ToString(CultureInfo.InvariantCulture);
                    }
                }
                File.WriteAllText(savePoint, csv);
                BELMETOMessageBox.Show(Program.Language["MB_0033"], Program.Language.Success, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Marked as saved only after the file has been written and the success message
                // shown.
                savedChainages = true;
            }
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
