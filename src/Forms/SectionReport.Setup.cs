/*
 * Loads the section report dialog's controls from the stored report settings for three kinds of
 * section (tunnel, point cloud, and point cloud tunnel), and handles the dialog's page, text,
 * zoom, scroll and button events. Each setup method clears `loaded`, copies settings into controls
 * and hides options that don't apply. The tunnel variants also fill the column and result list
 * boxes from SectionView name/id pairs, preselecting entries by id. All three finish with shared
 * helpers for text styles, notes, printer, margins and layers, then set `loaded` again and redraw.
 * Event handlers write control state back into `settings` and redraw. Zoom is tracked as a double
 * in unCappedZoom, kept between 10 and 800, and passed to ReportViewer.ZoomPercent as an integer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Services;
using PdfSharp.Drawing;
using PdfSharp.Forms;

namespace BELRORO.Forms
{
    /// <summary>
    /// A <see cref="Form"/> is used to create the sectiion reports
    /// </summary>
    public partial class SectionReport : Form, ISetup
    {
        #region Private 

        #region Tunnel

        /// <summary>
        /// Sets up the <see cref="SectionReport"/> for tunnel sections
        /// </summary>
        private void SetupTunnelSectionReport()
        {
            // loaded stays false while the controls are being set from settings. It becomes true
            // only after every setup helper has run, just before the final redraw.
            this.loaded = false;
            // Basic Settings
            this.comboPaperSize.SelectedItem = this.settings.PaperSize.ToString();
            // Only Landscape checks the landscape radio; any other orientation value falls through
            // to portrait.
            if (this.settings.Orientation == ReportOrientation.Landscape)
            {
                this.radioLandscape.Checked = true;
            }
            else
            {
                this.radioPortrait.Checked = true;
            }
            checkAlignmentAxis.Checked = this.settings.AlignmentAxisOnSection;
            // The option is hidden when there are no sections, or when the first section's
            // chainage is exactly 1e20; only the first section is tested.
            if (this.crossSections.Count >= 1 && this.crossSections.First().Chainage != 1e20)
            {
                this.checkAlignmentAxis.Visible = true;
            }
            else
            {
                this.checkAlignmentAxis.Visible = false;
            }
            // Plan and results options apply to tunnel sections, so they are shown here and hidden
            // by the point cloud setup.
            this.checkShowPlan.Checked = this.settings.ShowPlan;
            this.checkShowResults.Checked = this.settings.ShowResults;

            this.checkShowPlan.Visible = true;
            this.checkShowResults.Visible = true;
            // plots across and down
            this.numericPlotsAcross.Value = this.settings.PlotsAcross;
            this.numericPlotsDown.Value = this.settings.PlotsDown;
            this.entryGapAcross.Text = this.settings.GapAcross.ToString();
            this.entryGapDown.Text = this.settings.GapDown.ToString();

            // show tables
            this.radioShowBars.Visible = false;
            // Bars are not offered for tunnel sections. Any report type other than ShowTables
            // selects No Tables.
            this.radioShowTables.Visible = true;
            this.radioNoTables.Visible = true;
            if (this.settings.ShowReportType == ShowReportType.ShowTables)
            {
                this.radioShowTables.Checked = true;
            }
            else
            {
                this.radioNoTables.Checked = true;
            }

            // list box columns
            this.columnsList.Clear();

            // The list is replaced wholesale, so its order fixes the list box order. Item1 is the
            // text shown in the list box and Item2 is the id matched against the saved selections.
            this.columnsList = new List<(string name, string id)>
            {
                SectionView.Easting,
                SectionView.Northing,
                SectionView.Offset,
                SectionView.Level,
                SectionView.ColName,
                SectionView.ActualChaiange,
                SectionView.SlopeChainage,
                SectionView.CrossFall,
                SectionView.DX,
                SectionView.DY,
                SectionView.Clearance,
                SectionView.NewClearance,

                SectionView.BestFitCircleClearance
            };
            this.listBoxColumns.Items.Clear();
            // A column is preselected when its id is in settings.SelectedColumns. For example, if
            // Level's id is saved, index 3 (after Easting, Northing, Offset) is selected.
            for (int i = 0; i < this.columnsList.Count; i++)
            {
                this.listBoxColumns.Items.Add(this.columnsList[i].Item1);
                this.listBoxColumns.SetSelected(i, this.settings.SelectedColumns.Contains(this.columnsList[i].Item2));
            }
            // This only ever shows the group; with No Tables chosen it keeps whatever visibility
            // it already had.
            if (this.radioShowTables.Checked)
            {
                this.groupColumns.Visible = true;
            }

            // header and footer
            this.checkShowFooter.Checked = this.settings.ShowFooter;
            this.checkShowHeader.Checked = this.settings.ShowHeader;

            // Results
            this.checkBoxShowClearances.Visible = true;
            this.radioBestFitCircle.Visible = true;
            this.radioBestFitPoints.Visible = true;
            this.checkBoxShowClearances.Checked = this.settings.ShowClearances;

            // The three best fit handlers are detached so that setting the radio from the stored
            // method below does not run them. They are attached again once the results list has
            // been built.
            radioBestFitCircle.CheckedChanged -= this.radioBestFitCircle_CheckedChanged;
            radioBestFitPoints.CheckedChanged -= this.radioBestFitPoints_CheckedChanged;
            radioNoBestFit.CheckedChanged -= this.radioNoBestFit_CheckedChanged;

            // The method is stored as 0 for circle fit, 1 for point fit, and anything else means
            // no best fit, matching how the OK button writes it back.
            if (ApplicationSettings.Tunnel.BestFitMethod == 0)
            {
                this.radioBestFitCircle.Checked = true;
            }
            else if (ApplicationSettings.Tunnel.BestFitMethod == 1)
            {
                this.radioBestFitPoints.Checked = true;
            }
            else
            {
                this.radioNoBestFit.Checked = true;
            }

            // ShowResults is applied a second time after the earlier assignment; the value is the
            // same setting.
            this.checkShowResults.Checked = this.settings.ShowResults;

            this.resultsList.Clear();
            // The offered results depend on the best fit choice. Circle fit adds the circle
            // centre, radius and axis offsets; point fit adds the best fit shifts and positions;
            // no best fit keeps only clearances, breaks, alignment, tunnel centre and cant.
            if (this.radioBestFitCircle.Checked)
            {
                this.resultsList = new List<(string name, string id)>()
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,


                    SectionView.CircleFitCentreX,
                    SectionView.CircleFitCentreY,
                    SectionView.Radius,
                    SectionView.CircleFitE,
                    SectionView.CircleFitN,
                    SectionView.CircleFitL,
                    SectionView.MinClearanceAfterShift,
                    SectionView.MaxClearanceAfterShift,

                     SectionView.Overbreak,
                    SectionView.Underbreak,

                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL,
                     SectionView.CircleFitAxisOffsetX,
                    SectionView.CircleFitAxisOffsetY,
                     SectionView.TunnelCentreE,
                    SectionView.TunnelCentreN,
                    SectionView.TunnelCentreL,
                    SectionView.Cant
                };
            }
            else if (this.radioBestFitPoints.Checked)
            {
                this.resultsList = new List<(string name, string id)>()
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,

                    SectionView.BestFitDX,
                    SectionView.BestFitDY,
                    SectionView.BestFitE,
                    SectionView.BestFitN,
                    SectionView.BestFitL,
                    SectionView.MinClearanceAfterShift,
                    SectionView.MaxClearanceAfterShift,
                    SectionView.Overbreak,
                    SectionView.Underbreak,

                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL
                };
            }
            else if (this.radioNoBestFit.Checked)
            {
                this.resultsList = new List<(string name, string id)>()
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL,
                    SectionView.TunnelCentreE,
                    SectionView.TunnelCentreN,
                    SectionView.TunnelCentreL,
                    SectionView.Cant,
                };
            }
            this.radioBestFitCircle.CheckedChanged += this.radioBestFitCircle_CheckedChanged;
            this.radioBestFitPoints.CheckedChanged += this.radioBestFitPoints_CheckedChanged;
            this.radioNoBestFit.CheckedChanged += this.radioNoBestFit_CheckedChanged;

            // Results are preselected by matching each id against settings.SelectedReportResults,
            // in the same way as the columns.
            this.listBoxResults.Items.Clear();
            for (int i = 0; i < this.resultsList.Count; i++)
            {
                this.listBoxResults.Items.Add(this.resultsList[i].Item1);
                this.listBoxResults.SetSelected(i, this.settings.SelectedReportResults.Contains(this.resultsList[i].Item2));
            }
            this.groupResults.Visible = true;
            // Every section has its data calculated before its results, both with -1, so the
            // redraw below works from values computed for the current settings.
            foreach (var cs in this.crossSections)
            {
                SectionView.CalculateSectionData(cs, -1);
                SectionView.CalculateSectionResults(cs, -1);
            }
            // The helpers run in this order before loaded is set and the document is redrawn.
            // FirstOrDefault passes null to the layer setup when there are no sections.
            this.GenerateTextStyles();

            this.SetupNotes();
            this.SetupPrinter();
            this.SetupMargin();
            this.SetupTunnelLayers(this.crossSections.FirstOrDefault());
            this.loaded = true;

            this.RedrawDocument();
        }

        #endregion

        #region Point Clouds

        /// <summary>
        /// Sets up the <see cref="Form"/> for point cloud sections
        /// </summary>
        private void SetupPointCloudSectionReport()
        {
            // The same loaded guard as the tunnel setup: false during control setup, true just
            // before the redraw.
            this.loaded = false;
            // Basic Setup
            this.comboPaperSize.SelectedItem = this.settings.PaperSize.ToString();
            if (this.settings.Orientation == ReportOrientation.Landscape)
            {
                this.radioLandscape.Checked = true;
            }
            else
            {
                this.radioPortrait.Checked = true;
            }
            this.checkAlignmentAxis.Checked = this.settings.AlignmentAxisOnSection;
            // This visibility test matches the tunnel setup, but the axis option is hidden again a
            // few lines below for point cloud sections.
            if (this.crossSections.Count >= 1 && this.crossSections.First().Chainage != 1e20)
            {
                this.checkAlignmentAxis.Visible = true;
            }
            else
            {
                this.checkAlignmentAxis.Visible = false;
            }
            // Point cloud sections offer no results, plan, or alignment axis options.
            this.checkShowResults.Visible = false;
            // Not necessary 
            this.checkShowPlan.Visible = false;
            this.checkAlignmentAxis.Visible = false;
            //plots across and down
            this.numericPlotsAcross.Value = this.settings.PlotsAcross;
            this.numericPlotsDown.Value = this.settings.PlotsDown;
            this.entryGapAcross.Text = this.settings.GapAcross.ToString();
            this.entryGapDown.Text = this.settings.GapDown.ToString();
            //radio
            this.radioShowBars.Visible = false;
            // No table choices, clearance options, column group or results group are offered for
            // point clouds. Both backing lists are emptied so nothing remains from a previous
            // setup.
            this.radioShowTables.Visible = false;
            this.radioNoTables.Visible = false;

            this.checkShowFooter.Checked = this.settings.ShowFooter;
            this.checkShowHeader.Checked = this.settings.ShowHeader;
            this.checkBoxShowClearances.Visible = false;
            this.radioBestFitCircle.Visible = false;
            this.radioBestFitPoints.Visible = false;
            this.groupColumns.Visible = false;
            this.groupResults.Visible = false;

            this.columnsList.Clear();
            this.resultsList.Clear();

            // Unlike the tunnel setup, the scale is read from the first section, and the general
            // layer setup is used instead of the tunnel one.
            this.GenerateTextStyles();
            this.SetupScale();
            this.SetupNotes();
            this.SetupPrinter();
            this.SetupMargin();
            this.SetupLayers(this.crossSections.FirstOrDefault());
            this.loaded = true;
            this.RedrawDocument();
        }
        /// <summary>
        /// Sets up the <see cref="Form"/> for point cloud tunnel sections
        /// </summary>
        private void SetupPointCloudTunnelSectionReport()
        {
            // Point cloud tunnel sections combine the point cloud layout (no table choices or
            // columns) with the tunnel results and best fit options.
            this.loaded = false;
            // Basic Setup
            this.comboPaperSize.SelectedItem = this.settings.PaperSize.ToString();
            if (this.settings.Orientation == ReportOrientation.Landscape)
            {
                this.radioLandscape.Checked = true;
            }
            else
            {
                this.radioPortrait.Checked = true;
            }
            this.checkAlignmentAxis.Checked = this.settings.AlignmentAxisOnSection;
            if (this.crossSections.Count >= 1 && this.crossSections.First().Chainage != 1e20)
            {
                this.checkAlignmentAxis.Visible = true;
            }
            else
            {
                this.checkAlignmentAxis.Visible = false;
            }
            // Necessary
            this.checkShowResults.Visible = true;
            this.checkShowPlan.Visible = false;
            this.checkAlignmentAxis.Visible = false;
            //plots across and down
            this.numericPlotsAcross.Value = this.settings.PlotsAcross;
            this.numericPlotsDown.Value = this.settings.PlotsDown;
            this.entryGapAcross.Text = this.settings.GapAcross.ToString();
            this.entryGapDown.Text = this.settings.GapDown.ToString();
            //radio
            this.radioShowBars.Visible = false;
            this.radioShowTables.Visible = false;
            this.radioNoTables.Visible = false;

            this.checkShowFooter.Checked = this.settings.ShowFooter;
            this.checkShowHeader.Checked = this.settings.ShowHeader;

            // Results
            this.checkBoxShowClearances.Visible = true;
            this.radioBestFitCircle.Visible = true;
            this.radioBestFitPoints.Visible = true;
            this.checkBoxShowClearances.Checked = this.settings.ShowClearances;
            // Detached so that setting the best fit radio from the stored method below does not
            // fire their handlers. They are reattached after the results list is built.
            radioBestFitCircle.CheckedChanged -= this.radioBestFitCircle_CheckedChanged;
            radioBestFitPoints.CheckedChanged -= this.radioBestFitPoints_CheckedChanged;
            radioNoBestFit.CheckedChanged -= this.radioNoBestFit_CheckedChanged;

            if (ApplicationSettings.Tunnel.BestFitMethod == 0)
            {
                this.radioBestFitCircle.Checked = true;
            }
            else if (ApplicationSettings.Tunnel.BestFitMethod == 1)
            {
                this.radioBestFitPoints.Checked = true;
            }
            else
            {
                this.radioNoBestFit.Checked = true;
            }

            // Columns are not offered here, but results are.
            this.groupColumns.Visible = false;
            this.checkShowResults.Checked = this.settings.ShowResults;

            this.resultsList.Clear();
            // The results lists follow the same three best fit cases as the tunnel setup, chosen
            // by whichever radio the stored method checked.
            if (this.radioBestFitCircle.Checked)
            {
                this.resultsList = new List<(string name, string id)>()
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,

                    SectionView.CircleFitCentreX,
                    SectionView.CircleFitCentreY,
                    SectionView.Radius,
                    SectionView.CircleFitE,
                    SectionView.CircleFitN,
                    SectionView.CircleFitL,
                    SectionView.MinClearanceAfterShift,
                    SectionView.MaxClearanceAfterShift,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL,
                    SectionView.CircleFitAxisOffsetX,
                    SectionView.CircleFitAxisOffsetY,
                     SectionView.TunnelCentreE,
                    SectionView.TunnelCentreN,
                    SectionView.TunnelCentreL
                };
            }
            else if (this.radioBestFitPoints.Checked)
            {
                this.resultsList = new List<(string name, string id)>()
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,

                    SectionView.BestFitDX,
                    SectionView.BestFitDY,
                    SectionView.BestFitE,
                    SectionView.BestFitN,
                    SectionView.BestFitL,
                    SectionView.MinClearanceAfterShift,
                    SectionView.MaxClearanceAfterShift,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL
                };
            }
            else if (this.radioNoBestFit.Checked)
            {
                this.resultsList = new List<(string name, string id)>()
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL,
                    SectionView.TunnelCentreE,
                    SectionView.TunnelCentreN,
                    SectionView.TunnelCentreL,
                    SectionView.Cant,                    
                };
            }

            this.radioBestFitCircle.CheckedChanged += this.radioBestFitCircle_CheckedChanged;
            this.radioBestFitPoints.CheckedChanged += this.radioBestFitPoints_CheckedChanged;
            this.radioNoBestFit.CheckedChanged += this.radioNoBestFit_CheckedChanged; ;

            // The results list box handler is detached while items are added and preselected, so
            // the individual SetSelected calls don't trigger it. It is attached again once the
            // list is complete.
            this.listBoxResults.SelectedIndexChanged -= this.listBoxResults_SelectedIndexChanged;
            this.listBoxResults.Items.Clear();
            for (int i = 0; i < this.resultsList.Count; i++)
            {
                this.listBoxResults.Items.Add(this.resultsList[i].Item1);
                this.listBoxResults.SetSelected(i, this.settings.SelectedReportResults.Contains(this.resultsList[i].Item2));
            }
            this.listBoxResults.SelectedIndexChanged += this.listBoxResults_SelectedIndexChanged;
            this.groupResults.Visible = true;
            // Section data and then results are recomputed for each section before layers are set
            // up and the document is redrawn.
            foreach (var cs in this.crossSections)
            {
                SectionView.CalculateSectionData(cs, -1);
                SectionView.CalculateSectionResults(cs, -1);
            }
            this.GenerateTextStyles();
            this.SetupScale();
            this.SetupNotes();
            this.SetupPrinter();
            this.SetupMargin();
            // The tunnel layer setup receives the first section, or null when the list is empty.
            this.SetupTunnelLayers(this.crossSections.FirstOrDefault());
            this.loaded = true;
            this.RedrawDocument();
        }

        #endregion


        /// <summary>
        /// Setup the scale line from the first cross section
        /// </summary>
        private void SetupScale()
        {
            // With no sections the current scales are left unchanged. Otherwise the first
            // section's X and Y scales set the horizontal and vertical scale.
            if (this.crossSections.Count > 0)
            {
                var cs = this.crossSections.First();
                this.UpdateHScale(cs.CurScaleX);
                this.UpdateVScale(cs.CurScaleY);
            }
        }
        /// <summary>
        /// Blank notes
        /// </summary>
        private void SetupNotes()
        {
            // The two lists are kept parallel: index i in each describes the same note. There are
            // five slots, each starting as an empty string of type Note.
            this.PictureBoxNotes.Clear();
            this.PictureBoxNoteTypes.Clear();
            for (int i = 0; i < 5; i++)
            {
                this.PictureBoxNotes.Add("");
                this.PictureBoxNoteTypes.Add(NoteType.Note);
            }
        }
        /// <summary>
        /// Setup Margins
        /// </summary>
        private void SetupMargin()
        {
            // Index 0 is chosen in all four margin combos, so each must already hold at least one
            // item; setting SelectedIndex 0 on an empty ComboBox throws.
            this.comboMarginLeft.SelectedIndex = 0;
            this.comboMarginRight.SelectedIndex = 0;
            this.comboMarginTop.SelectedIndex = 0;
            this.comboMarginBot.SelectedIndex = 0;
        }
        /// <summary>
        /// Setup the <see cref="Font"/> and their colors
        /// </summary>
        private void GenerateTextStyles()
        {
            // Cleared first so the four named styles ("String", "Scale", "Data", "Title Block")
            // are added fresh on every call; the font sizes are converted to float for Font.
            this.TextStyles.Clear();
            this.TextStyles.Add("String", new Font(this.settings.StringFont.Name, (float)this.settings.StringFont.Size));
            this.TextStyles.Add("Scale", new Font(this.settings.ScaleFont.Name, (float)this.settings.ScaleFont.Size));
            this.TextStyles.Add("Data", new Font(this.settings.DataFont.Name, (float)this.settings.DataFont.Size));
            this.TextStyles.Add("Title Block", new Font(this.settings.TitleBlockFont.Name, (float)this.settings.TitleBlockFont.Size));
            // The three-argument Color.FromArgb sets alpha to 255, so each swatch shows the font
            // colour fully opaque whatever alpha the stored colour has.
            this.colorString.BackColor = Color.FromArgb(this.settings.StringFont.Color.R, this.settings.StringFont.Color.G, this.settings.StringFont.Color.B);
            this.colorScale.BackColor = Color.FromArgb(this.settings.ScaleFont.Color.R, this.settings.ScaleFont.Color.G, this.settings.ScaleFont.Color.B);
            this.colorData.BackColor = Color.FromArgb(this.settings.DataFont.Color.R, this.settings.DataFont.Color.G, this.settings.DataFont.Color.B);
            this.colorTitleBlock.BackColor = Color.FromArgb(this.settings.TitleBlockFont.Color.R, this.settings.TitleBlockFont.Color.G, this.settings.TitleBlockFont.Color.B);
            this.checkString.Checked = this.settings.ShowString;
            this.checkScale.Checked = this.settings.ShowScale;
            this.checkData.Checked = this.settings.ShowData;
            this.checkTitleBlock.Checked = this.settings.ShowTitleBlock;
        }

        /// <summary>
        /// Gets the printer and their settings
        /// </summary>
        private void SetupPrinter()
        {
            // The PDF entry is added first and selected, so index 0 is the default output. The
            // print button recognises it by comparing the item text with saveAsPDF.
            this.comboPrinters.Items.Clear();
            this.comboPrinters.Items.Add(this.saveAsPDF);
            foreach (var printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                this.comboPrinters.Items.Add(printerName);
            }
            this.comboPrinters.SelectedIndex = 0;
        }

        #region Document

        /// <summary>
        /// Setup the chainages and check boxes, then updates the page navigation
        /// options as necessary
        /// </summary>
        private void SetupChainages()
        {
            // Both selection handlers are detached while the lists are rebuilt, so clearing and
            // adding items doesn't trigger them.
            this.listBoxChainages.SelectedIndexChanged -= this.listBoxChainages_SelectedIndexChanged;
            this.comboChainage.SelectedIndexChanged -= this.comboChainage_SelectedIndexChanged;
            this.comboChainage.Items.Clear();
            this.listBoxChainages.Items.Clear();
            foreach (var cs in this.crossSections)
            {
                // Sections with a chainage of exactly 1e20 appear in neither list.
                if (cs.Chainage != 1e20)
                {
                    // The count is read before Add, so it is the index of the item about to be
                    // added. The list box holds every section with a chainage, while the combo
                    // holds only those marked for printing. For example, chainages A (print), B
                    // (no print) and C (print) give list box indexes 0, 1, 2 with 0 and 2
                    // selected, but combo indexes 0 for A and 1 for C.
                    int i = this.listBoxChainages.Items.Count;
                    this.listBoxChainages.Items.Add(ApplicationSettings.Window.GetDecimalString(cs.Chainage));
                    if (cs.Print == true)
                    {
                        this.listBoxChainages.SetSelected(i, true);
                        this.comboChainage.Items.Add(ApplicationSettings.Window.GetDecimalString(cs.Chainage));
                    }
                }
            }
            this.listBoxChainages.SelectedIndexChanged += this.listBoxChainages_SelectedIndexChanged;
            this.comboChainage.SelectedIndexChanged += this.comboChainage_SelectedIndexChanged;
            // safety checks
            if (this.listBoxChainages.Items.Count <= 0)
            {
                // The chainage group is only hidden here, never shown again.
                this.groupChainage.Visible = false;
            }
            if (this.comboChainage.Items.Count <= 0)
            {
                this.comboChainage.Visible = false;
                this.LabelCH.Visible = false;
            }
            else
            {
                this.comboChainage.Visible = true;
                this.LabelCH.Visible = true;
                // Because the handler is attached again first and the combo was cleared to index
                // -1, selecting index 0 raises comboChainage_SelectedIndexChanged for the first
                // printed chainage.
                this.comboChainage.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Setup the navigation based on the number of plots across
        /// and down on a page as well as the current chainage
        /// </summary>
        private void SetupPages()
        {
            // With no printed chainages both page buttons are disabled, and SelectedIndex is then
            // -1, so the rest is skipped.
            if (this.comboChainage.Items.Count <= 0)
            {
                this.buttonNextPage.Enabled = false;
                this.buttonPrevPage.Enabled = false;
            }
            if (this.comboChainage.SelectedIndex != -1)
            {
                int chainageinPage = this.comboChainage.SelectedIndex;
                int numberOfChainages = this.comboChainage.Items.Count;
                // Plots across times plots down gives the chainages per page. Both must be at
                // least 1, or the divisions below divide by zero.
                int plotsPerPage = (int)(this.numericPlotsAcross.Value * this.numericPlotsDown.Value);

                // Integer ceiling division gives the page count. For example, 7 chainages at 2 by
                // 2 plots (4 per page) give (7+3)/4 = 2 pages. Selected index 5 is on page 5/4+1 =
                // 2, so Previous is enabled and Next is disabled.
                int numberOfPages = (int)((numberOfChainages + plotsPerPage - 1) / plotsPerPage);
                int chainagePage = (chainageinPage / plotsPerPage) + 1;
                if (chainagePage > 1)
                {
                    this.buttonPrevPage.Enabled = true;
                }
                else
                {
                    this.buttonPrevPage.Enabled = false;
                }
                if (chainagePage < numberOfPages)
                {
                    this.buttonNextPage.Enabled = true;
                }
                else
                {
                    this.buttonNextPage.Enabled = false;
                }
            }
        }
        #endregion

        #region Buttons 

        /// <summary>
        /// Saves the <see cref="SectionReport"/> view settings to the 
        /// for the reports
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The dialog's settings are stored as the application report settings before the
            // dialog result is set.
            ApplicationSettings.Report = this.settings.Copy();
            // The circle fit is stored as 0, the point fit as 1, and no best fit as 2.
            ApplicationSettings.Tunnel.BestFitMethod = this.radioBestFitCircle.Checked ? 0 : (this.radioBestFitPoints.Checked ? 1 : 2);
            // Setting DialogResult on a modally shown form closes it. SectionView.SetupMode runs
            // after both settings have been written.
            this.DialogResult = DialogResult.OK;
            SectionView.SetupMode();
        }
        /// <summary>
        /// Closes the form
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Saves the report as a PDF or sends it to the selected printer
        /// </summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // Comparing by text picks the PDF entry, which SetupPrinter adds first. Any other item
            // is treated as a printer name.
            if (this.comboPrinters.SelectedItem.ToString() == this.saveAsPDF)
            {
                this.SaveAsPDF();
                return;
            }
            this.PrintToPrinter();
        }

        #endregion

        #region Text

        /// <summary>
        /// Updates the document based on whether text is shown
        /// or not shown
        /// </summary>
        private void checkText_CheckedChanged(object sender, EventArgs e)
        {
            // One handler serves all four text check boxes. It copies every box into settings each
            // time, whichever box changed.
            this.settings.ShowTitleBlock = this.checkTitleBlock.Checked;
            this.settings.ShowData = this.checkData.Checked;
            this.settings.ShowScale = this.checkScale.Checked;
            this.settings.ShowString = this.checkString.Checked;
            this.RedrawDocument();
        }

        #endregion

        #region Zoom

        /// <summary>
        /// Zooms in or out of the view of the document based on key presses
        /// and mouse wheel actions
        /// </summary>
        private void ReportPreview_MouseWheel(object sender, MouseEventArgs e)
        {
            // The comparison needs exactly Control; Ctrl with Shift or Alt scrolls instead of
            // zooming.
            if (ModifierKeys == Keys.Control)
            {
                // Integer division turns the wheel delta into whole notches; a delta smaller than
                // one notch gives 0. Zero takes the else branch with an exponent of 0, so the zoom
                // does not change.
                int clicks = e.Delta / SystemInformation.MouseWheelScrollDelta;
                if (clicks > 0)
                {
                    // Each notch applies four 1% steps. One notch up multiplies the zoom by 1.01^4
                    // ≈ 1.0406, for example 100 to about 104.06; one notch down multiplies it by
                    // 0.99^4 ≈ 0.9606.
                    this.unCappedZoom *= Math.Pow(1.01f, (int)Math.Abs(clicks * 4));
                }
                else
                {
                    this.unCappedZoom *= Math.Pow(0.99f, (int)Math.Abs(clicks * 4));
                }
                // The double keeps its fraction between events while the viewer gets the truncated
                // value. This lets small steps accumulate: 104.06 displays as 104 but the next
                // notch starts from 104.06.
                if (this.unCappedZoom < 10)
                {
                    this.unCappedZoom = 10;
                }
                else if (this.unCappedZoom > 800)
                {
                    this.unCappedZoom = 800;
                }
                this.ReportViewer.ZoomPercent = (int)this.unCappedZoom;
            }
            else
            {
                // The scroll step grows with zoom: 20 at 100%, 40 at 300%, 11 at the 10% minimum.
                int step = (int)((10) * ((this.unCappedZoom + 100) / 100));
                // A maximum of 0 means there is nothing to scroll.
                if (this.ReportViewer.VScrollBar.Maximum == 0) return;
                if (e.Delta < 0)
                {
                    // A negative delta scrolls down. The value is capped at the maximum minus the
                    // scroll bar's height, and a step that would pass the cap lands on it instead.
                    if ((this.ReportViewer.VScrollBar.Value + step) <= (this.ReportViewer.VScrollBar.Maximum - this.ReportViewer.VScrollBar.Height))
                    {
                        this.ReportViewer.VScrollBar.Value += step;
                    }
                    else
                    {
                        this.ReportViewer.VScrollBar.Value = this.ReportViewer.VScrollBar.Maximum - this.ReportViewer.VScrollBar.Height;
                    }
                }
                else
                {
                    // Scrolling up stops at the minimum instead of going below it.
                    if ((this.ReportViewer.VScrollBar.Value - step) >= this.ReportViewer.VScrollBar.Minimum)
                    {
                        this.ReportViewer.VScrollBar.Value -= step;
                    }
                    else
                    {
                        this.ReportViewer.VScrollBar.Value = this.ReportViewer.VScrollBar.Minimum;
                    }
                }
            }
        }

        /// <summary>
        /// The cursor changes properties if the middle mouse button is pressed and records the
        /// initial position of the mouse as well as the start scrolling location
        /// </summary>
        private void ReportPreview_MouseDown(object sender, MouseEventArgs e)
        {
            // Middle-button panning records where the drag started; only the mouse start position
            // is used while moving.
            if (e.Button == MouseButtons.Middle)
            {
                this.Cursor = Cursors.NoMove2D;
                this.startMouseX = e.X;
                this.startMouseY = e.Y;
                this.scrollStartX = ReportViewer.HScrollBar.Value;
                this.scrollStartY = ReportViewer.VScrollBar.Value;
            }
        }

        /// <summary>
        /// Undo the cursor chages
        /// </summary>
        private void ReportPreview_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                // Only the cursor is restored. Panning stops because the move handler checks for
                // the middle button on each event.
                this.Cursor = Cursors.Default;
                return;
            }
        }
        /// <summary>
        /// Determines the difference since the middle mouse button was click and the current 
        /// position of the mouse. Then calculates the amount to scroll
        /// </summary>
        private void ReportPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                // The offset is measured from the drag start and added to the current scroll value
                // on every move event. The pan therefore keeps moving while the mouse stays away
                // from the start, faster with distance: 50 pixels right adds 10 to the horizontal
                // value per event.
                double diffX = (e.X - this.startMouseX) / 5.0;
                double diffY = (e.Y - this.startMouseY) / 5.0;

                // The limits are each scroll bar's maximum minus the viewer's width or height.
                // When that is negative the clamp below results in 0.
                int MaxscrollX = ReportViewer.HScrollBar.Maximum - ReportViewer.Width;
                int MaxscrollY = ReportViewer.VScrollBar.Maximum - ReportViewer.Height;

                double newX = ReportViewer.HScrollBar.Value + diffX;
                double newY = ReportViewer.VScrollBar.Value + diffY;
                // scroll within limits
                newX = Math.Max(Math.Min(newX, MaxscrollX), 0);
                newY = Math.Max(Math.Min(newY, MaxscrollY), 0);


                ReportViewer.HScrollBar.Value = (int)newX;
                ReportViewer.VScrollBar.Value = (int)newY;
            }
        }
        #endregion
        #region Page Setup

        /// <summary>
        /// Changes the <see cref="PaperSize"/> of the report based on 
        /// the <see cref="comboPaperSize"/>
        /// </summary>
        private void comboPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected text is compared with the paper size name constants. Text that matches
            // none of them falls back to A4.
            string paperSize = comboPaperSize.SelectedItem.ToString();
            if (paperSize == A0)
            {
                this.settings.PaperSize = PaperSize.A0;
            }
            else if (paperSize == A1)
            {
                this.settings.PaperSize = PaperSize.A1;
            }
            else if (paperSize == A2)
            {
                this.settings.PaperSize = PaperSize.A2;
            }
            else if (paperSize == A3)
            {
                this.settings.PaperSize = PaperSize.A3;
            }
            else if (paperSize == A4)
            {
                this.settings.PaperSize = PaperSize.A4;
            }
            else if (paperSize == A5)
            {
                this.settings.PaperSize = PaperSize.A5;
            }
            else if (paperSize == Ledger)
            {
                this.settings.PaperSize = PaperSize.Ledger;
            }
            else if (paperSize == Legal)
            {
                this.settings.PaperSize = PaperSize.Legal;
            }
            else if (paperSize == Letter)
            {
                this.settings.PaperSize = PaperSize.Letter;
            }
            else
            {
                this.settings.PaperSize = PaperSize.A4;
            }

            // The page setup picture is invalidated so it repaints for the new size before the
            // document is redrawn.
            this.picturePageSetup.Invalidate();
            this.RedrawDocument();
        }
        /// <summary>
        /// Changes the <see cref="ReportOrientation"/> based on the check
        /// box
        /// </summary>
        private void radioLandscape_CheckedChanged(object sender, EventArgs e)
        {
            // A single handler covers both orientations: when the landscape radio clears, portrait
            // is stored.
            if (this.radioLandscape.Checked)
            {
                this.settings.Orientation = ReportOrientation.Landscape;
            }
            else
            {
                this.settings.Orientation = ReportOrientation.Portrait;
            }
            this.picturePageSetup.Invalidate();
            this.RedrawDocument();
        }
        #endregion
        #region Fonts
        /// <summary>
        /// Updates the report fonts
        /// </summary>
        private void buttonFont_Click(object sender, EventArgs e)
        {
            UpdateFont();
        }
        /// <summary>
        /// Updates the report fonts
        /// </summary>
        private void fontsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateFont();
        }

        #endregion

        #region Zoom

        /// <summary>
        /// Zooms to the extents of the window
        /// </summary>
        private void buttonZoomExtents_Click(object sender, EventArgs e)
        {
            // FullPage lets the viewer choose the percentage. Reading it back keeps unCappedZoom
            // in step, so later wheel or button zooms start from the fitted value.
            this.ReportViewer.Zoom = Zoom.FullPage;
            this.unCappedZoom = this.ReportViewer.ZoomPercent;
            return;
        }
        /// <summary>
        /// Zooms out of the window
        /// </summary>
        private void buttonZoomOut_Click(object sender, EventArgs e)
        {
            // Each click takes 80% of the zoom, with a floor of 10: 100 gives 80 and then 64. Out
            // then in is not symmetric: 100 × 0.8 × 1.2 = 96.
            this.unCappedZoom = Math.Max(this.unCappedZoom * 0.8, 10);
            this.ReportViewer.ZoomPercent = (int)this.unCappedZoom;
        }
        /// <summary>
        /// Zooms into the window
        /// </summary>
        private void buttonZoomIn_Click(object sender, EventArgs e)
        {
            // Each click adds 20%, with a cap of 800: 100 gives 120 and then 144.
            this.unCappedZoom = Math.Min(this.unCappedZoom * 1.2, 800);
            this.ReportViewer.ZoomPercent = (int)this.unCappedZoom;
        }
        #endregion

        #endregion
    }
}
