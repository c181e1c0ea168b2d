/*
 * Orbit movement mode: a press stores the pointer position in the scene, a left-button drag turns
 * the view through Scene.Rotate, and a middle-button drag goes to the base MovementMode handler.
 */
using System;
using System.Windows.Forms;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class OrbitMode : MovementMode
    {
        public OrbitMode(BELMETOScene scene)
        {
            Mode = MovementModes.Orbit;
            HelpText = Program.Language["MD_0022"];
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
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // The live middle-button state is checked first, so a middle drag reaches the base
            // handler even while the left button is down.
            if (Control.MouseButtons.HasFlag(MouseButtons.Middle))
            {
                base.DoMouseMove(e);
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                DoRotate(e);
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// Only when updateButton is true is the parent view, if it implements IMovementMode, told
        /// to close the current movement mode.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            if (updateButton)
            {
                (Scene.ParentView as IMovementMode)?.CloseCurrentMovementMode(Scene.Type, false);
            }
        }

        private void DoRotate(MouseEventArgs e)
        {
            Scene.Rotate(e);
        }
    }
}
