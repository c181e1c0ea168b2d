using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using BELMETO.Models;
using BELRORO.Controls;
using BELRORO.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace BELRORO.Views
{
    /// <summary>
    /// The section view's chainage strip (previous/next section, the chainage list, add to
    /// chainages, tunnel and section settings and the File menu) and what its jobs share: the shown section
    /// built as a model for the section scene, and results printed as plain tables.
    /// </summary>
    public partial class CrossSectionView
    {
        private ToolStrip toolStripSections;
        private ToolStripComboBox comboChainage;
        private ToolStripButton buttonPrevSection;
        private ToolStripButton buttonNextSection;
        private ToolStripButton buttonAddToChainages;
        private ToolStripButton buttonTunnelSettings;
        private ToolStripButton buttonSectionSettings;

        /// <summary>The printer chosen through Print Setup; while null, printed results go to a PDF file.</summary>
        private PrinterSettings printerSettings;

        /// <summary>The section shown in the scene and listed in the points grid.</summary>
        public BELMETO.Models.CrossSection CurrentSection { get; private set; }

        /// <summary>
        /// The view that holds this section view (the point cloud view whose split panel it sits
        /// in), or null when it stands alone.
        /// </summary>
        private View HostView
        {
            get
            {
                Control c = Parent;
                while (c != null && !(c is ICrossSection && c is View)) c = c.Parent;
                return c as View;
            }
        }

        private void InitializeSectionTools()
        {
            comboChainage = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 110 };
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;
            buttonPrevSection = new ToolStripButton(null, Properties.Resources.ArrowLeft, buttonPrevSection_Click) { ToolTipText = Program.Language["TT_0027"] };
            buttonNextSection = new ToolStripButton(null, Properties.Resources.ArrowRight, buttonNextSection_Click) { ToolTipText = Program.Language["TT_0028"] };
            buttonAddToChainages = new ToolStripButton(string.Format(Program.Language["CS_0020"], Program.Language["CO_CHAINAGES"]), null, buttonAddToChainages_Click);
            buttonTunnelSettings = new ToolStripButton(null, Properties.Resources.TunnelSettings, buttonTunnelSettings_Click) { ToolTipText = Program.Language["MW_0049"] };
            buttonSectionSettings = new ToolStripButton(null, Properties.Resources.SettingsCog24, (s, e) => Program.MainForm.UpdateDefaultDisplaySettings(Services.SettingsMode.Section)) { ToolTipText = Program.Language["MW_0048"] };

            ToolStripDropDownButton menuFile = new ToolStripDropDownButton(Program.Language["MN_FILE"]);
            menuFile.DropDownItems.Add(Program.Language["MW_0002"], null, MenuNew_Click);
            menuFile.DropDownItems.Add(string.Format(Program.Language["CS_0021"], Program.Language["CO_CHAINAGES"]), null, (s, e) => SaveChainages());
            menuFile.DropDownItems.Add(new ToolStripSeparator());
            menuFile.DropDownItems.Add(Program.Language["CS_0005"], null, MenuSectionFile_Click);
            menuFile.DropDownItems.Add(Program.Language["CS_0002"], null, menuExportLongSection_Click);
            menuFile.DropDownItems.Add(new ToolStripSeparator());
            menuFile.DropDownItems.Add(Program.Language["CS_0003"], null, printSetupToolStripMenuItem_Click);
            menuFile.DropDownItems.Add(Program.Language["TT_0029"], null, MenuPrintReport_Click);
            menuFile.DropDownItems.Add(Program.Language["TT_0031"], null, MenuPrintColumns_Click);
            menuFile.DropDownItems.Add(Program.Language["TT_0032"], null, MenuPrintLongSection_Click);
            menuFile.DropDownItems.Add(Program.Language["CS_0017"], null, MenuPrintResults_Click);
            menuFile.DropDownItems.Add(Program.Language["SR_0079"] + " / " + Program.Language["SR_0080"], null, MenuPrintOverbreak_Click);
            menuFile.DropDownItems.Add(new ToolStripSeparator());
            menuFile.DropDownItems.Add(Program.Language["MB_COLLAPSE"], null, collapseToolStripMenuItem_Click);
            menuFile.DropDownItems.Add(Program.Language["MB_EXIT"], null, menuExit_Click);

            toolStripSections = new ToolStrip(menuFile, new ToolStripSeparator(), buttonPrevSection, comboChainage, buttonNextSection,
                buttonAddToChainages, new ToolStripSeparator(), buttonTunnelSettings, buttonSectionSettings)
            {
                Dock = DockStyle.Bottom,
                GripStyle = ToolStripGripStyle.Hidden,
                Renderer = new BELMETOToolStripRenderer()
            };
            // Added last, so it docks before the scene and takes the full width at the bottom.
            Controls.Add(toolStripSections);
        }

        /// <summary>
        /// Makes the scene ready the first time a section is shown in a view that nobody
        /// initialised (the point cloud view only places this view in its split panel): GL and
        /// mouse set up, and the scene's parent pointed at the holding view, so that reports,
        /// the section file and section clicks reach it.
        /// </summary>
        private void SetupScene()
        {
            View host = HostView;
            if (sectionScene.ParentView == null)
            {
                IntPtr handle = sectionScene.Handle;
                Initialize();
            }
            // A live section view keeps its scene: the scene fills the live view's own grid.
            if (host != null && sectionScene.ParentView != host && !(this is LiveSectionView))
            {
                sectionScene.ParentView = host;
                Type = host is IPointCloudView ? CrossSectionType.PointCloudSection : CrossSectionType.Section;
            }
        }

        /// <summary>
        /// The section as a model of the section scene: its points at (along, level), in their
        /// original colours or the section point colour, and the design shape, dynamic profile,
        /// rails and best fit as lines on their own layers.
        /// </summary>
        private DTM BuildSectionModel(BELMETO.Models.CrossSection section)
        {
            DTM model = new DTM { Name = section.Name };
            Bounds bounds = new Bounds();
            Color pointColour = ApplicationSettings.Section.PointColor;
            bool original = ApplicationSettings.Section.UsePointColor;
            foreach (SectionPoint p in section.OriginalPoints)
            {
                model.Points.Add(new DTMPoint(p.X, p.Y, 0.0) { R = original ? p.R : pointColour.R, G = original ? p.G : pointColour.G, B = original ? p.B : pointColour.B });
                bounds.Update(p.X, p.Y, 0.0);
            }
            Color shape = ApplicationSettings.Tunnel.ShapeColor;
            AddSectionLines(model, bounds, section.DesignPoints, "Design", shape, true);
            AddSectionLines(model, bounds, section.DynamicPoints, "Dynamic", Color.Orange, true);
            AddSectionLines(model, bounds, section.LeftRail, "Rails", ApplicationSettings.Tunnel.RailColor, false);
            AddSectionLines(model, bounds, section.RightRail, "Rails", ApplicationSettings.Tunnel.RailColor, false);
            // The best fit: the fitted circle, or the design shape moved onto the points.
            if (section.BestFitCircle.Count > 0)
                AddSectionLines(model, bounds, section.BestFitCircle, "Best Fit", Color.Magenta, true);
            else if (section.FittedDesignPoints.Count > 0 && (section.BestFitCenter.X != 0.0 || section.BestFitCenter.Y != 0.0))
                AddSectionLines(model, bounds, section.FittedDesignPoints, "Best Fit", Color.Magenta, true);
            if (!bounds.IsValid) bounds.Update(0.0, 0.0, 0.0);
            model.Bounds = bounds;
            model.ModelOffset = bounds.Center;
            model.UpdateBounds = false;
            return model;
        }

        /// <summary>
        /// Loads the drawn model's points with their colours (the scene draws them at the section
        /// point size) and, when shown, marks the section's closest point (the cloud point nearest
        /// the cursor when the section was taken) in its original colour or the closest point colour.
        /// </summary>
        private void RenderSectionPoints(DTM model, BELMETO.Models.CrossSection section)
        {
            Point3D offset = model.ModelOffset;
            Program.MainForm.DeleteSharedRenderItem(model.AllPointsRenderItem);
            model.AllPointsRenderItem = new BELMETO.Models.Rendering.SharedRenderItem();
            Program.MainForm.CreateSharedRenderItem(model.AllPointsRenderItem, new List<int> { model.Points.Count },
                model.Points.SelectMany(p => new[] { (float)(p.X - offset.X), (float)(p.Y - offset.Y), (float)p.Z }).ToArray(),
                model.Points.SelectMany(p => new[] { p.R / 255f, p.G / 255f, p.B / 255f }).ToArray());
            sectionScene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.SectionMarkerPoint);
            CloudPoint closest = section.ClosestPoint;
            if (closest == null || !ApplicationSettings.Section.ShowClosest) return;
            BELMETO.Maths.Trig.DistanceAndOffsetFromLine(section.SectionCenter.X, section.SectionCenter.Y, section.Bearing, closest.X, closest.Y, out double along, out double _);
            Color colour = ApplicationSettings.Section.UseClosestPointColor ? Color.FromArgb(closest.R, closest.G, closest.B) : ApplicationSettings.Section.ClosestPointColor;
            sectionScene.LoadRenderItem(BELMETO.Models.Rendering.RenderItemType.SectionMarkerPoint, 1,
                new[] { (float)(along - offset.X), (float)(closest.Z - offset.Y), 0f }, new[] { colour.R / 255f, colour.G / 255f, colour.B / 255f });
        }

        private static void AddSectionLines(DTM model, Bounds bounds, List<Point2D> points, string layer, Color colour, bool closed)
        {
            int count = closed ? points.Count : points.Count - 1;
            for (int i = 0; i < count && points.Count > 1; i++)
            {
                Point2D a = points[i];
                Point2D b = points[(i + 1) % points.Count];
                model.AddStandardLine(new BELMETO.Maths.StandardLine { StartPoint = new DTMPoint(a.X, a.Y, 0.0), EndPoint = new DTMPoint(b.X, b.Y, 0.0), Colour = colour, Layer = layer });
                bounds.Update(a.X, a.Y, 0.0);
            }
        }

        /// <summary>The sections the jobs work on: the taken chainages, or else the live section.</summary>
        private List<BELMETO.Models.CrossSection> SectionsToUse()
        {
            if (CrossSectionList.Count > 0) return CrossSectionList;
            List<BELMETO.Models.CrossSection> list = new List<BELMETO.Models.CrossSection>();
            if (LiveSection != null && LiveSection.OriginalPoints.Count > 0) list.Add(LiveSection);
            return list;
        }

        private static string ChainageText(BELMETO.Models.CrossSection section)
        {
            return section.Chainage == 1e20 ? "N/A" : ApplicationSettings.Window.GetDecimalString(section.Chainage);
        }

        /// <summary>A result of the section by the view's key (see CalculateSectionResults), or "" when it has none.</summary>
        private static string ResultOf(BELMETO.Models.CrossSection section, (string, string) column)
        {
            return section.Results.TryGetValue(column, out string value) ? value : "";
        }

        /// <summary>
        /// The section's results keyed by the view's columns (localized text, English name), the
        /// keys the report's result choices are stored under.
        /// </summary>
        private Dictionary<string, (string, string)> ResultColumns()
        {
            return new Dictionary<string, (string, string)>
            {
                { BELMETO.Models.CrossSection.ResultMinClearance.Item2, MinClearance },
                { BELMETO.Models.CrossSection.ResultMaxClearance.Item2, MaxClearance },
                { BELMETO.Models.CrossSection.ResultOverbreak.Item2, Overbreak },
                { BELMETO.Models.CrossSection.ResultUnderbreak.Item2, Underbreak },
                { BELMETO.Models.CrossSection.ResultAlignmentE.Item2, AlignmentE },
                { BELMETO.Models.CrossSection.ResultAlignmentN.Item2, AlignmentN },
                { BELMETO.Models.CrossSection.ResultAlignmentL.Item2, AlignmentL },
                { BELMETO.Models.CrossSection.ResultTunnelCentreE.Item2, TunnelCentreE },
                { BELMETO.Models.CrossSection.ResultTunnelCentreN.Item2, TunnelCentreN },
                { BELMETO.Models.CrossSection.ResultTunnelCentreL.Item2, TunnelCentreL },
                { BELMETO.Models.CrossSection.ResultCant.Item2, Cant },
                { BELMETO.Models.CrossSection.ResultBestFitDX.Item2, BestFitDX },
                { BELMETO.Models.CrossSection.ResultBestFitDY.Item2, BestFitDY },
                { BELMETO.Models.CrossSection.ResultBestFitE.Item2, BestFitE },
                { BELMETO.Models.CrossSection.ResultBestFitN.Item2, BestFitN },
                { BELMETO.Models.CrossSection.ResultBestFitL.Item2, BestFitL },
                { BELMETO.Models.CrossSection.ResultMinClearanceAfterShift.Item2, MinClearanceAfterShift },
                { BELMETO.Models.CrossSection.ResultMaxClearanceAfterShift.Item2, MaxClearanceAfterShift },
                { BELMETO.Models.CrossSection.ResultCircleFitCentreX.Item2, CircleFitCentreX },
                { BELMETO.Models.CrossSection.ResultCircleFitCentreY.Item2, CircleFitCentreY },
                { BELMETO.Models.CrossSection.ResultRadius.Item2, Radius },
                { BELMETO.Models.CrossSection.ResultCircleFitE.Item2, CircleFitE },
                { BELMETO.Models.CrossSection.ResultCircleFitN.Item2, CircleFitN },
                { BELMETO.Models.CrossSection.ResultCircleFitL.Item2, CircleFitL },
                { BELMETO.Models.CrossSection.ResultCircleFitAxisOffsetX.Item2, CircleFitAxisOffsetX },
                { BELMETO.Models.CrossSection.ResultCircleFitAxisOffsetY.Item2, CircleFitAxisOffsetY },
            };
        }

        /// <summary>
        /// Prints a table under a title, A4 portrait, as many pages as the rows need: to the
        /// printer chosen in Print Setup, or else to a PDF file the user names. Nothing to print
        /// gives the "nothing to export" warning.
        /// </summary>
        private void PrintTable(string title, string[] headers, List<string[]> rows)
        {
            if (rows.Count == 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            XSize size = PdfSharp.PageSizeConverter.ToSize(PdfSharp.PageSize.A4);
            XFont titleFont = new XFont(new Font("Arial", 12f, FontStyle.Bold));
            XFont font = new XFont(new Font("Arial", 8f));
            const double margin = 40.0, line = 12.0;
            int perPage = (int)((size.Height - 2 * margin - 3 * line) / line);
            int pages = (rows.Count + perPage - 1) / perPage;
            Action<XGraphics, int> drawPage = (gfx, page) =>
            {
                XStringFormat format = new XStringFormat();
                XSolidBrush brush = new XSolidBrush(XColor.FromArgb(0, 0, 0));
                XPen pen = new XPen(XColors.Black, 0.5);
                double column = (size.Width - 2 * margin) / headers.Length;
                gfx.DrawString(title + "   (" + (page + 1) + "/" + pages + ")", titleFont, brush, new PointF((float)margin, (float)(margin + line)), format);
                double y = margin + 3 * line;
                for (int c = 0; c < headers.Length; c++)
                    gfx.DrawString(headers[c], font, brush, new PointF((float)(margin + c * column), (float)y), format);
                gfx.DrawLine(pen, new PointF((float)margin, (float)(y + 3)), new PointF((float)(size.Width - margin), (float)(y + 3)));
                foreach (string[] row in rows.Skip(page * perPage).Take(perPage))
                {
                    y += line;
                    for (int c = 0; c < row.Length && c < headers.Length; c++)
                        gfx.DrawString(row[c], font, brush, new PointF((float)(margin + c * column), (float)y), format);
                }
            };

            if (printerSettings != null)
            {
                int next = 0;
                PrintDocument printDocument = new PrintDocument { PrinterSettings = printerSettings };
                printDocument.PrintPage += (s, e) =>
                {
                    // As in the section report: points drawn through XGraphics land as hundredths of an inch.
                    XGraphics graph = XGraphics.FromGraphics(e.Graphics, new XSize(e.PageBounds.Width / 100.0 * 72.0, e.PageBounds.Height / 100.0 * 72.0));
                    e.Graphics.ScaleTransform(1.3888888f, 1.3888888f);
                    drawPage(graph, next++);
                    e.HasMorePages = next < pages;
                };
                printDocument.Print();
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = title;
                dialog.Filter = "PDF (*.pdf;) | *.pdf;";
                if (Program.ProjectController.CurrentProject != null) dialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
                if (dialog.ShowDialog() != DialogResult.OK) return;
                PdfDocument document = new PdfDocument(dialog.FileName);
                for (int page = 0; page < pages; page++)
                {
                    PdfPage pdfPage = document.AddPage();
                    pdfPage.Size = PdfSharp.PageSize.A4;
                    drawPage(XGraphics.FromPdfPage(pdfPage), page);
                }
                document.Close();
                BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
