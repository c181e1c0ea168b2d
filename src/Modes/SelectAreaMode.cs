/*
 * Lets the user mark a rectangle on screen with two left clicks, for an area selection or
 * deselection. The first click stores the corner in anchorX and anchorY and sets showRect, which
 * makes mouse moves update the zoom window rectangle. The second click clears showRect and passes
 * both corners to SelectArea. The isSelection argument decides whether the zone polygon is a
 * deselection zone, and right click or Escape closes the mode and unloads the rectangle.
 */
using System;
using System.Windows.Forms;

using BELMETO.Models;
using BELRORO.Controls;
using BELMETO.Models.Rendering;

namespace BELRORO.Modes
{
    class SelectAreaMode : InterfaceMode
    {
        /// <summary>
        /// selection is fixed at construction; showRect is true between the first click and the
        /// second.
        /// </summary>
        private bool selection;
        private bool showRect = false;
        private int anchorX;
        private int anchorY;

        public SelectAreaMode(BELMETOScene scene, bool isSelection)
        {
            Mode = InterfaceModes.SelectArea;
            HelpText = Program.Language["MD_0033"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;

            selection = isSelection;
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
                // The second click uses the corner stored by the first click in anchorX/Y.
                if (showRect)
                {
                    showRect = false;
                    SelectArea(anchorX, anchorY, e.X, e.Y);
                    HelpText = Program.Language["MD_0033"];
                    Program.MainForm.UpdateHelpText(HelpText);
                }
                else
                {
                    HelpText = Program.Language["MD_0034"];
                    showRect = true;
                    anchorX = e.X;
                    anchorY = e.Y;
                    Program.MainForm.UpdateHelpText(HelpText);
                }

                // Both clicks also record the cursor as the scene's mouse start position.
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // A middle press sets the pan start; the stored corner in anchorX/Y is kept.
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // The rectangle follows the cursor only while no middle-button pan is in progress.
            if ((Control.MouseButtons & System.Windows.Forms.MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
            }
            else if (showRect)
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

                if (Scene.ParentView is IDTMView)
                {
                    (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                }
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // The rectangle is unloaded so it does not stay on screen after the mode ends.
            Scene.UnloadRenderItem(RenderItemType.ZoomWindow);
            Scene.Invalidate();

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, InterfaceModes.SelectArea);
            }
        }

        private void SelectArea(int startX, int startY, int endX, int endY)
        {
            ZonePolygon polygon = new ZonePolygon();
            // An isSelection of false marks the zone as a deselection zone.
            polygon.IsDeselectionZone = !selection;
            // Both screen corners are converted to world points.
            Point3D start = Scene.GetPointFromScreenPoint(startX, startY);
            Point3D end = Scene.GetPointFromScreenPoint(endX, endY);
        }
    }
}
