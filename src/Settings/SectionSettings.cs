/*
 * Holds the display and sectioning options for a cross-section view and moves them to and from the
 * "CrossSection" section of an INI file. A constructor either takes a file path, which is parsed
 * and searched for that section, or takes a key collection directly; when neither yields a
 * section, the properties are set from hard-coded defaults. Reading goes through one small getter
 * per key, and each getter falls back to its own default on a missing or unparsable value, so a
 * damaged file still gives a complete object. CreateSectionForFile writes the same keys back, and
 * Copy and DefaultDisplaySettings return new instances without changing the current one.
 */
using IniParser.Model;
using IniParser.Parser;
using BELMETO;
using BELMETO.Models;
using BELMETO.Services;
using System;
using System.Drawing;

namespace BELRORO.Settings
{
    public class SectionSettings
    {
        public double LengthIncrement { get; set; }
        public double SweepIncrement { get; set; }
        public double BearingIncrement { get; set; }

        public double Length { get; set; }
        public double SweepDistance { get; set; }
        public double VtSweepDistance { get; set; }
        public double Bearing { get; set; }

        public double PointSize { get; set; }
        public bool UsePointColor { get; set; }
        public Color PointColor { get; set; }

        public bool ShowClosest { get; set; }

        public double ClosestPointSize { get; set; }
        public bool UseClosestPointColor { get; set; }
        public Color ClosestPointColor { get; set; }

        public bool ShowBounds { get; set; }
        public bool ShowDirectionArrow { get; set; }
        public Color BackgroundColor { get; set; }

        public bool UsePerpendicularSection { get; set; }
        public bool ShowPlotArea { get; set; }

        public bool LockToAlignment { get; set; }
        /// <summary>
        /// Public field, not a property; it is not written by SetSections, not read back from a
        /// file and not carried over by Copy, so every new instance starts with false.
        /// </summary>
        public bool SectionLocked = false;

        public int Width { get; set; }
        public int Height { get; set; }
        public int RightSplitterDist { get; set; }

        public bool AddToCrossSection { get; set; }

        /// <summary>
        /// On load only 0 or 1 is kept; any other stored number becomes 0.
        /// </summary>
        public int StartChainageMethod { get; set; }
        /// <summary>
        /// On load only 0, 1 or 2 is kept; any other stored number becomes 0.
        /// </summary>
        public int IntervalMethod { get; set; }
        /// <summary>
        /// On load a negative stored count is raised to 0.
        /// </summary>
        public int MinSectionPoints { get; set; }
        public bool ClipOutsideSection { get; set; }

        /// <summary>
        /// Both start at 1e20 and are neither persisted nor copied, so a new or copied instance
        /// always begins with this value.
        /// </summary>
        public double LastStartChaiange = 1e20;
        public double LastInterval = 1e20;

        #region Constructor

        /// <summary>
        /// The defaults are applied before any object initializer runs, which Copy relies on when
        /// it overwrites them.
        /// </summary>
        public SectionSettings()
        {
            GetSettingsFromDefault();
        }

        /// <summary>
        /// A file that cannot be read or parsed, or one without a CrossSection section, leaves the
        /// object on defaults rather than throwing.
        /// </summary>
        public SectionSettings(string filepath)
        {
            var section = GetSectionDataFromFile(filepath);

            if(section != null)
            {
                GetSettingsFromSection(section);
            }
            else
            {
                GetSettingsFromDefault();
            }

        }

        /// <summary>
        /// A null collection gives the defaults; a non-null one is read key by key, so any key it
        /// lacks still gets that key's own default.
        /// </summary>
        public SectionSettings(KeyDataCollection section)
        {
            if (section != null)
            {
                GetSettingsFromSection(section);
            }
            else
            {
                GetSettingsFromDefault();
            }
        }

        #endregion


        #region Public

        /// <summary>
        /// Builds a new section from the current property values on each call; nothing in this
        /// instance changes.
        /// </summary>
        public SectionData CreateSectionForFile()
        {
            // The section written here is named "CrossSection", and it carries every persisted key
            // that SetSections adds.
            var section = new SectionData("CrossSection");
            var keyData = new KeyDataCollection();

            // The keys are added to a fresh collection that is then assigned to the section, so
            // the result holds only the keys SetSections adds.
            SetSections(ref keyData);

            section.Keys = keyData;

            return section;
        }

