using System.Windows.Forms;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// Base of the navigation modes (zoom window, real-time zoom, pan, orbit). While one is active
    /// it takes the mouse before any editing tool. The defaults here are the navigation every
    /// mode shares: a middle-button drag pans and the wheel zooms.
    /// </summary>
    public class MovementMode
    {
        /// <summary>
        /// The scene being navigated.
        /// </summary>
        public BELMETOScene Scene { get; set; }

        /// <summary>
        /// Which movement this is; the view uses it to find the toolbar button.
        /// </summary>
        public MovementModes Mode { get; set; }

        /// <summary>
        /// The prompt shown in the main window's status line while the mode is active.
        /// </summary>
        public string HelpText { get; set; }

        /// <summary>
        /// Records the press position, from which drags are measured.
        /// </summary>
        public virtual void DoMouseDown(MouseEventArgs e)
        {
            if (Scene == null) return;
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;
        }

        /// <summary>
        /// Ends a middle-button pan.
        /// </summary>
        public virtual void DoMouseUp(MouseEventArgs e)
        {
            if (Scene == null) return;
            if (e.Button == MouseButtons.Middle)
            {
                Scene.PanFinal();
            }
        }

        /// <summary>
        /// Pans the scene while the middle button is held.
        /// </summary>
        public virtual void DoMouseMove(MouseEventArgs e)
        {
            if (Scene == null) return;
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                Scene.Pan(e);
            }
        }

        /// <summary>
        /// Zooms the scene about its centre.
        /// </summary>
        public virtual void DoMouseWheel(MouseEventArgs e)
        {
            if (Scene == null) return;
            Scene.Zoom(e);
        }

        /// <summary>
        /// Escape leaves the mode.
        /// </summary>
        public virtual void DoKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                CloseMode();
            }
        }

        /// <summary>
        /// Movement modes act on key presses only; a released key changes nothing.
        /// </summary>
        public virtual void DoKeyUp(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Leaves the mode. With updateButton the parent view is told, so it clears the mode and
        /// unchecks its button.
        /// </summary>
        public virtual void CloseMode(bool updateButton = true)
        {
            if (Scene == null) return;
            Scene.Invalidate();
            if (updateButton)
            {
                (Scene.ParentView as IMovementMode)?.CloseCurrentMovementMode(Scene.Type, false);
            }
        }
    }
}
