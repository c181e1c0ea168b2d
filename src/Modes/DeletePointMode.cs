/*
 * Deletes the line vertex or coded point nearest to a left click, and lets the Z key put back the
 * last deletion. A click first resolves to a search position. In 2D that is the world point under
 * the cursor. In 3D it is the point cloud point picked along the view ray: either the closest one
 * in the foreground model, or one within the current selection. Line vertices are scanned before
 * coded points, and the winner is kept in the current* fields with copies in the *Backup fields,
 * which DoKeyDown reads to undo. Right click or Escape closes the mode and returns a terrain view
 * to its default mode, and the middle button pans.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Maths;
using BELMETO.Services;

using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class DeletePointMode : InterfaceMode
    {
        public DeletePointMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.DeletePoint;
            HelpText = Program.Language["MD_0008"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        /// <summary>
        /// These hold the target of the most recent deletion. They are cleared at the start of
        /// every left click, so undo only reaches the last deletion.
        /// </summary>
        private BELMETO.Models.Line currentLine;
        private BELMETO.Models.Point3D currentLinePoint;
        private BELMETO.Models.CodedPoint currentCodedPoint;
        /// <summary>
        /// These copies are taken before the removal, so the line copy still holds the deleted
        /// vertex, which is what lets undo rebuild the full vertex list.
        /// </summary>
        private BELMETO.Models.Line currentLineBackup;
        private BELMETO.Models.Point3D currentLinePointBackup;
        private BELMETO.Models.CodedPoint currentCodedPointBackup;

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

         public override void DoMouseDown(MouseEventArgs e)
        {
            // Right click records the cursor as the pan start and leaves the mode; only a terrain
            // view is also switched back to its default mode.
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
                // In a terrain model view the click deletes the model point nearest to it.
                if (Scene is DTMScene dtmScene)
                {
                    dtmScene.DeletePoint(e);
                    return;
                }

                // Starts at the largest double so the first candidate measured always replaces it.
                double closestDistance = double.MaxValue;

                currentLine = null;
                currentLinePoint = null;
                currentCodedPoint = null;

                currentLineBackup = null;
                currentLinePointBackup = null;
                currentCodedPointBackup = null;

                // The Find calls fill all seven of these by reference; the distance loops below
                // read nx, ny and nz.
                double nx = 0;
                double ny = 0;
                double nz = 0;
                byte nr = 0;
                byte ng = 0;
                byte nb = 0;
                ushort nc = 0;

                // In 2D, height is ignored: nz is held at zero and the planimetric distance is
                // used throughout.
                bool is2D = Scene.Is2D;

                if (is2D)
                {
                    BELMETO.Models.Point3D targetPoint = Scene.GetPointFromScreenPoint(e.X, e.Y);
                    nx = targetPoint.X;
                    ny = targetPoint.Y;
                    nz = 0;
                }
                else
                {
                    PCScene pcScene = Scene as PCScene;

                    if (pcScene != null)
                    {
                        switch (Scene.Type)
                        {
                            case SceneType.ORIGINAL:
                                // A miss leaves nothing to measure from, so the click is dropped
                                // before any geometry is touched.
                                if (OctreeInterop.FindClosestPoint(Scene.GetRayFromScreenPoint(e.X, e.Y), pcScene.ForegroundModel, ref nx, ref ny, ref nz, ref nr, ref ng, ref nb, ref nc) == false)
                                {
                                    return;
                                }
                                break;
                            case SceneType.SELECTION:
                                // In a selection scene the pick is made against the filtered and
                                // selected point sets and the view's selection and deselection
                                // zones.
                                if (OctreeInterop.FindClosePointFromSelection(Scene.GetRayFromScreenPoint(e.X, e.Y), pcScene.FilteredPoints, pcScene.SelectedPoints, Scene.ParentView.Geometry.SelectionZones, Scene.ParentView.Geometry.DeselectionZones, pcScene.ForegroundModel, ref nx, ref ny, ref nz, ref nr, ref ng, ref nb, ref nc) == false)
                                {
                                    return;
                                }
                                break;
                        }
                    }
                }

                // Every vertex of every line is compared, and the strict less-than keeps the first
                // vertex found when two are equally close. Example in 2D: a click at (0,0) scores
                // a vertex at (3,4) as 5.
                foreach (BELMETO.Models.Line line in Scene.ParentView.Geometry.Lines)
                {
                    foreach (BELMETO.Models.Point3D point in line.Points)
                    {
                        double distance = 0;

                        if (is2D)
                        {
                            distance = BELMETO.Maths.Vector.FnDistance(nx, ny, point.X, point.Y);
                        }
                        else
                        {
                            distance = BELMETO.Maths.Vector.Fn3DDistance(nx, ny, nz, point.X, point.Y, point.Z);
                        }

                        if (distance < closestDistance)
                        {
                            currentLine = line;
                            currentLinePoint = point;

                            closestDistance = distance;
                        }
                    }
                }

                // Coded points are scanned after the lines and win only when strictly closer, so
                // on a tie the line vertex is kept. A winning coded point clears the line choice,
                // so only one kind of target remains.
                foreach (BELMETO.Models.CodedPoint point in Scene.ParentView.Geometry.Points)
                {
                    double distance = 0;

                    if (is2D)
                    {
                        distance = BELMETO.Maths.Vector.FnDistance(nx, ny, point.X, point.Y);
                    }
                    else
                    {
                        distance = BELMETO.Maths.Vector.Fn3DDistance(nx, ny, nz, point.X, point.Y, point.Z);
                    }

                    if (distance < closestDistance)
                    {
                        currentLine = null;
                        currentLinePoint = null;
                        currentCodedPoint = point;

                        closestDistance = distance;
                    }
                }

                // The line is copied before the vertex is removed, so the backup still contains
                // it. The view's current point readout is set to the deleted vertex with the
                // line's colour and code.
                if (currentLine != null && currentLinePoint != null)
                {
                    currentLineBackup = currentLine.Copy();
                    currentLinePointBackup = currentLinePoint.Copy();
                    (Scene.ParentView as IPointCloudView)?.UpdateCurrentPoint(currentLinePoint.X, currentLinePoint.Y, currentLinePoint.Z, currentLine.Color.R, currentLine.Color.G, currentLine.Color.B, true, currentLine.Code, false);
                    currentLine.Points.Remove(currentLinePoint);

                    // Removing the last vertex drops the whole line from the geometry and skips
                    // re-adding it to the scene; undo puts the line back in the list.
                    if (currentLine.Points.Count <= 0)
                    {
                        Scene.ParentView.Geometry.Lines.Remove(currentLine);
                        Scene.Invalidate();
                        return;
                    }

                    (Scene.ParentView as IPointCloudView)?.AddLineToScene(currentLine);
                }
                else if (currentCodedPoint != null)
                {
                    // Coded point deletion follows the line case: copy, show in the readout,
                    // remove from the geometry list, then redraw the points.
                    currentCodedPointBackup = currentCodedPoint.Copy();
                    (Scene.ParentView as IPointCloudView)?.UpdateCurrentPoint(currentCodedPoint.X, currentCodedPoint.Y, currentCodedPoint.Z, currentCodedPoint.Color.R, currentCodedPoint.Color.G, currentCodedPoint.Color.B, true, currentCodedPoint.Code, false);

                    Scene.ParentView.Geometry.Points.Remove(currentCodedPoint);
                    (Scene.ParentView as IPointCloudView)?.RedrawPoints();
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // A middle press only records the pan start; DoMouseMove does the panning while
                // the button is held.
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // Movement without the middle button held is ignored in this mode.
            if ((Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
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

                // Undo rebuilds the line in place from copies of the backup's vertices, so the
                // same Line object returns to the geometry. It is re-added to the list if the
                // last-vertex case removed it.
                case Keys.Z:

                    if (currentLine != null && currentLinePoint != null)
                    {
                        currentLine.Points.Clear();

                        foreach (Point3D point in currentLineBackup.Points)
                        {
                            currentLine.Points.Add(point.Copy());
                        }

                        if (!Scene.ParentView.Geometry.Lines.Contains(currentLine))
                        {
                            Scene.ParentView.Geometry.Lines.Add(currentLine);
                        }

                        (Scene.ParentView as IPointCloudView)?.AddLineToScene(currentLine);

                        // Clearing the line fields makes a second Z do nothing for this deletion.
                        currentLine = null;
                        currentLinePoint = null;

                        Scene.Invalidate();
                    }
                    else if (currentCodedPoint != null)
                    {
                        // The restored entry is a copy of the backup taken at deletion time.
                        Scene.ParentView.Geometry.Points.Add(currentCodedPointBackup.Copy());
                        (Scene.ParentView as IPointCloudView)?.AddPointToScene(currentCodedPoint);

                        currentCodedPoint = null;
                        Scene.Invalidate();
                    }

                    break;
            }
        }

        /// <summary>
        /// Only repaints and, unless updateButton is false, tells the view the mode has closed; the
        /// stored targets and backups are left as they are.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.Invalidate();

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
    }
}
