/*
 * Holds the page, font, layout and scaling options of a section report, loads them from and saves
 * them to a "Report" INI section, and turns a section's extent into a pair of drawing scales. Each
 * constructor ends with its properties set either from a parsed key collection or from
 * GetSettingsFromDefault, and the per-key readers fall back to those same default values when a
 * key is missing or cannot be parsed. CreateSectionForFile takes the reverse path through
 * SetSections, writing each property as text in the form its reader parses. Copy gives an
 * independent instance with fresh lists, and GetScaleForSection combines ScaleMode, AutoScaleMode,
 * AutoScales and the plot size to choose the scales.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using BELRORO.Services;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using IniParser.Model;
using IniParser.Parser;

namespace BELRORO.Settings
{
    /// <summary>
    /// Every property is a plain auto-property with no check on assignment, so range rules such as
    /// the 0 to 2 limit on the mode values are applied only when reading from a section.
    /// </summary>
    public class SectionReportSettings
    {
        //Font Settings
        public MigraDoc.DocumentObjectModel.Font StringFont { get; set; }
        /// <summary>
        /// Each of the four fonts is stored as one comma-separated value of name, point size, bold
        /// flag, italic flag and red, green and blue components; see SetSections and GetStringFont.
        /// </summary>
        public MigraDoc.DocumentObjectModel.Font ScaleFont { get; set; }
        public MigraDoc.DocumentObjectModel.Font DataFont { get; set; }
        public MigraDoc.DocumentObjectModel.Font TitleBlockFont { get; set; }

        //Print Options
        public bool ShowString { get; set; }
        /// <summary>
        /// The Show flags are written as "1" or "0"; on reading, only the exact text "1" counts as
        /// true.
        /// </summary>
        public bool ShowScale { get; set; }
        public bool ShowData { get; set; }
        public bool ShowTitleBlock { get; set; }

        //Page Setup
        public PaperSize PaperSize { get; set; }
        /// <summary>
        /// Written by enum name; on reading, only "Portrait" and "Landscape" are recognised.
        /// </summary>
        public ReportOrientation Orientation { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowHeader { get; set; }
        /// <summary>
        /// Both logo paths are emptied on load when no file exists at the stored path, so a
        /// non-empty value read from a section names a file that existed at load time.
        /// </summary>
        public string FooterLogoPath { get; set; }
        public string HeaderLogoPath { get; set; }
        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public string Title3 { get; set; }
        public ReportType ReportType { get; set; }
        /// <summary>
        /// PlotsAcross and PlotsDown default to 1 and the two gaps to 10; a stored value that
        /// Convert cannot parse falls back to these.
        /// </summary>
        public int PlotsAcross { get; set; }
        public int PlotsDown { get; set; }
        public double GapAcross { get; set; }
        public double GapDown { get; set; }
        public bool AlignmentAxisOnSection { get; set; }

        public bool ShowPlan { get; set; }
        public bool ShowResults { get; set; }
        /// <summary>
        /// On reading, only "NoTables", "ShowTables" and "ShowBars" are recognised; anything else
        /// gives NoTables.
        /// </summary>
        public ShowReportType ShowReportType { get; set; }

        /// <summary>
        /// Ten empty notes by default. The length is not fixed: reading produces one item per comma
        /// in the stored value plus one.
        /// </summary>
        public List<string> Notes { get; set; }
        /// <summary>
        /// Ten None entries by default, the same count as Notes; the two lists are stored under
        /// separate keys and read independently, so nothing here keeps their lengths equal.
        /// </summary>
        public List<NoteType> NoteTypes { get; set; }

        /// <summary>
        /// These four string lists are written without escaping and read by splitting on commas; an
        /// empty stored value comes back as a list holding one empty string rather than an empty
        /// list.
        /// </summary>
        public List<string> SelectedColumns { get; set; }
        /// <summary>
        /// Saved and read under the key "SelectedResults", not under the property's own name.
        /// </summary>
        public List<string> SelectedReportResults { get; set; }
        public List<string> SelectedWriggleResults { get; set; }
        public List<string> SelectedOverbreakResults { get; set; }

        /// <summary>
        /// Margins are written as their value in points and read back with XUnit.FromPoint; the
        /// defaults of 1 cm and 2.5 cm are saved as about 28.35 and 70.87 points.
        /// </summary>
        public XUnit TopMargin { get; set; }
        public XUnit BottomMargin { get; set; }
        public XUnit LeftMargin { get; set; }
        public XUnit RightMargin { get; set; }

        /// <summary>
        /// On reading, a value outside 0 to 2 is replaced by 1.
        /// </summary>
        public int SectionDrawingMode { get; set; }
        public double CenterOffset { get; set; }
        /// <summary>
        /// Chooses the branch in GetScaleForSection: 2 takes HorizontalScale and VerticalScale as
        /// given, while 0 and 1 both derive scales from the plot size. On reading, a value outside
        /// 0 to 2 is replaced by 0.
        /// </summary>
        public int ScaleMode { get; set; }
        /// <summary>
        /// Used as the result of GetScaleForSection only when ScaleMode is 2.
        /// </summary>
        public double HorizontalScale { get; set; }
        public double VerticalScale { get; set; }
        /// <summary>
        /// Picks how GetScaleForSection snaps the derived scales: 0 snaps each axis alone, 1 snaps
        /// X and derives Y through AutoScaleXMulti, 2 snaps the larger ratio and uses it for both.
        /// Values outside 0 to 2 are read as 1.
        /// </summary>
        public int AutoScaleMode { get; set; }
        /// <summary>
        /// Factor applied to the snapped X scale to give the Y scale when AutoScaleMode is 1; the
        /// default of 1 makes both scales equal.
        /// </summary>
        public double AutoScaleXMulti { get; set; }
        /// <summary>
        /// Ladder of allowed scales. The snapping loops in GetScaleForSection take the first
        /// neighbouring pair that brackets a value, so they rely on this list being in ascending
        /// order, as the default is.
        /// </summary>
        public List<double> AutoScales { get; set; }
        /// <summary>
        /// PlotWidth and PlotHeight divide the section's width and height when scales are derived;
        /// GetScaleForSection returns without touching its outputs when either is zero.
        /// </summary>
        public double PlotWidth { get; set; }
        public double PlotHeight { get; set; }
        public double MinOffset { get; set; }
        public double MaxOffset { get; set; }
        public double SweepDistance { get; set; }
        public bool ShowClearances { get; set; }
        /// <summary>
        /// Starts from the built-in defaults; Copy uses this constructor and then overwrites every
        /// property.
        /// </summary>
        public SectionReportSettings()
        {
            GetSettingsFromDefault();
        }
        /// <summary>
        /// Loads from the "Report" section of the file at filepath. When that section is absent or
        /// reading the file fails, GetSectionDataFromFile returns null and the defaults are used
        /// instead.
        /// </summary>
        public SectionReportSettings(string filepath)
        {
            KeyDataCollection section = GetSectionDataFromFile(filepath);
            if (section != null)
            {
                GetSettingsFromSection(section);
                return;
            }
            GetSettingsFromDefault();
        }
        /// <summary>
        /// Takes an already parsed section, such as one built by CreateSectionForFile; null gives
        /// the defaults.
        /// </summary>
        public SectionReportSettings(KeyDataCollection section)
        {
            if (section != null)
            {
                GetSettingsFromSection(section);
                return;
            }
            GetSettingsFromDefault();
        }
        /// <summary>
        /// Builds a section named "Report", the name GetSectionDataFromFile looks for, so a section
        /// written from it can be loaded by the file constructor. SetSections dereferences every
        /// font and list, so none of them may be null when this is called.
        /// </summary>
        public SectionData CreateSectionForFile()
        {
            SectionData data = new SectionData("Report");
            KeyDataCollection k = new KeyDataCollection();
            SetSections(ref k);
            data.Keys = k;
            return data;
        }

        #region Get Methods
        /// <summary>
        /// Returns the "Report" section or null. Null covers both a file without that section and
        /// any exception while reading or parsing, whose message is only written to the console.
        /// </summary>
        private KeyDataCollection GetSectionDataFromFile(string filepath)
        {
            try
            {
                IniParser.Model.IniData read = new IniParser.Parser.IniDataParser().Parse(BELMETO.Models.Helpers.GetSaneIniFile(filepath));
                if (read.Sections.ContainsSection("Report")) return read.Sections["Report"];
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Writes each property as one key, in the text form the matching Get reader parses: flags
        /// as "1" or "0", enums by name, margins in points, lists comma-joined. Font sizes and
        /// AutoScales are formatted with the invariant culture and read back with it; the other
        /// numbers use the current culture both when written here and when read by Convert.
        /// </summary>
        private void SetSections(ref KeyDataCollection section)
        {
            //Set Fonts
            section.AddKey("StringFont", StringFont.Name.Replace("[FontFamily: Name=", "").Replace("]", "") + "," + StringFont.Size.Point.ToString(CultureInfo.InvariantCulture) + "," + (StringFont.Bold ? "1" : "0") + "," + (StringFont.Italic ? "1" : "0") + "," + StringFont.Color.R.ToString() + "," + StringFont.Color.G.ToString() + "," + StringFont.Color.B.ToString());
            // Same seven-field layout as the line above: the name with any "[FontFamily: Name="
            // and "]" text removed, the size in points, bold and italic as 1 or 0, then red, green
            // and blue. The default StringFont, for example, is written as "Arial,8,0,0,0,0,0".
            section.AddKey("ScaleFont", ScaleFont.Name.Replace("[FontFamily: Name=", "").Replace("]", "") + "," + ScaleFont.Size.Point.ToString(CultureInfo.InvariantCulture) + "," + (ScaleFont.Bold ? "1" : "0") + "," + (ScaleFont.Italic ? "1" : "0") + "," + ScaleFont.Color.R.ToString() + "," + ScaleFont.Color.G.ToString() + "," + ScaleFont.Color.B.ToString());
            section.AddKey("DataFont", DataFont.Name.Replace("[FontFamily: Name=", "").Replace("]", "") + "," + DataFont.Size.Point.ToString(CultureInfo.InvariantCulture) + "," + (DataFont.Bold ? "1" : "0") + "," + (DataFont.Italic ? "1" : "0") + "," + DataFont.Color.R.ToString() + "," + DataFont.Color.G.ToString() + "," + DataFont.Color.B.ToString());
            section.AddKey("TitleBlockFont", TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", "") + "," + TitleBlockFont.Size.Point.ToString(CultureInfo.InvariantCulture) + "," + (TitleBlockFont.Bold ? "1" : "0") + "," + (TitleBlockFont.Italic ? "1" : "0") + "," + TitleBlockFont.Color.R.ToString() + "," + TitleBlockFont.Color.G.ToString() + "," + TitleBlockFont.Color.B.ToString());
            //Print Options
            section.AddKey("ShowString", ShowString ? "1" : "0");
            section.AddKey("ShowScale", ShowScale ? "1" : "0");
            section.AddKey("ShowData", ShowData ? "1" : "0");
            section.AddKey("ShowTitleBlock", ShowTitleBlock ? "1" : "0");
            //Page Setup
            section.AddKey("PaperSize", PaperSize.ToString());
            section.AddKey("Orientation", Orientation.ToString());
            section.AddKey("ShowFooter", ShowFooter ? "1" : "0");
            section.AddKey("ShowHeader", ShowHeader ? "1" : "0");
            // Paths and titles are written as they are, with no escaping.
            section.AddKey("FooterLogoPath", FooterLogoPath);
            section.AddKey("HeaderLogoPath", HeaderLogoPath);
            section.AddKey("Title1", Title1);
            section.AddKey("Title2", Title2);
            section.AddKey("Title3", Title3);
            section.AddKey("ReportType", ReportType.ToString());
            section.AddKey("PlotsAcross", PlotsAcross.ToString());
            section.AddKey("PlotsDown", PlotsDown.ToString());
            section.AddKey("GapAcross", GapAcross.ToString());
            section.AddKey("GapDown", GapDown.ToString());
            section.AddKey("AlignmentAxisOnSection", AlignmentAxisOnSection ? "1" : "0");
            section.AddKey("ShowPlan", ShowPlan ? "1" : "0");
            section.AddKey("ShowResults", ShowResults ? "1" : "0");
            section.AddKey("ShowReportType", ShowReportType.ToString());
            // Lists are joined with commas and no trailing separator. An empty list writes an
            // empty value. A comma or percent sign in a note is written as %2C or %25, so the
            // note stays whole when read back.
            string dataSet = "";
            for (int i = 0; i < Notes.Count; i++)
            {
                // Worked example: the note "50%, wet" is written as "50%25%2C wet"; the reader
                // turns %2C back first and %25 second, restoring "50%, wet". Percent is escaped
                // first here so a note that already holds the text %2C is not mistaken for an
                // escaped comma.
                string note = Notes[i].Replace("%", "%25").Replace(",", "%2C");
                if (i != 0) dataSet += "," +  note;
                else dataSet += note;
            }
            section.AddKey("Notes", dataSet);
            dataSet = "";
            // Enum names such as None or OriginEast; GetNoteTypes upper-cases them before
            // matching.
            for (int i = 0; i < NoteTypes.Count; i++)
            {
                if (i != 0) dataSet += "," + NoteTypes[i].ToString();
                else dataSet += NoteTypes[i].ToString();
            }
            section.AddKey("NoteTypes", dataSet);
            dataSet = "";
            for (int i = 0; i < SelectedColumns.Count; i++)
            {
                if (i != 0) dataSet += "," + SelectedColumns[i];
                else dataSet += SelectedColumns[i];
            }
            section.AddKey("SelectedColumns", dataSet);
            dataSet = "";
            for (int i = 0; i < SelectedReportResults.Count; i++)
            {
                if (i != 0) dataSet += "," + SelectedReportResults[i];
                else dataSet += SelectedReportResults[i];
            }
            // The key name differs from the property name; GetSelectedResults reads the same key.
            section.AddKey("SelectedResults", dataSet);
            dataSet = "";
            for (int i = 0; i < SelectedWriggleResults.Count; i++)
            {
                if (i != 0) dataSet += "," + SelectedWriggleResults[i];
                else dataSet += SelectedWriggleResults[i];
            }
            section.AddKey("SelectedWriggleResults", dataSet);
            dataSet = "";
            for (int i = 0; i < SelectedOverbreakResults.Count; i++)
            {
                if (i != 0) dataSet += "," + SelectedOverbreakResults[i];
                else dataSet += SelectedOverbreakResults[i];
            }
            section.AddKey("SelectedOverbreakResults", dataSet);
            dataSet = "";
            section.AddKey("TopMargin", TopMargin.Point.ToString());
            section.AddKey("BottomMargin", BottomMargin.Point.ToString());
            section.AddKey("LeftMargin", LeftMargin.Point.ToString());
            section.AddKey("RightMargin", RightMargin.Point.ToString());
            section.AddKey("SectionDrawingMode", SectionDrawingMode.ToString());
            section.AddKey("CenterOffset", CenterOffset.ToString());
            section.AddKey("ScaleMode", ScaleMode.ToString());
            section.AddKey("HorizontalScale", HorizontalScale.ToString());
            section.AddKey("VerticalScale", VerticalScale.ToString());
            section.AddKey("AutoScaleMode", AutoScaleMode.ToString());
            section.AddKey("AutoScaleXMulti", AutoScaleXMulti.ToString());
            // Invariant formatting means 12.5 is always written with a dot, which GetAutoScales
            // parses with the same invariant culture.
            for (int i = 0; i < AutoScales.Count; i++)
            {
                if (i != 0) dataSet += "," + AutoScales[i].ToString(CultureInfo.InvariantCulture);
                else dataSet += AutoScales[i].ToString(CultureInfo.InvariantCulture);
            }
            section.AddKey("AutoScales", dataSet);
            dataSet = "";
            section.AddKey("PlotWidth", PlotWidth.ToString());
            section.AddKey("PlotHeight", PlotHeight.ToString());
            section.AddKey("MinOffset", MinOffset.ToString());
            section.AddKey("MaxOffset", MaxOffset.ToString());
            section.AddKey("SweepDistance", SweepDistance.ToString());
            section.AddKey("ShowClearances", ShowClearances ? "1" : "0");
        }
        /// <summary>
        /// Runs one reader per property. Each reader catches its own errors and falls back to that
        /// property's default, so a bad or missing key affects only its own property, and since no
        /// reader looks at another property the call order does not matter.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section)
        {
            GetStringFont(section);
            GetScaleFont(section);
            GetDataFont(section);
            GetTitleBlockFont(section);
            GetShowString(section);
            GetShowScale(section);
            GetShowData(section);
            GetShowTitleBlock(section);
            GetPaperSize(section);
            GetOrientation(section);
            GetShowFooter(section);
            GetShowHeader(section);
            GetFooterLogoPath(section);
            GetHeaderLogoPath(section);
            GetTitle1(section);
            GetTitle2(section);
            GetTitle3(section);
            GetReportType(section);
            GetPlotsAcross(section);
            GetPlotsDown(section);
            GetGapAcross(section);
            GetGapDown(section);
            GetAlignmentAxisOnSection(section);
            GetShowPlan(section);
            GetShowResults(section);
            GetShowReportType(section);
            GetNotes(section);
            GetNoteTypes(section);
            GetSelectedColumns(section);
            GetSelectedResults(section);
            GetSelectedWriggleResults(section);
            GetSelectedOverbreakResults(section);
            GetTopMargin(section);
            GetBottomMargin(section);
            GetLeftMargin(section);
            GetRightMargin(section);
            GetSectionDrawingMode(section);
            GetCenterOffset(section);
            GetScaleMode(section);
            GetHorizontalScale(section);
            GetVerticalScale(section);
            GetAutoScaleMode(section);
            GetAutoScaleXMulti(section);
            GetAutoScales(section);
            GetPlotWidth(section);
            GetPlotHeight(section);
            GetMinOffset(section);
            GetMaxOffset(section);
            GetSweepDistance(section);
            GetShowClearances(section);
        }
        /// <summary>
        /// Sets every property to its built-in value. The per-key readers below repeat these same
        /// values as their fallbacks, so a change here needs the matching change in the reader.
        /// </summary>
        private void GetSettingsFromDefault()
        {
            StringFont = new MigraDoc.DocumentObjectModel.Font("Arial", 8) { Color = MigraDoc.DocumentObjectModel.Colors.Black };
            ScaleFont = new MigraDoc.DocumentObjectModel.Font("Arial", 10) { Color = MigraDoc.DocumentObjectModel.Colors.Black };
            DataFont = new MigraDoc.DocumentObjectModel.Font("Arial", 4) { Color = MigraDoc.DocumentObjectModel.Colors.Black };
            TitleBlockFont = new MigraDoc.DocumentObjectModel.Font("Arial", 6) { Color = MigraDoc.DocumentObjectModel.Colors.Black };
            ShowString = true;
            ShowScale = true;
            ShowData = true;
            ShowTitleBlock = true;
            PaperSize = PaperSize.A4;
            Orientation = ReportOrientation.Portrait;
            ShowFooter = true;
            ShowHeader = true;
            FooterLogoPath = "";
            HeaderLogoPath = "";
            Title1 = "";
            Title2 = "";
            Title3 = "";
            ReportType = ReportType.Section;
            PlotsAcross = 1;
            PlotsDown = 1;
            GapAcross = 10;
            GapDown = 10;
            AlignmentAxisOnSection = false;
            ShowPlan = false;
            ShowResults = false;
            ShowReportType = ShowReportType.NoTables;
            Notes = new List<string>() { "", "", "", "", "", "", "", "", "", "" };
            NoteTypes = new List<NoteType>() { NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None };
            SelectedColumns = new List<string>();
            SelectedReportResults = new List<string>();
            SelectedWriggleResults = new List<string>();
            SelectedOverbreakResults = new List<string>();
            // Margins are kept as XUnit; XUnit converts these centimetre values to points, the
            // unit SetSections writes.
            TopMargin = XUnit.FromCentimeter(1);
            BottomMargin = XUnit.FromCentimeter(1);
            LeftMargin = XUnit.FromCentimeter(2.5);
            RightMargin = XUnit.FromCentimeter(2.5);
            SectionDrawingMode = 1;
            CenterOffset = 0;
            ScaleMode = 0;
            HorizontalScale = 100;
            VerticalScale = 100;
            AutoScaleMode = 1;
            AutoScaleXMulti = 1;
            // Ascending, as the snapping in GetScaleForSection needs; GetAutoScales repeats this
            // exact list as its fallback.
            AutoScales = new List<double>() { 0.1, 0.2, 0.5, 0.75, 1.0, 2.0, 4.0, 10, 12.5, 20, 25, 40, 50, 100, 125, 150, 200, 250, 400, 500, 750, 800, 1000, 1250, 2000, 2500, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 20000, 25000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 200000, 250000, 300000, 400000, 600000, 700000, 800000, 900000, 1000000, 2000000, 2500000, 3000000, 4000000, 5000000, 6000000, 7000000, 8000000, 9000000 };
            PlotWidth = 0.159294432746039;
            PlotHeight = 0.20709969736735;
            MinOffset = -10;
            MaxOffset = 10;
            SweepDistance = 0.2;
            ShowClearances = false;
        }

        /// <summary>
        /// Returns a new instance with the same values. The lists are new List objects holding the
        /// same items, so adding or removing on one instance does not change the other; the four
        /// Font objects are assigned rather than cloned, so both instances share them and a change
        /// to a font's size or colour shows in both.
        /// </summary>
        public SectionReportSettings Copy()
        {
            return new SectionReportSettings()
            {
                StringFont = this.StringFont,
                ScaleFont = this.ScaleFont,
                DataFont = this.DataFont,
                TitleBlockFont = this.TitleBlockFont,
                ShowString = this.ShowString,
                ShowScale = this.ShowScale,
                ShowData = this.ShowData,
                ShowTitleBlock = this.ShowTitleBlock,
                PaperSize = this.PaperSize,
                Orientation = this.Orientation,
                ShowFooter = this.ShowFooter,
                ShowHeader = this.ShowHeader,
                FooterLogoPath = this.FooterLogoPath,
                HeaderLogoPath = this.HeaderLogoPath,
                Title1 = this.Title1,
                Title2 = this.Title2,
                Title3 = this.Title3,
                ReportType = this.ReportType,
                PlotsAcross = this.PlotsAcross,
                PlotsDown = this.PlotsDown,
                GapAcross = this.GapAcross,
                GapDown = this.GapDown,
                AlignmentAxisOnSection = this.AlignmentAxisOnSection,
                ShowPlan = this.ShowPlan,
                ShowResults = this.ShowResults,
                ShowReportType = this.ShowReportType,
                Notes = this.Notes.ToList(),
                NoteTypes = this.NoteTypes.ToList(),
                SelectedColumns = this.SelectedColumns.ToList(),
                SelectedReportResults = this.SelectedReportResults.ToList(),
                SelectedWriggleResults = this.SelectedWriggleResults.ToList(),
                SelectedOverbreakResults = this.SelectedOverbreakResults.ToList(),
                TopMargin = this.TopMargin,
                BottomMargin = this.BottomMargin,
                LeftMargin = this.LeftMargin,
                RightMargin = this.RightMargin,
                SectionDrawingMode = this.SectionDrawingMode,
                CenterOffset = this.CenterOffset,
                ScaleMode = this.ScaleMode,
                HorizontalScale = this.HorizontalScale,
                VerticalScale = this.VerticalScale,
                AutoScaleMode = this.AutoScaleMode,
                AutoScaleXMulti = this.AutoScaleXMulti,
                AutoScales = this.AutoScales.ToList(),
                PlotWidth = this.PlotWidth,
                PlotHeight = this.PlotHeight,
                MinOffset = this.MinOffset,
                MaxOffset = this.MaxOffset,
                SweepDistance = this.SweepDistance,
                ShowClearances = this.ShowClearances,
            };
        }

        /// <summary>
        /// Parses the seven comma-separated fields written by SetSections. A value with fewer than
        /// seven fields, a size the invariant culture cannot parse or a colour component outside 0
        /// to 255 throws, and the catch restores Arial 8 in black; only "1" in the bold and italic
        /// fields turns those styles on.
        /// </summary>
        private void GetStringFont(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("StringFont"))
                {
                    string[] datas = section["StringFont"].Split(',');
                    StringFont = new MigraDoc.DocumentObjectModel.Font(datas[0], Convert.ToSingle(datas[1], CultureInfo.InvariantCulture)) { Bold = datas[2] == "1", Italic = datas[3] == "1", Color = MigraDoc.DocumentObjectModel.Color.FromRgb(Convert.ToByte(datas[4]), Convert.ToByte(datas[5]), Convert.ToByte(datas[6])) };
                }
                else StringFont = new MigraDoc.DocumentObjectModel.Font("Arial", 8) { Color = MigraDoc.DocumentObjectModel.Colors.Black };
            }
            catch { StringFont = new MigraDoc.DocumentObjectModel.Font("Arial", 8) { Color = MigraDoc.DocumentObjectModel.Colors.Black }; }
        }
        /// <summary>
        /// Same field layout and rules as GetStringFont; a missing or unreadable value gives Arial
        /// 10 in black.
        /// </summary>
        private void GetScaleFont(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ScaleFont"))
                {
                    string[] datas = section["ScaleFont"].Split(',');
                    ScaleFont = new MigraDoc.DocumentObjectModel.Font(datas[0], Convert.ToSingle(datas[1], CultureInfo.InvariantCulture)) { Bold = datas[2] == "1", Italic = datas[3] == "1", Color = MigraDoc.DocumentObjectModel.Color.FromRgb(Convert.ToByte(datas[4]), Convert.ToByte(datas[5]), Convert.ToByte(datas[6])) };
                }
                else ScaleFont = new MigraDoc.DocumentObjectModel.Font("Arial", 10) { Color = MigraDoc.DocumentObjectModel.Colors.Black };
            }
            catch { ScaleFont = new MigraDoc.DocumentObjectModel.Font("Arial", 10) { Color = MigraDoc.DocumentObjectModel.Colors.Black }; }
        }
        /// <summary>
        /// Same field layout and rules as GetStringFont; a missing or unreadable value gives Arial
        /// 4 in black.
        /// </summary>
        private void GetDataFont(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("DataFont"))
                {
                    string[] datas = section["DataFont"].Split(',');
                    DataFont = new MigraDoc.DocumentObjectModel.Font(datas[0], Convert.ToSingle(datas[1], CultureInfo.InvariantCulture)) { Bold = datas[2] == "1", Italic = datas[3] == "1", Color = MigraDoc.DocumentObjectModel.Color.FromRgb(Convert.ToByte(datas[4]), Convert.ToByte(datas[5]), Convert.ToByte(datas[6])) };
                }
                else DataFont = new MigraDoc.DocumentObjectModel.Font("Arial", 4) { Color = MigraDoc.DocumentObjectModel.Colors.Black };
            }
            catch { DataFont = new MigraDoc.DocumentObjectModel.Font("Arial", 4) { Color = MigraDoc.DocumentObjectModel.Colors.Black }; }

        }
        /// <summary>
        /// Same field layout and rules as GetStringFont; a missing or unreadable value gives Arial
        /// 6 in black.
        /// </summary>
        private void GetTitleBlockFont(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("TitleBlockFont"))
                {
                    string[] datas = section["TitleBlockFont"].Split(',');
                    TitleBlockFont = new MigraDoc.DocumentObjectModel.Font(datas[0], Convert.ToSingle(datas[1], CultureInfo.InvariantCulture)) { Bold = datas[2] == "1", Italic = datas[3] == "1", Color = MigraDoc.DocumentObjectModel.Color.FromRgb(Convert.ToByte(datas[4]), Convert.ToByte(datas[5]), Convert.ToByte(datas[6])) };
                }
                else TitleBlockFont = new MigraDoc.DocumentObjectModel.Font("Arial", 6) { Color = MigraDoc.DocumentObjectModel.Colors.Black };
            }
            catch { TitleBlockFont = new MigraDoc.DocumentObjectModel.Font("Arial", 6) { Color = MigraDoc.DocumentObjectModel.Colors.Black }; }

        }
        /// <summary>
        /// Only the exact text "1" means true; "0", "true" or an empty value all give false. A
        /// missing key gives true.
        /// </summary>
        private void GetShowString(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowString"))
                {
                    ShowString = section["ShowString"] == "1";
                }
                else ShowString = true;
            }
            catch { ShowString = true; }
        }
        /// <summary>
        /// Same rule as GetShowString: "1" is true, any other stored text false, a missing key
        /// true.
        /// </summary>
        private void GetShowScale(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowScale"))
                {
                    ShowScale = section["ShowScale"] == "1";
                }
                else ShowScale = true;
            }
            catch { ShowScale = true; }
        }
        /// <summary>
        /// Same rule as GetShowString: "1" is true, any other stored text false, a missing key
        /// true.
        /// </summary>
        private void GetShowData(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowData"))
                {
                    ShowData = section["ShowData"] == "1";
                }
                else ShowData = true;
            }
            catch { ShowData = true; }
        }
        /// <summary>
        /// Same rule as GetShowString: "1" is true, any other stored text false, a missing key
        /// true.
        /// </summary>
        private void GetShowTitleBlock(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowTitleBlock"))
                {
                    ShowTitleBlock = section["ShowTitleBlock"] == "1";
                }
                else ShowTitleBlock = true;
            }
            catch { ShowTitleBlock = true; }
        }
        /// <summary>
        /// Compares the stored text exactly and case-sensitively with the names SetSections writes;
        /// an unlisted name such as "a3" gives A4, as does a missing key.
        /// </summary>
        private void GetPaperSize(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PaperSize"))
                {
                    switch (section["PaperSize"])
                    {
                        case "A0":
                            PaperSize = PaperSize.A0;
                            break;
                        case "A1":
                            PaperSize = PaperSize.A1;
                            break;
                        case "A2":
                            PaperSize = PaperSize.A2;
                            break;
                        case "A3":
                            PaperSize = PaperSize.A3;
                            break;
                        case "A4":
                            PaperSize = PaperSize.A4;
                            break;
                        case "A5":
                            PaperSize = PaperSize.A5;
                            break;
                        case "B5":
                            PaperSize = PaperSize.B5;
                            break;
                        case "Letter":
                            PaperSize = PaperSize.Letter;
                            break;
                        case "Legal":
                            PaperSize = PaperSize.Legal;
                            break;
                        case "Ledger":
                            PaperSize = PaperSize.Ledger;
                            break;
                        default:
                            PaperSize = PaperSize.A4;
                            break;
                    }
                }
                else PaperSize = PaperSize.A4;
            }
            catch { PaperSize = PaperSize.A4; }

        }
        /// <summary>
        /// Only "Portrait" and "Landscape" are recognised, case-sensitively; anything else gives
        /// Portrait.
        /// </summary>
        private void GetOrientation(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Orientation"))
                {
                    switch (section["Orientation"])
                    {
                        case "Portrait":
                            Orientation = ReportOrientation.Portrait;
                            break;
                        case "Landscape":
                            Orientation = ReportOrientation.Landscape;
                            break;
                        default:
                            Orientation = ReportOrientation.Portrait;
                            break;
                    }
                }
                else Orientation = ReportOrientation.Portrait;
            }
            catch { Orientation = ReportOrientation.Portrait; }
        }
        /// <summary>
        /// A missing key gives true; when present, only "1" is true.
        /// </summary>
        private void GetShowFooter(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowFooter"))
                {
                    ShowFooter = section["ShowFooter"] == "1";
                }
                else ShowFooter = true;
            }
            catch { ShowFooter = true; }
        }
        /// <summary>
        /// A missing key gives true; when present, only "1" is true.
        /// </summary>
        private void GetShowHeader(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowHeader"))
                {
                    ShowHeader = section["ShowHeader"] == "1";
                }
                else ShowHeader = true;
            }
            catch { ShowHeader = true; }
        }
        /// <summary>
        /// Keeps the stored path only if File.Exists finds a file there at load time; otherwise, or
        /// if the key is missing, the path becomes empty. A relative path is checked against the
        /// process's current directory.
        /// </summary>
        private void GetFooterLogoPath(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("FooterLogoPath"))
                {
                    FooterLogoPath = section["FooterLogoPath"];
                    if (!File.Exists(FooterLogoPath)) FooterLogoPath = "";
                }
                else FooterLogoPath = "";
            }
            catch
            {
                FooterLogoPath = "";
            }
        }
        /// <summary>
        /// Same rule as GetFooterLogoPath: the path is kept only if a file exists there when
        /// loading.
        /// </summary>
        private void GetHeaderLogoPath(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("HeaderLogoPath"))
                {
                    HeaderLogoPath = section["HeaderLogoPath"];
                    if (!File.Exists(HeaderLogoPath)) HeaderLogoPath = "";
                }
                else HeaderLogoPath = "";
            }
            catch
            {
                HeaderLogoPath = "";
            }
        }
        /// <summary>
        /// Titles are taken as stored, with no unescaping; a missing key gives an empty string.
        /// </summary>
        private void GetTitle1(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Title1"))
                {
                    Title1 = section["Title1"];
                }
                else Title1 = "";
            }
            catch
            {
                Title1 = "";
            }
        }
        /// <summary>
        /// Taken as stored; a missing key gives an empty string.
        /// </summary>
        private void GetTitle2(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Title2"))
                {
                    Title2 = section["Title2"];
                }
                else Title2 = "";
            }
            catch
            {
                Title2 = "";
            }
        }
        /// <summary>
        /// Taken as stored; a missing key gives an empty string.
        /// </summary>
        private void GetTitle3(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Title3"))
                {
                    Title3 = section["Title3"];
                }
                else Title3 = "";
            }
            catch
            {
                Title3 = "";
            }
        }
        private void GetReportType(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ReportType"))
                {
                    switch (section["ReportType"] == "Section")
                    {
                        default:
                            ReportType = ReportType.Section;
                            break;
                    }
                }
                else ReportType = ReportType.Section;
            }
            catch
            {
                ReportType = ReportType.Section;
            }
        }
        /// <summary>
        /// Convert.ToInt32 parses with the current culture; text it cannot parse, such as "2.5" or
        /// an empty value, throws and leaves the default of 1.
        /// </summary>
        private void GetPlotsAcross(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PlotsAcross"))
                {
                    PlotsAcross = Convert.ToInt32(section["PlotsAcross"]);
                }
                else PlotsAcross = 1;
            }
            catch
            {
                PlotsAcross = 1;
            }
        }
        /// <summary>
        /// Same parsing as GetPlotsAcross; unreadable text gives 1.
        /// </summary>
        private void GetPlotsDown(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PlotsDown"))
                {
                    PlotsDown = Convert.ToInt32(section["PlotsDown"]);
                }
                else PlotsDown = 1;
            }
            catch
            {
                PlotsDown = 1;
            }
        }
        /// <summary>
        /// Parsed with the current culture, as SetSections wrote it; an unparseable or empty value
        /// gives 10.
        /// </summary>
        private void GetGapAcross(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("GapAcross"))
                {
                    GapAcross = Convert.ToDouble(section["GapAcross"]);
                }
                else GapAcross = 10;
            }
            catch
            {
                GapAcross = 10;
            }
        }
        /// <summary>
        /// Same parsing as GetGapAcross; an unparseable or empty value gives 10.
        /// </summary>
        private void GetGapDown(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("GapDown"))
                {
                    GapDown = Convert.ToDouble(section["GapDown"]);
                }
                else GapDown = 10;
            }
            catch
            {
                GapDown = 10;
            }
        }
        /// <summary>
        /// Only "1" turns this on; a missing key or any other text gives false.
        /// </summary>
        private void GetAlignmentAxisOnSection(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("AlignmentAxisOnSection"))
                {
                    AlignmentAxisOnSection = section["AlignmentAxisOnSection"] == "1";
                }
                else AlignmentAxisOnSection = false;
            }
            catch
            {
                AlignmentAxisOnSection = false;
            }
        }
        /// <summary>
        /// Only "1" turns this on; a missing key or any other text gives false.
        /// </summary>
        private void GetShowPlan(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowPlan"))
                {
                    ShowPlan = section["ShowPlan"] == "1";
                }
                else ShowPlan = false;
            }
            catch
            {
                ShowPlan = false;
            }
        }
        /// <summary>
        /// Only "1" turns this on; a missing key or any other text gives false.
        /// </summary>
        private void GetShowResults(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowResults"))
                {
                    ShowResults = section["ShowResults"] == "1";
                }
                else ShowResults = false;
            }
            catch
            {
                ShowResults = false;
            }
        }
        /// <summary>
        /// Recognises the three names SetSections writes, case-sensitively; any other text gives
        /// NoTables.
        /// </summary>
        private void GetShowReportType(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowReportType"))
                {
                    switch (section["ShowReportType"])
                    {
                        case "NoTables":
                            ShowReportType = ShowReportType.NoTables;
                            break;
                        case "ShowTables":
                            ShowReportType = ShowReportType.ShowTables;
                            break;
                        case "ShowBars":
                            ShowReportType = ShowReportType.ShowBars;
                            break;
                        default:
                            ShowReportType = ShowReportType.NoTables;
                            break;
                    }
                }
                else ShowReportType = ShowReportType.NoTables;
            }
            catch
            {
                ShowReportType = ShowReportType.NoTables;
            }
        }
        /// <summary>
        /// Splits on every comma, then undoes the escapes written by SetSections, %2C before %25.
        /// Every item is kept, including empty notes, so ",," gives three empty notes, and an empty
        /// value gives one empty note rather than ten.
        /// </summary>
        private void GetNotes(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Notes"))
                {
                    Notes = section["Notes"].Split(',').Select(note => note.Replace("%2C", ",").Replace("%25", "%")).ToList();
                }
                else Notes = new List<string>() { "", "", "", "", "", "", "", "", "", "" };
            }
            catch { Notes = new List<string>() { "", "", "", "", "", "", "", "", "", "" }; }
        }
        /// <summary>
        /// Builds a fresh list in stored order; an unrecognised name only puts None at its own
        /// position instead of replacing the whole list with the default.
        /// </summary>
        private void GetNoteTypes(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("NoteTypes"))
                {
                    // Each item is upper-cased and matched against the upper-case names. Any other text, including
                    // an empty item, adds None, so every item still takes a position in the list.
                    string[] info = section["NoteTypes"].Split(',');
                    NoteTypes = new List<NoteType>();
                    foreach (string item in info)
                    {
                        switch (item.ToUpperInvariant())
                        {
                            case "NONE":
                                NoteTypes.Add(NoteType.None);
                                break;
                            case "NOTE":
                                NoteTypes.Add(NoteType.Note);
                                break;
                            case "ORIGINEAST":
                                NoteTypes.Add(NoteType.OriginEast);
                                break;
                            case "ORIGINNORTH":
                                NoteTypes.Add(NoteType.OriginNorth);
                                break;
                            case "VIEWDIRECTION":
                                NoteTypes.Add(NoteType.ViewDirection);
                                break;
                            default:
                                NoteTypes.Add(NoteType.None);
                                break;
                        }
                    }
                }
                else NoteTypes = new List<NoteType>() { NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None };
            }
            catch
            {
                NoteTypes = new List<NoteType>() { NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None, NoteType.None };
            }
        }
        /// <summary>
        /// A value without a comma becomes a one-item list, so an empty stored value reads back as
        /// one empty string. Split keeps empty items, so "A,,B" gives three entries with an empty
        /// one in the middle.
        /// </summary>
        private void GetSelectedColumns(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelectedColumns"))
                {
                    string dataset = section["SelectedColumns"];
                    if (dataset.Contains(","))
                    {
                        SelectedColumns = dataset.Split(',').ToList();
                    }
                    else SelectedColumns = new List<string>() { dataset };
                }
                else SelectedColumns = new List<string>();
            }
            catch { SelectedColumns = new List<string>(); }
        }
        /// <summary>
        /// Same parsing as GetSelectedColumns, reading the key "SelectedResults".
        /// </summary>
        private void GetSelectedResults(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelectedResults"))
                {
                    string dataset = section["SelectedResults"];
                    if (dataset.Contains(","))
                    {
                        SelectedReportResults = dataset.Split(',').ToList();
                    }
                    else SelectedReportResults= new List<string>() { dataset };
                }
                else SelectedReportResults = new List<string>();
            }
            catch { SelectedReportResults = new List<string>(); }
        }
        /// <summary>
        /// Same parsing as GetSelectedColumns.
        /// </summary>
        private void GetSelectedWriggleResults(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelectedWriggleResults"))
                {
                    string dataset = section["SelectedWriggleResults"];
                    if (dataset.Contains(","))
                    {
                        SelectedWriggleResults = dataset.Split(',').ToList();
                    }
                    else SelectedWriggleResults = new List<string>() { dataset };
                }
                else SelectedWriggleResults = new List<string>();
            }
            catch { SelectedWriggleResults = new List<string>(); }
        }
        /// <summary>
        /// Same parsing as GetSelectedColumns.
        /// </summary>
        private void GetSelectedOverbreakResults(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SelectedOverbreakResults"))
                {
                    string dataset = section["SelectedOverbreakResults"];
                    if (dataset.Contains(","))
                    {
                        SelectedOverbreakResults = dataset.Split(',').ToList();
                    }
                    else SelectedOverbreakResults = new List<string>() { dataset };
                }
                else SelectedOverbreakResults = new List<string>();
            }
            catch { SelectedOverbreakResults = new List<string>(); }
        }
        /// <summary>
        /// The stored number is taken as points, so a stored 28.35 gives a top margin of about 1
        /// cm. A missing or unparseable value gives exactly 1 cm.
        /// </summary>
        private void GetTopMargin(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("TopMargin"))
                {
                    TopMargin = XUnit.FromPoint(Convert.ToDouble(section["TopMargin"]));
                }
                else TopMargin = XUnit.FromCentimeter(1);
            }
            catch { TopMargin = XUnit.FromCentimeter(1); }
        }
        /// <summary>
        /// Points as in GetTopMargin; a missing or unparseable value gives 1 cm.
        /// </summary>
        private void GetBottomMargin(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("BottomMargin"))
                {
                    BottomMargin = XUnit.FromPoint(Convert.ToDouble(section["BottomMargin"]));
                }
                else BottomMargin = XUnit.FromCentimeter(1);
            }
            catch { BottomMargin = XUnit.FromCentimeter(1); }
        }
        /// <summary>
        /// Points as in GetTopMargin; a missing or unparseable value gives 2.5 cm.
        /// </summary>
        private void GetLeftMargin(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("LeftMargin"))
                {
                    LeftMargin = XUnit.FromPoint(Convert.ToDouble(section["LeftMargin"]));
                }
                else LeftMargin = XUnit.FromCentimeter(2.5);
            }
            catch { LeftMargin = XUnit.FromCentimeter(2.5); }
        }
        /// <summary>
        /// Points as in GetTopMargin; a missing or unparseable value gives 2.5 cm.
        /// </summary>
        private void GetRightMargin(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("RightMargin"))
                {
                    RightMargin = XUnit.FromPoint(Convert.ToDouble(section["RightMargin"]));
                }
                else RightMargin = XUnit.FromCentimeter(2.5);
            }
            catch { RightMargin = XUnit.FromCentimeter(2.5); }
        }
        /// <summary>
        /// Parses an integer and then limits it to 0, 1 or 2; a stored 5 or -1 becomes 1. The range
        /// check also runs after the missing-key branch, where the value is already 1.
        /// </summary>
        private void GetSectionDrawingMode(KeyDataCollection section)
        {
            try
            {
                if(section.ContainsKey("SectionDrawingMode"))
                {
                    SectionDrawingMode = Convert.ToInt32(section["SectionDrawingMode"]);
                }
                else SectionDrawingMode = 1;
                if (SectionDrawingMode > 2 || SectionDrawingMode < 0) SectionDrawingMode = 1;
            }
            catch
            {
                SectionDrawingMode = 1;
            }
        }
        /// <summary>
        /// Taken as stored with the current culture; a missing or unparseable value gives 0.
        /// </summary>
        private void GetCenterOffset(KeyDataCollection section)
        {
            try
            {
                if(section.ContainsKey("CenterOffset"))
                {
                    CenterOffset = Convert.ToDouble(section["CenterOffset"]);
                }
                else CenterOffset = 0;
            }
            catch
            {
                CenterOffset = 0;
            }
        }
        /// <summary>
        /// Same pattern as GetSectionDrawingMode, but both out-of-range and unreadable values give
        /// 0; a stored 3 becomes 0.
        /// </summary>
        private void GetScaleMode(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ScaleMode"))
                {
                    ScaleMode = Convert.ToInt32(section["ScaleMode"]);
                }
                else ScaleMode = 0;
                if (ScaleMode > 2 || ScaleMode < 0) ScaleMode = 0;
            }
            catch
            {
                ScaleMode = 0;
            }
        }
        /// <summary>
        /// Taken as stored; a missing or unparseable value gives 100.
        /// </summary>
        private void GetHorizontalScale(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("HorizontalScale"))
                {
                    HorizontalScale = Convert.ToDouble(section["HorizontalScale"]);
                }
                else HorizontalScale = 100;
            }
            catch
            {
                HorizontalScale = 100;
            }
        }
        /// <summary>
        /// Taken as stored; a missing or unparseable value gives 100.
        /// </summary>
        private void GetVerticalScale(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("VerticalScale"))
                {
                    VerticalScale = Convert.ToDouble(section["VerticalScale"]);
                }
                else VerticalScale = 100;
            }
            catch
            {
                VerticalScale = 100;
            }
        }
        /// <summary>
        /// Limited to 0 to 2 like SectionDrawingMode, with 1 as the fallback; a stored 7 becomes 1.
        /// </summary>
        private void GetAutoScaleMode(KeyDataCollection section)
        {
            try
            {
                if(section.ContainsKey("AutoScaleMode"))
                {
                    AutoScaleMode = Convert.ToInt32(section["AutoScaleMode"]);
                }
                else AutoScaleMode = 1;
                if (AutoScaleMode > 2 || AutoScaleMode < 0) AutoScaleMode = 1;
            }
            catch { AutoScaleMode = 1; }
        }
        /// <summary>
        /// A missing or unparseable value gives 1, which makes Y equal to X in AutoScaleMode 1.
        /// </summary>
        private void GetAutoScaleXMulti(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("AutoScaleXMulti"))
                {
                    AutoScaleXMulti = Convert.ToDouble(section["AutoScaleXMulti"]);
                }
                else AutoScaleXMulti = 1;
            }
            catch
            {
                AutoScaleXMulti = 1;
            }
        }
        /// <summary>
        /// Clears the list, then appends each comma-separated item parsed with the invariant
        /// culture. One unparseable item, including an empty value or a trailing comma, throws and
        /// the catch replaces everything with the default ladder, so a partly read list is never
        /// kept. Stored order is kept as is.
        /// </summary>
        private void GetAutoScales(KeyDataCollection section)
        {
            try
            {
                AutoScales = new List<double>();
                if(section.ContainsKey("AutoScales"))
                {
                    string[] datas = section["AutoScales"].Split(',');
                    foreach (string s in datas)
                    {
                        AutoScales.Add(Convert.ToDouble(s, CultureInfo.InvariantCulture));
                    }
                }
                else AutoScales = new List<double> { 0.1, 0.2, 0.5, 0.75, 1.0, 2.0, 4.0, 10, 12.5, 20, 25, 40, 50, 100, 125, 150, 200, 250, 400, 500, 750, 800, 1000, 1250, 2000, 2500, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 20000, 25000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 200000, 250000, 300000, 400000, 600000, 700000, 800000, 900000, 1000000, 2000000, 2500000, 3000000, 4000000, 5000000, 6000000, 7000000, 8000000, 9000000 };
            }
            catch {
                AutoScales = new List<double> { 0.1, 0.2, 0.5, 0.75, 1.0, 2.0, 4.0, 10, 12.5, 20, 25, 40, 50, 100, 125, 150, 200, 250, 400, 500, 750, 800, 1000, 1250, 2000, 2500, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 20000, 25000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 200000, 250000, 300000, 400000, 600000, 700000, 800000, 900000, 1000000, 2000000, 2500000, 3000000, 4000000, 5000000, 6000000, 7000000, 8000000, 9000000 };
            }
        }
        /// <summary>
        /// A missing or unparseable value gives the same constant GetSettingsFromDefault uses.
        /// </summary>
        private void GetPlotWidth(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PlotWidth"))
                {
                    PlotWidth = Convert.ToDouble(section["PlotWidth"]);
                }
                else PlotWidth = 0.159294432746039;
            }
            catch
            {
                PlotWidth = 0.159294432746039;
            }
        }
        /// <summary>
        /// A missing or unparseable value gives the same constant GetSettingsFromDefault uses.
        /// </summary>
        private void GetPlotHeight(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("PlotHeight"))
                {
                    PlotHeight = Convert.ToDouble(section["PlotHeight"]);
                }
                else PlotHeight = 0.20709969736735;
            }
            catch
            {
                PlotHeight = 0.20709969736735;
            }
        }
        /// <summary>
        /// A missing or unparseable value gives -10.
        /// </summary>
        private void GetMinOffset(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("MinOffset"))
                {
                    MinOffset = Convert.ToDouble(section["MinOffset"]);
                }
                else MinOffset = -10;
            }
            catch
            {
                MinOffset = -10;
            }
        }
        /// <summary>
        /// A missing or unparseable value gives 10.
        /// </summary>
        private void GetMaxOffset(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("MaxOffset"))
                {
                    MaxOffset = Convert.ToDouble(section["MaxOffset"]);
                }
                else MaxOffset = 10;
            }
            catch
            {
                MaxOffset = 10;
            }
        }
        /// <summary>
        /// A missing or unparseable value gives 0.2.
        /// </summary>
        private void GetSweepDistance(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SweepDistance"))
                {
                    SweepDistance = Convert.ToDouble(section["SweepDistance"]);
                }
                else SweepDistance = 0.2;
            }
            catch
            {
                SweepDistance = 0.2;
            }
        }
        /// <summary>
        /// Only "1" turns this on; a missing key or any other text gives false.
        /// </summary>
        private void GetShowClearances(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("ShowClearances"))
                {
                    ShowClearances = section["ShowClearances"] == "1";
                }
                else ShowClearances = false;
            }
            catch
            {
                ShowClearances = false;
            }
        }

        #endregion
        /// <summary>
        /// Fills scaleX and scaleY from the section's extent. With PlotWidth or PlotHeight zero it
        /// returns at once, leaving both ref values as the caller passed them; otherwise both start
        /// at 0, so a ScaleMode outside 0 to 2, which can only come from setting the property
        /// directly, yields zeros.
        /// </summary>
        public void GetScaleForSection(BELMETO.Models.Bounds sectionBounds, ref double scaleX, ref double scaleY)
        {
            if (PlotHeight == 0 || PlotWidth == 0) return;
            scaleX = 0;
            scaleY = 0;
            if (ScaleMode == 2) //Manual
            {
                scaleX = HorizontalScale;
                scaleY = VerticalScale;
            }
            else if (ScaleMode == 0 || ScaleMode == 1) //Auto Real World or Plot Size
            {
                // Raw ratio of section size to plot size. A section 20 wide with the default
                // PlotWidth gives about 125.55.
                scaleX = sectionBounds.Size.X / PlotWidth;
                scaleY = sectionBounds.Size.Y / PlotHeight;
                // Free: each axis is snapped up to the ladder on its own, so X and Y can end on
                // different rungs.
                if (AutoScaleMode == 0) //Free
                {
                    // Takes the first pair of neighbouring rungs with lower <= value <= upper and
                    // uses upper, so a value between rungs rounds up and a value equal to a rung
                    // keeps it: 125.55 lies between 125 and 150 and becomes 150, while exactly 100
                    // matches the pair 50 and 100 and stays 100. A value above the top rung gets
                    // the last rung; an empty ladder leaves the raw ratio.
                    for (int i = 0; i < AutoScales.Count; i++)
                    {
                        if (i + 1 >= AutoScales.Count)
                        {
                            scaleX = AutoScales.Last();
                            break;
                        }
                        double lowerScale = AutoScales[i];
                        double upperScale = AutoScales[i + 1];
                        if (scaleX >= lowerScale && scaleX <= upperScale)
                        {
                            scaleX = upperScale;
                            break;
                        }
                    }
                    // Same search for Y; a Y ratio of 80 falls between 50 and 100 and becomes 100.
                    for (int i = 0; i < AutoScales.Count; i++)
                    {
                        if (i + 1 >= AutoScales.Count)
                        {
                            scaleY = AutoScales.Last();
                            break;
                        }
                        double lowerScale = AutoScales[i];
                        double upperScale = AutoScales[i + 1];
                        if (scaleY >= lowerScale && scaleY <= upperScale)
                        {
                            scaleY = upperScale;
                            break;
                        }
                    }
                }
                else if (AutoScaleMode == 1) //Fixed Scale X-Axis
                {
                    // Fixed X: only X is snapped; Y is that snapped value times AutoScaleXMulti
                    // and is not snapped itself. With X snapped to 150 and a multiplier of 2, Y is
                    // 300 whatever the section's height.
                    for (int i = 0; i < AutoScales.Count; i++)
                    {
                        if (i + 1 >= AutoScales.Count)
                        {
                            scaleX = AutoScales.Last();
                            break;
                        }
                        double lowerScale = AutoScales[i];
                        double upperScale = AutoScales[i + 1];
                        if (scaleX >= lowerScale && scaleX <= upperScale)
                        {
                            scaleX = upperScale;
                            break;
                        }
                    }
                    scaleY = scaleX * AutoScaleXMulti;
                }
                else if (AutoScaleMode == 2) //Fixed Scale
                {
                    // Fixed scale: the larger of the two raw ratios is snapped and used for both
                    // axes, so the larger ratio decides the rung. Raw ratios of 125.55 and 80 give
                    // 150 for both.
                    double largeAxis = Math.Max(scaleX, scaleY);
                    for (int i = 0; i < AutoScales.Count; i++)
                    {
                        if (i + 1 >= AutoScales.Count)
                        {
                            largeAxis = AutoScales.Last();
                            break;
                        }
                        double lowerScale = AutoScales[i];
                        double upperScale = AutoScales[i + 1];
                        if (largeAxis >= lowerScale && largeAxis <= upperScale)
                        {
                            largeAxis = upperScale;
                            break;
                        }
                    }
                    scaleX = largeAxis;
                    scaleY = largeAxis;
                }
            }
        }
    }
}
