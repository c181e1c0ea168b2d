/*
 * Holds the application's folder paths and its window and display settings, and resolves them at
 * start-up. The two-argument constructor finds the project folder from command-line arguments or
 * belmeto.ini. It then derives the features and export paths, and the rail gauge, from that
 * project's own ini file. Finally it locates cloudEx.ini and reads its "Window" section, falling
 * back to defaults key by key or all at once. CreateSectionForFile emits the same keys in the form
 * the readers accept. Helpers format numbers to DecimalPlaces, convert bearings by BrgFormat, push
 * theme colours into Properties.Settings.Default and keep a capped recent-files list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IniParser;
using IniParser.Model;
using IniParser.Parser;
using BELMETO;
using BELMETO.Maths;
using BELMETO.Models;
using BELRORO.Controls.Rendering;

namespace BELRORO.Settings
{
    public class WindowSettings
    {
        #region Member Variables

        public string ProjectPath { get; set; }
        public string CloudPath { get; set; }
        public string SupportPath { get; set; }
        public string InstallationPath { get; set; }
        public string ExportPath { get; set; }
        public string FeaturesPath { get; set; }
        public string SettingsPath { get; set; }
        public string BackupPath { get; set; }
        public string LanguageFile { get; set; }
        /// <summary>
        /// Most recent entry first, capped at 20 by AddRecentFile. GetSettingsFromSection and
        /// SetSections neither read nor write it.
        /// </summary>
        public List<string> RecentFiles { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// Taken from "angular input" in belmeto.ini's "Edit Obs" section. The bearing conversions
        /// recognise "Degrees", "Radians" and "Grads", and any other value, including null, leaves
        /// a bearing unchanged.
        /// </summary>
        public string BrgFormat { get; set; }
        public string LastOptionsNode { get; set; }
        public int DecimalPlaces { get; set; }
        public bool SnapToUserData { get; set; }
        public int Theme { get; set; }

        /// <summary>
        /// Starts as an empty string and is carried over by Copy. No other member in this class
        /// reads or sets it.
        /// </summary>
        public string UserDataFile = "";
        #endregion

        #region Constructors and Initializers
        /// <summary>
        /// Applies the defaults only, with every path left null. Copy and DefaultDisplaySettings
        /// build on this constructor.
        /// </summary>
        public WindowSettings()
        {
            //Get A Default Settings File
            GetSettingsFromDefault();
            SetupTheme();
        }

        /// <summary>
        /// Order matters here. The project path is resolved first, from arguments or else
        /// belmeto.ini. The features and export paths come next because they are located from
        /// ProjectPath. The settings file is read last.
        /// </summary>
        public WindowSettings(string[] args, string installationPath)
        {
            // Path.GetDirectoryName drops the last segment, so "C:\App\run.exe" gives "C:\App".
            InstallationPath = Path.GetDirectoryName(installationPath);
            // SupportPath ends with a backslash, so SupportPath + "cloudEx.ini" forms a valid path
            // without another separator.
            SupportPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\BELMETO Surveys" + @"\";

            // belmeto.ini is consulted only when no argument names an existing directory.
            if (!GetPathFromArgs(args))
            {
                GetPathFromIni();
            }
            
            // Needs ProjectPath to be resolved already. Besides FeaturesPath, it sets ExportPath
            // and may set the rail gauge.
            GetFeaturesPath();

            // A cloudEx.ini in the support folder takes precedence over one next to the
            // installation.
            if (File.Exists(SupportPath + "cloudEx.ini"))
            {
                SettingsPath = SupportPath + "cloudEx.ini";
            }
            else if (File.Exists(InstallationPath + "\\cloudEx.ini"))
            {
                SettingsPath = InstallationPath + "\\cloudEx.ini";
            }

            // Neither file was found, so the defaults are loaded and SettingsPath names where the
            // file would go. The File.Exists check below then fails and the defaults are applied
            // once more.
            if (SettingsPath == null)
            {
                GetSettingsFromDefault();
                //Save settings file to a path based on whether SupportPath has been found.
                if (SupportPath != null)
                {
                    SettingsPath = SupportPath + "\\cloudEx.ini";
                }
                else
                {
                    SettingsPath = InstallationPath + "\\cloudEx.ini";
                }
            }

            //Grab a Section Object from the Settings File
            if (File.Exists(SettingsPath))
            {
                // A file without a "Window" section, or one that fails to parse, yields null, and
                // all defaults are used instead.
                var section = GetSectionDataFromFile(SettingsPath);
                if (section != null)
                {
                    GetSettingsFromSection(section);
                }
                else
                {
                    GetSettingsFromDefault();
                }
            }
            else
            {
                GetSettingsFromDefault();
            }

            // The backup folder is created when missing; BackupPath names a file inside it rather
            // than the folder itself.
            string backupPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\BELMETO Surveys";
            if (!Directory.Exists(backupPath))
            {
                Directory.CreateDirectory(backupPath);
            }
            BackupPath = backupPath + "\\CloudExBkp.backup";
            
            //Setup Theme Based on Settings File
            SetupTheme();
        }

        /// <summary>
        /// Returns true when some argument names an existing directory, and the first such argument
        /// becomes ProjectPath. It reads the bearing format from belmeto.ini before looking at the
        /// arguments. Empty args hand the whole job to GetPathFromIni.
        /// </summary>
        private bool GetPathFromArgs(string[] args)
        {
            if (args.Count() <= 0) return GetPathFromIni();
            //First argument is the Project path
            var belmetoIniPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\BELMETO Surveys\" + "belmeto.ini";
            if (!File.Exists(belmetoIniPath))
            {
                BrgFormat = "Degrees";
            }
            else
            {
                IniData belmetoIni = new IniDataParser().Parse(BELMETO.Models.Helpers.GetSaneIniFile(belmetoIniPath));
                // If belmeto.ini exists but has no "Edit Obs" section, BrgFormat keeps its current
                // value here.
                if (belmetoIni.Sections.ContainsSection("Edit Obs"))
                {
                    GetBrgFormat(belmetoIni.Sections["Edit Obs"]);
                }
            }
            // With args {"-x", "C:\Jobs\A12"}, where only the second names an existing folder,
            // ProjectPath becomes "C:\Jobs\A12".
            foreach (string path in args)
            {
                if (Directory.Exists(path))
                {
                    ProjectPath = path;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves ProjectPath from the job last open in belmeto.ini. "when last seen"/"contract"
        /// gives the job number, which is then looked up among the keys of "Jobs". Any missing
        /// section, key, match or directory returns false and leaves ProjectPath unchanged.
        /// </summary>
        private bool GetPathFromIni()
        {
            var belmetoIniPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\BELMETO Surveys\" + "belmeto.ini";
            
            //belmeto.ini must exist
            if (!File.Exists(belmetoIniPath))
            {
                BrgFormat = "Degrees";
                return false;
            }
            try
            {
                IniData belmetoIniData = new IniDataParser().Parse(BELMETO.Models.Helpers.GetSaneIniFile(belmetoIniPath));

                // BrgFormat is settled here whether or not a job path is found later.
                if (belmetoIniData.Sections.ContainsSection("Edit Obs"))
                {
                    GetBrgFormat(belmetoIniData.Sections["Edit Obs"]);
                }
                else
                {
                    BrgFormat = "Degrees";
                }

                //Ensure Required Sections exist
                if (!belmetoIniData.Sections.ContainsSection("when last seen") || !belmetoIniData.Sections.ContainsSection("Jobs")) return false;

                //Ensure the When Last Seen Section contains the contract key
                if (!belmetoIniData.Sections["when last seen"].ContainsKey("contract")) return false;

                //Grab Current Project Job Number
                string jobNumber = belmetoIniData.Sections["when last seen"]["contract"];

                var path = "";

                //Find corresponding Job Number to project path
                foreach (KeyData key in belmetoIniData.Sections["Jobs"])
                {
                    // Matching ignores case and the first match wins, so contract "a12" finds the
                    // key "A12".
                    if (key.KeyName.ToUpper() == jobNumber.ToUpper())
                    {
                        path = key.Value;
                        break;
                    }
                }

                // A matching key with an empty value is treated the same as no match.
                if (path == "")
                {
                    return false;
                }

                //Ensure the path exists

                if (!Directory.Exists(path)) return false;

                //Successfully grabbed the proper path

                ProjectPath = path;

                return true;
            }
            catch (Exception e)
            {
                // Parse or lookup errors are logged to the console and reported as false, which
                // leaves ProjectPath unchanged.
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Looks for a features file in a fixed order. It tries the project ini's "Features File"
        /// first, then Features.ini in the project's "Def Coord" folder, then features.ini in the
        /// support folder. The first file that exists sets FeaturesPath. Any exception is logged
        /// and returns false.
        /// </summary>
        private bool GetFeaturesPath()
        {
            try
            {
                var iniPath = "";

                // Without a project, ExportPath is cleared and only the support folder is tried.
                if (ProjectPath == null)
                {
                    ExportPath = null;
                    if (SupportPath != null)
                    {
                        return GetFeaturesPathFromSupportDir() ? true : false;
                    }
                    return false;
                }
                else
                {
                    // The project ini is named after the folder, so "C:\Jobs\A12" gives
                    // "C:\Jobs\A12\A12.ini".
                    iniPath = ProjectPath + "\\" + Path.GetFileName(ProjectPath) + ".ini";
                }

                if (File.Exists(iniPath))
                {
                    // The export path and rail gauge are read before the features search, so they
                    // are set even when the features file comes from the support folder.
                    IniData data = new IniDataParser().Parse(BELMETO.Models.Helpers.GetSaneIniFile(iniPath));

                    //Get Default Coordinate Path and SET THE EXPORT PATH
                    GetExportPathFromProject(data);

                    //Get Rail Gage
                    GetRailGaugeFromProject(data);

                    //Attempt Default Features Path
                    if (GetFeaturesPathFromProject(data)) return true;

                    //Attempt Alternate Project Default Features Path
                    if (GetFeaturesPathFromProjectModels(data)) return true;

                    //Attempt to get Features from Support Directory
                    if (SupportPath != null)
                    {
                        return GetFeaturesPathFromSupportDir() ? true : false;
                    }

                    return false;
                }

                //IF no ini file is found then we must attempt to get the features from the support directory
                else if (SupportPath != null)
                {
                    return GetFeaturesPathFromSupportDir() ? true : false;
                }

                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }


        /// <summary>
        /// "Def Coord" is relative to ProjectPath. A missing section or key leaves ExportPath
        /// untouched, while a folder that does not exist sets it to null.
        /// </summary>
        private void GetExportPathFromProject(IniData data)
        {
            if (!data.Sections.ContainsSection("settings")) return;
            if (!data.Sections["settings"].ContainsKey("Def Coord")) return;
            var path = ProjectPath + "\\" + data.Sections["settings"]["Def Coord"];
            if (Directory.Exists(path))
            {
                ExportPath = path;
            }
            else
            {
                ExportPath = null;
            }
        }

        private void GetRailGaugeFromProject(IniData data)
        {
            if (!data.Sections.ContainsSection("rail"))
                return;
            if (!data.Sections["rail"].ContainsKey("gauge"))
                return;
            try
            {
                var gag = Convert.ToDouble(data.Sections["rail"]["gauge"]);
                ApplicationSettings.Tunnel.Gauge = gag;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The "Features File" value is used as written, so a relative path is resolved against the
        /// process's current directory by File.Exists.
        /// </summary>
        private bool GetFeaturesPathFromProject(IniData data)
        {
            if (!data.Sections.ContainsSection("settings")) return false;
            if (!data.Sections["settings"].ContainsKey("Features File")) return false;
            var tempStr = data.Sections["settings"]["Features File"];
            if (File.Exists(tempStr))
            {
                FeaturesPath = tempStr;
                return true;
            }
            return false;
        }

        /// <summary>
        /// With "Def Coord" set to "Models", the file checked is
        /// "&lt;ProjectPath&gt;\Models\Features.ini".
        /// </summary>
        private bool GetFeaturesPathFromProjectModels(IniData data)
        {
            if (!data.Sections.ContainsSection("settings")) return false;
            if (!data.Sections["settings"].ContainsKey("Def Coord")) return false;
            var tempStr = ProjectPath + "\\" + data.Sections["settings"]["Def Coord"];
            if (Directory.Exists(tempStr))
            {
                var pathStr = tempStr + "\\Features.ini";
                if (File.Exists(pathStr))
                {
                    FeaturesPath = pathStr;
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// The last fallback. It returns false, leaving FeaturesPath null, when the support folder
        /// has no features.ini.
        /// </summary>
        private bool GetFeaturesPathFromSupportDir()
        {
            string path = SupportPath + (@"\") + "features.ini";
            if (File.Exists(path))
            {
                FeaturesPath = path;
                return true;
            }
            return false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds a "Window" section from the same keys that GetSettingsFromSection reads, so a
        /// file written from it reads back through the constructor.
        /// </summary>
        public SectionData CreateSectionForFile()
        {
            SectionData section = new SectionData("Window");
            KeyDataCollection keyDataCollection = new KeyDataCollection();
            SetSections(ref keyDataCollection);
            section.Keys = keyDataCollection;
            return section;
        }

        /// <summary>
        /// Parses the raw file text and returns the "Window" keys. It returns null when that
        /// section is absent or an exception is logged.
        /// </summary>
        private KeyDataCollection GetSectionDataFromFile(string filepath)
        {
            try
            {
                IniData data = new IniParser.Parser.IniDataParser().Parse(File.ReadAllText(filepath));
                if (data.Sections.ContainsSection("Window"))
                {
                    return data.Sections["Window"];
                }
                return null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Each reader falls back to its own default on its own, so one bad key does not reset the
        /// others.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section)
        {
            GetWidth(section);
            GetHeight(section);
            GetLastOptionsNode(section);
            GetDecimalPlaces(section);
            GetSnapToUserData(section);
            GetTheme(section);
            GetLanguageFile(section);
        }

        private void SetSections(ref KeyDataCollection section)
        {
            // Width and Height are taken from the main form's current client size, not from the
            // Width and Height properties.
            section.AddKey("Width", Program.MainForm.ClientSize.Width.ToString());
            section.AddKey("Height", Program.MainForm.ClientSize.Height.ToString());
            // Leaving the key out when it is null makes GetLastOptionsNode read it back as null.
            if (LastOptionsNode != null)
            {
                section.AddKey("LastOptionsNode", LastOptionsNode);
            }
            section.AddKey("DecimalPlaces", DecimalPlaces.ToString());
            // Stored as "1" or "0", matching GetSnapToUserData, which treats only "1" as true.
            section.AddKey("SnapToUserData", SnapToUserData ? "1" : "0");
            section.AddKey("Theme", Theme.ToString());
            section.AddKey("LanguageFile", LanguageFile);
        }

        /// <summary>
        /// Resets the display values only; the paths and BrgFormat are left as they are.
        /// </summary>
        private void GetSettingsFromDefault()
        {
            RecentFiles = new List<string>();
            Width = Screen.PrimaryScreen.Bounds.Width;
            Height = Screen.PrimaryScreen.Bounds.Height;
            LastOptionsNode = null;
            DecimalPlaces = 2;
            SnapToUserData = false;
            Theme = 1;
            LanguageFile = "Default";
        }

        /// <summary>
        /// The parameterless constructor runs first, applying the defaults and calling SetupTheme
        /// with Theme 1, which writes the global colours. The initializer then overwrites the
        /// values. RecentFiles is not listed, so the copy keeps the empty list from the defaults.
        /// </summary>
        public WindowSettings Copy()
        {
            return new WindowSettings()
            {
                ProjectPath = this.ProjectPath,
                CloudPath = this.CloudPath,
                SupportPath = this.SupportPath,
                InstallationPath = this.InstallationPath,
                ExportPath = this.ExportPath,
                FeaturesPath = this.FeaturesPath,
                SettingsPath = this.SettingsPath,
                BackupPath = this.BackupPath,
                LanguageFile = this.LanguageFile,
                Width = this.Width,
                Height = this.Height,
                BrgFormat = this.BrgFormat,
                LastOptionsNode = this.LastOptionsNode,
                DecimalPlaces = this.DecimalPlaces,
                SnapToUserData = this.SnapToUserData,
                Theme = this.Theme,
                UserDataFile = this.UserDataFile
            };
        }

        private void GetRecentFiles(KeyDataCollection section)
        {
        }

        /// <summary>
        /// A missing, unparsable or non-positive value falls back to the primary screen width; for
        /// example "0" and "abc" both give the screen width.
        /// </summary>
        private void GetWidth(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Width"))
                {
                    Width = Convert.ToInt32(section["Width"]);
                }
                else
                {
                    Width = Screen.PrimaryScreen.Bounds.Width;
                }

                if (Width <= 0)
                {
                    Width = Screen.PrimaryScreen.Bounds.Width;
                }

            }
            catch
            {
                Width = Screen.PrimaryScreen.Bounds.Width;
            }
        }

        /// <summary>
        /// Follows the same rules as GetWidth, using the primary screen height.
        /// </summary>
        private void GetHeight(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Height"))
                {
                    Height = Convert.ToInt32(section["Height"]);
                }
                else
                {
                    Height = Screen.PrimaryScreen.Bounds.Height;
                }

                if (Height <= 0) Height = Screen.PrimaryScreen.Bounds.Height;
            }
            catch
            {
                Height = Screen.PrimaryScreen.Bounds.Height;
            }
        }

        /// <summary>
        /// The value is taken verbatim, for example "Grads", and a missing key gives "Degrees".
        /// </summary>
        private void GetBrgFormat(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("angular input"))
                {
                    BrgFormat = section["angular input"];
                }
                else
                {
                    BrgFormat = "Degrees";
                }
            }
            catch
            {
                BrgFormat = "Degrees";
            }
        }


        private void GetLastOptionsNode(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("LastOptionsNode"))
                {
                    LastOptionsNode = section["LastOptionsNode"];
                }
                else
                {
                    LastOptionsNode = null;
                }

            }
            catch
            {
                LastOptionsNode = null;
            }
        }

        /// <summary>
        /// "3" gives 3, while a missing key or unparsable text such as "x" gives 2. No range is
        /// enforced.
        /// </summary>
        private void GetDecimalPlaces(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("DecimalPlaces"))
                {
                    DecimalPlaces = Convert.ToInt32(section["DecimalPlaces"]);
                }
                else
                {
                    DecimalPlaces = 2;
                }
            }
            catch
            {
                DecimalPlaces = 2;
            }

        }

        /// <summary>
        /// Only the exact text "1" is true, so "true" or "yes" read as false.
        /// </summary>
        private void GetSnapToUserData(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SnapToUserData"))
                {
                    SnapToUserData = section["SnapToUserData"] == "1";
                }
                else
                {
                    SnapToUserData = false;
                }
            }
            catch
            {
                SnapToUserData = false;
            }
        }

        private void GetTheme(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Theme"))
                {
                    Theme = 1;
                }
                else
                {
                    Theme = 1;
                }
            }
            catch
            {
                Theme = 1;
            }
        }

        /// <summary>
        /// A missing key gives "Default", the same value GetSettingsFromDefault uses.
        /// </summary>
        private void GetLanguageFile(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("LanguageFile"))
                {
                    LanguageFile = section["LanguageFile"];
                }
                else
                {
                    LanguageFile = "Default";
                }
            }
            catch
            {
                LanguageFile = "Default";
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Builds a fixed-point format with DecimalPlaces zeros after the point. With 3 the format
        /// is "0.000", and 2.71828 becomes "2.718".
        /// </summary>
        public string GetDecimalString(double value)
        {
            var fstr = "0.";
            for (int i = 0; i < DecimalPlaces; i++)
            {
                fstr += "0";
            }

            return value.ToString(fstr);
        }

        /// <summary>
        /// The light theme gives a light grey, and every other Theme value gives a dark grey.
        /// </summary>
        public System.Drawing.Color GetBackgroundColor()
        {
            if (Theme == ApplicationSettings.eThemes.lighttheme)
            {
                return System.Drawing.Color.FromArgb(191, 191, 191);
            }
            else
            {
                return System.Drawing.Color.FromArgb(76, 76, 76);
            }
        }

        /// <summary>
        /// Writes to Properties.Settings.Default, so the change reaches every user of those
        /// settings. Both constructors call it last, after Theme is final.
        /// </summary>
        public void SetupTheme()
        {
            if (Theme == ApplicationSettings.eThemes.lighttheme)//Snow
            {
                Properties.Settings.Default.BackgroundColor = System.Drawing.Color.FromArgb(255, 255, 255);
                Properties.Settings.Default.TextColor = System.Drawing.Color.Black;
                Properties.Settings.Default.LineColor = System.Drawing.Color.FromArgb(223, 223, 223);
            }
            else//Night
            {
                Properties.Settings.Default.BackgroundColor = ObjectColors.formColourMain;
                Properties.Settings.Default.TextColor = ObjectColors.textColour;
                Properties.Settings.Default.LineColor = ObjectColors.formLineColour;
            }
        }

        /// <summary>
        /// Converts a bearing in BrgFormat units to radians. Degrees go through Trig.DegToRad and
        /// grads through Trig.GradToRad, while "Radians" and any unrecognised or null format return
        /// the input unchanged.
        /// </summary>
        public double GetBrgInRadians(double startBrg)
        {
            switch (BrgFormat)
            {
                case "Degrees":
                    return Trig.DegToRad(startBrg);
                case "Radians":
                    return startBrg;
                case "Grads":
                    return Trig.GradToRad(startBrg);
                default:
                    return startBrg;

            }
        }

        /// <summary>
        /// The reverse of GetBrgInRadians, with the same pass-through for "Radians" and for
        /// unrecognised formats.
        /// </summary>
        public double GetBrgFromRadians(double startBrg)
        {
            switch (BrgFormat)
            {
                case "Degrees":
                    return Trig.RadToDeg(startBrg);
                case "Radians":
                    return startBrg;
                case "Grads":
                    return Trig.RadToGrad(startBrg);
                default:
                    return startBrg;

            }
        }

        /// <summary>
        /// Returns a copy that keeps the paths, size and BrgFormat but resets the display options
        /// to the same values GetSettingsFromDefault uses. The current instance is not changed.
        /// </summary>
        public WindowSettings DefaultDisplaySettings()
        {
            var temp = Copy();
            temp.LastOptionsNode = null;
            temp.DecimalPlaces = 2;
            temp.SnapToUserData = false;
            temp.Theme = 1;
            temp.LanguageFile = "Default";
            return temp;
        }

        /// <summary>
        /// Works on ApplicationSettings.Window.RecentFiles and ignores files that do not exist. An
        /// existing entry is moved to the front instead of being duplicated. With 20 entries, index
        /// 19 is removed, leaving 19, and the insert brings the count back to 20.
        /// </summary>
        public void AddRecentFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                if (ApplicationSettings.Window.RecentFiles.Contains(filePath))
                {
                    ApplicationSettings.Window.RecentFiles.RemoveAt(ApplicationSettings.Window.RecentFiles.IndexOf(filePath));
                }
                while( ApplicationSettings.Window.RecentFiles.Count >= 20)
                {
                    ApplicationSettings.Window.RecentFiles.RemoveAt(19);
                }
                ApplicationSettings.Window.RecentFiles.Insert(0, filePath);
            }
        }
        #endregion
    }
}
