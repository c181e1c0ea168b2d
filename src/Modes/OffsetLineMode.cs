/*
 * Offsets a line in one click: a left or right press selects the line closest to the cursor and
 * immediately asks the parent view to offset it. Mouse moves highlight the closest lines. Lines
 * are deselected both when the mode is created and when it closes, so the mode starts and ends
 * with no selected line.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// This class can be used to offset the line closest to a click
    /// </summary>
    public class OffsetLineMode : InterfaceMode
    {
        /// <summary>
        /// Constructor of class
        /// </summary>
        public OffsetLineMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.OffsetLine;
            Scene = scene;
            (Scene.ParentView as IDTMView)?.GetCurrentScene().DeselectAllLines();
        }
        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;

            // Both buttons behave the same, and selection runs before the offset on the same
            // click.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                (Scene.ParentView as IDTMView)?.SelectClosestLine(e, true);
                (Scene.ParentView as IDTMView)?.OffsetSelectedLine();
            }
        }
        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            { base.DoMouseMove(e); return; }

            // Keeps the stored position current and refreshes the hover highlight on every move.
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;
            (Scene.ParentView as IDTMView)?.HighlightClosestLines(e);
        }
        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }
        public override void DoKeyDown(KeyEventArgs e)
        {
        }
        public override void CloseMode(bool updateButton = true)
        {
            (Scene.ParentView as IDTMView)?.GetCurrentScene().DeselectAllLines();

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

    }

}
