/*
 * Holds display options for DTM drawing (which layers are shown, point colour and size, background
 * colour) and moves them to and from the "DTM" section of an INI file. Each constructor fills the
 * properties either from a parsed section or from built-in defaults. GetSectionDataFromFile
 * returns null on a missing section or on any read or parse error, which sends the path
 * constructor to the defaults. CreateSectionForFile goes the other way and builds a new "DTM"
 * section from the current values through SetSections, writing booleans as "1"/"0" and colours as
 * hex text.
 */
using IniParser.Model;
using IniParser.Parser;
using BELMETO;
using System;
using System.Drawing;
using static BELMETO.Models.Helpers;


namespace BELRORO.Settings
{
    public class DTMSettings
    {
        public bool ShowLineFeatures { get; set; }
        public bool ShowBreakLines { get; set; }
        public bool ShowPoints { get; set; }
        public bool ShowSurfaces { get; set; }
        public bool ShowContourableTriangles { get; set; }
        public bool ShowNonContourableTriangles { get; set; }
        public bool ShowString { get; set; }
        public Color PointColour { get; set; }
        public Color SelectedPointColour { get; set; }
        public Color HighlightedPointColour { get; set; }
        public Color LiveSectionPointColour { get; set; }
        public Color BackgroundColour { get; set; }
        public int PointSize { get; set; }
        public int SelectedPointSize { get; set; }
        public int HighlightedPointSize { get; set; }
        

        public int LiveSectionPointSize { get; set; }
        public DTMSettings()
        {
            GetSettingsFromDefault();
        }

        /// <summary>
        /// Loads from a file path. A null section, whether it is absent or the file could not be
        /// read, falls back to defaults, so every constructor leaves the properties set.
        /// </summary>
        public DTMSettings(string filePath)
        {
            KeyDataCollection dtmSection = GetSectionDataFromFile(filePath);
            if (dtmSection != null)
                GetSettingsFromSection(dtmSection);
            else
                GetSettingsFromDefault();
        }

        /// <summary>
        /// Takes a section that has already been parsed. Null gives the same defaults as the
        /// parameterless constructor.
        /// </summary>
        public DTMSettings(KeyDataCollection section)
        {
            if (section != null)
                GetSettingsFromSection(section);
            else
                GetSettingsFromDefault();
        }


        /// <summary>
        /// Builds a new section named "DTM" that holds only the keys SetSections adds.
        /// GetSettingsFromSection reads the same keys back.
        /// </summary>
        public SectionData CreateSectionForFile()
        {
            SectionData sectionData = new SectionData("DTM");
            KeyDataCollection keyDataCollection = new KeyDataCollection();
            SetSections(ref keyDataCollection);
            sectionData.Keys = keyDataCollection;
            return sectionData;
        }

        

        private KeyDataCollection GetSectionDataFromFile(string filePath)
        {
            try
            {
                // The text is read through the statically imported GetSaneIniFile and then parsed
                // with IniDataParser.
                string contents = GetSaneIniFile(filePath);
                IniDataParser parser = new IniDataParser();
                IniData data = parser.Parse(contents);
                if (data.Sections.ContainsSection("DTM"))
                    return data.Sections["DTM"];
                else return null;
            }
            
            catch (Exception e)
            {
                // Any exception, such as a missing file or malformed INI text, is written to the
                // console and turned into null, so construction carries on with defaults instead
                // of failing.
                Console.WriteLine(e.Message);
                return null;
            }
 
        }

        

        /// <summary>
        /// The third argument of each call matches the value GetSettingsFromDefault assigns. A
        /// section that lacks a key should therefore end up with the same value as having no
        /// section at all.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section)
        {
            ShowLineFeatures = ApplicationSettings.GetBool(section, "ShowLineFeatures", true);
            ShowBreakLines = ApplicationSettings.GetBool(section, "ShowBreakLines", true);
            ShowPoints = ApplicationSettings.GetBool(section, "ShowPoints", true);
            ShowSurfaces = ApplicationSettings.GetBool(section, "ShowSurfaces", true);
            ShowContourableTriangles = ApplicationSettings.GetBool(section, "ShowContourableTriangles", false);
            ShowNonContourableTriangles = ApplicationSettings.GetBool(section, "ShowNonContourableTriangles", false);
            ShowString = ApplicationSettings.GetBool(section, "ShowString", false);
            // The keys are spelled "PointColor" and "BackgroundColor" although the properties use
            // "Colour". SetSections writes these exact keys, so the two methods must change
            // together.
            PointColour = ApplicationSettings.GetColor(section, "PointColor" , Color.Black);
            BackgroundColour = ApplicationSettings.GetColor(section, "BackgroundColor", Color.White);
            PointSize = 2; // not kept in the file, so it takes the default as GetSettingsFromDefault does
            
        }

        private void SetSections(ref KeyDataCollection section)
        {
            // Booleans are stored as "1" for true and "0" for false.
            section.AddKey("ShowLineFeatures", ShowLineFeatures ? "1" : "0");
            section.AddKey("ShowBreakLines", ShowBreakLines ? "1" : "0");
            section.AddKey("ShowPoints", ShowPoints ? "1" : "0");
            section.AddKey("ShowSurfaces", ShowSurfaces ? "1" : "0");
            section.AddKey("ShowContourableTriangles", ShowContourableTriangles ? "1" : "0");
            section.AddKey("ShowNonContourableTriangles", ShowNonContourableTriangles ? "1" : "0");
            section.AddKey("ShowString", ShowString ? "1" : "0");
            // Colours are saved as the hex text from RGBToHex under the same keys that GetColor
            // reads.
            section.AddKey("PointColor", BELMETO.Services.Conversions.RGBToHex(PointColour));
            section.AddKey("BackgroundColor", BELMETO.Services.Conversions.RGBToHex(BackgroundColour));
        }

        /// <summary>
        /// These defaults apply when there is no file, no "DTM" section, or a null section.
        /// </summary>
        private void GetSettingsFromDefault()
        {
            ShowLineFeatures = true;
            ShowBreakLines = true;
            ShowPoints = true;
            ShowSurfaces = true;
            ShowContourableTriangles = false;
            ShowNonContourableTriangles = false;
            ShowString = false;
            PointColour = Color.Black;
            BackgroundColour = Color.White;
            PointSize = 2;
        }

    }
}
