/*
 * Lets the user choose, for each of five slots (two bottom-left, middle-right, top-right and
 * title), what text a pdf report shows, and hands the choices back as parallel Notes and NoteTypes
 * lists. The full constructor loads the caller's lists and fills every combo with localized
 * choices, then SetupNotes wires the change handlers and selects each slot's type. Changing a
 * combo fills its text box from the stored project values or from noteStrings, and typing in a
 * Comment slot writes back into noteStrings. Slots are found by control Name strings, with numbers
 * 0–4 in the same order as Notes, NoteTypes and noteStrings. OK rebuilds both lists from the
 * controls and clears Cancelled, while any other way of closing leaves Cancelled true.
 */
using BELRORO.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;




namespace BELRORO.Forms
{
    /// <summary>
    /// Form used for specifying which variables appear in a pdf report.
    /// </summary>
    public partial class ReportPictureBoxVariables : Form
    {
        /// <summary>
        /// Remembers the typed comment text for each of the five slots. Switching a slot away from
        /// Comment and back then restores what was typed instead of losing it.
        /// </summary>
        private List<string> noteStrings = new List<string> { "", "", "", "", "" };
        /// <summary>
        /// Holds the caller's lists on construction and the user's choices after OK. buttonOk_Click
        /// assigns new lists rather than editing the caller's, so the caller must read these fields
        /// back after the form closes.
        /// </summary>
        public List<string> Notes = new List<string>();
        public List<NoteType> NoteTypes = new List<NoteType>();
        /// <summary>
        /// Starts true, so closing the window by any means other than OK reports a cancel.
        /// </summary>
        public bool Cancelled = true;

        /// <summary>
        /// Shown read-only in a slot when its combo picks the matching non-comment type.
        /// </summary>
        private string projectName = "";
        private string spl = "";
        private string shapeName = "";
        private string tunnelChainage = "";



