using System;
using System.Runtime.InteropServices;

namespace DocDrive_Windows.Model.Interface.Windows
{
    class WindowsAPI
    {
        [DllImport("user32.dll")]
        public static extern Boolean HideCaret(IntPtr hWnd);

        [DllImport("User32")]
        public static extern int SetForegroundWindow(IntPtr hwnd);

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

        [DllImport("Gdi32.dll")]
        public static extern IntPtr CreatePen(int style, int width, int color);

        [DllImport("Gdi32.dll")]
        public static extern bool Rectangle(IntPtr hdc, int left, int top, int right, int bottom);
    }
}
