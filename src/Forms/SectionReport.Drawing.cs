/*
 * Renders cross-section report pages onto a PdfSharp XGraphics. Each Draw*Document method sets up
 * the page, frames it, renders the header and footer (recording their heights in fields), loads
 * fonts and brushes, then has DrawPlots split the rest into a grid of cells. DrawPlot frames each
 * cell, adds panels and text rows, shrinks the area by what they take, and hands the remainder to
 * DrawSection or DrawTunnelSection, which map section units to points and draw outlines and points
 * through the helpers. State is shared through form fields such as crossSections, currentPage,
 * settings, PictureBoxNotes and the font and brush fields.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using netDxf.Entities;
using BELMETO.Models;
using BELMETO.Services;
using BELRORO.Services;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using PdfSharp.Drawing;
using SharpGL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Image = MigraDoc.DocumentObjectModel.Shapes.Image;

namespace BELRORO.Forms
{
    /// <summary>
    /// Form to generate tunnel reports
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    /// <seealso cref="BELRORO.Forms.ISetup" />
    public partial class SectionReport : Form, ISetup
    {
        /// <summary>
        /// Draws shared border between all plots
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        /// <param name="pen">The pen.</param>
        /// <param name="leftMargin">The left margin.</param>
        /// <param name="rightMargin">The right margin.</param>
        /// <param name="topMargin">The top margin.</param>
        /// <param name="botMargin">The bot margin.</param>
        /// <param name="actualWidth">Width of the actual.</param>
        /// <param name="actualHeight">Height of the actual.</param>
        private void DrawDocumentBorder(XGraphics gfx, XPen pen, double leftMargin, double rightMargin, double topMargin, double botMargin, Unit actualWidth, Unit actualHeight)
        {
            // Draws the rectangle inset from the page size by the four margins as four lines going
            // clockwise from the top-left corner: top, right, bottom, then left edge, with the
            // right and bottom edges at actualWidth - rightMargin and actualHeight - botMargin.
            gfx.DrawLine(pen, new PointF((float)leftMargin, (float)topMargin), new PointF((float)((double)actualWidth - rightMargin), (float)topMargin));
            gfx.DrawLine(pen, new PointF((float)((double)actualWidth - rightMargin), (float)topMargin), new PointF((float)((double)actualWidth - rightMargin), (float)((double)actualHeight - botMargin)));
            gfx.DrawLine(pen, new PointF((float)((double)actualWidth - rightMargin), (float)((double)actualHeight - botMargin)), new PointF((float)leftMargin, (float)((double)actualHeight - botMargin)));
            gfx.DrawLine(pen, new PointF((float)leftMargin, (float)((double)actualHeight - botMargin)), new PointF((float)leftMargin, (float)topMargin));
        }

        /// <summary>
        /// Sets the header and footer.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="gfx">The GFX.</param>
        /// <param name="width">The width.</param>
        /// <param name="fHeight">Height of the f.</param>
        /// <param name="leftMargin">The left margin.</param>
        /// <param name="topMargin">The top margin.</param>
        /// <param name="botMargin">The bot margin.</param>
        private void SetHeaderAndFooter(ref Document document, XGraphics gfx, float width, float fHeight, double leftMargin, double topMargin, double botMargin)
        {
            // The header image and the footer table each go into their own section, so after
            // formatting each is looked up by the page it lands on: page 1 for the header and page
            // 2 for the footer, which is what GetRenderInfos(1) and GetRenderInfos(2) below read.
            document.AddSection();
            Image headerImg = CreateHeaderForReport();
            document.LastSection.Add(headerImg);
            document.AddSection();
            Table footerTable = CreateFooterForReport(width, fHeight);
            document.LastSection.Add(footerTable);

            // PrepareDocument lays the document out so the rendered sizes of the image and the
            // table can be read from FormattedDocument; nothing reaches gfx until RenderObject is
            // called.
            DocumentRenderer docRenderer = new DocumentRenderer(document);
            docRenderer.PrepareDocument();

            //renders header
            headerHeight = 0;
            // Both heights are reset on every call, so a header or footer that is switched off
            // adds nothing to the offsets the Draw*Document methods compute from these fields
            // afterwards.
            footerHeight = 0;
            if (checkShowHeader.Checked)
            {
                ImageRenderInfo imgInfo = docRenderer.FormattedDocument.GetRenderInfos(1).First() as ImageRenderInfo;
                // The header is centred horizontally: x is half the page width minus half the
                // laid-out image width, so a 595 pt page and a 100 pt wide image give x = 247.5.
                // It sits 2 mm below the top margin.
                docRenderer.RenderObject(gfx, (float)(gfx.PageSize.Width / 2 - imgInfo.LayoutInfo.ContentArea.Width / 2.0), topMargin + XUnit.FromMillimeter(2), imgInfo.LayoutInfo.ContentArea.Width, headerImg);
                // Only the image height is recorded; the 2 mm gap above it is accounted for by the
                // callers, which add 4 mm to this height.
                headerHeight = imgInfo.LayoutInfo.ContentArea.Height;
            }

            //renders footer at appropriate position
            if (checkShowFooter.Checked)
            {
                TableRenderInfo tableInfo = docRenderer.FormattedDocument.GetRenderInfos(2).First() as TableRenderInfo;
                // The footer is anchored to the bottom: its top is the page height minus its
                // laid-out height minus the bottom margin, and it spans the given width from the
                // left margin.
                docRenderer.RenderObject(gfx, (float)leftMargin, (float)(gfx.PageSize.Height - tableInfo.LayoutInfo.ContentArea.Height - botMargin), width, footerTable);
                footerHeight = tableInfo.LayoutInfo.ContentArea.Height;
            }
        }

        /// <summary>
        /// Sets up the fonts and brushes.
        /// </summary>
        private void SetupFontsAndBrushes()
        {
            // Each font comes from the TextStyles entry with that exact key and each brush from
            // the BackColor of the matching colour swatch; only R, G and B are passed, so the
            // brush is opaque whatever alpha the swatch has. DrawPlot and DrawSectionPoints read
            // these fields, so this must run before DrawPlots.
            stringFont = new XFont(TextStyles["String"]);
            stringBrush = new XSolidBrush(XColor.FromArgb(colorString.BackColor.R, colorString.BackColor.G, colorString.BackColor.B));
            scaleFont = new XFont(TextStyles["Scale"]);
            scaleBrush = new XSolidBrush(XColor.FromArgb(colorScale.BackColor.R, colorScale.BackColor.G, colorScale.BackColor.B));
            dataFont = new XFont(TextStyles["Data"]);
            dataBrush = new XSolidBrush(XColor.FromArgb(colorData.BackColor.R, colorData.BackColor.G, colorData.BackColor.B));
            titleFont = new XFont(TextStyles["Title Block"]);
            titleBrush = new XSolidBrush(XColor.FromArgb(colorTitleBlock.BackColor.R, colorTitleBlock.BackColor.G, colorTitleBlock.BackColor.B));
        }

        /// <summary>
        /// Draws the lines for a closed loop.
        /// </summary>
        /// <param name="linePoints">The line points.</param>
        /// <param name="minX">The minimum x.</param>
        /// <param name="minY">The minimum y.</param>
        /// <param name="ppmX">The ppm x.</param>
        /// <param name="ppmY">The ppm y.</param>
        /// <param name="height">The height.</param>
        /// <param name="plotTopLeft">The plot top left.</param>
        /// <param name="gfx">The GFX.</param>
        /// <param name="pen">The pen.</param>
        private void DrawPlotLineLoop(List<Point2D> linePoints, double minX, double minY, double ppmX, double ppmY, double height, PointF plotTopLeft, XGraphics gfx, XPen pen)
        {
            // Joins consecutive points, then draws one more segment from the first point to the
            // last to close the loop. Each point maps to x = (X - minX) * ppmX + left + 1 and y =
            // height - (Y - minY) * ppmY + top + 1; subtracting from height flips the axis because
            // page y grows downward. With minY = 0, ppmY = 20 and height = 200, a point at Y = 3
            // lands 141 points below the plot top.
            for (int i = 0; i < linePoints.Count - 1; i++)
            {
                Point2D a = linePoints[i];
                Point2D b = linePoints[i + 1];
                gfx.DrawLine(pen, new PointF((float)((a.X - minX) * ppmX + plotTopLeft.X + 1), (float)(height - ((a.Y - minY) * ppmY) + plotTopLeft.Y + 1)), new PointF((float)((b.X - minX) * ppmX + plotTopLeft.X + 1), (float)(height - ((b.Y - minY) * ppmY) + plotTopLeft.Y + 1)));
            }
            // First and Last need at least one point; with a single point the closing segment has
            // zero length.
            Point2D c = linePoints.First();
            Point2D d = linePoints.Last();
            gfx.DrawLine(pen, new PointF((float)((c.X - minX) * ppmX + plotTopLeft.X + 1), (float)(height - ((c.Y - minY) * ppmY) + plotTopLeft.Y + 1)), new PointF((float)((d.X - minX) * ppmX + plotTopLeft.X + 1), (float)(height - ((d.Y - minY) * ppmY) + plotTopLeft.Y + 1)));
        }

        /// <summary>
        /// Draws the lines.
        /// </summary>
        /// <param name="linePoints">The line points.</param>
        /// <param name="minX">The minimum x.</param>
        /// <param name="minY">The minimum y.</param>
        /// <param name="ppmX">The ppm x.</param>
        /// <param name="ppmY">The ppm y.</param>
        /// <param name="height">The height.</param>
        /// <param name="plotTopLeft">The plot top left.</param>
        /// <param name="gfx">The GFX.</param>
        /// <param name="pen">The pen.</param>
        private void DrawPlotLines(List<Point2D> linePoints, double minX, double minY, double ppmX, double ppmY, double height, PointF plotTopLeft, XGraphics gfx, XPen pen)
        {
            // Takes the points two at a time, (0,1), (2,3) and so on, drawing each pair as a
            // separate segment with the same mapping as DrawPlotLineLoop; pairs are not joined to
            // each other, and with an odd count the last point is not drawn.
            for (int i = 0; i < linePoints.Count - 1; i += 2)
            {
                Point2D a = linePoints[i];
                Point2D b = linePoints[i + 1];
                gfx.DrawLine(pen, new PointF((float)((a.X - minX) * ppmX + plotTopLeft.X + 1), (float)(height - ((a.Y - minY) * ppmY) + plotTopLeft.Y + 1)), new PointF((float)((b.X - minX) * ppmX + plotTopLeft.X + 1), (float)(height - ((b.Y - minY) * ppmY) + plotTopLeft.Y + 1)));
            }
        }

        /// <summary>
        /// Draws the plots.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        /// <param name="topLeft">The top left.</param>
        /// <param name="botRight">The bot right.</param>
        /// <param name="type">The type.</param>
        private void DrawPlots(XGraphics gfx, PointF topLeft, PointF botRight, ReportType type)
        {
            int count = 0;
            int numAcross = (int)numericPlotsAcross.Value;
            int numDown = (int)numericPlotsDown.Value;
            float totalWidth = botRight.X - topLeft.X;
            float totalHeight = botRight.Y - topLeft.Y;

            // count is the index of the first plot on this page: plots per page times the pages
            // before it, so page 3 of a 2 by 2 layout starts at 8.
            count = numAcross * numDown * (currentPage - 1);
            // A grid is laid out whenever more than one cell is requested; the single-cell case
            // below uses the whole area with no gaps.
            if (numAcross != 1 || numDown != 1)
            {
                XUnit gapBetweenPlotX = XUnit.FromMillimeter(Convert.ToDouble(entryGapAcross.Text));
                XUnit gapBetweenPlotY = XUnit.FromMillimeter(Convert.ToDouble(entryGapDown.Text));
                // Cell size leaves a gap before the first cell, between cells and after the last,
                // numAcross + 1 gaps in all. A 500 pt wide area, two plots across and a 10 mm gap
                // (about 28.35 pt) give (500 - 3 * 28.35) / 2, about 207.5 pt per plot.
                double plotWidth = (totalWidth - (numAcross + 1.0) * (double)gapBetweenPlotX) / numAcross;
                double plotHeight = (totalHeight - (numDown + 1.0) * (double)gapBetweenPlotY) / numDown;

                // The outer loop walks columns and the inner loop rows, so plot indices fill each
                // column top to bottom before moving right; cells past the last cross-section are
                // left completely blank, with no frame.
                for (int i = 0; i < numAcross; i++)
                {
                    for (int j = 0; j < numDown; j++)
                    {
                        if (count < crossSections.Count)
                        {
                            // Cell i, j starts after i + 1 gaps and i cells across, and after j +
                            // 1 gaps and j cells down.
                            PointF newTopLeft = new PointF((float)(topLeft.X + (i + 1) * gapBetweenPlotX.Point + i * plotWidth), (float)(topLeft.Y + (j + 1) * gapBetweenPlotY.Point + j * plotHeight));
                            PointF newBotRight = new PointF((float)(newTopLeft.X + plotWidth), (float)(newTopLeft.Y + plotHeight));

                            DrawPlot(gfx, newTopLeft, newBotRight, count, type);
                            count++;
                        }
                    }
                }
            }
            else
            {
                count = numAcross * numDown * (currentPage - 1);
                // With one plot per page count equals currentPage - 1, so a page number below 1
                // draws nothing, not even the frame.
                if (count <= -1)
                    return;
                DrawPlot(gfx, topLeft, botRight, count, type);
            }
        }

        /// <summary>
        /// Draws the plot.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        /// <param name="plotTopLeft">The plot top left.</param>
        /// <param name="plotBotRight">The plot bot right.</param>
        /// <param name="count">The count.</param>
        /// <param name="type">The type.</param>
        private void DrawPlot(XGraphics gfx, PointF plotTopLeft, PointF plotBotRight, int count, ReportType type)
        {
            // The frame is drawn first, then its inside is carved up: optional panels at the
            // bottom, a text row at the top and a scale row at the bottom each move the edges
            // inward, and what remains is handed to the section drawing.
            PointF topRight = new PointF(plotBotRight.X, plotTopLeft.Y);
            PointF botLeft = new PointF(plotTopLeft.X, plotBotRight.Y);
            XStringFormat format = new XStringFormat();
            XPen pen = new XPen(XColors.Black, 0.5);

            // The frame is drawn before the range checks, so an index with no section still shows
            // an empty box.
            gfx.DrawLine(pen, plotTopLeft, topRight);
            gfx.DrawLine(pen, topRight, plotBotRight);
            gfx.DrawLine(pen, plotBotRight, botLeft);
            gfx.DrawLine(pen, botLeft, plotTopLeft);

            // count must be a valid index into crossSections and, when comboChainage has items,
            // into comboChainage too.
            if (count >= crossSections.Count || count < 0 || (comboChainage.Items.Count > 0 && count >= comboChainage.Items.Count))
                return;

            // count picks a chainage from comboChainage, and the section used is the one at that
            // chainage's position in listBoxChainages; a chainage not in the list box leaves the
            // cell empty. When the list box is empty, index stays 0 and crossSections[0] is drawn.
            int index = 0;
            if (listBoxChainages.Items.Count >= 1)
            {
                if (listBoxChainages.Items.Contains(comboChainage.Items[count]))
                {
                    index = listBoxChainages.Items.IndexOf(comboChainage.Items[count]);
                }
                else
                    return;
            }
            CrossSection section = crossSections[index];
            float height = 0;
            float width = 0;
            // The panels are drawn only when the results group is visible and the settings ask for
            // results.
            if (groupResults.Visible && settings.ShowResults)
            {
                double maxWidthData = 0;
                double maxHeightData = 0;
                double maxWidthResult = 0;
                double maxHeightResult = 0;
                double maxHeight = 0;
                double maxWidth = 0;
                int used = 0;

                // Measures each data entry with key and value together to find the widest and
                // tallest line.
                foreach (string key in section.Data.Keys)
                {
                    XSize size = gfx.MeasureString(key + ": " + section.Data[key], dataFont);
                    if (maxWidthData < size.Width)
                        maxWidthData = size.Width;
                    if (maxHeightData < size.Height)
                        maxHeightData = size.Height;
                }

                // Only results whose second key part is in SelectedReportResults are measured and
                // counted in used, the same filter the drawing loop below applies.
                foreach ((string, string) key in section.Results.Keys)
                {
                    if (settings.SelectedReportResults.Contains(key.Item2))
                    {
                        XSize size = gfx.MeasureString(key + ": " + section.Results[key], dataFont);
                        if (maxWidthResult < size.Width)
                            maxWidthResult = size.Width;
                        if (maxHeightResult < size.Height)
                            maxHeightResult = size.Height;
                        used++;
                    }
                }

                maxHeight = Math.Max(maxHeightData, maxHeightResult);
                maxWidth = Math.Max(maxWidthData, maxWidthResult);
                // Each list needs one heading row plus one row per entry, every row the tallest
                // measured text plus 3 points; four data entries at 10 pt give 5 * 10 + 5 * 3 = 65
                // pt, and the taller list sets the height of both boxes.
                double heightData = (maxHeightData * (section.Data.Keys.Count + 1)) + (3 * (section.Data.Keys.Count + 1));
                double heightResult = (maxHeightResult * (used + 1)) + (3 * (used + 1));
                float finalHeight = (float)Math.Max(heightData, heightResult);
                // height and width are the full frame size here; they are reassigned later to the
                // drawable area left after the rows.
                height = botLeft.Y - plotTopLeft.Y;
                width = plotBotRight.X - botLeft.X;

                // The left box runs from 3 points inside the frame's bottom-left corner to 1.5
                // points short of the frame's middle, and the right box from 3 points past that to
                // 3 points inside the right edge; both have their bottom 3 points above the frame
                // bottom and share finalHeight. The left box is filled with section.Data and the
                // right box with section.Results.
                PointF resultsBotLeft = new PointF(botLeft.X + 3, botLeft.Y - 3);
                PointF resultsTopRight = new PointF(plotBotRight.X - width / 2 - 1.5f, plotBotRight.Y - 3);
                PointF resultsTopLeft = new PointF(resultsBotLeft.X, resultsBotLeft.Y - finalHeight);
                PointF resultsBotRight = new PointF(resultsTopRight.X, resultsTopLeft.Y);
                PointF dataBotLeft = new PointF(resultsTopRight.X + 3, resultsTopRight.Y);
                PointF dataBotRight = new PointF(plotBotRight.X - 3, resultsTopRight.Y);
                PointF dataTopLeft = new PointF(dataBotLeft.X, resultsTopLeft.Y);
                PointF dataTopRight = new PointF(dataBotRight.X, dataTopLeft.Y);

                // The form's warning controls are shown when the frame is not taller than the
                // panels plus 6 points, or the left box is not wider than the widest measured line
                // plus 2 points; each plot that reaches here overwrites their state, so the last
                // one decides.
                if (height <= finalHeight + 6 || resultsTopRight.X - resultsBotLeft.X <= maxWidth + 2)
                {
                    labelWarning.Visible = true;
                    pictureWarning.Visible = true;
                }
                else
                {
                    labelWarning.Visible = false;
                    pictureWarning.Visible = false;
                }

                gfx.DrawLine(pen, resultsBotLeft, resultsTopRight);
                gfx.DrawLine(pen, resultsTopRight, resultsBotRight);
                gfx.DrawLine(pen, resultsBotRight, resultsTopLeft);
                gfx.DrawLine(pen, resultsTopLeft, resultsBotLeft);
                gfx.DrawLine(pen, dataBotLeft, dataBotRight);
                gfx.DrawLine(pen, dataBotRight, dataTopRight);
                gfx.DrawLine(pen, dataTopRight, dataTopLeft);
                gfx.DrawLine(pen, dataTopLeft, dataBotLeft);

                // The plot area's bottom edge moves to 3 points above the panels, so the scale row
                // and the section drawing sit above them.
                botLeft.Y = resultsTopLeft.Y - 3;
                plotBotRight.Y = botLeft.Y;
                float vSpace = 0;

                // Rows go top-down from the box's top edge, each vSpace step being the tallest
                // measured line plus 3 points, which matches the height reserved in finalHeight.
                format.LineAlignment = XLineAlignment.Near;
                format.Alignment = XStringAlignment.Near;
                gfx.DrawString(Program.Language["SR_0061"], dataFont, dataBrush, new PointF(dataTopLeft.X + 2, dataTopLeft.Y + vSpace), format);
                vSpace += (float)(maxHeight + 3);
                // Results are written in reverse of the dictionary's enumeration order; the label
                // is the first key part plus a colon, and the value is right-aligned 2 points
                // inside the box's right edge.
                for (int i = section.Results.Keys.Count - 1; i >= 0; i--)
                {
                    (string, string) key = section.Results.Keys.ElementAt(i);
                    if (settings.SelectedReportResults.Contains(key.Item2))
                    {
                        format.Alignment = XStringAlignment.Near;
                        gfx.DrawString((string)key.Item1 + ":", dataFont, dataBrush, new PointF((float)(dataTopLeft.X + 2), (float)(dataTopLeft.Y + vSpace)), format);
                        format.Alignment = XStringAlignment.Far;
                        gfx.DrawString((string)section.Results[key], dataFont, dataBrush, new PointF((float)(dataTopRight.X - 2), (float)(dataTopRight.Y + vSpace)), format);
                        vSpace += (float)(maxHeight + 3);
                    }
                }
                // vSpace restarts at 0 for the left box, which has its own heading and lists
                // section.Data in enumeration order, values right-aligned against resultsBotRight,
                // whose Y equals the box top.
                vSpace = 0;
                format.Alignment = XStringAlignment.Near;
                gfx.DrawString(Program.Language["PC_0003"], dataFont, dataBrush, new PointF(resultsTopLeft.X + 2, resultsTopLeft.Y + vSpace), format);
                vSpace += (float)(maxHeight + 3);
                foreach (string key in section.Data.Keys)
                {
                    format.Alignment = XStringAlignment.Near;
                    gfx.DrawString(key + ":", dataFont, dataBrush, new PointF(resultsTopLeft.X + 2, resultsTopLeft.Y + vSpace), format);
                    format.Alignment = XStringAlignment.Far;
                    gfx.DrawString(section.Data[key], dataFont, dataBrush, new PointF(resultsBotRight.X - 2, resultsBotRight.Y + vSpace), format);
                    vSpace += (float)(maxHeight + 3);
                }
                // Closes the top of the panel area, which is also the bottom edge of the area left
                // for the section.
                gfx.DrawLine(pen, botLeft, plotBotRight);
            }

            // The string row along the top holds the alignment on the left and the chainage on the
            // right, with PictureBoxNotes[4] centred between them when it is not empty; without
            // the string row that note still gets a row of its own.
            if (checkString.Checked)
            {
                string chainage = Program.Language["CO_CH"] + ":";
                // A chainage of exactly 1e20 is shown as N/A instead of a number.
                if (section.Chainage != 1e20)
                    chainage += ApplicationSettings.Window.GetDecimalString(section.Chainage);
                else
                    chainage += "N/A";

                XSize csize = gfx.MeasureString(chainage, stringFont);
                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Center;
                // With vertical centring the text centre sits half its height plus 1.5 points
                // below the top edge, so the text fills the band from 1.5 points below the edge to
                // its full height below that; the row then takes its height plus 3 points off the
                // plot area.
                gfx.DrawString(Program.Language["MW_0043"] + ": " + section.Alignment, stringFont, stringBrush, new PointF(plotTopLeft.X + 2, plotTopLeft.Y + ((float)(csize.Height / 2) + 1.5f)), format);
                format.Alignment = XStringAlignment.Far;
                format.LineAlignment = XLineAlignment.Center;
                gfx.DrawString(chainage, stringFont, stringBrush, new PointF(topRight.X - 2, plotTopLeft.Y + ((float)(csize.Height / 2) + 1.5f)), format);
                if (PictureBoxNotes[4] != "")
                {
                    string customMessage = PictureBoxNotes[4];
                    PointF center = new PointF((topRight.X + plotTopLeft.X) / 2, plotTopLeft.Y);
                    format.Alignment = XStringAlignment.Center;
                    format.LineAlignment = XLineAlignment.Center;
                    gfx.DrawString(customMessage, stringFont, stringBrush, new PointF(center.X, plotTopLeft.Y + ((float)(csize.Height / 2) + 1.5f)), format);
                }
                // Both top corners move down together so the separator drawn further on lines up
                // under the row.
                plotTopLeft.Y += (float)(csize.Height + 3);
                topRight.Y += (float)(csize.Height + 3);
            }
            else if (PictureBoxNotes[4] != "")
            {
                string customMessage = PictureBoxNotes[4];
                PointF center = new PointF((topRight.X + plotTopLeft.X) / 2, plotTopLeft.Y);
                // This row is sized from the note itself, since no chainage text was measured.
                XSize size = gfx.MeasureString(customMessage, stringFont);
                format.Alignment = XStringAlignment.Center;
                format.LineAlignment = XLineAlignment.Center;
                gfx.DrawString(customMessage, stringFont, stringBrush, new PointF(center.X, plotTopLeft.Y + ((float)(size.Height / 2) + 1.5f)), format);
                plotTopLeft.Y += (float)(size.Height + 3);
                topRight.Y += (float)(size.Height + 3);
            }

            // The scale row sits along the bottom, above any panels, and shows the section's
            // horizontal and vertical scales as 1:n; the bottom edge then moves up by its height
            // plus 3 points.
            if (checkScale.Checked)
            {
                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Center;
                XSize scaSize = gfx.MeasureString("Hz: 1:" + section.CurScaleX.ToString() + " V: 1:" + section.CurScaleY.ToString(), scaleFont);
                gfx.DrawString("Hz: 1:" + section.CurScaleX.ToString() + " V: 1:" + section.CurScaleY.ToString(), scaleFont, scaleBrush, new PointF(botLeft.X + 2, botLeft.Y - ((float)(scaSize.Height / 2) + 1.5f)), format);
                botLeft.Y -= (float)(scaSize.Height + 3);
                plotBotRight.Y -= (float)(scaSize.Height + 3);
            }

            // Separators under the top row and over the bottom row; when a row is absent its edge
            // has not moved, so the line retraces the frame or the panel top.
            gfx.DrawLine(pen, plotTopLeft, topRight);
            gfx.DrawLine(pen, botLeft, plotBotRight);

            // The four notes are placed over the plot area without moving its edges: note 3 at the
            // top right, note 2 at the right edge near mid-height, note 1 at the bottom left one
            // line above note 0, and note 0 against the bottom edge.
            if (PictureBoxNotes[3] != "")
            {
                string surName = PictureBoxNotes[3];
                XSize surveyorSize = gfx.MeasureString(surName, titleFont);
                format.LineAlignment = XLineAlignment.Center;
                format.Alignment = XStringAlignment.Far;
                gfx.DrawString(surName, titleFont, titleBrush, new PointF((float)(topRight.X - 2), (float)(plotTopLeft.Y + ((float)(surveyorSize.Height / 2) + 1.5f))), format);
            }
            if (PictureBoxNotes[2] != "")
            {
                string jobNumber = PictureBoxNotes[2];
                XSize jobSize = gfx.MeasureString(jobNumber, titleFont);
                PointF center = new PointF(topRight.X, (plotTopLeft.Y + botLeft.Y) / 2);
                format.Alignment = XStringAlignment.Far;
                format.LineAlignment = XLineAlignment.Center;
                // With vertical centring, y = center.Y - height / 2 puts the text's centre half a
                // line above the area's mid-height.
                gfx.DrawString(jobNumber, titleFont, titleBrush, new PointF((float)(topRight.X - 2), (float)(center.Y - jobSize.Height / 2)), format);
            }
            if (PictureBoxNotes[1] != "")
            {
                string projectName = PictureBoxNotes[1];
                XSize projSize = gfx.MeasureString(projectName, titleFont);
                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Center;
                // Offset by one and a half line heights plus 3 points so it sits one line above
                // note 0, which is offset by half a line plus 1.5 points.
                gfx.DrawString(projectName, titleFont, titleBrush, new PointF((float)(botLeft.X + 2), (float)(botLeft.Y - (projSize.Height * 1.5 + 3))), format);
            }
            if (PictureBoxNotes[0] != "")
            {
                string workOrderNumber = PictureBoxNotes[0];
                XSize orderSize = gfx.MeasureString(workOrderNumber, titleFont);
                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Center;
                gfx.DrawString(workOrderNumber, titleFont, titleBrush, new PointF((float)(botLeft.X + 2), (float)(botLeft.Y - (orderSize.Height / 2 + 1.5f))), format);
            }

            // The 2 points taken off each size match the 1 point offset the coordinate mapping
            // adds at the left and top, keeping the drawing inside the separators on every side.
            width = topRight.X - plotTopLeft.X - 2;
            height = plotBotRight.Y - plotTopLeft.Y - 2;
            // The drawable size is stored in metres, as points converted to centimetres and
            // divided by 100, so 283.46 pt (10 cm) becomes 0.1.
            settings.PlotWidth = XUnit.FromPoint(width).Centimeter / 100.0;
            settings.PlotHeight = XUnit.FromPoint(height).Centimeter / 100.0;

            // Plain and point-cloud sections share DrawSection, and both tunnel types share
            // DrawTunnelSection; any other ReportType leaves the area empty.
            switch (type)
            {
                case ReportType.Section:
                    DrawSection(gfx, width, height, section, plotTopLeft, topRight, botLeft, plotBotRight);
                    break;

                case ReportType.PointCloudSection:
                    DrawSection(gfx, width, height, section, plotTopLeft, topRight, botLeft, plotBotRight);
                    break;

                case ReportType.TunnelSection:
                    DrawTunnelSection(gfx, width, height, section, plotTopLeft, topRight, botLeft, plotBotRight);
                    break;

                case ReportType.PointCloudTunnelSection:
                    DrawTunnelSection(gfx, width, height, section, plotTopLeft, topRight, botLeft, plotBotRight);
                    break;
            }
        }

        /// <summary>
        /// Draws the section.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        /// <param name="plotWidth">Width of the plot.</param>
        /// <param name="plotHeight">Height of the plot.</param>
        /// <param name="section">The section.</param>
        /// <param name="plotTopLeft">The plot top left.</param>
        /// <param name="plotTopRight">The plot top right.</param>
        /// <param name="plotBotLeft">The plot bot left.</param>
        /// <param name="plotBotRight">The plot bot right.</param>
        private void DrawSection(XGraphics gfx, float plotWidth, float plotHeight, CrossSection section, PointF plotTopLeft, PointF plotTopRight, PointF plotBotLeft, PointF plotBotRight)
        {
            XPen linePen = new XPen(XColors.Black, 1);
            // Bounds come from GetScaledBounds for the section's current scales; scaleWidth and
            // scaleHeight are points per section unit along each axis, and a zero or negative
            // bounds size stops the drawing before anything is plotted.
            Bounds bounds = GetScaledBounds(section.CurScaleX, section.CurScaleY, section.SectionBounds);

            float scaleWidth = (float)(plotWidth / bounds.Size.X);
            float scaleHeight = (float)(plotHeight / bounds.Size.Y);
            if (bounds.Size.X <= 0 || bounds.Size.Y <= 0) return;

            // Only the points layer is drawn for this report type, and always without over/under
            // colouring.
            if (LayerShown(PointsLayer)) DrawSectionPoints(gfx, section, bounds, scaleWidth, scaleHeight, plotHeight, plotTopLeft, false);
        }

        /// <summary>
        /// Draws the tunnel section.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        /// <param name="plotWidth">Width of the plot.</param>
        /// <param name="plotHeight">Height of the plot.</param>
        /// <param name="section">The section.</param>
        /// <param name="plotTopLeft">The plot top left.</param>
        /// <param name="plotTopRight">The plot top right.</param>
        /// <param name="plotBotLeft">The plot bot left.</param>
        /// <param name="plotBotRight">The plot bot right.</param>
        private void DrawTunnelSection(XGraphics gfx, float plotWidth, float plotHeight, CrossSection section, PointF plotTopLeft, PointF plotTopRight, PointF plotBotLeft, PointF plotBotRight)
        {
            Bounds bounds = GetScaledBounds(section.CurScaleX, section.CurScaleY, section.SectionBounds);
            if (bounds.Size.X <= 0 || bounds.Size.Y <= 0) return;
            // ppmX and ppmY convert section units to points, so 10 units of bounds width in a 400
            // pt wide area give 40 points per unit; every layer below uses the same bounds and
            // scale, so they line up.
            double ppmX = plotWidth / bounds.Size.X;
            double ppmY = plotHeight / bounds.Size.Y;
            double minX = bounds.Min.X, minY = bounds.Min.Y;

            // Shape and rail pens take their colours from the tunnel settings, while the fitted
            // layers and the best-fit circle share one fixed blue pen.
            XPen shapePen = new XPen(XColor.FromArgb(ApplicationSettings.Tunnel.ShapeColor.R, ApplicationSettings.Tunnel.ShapeColor.G, ApplicationSettings.Tunnel.ShapeColor.B), 1);
            XPen fittedPen = new XPen(XColor.FromArgb(0, 128, 255), 0.5);
            XPen railPen = new XPen(XColor.FromArgb(ApplicationSettings.Tunnel.RailColor.R, ApplicationSettings.Tunnel.RailColor.G, ApplicationSettings.Tunnel.RailColor.B), 0.5);
            // Layers are drawn in this order, later ones painting over earlier ones: design,
            // dynamic profile, fitted design, fitted dynamic profile, best-fit circle, rails,
            // fitted rails, the alignment cross and the points last. Each loop layer needs more
            // than one point to be drawn.
            if (LayerShown(design) && section.DesignPoints.Count > 1) DrawPlotLineLoop(section.DesignPoints, minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, shapePen);
            if (LayerShown(dynamicProfile) && section.DynamicPoints.Count > 1) DrawPlotLineLoop(section.DynamicPoints, minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, new XPen(XColors.Black, 0.5));
            if (LayerShown(designFitted) && section.FittedDesignPoints.Count > 1) DrawPlotLineLoop(section.FittedDesignPoints, minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, fittedPen);
            if (LayerShown(dynamicProfileFitted) && section.FittedDynamicPoints.Count > 1) DrawPlotLineLoop(section.FittedDynamicPoints, minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, fittedPen);
            if (LayerShown(bestFit) && section.BestFitCircle.Count > 1) DrawPlotLineLoop(section.BestFitCircle, minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, fittedPen);
            // Whether both rails are drawn depends on the left rail's point count alone.
            if (LayerShown(rails) && section.LeftRail.Count > 1)
            {
                DrawPlotLineLoop(section.LeftRail, minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, railPen);
                DrawPlotLineLoop(section.RightRail, minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, railPen);
            }
            if (LayerShown(railsFitted) && section.FittedLeftRail.Count > 1)
            {
                DrawPlotLineLoop(section.FittedLeftRail, minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, fittedPen);
                DrawPlotLineLoop(section.FittedRightRail, minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, fittedPen);
            }
            // The alignment axis: a cross at the alignment point of the section.
            if (checkAlignmentAxis.Visible && checkAlignmentAxis.Checked && section.Chainage != 1e20)
            {
                // The cross arms reach half a section unit either side of StringCenter, so each
                // arm is one unit long in section coordinates and its printed size follows ppmX
                // and ppmY; the cross is skipped when the chainage is 1e20.
                double half = 0.5;
                DrawPlotLines(new List<Point2D> { new Point2D(section.StringCenter.X - half, section.StringCenter.Y), new Point2D(section.StringCenter.X + half, section.StringCenter.Y),
                    new Point2D(section.StringCenter.X, section.StringCenter.Y - half), new Point2D(section.StringCenter.X, section.StringCenter.Y + half) },
                    minX, minY, ppmX, ppmY, plotHeight, plotTopLeft, gfx, new XPen(XColors.Black, 0.5));
            }
            // Over/under colouring of the points follows whether the under/overbreak layer is
            // shown.
            if (LayerShown(PointsLayer)) DrawSectionPoints(gfx, section, bounds, ppmX, ppmY, plotHeight, plotTopLeft, LayerShown(underOverBreak));
        }

        /// <summary>
        /// Draws each calculation point inside the plot as a small cross: black, or with
        /// overUnder in the overbreak colour outside the design shape and the underbreak colour
        /// inside it. With Show Clearances the least and greatest clearances are labelled.
        /// </summary>
        private void DrawSectionPoints(XGraphics gfx, CrossSection section, Bounds bounds, double ppmX, double ppmY, double height, PointF plotTopLeft, bool overUnder)
        {
            // Calculation points are used when there are any, otherwise the original points.
            List<SectionPoint> points = section.CalculationPoints.Count > 0 ? section.CalculationPoints : section.OriginalPoints;
            // Clearances are matched to points by index, so they are used only when both lists
            // have the same non-zero length.
            bool clearances = section.Clearances.Count == points.Count && points.Count > 0;
            System.Drawing.Color over = ApplicationSettings.Tunnel.OverbreakShadingColor, under = ApplicationSettings.Tunnel.UnderbreakShadingColor;
            XPen black = new XPen(XColors.Black, 0.5);
            XPen overPen = new XPen(XColor.FromArgb(over.R, over.G, over.B), 0.5);
            XPen underPen = new XPen(XColor.FromArgb(under.R, under.G, under.B), 0.5);
            for (int i = 0; i < points.Count; i++)
            {
                SectionPoint p = points[i];
                // Points outside the bounds are skipped rather than clipped.
                if (p.X < bounds.Min.X || p.X > bounds.Max.X || p.Y < bounds.Min.Y || p.Y > bounds.Max.Y) continue;
                float x = (float)((p.X - bounds.Min.X) * ppmX + plotTopLeft.X + 1);
                float y = (float)(height - ((p.Y - bounds.Min.Y) * ppmY) + plotTopLeft.Y + 1);
                // A clearance Z of zero or more picks the overbreak pen and a negative Z the
                // underbreak pen; without colouring every cross is black.
                XPen pen = overUnder && clearances ? (section.Clearances[i].Z >= 0 ? overPen : underPen) : black;
                // Each point is drawn as a cross 1.6 points wide and tall, centred on its mapped
                // position.
                gfx.DrawLine(pen, new PointF(x - 0.8f, y), new PointF(x + 0.8f, y));
                gfx.DrawLine(pen, new PointF(x, y - 0.8f), new PointF(x, y + 0.8f));
            }
            if (!settings.ShowClearances || !clearances) return;
            XStringFormat format = new XStringFormat { Alignment = XStringAlignment.Near, LineAlignment = XLineAlignment.Center };
            // Labels the clearances with the least and greatest Z at their own X and Y, checked
            // against the bounds and offset 3 points right instead of the usual 1, so the text
            // starts 2 points to the right of where a cross at that spot would be centred; with a
            // single clearance both labels are the same text in the same place.
            foreach (Point3D c in new[] { section.Clearances.OrderBy(k => k.Z).First(), section.Clearances.OrderBy(k => k.Z).Last() })
            {
                if (c.X < bounds.Min.X || c.X > bounds.Max.X || c.Y < bounds.Min.Y || c.Y > bounds.Max.Y) continue;
                gfx.DrawString(ApplicationSettings.Window.GetDecimalString(c.Z), dataFont, dataBrush,
                    new PointF((float)((c.X - bounds.Min.X) * ppmX + plotTopLeft.X + 3), (float)(height - ((c.Y - bounds.Min.Y) * ppmY) + plotTopLeft.Y + 1)), format);
            }
        }

        /// <summary>
        /// Draws the section document.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        private void DrawSectionDocument(XGraphics gfx)
        {
            Document pdfDoc = new Document();
            Unit actualWidth = 0d;
            Unit actualHeight = 0d;
            float width = 0;
            float plotHeight = 0;
            float fHeight = 0;
            double leftMargin = 0, rightMargin = 0, topMargin = 0, botMargin = 0;
            // The four Draw*Document methods differ only in the ReportType passed to DrawPlots.
            // SetupDocument fills actualWidth, actualHeight, width, plotHeight, fHeight and the
            // four margins through ref parameters, and every later step uses those values.
            SetupDocument(ref pdfDoc, ref actualWidth, ref actualHeight, ref width, ref plotHeight, ref fHeight, ref leftMargin, ref rightMargin, ref topMargin, ref botMargin);

            DrawDocumentBorder(gfx, new XPen(XColors.Black, 0.5), leftMargin, rightMargin, topMargin, botMargin, actualWidth, actualHeight);

            // SetHeaderAndFooter must run before topLeft and botRight are computed, since it sets
            // the headerHeight and footerHeight fields they read.
            SetHeaderAndFooter(ref pdfDoc, gfx, width, fHeight, leftMargin, topMargin, botMargin);

            //Draws plots
            PointF topLeft = new PointF((float)leftMargin, (float)(topMargin + headerHeight + XUnit.FromMillimeter(4)));
            // The header is drawn 2 mm below the top margin, so adding its height plus 4 mm leaves
            // a 2 mm gap under it; the area ends at topMargin + plotHeight - footerHeight, and a
            // hidden header or footer contributes 0.
            PointF botRight = new PointF((float)(leftMargin + width), (float)(topMargin + plotHeight - footerHeight));

            // Fonts and brushes are refreshed from the form's controls before any plot text is
            // measured or drawn.
            SetupFontsAndBrushes();

            DrawPlots(gfx, topLeft, botRight, ReportType.Section);
        }

        /// <summary>
        /// Draws the tunnel section document.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        private void DrawTunnelSectionDocument(XGraphics gfx)
        {
            // Same sequence as DrawSectionDocument, passing ReportType.TunnelSection so each plot
            // goes through DrawTunnelSection with its outline layers.
            Document pdfDoc = new Document();
            Unit actualWidth = 0d;
            Unit actualHeight = 0d;
            float width = 0;
            float plotHeight = 0;
            float fHeight = 0;
            double leftMargin = 0, rightMargin = 0, topMargin = 0, botMargin = 0;
            SetupDocument(ref pdfDoc, ref actualWidth, ref actualHeight, ref width, ref plotHeight, ref fHeight, ref leftMargin, ref rightMargin, ref topMargin, ref botMargin);

            DrawDocumentBorder(gfx, new XPen(XColors.Black, 0.5), leftMargin, rightMargin, topMargin, botMargin, actualWidth, actualHeight);

            SetHeaderAndFooter(ref pdfDoc, gfx, width, fHeight, leftMargin, topMargin, botMargin);

            //Draws plots
            PointF topLeft = new PointF((float)leftMargin, (float)(topMargin + headerHeight + XUnit.FromMillimeter(4)));
            PointF botRight = new PointF((float)(leftMargin + width), (float)(topMargin + plotHeight - footerHeight));

            SetupFontsAndBrushes();

            DrawPlots(gfx, topLeft, botRight, ReportType.TunnelSection);
        }

        /// <summary>
        /// Draws the point cloud section document.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        private void DrawPointCloudSectionDocument(XGraphics gfx)
        {
            // Same sequence as DrawSectionDocument, passing ReportType.PointCloudSection, which
            // DrawPlot also routes to DrawSection.
            Document pdfDoc = new Document();
            Unit actualWidth = 0d;
            Unit actualHeight = 0d;
            float width = 0;
            float plotHeight = 0;
            float fHeight = 0;
            double leftMargin = 0, rightMargin = 0, topMargin = 0, botMargin = 0;
            SetupDocument(ref pdfDoc, ref actualWidth, ref actualHeight, ref width, ref plotHeight, ref fHeight, ref leftMargin, ref rightMargin, ref topMargin, ref botMargin);

            DrawDocumentBorder(gfx, new XPen(XColors.Black, 0.5), leftMargin, rightMargin, topMargin, botMargin, actualWidth, actualHeight);

            SetHeaderAndFooter(ref pdfDoc, gfx, width, fHeight, leftMargin, topMargin, botMargin);

            //Draws plots
            PointF topLeft = new PointF((float)leftMargin, (float)(topMargin + headerHeight + XUnit.FromMillimeter(4)));
            PointF botRight = new PointF((float)(leftMargin + width), (float)(topMargin + plotHeight - footerHeight));

            SetupFontsAndBrushes();

            DrawPlots(gfx, topLeft, botRight, ReportType.PointCloudSection);
        }

        /// <summary>
        /// Draws the point cloud tunnel section document.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        private void DrawPointCloudTunnelSectionDocument(XGraphics gfx)
        {
            // Same sequence as DrawSectionDocument, passing ReportType.PointCloudTunnelSection,
            // which DrawPlot routes to DrawTunnelSection.
            Document pdfDoc = new Document();
            Unit actualWidth = 0d;
            Unit actualHeight = 0d;
            float width = 0;
            float plotHeight = 0;
            float fHeight = 0;
            double leftMargin = 0, rightMargin = 0, topMargin = 0, botMargin = 0;
            SetupDocument(ref pdfDoc, ref actualWidth, ref actualHeight, ref width, ref plotHeight, ref fHeight, ref leftMargin, ref rightMargin, ref topMargin, ref botMargin);

            DrawDocumentBorder(gfx, new XPen(XColors.Black, 0.5), leftMargin, rightMargin, topMargin, botMargin, actualWidth, actualHeight);

            SetHeaderAndFooter(ref pdfDoc, gfx, width, fHeight, leftMargin, topMargin, botMargin);

            //Draws plots
            PointF topLeft = new PointF((float)leftMargin, (float)(topMargin + headerHeight + XUnit.FromMillimeter(4)));
            PointF botRight = new PointF((float)(leftMargin + width), (float)(topMargin + plotHeight - footerHeight));

            SetupFontsAndBrushes();

            DrawPlots(gfx, topLeft, botRight, ReportType.PointCloudTunnelSection);
        }

        /// <summary>
        /// Creates the header for report.
        /// </summary>
        /// <returns></returns>
        private Image CreateHeaderForReport()
        {
            // This blank Image is what gets returned if anything below throws.
            Image image = new Image();
            try
            {
                string imgLocation = "";
                // An empty or missing logo path falls back to the built-in placeholder bitmap,
                // turned into a string by GetByteStringFromBitmap and passed to the Image
                // constructor in place of a file path.
                if (settings.HeaderLogoPath == "" || !File.Exists(settings.HeaderLogoPath))
                {
                    imgLocation = GetByteStringFromBitmap(Properties.Resources.LogoPlaceholder);
                }
                else
                {
                    imgLocation = settings.HeaderLogoPath;
                }
                image = new Image(imgLocation);
                // The logo height is 8 percent of A4's long side in portrait and of its short side
                // in landscape, about 67 and 48 points since A4 is about 595 by 842 points; the
                // width follows from the locked aspect ratio.
                if (settings.Orientation == ReportOrientation.Portrait)
                    image.Height = 0.08 * PdfSharp.PageSizeConverter.ToSize(PdfSharp.PageSize.A4).Height;
                else
                    image.Height = 0.08 * PdfSharp.PageSizeConverter.ToSize(PdfSharp.PageSize.A4).Width;
                image.Left = ShapePosition.Center;
                image.Top = ShapePosition.Center;
                image.LockAspectRatio = true;
            }
            catch
            {
                // Any exception while building the image shows this warning and the method still
                // returns, so the report is drawn with whatever image had been built.
                BELMETOMessageBox.Show(Program.Language["MB_0085"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return image;
        }
    }
}
