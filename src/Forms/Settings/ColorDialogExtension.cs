using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BELRORO.Forms.Settings
{
    /// <summary>
    /// Colour dialog that opens with its top left corner at a given screen point.
    /// </summary>
    public class ColorDialogExtension : ColorDialog
    {
        private const int WM_INITDIALOG = 0x0110;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOZORDER = 0x0004;

        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        private readonly int x;
        private readonly int y;

        public ColorDialogExtension(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

        /// <summary>
        /// On Windows the native dialog is moved when it starts.
        /// </summary>
        protected override IntPtr HookProc(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            if (msg == WM_INITDIALOG)
            {
                SetWindowPos(hWnd, IntPtr.Zero, x, y, 0, 0, SWP_NOSIZE | SWP_NOZORDER);
            }
            return base.HookProc(hWnd, msg, wparam, lparam);
        }

        /// <summary>
        /// Mono draws the dialog as its own form and passes that form's handle here (it never calls
        /// HookProc), so the form is placed before it is shown.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            bool result = base.RunDialog(hwndOwner);
            if (IsMono && Control.FromHandle(hwndOwner) is Form dialogForm)
            {
                dialogForm.StartPosition = FormStartPosition.Manual;
                dialogForm.Location = new Point(x, y);
            }
            return result;
        }
    }
}
