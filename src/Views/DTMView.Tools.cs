using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Modes;
using BELRORO.Services;

namespace BELRORO.Views
{
    /// <summary>
    /// What a DTM view does for the menus and modes: import and export of the foreground model,
    /// picking and highlighting points and lines, offsetting lines, the live section and the
    /// workspace file.
    /// </summary>
    public partial class DTMView
    {
        #region Scenes

        public DTMScene GetCurrentScene()
        {
            return dtmScene;
        }

        /// <summary>
        /// The scene of the live section view under the model, created on first use with the
        /// section model as its foreground.
        /// </summary>
        public SectionScene GetCurrentSectionScene()
        {
            EnsureLiveSectionView();
            return liveSectionView?.GetCurrentSectionScene();
        }

        private void EnsureLiveSectionView()
        {
            if (liveSectionView != null && !liveSectionView.IsDisposed) return;
            liveSectionView = Program.MainForm.CreateNewLiveSectionView(this);
            liveSectionView.Dock = DockStyle.Fill;
            SectionView = liveSectionView;
            sectionHost.Controls.Clear();
            sectionHost.Controls.Add(liveSectionView);
            // Loading the section model titles the window after it; the window keeps this view's
            // model as its title.
            if (ForegroundModel != null && ViewContainer != null && ViewContainer.CurrentView == this)
            {
                ViewContainer.SetupTitle(ForegroundModel.FilePath);
            }
        }

        #endregion

        #region Import

