/*
 * Inserts a point cloud point into the nearest line of the view's geometry on a left click, and
 * lets Z restore that line as it was before the last insert. The click picks a cloud point along
 * the view ray: either the closest one in the view's current octree, or one within the selection.
 * InsertPoint then finds the line segment nearest to it in plan and inserts the point between that
 * segment's ends. While the cursor moves, a cross section follows it unless Shift locks it. The
 * arrow and WASD keys change the section's length, bearing and sweep distance in the shared
 * application settings, and right click or Escape closes the mode.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using BELMETO.Models;
using BELMETO.Maths;
using BELMETO.Services;

using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class InsertPointOnLineMode : InterfaceMode
    {
        public InsertPointOnLineMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.InsertPointOnLine;
            HelpText = Program.Language["MD_0011"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        /// <summary>
        /// currentLine is the line last inserted into, currentLineBackup is a copy taken before
        /// that insert, and currentPointIndex is the list index the new point went to.
        /// </summary>
        Line currentLine;
        Line currentLineBackup;
        int currentPointIndex;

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

                if (Scene.ParentView is IDTMView)
                {
                    (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Cleared on each click, so a click that picks nothing also leaves nothing to
                // undo.
                currentLine = null;
                currentLineBackup = null;

                double x = 0;
                double y = 0;
                double z = 0;
                byte r = 0;
                byte g = 0;
                byte b = 0;
                ushort c = 0;

                // The pick searches the view's current octree, so only a point cloud view can take
                // inserts.
                IPointCloudView targetView = Scene.ParentView as IPointCloudView;

                if (targetView == null)
                {
                    return;
                }

                PCScene pcScene = Scene as PCScene;

                if (pcScene != null)
                {
                    switch (Scene.Type)
                    {
                        case SceneType.ORIGINAL:
                            if (OctreeInterop.FindClosestPoint(Scene.GetRayFromScreenPoint(e.X, e.Y), targetView.CurrentOctree, ref x, ref y, ref z, ref r, ref g, ref b, ref c) == false)
                            {
                                return;
                            }
                            break;
                        case SceneType.SELECTION:
                            if (OctreeInterop.FindClosePointFromSelection(Scene.GetRayFromScreenPoint(e.X, e.Y), pcScene.FilteredPoints, pcScene.SelectedPoints, Scene.ParentView.Geometry.SelectionZones, Scene.ParentView.Geometry.DeselectionZones, targetView.CurrentOctree, ref x, ref y, ref z, ref r, ref g, ref b, ref c) == false)
                            {
                                return;
                            }
                            break;
                        // Scene types other than the two above insert nothing.
                        default:
                            return;
                    }

                    // InsertPoint receives the picked position and colour.
                    InsertPoint(x, y, z, r, g, b);
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
            }
            else
            {
                // Holding Shift freezes the section where it is; otherwise each move recomputes it
                // at the cursor.
                if (System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Shift)
                {
                    ApplicationSettings.Section.SectionLocked = true;
                }
                else
                {
                    ApplicationSettings.Section.SectionLocked = false;
                    (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, e);
                }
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
                // Left or A lengthens the section by one increment.
                case Keys.Left:
                case Keys.A:
                    ApplicationSettings.Section.Length += ApplicationSettings.Section.LengthIncrement;
                    break;

                case Keys.Right:
                case Keys.D:
                    // The length is shortened only while it exceeds one increment, so it stays
                    // above zero. With an increment of 5, a length of 5 is left as it is and 12
                    // becomes 7.
                    if (ApplicationSettings.Section.Length > ApplicationSettings.Section.LengthIncrement)
                    {
                        ApplicationSettings.Section.Length -= ApplicationSettings.Section.LengthIncrement;
                    }
                    break;

                case Keys.Up:
                case Keys.W:
                    // With Shift or Ctrl held, up raises the sweep distance; on its own it turns
                    // the bearing back by one increment.
                    if (e.Shift || e.Control)
                    {
                        ApplicationSettings.Section.SweepDistance += ApplicationSettings.Section.SweepIncrement;
                    }
                    else
                    {
                        ApplicationSettings.Section.Bearing -= ApplicationSettings.Section.BearingIncrement;

                        // Wraps the bearing back into range: 2 minus an increment of 5 gives -3,
                        // which becomes 357.
                        if (ApplicationSettings.Section.Bearing > 360)
                        {
                            ApplicationSettings.Section.Bearing -= 360;
                        }
                        else if (ApplicationSettings.Section.Bearing < 0)
                        {
                            ApplicationSettings.Section.Bearing += 360;
                        }
                    }
                    break;

                case Keys.Down:
                case Keys.S:
                    if (e.Shift || e.Control)
                    {
                        // Sweep distance is lowered only while it exceeds one increment, which
                        // keeps it above zero.
                        if (ApplicationSettings.Section.SweepDistance > ApplicationSettings.Section.SweepIncrement)
                        {
                            ApplicationSettings.Section.SweepDistance -= ApplicationSettings.Section.SweepIncrement;
                        }
                    }
                    else
                    {
                        // Down turns the bearing forward; 358 plus 5 is 363, which wraps to 3.
                        ApplicationSettings.Section.Bearing += ApplicationSettings.Section.BearingIncrement;

                        if (ApplicationSettings.Section.Bearing > 360)
                        {
                            ApplicationSettings.Section.Bearing -= 360;
                        }
                        else if (ApplicationSettings.Section.Bearing < 0)
                        {
                            ApplicationSettings.Section.Bearing += 360;
                        }
                    }
                    break;

                // Pressing Shift locks the section at once, before the mouse moves.
                case Keys.ShiftKey:
                    ApplicationSettings.Section.SectionLocked = true;
                    break;

                case Keys.Escape:
                    CloseMode();

                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }

                    break;


                case Keys.Z:

                    // With nothing to undo, this returns early, which also skips the section
                    // refresh at the end.
                    if (currentLine == null || currentLineBackup == null)
                    {
                        return;
                    }

                    // Undo refills the same Line object from copies of the backup's points, so the
                    // geometry list and the scene keep referring to it.
                    currentLine.Points.Clear();

                    foreach (Point3D point in currentLineBackup.Points)
                    {
                        currentLine.Points.Add(point.Copy());
                    }

                    (Scene.ParentView as IPointCloudView)?.AddLineToScene(currentLine);
                    Scene.Invalidate();

                    break;
            }

            // After any other key, an unlocked section is redrawn at the current cursor, so a new
            // length, bearing or sweep shows without moving the mouse; this only happens when the
            // cursor is inside the scene.
            if (ApplicationSettings.Section.SectionLocked == false)
            {
                System.Drawing.Point localMousePos = Scene.PointToClient(Program.MainForm.GetMousePos());

                if (Scene.ClientRectangle.Contains(localMousePos))
                {
                    (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, new MouseEventArgs(0, 0, localMousePos.X, localMousePos.Y, 0));
                }
            }
        }

        /// <summary>
        /// Scans every segment of every line in plan, using X and Y only, and keeps the one with
        /// the smallest score. The score is the absolute offset from the segment's direction; when
        /// dl falls outside 0 to the segment length, the distance to the nearer end is added. The
        /// strict less-than keeps the first candidate on a tie. The point goes in at the winning
        /// index with the picked Z, and the view redraws the line and shows the point in its
        /// readout.
        /// </summary>
        public void InsertPoint(double x, double y, double z, byte r, byte g, byte b)
        {
            double closestDistance = double.MaxValue;

            foreach (Line line in Scene.ParentView.Geometry.Lines)
            {
                double distance = 0;
                double dl = 0;

                // Segment i runs from point i to point i+1, and a win here inserts at i+1, between
                // them. Example: a segment whose dl lies within its length and whose offset is 3
                // scores 3, while an offset of 1 with dl beyond the end and the nearer end 2.24
                // away scores 3.24.
                for (int i = 0; i < line.Points.Count - 1; i++)
                {
                    Point3D point1 = line.Points[i];
                    Point3D point2 = line.Points[i + 1];

                    double lineLength = BELMETO.Maths.Vector.FnDistance(point1.X, point1.Y, point2.X, point2.Y);
                    double targetBearing = 0;
                    double lineBearing = 0;

                    BELMETO.Maths.Trig.RPC(point1.X, point1.Y, point2.X, point2.Y, ref targetBearing, ref lineBearing, 1);

                    BELMETO.Maths.Trig.DistanceAndOffsetFromLine(point1.X, point1.Y, targetBearing, x, y, ref dl, ref distance);
                    distance = Math.Abs(distance);

                    if (dl > lineLength || dl < 0)
                    {
                        distance += Math.Min(BELMETO.Maths.Vector.FnDistance(point1.X, point1.Y, x, y),
                                             BELMETO.Maths.Vector.FnDistance(point2.X, point2.Y, x, y));
                    }

                    if (distance < closestDistance)
                    {
                        currentPointIndex = i + 1;
                        currentLine = line;
                        // The backup is copied at every improvement, before any insert, so it
                        // holds the winning line unchanged.
                        currentLineBackup = line.Copy();

                        closestDistance = distance;
                    }
                }

                // Check if we are closing the polygon. If so we can insert another point before
                // the first point. This would normally be done by inserting a point after the 
                // first point, unfortunately, the first point would cover the new point if they
                // are close to each other so this is the only way. We need to check for the insertion
                // after the first point as well as before.
                if (line.IsPoly && line.Points.Count >= 2)
                {
                    Point3D lastPoint = line.Points.Last();
                    Point3D firstPoint = line.Points.First();

                    double lineLength = BELMETO.Maths.Vector.FnDistance(lastPoint.X, lastPoint.Y, firstPoint.X, firstPoint.Y);
                    double targetBearing = 0;
                    double lineBearing = 0;

                    BELMETO.Maths.Trig.RPC(lastPoint.X, lastPoint.Y, firstPoint.X, firstPoint.Y, ref targetBearing, ref lineBearing, 1);

                    BELMETO.Maths.Trig.DistanceAndOffsetFromLine(lastPoint.X, lastPoint.Y, targetBearing, x, y, ref dl, ref distance);
                    distance = Math.Abs(distance);

                    if (dl > lineLength || dl < 0)
                    {
                        distance += Math.Min(BELMETO.Maths.Vector.FnDistance(lastPoint.X, lastPoint.Y, x, y),
                                             BELMETO.Maths.Vector.FnDistance(firstPoint.X, firstPoint.Y, x, y));
                    }

                    if (distance < closestDistance)
                    {
                        // Inserting at Count appends after the last point, which on a closed line
                        // lies on the closing segment.
                        currentPointIndex = line.Points.Count;
                        currentLine = line;
                        currentLineBackup = line.Copy();

                        closestDistance = distance;
                    }
                }

                // A special case for a line with a single point. There is no segment to measure
                // against, so the distance is taken to the point itself.
                if (line.Points.Count == 1)
                {
                    distance = BELMETO.Maths.Vector.FnDistance(line.Points.First().X, line.Points.First().Y, x, y);

                    if (distance < closestDistance)
                    {
                        // With one point, Count is 1, so the new point is appended after it.
                        currentPointIndex = line.Points.Count;
                        currentLine = line;
                        currentLineBackup = line.Copy();

                        closestDistance = distance;
                    }
                }
            }

            if (currentLine != null)
            {
                // Nothing is inserted when no line produced a score, for example when the geometry
                // has no lines.
                currentLine.Points.Insert(currentPointIndex, new Point3D(x, y, z));
                
                IPointCloudView targetView = Scene.ParentView as IPointCloudView;

                if (targetView == null)
                {
                    return;
                }

                targetView.AddLineToScene(currentLine);
                targetView.UpdateCurrentPoint(x, y, z, r, g, b, true, currentLine.Code, false);
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Leaving the mode always unlocks the section.
            ApplicationSettings.Section.SectionLocked = false;

            Scene.Invalidate();

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
    }
}
