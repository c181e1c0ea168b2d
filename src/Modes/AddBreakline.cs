/*
 * Lets the user pick two points in the model and passes them to the scene to build a breakline
 * between them. The scene's SelectionPolygon holds the picks. The first left click adds one point.
 * The next click, with any button, adds the second point and calls FinalizeAddBreakline, or closes
 * the mode if no second point was added. In 2D each pick snaps to the nearest model point and is
 * also kept in point1 or point2, while in 3D the view supplies the model point directly. Z removes
 * the last pick and Escape leaves the mode.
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
    /// This class can be used to add a breakline between two points picked in the model
    /// </summary>
    public class AddBreakline : InterfaceMode
    {

        /// <summary>
        /// Snapped model points of the first and second pick in 2D, later passed to
        /// FinalizeAddBreakline; 3D picks do not reassign them, and a failed snap can leave either
        /// one null.
        /// </summary>
        public DTMPoint point1 = new DTMPoint();
        public DTMPoint point2 = new DTMPoint();

        /// <summary>
        /// Constructor of class
        /// </summary>
        public AddBreakline(BELMETOScene scene)
        {
            // Mode is the value CloseMode hands back to the parent view, and the help text prompt
            // is shown in the main form as soon as the mode is created.
            Mode = InterfaceModes.AddBreakline;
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
            // Records where the press started in the scene's shared mouse state, whatever happens
            // next.
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;

            // A pick already exists, so this click completes the pair whichever button was
            // pressed.
            if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 1)
            {
                // Adds the second point only when exactly one is present; with two or more
                // already, this click goes straight to finalizing.
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count < 2 &&
                    Scene.SelectionPolygon.Points.Count > 0)
                {
                    if (!Scene.Is2D)
                    {
                        if(Scene.ParentView is IDTMView)
                        {
                            Scene.AddPolygonPoint((Scene.ParentView as IDTMView)?.GetModelPointIn3D(e));
                        }
                    }
                    else
                    {
                        Point3D p = Scene.GetPointFromScreenPoint(e.X, e.Y);
                        IDTMView view = Scene.ParentView as IDTMView;
                        if (view != null)
                        {
                            // Snaps to the nearest model point; if none is found nothing is added,
                            // the count stays at 1 and the mode closes below.
                            point2 = view.FindNearestPointInModel(p.X, p.Y);
                            if (point2 != null)
                            {
                                Scene.AddPolygonPoint(new Point3D(point2.X, point2.Y, point2.Z));
                            }
                        }
                    }
                }

                // Example: the first pick gave 1 point and the snapped second pick makes 2, so the
                // breakline is built from point1 and point2.
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 2)
                {
                    Scene.FinalizeAddBreakline(point1, point2);
                }
                else
                {
                    // Fewer than two points means the second pick added nothing, so the selection
                    // is cleared and the view returns to its default mode.
                    CloseMode(true);
                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }
                }
            }
            else
            {
                // Only a left click starts a breakline; other buttons are ignored while nothing is
                // picked.
                if (e.Button == MouseButtons.Left)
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
                        Point3D p = Scene.GetPointFromScreenPoint(e.X, e.Y);
                        IDTMView view = Scene.ParentView as IDTMView;
                        if (view != null)
                        {
                            point1 = view.FindNearestPointInModel(p.X, p.Y);
                            if (point1 != null)
                            {
                                Scene.AddPolygonPoint(new Point3D(point1.X, point1.Y, point1.Z));
                            }
                        }
                    }
                }
            }
        }
        public override void DoMouseMove(MouseEventArgs e)
        {
            // With the middle button held, the base handler takes the move and no rubber band is
            // drawn.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            { base.DoMouseMove(e); return; }
            // The rubber band from the last pick to the cursor is drawn only in 2D.
            if (Scene.Is2D)
            {
                Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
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
                    CloseMode(true);
                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }
                    break;
                case Keys.Z:
                    if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points.Count >= 1)
                    {
                        // Z undoes the most recent pick.
                        Scene.SelectionPolygon.Points.Remove(Scene.SelectionPolygon.Points.Last());
                        // With no picks left the polygon drawing is removed; otherwise the rubber
                        // band is redrawn from the new last point to the cursor, after converting
                        // the cursor from screen to scene client coordinates.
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
            // Drops the pick list and its render item so the next use starts with no points.
            Scene.SelectionPolygon = new ZonePolygon();
            Scene.SelectionPolygon = null;
            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.SelectionPolygon);

            // When updateButton is true, the parent view is told that this mode has ended.
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

    }

}
