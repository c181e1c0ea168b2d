/*
 * Collects a two-point line on the scene's selection polygon and passes it, with
 * surfaceSelectionIndex, to the scene's FinalizeChangeSurfaceByLine. The first left click adds the
 * start point, and the next mouse click adds the end point and finalizes. Points come from the DTM
 * view's 3D pick or, in 2D, from the screen-to-model conversion. Escape, or a click that cannot
 * complete the line, closes the mode.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using Point = System.Drawing.Point;

namespace BELRORO.Modes
{
    public class ChangeSurfaceByLine : InterfaceMode
    {
        public ChangeSurfaceByLine(Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.ChangeSurfaceByLine;
            HelpText = Program.Language["MD_0020"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        /// <summary>
        /// Every button records the press position, including the right button used for panning.
        /// </summary>
        public override void DoMouseDown(MouseEventArgs e)
        {
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;

            // Once a point exists, any button counts as the second click, not only the left one.
            if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 1)
            {
                // The end point is only added when exactly one point exists, so this handler never
                // adds a third point.
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count < 2 && Scene.SelectionPolygon.Points.Count > 0)
                {
                    if (!Scene.Is2D)
                    {
                        if (Scene.ParentView is IDTMView)
                        {
                            Scene.AddPolygonPoint((Scene.ParentView as IDTMView)?.GetModelPointIn3D(e));
                        }
                    }
                    else
                    {
                        Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
                    }
                }
                // Reaching two points finalizes. If no end point was added (a 3D scene whose view
                // is not a DTM view), the mode closes instead.
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 2)
                {
                    Scene.FinalizeChangeSurfaceByLine(surfaceSelectionIndex);
                }
                else
                {
                    CloseMode();
                    ((Scene.ParentView as IDTMView)as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // With no points yet, only the left button starts the line.
                if (!Scene.Is2D)
                {
                    if (Scene.ParentView is IDTMView)
                    {
                        Scene.AddPolygonPoint((Scene.ParentView as IDTMView)?.GetModelPointIn3D(e));
                    }
                }
                else
                {
                    Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
                }
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Right) != 0)
            {
                // Pan
                base.DoMouseMove(e);
                return;
            }
            // The rubber band is only drawn in 2D scenes.
            if (Scene.Is2D)
            {
                var screenPoint = Scene.GetPointFromScreenPoint(e.X, e.Y);
                Scene.AddPolygonRubberBand(screenPoint);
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
                    ((Scene.ParentView as IDTMView)as IDTMView)?.SetDefaultInterfaceMode();
                    break;

                case Keys.Z:
                    // Undo drops the last point. With none left, the polygon drawing is unloaded;
                    // otherwise the rubber band is redrawn from the cursor position read from the
                    // main form.
                    if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points.Count >= 1)
                    {
                        Scene.SelectionPolygon.Points.Remove(Scene.SelectionPolygon.Points.Last());
                        if (Scene.SelectionPolygon.Points.Count < 1)
                        {
                            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);
                            Scene.Invalidate();
                        }
                        else
                        {
                            var screenPos = Program.MainForm.GetMousePos();
                            var clientPos = Scene.PointToClient(screenPos);
                            Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(clientPos.X, clientPos.Y));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Leaves SelectionPolygon null and unloads its drawing before optionally asking the parent
        /// view to close this mode.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.SelectionPolygon = new ZonePolygon();
            Scene.SelectionPolygon = null;
            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(this.Scene.Type, this.Mode);
            }
        }

    }
}
