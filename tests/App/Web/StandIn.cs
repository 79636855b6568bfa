using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DocDrive_Windows.DocConfig;
using DocDriveServer;

namespace DocDrive.Tests.App.Web
{
    /// <summary>
    /// The server stand-in on a free loopback port with a fresh data folder, and the program's URL
    /// settings (DocConfigValue) pointed at it.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "docdrive-web-" + Guid.NewGuid().ToString("N"));

        public StubServer Server { get; }

        public StandIn()
        {
            Server = StubServer.Start(StubServer.FreePort(), _dataDir);
            string root = "http://127.0.0.1:" + Server.Port + "/";
            DocConfigValue.SERVER_URL = Server.BaseUrl;
            DocConfigValue.LOG_SERVER_URL = root;
            DocConfigValue.ANALYTICS_URL = root + "collect";
        }

        /// <summary>Polls until value gives non-null (the program posts logs and hits in the background).</summary>
        public static T WaitFor<T>(Func<T> value) where T : class
        {
            var watch = Stopwatch.StartNew();
            T result;
            while ((result = value()) == null && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(50);
            return result;
        }

        public void Dispose()
        {
            Server.Dispose();
            try { Directory.Delete(_dataDir, true); } catch (IOException) { }
        }
    }
}

namespace DocDrive.Tests.App.Web
{
    /// <summary>The web tests share the program's static state (session, settings): one at a time, alone.</summary>
    [Xunit.CollectionDefinition("Web", DisableParallelization = true)]
    public sealed class WebCollection
    {
    }
}
