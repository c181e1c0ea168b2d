/*
 * Lets the user draw a two-point section line on the plan scene and keeps the linked SectionScene
 * showing the terrain cross section along it. Left clicks build the line in Scene.TempLine; in 3D
 * a ray places each point on the model surface. While only the first point exists, mouse moves
 * stretch a rubber band and regenerate the section live. Once the line is complete, a left click
 * near its start, end or middle grabs that handle (hookID), moves drag it, and a release or a
 * second click drops it. The dragging, hookFound and hookID fields carry that state between the
 * mouse handlers, and CloseMode empties the line and the markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Controls;
using BELRORO.Forms;
using BELMETO.Maths;
using Triangle = BELMETO.Models.Triangle;

namespace BELRORO.Modes
{
    public class LiveSectionMode : InterfaceMode
    {

        #region Private Members

        /// <summary>
        /// dragging is true while a handle follows the mouse, and hookFound says a handle was
        /// picked. alignmentDragging marks a drag that DoMouseDown started itself after mirroring
        /// the first point across the alignment; DoMouseUp leaves such a drag running, so only the
        /// next left click ends it.
        /// </summary>
        private bool dragging = false;
        private bool hookFound = false;
        private bool alignmentDragging = false;

        /// <summary>
        /// Handle codes are 0 for the start, 1 for the end and 2 for the middle. The starting 4
        /// matches no handle and lies outside the 0 to 2 range that UpdateSectionPanels accepts for
        /// a position mark.
        /// </summary>
        private int hookID = 4;
        private int intersectionIndex = 0;
        private Point3D lastIntersection = new Point3D();
        private Point3D lastCameraPos = new Point3D();
        private bool sectionUpdated = false;

        #endregion

        #region Public Members

        public bool stop = true;

        #endregion

        #region Construction

        public LiveSectionMode(BELMETOScene scene, SectionScene sectionScene)
        {
            Mode = InterfaceModes.LiveSection;
            HelpText = Program.Language["MD_0012"];
            Program.MainForm.UpdateHelpText(HelpText);
            this.Scene = scene;
            this.SectionScene = sectionScene;
            this.HelpPanel = new LiveSectionPanel(this);
            this.HelpPanel.Dock = DockStyle.Fill;

            // Section markers stay on for the life of the mode; CloseMode turns them off.
            Scene.showSectionMarkers = true;
        }

        #endregion

        #region Button Events

        public override void DoMouseUp(MouseEventArgs e)
        {
            // A release ends an ordinary handle drag, so the line stays where it was dropped; a
            // drag begun by the alignment-locked click is not ended here.
            if (e.Button == MouseButtons.Left && dragging && !alignmentDragging)
            {
                dragging = false;
                if(Scene.Is2D)
                {
                    sectionUpdated = false;
                }
                else
                {
                    if (sectionUpdated)
                    {
                        sectionUpdated = false;
                    }
                }
            }
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;

                // A right click only records the position and calls the view's
                // GetCurrentSectionScene; this handler does not leave the mode.
                IDTMView view = Scene.ParentView as IDTMView;
                if(view != null)
                {
                    view.GetCurrentSectionScene();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // A left click while dragging drops the handle, which is how a drag started by the
                // alignment-locked click ends.
                if (dragging)
                {
                    dragging = false;
                    alignmentDragging = false;
                }
                else if (Scene.TempLine != null && Scene.TempLine.Points != null && Scene.TempLine.Points.Count == 2)
                {
                    // With a complete line, the click is tested against the line's start, end and
                    // middle to choose a handle; it never adds a point.
                    this.hookFound = false;

                    Point3D start = (Point3D)Scene.TempLine.Points.First();
                    Point3D end = (Point3D)Scene.TempLine.Points.Last();
                    Point3D middle = (start + end) / 2;

                    DTMScene DTMscene;

                    Point3D projectedPoint = Scene.GetPointFromScreenPoint(e.X, e.Y);
                    // In a 3D terrain scene with triangles, the pick point is where the cursor ray
                    // meets the surface, and if the ray misses the click is ignored. Other scenes
                    // keep the plain screen conversion.
                    if (!Scene.Is2D)
                    {
                        DTMscene = Scene as DTMScene;
                        if (DTMscene != null)
                        {
                            if (DTMscene.ForegroundModel.Triangles != null && DTMscene.ForegroundModel.Triangles.Count > 0)
                            {
                                Ray ray = DTMscene.GetRayFromScreenPoint(e.X, e.Y);
                                Triangle intersectedTriangle = new Triangle();
                                Point3D point = new Point3D();
                                if (Scene != null)
                                {
                                    projectedPoint = DTMscene.ForegroundModel.GetModelIntersection(ray, out intersectedTriangle);
                                }
                            }

                            if (projectedPoint == null)
                            {
                                return;
                            }
                        }
                    }

                    // Pick tolerance in model units: the larger plan extent divided by the control
                    // width in pixels gives units per pixel, which is multiplied by 80 pixels and
                    // then by twice the zoom ratio. For an 800-unit-wide model in an 800-pixel
                    // control at the start zoom, 1 × 80 × 2 = 160 units.
                    double tolerance = (Math.Max(Scene.ModelBounds.Size.X, Scene.ModelBounds.Size.Y) / ((Control)Scene).Width) * 80 * ((Scene.ProjectedZoom / Scene.StartZoom) * 2);
                    double distance;

                    // Distances are plan (X, Y) only. Each hit lowers the tolerance to its own
                    // distance, so the nearest handle wins, and the strict comparison gives ties
                    // to the earlier of start, end, middle. For example, distances of 50, 30 and
                    // 40 under a tolerance of 160 pick the end (hookID 1).
                    distance = Vector.FnDistance(start.X, start.Y, projectedPoint.X, projectedPoint.Y);
                    if (distance < tolerance)
                    {
                        this.hookFound = true;
                        this.hookID = 0;
                        tolerance = distance;
                    }

                    distance = Vector.FnDistance(end.X, end.Y, projectedPoint.X, projectedPoint.Y);
                    if (distance < tolerance)
                    {
                        this.hookFound = true;
                        this.hookID = 1;
                        tolerance = distance;
                    }

                    distance = Vector.FnDistance(middle.X, middle.Y, projectedPoint.X, projectedPoint.Y);
                    if (distance < tolerance)
                    {
                        this.hookFound = true;
                        this.hookID = 2;
                        tolerance = distance;
                    }

                    if (hookFound)
                    {
                        dragging = true;
                    }
                    else
                    {
                        dragging = false;
                    }
                }
                else
                { 
                    // With no complete line the click places a point. The alignment rules apply
                    // only when a current alignment exists and either the lock setting is on or
                    // the view is a tunnel in tunnel mode.
                    if (Program.FileController.CurrentAlignment != null)
                    {
                        
                        if (ApplicationSettings.Section.LockToAlignment || (Scene.ParentView as ITunnel)?.TunnelMode == true)
                        {
                            if (Scene.Is2D)
                            {
                                AddLinePoint(e, Scene);

                                // After the first 2D click, the point's chainage and offset on the
                                // horizontal alignment give a second point at the same chainage
                                // with the offset negated. The line then crosses the alignment at
                                // right angles with its middle on it; for example, offset 5 at
                                // chainage 120 adds the point at offset -5. The start handle is
                                // then grabbed, so moving the mouse drags the start until the next
                                // left click.
                                if (Scene.TempLine.Points.Count == 1)
                                {
                                    AlignmentVector5 alignmentPt = new AlignmentVector5();
                                    if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(((Point3D)Scene.TempLine.Points.First()).ToPoint2D(), ref alignmentPt))
                                    {
                                        Point2D vect = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(alignmentPt.chainage, (alignmentPt.offset * -1));

                                        Scene.TempLine.Points.Add(new Point3D(vect.X, vect.Y));
                                        dragging = true;
                                        alignmentDragging = true;
                                        hookFound = true;
                                        hookID = 0;
                                    }

                                    // The prompt changes after the first 2D click even when the
                                    // point could not be placed on the alignment.
                                    HelpText = Program.Language["MD_0013"];
                                    Program.MainForm.UpdateHelpText(HelpText);
                                }
                            }
                            else
                            {
                                // On a terrain model, free points are added only when the
                                // model has at least two points.
                                DTMScene DTMscene = Scene as DTMScene;
                                // && binds tighter than ||, so this reads as "not a terrain scene,
                                // or a model with a point list of two or more". The null test
                                // stops before the model of a non-terrain scene is read.
                                if (DTMscene == null || DTMscene.ForegroundModel.Points != null && DTMscene.ForegroundModel.Points.Count >= 2)
                                {
                                    AddLinePoint(e, Scene);
                                }
                            }
                        }
                        else
                        {
                            // Unlocked, and in the no-alignment branch below, the same two-point
                            // rule decides whether the click adds a point.
                            DTMScene DTMscene = Scene as DTMScene;
                            if (DTMscene == null || DTMscene.ForegroundModel.Points != null && DTMscene.ForegroundModel.Points.Count >= 2)
                            {
                                AddLinePoint(e, Scene);
                            }
                        }
                    }
                    else
                    {
                        DTMScene DTMscene = Scene as DTMScene;
                        if (DTMscene == null || DTMscene.ForegroundModel.Points != null && DTMscene.ForegroundModel.Points.Count >= 2)
                        {
                            AddLinePoint(e, Scene);
                        }
                    }
                    Scene.MouseStartX = e.X;
                    Scene.MouseStartY = e.Y;
                    // A point-cloud view takes its section once the line is complete.
                    if (!(Scene is DTMScene) && Scene.TempLine?.Points.Count == 2)
                    {
                        (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, e);
                    }
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // A middle press only records its position; the middle-button moves that follow go
                // to the base mode.
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // While the middle button is held, the move goes to the base mode and nothing else
            // here runs, including the redraw at the end.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
                return;
            }

            // With one point placed, the cursor's point is the free end of the rubber band and of
            // the direction marker; in a 3D terrain scene with triangles it is the surface point.
            // A terrain scene regenerates its section on every move. A ray that misses the surface
            // leaves everything as last drawn.
            if (Scene.TempLine != null && Scene.TempLine.Points.Count == 1)
            {
                Point3D startPoint = Scene.TempLine.Points[0];
                Point3D endPoint = Scene.GetPointFromScreenPoint(e.X, e.Y);

                DTMScene DTMscene;

                if (!Scene.Is2D)
                {
                    DTMscene = Scene as DTMScene;
                    if (DTMscene != null)
                    {
                        if (DTMscene.ForegroundModel.Triangles != null && DTMscene.ForegroundModel.Triangles.Count > 0)
                        {
                            Ray ray = DTMscene.GetRayFromScreenPoint(e.X, e.Y);
                            Triangle intersectedTriangle = new Triangle();
                            Point3D point = new Point3D();
                            if (Scene != null)
                            {
                                endPoint = DTMscene.ForegroundModel.GetModelIntersection(ray, out intersectedTriangle);
                            }
                        }

                        if (endPoint == null)
                        {
                            return;
                        }
                    }
                }
                Scene.AddLineRubberBand(endPoint);
                Scene.AddDirectionTriangle(startPoint, endPoint);
                // The model's section follows the cursor; a point-cloud view takes its section
                // once the line is complete.
                DTMscene = Scene as DTMScene;
                if (DTMscene != null)
                {
                    SectionScene.GenerateCrossSection(DTMscene.ForegroundModel, startPoint, endPoint);
                }
            }
            else if (Scene.TempLine != null && Scene.TempLine.Points.Count >= 2 && dragging && hookFound)
            {
                // A complete line with a picked handle: the cursor point, found as in the
                // one-point case, becomes the handle's new position.
                Point3D point = Scene.GetPointFromScreenPoint(e.X, e.Y);

                DTMScene DTMscene;

                if (!Scene.Is2D)
                {
                    DTMscene = Scene as DTMScene;
                    if (DTMscene != null)
                    {
                        if (DTMscene.ForegroundModel.Triangles != null && DTMscene.ForegroundModel.Triangles.Count > 0)
                        {
                            Ray ray = DTMscene.GetRayFromScreenPoint(e.X, e.Y);
                            Triangle intersectedTriangle = new Triangle();
                            Point3D point1 = new Point3D();
                            if (Scene != null)
                            {
                                point = DTMscene.ForegroundModel.GetModelIntersection(ray, out intersectedTriangle);
                            }
                        }

                        if (point == null)
                        {
                            return;
                        }
                    }
                }

                Point3D old1 = new Point3D();
                Point3D old2 = new Point3D();
                switch (hookID)
                {
                    case 0:
                        // With the section shown on the alignment, dragging either end rebuilds
                        // the whole line as the alignment's section extents through the cursor
                        // point. Otherwise only that end moves, using index 0 here and the last
                        // index for the end.
                        if (SectionScene?.showSectionOnAlignment == true)
                        {
                            Program.FileController.CurrentAlignment.Horizontal.GetSectionExtents(point, out old1, out old2);
                            Scene.TempLine = new Line();
                            Scene.AddLinePoint(old1, -1);
                            Scene.AddLinePoint(old2, -1);
                        }
                        else
                        {
                            Scene.AddLinePoint(point, 0);
                        }
                        break;
                    case 1:
                        if (SectionScene?.showSectionOnAlignment == true)
                        {
                            Program.FileController.CurrentAlignment.Horizontal.GetSectionExtents(point, out old1, out old2);
                            Scene.TempLine = new Line();
                            Scene.AddLinePoint(old1, -1);
                            Scene.AddLinePoint(old2, -1);
                        }
                        else
                        {
                            Scene.AddLinePoint(point, Scene.TempLine.Points.Count - 1);
                        }
                        break;
                    case 2:
                        {
                            // The middle handle cannot move a section tied to the alignment; the
                            // move ends here without a redraw.
                            if (SectionScene?.showSectionOnAlignment == true)
                            {
                                return;
                            }
                            old1 = Scene.TempLine.Points[0];
                            old2 = Scene.TempLine.Points[Scene.TempLine.Points.Count - 1];
                            Point3D middle = (old1 + old2) / 2;
                            double middleBrg = 0, middleDist = 0;
                            // Moving the middle keeps the line's bearing and length: the bearing
                            // and half-length from the middle to the end are laid off from the
                            // cursor in both directions. Start (0,0) and end (10,0) give a
                            // half-length of 5, so a cursor at (20,4) puts them at (15,4) and
                            // (25,4).
                            Trig.RPC(middle.X, middle.Y, old2.X, old2.Y, ref middleBrg, ref middleDist);
                            Trig.PRC(point.X, point.Y, middleBrg, -middleDist);
                            Point2D pt90 = Trig.PRC(point.X, point.Y, middleBrg, (middleDist));
                            old2.X = pt90.X;
                            old2.Y = pt90.Y;
                            Trig.PRC(point.X, point.Y, middleBrg, -middleDist);
                            Point2D ptMinus90 = Trig.PRC(point.X, point.Y, middleBrg, -(middleDist));
                            old1.X = ptMinus90.X;
                            old1.Y = ptMinus90.Y;
                            Scene.AddLinePoint(old1, 0);
                            Scene.AddLinePoint(old2, 1);
                        }
                        break;
                }
                // After any handle move, the direction marker, the section, the handle markers and
                // the position mark for hookID are all refreshed. The section is regenerated from
                // the model in a terrain scene and asked of the view otherwise.
                Scene.AddDirectionTriangle(Scene.TempLine.Points[0], Scene.TempLine.Points[Scene.TempLine.Points.Count - 1]);
                DTMscene = Scene as DTMScene;
                if (DTMscene != null)
                {
                    SectionScene.GenerateCrossSection(DTMscene.ForegroundModel, Scene.TempLine.Points[0], Scene.TempLine.Points[Scene.TempLine.Points.Count - 1]);
                }
                else
                {
                    (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, e);
                }
                UpdateSectionBorders();
                UpdateSectionPanels(hookID);
            }
            // Reached after any move that did not return early, so the plan scene redraws even
            // when nothing changed.
            Scene.Invalidate();
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape is the only key handled; it leaves the mode and returns a terrain view to
                // its default mode.
                this.CloseMode();
                if(Scene.ParentView is IDTMView)
                {
                    (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
        }

        /// <summary>
        /// After the section settings changed (lock to alignment, intersections): the help panel
        /// shows them and the section is taken again along the drawn line with them.
        /// </summary>
        public override void UpdatePanel()
        {
            base.UpdatePanel();
            UpdateCrossSection(null, Scene);
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Both the line and its direction marker are unloaded and an empty Line is left in
            // TempLine. The next activation therefore starts with no points, and DoMouseDown's
            // complete-line test fails.
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            Scene.UnloadRenderItem(RenderItemType.SectionDirectionTriangle);
            Scene.showSectionMarkers = false;
            Scene.TempLine = new Line();
            Scene.Invalidate();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
        #endregion

        #region Helper Methods

        private void AddLinePoint(MouseEventArgs e, BELMETOScene scene)
        {
            // A click after a complete line starts a new one by giving TempLine an empty point
            // list.
            if (scene.TempLine != null && scene.TempLine.Points.Count == 2)
            {
                scene.TempLine.Points = new List<Point3D>();
            }

            // In 2D the screen point is used directly. In 3D only a terrain scene with triangles
            // adds a point, at the surface hit; a missed ray or any other 3D scene adds nothing.
            if(scene.Is2D)
            {
                scene.AddLinePoint(scene.GetPointFromScreenPoint(e.X, e.Y), -1);
            }
            else
            {
                DTMScene DTMscene = scene as DTMScene;
                if (DTMscene != null && DTMscene.ForegroundModel.Triangles != null && DTMscene.ForegroundModel.Triangles.Count > 0)
                {
                    Ray ray = DTMscene.GetRayFromScreenPoint(e.X, e.Y);
                    Triangle intersectedTriangle = new Triangle();
                    Point3D point = new Point3D();
                    if(scene != null)
                    {
                        point = DTMscene.ForegroundModel.GetModelIntersection(ray, out intersectedTriangle);
                        if(point != null)
                        { 
                            scene.AddLinePoint(point, -1);
                        }
                    }
                }
            }

            // The prompt is chosen from the resulting point count, not from whether this click
            // added a point.
            if (scene.TempLine != null && scene.TempLine.Points.Count == 1)
            {
                HelpText = Program.Language["MD_0014"];
                Program.MainForm.UpdateHelpText(HelpText);
            }
            else if (scene.TempLine != null && scene.TempLine.Points.Count == 2) // Adding a line
            {
                HelpText = Program.Language["MD_0015"];
                Program.MainForm.UpdateHelpText(HelpText);
                // The ends and the middle become the handles a later click can pick.
                UpdateSectionBorders();
            }
        }

        /// <summary>
        /// Takes the section again along the drawn line of the scene. Locked to the current
        /// alignment, the line is first squared to it through the point under the mouse (through
        /// the line's middle without one), as a drag on the alignment does.
        /// </summary>
        private void UpdateCrossSection(MouseEventArgs e, BELMETOScene scene)
        {
            DTMScene dtmScene = scene as DTMScene;
            // Nothing happens without a terrain model, a section scene and a complete line, so
            // point-cloud scenes are never resectioned here.
            if (dtmScene?.ForegroundModel == null || SectionScene == null || scene.TempLine?.Points == null || scene.TempLine.Points.Count < 2)
            {
                return;
            }
            Point3D start = scene.TempLine.Points[0];
            Point3D end = scene.TempLine.Points[scene.TempLine.Points.Count - 1];
            Alignment alignment = Program.FileController.CurrentAlignment;
            if (SectionScene.showSectionOnAlignment && alignment != null)
            {
                Point3D through = e != null ? scene.GetPointFromScreenPoint(e.X, e.Y) : (start + end) / 2;
                // If the alignment gives no extents for that point, the drawn line is kept and
                // sectioned as it is.
                if (alignment.Horizontal.GetSectionExtents(through, out Point3D squaredStart, out Point3D squaredEnd))
                {
                    start = squaredStart;
                    end = squaredEnd;
                    scene.TempLine = new Line();
                    scene.AddLinePoint(start, -1);
                    scene.AddLinePoint(end, -1);
                }
            }
            SectionScene.GenerateCrossSection(dtmScene.ForegroundModel, start, end);
            UpdateSectionBorders();
            UpdateSectionPanels(hookID);
            scene.Invalidate();
        }

        /// <summary>
        /// Refreshes what shows the section beside the plan: the help panel (its text and lock
        /// box) and the section view's scale. While a handle is dragged (highlightedFace 0 start,
        /// 1 end, 2 middle) the section scene marks where that handle lies along the section
        /// with a vertical line; otherwise the mark is removed.
        /// </summary>
        private void UpdateSectionPanels(int highlightedFace = 0)
        {
            (HelpPanel as ISetup)?.SetupMenu();
            (Scene.ParentView as ICrossSection)?.DrawSectionScale();
            if (SectionScene == null || Scene.TempLine?.Points == null || Scene.TempLine.Points.Count < 2)
            {
                return;
            }
            // No drag in progress, or a hookID outside 0 to 2 such as the initial 4, removes the
            // mark. For a 10-unit line the mark sits at 0 for the start, 10 for the end and 5 for
            // the middle.
            if (dragging && highlightedFace >= 0 && highlightedFace <= 2)
            {
                Point3D start = Scene.TempLine.Points[0];
                Point3D end = Scene.TempLine.Points[Scene.TempLine.Points.Count - 1];
                double length = Vector.FnDistance(start.X, start.Y, end.X, end.Y);
                double along = highlightedFace == 0 ? 0 : highlightedFace == 1 ? length : length / 2;
                SectionScene.DrawVerticalPositionLine(along);
            }
            else if (SectionScene.VerticalSectionLine != null)
            {
                SectionScene.VerticalSectionLine = null;
                SectionScene.UnloadRenderItem(RenderItemType.VerticalSectionLine);
                SectionScene.Invalidate();
            }
        }

        /// <summary>
        /// Marks the ends and the middle of the drawn section line, the handles a click can pick,
        /// in the scene's section markers, and draws the direction marker between the ends. With
        /// no complete line both are cleared.
        /// </summary>
        private void UpdateSectionBorders()
        {
            // Cleared first so that repeated calls never stack markers; they are added in start,
            // middle, end order.
            Scene.SectionMarkerList.Clear();
            if (Scene.TempLine?.Points == null || Scene.TempLine.Points.Count < 2)
            {
                Scene.UnloadRenderItem(RenderItemType.SectionDirectionTriangle);
                return;
            }
            Point3D start = Scene.TempLine.Points[0];
            Point3D end = Scene.TempLine.Points[Scene.TempLine.Points.Count - 1];
            Scene.SectionMarkerList.Add(start);
            Scene.SectionMarkerList.Add((start + end) / 2);
            Scene.SectionMarkerList.Add(end);
            Scene.AddDirectionTriangle(start, end);
        }
        #endregion

    }
}
