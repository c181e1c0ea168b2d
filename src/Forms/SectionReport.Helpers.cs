/*
 * Keeps the report's selection controls (result and column list boxes, chainage list box, chainage
 * combo box) in step with the cross sections' Print flags and the shared settings object, and sets
 * up the page for the report viewer. Every handler ends by calling RedrawDocument, or by picking a
 * combo entry once the combo handler is attached again. Handlers that change selections in bulk
 * first detach the SelectedIndexChanged handlers and reattach them afterwards, so the changes they
 * make don't fire other handlers halfway through. Helper methods turn the paper-size combo text
 * into MigraDoc, PdfSharp or application enums, and SetupDocument works out the usable page area
 * that the drawing code lays content into.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.Rendering;
using BELMETO.Models;
using BELRORO.Controls;
using BELRORO.Extensions;
using BELRORO.Services;
using BELRORO.Views;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Forms;
using PdfSharp.Pdf;
using Color = MigraDoc.DocumentObjectModel.Color;
using Font = MigraDoc.DocumentObjectModel.Font;
using ListBox = System.Windows.Forms.ListBox;
using Orientation = MigraDoc.DocumentObjectModel.Orientation;
using UnitType = MigraDoc.DocumentObjectModel.Unit;
using WinFont = System.Drawing.Font;

namespace BELRORO.Forms
{
    public partial class SectionReport : Form, ISetup
    {
        #region Form Events

        /// <summary>
        /// Reruns the fit for every loaded section with no best fit, then rebuilds the result
        /// choices and redraws. CheckedChanged also fires when the radio is cleared, so the work is
        /// done only when it becomes checked.
        /// </summary>
        private void radioNoBestFit_CheckedChanged(object sender, EventArgs e)
        {
            if (radioNoBestFit.Checked)
            {
                // The method is stored in the shared tunnel settings before the loop, because
                // CalculateBestFit is handed those same settings along with the method.
                ApplicationSettings.Tunnel.BestFitMethod = BestFit.FitNoBestFit;
                if (crossSections.Count > 0)
                {
                    foreach (CrossSection section in crossSections)
                    {
                        // For each section the fit, the fitted shapes, the section data and the
                        // results are recalculated in that order. The results are read back
                        // through SectionView below.
                        section.CalculateBestFit(ApplicationSettings.Tunnel, true, BestFit.FitNoBestFit);
                        section.CalculateFittedShapes(Program.FileController.CurrentAlignment, sourceGeometry.ShapeControl, ApplicationSettings.Tunnel);
                        SectionView.CalculateSectionData(section, -1);
                        SectionView.CalculateSectionResults(section, BestFit.FitNoBestFit);
                    }

                    resultsList.Clear();
                    // Each entry pairs the text shown in the list box (Item1) with the key kept in
                    // settings.SelectedReportResults (Item2). The list box index equals the
                    // position in this list.
                    resultsList = new List<(string, string)>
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
                        SectionView.Cant
                    };

                    // Detached so that the SetSelected calls below restore the saved selection
                    // without running listBoxResults_SelectedIndexChanged, which would rewrite
                    // settings and redraw once for every item.
                    listBoxResults.SelectedIndexChanged -= listBoxResults_SelectedIndexChanged;
                    listBoxResults.Items.Clear();
                    for (int x = 0; x < resultsList.Count; x++)
                    {
                        listBoxResults.Items.Add(resultsList[x].Item1);
                        // An entry is selected only if its key is already among the saved results,
                        // so earlier choices carry over to the rebuilt list.
                        listBoxResults.SetSelected(x, settings.SelectedReportResults.Contains(resultsList[x].Item2));
                    }
                    listBoxResults.SelectedIndexChanged += listBoxResults_SelectedIndexChanged;

                    // The Count check above means FirstOrDefault never returns null here.
                    SetupTunnelLayers(crossSections.FirstOrDefault());
                    RedrawDocument();
                }
            }
        }

        /// <summary>
        /// Brings settings.SelectedColumns in line with the list box. Each column's display text
        /// (Item1) is used to find its row. Its key (Item2) is added only if it is selected and
        /// absent, and removed only if it is cleared and present, so keys are never duplicated.
        /// Keys whose text is not in the list box are left as they are.
        /// </summary>
        private void listBoxColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach ((string, string) item in columnsList)
            {
                if (listBoxColumns.Items.Contains(item.Item1))
                {
                    int i = listBoxColumns.Items.IndexOf(item.Item1);
                    if (listBoxColumns.GetSelected(i) && !settings.SelectedColumns.Contains(item.Item2))
                    {
                        settings.SelectedColumns.Add(item.Item2);
                    }
                    else if (!listBoxColumns.GetSelected(i) && settings.SelectedColumns.Contains(item.Item2))
                    {
                        settings.SelectedColumns.Remove(item.Item2);
                    }
                }
            }

            // Redraws once after all columns are checked, not once per change.
            RedrawDocument();
        }

        /// <summary>
        /// Same matching as the column handler, applied to the report results and
        /// settings.SelectedReportResults.
        /// </summary>
        private void listBoxResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach ((string, string) item in resultsList)
            {
                if (listBoxResults.Items.Contains(item.Item1))
                {
                    int i = listBoxResults.Items.IndexOf(item.Item1);
                    if (listBoxResults.GetSelected(i) && !settings.SelectedReportResults.Contains(item.Item2))
                    {
                        settings.SelectedReportResults.Add(item.Item2);
                    }
                    else if (!listBoxResults.GetSelected(i) && settings.SelectedReportResults.Contains(item.Item2))
                    {
                        settings.SelectedReportResults.Remove(item.Item2);
                    }
                }
            }
            RedrawDocument();
        }

        /// <summary>
        /// Rebuilds the chainage combo from the list box selection, sets each section's Print flag,
        /// and works out which chainage the combo should show.
        /// </summary>
        private void listBoxChainages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Holds the chainage to show after the rebuild. It stays null if no new item can be
            // found.
            object selectedChainage = null;

            if (listBoxChainages.SelectedItem == null)
            {
                // Deselecting current selection
                selectedChainage = comboChainage.SelectedItem;
            }
            else
            {
                // Checking if new selection

                foreach (var selected in listBoxChainages.SelectedItems)
                {
                    // The combo still lists the previous selection at this point, so any selected
                    // item missing from it was just added. If several are missing, the last one
                    // checked wins.
                    if (!comboChainage.Items.Contains(selected))
                    {
                        selectedChainage = selected;
                    }
                }
            }

            // Add/Remove Chainages from combobox
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
            // The combo is emptied and refilled on every change rather than patched.
            comboChainage.Items.Clear();
            // Relies on list box row x and crossSections[x] being the same section, so every
            // section's Print flag is set to match its row.
            for (int x = 0; x < listBoxChainages.Items.Count; x++)
            {
                if (listBoxChainages.GetSelected(x))
                {
                    crossSections[x].Print = true;
                    // Combo entries are the formatted chainage strings. The range handler looks up
                    // list box rows by this same formatted string.
                    comboChainage.Items.Add(ApplicationSettings.Window.GetDecimalString(crossSections[x].Chainage));
                }
                else
                {
                    crossSections[x].Print = false;
                }
            }
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;

            // Only show PageNumber if multiple Chainages are selected
            if (comboChainage.Items.Count > 0)
            {
                comboChainage.Visible = true;
                LabelCH.Visible = true;

                // The combo handler is attached again by now, so setting the selection below fires
                // comboChainage_SelectedIndexChanged. After Clear the index is -1, so choosing
                // index 0 still counts as a change.
                if (selectedChainage != null)
                {
                    if (comboChainage.Items.Contains(selectedChainage))
                    {
                        comboChainage.SelectedItem = selectedChainage;
                    }
                    else
                    {
                        comboChainage.SelectedIndex = 0;
                    }
                }
                else
                {
                    comboChainage.SelectedIndex = 0;
                }
            }
            else
            {
                comboChainage.Visible = false;
                LabelCH.Visible = false;
                // With nothing selected, no combo event will fire. The page is reset to -1 and the
                // pages and document are rebuilt here directly.
                currentPage = -1;
                SetupPages();
                RedrawDocument();
            }
        }

        /// <summary>
        /// Selects every chainage and marks every section for printing, keeping the chainage the
        /// combo showed before if it is still listed.
        /// </summary>
        private void buttonChainageAll_Click(object sender, EventArgs e)
        {
            object selectedChainage = null;
            // Both handlers are detached because SetSelected would otherwise run the list box
            // handler once per row, and each run rebuilds the combo.
            listBoxChainages.SelectedIndexChanged -= listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;

            // Captured before Clear, which would lose the current combo selection.
            if (comboChainage.SelectedItem != null)
            {
                selectedChainage = comboChainage.SelectedItem;
            }

            comboChainage.Items.Clear();
            // Select all chainages and add/remove them from combobox
            for (int x = 0; x < listBoxChainages.Items.Count; x++)
            {
                listBoxChainages.SetSelected(x, true);
                crossSections[x].Print = true;
                comboChainage.Items.Add(ApplicationSettings.Window.GetDecimalString(crossSections[x].Chainage));
            }
            listBoxChainages.SelectedIndexChanged += listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;

            // Only show PageNumber if multiple Chainages are selected
            if (comboChainage.Items.Count > 0)
            {
                comboChainage.Visible = true;
                LabelCH.Visible = true;

                if (selectedChainage != null)
                {
                    if (comboChainage.Items.Contains(selectedChainage))
                    {
                        comboChainage.SelectedItem = selectedChainage;
                    }
                    else
                    {
                        comboChainage.SelectedIndex = 0;
                    }
                }
                else
                {
                    comboChainage.SelectedIndex = 0;
                }
            }
            else
            {
                comboChainage.Visible = false;
                LabelCH.Visible = false;
                currentPage = -1;
                SetupPages();
                RedrawDocument();
            }
        }

        private void buttonChainageRange_Click(object sender, EventArgs e)
        {
            // Values equal to 1e+20 are removed so they are not offered in the range dialog.
            List<double> chainages = crossSections.Select(section => section.Chainage).ToList();
            chainages.RemoveAll(ch => ch == 1e+20);

            // Adds the chainages in the chosen range to the current selection. Chainages already
            // selected stay selected and the combo is not cleared first.
            using (ChainageRangeDialog dialog = new ChainageRangeDialog(chainages))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    listBoxChainages.SelectedIndexChanged -= listBoxChainages_SelectedIndexChanged;
                    comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
                    // Select chainages from range and add/remove them from combobox
                    foreach (double ch in dialog.ChainageRange)
                    {
                        string stringCh = ApplicationSettings.Window.GetDecimalString(ch);
                        // A range value is matched by its formatted string. Values with no
                        // matching row are skipped.
                        if (listBoxChainages.Items.Contains(stringCh))
                        {
                            int i = listBoxChainages.Items.IndexOf(stringCh);
                            listBoxChainages.SetSelected(i, true);
                            crossSections[i].Print = true;
                            // The Contains check keeps a chainage already in the combo from being
                            // added twice.
                            if (!comboChainage.Items.Contains(stringCh))
                            {
                                comboChainage.Items.Add(stringCh);
                            }
                        }
                    }
                    listBoxChainages.SelectedIndexChanged += listBoxChainages_SelectedIndexChanged;
                    comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;

                    // Only show PageNumber if multiple Chainages are selected
                    if (comboChainage.Items.Count > 0)
                    {
                        comboChainage.Visible = true;
                        LabelCH.Visible = true;

                        // The last chainage in the range is shown if it made it into the combo;
                        // otherwise the first combo entry is shown.
                        if (comboChainage.Items.Contains(ApplicationSettings.Window.GetDecimalString(dialog.ChainageRange.Last())))
                        {
                            comboChainage.SelectedItem = ApplicationSettings.Window.GetDecimalString(
                                dialog.ChainageRange.Last());
                        }
                        else
                        {
                            comboChainage.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        comboChainage.Visible = false;
                        LabelCH.Visible = false;
                        currentPage = -1;
                        SetupPages();
                        RedrawDocument();
                    }
                }
            }
        }

        /// <summary>
        /// Flips every row. Previously selected chainages are cleared and stop printing, the others
        /// become selected and printing, and the combo ends up with only the newly selected ones.
        /// </summary>
        private void buttonChainageInvert_Click(object sender, EventArgs e)
        {
            listBoxChainages.SelectedIndexChanged -= listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
            comboChainage.Items.Clear();
            for (int x = 0; x < listBoxChainages.Items.Count; x++)
            {
                // If Chainage is currently selected
                if (listBoxChainages.GetSelected(x))
                {
                    // Deselect chainage
                    crossSections[x].Print = false;
                    listBoxChainages.SetSelected(x, false);
                }
                else
                {
                    // Otherwise select chainage and add to combobox
                    crossSections[x].Print = true;
                    listBoxChainages.SetSelected(x, true);
                    comboChainage.Items.Add(ApplicationSettings.Window.GetDecimalString(crossSections[x].Chainage));
                }
            }

            listBoxChainages.SelectedIndexChanged += listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;

            // Only show PageNumber if multiple Chainages are selected
            if (comboChainage.Items.Count > 0)
            {
                comboChainage.Visible = true;
                LabelCH.Visible = true;

                // After inversion the first combo entry is always shown, whatever was shown
                // before.
                comboChainage.SelectedIndex = 0;
            }
            else
            {
                comboChainage.Visible = false;
                LabelCH.Visible = false;
                currentPage = -1;
                SetupPages();
                RedrawDocument();
            }
        }

        /// <summary>
        /// Clears every chainage selection and Print flag and hides the chainage picker.
        /// </summary>
        private void buttonChainageNone_Click(object sender, EventArgs e)
        {
            listBoxChainages.SelectedIndexChanged -= listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
            comboChainage.Items.Clear();

            // Deselect all chainages and clear combobox
            for (int x = 0; x < listBoxChainages.Items.Count; x++)
            {
                crossSections[x].Print = false;
                listBoxChainages.SetSelected(x, false);
            }

            listBoxChainages.SelectedIndexChanged += listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;

            comboChainage.Visible = false;
            LabelCH.Visible = false;
            // With no chainage shown the page goes to -1. The document is redrawn both before and
            // after SetupPages.
            currentPage = -1;
            RedrawDocument();
            SetupPages();
            RedrawDocument();
        }

        #endregion

        #region Misc Functions

        /// <summary>
        /// Saves the bitmap as BMP into memory and returns it Base64-encoded behind a "base64:"
        /// prefix, a string MigraDoc can take in place of an image file name.
        /// </summary>
        private string GetByteStringFromBitmap(Bitmap image)
        {
            byte[] imageByteArray;
            using (MemoryStream imageAsMemory = new MemoryStream())
            {
                image.Save(imageAsMemory, System.Drawing.Imaging.ImageFormat.Bmp);

                imageByteArray = imageAsMemory.ToArray();
            }

            return "base64:" + Convert.ToBase64String(imageByteArray);
        }

        /// <summary>
        /// Fits an image into 80% of the given area by setting only one side and locking the aspect
        /// ratio. Example: area 100 high by 200 wide, image 400 wide by 200 high, ratio 2. Then
        /// 0.8*100*2 = 160 is less than 200, so the height is set to 80 and the width follows at
        /// 160. With an area width of 100, 160 &gt;= 100, so the width is set to 80 and the height
        /// follows at 40.
        /// </summary>
        private void SetImageSize(double height, double width, double imgHeight, double imgWidth, ref MigraDoc.DocumentObjectModel.Shapes.Image image)
        {
            double imageratio = imgWidth / imgHeight;

            // Checks whether 80% of the area height at the image's ratio would be at least the
            // area width. If so, width is the limiting side.
            if (0.8 * height * imageratio >= width)
            {
                image.Width = (UnitType)(0.8 * width);
            }
            else
            {
                image.Height = (UnitType)(0.8 * height);
            }
            image.LockAspectRatio = true;
        }

        /// <summary>
        /// Matches the combo text against the form's size-name fields and returns the PdfSharp page
        /// size. Any other string, A5 included, gives A4.
        /// </summary>
        private PageSize GetSizeFromString(string format)
        {
            if (format == A0) return PageSize.A0;
            if (format == A1) return PageSize.A1;
            if (format == A2) return PageSize.A2;
            if (format == A3) return PageSize.A3;
            if (format == A4) return PageSize.A4;
            if (format == Ledger) return PageSize.Ledger;
            if (format == Legal) return PageSize.Legal;
            if (format == Letter) return PageSize.Letter;
            return PageSize.A4;
        }

        /// <summary>
        /// Same matching for the application's paper size enum, with A5 also mapped. Unmatched text
        /// gives A4.
        /// </summary>
        private BELRORO.Services.PaperSize GetPaperSizeFromString(string size)
        {
            if (size == A0) return BELRORO.Services.PaperSize.A0;
            if (size == A1) return BELRORO.Services.PaperSize.A1;
            if (size == A2) return BELRORO.Services.PaperSize.A2;
            if (size == A3) return BELRORO.Services.PaperSize.A3;
            if (size == A4) return BELRORO.Services.PaperSize.A4;
            if (size == A5) return BELRORO.Services.PaperSize.A5;
            if (size == Ledger) return BELRORO.Services.PaperSize.Ledger;
            if (size == Legal) return BELRORO.Services.PaperSize.Legal;
            if (size == Letter) return BELRORO.Services.PaperSize.Letter;
            return BELRORO.Services.PaperSize.A4;
        }

        /// <summary>
        /// Same matching for MigraDoc's PageFormat, used by SetupDocument. Unmatched text gives A4.
        /// </summary>
        private PageFormat GetFormatFromString(string format)
        {
            if (format == A0) return PageFormat.A0;
            if (format == A1) return PageFormat.A1;
            if (format == A2) return PageFormat.A2;
            if (format == A3) return PageFormat.A3;
            if (format == A4) return PageFormat.A4;
            if (format == A5) return PageFormat.A5;
            if (format == Ledger) return PageFormat.Ledger;
            if (format == Legal) return PageFormat.Legal;
            if (format == Letter) return PageFormat.Letter;
            return PageFormat.A4;
        }

        /// <summary>
        /// Maps a paper size to a position in the order A0 to A5, then Ledger, Legal, Letter.
        /// Anything not listed gives 4, the A4 position.
        /// </summary>
        private int GetIndexFromPaperSize(BELRORO.Services.PaperSize paperSize)
        {
            switch(paperSize)
            {
                case BELRORO.Services.PaperSize.A0:
                    return 0;
                case BELRORO.Services.PaperSize.A1:
                    return 1;
                case BELRORO.Services.PaperSize.A2:
                    return 2;
                case BELRORO.Services.PaperSize.A3:
                    return 3;
                case BELRORO.Services.PaperSize.A4:
                    return 4;
                case BELRORO.Services.PaperSize.A5:
                    return 5;
                case BELRORO.Services.PaperSize.B5:
                    return 6;
                case BELRORO.Services.PaperSize.Ledger:
                    return 6;
                case BELRORO.Services.PaperSize.Legal:
                    return 7;
                case BELRORO.Services.PaperSize.Letter:
                    return 8;
                default:
                    return 4;
            }
        }

        /// <summary>
        /// Portrait is written both when the portrait radio is checked and when neither radio is.
        /// </summary>
        private void SetOrientation(ref Orientation orientation)
        {
            if (radioPortrait.Checked)
            {
                orientation = Orientation.Portrait;
            }
            else if (radioLandscape.Checked)
            {
                orientation = Orientation.Landscape;
            }
            else
            {
                orientation = Orientation.Portrait;
            }
        }

        /// <summary>
        /// Landscape only when its radio is checked; any other state counts as portrait.
        /// </summary>
        private Orientation GetOrientation()
        {
            return radioLandscape.Checked ? Orientation.Landscape : Orientation.Portrait;
        }

        private PageOrientation GetPageOrientation()
        {
            return radioLandscape.Checked ? PageOrientation.Landscape : PageOrientation.Portrait;
        }

        /// <summary>
        /// Despite its name, this scales nothing. It returns, in their original order, the points
        /// that sectionBounds.IsInside2D accepts, and their coordinates are not changed.
        /// </summary>
        private List<SectionPoint> GetScaledSection(Bounds sectionBounds, List<SectionPoint> points)
        {
            List<SectionPoint> scaledSection = new List<SectionPoint>();

            foreach (SectionPoint point in points)
            {
                if (sectionBounds.IsInside2D(point.X, point.Y, point.Z))
                {
                    scaledSection.Add(point);
                }
            }
            return scaledSection;
        }

        /// <summary>
        /// Same filter for plain 3D points. The list is given the input count as its capacity,
        /// since at most that many can pass.
        /// </summary>
        private List<Point3D> GetScaledPoints(Bounds scaledBounds, List<Point3D> points)
        {
            List<Point3D> scaledPoints = new List<Point3D>(points.Count);

            foreach (Point3D point in points)
            {
                if (scaledBounds.IsInside2D(point.X, point.Y, point.Z))
                {
                    scaledPoints.Add(point);
                }
            }

            return scaledPoints;
        }

        private double GetPointsFromMargin(TextBox entry, System.Windows.Forms.ComboBox combo)
        {
            double num = 0;
            string value = entry.Text;
            string type = combo.SelectedItem.ToString();

            switch (type)
            {
                // An unit name not listed here is read as millimetres.
                case "mm":
                default:
                    num = XUnit.FromMillimeter(Convert.ToDouble(value)).Point;
                    break;
                case "cm":
                    num = XUnit.FromCentimeter(Convert.ToDouble(value)).Point;
                    break;
                case "inch":
                    num = XUnit.FromInch(Convert.ToDouble(value)).Point;
                    break;
                case "points":
                    num = XUnit.FromPoint(Convert.ToDouble(value)).Point;
                    break;
            }

            return num;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Lets the user pick an image for the footer logo. The path is stored and the report
        /// redrawn only if the dialog returns OK and the file exists, so cancelling leaves the
        /// previous logo in place.
        /// </summary>
        private void ChangeFooter()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Set initial directory if project
                if (Program.ProjectController.CurrentProject != null)
                {
                    // The start folder is the project's own folder, built from the project path
                    // and the project name.
                    dialog.InitialDirectory = $"{ Program.ProjectController.CurrentProject.ProjectPath }\\{ Program.ProjectController.CurrentProject.Name }";
                }

                dialog.Title = Program.Language["MB_0084"];
                dialog.Filter = "Image Files (*.png; *.jpg; *.jpeg; *.bmp) | *.png; *.jpg; *.jpeg; *.bmp";
                dialog.Multiselect = false;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (File.Exists(dialog.FileName))
                    {
                        settings.FooterLogoPath = dialog.FileName;
                        RedrawDocument();
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ChangeFooter, but stores the header logo path.
        /// </summary>
        private void ChangeHeader()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Set initial directory if project
                if (Program.ProjectController.CurrentProject != null)
                {
                    dialog.InitialDirectory = $"{ Program.ProjectController.CurrentProject.ProjectPath }\\{ Program.ProjectController.CurrentProject.Name }";
                }

                dialog.Title = Program.Language["MB_0084"];
                dialog.Filter = "Image Files (*.png; *.jpg; *.jpeg; *.bmp) | *.png; *.jpg; *.jpeg; *.bmp";
                dialog.Multiselect = false;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (File.Exists(dialog.FileName))
                    {
                        settings.HeaderLogoPath = dialog.FileName;
                        RedrawDocument();
                    }
                }
            }
        }

        /// <summary>
        /// After the text style dialog returns OK, rebuilds the four MigraDoc fonts in settings
        /// from the Windows fonts stored under fixed keys. Size comes from SizeInPoints, with bold
        /// and italic copied. The colour is not taken from the font but from the back colour of the
        /// matching colour swatch on the form.
        /// </summary>
        private void UpdateFont()
        {
            using (TextStylesDialog _dialog = new TextStylesDialog(TextStyles))
            {
                if (_dialog.ShowDialog() == DialogResult.OK)
                {
                    WinFont winFont = TextStyles["String"];
                    settings.StringFont = new Font(winFont.FontFamily.Name, new UnitType((double)winFont.SizeInPoints))
                    {
                        Color = Color.FromRgb(colorString.BackColor.R, colorString.BackColor.G, colorString.BackColor.B),
                        Bold = winFont.Bold,
                        Italic = winFont.Italic
                    };

                    winFont = TextStyles["Scale"];
                    settings.ScaleFont = new Font(winFont.FontFamily.Name, new UnitType((double)winFont.SizeInPoints))
                    {
                        Color = Color.FromRgb(colorScale.BackColor.R, colorScale.BackColor.G, colorScale.BackColor.B),
                        Bold = winFont.Bold,
                        Italic = winFont.Italic
                    };

                    winFont = TextStyles["Data"];
                    settings.DataFont = new Font(winFont.FontFamily.Name, new UnitType((double)winFont.SizeInPoints))
                    {
                        Color = Color.FromRgb(colorData.BackColor.R, colorData.BackColor.G, colorData.BackColor.B),
                        Bold = winFont.Bold,
                        Italic = winFont.Italic
                    };

                    winFont = TextStyles["Title Block"];
                    settings.TitleBlockFont = new Font(winFont.FontFamily.Name, new UnitType((double)winFont.SizeInPoints))
                    {
                        Color = Color.FromRgb(colorTitleBlock.BackColor.R, colorTitleBlock.BackColor.G, colorTitleBlock.BackColor.B),
                        Bold = winFont.Bold,
                        Italic = winFont.Italic
                    };

                    RedrawDocument();
                }
            }
        }

        /// <summary>
        /// Returns every section's current horizontal and vertical scales to its ScaleX and ScaleY
        /// values, then redraws.
        /// </summary>
        private void ResetScales()
        {
            for (int x = 0; x < this.crossSections.Count; x++)
            {
                CrossSection section = this.crossSections[x];
                section.CurScaleX = section.ScaleX;
                section.CurScaleY = section.ScaleY;
            }
            RedrawDocument();
        }

        private void GetFirstScaleForPage()
        {
            // Finds the first section on the current page as plots across times plots down times
            // (page - 1). Example: 2 across, 3 down, page 3 gives 2*3*2 = 12. The index runs over
            // all sections, printed or not. A page of -1 gives a negative index, and the range
            // check then skips the update.
            int start = (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value * (currentPage - 1);
            if (start < crossSections.Count && start >= 0)
            {
                UpdateHScale(crossSections[start].CurScaleX);
                UpdateVScale(crossSections[start].CurScaleY);
            }
        }

        /// <summary>
        /// The flag is cleared after the text is written, so this value shown by the code counts as
        /// unchanged whatever the text assignment triggered.
        /// </summary>
        private void UpdateHScale(double newScale)
        {
            this.entryHScale.Text = newScale.ToString();
            scaleChanged = false;
        }

        private void UpdateVScale(double newScale)
        {
            this.entryVScale.Text = newScale.ToString();
            scaleChanged = false;
        }

        /// <summary>
        /// Rebuilds the preview: sizes the viewer page, chooses the render function for the report
        /// type, then fits the whole page in view. It does nothing until the form has set loaded,
        /// so events raised during setup don't draw.
        /// </summary>
        private void RedrawDocument()
        {
            // If loaded properly
            if (!loaded)
                return;

            // This runs outside the try, so exceptions from it are not caught here.
            CalcNumberOfPointCloudSectionPages();

            // Try and redraw
            try
            {
                Cursor = Cursors.WaitCursor;

                // PdfSharp page sizes are portrait, so landscape swaps width and height below.
                XSize size = PageSizeConverter.ToSize(GetSizeFromString(comboPaperSize.SelectedItem.ToString()));

                if (radioPortrait.Checked)
                {
                    ReportViewer.PageSize = new XSize(size.Width, size.Height);
                }
                else
                {
                    ReportViewer.PageSize = new XSize(size.Height, size.Width);
                }

                string reportType = comboReportType.SelectedItem.ToString();
                if (reportType == pointCloudSection)
                {
                    ReportViewer.SetRenderFunction(DrawPointCloudSectionDocument);
                }
                else if (reportType == pointCloudTunnelSection)
                {
                    ReportViewer.SetRenderFunction(DrawPointCloudTunnelSectionDocument);
                }
                else if (reportType == tunnelSection)
                {
                    ReportViewer.SetRenderFunction(DrawTunnelSectionDocument);
                }
                else
                {
                    // Any report type other than the three checked above is drawn as a plain
                    // section document.
                    ReportViewer.SetRenderFunction(DrawSectionDocument);
                }

                ReportViewer.Zoom = Zoom.FullPage;
                // The zoom percent reached by fitting the full page is recorded right after Zoom
                // is set.
                unCappedZoom = ReportViewer.ZoomPercent;
                ReportViewer.Update();
                picturePageSetup.Invalidate();
                Cursor = Cursors.Default;
            }
            catch
            {
                Cursor = Cursors.Default;
                return;
            }
        }

        #endregion

        #region ISetup Implementation

        /// <summary>
        /// Fills in the document's page setup from the form and settings, and returns through its
        /// ref parameters the full page size (actualWidth, actualHeight), the usable area inside
        /// the margins (width, height), and fHeight, the usable height of an A4 page with the same
        /// margins. Example, A4 with 2 cm margins: portrait gives 17 by 25.7 cm, landscape gives
        /// 25.7 by 17 cm, and in both cases fHeight is 25.7 portrait and 17 landscape.
        /// </summary>
        private void SetupDocument(ref Document document, ref UnitType actualWidth, ref UnitType actualHeight, ref float width, ref float height, ref float fHeight, 
            ref double leftMargin, ref double rightMargin, ref double topMargin, ref double botMargin)
        {
            // Setup Document Properties
            document.DefaultPageSetup.Orientation = GetOrientation();

            // Get PageFormat
            document.DefaultPageSetup.PageFormat = GetFormatFromString(comboPaperSize.SelectedItem.ToString());

            // Set Margins
            document.DefaultPageSetup.LeftMargin = UnitType.FromCentimeter(settings.LeftMargin.Centimeter);
            document.DefaultPageSetup.RightMargin = UnitType.FromCentimeter(settings.RightMargin.Centimeter);
            document.DefaultPageSetup.TopMargin = UnitType.FromCentimeter(settings.TopMargin.Centimeter);
            document.DefaultPageSetup.BottomMargin = UnitType.FromCentimeter(settings.BottomMargin.Centimeter);

            actualWidth = new UnitType(0);
            actualHeight = new UnitType(0);

            // GetPageSize gives the format's portrait width and height. The second call fetches A4
            // for fHeight whatever format is chosen.
            PageSetup.GetPageSize(document.DefaultPageSetup.PageFormat, out UnitType width1, out UnitType height1);
            PageSetup.GetPageSize(PageFormat.A4, out UnitType fWidth, out UnitType fHeight1);

            // Page width and height are stored in portrait form; the Orientation set above decides
            // which side runs across.
            document.DefaultPageSetup.PageWidth = width1;
            document.DefaultPageSetup.PageHeight = height1;

            width = 0;
            height = 0;
            fHeight = 0;

            // The margins are handed back in points for the drawing code.
            leftMargin = UnitType.FromCentimeter(settings.LeftMargin.Centimeter).Point;
            rightMargin = UnitType.FromCentimeter(settings.RightMargin.Centimeter).Point;
            topMargin = UnitType.FromCentimeter(settings.TopMargin.Centimeter).Point;
            botMargin = UnitType.FromCentimeter(settings.BottomMargin.Centimeter).Point;

            if (document.DefaultPageSetup.Orientation == Orientation.Portrait)
            {
                width = (float)width1 - ((float)document.DefaultPageSetup.LeftMargin + (float)document.DefaultPageSetup.RightMargin);
                height = (float)height1 - ((float)document.DefaultPageSetup.TopMargin + (float)document.DefaultPageSetup.BottomMargin);
                fHeight = (float)fHeight1 - ((float)document.DefaultPageSetup.TopMargin + (float)document.DefaultPageSetup.BottomMargin);

                actualWidth = width1;
                actualHeight = height1;
            }
            else
            {
                // In landscape the page's long side becomes the usable width, and fHeight is
                // worked out from A4's short side.
                width = (float)height1 - (float)(leftMargin + rightMargin);
                height = (float)width1 - (float)(topMargin + botMargin);
                fHeight = (float)fWidth - (float)(topMargin + botMargin);

                actualWidth = height1;
                actualHeight = width1;
            }
        }

        #endregion
    }
}
