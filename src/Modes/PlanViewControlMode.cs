/*
 * Routes mouse and keyboard input for a plan-view scene to the active helper mode. A movement mode
 * takes priority over an interface mode, and the event is dropped when both are null. The
 * constructor tags the mode, keeps the scene, publishes localized help text to the main form and
 * starts both banned lists empty. Closing hands control back to the scene's parent view.
 */
using BELRORO.Controls;
using BELRORO.Modes;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BELRORO.Modes
{
    public class PlanViewControlMode : ControlMode
    {
        public double X, Y, Z;

        public PlanViewControlMode(BELMETOScene scene)
        {
            Mode = ControlModes.PlanView;
            this.scene = scene;
            HelpText = Program.Language["MD_0022"];
            // Program.MainForm must already exist when this mode is constructed, because the help
            // text is pushed to it immediately rather than when the mode is activated.
            Program.MainForm.UpdateHelpText(HelpText);
            BannedInterfaceModes = new List<InterfaceModes>();
            BannedMovementModes = new List<MovementModes>();
        }


        public override void DoMouseUp(MouseEventArgs e,
                                       InterfaceMode      interfaceMode = null,
                                       MovementMode       movementMode  = null)
        {
            // Only one receiver ever gets the event: if both modes are passed, the interface mode
            // is skipped entirely. The same priority rule is used by every handler in this class.
            if(movementMode != null)
                movementMode.DoMouseUp(e);
            else if(interfaceMode != null)
                interfaceMode.DoMouseUp(e);
        }


        public override void DoMouseDown(MouseEventArgs e,
                                         InterfaceMode  interfaceMode = null,
                                         MovementMode   movementMode  = null)
        {
            // Left, Middle and Right are dispatched identically. Any other button value, such as
            // XButton1, XButton2 or None, matches no branch, so the press reaches neither mode.
            if(e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if(movementMode != null)
                    movementMode.DoMouseDown(e);
                else if(interfaceMode != null)
                    interfaceMode.DoMouseDown(e);
            }
            else if(e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                if(movementMode != null)
                    movementMode.DoMouseDown(e);
                else if(interfaceMode != null)
                    interfaceMode.DoMouseDown(e);
            }
            else if(e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if(movementMode != null)
                    movementMode.DoMouseDown(e);
                else if(interfaceMode != null)
                    interfaceMode.DoMouseDown(e);
            }
        }


        public override void DoMouseMove(MouseEventArgs e,
                                         InterfaceMode  interfaceMode = null,
                                         MovementMode   movementMode  = null)
        {
            if(movementMode != null)
                movementMode.DoMouseMove(e);
            else if(interfaceMode != null)
                interfaceMode.DoMouseMove(e);
        }


        public override void DoMouseWheel(MouseEventArgs e,
                                          InterfaceMode  interfaceMode = null,
                                          MovementMode   movementMode  = null)
        {
            if(movementMode != null)
                movementMode.DoMouseWheel(e);
            else if(interfaceMode != null)
                interfaceMode.DoMouseWheel(e);
        }


        public override void DoKeyUp(KeyEventArgs e,
                                     InterfaceMode  interfaceMode = null,
                                     MovementMode   movementMode  = null)
        {
            if(movementMode != null)
                movementMode.DoKeyUp(e);
            else if(interfaceMode != null)
                interfaceMode.DoKeyUp(e);
        }


        public override void DoKeyDown(KeyEventArgs e,
                                       InterfaceMode interfaceMode = null,
                                       MovementMode  movementMode  = null)
        {
            if(movementMode != null)
                movementMode.DoKeyDown(e);
            else if(interfaceMode != null)
                interfaceMode.DoKeyDown(e);
        }


        public override void CloseMode(InterfaceMode interfaceMode = null, bool updateButton = true)
        {
            // With updateButton false this method does nothing. Otherwise the parent view is asked
            // to close this mode, keyed by scene type and mode. If the parent view is not an
            // IControlMode, the cast yields null and the call is skipped.
            if(updateButton)
                (scene.ParentView as IControlMode)?.CloseCurrentControlMode(scene.Type, Mode);
        }
    }
}
