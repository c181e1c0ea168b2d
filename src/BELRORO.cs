/*
 * ProjectController keeps projects as settings in the "NRG" area of Program.RegistryController.
 * Each project is one value under section "Project", keyed by its name and holding the project's
 * setting string. The active project's name sits alone under section "CurrentProject". Adding
 * creates the folder ProjectPath\Name before writing the setting, and reading rebuilds a Project
 * from its name and that string. Deleting picks a new current project, and importing an .ini fills
 * a Project and adds it the same way. ViewData holds the lines, zones and points of a view, with
 * backup lists that Clear drops.
 */
using BELRORO.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace BELRORO
{
    public class ProjectController
    {
        public BELMETO.Settings.Project CurrentProject { get { return GetCurrentProject(); } }

        /// <summary>
        /// With existingProject false, an existing folder blocks the add. With it true, an existing
        /// folder is reused and only the setting is written. The result is whatever
        /// AddRegistrySetting reports.
        /// </summary>
        public bool AddProject(BELMETO.Settings.Project projectToAdd, bool existingProject = false)
        {
            string projectName = projectToAdd.Name;
            // The folder is built by plain concatenation, so ProjectPath "C:\Work" and Name "Site"
            // give "C:\Work\Site".
            string projectDirectory = projectToAdd.ProjectPath + @"\" + projectToAdd.Name;


            if (Directory.Exists(projectDirectory) && !existingProject)
            {
                BELMETOMessageBox.Show(@"A project with this name already exists in this location. You can register it as an existing project or delete/rename the directory.");
                return false;
            }
            else if (!Directory.Exists(projectDirectory))
            {
                Directory.CreateDirectory(projectDirectory);
            }

            string projectValue = projectToAdd.FormatToSettingString();
            // A bare project carrying only the name supplies the default value passed with the
            // setting.
            string defaultValue = new BELMETO.Settings.Project(projectName).FormatToSettingString();

            if (Program.RegistryController.AddRegistrySetting("NRG", "Project", projectName, projectValue, defaultValue))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        public BELMETO.Settings.Project GetProject(string projectName) 
        {
            BELMETO.Settings.Project currentproject = new BELMETO.Settings.Project(projectName);
            // The bare project's setting string is passed as the default; null is returned only
            // when the value read is blank.
            string projectStrSetting = Program.RegistryController.GetRegistrySetting("NRG", "Project", projectName, currentproject.FormatToSettingString());
            if (String.IsNullOrWhiteSpace(projectStrSetting))
            {
                return null;
            }
            return (new BELMETO.Settings.Project(projectName)).FormatFromSettingString(projectStrSetting);
        }
        public List<BELMETO.Settings.Project> GetAllProjects()
        {
            // The array has two columns per row, so Length / 2 is the row count: three projects
            // give Length 6 and three passes. Each name in column 0 is read again through
            // GetProject. A blank stored value therefore yields a null entry, and a null section
            // gives null rather than an empty list.
            string[,] keysAndValues = Program.RegistryController.GetAllSettingsFromSection("NRG", "Project");
            List<BELMETO.Settings.Project> projectList = new List<BELMETO.Settings.Project>();

            if (keysAndValues == null)
            {
                return null;
            }
            for (int i = 0; i < (keysAndValues.Length / 2); i++)
            {
                projectList.Add(this.GetProject(keysAndValues[i, 0]));
            }
            return projectList;
        }
        public void DeleteProject(string projectName)
        {
            // The active name is read before the setting is removed, since removal changes what
            // GetCurrentProject would find.
            string activeProjectName = GetCurrentProject().Name;
            Program.RegistryController.DeleteRegistrySetting("NRG", "Project", projectName);
            // Deleting another project keeps the current name. Deleting the current one picks the
            // last project left: with A, B, C and B current, deleting B makes C current. With none
            // left, the empty string is stored.
            string projectNameToPassToSetCurrent = projectName == activeProjectName ? "" : activeProjectName;
            var projectList = GetAllProjects();
            if (projectName == activeProjectName && projectList != null && projectList.Count > 0)
            {
                projectNameToPassToSetCurrent = projectList[projectList.Count - 1].Name;
            }
            SetCurrentProject(projectNameToPassToSetCurrent);
        }
        public void DeleteProject(BELMETO.Settings.Project projectToDelete)
        {
            DeleteProject(projectToDelete.Name);
        }


        public bool SetCurrentProject(string projectName = null) 
        {
            // The name is stored under key "CurrentProject", with "Default Project" as the default
            // value.
            if (Program.RegistryController.AddRegistrySetting("NRG", "CurrentProject", "CurrentProject", projectName, "Default Project"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public BELMETO.Settings.Project GetCurrentProject()
        {
            string currentProjectName = Program.RegistryController.GetRegistrySetting("NRG", "CurrentProject", "CurrentProject", "Default Project");
            string projectStringValue = (new BELMETO.Settings.Project(currentProjectName)).FormatToSettingString();
            if (!String.IsNullOrWhiteSpace(currentProjectName))
            {
                // When the stored name is blank, the bare project's string is parsed unchanged
                // instead of a stored one.
                projectStringValue = Program.RegistryController.GetRegistrySetting("NRG", "Project", currentProjectName, projectStringValue);
            }
            if (String.IsNullOrWhiteSpace(projectStringValue))
            {
                return null;
            }
            return new BELMETO.Settings.Project(currentProjectName).FormatFromSettingString(projectStringValue);
        }
        /// <summary>
        /// Updating is adding with existingProject true, so an existing folder is accepted and a
        /// missing one is recreated.
        /// </summary>
        public bool UpdateProjectAttributes(BELMETO.Settings.Project projectToUpdate)
        {
            if (AddProject(projectToUpdate, true))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Registers the project a project .ini describes, as the Project Manager's import does: named
        /// after the folder that holds the file, with the scale factor of [settings] and the extents
        /// of [extents]. Only a file with [extents] is added, and it becomes the current project.
        /// </summary>
        public void ImportProjectIni(string filePath)
        {
            // A blank or missing path returns silently, with no project added.
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                return;
            }

            IniParser.Model.IniData data;
            try
            {
                data = new IniParser.Parser.IniDataParser().Parse(File.ReadAllText(filePath));
            }
            catch (Exception ex)
            {
                // A parse failure is only written to the console; nothing is registered.
                Console.WriteLine("Failed to load settings file: " + ex.Message);
                return;
            }
            // Without [extents], the file is ignored and the current project stays as it was.
            if (!data.Sections.ContainsSection("extents"))
            {
                return;
            }

            // The project is named after the folder holding the file and uses that folder as its
            // path. AddProject then works in a subfolder of the same name:
            // C:\Data\Site\project.ini gives the folder C:\Data\Site\Site.
            string projectDirectory = Directory.GetParent(filePath).FullName;
            BELMETO.Settings.Project project = new BELMETO.Settings.Project(Path.GetFileName(projectDirectory));
            project.ProjectPath = projectDirectory;

            // A value that is missing or does not parse leaves the project's own.
            double value;
            // [settings] is checked before indexing, because it is optional, while [extents] is
            // already known to exist. Invariant culture with thousands separators reads "1,234.5"
            // as 1234.5.
            if (data.Sections.ContainsSection("settings") && double.TryParse(data["settings"]["scale factor"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                project.ScaleFactor = value;
            }
            if (double.TryParse(data["extents"]["minx"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value)) project.ExtentsMinX = value;
            if (double.TryParse(data["extents"]["miny"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value)) project.ExtentsMinY = value;
            if (double.TryParse(data["extents"]["maxx"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value)) project.ExtentsMaxX = value;
            if (double.TryParse(data["extents"]["maxy"], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value)) project.ExtentsMaxY = value;

            // If that subfolder already exists, the add is refused with a message and the current
            // project is not switched.
            if (AddProject(project, false))
            {
                SetCurrentProject(project.Name);
            }
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ViewData
    {
        public List<BELMETO.Models.Line> Lines = new List<BELMETO.Models.Line>();
        public List<BELMETO.Models.ZonePolygon> SelectionZones = new List<BELMETO.Models.ZonePolygon>();
        public List<BELMETO.Models.ZonePolygon> DeselectionZones = new List<BELMETO.Models.ZonePolygon>();
        public List<BELMETO.Models.CodedPoint> Points = new List<BELMETO.Models.CodedPoint>();
        public BELMETO.Models.ShapeControl ShapeControl = new BELMETO.Models.ShapeControl();

        /// <summary>
        /// The backup lists start null and are filled only from outside this class.
        /// </summary>
        public List<BELMETO.Models.Line> backupLines;
        public List<BELMETO.Models.ZonePolygon> backupSelectionZones;
        public List<BELMETO.Models.ZonePolygon> backupDeselectionZones;
        public List<BELMETO.Models.CodedPoint> backupPoints;

        /// <summary>
        /// New list instances replace the old ones rather than emptying them, so any code still
        /// holding the old lists keeps their contents. ShapeControl is left as it is.
        /// </summary>
        public void Clear()
        {
            Lines = new List<BELMETO.Models.Line>();
            SelectionZones = new List<BELMETO.Models.ZonePolygon>();
            DeselectionZones = new List<BELMETO.Models.ZonePolygon>();
            Points = new List<BELMETO.Models.CodedPoint>();
            backupLines = null;
            backupSelectionZones = null;
            backupDeselectionZones = null;
            backupPoints = null;
        }

    }
}
