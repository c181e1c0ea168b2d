using System.Collections.Generic;
using System.Windows.Forms;
using BELRORO.Controls;

namespace BELRORO.Modes
{
    /// <summary>
    /// Base of the camera control modes (drive-through, street view, orbit, plan view). A control
    /// mode is the first to receive the view's mouse and key events; by default it passes each on
    /// to the active movement mode, or failing that to the active editing tool.
    /// </summary>
    public class ControlMode
    {
        /// <summary>
        /// The scene whose camera the mode drives.
        /// </summary>
        public BELMETOScene scene { get; set; }

        /// <summary>
        /// Which control mode this is; the view uses it to find the toolbar button.
        /// </summary>
        public ControlModes Mode { get; set; }

        /// <summary>
        /// The prompt shown in the main window's status line while the mode is active.
        /// </summary>
        public string HelpText { get; set; }

        /// <summary>
        /// Editing tools that may not be started while this mode is active.
        /// </summary>
        public List<InterfaceModes> BannedInterfaceModes { get; set; } = new List<InterfaceModes>();

        /// <summary>
        /// Movement modes that may not be started while this mode is active.
        /// </summary>
        public List<MovementModes> BannedMovementModes { get; set; } = new List<MovementModes>();

        public virtual void DoMouseDown(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (movementMode != null)
                movementMode.DoMouseDown(e);
            else
                interfaceMode?.DoMouseDown(e);
        }

        public virtual void DoMouseUp(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (movementMode != null)
                movementMode.DoMouseUp(e);
            else
                interfaceMode?.DoMouseUp(e);
        }

        public virtual void DoMouseMove(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (movementMode != null)
                movementMode.DoMouseMove(e);
            else
                interfaceMode?.DoMouseMove(e);
        }

        public virtual void DoMouseWheel(MouseEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (movementMode != null)
                movementMode.DoMouseWheel(e);
            else
                interfaceMode?.DoMouseWheel(e);
        }

        public virtual void DoKeyDown(KeyEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (movementMode != null)
                movementMode.DoKeyDown(e);
            else
                interfaceMode?.DoKeyDown(e);
        }

        public virtual void DoKeyUp(KeyEventArgs e, InterfaceMode interfaceMode = null, MovementMode movementMode = null)
        {
            if (movementMode != null)
                movementMode.DoKeyUp(e);
            else
                interfaceMode?.DoKeyUp(e);
        }

        /// <summary>
        /// Leaves the mode. With updateButton the parent view is told, so it clears the mode and
        /// unchecks its button.
        /// </summary>
        public virtual void CloseMode(InterfaceMode interfaceMode = null, bool updateButton = true)
        {
            if (scene == null) return;
            scene.Invalidate();
            if (updateButton)
            {
                (scene.ParentView as IControlMode)?.CloseCurrentControlMode(scene.Type, Mode);
            }
        }
    }
}
