/*
 * An interface mode that only follows the mouse. Presses and moves store the cursor location in
 * the scene's MouseStartX and MouseStartY, the middle button passes moves to the base handler, and
 * keys do nothing. It reports itself as the LineSelector mode, which is the value CloseMode hands
 * back to the parent view.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models;
using BELRORO;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// This class is the interface mode for adding a parallel line; it only tracks the mouse position
    /// </summary>
    public class AddParalelLineMode : InterfaceMode
    {
        private BELMETO.Models.DTMPoint LastClosestPoint;

        /// <summary>
        /// Constructor of class
        /// </summary>
        public AddParalelLineMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.LineSelector;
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
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            { base.DoMouseMove(e); return; }

            // Keeps the scene's start position equal to the current cursor on every move, not only
            // on presses.
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;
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
            // Closing just repaints the scene and, when updateButton is true, notifies the parent
            // view.
            Scene.Invalidate();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

    }
}
