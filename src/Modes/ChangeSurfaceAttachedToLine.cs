/*
 * Lets the user hover over lines and click one to change the surface on a given side of it. Mouse
 * moves ask the parent view to highlight the line closest to the cursor. A left click passes the
 * inherited surfaceSelectionIndex and the side given at construction to the scene's
 * FinalizeChangeSurfaceAttachedToLine. Escape removes the highlight and returns the view to its
 * default mode.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// This class can be used to change the surface attached to one side of a clicked line
    /// </summary>
    public class ChangeSurfaceAttachedToLine : InterfaceMode
    {
        /// <summary>
        /// Carries the previously closest point from one move to the next; it is passed by ref so
        /// SelectClosestLineOld can read and replace it.
        /// </summary>
        private BELMETO.Models.DTMPoint LastClosestPoint;
        /// <summary>
        /// Side of the line whose surface is changed, fixed for the life of this mode.
        /// </summary>
        private int sideToChange { get; set; }

        /// <summary>
        /// Constructor of class
        /// </summary>
        public ChangeSurfaceAttachedToLine(BELMETOScene scene, int side)
        {
            sideToChange = side;
            Mode = InterfaceModes.ChangeSurfaceAttachedToLine;
            HelpText = Program.Language["MD_0020"];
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

            if (e.Button == MouseButtons.Left)
            {
                // Only the surface index and side are passed; the click location reaches the scene
                // through MouseStartX and MouseStartY, set just above.
                Scene.FinalizeChangeSurfaceAttachedToLine(surfaceSelectionIndex, sideToChange);
            }
        }
        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            { base.DoMouseMove(e); return; }

            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;


            // this makes lines glow
            (Scene.ParentView as IDatasource)?.SelectClosestLineOld(e, ref LastClosestPoint);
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
            // Removes the highlighted points render item left by hovering.
            Scene.UnloadRenderItem(RenderItemType.HighlightedPoints);
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

    }

}
