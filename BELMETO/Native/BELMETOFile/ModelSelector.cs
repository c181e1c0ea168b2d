/*
 * Builds a modal dialog that lists the imported models, each ticked at the start, and gives one
 * grid row to each entry of Alignments, each ticked to keep. The caller fills Alignments after
 * construction and before showing the dialog, because OnLoad builds the grid from it. After the
 * dialog closes, the caller asks IsModelChecked and IsStringCheckedGrid by index and reads
 * mergeModels. Those indexes match the order of the lists given, since every model and every
 * alignment gets exactly one entry, in the same order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Chooses what to take from an imported file: the models (ticked models are merged into one
    /// when "merge" is ticked; otherwise each model opens on its own) and the alignment strings
    /// to keep. The strings listed are those in Alignments when the dialog is shown.
    /// </summary>
    public class ModelSelector : Form
    {
        /// <summary>
        /// Holds one item per entry of the models list, null entries included, so a list index
        /// equals a model index.
        /// </summary>
        private readonly CheckedListBox modelList = new CheckedListBox();
        private readonly DataGridView stringGrid = new DataGridView();
        private readonly CheckBox mergeBox = new CheckBox();

        /// <summary>
        /// Must be filled before the dialog loads, because OnLoad reads it once to build the grid;
        /// entries added after loading do not appear.
        /// </summary>
        public List<Alignment> Alignments { get; } = new List<Alignment>();

        /// <summary>True when the ticked models are to be merged into one model.</summary>
        public bool mergeModels
        {
            get { return mergeBox.Checked; }
            set { mergeBox.Checked = value; }
        }

        public ModelSelector(List<DTM> models, List<Alignment> geometry)
        {
            Text = "Select Models and Strings";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 440);

            var modelLabel = new Label { Text = "Models", Location = new Point(12, 10), AutoSize = true };
            modelList.Location = new Point(12, 30);
            modelList.Size = new Size(496, 130);
            modelList.CheckOnClick = true;
            modelList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // A null list gives an empty model list, and IsModelChecked is then false for every
            // index.
            if (models != null)
            {
                foreach (var model in models)
                {
                    // The second argument ticks every model at the start.
                    modelList.Items.Add(ModelText(model), true);
                }
            }

            mergeBox.Text = "Merge the ticked models into one model";
            mergeBox.Location = new Point(12, 166);
            mergeBox.AutoSize = true;
            mergeBox.Checked = true;
            // The model list can be changed only while merge is ticked; merge starts ticked, so
            // the list starts enabled.
            mergeBox.CheckedChanged += (s, e) => modelList.Enabled = mergeBox.Checked;

            var stringLabel = new Label { Text = "Alignment strings to keep", Location = new Point(12, 196), AutoSize = true };
            stringGrid.Location = new Point(12, 216);
            stringGrid.Size = new Size(496, 170);
            stringGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // With no rows added by the user, the grid has exactly one row per alignment, which
            // keeps a row index equal to its Alignments index.
            stringGrid.AllowUserToAddRows = false;
            stringGrid.AllowUserToDeleteRows = false;
            stringGrid.RowHeadersVisible = false;
            stringGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Column 0 holds the keep flag that IsStringCheckedGrid reads back.
            stringGrid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Keep", FillWeight = 20 });
            stringGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "String", ReadOnly = true });
            stringGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Length", ReadOnly = true, FillWeight = 50 });
            stringGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Elements", ReadOnly = true, FillWeight = 40 });

            // Setting DialogResult on the buttons closes the modal dialog with that result, so no
            // click handler is needed.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(352, 400), Size = new Size(75, 28), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(433, 400), Size = new Size(75, 28), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.AddRange(new Control[] { modelLabel, modelList, mergeBox, stringLabel, stringGrid, ok, cancel });
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Cleared first so that loading the form again does not add the strings twice.
            stringGrid.Rows.Clear();
            foreach (var alignment in Alignments)
            {
                var h = alignment.Horizontal;
                // Length is the chainage span to three decimals, for example 1250.5 minus 100
                // gives "1150.500"; the leading true ticks every string to keep.
                stringGrid.Rows.Add(true, alignment.StringName, (h.MaxChainage - h.MinChainage).ToString("0.000"), h.Elements.Count.ToString());
            }
        }

        /// <summary>True when the model at that place in the list is ticked.</summary>
        public bool IsModelChecked(int index)
        {
            // An index out of range gives false instead of throwing; the tick is read whether or
            // not the list is enabled.
            return index >= 0 && index < modelList.Items.Count && modelList.GetItemChecked(index);
        }

        /// <summary>True when the string at that place in Alignments is ticked to keep.</summary>
        public bool IsStringCheckedGrid(int index)
        {
            if (index < 0 || index >= stringGrid.Rows.Count)
            {
                return false;
            }
            // Commits an edit still in progress, so a box that was clicked while its cell still
            // has focus counts.
            stringGrid.EndEdit();
            // Anything other than a boxed true, such as a null cell, counts as not kept.
            return stringGrid.Rows[index].Cells[0].Value is bool keep && keep;
        }

        private static string ModelText(DTM model)
        {
            if (model == null)
            {
                // A null model still gets an item, with empty text, so the indexes stay aligned.
                return "";
            }
            return model.Name + "  (" + model.Points.Count + " points, " + model.Triangles.Count + " triangles, " +
                model.LineFeatures.Values.Sum(c => c.FeatureItems.Values.Sum(v => v.Count)) + " strings)";
        }
    }
}
