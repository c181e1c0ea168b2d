/*
 * Holds the options for drawing a line (polyline flag, start-new flag, point display, color and
 * size) and moves them to and from the "Line" section of INI data through IniParser. The
 * constructors take a file path or an already parsed key collection. A missing section, a null
 * collection or a failed parse gives the defaults. Each key is read by its own getter with its own
 * fallback, so one bad value leaves the others intact. CreateSectionForFile writes the same keys
 * back, and Copy and DefaultDisplaySettings return separate instances.
 */
using System;
using System.Drawing;
using IniParser;
using IniParser.Model;
using IniParser.Parser;

namespace BELRORO.Settings {
    public class LineSettings {
        public bool IsPoly { get; set; }
        public bool StartNew { get; set; }
        public bool ShowPoints { get; set; }
        public bool UseLineColor { get; set; }
        public Color PointColor { get; set; }
        public int PointSize { get; set; }

        public LineSettings() { GetSettingsFromDefault(); }
        /// <summary>
        /// If the file has no "Line" section or reading it throws, every property takes its
        /// default.
        /// </summary>
        public LineSettings(string filepath) {
            KeyDataCollection section = GetSectionDataFromFile(filepath);
            if(section != null) GetSettingsFromSection(section);
            else GetSettingsFromDefault();
        }
        public LineSettings(KeyDataCollection section) {
            if(section != null) GetSettingsFromSection(section);
            else GetSettingsFromDefault();
        }

        /// <summary>
        /// The section is titled "Line", the same name GetSectionDataFromFile looks for, so a
        /// written section reads back.
        /// </summary>
        public SectionData CreateSectionForFile() {
            SectionData sec = new SectionData("Line");
            KeyDataCollection section = new KeyDataCollection();
            SetSections(ref section);
            sec.Keys = section;
            return sec;
        }

        /// <summary>
        /// Returns null instead of throwing when the section is absent or parsing fails, which
        /// sends the constructor to the defaults. The exception message only goes to the console.
        /// </summary>
        private KeyDataCollection GetSectionDataFromFile(string filepath) {
            try {
                IniData data = new IniDataParser().Parse(BELMETO.Models.Helpers.GetSaneIniFile(filepath));
                if(data.Sections.ContainsSection("Line"))
                    return data.Sections["Line"];
                else return null;
            } catch(Exception e) {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Each getter catches its own errors, so a malformed PointSize resets only PointSize to 2
        /// while the other keys still load.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section) {
            GetIsPoly(section);
            GetStartNew(section);
            GetDisplayPoints(section);
            GetUseLineColor(section);
            GetPointColor(section);
            GetPointSize(section);
        }
        /// <summary>
        /// These key names must match the getters. ShowPoints is stored under "DisplayPoints".
        /// Booleans are written as "1" or "0".
        /// </summary>
        private void SetSections(ref KeyDataCollection section) {
            section.AddKey("IsPoly", IsPoly ? "1" : "0");
            section.AddKey("StartNew", StartNew ? "1" : "0");
            section.AddKey("DisplayPoints", ShowPoints ? "1" : "0");
            section.AddKey("UseLineColor", UseLineColor ? "1" : "0");
            section.AddKey("PointColor", BELMETO.Services.Conversions.RGBToHex(PointColor));
            section.AddKey("PointSize", PointSize.ToString());
        }

        /// <summary>
        /// The same values are repeated as fallbacks in each getter and in DefaultDisplaySettings,
        /// so changing a default means changing all of them.
        /// </summary>
        private void GetSettingsFromDefault() {
            IsPoly = false;
            StartNew = false;
            ShowPoints = false;
            UseLineColor = true;
            PointColor = Color.Black;
            PointSize = 2;
        }

        private void GetIsPoly(KeyDataCollection section) {
            try {
                // Only the exact string "1" counts as true, so "true" or "yes" reads as false.
                if(section.ContainsKey("IsPoly"))
                    IsPoly = section["IsPoly"] == "1";
                else IsPoly = false;
            } catch { IsPoly = false; }
        }
        private void GetStartNew(KeyDataCollection section) {
            try {
                if(section.ContainsKey("StartNew"))
                    StartNew = section["StartNew"] == "1";
                else StartNew = false;
            } catch { StartNew = false; }
        }
        private void GetDisplayPoints(KeyDataCollection section) {
            try {
                if(section.ContainsKey("DisplayPoints"))
                    ShowPoints = section["DisplayPoints"] == "1";
                else ShowPoints = false;
            } catch { ShowPoints = false; }
        }
        private void GetUseLineColor(KeyDataCollection section) {
            try {
                // Unlike the other flags, a missing key gives true here. Any present value other
                // than "1", such as "0", gives false.
                if(section.ContainsKey("UseLineColor"))
                    UseLineColor = section["UseLineColor"] == "1";
                else UseLineColor = true;
            } catch { UseLineColor = true; }
        }
        private void GetPointColor(KeyDataCollection section) {
            try {
                // FromHtml accepts forms like "#FF0000" or a named color like "Red". Text it
                // cannot parse throws and falls back to black.
                if(section.ContainsKey("PointColor"))
                    PointColor = ColorTranslator.FromHtml(section["PointColor"]);
                else PointColor = Color.Black;
            } catch { PointColor = Color.Black; }
        }
        private void GetPointSize(KeyDataCollection section) {
            try {
                // Convert.ToInt32 throws on "2.5" or an out-of-range number, which gives 2. There
                // is no range check, so "-5" loads as -5.
                if(section.ContainsKey("PointSize"))
                    PointSize = Convert.ToInt32(section["PointSize"]);
                else PointSize = 2;
            } catch { PointSize = 2; }
        }

        /// <summary>
        /// Starts from the defaults through the parameterless constructor, then overwrites all six
        /// properties.
        /// </summary>
        public LineSettings Copy() {
            return new LineSettings() {
                IsPoly = this.IsPoly,
                StartNew = this.StartNew,
                ShowPoints = this.ShowPoints,
                UseLineColor = this.UseLineColor,
                PointColor = this.PointColor,
                PointSize = this.PointSize
            };
        }

        /// <summary>
        /// Keeps this instance's IsPoly and StartNew and resets only the four display properties on
        /// the copy. This instance itself is unchanged.
        /// </summary>
        public LineSettings DefaultDisplaySettings() {
            LineSettings s = Copy();
            s.ShowPoints = false;
            s.UseLineColor = true;
            s.PointColor = Color.Black;
            s.PointSize = 2;
            return s;
        }
    }
}
