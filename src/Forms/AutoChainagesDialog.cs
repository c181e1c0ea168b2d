/*
 * Collects the settings for generating chainages automatically: how the start chainage is chosen,
 * how the interval is chosen, the sweep distance, and the minimum number of points a section
 * needs. The constructor stores the caller's values, localizes the labels and then calls
 * SetupMenu, which restores the radio choices from ApplicationSettings.Section and fills the text
 * boxes. Clicking OK validates the text boxes, turns the radio choices into integer codes, works
 * out the interval, and writes the results to the public properties and back to
 * ApplicationSettings.Section. The CheckedChanged handlers show a value box only when its "User
 * Defined" option is selected.
 */
using System;
using System.Windows.Forms;
using BELRORO.Controls;

namespace BELRORO.Forms
{
    public partial class AutoChainagesDialog : Form, ISetup
    {
        public AutoChainagesDialog(double startChainage, double interval, double sweepDistance)
        {
            InitializeComponent();

            // With no title-bar buttons, the dialog is closed through OK or Cancel; the designer
            // also makes Esc press Cancel.
            ControlBox = false;

            // These must be set before SetupMenu, which copies them into the text boxes.
            StartChainage = startChainage;
            Interval = interval;
            SweepDistance = sweepDistance;

            SetupText();
            SetupMenu();
        }

        /// <summary>
        /// Codes shared with ApplicationSettings.Section: StartChainageMethod is 0 for First Point
        /// and 1 for User Defined; IntervalMethod is 0 for Next Point, 1 for 2 x Sweep Distance and
        /// 2 for User Defined. The values are only meaningful after OK succeeds.
        /// </summary>
        public int StartChainageMethod { get; set; }
        public int IntervalMethod { get; set; }
        public double StartChainage { get; set; }
        public double Interval { get; set; }
        public double SweepDistance { get; set; }
        public int MinSectionPoints { get; set; }

        public void SetupText()
        {
            // The title is a format string with the localized chainages word inserted.
            Text = string.Format(Program.Language["GU_0034"],
                Program.Language["CO_CHAINAGES"]);

            groupMethod.Text = Program.Language["GU_0035"] + ":"; //Method
            LabelStartChainageFrom.Text = Program.Language["GU_0036"] + ":"; //Start Chainage From
            radioStartChainageFirstPoint.Text = Program.Language["GU_0037"]; //First Point
            radioStartChainageUserDefined.Text = Program.Language["GU_0038"]; //User Defined
            LabelIntervalFrom.Text = Program.Language["GU_0039"] + ":"; //Interval From
            radioIntervalNextPoint.Text = Program.Language["GU_0040"]; //Next Point
            radioInterval2xSweepDistance.Text = Program.Language["GU_0041"]; //2 x Sweep Distance
            radioIntervalUserDefined.Text = Program.Language["GU_0038"]; //User Defined

            groupParameter.Text = Program.Language["GU_0042"] + ":"; //Parameters
            LabelStartChainage.Text = string.Format(Program.Language["GU_0043"],
                Program.Language["CO_CHAINAGE"]);
            LabelInterval.Text = Program.Language["GU_0001"]; //Interval:
            LabelSweepDistance.Text = Program.Language["GU_0004"]; //Sweep Distance:
            LabelDiscardPre.Text = Program.Language["GU_0044"]; //Discard Sections with less than
            LabelDiscardSuf.Text = Program.Language["MW_0022"]; //Points
        }

        public void SetupMenu()
        {
            // Setting Checked raises the CheckedChanged handlers, which show or hide the matching
            // entry boxes. A stored code that is not recognized falls back to the first option.
            // The start-chainage radios are in panel1, so they form a group separate from the
            // interval radios.
            switch (ApplicationSettings.Section.StartChainageMethod)
            {
                case 1:
                    radioStartChainageUserDefined.Checked = true;
                    break;
                default:
                    radioStartChainageFirstPoint.Checked = true;
                    break;
            }

            switch (ApplicationSettings.Section.IntervalMethod)
            {
                case 1:
                    radioInterval2xSweepDistance.Checked = true;
                    break;
                case 2:
                    radioIntervalUserDefined.Checked = true;
                    break;
                default:
                    radioIntervalNextPoint.Checked = true;
                    break;
            }

            entryStartChainage.Text = StartChainage.ToString();

            // A zero or negative interval is reset to 0 and shown as an empty box. For example, -5
            // becomes 0 with a blank entry.
            if (Interval <= 0)
            {
                Interval = 0;
                entryInterval.Text = "";
            }
            else
            {
                entryInterval.Text = Interval.ToString();
            }

            entrySweepDistance.Text = SweepDistance.ToString();

            entryDiscard.Text = ApplicationSettings.Section.MinSectionPoints.ToString();
        }

