using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DocDrive.Tests.App.Core
{
    /// <summary>
    /// The built program run as its own processes under Mono, with a home folder of its own (a fresh machine).
    /// </summary>
    public sealed class ProgramProcess : IDisposable
    {
        private readonly List<Process> _processes = new List<Process>();

        public string Home { get; } = Path.Combine(Path.GetTempPath(), "docdrive-core-" + Guid.NewGuid().ToString("N"));

        /// <summary>The program's data folder (%AppData%\torsaro under Mono: ~/.config/torsaro).</summary>
        public string DataFolder => Path.Combine(Home, ".config", "torsaro");

        public Process Start(params string[] args)
        {
            // tests/bin/<configuration>/net48 -> 002_DocDriveWindows/bin/<configuration>/net48
            var testDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            string exe = Path.Combine(testDir.Parent.Parent.Parent.Parent.FullName, "002_DocDriveWindows", "bin",
                testDir.Parent.Name, "net48", "DocDrive_Windows.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(exe)
            };
            info.EnvironmentVariables["HOME"] = Home;
            info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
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
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
                Thread.Sleep(200);
            return condition();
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
        }
    }
}