        #endregion

        #region Private

        /// <summary>
        /// Each getter reads one key and assigns one property without looking at any other
        /// property, so the call order carries no dependency and a bad value resets only its own
        /// key. SectionLocked, LastStartChaiange and LastInterval are not read here.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section)
        {
            GetLength(section);
            GetSweepDistance(section);
            GetVtSweepDistance(section);
            GetBearing(section);
            GetShowBounds(section);
            GetLengthIncrement(section);
            GetSweepIncrement(section);
            GetBearingIncrement(section);
            GetPointSize(section);
            GetUsePointColor(section);
            GetPointColor(section);

            GetShowClosest(section);
            GetClosestPointSize(section);
            GetUseClosestPointColor(section); 
            GetClosestPointColor(section);

            GetUsePerpendicularSection(section);
            GetShowDirectionArrow(section); 
            GetBackgroundcolor(section);

            GetShowPlotArea(section);
            GetLockToAlignment(section);

            GetAddToCrossSection(section);

            GetWidth(section);
            GetHeight(section);
            GetRightSplitterDist(section);

            GetStartChainageMethod(section);
            GetIntervalMethod(section);
            GetMinSectionPoints(section);
            GetClipOutsideSection(section);
        }

        private KeyDataCollection GetSectionDataFromFile(string filepath)
        {
            try
            {
                // Helpers.GetSaneIniFile supplies the text handed to the parser; an exception from
                // it or from parsing is caught below.
                var parser = new IniDataParser().Parse(Helpers.GetSaneIniFile(filepath));

                // This name must match the one CreateSectionForFile writes, or saved settings
                // would not be found on the next load.
                return parser.Sections.ContainsSection("CrossSection") ? parser.Sections["CrossSection"] : null;
            }
            catch (Exception ex)
            {
                // The error only goes to the console; the caller gets null and falls back to
                // defaults.
                System.Console.WriteLine(ex.Message);
                return null;
            }
        }

        private void SetSections(ref KeyDataCollection section)
        {
            section.AddKey("Length", Length.ToString());
            section.AddKey("SweepDistance", SweepDistance.ToString());
            section.AddKey("VtSweepDistance", VtSweepDistance.ToString());
            section.AddKey("Bearing", Bearing.ToString());
            section.AddKey("ShowBounds", ShowBounds ? "1" : "0");
            section.AddKey("LengthIncrement", LengthIncrement.ToString());
            section.AddKey("SweepIncrement", SweepIncrement.ToString());
            section.AddKey("BearingIncrement", BearingIncrement.ToString());

            section.AddKey("PointSize", PointSize.ToString());
            section.AddKey("UsePointColor", UsePointColor ? "1" : "0");
            // Colours are stored as text from Conversions.RGBToHex and read back with
            // ColorTranslator.FromHtml; text that FromHtml rejects makes the getter use that
            // colour's default.
            section.AddKey("PointColor", Conversions.RGBToHex(PointColor));

            section.AddKey("ShowClosest", ShowClosest ? "1" : "0");
            section.AddKey("ClosestPointSize", ClosestPointSize.ToString()); ;
            section.AddKey("UseClosestPointColor", UseClosestPointColor ? "1" : "0");
            section.AddKey("ClosestPointColor", Conversions.RGBToHex(ClosestPointColor));

            section.AddKey("UsePerpendicularSection", UsePerpendicularSection ? "1" : "0");
            section.AddKey("ShowDirectionArrow", ShowDirectionArrow ? "1" : "0");
            section.AddKey("BackgroundColor", Conversions.RGBToHex(BackgroundColor));

            section.AddKey("ShowPlotArea", ShowPlotArea ? "1" : "0");
            section.AddKey("LockToAlignment", LockToAlignment ? "1" : "0");

            section.AddKey("Width", Width.ToString());
            section.AddKey("Height", Height.ToString());
            section.AddKey("RightSplitterDist", RightSplitterDist.ToString());

            section.AddKey("AddToCrossSection", AddToCrossSection ? "1" : "0");

            section.AddKey("StartChainageMethod", StartChainageMethod.ToString());
            section.AddKey("IntervalMethod", IntervalMethod.ToString());
            section.AddKey("MinSectionPoints", MinSectionPoints.ToString());
            section.AddKey("ClipOutsideSection", ClipOutsideSection ? "1" : "0");
        }

