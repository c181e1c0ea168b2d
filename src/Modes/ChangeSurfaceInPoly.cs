/*
 * Lets the user outline a polygon and apply the chosen surface to the area inside it. Left clicks
 * add unsnapped points to the scene's SelectionPolygon, and the rubber band follows the cursor
 * from the last point. A right click ends the outline by calling FinalizeChangeSurfaceInPoly with
 * the inherited surfaceSelectionIndex. Z removes the last point, and Escape clears the outline and
 * returns to the default mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO;
using BELRORO.Controls;


namespace BELRORO.Modes
{

    /// <summary>
    /// This class can be used to change the surface inside a polygon drawn by clicking
    /// </summary>
    public class ChangeSurfaceInPoly : InterfaceMode
    {

        /// <summary>
        /// Constructor of class
        /// </summary>
        public ChangeSurfaceInPoly(BELMETOScene scene)
        {
            Mode = InterfaceModes.ChangeSurfaceInPoly;
            HelpText = Program.Language["MD_0020"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
            
        }
        public override void DoMouseDown(MouseEventArgs e)
        {
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;

            // A right click ends the outline.
            if (e.Button == MouseButtons.Right)
            {
                // With exactly one point, the right-click location becomes the second point, so a
                // two-point outline still reaches the finalize step.
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count < 2 &&
                    Scene.SelectionPolygon.Points.Count > 0)
                {
                    Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
                }

                // Example: three left clicks give 3 points and a right click finalizes without
                // adding one; a single left click followed by a right click gives 2 points and
                // also finalizes.
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 2)
                {
                    Scene.FinalizeChangeSurfaceInPoly(surfaceSelectionIndex);
                }
                else
                {
                    // A right click with no points leaves the mode instead of finalizing.
                    CloseMode(true);
                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }
                }
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
                }
            }
        }
        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            { base.DoMouseMove(e); return; }
            // The rubber band is refreshed on every move, in 2D and 3D alike.
            Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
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
                    CloseMode(true);
                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }
                    break;
                case Keys.Z:
                    if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points.Count >= 1)
                    {
                        // Z undoes the latest point; when none remain the polygon drawing is
                        // removed, otherwise the rubber band is redrawn from the new last point to
                        // the cursor in scene client coordinates.
                        Scene.SelectionPolygon.Points.Remove(Scene.SelectionPolygon.Points.Last());
                        if (Scene.SelectionPolygon.Points.Count < 1)
                        {
                            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.SelectionPolygon);
                            Scene.Invalidate();
                        }
                        else
                        {
                            Point p = Program.MainForm.GetMousePos();
                            Point controlp = Scene.PointToClient(p);
                            Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(controlp.X, controlp.Y));
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        public override void CloseMode(bool updateButton = true)
        {
            // Clearing the polygon and its render item means the next outline starts empty.
            Scene.SelectionPolygon = new ZonePolygon();
            Scene.SelectionPolygon = null;
            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.SelectionPolygon);

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

    }

}
