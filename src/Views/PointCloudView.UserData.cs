/*
 * Keeps a point-cloud view's user data (lines, coded points, selection and deselection zones,
 * filtered points) in step with its scenes and files. Mouse moves report plan coordinates and
 * chainage and offset, and draw a marker in the cross-section view. Loading from a backup or a
 * .pcdat file replaces every Geometry collection, renumbers each item by its index, fills in
 * missing zone bounds from B, and then calls RedrawSelection. Long jobs run on shared WorkerPool
 * workers whose handlers are stored in WorkerPool fields, so the completion handler can
 * unsubscribe them before it touches the view under MainForm.CloseLock. Edits set SavedUserData
 * false, and loading or saving sets it true.
 */
using BELMETO.Export;
using BELMETO.Import;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Services;
using BELMETO.Tools;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Modes;
using BELRORO.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Action = BELRORO.Services.Action;

namespace BELRORO.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        /// <summary>
        /// Returns at once while any control mode is active. Otherwise the cursor becomes a world
        /// point, which updates the coordinate readout, the chainage and offset readout against the
        /// current alignment, and the marker in the cross-section view.
        /// </summary>
        public void UpdateMouseCoords(PCScene scene, MouseEventArgs e)
        {
            if (CurrentControlMode != null)
            {
                return;
            }
            // Both the readouts and the cross-section marker use this one projected point.
            Point3D point3D = scene.GetPointFromScreenPoint(e.X, e.Y);
            ViewContainer?.UpdateCoords(point3D.X, point3D.Y, -999);
            if (Program.FileController.CurrentAlignment != null)
            {
                Point2D pt = new Point2D(point3D.X, point3D.Y);
                AlignmentVector5 output = new AlignmentVector5();
                if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(pt, ref output))
                {
                    // A shape string is requested only when at least one shape item exists.
                    // Otherwise an empty string is shown with the chainage and offset.
                    if (Geometry.ShapeControl != null && Geometry.ShapeControl.ShapeItems != null && Geometry.ShapeControl.ShapeItems.Count >= 1)
                    {
                        ViewContainer?.UpdateChOffset(output.chainage, output.offset, Geometry.ShapeControl.GetShapeString(output.chainage, Program.FileController.CurrentAlignment));
                    }
                    else
                    {
                        ViewContainer?.UpdateChOffset(output.chainage, output.offset, "");
                    }
                }
                else
                {
                    // A point that cannot be placed on the horizontal alignment reports 1E+20 for
                    // both chainage and offset, with no shape string.
                    ViewContainer?.UpdateChOffset(1E+20, 1E+20, "");
                }
            }
            // The marker is touched only when neither the section worker nor the render worker is
            // running and the current section has at least one calculation point.
            if (!WorkerPool.SectionWorker.IsBusy && !WorkerPool.RenderWorker.IsBusy && crossSectionDataControl.CurrentSection.CalculationPoints != null && crossSectionDataControl.CurrentSection.CalculationPoints.Count > 0)
            {
                double output2 = 0.0;
                double output3 = 0.0;
                // The cursor is measured against a line through the section centre on the section
                // bearing, and the two results are written by ref. Only output2 is used after
                // this: it is tested against the bounds and becomes the marker's X.
                Trig.DistanceAndOffsetFromLine(crossSectionDataControl.CurrentSection.SectionCenter.X, crossSectionDataControl.CurrentSection.SectionCenter.Y, crossSectionDataControl.CurrentSection.Bearing, point3D.X, point3D.Y, ref output2, ref output3);
                // The Y argument is held at the middle of the bounds' Y range, so output2 is the
                // only input here that follows the cursor.
                if (crossSectionDataControl.ModelBounds.IsInside2D(output2, crossSectionDataControl.ModelBounds.Min.Y + crossSectionDataControl.ModelBounds.Size.Y / 2.0, 0.0))
                {
                    // The marker X is given relative to the centre of the bounds' X range.
                    // Example: X bounds from 10 to 30 give a centre of 20, so output2 = 25 puts
                    // the marker at x = 5.
                    double num = crossSectionDataControl.ModelBounds.Min.X + crossSectionDataControl.ModelBounds.Size.X / 2.0;
                    // The marker runs from -num2 to +num2 in Y, where num2 is half the larger of
                    // the two sizes. Example: a size of 40 in X and 10 in Y gives num2 = 20, so
                    // the line spans y = -20 to 20.
                    double num2 = Math.Max(crossSectionDataControl.ModelBounds.Size.Y / 2.0, crossSectionDataControl.ModelBounds.Size.X / 2.0);
                    _ = crossSectionDataControl.ModelBounds.Min.Y;
                    _ = crossSectionDataControl.ModelBounds.Max.Y;
                    _ = crossSectionDataControl.ModelBounds.Max.Z;
                    // array holds two vertices of x, y, z each, both at the bounds' Max.Z. array2
                    // stays all zeros and is passed with it.
                    float[] array = new float[6];
                    float[] array2 = new float[6];
                    array[0] = (float)(output2 - num);
                    array[1] = (float)(0.0 - num2);
                    array[2] = (float)crossSectionDataControl.ModelBounds.Max.Z;
                    array[3] = (float)(output2 - num);
                    array[4] = (float)num2;
                    array[5] = (float)crossSectionDataControl.ModelBounds.Max.Z;
                    Program.MainForm.LoadBufferToDictionary(crossSectionDataControl, crossSectionDataControl.OneTimeBuffers, "mMarker", array, array2, false);
                }
                else
                {
                    Program.MainForm.UnloadBufferFromDictionary(crossSectionDataControl, crossSectionDataControl.OneTimeBuffers, "mMarker");
                }
                // Runs in both branches, so the view repaints whether the marker was placed or
                // removed.
                crossSectionDataControl.Invalidate();
            }
        }

        /// <summary>
        /// Repaints both the original-data control and the selected-data control, whichever scene
        /// is current.
        /// </summary>
        public void Redraw()
        {
            originalDataControl.Invalidate();
            selectedDataControl.Invalidate();
        }

        /// <summary>
        /// Rebuilds the current scene's temporary line buffer from TempLine.Points. The old render
        /// item is unloaded first, so a missing or empty TempLine leaves nothing of it drawn, and
        /// no repaint is requested in that case.
        /// </summary>
        public void RedrawTempLine()
        {
            PCScene currentScene = GetCurrentScene();
            currentScene.UnloadRenderItem(RenderItemType.TempLine);
            if (currentScene.TempLine != null && currentScene.TempLine.Points.Count > 0)
            {
                int count = currentScene.TempLine.Points.Count;
                int num = count * 3;
                float[] array = new float[num];
                float[] array2 = new float[num];
                float[] array3 = new float[num];
                float num2 = 0f;
                float num3 = 0f;
                float num4 = 0f;
                float r = 0f;
                float g = 0f;
                float b = 0f;
                // Vertices are placed relative to the plan centre of the model bounds and drawn
                // flat at Max.Z. Example: centre (100, 200) and point (105, 190, 7) give the
                // vertex (5, -10, Max.Z).
                Point3D center = currentScene.ModelBounds.Center;
                double x = center.X;
                double y = center.Y;
                double z = currentScene.ModelBounds.Max.Z;
                // With no last line feature, the feature colour stays 0, 0, 0.
                Feature lastLineFeature = ApplicationSettings.Feature.LastLineFeature;
                if (lastLineFeature != null)
                {
                    num2 = (float)lastLineFeature.R / 255f;
                    num3 = (float)lastLineFeature.G / 255f;
                    num4 = (float)lastLineFeature.B / 255f;
                }
                // The thickness is read from the settings again on every redraw, so a change to
                // the line width shows at the next redraw.
                currentScene.TempLine.Thickness = ApplicationSettings.Feature.CurrentLineWidth;
                // UseLineColor picks between the feature colour and the configured point colour
                // for r, g and b, which go into array3.
                if (ApplicationSettings.Line.UseLineColor)
                {
                    r = num2;
                    g = num3;
                    b = num4;
                }
                else
                {
                    r = (float)(int)ApplicationSettings.Line.PointColor.R / 255f;
                    g = (float)(int)ApplicationSettings.Line.PointColor.G / 255f;
                    b = (float)(int)ApplicationSettings.Line.PointColor.B / 255f;
                }
                for (int i = 0; i < count; i++)
                {
                    int num5 = i * 3;
                    Point3D point3D = currentScene.TempLine.Points[i];
                    array[num5] = (float)(point3D.X - x);
                    array[num5 + 1] = (float)(point3D.Y - y);
                    array[num5 + 2] = (float)z;
                    array2[num5] = num2;
                    array2[num5 + 1] = num3;
                    array2[num5 + 2] = num4;
                    array3[num5] = r;
                    array3[num5 + 1] = g;
                    array3[num5 + 2] = b;
                }
                // The vertex count, array.Length / 3, equals count. The positions and array2,
                // which holds the feature colour for each vertex, are the buffers loaded here.
                currentScene.LoadRenderItem(RenderItemType.TempLine, array.Length / 3, array, array2);
                currentScene.Invalidate();
            }
        }

        public void RedrawLines()
        {
            GetCurrentScene().Invalidate();
        }

        public void RedrawPoints()
        {
            GetCurrentScene().Invalidate();
        }

        public void UpdateDecimals()
        {
            propertyMainScene.SelectedObject = settings;
            propertyMainScene.Refresh();
        }

        /// <summary>
        /// Runs a linear search over every coded point and then every line vertex, measuring plan
        /// distance only and ignoring Z. The strict &lt; keeps the first of any equal distances, so
        /// a coded point beats a line vertex at the same distance. With no candidates it reports 0,
        /// 0, 0, black and an empty code, still marked as having a code.
        /// </summary>
        public void GetClosestPoint(Point3D point, bool showPopup = false)
        {
            double x = 0.0;
            double y = 0.0;
            double z = 0.0;
            byte r = 0;
            byte g = 0;
            byte b = 0;
            double num = double.MaxValue;
            string description = "";
            foreach (CodedPoint point2 in Geometry.Points)
            {
                // The squared distance is compared without a square root, because the order is the
                // same. Example: from (0,0), the point (3,4) scores 25 and a vertex at (1,1)
                // scores 2, so the vertex wins.
                double num2 = (point2.X - point.X) * (point2.X - point.X) + (point2.Y - point.Y) * (point2.Y - point.Y);
                if (num2 < num)
                {
                    x = point2.X;
                    y = point2.Y;
                    z = point2.Z;
                    r = point2.Color.R;
                    g = point2.Color.G;
                    b = point2.Color.B;
                    num = num2;
                    description = point2.Code;
                }
            }
            foreach (Line line in Geometry.Lines)
            {
                // Lines with no point list are skipped instead of failing the search.
                if (line.Points == null)
                {
                    continue;
                }
                foreach (Point3D point5 in line.Points)
                {
                    double num3 = (point5.X - point.X) * (point5.X - point.X) + (point5.Y - point.Y) * (point5.Y - point.Y);
                    if (num3 < num)
                    {
                        x = point5.X;
                        y = point5.Y;
                        z = point5.Z;
                        r = line.Color.R;
                        g = line.Color.G;
                        b = line.Color.B;
                        num = num3;
                        description = line.Code;
                    }
                }
            }
            // The colour and code of the nearest candidate are passed along; for a line vertex
            // they are the line's own colour and code.
            UpdateCurrentPoint(x, y, z, r, g, b, hascode: true, description, showPopup);
        }

        /// <summary>
        /// Cuts every user line where it crosses the break line in plan. The height at a cut is
        /// taken along the cut segment, and each piece keeps the line's code, colour and
        /// thickness. A closed line cut once or more opens into pieces, its closing edge joining
        /// the last piece to the first.
        /// </summary>
        public void DoBreakLines(Line breakLine)
        {
            // At least two break points are needed to form one segment to cut against.
            if (breakLine == null || breakLine.Points == null || breakLine.Points.Count < 2)
            {
                return;
            }

            // Where segment a-b crosses segment c-d, as the fraction t along a-b.
            bool Crossing(Point3D a, Point3D b, Point3D c, Point3D d, out double t)
            {
                t = 0;
                // rX, rY is the direction of a-b and sX, sY is the direction of c-d. denominator
                // is their 2D cross product.
                double rX = b.X - a.X, rY = b.Y - a.Y;
                double sX = d.X - c.X, sY = d.Y - c.Y;
                double denominator = rX * sY - rY * sX;
                if (Math.Abs(denominator) < 1e-12)
                {
                    return false;
                }
                // Worked example: a(0,0), b(10,0), c(4,-1), d(4,1) give denominator 20, t = 8/20 =
                // 0.4 and u = 10/20 = 0.5, so the line is cut at (4, 0).
                t = ((c.X - a.X) * sY - (c.Y - a.Y) * sX) / denominator;
                double u = ((c.X - a.X) * rY - (c.Y - a.Y) * rX) / denominator;
                // t is strict, so a break that passes exactly through a vertex of the user line
                // makes no cut there. u is inclusive, so an end of the break line lying on the
                // user segment does count.
                return t > 0 && t < 1 && u >= 0 && u <= 1;
            }

            // Lines that are not cut go into the new list as the same objects. Only the lines that
            // are cut are replaced by copies.
            List<Line> lines = new List<Line>();
            bool cut = false;
            foreach (Line line in Geometry.Lines)
            {
                // Lines with fewer than two points have no segment to cut and are kept as they
                // are.
                if (line.Points == null || line.Points.Count < 2)
                {
                    lines.Add(line);
                    continue;
                }
                // The point list is copied, so appending the closing vertex below does not change
                // the stored line.
                List<Point3D> points = new List<Point3D>(line.Points);
                if (line.IsPoly)
                {
                    // For a closed line, the first vertex is appended again so that the closing
                    // edge is also tested for cuts.
                    points.Add(points[0]);
                }

                List<List<Point3D>> pieces = new List<List<Point3D>>();
                List<Point3D> piece = new List<Point3D> { points[0] };
                for (int i = 1; i < points.Count; i++)
                {
                    Point3D a = points[i - 1];
                    Point3D b = points[i];
                    // One user segment can cross several break segments. The fractions are sorted
                    // so the pieces follow the direction of the user line.
                    List<double> cuts = new List<double>();
                    for (int j = 1; j < breakLine.Points.Count; j++)
                    {
                        if (Crossing(a, b, breakLine.Points[j - 1], breakLine.Points[j], out double t))
                        {
                            cuts.Add(t);
                        }
                    }
                    cuts.Sort();
                    foreach (double t in cuts)
                    {
                        // The cut height is interpolated linearly along the user segment, not
                        // taken from the break line.
                        Point3D cutPoint = new Point3D(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t);
                        piece.Add(cutPoint);
                        pieces.Add(piece);
                        // The next piece starts at a new copy of the cut point, so two adjacent
                        // pieces never share one Point3D object.
                        piece = new List<Point3D> { new Point3D(cutPoint.X, cutPoint.Y, cutPoint.Z) };
                    }
                    piece.Add(b);
                }
                pieces.Add(piece);

                // A single piece means no crossing was found, and the original line object is
                // kept.
                if (pieces.Count == 1)
                {
                    lines.Add(line);
                    continue;
                }
                cut = true;
                // For a closed line, the last piece ends at the first vertex, where the first
                // piece starts. The two are merged, so n cuts give n pieces. Example: a square cut
                // twice gives three pieces before the merge and two after it.
                if (line.IsPoly)
                {
                    // The last piece ends where the first begins.
                    List<Point3D> last = pieces[pieces.Count - 1];
                    // GetRange starts at index 1 to skip the first piece's opening point, which
                    // repeats the last piece's end.
                    last.AddRange(pieces[0].GetRange(1, pieces[0].Count - 1));
                    pieces[0] = last;
                    pieces.RemoveAt(pieces.Count - 1);
                }
                foreach (List<Point3D> part in pieces)
                {
                    Line newLine = line.Copy();
                    newLine.Points = part;
                    // Every piece is open, including the one that crosses the closing edge of a
                    // closed line.
                    newLine.IsPoly = false;
                    lines.Add(newLine);
                }
            }

            // When nothing was cut, Geometry, the saved flag and the view are all left untouched.
            if (!cut)
            {
                return;
            }
            Geometry.Lines = lines;
            // IDs are renumbered by position, because the split changes the number and order of
            // lines.
            for (int i = 0; i < Geometry.Lines.Count; i++)
            {
                Geometry.Lines[i].SetID(i);
            }
            base.SavedUserData = false;
            RedrawLines();
        }

        /// <summary>
        /// Reads the backup file and returns silently if it is missing. It then builds an octree
        /// from the cloud file named in the backup, loads it on ProjectWorker, and restores the
        /// user geometry when the load completes. The finally block runs as soon as this method
        /// returns, including after an early return or right after the worker starts, so the saved
        /// flags are set then and not when the worker finishes.
        /// </summary>
        public void LoadFromBackup()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                _ = ApplicationSettings.Window.BackupPath;
                if (!File.Exists(ApplicationSettings.Window.BackupPath))
                {
                    return;
                }
                BinReader binReader = new BinReader(ApplicationSettings.Window.BackupPath);
                binReader.ReadFile();
                // The backup has already been read here; if the project worker is busy, a warning
                // is shown and the data read is discarded.
                if (WorkerPool.ProjectWorker.IsBusy)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0034"], "BELRORO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                _ = Path.GetFileNameWithoutExtension(binReader.PointCloudFile);
                Program.MainForm.StartProgressBar(Program.Language["MB_0153"], marqueeProgress: true);
                // The octree is created on the UI thread, while the slow LoadStateFromDisk call
                // runs on the worker.
                CurrentOctree = new Octree(binReader.PointCloudFile);
                CurrentOctree.IntensityConverter = ApplicationSettings.PointCloud.IntensityConverter;
                // Both handlers are stored in WorkerPool fields so the completion handler can
                // unsubscribe these exact delegates. Without that, the next use of ProjectWorker
                // would run them again.
                WorkerPool.ProjectWorkerDoWork = delegate
                {
                    CurrentOctree.LoadStateFromDisk();
                };
                WorkerPool.ProjectWorkerCompleted = delegate
                {
                    WorkerPool.ProjectWorker.DoWork -= WorkerPool.ProjectWorkerDoWork;
                    WorkerPool.ProjectWorker.RunWorkerCompleted -= WorkerPool.ProjectWorkerCompleted;
                    // Nothing in the view is touched if the main form has closed while the load
                    // was running.
                    lock (Program.MainForm.CloseLock)
                    {
                        if (Program.MainForm.IsClosed)
                        {
                            return;
                        }
                        // B must be set before the zone bounds below are calculated, because they
                        // use it.
                        B = CurrentOctree.TightBounds;
                        originalDataControl.PointsCount = CurrentOctree.NumAccepted;
                        settings.originalPoints = originalDataControl.PointsCount;
                        propertyMainScene.SelectedObject = settings;
                        SetUpOriginalDataScene();
                        ApplicationSettings.Window.CloudPath = CurrentOctree.WorkDir;
                        if (CurrentOctree != null)
                        {
                            Program.MainForm.SetupTitle(CurrentOctree.Name);
                        }
                        // Each collection is replaced by the one read from the backup and
                        // renumbered so that every ID equals its list index.
                        Geometry.Lines = binReader.Lines;
                        for (int j = 0; j < Geometry.Lines.Count; j++)
                        {
                            Geometry.Lines[j].SetID(j);
                        }
                        Geometry.Points = binReader.Points;
                        for (int k = 0; k < Geometry.Points.Count; k++)
                        {
                            Geometry.Points[k].SetID(k);
                        }
                        Geometry.SelectionZones = binReader.SelectionZones;
                        for (int l = 0; l < Geometry.SelectionZones.Count; l++)
                        {
                            Geometry.SelectionZones[l].SetID(l);
                        }
                        Geometry.DeselectionZones = binReader.DeselectionZones;
                        for (int m = 0; m < Geometry.DeselectionZones.Count; m++)
                        {
                            Geometry.DeselectionZones[m].SetID(m);
                        }
                        selectedDataControl.FilteredPoints = binReader.FilteredPoints;
                        foreach (ZonePolygon selectionZone in Geometry.SelectionZones)
                        {
                            // Only zones whose stored bounds are invalid are recalculated against
                            // the cloud bounds.
                            if (!selectionZone.Bounds.IsValid)
                            {
                                selectionZone.CalculateBounds(B);
                            }
                        }
                        foreach (ZonePolygon deselectionZone in Geometry.DeselectionZones)
                        {
                            if (!deselectionZone.Bounds.IsValid)
                            {
                                deselectionZone.CalculateBounds(B);
                            }
                        }
                        // The redraw region is the union of the selection zones only; deselection
                        // zones are not added to it.
                        Bounds bounds = new Bounds();
                        foreach (ZonePolygon selectionZone2 in Geometry.SelectionZones)
                        {
                            bounds.Update(selectionZone2.Bounds);
                        }
                        RedrawSelection(bounds);
                        settings.selectedPoints = selectedDataControl.PointsCount;
                        propertyMainScene.Refresh();
                        originalDataControl.UpdatePointClouds();
                        originalDataControl.Invalidate();
                        selectedDataControl.Invalidate();
                        Cursor = Cursors.Default;
                        Program.MainForm.EndProgressBar();
                        // The backup timer is started here: RunBackup first runs after two minutes
                        // and then every five minutes.
                        backupTimer = new System.Threading.Timer(RunBackup, null, TimeSpan.FromMinutes(2.0), TimeSpan.FromMinutes(5.0));
                    }
                };
                WorkerPool.ProjectWorker.DoWork += WorkerPool.ProjectWorkerDoWork;
                WorkerPool.ProjectWorker.RunWorkerCompleted += WorkerPool.ProjectWorkerCompleted;
                WorkerPool.ProjectWorker.RunWorkerAsync();
            }
            catch
            {
                Cursor = Cursors.Default;
                Program.MainForm.EndProgressBar();
                ApplicationSettings.Window.CloudPath = null;
                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor = Cursors.Default;
                Program.MainForm.EndProgressBar();
                base.SavedUserData = true;
                base.SavedChainages = true;
            }
        }

        /// <summary>
        /// Needs a loaded octree. It lets the user pick a .pcdat file and asks for confirmation
        /// before replacing existing user data. It then replaces all four Geometry collections and
        /// the filtered points, renumbers IDs, fills in missing zone bounds from B, and reruns the
        /// selection.
        /// </summary>
        public void LoadUserData()
        {
            try
            {
                if (CurrentOctree == null)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0037"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // The dialog opens in CloudPath when that is set, and otherwise in the project
                // path joined with the project name.
                if (ApplicationSettings.Window.CloudPath != null)
                {
                    openFileDialog.InitialDirectory = ApplicationSettings.Window.CloudPath;
                }
                else if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
                {
                    openFileDialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
                }
                openFileDialog.Title = Program.Language["MB_0038"];
                openFileDialog.Filter = "Point Cloud Data (*.pcdat;) | *.pcdat;";
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (!File.Exists(openFileDialog.FileName))
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0039"], Program.Language["MB_0040"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // Confirmation is asked only when at least one of the four collections holds
                    // anything.
                    if (Geometry.Points.Count > 0 || Geometry.Lines.Count > 0 || Geometry.SelectionZones.Count > 0 || Geometry.DeselectionZones.Count > 0)
                    {
                        if (BELMETOMessageBox.Show(Program.Language["MB_0185"], Program.Language["MB_0186"], MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    BinReader binReader = new BinReader(openFileDialog.FileName);
                    // If ReadFile reports failure, the current geometry is left untouched.
                    if (!binReader.ReadFile())
                    {
                        BELMETOMessageBox.Show(Program.Language["MB_0041"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    // All collections are replaced before the zone bounds and the selection
                    // redraw, because both read the new zones.
                    Geometry.Lines = binReader.Lines;
                    for (int i = 0; i < Geometry.Lines.Count; i++)
                    {
                        Geometry.Lines[i].SetID(i);
                    }
                    Geometry.Points = binReader.Points;
                    for (int j = 0; j < Geometry.Points.Count; j++)
                    {
                        Geometry.Points[j].SetID(j);
                    }
                    Geometry.SelectionZones = binReader.SelectionZones;
                    for (int k = 0; k < Geometry.SelectionZones.Count; k++)
                    {
                        Geometry.SelectionZones[k].SetID(k);
                    }
                    Geometry.DeselectionZones = binReader.DeselectionZones;
                    for (int l = 0; l < Geometry.DeselectionZones.Count; l++)
                    {
                        Geometry.DeselectionZones[l].SetID(l);
                    }
                    selectedDataControl.FilteredPoints = binReader.FilteredPoints;
                    foreach (ZonePolygon selectionZone in Geometry.SelectionZones)
                    {
                        if (!selectionZone.Bounds.IsValid)
                        {
                            selectionZone.CalculateBounds(B);
                        }
                    }
                    foreach (ZonePolygon deselectionZone in Geometry.DeselectionZones)
                    {
                        if (!deselectionZone.Bounds.IsValid)
                        {
                            deselectionZone.CalculateBounds(B);
                        }
                    }
                    Bounds bounds = new Bounds();
                    foreach (ZonePolygon selectionZone2 in Geometry.SelectionZones)
                    {
                        bounds.Update(selectionZone2.Bounds);
                    }
                    RedrawSelection(bounds);
                    originalDataControl.Invalidate();
                    selectedDataControl.Invalidate();
                    // The loaded data matches the file on disk, so it is marked as saved.
                    base.SavedUserData = true;
                }
            }
            catch (Exception)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// A plain save writes to ApplicationSettings.Window.UserDataFile, unless saveAs is set or
        /// that setting is empty. Either of those shows a dialog instead. On success the written
        /// file becomes the target of the next plain save.
        /// </summary>
        public void SaveUserData(bool saveAs)
        {
            try
            {
                if (CurrentOctree == null)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0042"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                string text = "";
                string text2 = "";
                if (ApplicationSettings.Window.UserDataFile != "" && !saveAs)
                {
                    text = ApplicationSettings.Window.UserDataFile;
                    // The backup sits beside the data file with a .backup extension. Example:
                    // data\site.pcdat is moved to data\site.backup.
                    text2 = Path.GetDirectoryName(text) + "\\" + Path.GetFileNameWithoutExtension(text) + ".backup";
                    if (File.Exists(text))
                    {
                        if (File.Exists(text2))
                        {
                            // An older backup is deleted first, because File.Move throws when the
                            // destination already exists.
                            File.Delete(text2);
                        }
                        File.Move(text, text2);
                    }
                }
                else
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    if (ApplicationSettings.Window.CloudPath != null)
                    {
                        saveFileDialog.InitialDirectory = ApplicationSettings.Window.CloudPath;
                    }
                    else if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null)
                    {
                        saveFileDialog.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
                    }
                    saveFileDialog.Filter = "Point Cloud Data (*.pcdat;) | *.pcdat;";
                    saveFileDialog.Title = "Save As";
                    if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    text = saveFileDialog.FileName;
                }
                // In the dialog case, an existing file is deleted before writing. In the
                // plain-save case it has already been moved to the backup.
                if (File.Exists(text))
                {
                    File.Delete(text);
                }
                BinWriter binWriter = new BinWriter(text, CurrentOctree.FilePath);
                // Empty collections, and filtered points that are null or empty, are not passed to
                // the writer.
                if (Geometry.Lines.Count > 0)
                {
                    binWriter.WriteLines(Geometry.Lines);
                }
                if (Geometry.Points.Count > 0)
                {
                    binWriter.WritePoints(Geometry.Points);
                }
                if (Geometry.SelectionZones.Count > 0)
                {
                    binWriter.WriteZones(Geometry.SelectionZones, selection: true);
                }
                if (Geometry.DeselectionZones.Count > 0)
                {
                    binWriter.WriteZones(Geometry.DeselectionZones, selection: false);
                }
                if (selectedDataControl.FilteredPoints != null && selectedDataControl.FilteredPoints.Count > 0)
                {
                    binWriter.WriteFilteredPoints(selectedDataControl.FilteredPoints);
                }
                binWriter.Close();
                // The data is marked saved only after Close returns without throwing, and the
                // file becomes the one a plain save writes to.
                base.SavedUserData = true;
                ApplicationSettings.Window.UserDataFile = text;
                BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch
            {
                BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0046"], MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public void LoadImageToScene()
        {
        }

        /// <summary>
        /// Does nothing when no octree is loaded.
        /// </summary>
        public void SaveOctree()
        {
            if (CurrentOctree != null)
            {
                CurrentOctree.SaveFile();
            }
        }

        /// <summary>
        /// Casts a ray through the cursor in the original-data control and takes the closest cloud
        /// point. Nothing happens when no point is found. A point already in SelectedPoints, judged
        /// by CloudPoint's equality, is shown in the readout but not added again.
        /// </summary>
        public void SelectPoint(MouseEventArgs e)
        {
            double x = 0.0;
            double y = 0.0;
            double z = 0.0;
            byte r = 0;
            byte g = 0;
            byte b = 0;
            ushort intensity = 0;
            if (!OctreeInterop.FindClosestPoint(originalDataControl.GetRayFromScreenPoint(e.X, e.Y), CurrentOctree, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
            {
                return;
            }
            UpdateCurrentPoint(x, y, z, r, g, b, hascode: false, "", false);
            CloudPoint cloudPoint = new CloudPoint(x, y, z, r, g, b, intensity);
            if (selectedDataControl.SelectedPoints == null)
            {
                selectedDataControl.SelectedPoints = new List<CloudPoint>();
            }
            if (!selectedDataControl.SelectedPoints.Contains(cloudPoint))
            {
                selectedDataControl.SelectedPoints.Add(cloudPoint);
                // With invalid bounds, the selected view is set up from bounds rebuilt over all
                // selected points. Otherwise the existing bounds are extended by the new point and
                // the view is flagged for redraw.
                if (!selectedDataControl.ModelBounds.IsValid)
                {
                    Bounds bounds = new Bounds();
                    foreach (CloudPoint selectedPoint in selectedDataControl.SelectedPoints)
                    {
                        bounds.Update(selectedPoint.X, selectedPoint.Y, selectedPoint.Z);
                    }
                    SetUpSelectedData(bounds, false);
                }
                else
                {
                    selectedDataControl.ModelBounds.Update(cloudPoint.X, cloudPoint.Y, cloudPoint.Z);
                    selectedDataControl.InitializeBounds(selectedDataControl.ModelBounds);
                    // RedrawSelection resets this flag to false when it runs.
                    redrawSelectedScene = true;
                }
                // The count is raised by one here, and the point is counted only when it is newly
                // added.
                selectedDataControl.PointsCount++;
                selectedDataControl.RedrawSelectedPoints(false);
                base.SavedUserData = false;
                selectedDataControl.Invalidate();
            }
        }

        /// <summary>
        /// Maps each toolbar action to its handler. OrbitMovement and any action not listed do
        /// nothing. Redraw repaints only the current scene.
        /// </summary>
        public override void DoToolBarAction(Action action)
        {
            switch (action)
            {
                case Action.AddLine:
                    AddLine();
                    break;
                case Action.AddPoint:
                    AddPoint();
                    break;
                case Action.ClearFilter:
                    RemoveFilter();
                    break;
                case Action.ClearLines:
                    RemoveLines(showWarning: true);
                    break;
                case Action.ClearPoints:
                    RemovePoints(showWarning: true);
                    break;
                case Action.DeselectAll:
                    DeselectAll();
                    break;
                case Action.DeselectByPolygon:
                    DeselectByPolygon();
                    break;
                case Action.DriveThrough:
                    DriveThrough();
                    break;
                case Action.Filter:
                    AddFilter();
                    break;
                case Action.LiveSection:
                    CrossSection();
                    break;
                case Action.Pan:
                    Pan();
                    break;
                case Action.PickPoint:
                    PickPoint();
                    break;
                case Action.PointToPoint:
                    PointToPoint();
                    break;
                case Action.Rotate:
                    Rotate();
                    break;
                case Action.SelectAll:
                    SelectAll();
                    break;
                case Action.SelectByPolygon:
                    SelectByPolygon();
                    break;
                case Action.SelectWithinClosedLine:
                    SelectWithinClosedLine();
                    break;
                case Action.SelectPoint:
                    SelectPoint();
                    break;
                case Action.StreetView:
                    StreetView();
                    break;
                case Action.LineToString:
                    LineToString();
                    break;
                case Action.TakeSections:
                    ManageSectionChainages();
                    break;
                case Action.ZoomExtents:
                    ZoomExtents();
                    break;
                case Action.ZoomRealTime:
                    ZoomRealTime();
                    break;
                case Action.ZoomWindow:
                    ZoomWindow();
                    break;
                case Action.Redraw:
                    GetCurrentScene().Invalidate();
                    break;
                case Action.DragPoint:
                    DragPoint();
                    break;
                case Action.InsertPointOnLine:
                    InsertPointOnLine();
                    break;
                case Action.DeletePoint:
                    DeletePoint();
                    break;
                case Action.BreakLines:
                    BreakLines();
                    break;
                case Action.DeleteLine:
                    DeleteLine();
                    break;
                case Action.OrbitMovement:
                    break;
            }
        }

        /// <summary>
        /// Acts only while drive-through mode is active. It moves the current scene to its current
        /// chainage and updates the readout at the configured horizontal offset.
        /// </summary>
        public void RedrawDriveThrough()
        {
            if (CurrentControlMode != null && CurrentControlMode.Mode == ControlModeType.DRIVETHROUGH)
            {
                PCScene currentScene = GetCurrentScene();
                currentScene.UpdateDriveThrough(currentScene.CurCH);
                ViewContainer.UpdateCoordsFromChOffset(currentScene.CurCH, ApplicationSettings.PointCloud.DriveThroughHorizontalOffset, null, 0.0);
            }
        }

        public void RedrawZones(List<ZonePolygon> zones, PointCloudScene scene)
        {
            scene.RedrawZoneBorders();
        }

        public void UpdateHelpPanel()
        {
            // HelpPanel must implement ISetup, because the cast below throws otherwise.
            if (CurrentInterfaceMode != null && CurrentInterfaceMode.HelpPanel != null)
            {
                ((ISetup)CurrentInterfaceMode.HelpPanel).SetupMenu();
            }
        }

        /// <summary>
        /// Only marks the user data unsaved and repaints the current scene.
        /// </summary>
        public void AddLineToScene(Line line)
        {
            base.SavedUserData = false;
            GetCurrentScene().Invalidate();
        }

        /// <summary>
        /// Only marks the user data unsaved and repaints the current scene.
        /// </summary>
        public void AddPointToScene(CodedPoint point)
        {
            base.SavedUserData = false;
            GetCurrentScene().Invalidate();
        }

        /// <summary>
        /// Rebuilds the selected-data scene for the given bounds, cancelling any filter job still
        /// running. It then counts the points and finds their Z range on FilterWorker. Does nothing
        /// without an octree, apart from clearing redrawSelectedScene.
        /// </summary>
        public void RedrawSelection(Bounds selectedBounds, bool isDeselection = false, bool isSelectAll = false)
        {
            redrawSelectedScene = false;
            if (CurrentOctree == null)
            {
                return;
            }
            try
            {
                SetDownSelectedData();
                selectedDataControl.PointsCount = 0L;
                SetUpSelectedData(selectedBounds, isDeselection);
                // A control mode left open in the selection scene is closed, because that scene
                // has just been rebuilt.
                if (CurrentControlMode != null && GetCurrentScene().Type == SceneType.SELECTION)
                {
                    CurrentControlMode.CloseMode(null, true);
                }
                selectedDataControl.RedrawFilteredPoints(countPoints: true);
                selectedDataControl.RedrawSelectedPoints(countPoints: true);
                selectedDataControl.Invalidate();
                selectedDataControl.Invalidate();
                float minZ = float.MaxValue;
                float maxZ = float.MinValue;
                long numPoints = 0L;
                if (WorkerPool.FilterWorker.IsBusy)
                {
                    WorkerPool.FilterWorker.CancelAsync();
                }
                // The loop pumps messages so the worker's posted completion can run and IsBusy can
                // clear, and it asks for cancellation again on each pass.
                while (WorkerPool.FilterWorker.IsBusy)
                {
                    Application.DoEvents();
                    WorkerPool.FilterWorker.CancelAsync();
                }
                Program.MainForm.StartProgressBar(Program.Language["MB_0152"], marqueeProgress: true);
                // minZ, maxZ and numPoints are captured locals: the worker writes them and the
                // completion handler reads them.
                WorkerPool.FilterWorkerDoWork = delegate (object sender, DoWorkEventArgs args)
                {
                    // Select-all skips the tree walk, taking the count from the octree and the Z
                    // range from the existing selected bounds.
                    if (isSelectAll)
                    {
                        selectedDataControl.PointsCount = CurrentOctree.NumAccepted;
                        numPoints = CurrentOctree.NumAccepted;
                        minZ = (float)selectedDataControl.ModelBounds.Min.Z;
                        maxZ = (float)selectedDataControl.ModelBounds.Max.Z;
                    }
                    else
                    {
                        FindSelectedPoints(selectedBounds, CurrentOctree.Root, ref minZ, ref maxZ, ref numPoints, ref WorkerPool.FilterWorker, ref args, null, true);
                    }
                };
                WorkerPool.FilterWorkerCompleted = delegate (object sender, RunWorkerCompletedEventArgs args)
                {
                    WorkerPool.FilterWorker.DoWork -= WorkerPool.FilterWorkerDoWork;
                    WorkerPool.FilterWorker.RunWorkerCompleted -= WorkerPool.FilterWorkerCompleted;
                    lock (Program.MainForm.CloseLock)
                    {
                        if (Program.MainForm.IsClosed)
                        {
                            return;
                        }
                        // A cancelled run leaves the bounds and counts untouched, but still ends
                        // the progress bar.
                        if (!args.Cancelled)
                        {
                            // The MaxValue and MinValue starting values mark that nothing raised
                            // them, so the bounds are overwritten only when points were found.
                            // Example: with no points found, Min.Z and Max.Z keep their old
                            // values.
                            if (minZ != float.MaxValue)
                            {
                                selectedDataControl.ModelBounds.Min.Z = minZ;
                            }
                            if (maxZ != float.MinValue)
                            {
                                selectedDataControl.ModelBounds.Max.Z = maxZ;
                            }
                            selectedDataControl.ModelBounds.Size.Z = selectedDataControl.ModelBounds.Max.Z - selectedDataControl.ModelBounds.Min.Z;
                            // For height-map colouring, every selected loaded node is reset and
                            // the selected model is reloaded and redrawn after the new Z range is
                            // set.
                            if (ApplicationSettings.PointCloud.GetColorType(selectedDataControl.Type) == ColorType.HeightMap)
                            {
                                foreach (OctreeNode selectedLoadedNode in CurrentOctree.SelectedLoadedNodes)
                                {
                                    selectedLoadedNode.IsSelectedRendered = false;
                                }
                                CurrentOctree.SelectedLoadedNodes.Clear();
                                selectedDataControl.UnloadModelFromScene(CurrentOctree);
                                selectedDataControl.UpdatePointClouds();
                                selectedDataControl.RedrawFilteredPoints(false);
                                selectedDataControl.RedrawSelectedPoints(false);
                            }
                            selectedDataControl.PointsCount = numPoints;
                            settings.selectedPoints = selectedDataControl.PointsCount;
                            propertyMainScene.Refresh();
                            selectedDataControl.Invalidate();
                        }
                        Program.MainForm.EndProgressBar();
                    }
                };
                WorkerPool.FilterWorker.DoWork += WorkerPool.FilterWorkerDoWork;
                WorkerPool.FilterWorker.RunWorkerCompleted += WorkerPool.FilterWorkerCompleted;
                WorkerPool.FilterWorker.RunWorkerAsync();
            }
            catch (Exception value)
            {
                Console.WriteLine(value);
            }
        }

        /// <summary>
        /// Appends the zone to its collection, using the collection's count before the add as its
        /// ID, so the ID matches its index. It then reruns the selection over the new zone's bounds
        /// joined with every selection zone, passing whether the zone deselects.
        /// </summary>
        public void AddZoneToScene(ZonePolygon poly)
        {
            if (poly.IsDeselectionZone)
            {
                poly.SetID(Geometry.DeselectionZones.Count);
                Geometry.DeselectionZones.Add(poly);
            }
            else
            {
                poly.SetID(Geometry.SelectionZones.Count);
                Geometry.SelectionZones.Add(poly);
            }
            Bounds bounds = new Bounds(poly.Bounds.Min, poly.Bounds.Max);
            foreach (ZonePolygon selectionZone in Geometry.SelectionZones)
            {
                bounds.Update(selectionZone.Bounds);
            }
            base.SavedUserData = false;
            RedrawSelection(bounds, poly.IsDeselectionZone);
        }

        /// <summary>
        /// Removes all lines and points without asking, clears the selection, and then marks the
        /// now-empty user data as saved.
        /// </summary>
        public void ClearUserData()
        {
            RemoveLines(showWarning: false);
            RemovePoints(showWarning: false);
            DeselectAll();
            base.SavedUserData = true;
        }
    }
}
