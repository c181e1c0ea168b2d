/*
 * Display helpers for the point cloud view. They export the scene as a PNG with a world file,
 * format a two-point measurement into the cogo output box, show the picked point's properties and
 * indicator, move the camera to an alignment chainage, and stream octree nodes in and out as the
 * visible area changes. UpdateVisibleBounds does the heaviest work: on the UI thread it stops any
 * running render job, then a background worker unloads nodes that are out of view or finer than
 * the requested spacing, loads the needed nodes level by level in parallel, and hands each level
 * back to the UI thread through Invoke. The WorkerPool render worker and CurrentOctree's node
 * lists are shared between that worker and the UI thread. CloseCogoOutput returns to the tab that
 * OpenCogoOutput stored, so the two are meant to be called in that order.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;

using BELMETO;
using BELMETO.Maths;
using BELMETO.Models;

using BELRORO.Modes;
using BELRORO.Forms;
using BELRORO.Controls;
using BELRORO.Services;

#endregion

namespace BELRORO.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        /// <summary>
        /// Creates a .png from the main control and saves that to 
        /// a separate file with a .wld file for Google Maps and BIM360
        /// overlay.
        /// </summary>
        public void TakeGeoReferencedPng()
        {
            // Without a loaded octree there is nothing drawn to export, so the user gets an error
            // and no dialog opens.
            if (CurrentOctree == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0028"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The wait cursor is set before the dialog opens, so every early return below must put
            // the default cursor back itself.
            Cursor = Cursors.WaitCursor;

            PCScene sceneControl = GetCurrentScene();
            SaveFileDialog fd = new SaveFileDialog()
            {
                Title = Program.Language["MB_0029"],
                Filter = @"PNG Files (*.png) | *.png"
            };

            // The dialog opens in the project's own folder, built as the project path followed by
            // the project name.
            if (Program.ProjectController.CurrentProject.ProjectPath + @"\" + Program.ProjectController.CurrentProject.Name != null)
            {
                fd.InitialDirectory = Program.ProjectController.CurrentProject.ProjectPath + @"\" + Program.ProjectController.CurrentProject.Name;
            }


            // Cancelling the save dialog ends the export without writing any file.
            if(fd.ShowDialog() != DialogResult.OK)
            {
                Cursor = Cursors.Default;
                return;
            }

            if (fd.FileName is null)
            {
                Cursor = Cursors.Default;
                return;
            }

            if (fd.FileName == "")
            {
                Cursor = Cursors.Default;
                return;
            }

            // An existing PNG is overwritten only when the user answers Yes; both No and Cancel
            // abort the export.
            if(File.Exists(fd.FileName))
            {
                var result = BELMETOMessageBox.Show(Program.Language["MB_0030"], Program.Language["MB_0031"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result != DialogResult.Yes)
                {
                    Cursor = Cursors.Default;
                    return;
                }
            }

            // take a png
            Bitmap b = new Bitmap(sceneControl.ClientSize.Width,sceneControl.ClientSize.Height);
            // The capture covers the whole client area, so image pixels map one to one onto the
            // screen coordinates used for the world file below.
            Rectangle rect = new System.Drawing.Rectangle(0, 0,sceneControl.ClientSize.Width,sceneControl.ClientSize.Height);
            // DrawToBitmap renders the control as it currently appears into the bitmap, which is
            // then written in PNG format.
            sceneControl.DrawToBitmap(b, rect);
            b.Save(fd.FileName, System.Drawing.Imaging.ImageFormat.Png);

            // calculate the offsets and pixel sizes
            Point3D bottomLeft = sceneControl.GetPointFromScreenPoint(0, 0);
            // Both this point and bottomLeft sit on screen column 0. They differ only in screen
            // row, so their Y difference gives the model height spanned by the image.
            Point3D bottomRight = sceneControl.GetPointFromScreenPoint(0, sceneControl.ClientSize.Height);
            // widthPixel = x_dist between BL and BR / sceneControl.ClientSize.Width
            // heightPixel = y_dist between BL and BR / sceneControl.ClientSize.Height
            double x_dist = sceneControl.GetPointFromScreenPoint(sceneControl.ClientSize.Width, 0).X - bottomLeft.X;
            double y_dist = bottomRight.Y - bottomLeft.Y;
            // Each pixel's size is that span divided by the pixel count. For example, a span of
            // 400 units over 800 pixels gives 0.5 units per pixel.
            double widthPixel = x_dist / sceneControl.ClientSize.Width;
            double heightPixel = y_dist / sceneControl.ClientSize.Height;

            // The world file takes the PNG's folder and base name with a .wld extension, so it
            // sits beside the image it describes.
            string wldPath = Path.GetDirectoryName(fd.FileName) + @"\" + Path.GetFileNameWithoutExtension(fd.FileName) + ".wld";
            // Any earlier world file of the same name is deleted first so the new one replaces it
            // entirely.
            if (File.Exists(wldPath))
            {
                File.Delete(wldPath);
            }
            // The six lines follow the world file layout: X pixel size, two rotation terms written
            // as 0, Y pixel size, then the model X and Y of the reference corner.
            TextWriter writer = new StreamWriter(wldPath);
            // The invariant culture keeps a dot as the decimal separator whatever the machine's
            // locale is, so GIS readers can parse the numbers.
            writer.WriteLine(widthPixel.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine("0");
            writer.WriteLine("0");
            writer.WriteLine(heightPixel.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(bottomLeft.X.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(bottomLeft.Y.ToString(CultureInfo.InvariantCulture));
            writer.Close();

            Cursor = Cursors.Default;

            // The success message is shown only after the cursor is restored, so it appears with a
            // normal pointer.
            BELMETOMessageBox.Show(Program.Language["MB_0032"], Program.Language["MB_0033"], MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        /// <summary>
        /// Turns the first two points of the scene's temporary line into a five-row report
        /// (bearing, horizontal distance, slope distance, height difference and ratio) with the
        /// labels and numbers aligned in columns, and sends it to the cogo output box.
        /// </summary>
        public void UpdatePointToPointInfo(BELRORO.Controls.Scene scene)
        {
            // Without a temporary line, or with fewer than two points on it, no measurement
            // exists, and the current output is left as it is.
            if (scene.TempLine == null)
            {
                return;
            }

            if (scene.TempLine.Points.Count <  2)
            {
                return;
            }

            double brg = 0;
            double dist = 0;

            Point3D first = scene.TempLine.Points[0];
            Point3D second = scene.TempLine.Points[1];

            // RPC fills brg and dist through ref from the plan (X,Y) coordinates of the two
            // points. Any points on the line after the second are ignored.
            Trig.RPC(first.X, first.Y, second.X, second.Y, ref brg, ref dist);

            string bearing = "";
            int maxCount = 0;
            int bearCount = 0, distCount = 0,slopeCount = 0,ratioCount = 0;

            // maxCount starts as the width of the bearing's integer part. A DMS string is given a
            // fixed width of 9. In radians or grads, the number of digits before the decimal point
            // is counted, so 12.345 counts as 2.
            switch (ApplicationSettings.Window.BrgFormat)
            {
                case "Degrees":
                    bearing = Trig.DegToDMS(Trig.RadToDeg(brg));
                    maxCount = 9;
                    break;
                case "Rads":
                    bearing = brg.ToString("0.000");
                    maxCount = Math.Floor(brg).ToString().Count();
                    break;
                case "Grads":
                    bearing = Trig.RadToGrad(brg).ToString("0.000");
                    maxCount = Math.Floor(Trig.RadToGrad(brg)).ToString().Count();
                    break;
                // An unrecognised format leaves the bearing empty with a width of 0, and the
                // remaining rows still print.
                default:
                    break;
            }

            bearCount = maxCount;
            // The separate bearing and distance boxes are updated before the report is built.
            UpdateBearingDistance(bearing, dist);
            // horizDist is the plan distance, spaceDist adds the Z difference to give the 3D slope
            // distance, and vertDist keeps its sign, so the first point lying lower gives a
            // negative value.
            double horizDist = Math.Sqrt((first.X - second.X) * (first.X - second.X) + (first.Y - second.Y) * (first.Y - second.Y));
            double spaceDist = Math.Sqrt((first.X - second.X) * (first.X - second.X) + (first.Y - second.Y) * (first.Y - second.Y) + (first.Z - second.Z) * (first.Z - second.Z));
            double vertDist = first.Z - second.Z;
            // This is double division, so a zero vertDist gives infinity or NaN instead of an
            // exception, and the ratio row still prints.
            double ratio = horizDist / vertDist;

            // Each count is the digit length of the value's whole-number part, and it is used to
            // right-align the numbers. A minus sign counts as one character.
            distCount = Math.Floor(horizDist).ToString().Count();
            slopeCount = Math.Floor(spaceDist).ToString().Count();
            ratioCount = Math.Floor(vertDist).ToString().Count();
            int finalCount = Math.Floor(ratio).ToString().Count();

            var maxVal = new List<int>();
            maxVal.Add(distCount);
            maxVal.Add(slopeCount);
            maxVal.Add(ratioCount);
            maxVal.Add(finalCount);

            // maxCount becomes the widest integer part across all five rows, which sets the right
            // alignment. For example, if the widest is 9 and horizDist is 123.456 with a count of
            // 3, then 6 spaces go in front of that number.
            maxVal.ForEach(n =>
            {
                if (n > maxCount)
                {
                    maxCount = n;
                }
            });

            // max indent
            string str1 = Program.Language["PC_0006"] + ":   ";
            string str2 = Program.Language["PC_0008"] + ":   ";
            string str3 = Program.Language["PC_0009"] + ":   ";
            string str4 = Program.Language["PC_0010"] + ":   ";
            string str5 = Program.Language["PC_0011"] + " 1:    ";
            // minIndent becomes the length of the longest localized label, so all five value
            // columns start at the same position whatever the language.
            int minIndent = 0;
            if(str1.Length > minIndent)
            {
                minIndent = str1.Length;
            }
            if (str2.Length > minIndent)
            {
                minIndent = str2.Length;
            }
            if (str3.Length > minIndent)
            {
                minIndent = str3.Length;
            }
            if (str4.Length > minIndent)
            {
                minIndent = str4.Length;
            }
            if (str5.Length > minIndent)
            {
                minIndent = str5.Length;
            }

            // Each shorter label is padded with trailing spaces up to that longest length.
            while (str1.Length < minIndent)
            {
                str1 += " ";
            }

            while (str2.Length < minIndent)
            {
                str2 += " ";
            }

            while (str3.Length < minIndent)
            {
                str3 += " ";
            }

            while (str4.Length < minIndent)
            {
                str4 += " ";
            }

            while (str5.Length < minIndent)
            {
                str5 += " ";
            }

            string result = "";
            // Each row is the label, then the padding for its number, then the value. Distances
            // and the ratio use three decimals, and rows end in CRLF for the Windows text box.
            result += str1 + new string(' ', maxCount - bearCount) + bearing + "\r\n";
            result += str2 + new string(' ', maxCount - distCount) + horizDist.ToString("0.000") + "\r\n";
            result += str3 + new string(' ', maxCount - slopeCount) + spaceDist.ToString("0.000") + "\r\n";
            result += str4 + new string(' ', maxCount - ratioCount) + vertDist.ToString("0.000") + "\r\n";
            result += str5 + new string(' ', maxCount - finalCount) + ratio.ToString("0.000");

            // Setting the output also makes the cogo result box visible.
            UpdateCogoOutput(result);
        }

        /// <summary>
        /// The current tab index is stored before switching to tab 1, so that CloseCogoOutput can
        /// return the user to where they were.
        /// </summary>
        public void OpenCogoOutput()
        {
            tabDisplayStartIndex = tabDisplay.SelectedIndex;
            tabDisplay.SelectedIndex = 1;
        }

        /// <summary>
        /// The result box is shown each time it is written, so a caller does not need to open it
        /// first.
        /// </summary>
        public void UpdateCogoOutput(string newOutput)
        {
            entryCogoResult.Visible = true;
            entryCogoResult.Text = newOutput;
        }

        /// <summary>
        /// Clears and hides the cogo result. It switches tabs back only if the user is still on tab
        /// 1, so a tab the user picked in the meantime is not overridden.
        /// </summary>
        public void CloseCogoOutput()
        {
            entryCogoResult.Text = "";
            entryCogoResult.Visible = false;

            if(tabDisplay.SelectedIndex == 1)
            {
                tabDisplay.SelectedIndex = tabDisplayStartIndex;
            }
        }

        /// <summary>
        /// The distance here is shown to two decimals, while the cogo report above uses three.
        /// </summary>
        public void UpdateBearingDistance(string brg,double dist)
        {
            entryBearing.Text = brg;
            entryDistance.Text = dist.ToString("0.00");
        }

        /// <summary>
        /// Loads and unloads point cloud files from the main
        /// data panel based on their viewing extents.
        /// </summary>
        /// <param name="s">The current scene</param>
        /// <param name="spacing">The desired spacing (e.g. point density) of display</param>
        /// <param name="visibleArea">The visible area to query points for</param>
        public void UpdateVisibleBounds(PointCloudScene s, double spacing, Bounds visibleArea)
        {
            // cancel all worker threads
            if(WorkerPool.RenderWorker.IsBusy)
            {
                // A cancel request is only a flag. The running job notices it at its next
                // CancellationPending check.
                WorkerPool.RenderWorker.CancelAsync();
            }

            // The wait pumps the message loop because the worker finishes each level with Invoke,
            // which blocks until the UI thread runs it. Without DoEvents, the UI thread and the
            // worker would wait on each other here. CancelAsync is repeated on every pass.
            while(WorkerPool.RenderWorker.IsBusy)
            {
                Application.DoEvents();
                WorkerPool.RenderWorker.CancelAsync();
            }

            // This check comes after cancellation, so clearing the octree still stops any job that
            // is streaming its nodes.
            if (CurrentOctree == null)
            {
                return;
            }

            // Cancellation support must be on before the job starts, or CancelAsync would throw.
            WorkerPool.RenderWorker.WorkerSupportsCancellation = true;

            // our main thread
            WorkerPool.RenderWorkerDoWork = (sender, e) =>
            {
                // remove nodes from the picture
                // if they are outside of the visible bounds
                // or if they arent a high enough level
                switch(s.Type)
                {
                    // In the original scene, the nodes at level 3 or lower are always kept as a
                    // base layer. Any other node is unloaded and removed from LoadedNodes if it is
                    // outside the visible plan area or its spacing is finer than requested. The
                    // index advances only when nothing was removed, because RemoveAt shifts the
                    // next node into slot i.
                    case SceneType.ORIGINAL:
                        for(int i = 0; i < CurrentOctree.LoadedNodes.Count; )
                        {
                            if(WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            if (CurrentOctree.LoadedNodes[i] == null)
                            {
                                i++;
                                continue;
                            }

                            if(CurrentOctree.LoadedNodes[i].Level <= 3)
                            {
                                i++;
                                continue;
                            }

                            if(CurrentOctree.LoadedNodes.Count <= i)
                            {
                                break;
                            }

                            if (!visibleArea.Intersects2D(CurrentOctree.LoadedNodes[i].Bounds) ||
                                spacing > CurrentOctree.LoadedNodes[i].Spacing)
                            {
                                // The node frees its own data and is marked as not rendered before
                                // it leaves the list.
                                OctreeNode on = CurrentOctree.LoadedNodes[i];
                                on.UnloadNode();
                                CurrentOctree.LoadedNodes[i].IsRendered = false;
                                CurrentOctree.LoadedNodes.RemoveAt(i);
                            }
                            else
                            {
                                i++;
                            }
                        }
                        break;
                    // The selection scene follows the same keep and remove rules, but its data
                    // lives in the scene's point buffers keyed by the node's file path, so removal
                    // goes through the main form's buffer dictionary.
                    case SceneType.SELECTION:
                        for (int i = 0; i < CurrentOctree.SelectedLoadedNodes.Count; )
                        {
                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            if (CurrentOctree.SelectedLoadedNodes[i] == null)
                            {
                                i++;
                                continue;
                            }

                            if (CurrentOctree.SelectedLoadedNodes.Count <= i)
                            {
                                break;
                            }

                            if (CurrentOctree.SelectedLoadedNodes[i].Level <= 3)
                            {
                                i++;
                                continue;
                            }

                            
                            if (!visibleArea.Intersects2D(CurrentOctree.SelectedLoadedNodes[i].Bounds) ||
                                spacing > CurrentOctree.SelectedLoadedNodes[i].Spacing)
                            {
                                string path = CurrentOctree.SelectedLoadedNodes[i].FilePath;
                                Program.MainForm.UnloadBufferFromDictionary(s,s.PointBuffers, path);
                                CurrentOctree.SelectedLoadedNodes[i].IsSelectedRendered = false;
                                CurrentOctree.SelectedLoadedNodes.RemoveAt(i);
                            }
                            else
                            {
                                i++;
                            }
                        }
                        break;
                }

                // ctype fixes the colouring for this scene type before any node loads. The nodes
                // that UpdateNodeVisibility leaves in nodesNotLoaded are the ones loaded below.
                List<OctreeNode> nodesNotLoaded = new List<OctreeNode>();
                ColorType ctype = ApplicationSettings.PointCloud.GetColorType(s.Type);
                UpdateNodeVisibility(spacing, visibleArea, CurrentOctree.Root, s, e, ref nodesNotLoaded);

                // sort nodes by level
                Dictionary<int, List<OctreeNode>> sortedByLevel = new Dictionary<int, List<OctreeNode>>();
                // Despite its name, lowestLevel ends up holding the highest level found. The loops
                // below use it as their upper bound.
                int lowestLevel = 0;
                // Nodes are grouped by octree level so that coarse levels load and appear before
                // finer ones.
                foreach (OctreeNode node in nodesNotLoaded)
                {
                    if (node.Level > lowestLevel)
                    {
                        lowestLevel = node.Level;
                    }

                    if (sortedByLevel.ContainsKey(node.Level))
                    {
                        sortedByLevel[node.Level].Add(node);
                    }
                    else
                    {
                        sortedByLevel.Add(node.Level, new List<OctreeNode>() { node });
                    }
                }


                if (s.Type == SceneType.ORIGINAL)
                {
                    // Levels are processed from 0 upward. Each level is fully loaded before the
                    // next starts, so a cancellation stops before any finer detail is loaded.
                    for (int i = 0; i <= lowestLevel; i++)
                    {
                        if (sortedByLevel.ContainsKey(i))
                        {
                            List<OctreeNode> lon = sortedByLevel[i];

                            // At most four nodes load at once. A node that sees a cancellation
                            // after loading drops its vertex and colour arrays, so they are never
                            // handed on.
                            Parallel.ForEach(lon, new ParallelOptions() { MaxDegreeOfParallelism = 4 }, (node) =>
                            {
                                node.LoadVertices(ctype);
                                if (WorkerPool.RenderWorker.CancellationPending)
                                {
                                    node.Vertices = null;
                                    node.Colors = null;
                                    return;
                                }
                            });

                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            // The loaded level is added on the UI thread, because the scene and
                            // its node lists are used there. Nodes go into the SceneNodes list for
                            // the original data control only if that entry already exists.
                            Invoke(new MethodInvoker(() =>
                            {
                                if (CurrentOctree.SceneNodes == null)
                                {
                                    CurrentOctree.SceneNodes = new Dictionary<object, List<OctreeNode>>();
                                }

                                List<OctreeNode> loadedNodes;
                                if (CurrentOctree.SceneNodes.TryGetValue(originalDataControl, out loadedNodes))
                                {
                                    foreach (OctreeNode node in lon)
                                    {
                                        loadedNodes.Add(node);
                                    }
                                }

                                // Only batches of 30 or more nodes trigger a repaint per level.
                                // Smaller batches wait for the single repaint in the completed
                                // handler.
                                if (lon.Count >= 30)
                                {
                                    s.Invalidate();
                                }
                            }));
                        }
                    }

                    return;
                }

                // The selection scene loads vertex data clipped by the model bounds and the
                // selection and deselection zones. The worker is passed along so the load can look
                // at its cancellation state.
                if (s.Type == SceneType.SELECTION)
                {
                    for (int i = 0; i <= lowestLevel; i++)
                    {
                        if (sortedByLevel.ContainsKey(i))
                        {
                            List<OctreeNode> lon = sortedByLevel[i];

                            Parallel.ForEach(lon, new ParallelOptions() { MaxDegreeOfParallelism = 4 }, (node) =>
                            {
                                node.LoadVertexData(ctype, s.ModelBounds, WorkerPool.RenderWorker.CancellationPending, WorkerPool.RenderWorker, Geometry.SelectionZones, Geometry.DeselectionZones);
                                if (WorkerPool.RenderWorker.CancellationPending)
                                {
                                    node.Vertices = null;
                                    node.Colors = null;
                                    return;
                                }
                            });

                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            Invoke(new MethodInvoker(() =>
                            {
                                foreach (OctreeNode node in lon)
                                {
                                    // Nodes whose arrays were cleared by a cancellation are
                                    // skipped. The others are uploaded as buffers keyed by file
                                    // path, recorded as selected and rendered, and then have their
                                    // arrays released, since the buffer now holds the data.
                                    if (node.Vertices != null && node.Colors != null)
                                    {
                                        Program.MainForm.LoadBufferToDictionary(s, s.PointBuffers, node.FilePath, node.Vertices, node.Colors);
                                        CurrentOctree.SelectedLoadedNodes.Add(node);
                                        node.IsSelectedRendered = true;
                                        node.Vertices = null;
                                        node.Colors = null;
                                    }
                                }

                                if (lon.Count >= 30)
                                {
                                    s.Invalidate();
                                }
                            }));
                        }
                    }
                }
            }; 
            
            // worker thread complete event
            WorkerPool.RenderWorkerCompleted = (sender, e) =>
            {
                // cleanup
                WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                // The handlers are unsubscribed when the job ends, so the next call can attach new
                // handlers without the old ones also running.
                WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;

                // A full collection runs here to reclaim the vertex arrays released while loading.
                GC.Collect();
                // The close lock keeps the form from closing between the IsClosed check and the
                // repaint. A cancelled job does not repaint, because a newer job is taking its
                // place.
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed || e.Cancelled)
                        return;
                    s.Invalidate();
                }
            };

            // The handlers are stored in WorkerPool before they are subscribed, which lets the
            // completed handler unsubscribe exactly these instances.
            WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
            WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;

            // The job runs on the worker's thread, so this method returns at once and nodes arrive
            // in the scene level by level.
            WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Updates the visible bounds in a 3D scene
        /// </summary>
        /// <param name="s"></param>
        /// <param name="cameraPos"></param>
        /// <param name="originalDist"></param>
        /// <param name="originalWidth"></param>
        public void UpdateVisibleBounds3D(PointCloudScene s, Point3D cameraPos, double originalDist, int originalWidth)
        {
            // cancel all worker threads
            if (WorkerPool.RenderWorker.IsBusy)
            {
                // Uses the same cancel-and-wait sequence as UpdateVisibleBounds, so any running
                // render job has stopped when this method returns. After that it only turns
                // cancellation support on and starts no new job.
                WorkerPool.RenderWorker.CancelAsync();
            }

            while (WorkerPool.RenderWorker.IsBusy)
            {
                Application.DoEvents();
                WorkerPool.RenderWorker.CancelAsync();
            }

            if (CurrentOctree == null)
            {
                return;
            }

            WorkerPool.RenderWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Updates the settings for the point cloud view with
        /// whichever point is passed
        /// </summary>
        /// <param name="point">the currently selected point</param>
        /// <param name="hasCode">indicates if the point has a code</param>
        /// <param name="code">the code of the point</param>
        /// <param name="showPopup">indicates if a popup should be displayed with changed properties</param>
        public void UpdateCurrentPoint(double x, double y, double z, byte r, byte g, byte b, bool hascode = false, string code = "", bool showPopup = false)
        {
            // The picked point's colour is stored fully opaque, along with its coordinates and
            // code, in the settings object shown in the property grid.
            settings.lastPointColor = Color.FromArgb(255, r, g, b);
            settings.lastPointX = x;
            settings.lastPointY = y;
            settings.lastPointZ = z;
            settings.lastCode = code;

            // The code field in the settings is turned on or off to match whether the point
            // carries a code.
            if (hascode)
            {
                settings.EnableCodeSetting();
            }
            else
            {
                settings.DisableCodeSetting();
            }

            // populate chainage and depth below bridge if
            // an alignment has been added to the pointcloud
            double chainageFromBelow = 1e+20;
            double offsetFromBelow = 1e+20;
            if (Program.FileController.CurrentAlignment != null)
            {
                AlignmentVector5 outAv = new AlignmentVector5();

                // get chainage of closest alignment point to point
                if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(new Point2D(settings.lastPointX, settings.lastPointY), ref outAv))
                {
                    // successfully calculated chainage
                    chainageFromBelow = outAv.chainage;
                    offsetFromBelow = outAv.offset;
                    
                    // A design shape offset can be found only when at least one shape item is
                    // defined.
                    if (Geometry.ShapeControl != null && Geometry.ShapeControl.ShapeItems != null && Geometry.ShapeControl.ShapeItems.Count >= 1)
                    {
                        // calc offset to point
                        double grade;
                        // The vertical alignment's level and grade at the chainage, together with
                        // the cant, position the design shape at that section.
                        double level = Program.FileController.CurrentAlignment.Vertical.GradeLevel(outAv.chainage, out grade);
                        Shape shape = Geometry.ShapeControl.GetShape(outAv.chainage, Program.FileController.CurrentAlignment, level, Program.FileController.CurrentAlignment.GetCantAtChainage(outAv.chainage), grade, ShapeType.Design);
                        double shapeDistance = 0;
                        double shapeOffset = 0;
                        if (shape != null)
                        {
                            // The distance from the shape is measured in section coordinates, with
                            // the alignment offset across and the point's Z up.
                            shape.DistanceAndOffsetFromShape(outAv.offset, settings.lastPointZ, ref shapeDistance, ref shapeOffset);
                            // The shape outline is generated at the tunnel step size. A point
                            // inside it gets a negative offset, so the sign shows inside or
                            // outside.
                            if (BELMETO.Maths.Geometry.InPoly2D(shape.ExplodeShape(0, 0, ApplicationSettings.Tunnel.StepSize), outAv.offset, settings.lastPointZ))
                            {
                                shapeOffset *= -1;
                            }
                            settings.lastPointOffset = shapeOffset;
                            settings.EnableOffsetSetting();
                        }
                        else
                        {
                            // Each path with no shape offset stores the 1e+20 marker and turns the
                            // offset field off, so no offset left from an earlier point is shown.
                            settings.lastPointOffset = 1e+20;
                            settings.DisableOffsetSetting();
                        }
                    }
                    else
                    {
                        settings.lastPointOffset = 1e+20;
                        settings.DisableOffsetSetting();
                    }
                }
                else
                {
                    // unsuccessful chainage calc
                    settings.lastPointOffset = 1e+20;
                    settings.DisableOffsetSetting();
                }
            }
            else
            {
                settings.lastPointOffset = 1e+20;
                settings.DisableOffsetSetting();
            }

            PCScene sceneControl = GetCurrentScene();

            // The popup opens at the mouse position, without blocking, and is owned by this view.
            if(showPopup)
            {
                // Show pointinfo form
                PointInfoForm form = new PointInfoForm(x, y, z, r, g, b, code, settings.lastPointOffset,chainageFromBelow, offsetFromBelow)
                {
                    Location = Program.MainForm.GetMousePos()
                };
                form.Show(this);
            }
            // Reassigning the settings object makes the property grid show the values just stored.
            propertyMainScene.SelectedObject = settings;


            // update display in main scene
            Point3D pm = sceneControl.ModelBounds.Center;
            double originX = pm.X;
            double originY = pm.Y;

            if(sceneControl.Is2D)
            {
                // 2d display
                double GLPix = Math.Min(sceneControl.Width / sceneControl.ModelBounds.Size.X,
                                   sceneControl.Height / sceneControl.ModelBounds.Size.Y) 
                                   / (sceneControl.CurrentZoom / sceneControl.StartZoom);

                // 14 pixels based on the view
                double size = 14 / GLPix;

                // In 2D the circle is raised to the top of the model bounds.
                z = sceneControl.ModelBounds.Max.Z;

                int index = 0;
                // There are 180 floats because the circle has 60 points with 3 values each. The
                // colour array uses the same R, G, B layout as the X, Y, Z layout.
                float[] data = new float[180];
                float[] dataColor = new float[180];
                float r2 = ApplicationSettings.PointCloud.Indicator2DColor.R/255f;
                float g2 = ApplicationSettings.PointCloud.Indicator2DColor.G / 255f;
                float b2 = ApplicationSettings.PointCloud.Indicator2DColor.B / 255f;

                foreach (Point3D pt in BELMETO.Maths.Geometry.GenerateCircle(x, y, z, size, 60))
                {
                    data[index] = (float)(pt.X - originX);
                    dataColor[index++] = r2;
                    data[index] = (float)(pt.Y - originY);
                    dataColor[index++] = g2;
                    data[index] = (float)pt.Z;
                    dataColor[index++] = b2;
                }

                // The 2D path repaints and returns, so none of the 3D indicator code runs.
                sceneControl.Invalidate();
                return;
            }

            //3d display
            float[] vertexArray = new float[0];
            float[] vertexIndices = new float[0];
            double multiplier = ApplicationSettings.PointCloud.Indicator3DSize;
            float indicatorR = ApplicationSettings.PointCloud.Indicator3DColor.R/255f;
            float indicatorG = ApplicationSettings.PointCloud.Indicator3DColor.G/ 255f;
            float indicatorB = ApplicationSettings.PointCloud.Indicator3DColor.B/ 255f;

            // The sphere's opacity is 1 minus 0.25 for each step of the opacity setting, so the
            // enum value 1 gives 0.75.
            BELMETO.Maths.Geometry.CalcShadedTransparentTriangles(BELMETO.Maths.Geometry.GenerateSphereMap(x, y, z, multiplier, 30),
                ref vertexArray, ref vertexIndices, indicatorR, indicatorG, indicatorB, (float)(1 - 0.25 * (int)ApplicationSettings.PointCloud.Indicator3DOpacity), 
                originX, originY, false);

            // 3d indicator
            List<Point3D> absoluteCorner = new List<Point3D>();
            // Six points lie at the indicator size along each axis, above and below, east and
            // west, north and south of the picked point.
            absoluteCorner.Add(new Point3D(x, y, z + multiplier));
            absoluteCorner.Add(new Point3D(x, y, z - multiplier));

            absoluteCorner.Add(new Point3D(x + multiplier, y, z));
            absoluteCorner.Add(new Point3D(x - multiplier, y, z));

            absoluteCorner.Add(new Point3D(x, y + multiplier, z));
            absoluteCorner.Add(new Point3D(x, y - multiplier, z));

            int index2 = 0;
            // The arrays are sized for 3 floats per point, and the same centre offset is taken
            // from X and Y, with Z left absolute.
            vertexArray = new float[absoluteCorner.Count * 3];
            vertexIndices = new float[absoluteCorner.Count * 3];
            for (int i = 0; i < absoluteCorner.Count; i++)
            {
                Point3D p = absoluteCorner[i];

                vertexArray[index2++] = (float)(p.X - originX);
                vertexArray[index2++] = (float)(p.Y - originY);
                vertexArray[index2++] = (float)p.Z;
            }
            sceneControl.Invalidate();
        }

        /// <summary>
        /// Prompts the user to enter a chainage and turns on Chainage and
        /// Offset of the MainCamera to that location
        /// </summary>
        public void ChOffClick()
        {
            // Both an alignment and a loaded point cloud are required. Each one that is missing
            // stops the method with its own warning.
            if (Program.FileController.CurrentAlignment == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0144"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (CurrentOctree == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0145"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            PCScene sceneControl = GetCurrentScene();
            GoToChainageDialog gtcd = new GoToChainageDialog(Program.FileController.CurrentAlignment);
            // Only Cancel aborts. Any other dialog result uses the chainage and offset that were
            // entered.
            if (gtcd.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            double chainage = gtcd.Chainage;
            double offset = gtcd.Offset;

            // The jump depends on the control mode. Drive-through and street view have their own
            // handling, and when there is no mode the camera moves. Any other mode does nothing.
            if (CurrentControlMode != null)
            {
                if (CurrentControlMode.Mode == ControlModes.DriveThrough)
                {
                    DriveThroughMode dct = CurrentControlMode as DriveThroughMode;
                    if (dct == null)
                    {
                        return;
                    }

                    // In drive-through the camera follows the alignment by chainage alone, so the
                    // offset entered is not used and the displayed coordinates use offset 0 and Z
                    // 0.
                    dct.driveThroughCh = chainage;
                    sceneControl.UpdateDriveThrough(chainage);
                    float Z = 0;
                    ViewContainer.UpdateCoordsFromChOffset(chainage, 0, Geometry.ShapeControl, Z);
                    return;
                }

                if (CurrentControlMode.Mode == ControlModes.StreetView)
                {
                    StreetViewMode cmv = CurrentControlMode as StreetViewMode;
                    if (cmv == null)
                    {
                        return;
                    }

                    // Street view puts the camera at the plan position for the chainage and
                    // offset, at the vertical alignment's grade level.
                    Point2D pt = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chainage, offset);
                    double Z = Program.FileController.CurrentAlignment.Vertical.GradeLevel(chainage);

                    cmv.X = pt.X;
                    cmv.Y = pt.Y;
                    cmv.Z = Z;
                    sceneControl.UpdateStreetView(cmv.X, cmv.Y, cmv.Z);
                    ViewContainer.UpdateCoordsFromChOffset(chainage, offset);
                    return;
                }
            }
            else
            {
                Point2D final = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chainage, offset);
                double finalZ = Program.FileController.CurrentAlignment.Vertical.GradeLevel(chainage);

                // With no control mode, only X and Y are given. The Z is passed as positive
                // infinity, and the entered grade level finalZ is not passed.
                sceneControl.MoveToLocation(final.X, final.Y, double.PositiveInfinity);
                ViewContainer.UpdateCoordsFromChOffset(chainage, offset, Geometry.ShapeControl);
                sceneControl.Invalidate();
            }
        }
    }
}