        /// <summary>
        /// These values match the fallbacks in the per-key getters, so a missing file and an empty
        /// CrossSection section give the same settings. AddToCrossSection is not assigned here and
        /// keeps false, which is also what its getter gives for a missing key.
        /// </summary>
        private void GetSettingsFromDefault() 
        {
            Length = 5;
            SweepDistance = 0.5;
            VtSweepDistance = 0.0;
            Bearing = 90;
            ShowBounds = true;

            UsePerpendicularSection = false;
            BackgroundColor = Color.DimGray;
            ShowDirectionArrow = true;

            LengthIncrement = 0.2;
            SweepIncrement = 0.1;
            BearingIncrement = 1.0;

            PointSize = 2;
            UsePointColor = true;
            PointColor = Color.Black;

            ShowClosest = true;
            ClosestPointSize = 4; 
            UseClosestPointColor = false;
            ClosestPointColor = Color.Magenta;

            ShowPlotArea = false;
            LockToAlignment = false;

            // Window size and splitter position; none of the three is range-checked when loaded.
            Width = 658;
            Height = 490;
            RightSplitterDist = 465;

            StartChainageMethod = 0;
            IntervalMethod = 0;
            MinSectionPoints = 0;
            ClipOutsideSection = false;
        }

        private void GetLength(KeyDataCollection section) 
        {
            try
            {
                Length = section.ContainsKey("Length") ? Convert.ToDouble(section["Length"]) : 5d;
            }
            catch
            {
                Length = 5d;
            }
        }

        private void GetSweepDistance(KeyDataCollection section) 
        {
            try
            {
                SweepDistance = section.ContainsKey("SweepDistance") ? Convert.ToDouble(section["SweepDistance"]) : 0.5d;
            }
            catch
            {
                SweepDistance = 0.5d;
            }
        }

        private void GetVtSweepDistance(KeyDataCollection section)
        {
            try
            {
                // Falls back to 0 when missing or unreadable, with no range check.
                VtSweepDistance = section.ContainsKey("VtSweepDistance") ? Convert.ToDouble(section["VtSweepDistance"]) : 0.0d;
            }
            catch
            {
                VtSweepDistance = 0.0d;
            }
        }

        private void GetBearing(KeyDataCollection section) 
        {            
            try
            {
                // A missing key gives 90 and skips the wrap below in effect, since 90 is already
                // in range.
                Bearing = section.ContainsKey("Bearing") ? Convert.ToDouble(section["Bearing"]) : 90d;


                // Only one 360-degree step is applied: 400 becomes 40 and -30 becomes 330, while
                // 360 stays 360 and 800 becomes 440.
                if (Bearing > 360)
                {
                    Bearing -= 360d;
                }
                else if(Bearing  < 0)
                {
                    Bearing += 360;
                }
            }
            catch
            {
                Bearing = 90d;
            }            
        }

        private void GetShowBounds(KeyDataCollection section) 
        {
            try
            {
                // A stored 1 (or 1.0) gives true and 0 gives false. Text that is not a number
                // throws and falls back to true, so an unreadable value turns the bounds on.
                ShowBounds = section.ContainsKey("ShowBounds") ? Convert.ToDouble(section["ShowBounds"]) == 1 : true;
            }
            catch
            {
                ShowBounds = true;
            }            
        }

