using System;
using System.IO;
using System.Runtime.InteropServices;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Single-instance hand-off: a second start broadcasts WM_SHOWME to the running program (Windows
    /// only; elsewhere the calls throw and the caller ignores it). Outside Windows a named mutex is not
    /// seen by other processes, so there the first instance also holds a lock on a file in the data folder.
    /// </summary>
    internal static class URINativeMethods
    {
        public const int HWND_BROADCAST = 0xffff;
        public static int WM_SHOWME => RegisterWindowMessage("WM_SHOWME");

        private const int O_RDWR = 2, O_CREAT = 0x40, LOCK_EX = 2, LOCK_NB = 4;
        private static int _lockFile = -1;

        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("libc", EntryPoint = "open")]
        private static extern int Open(string path, int flags, int mode);

        [DllImport("libc", EntryPoint = "flock")]
        private static extern int Flock(int fd, int operation);

        [DllImport("libc", EntryPoint = "close")]
        private static extern int Close(int fd);

        /// <summary>
        /// True when no other instance holds the lock (always true on Windows, where the mutex decides).
        /// The lock lasts as long as this process.
        /// </summary>
        public static bool LockInstance(string name)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return true;
            }
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "torsaro", name + ".lock");
            _lockFile = Open(path, O_RDWR | O_CREAT, Convert.ToInt32("600", 8));
            return _lockFile >= 0 && Flock(_lockFile, LOCK_EX | LOCK_NB) == 0;
        }

        /// <summary>Gives the lock up before a restart, so the new instance is the first one.</summary>
        public static void UnlockInstance()
        {
            if (_lockFile >= 0)
            {
                Close(_lockFile);
                _lockFile = -1;
            }
        }
    }
}
