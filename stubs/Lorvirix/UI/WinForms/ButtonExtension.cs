// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lorvirix
{
    /// <summary>Extensions for buttons (in the root namespace, where their callers look).</summary>
    public static class ButtonExtension
    {
        private const int BCM_SETSHIELD = 0x160C;

        /// <summary>
        /// Shows or hides the shield that marks a button whose action needs elevated rights. Only
        /// Windows draws it; elsewhere the button stays as it is.
        /// </summary>
        public static void SetElevated(this Button button, bool value)
        {
            if (button == null)
            {
                throw new ArgumentNullException(nameof(button));
            }
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            button.FlatStyle = FlatStyle.System;
            SendMessage(new HandleRef(button, button.Handle), BCM_SETSHIELD, IntPtr.Zero, value ? new IntPtr(1) : IntPtr.Zero);
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
