/*
 * Shows a dialog for editing a section report's footer: drawing number, three title lines, ten
 * note slots and a logo image path. The constructors that take a SectionReportSettings first fill
 * combo items and captions from Program.Language, then copy the settings into the controls. Each
 * note slot pairs a combo, which picks between free text, the east origin, the north origin or the
 * view direction, with a text box showing that value. When OK is clicked, the controls are written
 * back into the same Settings object and DrawingNumber, and the caller reads them after the dialog
 * closes.
 */
using BELRORO.Settings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    public partial class ReportFooterDialog : Form
    {
        /// <summary>
        /// The settings object is edited in place. The OK handler clears and refills its Notes and
        /// NoteTypes lists, so the caller sees the changes through its own reference.
        /// </summary>
        public SectionReportSettings Settings { get; set; }

        public bool Cancelled = true;
        /// <summary>
        /// Holds the drawing number passed to the five-argument constructor. The OK handler
        /// replaces it with the text box contents; other constructors leave it empty.
        /// </summary>
        public string DrawingNumber = "";

        /// <summary>
        /// The view direction and the two origin values are supplied once at construction. They
        /// fill the read-only note slots and are also what gets saved for those slots, whatever the
        /// text box shows.
        /// </summary>
        private string viewDirection;
        private string originE;
        private string originN;

        /// <summary>
        /// Only builds the controls and localised texts. Settings stays unset and no values are
        /// loaded into the controls.
        /// </summary>
        public ReportFooterDialog()
        {
            InitializeComponent();

            SetupText();
        }

        public ReportFooterDialog(string viewDirection, string originE, string originN, SectionReportSettings settings)
        {
            InitializeComponent();

            // SetupText must run before SetupForm. It fills each combo with its four items, and
            // SetupForm then selects one by index; selecting an index in an empty combo would
            // throw.
            SetupText();

            this.viewDirection = viewDirection;
            this.originE = originE;
            this.originN = originN;

            this.Settings = settings;

            SetupForm();
        }

        public ReportFooterDialog(string viewDirection, string originE, string originN, string drawingNumber, SectionReportSettings settings)
        {
            InitializeComponent();

            SetupText();

            this.viewDirection = viewDirection;
            this.originE = originE;
            this.originN = originN;

            this.DrawingNumber = drawingNumber;

            this.Settings = settings;

            SetupForm();
        }

        /// <summary>
        /// Requires Settings.NoteTypes to hold at least ten entries. Notes must also have an entry
        /// at each position whose type is Note, because both lists are read by slot index 0 to 9.
        /// </summary>
        private void SetupForm()
        {
            comboNote1.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[0]);
            comboNote2.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[1]);
            comboNote3.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[2]);
            comboNote4.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[3]);
            comboNote5.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[4]);
            comboNote6.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[5]);
            comboNote7.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[6]);
            comboNote8.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[7]);
            comboNote9.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[8]);
            comboNote10.SelectedIndex = GetIndexFromCollection(this.Settings.NoteTypes[9]);

            // Each text box is filled to match the combo choice just set, for example slot 3 of
            // type OriginNorth gets originN and becomes read-only.
            SetValueForNote(comboNote1, entryNote1, 0);
            SetValueForNote(comboNote2, entryNote2, 1);
            SetValueForNote(comboNote3, entryNote3, 2);
            SetValueForNote(comboNote4, entryNote4, 3);
            SetValueForNote(comboNote5, entryNote5, 4);
            SetValueForNote(comboNote6, entryNote6, 5);
            SetValueForNote(comboNote7, entryNote7, 6);
            SetValueForNote(comboNote8, entryNote8, 7);
            SetValueForNote(comboNote9, entryNote9, 8);
            SetValueForNote(comboNote10, entryNote10, 9);

            // The handler is attached only after the initial selections and values are set.
            // Changing SelectedIndex above therefore does not route through
            // comboNote_SelectedIndexChanged.
            comboNote1.SelectedIndexChanged += comboNote_SelectedIndexChanged;
            comboNote2.SelectedIndexChanged += comboNote_SelectedIndexChanged;
            comboNote3.SelectedIndexChanged += comboNote_SelectedIndexChanged;
            comboNote4.SelectedIndexChanged += comboNote_SelectedIndexChanged;
            comboNote5.SelectedIndexChanged += comboNote_SelectedIndexChanged;
            comboNote6.SelectedIndexChanged += comboNote_SelectedIndexChanged;
            comboNote7.SelectedIndexChanged += comboNote_SelectedIndexChanged;
            comboNote8.SelectedIndexChanged += comboNote_SelectedIndexChanged;
            comboNote9.SelectedIndexChanged += comboNote_SelectedIndexChanged;
            comboNote10.SelectedIndexChanged += comboNote_SelectedIndexChanged;

            entryDrawingNumber.Text = DrawingNumber;

            entryPlotTitle1.Text = this.Settings.Title1;
            entryPlotTitle2.Text = this.Settings.Title2;
            entryPlotTitle3.Text = this.Settings.Title3;

            // The logo preview is loaded only when the stored path points to an existing file. The
            // path text is shown either way, so a missing file leaves an empty preview beside its
            // path.
            if (File.Exists(this.Settings.FooterLogoPath))
            {
                pictureLogo.Image = new System.Drawing.Bitmap(this.Settings.FooterLogoPath);
            }

            this.entryLogo.Text = this.Settings.FooterLogoPath;
        }

        /// <summary>
        /// Replaces the designer captions with strings from Program.Language. Each note combo is
        /// rebuilt with the same four items in a fixed order: a numbered note label, then three
        /// fixed choices. That order is the index contract used by GetIndexFromCollection,
        /// GetValueFromEntry and the change handlers.
        /// </summary>
        private void SetupText()
        {
            this.Text = Program.Language["RF_0001"];
            groupFooter.Text = Program.Language["RF_0002"] + ":";
            labelDrawingNumber.Text = Program.Language["RF_0003"] + ":";
            labelNotes.Text = Program.Language["RF_0005"] + ":";
            labelPlotTitle.Text = Program.Language["RF_0004"] + ":";
            labelLogo.Text = Program.Language["RF_0006"] + ":";

            string noteText = Program.Language["RF_0005"];
            string blankText = Program.Language["RF_0007"];
            string originText = Program.Language["RF_0008"];
            string arrowText = Program.Language["RF_0009"];

            comboNote1.Items.Clear();
            comboNote1.Items.Add(noteText + " 1");
            comboNote1.Items.Add(blankText);
            comboNote1.Items.Add(originText);
            comboNote1.Items.Add(arrowText);

            comboNote2.Items.Clear();
            comboNote2.Items.Add(noteText + " 2");
            comboNote2.Items.Add(blankText);
            comboNote2.Items.Add(originText);
            comboNote2.Items.Add(arrowText);

            comboNote3.Items.Clear();
            comboNote3.Items.Add(noteText + " 3");
            comboNote3.Items.Add(blankText);
            comboNote3.Items.Add(originText);
            comboNote3.Items.Add(arrowText);

            comboNote4.Items.Clear();
            comboNote4.Items.Add(noteText + " 4");
            comboNote4.Items.Add(blankText);
            comboNote4.Items.Add(originText);
            comboNote4.Items.Add(arrowText);

            comboNote5.Items.Clear();
            comboNote5.Items.Add(noteText + " 5");
            comboNote5.Items.Add(blankText);
            comboNote5.Items.Add(originText);
            comboNote5.Items.Add(arrowText);

            comboNote6.Items.Clear();
            comboNote6.Items.Add(noteText + " 6");
            comboNote6.Items.Add(blankText);
            comboNote6.Items.Add(originText);
            comboNote6.Items.Add(arrowText);

            comboNote7.Items.Clear();
            comboNote7.Items.Add(noteText + " 7");
            comboNote7.Items.Add(blankText);
            comboNote7.Items.Add(originText);
            comboNote7.Items.Add(arrowText);

            comboNote8.Items.Clear();
            comboNote8.Items.Add(noteText + " 8");
            comboNote8.Items.Add(blankText);
            comboNote8.Items.Add(originText);
            comboNote8.Items.Add(arrowText);

            comboNote9.Items.Clear();
            comboNote9.Items.Add(noteText + " 9");
            comboNote9.Items.Add(blankText);
            comboNote9.Items.Add(originText);
            comboNote9.Items.Add(arrowText);

            comboNote10.Items.Clear();
            comboNote10.Items.Add(noteText + " 10");
            comboNote10.Items.Add(blankText);
            comboNote10.Items.Add(originText);
            comboNote10.Items.Add(arrowText);

            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        /// <summary>
        /// Copies the controls into Settings before setting DialogResult. Setting DialogResult
        /// closes a modally shown form, so the caller can read the updated values as soon as the
        /// dialog returns.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            GetValuesFromEntries();

            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Lets the user pick a logo image and previews it. If the user cancels the file dialog,
        /// nothing changes.
        /// </summary>
        private void buttonChangeFooter_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialogFooter = new OpenFileDialog();

            openFileDialogFooter.Title = Program.Language["RF_0006"];

            // When a project is open, browsing starts in a folder named after the project inside
            // its project path.
            if (Program.ProjectController.CurrentProject != null)
            {
                openFileDialogFooter.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
            }

            openFileDialogFooter.Filter = "JPEG File (*.jpg;) | *.jpg; " +
                                            "| Bitmap Files (*.bmp;) | *.bmp; " +
                                            "| PNG Files (*.png;) | *.png " +
                                            "| TIF Files (*.tif;) | *.tif; " +
                                            "| All Files (*.*;) | *.*;";

            if (openFileDialogFooter.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // If the chosen file cannot be loaded as a bitmap, the ArgumentException is caught and
            // the method returns. Both the preview and the logo path then stay as they were. A
            // path to a file that does not exist is still written to entryLogo, with no preview
            // change.
            if (File.Exists(openFileDialogFooter.FileName))
            {
                try
                {
                    pictureLogo.Image = new System.Drawing.Bitmap(openFileDialogFooter.FileName);
                }
                catch (ArgumentException)
                {
                    return;
                }
            }

            entryLogo.Text = openFileDialogFooter.FileName;
        }

        /// <summary>
        /// Finds the slot from the trailing digits of the combo's Name, so combos must keep names
        /// ending in their 1-based number. If no text box matches, the handler does nothing.
        /// </summary>
        private void comboNote_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            int index = GetIndexFromName(combo.Name);

            TextBox entry = GetEntryFromIndex(index);
            if (entry == null)
            {
                return;
            }

            switch (combo.SelectedIndex)
            {
                default:
                    break;

                // Switching back to a free-text note reloads the stored Settings.Notes value for
                // that slot. Text typed before switching away is not kept.
                case 0:
                    entry.Text = this.Settings.Notes[index];
                    entry.ReadOnly = false;
                    break;

                case 1:
                    entry.Text = originE;
                    entry.ReadOnly = true;
                    break;

                case 2:
                    entry.Text = originN;
                    entry.ReadOnly = true;
                    break;

                case 3:
                    entry.Text = this.viewDirection;
                    entry.ReadOnly = true;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds Notes and NoteTypes from scratch, one pair per slot in order 1 to 10. Position
        /// i of each list therefore describes the same slot when SetupForm reads them back next
        /// time.
        /// </summary>
        private void GetValuesFromEntries()
        {
            this.Settings.Notes.Clear();
            this.Settings.NoteTypes.Clear();

            GetValueFromEntry(comboNote1, entryNote1);
            GetValueFromEntry(comboNote2, entryNote2);
            GetValueFromEntry(comboNote3, entryNote3);
            GetValueFromEntry(comboNote4, entryNote4);
            GetValueFromEntry(comboNote5, entryNote5);
            GetValueFromEntry(comboNote6, entryNote6);
            GetValueFromEntry(comboNote7, entryNote7);
            GetValueFromEntry(comboNote8, entryNote8);
            GetValueFromEntry(comboNote9, entryNote9);
            GetValueFromEntry(comboNote10, entryNote10);

            this.DrawingNumber = entryDrawingNumber.Text;

            this.Settings.Title1 = entryPlotTitle1.Text;
            this.Settings.Title2 = entryPlotTitle2.Text;
            this.Settings.Title3 = entryPlotTitle3.Text;

            this.Settings.FooterLogoPath = entryLogo.Text;
        }

        /// <summary>
        /// Adds one Note/NoteType pair for the combo's current choice. Only a free-text note takes
        /// the text box contents; the other choices store the constructor values. A combo with no
        /// selection (index -1) adds nothing, which would shift every later slot down one position
        /// in both lists.
        /// </summary>
        private void GetValueFromEntry(ComboBox combo, TextBox entry)
        {
            switch (combo.SelectedIndex)
            {
                default:
                    break;

                case 0:
                    this.Settings.Notes.Add(entry.Text);
                    this.Settings.NoteTypes.Add(Services.NoteType.Note);
                    break;

                case 1:
                    this.Settings.Notes.Add(originE);
                    this.Settings.NoteTypes.Add(Services.NoteType.OriginEast);
                    break;

                case 2:
                    this.Settings.Notes.Add(originN);
                    this.Settings.NoteTypes.Add(Services.NoteType.OriginNorth);
                    break;

                case 3:
                    this.Settings.Notes.Add(viewDirection);
                    this.Settings.NoteTypes.Add(Services.NoteType.ViewDirection);
                    break;
            }
        }

        /// <summary>
        /// Maps a stored note type to the combo item index, matching the item order built in
        /// SetupText. Any type not listed falls back to 0, the free-text note.
        /// </summary>
        private int GetIndexFromCollection(Services.NoteType noteType)
        {
            switch (noteType)
            {
                case Services.NoteType.Note:
                    return 0;

                case Services.NoteType.OriginEast:
                    return 1;

                case Services.NoteType.OriginNorth:
                    return 2;

                case Services.NoteType.ViewDirection:
                    return 3;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Takes the run of digits at the end of the name and converts it to a 0-based slot. For
        /// example, "comboNote10" reversed starts with "01"; reversing that run back gives "10",
        /// which parses to 10 and returns 9. A name without trailing digits yields an empty string,
        /// which fails to parse and returns -1.
        /// </summary>
        private int GetIndexFromName(string name)
        {
            string digits = new string(name.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());

            double index = 0;
            if (double.TryParse(digits, out index))
            {
                return (int)index - 1;
            }

            return -1;
        }

        /// <summary>
        /// Returns the text box for a 0-based slot, or null for any index outside 0 to 9, including
        /// the -1 from GetIndexFromName.
        /// </summary>
        private TextBox GetEntryFromIndex(int index)
        {
            switch (index)
            {
                default:
                    break;

                case 0:
                    return entryNote1;

                case 1:
                    return entryNote2;

                case 2:
                    return entryNote3;

                case 3:
                    return entryNote4;

                case 4:
                    return entryNote5;

                case 5:
                    return entryNote6;

                case 6:
                    return entryNote7;

                case 7:
                    return entryNote8;

                case 8:
                    return entryNote9;

                case 9:
                    return entryNote10;
            }

            return null;
        }

        /// <summary>
        /// Does the same work as the change handler, but for a known slot index. SetupForm uses it
        /// for the initial fill, before the handler is attached.
        /// </summary>
        private void SetValueForNote(ComboBox combo, TextBox entry, int index)
        {
            switch (combo.SelectedIndex)
            {
                default:
                    break;

                case 0:
                    entry.Text = this.Settings.Notes[index];
                    entry.ReadOnly = false;
                    break;

                case 1:
                    entry.Text = originE;
                    entry.ReadOnly = true;
                    break;

                case 2:
                    entry.Text = originN;
                    entry.ReadOnly = true;
                    break;

                case 3:
                    entry.Text = viewDirection;
                    entry.ReadOnly = true;
                    break;
            }
        }
    }
}
