/*
 * Lets the user draw polylines into the parent view's geometry by clicking points into the scene's
 * temporary line. A line can also start from the nearest vertex of an existing line, so the new
 * points extend that line. Mouse and key handlers feed the temporary line. The private subMode and
 * closestLine fields carry the continue-or-start decision from ContinueLine to FinishLine, which
 * copies or appends the points and resets everything for the next line. In point cloud views the
 * same handlers also steer the shared cross-section settings (length, bearing, sweep, lock) and
 * redraw the section under the cursor, while the middle button opens a finalize dialog whose
 * answers decide whether the mode stays open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Forms;
using BELRORO.Settings;
using Point = System.Drawing.Point;
using Vector = BELMETO.Maths.Vector;
using Keyboard = System.Windows.Input.Keyboard;
using ModifierKeys = System.Windows.Input.ModifierKeys;

namespace BELRORO.Modes
{
    public class AddLineMode : InterfaceMode
    {
        /// <summary>
        /// Set by ContinueLine and read by FinishLine. ContinueLine means the temporary line began
        /// at the last vertex of closestLine, so its points may be appended there. FinishLine
        /// resets it to StartLine, which is also the enum's default value.
        /// </summary>
        private SubMode subMode;

        /// <summary>
        /// Line whose end vertex ContinueLine picked as the start point. It is only assigned when
        /// the pick was an end vertex, and FinishLine uses it only while subMode is ContinueLine.
        /// </summary>
        private Line closestLine { get; set; }

        /// <summary>
        /// Shows the start-line help text as soon as the mode is created; the help panel receives
        /// this mode and is docked at the bottom.
        /// </summary>
        public AddLineMode(Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.AddLine;
            HelpPanel = new AddLinePanel(this);
            HelpPanel.Dock = DockStyle.Bottom;
            HelpText = Program.Language["MD_0004"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                HelpText = Program.Language["MD_0005"];
                Program.MainForm.UpdateHelpText(HelpText);
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                // An empty temporary line means nothing is being drawn yet, so with existing lines
                // the click picks the nearest vertex as the start, and with no lines it does
                // nothing. A null TempLine or one that has points falls through to the finalize
                // dialog instead.
                if (Scene.TempLine != null && Scene.TempLine.Points != null && Scene.TempLine.Points.Count == 0)
                {
                    if (Scene.ParentView.Geometry.Lines != null && Scene.ParentView.Geometry.Lines.Count > 0)
                    {
                        ContinueLine(e);
                    }
                }
                else
                {
                    // try to finalize line tool
                    if (FinalizeLineTool())
                    {
                        // don't close mode because we've still got line started
                        return;
                    }
                    // Reached when the dialog is exited or its StartNew answer is false.
                    CloseMode();
                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                HelpText = Program.Language["MD_0005"];
                Program.MainForm.UpdateHelpText(HelpText);
                // The panel's ContinueLine option makes each left click restart the temporary line
                // at the nearest existing vertex instead of adding a point.
                if (((AddLinePanel)HelpPanel).ContinueLine)
                {
                    ContinueLine(e);
                }
                else
                {
                    // Converts the click to a model point and appends it to the temporary line;
                    // the press position is kept for later panning.
                    Scene.AddLinePoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
                    Scene.MouseStartX = e.Location.X;
                    Scene.MouseStartY = e.Location.Y;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // Holding the right button pans through the base handler and skips the rubber band and
            // the section update.
            if ((Control.MouseButtons & MouseButtons.Right) != 0)
            {
                // Pan
                base.DoMouseMove(e);
                return;
            }
            // Draws the segment from the last placed point to the cursor.
            Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
            if (Scene.ParentView is IPointCloudView)
            {
                // Only Shift alone counts, because Modifiers is compared for equality, so
                // Shift+Ctrl unlocks the section and it follows the cursor again.
                if (Keyboard.Modifiers == ModifierKeys.Shift)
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
            // Auto-repeated Shift presses while already locked return early, which also skips the
            // cross-section refresh at the end.
            if (e.KeyCode == Keys.ShiftKey && ApplicationSettings.Section.SectionLocked)
            {
                return;
            }
            // left right and a d change width
            // up down and w s change bearing
            SectionSettings section = ApplicationSettings.Section;
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.A:
                    section.Length += section.LengthIncrement;
                    break;
                case Keys.Right:
                case Keys.D:
                    // Length only shrinks while it exceeds one increment, so it never reaches
                    // zero: with Length 1.0 and increment 0.5 it goes to 0.5 and then stays there.
                    if (section.Length > section.LengthIncrement)
                    {
                        section.Length -= section.LengthIncrement;
                    }
                    break;
                case Keys.Up:
                case Keys.W:
                    if (e.Shift || e.Control)
                    {
                        section.SweepDistance += section.SweepIncrement;
                    }
                    else
                    {
                        // Bearing is wrapped back into the 0–360 range after each step; for
                        // example 5 minus an increment of 10 gives -5, which becomes 355.
                        section.Bearing -= section.BearingIncrement;
                        if (section.Bearing > 360d)
                        {
                            section.Bearing -= 360d;
                        }
                        else if (section.Bearing < 0)
                        {
                            section.Bearing = 360d + section.Bearing;
                        }
                    }
                    break;
                case Keys.Down:
                case Keys.S:
                    if (e.Shift || e.Control)
                    {
                        // Sweep distance has the same floor of one increment as Length.
                        if (section.SweepDistance > section.SweepIncrement)
                        {
                            section.SweepDistance -= section.SweepIncrement;
                        }
                    }
                    else
                    {
                        // Example of the upper wrap: 355 plus 10 gives 365, which becomes 5.
                        section.Bearing += section.BearingIncrement;
                        if (section.Bearing > 360d)
                        {
                            section.Bearing -= 360d;
                        }
                        else if (section.Bearing < 0)
                        {
                            section.Bearing = 360d + section.Bearing;
                        }
                    }
                    break;
                case Keys.Escape:
                    CloseMode();
                    ((Scene.ParentView as IDTMView)as IDTMView)?.SetDefaultInterfaceMode();
                    break;
                // Return finishes the line open, and C finishes it as a closed polygon (IsPoly
                // true).
                case Keys.Return:
                    FinishLine(false);
                    break;
                case Keys.C:
                    FinishLine(true);
                    break;
                case Keys.Z:
                    if (Scene.TempLine != null && Scene.TempLine.Points.Count > 0)
                    {
                        Scene.TempLine.Points.Remove(Scene.TempLine.Points.Last());
                        // Removing the only point returns to the not-started state, with the
                        // start-line help text and no temporary line drawn.
                        if (Scene.TempLine.Points.Count < 1)
                        {
                            HelpText = Program.Language["MD_0004"];
                            Program.MainForm.UpdateHelpText(HelpText);
                            Scene.UnloadRenderItem(RenderItemType.TempLine);
                            Scene.Invalidate();
                        }
                        else
                        {
                            // Otherwise the rubber band is redrawn from the new last point to the
                            // current cursor, read from the main form because key events carry no
                            // position.
                            var screenPos = Program.MainForm.GetMousePos();
                            var clientPos = Scene.PointToClient(screenPos);
                            Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(clientPos.X, clientPos.Y));
                        }
                    }
                    break;
                case Keys.ShiftKey:
                    ApplicationSettings.Section.SectionLocked = true;
                    break;
            }
            // A locked section, or a perpendicular section once the line has a point, must not
            // move with the keys, so the refresh is skipped.
            if (ApplicationSettings.Section.SectionLocked || (ApplicationSettings.Section.UsePerpendicularSection && Scene.TempLine.Points.Count >= 1))
            {
                return;
            }
            var mousePos = Program.MainForm.GetMousePos();
            Point pos = Scene.PointToClient(mousePos);
            // Outside the scene's client area no section is drawn.
            if (!Scene.ClientRectangle.Contains(pos))
            {
                return;
            }
            (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, new MouseEventArgs(0, 0, pos.X, pos.Y, 0));
        }

        public override void DoKeyUp(KeyEventArgs e)
        {
            // Releasing Shift unlocks the section, which is then redrawn at the cursor just as
            // after a key press.
            if (e.KeyCode == Keys.ShiftKey)
            {
                ApplicationSettings.Section.SectionLocked = false;
            }
            if (ApplicationSettings.Section.SectionLocked)
            {
                return;
            }
            var mousePos = Program.MainForm.GetMousePos();
            Point pos = Scene.PointToClient(mousePos);
            if (!Scene.ClientRectangle.Contains(pos))
            {
                return;
            }
            (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, new MouseEventArgs(0, 0, pos.X, pos.Y, 0));
        }

        /// <summary>
        /// Starts a fresh temporary line at the existing vertex closest to the ray under the cursor
        /// and records whether that vertex ends its line. Every vertex of every line is tested, so
        /// the cost grows with the total vertex count.
        /// </summary>
        private void ContinueLine(MouseEventArgs e)
        {
            Ray ray = Scene.GetRayFromScreenPoint(e.X, e.Y);
            double distance = double.MaxValue;
            Point3D point = new Point3D();
            string label = "";
            bool isClosestLast = false;
            foreach (Line line in Scene.ParentView.Geometry.Lines)
            {
                foreach (Point3D lPoint in line.Points)
                {
                    double distTemp = Vector.ClosestDistanceOnALine(ray.Origin.X, ray.Origin.Y, ray.Origin.Z, ray.End.X, ray.End.Y, ray.End.Z, lPoint.X, lPoint.Y, lPoint.Z);
                    // Strict less-than keeps the first vertex found on a tie.
                    if (distTemp < distance)
                    {
                        point = lPoint.Copy();
                        distance = distTemp;
                        label = line.Code;
                        // Only an end vertex lets new points extend the existing line. A nearer
                        // non-end vertex found later clears isClosestLast again, though
                        // closestLine keeps its earlier value.
                        if (lPoint == line.Points.Last())
                        {
                            closestLine = line;
                            isClosestLast = true;
                        }
                        else
                        {
                            isClosestLast = false;
                        }
                    }
                }
            }
            if (isClosestLast)
            {
                subMode = SubMode.ContinueLine;
            }
            else
            {
                subMode = SubMode.StartLine;
            }
            // A new Line replaces any previous temporary line, so earlier unfinished points are
            // dropped.
            Scene.TempLine = new Line();
            Scene.TempLine.Points = new List<Point3D>();
            Scene.TempLine.Points.Add(point);
            // The start label is the code of the line the start vertex belongs to.
            Scene.TempLine.startLabel = label;
        }

        private bool FinalizeLineTool()
        {
            // The dialog is modal; its Exit, Cancelled, StartNew and IsPoly results are read after
            // it closes.
            FinalizeLineDialog finalizeLineDialog = new FinalizeLineDialog(Scene.ParentView);
            finalizeLineDialog.ShowDialog();
            // Returning false makes DoMouseDown close the mode.
            if (finalizeLineDialog.Exit)
            {
                return false;
            }
            // Returning true keeps the mode and the temporary line as they are.
            if (finalizeLineDialog.Cancelled)
            {
                // don't close because we've never cleared the line
                return true;
            }
            ApplicationSettings.Line.StartNew = finalizeLineDialog.StartNew;
            ApplicationSettings.Line.IsPoly = finalizeLineDialog.IsPoly;
            bool startNew = finalizeLineDialog.StartNew;
            // An empty temporary line has nothing to finish, but StartNew still decides whether
            // the mode stays open.
            if (Scene.TempLine.Points.Count > 0)
            {
                FinishLine(finalizeLineDialog.IsPoly);
            }
            return startNew;
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Clears the drawn temporary line and any section lock, and leaves an empty Line so
            // later handlers find a non-null TempLine.
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            ApplicationSettings.Section.SectionLocked = false;
            Scene.TempLine = new Line();
            Scene.Invalidate();
            // Passing updateButton false skips telling the parent view to close its current mode.
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(this.Scene.Type, this.Mode);
            }
        }

        public void FinishLine(bool closed)
        {
            // The current line feature goes to the recent list before the empty-line check, so
            // this happens even when no line is added.
            if (ApplicationSettings.Feature.CurrentLineFeature != null)
            {
                ApplicationSettings.Feature.AddRecentFeature(ApplicationSettings.Feature.CurrentLineFeature as LineFeature);
            }
            var tempLine = Scene.TempLine;
            if (Scene.TempLine.Points.Count <= 0)
            {
                return;
            }
            tempLine.IsPoly = closed;

            // The last used line feature supplies code, colour and width; without one, an empty
            // code, black and a width of 0.2 are used.
            var feature = ApplicationSettings.Feature.LastLineFeature;
            if (feature != null)
            {
                tempLine.Code = feature.Code;
                tempLine.Color = Color.FromArgb(feature.R, feature.G, feature.B);
                tempLine.Thickness = feature.Width;
            }
            else
            {
                // wasn't able to get a feature, use fallback values
                tempLine.Code = "";
                tempLine.Color = Color.FromArgb(0, 0, 0);
                tempLine.Thickness = 0.2;
            }

            // Appending needs both a continue start and a matching feature code; a different code
            // adds a separate new line instead.
            if (subMode == SubMode.ContinueLine && closestLine != null)
            {
                if (closestLine.Code == tempLine.Code)
                {
                    // GetRange skips index 0, the start vertex taken from closestLine, so it is
                    // not duplicated: a temporary line of start, A, B, C appends A, B and C.
                    closestLine.Points.AddRange(tempLine.Points.GetRange(1, tempLine.Points.Count - 1));
                    closestLine.IsPoly = closed;
                    (Scene.ParentView as IPointCloudView)?.RedrawLines();
                }
                else
                {
                    var line = tempLine.Copy();
                    // The ID is the line count before adding, so with 3 lines the new one gets ID
                    // 3.
                    line.SetID(Scene.ParentView.Geometry.Lines.Count);
                    Scene.ParentView.Geometry.Lines.Add(line);
                    (Scene.ParentView as IPointCloudView)?.AddLineToScene(line);

                }
            }
            else
            {
                var line = tempLine.Copy();
                line.SetID(Scene.ParentView.Geometry.Lines.Count);
                Scene.ParentView.Geometry.Lines.Add(line);
                (Scene.ParentView as IPointCloudView)?.AddLineToScene(line);
            }
            // Resets for the next line: start submode, empty temporary line, cleared rendering,
            // refreshed recent features and start-line help text.
            subMode = SubMode.StartLine;
            Scene.TempLine = new Line();
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            Scene.Invalidate();
            ((AddLinePanel)HelpPanel).ReloadRecents();
            HelpText = Program.Language["MD_0004"];
            Program.MainForm.UpdateHelpText(HelpText);
        }

        private enum SubMode { StartLine, ContinueLine, None }
    }
}
