/*
 * Dialog that edits cross-section report defaults, working on one of two targets: the global
 * ApplicationSettings.Report, or a SectionReportSettings object the caller passes in. Each
 * constructor builds the controls, swaps in localized captions, and copies the stored values into
 * the radio buttons and text boxes. Each mode is an integer from 0 to 2, and each value maps to
 * one radio button in its group. On OK the entries are checked, converted and written back to the
 * same target. The dialog then closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using BELRORO.Settings;

namespace BELRORO.Forms
{
    public partial class SectionReportSetup : Form
    {
        /// <summary>
        /// Chooses which target the dialog writes to. When it is null, OK writes to
        /// ApplicationSettings.Report; otherwise it writes to this object. Only the second
        /// constructor sets it.
        /// </summary>
        private SectionReportSettings settings = null;

        /// <summary>
        /// Loads the values from the global report settings, so OK later saves to them as well.
        /// </summary>
        public SectionReportSetup()
        {
            InitializeComponent();
            SetupText();
            // The three mode switches must run after InitializeComponent, because they rely on the
            // designer's default checks. A value outside 0..2 falls to default, which leaves the
            // designer's choice checked. For example, a ScaleMode of 7 leaves radioAutoEach
            // checked, and OK would then save it as 0.
            switch (ApplicationSettings.Report.SectionDrawingMode)
            {
                case 0:
                    radioZeroOffset.Checked = true;
                    break;
                case 1:
                    radioSectionCentered.Checked = true;
                    break;
                case 2:
                    radioCenterOffset.Checked = true;
                    break;
                default:
                    break;
            }
            entryCenterOffset.Text = ApplicationSettings.Report.CenterOffset.ToString();

            switch (ApplicationSettings.Report.ScaleMode)
            {
                case 0:
                    radioAutoEach.Checked = true;
                    break;
                case 1:
                    radioAutoAll.Checked = true;
                    break;
                case 2:
                    radioManualScales.Checked = true;
                    break;
                default:
                    break;
            }
            entryHorizontal.Text = ApplicationSettings.Report.HorizontalScale.ToString();
            entryVertical.Text = ApplicationSettings.Report.VerticalScale.ToString();

            switch (ApplicationSettings.Report.AutoScaleMode)
            {
                case 0:
                    radioScaleIndependant.Checked = true;
                    break;
                case 1:
                    radioScaleXTimes.Checked = true;
                    break;
                case 2:
                    radioFitToPlotArea.Checked = true;
                    break;
                default:
                    break;
            }
            entryScaleXTimes.Text = ApplicationSettings.Report.AutoScaleXMulti.ToString();
        }

        /// <summary>
        /// Loads from the given settings object and keeps it in the field, so OK updates that
        /// object instead of the global report settings. The switches dereference settings, so
        /// passing null throws here.
        /// </summary>
        public SectionReportSetup(SectionReportSettings settings)
        {
            InitializeComponent();
            SetupText();
            this.settings = settings;

            switch (settings.SectionDrawingMode)
            {
                case 0:
                    radioZeroOffset.Checked = true;
                    break;
                case 1:
                    radioSectionCentered.Checked = true;
                    break;
                case 2:
                    radioCenterOffset.Checked = true;
                    break;
                default:
                    break;
            }
            entryCenterOffset.Text = settings.CenterOffset.ToString();

            switch (settings.ScaleMode)
            {
                case 0:
                    radioAutoEach.Checked = true;
                    break;
                case 1:
                    radioAutoAll.Checked = true;
                    break;
                case 2:
                    radioManualScales.Checked = true;
                    break;
                default:
                    break;
            }
            entryHorizontal.Text = settings.HorizontalScale.ToString();
            entryVertical.Text = settings.VerticalScale.ToString();

            switch (settings.AutoScaleMode)
            {
                case 0:
                    radioScaleIndependant.Checked = true;
                    break;
                case 1:
                    radioScaleXTimes.Checked = true;
                    break;
                case 2:
                    radioFitToPlotArea.Checked = true;
                    break;
                default:
                    break;
            }
            entryScaleXTimes.Text = settings.AutoScaleXMulti.ToString();
        }

        /// <summary>
        /// Overwrites the designer captions with strings from Program.Language. It must run after
        /// InitializeComponent, or the controls would not exist yet.
        /// </summary>
        private void SetupText()
        {
            Text = Program.Language["SS_0001"];

            groupSectionDrawings.Text = Program.Language["SS_0002"] + ":";
            radioZeroOffset.Text = Program.Language["SS_0003"];
            radioSectionCentered.Text = Program.Language["SS_0004"];
            radioCenterOffset.Text = Program.Language["SS_0005"];

            groupScales.Text = Program.Language["SS_0006"] + ":";
            // Joins two lookups with a space, so the chainage word is translated on its own key.
            radioAutoEach.Text = Program.Language["SS_0007"] + " " + Program.Language["CO_CHAINAGE"];
            radioAutoAll.Text = Program.Language["SS_0008"] + " " + Program.Language["CO_CHAINAGES"];
            radioManualScales.Text = Program.Language["SS_0009"];
            labelHorizontal.Text = Program.Language["SS_0010"] + ":";
            labelVertical.Text = Program.Language["SS_0011"] + ":";

            groupAutoScales.Text = Program.Language["SS_0012"];
            radioScaleIndependant.Text = Program.Language["SS_0013"];
            radioScaleXTimes.Text = Program.Language["SS_0014"];
            buttonSetAutoScales.Text = Program.Language["SS_0015"];

            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
            radioFitToPlotArea.Text = Program.Language["SS_0016"];
        }

        #region "Button Events"
        /// <summary>
        /// The four parse checks all run before any write. An invalid entry shows a warning and
        /// returns with nothing changed, and the dialog stays open because DialogResult is not set.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // check some input values
            double test = 0.0;
            if (!Double.TryParse(entryCenterOffset.Text, out test))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0088"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!Double.TryParse(entryHorizontal.Text, out test))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0089"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!Double.TryParse(entryVertical.Text, out test))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0090"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!Double.TryParse(entryScaleXTimes.Text, out test))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0091"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // set scales the program will use
            if(settings == null)
            {
                // Reverses the constructor mapping. Each final else stores 2 whenever neither of
                // the first two radios is checked. The group always has one radio checked, so this
                // matches the third button.
                if (radioZeroOffset.Checked)
                    ApplicationSettings.Report.SectionDrawingMode = 0;
                else if (radioSectionCentered.Checked)
                    ApplicationSettings.Report.SectionDrawingMode = 1;
                else
                    ApplicationSettings.Report.SectionDrawingMode = 2;
                ApplicationSettings.Report.CenterOffset = Convert.ToDouble(entryCenterOffset.Text);

                if (radioAutoEach.Checked)
                    ApplicationSettings.Report.ScaleMode = 0;
                else if (radioAutoAll.Checked)
                    ApplicationSettings.Report.ScaleMode = 1;
                else
                    ApplicationSettings.Report.ScaleMode = 2;
                ApplicationSettings.Report.HorizontalScale = Convert.ToDouble(entryHorizontal.Text);
                ApplicationSettings.Report.VerticalScale = Convert.ToDouble(entryVertical.Text);

                if (radioScaleIndependant.Checked)
                    ApplicationSettings.Report.AutoScaleMode = 0;
                else if (radioScaleXTimes.Checked)
                    ApplicationSettings.Report.AutoScaleMode = 1;
                else
                    ApplicationSettings.Report.AutoScaleMode = 2;
                ApplicationSettings.Report.AutoScaleXMulti = Convert.ToDouble(entryScaleXTimes.Text);
            }
            else
            {
                // This branch mirrors the global branch field for field, so a new setting has to
                // be added in both places.
                if (radioZeroOffset.Checked)
                    settings.SectionDrawingMode = 0;
                else if (radioSectionCentered.Checked)
                    settings.SectionDrawingMode = 1;
                else
                    settings.SectionDrawingMode = 2;
                settings.CenterOffset = Convert.ToDouble(entryCenterOffset.Text);

                if (radioAutoEach.Checked)
                    settings.ScaleMode = 0;
                else if (radioAutoAll.Checked)
                    settings.ScaleMode = 1;
                else
                    settings.ScaleMode = 2;
                settings.HorizontalScale = Convert.ToDouble(entryHorizontal.Text);
                settings.VerticalScale = Convert.ToDouble(entryVertical.Text);

                if (radioScaleIndependant.Checked)
                    settings.AutoScaleMode = 0;
                else if (radioScaleXTimes.Checked)
                    settings.AutoScaleMode = 1;
                else
                    settings.AutoScaleMode = 2;
                settings.AutoScaleXMulti = Convert.ToDouble(entryScaleXTimes.Text);
            }

            // Setting DialogResult on a modal form closes it, and ShowDialog returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The designer already gives this button DialogResult.Cancel and makes it the form's
        /// CancelButton. Escape closes the dialog the same way, and neither path writes anything
        /// back.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        /// <summary>
        /// Opens the SetAutoScales dialog as a modal window. Its result is ignored, and this form's
        /// fields are not reloaded afterwards.
        /// </summary>
        private void buttonSetAutoScales_Click(object sender, EventArgs e)
        {
            SetAutoScales test = new SetAutoScales();
            test.ShowDialog();
        }
    }
}
