/*
 * Moves the view along the current horizontal alignment by chainage. The wheel, arrow keys and W/S
 * change driveThroughCh, clamp it to the first and last element chainages and pass it to
 * scene.UpdateDriveThrough. Ctrl with the wheel, and Page Up/Down, change a stored vertical offset
 * setting instead and redraw at the same chainage. Clicks and unhandled keys go to an active
 * interface mode. Escape with no interface mode, or with point picking active, ends the drive
 * through CloseMode and switches the view to plan.
 */
using BELMETO.Models;
using BELRORO.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;

namespace BELRORO.Modes
{
    public class DriveThroughMode : ControlMode
    {
        /// <summary>
        /// Current position along the alignment, in the same units as element Chainage; the wheel
        /// and key handlers keep it between the alignment's start and end chainages.
        /// </summary>
        public double driveThroughCh;
        /// <summary>
        /// The default -999999 means no chainage was chosen, so the drive starts at the first
        /// horizontal element's chainage; any other value is used as given, without clamping.
        /// </summary>
        public DriveThroughMode(BELMETOScene scene, double chosenChainage = -999999)
        {
            Mode = ControlModes.DriveThrough;
            HelpText = Program.Language["MD_0001"];
            this.scene = scene;
            HorizontalElement alignment = Program.FileController.CurrentAlignment.Horizontal.Elements.FirstOrDefault();
            if (chosenChainage == -999999)
            {
                driveThroughCh = alignment.Chainage;
            }
            else
            {
                driveThroughCh = chosenChainage;
            }
            BannedInterfaceModes = new List<InterfaceModes>
            {
                InterfaceModes.DeselectByPolygon,
                InterfaceModes.SelectByPolygon,
                InterfaceModes.BreakLine,
                InterfaceModes.ManualSelection,
                InterfaceModes.DeleteArea,
                InterfaceModes.CrossingLine,
            };
            // Pan, orbit and both zooms are banned as movement modes; in this mode the camera
            // moves by chainage, by vertical offset and by middle-drag rotation.
            BannedMovementModes = new List<MovementModes>
            {
                MovementModes.Pan,
                MovementModes.Orbit,
                MovementModes.ZoomRealTime,
                MovementModes.ZoomWindow,
            };
        }

        public override void DoMouseUp(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
        }

        /// <summary>
        /// Left and right presses go to an active interface mode and stop there; a middle press
        /// stores the screen position in MouseStartX/Y for the middle-drag rotation in DoMouseMove.
        /// </summary>
        public override void DoMouseDown(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (interfaceMode != null)
                {
                    interfaceMode.DoMouseDown(e);
                    return;
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                if (interfaceMode != null)
                {
                    interfaceMode.DoMouseDown(e);
                    return;
                }
            }
            if (e.Button == MouseButtons.Middle)
            {
                scene.MouseStartX = e.Location.X;
                scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            // The live button state is checked rather than e.Button, so a held middle button
            // rotates the view ahead of any interface mode.
            if (Control.MouseButtons.HasFlag(MouseButtons.Middle))
            {
                scene.Rotate(e);
                return;
            }

            if (interfaceMode != null)
                interfaceMode.DoMouseMove(e);
        }

        public override void DoMouseWheel(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            // Any negative delta, including a partial notch such as -60, steps backward.
            if (e.Delta < 0)
            {
                // Equality with ModifierKeys.Control means Control alone; with Ctrl+Shift held,
                // neither branch matches and a plain one-unit step is taken.
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    MoveCameraVertically(-1);
                    return;
                }
                if (Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    // Shift steps by the stored "Drive Through Chainage Step" setting (the
                    // options' chainage step) instead of 1.
                    int offsetIncrement = Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Chainage Step", "1"));
                    driveThroughCh -= offsetIncrement;
                }
                else
                {
                    driveThroughCh--;
                }

                // Backward steps clamp to the first element's chainage; for example, at 3 with a
                // step of 5 and a start of 0, the result -2 becomes 0.
                HorizontalElement alignment = Program.FileController.CurrentAlignment.Horizontal.Elements.First();
                if (driveThroughCh < alignment.Chainage)
                {
                    driveThroughCh = alignment.Chainage;
                }
                scene.UpdateDriveThrough(driveThroughCh);
                return;
            }
            
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                MoveCameraVertically(1);
                return;
            }