        private void GetLengthIncrement(KeyDataCollection section) 
        {
            try
            {
                // The three increments default to 0.2, 0.1 and 1 here and in
                // GetSettingsFromDefault; none is range-checked, so a stored 0 or negative step
                // loads as stored.
                LengthIncrement = section.ContainsKey("LengthIncrement") ? Convert.ToDouble(section["LengthIncrement"]) : 0.2d;
            }
            catch
            {
                LengthIncrement = 0.2;
            }            
        }
        private void GetSweepIncrement(KeyDataCollection section) 
        {
            try
            {
                SweepIncrement = section.ContainsKey("SweepIncrement") ? Convert.ToDouble(section["SweepIncrement"]) : 0.1d;
            }
            catch
            {
                SweepIncrement = 0.1d;
            }
        }

        private void GetBearingIncrement(KeyDataCollection section) 
        {
            try
            {
                BearingIncrement = section.ContainsKey("BearingIncrement") ? Convert.ToDouble(section["BearingIncrement"]) : 1d;
            }
            catch
            {
                BearingIncrement = 1d;
            }            
        }

        private void GetPointSize(KeyDataCollection section) 
        {
            try
            {
                PointSize = section.ContainsKey("PointSize") ? Convert.ToDouble(section["PointSize"]) : 2d;

                // Clamped to 1 through 20: a stored 0.5 becomes 1 and 25 becomes 20.
                if (PointSize > 20)
                {
                    PointSize = 20;
                }
                else if(PointSize < 1)
                {
                    PointSize = 1;
                }
            }
            catch
            {
                PointSize = 2d;
            }            
        }

        private void GetUsePointColor(KeyDataCollection section) 
        {
            try
            {
                UsePointColor = section.ContainsKey("UsePointColor") ? Convert.ToDouble(section["UsePointColor"]) == 1 : true;
            }
            catch
            {
                UsePointColor = true;
            }            
        }

        private void GetPointColor(KeyDataCollection section) 
        {
            try
            {
                // ColorTranslator.FromHtml accepts hex forms such as #000000 and known colour
                // names; text it rejects throws and yields black.
                PointColor = section.ContainsKey("PointColor") ? ColorTranslator.FromHtml(section["PointColor"]) : Color.Black;
            }
            catch
            {
                PointColor = Color.Black;
            }           
        }

        private void GetShowClosest(KeyDataCollection section) 
        {
            try
            {
                ShowClosest = section.ContainsKey("ShowClosest") ? Convert.ToDouble(section["ShowClosest"]) == 1 : true;
            }
            catch
            {
                ShowClosest = true;
            }            
        }

        private void GetClosestPointSize(KeyDataCollection section) 
        {
            try
            {
                ClosestPointSize = section.ContainsKey("ClosestPointSize") ? Convert.ToDouble(section["ClosestPointSize"]) : 4d;

                // Clamped to 2 through 40: a stored 1 becomes 2 and 50 becomes 40.
                if (ClosestPointSize > 40)
                {
                    ClosestPointSize = 40;
                }
                else if(ClosestPointSize < 2)
                {
                    ClosestPointSize = 2;
                }
            }
            catch
            {
                ClosestPointSize = 4d;
            }         
        }

        private void GetUseClosestPointColor(KeyDataCollection section) 
        {
            try
            {
                // Unlike UsePointColor, this flag defaults to false when the key is missing or
                // unreadable.
                UseClosestPointColor = section.ContainsKey("UseClosestPointColor") ? Convert.ToDouble(section["UseClosestPointColor"]) == 1 : false;
            }
            catch
            {
                UseClosestPointColor = false;
            }            
        }

        private void GetClosestPointColor(KeyDataCollection section) 
        {
            try
            {
                ClosestPointColor = section.ContainsKey("ClosestPointColor") ? ColorTranslator.FromHtml(section["ClosestPointColor"]) : Color.Magenta;
            }
            catch
            {
                ClosestPointColor = Color.Magenta;
            }           
        }

        private void GetUsePerpendicularSection(KeyDataCollection section) 
        {
            try
            {
                // Defaults to false; a stored 1 is needed to turn it on.
                UsePerpendicularSection = section.ContainsKey("UsePerpendicularSection") ? Convert.ToDouble(section["UsePerpendicularSection"]) == 1 : false;
            }
            catch
            {
                UsePerpendicularSection = false;
            }            
        }

