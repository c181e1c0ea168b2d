/*
 * Lets the user set the options used while drawing lines: the line feature code, a list of recent
 * codes, the perpendicular-section flag, and the section sweep and length. SetupMenu fills the
 * controls from ApplicationSettings, and each control's handler writes its value straight back
 * there. Choosing a code in the combo box makes it the current and last feature, copies its width,
 * adds it to the recents and rebuilds the recents list. Picking a recent item only selects it in
 * the combo box, so it goes through that same path. The exit button asks the owning AddLineMode to
 * finish the line and then close.
 */
using BELMETO.Models;
using BELRORO.Controls;
using System;
using System.Linq;
using System.Windows.Forms;

namespace BELRORO.Modes
{
    public partial class AddLinePanel : UserControl, ISetup
    {
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // The composited style double-buffers painting of the control and its children,
                // which cuts flicker when the panel redraws.
                cp.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        AddLineMode parentMode;

        public bool ContinueLine;

        public AddLinePanel(AddLineMode parentMode)
        {
            InitializeComponent();
            // This runs after InitializeComponent so the localized texts replace the designer's
            // fixed English captions.
            SetupText();
            // parentMode is assigned before SetupMenu because setting the combo selection there
            // can raise comboBoxCode_SelectedIndexChanged, which reads parentMode.
            this.parentMode = parentMode;
            SetupMenu();
        }

        public void SetupText()
        {
            groupLineOptions.Text = Program.Language["LD_0008"] + ":";
            LabelCode.Text = Program.Language["CO_CODE"] + ":";
            LabelRecents.Text = Program.Language["LD_0003"] + ":";
            checkBoxPerpendicular.Text = Program.Language["LD_0011"];
            buttonExitMode.Text = Program.Language["MD_EXIT"];
            LabelSectionSweep.Text = Program.Language["GU_0046"] + ":";
            LabelSectionLength.Text = Program.Language["GU_0006"] + ":";
        }

        public void SetupMenu()
        { 
            comboBoxCode.Items.Clear();
            foreach (var feature in ApplicationSettings.Feature.LineFeatures)
            {
                comboBoxCode.Items.Add(feature);
            }

            // The last feature is restored only if it is still one of the line features. Otherwise
            // the combo box is left with no selection, and GetFeature returns null until the user
            // picks a code.
            if (ApplicationSettings.Feature.LastLineFeature != null && ApplicationSettings.Feature.LineFeatures.Contains(ApplicationSettings.Feature.LastLineFeature))
            {
                comboBoxCode.SelectedItem = ApplicationSettings.Feature.LastLineFeature;
            }

            checkBoxPerpendicular.Checked = ApplicationSettings.Section.UsePerpendicularSection;

            ReloadRecents();

            // Initialize Section Entry fields
            entrySectionSweep.Text = ApplicationSettings.Section.SweepDistance.ToString();
            entrySectionLength.Text = ApplicationSettings.Section.Length.ToString();
        }

        public void ReloadRecents()
        {
            // The handler is detached while the list is rebuilt, so selecting the current feature
            // from code does not push that selection back into the combo box.
            listBoxRecentCodes.SelectedIndexChanged -= listBoxRecentCodes_SelectedIndexChanged;

            // Clearing the list also removes the designer's placeholder items.
            listBoxRecentCodes.Items.Clear();

            for (int i = 0; i < ApplicationSettings.Feature.RecentLineFeatures.Count; i++)
            {
                listBoxRecentCodes.Items.Add(ApplicationSettings.Feature.RecentLineFeatures[i]);

                if (ApplicationSettings.Feature.CurrentLineFeature == ApplicationSettings.Feature.RecentLineFeatures[i])
                {
                    listBoxRecentCodes.SelectedItem = ApplicationSettings.Feature.CurrentLineFeature;
                }
            }

            listBoxRecentCodes.SelectedIndexChanged += listBoxRecentCodes_SelectedIndexChanged;
        }

        public LineFeature GetFeature()
        {
            // The exact type check means an item whose runtime type merely derives from
            // LineFeature gives null here.
            if (comboBoxCode.SelectedItem != null && comboBoxCode.SelectedItem.GetType() == typeof(LineFeature))
                return comboBoxCode.SelectedItem as LineFeature;
            return null;
        }

        #region Add Line Pane

        private void comboBoxCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection (index -1) leaves the settings unchanged, but the recents list
            // is still rebuilt.
            if (comboBoxCode.SelectedIndex != -1 && comboBoxCode.SelectedItem.GetType() == typeof(LineFeature))
            {
                var feature = comboBoxCode.SelectedItem as LineFeature;
                ApplicationSettings.Feature.CurrentLineFeature = feature;
                ApplicationSettings.Feature.LastLineFeature = feature;
                ApplicationSettings.Feature.CurrentLineWidth = feature.Width;
                ApplicationSettings.Feature.AddRecentFeature(feature);
            }
            ReloadRecents();

            (parentMode?.Scene?.ParentView as IPointCloudView)?.GetCurrentScene()?.Focus();
        }

        private void checkBoxPerpendicular_Click(object sender, EventArgs e)
        {
            ApplicationSettings.Section.UsePerpendicularSection = checkBoxPerpendicular.Checked;
        }

        private void buttonExitMode_Click(object sender, EventArgs e)
        {
            // The line is finished with false before the mode is closed, so any line in progress
            // is ended first.
            parentMode.FinishLine(false);
            parentMode.CloseMode(true);
        }

        #endregion

        private void comboBoxCode_Leave(object sender, EventArgs e)
        {
            
        }

        private void comboBoxCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press closes the drop-down, so typing relies on the suggest-append
            // autocomplete instead of the open list.
            comboBoxCode.DroppedDown = false;
        }

        private void listBoxRecentCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxRecentCodes.SelectedItem == null) return;
            var feature = listBoxRecentCodes.SelectedItem as LineFeature;
            // A recent item is used only while it is still in the combo box. Setting it there
            // raises the combo handler, which records it as current and then reloads this list.
            if (comboBoxCode.Items.Contains(feature))
            {
                comboBoxCode.SelectedItem = feature;
            }
        }

        private void entrySectionSweep_Leave(object sender, EventArgs e)
        {
            // For example, "abc" fails to parse. A warning is shown and the box is reset to the
            // stored distance, so the setting only ever receives a number.
            if (!double.TryParse(entrySectionSweep.Text, out double sweepDistance))
            {
                Forms.BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0004"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entrySectionSweep.Text = ApplicationSettings.Section.SweepDistance.ToString();
                return;
            }
            ApplicationSettings.Section.SweepDistance = sweepDistance;
        }

        private void entrySectionLength_Leave(object sender, EventArgs e)
        {
            if (!double.TryParse(entrySectionLength.Text, out double length))
            {
                Forms.BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0006"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entrySectionLength.Text = ApplicationSettings.Section.Length.ToString();
                return;
            }
            // Any value double.TryParse accepts is stored, including zero and negative numbers.
            // Parsing follows the current culture.
            ApplicationSettings.Section.Length = length;
        }
    }
}
