using System;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// Class for deleting points within a rectangular area.
    /// </summary>
    public class DeleteAreaMode : InterfaceMode
    {
        /// <summary>
        /// True between the first and second left click, while the zoom window follows the cursor
        /// as the rectangle preview.
        /// </summary>
        private bool showRect;

        /// <summary>
        /// Screen position of the first corner of the rectangle, kept apart from the pan start.
        /// </summary>
        private int rectStartX, rectStartY;

        /// <summary>
        /// Constructor for DeleteArea.
        /// </summary>
        /// <param name="scene"></param>
        public DeleteAreaMode(Controls.BELMETOScene scene)
        {
            // setup for deleting by a cloud selection. Can be deleted from the ORIGINAL or the SELECTION
            Mode = InterfaceModes.DeleteArea;
            HelpText = Program.Language["MD_0031"];
            Program.MainForm.UpdateHelpText(HelpText);

            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);

            // after a pan, put the first corner back for the rectangle preview
            if (e.Button == MouseButtons.Middle && showRect)
            {
                Scene.MouseStartX = rectStartX;
                Scene.MouseStartY = rectStartY;
            }
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // close the mode
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;

                CloseMode();
                (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
                return;
            }

            // set the point to start creating the rectangle
            if (e.Button == MouseButtons.Left)
            {
                // The first left click anchors one corner and the second click supplies the
                // opposite corner and deletes. A rectangle takes two clicks, not a drag.
                if (showRect)
                {
                    // close the rect and delete the cloud
                    showRect = false;
                    // This must run before the start point is overwritten below, because it reads
                    // the corner cached by the previous click.
                    DeleteArea(rectStartX, rectStartY, e.X, e.Y);
                    HelpText = Program.Language["MD_0031"];
                    Program.MainForm.UpdateHelpText(HelpText);
                }
                else
                {
                    // start the rect
                    HelpText = Program.Language["MD_0032"];
                    showRect = true;
                    Program.MainForm.UpdateHelpText(HelpText);
                }

                // cache the start point of the rectangle
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
                rectStartX = e.X;
                rectStartY = e.Y;
                return;
            }

            // start the pan
            if (e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // Control.MouseButtons is the live button state, not the button that raised this
            // event. The pan holds for the whole middle-button drag, and the zoom window is not
            // updated meanwhile.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                // pan while the middle button is held
                base.DoMouseMove(e);
                return;
            }

            // update the zoom window
            if (showRect)
            {
                Scene.UpdateZoomWindow(e);
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            // move the camera in and out
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // close the mode
                CloseMode();
                (Scene.ParentView as IDTMView)?.SetDefaultInterfaceMode();
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // unload the rectangle render item
            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.ZoomWindow);
            Scene.Invalidate();
            // With false, only the zoom window is unloaded and the parent view is not told that
            // the mode closed.
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, InterfaceModes.DeleteArea);
            }
        }

        /// <summary>
        /// Method to delete all the points out of the selected area.
        /// </summary>
        /// <param name="startX">Starting X coord.</param>
        /// <param name="startY">Starting Y coord.</param>
        /// <param name="endX">End X coord.</param>
        /// <param name="endY">End Y coord.</param>
        private void DeleteArea(int startX, int startY, int endX, int endY)
        {
            ClippingBox cropBox = new ClippingBox();
            Point3D bottomLeft = Scene.GetPointFromScreenPoint(startX, startY);
            // Both screen corners are mapped before the scene type is checked. For cross-section
            // and any other scene type except original and selection, nothing is deleted.
            Point3D topRight = Scene.GetPointFromScreenPoint(endX, endY);
            // the crop function is not used for the cross section view
            if (Scene.Type != SceneType.CROSSSECTION)
            {
                // only works for the original and selection scenes
                if (Scene.Type == SceneType.ORIGINAL || Scene.Type == SceneType.SELECTION)
                {
                    // crop box to 2D. don't delete anything outside the zoom area bounds
                    cropBox.Points.Add(new Point2D(bottomLeft.X, bottomLeft.Y));
                    // The corners go round the rectangle in order: (x1,y1), (x1,y2), (x2,y2),
                    // (x2,y1). For clicks mapped to (100,200) and (140,260) that is (100,200),
                    // (100,260), (140,260), (140,200).
                    cropBox.Points.Add(new Point2D(bottomLeft.X, topRight.Y));
                    cropBox.Points.Add(new Point2D(topRight.X, topRight.Y));
                    cropBox.Points.Add(new Point2D(topRight.X, bottomLeft.Y));
                    // The Z range is the whole model's, so every point whose plan position is
                    // inside the rectangle is removed whatever its height.
                    cropBox.UpdateBounds(Scene.ModelBounds.Min.Z, Scene.ModelBounds.Max.Z);

                    // delete the area from the cloud
                    (Scene.ParentView as IPointCloudView)?.DeletePointsFromOctree(cropBox);
                }
            }
        }
    }
}
