/*
 * Holds the tunnel display and calculation options, starting from fixed defaults that the "Tunnel"
 * section of an INI file can overlay. LoadSettings finds and parses the file.
 * GetSettingsFromSection reads each key through GetDouble, GetBool or GetColor, each falling back
 * to the value already held, and then pulls numbers that are out of range back to defaults.
 * CreateSectionForFile goes the other way and writes every property under the same key names, so a
 * section it writes reads back through the same getters. Numbers are written and parsed with the
 * current culture.
 */
using System;
using System.Drawing;
using IniParser.Model;
using IniParser.Parser;
using BELMETO.Models;
using BELMETO.Services;

namespace BELMETO.Settings
{
    /// <summary>
    /// The tunnel section ("Tunnel") of the settings file: shape display, best fit, clearance
    /// tolerance and over/underbreak shading, and the rail gauge used for cant.
    /// </summary>
    public class TunnelSettings
    {
        /// <summary>
        /// The one section name, both read by LoadSettings and written by CreateSectionForFile.
        /// </summary>
        public const string SectionName = "Tunnel";

        /// <summary>Rail gauge (m) over which cant is measured.</summary>
        public double Gauge { get; set; }

        public bool IsSingleShape { get; set; }
        public bool HoldVerticalAlignment { get; set; }

        /// <summary>Clearances larger than this are left out of the results; 1e20 means none are.</summary>
        public double ExcludeClearences { get; set; }

        /// <summary>0 fitted circle, 1 fitted to the points (shift), 2 no best fit (see BestFitEquationType).</summary>
        public int BestFitMethod { get; set; }
        public double Tolerance { get; set; }
        public Color WithinTolerance { get; set; }
        public Color OutOfTolerance { get; set; }
        public bool ApplyCurveFitting { get; set; }

        /// <summary>Step (m) at which arcs of a shape are split into chords for calculation.</summary>
        public double StepSize { get; set; }

        public bool DisplayOverbreak { get; set; }
        /// <summary>
        /// Stored in the file as the integer value of FillType.
        /// </summary>
        public FillType OverbreakShadingType { get; set; }
        public Color OverbreakShadingColor { get; set; }
        public bool DisplayUnderbreak { get; set; }
        public FillType UnderbreakShadingType { get; set; }
        public Color UnderbreakShadingColor { get; set; }

        public Color ShapeColor { get; set; }
        /// <summary>
        /// Written as the integer value of OpacityPercent; a value read back that the enum does not
        /// define becomes Opacity50.
        /// </summary>
        public OpacityPercent ShapeOpacity { get; set; }
        public Color RailColor { get; set; }
        public Color IntervalColor { get; set; }
        public bool ShowRails { get; set; }
        public bool ShowIntervals { get; set; }
        public double ChainageInterval { get; set; }

        #region Constructor

        /// <summary>Starts from the built-in defaults without reading any file.</summary>
        public TunnelSettings()
        {
            // Every property gets its default here, so an instance is complete before any file is
            // read.
            GetSettingsFromDefault();
        }

        #endregion

        #region Public

        /// <summary>
        /// Reads the "Tunnel" section of the settings file over the current values. Keys that are
        /// absent or unreadable keep their values, and so does everything when the file or the
        /// section is missing.
        /// </summary>
        public void LoadSettings(string filepath)
        {
            // Null when there is no file or no Tunnel section, or when the file cannot be parsed;
            // the current values are then kept.
            var section = GetSectionDataFromFile(filepath);
            if (section != null)
            {
                GetSettingsFromSection(section);
            }
        }

        public SectionData CreateSectionForFile()
        {
            // Returns a new section on each call, holding every key in the order SetSections adds
            // them.
            var section = new SectionData(SectionName);
            var keyData = new KeyDataCollection();
            SetSections(ref keyData);
            section.Keys = keyData;
            return section;
        }

        /// <summary>A copy with the display defaults; the gauge, which belongs to the project, is kept.</summary>
        public TunnelSettings DefaultDisplaySettings()
        {
            // The constructor fills in every display default, so only Gauge has to be carried
            // over.
            var copy = new TunnelSettings();
            copy.Gauge = Gauge;
            return copy;
        }

        #endregion

        #region Private

