/*
 * Lets the user pick a line feature code and choose how the current line ends, then closes and
 * exposes the choices as public flags. The constructor fills the code combo box and the recents
 * list from ApplicationSettings.Feature, and presets the ending controls from
 * ApplicationSettings.Line. Choosing a code, either directly or through the recents list, writes
 * it straight into ApplicationSettings.Feature and redraws the temporary line when the view is an
 * IPointCloudView. Accept copies StartNew and IsPoly and clears Cancelled, while Cancel and Exit
 * Mode only close, so callers read Cancelled and Exit after the dialog closes.
 */
using BELMETO.Models;
using System;
using System.Linq;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    public partial class FinalizeLineDialog : Form
    {
        /// <summary>
        /// Starts true, so closing the dialog any way other than Accept, including Exit Mode, reads
        /// as cancelled.
        /// </summary>
        public bool Cancelled = true;
        BELRORO.Views.View currentView;

        public bool StartNew { get; set; }
        public bool IsPoly { get; set; }
        public bool Exit;

        public FinalizeLineDialog(BELRORO.Views.View currentView)
        {
            InitializeComponent();
            this.ControlBox = false;
            SetupText();
            // This runs before currentView is assigned, so if selecting the last feature raises
            // SelectedIndexChanged, the handler updates the settings but returns before redrawing.
            SetupLineFeature();
            this.currentView = currentView;
            // Both radios are set, so the saved IsPoly value overrides the designer default of
            // Finish.
            radioClosePoly.Checked = ApplicationSettings.Line.IsPoly;
            radioFinish.Checked = !ApplicationSettings.Line.IsPoly;
            checkStartLine.Checked = ApplicationSettings.Line.StartNew;
        }
        
        private void SetupText()
        {
            this.Text = Program.Language["LD_0001"];
            groupLineStyle.Text = Program.Language["LD_0002"] + ":";
            labelCode.Text = Program.Language["CO_CODE"] + ":";
            labelRecents.Text = Program.Language["LD_0003"] + ":";
            groupLineEnding.Text = Program.Language["LD_0004"] + ":";
            radioFinish.Text = Program.Language["LD_0005"];
            radioClosePoly.Text = Program.Language["LD_0006"];
            checkStartLine.Text = Program.Language["LD_0007"];
            buttonExitMode.Text = Program.Language["MD_EXIT"];
            buttonAccept.Text = Program.Language["MB_ACCEPT"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        private void SetupLineFeature()
        {

            comboCode.Items.Clear();
            foreach (LineFeature code in ApplicationSettings.Feature.LineFeatures)
            {
                comboCode.Items.Add(code);
            }
            // The last feature is preselected only while it is still in the configured list;
            // otherwise the combo box starts with no selection.
            if (ApplicationSettings.Feature.LastLineFeature != null && ApplicationSettings.Feature.LineFeatures.Contains(ApplicationSettings.Feature.LastLineFeature))
            {
                comboCode.SelectedItem = ApplicationSettings.Feature.LastLineFeature;
            }
            listboxRecentFeatures.Items.Clear();
            foreach (LineFeature line in ApplicationSettings.Feature.RecentLineFeatures)
            {
                listboxRecentFeatures.Items.Add(line);
            }
            // The handler ignores index -1, so clearing the selection here changes no setting.
            listboxRecentFeatures.SelectedIndex = -1;
        }

        private void buttonAccept_Click(object sender, EventArgs e)
        {
            StartNew = checkStartLine.Checked;
            IsPoly = radioClosePoly.Checked;
            Cancelled = false;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            this.Close();
        }

        private void comboCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboCode.SelectedIndex != -1)
            {
                // This is an exact type check, so a LineFeature subclass or any other item takes
                // the else branch. That branch clears the current feature and falls back to a
                // width of 0.2, while LastLineFeature keeps its old value.
                if (comboCode.SelectedItem.GetType() == typeof(LineFeature))
                {
                    LineFeature line = comboCode.SelectedItem as LineFeature;
                    ApplicationSettings.Feature.CurrentLineFeature = line;
                    ApplicationSettings.Feature.LastLineFeature = line;
                    ApplicationSettings.Feature.CurrentLineWidth = line.Width;
                }
                else
                {

                    ApplicationSettings.Feature.CurrentLineFeature = null;
                    ApplicationSettings.Feature.CurrentLineWidth = 0.2;
                }
            }

            // The redraw and the return of focus to the scene happen only when the view implements
            // IPointCloudView and, for the focus, when a scene exists.
            IPointCloudView waitForSceneView = this.currentView as IPointCloudView;
            if (waitForSceneView == null)
                return;

            waitForSceneView.RedrawTempLine();
            var scene = waitForSceneView.GetCurrentScene();
            scene?.Focus();
        }

        private void comboCode_Leave(object sender, EventArgs e)
        {
            // When typed text matches a feature's ToString, the first match is selected and added
            // to the items if absent. Text that matches nothing leaves everything unchanged. Empty
            // text falls back to the last feature, then to the first item.
            if (comboCode.SelectedItem == null)
            {
                if (comboCode.Text != "")
                {
                    foreach (LineFeature code in ApplicationSettings.Feature.LineFeatures)
                    {
                        if (code.ToString() == comboCode.Text)
                        {
                            if (!comboCode.Items.Contains(code))
                            {
                                comboCode.Items.Add(code);
                                comboCode.SelectedItem = code;
                            }
                            else
                            {
                                comboCode.SelectedItem = code;
                            }
                            break;
                        }
                    }
                }
                else if (ApplicationSettings.Feature.LastLineFeature != null && comboCode.Items.Contains(ApplicationSettings.Feature.LastLineFeature))
                {
                    comboCode.SelectedItem = ApplicationSettings.Feature.LastLineFeature;
                }
                else if (comboCode.Items.Count > 0)
                {
                    comboCode.SelectedItem = comboCode.Items[0];
                }
                else
                {
                    comboCode.Text = "";
                }
            }
            else
            {
                // With a selection, the text is reset to the item's ToString, which discards any
                // partial edit.
                comboCode.Text = comboCode.SelectedItem.ToString();
            }
            var waitForSceneView = this.currentView as IPointCloudView;
            waitForSceneView?.GetCurrentScene()?.Focus();
        }

        private void comboCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key closes the open list, so typing relies on autocomplete rather than the
            // dropdown.
            comboCode.DroppedDown = false;
        }

        private void listboxRecentFeatures_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listboxRecentFeatures.SelectedIndex != -1)
            {
                if (listboxRecentFeatures.SelectedItem == null)
                    return;

                // A recent item is applied by selecting it in the combo box, so the settings
                // change only through comboCode_SelectedIndexChanged. A recent that the combo
                // items do not contain is ignored.
                LineFeature line = listboxRecentFeatures.SelectedItem as LineFeature;
                if (comboCode.Items.Contains(line))
                {
                    comboCode.SelectedItem = line;
                }
            }
        }

        private void buttonExitMode_Click(object sender, EventArgs e)
        {
            // Cancelled stays true here, so callers must check Exit to tell this apart from
            // Cancel.
            this.Exit = true;
            this.Close();
        }
    }
}
