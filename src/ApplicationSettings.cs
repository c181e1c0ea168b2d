using System;
using System.Drawing;
using System.IO;
using BELMETO.Settings;
using BELRORO.Settings;
using IniParser.Model;
using IniParser.Parser;

namespace BELRORO
{
    /// <summary>
    /// The settings every window shares. Program.Initialize fills them at start from cloudEx.ini
    /// (Window.SettingsPath) and the features file; SaveSettings writes them back.
    /// </summary>
    public static class ApplicationSettings
    {
        /// <summary>
        /// The values WindowSettings.Theme takes: 0 is the light ("Snow") theme, any other value the
        /// dark ("Night") one.
        /// </summary>
        public static class eThemes
        {
            public const int lighttheme = 0;
            public const int darktheme = 1;
        }

        public static WindowSettings Window { get; set; }

        public static PointCloudSettings PointCloud { get; set; }

        public static SectionSettings Section { get; set; }

        public static TunnelSettings Tunnel { get; set; }

        public static FeatureSettings Feature { get; set; }

        public static LineSettings Line { get; set; }

        public static SectionReportSettings Report { get; set; }

        public static PointSettings Point { get; set; }

        public static DTMSettings DTM { get; set; }

        /// <summary>
        /// Reads a flag the way the settings classes write it: only "1" is true. A missing key
        /// gives the default.
        /// </summary>
        public static bool GetBool(KeyDataCollection section, string key, bool defaultValue)
        {
            try
            {
                if (section == null || !section.ContainsKey(key))
                {
                    return defaultValue;
                }
                return section[key] == "1";
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads a colour written by Conversions.RGBToHex (or any HTML colour name). A missing key or
        /// text that is not a colour gives the default.
        /// </summary>
        public static Color GetColor(KeyDataCollection section, string key, Color defaultValue)
        {
            try
            {
                if (section == null || !section.ContainsKey(key) || string.IsNullOrWhiteSpace(section[key]))
                {
                    return defaultValue;
                }
                return ColorTranslator.FromHtml(section[key].Trim());
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Writes every settings section to Window.SettingsPath, under the section name that each
        /// class reads back. Sections of the file that no class writes are kept.
        /// </summary>
        public static void SaveSettings()
        {
            string path = Window.SettingsPath;
            IniData data = ReadSettingsFile(path);

            // The window section takes its size from the main form, so without one the section
            // already in the file stays.
            if (Program.MainForm != null)
            {
                SetSection(data, Window.CreateSectionForFile());
            }
            SetSection(data, PointCloud?.CreateSectionForFile());
            SetSection(data, Section?.CreateSectionForFile());
            SetSection(data, Tunnel?.CreateSectionForFile());
            SetSection(data, Report?.CreateSectionForFile());
            SetSection(data, Line?.CreateSectionForFile());
            SetSection(data, Point?.CreateSectionForFile());
            SetSection(data, DTM?.CreateSectionForFile());
            // FeatureSettings gives null when it has nothing to keep.
            SetSection(data, Feature?.CreateSectionForFile());

            try
            {
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.WriteAllText(path, data.ToString());
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to save settings file: " + e.Message);
            }
        }

        /// <summary>
        /// The settings file as it stands, or empty data when it is missing or can't be parsed.
        /// </summary>
        private static IniData ReadSettingsFile(string path)
        {
            if (!File.Exists(path))
            {
                return new IniData();
            }
            try
            {
                return new IniDataParser().Parse(BELMETO.Models.Helpers.GetSaneIniFile(path));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return new IniData();
            }
        }

        private static void SetSection(IniData data, SectionData section)
        {
            if (section == null)
            {
                return;
            }
            data.Sections.RemoveSection(section.SectionName);
            data.Sections.Add(section);
        }
    }
}
