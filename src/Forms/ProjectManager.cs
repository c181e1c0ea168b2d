/*
 * Lists the projects held by Program.ProjectController in a spreadsheet grid and lets the user
 * create, register, import, edit, delete and select them. Most handlers work through three
 * methods: PopulateProjectGrid rebuilds the grid's first sheet from the controller,
 * SetCurrentProject sends a name (or the grid's active row) to the controller and the label, and
 * GetCurrentProject reads the controller back to refresh the label. Column 0 of the grid holds the
 * project name, and that text is the only link between a row and its project for deletes, edits
 * and selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using System.Globalization;

using FarPoint.Win.Spread;
using IniParser.Parser;
using IniParser.Model;
using BELMETO;
using BELMETO.Settings;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace BELRORO.Forms
{
    public partial class ProjectManager : Form
    {
        #region Constructors
        public ProjectManager()
        {
            // The designer code creates the controls and wires their events; data is first loaded
            // in the Load handler, not here.
            InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to populate the project grid view with all the projects.
        /// </summary>
        public void PopulateProjectGrid()
        {
            // If the controller returns null, the grid is simply left empty.
            List<Project> projects = Program.ProjectController.GetAllProjects();
            SheetView sheet = projectsGrid.Sheets[0];
            // Rows are cleared before the null check, so old rows never survive a refresh, even
            // when no list comes back.
            sheet.RowCount = 0;
            if (projects == null)
                return;

            // Column layout: 0 name, 1 path, 2 created, 3 modified; the dates go in through
            // SetValue, so the cells hold the raw values and not preformatted text.
            sheet.RowCount = projects.Count;

            for (int r = 0; r < projects.Count; r++)
            {
                sheet.SetText(r, 0, projects[r].Name);
                sheet.SetText(r, 1, projects[r].ProjectPath);
                sheet.SetValue(r, 2, projects[r].Created);
                sheet.SetValue(r, 3, projects[r].Modified);
            }
        }

        /// <summary>
        /// Deletes the selected project.
        /// </summary>
        public void DeleteSelectedProject()
        {
            SheetView sheet = projectsGrid.Sheets[0];
            // A negative ActiveRowIndex means there is no active row, so nothing is deleted.
            if (sheet.ActiveRowIndex < 0) //Check to see if there was a project selected
                return;

            // The controller is told first, by name text, and then the one grid row is removed so
            // the grid matches without a full reload.
            Program.ProjectController.DeleteProject(sheet.GetText(sheet.ActiveRowIndex, 0));
            sheet.RemoveRows(sheet.ActiveRowIndex, 1);
        }

        /// <summary>
        /// Makes the selected project the current project.
        /// </summary>
        /// <param name="projectName">Optional: The name of the project to make active. If null, the selected project in the grid will be used.</param>
        public void SetCurrentProject(string projectName = null)
        {
            SheetView sheet = projectsGrid.Sheets[0];
            // An explicit name takes priority; otherwise the active row's name is used. If there
            // is neither, the null or empty name is still passed to the controller and the label
            // shows nothing after the prefix.
            if (string.IsNullOrEmpty(projectName) && sheet.ActiveRowIndex >= 0) //Check to see if there was a project selected
            {
                projectName = sheet.GetText(sheet.ActiveRowIndex, 0);
            }
            Program.ProjectController.SetCurrentProject(projectName);
            currentProjectLabel.Text = "Current Project: " + projectName;
        }

        /// <summary>
        /// Finds the current project's row in the grid and makes it the active row.
        /// </summary>
        public void SearchGrid()
        {
            SheetView sheet = projectsGrid.Sheets[0];
            // The null-conditional keeps this from throwing when the controller has no current
            // project.
            string currentName = Program.ProjectController.CurrentProject?.Name;
            for (int r = 0; r < sheet.RowCount; r++)
            {
                // The search returns at the first match, so if two rows share a name, the upper
                // one becomes active.
                if (sheet.GetText(r, 0) == currentName)
                {
                    sheet.ActiveRowIndex = r;
                    return;
                }
            }
        }

        /// <summary>
        /// Gets the current project from the main controller.
        /// </summary>
        public void GetCurrentProject()
        {
            Project current = Program.ProjectController.GetCurrentProject();
            // The label is built from what the controller reports, so calling this after
            // SetCurrentProject shows the project the controller actually holds.
            this.currentProjectLabel.Text = "Current Project: " + current.Name;
        }

        /// <summary>
        /// Imports a single project from a .ini file.
        /// </summary>
        /// <param name="filePath">Optional: The file path of the file selected. If null, a file menu will be opened.</param>
        public void ImportIniProject(string filePath = null)
        {
            IniData data;
            string projectDirectory = "";
            string projectName = "";

            // With no path given, a file dialog is shown; cancelling it returns before anything is
            // read or changed.
            if (filePath == null)
            {
                OpenFileDialog open = new OpenFileDialog();
                open.Multiselect = false;
                open.Title = "Select File(s) to Import Project From";
                open.Filter = "(*.ini;) | *.ini; ";

                if (open.ShowDialog() == DialogResult.OK)
                {
                    filePath = open.FileName;
                }
                else
                {
                    return;
                }
            }

            // A caller-supplied path that is blank or points to no file is ignored silently.
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
                return;

            data = new IniData();

            // A parse failure is written to the console and the import stops, so no project is
            // added.
            try
            {
                var parser = new IniDataParser();
                data = parser.Parse(File.ReadAllText(filePath));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to load settings file: " + ex.Message);
                return;
            }

            if (!string.IsNullOrEmpty(filePath))
            {
                // The project name is the name of the folder that holds the .ini, e.g.
                // C:\Work\Bridge\settings.ini gives directory C:\Work\Bridge and name Bridge.
                projectDirectory = Directory.GetParent(filePath).FullName;
                projectName = projectDirectory.Split(Path.DirectorySeparatorChar).Last();
            }
            Project project = new Project(projectName);
            // The parent directory is computed again here, and the result is both stored on the
            // project and written back into projectDirectory.
            project.ProjectPath = projectDirectory = Directory.GetParent(filePath).FullName;

            if (data.Sections.ContainsSection("settings"))
            {
                if (data.Sections["settings"].ContainsKey("scale factor"))
                {
                    double value = 1;
                    // Values that fail to parse leave the Project's own default untouched. Parsing
                    // uses the invariant number format.
                    if (double.TryParse(data.Sections["settings"]["scale factor"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                    {
                        project.ScaleFactor = value;
                    }
                }
            }

            if (data.Sections.ContainsSection("extents"))
            {
                if (data.Sections["extents"].ContainsKey("minx"))
                {
                    double value = 0;
                    // Each extent is parsed the same way, e.g. "1,250.5" becomes 1250.5 under
                    // AllowThousands with the invariant culture, while a key that is missing or
                    // fails to parse leaves that extent at the Project's own value.
                    if (double.TryParse(data.Sections["extents"]["minx"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                    {
                        project.ExtentsMinX = value;
                    }
                }
                if (data.Sections["extents"].ContainsKey("miny"))
                {
                    double value = 0;
                    if (double.TryParse(data.Sections["extents"]["miny"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                    {
                        project.ExtentsMinY = value;
                    }
                }
                if (data.Sections["extents"].ContainsKey("maxx"))
                {
                    double value = 0;
                    if (double.TryParse(data.Sections["extents"]["maxx"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                    {
                        project.ExtentsMaxX = value;
                    }
                }
                if (data.Sections["extents"].ContainsKey("maxy"))
                {
                    double value = 0;
                    if (double.TryParse(data.Sections["extents"]["maxy"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                    {
                        project.ExtentsMaxY = value;
                    }
                }

                // Adding, refreshing and selecting happen only inside the extents block, so a file
                // that has only a settings section is parsed but no project gets registered.
                Program.ProjectController.AddProject(project, false);
                this.PopulateProjectGrid();
                // The grid is rebuilt before the project is made current, so it already contains
                // the new row.
                this.SetCurrentProject(projectName);
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the AddProject button's Click event.
        /// </summary>
        private void AddProjectButton_Click(object sender, EventArgs e)
        {
            // A null argument opens the create dialog without a preset folder; on OK the grid is
            // reloaded and the new project's name is made current.
            using (AddNewProject createNew = new AddNewProject(null))
            {
                if (createNew.ShowDialog() == DialogResult.OK)
                {
                    this.PopulateProjectGrid();
                    this.SetCurrentProject(createNew.ProjectName);
                }
            }
        }

        /// <summary>
        /// Handles the ProjectManager's Load event/
        /// </summary>
        private void ProjectManager_Load(object sender, EventArgs e)
        {
            // The label is set before the grid is filled, then the loop below moves the active row
            // to the current project.
            this.GetCurrentProject();
            this.PopulateProjectGrid();

            SheetView sheet = this.projectsGrid.Sheets[0];

            // The loop does not stop at a match, so with duplicate names the last matching row
            // ends up active; rows with a blank name are skipped.
            foreach (Row r in projectsGrid.Sheets[0].Rows) //Select the current project
            {
                var value = sheet.GetText(r.Index, 0);
                if (string.IsNullOrWhiteSpace(value))
                    continue;

                if (Program.ProjectController.CurrentProject.Name == value)
                {
                    sheet.ActiveRowIndex = r.Index;
                }
            }
        }

        /// <summary>
        /// Handles the MakeCurrentButton's Click event.
        /// </summary>
        private void MakeCurrentButton_Click(object sender, EventArgs e)
        {
            // Sends the active row's project to the controller, then reads it back for the label.
            this.SetCurrentProject();
            this.GetCurrentProject();
        }

        /// <summary>
        /// Handles the EditProject button's Click event.
        /// </summary>
        private void EditProjectButton_Click(object sender, EventArgs e)
        {
            SheetView sheet = this.projectsGrid.Sheets[0];
            // The name is read from the active row before the default-project check, and the
            // editor is built with it.
            var projectName = sheet.GetText(sheet.ActiveRowIndex, 0);

            using (EditProject editProject = new EditProject(projectName))
            {
                // The exact name "Default Project" blocks editing; the early return still disposes
                // the unshown editor through the using block.
                if (projectName == "Default Project")
                {
                    BELMETOMessageBox.Show("You cannot edit the values of the default project." + Environment.NewLine + "Create a new project to access its properties.");
                    return;
                }
                if (editProject.ShowDialog() == DialogResult.OK)
                {
                    this.PopulateProjectGrid();
                }
            }
        }

        /// <summary>
        /// Handles the DeleteProject button's Click event.
        /// </summary>
        private void DeleteProjectButton_Click(object sender, EventArgs e)
        {
            // Order matters: after the row is removed, SetCurrentProject takes whichever row is
            // now active, the label is refreshed from the controller, and the grid is then rebuilt
            // from the controller's list.
            this.DeleteSelectedProject();
            this.SetCurrentProject();
            this.GetCurrentProject();
            this.PopulateProjectGrid();
        }

        /// <summary>
        /// Handles the LoadProjects button's Click event.
        /// </summary>
        private void LoadProjectsButton_Click(object sender, EventArgs e)
        {
            this.PopulateProjectGrid();
        }

        /// <summary>
        /// Handles the projectsGrid's SelectionChanged event.
        /// </summary>
        private void projectsGrid_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
        {
            // Every selection change makes the selected project current right away, so browsing
            // rows switches the current project.
            this.SetCurrentProject();
            this.GetCurrentProject();
        }

        /// <summary>
        /// Handles the OK button's Click event.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handles the importIni button's Click event.
        /// </summary>
        private void ImportiniButton_Click(object sender, EventArgs e)
        {
            this.ImportIniProject();
        }

        /// <summary>
        /// Handles the search button's Click event.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            this.SearchGrid();
        }

        /// <summary>
        /// Handles the registerProject button's Click event.
        /// </summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            // A folder picker opens at the Desktop; only a confirmed, non-blank folder is handed
            // to the create dialog as the project location.
            using (CommonOpenFileDialog folderDialog = new CommonOpenFileDialog())
            {
                folderDialog.IsFolderPicker = true;
                folderDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                CommonFileDialogResult result = folderDialog.ShowDialog();
                if (result == CommonFileDialogResult.Ok && !string.IsNullOrWhiteSpace(folderDialog.FileName))
                {
                    using (AddNewProject createNew = new AddNewProject(folderDialog.FileName))
                    {
                        if (createNew.ShowDialog() == DialogResult.OK)
                        {
                            this.PopulateProjectGrid();
                            this.SetCurrentProject(createNew.ProjectName);
                        }
                    }
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Removes two registry sections under "NRG", then takes the current project from the
            // active row and rebuilds the grid so the form shows the reset state.
            Program.RegistryController.DeleteRegistrySection("NRG", "Project");
            Program.RegistryController.DeleteRegistrySection("NRG", "CurrentProject");
            this.SetCurrentProject();
            this.GetCurrentProject();
            this.PopulateProjectGrid();
        }
        #endregion
    }
}
