using BELMETO.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// Control mode that sends mouse input to the active movement or interface mode and starts or
    /// ends orbiting with Shift.
    /// </summary>
    public class OrbitControl : ControlMode
    {
        public double X, Y, Z;

        bool active;
        bool move = true;
        bool firstMove = true;

        public OrbitControl(BELMETOScene scene)
        {
            // Specify mode
            Mode = ControlModes.Orbit;

            // Set owner scene
            this.scene = scene;

            // Set help text
            HelpText = Program.Language["MD_0022"];
            Program.MainForm.UpdateHelpText(HelpText);

            // Set banned modes
            BannedInterfaceModes = new List<InterfaceModes> { InterfaceModes.BreakLine,
                                                              InterfaceModes.ManualSelection,
                                                              InterfaceModes.DeleteArea,};
            BannedMovementModes = new List<MovementModes>();
        }

        public override void DoMouseUp(MouseEventArgs e, InterfaceMode interfaceMode = null,
                                      MovementMode movementMode = null)
        {
            // If movement mode is active, send mouse up command to it
            if (movementMode != null)
            {
                // An active movement mode takes precedence, and returning here keeps the interface
                // mode from getting the same event.
                movementMode.DoMouseUp(e);
                return;
            }

            // If interface mode is active, send mouse up command to it
            if (interfaceMode != null)
            {
                interfaceMode.DoMouseUp(e);
            }
        }

        /// <summary>
        /// All three buttons are routed the same way; any other button, such as the extra side
        /// buttons, is ignored.
        /// </summary>
        public override void DoMouseDown(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            // Right button
            if (e.Button == MouseButtons.Right)
            {
                // If movement mode is active, send mouse down command to it
                if (movementMode != null)
                {
                    movementMode.DoMouseDown(e);
                    return;
                }

                // If interface mode is active, send mouse down command to it
                if (interfaceMode != null)
                {
                    interfaceMode.DoMouseDown(e);
                }
            }
            // Middle button
            else if (e.Button == MouseButtons.Middle)
            {
                // If movement mode is active, send mouse down command to it
                if (movementMode != null)
                {
                    movementMode.DoMouseDown(e);
                    return;
                }

                // If interface mode is active, send mouse down command to it
                if (interfaceMode != null)
                {
                    interfaceMode.DoMouseDown(e);
                }
            }
            // Left button
            else if (e.Button == MouseButtons.Left)
            {
                // If movement mode is active, send mouse down command to it
                if (movementMode != null)
                {
                    movementMode.DoMouseDown(e);
                    return;
                }

                // If interface mode is active, send mouse down command to it
                if (interfaceMode != null)
                {
                    interfaceMode.DoMouseDown(e);
                }
            }
        }

        public override void DoMouseMove(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            // If movement mode is active, send mouse move command to it
            if (movementMode != null)
            {
                movementMode.DoMouseMove(e);
                return;
            }

            // If interface mode is active, send mouse move command to it
            if (interfaceMode != null)
            {
                interfaceMode.DoMouseMove(e);
            }
        }

        public override void DoMouseWheel(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            // If movement mode is active, send mouse wheel command to it
            if (movementMode != null)
            {
                movementMode.DoMouseWheel(e);
                return;
            }

            // If interface mode is active, send mouse wheel command to it
            if (interfaceMode != null)
            {
                interfaceMode.DoMouseWheel(e);
            }
        }

        public override void DoKeyUp(KeyEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                IMovementMode form = scene.ParentView as IMovementMode;
                if (form != null)
                {
                    form.CloseCurrentMovementMode(SceneType.ORIGINAL, false);

                    // The flag is cleared only after the view has closed the movement mode, so the
                    // next Shift press can start orbiting again.
                    active = false;
                }
            }
        }

        public override void DoKeyDown(KeyEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:

                    IDTMView form = scene.ParentView as IDTMView;
                    if (form != null)
                    {
                        // Holding Shift auto-repeats KeyDown, so this flag makes sure orbiting
                        // starts only once per press.
                        if (!active)
                        {
                            form.OrbitMovement();

                            active = true;
                        }
                    }

                    break;

                case Keys.Escape:
                    // If it is still defining an action, cancel it
                    if (interfaceMode != null && 
                        interfaceMode.Mode !=InterfaceModes.PickPoint)
                    {
                        interfaceMode.DoKeyDown(e);
                    }
                    // Otherwise, close mode
                    else
                    {
                        // With the default updateButton this clears the flag and has the view drop
                        // the control mode, then the camera returns to plan view.
                        CloseMode();
                        (scene.ParentView as IDTMView)?.PlanView();
                    }
                    break;

                default:

                    // Other keys go only to the interface mode; a movement mode never receives key
                    // events from here.
                    if (interfaceMode != null)
                    {
                        interfaceMode.DoKeyDown(e);
                    }

                    break;
            }
        }

        public override void CloseMode(InterfaceMode interfaceMode = null, bool updateButton = true)
        {
            // With updateButton false nothing happens: the flag and the view's control mode stay
            // as they are.
            if (updateButton)
            {
                active = false;
                (scene.ParentView as IControlMode)?.CloseCurrentControlMode(scene.Type, Mode);
            }
        }

    }
}