        /// <summary>
        /// Asks for files to import, starting in the last import folder of the project (the same
        /// place File Open remembers). Null when the user cancels.
        /// </summary>
        private string[] ChooseImportFiles(string title, string filter, bool multiselect)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.Filter = filter;
                dialog.Multiselect = multiselect;
                string key = Program.ProjectController.CurrentProject.Name + " - Import Path";
                string initialDir = Program.RegistryController.GetRegistrySetting("BELMETO", "BELMETO", key);
                string projectDir = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
                if (!string.IsNullOrEmpty(initialDir) && Directory.Exists(initialDir))
                {
                    dialog.InitialDirectory = initialDir;
                }
                else if (Directory.Exists(projectDir))
                {
                    dialog.InitialDirectory = projectDir;
                }
                if (dialog.ShowDialog() != DialogResult.OK || dialog.FileNames.Length == 0)
                {
                    return null;
                }
                Program.RegistryController.AddRegistrySetting("BELMETO", "BELMETO", key, Path.GetDirectoryName(dialog.FileNames[0]));
                return dialog.FileNames;
            }
        }

        /// <summary>
        /// Opens the chosen file through the file controller, which reads it by its extension and
        /// places it: into this view when it holds an untouched new model, otherwise as the user
        /// chooses (append or a new view).
        /// </summary>
        private void ImportFile(string title, string filter)
        {
            string[] files = ChooseImportFiles(title, filter, false);
            if (files == null) return;
            Program.FileController.FileOpen(files[0]);
        }

        public void ImportLandXML()
        {
            ImportFile("Import Land XML", "Land XML File (*.xml;) | *.xml");
        }

        public void ImportDXF()
        {
            ImportFile("Import DXF", "Drawing Exchange File (*.dxf;) | *.dxf");
        }

        public void ImportSHP()
        {
            ImportFile("Import Shape File", "ESRI Shape File (*.shp;) | *.shp");
        }

        public void ImportGPF()
        {
            ImportFile("Import GPF", "Ground Plot File (*.gpf;) | *.gpf");
        }

        /// <summary>
        /// Several GENIO files can be chosen; they are read together into one set of models.
        /// </summary>
        public void ImportGENIO()
        {
            string[] files = ChooseImportFiles("Import MX GENIO", "MX GENIO File (*.txt; *.crd;) | *.txt; *.crd", true);
            if (files == null) return;
            Program.FileController.FileOpen(files[0], files.ToList());
        }

        /// <summary>
        /// ESRI ASCII grids; several can be chosen, and the file controller offers to keep only
        /// the points inside the current model.
        /// </summary>
        public void ImportASC()
        {
            string[] files = ChooseImportFiles("Import ASCII Grid", "ESRI ASCII Grid (*.asc;) | *.asc", true);
            if (files == null) return;
            Program.FileController.FileOpen(files[0], files.ToList());
        }

        /// <summary>
        /// Delimited text points: the ASCII import dialog gives each file's column layout
        /// (x, y, z; other letters are skipped), the points are read into one model and that
        /// model is placed by the file controller like any opened file.
        /// </summary>
        public void ImportASCII()
        {
            string[] files = ChooseImportFiles("Import ASCII", "ASCII Points (*.txt; *.csv; *.xyz; *.pts;) | *.txt; *.csv; *.xyz; *.pts|All Files (*.*)|*.*", true);
            if (files == null) return;

            List<AsciiFormat> formats;
            using (var dialog = new AsciiImportDialog(files.ToList()))
            {
                if (dialog.ShowDialog() != DialogResult.OK || dialog.Result == AsciiImport.CANCEL)
                {
                    return;
                }
                formats = dialog.Formats;
            }

            var model = new DTM { Name = files.Length == 1 ? Path.GetFileName(files[0]) : "ASCII Import" };
            for (int i = 0; i < files.Length; i++)
            {
                AsciiFormat format = formats != null && i < formats.Count ? formats[i] : new AsciiFormat();
                foreach (DTMPoint point in ReadAsciiPoints(files[i], format))
                {
                    model.Points.Add(point);
                }
            }
            if (model.Points.Count == 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            Program.FileController.FileOpen(null, null, null, model);
        }

        /// <summary>
        /// Reads the points of a delimited text file. The format's letters name the columns in
        /// order: x easting, y northing, z level (r, g, b colour; anything else skipped); an empty
        /// format reads the first three numeric columns as x, y, z. Lines without a numeric
        /// easting and northing are skipped.
        /// </summary>
        internal static List<DTMPoint> ReadAsciiPoints(string path, AsciiFormat format)
        {
            var points = new List<DTMPoint>();
            string layout = string.IsNullOrEmpty(format?.Format) ? "xyz" : format.Format;
            string delimiter = string.IsNullOrEmpty(format?.Delimiter) ? "," : format.Delimiter;
            int skip = format?.SkipLines ?? 0;
            var separators = delimiter.Trim().Length == 0 ? new[] { ' ', '\t' } : null;

            int lineNumber = 0;
            foreach (string line in File.ReadLines(path))
            {
                if (lineNumber++ < skip || string.IsNullOrWhiteSpace(line)) continue;
                string[] fields = separators != null
                    ? line.Split(separators, StringSplitOptions.RemoveEmptyEntries)
                    : line.Split(new[] { delimiter }, StringSplitOptions.None);

                double x = double.NaN, y = double.NaN, z = 0;
                int r = -1, g = -1, b = -1;
                for (int c = 0; c < fields.Length && c < layout.Length; c++)
                {
                    if (!double.TryParse(fields[c].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    {
                        continue;
                    }
                    switch (layout[c])
                    {
                        case 'x': x = value; break;
                        case 'y': y = value; break;
                        case 'z': z = value; break;
                        case 'r': r = (int)value; break;
                        case 'g': g = (int)value; break;
                        case 'b': b = (int)value; break;
                    }
                }
                if (double.IsNaN(x) || double.IsNaN(y)) continue;
                var point = new DTMPoint(x, y, z) { PointID = (points.Count + 1).ToString(CultureInfo.InvariantCulture) };
                if (r >= 0 && g >= 0 && b >= 0)
                {
                    point.R = r;
                    point.G = g;
                    point.B = b;
                }
                points.Add(point);
            }
            return points;
        }

        #endregion

        #region Export

        private List<Alignment> CurrentAlignments()
        {
            return Program.FileController.CurrentAlignment == null ? null : new List<Alignment> { Program.FileController.CurrentAlignment };
        }

        public void ExportDXF()
        {
            ForegroundModel?.ExportToDXF();
        }

        public void ExportMX()
        {
            ForegroundModel?.ExportMX(CurrentAlignments());
        }

        public void ExportLandXML()
        {
            ForegroundModel?.ExportLandXML(Program.ProjectController.CurrentProject.Name, CurrentAlignments());
        }

        public void ExportGPF()
        {
            if (ForegroundModel != null && ForegroundModel.ExportToGPF()) AfterExport();
        }

        /// <summary>
        /// Writes the editing table (every point: ID, X, Y, Z, layers, chainage, offset) as CSV.
        /// </summary>
        public void ExportCSV()
        {
            if (ForegroundModel == null) return;
            LoadEditingTable(true);
            if (ForegroundModel.ExportToCSV(editingTable)) AfterExport();
        }

        public void ExportTSV()
        {
            if (ForegroundModel == null) return;
            LoadEditingTable(true);
            if (ForegroundModel.ExportToTSV(editingTable)) AfterExport();
        }

        /// <summary>
        /// An export names the model after the written file, so the titles follow it.
        /// </summary>
        private void AfterExport()
        {
            if (Parent is TabPage page) page.Text = ForegroundModel.Name;
            ViewContainer?.SetupTitle(ForegroundModel.FilePath);
        }

        /// <summary>
        /// Edits the foreground model's features; on OK the model takes the edited features and
        /// is drawn again with them.
        /// </summary>
        public void OpenFeaturesManager()
        {
            DTM model = ForegroundModel;
            if (model == null) return;
            using (var manager = new FeaturesManager(model))
            {
                if (manager.ShowDialog() != DialogResult.OK) return;
                var features = new List<Feature>();
                features.AddRange(manager.LineFeaturesList);
                features.AddRange(manager.PointFeaturesList);
                model.FeaturesDictionary = DTMHelpers.FormatFeatures(features);
            }
            model.InterpretFeatures();
            model.GeneratePointLayerStrings();
            model.SaveRequired = true;
            model.RenderModel();
            UpdateView();
        }

        #endregion

        #region Points

        /// <summary>
        /// The model position under the mouse: in plan the plan position, in 3D where the ray
        /// meets the foreground model (or the model point nearest the ray when it misses).
        /// </summary>
        public Point3D GetModelPointIn3D(MouseEventArgs e)
        {
            if (dtmScene.Is2D)
            {
                return dtmScene.GetPointFromScreenPoint(e.X, e.Y);
            }
            Ray ray = dtmScene.GetRayFromScreenPoint(e.X, e.Y);
            if (ForegroundModel != null && ForegroundModel.Triangles.Count > 0)
            {
                Point3D hit = ForegroundModel.GetModelIntersection(ray, out BELMETO.Models.Triangle triangle);
                if (hit != null) return hit;
            }
            return ForegroundModel?.GetClosestPoint(ray) ?? dtmScene.GetPointFromScreenPoint(e.X, e.Y);
        }

        /// <summary>
        /// The visible point of the foreground model nearest in plan to (X, Y).
        /// </summary>
        public DTMPoint FindNearestPointInModel(double X, double Y)
        {
            return ForegroundModel?.GetClosestPoint(new Point2D(X, Y));
        }

        /// <summary>
        /// Highlights the point (null clears the highlight) and, when asked, makes its row the
        /// active row of the editing table.
        /// </summary>
        public void HighlightPoint(DTMPoint point, bool highlightRowInGrid = true)
        {
            if (point == null)
            {
                dtmScene.HighlightedPointsList = new HashSet<DTMPoint>();
                dtmScene.RedrawHighlightedPoints(false);
                return;
            }
            dtmScene.HighlightedPointsList = new HashSet<DTMPoint> { point };
            dtmScene.RedrawHighlightedPoints(false);
            if (highlightRowInGrid)
            {
                SelectRowOfPoint(point);
            }
        }

        public void HighlightPoint(int index, bool highlightRowInGrid = false)
        {
            if (ForegroundModel == null || index < 0 || index >= ForegroundModel.Points.Count) return;
            HighlightPoint(ForegroundModel.Points[index], highlightRowInGrid);
        }

        /// <summary>
        /// Pick point: highlights the model point nearest the click and shows it in the status
        /// bar; a right click also shows its details.
        /// </summary>
        public void SelectClosestPoint(MouseEventArgs e)
        {
            if (ForegroundModel == null) return;
            DTMPoint point = dtmScene.Is2D
                ? ForegroundModel.GetClosestPoint(dtmScene.GetPointFromScreenPoint(e.X, e.Y))
                : ForegroundModel.GetClosestPoint(dtmScene.GetRayFromScreenPoint(e.X, e.Y));
            if (point == null) return;
            HighlightPoint(point, true);
            ViewContainer?.UpdateCoords(point.X, point.Y, point.Z);
            if (e.Button == MouseButtons.Right)
            {
                BELMETOMessageBox.Show(
                    Program.Language["DM_0013"] + ": " + (point.PointID ?? "") + "\n" +
                    "X: " + ApplicationSettings.Window.GetDecimalString(point.X) + "\n" +
                    "Y: " + ApplicationSettings.Window.GetDecimalString(point.Y) + "\n" +
                    "Z: " + ApplicationSettings.Window.GetDecimalString(point.Z) + "\n" +
                    "Layers: " + point.Layers,
                    Program.Language["TT_0001"]);
            }
        }

        /// <summary>
        /// Moves every selected point by a shift the user enters as "dX, dY, dZ".
        /// </summary>
        public void ShiftSelectedPoints()
        {
            if (ForegroundModel == null || dtmScene.SelectedPointsList == null || dtmScene.SelectedPointsList.Count == 0) return;
            string answer = Prompt.ShowDialog("Shift (dX, dY, dZ):", "Shift Selected Points", "0, 0, 0");
            if (!TryParseValues(answer, 3, out double[] shift)) return;
            foreach (DTMPoint point in dtmScene.SelectedPointsList)
            {
                point.X += shift[0];
                point.Y += shift[1];
                point.Z += shift[2];
            }
            ModelChanged();
            dtmScene.RedrawSelectedPoints();
        }

        private static bool TryParseValues(string text, int count, out double[] values)
        {
            values = new double[count];
            if (string.IsNullOrWhiteSpace(text)) return false;
            string[] parts = text.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < count) return false;
            for (int i = 0; i < count; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// After an edit of the foreground model's points or lines: bounds and drawing follow,
        /// and the model needs saving.
        /// </summary>
        private void ModelChanged()
        {
            DTM model = ForegroundModel;
            model.Bounds = new Bounds();
            foreach (DTMPoint p in model.Points) model.Bounds.Update(p);
            model.SaveRequired = true;
            model.RenderModel();
            LoadEditingTable();
            LoadModelInfo();
            LoadStringList();
            dtmScene.Invalidate();
        }

        #endregion

        #region Lines

        /// <summary>
        /// A line of the foreground model found near the mouse: one of a polyline, a standard
        /// line or a feature string, its nodes in order, and the plan distance to it.
        /// </summary>
        private sealed class LineHit
        {
            public PolyLine PolyLine;
            public StandardLine StandardLine;
            public LineFeatureItem FeatureItem;
            public List<DTMPoint> Nodes;
            public double Distance = double.MaxValue;
            public DTMPoint NearestNode;
        }

        /// <summary>
        /// Plan distance from (x, y) to the segment a-b.
        /// </summary>
        internal static double DistanceToSegment(double x, double y, Point3D a, Point3D b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double length2 = dx * dx + dy * dy;
            double t = length2 <= 0 ? 0 : ((x - a.X) * dx + (y - a.Y) * dy) / length2;
            t = Math.Max(0, Math.Min(1, t));
            double px = a.X + t * dx - x, py = a.Y + t * dy - y;
            return Math.Sqrt(px * px + py * py);
        }

        private static void Measure(LineHit hit, Point2D at)
        {
            if (hit.Nodes == null || hit.Nodes.Count == 0) return;
            if (hit.Nodes.Count == 1)
            {
                hit.Distance = Vector.FnDistance(at.X, at.Y, hit.Nodes[0].X, hit.Nodes[0].Y);
            }
            for (int i = 0; i + 1 < hit.Nodes.Count; i++)
            {
                hit.Distance = Math.Min(hit.Distance, DistanceToSegment(at.X, at.Y, hit.Nodes[i], hit.Nodes[i + 1]));
            }
            hit.NearestNode = hit.Nodes.OrderBy(n => Vector.FnDistance(at.X, at.Y, n.X, n.Y)).First();
        }

        private IEnumerable<LineHit> PolyLineHits()
        {
            if (ForegroundModel == null) yield break;
            foreach (PolyLine line in ForegroundModel.GetPolyLines())
            {
                yield return new LineHit { PolyLine = line, Nodes = line.Nodes };
            }
        }

        private IEnumerable<LineHit> StandardLineHits()
        {
            if (ForegroundModel == null) yield break;
            foreach (StandardLine line in ForegroundModel.GetStandardLines())
            {
                if (line.StartPoint == null || line.EndPoint == null) continue;
                yield return new LineHit { StandardLine = line, Nodes = new List<DTMPoint> { line.StartPoint, line.EndPoint } };
            }
        }

        private IEnumerable<LineHit> FeatureItemHits()
        {
            if (ForegroundModel == null) yield break;
            foreach (LineFeatureCollection collection in ForegroundModel.LineFeatures.Values)
            {
                foreach (List<LineFeatureItem> items in collection.FeatureItems.Values)
                {
                    foreach (LineFeatureItem item in items)
                    {
                        var nodes = new List<DTMPoint>(item.Points);
                        if (item.Closed && nodes.Count > 2) nodes.Add(nodes[0]);
                        yield return new LineHit { FeatureItem = item, Nodes = nodes };
                    }
                }
            }
        }

        /// <summary>
        /// The nearest of the given lines to the mouse, within the pick distance (1% of the
        /// shown width, at least 0.5 units, in plan); null when none is that close.
        /// </summary>
        private LineHit ClosestLine(MouseEventArgs e, IEnumerable<LineHit> candidates)
        {
            Point3D at = GetModelPointIn3D(e);
            if (at == null) return null;
            LineHit best = null;
            foreach (LineHit hit in candidates)
            {
                Measure(hit, at);
                if (best == null || hit.Distance < best.Distance) best = hit;
            }
            if (best == null) return null;
            double tolerance = Math.Max(0.5, Math.Abs(dtmScene.ProjectedCurrentZoom) * 0.01);
            return best.Distance <= tolerance ? best : null;
        }

        /// <summary>
        /// Puts the line's nodes into the highlighted points, each carrying the bearing of its
        /// segment, so the scene can draw the direction arrows.
        /// </summary>
        private void HighlightNodes(LineHit hit, bool showDirectionArrow)
        {
            var list = new HashSet<DTMPoint>();
            if (hit != null)
            {
                for (int i = 0; i < hit.Nodes.Count; i++)
                {
                    DTMPoint node = hit.Nodes[i];
                    DTMPoint next = i + 1 < hit.Nodes.Count ? hit.Nodes[i + 1] : null;
                    DTMPoint previous = i > 0 ? hit.Nodes[i - 1] : null;
                    if (next != null) node.HighlightBearing = Trig.RPC(node.X, node.Y, next.X, next.Y);
                    else if (previous != null) node.HighlightBearing = Trig.RPC(previous.X, previous.Y, node.X, node.Y);
                    list.Add(node);
                }
            }
            dtmScene.HighlightedPointsList = list;
            dtmScene.RedrawHighlightedPoints(showDirectionArrow);
        }

        public bool HighlightClosestPolyLines(MouseEventArgs e, bool showDirectionArrow = false)
        {
            LineHit hit = ClosestLine(e, PolyLineHits());
            dtmScene.HighlightedPolyLines = hit == null ? null : new List<PolyLine> { hit.PolyLine };
            dtmScene.RedrawHighlightedPolyLines();
            if (showDirectionArrow) HighlightNodes(hit, true);
            return hit != null;
        }

        public bool HighlightClosestStandardLines(MouseEventArgs e, bool showDirectionArrow = false)
        {
            LineHit hit = ClosestLine(e, StandardLineHits());
            dtmScene.HighlightedStandardLines = hit == null ? null : new List<StandardLine> { hit.StandardLine };
            dtmScene.RedrawHighlightedStandardLines();
            if (showDirectionArrow) HighlightNodes(hit, true);
            return hit != null;
        }

        public bool HighlightClosestLineFeatureItems(MouseEventArgs e, bool showDirectionArrow = false)
        {
            LineHit hit = ClosestLine(e, FeatureItemHits());
            dtmScene.HighlightedLineFeatureItems = hit == null ? null : new List<LineFeatureItem> { hit.FeatureItem };
            dtmScene.RedrawHighlightedLineFeatureItems();
            if (showDirectionArrow) HighlightNodes(hit, true);
            return hit != null;
        }

        /// <summary>
        /// Highlights the one line of any kind nearest the mouse; the other kinds are cleared.
        /// </summary>
        public void HighlightClosestLines(MouseEventArgs e, bool showDirectionArrow = false)
        {
            LineHit hit = ClosestLine(e, PolyLineHits().Concat(StandardLineHits()).Concat(FeatureItemHits()));
            dtmScene.HighlightedPolyLines = hit?.PolyLine == null ? null : new List<PolyLine> { hit.PolyLine };
            dtmScene.HighlightedStandardLines = hit?.StandardLine == null ? null : new List<StandardLine> { hit.StandardLine };
            dtmScene.HighlightedLineFeatureItems = hit?.FeatureItem == null ? null : new List<LineFeatureItem> { hit.FeatureItem };
            dtmScene.RedrawHighlightedPolyLines();
            dtmScene.RedrawHighlightedStandardLines();
            dtmScene.RedrawHighlightedLineFeatureItems();
            if (showDirectionArrow) HighlightNodes(hit, true);
        }

        /// <summary>
        /// Selects the line of any kind nearest the mouse (a miss clears the selection).
        /// </summary>
        public void SelectClosestLine(MouseEventArgs e, bool showDirectionArrow = false)
        {
            LineHit hit = ClosestLine(e, PolyLineHits().Concat(StandardLineHits()).Concat(FeatureItemHits()));
            dtmScene.SelectedPolyLine = hit?.PolyLine;
            dtmScene.SelectedStandardLine = hit?.StandardLine;
            dtmScene.SelectedLineFeatureItem = hit?.FeatureItem;
            dtmScene.RedrawSelectedPolyLine();
            dtmScene.RedrawSelectedStandardLine();
            dtmScene.RedrawSelectedLineFeatureItem();
            HighlightNodes(hit, showDirectionArrow);
        }

        /// <summary>
        /// Highlights the nodes of the line nearest the mouse, in line order, for the tools that
        /// act on one side of a line. lastClosestPoint is the nearest node last time; nothing is
        /// redrawn while it stays the same.
        /// </summary>
        public void SelectClosestLineOld(MouseEventArgs e, ref DTMPoint lastClosestPoint)
        {
            LineHit hit = ClosestLine(e, PolyLineHits().Concat(StandardLineHits()).Concat(FeatureItemHits()));
            DTMPoint nearest = hit?.NearestNode;
            if (nearest == lastClosestPoint && (hit == null) == (dtmScene.HighlightedPointsList == null || dtmScene.HighlightedPointsList.Count == 0))
            {
                return;
            }
            lastClosestPoint = nearest;
            HighlightNodes(hit, true);
        }

        /// <summary>
        /// Adds a copy of the selected line, offset in plan by a distance the user enters
        /// (positive to the right of the line's direction) and optionally raised.
        /// </summary>
        public void OffsetSelectedLine()
        {
            List<DTMPoint> nodes = null;
            string layer = "Default";
            if (dtmScene.SelectedPolyLine != null)
            {
                nodes = dtmScene.SelectedPolyLine.Nodes;
                layer = dtmScene.SelectedPolyLine.Layer;
            }
            else if (dtmScene.SelectedStandardLine != null)
            {
                nodes = new List<DTMPoint> { dtmScene.SelectedStandardLine.StartPoint, dtmScene.SelectedStandardLine.EndPoint };
                layer = dtmScene.SelectedStandardLine.Layer;
            }
            else if (dtmScene.SelectedLineFeatureItem != null)
            {
                nodes = dtmScene.SelectedLineFeatureItem.Points;
                layer = dtmScene.SelectedLineFeatureItem.Layer;
            }
            if (ForegroundModel == null || nodes == null || nodes.Count < 2) return;

            string answer = Prompt.ShowDialog("Offset (horizontal, vertical):", "Offset Line", "1.0, 0.0");
            if (!TryParseValues(answer, 1, out double[] values)) return;
            double vertical = 0;
            if (TryParseValues(answer, 2, out double[] both)) vertical = both[1];

            List<Point3D> offsetNodes = OffsetPolyline(nodes, values[0], vertical);
            var line = new PolyLine { Layer = layer };
            foreach (Point3D p in offsetNodes)
            {
                DTMPoint point = ForegroundModel.MatchPointFromPointsDictionary(p.X, p.Y, p.Z, true, layer);
                line.Nodes.Add(point);
            }
            ForegroundModel.AddPolyline(line);
            ModelChanged();
            dtmScene.DeselectAllLines();
        }

        /// <summary>
        /// The line moved sideways by offset in plan (positive to the right of its direction)
        /// and up by rise. Inner nodes move along the bisector of their two segments so the
        /// offset segments stay parallel to the originals.
        /// </summary>
        internal static List<Point3D> OffsetPolyline(IList<DTMPoint> nodes, double offset, double rise)
        {
            var result = new List<Point3D>();
            int n = nodes.Count;
            for (int i = 0; i < n; i++)
            {
                double nx = 0, ny = 0;
                int segments = 0;
                double ax = 0, ay = 0, bx = 0, by = 0;
                if (i > 0 && SegmentNormal(nodes[i - 1], nodes[i], out ax, out ay)) { nx += ax; ny += ay; segments++; }
                if (i + 1 < n && SegmentNormal(nodes[i], nodes[i + 1], out bx, out by)) { nx += bx; ny += by; segments++; }
                double scale = 0;
                if (segments > 0)
                {
                    double length = Math.Sqrt(nx * nx + ny * ny);
                    if (length > 1e-12)
                    {
                        nx /= length;
                        ny /= length;
                        // The node moves further at a bend so that both segments keep the offset.
                        double cos = segments == 2 ? nx * ax + ny * ay : 1;
                        scale = Math.Abs(cos) > 1e-6 ? offset / cos : offset;
                    }
                }
                result.Add(new Point3D(nodes[i].X + nx * scale, nodes[i].Y + ny * scale, nodes[i].Z + rise));
            }
            return result;
        }

        /// <summary>
        /// Unit normal pointing to the right of the direction a-b in plan.
        /// </summary>
        private static bool SegmentNormal(Point3D a, Point3D b, out double nx, out double ny)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length < 1e-12)
            {
                nx = ny = 0;
                return false;
            }
            nx = dy / length;
            ny = -dx / length;
            return true;
        }

        #endregion

        #region ICrossSection

        /// <summary>
        /// Takes the live section along the scene's drawn line (its first and last points) and
        /// shows it under the model.
        /// </summary>
        public void GetCrossSection(BELMETOScene s, MouseEventArgs e)
        {
            Line line = s?.TempLine;
            if (ForegroundModel == null || line?.Points == null || line.Points.Count < 2) return;
            SectionScene sectionScene = GetCurrentSectionScene();
            sectionScene.GenerateCrossSection(ForegroundModel, line.Points[0], line.Points[line.Points.Count - 1]);
            ShowSectionPanel(true);
        }

        /// <summary>
        /// Puts the live section view back under the model (after it was shown elsewhere).
        /// </summary>
        public void ReturnCrossSection()
        {
            if (liveSectionView == null || liveSectionView.IsDisposed) return;
            if (liveSectionView.Parent != sectionHost)
            {
                liveSectionView.Parent?.Controls.Remove(liveSectionView);
                sectionHost.Controls.Clear();
                sectionHost.Controls.Add(liveSectionView);
                liveSectionView.Dock = DockStyle.Fill;
            }
            ShowSectionPanel(true);
        }

        public void ResetCrossSection()
        {
            if (liveSectionView == null) return;
            SectionScene sectionScene = liveSectionView.GetCurrentSectionScene();
            sectionScene.ResetZoomToExtents(true, false);
            sectionScene.Invalidate();
        }

        /// <summary>
        /// Drops the drawn section line and hides the section panel, ending the live section.
        /// </summary>
        public void CancelSection()
        {
            if (CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
            {
                CurrentInterfaceMode.CloseMode(false);
                CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.LiveSection);
            }
            dtmScene.TempLine = new Line();
            dtmScene.UnloadRenderItem(RenderItemType.TempLine);
            dtmScene.Invalidate();
            ShowSectionPanel(false);
            // The hidden section scene may hold the focus, which Mono's wheel follows.
            dtmScene.Focus();
        }

        /// <summary>
        /// Takes the section again along the same line, after the model changed.
        /// </summary>
        public void UpdateSection()
        {
            SectionScene sectionScene = liveSectionView?.GetCurrentSectionScene();
            if (sectionScene?.sectionStartPoint == null || sectionScene.sectionEndPoint == null || ForegroundModel == null) return;
            sectionScene.GenerateCrossSection(ForegroundModel, sectionScene.sectionStartPoint, sectionScene.sectionEndPoint);
        }

        public void DrawSectionScale()
        {
            SectionView?.RedrawScale();
        }

        /// <summary>
        /// Shows the section point nearest the click: its distance along the section and level.
        /// </summary>
        public void SectionClick(object sender, MouseEventArgs e)
        {
            SectionScene sectionScene = liveSectionView?.GetCurrentSectionScene();
            if (sectionScene == null || ViewContainer == null) return;
            Point3D at = sectionScene.GetPointFromScreenPoint(e.X, e.Y);
            Point3D nearest = sectionScene.FindClosestModelPoint(at);
            if (nearest == null) return;
            ViewContainer.UpdateCoords("Distance: " + ApplicationSettings.Window.GetDecimalString(nearest.X) +
                ", Level: " + ApplicationSettings.Window.GetDecimalString(nearest.Y));
        }

        public void RedrawSection()
        {
            liveSectionView?.GetCurrentSectionScene()?.RedrawSection();
        }

        /// <summary>
        /// The live section keeps the sections taken at chainages; this offers to clear them.
        /// </summary>
        public void ManageSectionChainages()
        {
            if (liveSectionView == null || liveSectionView.CrossSectionList.Count == 0)
            {
                BELMETOMessageBox.Show("No sections have been taken at chainages.", Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (BELMETOMessageBox.Show("Remove the " + liveSectionView.CrossSectionList.Count + " sections taken at chainages?",
                Program.Language.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            liveSectionView.RemoveAllChainageSections();
            ClearSectionBounds();
            SavedChainages = true;
        }

        /// <summary>
        /// Sections taken at chainages, whose bounds the view keeps.
        /// </summary>
        private readonly List<BELMETO.Models.CrossSection> sectionBounds = new List<BELMETO.Models.CrossSection>();

        public void AddSectionBounds(BELMETO.Models.CrossSection section)
        {
            if (section != null && !sectionBounds.Contains(section)) sectionBounds.Add(section);
            dtmScene.Invalidate();
        }

        public void ClearSectionBounds()
        {
            sectionBounds.Clear();
            dtmScene.Invalidate();
        }

        public void UpdateSectionBoundsColor(BELMETO.Models.CrossSection section)
        {
            dtmScene.Invalidate();
        }

        public void UpdateSectionClippingBox(BELMETO.Models.CrossSection section, BELMETOScene scene, MouseEventArgs e)
        {
            AddSectionBounds(section);
        }

        /// <summary>
        /// The editing table lists the model's points; the live section's own grid is filled by
        /// the section view.
        /// </summary>
        public void LoadGrid()
        {
            LoadEditingTable();
        }

        #endregion

        #region IWorkspace

        /// <summary>
        /// A workspace file lists the open models' files, one path a line, the foreground first.
        /// Loading opens each listed file that exists.
        /// </summary>
        public bool LoadWorkspace(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) return false;
            bool opened = false;
            foreach (string line in File.ReadAllLines(fileName))
            {
                string path = line.Trim();
                if (path.Length == 0 || !File.Exists(path)) continue;
                Program.FileController.FileOpen(path);
                opened = true;
            }
            return opened;
        }

        public bool SaveWorkspace(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return false;
            var paths = new List<string>();
            if (ForegroundModel?.FilePath != null && File.Exists(ForegroundModel.FilePath)) paths.Add(ForegroundModel.FilePath);
            foreach (DTM model in Program.FileController.DTMFiles)
            {
                if (model?.FilePath != null && File.Exists(model.FilePath) && !paths.Contains(model.FilePath)) paths.Add(model.FilePath);
            }
            try
            {
                File.WriteAllLines(fileName, paths);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
