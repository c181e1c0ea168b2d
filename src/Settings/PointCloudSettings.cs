/*
 * Holds the display, filter, drive-through, chainage-indicator and intensity-colouring settings
 * for two point-cloud scenes: an original scene (the Ori properties) and a selection scene (the
 * Sel properties). It also moves these settings to and from the "PointCloud" section of an INI
 * file. Each constructor leaves every property assigned, either all at once by
 * GetSettingsFromDefault or by GetSettingsFromSection, where one private reader per key parses the
 * text and falls back to the same default when the key is missing or does not parse.
 * CreateSectionForFile writes the same keys back as text: booleans as "1"/"0", enums as integers
 * and colours through Conversions.RGBToHex. Whenever intensity values are loaded or reset, the
 * IntensityConverter's colour list and fraction are regenerated afterwards from NumColors and
 * IntensityColors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BELMETO.Models;
using BELMETO.Services;

namespace BELRORO.Settings
{
    /// Collection of all PointCloud configurable settings
    public class PointCloudSettings
    {
        #region Display Options

        /// <summary>
        /// Visibility flags for the original scene, returned by the scene getters near the end for
        /// SceneType.ORIGINAL and stored as "1" or "0". Lines, points and point cloud default to
        /// on; the other five default to off.
        /// </summary>
        public Boolean OriShowLines { get; set; }
        public Boolean OriShowPoints { get; set; }
        public Boolean OriShowPointCloud { get; set; }
        public Boolean OriShowString { get; set; }
        public Boolean OriShowSelectionZones { get; set; }
        public Boolean OriShowDeselectionZones { get; set; }
        public Boolean OriShowShape { get; set; }
        public Boolean OriShowSectionMarkers { get; set; }

        /// <summary>
        /// The same eight flags for the selection scene, returned for SceneType.SELECTION, with the
        /// same defaults as the original-scene flags: the first three on, the rest off.
        /// </summary>
        public Boolean SelShowLines { get; set; }
        public Boolean SelShowPoints { get; set; }
        public Boolean SelShowPointCloud { get; set; }
        public Boolean SelShowString { get; set; }
        public Boolean SelShowSelectionZones { get; set; }
        public Boolean SelShowDeselectionZones { get; set; }
        public Boolean SelShowShape { get; set; }
        public Boolean SelShowSectionMarkers { get; set; }
        #endregion

        /// The size of points in the original scene
        public Int32 OriPointSize { get; set; }
        
        /// The coloring method of points in the original scene
        public ColorType OriPointColor { get; set; }
        
        /// The color of the background in the original scene
        public Color OriBackgroundColor { get; set; }

        /// The size of points in the selection scene
        public Int32 SelPointSize { get; set; }

        /// The coloring method of points in the selection scene
        public ColorType SelPointColor { get; set; }

        /// The color of the background in the selection scene
        public Color SelBackgroundColor { get; set; }

        /// The first splitting distance of a Two-Column split
        public Int32 SplitDist1 { get; set; }
        
        /// The first splitting distance of a Three-Column split
        public Int32 SplitDist2 { get; set; }
        /// <summary>
        /// Thickness and colour for the string element. The thickness is written as an integer and
        /// the colour as RGBToHex text. Defaults are 1 and Color.FromArgb(0, 0, 0).
        /// </summary>
        public Int32 StringThickness { get; set; }
        public Color StringColor { get; set; }

        /// The type of filter currently applied to the scene
        public FilterType FilterType { get; set; }

        /// The arguments of the current filter
        public List<double> FilterArguments { get; set; }
        public double DriveThroughHorizontalOffset { get; set; }
        public double DriveThroughVerticalOffset { get; set; }
        public double ChainageStepSize { get; set; }
        /// <summary>
        /// The 2D indicator colour, its line width (a float, read back with Convert.ToSingle) and
        /// the axis flag. Their defaults are Black, 1.0f and true.
        /// </summary>
        public Color Indicator2DColor { get; set; }
        public float Indicator2DLineWidth { get; set; }
        public Boolean ShowIndicatorAxis { get; set; }
        /// <summary>
        /// The 3D indicator colour, opacity and size. The opacity is an OpacityPercent written as
        /// its integer value. Defaults are Teal, Opacity100 and 0.2.
        /// </summary>
        public Color Indicator3DColor { get; set; }
        public OpacityPercent Indicator3DOpacity { get; set; }
        public double Indicator3DSize { get; set; }
        /// <summary>
        /// A public field created here, so it exists before any constructor body runs. The default
        /// and section paths set its MinIntensity, MaxIntensity and OutOfRangeMode and then
        /// regenerate its colour list. Copy replaces it with the result of
        /// this.IntensityConverter.Copy().
        /// </summary>
        public IntensityConverter IntensityConverter = new IntensityConverter();
        /// <summary>
        /// NumColors + 2 is the count passed to GenerateColorIndices whenever the converter is
        /// rebuilt, so the default of 3 passes 5. IntensityColors is handed to GenerateColorList;
        /// reading a file always leaves exactly six entries, while writing emits however many the
        /// list holds.
        /// </summary>
        public Int32 NumColors { get; set; }
        public List<Color> IntensityColors { get; set; }

        /// Constructor from defaults
        public PointCloudSettings()
        {
            // Assigns every property from hard-coded literals and rebuilds the converter. Copy
            // goes through this constructor first and then overwrites the properties.
            GetSettingsFromDefault();
        }

        /// Constructor from an ini settings file
        public PointCloudSettings(string filepath)
        {
            // Null comes back both when the file has no "PointCloud" section and when reading or
            // parsing throws, so either case yields a default instance without an error reaching
            // the caller.
            IniParser.Model.KeyDataCollection section = GetSectionDataFromFile(filepath);
            if (section != null)
            {
                // A section that exists but lacks some keys still yields a complete instance,
                // because each missing key takes the same value GetSettingsFromDefault would give
                // it.
                GetSettingsFromSection(section);
            }
            else
            {
                GetSettingsFromDefault();
            }
        }

        /// Constructor from a given section
        public PointCloudSettings(IniParser.Model.KeyDataCollection section)
        {
            // Accepts keys already taken from a parsed file, such as the Keys of a section built
            // by CreateSectionForFile. A null collection gives defaults, as in the path
            // constructor.
            if (section != null)
            {
                GetSettingsFromSection(section);
            }
            else
            {
                GetSettingsFromDefault();
            }
        }
        
        /// <summary>
        /// Returns a section with the settings values in the current instance
        /// </summary>
        public IniParser.Model.SectionData CreateSectionForFile()
        {
            // The section name is the same one GetSectionDataFromFile looks for, so a file
            // containing this section loads back through the path constructor.
            IniParser.Model.SectionData section = new IniParser.Model.SectionData("PointCloud");
            // A fresh collection, so SetSections adds each key exactly once. Values are converted
            // to strings at call time, and later property changes do not reach the returned
            // section.
            IniParser.Model.KeyDataCollection keys = new IniParser.Model.KeyDataCollection();
            SetSections(ref keys);
            section.Keys = keys;
            return section;
        }

        /// <summary>
        /// Returns a section containing the values in the given settings file
        /// </summary>
        private IniParser.Model.KeyDataCollection GetSectionDataFromFile(string filepath)
        {
            try
            {
                // Parses the text that Helpers.GetSaneIniFile returns rather than the path itself.
                // An exception from either call, or from the parse, is caught below.
                IniParser.Parser.IniDataParser iniParser = new IniParser.Parser.IniDataParser();
                IniParser.Model.IniData data = iniParser.Parse(Helpers.GetSaneIniFile(filepath));
                // The lookup uses the exact name "PointCloud". A file holding other sections but
                // not this one returns null, and the caller then uses defaults.
                if (data.Sections.ContainsSection("PointCloud"))
                {
                    return data.Sections["PointCloud"];
                }
                return null;
            }
            catch (Exception e)
            {
                // Only the message reaches the console. The caller receives null exactly as it
                // would for an absent section, so it cannot tell the two cases apart.
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// Fills the given settings section with the values in the current instance
        private void SetSections(ref IniParser.Model.KeyDataCollection section)
        {
            // Flags are written as "1" or "0" to match the readers, which treat exactly "1" as
            // true and every other value, including "true", as false.
            section.AddKey(
                "OriShowLines",
                OriShowLines ? "1" : "0");
            section.AddKey(
                "OriShowPoints",
                OriShowPoints ? "1" : "0");
            section.AddKey(
                "OriShowPointCloud", 
                OriShowPointCloud ? "1" : "0");
            section.AddKey(
                "OriShowString",
                OriShowString ? "1" : "0");
            section.AddKey(
                "OriShowSelectionZones", 
                OriShowSelectionZones ? "1" : "0");
            section.AddKey(
                "OriShowDeselectionZones", 
                OriShowDeselectionZones ? "1" : "0");
            section.AddKey(
                "OriShowShape", 
                OriShowShape ? "1" : "0");
            section.AddKey(
                "OriShowSectionMarkers",
                OriShowSectionMarkers ? "1" : "0");

            section.AddKey(
                "SelShowLines", 
                SelShowLines ? "1" : "0");
            section.AddKey(
                "SelShowPoints", 
                SelShowPoints ? "1" : "0");
            section.AddKey(
                "SelShowPointCloud", 
                SelShowPointCloud ? "1" : "0");
            section.AddKey(
                "SelShowString",
                SelShowString ? "1" : "0");
            section.AddKey(
                "SelShowSelectionZones",
                SelShowSelectionZones ? "1" : "0");
            section.AddKey(
                "SelShowDeselectionZones",
                SelShowDeselectionZones ? "1" : "0");
            section.AddKey(
                "SelShowShape",
                SelShowShape ? "1" : "0");
            section.AddKey(
                "SelShowSectionMarkers",
                SelShowSectionMarkers ? "1" : "0");

            // Point sizes are written as integers. The colouring mode is written as its enum's
            // integer value, so renumbering ColorType members changes how existing files load.
            section.AddKey(
                "OriPointSize", 
                OriPointSize.ToString());
            section.AddKey(
                "OriPointColor", 
                ((Int32)OriPointColor).ToString());
            // Colours go out through Conversions.RGBToHex and come back through
            // ColorTranslator.FromHtml. Text that FromHtml cannot parse leaves the property at its
            // default on the next load.
            section.AddKey(
                "OriBackgroundColor", 
                Conversions.RGBToHex(OriBackgroundColor));

            section.AddKey(
                "SelPointSize", 
                SelPointSize.ToString());
            section.AddKey(
                "SelPointColor", 
                ((Int32)SelPointColor).ToString());
            section.AddKey(
                "SelBackgroundColor", 
                Conversions.RGBToHex(SelBackgroundColor));

            // Both split distances are plain integers; the readers reject anything that is not a
            // whole number and substitute 439 or 856.
            section.AddKey(
                "SplitDist1", 
                SplitDist1.ToString());
            section.AddKey(
                "SplitDist2", 
                SplitDist2.ToString());
            section.AddKey(
                "StringThickness",
                StringThickness.ToString());
            section.AddKey(
                "StringColor",
                Conversions.RGBToHex(StringColor));

            // The filter type is stored as its integer enum value and cast back on reading without
            // a range check.
            section.AddKey("FilterType", ((Int32)FilterType).ToString());
            String filterArguments = "";
            // Elements are joined with commas and no trailing separator, in the invariant culture
            // so that no decimal comma splits a value: 1.5, 2 and 3 give "1.5,2,3". An empty list
            // writes an empty value.
            // Every path that builds an instance sets FilterArguments to a list, which this loop
            // needs; a null list would throw here.
            foreach (var argument in FilterArguments)
            {
                if (filterArguments.Length == 0)
                {
                    filterArguments += argument.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    filterArguments += "," + argument.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            section.AddKey(
                "FilterArguments", 
                filterArguments);

            section.AddKey(
                "DriveThroughHorizontalOffset", 
                DriveThroughHorizontalOffset.ToString());
            section.AddKey(
                "DriveThroughVerticalOffset", 
                DriveThroughVerticalOffset.ToString());
            section.AddKey(
                "ChainageStepSize", 
                ChainageStepSize.ToString());

            section.AddKey(
                "Indicator2DColor", 
                Conversions.RGBToHex(Indicator2DColor));
            // The float uses the current culture too, and is parsed with Convert.ToSingle on load;
            // a value that fails to parse becomes 1.0f.
            section.AddKey(
                "Indicator2DLineWidth", 
                Indicator2DLineWidth.ToString());
            // Written in the same "1"/"0" form as the scene flags and read by the same exact-"1"
            // rule.
            section.AddKey(
                "ShowIndicatorAxis",
                ShowIndicatorAxis ? "1" : "0");

            section.AddKey(
                "Indicator3DColor", 
                Conversions.RGBToHex(
                    Indicator3DColor));
            // The opacity enum is written as its integer value; any integer read back is cast
            // without checking that a matching member exists.
            section.AddKey(
                "Indicator3DOpacity", 
                ((Int32)Indicator3DOpacity).ToString());
            section.AddKey(
                "Indicator3DSize", 
                Indicator3DSize.ToString());

            // The range and mode belong to IntensityConverter but get their own keys. The key
            // names MinimumIntensity and MaximumIntensity differ from the property names
            // MinIntensity and MaxIntensity, and the readers use the key names.
            section.AddKey(
                "MinimumIntensity",
                IntensityConverter.MinIntensity.ToString());
            section.AddKey(
                "MaximumIntensity",
                IntensityConverter.MaxIntensity.ToString());
            section.AddKey(
                "OutOfRangeMode",
                IntensityConverter.OutOfRangeMode.ToString());
            // NumColors is written on its own, although on load it also determines the count
            // handed to GenerateColorIndices.
            section.AddKey(
                "NumColors",
                NumColors.ToString());

            // Joined like the filter arguments: the first colour is bare and each later one is
            // prefixed with a comma, so six colours give five commas. An empty list writes an
            // empty value.
            String intensityColors = "";
            // Count is checked on every pass, so any list length is written. Every construction
            // path in this class assigns a list here.
            for (Int32 i = 0; i < IntensityColors.Count; i++)
            {
                if (i == 0)
                {
                    intensityColors +=
                        Conversions.RGBToHex(IntensityColors[i]);
                }
                else
                {
                    intensityColors +=
                        "," +
                        Conversions.RGBToHex(IntensityColors[i]);
                }
            }
            section.AddKey(
                "IntensityColors",
                intensityColors);
        }

        /// Fills the current instance with values from the given section
        private void GetSettingsFromSection(IniParser.Model.KeyDataCollection section)
        {
            // Each reader below sets one property independently of the others. Only the converter
            // rebuild at the end depends on order: it must come after all five intensity readers
            // so that it sees the loaded values and not the initial ones.
            GetOriShowLines(section);
            GetOriShowPoints(section);
            GetOriShowPointCloud(section);
            GetOriShowString(section);
            GetOriShowSelectionZones(section);
            GetOriShowDeselectionZones(section);
            GetOriShowShape(section);
            GetOriShowSectionMarkers(section);

            GetSelShowLines(section);
            GetSelShowPoints(section);
            GetSelShowPointCloud(section);
            GetSelShowString(section);
            GetSelShowSelectionZones(section);
            GetSelShowDeselectionZones(section);
            GetSelShowShape(section);
            GetSelShowSectionMarkers(section);

            GetOriPointSize(section);
            GetOriPointColor(section);
            GetOriBackgroundColor(section);

            GetSelPointSize(section);
            GetSelPointColor(section);
            GetSelBackgroundColor(section);

            GetSplitDist1(section);
            GetSplitDist2(section);
            GetStringThickness(section);
            GetStringColor(section);

            // Filters
            GetFilterType(section);
            // An unparsable or empty token anywhere in the stored list empties the whole argument
            // list rather than falling back to a default filter type.
            GetFilterArguments(section);

            // Drive Through
            GetDriveThroughHorizontalOffset(section);
            // Like the horizontal offset, this parses in the current culture and falls back to
            // 0.0.
            GetDriveThroughVerticalOffset(section);

            // Chainage Indicator
            GetChainageStepSize(section);

            GetIndicator2DColor(section);
            GetIndicator2DLineWidth(section);
            // The axis flag defaults to true when missing, while any present value other than "1"
            // turns it off.
            GetShowIndicatorAxis(section);

            GetIndicator3DColor(section);
            GetIndicator3DOpacity(section);
            GetIndicator3DSize(section);

            GetMinimumIntensity(section);
            GetMaximumIntensity(section);
            GetOutOfRangeMode(section);
            // NumColors is read before the rebuild below, which adds 2 to it; a missing or bad
            // value gives 3, so 5 is passed.
            GetNumColors(section);
            // Always leaves exactly six colours, whatever the file holds.
            GetIntensityColors(section);

            // With the default NumColors of 3, GenerateColorIndices receives 5. Its result and the
            // six IntensityColors feed GenerateColorList, and the list is stored on the converter
            // before GenerateIntensityFraction runs. GetSettingsFromDefault and
            // DefaultDisplaySettings repeat these two steps in the same order.
            IntensityConverter.IntensityColorList = 
                IntensityConverter.GenerateColorList(
                    IntensityConverter.GenerateColorIndices(
                        NumColors + 2), IntensityColors);
            IntensityConverter.GenerateIntensityFraction();
            
        }

        /// Fills the current instance with default values
        private void GetSettingsFromDefault()
        {
            // These literals are the fallbacks used by every reader below. Each reader, and
            // DefaultDisplaySettings, holds its own copy of the literal, so changing a default
            // here means changing it in those places as well.
            OriShowLines = true;
            OriShowPoints = true;
            OriShowPointCloud = true;
            OriShowString = false;
            OriShowSelectionZones = false;
            OriShowDeselectionZones = false;
            OriShowShape = false;
            OriShowSectionMarkers = false;

            SelShowLines = true;
            SelShowPoints = true;
            SelShowPointCloud = true;
            SelShowString = false;
            SelShowSelectionZones = false;
            SelShowDeselectionZones = false;
            SelShowShape = false;
            SelShowSectionMarkers = false;

            // Point size 2 and RGB colouring for both scenes match the fixed values GetPointSize
            // and GetColorType return for other scene types.
            OriPointSize = 2;
            OriPointColor = ColorType.RGB;
            // DimGray for both stored backgrounds. For other scene types, GetBackgroundColor
            // returns the fixed colour (0, 79, 150) instead.
            OriBackgroundColor = Color.DimGray;

            SelPointSize = 2;
            SelPointColor = ColorType.RGB;
            SelBackgroundColor = Color.DimGray;

            // Integers that come back whenever their keys are missing or not whole numbers.
            // DefaultDisplaySettings carries them over from the copy instead of resetting them.
            SplitDist1 = 439;
            SplitDist2 = 856;
            StringThickness = 1;
            StringColor = Color.FromArgb(0, 0, 0);

            // Starts with an empty argument list rather than null, which the writing loop in
            // SetSections relies on.
            FilterType = FilterType.FILTER2D; 
            FilterArguments = new List<double>(); 

            DriveThroughHorizontalOffset = 0;
            DriveThroughVerticalOffset = 0;
            // The step comes back as 5.0 from GetChainageStepSize when its key is missing or
            // unparsable.
            ChainageStepSize = 5;

            Indicator2DColor = Color.Black;
            Indicator2DLineWidth = 1.0f;
            ShowIndicatorAxis = true;

            Indicator3DColor = Color.Teal;
            Indicator3DOpacity = OpacityPercent.Opacity100;
            Indicator3DSize = 0.2;

            // The converter's range and mode are set directly on the existing IntensityConverter
            // object.
            IntensityConverter.MinIntensity = 0;
            IntensityConverter.MaxIntensity = 65535;
            IntensityConverter.OutOfRangeMode = 0;
            // With NumColors at 3, the rebuild below passes 5 to GenerateColorIndices.
            NumColors = 3;
            // Six colours ordered from blue to red. GetIntensityColors starts from this same list,
            // so a loaded file always ends with six entries.
            IntensityColors = new List<Color>()
            {
                Color.Blue,
                Color.Aqua,
                Color.Green,
                Color.Yellow,
                Color.Orange,
                Color.Red
            };
            // The same two-step rebuild as at the end of GetSettingsFromSection, run here because
            // no section values follow.
            IntensityConverter.IntensityColorList =
                IntensityConverter.GenerateColorList(
                    IntensityConverter.GenerateColorIndices(
                        NumColors + 2), IntensityColors);
            IntensityConverter.GenerateIntensityFraction();
        }

        #region Display Options
        /// Fills PointCloudSettings's ShowLines attribute from the given section
        private void GetOriShowLines(IniParser.Model.KeyDataCollection section)
        {
            // Every reader has this shape: ContainsKey selects the file value or the default, and
            // the catch applies the same default if the lookup or conversion throws. Here only the
            // exact text "1" gives true, so "true" or "yes" reads as false, not as the default.
            try
            {
                if (section.ContainsKey("OriShowLines"))
                {
                   OriShowLines = section["OriShowLines"] == "1" ? true : false;
                }
                else
                {
                    // The default of true for a missing key differs from the false that any
                    // present non-"1" value produces.
                    OriShowLines = true;
                }
            }
            catch
            {
                OriShowLines = true;
            }
        }

        /// Fills PointCloudSettings's ShowPoints attribute from the given section
        private void GetOriShowPoints(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriShowPoints"))
                {
                    // Same rule: a missing key shows points, while "0" or any other text hides
                    // them.
                    OriShowPoints = section["OriShowPoints"] == "1" ? true : false;
                }
                else
                {
                    OriShowPoints = true;
                }
            }
            catch
            {
                OriShowPoints = true;
            }
        }

        /// Fills PointCloudSettings's ShowPointCloud attribute from the given section
        private void GetOriShowPointCloud(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriShowPointCloud"))
                {
                    // A missing key shows the point cloud; any value other than "1" hides it.
                    OriShowPointCloud = section["OriShowPointCloud"] == "1" ? true : false;
                }
                else
                {
                    OriShowPointCloud = true;
                }
            }
            catch
            {
                OriShowPointCloud = true;
            }
        }

        /// Fills PointCloudSettings's ShowString attribute from the given section
        private void GetOriShowString(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriShowString"))
                {
                    // A missing key gives false, unlike the first three flags, so here a bad value
                    // and an absent key give the same result.
                    OriShowString = section["OriShowString"] == "1" ? true : false;
                }
                else
                {
                    OriShowString = false;
                }
            }
            catch
            {
                OriShowString = false;
            }
        }

        /// Fills PointCloudSettings's ShowSelectionZones attribute from the given section
        private void GetOriShowSelectionZones(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriShowSelectionZones"))
                {
                    // Off unless the value is exactly "1"; absent and unparsable values agree.
                    OriShowSelectionZones = section["OriShowSelectionZones"] == "1" ? true : false;
                }
                else
                {
                    OriShowSelectionZones = false;
                }
            }
            catch
            {
                OriShowSelectionZones = false;
            }
        }

        /// Fills PointCloudSettings's ShowDeselectionZones attribute from the given section
        private void GetOriShowDeselectionZones(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriShowDeselectionZones"))
                {
                    // Off unless exactly "1"; the selection-scene counterpart follows the same
                    // rule.
                    OriShowDeselectionZones = section["OriShowDeselectionZones"] == "1" ? true : false;
                }
                else
                {
                    OriShowDeselectionZones = false;
                }
            }
            catch
            {
                OriShowDeselectionZones = false;
            }
        }

        /// Fills PointCloudSettings's ShowShape attribute from the given section
        private void GetOriShowShape(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriShowShape"))
                {
                    // Off unless exactly "1", matching the stored default and GetShowShape's
                    // fallback for other scene types.
                    OriShowShape = section["OriShowShape"] == "1" ? true : false;
                }
                else
                {
                    OriShowShape = false;
                }
            }
            catch
            {
                OriShowShape = false;
            }
        }

        /// Fills PointCloudSettings's ShowSectionMarkers attribute from the given section
        private void GetOriShowSectionMarkers(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriShowSectionMarkers"))
                {
                    // Off unless exactly "1", matching GetShowSectionMarkers' fallback of false.
                    OriShowSectionMarkers = section["OriShowSectionMarkers"] == "1" ? true : false;
                }
                else
                {
                    OriShowSectionMarkers = false;
                }
            }
            catch
            {
                OriShowSectionMarkers = false;
            }
        }
        /// <summary>
        /// Reads the selection-scene zone flag by the same rule as the original-scene readers:
        /// exactly "1" is true, and a missing key gives false.
        /// </summary>
        private void GetSelShowSelectionZones(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelShowSelectionZones"))
                {
                    SelShowSelectionZones = section["SelShowSelectionZones"] == "1" ? true : false;
                }
                else
                {
                    SelShowSelectionZones = false;
                }
            }
            catch
            {
                SelShowSelectionZones = false;
            }
        }

        /// Fills PointCloudSettings's ShowDeselectionZones attribute from the given section
        private void GetSelShowDeselectionZones(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelShowDeselectionZones"))
                {
                    // Off unless exactly "1"; a missing key also gives false.
                    SelShowDeselectionZones = section["SelShowDeselectionZones"] == "1" ? true : false;
                }
                else
                {
                    SelShowDeselectionZones = false;
                }
            }
            catch
            {
                SelShowDeselectionZones = false;
            }
        }

        /// Fills PointCloudSettings's ShowLines attribute from the given section
        private void GetSelShowLines(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelShowLines"))
                {
                    // Any value other than "1" turns lines off, even though a missing key turns
                    // them on, so "0" and a misspelled value behave the same.
                    SelShowLines = section["SelShowLines"] == "1" ? true : false;
                }
                else
                {
                    SelShowLines = true;
                }
            }
            catch
            {
                SelShowLines = true;
            }
        }

        /// Fills PointCloudSettings's ShowPoints attribute from the given section
        private void GetSelShowPoints(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelShowPoints"))
                {
                    // Shown for a missing key, hidden for any present value other than "1".
                    SelShowPoints = section["SelShowPoints"] == "1" ? true : false;
                }
                else
                {
                    SelShowPoints = true;
                }
            }
            catch
            {
                SelShowPoints = true;
            }
        }

        /// Fills PointCloudSettings's ShowPointCloud attribute from the given section
        private void GetSelShowPointCloud(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelShowPointCloud"))
                {
                    // Shown for a missing key, hidden for any present value other than "1".
                    SelShowPointCloud = section["SelShowPointCloud"] == "1" ? true : false;
                }
                else
                {
                    SelShowPointCloud = true;
                }
            }
            catch
            {
                SelShowPointCloud = true;
            }
        }

        /// Fills PointCloudSettings's ShowString attribute from the given section
        private void GetSelShowString(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelShowString"))
                {
                    // Off unless exactly "1".
                    SelShowString = section["SelShowString"] == "1" ? true : false;
                }
                else
                {
                    SelShowString = false;
                }
            }
            catch
            {
                SelShowString = false;
            }
        }

        /// Fills PointCloudSettings's ShowShape attribute from the given section
        private void GetSelShowShape(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelShowShape"))
                {
                    // Off unless exactly "1".
                    SelShowShape = section["SelShowShape"] == "1" ? true : false;
                }
                else
                {
                    SelShowShape = false;
                }
            }
            catch
            {
                SelShowShape = false;
            }
        }

        /// Fills PointCloudSettings's ShowSectionMarkers attribute from the given section
        private void GetSelShowSectionMarkers(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelShowSectionMarkers"))
                {
                    // Off unless exactly "1".
                    SelShowSectionMarkers = section["SelShowSectionMarkers"] == "1" ? true : false;
                }
                else
                {
                    SelShowSectionMarkers = false;
                }
            }
            catch
            {
                SelShowSectionMarkers = false;
            }
        }
        #endregion

        /// Fills PointCloudSettings's PointSize attribute from the given section
        private void GetOriPointSize(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriPointSize"))
                {
                    // Convert.ToInt32 throws on text like "2.5" or on numbers beyond Int32, and
                    // the catch turns that into 2. No range check is made, so "0" or "-3" is kept
                    // as written.
                    OriPointSize = Convert.ToInt32(section["OriPointSize"]);
                }
                else
                {
                    OriPointSize = 2;
                }
            }
            catch
            {
                OriPointSize = 2;
            }
        }

        /// Fills PointCloudSettings's OriPointColor attribute from the given section
        private void GetOriPointColor(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriPointColor"))
                {
                    // The cast from Int32 never throws, so an integer with no matching ColorType
                    // member is kept as that numeric value. Only non-numeric or overflowing text
                    // falls back to RGB.
                    OriPointColor = (ColorType)Convert.ToInt32(section["OriPointColor"]);
                }
                else
                {
                    OriPointColor = ColorType.RGB;
                }
            }
            catch
            {
                OriPointColor = ColorType.RGB;
            }
        }

        /// Fills PointCloudSettings's OriBackgroundColor attribute from the given section
        private void GetOriBackgroundColor(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OriBackgroundColor"))
                {
                    // FromHtml parses "#RRGGBB" hex and HTML colour names. Text it cannot parse
                    // throws, and the catch restores DimGray.
                    OriBackgroundColor = ColorTranslator.FromHtml(section["OriBackgroundColor"]);
                }
                else
                {
                    OriBackgroundColor = Color.DimGray;
                }
            }
            catch
            {
                OriBackgroundColor = Color.DimGray;
            }
        }

        /// Fills PointCloudSettings's PointSize attribute from the given section
        private void GetSelPointSize(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelPointSize"))
                {
                    // Same integer rule as the original scene: whole numbers are kept as written
                    // and anything else becomes 2.
                    SelPointSize = Convert.ToInt32(section["SelPointSize"]);
                }
                else
                {
                    SelPointSize = 2;
                }
            }
            catch
            {
                SelPointSize = 2;
            }
        }

        /// Fills PointCloudSettings's SelPointColor attribute from the given section
        private void GetSelPointColor(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelPointColor"))
                {
                    // Unlike the original-scene reader, this one converts through UInt32 before
                    // the cast. A negative number overflows here and gives RGB, whereas a negative
                    // OriPointColor would be kept.
                    SelPointColor = (ColorType)Convert.ToUInt32(section["SelPointColor"]);
                }
                else
                {
                    SelPointColor = ColorType.RGB;
                }
            }
            catch
            {
                SelPointColor = ColorType.RGB;
            }
        }

        /// Fills PointCloudSettings's SelBackgroundColor attribute from the given section
        private void GetSelBackgroundColor(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelBackgroundColor"))
                {
                    // Parsed with FromHtml; a missing key or unreadable text gives DimGray.
                    SelBackgroundColor = ColorTranslator.FromHtml(section["SelBackgroundColor"]);
                }
                else
                {
                    SelBackgroundColor = Color.DimGray;
                }
            }
            catch
            {
                SelBackgroundColor = Color.DimGray;
            }
        }

        /// Fills PointCloudSettings's SplitDist1 attribute from the given section
        private void GetSplitDist1(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SplitDist1"))
                {
                    // A whole number is kept as written; a missing key or any other text gives
                    // 439.
                    SplitDist1 = Convert.ToInt32(section["SplitDist1"]);
                }
                else
                {
                    SplitDist1 = 439;
                }
            }
            catch
            {
                SplitDist1 = 439;
            }
        }

        /// Fills PointCloudSettings's SplitDist2 attribute from the given section
        private void GetSplitDist2(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SplitDist2"))
                {
                    // A whole number is kept as written; a missing key or any other text gives
                    // 856.
                    SplitDist2 = Convert.ToInt32(section["SplitDist2"]);
                }
                else
                {
                    SplitDist2 = 856;
                }
            }
            catch
            {
                SplitDist2 = 856;
            }
        }

        /// Fills PointCloudSettings's StringThickness attribute from the given section
        private void GetStringThickness(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("StringThickness"))
                {
                    // Thickness is kept as read, including zero or negative values; non-integers
                    // give 1.
                    StringThickness = Convert.ToInt32(section["StringThickness"]);
                }
                else
                {
                    StringThickness = 1;
                }
            }
            catch
            {
                StringThickness = 1;
            }
        }
        /// <summary>
        /// Reads the string colour with FromHtml. Missing or unparsable text gives FromArgb(0, 0,
        /// 0), the same as GetSettingsFromDefault.
        /// </summary>
        private void GetStringColor(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("StringColor"))
                {
                    StringColor = ColorTranslator.FromHtml(section["StringColor"]);
                }
                else
                {
                    StringColor = Color.FromArgb(0, 0, 0);
                }
            }
            catch
            {
                StringColor = Color.FromArgb(0, 0, 0);
            }
        }

        /// Fills PointCloudSettings's FilterType attribute from the given section
        private void GetFilterType(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("FilterType"))
                {
                    // An integer with no matching FilterType member is kept as that number,
                    // because the cast does not validate it.
                    FilterType = (FilterType)Convert.ToInt32(section["FilterType"]);
                }
                else
                {
                    FilterType = FilterType.FILTER2D;
                }
            }
            catch
            {
                FilterType = FilterType.FILTER2D;
            }
        }

        /// Fills PointCloudSettings's FilterArguments attribute from the given section
        private void GetFilterArguments(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("FilterArguments"))
                {
                    // A fresh list is always assigned, so every outcome of this method leaves a
                    // non-null list.
                    FilterArguments = new List<double>();
                    String filterArgumentString = section["FilterArguments"];
                    // An empty value yields an empty list without attempting to parse a single
                    // empty token.
                    if (filterArgumentString.Length > 0)
                    {
                        // Parse out list
                        String[] filterArgumentsString = filterArgumentString.Split(',');
                        foreach (var argument in filterArgumentsString)
                        {
                            // Parsed in the invariant culture, matching SetSections. One bad
                            // token, such as in "1.5,abc", or an empty one from "1.5,,2", throws,
                            // and the catch below discards the elements already added, leaving an
                            // empty list.
                            FilterArguments.Add(Convert.ToDouble(argument, System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                    else
                    {
                        FilterArguments = new List<double>(); // set to empty
                    }
                }
                else
                {
                    FilterArguments = new List<double>(); // set to empty
                }
            }
            catch
            {
                FilterArguments = new List<double>(); // set to empty
            }
        }

        /// Fills PointCloudSettings's DriveThroughHorizontalOffset attribute from the given section
        private void GetDriveThroughHorizontalOffset(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("DriveThroughHorizontalOffset"))
                {
                    // Uses the current culture, matching the plain ToString in SetSections. Text
                    // that does not parse gives 0.0.
                    DriveThroughHorizontalOffset = Convert.ToDouble(section["DriveThroughHorizontalOffset"]);
                }
                else
                {
                    DriveThroughHorizontalOffset = 0.0;
                }
            }
            catch
            {
                DriveThroughHorizontalOffset = 0.0;
            }
        }

        /// Fills PointCloudSettings's DriveThroughVerticalOffset attribute from the given section
        private void GetDriveThroughVerticalOffset(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("DriveThroughVerticalOffset"))
                {
                    // Same current-culture parse as the horizontal offset; failure gives 0.0.
                    DriveThroughVerticalOffset = Convert.ToDouble(section["DriveThroughVerticalOffset"]);
                }
                else
                {
                    DriveThroughVerticalOffset = 0.0;
                }
            }
            catch
            {
                DriveThroughVerticalOffset = 0.0;
            }
        }

        /// Fills PointCloudSettings's ChainageStepSize attribute from the given section
        private void GetChainageStepSize(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ChainageStepSize"))
                {
                    // The value is kept as read, including zero or negative numbers; a missing key
                    // or unparsable text gives 5.0.
                    ChainageStepSize = Convert.ToDouble(section["ChainageStepSize"]);
                }
                else
                {
                    ChainageStepSize = 5.0;
                }
            }
            catch
            {
                ChainageStepSize = 5.0;
            }
        }
        
        /// Fills PointCloudSettings's Indicator2DColor attribute from the given section
        private void GetIndicator2DColor(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Indicator2DColor"))
                {
                    // Black is the fallback for a missing key and for text that FromHtml rejects.
                    Indicator2DColor = ColorTranslator.FromHtml(section["Indicator2DColor"]);
                }
                else
                {
                    Indicator2DColor = Color.Black;
                }
            }
            catch
            {
                Indicator2DColor = Color.Black;
            }
        }

        /// Fills PointCloudSettings's Indicator2DLineWidth attribute from the given section
        private void GetIndicator2DLineWidth(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Indicator2DLineWidth"))
                {
                    // Convert.ToSingle uses the current culture, matching the ToString used when
                    // writing.
                    Indicator2DLineWidth = Convert.ToSingle(section["Indicator2DLineWidth"]);
                }
                else
                {
                    Indicator2DLineWidth = 1.0f;
                }
            }
            catch
            {
                Indicator2DLineWidth = 1.0f;
            }
        }

        /// Fills PointCloudSettings's ShowIndicatorAxis attribute from the given section
        private void GetShowIndicatorAxis(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowIndicatorAxis"))
                {
                    // Same exact-"1" rule as the scene flags, with true as the default for a
                    // missing key.
                    ShowIndicatorAxis = section["ShowIndicatorAxis"] == "1" ? true : false;
                }
                else
                {
                    ShowIndicatorAxis = true;
                }
            }
            catch
            {
                ShowIndicatorAxis = true;
            }
        }

        /// Fills PointCloudSettings's Indicator3DColor attribute from the given section
        private void GetIndicator3DColor(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Indicator3DColor"))
                {
                    // Teal is the fallback for a missing key and for text that FromHtml rejects.
                    Indicator3DColor = ColorTranslator.FromHtml(section["Indicator3DColor"]);
                }
                else
                {
                    Indicator3DColor = Color.Teal;
                }
            }
            catch
            {
                Indicator3DColor = Color.Teal;
            }
        }

        /// Fills PointCloudSettings's Indicator3DOpacity attribute from the given section
        private void GetIndicator3DOpacity(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Indicator3DOpacity"))
                {
                    // Any integer is cast without checking that a matching OpacityPercent member
                    // exists; only unparsable text gives Opacity100.
                    Indicator3DOpacity = (OpacityPercent)Convert.ToInt32(section["Indicator3DOpacity"]);
                }
                else
                {
                    Indicator3DOpacity = OpacityPercent.Opacity100;
                }
            }
            catch
            {
                Indicator3DOpacity = OpacityPercent.Opacity100;
            }
        }

        /// Fills PointCloudSettings's Indicator3DSize attribute from the given section
        private void GetIndicator3DSize(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Indicator3DSize"))
                {
                    // Parsed in the current culture; failure gives 0.2.
                    Indicator3DSize = Convert.ToDouble(section["Indicator3DSize"]);
                }
                else
                {
                    Indicator3DSize = 0.2;
                }
            }
            catch
            {
                Indicator3DSize = 0.2;
            }
        }

        /// Fills PointCloudSettings's IntensityConverter.MinIntensity attribute from the given section
        private void GetMinimumIntensity(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("MinimumIntensity"))
                {
                    // Writes straight into IntensityConverter. Its derived colour list and
                    // fraction are not rebuilt here, but once, at the end of
                    // GetSettingsFromSection.
                    IntensityConverter.MinIntensity = 
                        Convert.ToInt32(section["MinimumIntensity"]);
                }
                else
                {
                    IntensityConverter.MinIntensity = 0;
                }
            }
            catch
            {
                IntensityConverter.MinIntensity = 0;
            }
        }

        /// Fills PointCloudSettings's IntensityConverter.MaxIntensity attribute from the given section
        private void GetMaximumIntensity(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("MaximumIntensity"))
                {
                    // No ordering check against the minimum is made; a missing key or unparsable
                    // text gives 65535.
                    IntensityConverter.MaxIntensity =
                        Convert.ToInt32(section["MaximumIntensity"]);
                }
                else
                {
                    IntensityConverter.MaxIntensity = 65535;
                }
            }
            catch
            {
                IntensityConverter.MaxIntensity = 65535;
            }
        }

        /// Fills PointCloudSettings's IntensityConverter.OutOfRangeMode attribute from the given section
        private void GetOutOfRangeMode(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("OutOfRangeMode"))
                {
                    // Read as an integer and stored on the converter; a missing key or unparsable
                    // text gives 0.
                    IntensityConverter.OutOfRangeMode =
                        Convert.ToInt32(section["OutOfRangeMode"]);
                }
                else
                {
                    IntensityConverter.OutOfRangeMode = 0;
                }
            }
            catch
            {
                IntensityConverter.OutOfRangeMode = 0;
            }
        }

        /// Fills the attribute PointCloudSettings.NumColors with values from the given section
        private void GetNumColors(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("NumColors"))
                {
                    // No range check is made, so a zero or negative NumColors is stored as read
                    // and reaches GenerateColorIndices as NumColors + 2; for example, -1 gives 1.
                    NumColors =
                        Convert.ToInt32(section["NumColors"]);
                }
                else
                {
                    NumColors = 3;
                }
            }
            catch
            {
                NumColors = 3;
            }
        }

        /// Fills PointCloudSettings's IntensityColors attribute from the given section
        private void GetIntensityColors(IniParser.Model.KeyDataCollection section)
        {
            try
            {
                // Starts from the six defaults so that positions the file omits or cannot express
                // keep their default colour. The list length never changes in this method.
                IntensityColors = new List<Color>()
                {
                    Color.Blue,
                    Color.Aqua,
                    Color.Green,
                    Color.Yellow,
                    Color.Orange,
                    Color.Red
                };
                if (section.ContainsKey("IntensityColors"))
                {
                    // Split on commas only, matching how SetSections joins the colours.
                    String[] intensityColors = section["IntensityColors"].Split(
                        new char[] { ',' });
                    // The loop is bounded by the six-entry list, not by the file, so colours past
                    // the sixth are ignored. The break handles shorter input: "#FF0000,#00FF00"
                    // replaces only Blue and Aqua.
                    for (Int32 i = 0; i < IntensityColors.Count; i++)
                    {
                        if (i >= intensityColors.Length) break;
                        // This inner catch lets one unparsable entry keep its default without
                        // affecting its neighbours; for example, "#FF0000,bad,#0000FF" changes
                        // only positions 0 and 2.
                        try
                        {
                            Color newColor =
                                ColorTranslator.FromHtml(intensityColors[i]);
                            IntensityColors[i] = newColor;
                        }
                        catch
                        {
                            
                        }
                    }
                }
            }
            catch
            {
                // Reached only if the lookup or the split throws, since colour parsing has its own
                // catch. It reassigns the same six defaults.
                IntensityColors = new List<Color>()
                {
                    Color.Blue,
                    Color.Aqua,
                    Color.Green,
                    Color.Yellow,
                    Color.Orange,
                    Color.Red
                };
            }
        }

        #region Brushes, Colors, Etc.

        /// Returns the PointSize of the given scene type
        public Int32 GetPointSize(SceneType type = SceneType.DEFAULT)
        {
            // ORIGINAL and SELECTION map to the stored values. Any other value, including the
            // parameter default SceneType.DEFAULT, gets a fixed 2 that ignores the settings.
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriPointSize;
                case SceneType.SELECTION:
                    return SelPointSize;
                default:
                    return 2;
            }
        }

        /// Returns the ColorType of the given scene type
        public ColorType GetColorType(SceneType type = SceneType.DEFAULT)
        {
            // Other scene types always get RGB, regardless of either stored colouring mode.
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriPointColor;
                case SceneType.SELECTION:
                    return SelPointColor;
                default:
                    return ColorType.RGB;
            }
        }

        /// Returns the background Color of the given scene type
        public Color GetBackgroundColor(SceneType type = SceneType.DEFAULT)
        {
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriBackgroundColor;
                case SceneType.SELECTION:
                    return SelBackgroundColor;
                default:
                    // For scene types other than the two stored ones, the background is the fixed
                    // colour (0, 79, 150), not the DimGray default of the stored properties.
                    return Color.FromArgb(0, 79, 150);
            }
        }
        
        /// Returns the status of ShowLines of the given scene type
        public Boolean GetShowLines(SceneType type = SceneType.DEFAULT)
        {
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriShowLines;
                case SceneType.SELECTION:
                    return SelShowLines;
                default:
                    // Other scene types always show lines.
                    return true;
            }
        }

        /// Returns the status of ShowPoints of the given scene type
        public Boolean GetShowPoints(SceneType type = SceneType.DEFAULT)
        {
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriShowPoints;
                case SceneType.SELECTION:
                    return SelShowPoints;
                default:
                    // Other scene types always show points.
                    return true;
            }
        }

        /// Returns the status of ShowPointCloud of the given scene type
        public Boolean GetShowPointCloud(SceneType type = SceneType.DEFAULT)
        {
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriShowPointCloud;
                case SceneType.SELECTION:
                    return SelShowPointCloud;
                default:
                    // Other scene types always show the point cloud.
                    return true;
            }
        }

        /// Returns the status of ShowString of the given scene type
        public Boolean GetShowString(SceneType type = SceneType.DEFAULT)
        {
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriShowString;
                case SceneType.SELECTION:
                    return SelShowString;
                default:
                    // Other scene types get true, while both stored ShowString flags default to
                    // false.
                    return true;
            }
        }

        /// Returns the status of ShowSelectionZones of the given scene type
        public Boolean GetShowSelectionZones(SceneType type = SceneType.DEFAULT)
        {
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriShowSelectionZones;
                case SceneType.SELECTION:
                    return SelShowSelectionZones;
                default:
                    // Other scene types get true, while the stored selection-zone flags default to
                    // false.
                    return true;
            }
        }

        /// Returns the status of ShowDeselectionZones of the given scene type
        public Boolean GetShowDeselectionZones(SceneType type = SceneType.DEFAULT)
        {
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriShowDeselectionZones;
                case SceneType.SELECTION:
                    return SelShowDeselectionZones;
                default:
                    // Other scene types get true, while the stored deselection-zone flags default
                    // to false.
                    return true;
            }
        }

        /// Returns the status of ShowShape of the given scene type
        public Boolean GetShowShape(SceneType type = SceneType.DEFAULT)
        {
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriShowShape;
                case SceneType.SELECTION:
                    return SelShowShape;
                default:
                    // Other scene types get false, the same as the stored shape-flag defaults.
                    return false;
            }
        }

        /// Returns the status of ShowSectionMarkers of the given scene type
        public Boolean GetShowSectionMarkers(SceneType type = SceneType.DEFAULT)
        {
            switch (type)
            {
                case SceneType.ORIGINAL:
                    return OriShowSectionMarkers;
                case SceneType.SELECTION:
                    return SelShowSectionMarkers;
                default:
                    // Other scene types get false, the same as the stored section-marker defaults.
                    return false;
            }
        }

        #endregion

        /// Return a copy of the current instance
        public PointCloudSettings Copy()
        {
            // Runs the parameterless constructor first, so defaults and a rebuilt converter exist
            // and are then overwritten by the initializer. IntensityColors is copied with ToList,
            // while FilterArguments is assigned by reference, so both instances hold the same
            // filter list object. The converter comes from IntensityConverter.Copy and is not
            // regenerated here.
            return new PointCloudSettings()
            {
                OriShowLines = this.OriShowLines,
                OriShowPoints = this.OriShowPoints,
                OriShowPointCloud = this.OriShowPointCloud,
                OriShowString = this.OriShowString,
                OriShowSelectionZones = this.OriShowSelectionZones,
                OriShowDeselectionZones = this.OriShowDeselectionZones,
                OriShowShape = this.OriShowShape,
                OriShowSectionMarkers = this.OriShowSectionMarkers,

                SelShowLines = this.SelShowLines,
                SelShowPoints = this.SelShowPoints,
                SelShowPointCloud = this.SelShowPointCloud,
                SelShowString = this.SelShowString,
                SelShowSelectionZones = this.SelShowSelectionZones,
                SelShowDeselectionZones = this.SelShowDeselectionZones,
                SelShowShape = this.SelShowShape,
                SelShowSectionMarkers = this.SelShowSectionMarkers,

                OriPointSize = this.OriPointSize,
                OriPointColor = this.OriPointColor,
                OriBackgroundColor = this.OriBackgroundColor,

                SelPointSize = this.SelPointSize,
                SelPointColor = this.SelPointColor,
                SelBackgroundColor = this.SelBackgroundColor,

                SplitDist1 = this.SplitDist1,
                SplitDist2 = this.SplitDist2,
                StringThickness = this.StringThickness,
                StringColor = this.StringColor,
                
                FilterType = this.FilterType,
                FilterArguments = this.FilterArguments,

                DriveThroughHorizontalOffset = this.DriveThroughHorizontalOffset,
                DriveThroughVerticalOffset = this.DriveThroughVerticalOffset,
                ChainageStepSize = this.ChainageStepSize,
                Indicator2DColor = this.Indicator2DColor,
                Indicator2DLineWidth = this.Indicator2DLineWidth,
                ShowIndicatorAxis = this.ShowIndicatorAxis,
                Indicator3DColor = this.Indicator3DColor,
                Indicator3DOpacity = this.Indicator3DOpacity,
                Indicator3DSize = this.Indicator3DSize,
                IntensityConverter = this.IntensityConverter.Copy(),
                NumColors = this.NumColors,
                IntensityColors = this.IntensityColors.ToList()
            };
        }


        /// Return a copy of the current instance with default display settings
        public PointCloudSettings DefaultDisplaySettings()
        {
            // Starts from a Copy, so the show flags, split distances and filter settings carry
            // over unchanged. Everything assigned below returns to its constructor default.
            PointCloudSettings newSettings = this.Copy();
            newSettings.OriPointSize = 2;
            newSettings.OriPointColor = ColorType.RGB;
            newSettings.OriBackgroundColor = Color.DimGray;

            newSettings.SelPointSize = 2;
            newSettings.SelPointColor = ColorType.RGB;
            newSettings.SelBackgroundColor = Color.DimGray;

            newSettings.StringThickness = 1;
            // Color.Black has the same ARGB value as the FromArgb(0, 0, 0) used elsewhere, but
            // System.Drawing equality also compares named-colour state, so == between the two is
            // false.
            newSettings.StringColor = Color.Black;
            newSettings.DriveThroughHorizontalOffset = 0;
            newSettings.DriveThroughVerticalOffset = 0;
            newSettings.ChainageStepSize = 5;
            newSettings.Indicator2DColor = Color.Black;
            newSettings.Indicator2DLineWidth = 1.0f;
            newSettings.ShowIndicatorAxis = true;
            newSettings.Indicator3DColor = Color.Teal;
            newSettings.Indicator3DOpacity = OpacityPercent.Opacity100;
            newSettings.Indicator3DSize = 0.2;
            // These change the converter obtained through Copy, and they are set before the
            // rebuild below, in the same order GetSettingsFromDefault uses.
            newSettings.IntensityConverter.MinIntensity = 0;
            newSettings.IntensityConverter.MaxIntensity = 65535;
            newSettings.IntensityConverter.OutOfRangeMode = 0;
            newSettings.NumColors = 3;
            newSettings.IntensityColors = new List<Color>()
            {
                Color.Blue,
                Color.Aqua,
                Color.Green,
                Color.Yellow,
                Color.Orange,
                Color.Red
            };
            // Rebuilds the converter from NumColors + 2 = 5 and the six default colours, as the
            // constructor default path does.
            newSettings.IntensityConverter.IntensityColorList =
                newSettings.IntensityConverter.GenerateColorList(
                    newSettings.IntensityConverter.GenerateColorIndices(
                        newSettings.NumColors + 2), newSettings.IntensityColors);
            newSettings.IntensityConverter.GenerateIntensityFraction();
            // Returns the new instance; none of this instance's own properties are assigned in
            // this method.
            return newSettings;
        }
    }
}
