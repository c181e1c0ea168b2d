using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Services;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// Street view of a point cloud or terrain model scene: a left click puts the eye at the
    /// picked place, eye height above the cloud point or the model surface there, looking level. A left drag then turns the view, Ctrl +
    /// left click moves to another place, W/Up and S/Down walk forwards and back, PageUp/PageDown
    /// raise and lower the eye, and Escape returns to the plan view. X, Y and Z are the eye.
    /// </summary>
    public class StreetViewMode : ControlMode
    {
        /// <summary>
        /// Height of the eye above the picked point.
        /// </summary>
        private const double EyeHeight = 1.7;

        /// <summary>
        /// Distance of one step forwards or backwards.
        /// </summary>
        private const double Step = 1.0;

        private bool started;

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public StreetViewMode(BELMETOScene scene)
        {
            Mode = ControlModes.StreetView;
            this.scene = scene;
            HelpText = Program.Language["MD_0002"];
            BannedInterfaceModes = new List<InterfaceModes>
            {
                InterfaceModes.SelectByPolygon,
                InterfaceModes.DeselectByPolygon,
                InterfaceModes.BreakLine,
                InterfaceModes.ManualSelection,
                InterfaceModes.DeleteArea,
                InterfaceModes.CrossingLine,
            };
            BannedMovementModes = new List<MovementModes>
            {
                MovementModes.Pan,
                MovementModes.Orbit,
                MovementModes.ZoomRealTime,
                MovementModes.ZoomWindow,
            };
        }

        /// <summary>
        /// The place under the mouse: the cloud point hit by the mouse ray (in a terrain model
        /// scene, where the ray meets the foreground model), or the plan position at the bottom of
        /// the scene when the ray meets none.
        /// </summary>
        private Point3D PickPlace(MouseEventArgs e)
        {
            if (scene is DTMScene dtmScene && dtmScene.ForegroundModel != null && dtmScene.ForegroundModel.Triangles.Count > 0)
            {
                Point3D hit = dtmScene.ForegroundModel.GetModelIntersection(scene.GetRayFromScreenPoint(e.X, e.Y), out _);
                if (hit != null)
                {
                    return hit;
                }
            }
            double x = 0, y = 0, z = 0;
            byte r = 0, g = 0, b = 0;
            ushort intensity = 0;
            Octree octree = (scene.ParentView as IPointCloudView)?.CurrentOctree;
            if (octree != null && OctreeInterop.FindClosestPoint(scene.GetRayFromScreenPoint(e.X, e.Y), octree, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
            {
                return new Point3D(x, y, z);
            }
            if (!scene.Is2D)
            {
                return null;
            }
            Point3D plan = scene.GetPointFromScreenPoint(e.X, e.Y);
            double bottom = scene.ModelBounds.Min.Z;
            return new Point3D(plan.X, plan.Y, bottom == double.MaxValue ? 0 : bottom);
        }

        private void MoveTo(Point3D place)
        {
            X = place.X;
            Y = place.Y;
            Z = place.Z + EyeHeight;
            if (!started)
            {
                scene.StartStreetView(X, Y, Z);
                started = true;
                HelpText = Program.Language["MD_0003"];
                Program.MainForm.UpdateHelpText(HelpText);
            }
            else
            {
                scene.UpdateStreetView(X, Y, Z);
            }
            scene.Invalidate();
        }

        public override void DoMouseDown(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            scene.MouseStartX = e.X;
            scene.MouseStartY = e.Y;
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Before the first place, any left click enters; afterwards only Ctrl + click moves,
            // so a plain drag can turn the view.
            if (!started || (Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                Point3D place = PickPlace(e);
                if (place != null)
                {
                    MoveTo(place);
                }
            }
        }

        public override void DoMouseMove(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (started && (Control.MouseButtons & MouseButtons.Left) != 0)
            {
                scene.Rotate(e);
                scene.Invalidate();
            }
            else if (!started)
            {
                base.DoMouseMove(e, interfaceMode, movementMode);
            }
        }

        public override void DoMouseUp(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (!started)
            {
                base.DoMouseUp(e, interfaceMode, movementMode);
            }
        }

        /// <summary>
        /// The wheel walks forwards and backwards once the eye is placed.
        /// </summary>
        public override void DoMouseWheel(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (!started)
            {
                base.DoMouseWheel(e, interfaceMode, movementMode);
                return;
            }
            Walk(e.Delta > 0 ? Step : -Step);
        }

        /// <summary>
        /// Moves the eye along its heading in plan.
        /// </summary>
        private void Walk(double distance)
        {
            // Theta is the heading as the scene's own bearing maths gives it.
            Point2D next = BELMETO.Maths.Trig.PRC(X, Y, scene.Theta, distance);
            X = next.X;
            Y = next.Y;
            scene.UpdateStreetView(X, Y, Z);
            scene.Invalidate();
        }

        public override void DoKeyDown(KeyEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.W:
                    if (started) Walk(Step);
                    break;
                case Keys.Down:
                case Keys.S:
                    if (started) Walk(-Step);
                    break;
                case Keys.PageUp:
                    if (started) { Z += Step; scene.UpdateStreetView(X, Y, Z); scene.Invalidate(); }
                    break;
                case Keys.PageDown:
                    if (started) { Z -= Step; scene.UpdateStreetView(X, Y, Z); scene.Invalidate(); }
                    break;
                case Keys.Escape:
                    if (interfaceMode != null && interfaceMode.Mode != InterfaceModes.PickPoint)
                    {
                        interfaceMode.DoKeyDown(e);
                    }
                    else
                    {
                        CloseMode(interfaceMode);
                    }
                    break;
                default:
                    interfaceMode?.DoKeyDown(e);
                    break;
            }
        }

        /// <summary>
        /// Returns the scene to the plan view; with updateButton the view is told.
        /// </summary>
        public override void CloseMode(InterfaceMode interfaceMode = null, bool updateButton = true)
        {
            if (started)
            {
                scene.EndStreetView();
                started = false;
            }
            scene.Invalidate();
            if (updateButton)
            {
                (scene.ParentView as IControlMode)?.CloseCurrentControlMode(scene.Type, Mode);
            }
        }
    }
}