        /// <summary>
        /// The checks run in order, and the first failure shows a warning, focuses its box and
        /// returns without setting DialogResult, so the dialog stays open. Parsing uses the current
        /// culture.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            double startChainage = 0d;
            double interval = 0d;

            // The start chainage is parsed only for User Defined; with First Point it stays 0 and
            // is stored as 0.
            if (radioStartChainageUserDefined.Checked && !double.TryParse(entryStartChainage.Text, out startChainage))
            {
                BELMETOMessageBox.Show(
                    string.Format(Program.Language["MB_0189"], Program.Language["CO_CHAINAGE"]),
                    Program.Language.InvalidInput,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                entryStartChainage.Focus();

                return;
            }

            // The interval is parsed only for User Defined. With Next Point it stays 0, and with 2
            // x Sweep Distance it is replaced below.
            if (radioIntervalUserDefined.Checked && !double.TryParse(entryInterval.Text, out interval))
            {
                BELMETOMessageBox.Show(
                    Program.Language["MB_0128"],
                    Program.Language.InvalidInput,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                entryInterval.Focus();

                return;
            }

            double sweepDistance;

            if (!double.TryParse(entrySweepDistance.Text, out sweepDistance))
            {
                BELMETOMessageBox.Show(
                    Program.Language["MB_0077"],
                    Program.Language.InvalidInput,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                entrySweepDistance.Focus();

                return;
            }

            // The sweep distance must be strictly positive, so "0" parses but is rejected here.
            if (sweepDistance <= 0)
            {
                BELMETOMessageBox.Show(
                    Program.Language["MB_0078"],
                    Program.Language.InvalidInput,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                entrySweepDistance.Focus();

                return;
            }

            double minSectionPoints;

            // The entry is parsed as a double and truncated to an int below.
            if (!double.TryParse(entryDiscard.Text, out minSectionPoints))
            {
                BELMETOMessageBox.Show(
                    Program.Language["MB_0190"],
                    Program.Language.InvalidInput,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                entryDiscard.Focus();

                return;
            }

            if (radioStartChainageFirstPoint.Checked)
            {
                StartChainageMethod = 0;
            }
            else if (radioStartChainageUserDefined.Checked)
            {
                StartChainageMethod = 1;
            }

            if (radioIntervalNextPoint.Checked)
            {
                IntervalMethod = 0;
            }
            else if (radioInterval2xSweepDistance.Checked)
            {
                IntervalMethod = 1;
            }
            else if (radioIntervalUserDefined.Checked)
            {
                IntervalMethod = 2;
            }

            StartChainage = startChainage;

            // The interval is derived only after every check passes. For example, a sweep distance
            // of 2.5 gives an interval of 5.0.
            if (IntervalMethod == 1)
            {
                interval = sweepDistance * 2.0;
            }

            Interval = interval;
            SweepDistance = sweepDistance;
            // The cast truncates toward zero, so "3.7" becomes 3 points.
            MinSectionPoints = (int)minSectionPoints;

            // Only the method codes and the point count are saved to settings, and SetupMenu reads
            // them the next time the dialog opens. The numeric values reach the caller only
            // through the properties.
            ApplicationSettings.Section.StartChainageMethod = StartChainageMethod;
            ApplicationSettings.Section.IntervalMethod = IntervalMethod;
            ApplicationSettings.Section.MinSectionPoints = MinSectionPoints;

            // Setting DialogResult closes a dialog shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Each handler acts only when its own button becomes checked; the event raised by the
        /// button being unchecked is ignored, so one handler applies per switch.
        /// </summary>
        private void radioStartChainageFirstPoint_CheckedChanged(object sender, EventArgs e)
        {
            if (radioStartChainageFirstPoint.Checked)
            {
                LabelStartChainage.Visible = false;
                entryStartChainage.Visible = false;
            }
        }

        private void radioStartChainageUserDefined_CheckedChanged(object sender, EventArgs e)
        {
            if (radioStartChainageUserDefined.Checked)
            {
                LabelStartChainage.Visible = true;
                entryStartChainage.Visible = true;
            }
        }

        /// <summary>
        /// Both Next Point and 2 x Sweep Distance hide the interval box, because buttonOk_Click
        /// does not read it in those modes.
        /// </summary>
        private void radioIntervalNextPoint_CheckedChanged(object sender, EventArgs e)
        {
            if (radioIntervalNextPoint.Checked)
            {
                LabelInterval.Visible = false;
                entryInterval.Visible = false;
            }
        }

        private void radioInterval2xSweepDistance_CheckedChanged(object sender, EventArgs e)
        {
            if (radioInterval2xSweepDistance.Checked)
            {
                LabelInterval.Visible = false;
                entryInterval.Visible = false;
            }
        }

        private void radioIntervalUserDefined_CheckedChanged(object sender, EventArgs e)
        {
            if (radioIntervalUserDefined.Checked)
            {
                LabelInterval.Visible = true;
                entryInterval.Visible = true;
            }
        }
    }
}
