using System;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Services;
using BELRORO.Controls;
using BELRORO.Forms;

namespace BELRORO.Modes
{
    /// <summary>
    /// Lets the user click a line in a point-cloud view, save it as an alignment string file in the
    /// project, and hand it to the file controller.
    /// </summary>
    public class LineToStringMode : InterfaceMode
    {
        /// <summary>
        /// Constructor for LineToStringMode.
        /// </summary>
        /// <param name="scene"></param>
        public LineToStringMode(BELMETOScene scene)
        {
            // setup for converting a line to a string
            Mode = InterfaceModes.LineToString;
            HelpText = Program.Language["MD_0026"];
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

                CloseMode();
                (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // get the coordinates of the location on the line that was clicked
                double x = 0;
                double y = 0;
                double z = 0;
                byte r = 0;
                byte g = 0;
                byte b = 0;
                ushort intensity = 0;

                // Also clears the highlight left by the previous save. After a save, the line
                // stays highlighted until the next left click or until the mode closes.
                Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.HighlightedPoints);
                Scene.Invalidate();

                // loop though the lines to get the closest to this point
                double closestDist = double.MaxValue;

                Line closestLine = null;

                // check the point is within bounds 
                IPointCloudView cloudView = Scene.ParentView as IPointCloudView;
                // Only point-cloud views are searched. In any other view closestLine stays null
                // and the click does nothing.
                if (cloudView != null)
                {
                    switch (Scene.Type)
                    {
                        case SceneType.ORIGINAL:
                            // The original scene is hit against the view's current octree, and a
                            // miss ends the click.
                            if (!OctreeInterop.FindClosestPoint(Scene.GetRayFromScreenPoint(e.X, e.Y),
                                cloudView.CurrentOctree, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
                            {
                                return;
                            }

                            break;
                        case SceneType.SELECTION:
                            // The selection scene also needs a PCScene for its filtered and
                            // selected points; without one the click is ignored.
                            PCScene pcScene = Scene as PCScene;
                            if (pcScene == null)
                            {
                                return;
                            }

                            if (!OctreeInterop.FindClosePointFromSelection(Scene.GetRayFromScreenPoint(e.X, e.Y),
                                pcScene.FilteredPoints, pcScene.SelectedPoints,
                                Scene.ParentView.Geometry.SelectionZones,
                                Scene.ParentView.Geometry.DeselectionZones,
                                cloudView.CurrentOctree, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
                            {
                                return;
                            }

                            break;
                        default:
                            return;
                    }

                    foreach (var line in Scene.ParentView.Geometry.Lines)
                    {
                        // Lines with fewer than two points are never picked, so the saved
                        // alignment always gets at least two points.
                        if (line.Points.Count >= 2)
                        {
                            double dist = 0;
                            foreach (Point3D p in line.Points)
                            {
                                // Plan distance to vertices only, not to segments. The first line
                                // found keeps a tie.
                                dist = Vector.FnDistance(x, y, p.X, p.Y);

                                if (dist < closestDist)
                                {
                                    closestLine = line;
                                    closestDist = dist;
                                }
                            }
                        }
                    }
                }

                if (closestLine == null)
                {
                    return;
                }

                int index = 0;
                // Three floats per vertex, e.g. 5 points give 15 floats and a count of 5.
                float[] verts = new float[closestLine.Points.Count * 3];

                // make the coordinates relative to the model centre, to avoid float rounding errors when rendering
                Point3D center = Scene.ModelBounds.Center;
                // Only X and Y are shifted. Near an easting of 500000 a float steps by 1/32, while
                // the offset from the centre keeps sub-millimetre steps.
                var shiftX = center.X;
                var shiftY = center.Y;

                for (int i = 0; i < closestLine.Points.Count; i++)
                {
                    Point3D p = closestLine.Points[i];
                    verts[index++] = (float) (p.X - shiftX);
                    verts[index++] = (float) (p.Y - shiftY);
                    verts[index++] = (float) p.Z;
                }

                // load render buffer to show the line in red
                Scene.LoadRenderItem(BELMETO.Models.Rendering.RenderItemType.HighlightedPoints, verts.Length / 3, verts);
                Scene.Invalidate();
                // The highlight is drawn before the name prompt so the user sees which line is
                // being saved.
                Alignment al = SaveLineAsAlignment(closestLine);
                // Null covers a cancelled prompt, a declined overwrite and any error while
                // writing. In each case the file explorer is not updated.
                if (al == null)
                {
                    return;
                }

                // add the line to file explorer
                Program.FileController.UpdateAlignment(al);
                return;
            }

            // start the pan
            if (e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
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
                // break out of the mode
                CloseMode();
                (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // unload the highlighted points
            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.HighlightedPoints);
            Scene.Invalidate();
            // With false, only the highlight is unloaded and the parent view is not told that the
            // mode closed.
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

        /// <summary>
        /// Method to save the line as an alignment file and pass back the loaded alignment
        /// </summary>
        /// <param name="currentLine">The line clicked on</param>
        public Alignment SaveLineAsAlignment(Line currentLine)
        {
            // Returns null rather than throwing. A null line, a cancelled prompt, a declined
            // overwrite and any exception all end the same way.
            try
            {
                // check a line is selected
                if (currentLine == null)
                {
                    return null;
                }

                // enter the line name for the alignment line
                UserPrompt up = new UserPrompt(Program.Language["MB_0205"],
                    Program.Language["MB_0206"], currentLine.Code, false);
                // The prompt starts filled with the line's code, and cancelling it saves nothing.
                if (up.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                string lineName = up.Value;

                // set the save path
                string alignmentPath = Program.ProjectController.CurrentProject.ProjectPath + "\\" + Program.ProjectController.CurrentProject.Name +
                    "//Alignment Strings//" + lineName + "//";
                // Each line name gets its own folder. Project path C:\Jobs, name Site and line
                // name KERB give C:\Jobs\Site//Alignment Strings//KERB//, and the file is KERB.nst
                // inside it.
                if (!(System.IO.Directory.Exists(alignmentPath)))
                {
                    // CreateDirectory also creates any missing parent folders.
                    System.IO.Directory.CreateDirectory(alignmentPath);
                }

                // define the save filename
                string filename = alignmentPath + lineName + ".nst";

                // ask for overwrite
                if (System.IO.File.Exists(filename))
                {
                    // if the cancel option is chosen, return
                    if (BELMETOMessageBox.Show(Program.Language["MB_0030"],
                            Program.Language["MB_0031"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) !=
                        DialogResult.Yes)
                    {
                        // Both No and Cancel end here and leave the existing file as it is. Only
                        // Yes goes on to overwrite.
                        return null;
                    }

                    // The old file is removed only after the user agrees, before the new alignment
                    // is written.
                    System.IO.File.Delete(filename);
                }

                Alignment al = new Alignment();

                // convert the line points to a string and save, the updated geometry will be reloaded from file into the view afterwards
                al.LineToString(currentLine.Points, filename);
                al.SaveNST(filename);

                // The caller passes this alignment to the file controller.
                return al;
            }
            catch (Exception ex) // a failed write is shown to the user, who may have to free the file or change the name
            {
                BELMETOMessageBox.Show(Program.Language["MB_0045"] + Environment.NewLine + ex.Message, Program.Language["MB_0046"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
    }
}
