using BELMETO.Models;
using BELRORO.Modes;

namespace BELRORO
{
    /// <summary>
    /// Tracks the active editing tool and the checked state of its toolbar button.
    /// </summary>
    public interface IInterfaceMode
    {
        InterfaceMode CurrentInterfaceMode { get; set; }

        /// <summary>
        /// Untoggles the last active interface button
        /// </summary>
        void UncheckLastInterfaceMode();

        /// <summary>
        /// Closes the specified interface mode and unchecks its UI Button
        /// </summary>
        /// <param name="type"><see cref="SceneType"/> Whether the mode is in the 2D or 3D view. use SceneType.None for both</param>
        /// <param name="mode"><see cref="InterfaceModes"/></param>
        void CloseCurrentInterfaceMode(SceneType type, InterfaceModes mode);

        /// <summary>
        /// side defaults to 0 and uncheckAll to false. Pass them only when another side or a full
        /// uncheck is wanted.
        /// </summary>
        void CheckModeButton(InterfaceModes mode, bool isChecked, int side = 0, bool uncheckAll = false);

        void EnableDisableButton(InterfaceModes mode, bool enabled);
    }
}
