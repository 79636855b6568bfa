using System;
using System.Runtime.InteropServices;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Window messages for the single-instance hand-off: a second start broadcasts WM_SHOWME to the
    /// running program (Windows only; elsewhere the calls throw and the caller ignores it).
    /// </summary>
    internal static class URINativeMethods
    {
        public const int HWND_BROADCAST = 0xffff;
        public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME");

        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);
    }
}
