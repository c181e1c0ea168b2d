/*
 * Passes left clicks to a point cloud view's SelectPoint, and lets Z drop the last entry of the
 * scene's SelectedPoints list. The middle button pans, and right click or Escape closes the mode.
 */
using System;
using System.Windows.Forms;

using BELMETO.Models;
using BELMETO.Maths;
using BELMETO.Services;

using BELRORO.Controls;

namespace BELRORO.Modes
{
    public class SelectPointMode : InterfaceMode 
    {
        public SelectPointMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.SelectPoint;
            HelpText = Program.Language["MD_0019"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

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
                (Scene.ParentView as IPointCloudView)?.SelectPoint(e);

                // The click position is stored as the mouse start after the view has handled the
                // click.
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // Moves pan only with the middle button held; otherwise nothing happens.
            if ((Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
            }
            else
            {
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
                case Keys.Escape:
                    CloseMode();

                    if (Scene.ParentView is IDTMView)
                    {
                        (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                    }

                    break;

                case Keys.Z:

                    // Z removes one entry at a time from the end of the list, latest first. It
                    // does nothing on an empty list or in a scene that is not a point cloud scene.
                    if ((Scene as PCScene)?.SelectedPoints.Count >= 1)
                    {
                        (Scene as PCScene)?.SelectedPoints.RemoveAt((Scene as PCScene).SelectedPoints.Count - 1);
                        return;
                    }

                    break;
            }
        }

        public override void DoKeyUp(KeyEventArgs e)
        {
            base.DoKeyUp(e);
        }

        /// <summary>
        /// Unlike the other modes in this document, it does not invalidate the scene; it only
        /// notifies the view, unless updateButton is false.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
    }
}
