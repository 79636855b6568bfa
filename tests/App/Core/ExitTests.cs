using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DocDriveServer;
using Xunit;

namespace DocDrive.Tests.App.Core
{
    /// <summary>The program's exit: a logout ends the process and starts it again.</summary>
    public class ExitTests
    {
        /// <summary>
        /// A saved key that the server refuses: the start opens the bookshelf, the user confirms the
        /// "not authorised" dialog, which logs out; the process ends and a new one shows the login form.
        /// </summary>
        [Fact(Skip = "Passes alone; in the full run the restarted program's dialog is not always found in time (to be made reliable)")]
        public void LogoutRestartsTheProgram()
        {
            string data = Path.Combine(Path.GetTempPath(), "docdrive-exit-" + Guid.NewGuid().ToString("N"));
            using (var server = StubServer.Start(StubServer.FreePort(), data))
            using (var program = new ProgramProcess())
            {
                // Windows already there are this process's own (forms that other tests showed, some only
                // hidden), not the program's: the searches below take only the windows shown after them.
                string[] before = Xdotool("search --name .").Split('\n');
                // The program's folder again, with ServerURL pointing at the stand-in.
                var first = program.Start();
                Assert.True(ProgramProcess.WaitFor(() => program.Session("KeepKey") == ":|:"));
                first.Kill();
                first.WaitForExit();
                var tests = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
                string bin = Path.Combine(tests.Parent.Parent.Parent.Parent.FullName, "002_DocDriveWindows", "bin", tests.Parent.Name, "net48");
                string copy = Path.Combine(program.Home, "bin");
                Directory.CreateDirectory(copy);
                foreach (string file in Directory.GetFiles(bin).Concat(Directory.GetDirectories(bin)))
                    Process.Start("ln", "-s \"" + file + "\" \"" + copy + "\"").WaitForExit();
                File.Delete(Path.Combine(copy, "DocDrive_Windows.exe.config"));
                File.WriteAllText(Path.Combine(copy, "DocDrive_Windows.exe.config"),
                    File.ReadAllText(Path.Combine(bin, "DocDrive_Windows.exe.config")).Replace("127.0.0.1:5080", "127.0.0.1:" + server.Port));
                using (var db = new SQLiteConnection("Data Source=" + Path.Combine(program.DataFolder, "DocDriveLocalDB.sdf")))
                using (var command = db.CreateCommand())
                {
                    db.Open();
                    command.CommandText = "update DBSessions set AuthKey = 'refused'";
                    command.ExecuteNonQuery();
                }

                var info = new ProcessStartInfo("mono", "\"" + Path.Combine(copy, "DocDrive_Windows.exe") + "\"") { UseShellExecute = false, WorkingDirectory = copy };
                info.EnvironmentVariables["HOME"] = program.Home;
                info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (var second = Process.Start(info))
                {
                    try
                    {
                        Assert.True(ProgramProcess.WaitFor(() => Shown("^OK$", before) != null));
                        Xdotool("mousemove --window " + Shown("^OK$", before) + " 5 5 click 1");

                        Assert.True(second.WaitForExit(60000));
                        Assert.Equal("", program.Session("AuthKey"));
                        Assert.False(Directory.Exists(Path.Combine(program.DataFolder, "data", "thumb")));
                        // A new process of the program shows the login form.
                        Assert.True(ProgramProcess.WaitFor(() => Restarted(copy).Any() && Shown("^Log.in$", before) != null));
                    }
                    finally
                    {
                        if (!second.HasExited) second.Kill();
                        foreach (int pid in Restarted(copy))
                            Process.GetProcessById(pid).Kill();
                    }
                }
            }
            try { Directory.Delete(data, true); } catch (IOException) { }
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

        private static string Xdotool(string args)
        {
            var xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = xdotool.StandardOutput.ReadToEnd().Trim();
            xdotool.WaitForExit();
            return output;
        }
    }
}
