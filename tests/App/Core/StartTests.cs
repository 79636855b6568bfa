using System.IO;
using Xunit;

namespace DocDrive.Tests.App.Core
{
    /// <summary>Program.Main on a fresh machine, and a second start while the first one runs.</summary>
    public class StartTests
    {
        /// <summary>
        /// The first start makes the data folders and the database and shows the login form (whose Load keeps
        /// an empty key in the session); a second start with a link leaves it in uri.tmp and ends.
        /// </summary>
        [Fact]
        public void FreshStartShowsLoginAndASecondStartHandsItsLinkOn()
        {
            using (var program = new ProgramProcess())
            {
                var first = program.Start();
                Assert.True(ProgramProcess.WaitFor(() => program.Session("KeepKey") == ":|:"));
                Assert.True(Directory.Exists(Path.Combine(program.DataFolder, "data", "thumb")));
                Assert.Equal("", program.Session("AuthKey"));

                const string link = "docdrive://open?shelfId=1&documentKey=guide&index=2";
                var second = program.Start(link);

                Assert.True(second.WaitForExit(60000));
                Assert.Equal(link, File.ReadAllText(Path.Combine(program.DataFolder, "data", "uri.tmp")).Trim());
                Assert.False(first.HasExited);
            }
        }
    }
}
