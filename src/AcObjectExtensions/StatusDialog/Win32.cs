using System;
using System.Runtime.InteropServices;

namespace AcObjectExtensions.StatusDialog
{
    public class Win32
    {
        /// <summary>
        /// Style index and scrollbar bits as defined by the Windows API: 0x200000 and 0x100000.
        /// </summary>
        public const int GWL_STYLE = -16;
        public const int WS_VSCROLL = 2097152;
        public const int WS_HSCROLL = 1048576;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);
    }
}
