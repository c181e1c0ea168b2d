/*
 * Contract for the holder of the active ControlMode: closing or unchecking it, setting mode
 * buttons, and asking whether other modes may start.
 */
using BELMETO.Models;
using BELRORO.Modes;

namespace BELRORO
{
    public interface IControlMode
    {
        ControlMode CurrentControlMode { get; set; }

        void UncheckLastControlMode();

        void CloseCurrentControlMode(SceneType type, Modes.ControlModes mode);

        void CheckModeButton(Modes.ControlModes mode, bool isChecked);

        void EnableDisableButton(Modes.ControlModes mode, bool enabled);

        bool CanActivateMode(InterfaceModes mode);
        bool CanActivateMode(Modes.MovementModes mode);
    }
}
