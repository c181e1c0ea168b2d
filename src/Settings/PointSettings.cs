/*
 * Holds three point-display settings (whether to use the feature color, a point color and a point
 * size) and converts them to and from a "Point" INI section. Each constructor fills the properties
 * from a file path, from an already parsed section, or from built-in defaults. A null or missing
 * section falls back to the defaults for all three values. When a section is present, each key is
 * read on its own, so a missing or unparseable key resets only its own property.
 * CreateSectionForFile writes the current values back in the same text format the readers accept.
 */
using System;
using IniParser.Model;
using IniParser;
using IniParser.Parser;
using System.Drawing;
using BELMETO.Services;
using BELMETO.Models;

namespace BELRORO.Settings
{
    public class PointSettings
    {
        #region Properties
        public bool UseFeatureColor { get; set; }
        public Color PointColor { get; set; }
        public int PointSize { get; set; }
        #endregion

        #region Constructor
        public PointSettings()
        {
            GetSettingsFromDefault();
        }

        public PointSettings(string filepath)
        {
            // Null here means either that the file could not be parsed or that it has no "Point"
            // section; both cases lead to defaults.
            KeyDataCollection section = this.GetSectionDataFromFile(filepath);
            if (section != null)
            {
                GetSettingsFromSection(section);
            }
            else
            {
                GetSettingsFromDefault();
            }
        }

        public PointSettings(KeyDataCollection section)
        {
            if (section != null)
            {
                this.GetSettingsFromSection(section);
            }
            else
            {
                this.GetSettingsFromDefault();
            }
        }
        #endregion
        #region Methods
        public SectionData CreateSectionForFile()
        {
            SectionData sectionData = new SectionData("Point");
            KeyDataCollection section = new KeyDataCollection();
            this.SetSections(ref section);
            sectionData.Keys = section;
            return sectionData;
        }
        #endregion
        #region Helper Methods
        private KeyDataCollection GetSectionDataFromFile(string filepath)
        {
            try
            {
                IniDataParser parser = new IniDataParser();
                // The path is passed through Helpers.GetSaneIniFile and the result goes to the
                // parser. Any exception is printed to the console and turned into null, so the
                // caller never sees it.
                IniData iniData = parser.Parse(BELMETO.Models.Helpers.GetSaneIniFile(filepath));
                if (iniData.Sections.ContainsSection("Point"))
                {
                    return iniData.Sections["Point"];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        private void GetSettingsFromSection(KeyDataCollection section)
        {
            this.GetUseFeatureColor(section);
            this.GetPointColor(section);
            this.GetPointSize(section);
        }

        private void SetSections(ref KeyDataCollection section)
        {
            // The boolean is stored as "1" or "0". The color goes through Conversions.RGBToHex and
            // is read back with ColorTranslator.FromHtml.
            section.AddKey("UseFeatureColor", this.UseFeatureColor ? "1" : "0");
            section.AddKey("PointColor", Conversions.RGBToHex(this.PointColor));
            section.AddKey("PointSize", this.PointSize.ToString());
        }

        /// <summary>
        /// These are the same fallback values the per-key readers use: true, black and 3.
        /// </summary>
        private void GetSettingsFromDefault()
        {
            this.UseFeatureColor = true;
            this.PointColor = Color.Black;
            this.PointSize = 3;
        }

        private void GetUseFeatureColor(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("UseFeatureColor"))
                {
                    // Only the exact text "1" gives true, so "true" or "yes" give false, while a
                    // missing key gives true.
                    this.UseFeatureColor = section["UseFeatureColor"] == "1";
                }
                else
                {
                    this.UseFeatureColor = true;
                }
            }
            catch
            {
                this.UseFeatureColor = true;
            }
        }

        private void GetPointColor(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PointColor"))
                {
                    // Text that FromHtml cannot parse throws, and the catch below turns that into
                    // black.
                    this.PointColor = ColorTranslator.FromHtml(section["PointColor"]);
                }
                else
                {
                    this.PointColor = Color.Black;
                }
            }
            catch
            {
                this.PointColor = Color.Black;
            }
        }

        private void GetPointSize(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PointSize"))
                {
                    // "5" gives 5. Text such as "abc", or a number beyond the Int32 range, throws
                    // and falls back to 3. There is no range check, so "0" or "-4" is kept as
                    // given.
                    this.PointSize = Convert.ToInt32(section["PointSize"]);
                }
                else
                {
                    this.PointSize = 3;
                }
            }
            catch
            {
                this.PointSize = 3;
            }
        }
        public PointSettings Copy()
        {
            // The parameterless constructor sets defaults first, and the initializer then
            // overwrites all three properties, so the result matches this instance.
            return new PointSettings
            {
                UseFeatureColor = this.UseFeatureColor,
                PointColor = this.PointColor,
                PointSize = this.PointSize
            };
        }
        /// <summary>
        /// Returns a copy and leaves this instance unchanged. Its size is 2, unlike the 3 the
        /// constructors use as a default.
        /// </summary>
        public PointSettings DefaultDisplaySettings()
        {
            PointSettings ps = this.Copy();
            ps.UseFeatureColor = true;
            ps.PointColor = Color.Black;
            ps.PointSize = 2;
            return ps;
        }
        #endregion
    }
}
