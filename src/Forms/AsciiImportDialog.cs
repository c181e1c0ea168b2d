/*
 * Previews delimited text point files and builds one AsciiFormat per file, holding the delimiter,
 * the number of lines to skip and one role letter per column. The constructor that takes file
 * names guesses a format for each file and then selects the first file. That selection loads the
 * file's settings into the delimiter and skip controls, reads up to 20 lines after the skipped
 * ones, splits them and shows them in the grid. Each grid column's header text carries its role,
 * and the right-click menu items change it. GetFormatFromSettings turns the controls and headers
 * back into a format when the user leaves a file, applies a format or imports. Offset settings
 * come from a separate dialog and are kept in public fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Controls;

namespace BELRORO.Forms
{
    public partial class AsciiImportDialog : Form
    {
        /// <summary>
        /// Full paths of the files to import; index i matches item i of listBoxFiles and
        /// Formats[i].
        /// </summary>
        List<string> files;
        /// <summary>
        /// Delimiter used to split the preview lines, set by the combo box and the separator
        /// buttons; GetFormatFromSettings reads the delimiter from the combo box instead.
        /// </summary>
        string seperator = ",";
        /// <summary>
        /// Preview lines of the selected file with the skipped lines already removed. Several
        /// handlers check Count &gt; 1 before reparsing, so emptying this list stops them from
        /// reparsing while controls are being set.
        /// </summary>
        List<string> Lines = new List<string>();
        /// <summary>
        /// Number of leading lines ReadData drops; copied from numericSkipLines whenever its value
        /// changes.
        /// </summary>
        int skipLines;
        /// <summary>
        /// Column whose header was last right-clicked; the role menu items apply to this column.
        /// </summary>
        int colIndex;

        /// <summary>
        /// Set to AsciiImport.CANCEL by the cancel button; the import button leaves it untouched.
        /// </summary>
        public AsciiImport Result;
        /// <summary>
        /// One format per file, in the same order as files. Format letters: x easting, y northing,
        /// z level, r, g and b colour, i intensity, s ignored.
        /// </summary>
        public List<AsciiFormat> Formats;
        /// <summary>
        /// The offset fields are copied from AsciiOffsetSettings only when that dialog returns OK;
        /// a null AlignmentPath means that has not happened yet.
        /// </summary>
        public int OffsetMode;
        public double OffsetLength;
        public string AlignmentPath;
        public double StringOffsetX;
        public double StringOffsetY;
        /// <summary>
        /// Index of the file whose settings the controls show, so those settings can be saved back
        /// when another file is selected; -1 until the first selection.
        /// </summary>
        int lastFile = -1;

        /// <summary>
        /// Localized header texts for the column roles. They are both what the grid shows and what
        /// GetFormatStringFromColumns compares headers against, so SetupText must load them before
        /// any grid is built.
        /// </summary>
        string eastingString = "";
        string northingString = "";
        string levelString = "";
        string intensityString = "";
        string ignoreString = "";
        string redString = "";
        string greenString = "";
        string blueString = "";

        /// <summary>
        /// Sets up only the texts, the menu renderer and a form without a control box; files and
        /// Formats stay unset.
        /// </summary>
        public AsciiImportDialog()
        {
            InitializeComponent();
            ControlBox = false;
            SetupText();
            gridContextMenu.Renderer = new BELMETOToolStripRenderer();
        }

        /// <summary>
        /// Setup selects index 0, so this constructor needs at least one file name. With a single
        /// file, the buttons that copy a format to other files are hidden.
        /// </summary>
        public AsciiImportDialog(List<string> filenames)
        {
            InitializeComponent();
            SetupText();
            if (filenames.Count <= 1)
            {
                buttonSetAllFormats.Visible = false;
                buttonSetForExtension.Visible = false;
            }
            files = filenames;
            Formats = new List<AsciiFormat>();
            gridContextMenu.Renderer = new BELMETOToolStripRenderer();
            // Lines is still empty here, so the combo handler sets the separator without parsing
            // anything.
            comboSeperator.SelectedIndex = 0;
            Setup();
        }

        /// <summary>
        /// Adds one list item and one guessed format per file. Setting SelectedIndex to 0 then runs
        /// listBoxFiles_SelectedIndexChanged, which needs Formats already filled; because lastFile
        /// is still -1, nothing is saved back first.
        /// </summary>
        private void Setup()
        {
            listBoxFiles.Items.Clear();
            foreach (string path in files)
            {
                listBoxFiles.Items.Add(Path.GetFileName(path));
                Formats.Add(GetDefaultFormatForFile(path));
            }
            listBoxFiles.SelectedIndex = 0;
        }

        private void SetupText()
        {
            eastingString = Program.Language["AI_0001"];
            northingString = Program.Language["AI_0002"];
            levelString = Program.Language["AI_0003"];
            intensityString = Program.Language["AI_0004"];
            ignoreString = Program.Language["AI_0005"];
            redString = Program.Language["AI_0006"];
            greenString = Program.Language["AI_0007"];
            blueString = Program.Language["AI_0008"];

            Text = Program.Language["AI_0010"];
            groupFormat.Text = Program.Language["AI_0011"] + ":";
            buttonSetAllFormats.Text = Program.Language["AI_0012"];
            labelDelimiter.Text = Program.Language["AI_0013"] + ":";
            labelOtherDelimiter.Text = Program.Language["AI_0014"] + ":";
            labelSkipLines.Text = Program.Language["AI_0015"] + ":";
            buttonImport.Text = Program.Language["MW_0006"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        /// <summary>
        /// Rereads the selected file from the start on every call. It reads skipLines + 20 lines,
        /// or fewer at end of file, then drops the first skipLines, so the preview holds at most 20
        /// lines. With skipLines 3 and a 10-line file, 10 lines are read and 7 remain. A missing
        /// file leaves Lines empty and returns without reparsing, so the grid keeps its old
        /// contents.
        /// </summary>
        private void ReadData()
        {
            Lines = new List<string>();
            string path = files[listBoxFiles.SelectedIndex];
            if (!File.Exists(path))
            {
                return;
            }
            // FileShare.ReadWrite allows the read even while another process has the file open for
            // writing.
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    for (int i = 0; i < skipLines + 20; i++)
                    {
                        if (sr.EndOfStream)
                        {
                            break;
                        }
                        Lines.Add(sr.ReadLine());
                    }

                    for (int i = 0; i < skipLines && Lines.Count > 0; i++)
                    {
                        Lines.RemoveAt(0);
                    }
                }
            }
            ParseData();
        }

        /// <summary>
        /// Splits each preview line on the current separator and names the grid columns. gridCols
        /// is the largest field count of any line, and both branches end with at least that many
        /// columns, so every row fits in the grid.
        /// </summary>
        private void ParseData()
        {
            List<string[]> splitLines = new List<string[]>();
            int gridCols = 0;
            foreach (string line in Lines)
            {
                splitLines.Add(line.Split(new String[] { seperator }, StringSplitOptions.None));
                if (splitLines.Last().Length > gridCols)
                {
                    gridCols = splitLines.Last().Length;
                }
            }
            List<string> gridColNames = new List<string>();
            // With a stored format, there is one column per letter, and any letter outside x, y,
            // z, r, g, b, i gets the ignored header. The list is then padded with ignored columns
            // up to gridCols. For example, "ssxyz" on six-field lines gives ignored, ignored,
            // easting, northing, level, ignored.
            if (Formats[listBoxFiles.SelectedIndex].Format != "")
            {
                string format = Formats[listBoxFiles.SelectedIndex].Format;

                for (int i = 0; i < format.Length; i++)
                {
                    switch (format[i])
                    {
                        case 'x':
                            gridColNames.Add(eastingString);
                            break;
                        case 'y':
                            gridColNames.Add(northingString);
                            break;
                        case 'z':
                            gridColNames.Add(levelString);
                            break;
                        case 'r':
                            gridColNames.Add(redString);
                            break;
                        case 'g':
                            gridColNames.Add(greenString);
                            break;
                        case 'b':
                            gridColNames.Add(blueString);
                            break;
                        case 'i':
                            gridColNames.Add(intensityString);
                            break;
                        default:
                            gridColNames.Add(ignoreString);
                            break;
                    }
                }
                while (gridColNames.Count < gridCols)
                {
                    gridColNames.Add(ignoreString);
                }
            }
            else
            {
                // With no format, the guess comes from the first line that has gridCols fields.
                // Each numeric field takes the next free role among easting, northing and level,
                // then ignored; each non-numeric field is ignored. "P1,100.5,200.25,3.1,0" gives
                // ignored, easting, northing, level, ignored. The break limits the guess to that
                // one line.
                foreach (string[] s in splitLines)
                {
                    if (s.Length == gridCols)
                    {
                        double d = 0;
                        for (int i = 0; i < gridCols; i++)
                        {
                            // double.TryParse uses the current culture's number format to decide
                            // whether a field counts as numeric.
                            if (double.TryParse(s[i], out d))
                            {
                                if (gridColNames.Contains(eastingString))
                                {
                                    if (gridColNames.Contains(northingString))
                                    {
                                        if (gridColNames.Contains(levelString))
                                        {
                                            gridColNames.Add(ignoreString);
                                        }
                                        else
                                        {
                                            gridColNames.Add(levelString);
                                        }
                                    }
                                    else
                                    {
                                        gridColNames.Add(northingString);
                                    }
                                }
                                else
                                {
                                    gridColNames.Add(eastingString);
                                }
                            }
                            else
                            {
                                gridColNames.Add(ignoreString);
                            }
                        }
                        break;
                    }
                }
            }
            SetupDataGrid(gridColNames, splitLines);
        }

        /// <summary>
        /// Rebuilds the grid from scratch with one column per name and one row per split line.
        /// </summary>
        private void SetupDataGrid(List<string> Columns,List<string[]> lines)
        {
            dataGridView.Rows.Clear();
            dataGridView.Columns.Clear();

            // DataGridView refuses ColumnHeaderSelect while any column uses automatic sorting, and
            // new columns sort automatically by default. So the columns are added under
            // CellSelect, each is made NotSortable, and only then is header selection turned back
            // on.
            dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            for (int i = 0; i < Columns.Count; i++)
            {
                dataGridView.Columns.Add(i.ToString(), Columns[i]);
                dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            foreach (string[] line in lines)
            {
                // Each field fills one cell in order; a row with fewer fields than columns leaves
                // its remaining cells empty.
                dataGridView.Rows.Add((object[])line);
            }
            dataGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
            dataGridView.Refresh();
        }

        /// <summary>
        /// Turns the header texts back into format letters, one per column in column order. A
        /// header that matches none of the role texts adds no letter, so the string is then shorter
        /// than the column count.
        /// </summary>
        private string GetFormatStringFromColumns()
        {
            string s = "";
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                string columnName = dataGridView.Columns[i].HeaderText;
                if (columnName == ignoreString)
                {
                    s += "s";
                }
                else if (columnName == eastingString)
                {
                    s += "x";
                }
                else if (columnName == northingString)
                {
                    s += "y";
                }
                else if (columnName == levelString)
                {
                    s += "z";
                }
                else if (columnName == redString)
                {
                    s += "r";
                }
                else if (columnName == greenString)
                {
                    s += "g";
                }
                else if (columnName == blueString)
                {
                    s += "b";
                }
                else if (columnName == intensityString)
                {
                    s += "i";
                }
            }
            return s;
        }

        /// <summary>
        /// Combo index 1 means space, 2 means tab and 3 means the text typed in entrySeperator; any
        /// other index gives a comma. Skip lines come from the numeric control and the letters from
        /// the grid headers. A new object is built on every call.
        /// </summary>
        private AsciiFormat GetFormatFromSettings()
        {
            AsciiFormat format = new AsciiFormat();
            switch (comboSeperator.SelectedIndex)
            {
                case 1:
                    format.Delimiter = " ";
                    break;
                case 2:
                    format.Delimiter = "\t";
                    break;
                case 3:
                    format.Delimiter = entrySeperator.Text;
                    break;
                default:
                    format.Delimiter = ",";
                    break;
            }
            format.SkipLines = (int)numericSkipLines.Value;
            format.Format = GetFormatStringFromColumns();
            return format;
        }

        /// <summary>
        /// Guesses a format from the extension and the content. A missing file returns a default
        /// AsciiFormat. .GPF returns comma, one skipped line and "ssxyz" without reading the file.
        /// .XYZ sets space; .PTS sets space and skips one line; other extensions keep the
        /// AsciiFormat defaults before the content guess.
        /// </summary>
        private AsciiFormat GetDefaultFormatForFile(string filePath)
        {
            AsciiFormat format = new AsciiFormat();
            if (!File.Exists(filePath))
            {
                return format;
            }
            // Path.GetExtension gives only the last extension, such as ".xyz"; upper-casing it
            // makes the match ignore case.
            string ext = Path.GetExtension(filePath).ToUpper();
            if (ext.EndsWith(".XYZ"))
            {
                format.Delimiter = " ";
            }
            else if (ext.EndsWith(".GPF"))
            {
                format.Delimiter = ",";
                format.SkipLines = 1;
                format.Format = "ssxyz";
                return format;
            }
            else if (ext.EndsWith(".PTS"))
            {
                format.Delimiter = " ";
                format.SkipLines = 1;
            }

            List<string> lines = new List<string>();
            using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    // Same preview read as ReadData: skipped lines plus 20, trimmed from the
                    // front.
                    for (int i = 0; i < format.SkipLines + 20; i++)
                    {
                        if (sr.EndOfStream)
                        {
                            break;
                        }
                        lines.Add(sr.ReadLine());
                    }
                    for (int i = 0; i < format.SkipLines && lines.Count > 0; i++)
                    {
                        lines.RemoveAt(0);
                    }
                }
            }

            int gridCols = 0;
            List<string[]> splitLines = new List<string[]>();
            foreach (string line in lines)
            {
                splitLines.Add(line.Split(new String[] { format.Delimiter }, StringSplitOptions.None));
                if (splitLines.Last().Length > gridCols)
                {
                    gridCols = splitLines.Last().Length;
                }
            }

            // Same numeric guess as ParseData but written as letters, so "P1,100.5,200.25,3.1,0"
            // gives "sxyzs". A file with no lines leaves Format empty, which the import button
            // rejects.
            format.Format = "";
            foreach (string[] s in splitLines)
            {
                if (s.Length == gridCols)
                {
                    double d = 0;
                    for (int i = 0; i < gridCols; i++)
                    {
                        if (double.TryParse(s[i], out d))
                        {
                            if (format.Format.Contains("x"))
                            {
                                if (format.Format.Contains("y"))
                                {
                                    if (format.Format.Contains("z"))
                                    {
                                        format.Format += "s";
                                    }
                                    else
                                    {
                                        format.Format += "z";
                                    }
                                }
                                else
                                {
                                    format.Format += "y";
                                }
                            }
                            else
                            {
                                format.Format += "x";
                            }
                        }
                        else
                        {
                            format.Format += "s";
                        }
                    }
                    break;
                }
            }

            return format;
        }

        /// <summary>
        /// Saves the leaving file's settings into Formats[lastFile] before anything else, so
        /// switching files keeps the user's edits. After that it loads the new file's settings and
        /// preview.
        /// </summary>
        private void listBoxFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lastFile != -1)
            {
                Formats[lastFile] = GetFormatFromSettings();
            }
            if (listBoxFiles.SelectedIndex == -1)
            {
                return;
            }
            string filePath = files[listBoxFiles.SelectedIndex];
            // Emptying Lines before the controls change makes the skip and combo handlers fail
            // their Count > 1 checks. The file is then read only once, by ReadData at the end.
            Lines = new List<string>();
            AsciiFormat settings;
            // A null entry is replaced with a format chosen by path suffix (.XYZ space, .GPF one
            // skipped line) and stored back, so later visits reuse it.
            if (Formats[listBoxFiles.SelectedIndex] != null)
            {
                settings = Formats[listBoxFiles.SelectedIndex];
            }
            else
            {
                settings = new AsciiFormat();
                string ext = filePath.ToUpper();
                if (ext.EndsWith(".XYZ"))
                {
                    settings.Delimiter = " ";
                }
                else if (ext.EndsWith(".GPF"))
                {
                    settings.SkipLines = 1;
                }
                Formats[listBoxFiles.SelectedIndex] = settings;
            }
            string fileExt = Path.GetExtension(filePath);
            buttonSetForExtension.Text = string.Format(Program.Language["AI_0009"], fileExt);

            // Setting these controls fires their change handlers, and those handlers set skipLines
            // and seperator for the ReadData call below.
            numericSkipLines.Value = settings.SkipLines;
            switch (settings.Delimiter)
            {
                case ",":
                    comboSeperator.SelectedIndex = 0;
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    break;
                case " ":
                    comboSeperator.SelectedIndex = 1;
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    break;
                case "\t":
                    comboSeperator.SelectedIndex = 2;
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    break;
                // The combo is already on index 3 here, so TextChanged copies the delimiter into
                // seperator. The entry stays disabled while its text is set, which keeps that
                // handler from parsing, and is then enabled for editing.
                default:
                    comboSeperator.SelectedIndex = 3;
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = settings.Delimiter;
                    entrySeperator.Enabled = true;
                    break;
            }
            lastFile = listBoxFiles.SelectedIndex;
            ReadData();
        }

        /// <summary>
        /// These buttons set the separator and the entry text and reparse; the entry's TextChanged
        /// may parse once more. They leave the combo unchanged, and the combo is what
        /// GetFormatFromSettings saves.
        /// </summary>
        private void buttonSepSpace_Click(object sender, EventArgs e)
        {
            seperator = " ";
            entrySeperator.Text = seperator;
            ParseData();
        }

        private void buttonSepColon_Click(object sender, EventArgs e)
        {
            seperator = ":";
            entrySeperator.Text = seperator;
            ParseData();
        }

        private void buttonSepComma_Click(object sender, EventArgs e)
        {
            seperator = ",";
            entrySeperator.Text = seperator;
            ParseData();
        }

        private void buttonSepTab_Click(object sender, EventArgs e)
        {
            seperator = "\t";
            entrySeperator.Text = seperator;
            ParseData();
        }

        /// <summary>
        /// Typed text becomes the separator only when the combo is on the custom entry. Parsing
        /// runs only while the entry is enabled, which it is not while code fills it in.
        /// </summary>
        private void entrySeperator_TextChanged(object sender, EventArgs e)
        {
            if (comboSeperator.SelectedIndex == 3)
            {
                seperator = entrySeperator.Text;
            }
            if (entrySeperator.Enabled)
            {
                ParseData();
            }
        }

        /// <summary>
        /// Rereads only when the preview already has more than one line, so nothing is read during
        /// a file switch. A file whose preview has 0 or 1 lines is not reread here.
        /// </summary>
        private void numericSkipLines_ValueChanged(object sender, EventArgs e)
        {
            skipLines = (int) numericSkipLines.Value;
            if (Lines.Count > 1)
            {
                ReadData();
            }
        }

        /// <summary>
        /// Shows the role menu at the cursor and records the clicked column for the menu item
        /// handlers.
        /// </summary>
        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                gridContextMenu.Show(dataGridView, dataGridView.PointToClient(Cursor.Position));
                colIndex = e.ColumnIndex;
            }
        }

        /// <summary>
        /// Any number of columns can be ignored, so no other header is reset.
        /// </summary>
        private void ignoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView.Columns[colIndex].HeaderText = ignoreString;
        }

        /// <summary>
        /// Each role may sit on only one column, so any column already marked easting is reset to
        /// ignored first. With easting on column 1, choosing it for column 3 leaves column 1
        /// ignored.
        /// </summary>
        private void xToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == eastingString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }
            dataGridView.Columns[colIndex].HeaderText = eastingString;
        }

        /// <summary>
        /// Same one-column rule as easting, applied to northing.
        /// </summary>
        private void yToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == northingString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }
            dataGridView.Columns[colIndex].HeaderText = northingString;
        }

        /// <summary>
        /// Same one-column rule, applied to level.
        /// </summary>
        private void zToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == levelString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }
            dataGridView.Columns[colIndex].HeaderText = levelString;
        }

        /// <summary>
        /// Same one-column rule, applied to red; the green, blue and intensity handlers below
        /// follow it too.
        /// </summary>
        private void rToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == redString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }
            dataGridView.Columns[colIndex].HeaderText = redString;
        }

        private void gToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == greenString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }
            dataGridView.Columns[colIndex].HeaderText = greenString;
        }

        private void bToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == blueString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }
            dataGridView.Columns[colIndex].HeaderText = blueString;
        }

        private void intensityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == intensityString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }
            dataGridView.Columns[colIndex].HeaderText = intensityString;
        }

        /// <summary>
        /// Maps the combo index to a separator. Index 3 takes the entry text and enables the entry,
        /// while the other indices clear and disable it. Reparses only when the preview has more
        /// than one line.
        /// </summary>
        private void comboSeperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboSeperator.SelectedIndex)
            {
                case 0:
                    seperator = ",";
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    break;
                case 1:
                    seperator = " ";
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    break;
                case 2:
                    seperator = "\t";
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    break;
                case 3:
                    seperator = entrySeperator.Text;
                    entrySeperator.Enabled = true;
                    break;
                default:
                    break;
            }
            if (Lines.Count > 1)
            {
                ParseData();
            }
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Result = AsciiImport.CANCEL;
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The selected file's controls are saved only on a file switch, so they are saved here
        /// first. Any file with a null or empty format then blocks the import with a warning naming
        /// that file, and the dialog stays open.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (listBoxFiles.SelectedIndex >= 0)
            {
                Formats[listBoxFiles.SelectedIndex] = GetFormatFromSettings();
            }
            for (int i = 0; i < Formats.Count; i++)
            {
                AsciiFormat format = Formats[i];
                if (format == null || format.Format == "")
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0066"], listBoxFiles.Items[i].ToString()), Program.Language["MB_0067"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Stores a copy and moves to the next file. That selection change saves the same controls
        /// into this entry again through lastFile. On the last file, the selection stays put.
        /// </summary>
        private void buttonSetFormat_Click(object sender, EventArgs e)
        {
            Formats[listBoxFiles.SelectedIndex] = GetFormatFromSettings().Copy();
            if (listBoxFiles.SelectedIndex < listBoxFiles.Items.Count - 1)
            {
                listBoxFiles.SelectedIndex++;
            }
        }

        /// <summary>
        /// Applies the current settings to every file whose name has the same extension as the
        /// selected file, using case-sensitive string equality. IndexOf returns the first item
        /// equal to the name, which is i unless two files share a name.
        /// </summary>
        private void buttonSetForExtension_Click(object sender, EventArgs e)
        {
            string ext = Path.GetExtension(files[listBoxFiles.SelectedIndex]);
            AsciiFormat currFormat = GetFormatFromSettings();
            for (int i = 0; i < listBoxFiles.Items.Count; i++)
            {
                if (ext == Path.GetExtension(listBoxFiles.Items[i].ToString()))
                {
                    Formats[listBoxFiles.Items.IndexOf(listBoxFiles.Items[i])] = currFormat.Copy();
                }
            }
        }

        /// <summary>
        /// Gives every file its own copy of the current settings.
        /// </summary>
        private void buttonSetAllFormats_Click(object sender, EventArgs e)
        {
            AsciiFormat format = GetFormatFromSettings();
            for (int i = 0; i < Formats.Count; i++)
            {
                Formats[i] = format.Copy();
            }
        }

        /// <summary>
        /// With a null AlignmentPath the offset dialog opens with its own defaults; otherwise it is
        /// pre-filled with the current values. Cancelling leaves the fields unchanged.
        /// </summary>
        private void buttonOffset_Click(object sender, EventArgs e)
        {
            if (AlignmentPath == null)
            {
                using (AsciiOffsetSettings settings = new AsciiOffsetSettings())
                {
                    if (settings.ShowDialog() == DialogResult.OK)
                    {
                        OffsetMode = settings.OffsetMode;
                        OffsetLength = settings.OffsetLength;
                        AlignmentPath = settings.AlignmentPath;
                        StringOffsetX = settings.StringOffsetX;
                        StringOffsetY = settings.StringOffsetY;
                    }
                }
            }
            else
            {
                using (AsciiOffsetSettings settings = new AsciiOffsetSettings(OffsetMode, OffsetLength,
                    AlignmentPath, StringOffsetX, StringOffsetY))
                {
                    if (settings.ShowDialog() == DialogResult.OK)
                    {
                        OffsetMode = settings.OffsetMode;
                        OffsetLength = settings.OffsetLength;
                        AlignmentPath = settings.AlignmentPath;
                        StringOffsetX = settings.StringOffsetX;
                        StringOffsetY = settings.StringOffsetY;
                    }
                }
            }
        }
    }
}
