/*
 * Real-time zoom movement mode: a left drag turns vertical mouse travel into zoom steps passed to
 * Scene.Zoom, a middle drag goes to the base handler, and a right press or Escape closes the mode.
 */
using System;
using System.Windows.Forms;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class ZoomRealTimeMode : MovementMode
    {
        public ZoomRealTimeMode(BELMETOScene scene)
        {
            Mode = MovementModes.ZoomRealTime;
            HelpText = Program.Language["MD_0023"];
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
                DoRealTimeZoom(e);
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Escape)
            {
                CloseMode();
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            if (updateButton)
            {
                (Scene.ParentView as IMovementMode)?.CloseCurrentMovementMode(Scene.Type, false);
            }
        }

        /// <summary>
        /// Dragging up zooms in and dragging down zooms out: every four pixels of vertical drag
        /// are one wheel notch. The pixels used are taken off the start point, so a slow drag
        /// still adds up.
        /// </summary>
        private void DoRealTimeZoom(MouseEventArgs e)
        {
            // The cast truncates toward zero. From a start Y of 100, a move to 110 gives 2 notches
            // and a new start of 108, a move to 93 gives -1 and a start of 96, and a move to 102
            // gives 0, leaving the start and the 2 pixels untouched.
            int notches = (int)((e.Y - Scene.MouseStartY) / 4);
            if (notches == 0)
            {
                return;
            }
            Scene.MouseStartY += notches * 4;
            Scene.MouseStartX = e.X;
            // The synthetic wheel event carries -notches times the system wheel delta (120 per
            // notch), so a 2-notch downward drag sends -240.
            Scene.Zoom(new MouseEventArgs(MouseButtons.None, 0, e.X, e.Y, -notches * SystemInformation.MouseWheelScrollDelta));
        }
    }
}
