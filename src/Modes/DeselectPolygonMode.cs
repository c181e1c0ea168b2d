/*
 * Lets the user draw a polygon on the scene and hands it to the scene's polygon selection. Left
 * clicks add vertices, mouse moves draw a rubber band to the cursor, and Z takes back the last
 * vertex. A right click either finalizes the polygon, when it has two or more vertices, or leaves
 * the mode. The polygon lives in Scene.SelectionPolygon, which CloseMode drops together with its
 * render item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Controls;
using BELRORO.Forms;

namespace BELRORO.Modes
{
    public class DeselectPolygonMode : InterfaceMode
    {
        #region Construction

        public DeselectPolygonMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.DeselectByPolygon;
            HelpText = Program.Language["MD_0009"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        #endregion

        #region Button Events

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;

            if (e.Button == MouseButtons.Right)
            {
                // With fewer than two vertices there is nothing to finalize, so the same right
                // click leaves the mode instead and, in a terrain view, returns it to its default
                // mode.
                if(Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 2)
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
                // Left clicks add vertices in scene coordinates, the same conversion DoMouseMove
                // uses for the rubber band.
                Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y), -1);
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // A held middle button hands the move to the base mode instead of drawing the rubber
            // band.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
                return;
            }
            Point3D startPoint = Scene.GetPointFromScreenPoint(e.X, e.Y);
            Scene.AddPolygonRubberBand(startPoint);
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
                    this.CloseMode();
                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }
                    break;
                case Keys.Z:
                    if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points.Count >= 1)
                    {
                        // Z removes the most recent vertex. Emptying the polygon also drops its
                        // render item; otherwise the rubber band is redrawn at once from the new
                        // last vertex rather than waiting for the next mouse move.
                        Scene.SelectionPolygon.Points.Remove(Scene.SelectionPolygon.Points.Last());
                        if (Scene.SelectionPolygon.Points.Count < 1)
                        {
                            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);
                            Scene.Invalidate();
                        }
                        else
                        {
                            // The key event carries no cursor position, so it is read from the
                            // main form and converted to scene client coordinates, the space mouse
                            // events use.
                            System.Drawing.Point cursorPos = Program.MainForm.GetMousePos();
                            System.Drawing.Point p = Scene.PointToClient(cursorPos);
                            Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(p.X, p.Y));
                        }
                    }
                    break;
            }

        }

        public override void CloseMode(bool updateButton = true)
        {
            Scene.SelectionPolygon = new ZonePolygon();
            Scene.SelectionPolygon = null;
            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode).CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

        #endregion
    }
}