        private KeyDataCollection GetSectionDataFromFile(string filepath)
        {
            try
            {
                // Backslashes become the platform separator only for the existence check, so a
                // Windows-style path is found on other systems; the parse below gets the path as
                // given.
                if (string.IsNullOrEmpty(filepath) || !System.IO.File.Exists(filepath.Replace('\\', System.IO.Path.DirectorySeparatorChar)))
                {
                    return null;
                }
                // Helpers.GetSaneIniFile supplies the INI text that IniDataParser parses.
                var parser = new IniDataParser().Parse(Helpers.GetSaneIniFile(filepath));
                return parser.Sections.ContainsSection(SectionName) ? parser.Sections[SectionName] : null;
            }
            catch (Exception ex)
            {
                // Any read or parse error is written to the console and handled like a missing
                // file.
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        private void GetSettingsFromDefault()
        {
            Gauge = 1.435;
            IsSingleShape = true;
            HoldVerticalAlignment = false;
            ExcludeClearences = 1e20;
            // 2 is the no-best-fit choice.
            BestFitMethod = 2;
            Tolerance = 0.05;
            WithinTolerance = Color.LimeGreen;
            OutOfTolerance = Color.Red;
            ApplyCurveFitting = false;
            StepSize = 0.1;
            DisplayOverbreak = true;
            OverbreakShadingType = FillType.SOLIDFILL;
            OverbreakShadingColor = Color.Red;
            DisplayUnderbreak = true;
            UnderbreakShadingType = FillType.SOLIDFILL;
            UnderbreakShadingColor = Color.Blue;
            ShapeColor = Color.Yellow;
            ShapeOpacity = OpacityPercent.Opacity50;
            RailColor = Color.DarkGray;
            IntervalColor = Color.White;
            ShowRails = true;
            ShowIntervals = true;
            ChainageInterval = 10.0;
        }

        private void GetSettingsFromSection(KeyDataCollection section)
        {
            // Each getter gets the current value as its fallback, so a missing or bad key leaves
            // that property as it was.
            Gauge = GetDouble(section, "Gauge", Gauge);
            IsSingleShape = GetBool(section, "IsSingleShape", IsSingleShape);
            HoldVerticalAlignment = GetBool(section, "HoldVerticalAlignment", HoldVerticalAlignment);
            // The key is spelled "ExcludeClearances" while the property is ExcludeClearences;
            // SetSections writes the same key, so the two must change together.
            ExcludeClearences = GetDouble(section, "ExcludeClearances", ExcludeClearences);
            // The cast truncates toward zero, so "1.7" gives 1 and "-0.5" gives 0.
            BestFitMethod = (int)GetDouble(section, "BestFitMethod", BestFitMethod);
            Tolerance = GetDouble(section, "Tolerance", Tolerance);
            WithinTolerance = GetColor(section, "WithinTolerance", WithinTolerance);
            OutOfTolerance = GetColor(section, "OutOfTolerance", OutOfTolerance);
            ApplyCurveFitting = GetBool(section, "ApplyCurveFitting", ApplyCurveFitting);
            StepSize = GetDouble(section, "StepSize", StepSize);
            DisplayOverbreak = GetBool(section, "DisplayOverbreak", DisplayOverbreak);
            // Enum values are read as numbers and cast; a number that FillType does not define
            // passes the cast unchanged and is caught by the checks below.
            OverbreakShadingType = (FillType)(int)GetDouble(section, "OverbreakShadingType", (int)OverbreakShadingType);
            OverbreakShadingColor = GetColor(section, "OverbreakShadingColor", OverbreakShadingColor);
            DisplayUnderbreak = GetBool(section, "DisplayUnderbreak", DisplayUnderbreak);
            UnderbreakShadingType = (FillType)(int)GetDouble(section, "UnderbreakShadingType", (int)UnderbreakShadingType);
            UnderbreakShadingColor = GetColor(section, "UnderbreakShadingColor", UnderbreakShadingColor);
            ShapeColor = GetColor(section, "ShapeColor", ShapeColor);
            ShapeOpacity = (OpacityPercent)(int)GetDouble(section, "ShapeOpacity", (int)ShapeOpacity);
            RailColor = GetColor(section, "RailColor", RailColor);
            IntervalColor = GetColor(section, "IntervalColor", IntervalColor);
            ShowRails = GetBool(section, "ShowRails", ShowRails);
            ShowIntervals = GetBool(section, "ShowIntervals", ShowIntervals);
            ChainageInterval = GetDouble(section, "ChainageInterval", ChainageInterval);

            // Values outside the ranges the dialogs offer keep the current ones.
            if (BestFitMethod < 0 || BestFitMethod > 2) BestFitMethod = 2;
            // A cast never fails on an undefined number, so IsDefined is what turns one such as 99
            // into SOLIDFILL.
            if (!Enum.IsDefined(typeof(FillType), OverbreakShadingType)) OverbreakShadingType = FillType.SOLIDFILL;
            if (!Enum.IsDefined(typeof(FillType), UnderbreakShadingType)) UnderbreakShadingType = FillType.SOLIDFILL;
            if (!Enum.IsDefined(typeof(OpacityPercent), ShapeOpacity)) ShapeOpacity = OpacityPercent.Opacity50;
            // A zero or negative step goes back to the default of 0.1.
            if (StepSize <= 0) StepSize = 0.1;
        }

        private void SetSections(ref KeyDataCollection section)
        {
            section.AddKey("Gauge", Gauge.ToString());
            // Booleans are written as "1" or "0", which GetBool maps back to true and false.
            section.AddKey("IsSingleShape", IsSingleShape ? "1" : "0");
            section.AddKey("HoldVerticalAlignment", HoldVerticalAlignment ? "1" : "0");
            section.AddKey("ExcludeClearances", ExcludeClearences.ToString());
            section.AddKey("BestFitMethod", BestFitMethod.ToString());
            section.AddKey("Tolerance", Tolerance.ToString());
            // Colours are written through Conversions.RGBToHex and read back with
            // ColorTranslator.FromHtml.
            section.AddKey("WithinTolerance", Conversions.RGBToHex(WithinTolerance));
            section.AddKey("OutOfTolerance", Conversions.RGBToHex(OutOfTolerance));
            section.AddKey("ApplyCurveFitting", ApplyCurveFitting ? "1" : "0");
            section.AddKey("StepSize", StepSize.ToString());
            section.AddKey("DisplayOverbreak", DisplayOverbreak ? "1" : "0");
            // Enums are written as their integer values, the form that GetSettingsFromSection
            // casts back.
            section.AddKey("OverbreakShadingType", ((int)OverbreakShadingType).ToString());
            section.AddKey("OverbreakShadingColor", Conversions.RGBToHex(OverbreakShadingColor));
            section.AddKey("DisplayUnderbreak", DisplayUnderbreak ? "1" : "0");
            section.AddKey("UnderbreakShadingType", ((int)UnderbreakShadingType).ToString());
            section.AddKey("UnderbreakShadingColor", Conversions.RGBToHex(UnderbreakShadingColor));
            section.AddKey("ShapeColor", Conversions.RGBToHex(ShapeColor));
            section.AddKey("ShapeOpacity", ((int)ShapeOpacity).ToString());
            section.AddKey("RailColor", Conversions.RGBToHex(RailColor));
            section.AddKey("IntervalColor", Conversions.RGBToHex(IntervalColor));
            section.AddKey("ShowRails", ShowRails ? "1" : "0");
            section.AddKey("ShowIntervals", ShowIntervals ? "1" : "0");
            section.AddKey("ChainageInterval", ChainageInterval.ToString());
        }

        /// <summary>A missing key or a value that does not parse gives the fallback.</summary>
        private static double GetDouble(KeyDataCollection section, string key, double fallback)
        {
            try
            {
                return section.ContainsKey(key) ? Convert.ToDouble(section[key]) : fallback;
            }
            catch
            {
                return fallback;
            }
        }

        /// <summary>"1" (or any number equal to 1) is true, other numbers false, text that is not a number the fallback.</summary>
        private static bool GetBool(KeyDataCollection section, string key, bool fallback)
        {
            try
            {
                // Only a value equal to exactly 1 after parsing is true, so "2" reads as false.
                return section.ContainsKey(key) ? Convert.ToDouble(section[key]) == 1 : fallback;
            }
            catch
            {
                return fallback;
            }
        }

        private static Color GetColor(KeyDataCollection section, string key, Color fallback)
        {
            try
            {
                // ColorTranslator.FromHtml reads text such as "#FF0000" or a colour name; text it
                // cannot read throws and gives the fallback.
                return section.ContainsKey(key) ? ColorTranslator.FromHtml(section[key]) : fallback;
            }
            catch
            {
                return fallback;
            }
        }

        #endregion
    }
}
