/*
 * Lets the user outline a polygon with left clicks on the scene's selection polygon, then has the
 * scene compute the volume within it. A middle click finalizes once the polygon has at least two
 * points and otherwise closes the mode. Escape also closes the mode, and Z removes the last point.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace BELRORO.Modes
{
    public class VolumeWithinPolygonMode : InterfaceMode
    {
        public VolumeWithinPolygonMode(Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.VolumeByPolygon;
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

            // With two or more points a middle click calls FinalizePolygonVolume and does not call
            // CloseMode here; with fewer points it closes the mode.
            if (e.Button == MouseButtons.Middle)
            {
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 2)
                {
                    Scene.FinalizePolygonVolume();
                }
                else
                {
                    CloseMode();
                    (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Every left click adds a vertex at the model point under the cursor.
                Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // With the right button held, the move pans; otherwise the rubber band follows the
            // cursor.
            if ((Control.MouseButtons & MouseButtons.Right) != 0)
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
        /// Leaves SelectionPolygon null and unloads its drawing; passing updateButton false skips
        /// asking the parent view to close the mode.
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
