/*
 * Pan movement mode: a press stores the pointer position in the scene, a left drag calls
 * Scene.Pan, a left or middle release calls Scene.PanFinal, and a right press or Escape closes the
 * mode.
 */
using System;
using System.Windows.Forms;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class PanMode : MovementMode
    {

        public PanMode(BELMETOScene scene)
        {
            Mode = MovementModes.Pan;
            HelpText = Program.Language["MD_0021"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            // PanFinal runs on left and middle release alike; a right release does nothing here.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
            {
                Scene.PanFinal();
            }
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;
            // The right press still stores its start position before the mode closes.
            if(e.Button == MouseButtons.Right)
            {
                CloseMode();
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if (Control.MouseButtons.HasFlag(MouseButtons.Middle))
            {
                base.DoMouseMove(e);
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                Scene.Pan(e);
            }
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
            }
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
    }
}
