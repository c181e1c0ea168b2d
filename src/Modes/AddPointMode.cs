/*
 * Lets the user add single points to the parent view's geometry by left clicking. In a DTM scene
 * it also inserts the nearest model point into the foreground triangle model. A middle click or
 * Escape closes the mode and returns the view to its default mode, and Z removes the last geometry
 * point. As in the line tool, the mouse and the arrow or WASD keys steer the shared cross-section
 * settings in point cloud views, with Shift locking the section.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BELMETO.Models;
using BELMETO.Models.Rendering;

using Vector = BELMETO.Maths.Vector;
using Keyboard = System.Windows.Input.Keyboard;
using ModifierKeys = System.Windows.Input.ModifierKeys;
using Point = System.Drawing.Point;

namespace BELRORO.Modes
{
    public class AddPointMode : InterfaceMode
    {
        /// <summary>
        /// Shows the add-point help text as soon as the mode is created and docks its help panel at
        /// the bottom.
        /// </summary>
        public AddPointMode(Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.AddPoint;
            HelpPanel = new AddPointPanel(this);
            HelpPanel.Dock = DockStyle.Bottom;
            HelpText = Program.Language["MD_0006"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // A middle click records the position and then leaves the mode at once; there is no
            // finalize step.
            if (e.Button == MouseButtons.Middle)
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
                // The scene adds the clicked point first, and the DTM step then works on the
                // foreground model.
                Scene.AddPoint(e);
                if (Scene is Controls.DTMScene scene)
                {
                    // Looks up the foreground model point closest to the clicked location and
                    // inserts it into the triangulation, then refreshes the scene's copy of the
                    // model.
                    var closestPoint = scene.ForegroundModel.GetClosestPoint(scene.GetPointFromScreenPoint(e.X, e.Y), false, true, true);
                    scene.ForegroundModel.InsertPointIntoTriangleModel(closestPoint);
                    scene.UpdateForegroundModel();
                }
                // Redraws after every left click, DTM or not.
                Scene.Invalidate();
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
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
            // Holding the right button pans through the base handler and skips the section update.
            if ((Control.MouseButtons & MouseButtons.Right) != 0)
            {
                // Pan
                base.DoMouseMove(e);
                return;
            }
            if (Scene.ParentView is IPointCloudView)
            {
                // Only Shift alone locks the section; any other modifier state unlocks it and
                // redraws the section at the cursor.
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
            // left right and a d change width
            // up down and w s change bearing
            var section = ApplicationSettings.Section;
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.A:
                    section.Length += section.LengthIncrement;
                    break;
                case Keys.Right:
                case Keys.D:
                    // Length only shrinks while it exceeds one increment: 1.0 with increment 0.5
                    // goes to 0.5 and then stays there.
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
                        // Bearing steps are wrapped into 0–360; 5 minus 10 gives 355, and 355 plus
                        // 10 gives 5.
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
                        // Sweep distance has the same floor of one increment.
                        if (section.SweepDistance > section.SweepIncrement)
                        {
                            section.SweepDistance -= section.SweepIncrement;
                        }
                    }
                    else
                    {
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
                case Keys.Z:
                    // Removes whatever point is last in the view's geometry list, not only points
                    // added by this mode; nothing happens when the list is empty.
                    if (Scene.ParentView.Geometry.Points.Count > 0)
                    {
                        var removedPoint = Scene.ParentView.Geometry.Points.Last();
                        Scene.ParentView.Geometry.Points.Remove(removedPoint);
                        Scene.Invalidate();
                    }
                    break;
            }
            // Shift has no case in the switch here; the lock is set by DoMouseMove and cleared by
            // DoKeyUp.
            if (ApplicationSettings.Section.SectionLocked)
            {
                return;
            }
            // The cursor is read from the main form because key events carry no position, and
            // outside the scene's client area nothing is redrawn.
            var mousePos = Program.MainForm.GetMousePos();
            var pos = Scene.PointToClient(mousePos);
            if (!Scene.ClientRectangle.Contains(pos))
            {
                return;
            }
            (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, new MouseEventArgs(0, 0, pos.X, pos.Y, 0));
        }

        public override void DoKeyUp(KeyEventArgs e)
        {
            // Releasing Shift unlocks the section and redraws it at the cursor.
            if (e.KeyCode == Keys.ShiftKey)
            {
                ApplicationSettings.Section.SectionLocked = false;
            }
            if (ApplicationSettings.Section.SectionLocked)
            {
                return;
            }
            var mousePos = Program.MainForm.GetMousePos();
            var pos = Scene.PointToClient(mousePos);
            if (!Scene.ClientRectangle.Contains(pos))
            {
                return;
            }
            (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, new MouseEventArgs(0, 0, pos.X, pos.Y, 0));
        }

        /// <summary>
        /// Only redraws and, unless updateButton is false, asks the parent view to close this mode;
        /// there is no temporary geometry to clear.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.Invalidate();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(this.Scene.Type, this.Mode);
            }
        }
    }
}
