// Stands in for the program's web API server: the command that runs it.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace DocDriveServer
{
    public static class Program
    {
        /// <summary>
        /// Server.exe (--port N | --config App.config) [--data folder]. With --config the port comes from
        /// the program's ServerURL setting, so it is written in one place. The data folder (default
        /// ./server-data) keeps the state; an empty one is seeded. Stops on Ctrl+C or SIGTERM.
        /// </summary>
        public static int Main(string[] args)
        {
            int port = 0;
            string dataDir = "server-data";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--config": port = PortFromConfig(args[i + 1]); break;
                    case "--data": dataDir = args[i + 1]; break;
                }
            }
            if (port <= 0)
            {
                Console.Error.WriteLine("usage: Server.exe (--port N | --config App.config) [--data folder]");
                return 2;
            }
            using (StubServer server = StubServer.Start(port, Path.GetFullPath(dataDir)))
            {
                server.Log = Console.Out;
                Console.WriteLine("Server stand-in on " + server.BaseUrl + ", data in " + Path.GetFullPath(dataDir));
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.WaitOne();
            }
            return 0;
        }

        /// <summary>The port of the ServerURL appSetting in the program's App.config.</summary>
        private static int PortFromConfig(string path)
        {
            string url = XDocument.Load(path).Descendants("add")
                .Where(e => (string)e.Attribute("key") == "ServerURL")
                .Select(e => (string)e.Attribute("value")).First();
            return new Uri(url).Port;
        }
    }
}