            if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                int offsetIncrement = Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Chainage Step", "1"));
                driveThroughCh += offsetIncrement;
            }
            else
            {
                driveThroughCh++;
            }

            // Forward wheel steps stop just short of the last element's chainage: reaching or
            // passing an end of 100 leaves the position at 99.99999.
            HorizontalElement alignmentEnd = Program.FileController.CurrentAlignment.Horizontal.Elements.Last();
            if (driveThroughCh >= alignmentEnd.Chainage)
            {
                driveThroughCh = alignmentEnd.Chainage - 0.00001;
            }
            scene.UpdateDriveThrough(driveThroughCh);
        }

        public override void DoKeyDown(KeyEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            switch (e.KeyCode) 
            {
                // The step is skipped only when the position equals the end chainage exactly, so
                // 99.99999 left by the wheel still steps. From 98 with a step of 5 and an end of
                // 100, the result 103 is clamped to 100.
                case Keys.Up:
                case Keys.W:
                    HorizontalElement alignmentEnd = Program.FileController.CurrentAlignment.Horizontal.Elements.LastOrDefault();
                    if (driveThroughCh != alignmentEnd.Chainage)
                    {
                        int offsetIncrement = Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Chainage Step", "1"));
                        driveThroughCh += offsetIncrement;
                        if (driveThroughCh > alignmentEnd.Chainage)
                        {
                            driveThroughCh = alignmentEnd.Chainage;
                        }
                        scene.UpdateDriveThrough(driveThroughCh);
                    }
                    break;
                case Keys.Down:
                case Keys.S:
                    // Mirrors the forward case: there is no step at exactly the start chainage;
                    // otherwise the step is subtracted and the result is clamped to the start.
                    HorizontalElement alignment = Program.FileController.CurrentAlignment.Horizontal.Elements.FirstOrDefault();
                    if (driveThroughCh != alignment.Chainage)
                    {
                        int offsetIncrement = Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Chainage Step", "1"));
                        driveThroughCh -= offsetIncrement;
                        if (driveThroughCh < alignment.Chainage)
                        {
                            driveThroughCh = alignment.Chainage;
                        }
                        scene.UpdateDriveThrough(driveThroughCh);
                    }
                    break;
                case Keys.PageUp:
                    MoveCameraVertically(1);
                    break;
                case Keys.PageDown:
                    MoveCameraVertically(-1);
                    break;
                // A non-PickPoint interface mode receives Escape and drive-through stays open;
                // otherwise drive-through closes and the parent view, if it is an IDTMView,
                // switches to plan view.
                case Keys.Escape:
                    if (interfaceMode != null && interfaceMode.Mode != InterfaceModes.PickPoint)
                    {
                        interfaceMode.DoKeyDown(e);
                        break;
                    }
                    else
                    {
                        CloseMode();
                        (scene.ParentView as IDTMView)?.PlanView();
                        break;
                    }
                default:
                    if (interfaceMode != null)
                    {
                        interfaceMode.DoKeyDown(e);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the stored vertical offset, with "2" passed as the default, adds the ±1 step,
        /// writes the result back and redraws at the unchanged chainage; for example, 2 moved up
        /// becomes 3.
        /// </summary>
        private void MoveCameraVertically(int offset)
        {
            int currentVerticalOffset = Convert.ToInt32(Program.RegistryController.GetRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Vertical Offset", "2"));
            currentVerticalOffset += offset;
            Program.RegistryController.AddRegistrySetting("BELMETO", "Control Mode Settings", "Drive Through Vertical Offset", currentVerticalOffset.ToString());
            scene.UpdateDriveThrough(driveThroughCh);
        }

        /// <summary>
        /// The scene's drive ends first; only when updateButton is true is the parent view, if it
        /// implements IControlMode, told that this control mode closed.
        /// </summary>
        public override void CloseMode(InterfaceMode interfaceMode = null, bool updateButton = true)
        {
            scene.EndDriveThrough();
            if (updateButton)
            {
                (scene.ParentView as IControlMode)?.CloseCurrentControlMode(scene.Type, this.Mode);
            }
        }
    }
}
