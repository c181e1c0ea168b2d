/*
 * Shows the chainages of the given list that fall inside an editable start–end range, plus any
 * chosen by hand from the same list, and exposes the combined selection as ChainageRange. The
 * constructor sorts the list, fills the bounds with its first and last values and builds the first
 * selection. Edits to a bound are applied when the box loses focus, through UpdateRange, which
 * then calls UpdateListBox to merge in the hand-added values. OK and Cancel only set DialogResult,
 * so the caller reads ChainageRange afterwards.
 */
using BELRORO.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    public partial class ChainageRangeDialog : Form
    {
        /// <summary>
        /// List of chainages to select from
        /// </summary>
        List<double> chainages { get; set; }

        /// <summary>
        /// List of chainages inside the range
        /// </summary>
        List<double> range { get; set; }

        /// <summary>
        /// List of manually added chainages outside the range
        /// </summary>
        List<double> addedChainages { get; set; }

        /// <summary>
        /// Rebuilt by every UpdateListBox call: sorted, without duplicates, and matching the list
        /// box items.
        /// </summary>
        public List<double> ChainageRange { get; set; }

        /// <summary>
        /// Text of chainage start box
        /// </summary>
        string chStart { get; set; }

        /// <summary>
        /// Text of chainage end box
        /// </summary>
        string chEnd { get; set; }

        public ChainageRangeDialog(List<double> chainages)
        {
            InitializeComponent();

            this.chainages = chainages;
            range = new List<double>();
            addedChainages = new List<double>();
            ChainageRange = new List<double>();
            // This sorts the caller's own list, so that First and Last give the lowest and highest
            // chainage. An empty list makes First throw, so the list must hold at least one value.
            chainages.Sort();

            entryChStart.Text = chainages.First().ToString();
            // The saved texts let the Leave handlers tell whether a bound was actually edited.
            chStart = entryChStart.Text;
            entryChEnd.Text = chainages.Last().ToString();
            chEnd = entryChEnd.Text;

            UpdateRange();
        }

        private void buttonChAdd_Click(object sender, EventArgs e)
        {
            AddChainage();
        }

        private void buttonAddCh_Click(object sender, EventArgs e)
        {
            // A second click while the entry is showing and has text submits it. Otherwise the
            // click only reveals the entry row.
            if (entryChAdd.Visible && entryChAdd.Text != "")
                AddChainage();
            else
            {
                buttonChAdd.Visible = true;
                buttonChCancel.Visible = true;
                entryChAdd.Visible = true;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void buttonChCancel_Click(object sender, EventArgs e)
        {
            buttonChAdd.Visible = false;
            buttonChCancel.Visible = false;
            entryChAdd.Visible = false;
        }

        private void entryChStart_Enter(object sender, EventArgs e)
        {
            chStart = entryChStart.Text;
            entryChStart.SelectAll();
        }

        private void entryChStart_Leave(object sender, EventArgs e)
        {
            // If the text is unchanged since focus entered, nothing is recomputed.
            if (entryChStart.Text != chStart)
                UpdateRange();
        }

        private void entryChEnd_Enter(object sender, EventArgs e)
        {
            chEnd = entryChEnd.Text;
            entryChEnd.SelectAll();
        }

        private void entryChEnd_Leave(object sender, EventArgs e)
        {
            if (entryChEnd.Text != chEnd)
                UpdateRange();
        }

        /// <summary>
        /// Recalculate the list of selected chainages
        /// </summary>
        private void UpdateRange()
        {
            // These locals hide the properties of the same name. If either bound fails to parse,
            // range and the list box keep their previous contents.
            if (!double.TryParse(entryChStart.Text, out double chStart))
                return;

            if (!double.TryParse(entryChEnd.Text, out double chEnd))
                return;

            range.Clear();

            foreach (double chainage in chainages)
            {
                // Both bounds are inclusive: start 10, end 30 and chainages [0, 10, 20, 40] give
                // [10, 20]. A start above the end gives an empty range.
                if (chainage >= chStart && chainage <= chEnd)
                    range.Add(chainage);
            }

            UpdateListBox();
        }

        /// <summary>
        /// Update the list of chainages displayed in the list box and the return value of the dialog.
        /// Combines the result of UpdateRange, with the result of the chainages added outside the range
        /// </summary>
        private void UpdateListBox()
        {
            // Works on a copy so that range is left unchanged. For example, range [10, 20] with
            // added [20, 40] becomes [10, 20, 40].
            ChainageRange = range.ToList();

            foreach (double chainage in addedChainages)
            {
                if (!ChainageRange.Contains(chainage))
                    ChainageRange.Add(chainage);
            }

            ChainageRange.Sort();

            listBoxChainage.Items.Clear();
            ChainageRange.ForEach(p => listBoxChainage.Items.Add(p));
        }

        /// <summary>
        /// Handles the manual addition of chainages
        /// </summary>
        private void AddChainage()
        {
            // check input is valid
            if (!double.TryParse(entryChAdd.Text, out double chainage))
            {
                BELMETOMessageBox.Show(Program.Language.NotANumber, Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only values present in the source list are accepted, and repeats are stored once.
            if (chainages.Contains(chainage))
            {
                if (!addedChainages.Contains(chainage))
                    addedChainages.Add(chainage);

                UpdateListBox();

                // The entry is cleared only on success, so rejected text stays in place to be
                // corrected.
                entryChAdd.Text = "";
            }
            else
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0121"], chainage.ToString(), Program.Language["CO_CHAINAGES"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            
        }
    }
}
