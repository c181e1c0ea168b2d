/*
 * Zooms to a window picked with two clicks. The first left click stores a corner and switches the
 * help text, mouse moves then update the preview through Scene.UpdateZoomWindow, and the second
 * left click zooms to the rectangle between the stored corner and that click, then closes. A
 * middle drag in between goes to the base handler, and a right press or Escape closes the mode.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models.Rendering;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class ZoomWindowMode : MovementMode
    {
        /// <summary>
        /// True between the first and second left click; it gates the preview in DoMouseMove and
        /// the corner restore after a middle release.
        /// </summary>
        bool zooming = false;

        /// <summary>
        /// Screen position of the first corner, kept apart from the pan start.
        /// </summary>
        private int cornerX, cornerY;

        public ZoomWindowMode(BELMETOScene scene)
        {
            Mode = MovementModes.ZoomWindow;
            HelpText = Program.Language["MD_0024"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);

            // after a pan, put the first corner back for the window preview
            if (e.Button == MouseButtons.Middle && zooming)
            {
                Scene.MouseStartX = cornerX;
                Scene.MouseStartY = cornerY;
            }
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // A right press cancels whether or not a first corner has been set.
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                CloseMode();
                return;
            }
            if(e.Button == MouseButtons.Left)
            {
                if (zooming)
                {
                    zooming = false;
                    // This uses the corner stored at the first click.
                    Scene.ZoomToWindow(cornerX, cornerY, e.X, e.Y);
                    Scene.Invalidate();
                    CloseMode();
                }
                else
                {
                    zooming = true;
                    HelpText = Program.Language["MD_0025"];
                    Program.MainForm.UpdateHelpText(HelpText);
                }
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                cornerX = e.X;
                cornerY = e.Y;
                return;
            }
            if (e.Button == MouseButtons.Middle)
            {
                // A middle press moves MouseStart to the pan origin, overwriting the corner copy
                // there until the middle release restores it.
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if (Control.MouseButtons.HasFlag(MouseButtons.Middle))
            {
                base.DoMouseMove(e);
                return;
            }
            if (zooming)
            {
                Scene.UpdateZoomWindow(e);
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
        /// The two-click state is reset and the preview is removed before the parent view is
        /// notified, so cancelling midway leaves no rectangle drawn.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            zooming = false;
            Scene.UnloadRenderItem(RenderItemType.ZoomWindow);
            Scene.Invalidate();
            if (updateButton)
            {
                (Scene.ParentView as IMovementMode)?.CloseCurrentMovementMode(Scene.Type, false);
            }
        }
    }
}
