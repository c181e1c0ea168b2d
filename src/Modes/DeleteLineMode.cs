/*
 * Lets the user pick a line near a left click in a point-cloud scene, shows it highlighted, asks
 * for confirmation and removes it from the parent view's geometry. A click casts a ray from the
 * screen position into the cloud, takes the X and Y of the point hit, and chooses the line with a
 * vertex nearest to that spot in plan. The highlight is loaded as a HighlightedPoints render item
 * and is unloaded after the dialog and again in CloseMode. Right click or Escape closes the mode
 * and asks the parent view, if it is an IDTMView, to return to its default mode.
 */
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Services;
using BELRORO.Controls;
using BELRORO.Forms;
using System;
using System.Windows.Forms;

namespace BELRORO.Modes
{
    /// <summary>
    /// Class for Line editing functions.
    /// </summary>
    public class DeleteLineMode : InterfaceMode
    {
        /// <summary>
        /// Constructor for DeleteLineMode.
        /// </summary>
        /// <param name="scene"></param>
        public DeleteLineMode(BELMETOScene scene)
        {
            // setup for draw point delete line
            Mode = InterfaceModes.DeleteLine;
            HelpText = Program.Language["MD_0030"];
            Program.MainForm.UpdateHelpText(HelpText);

            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;

                // The click position is stored as the mouse start before the mode is closed.
                CloseMode();
                (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // check which scene type we're using. the lines exist on the original, filter and selection
                // get the coordinates of the location on the line that was clicked
                double x = 0;
                double y = 0;
                double z = 0;
                byte r = 0;
                byte g = 0;
                byte b = 0;
                ushort intensity = 0;

                // Clears any highlight left from a previous click before a new line is picked.
                Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.HighlightedPoints);
                Scene.Invalidate();

                // check the point is within bounds 
                var s = Scene as PCScene;
                // If the scene is not a PCScene, picking is skipped and the line search below runs
                // with x and y still at zero.
                if (s != null)
                {
                    // Only ORIGINAL and SELECTION scenes can pick a point; any other scene type
                    // makes the click do nothing. In SELECTION the hit is searched through the
                    // filtered and selected points and the selection and deselection zones.
                    switch (Scene.Type)
                    {
                        case SceneType.ORIGINAL:
                            if (!OctreeInterop.FindClosestPoint(Scene.GetRayFromScreenPoint(e.X, e.Y),
                                s.ForegroundModel, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
                            {
                                return;
                            }

                            break;
                        case SceneType.SELECTION:
                            if (!OctreeInterop.FindClosePointFromSelection(Scene.GetRayFromScreenPoint(e.X, e.Y),
                                s.FilteredPoints, s.SelectedPoints, Scene.ParentView.Geometry.SelectionZones,
                                Scene.ParentView.Geometry.DeselectionZones,
                                s.ForegroundModel, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
                            {
                                return;
                            }

                            break;
                        default:
                            return;
                    }
                }

                // loop though the lines to get the closest to this point
                double closestDist = double.MaxValue;

                Line deleteLine = null;
                // Measures from the hit to every vertex of every line using X and Y only, not to
                // the segments between vertices. A vertex at distance 1 beats one at 5, and the
                // strict comparison keeps the first line found on a tie.
                foreach (var line in Scene.ParentView.Geometry.Lines)
                {
                    double dist = 0;
                    foreach (Point3D p in line.Points)
                    {
                        dist = Vector.FnDistance(x, y, p.X, p.Y);

                        if (dist < closestDist)
                        {
                            deleteLine = line;
                            closestDist = dist;
                        }
                    }
                }

                // Reached when the geometry holds no lines or none has a vertex.
                if (deleteLine == null)
                {
                    return;
                }

                // highlight the selected line in red
                int index = 0;
                // Three floats per vertex, in X, Y, Z order.
                float[] verts = new float[deleteLine.Points.Count * 3];

                // make the coordinates relative to the model centre, to avoid float rounding errors when rendering
                Point3D center = Scene.ModelBounds.Center;
                var shiftX = center.X;
                var shiftY = center.Y;

                // X and Y are shifted by the model centre and Z is kept as is. For example, a
                // centre X of 500000 turns a vertex X of 500012.5 into 12.5.
                for (int i = 0; i < deleteLine.Points.Count; i++)
                {
                    Point3D p = deleteLine.Points[i];
                    verts[index++] = (float) (p.X - shiftX);
                    verts[index++] = (float) (p.Y - shiftY);
                    verts[index++] = (float) p.Z;
                }

                // load render buffer to show the line in red
                Scene.LoadRenderItem(BELMETO.Models.Rendering.RenderItemType.HighlightedPoints, verts.Length / 3, verts);
                Scene.Invalidate();

                // confirm the deletion of the line
                DialogResult result = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0215"], deleteLine.Code), Program.Language["TT_0111"],
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                // The highlight is removed before the answer is checked, so it is gone whether the
                // user confirms or not.
                Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.HighlightedPoints);
                Scene.Invalidate();
                if (result != DialogResult.Yes)
                {
                    return;
                }

                // The line object itself is removed from the view's line list; the redraw then
                // shows the scene without it.
                Scene.ParentView.Geometry.Lines.Remove(deleteLine);
                Scene.Invalidate();

                return;
            }

            // start the pan
            if (e.Button == MouseButtons.Middle)
            {
                // Stores the pan anchor that the base class uses while the mouse moves.
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            base.DoMouseMove(e);
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                CloseMode();
                (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
            }
        }

        /// <summary>
        /// With updateButton false only the highlight is cleared; with true the parent view, if it
        /// implements IInterfaceMode, is also told to close this mode for the scene type.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.HighlightedPoints);
            Scene.Invalidate();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
    }
}
