using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace DocDrive.Tests.App.Core
{
    /// <summary>
    /// The program's exit, run as its own processes against the server stand-in's own process: a logout
    /// ends the process and starts it again; a guest's closing of the bookshelf deletes the guest's books.
    /// </summary>
    public class ExitTests
    {
        /// <summary>
        /// A saved key that the server refuses: the start opens the bookshelf, the user confirms the
        /// "not authorised" dialog, which logs out; the process ends and a new one shows the login form.
        /// </summary>
        [Fact]
        public void LogoutRestartsTheProgram()
        {
            using (var program = new ProgramProcess(withServer: true))
            {
                // Windows already there are this process's own (forms that other tests showed, some only
                // hidden), not the program's: the searches below take only the windows shown after them.
                string[] before = Xdotool("search --name .").Split('\n');
                var first = program.Start();
                Assert.True(ProgramProcess.WaitFor(() => program.Session("KeepKey") == ":|:"));
                first.Kill();
                first.WaitForExit();
                using (var db = new SQLiteConnection("Data Source=" + Path.Combine(program.DataFolder, "DocDriveLocalDB.sdf")))
                using (var command = db.CreateCommand())
                {
                    db.Open();
                    command.CommandText = "update DBSessions set AuthKey = 'refused'";
                    command.ExecuteNonQuery();
                }

                var second = program.Start();
                Assert.True(ProgramProcess.WaitFor(() => Shown("^Not.authorised.$", before) != null));
                Click(Shown("^OK$", before));

                AssertRestartedAtTheLogin(program, second, before);
            }
        }

        /// <summary>
        /// Log out from the bookshelf's settings popup, signed in through the login form and as a guest:
        /// the process ends and a new one shows the login form.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LogOutFromTheSettingsRestartsTheProgram(bool guest)
        {
            using (var program = new ProgramProcess(withServer: true))
            {
                string[] before = Xdotool("search --name .").Split('\n');
                var process = program.Start();
                Assert.True(ProgramProcess.WaitFor(() => Shown("^Guest.access$", before) != null));
                if (guest)
                    Click(Shown("^Guest.access$", before));
                else
                {
                    // the text boxes lie right of their labels
                    Xdotool("mousemove --window " + Shown("^Login.ID$", before) + " 200 10 click 1 sleep 0.5 type --delay 50 demo");
                    Xdotool("mousemove --window " + Shown("^Login.key$", before) + " 200 10 click 1 sleep 0.5 type --delay 50 DEMO1234ABCD");
                    Click(Shown("^Log.in$", before));
                }
                // the bookshelf window itself is shown too (a search a moment later found none at times)
                string shelf = null;
                Assert.True(ProgramProcess.WaitFor(() => (shelf = Shown("^Bookshelf$", before)) != null && Shown("^Guide$", before) != null && Shown("^Loading", before) == null));
                // the settings button, at the right end of the bookshelf's tool bar
                Xdotool("mousemove --window " + shelf + " 1063 34 click 1");
                Assert.True(ProgramProcess.WaitFor(() => Shown("^Log.out$", before) != null));
                Click(Shown("^Log.out$", before));
                Assert.True(ProgramProcess.WaitFor(() => Shown("^OK$", before) != null));
                Click(Shown("^OK$", before));

                AssertRestartedAtTheLogin(program, process, before);
            }
        }

        /// <summary>
        /// A guest closes the bookshelf (as a window manager closes it); the sync of user shelves on the
        /// way out is refused for a guest, the user confirms, and the program ends with the guest's books
        /// deleted, the guest package kept.
        /// </summary>
        [Fact]
        public void AGuestsBooksAreDeletedAtExit()
        {
            using (var program = new ProgramProcess(withServer: true))
            {
                string[] before = Xdotool("search --name .").Split('\n');
                string data = Path.Combine(program.DataFolder, "data");
                var process = program.Start();
                Assert.True(ProgramProcess.WaitFor(() => Shown("^Guest.access$", before) != null));
                Click(Shown("^Guest.access$", before));
                string shelf = null;
                Assert.True(ProgramProcess.WaitFor(() => File.Exists(Path.Combine(data, "Guide.pdf")) && (shelf = Shown("^Bookshelf$", before)) != null && Shown("^Guide$", before) != null && Shown("^Loading", before) == null));

                CloseWindow(shelf);
                Assert.True(ProgramProcess.WaitFor(() =>
                {
                    string ok = Shown("^OK$", before);
                    if (ok != null)
                        Click(ok);
                    return process.HasExited;
                }));
                Assert.Equal(new[] { "001.zip" }, Directory.GetFileSystemEntries(data).Select(Path.GetFileName));
            }
        }

        /// <summary>
        /// The logged-out process ends with the session's key and books gone, and a new process of the program
        /// shows the login form (it is ended here).
        /// </summary>
        private static void AssertRestartedAtTheLogin(ProgramProcess program, Process process, string[] before)
        {
            try
            {
                Assert.True(process.WaitForExit(60000));
                Assert.Equal("", program.Session("AuthKey"));
                Assert.False(Directory.Exists(Path.Combine(program.DataFolder, "data", "thumb")));
                Assert.True(ProgramProcess.WaitFor(() => Restarted(program.Folder).Any() && Shown("^Log.in$", before) != null));
            }
            finally
            {
                foreach (int pid in Restarted(program.Folder))
                    Process.GetProcessById(pid).Kill();
            }
        }

        /// <summary>Processes running the program from folder.</summary>
        private static int[] Restarted(string folder)
        {
            return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(d => d.All(char.IsDigit)).Where(d =>
            {
                try { return File.ReadAllText("/proc/" + d + "/cmdline").Contains(folder); }
                catch (Exception) { return false; }
            }).Select(int.Parse).ToArray();
        }

        /// <summary>A window named by pattern, shown and not among before (null when there is none).</summary>
        private static string Shown(string pattern, string[] before)
        {
            return Xdotool("search --onlyvisible --name " + pattern).Split('\n').FirstOrDefault(w => w != "" && !before.Contains(w));
        }

        private static void Click(string window)
        {
            Xdotool("mousemove --window " + window + " 5 5 click 1");
        }

        private static string Xdotool(string args)
        {
            var xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = xdotool.StandardOutput.ReadToEnd().Trim();
            xdotool.WaitForExit();
            return output;
        }

        [DllImport("libX11.so.6")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] xevent);

        /// <summary>What a window manager sends when the user closes a window: WM_DELETE_WINDOW.</summary>
        private static void CloseWindow(string window)
        {
            IntPtr display = ProgramProcess.XOpenDisplay(IntPtr.Zero);
            // XClientMessageEvent: type, serial, send_event, display, window, message_type, format, data.
            var xevent = new long[24];
            xevent[0] = 33;
            xevent[3] = (long)display;
            xevent[4] = long.Parse(window);
            xevent[5] = (long)XInternAtom(display, "WM_PROTOCOLS", false);
            xevent[6] = 32;
            xevent[7] = (long)XInternAtom(display, "WM_DELETE_WINDOW", false);
            XSendEvent(display, new IntPtr(xevent[4]), false, IntPtr.Zero, xevent);
            ProgramProcess.XCloseDisplay(display);
        }
    }
}
