/*
 * Builds a selection polygon in the scene: each left click adds a point, mouse moves update a
 * rubber band to the cursor, and a right click finalizes the selection once at least two points
 * exist. A right click with fewer points, or Escape, cancels: CloseMode clears and unloads the
 * polygon, and the parent view, if it is an IDTMView, returns to its default interface mode. Z
 * removes the last point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class SelectPolygonMode : InterfaceMode
    {
        public SelectPolygonMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.SelectByPolygon;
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
            if (e.Button == MouseButtons.Right)
            {
                // Two points is the least accepted for finalizing; with no polygon, or with 0 or 1
                // point, the right click leaves the mode instead.
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 2)
                {
                    Scene.FinalizePolygonSelection();
                }
                else
                {
                    CloseMode();
                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Click coordinates are converted by GetPointFromScreenPoint before the point is
                // added.
                Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if (Control.MouseButtons.HasFlag(MouseButtons.Middle))
            {
                base.DoMouseMove(e);
                return;
            }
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
                    CloseMode();
                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }
                    break;
                case Keys.Z:
                    // Removes the last point. If none remain, the polygon render item is unloaded
                    // and the scene redrawn; otherwise the rubber band is redrawn to the current
                    // cursor, read from the main form in screen coordinates and converted to scene
                    // client coordinates, because a key event carries no mouse position.
                    if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points.Count >= 1)
                    {
                        Scene.SelectionPolygon.Points.Remove(Scene.SelectionPolygon.Points.Last());
                        if (Scene.SelectionPolygon.Points.Count < 1)
                        {
                            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);
                            Scene.Invalidate();
                            break;
                        }
                        System.Drawing.Point mousePosition = Program.MainForm.GetMousePos();
                        System.Drawing.Point clientPosition = Scene.PointToClient(mousePosition);
                        Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(clientPosition.X, clientPosition.Y));
                    }
                    break;
            }
        }

        /// <summary>
        /// The polygon and its render item are dropped before the parent view is notified, so a
        /// later selection starts with no points.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.SelectionPolygon = new ZonePolygon();
            Scene.SelectionPolygon = null;
            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
    }
}
