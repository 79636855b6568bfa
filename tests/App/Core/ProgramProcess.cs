using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace DocDrive.Tests.App.Core
{
    /// <summary>
    /// The built program run as its own processes under Mono, with a home folder of its own (a fresh machine);
    /// with a server, the stand-in runs as its own process too and the program from a copy of its folder
    /// whose ServerURL points at it. Without a home of its own, it shares this process's data folder.
    /// </summary>
    public sealed class ProgramProcess : IDisposable
    {
        private readonly List<Process> _processes = new List<Process>();
        private readonly string _folder;
        private readonly bool _ownHome;
        // The desktop's own client of the X server: a desktop always has one (its window manager), so the server
        // does not reset when the program's last window goes, as Xvfb does when its last client leaves; a client
        // that connects meanwhile, such as the program a log-out restarts, cannot open the display.
        private readonly IntPtr _desktop = XOpenDisplay(IntPtr.Zero);

        [DllImport("libX11.so.6")] internal static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] internal static extern int XCloseDisplay(IntPtr display);

        public string Home { get; } = Path.Combine(Path.GetTempPath(), "docdrive-core-" + Guid.NewGuid().ToString("N"));

        /// <summary>The program's data folder (%AppData%\torsaro under Mono: ~/.config/torsaro).</summary>
        public string DataFolder => Path.Combine(Home, ".config", "torsaro");

        public ProgramProcess(bool withServer = false, bool ownHome = true)
        {
            _ownHome = ownHome;
            _folder = Built("002_DocDriveWindows");
            if (!withServer)
                return;
            int port = DocDriveServer.StubServer.FreePort();
            string copy = Path.Combine(Home, "bin");
            Directory.CreateDirectory(copy);
            foreach (string file in Directory.GetFiles(_folder).Concat(Directory.GetDirectories(_folder)))
                if (file.EndsWith(".exe"))
                    // a copy: Mono reads the config beside the exe's real path, which a link would lead back to
                    File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
                else if (!file.EndsWith(".config"))
                    Process.Start("ln", "-s \"" + file + "\" \"" + copy + "\"").WaitForExit();
            foreach (string config in Directory.GetFiles(_folder, "*.config"))
                File.WriteAllText(Path.Combine(copy, Path.GetFileName(config)), File.ReadAllText(config).Replace("127.0.0.1:5080", "127.0.0.1:" + port));
            _folder = copy;
            Run(Path.Combine(Built(Path.Combine("stubs", "server")), "Server.exe"), "--port " + port + " --data \"" + Path.Combine(Home, "server") + "\"");
            WaitFor(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } });
        }

        /// <summary>The program's folder (a copy when it runs against a server process).</summary>
        public string Folder => _folder;

        public Process Start(params string[] args)
        {
            return Run(Path.Combine(_folder, "DocDrive_Windows.exe"), string.Join(" ", args));
        }

        /// <summary>tests/bin/(configuration)/net48 -> project/bin/(configuration)/net48</summary>
        private static string Built(string project)
        {
            var testDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            return Path.Combine(testDir.Parent.Parent.Parent.Parent.FullName, project, "bin", testDir.Parent.Name, "net48");
        }

        private Process Run(string exe, string args)
        {
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(exe)
            };
            if (_ownHome)
            {
                info.EnvironmentVariables["HOME"] = Home;
                info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            }
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process process = Process.Start(info);
            _processes.Add(process);
            return process;
        }

        /// <summary>One value of the saved session (null when there is none yet).</summary>
        public string Session(string column)
        {
            string db = Path.Combine(DataFolder, "DocDriveLocalDB.sdf");
            if (!File.Exists(db))
                return null;
            try
            {
                using (var connection = new SQLiteConnection("Data Source=" + db + ";Version=3;"))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = "select " + column + " from DBSessions";
                    return command.ExecuteScalar() as string;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds = 60000)
        {
            var watch = Stopwatch.StartNew();
            bool met;
            while (!(met = condition()) && watch.ElapsedMilliseconds < milliseconds)
                Thread.Sleep(200);
            return met;
        }

        public void Dispose()
        {
            foreach (Process process in _processes)
            {
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit();
            }
            try { Directory.Delete(Home, true); } catch (IOException) { }
            if (_desktop != IntPtr.Zero)
                XCloseDisplay(_desktop);
        }
    }
}
