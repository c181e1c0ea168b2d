/*
 * Offers a given set of models for merging, each ticked to start with, with merge options taken
 * from the set's own settings. The OK button stays disabled until at least two models are ticked.
 * Pressing OK builds a new ModelSet holding the ticked models in list order with the ticked
 * options, and stores it with the trimmed name before closing. Until then ModelsToMerge is an
 * empty set and NewFileName is the name passed in, which is what a caller sees after Cancel.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BELMETO.Models;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Chooses the models to merge (two or more), what the merge takes over, and the name of the
    /// merged model.
    /// </summary>
    public class MergeModelsForm : Form
    {
        private readonly ModelSet offered;
        private readonly CheckedListBox modelList = new CheckedListBox();
        private readonly TextBox nameBox = new TextBox();
        private readonly CheckBox points = new CheckBox { Text = "Points" };
        private readonly CheckBox lines = new CheckBox { Text = "Lines" };
        private readonly CheckBox blocks = new CheckBox { Text = "Blocks" };
        private readonly CheckBox triangles = new CheckBox { Text = "Triangles" };
        private readonly CheckBox nonContourable = new CheckBox { Text = "Non-contourable triangles" };
        private readonly CheckBox surfaces = new CheckBox { Text = "Keep surfaces apart" };
        private readonly CheckBox features = new CheckBox { Text = "Merge feature codes" };
        private readonly Button ok = new Button();

        /// <summary>The models offered for merging.</summary>
        public IEnumerable<DTM> Models
        {
            // The set given to the constructor, or an empty one when that was null.
            get { return offered; }
        }

        /// <summary>The ticked models with the chosen merge settings (set when OK is pressed).</summary>
        public ModelSet ModelsToMerge { get; private set; }

        /// <summary>The name given to the merged model.</summary>
        public string NewFileName { get; private set; }

        public MergeModelsForm(ModelSet models, string newFileName)
        {
            // A null set becomes an empty one, so the list shows nothing and OK never enables.
            offered = models ?? new ModelSet();
            ModelsToMerge = new ModelSet();
            NewFileName = newFileName;

            Text = "Merge Models";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(440, 400);

            var listLabel = new Label { Text = "Models to merge", Location = new Point(12, 10), AutoSize = true };
            modelList.Location = new Point(12, 30);
            modelList.Size = new Size(416, 130);
            modelList.CheckOnClick = true;
            foreach (var model in offered)
            {
                // Items are added in the set's order, so a checked index in Accept maps back to
                // offered[i]; an unnamed model shows as a blank item.
                modelList.Items.Add(model?.Name ?? "", true);
            }
            // ItemCheck fires before the tick changes, so UpdateOk is posted to run afterwards and
            // counts the new state.
            modelList.ItemCheck += (s, e) => BeginInvoke((MethodInvoker)UpdateOk);

            int y = 170;
            foreach (var box in new[] { points, lines, blocks, triangles, nonContourable, surfaces, features })
            {
                // Two columns of 25-pixel rows: boxes at y 170, 195, 220 and 245 stay on the left,
                // and the next three, at 270, 295 and 320, move 210 to the right and up by 100, to
                // 170, 195 and 220.
                box.Location = new Point(12 + (y > 260 ? 210 : 0), y > 260 ? y - 100 : y);
                box.AutoSize = true;
                Controls.Add(box);
                y += 25;
            }
            // The options start from the offered set's settings.
            points.Checked = offered.ShowPoints;
            lines.Checked = offered.ShowLines;
            blocks.Checked = offered.ShowBlocks;
            triangles.Checked = offered.ShowTriangles;
            nonContourable.Checked = offered.ShowNonContourableTriangles;
            surfaces.Checked = offered.ShowSurfaces;
            features.Checked = offered.MergeFeatures;

            var nameLabel = new Label { Text = "Name of the merged model", Location = new Point(12, 312), AutoSize = true };
            nameBox.Location = new Point(12, 332);
            nameBox.Size = new Size(416, 22);
            nameBox.Text = newFileName ?? "";

            ok.Text = "OK";
            ok.Location = new Point(272, 364);
            ok.Size = new Size(75, 28);
            // OK has no DialogResult of its own; Accept sets it after storing the choice, which
            // closes the dialog.
            ok.Click += (s, e) => Accept();
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(353, 364), Size = new Size(75, 28) };
            CancelButton = cancel;

            Controls.AddRange(new Control[] { listLabel, modelList, nameLabel, nameBox, ok, cancel });
            // Sets OK for the initial ticks: two or more offered models enable it at once.
            UpdateOk();
        }

        private void UpdateOk()
        {
            ok.Enabled = modelList.CheckedIndices.Count >= 2;
        }

        private void Accept()
        {
            var set = new ModelSet
            {
                ShowPoints = points.Checked,
                ShowLines = lines.Checked,
                ShowBlocks = blocks.Checked,
                ShowTriangles = triangles.Checked,
                ShowNonContourableTriangles = nonContourable.Checked,
                ShowSurfaces = surfaces.Checked,
                MergeFeatures = features.Checked
            };
            // CheckedIndices runs in ascending order, so models keep their list order in the
            // merged set.
            foreach (int i in modelList.CheckedIndices)
            {
                set.Add(offered[i]);
            }
            ModelsToMerge = set;
            // Trimmed; an empty box gives an empty name.
            NewFileName = nameBox.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
