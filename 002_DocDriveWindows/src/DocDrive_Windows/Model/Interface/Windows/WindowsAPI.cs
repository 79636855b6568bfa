/*
 * Declares P/Invoke entry points into user32 and gdi32 for caret control, bringing a window to the
 * front, querying device capabilities, and drawing rectangles with a pen. HideCaret is the only
 * entry wrapped in a platform check. The others call the native function directly, so they need
 * Windows and valid handles from the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace DocDrive_Windows.Model.Interface.Windows
{
    class WindowsAPI
    {
        /// <summary>
        /// Imported under a private name so the public wrapper below can use the name HideCaret.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        private static extern Boolean HideCaretWin32(IntPtr hWnd);

        /// <summary>
        /// Hides the caret of the window; there is no user32 (and no system caret in a picture box) off Windows.
        /// </summary>
        public static Boolean HideCaret(IntPtr hWnd)
        {
            // && short-circuits, so on a non-Windows NT platform the native call is skipped and
            // false is returned.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && HideCaretWin32(hWnd);
        }

        [DllImport("User32")]
        public static extern int SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        /// Index takes a GDI capability constant, and the int result's meaning depends on which
        /// constant is passed.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(
            IntPtr hdc, // handle to DC
            int Index // index of capability
        );

        [DllImport("user32.dll")]
        public static extern int CreateCaret(System.IntPtr hWnd,
            System.IntPtr hBimap, int nWidth, int nHeight);

        [DllImport("user32.dll")]
        public static extern bool SetCaretPos(int X, int Y);

        [DllImport("user32.dll")]
        public static extern bool ShowCaret(IntPtr hWnd);

        [DllImport("Gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

        /// <summary>
        /// In GDI, color is a COLORREF laid out as 0x00BBGGRR, so red is 0x0000FF rather than
        /// 0xFF0000.
        /// </summary>
        [DllImport("Gdi32.dll")]
        public static extern IntPtr CreatePen(int style, int width, int color);

        /// <summary>
        /// GDI draws the outline with the pen currently selected into hdc and fills with the
        /// selected brush; the right and bottom edges are excluded.
        /// </summary>
        [DllImport("Gdi32.dll")]
        public static extern bool Rectangle(IntPtr hdc, int left, int top, int right, int bottom);
    }
}
