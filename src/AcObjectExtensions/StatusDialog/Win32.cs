using System;
using System.Runtime.InteropServices;

namespace AcObjectExtensions.StatusDialog
{
    public class Win32
    {
        /// <summary>
        /// Style index and scrollbar bits as defined by the Windows API.
        /// </summary>
        public const int GWL_STYLE = -16;
        public const int WS_VSCROLL = 0x200000;
        public const int WS_HSCROLL = 0x100000;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);
    }
}
