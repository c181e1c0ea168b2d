/*
 * Moves a terrain model point with the mouse: the first left press picks the model point nearest
 * the cursor, moving drags it, and release drops it. The picked point is held in initialPoint and
 * taken out of the triangle model while it moves. Each move inserts it at the new position,
 * refreshes the model and removes it again, so the display shows the retriangulated surface. On
 * release, or when the mode closes mid-drag, the point is written back into the model.
 * startSelected and dragging switch the mode between waiting for a pick and dragging; the middle
 * button pans, and right click or Escape leaves the mode.
 */
using System;
using System.Windows.Forms;

using BELMETO.Models;
using BELMETO.Maths;
using Triangle = BELMETO.Models.Triangle;

using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class DragPointMode : InterfaceMode
    {
        public DragPointMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.DragPoint;
            Scene = scene;

            // 2D and 3D start with different help texts; after a pick, both show the 2D one.
            if (Scene.Is2D)
            {
                HelpText = Program.Language["MD_0028"];
            }
            else
            {
                HelpText = Program.Language["MD_0010"];
            }

            Program.MainForm.UpdateHelpText(HelpText);
        }

        private Line currentLine;
        private Point3D currentLinePoint;
        /// <summary>
        /// The point being dragged, shared by all the mouse handlers; it becomes null when a pick
        /// finds no point.
        /// </summary>
        private DTMPoint initialPoint = new DTMPoint();
        /// <summary>
        /// startSelected true means the next left press picks a point; dragging true means moves
        /// and the release act on initialPoint. The two flip together on pick and on release.
        /// </summary>
        private bool startSelected = true;
        private bool dragging;
        private bool removedFromTriangles;
        private int TriangleCount;
        private DTMPoint SelectedPoint = new DTMPoint();

        private Line currentLineBackup;
        private Point3D currentLinePointBackup;
        private DTMPoint currentCodedPointBackup;

        public override void DoMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A release with no drag in progress falls through to the base handler.
                if (dragging)
                {
                    dragging = false;
                    startSelected = true;
                    // oldPoint is the world position under the cursor at release. It is the drop
                    // position in 2D and when the model has no triangles.
                    Point3D oldPoint = Scene.GetPointFromScreenPoint(e.X, e.Y);

                    // There is no pick to drop; dragging is already cleared, so the next press
                    // picks again.
                    if (initialPoint == null)
                    {
                        return;
                    }

                    DTMScene DTMEditScene = Scene as DTMScene;

                    if (DTMEditScene != null)
                    {
                        if (DTMEditScene.ForegroundModel.Triangles != null && DTMEditScene.ForegroundModel.Triangles.Count > 0)
                        {
                            // In 3D the point lands where the ray meets the model surface. If the
                            // ray misses, it goes back in where the last move left it.
                            if (DTMEditScene.Is2D == false)
                            {
                                Ray pickRay = Scene.GetRayFromScreenPoint(e.X, e.Y);
                                Triangle triangle = new Triangle();
                                Point3D newPoint = DTMEditScene.ForegroundModel.GetModelIntersection(pickRay, out triangle);

                                if (newPoint == null)
                                {
                                    newPoint = initialPoint;
                                }

                                DTMEditScene.ForegroundModel.RemovePointFromTriangleModel(initialPoint);
                                initialPoint.X = newPoint.X;
                                initialPoint.Y = newPoint.Y;
                                DTMEditScene.ForegroundModel.InsertPointIntoTriangleModel(initialPoint);
                            }
                            else
                            {
                                // In 2D the drop position is looked up in the model. If it lies in
                                // a triangle the point already lists, only its coordinates are
                                // updated; otherwise the point is also inserted into the triangle
                                // model.
                                Triangle existingTriangle = DTMEditScene.ForegroundModel.FindTriangle(oldPoint.X, oldPoint.Y, null);

                                if (existingTriangle != null &&
                                    initialPoint.Triangles != null &&
                                    initialPoint.Triangles.Contains(existingTriangle))
                                {
                                    initialPoint.X = oldPoint.X;
                                    initialPoint.Y = oldPoint.Y;
                                }
                                else
                                {
                                    initialPoint.X = oldPoint.X;
                                    initialPoint.Y = oldPoint.Y;

                                    DTMEditScene.ForegroundModel.InsertPointIntoTriangleModel(initialPoint);
                                }
                            }
                        }
                        else
                        {
                            // Without triangles only the coordinates change, and the refresh below
                            // still updates the display.
                            initialPoint.X = oldPoint.X;
                            initialPoint.Y = oldPoint.Y;
                        }

                        // Refreshes the scene's model after the drop, in each of the three cases
                        // above.
                        DTMEditScene.UpdateForegroundModel();
                    }

                    (Scene.ParentView as IDTMView).HighlightPoint(null);
                    // Returning here keeps the base release handler from running after a drag,
                    // once the drag highlight has been cleared.
                    return;
                }

                base.DoMouseUp(e);
            }
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;

                CloseMode();

                if (Scene.ParentView is IDTMView)
                {
                    (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Presses while a drag is in progress are ignored; only the first press after a
                // release picks.
                if (startSelected)
                {
                    // Only a terrain view can highlight the pick, so presses in other views do
                    // nothing.
                    IDTMView targetView = Scene.ParentView as IDTMView;

                    if (targetView == null)
                    {
                        return;
                    }

                    DTMScene DTMEditScene = Scene as DTMScene;

                    if (DTMEditScene != null)
                    {
                        if (DTMEditScene.Is2D)
                        {
                            // 2D picks by the world point under the cursor, and 3D by the view ray
                            // through it.
                            initialPoint = DTMEditScene.ForegroundModel.GetClosestPoint((Point2D)Scene.GetPointFromScreenPoint(e.X, e.Y), false, true, true);
                        }
                        else
                        {
                            initialPoint = DTMEditScene.ForegroundModel.GetClosestPoint(Scene.GetRayFromScreenPoint(e.X, e.Y), true);
                        }

                        if (initialPoint == null)
                        {
                            return;
                        }

                        // The point is taken out of the triangle model only when the model has
                        // triangles and the point belongs to at least one; a loose point is
                        // dragged without touching them.
                        if (DTMEditScene.ForegroundModel.Triangles != null && DTMEditScene.ForegroundModel.Triangles.Count > 0 && initialPoint.Triangles != null && initialPoint.Triangles.Count > 0)
                        {
                            DTMEditScene.ForegroundModel.RemovePointFromTriangleModel(initialPoint);
                        }
                    }

                    targetView.HighlightPoint(initialPoint);
                    Scene.Invalidate();

                    HelpText = Program.Language["MD_0028"];
                    Program.MainForm.UpdateHelpText(HelpText);
                    // From here on, moves and the release act on initialPoint.
                    startSelected = false;
                    dragging = true;
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            IDTMView targetView = Scene.ParentView as IDTMView;

            // The middle button pans even during a drag; the point follows the cursor only while
            // the middle button is up.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
            }
            else if (dragging)
            {
                if (initialPoint == null)
                {
                    return;
                }

                Point3D worldPoint = Scene.GetPointFromScreenPoint(e.X, e.Y);

                DTMScene DTMEditScene = Scene as DTMScene;

                if (DTMEditScene != null)
                {
                    // In 3D with a surface, the point follows where the ray meets the surface, and
                    // a ray that misses leaves it where it is for this move. In 2D, or with no
                    // triangles, it follows the world point under the cursor.
                    if (DTMEditScene.Is2D == false && DTMEditScene.ForegroundModel != null && DTMEditScene.ForegroundModel.Triangles != null && DTMEditScene.ForegroundModel.Triangles.Count > 0)
                    {
                        Ray pickRay = Scene.GetRayFromScreenPoint(e.X, e.Y);
                        Triangle triangle = new Triangle();
                        Point3D newPoint = DTMEditScene.ForegroundModel.GetModelIntersection(pickRay, out triangle);

                        if (newPoint == null)
                        {
                            return;
                        }
                        initialPoint.X = newPoint.X;
                        initialPoint.Y = newPoint.Y;
                    }
                    else
                    {
                        initialPoint.X = worldPoint.X;
                        initialPoint.Y = worldPoint.Y;
                    }

                    // Insert, refresh, then remove: the display shows the model with the point at
                    // its new place, while the point itself stays out of the model for the next
                    // move.
                    DTMEditScene.ForegroundModel.InsertPointIntoTriangleModel(initialPoint);
                    DTMEditScene.UpdateForegroundModel();
                    DTMEditScene.ForegroundModel.RemovePointFromTriangleModel(initialPoint);
                }

                // The highlight follows the point on every move.
                targetView.HighlightPoint(initialPoint);
            }
        }
        
        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }
        
        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    CloseMode();

                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }

                    break;

                case Keys.Z:

                    if (currentLine != null && currentLinePoint != null)
                    {
                        currentLinePoint.X = currentLinePointBackup.X;
                        currentLinePoint.Y = currentLinePointBackup.Y;
                        currentLinePoint.Z = currentLinePointBackup.Z;

                        Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.HighlightedPoints);
                        Scene.Invalidate();
                    }

                    break;
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // A point still being dragged goes back into the model where it now is.
            if (dragging && Scene is DTMScene DTMEditScene)
            {
                // Resetting both flags makes the next press a fresh pick.
                dragging = false;
                startSelected = true;
                DTMEditScene.ForegroundModel.InsertPointIntoTriangleModel(initialPoint);
                DTMEditScene.UpdateForegroundModel();
            }
            // The highlight is removed whether or not a drag was running.
            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.HighlightedPoints);
            Scene.Invalidate();

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
    }
}