        private void GetShowDirectionArrow(KeyDataCollection section) 
        {
            try
            {
                // Defaults to true, so an unreadable value shows the arrow.
                ShowDirectionArrow = section.ContainsKey("ShowDirectionArrow") ? Convert.ToDouble(section["ShowDirectionArrow"]) == 1 : true;
            }
            catch
            {
                ShowDirectionArrow = true;
            }            
        }

        private void GetBackgroundcolor(KeyDataCollection section) 
        {
            try
            {
                BackgroundColor = section.ContainsKey("BackgroundColor") ? ColorTranslator.FromHtml(section["BackgroundColor"]) : Color.DimGray;
            }
            catch
            {
                BackgroundColor = Color.DimGray;
            }           
        }

        private void GetShowPlotArea(KeyDataCollection section) 
        {
            try
            {
                // Parsed as an integer, so 1.0, which the double-based flags accept, throws here
                // and gives false. The inner 1/0 mapping compared with 1 reduces to checking that
                // the value equals 1.
                ShowPlotArea = section.ContainsKey("ShowPlotArea") ? (Convert.ToInt32(section["ShowPlotArea"]) == 1 ? 1 : 0) == 1 : false;

            }
            catch
            {
                ShowPlotArea = false;
            }
        }

        private void GetLockToAlignment(KeyDataCollection section) 
        {
            try
            {
                // Exact string comparison: only the stored text 1 gives true; anything else, such
                // as 1.0 or true, gives false without an exception.
                LockToAlignment = section.ContainsKey("LockToAlignment") ? section["LockToAlignment"] == "1" : false;
            }
            catch
            {
                LockToAlignment = false;
            }            
        }

        private void GetAddToCrossSection(KeyDataCollection section) 
        {
            try
            {
                // Same exact comparison with the text 1 as LockToAlignment.
                AddToCrossSection = section.ContainsKey("AddToCrossSection") ? section["AddToCrossSection"] == "1" : false;
            }
            catch
            {
                AddToCrossSection = false;
            }     
        }

        private void GetWidth(KeyDataCollection section) 
        {
            try
            {
                // Convert.ToInt32 rejects fractional text such as 658.5, which falls back to 658;
                // the value is not checked against any range.
                Width = section.ContainsKey("Width") ? Convert.ToInt32(section["Width"]) : 658;
            }
            catch
            {
                Width = 658;
            }            
        }

        private void GetHeight(KeyDataCollection section)
        {
            try
            {
                Height = section.ContainsKey("Height") ? Convert.ToInt32(section["Height"]) : 490;
            }
            catch
            {
                Height = 490;
            }
        }

        private void GetRightSplitterDist(KeyDataCollection section) 
        {
            try
            {
                RightSplitterDist = section.ContainsKey("RightSplitterDist") ? Convert.ToInt32(section["RightSplitterDist"]) : 465;
            }
            catch
            {
                RightSplitterDist = 465;
            }
        }

        private void GetStartChainageMethod(KeyDataCollection section) 
        {
            try
            {
                if (section.ContainsKey("StartChainageMethod"))
                {
                    // Values other than 0 and 1 are replaced by 0 rather than clamped, so 2
                    // becomes 0.
                    var method = Convert.ToInt32(section["StartChainageMethod"]);

                    if(method == 0 || method == 1)
                    {
                        StartChainageMethod = method;
                    }
                    else
                    {
                        StartChainageMethod = 0;
                    }
                }
                else
                {
                    StartChainageMethod = 0;
                }
            }
            catch
            {
                StartChainageMethod = 0;
            }

        }

        private void GetIntervalMethod(KeyDataCollection section) 
        {
            try
            {
                if (section.ContainsKey("IntervalMethod"))
                {
                    var method = Convert.ToInt32(section["IntervalMethod"]);

                    // Only 0, 1 and 2 are kept; 3 or -1 becomes 0.
                    if (method == 0 || method == 1 || method == 2)
                    {
                        IntervalMethod = method;
                    }
                    else
                    {
                        IntervalMethod = 0;
                    }
                }
                else
                {
                    IntervalMethod = 0;
                }
            }
            catch
            {
                IntervalMethod = 0;
            }
        }

