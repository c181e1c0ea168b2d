/*
 * Loads, converts and opens point clouds for the point-cloud view. It also recomputes cross
 * sections, picks points, draws a background terrain model, gathers selected points for export and
 * writes a periodic backup of user geometry. Long jobs run on the shared WorkerPool workers: a
 * call stores its DoWork and RunWorkerCompleted delegates in WorkerPool fields, attaches them and
 * starts the worker, and its completion handler detaches those same delegates before doing UI work
 * under the main form's CloseLock. OpenProjectFile sets CurrentOctree, the bounds B and the backup
 * timer, which section, picking, export and backup code then read along with the zones, points and
 * lines held in Geometry. Raw scans pass through OpenPointCloud or ImportPointCloud, which choose
 * an output .nrgpc name and hand the files to ConvertPointCloud, while GetFormatsFromFiles
 * rewrites ASCII entries of a file list as temporary .bin files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Engines;
using BELMETO.Export;
using BELMETO.Import;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Services;
using BELRORO.Controls;
using BELRORO.Forms;
using Application = System.Windows.Forms.Application;

namespace BELRORO.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView,
        ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        #region modify

        /// <summary>
        /// Rebuilds the cross section from its clipping box on the section worker while the box is
        /// dragged. Each mouse event is queued in sectionEvents, and only the newest event in a
        /// burst goes on to start a job. A scene that is not a PCScene, or a missing section or
        /// box, ends the call before anything is queued.
        /// </summary>
        public void UpdateSectionClippingBox(CrossSection section, BELMETOScene scene, MouseEventArgs e)
        {
            if ((section == null) || (section.ClippingBox == null))
                return;

            var pointCloudScene = scene as PCScene;
            if (pointCloudScene == null)
                return;
            section.ClippingBox.GeneratePanelInfo();

            // only perform the last mouse event to input from mouse down until mouse up
            sectionEvents.Add(e);
            // Waits until this event reaches the head of the queue. Each pass asks the running job
            // to stop. When the worker is idle and this event is the newest, all earlier events
            // are dropped and the loop ends. For example, with [e1, e2, e3] and e3 waiting,
            // RemoveRange(0, 2) leaves [e3].
            while (sectionEvents.First() != e)
            {
                WorkerPool.SectionWorker.CancelAsync();
                if (!WorkerPool.SectionWorker.IsBusy && (sectionEvents.Last() == e))
                {
                    sectionEvents.RemoveRange(0, sectionEvents.Count - 1);
                    break;
                }

                // Pumps window messages so further mouse events, and the worker's completion
                // handler, can run while this call waits. A newer event re-enters this method from
                // here.
                Application.DoEvents();

                // Keeps at most the head and the newest events. With [e1, e2, e3] and e3 at index
                // 2, e2 is removed, and the call waiting on e2 then finds it gone and returns on
                // the next check.
                if (sectionEvents.Count > 2 && sectionEvents.IndexOf(e) > 1)
                    sectionEvents.RemoveAt(1);
                if (!sectionEvents.Contains(e))
                    return;
            }

            if (!sectionEvents.Contains(e))
                return;

            if (WorkerPool.SectionWorker.IsBusy)
                WorkerPool.SectionWorker.CancelAsync();

            // The worker fills this new section, not the one being dragged, and the completion
            // handler passes it to UpdateCrossSection.
            var newSection = new CrossSection
            {
                ClippingBox = section.ClippingBox.Copy()
            };
            // The section line joins the midpoints of the box's two short sides, at Z 0. With
            // corners 3 and 2 at (0,10) and (0,0), left is (0,5); with corners 0 and 1 at (20,10)
            // and (20,0), right is (20,5); the centre is then (10,5).
            Point2D left = (newSection.ClippingBox.Points[3] + newSection.ClippingBox.Points[2]) / 2;
            Point2D right = (newSection.ClippingBox.Points[0] + newSection.ClippingBox.Points[1]) / 2;
            newSection.SectionCenterLeft = new Point3D(left.X, left.Y, 0);
            newSection.SectionCenterRight = new Point3D(right.X, right.Y, 0);
            newSection.SectionCenter = (newSection.SectionCenterLeft + newSection.SectionCenterRight) / 2;
            // Bearing is taken from the left centre towards the right centre.
            newSection.Bearing = Trig.RPC(newSection.SectionCenterLeft.X,
                newSection.SectionCenterLeft.Y,
                newSection.SectionCenterRight.X,
                newSection.SectionCenterRight.Y, 1);

            // Runs on the worker thread and captures newSection, scene and e. In the selection
            // scene, points come only from unfiltered selection zones less the deselection zones,
            // plus any filtered points. Otherwise they come from the whole octree. Returning early
            // without setting Cancel, including when no points are found, still counts as a normal
            // completion.
            WorkerPool.SectionWorkerDoWork = (sender, args) =>
            {
                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }

                pointCloudScene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.TempLine);

                if (scene.Type == SceneType.SELECTION)
                {
                    var polySelectZones = Geometry.SelectionZones.Where(p => !p.Filtered).ToList();
                    if (
                        !CurrentOctree.Root.GetSectionFromSelectionWithoutClosest(ref newSection, polySelectZones,
                            Geometry.DeselectionZones, ref WorkerPool.SectionWorker, args))
                        return;

                    if (pointCloudScene.FilteredPoints?.Count > 0)
                        OctreeInterop.GetPointsFromFilter(pointCloudScene.FilteredPoints, ref newSection);
                }
                else
                {
                    if (!CurrentOctree.Root.GetSectionPoints(ref newSection, ref WorkerPool.SectionWorker, args))
                        return;
                }

                // An empty result returns without cancelling, so the completion handler still
                // colours the section and passes it to UpdateCrossSection.
                if (newSection.OriginalPoints.Count <= 0)
                    return;

                // Calculation starts from the unaltered points; later steps may replace
                // CalculationPoints.
                newSection.CalculationPoints = newSection.OriginalPoints;

                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }
            };
            // Detaches its own delegates first, so the next RunWorkerAsync runs only the handlers
            // its caller attaches. Nothing touches the UI once the main form has closed. Removing
            // e from sectionEvents lets the next waiting event become the head of the queue.
            WorkerPool.SectionWorkerCompleted = (sender, args) =>
            {
                WorkerPool.SectionWorker.DoWork -= WorkerPool.SectionWorkerDoWork;
                WorkerPool.SectionWorker.RunWorkerCompleted -= WorkerPool.SectionWorkerCompleted;
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed)
                        return;

                    numSections--;
                    // A cancelled job only leaves the queue; the section shown on screen stays as
                    // it was.
                    if (args.Cancelled)
                    {
                        if (sectionEvents.Contains(e))
                            sectionEvents.Remove(e);
                        return;
                    }

                    var s = scene;
                    s.Invalidate();
                    // The section colour follows the scene type, so original and selection
                    // sections are drawn differently.
                    newSection.SectionColor = ApplicationSettings.PointCloud.GetColorType(s.Type);
                    UpdateCrossSection(newSection, false);
                    if (sectionEvents.Contains(e))
                        sectionEvents.Remove(e);
                }
            };
            // The handlers are kept in WorkerPool fields so the completion handler can detach
            // exactly these delegate instances.
            WorkerPool.SectionWorker.DoWork += WorkerPool.SectionWorkerDoWork;
            WorkerPool.SectionWorker.RunWorkerCompleted += WorkerPool.SectionWorkerCompleted;
            WorkerPool.SectionWorker.RunWorkerAsync();
        }

        #endregion

        #region I/O

        public bool LoadWorkspace(string fileName)
        {
            BELMETOMessageBox.Show("Not implemented yet", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        public bool SaveWorkspace(string fileName)
        {
            BELMETOMessageBox.Show("Not implemented yet", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        #endregion

        #region 3D events

        /// <summary>
        /// Picks the cloud point under the cursor (in the selection scene, only among selected
        /// points) and shows it as the current point; a right click also shows the point popup.
        /// Without a cloud, or when the ray meets no point, the nearest user point or line
        /// vertex in plan is taken instead.
        /// </summary>
        public void SelectClosestPoint(MouseEventArgs e)
        {
            PCScene scene = GetCurrentScene();
            // A right click asks UpdateCurrentPoint to show the point popup as well.
            bool showPopup = e.Button == MouseButtons.Right;
            double x = 0, y = 0, z = 0;
            byte r = 0, g = 0, b = 0;
            ushort intensity = 0;
            bool found = false;
            if (CurrentOctree != null)
            {
                Ray ray = scene.GetRayFromScreenPoint(e.X, e.Y);
                if (scene.Type == SceneType.SELECTION)
                {
                    // In the selection scene the search takes account of the filtered and selected
                    // points and the selection and deselection zones, so points outside the
                    // selection are not picked.
                    found = OctreeInterop.FindClosePointFromSelection(ray, scene.FilteredPoints, scene.SelectedPoints, Geometry.SelectionZones, Geometry.DeselectionZones, CurrentOctree, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
                }
                else
                {
                    found = OctreeInterop.FindClosestPoint(ray, CurrentOctree, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
                }
            }
            if (found)
            {
                UpdateCurrentPoint(x, y, z, r, g, b, false, "", showPopup);
            }
            else if (Geometry.Points.Count > 0 || Geometry.Lines.Count > 0)
            {
                // The fallback works on the plan position under the cursor rather than on the ray.
                GetClosestPoint(scene.GetPointFromScreenPoint(e.X, e.Y), showPopup);
            }
        }


        public void SelectClosestLineOld(MouseEventArgs e, ref DTMPoint lastClosestPoint)
        {
        }

        #endregion

        #region IDatasource

        public DTM GetForeGroundModel()
        {
            return null;
        }

        public BELMETO.Models.Rendering.ShowSettings GetForegroundShowSettings()
        {
            return null;
        }

        public void LoadForegroundModel(DTM model)
        {
        }

        /// <summary>
        /// Draws a terrain model's filled (contourable) surface triangles in both scenes, in their
        /// surface colours, X and Y relative to the centre of B and Z as it is. The model's own
        /// Show flags decide, as in the terrain scenes (ShowSettings carries no option).
        /// </summary>
        public void LoadBackgroundModel(Datasource model, BELMETO.Models.Rendering.ShowSettings showSettings)
        {
            DTM dtm = model as DTM;
            if (dtm == null)
                return;
            Point3D centre = B.Center;
            // When the model's show settings are off or its surfaces are hidden, the list is
            // empty, so each scene only unloads its previous background item.
            var triangles = (dtm.ShowSettingsEnabled && dtm.ShowSurfaces ? dtm.Surfaces : new List<TriangleSurface>()).Where(s => s.Contour).SelectMany(s => s.Triangles).ToList();
            // Each triangle gives nine floats, its three vertices as X, Y, Z. X and Y are shifted
            // by the centre of B before the cast to float, so large coordinates keep their
            // precision; for example, X 500123.456 with a centre X of 500000 is stored as 123.456.
            float[] vertices = triangles.SelectMany(t => new[] { t.Point1, t.Point2, t.Point3 }).SelectMany(p => new[] { (float)(p.X - centre.X), (float)(p.Y - centre.Y), (float)p.Z }).ToArray();
            // Each vertex gets the triangle's surface colour, repeated three times, with the bytes
            // scaled to 0–1; for example, R 255 gives 1.0 and 128 gives about 0.502.
            float[] colors = triangles.SelectMany(t => Enumerable.Repeat(new[] { t.Surface.R / 255f, t.Surface.G / 255f, t.Surface.B / 255f }, 3).SelectMany(c => c)).ToArray();
            foreach (PCScene scene in new PCScene[] { originalDataControl, selectedDataControl })
            {
                // The old item is unloaded first so a reload replaces it. The vertex count passed
                // is three per triangle, matching the arrays above.
                scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.BackgroundModel);
                if (triangles.Count > 0)
                    scene.LoadRenderItem(BELMETO.Models.Rendering.RenderItemType.BackgroundModel, triangles.Count * 3, vertices, colors);
                scene.Invalidate();
            }
        }

        public void UnloadModel(DTM model)
        {
        }

        public bool ContainsFile(DTM file)
        {
            return false;
        }

        public void UpdateModel(DTM oldModel, DTM newModel)
        {
        }

        public void UpdateView()
        {
            originalDataControl.Invalidate();
            selectedDataControl.Invalidate();
        }

        /// <summary>
        /// Offers a save only when points have been deleted from the open cloud; fileName is then
        /// set to the cloud's name and is otherwise left as passed in.
        /// </summary>
        public bool CanSave(ref string fileName)
        {
            if (CurrentOctree == null)
                return false;
            if (CurrentOctree.PointsDeleted)
            {
                fileName = CurrentOctree.Name;
                return true;
            }

            return false;
        }

        public bool SaveModel()
        {
            SaveCurrentProject();
            return true;
        }

        public bool SaveModelAs()
        {
            SaveCurrentProject();
            return true;
        }

        public bool CloseFile()
        {
            // The window title returns to the language string MW_0057 only when the close went
            // ahead.
            if (CloseCurrentProject())
            {
                Parent.Text = Program.Language["MW_0057"];
                return true;
            }

            return false;
        }

        #endregion

        #region Point Cloud Specific

        /// <summary>
        /// Asks for point cloud files. A converted cloud (.pc, .js, .nrgpc) is opened directly, and
        /// only one may be chosen. Raw scan files are converted into one cloud written as
        /// name.nrgpc beside the first file, and an existing output can be reopened or rebuilt.
        /// </summary>
        public void OpenPointCloud()
        {
            var d = new OpenFileDialog();
            d.Multiselect = true;
            // The dialog starts in the project's own folder when that folder exists.
            if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null &&
                Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name))
                d.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
            d.Filter =
                        "Converted Point Cloud (*.pc; *.js; *.nrgpc;) | *.pc; *.js; *.nrgpc; | " +
                        "Point Cloud Files (*.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf;) | *.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf;";
            if (d.ShowDialog() == DialogResult.OK)
            {
                var files = new List<string>();
                foreach (var s in d.FileNames)
                {
                    // One missing file aborts the whole choice after a message naming it.
                    if (!File.Exists(s))
                    {
                        BELMETOMessageBox.Show(string.Format(Program.Language["MB_0005"], s), Program.Language["MB_0004"]);
                        return;
                    }

                    files.Add(s);
                }

                // The first file's extension alone decides the path, compared case-insensitively
                // through ToUpper.
                if (files[0].ToUpper().EndsWith(".JS") || files[0].ToUpper().EndsWith(".PC") ||
                    files[0].ToUpper().EndsWith(".NRGPC"))
                {
                    if (files.Count >= 2)
                    {
                        BELMETOMessageBox.Show(Program.Language["MB_0006"], Program.Language["MB_0004"]);
                        return;
                    }

                    OpenProjectFile(files[0], false);
                }
                else
                {
                    var name = "";
                    // Several files merge into one cloud whose name the user confirms, defaulting
                    // to the first file's name; cancelling the prompt ends the call.
                    if (files.Count > 1) {
                        var p = new UserPrompt(Program.Language["UP_0001"], Program.Language["UP_0002"],
                        Path.GetFileNameWithoutExtension(files[0]), false);
                        if (p.ShowDialog() == DialogResult.OK)
                            name = p.Value;
                        else
                            return;
                    } else {
                        name = Path.GetFileNameWithoutExtension(files[0]);
                    }
                    // Output paths sit beside the first file; for example, C:\scans\a.las with
                    // name a gives C:\scans\a.nrgpc and the folder C:\scans\a\.
                    var file = Path.GetDirectoryName(files[0]) + "\\" + name + ".nrgpc";
                    var dir = Path.GetDirectoryName(files[0]) + "\\" + name + "\\";
                    // Yes opens the existing cloud. No asks again, and a second Yes deletes the
                    // .nrgpc and only the data subfolder before converting afresh. Cancel, or No
                    // to the second question, does nothing.
                    if (File.Exists(file))
                    {
                        var exists = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0007"], file),
                            Program.Language["MB_0008"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (exists == DialogResult.Yes)
                        {
                            OpenProjectFile(file, false);
                        }
                        else if (exists == DialogResult.No)
                        {
                            var e =
                                BELMETOMessageBox.Show(Program.Language["MB_0009"], Program.Language["MB_0010"],
                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            if (e == DialogResult.Yes)
                            {
                                File.Delete(file);
                                if (Directory.Exists(dir + "data"))
                                    Directory.Delete(dir + "data", true);
                                ConvertPointCloud(files, name, dir, file);
                            }
                        }
                    }
                    else
                    {
                        ConvertPointCloud(files, name, dir, file);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a converted cloud (.nrgpc) into this view: any cloud already open is closed first
        /// (its prompts may cancel), the project header and node hierarchy are read on the project
        /// worker, and then both scenes are set up on the cloud with empty selected and filtered
        /// point lists.
        /// </summary>
        public void OpenProjectFile(string filepath, bool isRecent = false)
        {
            if (!File.Exists(filepath))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0005"], filepath), Program.Language["MB_0004"]);
                return;
            }
            // The project worker is shared, so a second load while one is running is refused with
            // a message.
            if (WorkerPool.ProjectWorker.IsBusy)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0034"], "BELRORO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Closing the current cloud can be declined in its prompts, which leaves it open and
            // stops the load.
            if (CurrentOctree != null && !CloseCurrentProject())
            {
                return;
            }

            Cursor = Cursors.WaitCursor;
            Program.MainForm.StartProgressBar(Program.Language["MB_0153"], marqueeProgress: true);
            Octree octree = new Octree(filepath);
            // The intensity converter is set before loading so the loaded cloud uses the current
            // application setting.
            octree.IntensityConverter = ApplicationSettings.PointCloud.IntensityConverter;
            WorkerPool.ProjectWorkerDoWork = delegate
            {
                // Reads the header and node hierarchy on the worker thread; an exception here
                // surfaces as args.Error.
                octree.LoadStateFromDisk();
            };
            WorkerPool.ProjectWorkerCompleted = delegate (object sender, RunWorkerCompletedEventArgs args)
            {
                WorkerPool.ProjectWorker.DoWork -= WorkerPool.ProjectWorkerDoWork;
                WorkerPool.ProjectWorker.RunWorkerCompleted -= WorkerPool.ProjectWorkerCompleted;
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed)
                    {
                        return;
                    }
                    Cursor = Cursors.Default;
                    Program.MainForm.EndProgressBar();
                    // On failure CurrentOctree is left as it is, so a cloud closed at the start of
                    // the call stays closed.
                    if (args.Error != null || octree.Root == null)
                    {
                        BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    CurrentOctree = octree;
                    // B holds the cloud's tight bounds; its centre is the origin
                    // LoadBackgroundModel subtracts from X and Y.
                    B = CurrentOctree.TightBounds;
                    selectedDataControl.SelectedPoints = new List<CloudPoint>();
                    selectedDataControl.FilteredPoints = new List<CloudPoint>();
                    originalDataControl.PointsCount = CurrentOctree.NumAccepted;
                    selectedDataControl.PointsCount = 0;
                    settings.originalPoints = originalDataControl.PointsCount;
                    settings.selectedPoints = 0;
                    propertyMainScene.SelectedObject = settings;
                    // The cloud's working folder is remembered, and the user data file is cleared
                    // because it belonged to the previous cloud.
                    ApplicationSettings.Window.CloudPath = CurrentOctree.WorkDir;
                    ApplicationSettings.Window.UserDataFile = "";
                    if (Parent != null)
                    {
                        Parent.Text = CurrentOctree.Name;
                    }
                    Program.MainForm.SetupTitle(CurrentOctree.Name);

                    // The original scene loads the cloud; the selection scene waits for a
                    // selection. The mouse handlers are taken off first, so a reopened view has
                    // them once.
                    SetDownOriginalDataScene();
                    SetUpOriginalDataScene();
                    // Nothing has been edited yet, so user data and chainages count as saved.
                    SavedUserData = true;
                    SavedChainages = true;
                    // Any earlier timer is disposed, so only one backup timer runs. RunBackup
                    // first fires five minutes after opening and then every five minutes on a
                    // thread-pool thread.
                    backupTimer?.Dispose();
                    backupTimer = new System.Threading.Timer(RunBackup, null, TimeSpan.FromMinutes(5.0), TimeSpan.FromMinutes(5.0));
                }
            };
            WorkerPool.ProjectWorker.DoWork += WorkerPool.ProjectWorkerDoWork;
            WorkerPool.ProjectWorker.RunWorkerCompleted += WorkerPool.ProjectWorkerCompleted;
            WorkerPool.ProjectWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Every scene is closed at least once. The original and selection scenes also lose their
        /// handlers and are invalidated and closed again; other scene types are only closed.
        /// </summary>
        public void ClearScene(BELRORO.Controls.PCScene s)
        {
            s.CloseScene();

            if (s.Type == SceneType.ORIGINAL)
            {
                originalDataControl.Invalidate();
                SetDownOriginalDataScene();
                s.CloseScene();
            }
            else if (s.Type == SceneType.SELECTION)
            {
                selectedDataControl.Invalidate();
                SetDownSelectedData();
                s.CloseScene();
            }
        }

        /// <summary>
        /// Frees a section's GPU buffers through the main form and then closes its scene.
        /// </summary>
        public void ClearSection(SimpleSection s)
        {
            // Always takes the first remaining key, so the loop ends only if
            // UnloadBufferFromDictionary removes that key from PointBuffers.
            while (s.PointBuffers.Count > 0)
                Program.MainForm.UnloadBufferFromDictionary(s, s.PointBuffers, s.PointBuffers.Keys.First());
            // Only the one-time buffer keyed "cPoint" is unloaded through the main form; the rest
            // of OneTimeBuffers is just cleared below.
            Program.MainForm.UnloadBufferFromDictionary(s, s.OneTimeBuffers, "cPoint");
            s.PointBuffers.Clear();
            s.OneTimeBuffers.Clear();
            s.CloseScene();
        }

        /// <summary>
        /// Same flow as the raw-scan path of OpenPointCloud, except that the file filter follows
        /// fileFormat, files that no longer exist are skipped without a message, and different
        /// prompts are shown when the output exists.
        /// </summary>
        public void ImportPointCloud(PointCloudFileFormat fileFormat)
        {
            var d = new OpenFileDialog();
            d.Multiselect = true;
            d.Title = Program.Language["MB_0117"];
            // Only the default filter offers .laz; the ASCII and default filters also accept .pts.
            switch (fileFormat)
            {
                case PointCloudFileFormat.ASCII:
                    d.Filter = "Point Cloud Files (*.xyz; *.txt; *.csv; *.gpf; *.pts) | *.xyz; *.txt; *.csv; *.gpf; *.pts";
                    break;
                case PointCloudFileFormat.E57:
                    d.Filter = "Point Cloud Files (*.e57;) | *.e57;";
                    break;
                case PointCloudFileFormat.LAS:
                    d.Filter = "Point Cloud Files (*.las;) | *.las";
                    break;
                default:
                    d.Filter = "Point Cloud Files (*.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf; *.pts) | *.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf; *.pts";
                    break;
            }
            if (Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name != null &&
                Directory.Exists(Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name))
                d.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name;
            if (d.ShowDialog() == DialogResult.OK)
            {
                var files = new List<string>();
                foreach (var s in d.FileNames)
                {
                    if (File.Exists(s))
                    {
                        files.Add(s);
                    }
                }

                var name = "";
                if (files.Count > 1)
                {
                    var p = new UserPrompt(Program.Language["UP_0001"], Program.Language["UP_0002"],
                        Path.GetFileNameWithoutExtension(files[0]), false);
                    if (p.ShowDialog() == DialogResult.OK)
                        name = p.Value;
                    else
                        return;
                }
                else
                {
                    name = Path.GetFileNameWithoutExtension(files[0]);
                }
                var file = Path.GetDirectoryName(files[0]) + "\\" + name + ".nrgpc";
                var dir = Path.GetDirectoryName(files[0]) + "\\" + name + "\\";
                // The choice of outcomes matches OpenPointCloud: Yes opens the existing cloud, and
                // No followed by Yes deletes the .nrgpc and data folder and converts again.
                if (File.Exists(file))
                {
                    var exists =
                        BELMETOMessageBox.Show(string.Format(Program.Language["MB_0016"], name),
                            Program.Language["MB_0017"],
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (exists == DialogResult.Yes)
                    {
                        OpenProjectFile(file, false);
                    }
                    else if (exists == DialogResult.No)
                    {
                        var e = BELMETOMessageBox.Show(Program.Language["MB_0171"], Program.Language["MB_0172"],
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        if (e == DialogResult.Yes)
                        {
                            File.Delete(file);
                            if (Directory.Exists(dir + "data"))
                                Directory.Delete(dir + "data", true);
                            ConvertPointCloud(files, name, dir, file);
                        }
                    }
                }
                else
                {
                    ConvertPointCloud(files, name, dir, file);
                }
            }
        }

        #endregion

        /// <summary>
        /// Replaces each ASCII entry in files (.xyz, .csv, .gpf, .txt, .pts) with a temporary .bin
        /// holding the same points, keeping list order. It adds every temporary path to cleanUp. It
        /// returns false only when the ASCII import dialog is cancelled, leaving files unchanged;
        /// with no ASCII files it returns true at once.
        /// </summary>
        public bool GetFormatsFromFiles(List<string> files, List<string> cleanUp)
        {
            var formats = new List<AsciiFormat>();
            var asciis = new List<string>();
            foreach (var file in files) {
                var f = file.ToUpper();
                if (f.EndsWith(".XYZ") || f.EndsWith(".CSV") || f.EndsWith(".GPF") || f.EndsWith(".TXT") || f.EndsWith(".PTS"))
                    asciis.Add(file);
            }

            if (asciis.Count >= 1) {
                var f = new AsciiImportDialog(asciis);
                if (f.ShowDialog() != DialogResult.OK)
                    return false;
                // Formats are paired with ASCII files by order: each ASCII file met in files takes
                // the next format from the front of this list.
                formats = f.Formats;                
                var offsetMode = f.OffsetMode;
                for (var i = 0; i < files.Count; i++) {
                    var file = files[i];
                    if (asciis.Contains(file))
                    {
                        var format = formats.First();
                        formats.RemoveAt(0);
                        var minBand = new List<double>();
                        var maxBand = new List<double>();
                        if (file.ToUpper().EndsWith(".PTS")) {
                            maxBand.Add(-2048); //Default min intensity for PTS
                            maxBand.Add(2047); //Default max intensity for PTS
                        }
                        var name = Path.GetFileNameWithoutExtension(file);
                        var extension = Path.GetFileName(file).Replace(name, "");
                        // For C:\d\scan.xyz the name is scan, the extension .xyz, and the
                        // temporary file is C:\d\scantemp.bin.
                        var dirFilename = file.Replace(name, name + "temp").Replace(extension, ".bin");
                        // On a clash, a random suffix from 1 to 9999 is tried until the name is
                        // free, for example scantemp4821.bin; NextDouble()*9999+1 lies in [1,
                        // 10000) before the int cast.
                        if (File.Exists(dirFilename)) {
                            var r = new Random();
                            while (File.Exists(dirFilename)) {
                                dirFilename = file.Replace(name, name + "temp" + ((int)(r.NextDouble() * 9999 + 1)).ToString()).Replace(extension, ".bin");
                            }
                        }
                        // The path is recorded before any point is written, so a partly written
                        // file is still listed for cleanup.
                        cleanUp.Add(dirFilename);
                        var r2 = new AsciiReader(file, format, minBand, maxBand);
                        var w = new BinPointWriter(dirFilename);
                        double x = 0, y = 0, z = 0;
                        byte intensity = 0, classification = 0, edgeOfFlightLine = 0;
                        ushort ang = 0;
                        var min = new Bounds();
                        // Offset mode 0 copies points unchanged. Mode 1 moves them by the chosen
                        // alignment, falling back to a plain copy when the alignment file does not
                        // exist.
                        if (offsetMode == 0) {                            
                            while (r2.ReadNextPoint(ref x, ref y, ref z, ref intensity, ref classification, ref edgeOfFlightLine, ref ang)) {
                                w.Write(x, y, z, intensity, classification, edgeOfFlightLine, ang);
                                min.Update(x, y, z);                                
                            }
                        } else if (offsetMode == 1)
                        {
                            if (!File.Exists(f.AlignmentPath))
                            {
                                while (r2.ReadNextPoint(ref x, ref y, ref z, ref intensity, ref classification, ref edgeOfFlightLine, ref ang))
                                {
                                    w.Write(x, y, z, intensity, classification, edgeOfFlightLine, ang);
                                    min.Update(x, y, z);
                                }
                            }
                            else
                            {
                                // An exception while loading the alignment or moving points
                                // switches to a plain copy of the remaining points. Points already
                                // written stay in the file, and the reader continues from where it
                                // stopped.
                                try
                                {
                                    var align = new Alignment();
                                    align.LoadNST(f.AlignmentPath);
                                    while (r2.ReadNextPoint(ref x, ref y, ref z, ref intensity, ref classification,
                                        ref edgeOfFlightLine, ref ang))
                                    {
                                        var truePoint = new AlignmentVector5();
                                        // Points for which the horizontal alignment gives no
                                        // chainage and offset are written unchanged.
                                        if (align.Horizontal.GetChainageAndOffset(new Point2D(x, y), ref truePoint))
                                        {
                                            // pHoriz is the alignment point at the point's
                                            // chainage with zero offset. horizBearing runs from
                                            // the scan point to it, and grade is the vertical
                                            // level there. The point's distance along that bearing
                                            // line is found; then, in a plane of distance and
                                            // height, PRC steps OffsetLength from (distance, z)
                                            // towards (StringOffsetX, grade + StringOffsetY). The
                                            // first result is laid out from pHoriz along
                                            // horizBearing for the new X and Y, and the second
                                            // becomes the new height.
                                            var pHoriz = align.Horizontal.CoordsAtChAndOffset(truePoint.chainage, 0);
                                            var horizBearing = Trig.RPC(x, y, pHoriz.X, pHoriz.Y, 1);
                                            var grade = align.Vertical.GradeLevel(truePoint.chainage);
                                            double lidarDistAlongHoriz = 0;
                                            double lidarOffsetFromHoriz = 0;
                                            Trig.DistanceAndOffsetFromLine(pHoriz.X, pHoriz.Y, horizBearing, x, y, ref lidarDistAlongHoriz, ref lidarOffsetFromHoriz);
                                            var pTarget = Trig.RPC(lidarDistAlongHoriz, z, f.StringOffsetX, grade + f.StringOffsetY, 1);
                                            double strPX = 0, strPY = 0;
                                            Trig.PRC(lidarDistAlongHoriz, z, pTarget, f.OffsetLength, ref strPX, ref strPY, 1);
                                            double x_coord = 0, y_coord = 0;
                                            Trig.PRC(pHoriz.X, pHoriz.Y, horizBearing, strPX, ref x_coord, ref y_coord, 1);
                                            w.Write(x_coord, y_coord, strPY, intensity, classification, edgeOfFlightLine, ang);
                                            min.Update(x_coord, y_coord, strPY);
                                        }
                                        else
                                        {
                                            w.Write(x, y, z, intensity, classification, edgeOfFlightLine, ang);
                                            min.Update(x, y, z);
                                        }
                                    }
                                }
                                catch {
                                    while (r2.ReadNextPoint(ref x, ref y, ref z, ref intensity, ref classification, ref edgeOfFlightLine, ref ang))
                                    {
                                        w.Write(x, y, z, intensity, classification, edgeOfFlightLine, ang);
                                        min.Update(x, y, z);
                                    }
                                }
                            }
                        }


                        // Bounds gathered from every written point go in before the writer closes,
                        // and files[i] now names the .bin so later steps read the converted data.
                        r2.Close();
                        w.WriteBounds(min);
                        w.Close();
                        files[i] = dirFilename;
                    }
                }
            }            
            return true;
        }

        /// <summary>
        /// Walks the octree depth-first from node. A node whose plan bounds miss visibleArea is
        /// skipped along with all its children. Each node met either adds its selected points to
        /// the count and Z range or writes them. minZ and maxZ only narrow from what the caller
        /// passes in, so they should start at extreme values. Cancellation is checked on entry to
        /// each node.
        /// </summary>
        private void FindSelectedPoints(Bounds visibleArea, OctreeNode node, ref float minZ, ref float maxZ, ref long pointsCount, ref BackgroundWorker worker, ref DoWorkEventArgs args, PointWriter writer = null, bool isCount = false)
        {
            if (worker.CancellationPending)
            {
                args.Cancel = true;
                return;
            }
            if (!visibleArea.Intersects2D(node.Bounds))
            {
                return;
            }
            ExportSelectedPointsFromNode(node, writer, isCount, ref minZ, ref maxZ, ref pointsCount, ref worker, ref args);
            if (node.Children != null)
            {
                foreach (var nodeChild in node.Children)
                {
                    if (nodeChild != null)
                        FindSelectedPoints(visibleArea, nodeChild, ref minZ, ref maxZ, ref pointsCount, ref worker, ref args, writer, isCount);
                }
            }
        }
        /// <summary>
        /// Collects in pre-order every node whose plan bounds meet visibleArea, with no file check
        /// and no cancellation check.
        /// </summary>
        private void FindExportNodes(Bounds visibleArea, OctreeNode node, ref List<OctreeNode> exportNodes)
        {
            if (!visibleArea.Intersects2D(node.Bounds))
                return;
            exportNodes.Add(node);
            if (node.Children != null)
            {
                foreach (var nodeChild in node.Children)
                {
                    if (nodeChild != null)
                        FindExportNodes(visibleArea, nodeChild, ref exportNodes);
                }
            }
        }
        /// <summary>
        /// Handles one node whose point file exists under the working folder at
        /// data\r\&lt;FilePath&gt;.bin. Selection and deselection zones are first narrowed to those
        /// whose 3D bounds meet the node's bounds, and a node with no unfiltered selection zone is
        /// skipped before its points are loaded.
        /// </summary>
        private void ExportSelectedPointsFromNode(OctreeNode node, PointWriter writer, bool isCount, ref float minZ, ref float maxZ, ref long pointsCount, ref BackgroundWorker worker, ref DoWorkEventArgs args)
        {
            try
            {
                if (node == null)
                    return;
                if (File.Exists(CurrentOctree.WorkDir + "\\data\\r\\" + node.FilePath + ".bin"))
                {

                    if (worker.CancellationPending)
                    {
                        args.Cancel = true;
                        return;
                    }

                    var selectZones = new List<ZonePolygon>();
                    var deselectZones = new List<ZonePolygon>();
                    foreach (var yesZone in Geometry.SelectionZones) {
                        if (yesZone.Filtered)
                            continue; //Don't include filtered select zones
                        if (!node.Bounds.Intersects3D(yesZone.Bounds))
                            continue;
                        selectZones.Add(yesZone);
                    }
                    if (selectZones.Count == 0)
                        return;
                    foreach (var noZone in Geometry.DeselectionZones)
                    {
                        if (!node.Bounds.Intersects3D(noZone.Bounds))
                            continue;
                        deselectZones.Add(noZone);
                    }

                    var points = node.LoadIntoStore();
                    // A point is kept when it lies inside a selection zone's 3D bounds and polygon
                    // in plan, and inside no nearby deselection zone by the same test. The first
                    // matching selection zone settles the point; for example, a point in zone A
                    // and in deselection zone D is dropped.
                    foreach (var p in points) {
                        var add = false;

                        //Find all possible select zones, and set add based on in select zone
                        foreach (var yesZone in selectZones) {
                            if (yesZone.Bounds.IsInside(p.X, p.Y, p.Z) && yesZone.InPoly2D(p.X, p.Y)) {
                                add = true;

                                //Find all possible deselect zones,  and clear add based on being in deselect zone
                                foreach (var noZone in deselectZones) {
                                    if (noZone.Bounds.IsInside(p.X, p.Y, p.Z) && noZone.InPoly2D(p.X, p.Y)) {
                                        add = false;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        if (!add)
                            continue; //Check if point should be added
                        // Counting mode only updates the count and Z range and writes nothing, so
                        // writer may then be null.
                        if (isCount)
                        { //If counting, do the necessary calculations
                            pointsCount++;
                            if (p.Z < minZ)
                                minZ = (float)p.Z;
                            if (p.Z > maxZ)
                                maxZ = (float)p.Z;
                        }
                        else
                        {
                            //Write if not counting
                            writer.Write(p);
                        }
                    }
                }
            }
            catch
            {
                // Any failure skips the rest of this node. If the cloud has been closed meanwhile,
                // the whole walk is cancelled as well.
                if (CurrentOctree == null)
                {
                    worker.CancelAsync();
                }
            }
        }
        /// <summary>
        /// Writes every user line vertex with a code. The first vertex gets StartLineCode plus
        /// "/ST", the last vertex of a closed polyline gets Code plus "/CLOSE", and all others get
        /// Code. Because the first-vertex test comes first, a polyline's start keeps "/ST".
        /// </summary>
        private void ExportLines(PointWriter writer)
        {
            foreach (var line in Geometry.Lines)
            {
                foreach (var p in line.Points)
                {
                    if (p == line.Points.First())
                    {
                        writer.WriteLinePoint(p.X, p.Y, p.Z, line.StartLineCode + "/ST");
                    }
                    else if (p == line.Points.Last() && line.IsPoly)
                    {
                        writer.WriteLinePoint(p.X, p.Y, p.Z, line.Code + "/CLOSE");
                    }
                    else
                    {
                        writer.WriteLinePoint(p.X, p.Y, p.Z, line.Code);
                    }
                }
            }
        }
        /// <summary>
        /// Timer callback that backs up lines, points, zones and filtered points while a cloud is
        /// open. It writes to a .temp file beside BackupPath, for example backup.temp beside
        /// backup.bak, and only then replaces the old backup, so an interrupted write leaves the
        /// previous backup in place.
        /// </summary>
        private void RunBackup(object state)
        {
            try
            {
                if (CurrentOctree == null)
                    return;
                if (Geometry.Lines.Count <= 0 && Geometry.Points.Count <= 0 && Geometry.SelectionZones.Count <= 0 && Geometry.DeselectionZones.Count <= 0 && File.Exists(ApplicationSettings.Window.BackupPath)) {
                    File.Delete(ApplicationSettings.Window.BackupPath);
                }
                // The temporary file shares the backup's folder and name, with only the extension
                // changed to .temp.
                var tempPath = Path.ChangeExtension(ApplicationSettings.Window.BackupPath, ".temp");
                var writer = new BinWriter(tempPath, CurrentOctree.FilePath);
                if (Geometry.Lines.Count > 0)
                    writer.WriteLines(Geometry.Lines);
                if (Geometry.Points.Count > 0)
                    writer.WritePoints(Geometry.Points);
                if (Geometry.SelectionZones.Count > 0)
                    writer.WriteZones(Geometry.SelectionZones, true);
                if (Geometry.DeselectionZones.Count > 0)
                    writer.WriteZones(Geometry.DeselectionZones, false);
                // Filtered points come from the selection scene and are written only when there
                // are some.
                if (selectedDataControl.FilteredPoints != null && selectedDataControl.FilteredPoints.Count > 0)
                    writer.WriteFilteredPoints(selectedDataControl.FilteredPoints);
                writer.Close();
                // File.Move does not overwrite, so the old backup is deleted first.
                if (File.Exists(ApplicationSettings.Window.BackupPath))
                    File.Delete(ApplicationSettings.Window.BackupPath);
                File.Move(tempPath, ApplicationSettings.Window.BackupPath);
            }
            catch { }

        }
    }
}
