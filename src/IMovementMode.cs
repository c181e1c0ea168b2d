using BELMETO.Models;

namespace BELRORO
{
    /// <summary>
    /// Tracks the active pan, zoom or orbit mode for the views.
    /// </summary>
    public interface IMovementMode
    {
        Modes.MovementMode CurrentMovementMode { get; set; }

        /// <summary>
        /// Unchecks the active button and control mode
        /// </summary>
        /// <param name="newMovement">If this is being toggled to a new movement</param>
        void UncheckLastMovementMode(bool newMovement = false);

        /// <summary>
        /// Closes the specified movement mode and unchecks its UI Button
        /// </summary>
        /// <param name="type"><see cref="SceneType"/> Whether the mode is in the 2D or 3D view. use SceneType.None for both</param>
        void CloseCurrentMovementMode(SceneType type, bool newMovement = false);

        /// <summary>
        /// Unchecking and closing work on the current mode and take no mode argument. These two
        /// name the MovementModes button explicitly.
        /// </summary>
        void CheckModeButton(Modes.MovementModes mode, bool isChecked);

        void EnableDisableButton(Modes.MovementModes mode, bool enabled);
    }
}
