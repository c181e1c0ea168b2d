/*
 * Loads the program's display and drive-through settings from the registry into a dialog's
 * controls, lets the user change them, and writes them back when OK is pressed. The constructor
 * builds the page tree and then reads each display and drive-through value, and each read falls
 * back to a default when the registry has none. SaveAllSettings writes the same keys in the other
 * direction. Each point or alignment size is shown twice, on a track bar and a numeric box, and
 * two handlers copy values between every pair so the two stay equal whichever one changes. Colours
 * are held as picture box back colours, picked through a colour dialog, and stored as ARGB
 * integers in decimal text; SaveDefaultDisplaySettings reuses the same load-then-save path without
 * showing the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using BELMETO;

using BELMETO.Services;

namespace BELRORO.Forms.Settings
{
    public partial class Settings : Form
    {
        /// <summary>
        /// InitializeComponent must come first because the other two calls work on the controls it
        /// creates; GetAllSettings runs last so registry values replace the designer's starting
        /// values.
        /// </summary>
        public Settings()
        {
            InitializeComponent();
            SetupAllNodes();
            GetAllSettings();
        }

        /// <summary>
        /// Saves the display settings this dialog starts with when none have been saved yet, so the
        /// scenes, which read them with no default, draw with the values the dialog shows.
        /// </summary>
        public static void SaveDefaultDisplaySettings()
        {
            // Only the Model Point Size value is tested: a null result is taken to mean the
            // display settings were never saved, and when it is present nothing is written,
            // whatever the other display values hold.
            if (Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Point Size") != null)
            {
                return;
            }
            // The form is built but never shown, so its constructor loads each display value,
            // using the fallbacks in GetDisplaySettings for any that are missing, and
            // SaveDisplaySettings writes them out; those fallbacks, not the designer colours, are
            // what get stored (Pink rather than Fuchsia for the selected point). The using block
            // disposes the form.
            using (Settings settings = new Settings())
            {
                settings.SaveDisplaySettings();
            }
        }

        /// <summary>
        /// Add all the nodes to their respective pages
        /// </summary>
        private void SetupAllNodes()
        {
            this.treeViewPages.Nodes.Clear();
            // Each child node's Tag holds a tab page's Name, which treeViewPages_AfterSelect uses
            // as the key into tabControlMain.TabPages, so a page renamed in the designer must keep
            // this pairing; parent nodes get no Tag.
            this.treeViewPages.Nodes.Add(new TreeNode("Application Settings", new TreeNode[] {
                new TreeNode(this.applicationGeneralPage.Text) { Tag = this.applicationGeneralPage.Name, Name = "General" }
            }));

            this.treeViewPages.Nodes.Add(new TreeNode("Display Settings", new TreeNode[] {
                new TreeNode(this.displayGeneralPage.Text) { Tag = this.displayGeneralPage.Name, Name = "General" }
            }));

            this.treeViewPages.Nodes.Add(new TreeNode("Grid Settings", new TreeNode[] {
                new TreeNode(this.gridGeneralPage.Text) { Tag = this.gridGeneralPage.Name, Name = "General" }
            }));

            this.treeViewPages.Nodes.Add(new TreeNode("Mode Settings", new TreeNode[] {
                new TreeNode(this.controlModePage.Text) { Tag = this.controlModePage.Name, Name = "Control Mode" }
            }));

            this.treeViewPages.ExpandAll();
            // Selecting a parent node hands over to treeViewPages_AfterSelect, which moves the
            // selection to that parent's only child and shows its page, so the dialog opens on
            // Application Settings, General.
            this.treeViewPages.SelectedNode = this.treeViewPages.Nodes[0];
        }

        /// <summary>
        /// Get all the settings in the registry and updates the controls.
        /// </summary>
        private void GetAllSettings()
        {
            GetDisplaySettings();
            GetControlModeSettings();
        }

        /// <summary>
        /// Get all the Display settings stored in the registry.
        /// </summary>
        private void GetDisplaySettings()
        {
            //get modelBackgroundColour
            string modBgColourSettingAsstring = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Background Colour", Color.White.ToArgb().ToString());
            //get backgroundColour
            string backgroundColourSettingAsstring = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Live Section Background Colour", Color.White.ToArgb().ToString());

            //get pointSize
            string pointSizeAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Point Size", "2");
            //get selectedPointSize
            string selectedPointSizeAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Selected Point Size", "8");
            //get highlightedPointSize
            string highlightedPointSizeAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Size", "8");
            //get liveSectionSize
            string liveSectionPointSizeAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Live Section Point Size", "2");
            //get background point size
            string bgPointSizeAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Background Model Point Size", "2");

            //get pointColour
            string pointColourAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Model Point Colour", Color.Black.ToArgb().ToString());
            //get selectedPointColour
            string selectedPointColourAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Selected Point Colour", Color.Pink.ToArgb().ToString());
            //get highlightedPointColour
            string highlightedPointColourAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Colour", Color.Blue.ToArgb().ToString());
            //get liveSectionPointColour
            string liveSectionPointColourAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Live Section Point Colour", Color.Black.ToArgb().ToString());

            //get fgContTriColour
            string fgContTriColourAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Foreground Contourable Triangle Colour", Color.Green.ToArgb().ToString());
            //get fgNonContTriColour
            string fgNonContTriColourAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Foreground Non-Contourable Triangle Colour", Color.Blue.ToArgb().ToString());

            //get alignment colour 
            string pColourAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Alignment Colour", Color.Black.ToArgb().ToString());
            // Every read passes a default string that is used when the value is missing; colour
            // defaults are written as ARGB integers in decimal text, so they parse the same way
            // stored values do.
            string pSizeAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Display Settings", "Alignment Size", "1");

            // Convert.ToInt32 throws FormatException for text that is not an integer and
            // OverflowException beyond the int range, so a damaged registry value makes the
            // constructor throw.
            this.modelBackgroundColourPictureBox.BackColor = Color.FromArgb(Convert.ToInt32(modBgColourSettingAsstring));
            this.liveSectionBackgroundColourPictureBox.BackColor = Color.FromArgb(Convert.ToInt32(backgroundColourSettingAsstring));
            this.pointColourPictureBox.BackColor = Color.FromArgb(Convert.ToInt32(pointColourAsString));
            this.selectedPointColourPictureBox.BackColor = Color.FromArgb(Convert.ToInt32(selectedPointColourAsString));
            this.highlightedPointColourPictureBox.BackColor = Color.FromArgb(Convert.ToInt32(highlightedPointColourAsString));
            this.liveSectionPointColourPictureBox.BackColor = Color.FromArgb(Convert.ToInt32(liveSectionPointColourAsString));

            // The chained assignment runs right to left: the track bar gets the parsed int first,
            // then the numeric box gets the same value. Both accept only 1 to 10, so a stored size
            // outside that range throws ArgumentOutOfRangeException. Setting the track bar also
            // raises its ValueChanged, which runs TrackBarControl_ValueChanged.
            this.pointSizeNum.Value = this.pointSizeTrackBar.Value = Convert.ToInt32(pointSizeAsString);
            // Example: with Selected Point Size stored as "5", the track bar moves to 5, its
            // handler copies 5 into selectedPointSizeNum, and the numeric handler then sets the
            // track bar to 5 again, which raises no further event because the value is unchanged.
            this.selectedPointSizeNum.Value = this.selectedPointSizeTrackBar.Value = Convert.ToInt32(selectedPointSizeAsString);
            this.highlightedPointSizeNum.Value = this.highlightedPointSizeTrackBar.Value = Convert.ToInt32(highlightedPointSizeAsString);
            this.liveSectionPointSizeNum.Value = this.liveSectionPointSizeTrackBar.Value = Convert.ToInt32(liveSectionPointSizeAsString);
            this.bgPointSizeNum.Value = this.bgSizeTrackBar.Value = Convert.ToInt32(bgPointSizeAsString);

            this.fgContTriColourPictureBox.BackColor = Color.FromArgb(Convert.ToInt32(fgContTriColourAsString));
            this.fgNonContTriColourPictureBox.BackColor = Color.FromArgb(Convert.ToInt32(fgNonContTriColourAsString));

            this.alignmentColourPictureBox.BackColor = Color.FromArgb(Convert.ToInt32(pColourAsString));
            // Alignment size falls back to 1, so on first run both alignment controls show 1 in
            // place of their designer values.
            this.alignmentSizeNum.Value = this.alignmentSizeTrackBar.Value = Convert.ToInt32(pSizeAsString);
        }

        private void GetControlModeSettings()
        {
            // Drive-through values live in their own Control Mode Settings section and are not
            // written by SaveDefaultDisplaySettings.
            string vertOffsetAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Vertical Offset", "2");
            string hzOffsetAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Horizontal Offset", "0");
            string chStepAsString = Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Chainage Step", "1");

            // These numeric boxes have no paired track bar and no change handler; each accepts
            // -1000 to 1000, and a stored value outside that range throws
            // ArgumentOutOfRangeException.
            this.dtVertStartNum.Value = Convert.ToInt32(vertOffsetAsString);
            this.dtHzStartNum.Value = Convert.ToInt32(hzOffsetAsString);
            this.dtChainageStepSizeNum.Value = Convert.ToInt32(chStepAsString);
        }

        /// <summary>
        /// Saves all the settings in the registry.
        /// </summary>
        private void SaveAllSettings()
        {
            // Display values are written before control-mode values; if a write throws, the writes
            // after it are skipped and those keys keep their old values.
            SaveDisplaySettings();
            SaveControlModeSettings();
        }

        /// <summary>
        /// Writes the three drive-through values to the same keys GetControlModeSettings reads, as
        /// whole numbers in decimal text.
        /// </summary>
        private void SaveControlModeSettings()
        {
            int vertOffset = Convert.ToInt32(this.dtVertStartNum.Value);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Vertical Offset", vertOffset.ToString());

            int hzOffset = Convert.ToInt32(this.dtHzStartNum.Value);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Horizontal Offset", hzOffset.ToString());

            int chStep = Convert.ToInt32(this.dtChainageStepSizeNum.Value);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Chainage Step", chStep.ToString());
        }

        /// <summary>
        /// Each size is read from the numeric box, copied back into its track bar, and stored as
        /// decimal text; each colour is the picture box's BackColor as a signed ARGB int, so
        /// Color.White is stored as "-1". Both forms are what GetDisplaySettings parses back.
        /// </summary>
        private void SaveDisplaySettings()
        {
            //save pointsize
            int pointSize = this.pointSizeTrackBar.Value = Convert.ToInt32(this.pointSizeNum.Value);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Model Point Size", pointSize.ToString());

            //save selectedPointSize
            int selectedPointSize = this.selectedPointSizeTrackBar.Value = Convert.ToInt32(this.selectedPointSizeNum.Value);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Selected Point Size", selectedPointSize.ToString());

            //save highlightedPointSize
            int highlightedPointSize = this.highlightedPointSizeTrackBar.Value = Convert.ToInt32(this.highlightedPointSizeNum.Value);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Size", highlightedPointSize.ToString());

            //save liveSectionPointSize
            int liveSectionPointSize = this.liveSectionPointSizeTrackBar.Value = Convert.ToInt32(this.liveSectionPointSizeNum.Value);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Live Section Point Size", liveSectionPointSize.ToString());

            //save bg point size 
            int bgPointSize = this.bgSizeTrackBar.Value = Convert.ToInt32(this.bgPointSizeNum.Value);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Background Model Point Size", bgPointSize.ToString());

            //save pointColour
            int pointColour = this.pointColourPictureBox.BackColor.ToArgb();
            // ToArgb drops any colour name, so reloading gives a colour with equal ARGB values
            // rather than a named colour.
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Model Point Colour", pointColour.ToString());

            //save selectedPointColour
            int selectedPointColour = this.selectedPointColourPictureBox.BackColor.ToArgb();
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Selected Point Colour", selectedPointColour.ToString());

            //save highlightedPointColour
            int highlightedPointColour = this.highlightedPointColourPictureBox.BackColor.ToArgb();
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Highlighted Point Colour", highlightedPointColour.ToString());

            //save liveSectionPointColour
            int liveSectionPointColour = this.liveSectionPointColourPictureBox.BackColor.ToArgb();
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Live Section Point Colour", liveSectionPointColour.ToString());

            //save modelBackgroundColour
            int modelBackgroundColour = this.modelBackgroundColourPictureBox.BackColor.ToArgb();
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Model Background Colour", modelBackgroundColour.ToString());

            //save liveSectionBackgroundColour
            int liveSectionBackgroundColour = this.liveSectionBackgroundColourPictureBox.BackColor.ToArgb();
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Live Section Background Colour", liveSectionBackgroundColour.ToString());

            //save fgContTriColour
            int fgContTriColour = this.fgContTriColourPictureBox.BackColor.ToArgb();
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Foreground Contourable Triangle Colour", fgContTriColour.ToString());

            //save fgNonContTriColour
            int fgNonContTriColour = this.fgNonContTriColourPictureBox.BackColor.ToArgb();
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Foreground Non-Contourable Triangle Colour", fgNonContTriColour.ToString());

            //save alignment colour
            int prismColour = this.alignmentColourPictureBox.BackColor.ToArgb();
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Alignment Colour", prismColour.ToString());

            //save alignment size 
            int prismSize = this.alignmentSizeTrackBar.Value = Convert.ToInt32(this.alignmentSizeNum.Value);
            Program.RegistryController.AddRegistrySetting("BELMETO", "Display Settings", "Alignment Size", prismSize.ToString());
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Saving comes before setting DialogResult, so a caller that reacts to OK reads the
            // new registry values; if a save throws, the result is never set to OK.
            SaveAllSettings();

            //close the form and return dialog result to save setting
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Nothing is written, so changes made in the controls are discarded; the designer also
        /// gives this button DialogResult.Cancel, which the caller receives.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            //close the form
            this.Close();
        }

        private void treeViewPages_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The second guard ignores events for a node that is no longer the selection, which
            // can happen when this handler itself moves the selection below.
            if (e.Node == null) { return; }
            if (e.Node != this.treeViewPages.SelectedNode) { return; }

            // An empty or missing Tag leaves name empty, which matches no page, so the parent
            // branch runs.
            string name = "";
            if (e.Node.Tag != null && !string.IsNullOrWhiteSpace(e.Node.Tag.ToString()))
            {
                name = e.Node.Tag.ToString();
            }

            if (this.tabControlMain.TabPages.ContainsKey(name))
            {
                this.tabControlMain.SelectedTab = this.tabControlMain.TabPages[name];
            }
            else
            {
                //parent nodes have no page of their own,
                //so the first child node's page is shown instead
                string nameInTag = this.treeViewPages.SelectedNode.Nodes[0].Tag.ToString();
                // Nodes[0] assumes the node has a child; every parent from SetupAllNodes has
                // exactly one, and every child's Tag matches a page, so only parents reach here.
                // Setting SelectedNode to the child raises AfterSelect again, and that nested call
                // takes the first branch for the same page.
                var page = this.tabControlMain.TabPages[nameInTag];
                this.tabControlMain.SelectedTab = page;
                this.treeViewPages.SelectedNode = this.treeViewPages.SelectedNode.Nodes[0];
            }

            this.tabControlMain.Update();
            this.treeViewPages.Update();
            // Focus goes back to the tree so the keyboard keeps moving through pages after a
            // click.
            this.treeViewPages.Focus();
        }

        private void colourPictureBox_Click(object sender, EventArgs e)
        {
            PictureBox colourChanged = (PictureBox)sender;

            // With the designer's tabControlMain height of 448, height is 350 - 448 = -98, so the
            // dialog is given a Y 98 pixels below the tab control's top-left screen corner; the
            // tab control is anchored on all sides, so this offset changes as the form is resized.
            var height = 350 - this.tabControlMain.Height; //350 tabControlMain height size when it's maximized
            var p = this.tabControlMain.PointToScreen(Point.Empty);
            ColorDialogExtension cdb = new ColorDialogExtension(p.X, p.Y - height);
            cdb.AllowFullOpen = true;
            // Only OK changes the colour; the new colour sits in the picture box and reaches the
            // registry only when the form's OK button saves.
            if (cdb.ShowDialog() == DialogResult.OK)
            {
                colourChanged.BackColor = cdb.Color;
            }
        }

        private void TrackBarControl_ValueChanged(object sender, EventArgs e)
        {
            // Wired to both Scroll and ValueChanged of all six size track bars, it copies every
            // pair rather than just the sender. Track bars and numeric boxes share the 1 to 10
            // range, so the copies never fall out of range.
            this.pointSizeNum.Value = this.pointSizeTrackBar.Value;
            this.bgPointSizeNum.Value = this.bgSizeTrackBar.Value;
            this.selectedPointSizeNum.Value = this.selectedPointSizeTrackBar.Value;
            this.highlightedPointSizeNum.Value = this.highlightedPointSizeTrackBar.Value;
            this.liveSectionPointSizeNum.Value = this.liveSectionPointSizeTrackBar.Value;
            this.alignmentSizeNum.Value = this.alignmentSizeTrackBar.Value;
        }

        private void NumericControl_ValueChanged(object sender, EventArgs e)
        {
            // Mirror of the track bar handler. The two handlers call each other through
            // ValueChanged, but assigning an unchanged value raises no event, so the loop ends
            // after one round trip: typing 4 sets pointSizeTrackBar to 4, whose handler sets
            // pointSizeNum to 4 again, which is unchanged.
            this.pointSizeTrackBar.Value = Convert.ToInt32(this.pointSizeNum.Value);
            this.bgSizeTrackBar.Value = Convert.ToInt32(this.bgPointSizeNum.Value);
            this.selectedPointSizeTrackBar.Value = Convert.ToInt32(this.selectedPointSizeNum.Value);
            this.highlightedPointSizeTrackBar.Value = Convert.ToInt32(this.highlightedPointSizeNum.Value);
            this.liveSectionPointSizeTrackBar.Value = Convert.ToInt32(this.liveSectionPointSizeNum.Value);
            this.alignmentSizeTrackBar.Value = Convert.ToInt32(this.alignmentSizeNum.Value);
        }
    }
}