        /// <summary>
        /// Constructor.
        /// </summary>
        public ReportPictureBoxVariables()
        {
            // No change handlers are attached here, so the text boxes keep the designer's
            // read-only state and changing a combo does nothing.
            InitializeComponent();
            SetupText();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="notes"></param>
        /// <param name="noteTypes"></param>
        /// <param name="projectName"></param>
        /// <param name="spl"></param>
        /// <param name="shapeName"></param>
        /// <param name="tunnelChainage"></param>
        public ReportPictureBoxVariables(List<string> notes, List<NoteType> noteTypes, string projectName = "", string spl = "", string shapeName = "", string tunnelChainage = "")
        {
            InitializeComponent();
            // SetupText must run first because SetupNotes sets SelectedIndex, which needs the
            // items SetupText puts in. Both lists need at least five elements, or the indexing in
            // SetupNotes throws.
            SetupText();
            Notes = notes;
            NoteTypes = noteTypes;
            this.projectName = projectName;
            this.spl = spl;
            this.shapeName = shapeName;
            this.tunnelChainage = tunnelChainage;
            SetupNotes();
        }

        /// <summary>
        /// Sets up what textboxes and comboboxes will say / look like depending on what the corresponding
        /// variables in NoteTypes are.
        /// </summary>
        private void SetupNotes()
        {
            // The handlers are attached before SelectedIndex is set, so the combo handler fires
            // and sets ReadOnly for the starting type. noteStrings is still empty then, so a
            // Comment slot briefly shows "" until the next lines fill it in.
            this.entryBottomLeft1.TextChanged += new System.EventHandler(this.entryButton_TextChanged);
            this.comboBottomLeft1.SelectedIndexChanged += new System.EventHandler(this.comboButton_SelectedIndexChanged);
            this.comboBottomLeft1.SelectedIndex = GetIndexFromNoteType(NoteTypes[0]);
            // The saved note replaces whatever the combo handler filled in, so a ProjectName slot
            // shows the text stored in Notes, not the current projectName.
            this.entryBottomLeft1.Text = Notes[0];
            // Runs after the text is set, so it overrides whatever entryButton_TextChanged just
            // recorded for this slot.
            SetNoteFromNoteType(NoteTypes[0], 0);

            this.entryBottomLeft2.TextChanged += new System.EventHandler(this.entryButton_TextChanged);
            this.comboBottomLeft2.SelectedIndexChanged += new System.EventHandler(this.comboButton_SelectedIndexChanged);
            this.comboBottomLeft2.SelectedIndex = GetIndexFromNoteType(NoteTypes[1]);
            this.entryBottomLeft2.Text = Notes[1];
            SetNoteFromNoteType(NoteTypes[1], 1);

            this.entryMiddleRight.TextChanged += new System.EventHandler(this.entryButton_TextChanged);
            this.comboMiddleRight.SelectedIndexChanged += new System.EventHandler(this.comboButton_SelectedIndexChanged);
            this.comboMiddleRight.SelectedIndex = GetIndexFromNoteType(NoteTypes[2]);
            this.entryMiddleRight.Text = Notes[2];
            SetNoteFromNoteType(NoteTypes[2], 2);

            this.entryTopRight.TextChanged += new System.EventHandler(this.entryButton_TextChanged);
            this.comboTopRight.SelectedIndexChanged += new System.EventHandler(this.comboButton_SelectedIndexChanged);
            this.comboTopRight.SelectedIndex = GetIndexFromNoteType(NoteTypes[3]);
            this.entryTopRight.Text = Notes[3];
            SetNoteFromNoteType(NoteTypes[3], 3);

            this.entryTitle.TextChanged += new System.EventHandler(this.entryButton_TextChanged);
            this.comboTitle.SelectedIndexChanged += new System.EventHandler(this.comboButton_SelectedIndexChanged);
            this.comboTitle.SelectedIndex = GetIndexFromNoteType(NoteTypes[4]);
            this.entryTitle.Text = Notes[4];
            SetNoteFromNoteType(NoteTypes[4], 4);
        }

        /// <summary>
        /// Sets up the text in this form to appear as the chosen language.
        /// </summary>
        private void SetupText()
        {
            // Each caption is a lookup in Program.Language by key; the labels add their own suffix
            // such as " 1:" after the looked-up word.
            this.Text = Program.Language["RP_0001"];
            LabelBotLeft1.Text = Program.Language["RP_0002"] + " 1:";
            LabelBotLeft2.Text = Program.Language["RP_0002"] + " 2:";
            LabelMiddleRight.Text = Program.Language["RP_0003"] + ":";
            LabelTopRight.Text = Program.Language["RP_0004"] + ":";
            labelTitle.Text = Program.Language["RP_0005"] + ":";

            string comment = Program.Language["MW_0056"];
            string projname = Program.Language["RP_0006"];
            string spl = Program.Language["RP_0007"];
            string shapename = Program.Language["RP_0008"];
            string chainage = Program.Language["RP_0009"];
            string cursorChainage = Program.Language["PC_0005"] + " " + Program.Language["CO_CHAINAGE"];

            // Each combo is cleared and refilled with the same six entries in the same order, so a
            // given SelectedIndex stands for the same choice in all five combos.
            comboBottomLeft1.Items.Clear();
            comboBottomLeft1.Items.Add(comment);
            comboBottomLeft1.Items.Add(projname);
            comboBottomLeft1.Items.Add(spl);
            comboBottomLeft1.Items.Add(shapename);
            comboBottomLeft1.Items.Add(chainage);
            comboBottomLeft1.Items.Add(cursorChainage);

            comboBottomLeft2.Items.Clear();
            comboBottomLeft2.Items.Add(comment);
            comboBottomLeft2.Items.Add(projname);
            comboBottomLeft2.Items.Add(spl);
            comboBottomLeft2.Items.Add(shapename);
            comboBottomLeft2.Items.Add(chainage);
            comboBottomLeft2.Items.Add(cursorChainage);

            comboMiddleRight.Items.Clear();
            comboMiddleRight.Items.Add(comment);
            comboMiddleRight.Items.Add(projname);
            comboMiddleRight.Items.Add(spl);
            comboMiddleRight.Items.Add(shapename);
            comboMiddleRight.Items.Add(chainage);
            comboMiddleRight.Items.Add(cursorChainage);

            comboTopRight.Items.Clear();
            comboTopRight.Items.Add(comment);
            comboTopRight.Items.Add(projname);
            comboTopRight.Items.Add(spl);
            comboTopRight.Items.Add(shapename);
            comboTopRight.Items.Add(chainage);
            comboTopRight.Items.Add(cursorChainage);

            comboTitle.Items.Clear();
            comboTitle.Items.Add(comment);
            comboTitle.Items.Add(projname);
            comboTitle.Items.Add(spl);
            comboTitle.Items.Add(shapename);
            comboTitle.Items.Add(chainage);
            comboTitle.Items.Add(cursorChainage);

            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        /// <summary>
        /// Change to appearance of entry according to the current index.
        /// </summary>
        private void comboButton_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The paired text box and slot number come from the combo's Name, so these lookups
            // depend on the Name strings set in the designer. An unknown name gives null and -1.
            var combo = sender as ComboBox;
            var entry = GetEntryForComboBox(combo.Name);
            var num = GetIndexForComboBox(combo.Name);

            // An index of -1 (nothing selected) or above 5 hits default and leaves the text box
            // unchanged.
            switch (combo.SelectedIndex)
            {
                case 0:             // None
                    entry.Text = "";
                    entry.ReadOnly = true;
                    break;
                case 1:             // Comment
                    // For example, if "abc" was typed in slot 2 and the user switched to Shape
                    // Name and back, noteStrings[2] still holds "abc", so it reappears here.
                    entry.Text = noteStrings[num];
                    entry.ReadOnly = false;
                    break;
                case 2:             // Project name
                    entry.Text = projectName;
                    entry.ReadOnly = true;
                    break;
                case 3:             // SPL
                    entry.Text = spl;
                    entry.ReadOnly = true;
                    break;
                case 4:             // Shape name
                    entry.Text = shapeName;
                    entry.ReadOnly = true;
                    break;
                case 5:             // Tunnel chainage
                    entry.Text = tunnelChainage;
                    entry.ReadOnly = true;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Update record of entry upon text changed.
        /// </summary>
        private void entryButton_TextChanged(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            var comboBox = GetComboForEntry(textBox.Name);

            // The text is only recorded while the combo is on Comment. When the combo switches to
            // another type, SelectedIndex is already the new value by the time the box text
            // changes, so the stored comment is not overwritten by project values.
            if (comboBox.SelectedIndex == 1)
            {
                var num = GetIndexForComboBox(comboBox.Name);
                noteStrings[num] = textBox.Text;
            }

        }

        /// <summary>
        /// Closes the form with notes containing the entry fields.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Fresh lists are built, so the lists passed to the constructor are left as they were.
            Notes = new List<string>();
            NoteTypes = new List<NoteType>();

            // Each slot's displayed text is saved whatever its type, so a ProjectName slot stores
            // the project name string and a None slot stores "".
            Notes.Add(entryBottomLeft1.Text);
            Notes.Add(entryBottomLeft2.Text);
            Notes.Add(entryMiddleRight.Text);
            Notes.Add(entryTopRight.Text);
            Notes.Add(entryTitle.Text);

            // The types are added in the same slot order as the texts, keeping both lists
            // parallel.
            NoteTypes.Add(GetTypeFromIndex(comboBottomLeft1.SelectedIndex));
            NoteTypes.Add(GetTypeFromIndex(comboBottomLeft2.SelectedIndex));
            NoteTypes.Add(GetTypeFromIndex(comboMiddleRight.SelectedIndex));
            NoteTypes.Add(GetTypeFromIndex(comboTopRight.SelectedIndex));
            NoteTypes.Add(GetTypeFromIndex(comboTitle.SelectedIndex));

            Cancelled = false;
            this.Close();
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            this.Close();
        }

        /// <summary>
        /// Reverse of GetTypeFromIndex for the six listed types. Any other value, such as
        /// NoteType.Note, selects 0.
        /// </summary>
        private int GetIndexFromNoteType(NoteType noteType)
        {
            switch (noteType)
            {
                case NoteType.None: return 0;
                case NoteType.Comment: return 1;
                case NoteType.ProjectName: return 2;
                case NoteType.Spl: return 3;
                case NoteType.ShapeName: return 4;
                case NoteType.TunnelChainage: return 5;
                default: return 0;
            }
        }

        /// <summary>
        /// Comment slots start their remembered text from the caller's note. Every other slot
        /// starts with an empty remembered comment.
        /// </summary>
        private void SetNoteFromNoteType(NoteType noteType, int index)
        {
            if (noteType == NoteType.Comment)
                noteStrings[index] = Notes[index];
            else
                noteStrings[index] = "";
        }

        /// <summary>
        /// Maps a combo's Name to the text box in the same row. It returns null for any other name.
        /// </summary>
        private TextBox GetEntryForComboBox(string name)
        {
            switch (name)
            {
                case "comboBottomLeft1":
                    return entryBottomLeft1;
                case "comboBottomLeft2":
                    return entryBottomLeft2;
                case "comboMiddleRight":
                    return entryMiddleRight;
                case "comboTopRight":
                    return entryTopRight;
                case "comboTitle":
                    return entryTitle;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gives the slot number, 0–4, used to index noteStrings and Notes. It returns -1 for
        /// unknown names.
        /// </summary>
        private int GetIndexForComboBox(string name)
        {
            switch (name)
            {
                case "comboBottomLeft1":
                    return 0;
                case "comboBottomLeft2":
                    return 1;
                case "comboMiddleRight":
                    return 2;
                case "comboTopRight":
                    return 3;
                case "comboTitle":
                    return 4;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Maps an entry's Name to the same 0–4 slot number that GetIndexForComboBox gives its
        /// paired combo.
        /// </summary>
        private int GetIndexForEntry(string name)
        {
            switch (name)
            {
                case "entryBottomLeft1":
                    return 0;
                case "entryBottomLeft2":
                    return 1;
                case "entryMiddleRight":
                    return 2;
                case "entryTopRight":
                    return 3;
                case "entryTitle":
                    return 4;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Reverse of GetEntryForComboBox, used by the text handler to check which type the row
        /// currently has.
        /// </summary>
        private ComboBox GetComboForEntry(string name)
        {
            switch (name)
            {
                case "entryBottomLeft1":
                    return comboBottomLeft1;
                case "entryBottomLeft2":
                    return comboBottomLeft2;
                case "entryMiddleRight":
                    return comboMiddleRight;
                case "entryTopRight":
                    return comboTopRight;
                case "entryTitle":
                    return comboTitle;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Turns a combo index back into a NoteType. -1 (no selection) or any value above 5 becomes
        /// NoteType.Note, which GetIndexFromNoteType would later show as index 0.
        /// </summary>
        private NoteType GetTypeFromIndex(int index)
        {
            switch (index)
            {
                case 0: return NoteType.None;
                case 1: return NoteType.Comment;
                case 2: return NoteType.ProjectName;
                case 3: return NoteType.Spl;
                case 4: return NoteType.ShapeName;
                case 5: return NoteType.TunnelChainage;
                default: return NoteType.Note;
            }
        }
    }
}