        private void GetMinSectionPoints(KeyDataCollection section) 
        {
            try
            {
                if (section.ContainsKey("MinSectionPoints"))
                {
                    // Math.Max raises negatives to 0, so -3 becomes 0; positive counts are kept as
                    // stored.
                    MinSectionPoints = Math.Max(Convert.ToInt32(section["MinSectionPoints"]), 0);
                }
                else
                {
                    MinSectionPoints = 0;
                }
            }
            catch
            {
                MinSectionPoints = 0;
            }
        }

        private void GetClipOutsideSection(KeyDataCollection section) 
        {
            try
            {
                if (section.ContainsKey("ClipOutsideSection"))
                {
                    // Exact comparison with the text 1, as in GetLockToAlignment.
                    ClipOutsideSection = section["ClipOutsideSection"] == "1";
                }
                else
                {
                    ClipOutsideSection = false;
                }
            }
            catch
            {
                ClipOutsideSection = false;
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Builds a new instance through the parameterless constructor, which applies the defaults
        /// first, then overwrites the listed properties. SectionLocked, LastStartChaiange and
        /// LastInterval are not listed, so the copy has their initial values. Every copied member
        /// is a double, int, bool or Color value, so the copy shares no mutable state with this
        /// instance.
        /// </summary>
        public SectionSettings Copy()
        {
            return new SectionSettings()
            {
                Length = Length,
                SweepDistance = SweepDistance,
                VtSweepDistance = VtSweepDistance,
                Bearing = Bearing,
                ShowBounds = ShowBounds,
                UsePerpendicularSection = UsePerpendicularSection,
                BackgroundColor = BackgroundColor,
                ShowDirectionArrow = ShowDirectionArrow,

                LengthIncrement = LengthIncrement,
                SweepIncrement = SweepIncrement,
                BearingIncrement = BearingIncrement,

                PointSize = PointSize,
                UsePointColor = UsePointColor,
                PointColor = PointColor,

                ShowClosest = ShowClosest,
                ClosestPointSize = ClosestPointSize,
                UseClosestPointColor = UseClosestPointColor,
                ClosestPointColor = ClosestPointColor,

                ShowPlotArea = ShowPlotArea,

                LockToAlignment = LockToAlignment,

                AddToCrossSection = AddToCrossSection,

                Width = Width,
                Height = Height,
                RightSplitterDist = RightSplitterDist,

                StartChainageMethod = StartChainageMethod,
                IntervalMethod = IntervalMethod,
                MinSectionPoints = MinSectionPoints,
                ClipOutsideSection = ClipOutsideSection,
            };
        }

        #endregion

        #region Default display settings

        /// <summary>
        /// Starts from a copy, so Width, Height, RightSplitterDist, AddToCrossSection,
        /// StartChainageMethod, IntervalMethod and MinSectionPoints are kept from this instance.
        /// The display values are then reset to the same numbers GetSettingsFromDefault uses, and
        /// this instance stays unchanged.
        /// </summary>
        public SectionSettings DefaultDisplaySettings()
        {
            var copy = Copy();

            copy.Length = 5;
            copy.SweepDistance = 0.5;
            copy.VtSweepDistance = 0.0;
            copy.Bearing = 90;
            copy.ShowBounds = true;

            copy.UsePerpendicularSection = false;
            copy.BackgroundColor = Color.DimGray;
            copy.ShowDirectionArrow = true;

            copy.LengthIncrement = 0.2;
            copy.SweepIncrement = 0.1;
            copy.BearingIncrement = 1.0;

            copy.PointSize = 2;
            copy.UsePointColor = true;
            copy.PointColor = Color.Black;

            copy.ShowClosest = true;
            copy.ClosestPointSize = 4; 
            copy.UseClosestPointColor = false;
            copy.ClosestPointColor = Color.Magenta;

            copy.ShowPlotArea = false;
            copy.LockToAlignment = false;
            // ClipOutsideSection is reset here, although the two method settings and
            // MinSectionPoints keep their current values.
            copy.ClipOutsideSection = false;

            return copy;
        }

        #endregion
    }
}
