// Stand-in for WPF's System.Windows.Input.Keyboard and ModifierKeys (PresentationCore.dll and
// WindowsBase.dll, absent on Mono): the modifier keys are read from Windows Forms'
// Control.ModifierKeys, so nothing loads PresentationCore.
using System;
using System.Windows.Forms;

namespace System.Windows.Input
{
    [Flags]
    public enum ModifierKeys
    {
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4,
        Windows = 8
    }

    public static class Keyboard
    {
        /// <summary>
        /// The modifier keys held down now.
        /// </summary>
        public static ModifierKeys Modifiers
        {
            get
            {
                Keys keys = System.Windows.Forms.Control.ModifierKeys;
                ModifierKeys result = ModifierKeys.None;
                if ((keys & Keys.Alt) == Keys.Alt) result |= ModifierKeys.Alt;
                if ((keys & Keys.Control) == Keys.Control) result |= ModifierKeys.Control;
                if ((keys & Keys.Shift) == Keys.Shift) result |= ModifierKeys.Shift;
                return result;
            }
        }
    }
}
