/*
 * Sets up a form where the user configures and previews a printed report of cross sections. The
 * constructor fills the labels and paper sizes with localized text. It hooks mouse handlers onto
 * the preview's inner controls and offers report types based on the view's section type and the
 * tunnel licence. SetupMenu picks the saved report type. SetupSectionReport copies the remaining
 * saved settings into the controls, keeping loaded false until a single RedrawDocument call at its
 * end. The layer list is rebuilt from the selected section's data, and a layer the user switched
 * off stays off across refills.
 */
namespace BELRORO.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Windows.Forms;

    using BELMETO;
    using BELMETO.Models;

    using MigraDoc.DocumentObjectModel.Tables;
    using BELRORO.Controls;
    using MigraDoc.DocumentObjectModel;
    using PdfSharp.Drawing;
    using PdfSharp.Pdf;
    using BELRORO.Services;
    using PdfSharp.Forms;
    using BELRORO.Settings;

    using BELRORO.Views;

    /// <summary>
    /// <para>OBJECT      : SectionReport</para>
    /// <para> </para>
    /// <para>DESCRIPTION : Section Report settings</para>
    /// </summary>
    public partial class SectionReport : Form, ISetup
    {
        private CrossSectionView SectionView { get; set; }
        private PagePreview ReportViewer = new PagePreview();
        private Dictionary<string, System.Drawing.Font> TextStyles = new Dictionary<string, System.Drawing.Font>();

        private bool scaleChanged;
        /// <summary>
        /// Zoom value kept without a cap, starting at 10.
        /// </summary>
        private double unCappedZoom = 10;

        /// <summary>
        /// Page counters start at 1, so a report with no plots still has one page to show.
        /// </summary>
        private int currentPage = 1;
        private int maxPage = 1;

        /// <summary>
        /// False while SetupSectionReport copies settings into the controls. It is set true just
        /// before the one RedrawDocument call at the end of that setup.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Mouse and scroll positions recorded at the start of a drag in the preview, shared by the
        /// preview's mouse handlers.
        /// </summary>
        private double startMouseX;
        private double startMouseY;

        private double scrollStartX;
        private double scrollStartY;
        private List<string> PictureBoxNotes = new List<string>();
        private List<NoteType> PictureBoxNoteTypes = new List<NoteType>();
        private XUnit headerHeight;
        private XUnit footerHeight;

        private string originE = "OriginEastTest";
        private string originN = "OriginNorthTest";
        private string viewDirection = "ViewDirectionTest";
        private string drawingNumber = "1";

        private List<BELMETO.Models.CrossSection> crossSections = new List<BELMETO.Models.CrossSection>();
        private ViewData sourceGeometry = new ViewData();

        private SectionReportSettings settings;

        private List<(string, string)> columnsList = new List<(string, string)>();
        private List<(string, string)> resultsList = new List<(string, string)>();

        private XFont stringFont;
        private XFont scaleFont;
        private XFont dataFont;
        private XFont titleFont;
        private XSolidBrush stringBrush;
        private XSolidBrush scaleBrush;
        private XSolidBrush dataBrush;
        private XSolidBrush titleBrush;

		/// <summary>
		/// Localized paper size names, added to comboPaperSize in this order by SetupText.
		/// </summary>
		private string A0 = Program.Language["SR_0015"];
        private string A1 = Program.Language["SR_0016"];
        private string A2 = Program.Language["SR_0017"];
        private string A3 = Program.Language["SR_0018"];
        private string A4 = Program.Language["SR_0019"];
        private string A5 = Program.Language["SR_0020"];
        private string Ledger = Program.Language["SR_0021"];
        private string Legal = Program.Language["SR_0022"];
        private string Letter = Program.Language["SR_0023"];

        /// <summary>
        /// Localized report type names. They double as the combo items, and SetupMenu and
        /// PointsLayer compare against these exact strings, so the items must be added from these
        /// same fields.
        /// </summary>
        private string section = Program.Language["SR_0055"];
        private string pointCloudSection = Program.Language["SR_0056"];
        private string pointCloudTunnelSection = Program.Language["SR_0057"];
		private string tunnelSection = Program.Language["SR_0058"];

        /// <summary>
        /// Localized layer names, used as the items of listBoxLayers and as the keys LayerShown is
        /// asked about.
        /// </summary>
        private string datum = Program.Language["CS_0006"];
        private string design = Program.Language["TS_0134"];
        private string designFitted = Program.Language["TS_0138"];
        private string dynamicProfile = Program.Language["TS_0135"];
        private string dynamicProfileFitted = Program.Language["TS_0139"];
        private string underOverBreak = Program.Language["TS_0112"];
        private string bestFit = Program.Language["CS_0008"];
        private string rails = Program.Language["TS_0141"];
        private string railsFitted = Program.Language["TS_0142"];
        private string pointCloudData = Program.Language["SR_0059"];

        private string saveAsPDF = Program.Language["SR_0054"];

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionReport"/> class.
        /// </summary>
        public SectionReport(CrossSectionView sectionForm, List<CrossSection> sections)
        {
            // SetupText must run before the paper size index is set below, because it is what adds
            // the paper size items.
            InitializeComponent();

            SetupText();

            this.SectionView = sectionForm;
            this.crossSections = sections;
            // Geometry of the view that owns the section scene, kept for the report.
            sourceGeometry = sectionForm.SectionScene.ParentView.Geometry;

            ReportViewer.Dock = DockStyle.Fill;
            panel1.Controls.Add(ReportViewer);

            toolStrip1.Renderer = new BELMETOToolStripRenderer();

            settings = ApplicationSettings.Report.Copy();

            // The preview starts at A4 size, whatever paper size the settings hold.
            ReportViewer.PageSize = PdfSharp.PageSizeConverter.ToSize(PdfSharp.PageSize.A4);
            panel1.Controls.Add(ReportViewer);

            // Add ReportViewPreview Events
            foreach (Control ctr in ReportViewer.Controls)
            {
                // Handlers are attached to the viewer's direct children and to their children
                // only; controls nested deeper get none.
                foreach (Control ctr2 in ctr.Controls)
                {
                    ctr2.MouseWheel += new MouseEventHandler(this.ReportPreview_MouseWheel);
                    ctr2.MouseDown += new MouseEventHandler(this.ReportPreview_MouseDown);
                    ctr2.MouseMove += new MouseEventHandler(this.ReportPreview_MouseMove);
                    ctr2.MouseUp += new MouseEventHandler(this.ReportPreview_MouseUp);
                }

                ctr.MouseWheel += new MouseEventHandler(this.ReportPreview_MouseWheel);
                ctr.MouseDown += new MouseEventHandler(this.ReportPreview_MouseDown);
                ctr.MouseMove += new MouseEventHandler(this.ReportPreview_MouseMove);
                ctr.MouseUp += new MouseEventHandler(this.ReportPreview_MouseUp);
            }

            // GetIndexFromPaperSize returns a position in the A0 to Letter order that SetupText
            // used when filling the combo.
            comboPaperSize.SelectedIndex = this.GetIndexFromPaperSize(settings.PaperSize);

            // All four colour swatches share one click handler, so it has to tell them apart by
            // its sender.
            colorString.Click += new EventHandler(colorPicker_Click);
            colorScale.Click += new EventHandler(colorPicker_Click);
            colorData.Click += new EventHandler(colorPicker_Click);
            colorTitleBlock.Click += new EventHandler(colorPicker_Click);

            // Clears the single plain section item that SetupText added, so only the types offered
            // below remain.
            comboReportType.Items.Clear();
            // The report types follow what the view's sections were taken from; the tunnel types
            // need the tunnel licence.
            bool cloud = sectionForm.Type == CrossSectionType.PointCloudSection || sectionForm.Type == CrossSectionType.PointCloudTunnelSection;
            comboReportType.Items.Add(cloud ? pointCloudSection : section);
            // Without the tunnel licence only one report type is offered.
            if (Program.GetTunnel()) comboReportType.Items.Add(cloud ? pointCloudTunnelSection : tunnelSection);

            // Runs last, once crossSections and the report types are in place.
            this.SetupChainages();
        }

        public void SetupText()
		{
			// Labels are read fresh from Program.Language on each call. The report type, paper and
			// column lists are cleared before refilling, so a second call does not duplicate them.
			this.Text = Program.Language["SR_0001"];

			groupReportType.Text = Program.Language["SR_0002"] + ":";
			radioNoTables.Text = Program.Language["SR_0003"];
			radioShowTables.Text = Program.Language["SR_0004"];
            radioShowBars.Text = Program.Language["SR_0005"];

			groupLayers.Text = Program.Language["SR_0006"] + ":";
			checkAlignmentAxis.Text = Program.Language["SR_0007"];
            checkShowPlan.Text = Program.Language["SR_0008"];
            checkShowResults.Text = Program.Language["SR_0009"];

			groupColumns.Text = Program.Language["SR_0010"] + ":";

            listBoxColumns.Items.Clear();
            // Placeholder keys only; SetupSectionReport clears these and lists the localized
            // column names instead.
            listBoxColumns.Items.Add("AI_0001");
            listBoxColumns.Items.Add("AI_0002");
            listBoxColumns.Items.Add("CO_OFFSET");
            listBoxColumns.Items.Add("AI_0003");

            buttonOk.Text = Program.Language["MB_OK"];
			buttonCancel.Text = Program.Language["MB_CANCEL"];

			LabelHScale.Text = Program.Language["SR_0011"] + ":";
			LabelVScale.Text = Program.Language["SR_0012"] + ":";
            LabelCH.Text = Program.Language["CO_CH"] + ":";

            groupPrinter.Text = Program.Language["SR_0013"] + ":";
			groupPaper.Text = Program.Language["SR_0014"] + ":";
			LabelSize.Text = Program.Language["SR_0060"] + ":";

			comboPaperSize.Items.Clear();
			comboPaperSize.Items.Add(A0);
			comboPaperSize.Items.Add(A1);
			comboPaperSize.Items.Add(A2);
			comboPaperSize.Items.Add(A3);
			comboPaperSize.Items.Add(A4);
			comboPaperSize.Items.Add(A5);
			comboPaperSize.Items.Add(Ledger);
			comboPaperSize.Items.Add(Legal);
			comboPaperSize.Items.Add(Letter);

            buttonFont.Text = Program.Language["SR_0024"];
            checkString.Text = Program.Language["MW_0043"];
			checkScale.Text = Program.Language["SR_0025"];
            checkData.Text = Program.Language["PC_0003"];
			checkTitleBlock.Text = Program.Language["SR_0026"];

			groupOrientation.Text = Program.Language["SR_0027"] + ":";
			radioPortrait.Text = Program.Language["SR_0028"];
			radioLandscape.Text = Program.Language["SR_0029"];

			groupPageSetup.Text = Program.Language["SR_0030"] + ":";

			groupPlots.Text = Program.Language["SR_0031"] + ":";
			LabelAcross1.Text = Program.Language["SR_0032"] + ":";
			LabelDown1.Text = Program.Language["SR_0033"] + ":";

			groupGap.Text = Program.Language["SR_0034"] + ":";
			LabelAcross2.Text = Program.Language["SR_0032"] + ":";
			LabelDown2.Text = Program.Language["SR_0033"] + ":";

			groupMargin.Text = Program.Language["SR_0035"] + ":";
			LabelLeft.Text = Program.Language["SR_0036"] + ":";
			LabelRight.Text = Program.Language["SR_0037"] + ":";
			LabelTop.Text = Program.Language["SR_0038"] + ":";
			LabelBottom.Text = Program.Language["SR_0039"] + ":";

			groupHeader.Text = Program.Language["SR_0040"] + ":";
			checkShowHeader.Text = Program.Language["SR_0041"];
			buttonHeaderChange.Text = Program.Language["MB_CHANGE"];

			groupFooter.Text = Program.Language["SR_0042"] + ":";
			checkShowFooter.Text = Program.Language["SR_0043"];
			buttonChangeFooter.Text = Program.Language["MB_CHANGE"];

			groupPictureBoxVariables.Text = Program.Language["SR_0044"] + ":";
			buttonPictureBox.Text = Program.Language["MN_EDIT"];
			buttonPrint.Text = Program.Language["MB_PRINT"];

			MenuSettings.Text = Program.Language["MN_SETTINGS"];
			MenuPrinterSetup.Text = Program.Language["CS_0003"];
			MenuFonts.Text = Program.Language["SR_0053"];
			MenuLogo.Text = Program.Language["RF_0006"];
			MenuSetHeaderImage.Text = Program.Language["SR_0045"];
			MenuSetFooterImage.Text = Program.Language["SR_0046"];
			MenuClearHeaderImage.Text = Program.Language["SR_0047"];
			MenuClearFooterImage.Text = Program.Language["SR_0048"];
			MenuPageDivision.Text = Program.Language["SR_0049"];
			MenuSystemDefault.Text = Program.Language["SR_0050"];
			MenuSetSectionProportion.Text = Program.Language["SR_0051"];
			MenuSetMaximumSize.Text = Program.Language["SR_0052"];
			MenuScale.Text = Program.Language["SR_0025"];
			MenuOptions.Text = Program.Language["MN_OPTIONS"];

            comboReportType.Items.Clear();
            // Leaves just the plain section type; the constructor replaces this with the types the
            // view allows.
            comboReportType.Items.Add(section);

            radioBestFitCircle.Text = Program.Language["CS_0008"];
            radioBestFitPoints.Text = Program.Language["CS_0013"];
            checkBoxShowClearances.Text = Program.Language["CS_0014"];

            buttonColUp.Text = Program.Language["MB_UP"];
            buttonColDown.Text = Program.Language["MB_DOWN"];

            groupResults.Text = Program.Language["SR_0061"] + ":";

            groupChainage.Text = Program.Language["CO_CHAINAGES"] + ":";
            buttonChainageAll.Text = Program.Language["CS_0010"];
            buttonChainageRange.Text = Program.Language["CS_0015"];
            buttonChainageInvert.Text = Program.Language["CS_0016"];
            buttonChainageNone.Text = Program.Language["MW_0056"];
            labelWarning.Text = Program.Language["MB_0060"] + ": " + Program.Language["MB_0120"];
        }

        /// <summary>
        /// Selects the report type from the settings
        /// </summary>
        public void SetupMenu()
        {
            // SelectedItem is matched against the item text, the localized name of the report type
            // (in ReportType order). A type not offered falls back to the last one offered.
            comboReportType.SelectedItem = new[] { section, pointCloudSection, pointCloudTunnelSection, tunnelSection }[(int)settings.ReportType];
            // Setting SelectedItem to a text that is not in the list does not change the
            // selection, so this fallback fires only while nothing is selected yet. For example,
            // with saved type 3 (tunnelSection) in a point cloud view with the licence, the items
            // are pointCloudSection and pointCloudTunnelSection. Nothing matches, so index 1,
            // pointCloudTunnelSection, is chosen. A ReportType cast outside 0 to 3 throws
            // IndexOutOfRangeException on the array.
            if (comboReportType.SelectedIndex < 0 && comboReportType.Items.Count > 0) comboReportType.SelectedIndex = comboReportType.Items.Count - 1;
        }

        /// <summary>Lists the one layer of a plain section plot: its points.</summary>
        private void SetupLayers(BELMETO.Models.CrossSection section)
		{
            // The section argument is not read; only the points layer is listed.
            FillLayers(new List<string> { PointsLayer });
		}

        /// <summary>Lists the layers a tunnel section plot can show, those the section has.</summary>
        private void SetupTunnelLayers(BELMETO.Models.CrossSection section)
        {
            // A null section yields only the points layer.
            List<string> names = new List<string> { PointsLayer };
            if (section != null)
            {
                // Each layer is listed only when the section holds data for it. Both rail layers
                // are decided by the left rail lists alone.
                if (section.DesignPoints.Count > 0) names.Add(design);
                if (section.FittedDesignPoints.Count > 0) names.Add(designFitted);
                if (section.DynamicPoints.Count > 0) names.Add(dynamicProfile);
                if (section.FittedDynamicPoints.Count > 0) names.Add(dynamicProfileFitted);
                if (section.Clearances.Count > 0) names.Add(underOverBreak);
                if (section.BestFitCircle.Count > 0) names.Add(bestFit);
                if (section.LeftRail.Count > 0) names.Add(rails);
                if (section.FittedLeftRail.Count > 0) names.Add(railsFitted);
            }
            FillLayers(names);
        }

        /// <summary>The name of the points' layer: point cloud data in the point cloud reports, the datum otherwise.</summary>
        private string PointsLayer => comboReportType.SelectedItem?.ToString() == pointCloudSection || comboReportType.SelectedItem?.ToString() == pointCloudTunnelSection ? pointCloudData : datum;

        /// <summary>Refills the layer list; a layer the user turned off stays off, any other is shown.</summary>
        private void FillLayers(List<string> names)
        {
            // Names are gathered before the list is cleared, because clearing drops the selection
            // state.
            List<string> hidden = new List<string>();
            for (int i = 0; i < listBoxLayers.Items.Count; i++)
            {
                if (!listBoxLayers.GetSelected(i)) hidden.Add(listBoxLayers.Items[i].ToString());
            }
            // The handler is detached so that clearing and reselecting do not raise a change event
            // for each item; it is reattached at the end.
            listBoxLayers.SelectedIndexChanged -= listBoxLayers_SelectedIndexChanged;
            listBoxLayers.Items.Clear();
            // Items.Add returns the new item's index, which SetSelected then uses. For example, if
            // Datum was on and Design off, refilling with Datum, Design and Rails gives Datum on,
            // Design off and Rails on.
            foreach (string name in names) listBoxLayers.SetSelected(listBoxLayers.Items.Add(name), !hidden.Contains(name));
            listBoxLayers.SelectedIndexChanged += listBoxLayers_SelectedIndexChanged;
        }

        /// <summary>Whether the plots draw the layer: it is listed and selected (everything is drawn while the list is empty).</summary>
        private bool LayerShown(string name)
        {
            int index = listBoxLayers.Items.IndexOf(name);
            // With a non-empty list, a name that is not listed is not drawn.
            return listBoxLayers.Items.Count == 0 || (index >= 0 && listBoxLayers.GetSelected(index));
        }

        /// <summary>
        /// Initializes the Report
        /// </summary>
        private void SetupSectionReport()
		{
            loaded = false;

            // This matches only when the enum name equals one of the localized item texts.
            // Otherwise the index set by the constructor stays.
            comboPaperSize.SelectedItem = settings.PaperSize.ToString();
            if (settings.Orientation == ReportOrientation.Landscape) radioLandscape.Checked = true;
            else radioPortrait.Checked = true;

            checkAlignmentAxis.Checked = settings.AlignmentAxisOnSection;
            // The axis option is shown only when there is at least one section and the first
            // section's chainage is not 1e+20.
            if(crossSections.Count >= 1 && crossSections.First().Chainage != 1e+20)
            {
                checkAlignmentAxis.Visible = true;
            }
            else
            {
                checkAlignmentAxis.Visible = false;
            }

            checkShowPlan.Checked = settings.ShowPlan;
            checkShowResults.Checked = settings.ShowResults;

            checkShowPlan.Visible = true;
            checkShowResults.Visible = true;

			numericPlotsAcross.Value = settings.PlotsAcross;
			numericPlotsDown.Value = settings.PlotsDown;
			entryGapAcross.Text = settings.GapAcross.ToString();
			entryGapDown.Text = settings.GapDown.ToString();

            radioShowBars.Visible = true;
            radioShowTables.Visible = true;
            radioNoTables.Visible = true;

            // If the saved value matches none of the three cases, no radio button is checked here.
            if (settings.ShowReportType == ShowReportType.ShowBars) radioShowBars.Checked = true;
            else if (settings.ShowReportType == ShowReportType.ShowTables) radioShowTables.Checked = true;
            else if (settings.ShowReportType == ShowReportType.NoTables) radioNoTables.Checked = true;
            
            // The column picker is visible only in table mode.
            if (radioShowTables.Checked)
            {
                groupColumns.Visible = true;
            }
            else
            {
                groupColumns.Visible = false;
            }

            columnsList.Clear();
            // Each pair is display text and settings key. Item1 is listed, and Item2 is matched
            // against settings.SelectedColumns.
            columnsList = new List<(string, string)> {
                SectionView.Easting,
                SectionView.Northing,
                SectionView.Offset,
                SectionView.Level,
                SectionView.ColName,
                SectionView.ActualChaiange,
                SectionView.SlopeChainage,
                SectionView.CrossFall,
                SectionView.Difference

            };

            listBoxColumns.Items.Clear();

            // The list was just cleared, so index i in listBoxColumns lines up with
            // columnsList[i]; SetSelected relies on that.
            for (int i = 0; i < columnsList.Count; i++)
            {
                listBoxColumns.Items.Add(columnsList[i].Item1);
                if (settings.SelectedColumns.Contains(columnsList[i].Item2)) listBoxColumns.SetSelected(i, true);
            }

            // Results and clearance controls are hidden for this report, and resultsList starts
            // empty.
            groupResults.Visible = false;
            resultsList.Clear();

            checkShowFooter.Checked = settings.ShowFooter;
			checkShowHeader.Checked = settings.ShowHeader;
            
			this.checkBoxShowClearances.Visible = false;

            this.radioBestFitCircle.Visible = false;
            this.radioBestFitPoints.Visible = false;

            // Text styles, notes, printer and margins are prepared before the layers are listed
            // and the document is drawn.
            GenerateTextStyles();
			SetupNotes();
			SetupPrinter();
			SetupMargin();
            
            // Layers come from the first section, or only the points layer when there are no
            // sections.
            SetupLayers(crossSections.FirstOrDefault());
			loaded = true;
			// The only redraw in setup, made after loaded is true.
			RedrawDocument();
		}
    }
}
