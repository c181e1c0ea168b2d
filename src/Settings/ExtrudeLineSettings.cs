/*
 * Holds the parameters for line extrusion (a maximum length, width and height thresholds, an
 * optional colour threshold and a SelectFrom integer) and loads and saves them in the
 * "ExtrudeLine" INI section. The constructors choose between a parsed section and hard-coded
 * defaults. Reading from a path yields null when the section is missing or any exception occurs,
 * and null means defaults. GetSettingsFromSection reads each value through its own getter, and
 * each getter falls back to that value's default on a missing key or a conversion error, so one
 * bad entry leaves the others intact. CreateSectionForFile writes all six values back as text.
 */
using IniParser.Model;
using IniParser.Parser;
using System;
using System.IO;

namespace BELRORO.Settings
{
    public class ExtrudeLineSettings
    {
        public double MaxLength { get; set; }
        public double WidthThreshold { get; set; }
        public double HeightThreshold { get; set; }
        public bool UseColorThreshold { get; set; }
        public double ColorThreshold { get; set; }
        
        public int SelectFrom { get; set; }

        public ExtrudeLineSettings()
        {
            GetSettingsFromDefault();
        }

        /// <summary>
        /// Parses the file at the path. A missing "ExtrudeLine" section or a failed read falls back
        /// to defaults.
        /// </summary>
        public ExtrudeLineSettings(string filepath)
        {
            KeyDataCollection thisSection = GetSectionDataFromFile(filepath);
            if (thisSection != null)
                GetSettingsFromSection(thisSection);
            else
                GetSettingsFromDefault();
        }

        /// <summary>
        /// Accepts a section that has already been parsed. Null gives defaults.
        /// </summary>
        public ExtrudeLineSettings(KeyDataCollection section)
        {
            if (section != null)
                GetSettingsFromSection(section);
            else
                GetSettingsFromDefault();
        }

        /// <summary>
        /// Produces a new "ExtrudeLine" section that holds all six keys written by SetSection.
        /// </summary>
        public SectionData CreateSectionForFile()
        {
            SectionData sectionData = new SectionData("ExtrudeLine");
            KeyDataCollection keyDataCollection = new KeyDataCollection();
            SetSection(ref keyDataCollection);
            sectionData.Keys = keyDataCollection;
            return sectionData;
        }

        private KeyDataCollection GetSectionDataFromFile(string filepath)
        {

            try
            {
                // File.ReadAllText throws on a missing or unreadable file, and the catch below
                // turns that into null.
                string contents = File.ReadAllText(filepath);
                IniDataParser parser = new IniDataParser();
                IniData data = parser.Parse(contents);
                if (data.Sections.ContainsSection("ExtrudeLine"))
                    return data.Sections["ExtrudeLine"];
                else
                    return null;
            }
            catch (Exception e)
            {
                // The error message goes to the console only, and the caller receives null and
                // uses defaults.
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Each getter sets only its own property and catches its own errors, so the order of these
        /// calls does not matter.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section)
        {
            GetMaxLength(section);
            GetWidthThreshhold(section);
            GetHeightThreshold(section);
            GetUseColorThreshold(section);
            GetColorThreshold(section);
            GetSelectFrom(section);
        }

        private void SetSection(ref KeyDataCollection section)
        {
            section.AddKey("MaxLength", MaxLength.ToString());
            section.AddKey("WidthThreshold", WidthThreshold.ToString());
            section.AddKey("HeightThreshold", HeightThreshold.ToString());
            // This is stored as "1"/"0", which matches the exact "1" check in
            // GetUseColorThreshold.
            section.AddKey("UseColorThreshold", UseColorThreshold ? "1" : "0");
            section.AddKey("ColorThreshold", ColorThreshold.ToString());
            section.AddKey("SelectFrom", SelectFrom.ToString());
        }

        /// <summary>
        /// These defaults match the fallbacks in the individual getters below.
        /// </summary>
        private void GetSettingsFromDefault()
        {
            MaxLength = 5.0;
            WidthThreshold = 0.0;
            HeightThreshold = 0.0;
            UseColorThreshold = false;
            ColorThreshold = 5.0;
            SelectFrom = 2;
        }

        

        private void GetMaxLength(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("MaxLength"))
                    MaxLength = Convert.ToDouble(section["MaxLength"]);
                else
                    MaxLength = 5.0;
            }
            catch
            {
                MaxLength = 5.0;
            }
        }

        private void GetWidthThreshhold(KeyDataCollection section)
        {
            try
            {
                // An absent or unparsable width threshold becomes 0.0, the same as the default.
                if (section.ContainsKey("WidthThreshold"))
                    WidthThreshold = Convert.ToDouble(section["WidthThreshold"]);
                else
                    WidthThreshold = 0.0;
            }
            catch
            {
                WidthThreshold = 0.0;
            }
        }

        private void GetHeightThreshold(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("HeightThreshold"))
                    HeightThreshold = Convert.ToDouble(section["HeightThreshold"]);
                else
                    HeightThreshold = 0.0;
            }
            catch
            {
                HeightThreshold = 0.0;
            }
        }

        private void GetUseColorThreshold(KeyDataCollection section)
        {
            try
            {
                // Only the exact text "1" yields true. Values such as "true" or "yes" give false.
                if (section.ContainsKey("UseColorThreshold"))
                    UseColorThreshold = section["UseColorThreshold"] == "1";
                else
                    UseColorThreshold = false;
            }
            catch
            {
                UseColorThreshold = false;
            }
        }

        private void GetColorThreshold(KeyDataCollection section)
        {
            try
            {
                // An absent or unparsable colour threshold becomes 5.0, the same as the default.
                if (section.ContainsKey("ColorThreshold"))
                    ColorThreshold = Convert.ToDouble(section["ColorThreshold"]);
                else
                    ColorThreshold = 5.0;
            }
            catch
            {
                ColorThreshold = 5.0;
            }
        }

        private void GetSelectFrom(KeyDataCollection section)
        {
            try
            {
                // Convert.ToInt32 on "2.5" or on a number beyond the int range throws, and the
                // catch then sets 2.
                if (section.ContainsKey("SelectFrom"))
                    SelectFrom = Convert.ToInt32(section["SelectFrom"]);
                else
                    SelectFrom = 2;
            }
            catch
            {
                SelectFrom = 2;
            }
        }
    }
}
