/*
 * Handles the point cloud view's tool actions: building a cross section from a click, wiring mouse
 * handlers onto the original and selected scene controls, switching interface and movement modes,
 * and selecting, deselecting and filtering points. Get3DSection and AddFilter run their heavy work
 * on shared BackgroundWorkers from WorkerPool. They store their DoWork and completed lambdas in
 * WorkerPool fields, attach them just before RunWorkerAsync and detach them in the completed
 * handler. Clicks that ask for a section are queued in sectionEvents and thinned out, so only the
 * newest waits behind a running one. Selection state lives in Geometry.SelectionZones and
 * Geometry.DeselectionZones: SelectAll, DeselectAll and AddFilter change it, and Get3DSection
 * reads it, skipping zones that AddFilter flagged as Filtered. Each SetUp and SetDown pair
 * attaches and detaches the same mouse handlers, so the two must alternate or the handlers would
 * be attached twice.
 */
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Services;
using BELRORO.Controls;
using BELRORO.Forms;
using BELRORO.Modes;
using OpenTK;
using SharpGL;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace BELRORO.Views
{
    /// <summary>
    /// represents a point cloud view in the DTM software which is able to show
    /// original scene and a selected scene at the same time.
    /// It is also able to create sections and provide calculations for them.
    /// </summary>
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        /// <summary>
        /// function fort getting a section from a clicked point in the viewport
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        /// <param name="sectionNum"></param>
        private void Get3DSection(PCScene s, MouseEventArgs e, int sectionNum)
        {
            // Each click is queued in sectionEvents, a list shared by every pending call of this
            // method, so that while an earlier section is still being computed only the newest
            // click goes on to start a new one.
            sectionEvents.Add(e);
            // A call waits here until its own event is first in the queue. Application.DoEvents
            // below lets further mouse events run this method again from inside this loop, so
            // several calls can be stacked on the same thread, all watching the same list.
            while (sectionEvents.First() != e)
            {
                //cancel the current worker thread
                WorkerPool.SectionWorker.CancelAsync();

                //large threshold on purpose to only get the most recent ray cast
                if (!WorkerPool.SectionWorker.IsBusy && sectionEvents.Last() == e)
                {
                    // Once the worker is idle and this event is the newest, every older event is
                    // dropped at once. With [A, B, e] the list becomes [e], and the stacked calls
                    // for A and B leave when they find their events gone.
                    sectionEvents.RemoveRange(0, sectionEvents.Count - 1);
                    break;
                }

                // Pumps the message queue so the worker's completed handler can run and new clicks
                // can arrive; without it the worker could never report back while this loop spins
                // on the UI thread.
                Application.DoEvents();

                if (sectionEvents.Count > 2)
                {
                    // With three or more events queued, the one at index 1 is dropped whenever
                    // this event sits behind it. Index 0 (the event whose section is running) and
                    // the newest survive: seen from C, [A, B, C] becomes [A, C].
                    if (sectionEvents.IndexOf(e) > 1)
                    {
                        sectionEvents.RemoveAt(1);
                    }

                }
                // A newer call or the completed handler may have removed this event while messages
                // were pumped; the click is then abandoned without computing anything.
                if (!sectionEvents.Contains(e))
                {
                    return;
                }
            }


            if (!sectionEvents.Contains(e))
            {
                return;
            }


            CrossSection section = new CrossSection();

            // Name and file both come from the loaded octree's path: for a path ending in
            // tunnel1.las, Name is "tunnel1" and File is "tunnel1.las".
            section.Name = Path.GetFileNameWithoutExtension(CurrentOctree.FilePath);
            section.File = Path.GetFileName(CurrentOctree.FilePath);

            // Both are captured by the DoWork lambda below, which fills them from the section's
            // left and right centre points.
            double bearing = 0f, lineDist = 0f;

            // Cancellation is only a request; the DoWork handler honours it at its
            // CancellationPending checks.
            if (WorkerPool.SectionWorker.IsBusy)
            {
                WorkerPool.SectionWorker.CancelAsync();
            }

            if (CurrentInterfaceMode?.Mode == InterfaceModes.LiveSection)
            {
                s.UnloadRenderItem(RenderItemType.TempLine);
                s.UnloadRenderItem(RenderItemType.PointIndicator);
                s.UnloadRenderItem(RenderItemType.PointIndicatorAxis);
            }

            // Runs on a background thread and captures s, e and section from this call. Each stage
            // is followed by a CancellationPending check, so a newer click can stop the run
            // between the ray cast, the bounds, the point gathering and the shape lookup.
            WorkerPool.SectionWorkerDoWork = (sender, args) =>
            {
                //check for cancellations
                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }


                //find the closest point in the scene and create the bounds

                double bX = 0f, bY, bZ;
                bY = bZ = 0f;
                byte red = 0, green = 0, blue = 0;
                ushort intensity = 0;
                // The ray through the clicked pixel is searched for the nearest point, whose
                // position and colour land in bX, bY, bZ and the colour variables. ORIGINAL scenes
                // search the octree, SELECTION scenes also pass the filtered points and both zone
                // lists, and any other scene type cancels.
                switch (s.Type)
                {
                    case SceneType.ORIGINAL:
                        if (
                            !OctreeInterop.FindClosestPoint(s.GetRayFromScreenPoint(e.X, e.Y), CurrentOctree, ref bX, ref bY,
                                ref bZ, ref red, ref green, ref blue, ref intensity, ref WorkerPool.SectionWorker, args))

                        {
                            // A failed search marks the run cancelled, so the completed handler
                            // only drops the click from the queue.
                            args.Cancel = true;
                            return;
                        }
                        break;

                    case SceneType.SELECTION:
                        if (
                            !OctreeInterop.FindClosePointFromSelection(s.GetRayFromScreenPoint(e.X, e.Y), s.FilteredPoints,
                                Geometry.SelectionZones, Geometry.DeselectionZones, CurrentOctree, ref bX, ref bY, ref bZ, ref red,
                                ref green, ref blue, ref intensity, ref WorkerPool.SectionWorker, args))
                        {
                            args.Cancel = true;
                            return;
                        }
                        else
                        {
                            break;
                        }
                    default:
                        args.Cancel = true;
                        return;
                }




                //check for cancellations;
                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }

                //generate section bounds from centerpoints
                if (CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
                {
                    // Live sections need at least two temp line points, and Points[1] is passed
                    // before Points[0]. With fewer points the run returns without setting Cancel,
                    // so the completed handler still passes this section on without any bounds or
                    // points gathered.
                    if (s.TempLine.Points.Count >= 2)
                    {
                        //calculate a section based on these two points
                        section.GenerateBoundsFromLineAndSweepDistance(s.TempLine.Points[1], s.TempLine.Points[0],
                            ApplicationSettings.Section.SweepDistance);
                    }
                    else
                    {
                        return;
                    }
                }
                else if (ApplicationSettings.Section.UsePerpendicularSection && s.TempLine.Points.Count >= 1)
                {
                    // With perpendicular sections on and at least one temp line point, the section
                    // is oriented from the line's last point towards the clicked point.
                    // Subtracting 1.5π is the same as adding π/2 modulo 2π, a quarter turn from
                    // that direction.
                    Point3D lastPoint = s.TempLine.Points.Last();

                    double perpendicularAngle = Trig.RPC(lastPoint.X, lastPoint.Y, bX, bY, 1f);

                    section.GenerateBoundsFromPoints(bX, bY, ApplicationSettings.Section.Length,
                        ApplicationSettings.Section.SweepDistance, perpendicularAngle - Math.PI * 1.5);
                }
                else
                {

                    Vector3 cameraPosition = s.CameraPosition;

                    // Otherwise the direction runs from the camera to the clicked point. The model
                    // bounds' centre is added to the camera's X and Y before comparing them with
                    // bX and bY, and the same quarter-turn offset is applied.
                    double angle = Trig.RPC(cameraPosition.X + s.ModelBounds.Center.X, cameraPosition.Y + s.ModelBounds.Center.Y, bX, bY, 1f);
                    section.GenerateBoundsFromPoints(bX, bY,
                        ApplicationSettings.Section.Length, ApplicationSettings.Section.SweepDistance,
                        angle - Math.PI * 1.5);
                }

                // This ref overload of Trig.RPC fills bearing from the section's left and right
                // centre points, and that value becomes section.Bearing.
                Trig.RPC(section.SectionCenterLeft.X, section.SectionCenterLeft.Y, section.SectionCenterRight.X,
                    section.SectionCenterRight.Y, ref bearing, ref lineDist, 1f);


                section.ClippingBox.UpdateBounds(s.ModelBounds);
                section.Bearing = bearing;

                //stop here if the section is locked
                if (ApplicationSettings.Section.SectionLocked)
                {
                    // A locked section stops once its bounds and bearing are set, so no points are
                    // gathered. Because args.Cancel stays false, the completed handler still
                    // passes the section to UpdateCrossSection.
                    return;
                }

                //check for cancellations;
                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }


                if (s.Type == SceneType.SELECTION)
                {
                    // Zones that AddFilter has flagged Filtered are left out here; their points
                    // come from s.FilteredPoints through GetPointsFromFilter a few lines below
                    // instead.
                    List<ZonePolygon> tempPolygons = Geometry.SelectionZones.Where(a => !a.Filtered).ToList();
                    if (
                        !CurrentOctree.Root.GetSectionFromSelectionWithoutClosest(ref section, tempPolygons,
                            Geometry.DeselectionZones, ref WorkerPool.SectionWorker, args))
                    {
                        // Like the empty-points return below, this ends the run without setting
                        // Cancel, so the completed handler takes its non-cancelled path.
                        return;
                    }
                    //the section has been updated

                    //check to see if interface mode is line related
                    if (CurrentInterfaceMode != null)
                    {
                        if (CurrentInterfaceMode.Mode == InterfaceModes.AddLine || CurrentInterfaceMode.Mode == InterfaceModes.AddPoint)
                        {
                            section.ClosestPoint = new CloudPoint(bX, bY, bZ);
                        }
                    }

                    //if the user clicked on the view, the selectiontype is ploygon AND the selected zone has filtered points
                    if (s.FilteredPoints != null)
                    {
                        OctreeInterop.GetPointsFromFilter(s.FilteredPoints, ref section);
                    }

                    if (section.OriginalPoints.Count <= 0)
                    {
                        return;
                    }


                    // Calculations start from the gathered original points.
                    section.CalculationPoints = section.OriginalPoints;

                    // In selection scenes the clicked point is stored here whatever the interface
                    // mode, after the mode-dependent assignment above.
                    section.ClosestPoint = new CloudPoint(bX, bY, bZ);
                }
                else
                {
                    if (!CurrentOctree.Root.GetSectionWithoutClosest(ref section, ref WorkerPool.SectionWorker, args))
                    {
                        return;
                    }

                    section.CalculationPoints = section.OriginalPoints;

                    //check to see if interface mode is line related
                    if (CurrentInterfaceMode != null)
                    {
                        // Original scenes keep the clicked point only in the AddLine, AddPoint and
                        // InsertPointOnLine modes; otherwise ClosestPoint stays as
                        // GetSectionWithoutClosest left it.
                        if (
                            (CurrentInterfaceMode.Mode == InterfaceModes.AddLine ||
                             CurrentInterfaceMode.Mode == InterfaceModes.AddPoint) ||
                            CurrentInterfaceMode.Mode == InterfaceModes.InsertPointOnLine)
                        {
                            section.ClosestPoint = new CloudPoint(bX, bY, bZ);
                        }
                    }
                }

                // Copies the section bounds' Y range into the clipping box's Z range. With section
                // Y from 12.0 to 18.5 the box spans Z 12.0 to 18.5, keeping the X and Y it took
                // from the model bounds above.
                section.ClippingBox.Bounds.Max.Z = section.SectionBounds.Max.Y;
                section.ClippingBox.Bounds.Min.Z = section.SectionBounds.Min.Y;

                if (ApplicationSettings.Section.ShowBounds)
                {
                    Point3D center = s.ModelBounds.Center;
                    float[] indicies = new float[0];
                    float[] vertices = new float[0];
                    // The borders are built with the model centre's X and Y as offsets and zero
                    // for Z.
                    section.ClippingBox.SetBoundsBorders(ref indicies, ref vertices, center.X, center.Y,0, 1f, .953f, 0.0588f);





                    //check for cancellations;
                    if (WorkerPool.SectionWorker.CancellationPending)
                    {
                        args.Cancel = true;
                        return;
                    }
                }

                //check to see if we are looking for intersecting shapes in model space
                if (ApplicationSettings.Section.LockToAlignment || TunnelMode)
                {
                    // Design shapes are looked up only in live section mode, only with alignment
                    // locking or tunnel mode on, an alignment loaded, at least one shape item, and
                    // Program.GetTunnel() returning true.
                    if (CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
                    {
                        if (Program.FileController.CurrentAlignment != null && Geometry.ShapeControl != null &&
                            Geometry.ShapeControl.ShapeItems != null && Geometry.ShapeControl.ShapeItems.Count >= 1)
                        {


                            if (Program.GetTunnel())
                            {
                                section.GetSectionShapes(Program.FileController.CurrentAlignment,
                                    Geometry.ShapeControl, ApplicationSettings.Tunnel, ref WorkerPool.SectionWorker);

                                //if section found, calculate it and display it in live section mode
                                if (section.DesignShape != null)
                                {
                                    // Results are calculated only when GetSectionShapes set a
                                    // DesignShape on the section.
                                    SectionView.CalculateSectionResults(section, -1);
                                }
                            }
                        }

                    }
                }

                //check for cancellations
                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }
                return;//DoWork
            };

            //this event is called after by the RunWorkerAsync method (after function is computed)
            WorkerPool.SectionWorkerCompleted = (sender, args) =>
            {
                // The shared worker keeps its subscriptions between runs, so both handlers are
                // detached first; otherwise the next call would add its own handlers beside these
                // and both sets would run.
                WorkerPool.SectionWorker.DoWork -= WorkerPool.SectionWorkerDoWork;
                WorkerPool.SectionWorker.RunWorkerCompleted -= WorkerPool.SectionWorkerCompleted;



                // CloseLock and IsClosed keep this handler from touching controls while the main
                // form shuts down; a closed form returns before sectionEvents is updated.
                lock (Program.MainForm.CloseLock)
                {
                    //if the program is closed return here
                    if (Program.MainForm.IsClosed) return;

                    // Decremented for each run that finishes while the form is open, whether
                    // cancelled or not.
                    numSections--;
                    if (args.Cancelled)
                    {
                        // A cancelled run only removes its click from the queue, which lets a
                        // waiting newer call move to the front.
                        sectionEvents.Remove(e);
                        return;
                    }

                    s.Invalidate();
                    // The scene is redrawn and the finished section is handed to
                    // UpdateCrossSection.
                    UpdateCrossSection(section,false);

                    if (CurrentInterfaceMode != null)
                    {
                        if (CurrentInterfaceMode.Mode == InterfaceModes.AddLine)
                        {
                            // In AddLine mode the readout shows the bearing and distance from the
                            // temp line's last point to the clicked point. If either point is
                            // missing, it is cleared to an empty bearing and zero.
                            if (s.TempLine != null && s.TempLine.Points.Count >= 1 && section != null &&
                                section.ClosestPoint != null)
                            {
                                Point3D rayCastStart = s.TempLine.Points.Last();
                                CloudPoint rayCastEnd = section.ClosestPoint;

                                double dir = 0f;
                                double dist = 0f;
                                Trig.RPC(rayCastStart.X, rayCastStart.Y, rayCastEnd.X, rayCastEnd.Y, ref dir, ref dist, 1f);

                                // The distance from Trig.RPC is overwritten by Vector.Fn3DDistance
                                // over all three coordinates, so only dir is kept from that call.
                                dist = Vector.Fn3DDistance(rayCastStart.X, rayCastStart.Y, rayCastStart.Z,
                                    rayCastEnd.X, rayCastEnd.Y, rayCastEnd.Z);
                                // dir is formatted according to
                                // ApplicationSettings.Window.BrgFormat before display.
                                UpdateBearingDistance(Conversions.GetBrgFromFormat(ApplicationSettings.Window.BrgFormat, dir), dist);
                            }
                            else
                            {
                                UpdateBearingDistance("", 0);
                            }
                        }
                    }

                    // Removing the click last is what releases the next queued call waiting in the
                    // loop at the top of Get3DSection.
                    sectionEvents.Remove(e);
                }
            };//WorkerCompleted

            // Attached just before the worker starts and detached by the completed handler, so
            // each run has only this call's pair of handlers.
            WorkerPool.SectionWorker.DoWork += WorkerPool.SectionWorkerDoWork;
            WorkerPool.SectionWorker.RunWorkerCompleted += WorkerPool.SectionWorkerCompleted;
            //start the thread to get the section
            WorkerPool.SectionWorker.RunWorkerAsync();
        }

        /// <summary>
        /// setup the original data control
        /// </summary>
        private void SetUpOriginalDataScene()
        {

            //initialize the original data scene
            originalDataControl.InitializeBounds(B);


            //hook up event handlers
            originalDataControl.MouseMove += OriginalData_MouseMove;
            originalDataControl.MouseWheel += OriginalData_MouseWheel;
            originalDataControl.MouseUp += OriginalData_MouseUp;
            originalDataControl.MouseDown += OriginalData_MouseDown;

            // Invalidate goes through Invoke when this runs off the control's thread, since a
            // control must be redrawn on the thread that created it.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { originalDataControl.Invalidate(); }));
            }
            else
            {
                originalDataControl.Invalidate();
            }
        }

        /// <summary>
        /// take down the original data control
        /// </summary>
        private void SetDownOriginalDataScene()
        {
            // Removes the four handlers SetUpOriginalDataScene attached; it must run before that
            // setup is repeated, or every mouse event would reach the handlers twice.
            originalDataControl.MouseMove -= OriginalData_MouseMove;
            originalDataControl.MouseWheel -= OriginalData_MouseWheel;
            originalDataControl.MouseUp -= OriginalData_MouseUp;
            originalDataControl.MouseDown -= OriginalData_MouseDown;
        }

        /// <summary>
        /// setup the selected data control view
        /// </summary>
        /// <param name="b"></param>
        /// <param name="isDeselect"></param>
        private void SetUpSelectedData(Bounds b, bool isDeselect = false)
        {
            // SelectAll passes the new whole-cloud polygon's bounds here, after calling
            // SetDownSelectedData.
            selectedDataControl.InitializeBounds(b);

            //hook up event handlers
            selectedDataControl.MouseMove += SelectedData_MouseMove;
            selectedDataControl.MouseWheel += SelectedData_MouseWheel;
            selectedDataControl.MouseUp += SelectedData_MouseUp;
            selectedDataControl.MouseDown += SelectedData_MouseDown;

            selectedDataControl.Invalidate();
        }

        /// <summary>
        /// take down the selected data control
        /// </summary>
        private void SetDownSelectedData()
        {
            // Pairs with SetUpSelectedData; SelectAll calls this first so the mouse handlers are
            // never attached twice.
            selectedDataControl.MouseMove -= SelectedData_MouseMove;
            selectedDataControl.MouseWheel -= SelectedData_MouseWheel;
            selectedDataControl.MouseUp -= SelectedData_MouseUp;
            selectedDataControl.MouseDown -= SelectedData_MouseDown;

        }

        #region InterfaceModes

        /// <summary>
        /// function to set the interface mode to pick point
        /// </summary>
        private void PickPoint()
        {
            // Both earlier modes are unchecked before the check, so a refused request still leaves
            // them unchecked.
            UncheckLastMovementMode();
            UncheckLastInterfaceMode();

            if (CanActivateMode(InterfaceModes.PickPoint))
            {
                CheckModeButton(InterfaceModes.PickPoint, true);
                CurrentInterfaceMode = new PickPointMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                // The warning names the requested mode and the current control mode through the
                // MB_0055 format string.
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.PickPoint, CurrentControlMode.Mode), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region MovementModes

        /// <summary>
        /// function that sets the movement mode to zoom window
        /// </summary>
        private void ZoomWindow()
        {
            // Zoom window works only on a 2D scene; in 3D the user is warned and the toolbar
            // button is released again.
            if (!GetCurrentScene().Is2D)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(MovementModes.ZoomWindow, false);
                return;
            }

            // Movement modes change only while no control mode is active; otherwise the warning
            // names the control mode in the way, as in ZoomRealTime and Pan.
            if (CurrentControlMode == null)
            {
                UncheckLastMovementMode(true);
                CheckModeButton(MovementModes.ZoomWindow, true);
                CurrentMovementMode = new ZoomWindowMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], MovementModes.ZoomWindow, CurrentControlMode.Mode), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// function the sets the movement mode to zoomrealtime
        /// </summary>
        private void ZoomRealTime()
        {
            if (CurrentControlMode == null)
            {
                UncheckLastMovementMode(true);
                CheckModeButton(MovementModes.ZoomRealTime, true);
                CurrentMovementMode = new ZoomRealTimeMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], MovementModes.ZoomRealTime, CurrentControlMode.Mode), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// function that "zooms" to the bounds of the model
        /// </summary>
        private void ZoomExtents()
        {
            var glControl = GetCurrentScene();
            glControl.ResetZoomToExtents(true,false);

        }

        /// <summary>
        /// function that sets the movement mode to rotate
        /// </summary>
        private void Rotate()
        {
            // Rotate has no else branch, so with a control mode active it does nothing and shows
            // no message; unlike Pan it also does not check a mode button.
            if (CurrentControlMode == null)
            {
                if (CurrentInterfaceMode != null)
                {
                    // Polygon selection, polygon deselection and point dragging are turned off
                    // before orbiting starts, and the scene is redrawn.
                    if (CurrentInterfaceMode.Mode == InterfaceModes.SelectByPolygon || CurrentInterfaceMode.Mode == InterfaceModes.DeselectByPolygon || CurrentInterfaceMode.Mode == InterfaceModes.DragPoint)
                    {
                        UncheckLastInterfaceMode();
                        GetCurrentScene().Invalidate();
                    }
                }

                UncheckLastMovementMode(true);
                CurrentMovementMode = new OrbitMode(GetCurrentScene());

                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
        }

        /// <summary>
        /// function that sets the movement mode to pan
        /// </summary>
        private void Pan()
        {
            if (CurrentControlMode == null)
            {
                UncheckLastMovementMode(true);
                CheckModeButton(MovementModes.Pan, true);
                CurrentMovementMode = new PanMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], MovementModes.Pan, CurrentControlMode.Mode), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


        }

        #endregion

        #region Manual Selection

        /// <summary>
        /// function that sets the interface mode to manual selection
        /// </summary>
        private void SelectByPolygon()
        {
            UncheckLastMovementMode();
            UncheckLastInterfaceMode();

            //show the button as pressed mode if manual selection is available

            PCScene glControl = GetCurrentScene();
            // The previous modes were already unchecked above, so asking for polygon selection in
            // a 3D view leaves them unchecked and only shows the warning.
            if (!glControl.Is2D)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.SelectByPolygon, false);
                return;
            }

            if (CanActivateMode(InterfaceModes.SelectByPolygon))
            {
                CheckModeButton(InterfaceModes.SelectByPolygon, true);
                CurrentInterfaceMode = new SelectPolygonMode(glControl);
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.SelectByPolygon, CurrentControlMode.Mode), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.SelectByPolygon, false);
            }

        }

        /// <summary>
        /// function that sets the interface mode to remove selection
        /// </summary>
        private void DeselectByPolygon()
        {
            UncheckLastMovementMode();
            UncheckLastInterfaceMode();

            if (!GetCurrentScene().Is2D)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.DeselectByPolygon, false);
                return;
            }

            if (CanActivateMode(InterfaceModes.DeselectByPolygon))
            {
                CheckModeButton(InterfaceModes.DeselectByPolygon, true);
                CurrentInterfaceMode = new DeselectPolygonMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.DeselectByPolygon, CurrentControlMode.Mode), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.DeselectByPolygon, false);
            }

        }


        /// <summary>
        /// function that sets the interface mode to select within polygon
        /// </summary>
        private void SelectWithinClosedLine()
        {
            UncheckLastMovementMode();
            UncheckLastInterfaceMode();

            // Unlike the polygon tools, selecting within a closed line has no 2D check.
            if (CanActivateMode(InterfaceModes.SelectWithinClosedLine))
            {
                CheckModeButton(InterfaceModes.SelectWithinClosedLine, true);
                CurrentInterfaceMode = new SelectWithinClosedLineMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.SelectWithinClosedLine, CurrentControlMode.Mode), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// selects all points in the model
        /// </summary>
        private void SelectAll()
        {
            if (CurrentOctree == null) { return; }

            // Any exception in this block is swallowed without a message, so a failure part way
            // through leaves the steps already done in place.
            try
            {
                // Existing deselection zones would be lost, so only a Yes answer continues; No and
                // Cancel both leave everything unchanged.
                if (Geometry.DeselectionZones != null && Geometry.DeselectionZones.Count > 0)
                {
                    if (BELMETOMessageBox.Show(Program.Language["MB_0209"], Program.Language["TT_0017"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // The new zone is a rectangle over the model bounds B, with corners in the order
                // min/min, min/max, max/max, max/min. For B from (0,0) to (10,5) the points are
                // (0,0), (0,5), (10,5) and (10,0), all at Z 0.
                ZonePolygon poly = new ZonePolygon();
                //location type is 0 so it's ok here
                poly.Points.Add(new Point3D((float)B.Min.X, (float)B.Min.Y, 0));
                poly.Points.Add(new Point3D((float)B.Min.X, (float)B.Max.Y, 0));
                poly.Points.Add(new Point3D((float)B.Max.X, (float)B.Max.Y, 0));
                poly.Points.Add(new Point3D((float)B.Max.X, (float)B.Min.Y, 0));
                poly.CalculateBounds(B);
                poly.SetID(0);
                // As the prompt says, the whole-cloud zone replaces every selection and
                // deselection zone.
                Geometry.SelectionZones.Clear();
                Geometry.DeselectionZones.Clear();
                Geometry.SelectionZones.Add(poly);

                SavedUserData = false;

                // Earlier selected and filtered points are unloaded and their lists cleared, since
                // the new zone replaces whatever they came from.
                selectedDataControl.UnloadRenderItem(RenderItemType.SelectedPoints);
                selectedDataControl.SelectedPoints.Clear();
                selectedDataControl.UnloadRenderItem(RenderItemType.FilteredPoints);
                selectedDataControl.FilteredPoints.Clear();

                // The selected control is torn down and set up again on the new bounds; tearing it
                // down first keeps its mouse handlers from being attached twice.
                SetDownSelectedData();
                SetUpSelectedData(poly.Bounds);

                // The selected count is taken from the octree's NumAccepted, not counted from
                // points inside the polygon.
                selectedDataControl.PointsCount = CurrentOctree.NumAccepted;
                settings.selectedPoints = selectedDataControl.PointsCount;

                propertyMainScene.Refresh();
                GetCurrentScene().Invalidate();
                selectedDataControl.Invalidate();

            }
            catch { }

        }

        /// <summary>
        /// deslects all of the points in the model
        /// </summary>
        private void DeselectAll()
        {
            if (CurrentOctree == null)
            { return; }


            // As in SelectAll, any exception here is swallowed and earlier steps stay done.
            try
            {

                // && binds tighter than ||, so confirmation is asked when either zone list exists
                // and is non-empty.
                if (Geometry.SelectionZones != null && Geometry.SelectionZones.Count > 0 || (Geometry.DeselectionZones!=null && Geometry.DeselectionZones.Count>0))
                {
                    if (BELMETOMessageBox.Show(Program.Language["MB_0209"], Program.Language["TT_0018"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                selectedDataControl.UnloadRenderItem(RenderItemType.SelectedPoints);
                selectedDataControl.SelectedPoints.Clear();
                selectedDataControl.UnloadRenderItem(RenderItemType.FilteredPoints);
                selectedDataControl.FilteredPoints.Clear();

                // As the prompt says, every selection and deselection zone goes.
                Geometry.SelectionZones.Clear();
                Geometry.DeselectionZones.Clear();
                // Unlike SelectAll, the selected control keeps its mouse handlers here; only its
                // model, counts and selection polygon are reset.
                selectedDataControl.UnloadModelFromScene(CurrentOctree);
                selectedDataControl.PointsCount = 0;
                settings.selectedPoints = 0;
                propertyMainScene.Refresh();

                selectedDataControl.SelectionPolygon = new ZonePolygon();

                selectedDataControl.UpdatePointClouds();
                SavedUserData = false;

                GetCurrentScene().Invalidate();


            }
            catch { }

        }

        #endregion

        #region Filtering

        /// <summary>  
        /// adds a filter to the selected polygons
        /// </summary>
        private void AddFilter()
        {
            //a polygon must be selected
            if (Geometry.SelectionZones.Count <= 0)
            {
                // Filtering works on the selection zones, so without any the user gets a warning
                // and nothing runs.
                BELMETOMessageBox.Show(Program.Language["MB_0057"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //obtain the filter arguments
            FilterByCoordinate f = new FilterByCoordinate();
            // The dialog only gates the run: the filter's type and arguments are read from
            // ApplicationSettings.PointCloud, not from the dialog object.
            if (f.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            //create the filter
            GridFilter filter = new GridFilter(ApplicationSettings.PointCloud.FilterType,
                CurrentOctree, ApplicationSettings.PointCloud.FilterArguments.ToArray(), Geometry.SelectionZones, Geometry.DeselectionZones);


            //cancel the thread if running
            List<CloudPoint> pointsList = new List<CloudPoint>();
            // A BackgroundWorker cannot be started while it is busy, so a running filter is
            // cancelled and the UI thread pumps messages until it stops.
            if (WorkerPool.FilterWorker.IsBusy)
            {
                WorkerPool.FilterWorker.CancelAsync();
            }
            while (WorkerPool.FilterWorker.IsBusy)
            {
                Application.DoEvents();
            }


            // pointsList is shared by both lambdas: DoFilter fills it on the background thread,
            // and the completed handler hands the same list to selectedDataControl.FilteredPoints.
            WorkerPool.FilterWorkerDoWork = (s, args) =>
            {
                //throw filtering into the background
                Program.MainForm.StartProgressBar(Program.Language["MB_0151"], true);
                filter.DoFilter(ref pointsList, ref WorkerPool.FilterWorker, ref args);
            };

            WorkerPool.FilterWorkerCompleted = (s, args) =>
            {
                //remove this completed worker thread
                WorkerPool.FilterWorker.DoWork -= WorkerPool.FilterWorkerDoWork;
                // Detached first, as in Get3DSection, so the next filter run does not find these
                // handlers still attached beside its own.
                WorkerPool.FilterWorker.RunWorkerCompleted -= WorkerPool.FilterWorkerCompleted;

                lock (Program.MainForm.CloseLock)
                {

                    // Returning here on a closed form also skips ending the progress bar and
                    // restoring the cursor.
                    if (Program.MainForm.IsClosed) return;

                    Program.MainForm.EndProgressBar();

                    Cursor = Cursors.Default;

                    if (args.Cancelled)
                    {
                        // A cancelled run clears the Filtered flag on every selection zone, so
                        // Get3DSection keeps gathering their points from the octree.
                        foreach (ZonePolygon polygon in Geometry.SelectionZones)
                        {
                            polygon.Filtered = false;
                        }

                        return;
                    }
                    // After a finished run every selection zone is flagged Filtered, which makes
                    // Get3DSection leave those zones out and take their points from the scene's
                    // FilteredPoints instead.
                    foreach (ZonePolygon polygon in Geometry.SelectionZones)
                    {
                        polygon.Filtered = true;
                    }

                    selectedDataControl.FilteredPoints = pointsList;
                    // The count is reset to zero before the redraw and read back into
                    // settings.selectedPoints after it, so the stored count is whatever
                    // RedrawFilteredPoints leaves there.
                    selectedDataControl.PointsCount = 0;
                    BELMETOMessageBox.Show(Program.Language["MB_0058"], Program.Language["MB_0053"]);

                    //this function will not remove points if nothing is found, but
                    //will load in any found in the new selectedpointlist
                    selectedDataControl.RedrawFilteredPoints(true);



                    settings.selectedPoints = selectedDataControl.PointsCount;

                    SavedUserData = false;
                    propertyMainScene.Refresh();
                    selectedDataControl.Invalidate();
                }

            };//RunWorkerCompleted

            //set the cursor to wait here
            Cursor = Cursors.WaitCursor;

            //hook up the "dowork" event handler to the this function
            WorkerPool.FilterWorker.DoWork += WorkerPool.FilterWorkerDoWork;

            //hook up the "RunWorkerCompleted" event
            WorkerPool.FilterWorker.RunWorkerCompleted += WorkerPool.FilterWorkerCompleted;

            //start searching the bounds in the background
            WorkerPool.FilterWorker.RunWorkerAsync();//DoWork, RunWorkerCompleted
        }

        #endregion

    }
}//namespace
