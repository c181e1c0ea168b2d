/*
 * Lets the user edit the machine templates of the current project in memory and write them back on
 * Save. The editor shows one machine at a time: shown is the machine whose values fill the boxes
 * and grid, edited says those controls have changed since it was shown, and changed says the
 * collection differs from what was last saved. StoreMachine copies the controls back into shown
 * and runs before any switch, add, save or close, so pending typing is not lost. ShowMachine
 * clears shown before filling the controls, so filling them does not count as an edit.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO;

namespace BELMETO.Maths
{
    /// <summary>
    /// Edits the machine templates of the current project (TunnelMachines): add, rename and
    /// remove machines, their dimensions and their control points. Save writes the file.
    /// </summary>
    public class TBMEditor : Form
    {
        /// <summary>
        /// Holds the machine list edited here; Save calls its WriteFile.
        /// </summary>
        private readonly TunnelMachines machines;
        private readonly ListBox listMachines = new ListBox();
        private readonly TextBox textName = new TextBox();
        private readonly TextBox textShieldRadius = new TextBox();
        private readonly TextBox textCentreX = new TextBox();
        private readonly TextBox textCentreY = new TextBox();
        private readonly TextBox textStartChainage = new TextBox();
        private readonly TextBox textLength = new TextBox();
        private readonly DataGridView gridPoints = new DataGridView();
        /// <summary>
        /// The machine the controls show, or null while none is shown or while the controls are
        /// being filled.
        /// </summary>
        private TBMControlPoints shown;
        /// <summary>
        /// Marks changes to the collection since the last Save; the close prompt appears only when
        /// it is set.
        /// </summary>
        private bool changed;
        /// <summary>
        /// Marks a change in the controls since shown was displayed; StoreMachine does nothing
        /// while it is false.
        /// </summary>
        private bool edited;

        public TBMEditor()
        {
            // Needs a current project; its path and name, joined with a backslash, are passed to
            // TunnelMachines.
            var project = Program.ProjectController.CurrentProject;
            machines = new TunnelMachines(project.ProjectPath + "\\" + project.Name);
            BuildLayout();
            // Selects the first machine, which shows it through SelectedIndexChanged, or disables
            // the controls when there is none.
            RefreshList(0);
        }

        private void BuildLayout()
        {
            Text = "TBM Template Editor";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(700, 440);
            MinimumSize = new Size(600, 400);

            listMachines.SetBounds(12, 12, 170, 340);
            listMachines.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom;
            // Every change of selection stores the machine being left first, inside ShowMachine.
            listMachines.SelectedIndexChanged += (s, e) => ShowMachine(listMachines.SelectedItem as TBMControlPoints);

            Button add = new Button { Text = "Add" };
            add.SetBounds(12, 360, 82, 26);
            add.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            add.Click += (s, e) => AddMachine();
            Button remove = new Button { Text = "Remove" };
            remove.SetBounds(100, 360, 82, 26);
            remove.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            remove.Click += (s, e) => RemoveMachine();
            Controls.AddRange(new Control[] { listMachines, add, remove });

            string[] labels = { "Name:", "Shield radius:", "Centre offset X:", "Centre offset Y:", "Start chainage:", "Machine length:" };
            TextBox[] boxes = { textName, textShieldRadius, textCentreX, textCentreY, textStartChainage, textLength };
            for (int i = 0; i < labels.Length; i++)
            {
                // Six boxes sit in three rows of two: i = 3 (Centre offset Y) gives row 1, column
                // 1, so its label is at (445, 45) and its box at (555, 42).
                int row = i / 2, col = i % 2;
                Controls.Add(new Label { Text = labels[i], Location = new Point(195 + col * 250, 15 + row * 30), AutoSize = true });
                boxes[i].SetBounds(305 + col * 250, 12 + row * 30, 130, 22);
                // Leaving a box stores its value at once, so the next control's action sees it.
                boxes[i].Leave += (s, e) => StoreMachine();
                // Marks an edit only while a machine is shown; ShowMachine fills the boxes while
                // shown is null, so that filling does not count.
                boxes[i].TextChanged += (s, e) => edited |= shown != null;
                Controls.Add(boxes[i]);
            }

            gridPoints.SetBounds(195, 105, 493, 247);
            gridPoints.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            gridPoints.AllowUserToAddRows = true;
            gridPoints.AllowUserToDeleteRows = true;
            gridPoints.Columns.Add("ID", "Point ID");
            gridPoints.Columns.Add("X", "X (across)");
            gridPoints.Columns.Add("Y", "Y (along)");
            gridPoints.Columns.Add("Z", "Z (up)");
            gridPoints.CellValueChanged += (s, e) => edited |= shown != null;
            // Stores the values after each finished cell edit.
            gridPoints.CellEndEdit += (s, e) => StoreMachine();
            // Deleting a row changes no cell value, so the edit is marked here before storing.
            gridPoints.UserDeletedRow += (s, e) => { edited |= shown != null; StoreMachine(); };
            Controls.Add(gridPoints);

            Button save = new Button { Text = "Save" };
            save.SetBounds(532, 400, 75, 28);
            save.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            save.Click += (s, e) => Save();
            Button close = new Button { Text = "Close" };
            close.SetBounds(613, 400, 75, 28);
            close.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            close.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { save, close });
            FormClosing += TBMEditor_FormClosing;
        }

        private void RefreshList(int select)
        {
            listMachines.Items.Clear();
            foreach (TBMControlPoints m in machines.MachineCoordinateSets)
            {
                listMachines.Items.Add(m);
            }
            if (listMachines.Items.Count > 0)
            {
                // The index is clamped into the list, so 2 with two machines left selects 1;
                // setting it raises SelectedIndexChanged and so calls ShowMachine.
                listMachines.SelectedIndex = Math.Max(0, Math.Min(select, listMachines.Items.Count - 1));
            }
            else
            {
                // An empty list leaves the boxes and grid cleared and disabled.
                ShowMachine(null);
            }
        }

        private void ShowMachine(TBMControlPoints machine)
        {
            // Stores pending edits of the machine being left before its controls are cleared.
            StoreMachine();
            // Cleared before the boxes are emptied and refilled, so those TextChanged events do
            // not mark an edit.
            shown = null;
            bool enabled = machine != null;
            foreach (TextBox box in new[] { textName, textShieldRadius, textCentreX, textCentreY, textStartChainage, textLength })
            {
                box.Enabled = enabled;
                box.Text = "";
            }
            gridPoints.Enabled = enabled;
            gridPoints.Rows.Clear();
            if (machine == null)
            {
                return;
            }
            textName.Text = machine.TBMID;
            textShieldRadius.Text = machine.ShieldRadius.ToString(CultureInfo.CurrentCulture);
            textCentreX.Text = machine.CentreOffsetX.ToString(CultureInfo.CurrentCulture);
            textCentreY.Text = machine.CentreOffsetY.ToString(CultureInfo.CurrentCulture);
            textStartChainage.Text = machine.StartChainage.ToString(CultureInfo.CurrentCulture);
            textLength.Text = machine.TBMLength.ToString(CultureInfo.CurrentCulture);
            foreach (DTMPoint p in machine.Points)
            {
                gridPoints.Rows.Add(p.PointID, p.X.ToString(CultureInfo.CurrentCulture), p.Y.ToString(CultureInfo.CurrentCulture), p.Z.ToString(CultureInfo.CurrentCulture));
            }
            shown = machine;
            // The newly shown machine starts unedited, whatever the flag held before.
            edited = false;
        }

        /// <summary>Copies the boxes and grid into the machine shown; values that do not parse keep the old ones.</summary>
        private void StoreMachine()
        {
            if (shown == null || !edited)
            {
                return;
            }
            // Cleared before the copy, so any call that reaches StoreMachine while this one runs
            // finds nothing to store.
            edited = false;
            // Each value parses with the current culture; text that does not parse keeps the
            // machine's current value.
            shown.ShieldRadius = Read(textShieldRadius, shown.ShieldRadius);
            shown.CentreOffsetX = Read(textCentreX, shown.CentreOffsetX);
            shown.CentreOffsetY = Read(textCentreY, shown.CentreOffsetY);
            shown.StartChainage = Read(textStartChainage, shown.StartChainage);
            shown.TBMLength = Read(textLength, shown.TBMLength);

            // The points are rebuilt from the grid each time, so deleted rows drop out.
            shown.Points.Clear();
            foreach (DataGridViewRow row in gridPoints.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                // Rows with a blank ID, like the empty new row at the end, are left out.
                string id = Convert.ToString(row.Cells[0].Value)?.Trim() ?? "";
                if (id.Length == 0)
                {
                    continue;
                }
                // Unlike the boxes, a cell that does not parse becomes 0, because TryParse sets
                // the out value to 0 on failure: the row P1, "abc", "2.5", blank gives P1 at (0,
                // 2.5, 0) where the dot is the decimal mark.
                double.TryParse(Convert.ToString(row.Cells[1].Value), NumberStyles.Float, CultureInfo.CurrentCulture, out double x);
                double.TryParse(Convert.ToString(row.Cells[2].Value), NumberStyles.Float, CultureInfo.CurrentCulture, out double y);
                double.TryParse(Convert.ToString(row.Cells[3].Value), NumberStyles.Float, CultureInfo.CurrentCulture, out double z);
                shown.Points.Add(new DTMPoint(x, y, z) { PointID = id });
            }
            // Any store counts as a change to save, even when the values are unchanged.
            changed = true;
            string name = textName.Text.Trim();
            // A rename is taken only when the name is non-empty, new, and used by no other
            // machine, ignoring case; "tbm 1" is refused while "TBM 1" exists, and the machine
            // keeps its old name.
            if (name.Length > 0 && name != shown.TBMID && !machines.MachineCoordinateSets.Any(m => m != shown && string.Equals(m.TBMID, name, StringComparison.OrdinalIgnoreCase)))
            {
                shown.TBMID = name;
                int index = listMachines.Items.IndexOf(shown);
                if (index >= 0)
                {
                    // Assigning the item back makes the list redraw that entry with the new name.
                    listMachines.Items[index] = shown;
                }
            }
        }

        private static double Read(TextBox box, double current)
        {
            return double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double value) ? value : current;
        }

        private void AddMachine()
        {
            StoreMachine();
            // Tries "TBM n" from the machine count plus one upward until no machine has that name,
            // ignoring case; with TBM 1, TBM 2 and TBM 4, the first try is TBM 4, which is taken,
            // so TBM 5 is used.
            int n = machines.MachineCoordinateSets.Count + 1;
            string name = "TBM " + n;
            while (machines.MachineCoordinateSets.Exists(m => string.Equals(m.TBMID, name, StringComparison.OrdinalIgnoreCase)))
            {
                name = "TBM " + (++n);
            }
            machines.MachineCoordinateSets.Add(new TBMControlPoints { TBMID = name });
            changed = true;
            // Selects the new machine at the end of the list, which shows it.
            RefreshList(machines.MachineCoordinateSets.Count - 1);
        }

        private void RemoveMachine()
        {
            TBMControlPoints machine = listMachines.SelectedItem as TBMControlPoints;
            if (machine == null)
            {
                return;
            }
            if (MessageBox.Show(this, "Remove " + machine.TBMID + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            int index = listMachines.SelectedIndex;
            // Dropping shown discards any unstored edits of the machine being removed, so the
            // refresh stores nothing into it.
            shown = null;
            machines.MachineCoordinateSets.Remove(machine);
            changed = true;
            // Keeps the same list position, clamped to the shorter list.
            RefreshList(index);
        }

        private void Save()
        {
            // Pending edits are stored before writing, so text still in a box is saved.
            StoreMachine();
            machines.WriteFile();
            changed = false;
        }

        private void TBMEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores first, so edits in the focused control count as changes.
            StoreMachine();
            if (!changed)
            {
                return;
            }
            DialogResult answer = MessageBox.Show(this, "Save the machine templates?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Cancel)
            {
                // Cancel keeps the editor open; No closes it without writing.
                e.Cancel = true;
            }
            else if (answer == DialogResult.Yes)
            {
                Save();
            }
        }
    }
}
