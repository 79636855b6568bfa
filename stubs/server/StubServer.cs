// Stands in for the program's web API server: the HTTP side (127.0.0.1 only), mapping the program's
// calls onto the Store's rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DocDriveServer
{
    /// <summary>
    /// Serves the program's web API under /api/, the service log at /server-code/versions/current/log
    /// and analytics hits at /collect, on http://127.0.0.1:port/. Dispose to stop it.
    /// </summary>
    public class StubServer : IDisposable
    {
        public const string API_PATH = "/api/";
        /// <summary>The program's APIManager.LOG_PATH under the log server's root.</summary>
        public const string LOG_PATH = "/server-code/versions/current/log";
        public const string ANALYTICS_PATH = "/collect";
        public const string GUEST_ZIP = "guest/sample.zip";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;

        public Store Store { get; }
        /// <summary>Where each request is logged (the command sets the console); null logs nothing.</summary>
        public TextWriter Log { get; set; }
        public int Port { get; }
        /// <summary>The API base URL, ending in "/", as the program's ServerURL setting holds it.</summary>
        public string BaseUrl => "http://127.0.0.1:" + Port + API_PATH;

        private StubServer(int port, string dataDir)
        {
            Port = port;
            Store = new Store(dataDir);
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "StubServer" };
            _thread.Start();
        }

        /// <summary>Starts the server on 127.0.0.1:port with its state in dataDir (seeded when empty).</summary>
        public static StubServer Start(int port, string dataDir) => new StubServer(port, dataDir);

        /// <summary>A loopback port nothing listens on now.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            try
            {
                string path = request.Url.AbsolutePath;
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                Log?.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + request.HttpMethod + " " + request.Url.PathAndQuery);
                if (path == LOG_PATH && request.HttpMethod == "POST")
                {
                    Store.AddLog(ParseJson(body));
                    Json(response, 200, new JObject());
                }
                else if (path == LOG_PATH)
                    Json(response, 200, new JArray(Store.Logs));
                else if (path == ANALYTICS_PATH && request.HttpMethod == "POST")
                {
                    Store.AddHit(JObject.FromObject(ParseForm(body)));
                    Json(response, 200, new JObject());
                }
                else if (path == ANALYTICS_PATH)
                    Json(response, 200, new JArray(Store.Hits));
                else if (path.StartsWith(API_PATH))
                    Api(request, response, path.Substring(API_PATH.Length), body);
                else
                    throw ApiError.NotFound("path");
            }
            catch (ApiError e)
            {
                Json(response, e.Status, new JObject { ["code"] = e.Code, ["message"] = e.Message });
            }
            catch (Exception e)
            {
                Log?.WriteLine(e);
                Json(response, 500, new JObject { ["code"] = 500, ["message"] = e.Message });
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        private void Api(HttpListenerRequest request, HttpListenerResponse response, string call, string body)
        {
            string auth = request.Headers["us-auth"];
            Dictionary<string, string> form;
            switch (call)
            {
                case "login":
                case "ixvono/dalratia/login":
                case "ixvono/medical/login":
                    form = ParseForm(body);
                    bool tenant = call != "login";
                    string key = tenant ? DocCrypto.DecryptTenantKey(Get(form, "loginkey")) : Get(form, "loginkey");
                    string authKey = Store.Login(Get(form, "loginid"), key, Get(form, "org_code"), tenant,
                        request.Headers["us-uuid"], Get(form, "docdrive"), Get(form, "name"));
                    Json(response, 200, new JObject { ["authkey"] = authKey });
                    return;
                case "logout":
                    Store.Logout(auth);
                    Json(response, 200, new JObject());
                    return;
                case "guest":
                    Json(response, 200, new JObject { ["zipurl"] = "http://" + request.Url.Authority + API_PATH + GUEST_ZIP });
                    return;
                case GUEST_ZIP:
                    byte[] zip = GuestPackage();
                    response.ContentType = "application/zip";
                    response.ContentLength64 = zip.Length;
                    response.OutputStream.Write(zip, 0, zip.Length);
                    return;
                case "mergeaccount":
                    form = ParseForm(body);
                    Store.Merge(auth, request.Headers["us-apiversion"], request.Headers["us-clientversion"], Get(form, "loginid"), Get(form, "loginkey"));
                    Json(response, 200, new JObject { ["code"] = 200, ["message"] = "merged" });
                    return;
                case "param":
                    Json(response, 200, Store.Bookshelf(auth));
                    return;
                case "expireddoc":
                    form = ParseForm(body);
                    Json(response, 200, Store.CheckExpire(auth, Get(form, "doc_key")));
                    return;
                case "sync":
                    Json(response, 200, Store.Sync(auth, ParseJson(body)));
                    return;
                case "download":
                    Download(request, response, Store.Download(auth, request.QueryString["file"]));
                    return;
                case "notification":
                    Json(response, 200, Store.Notifications(auth));
                    return;
                case "usershelf/sync_shelf_info":
                    Json(response, 200, Store.SyncUserShelves(auth, ParseJson(body)));
                    return;
            }
            string[] parts = call.Split('/');
            if (parts.Length >= 3 && parts[0] == "shelves" && parts[2] == "layout" && int.TryParse(parts[1], out int shelfId))
            {
                if (parts.Length == 3)
                    Store.SetOrder(auth, shelfId, (ParseJson(body)["order"] as JArray ?? new JArray()).Select(t => t.Type == JTokenType.Null ? null : (string)t).ToList());
                else if (parts.Length == 4 && parts[3] == "reset")
                    Store.ResetOrder(auth, shelfId);
                else
                    throw ApiError.NotFound("path");
                Json(response, 200, new JObject());
            }
            else if (parts.Length == 2 && parts[0] == "usershelf")
                Json(response, 200, Store.UserShelfCall(auth, parts[1], ParseJson(body)));
            else
                throw ApiError.NotFound("path");
        }

        /// <summary>The stored file, whole (200) or from a "bytes=N-" / "bytes=N-M" range (206).</summary>
        private void Download(HttpListenerRequest request, HttpListenerResponse response, DocRec doc)
        {
            byte[] data = File.ReadAllBytes(Store.FilePath(doc));
            long start = 0, end = data.Length - 1;
            string range = request.Headers["Range"];
            if (range != null && range.StartsWith("bytes="))
            {
                string[] bounds = range.Substring(6).Split('-');
                if (!long.TryParse(bounds[0], out start) || start >= data.Length)
                {
                    response.AddHeader("Content-Range", "bytes */" + data.Length);
                    throw new ApiError(416, 416, "range not satisfiable");
                }
                if (bounds.Length > 1 && long.TryParse(bounds[1], out long last))
                    end = Math.Min(last, end);
                response.StatusCode = 206;
                response.AddHeader("Content-Range", "bytes " + start + "-" + end + "/" + data.Length);
            }
            response.ContentType = "application/octet-stream";
            response.AddHeader("Accept-Ranges", "bytes");
            response.ContentLength64 = end - start + 1;
            response.OutputStream.Write(data, (int)start, (int)(end - start + 1));
        }

        /// <summary>
        /// The guest package: param.json (the bookshelf of the guest shelf, "info" as an object) and that
        /// shelf's documents, plain, beside it; search indexes stay enciphered (the program always
        /// deciphers them).
        /// </summary>
        private byte[] GuestPackage()
        {
            var (shelf, docs) = Store.GuestShelf();
            var param = new JObject
            {
                ["param"] = Store.LayoutParam(),
                ["tenant_setting"] = new JObject { ["tenant_name"] = "" },
                ["shelves"] = new JArray(Store.ShelfJson(shelf, docs.Where(d => d.Ext == "pdf").Select(d => d.Key).ToList())),
                ["docs"] = new JArray(docs.Select(Store.DocJson)),
                ["notify"] = new JArray(),
                ["info"] = new JObject { ["Mode"] = "guest" },
                ["user_expired"] = false, ["usage_start_at"] = 0, ["usage_end_at"] = 0, ["migrate_status"] = 0,
                ["srvat"] = Store.Now().ToString(), ["guest"] = 1
            };
            using (var memory = new MemoryStream())
            {
                using (var archive = new ZipArchive(memory, ZipArchiveMode.Create))
                {
                    Add(archive, "param.json", Encoding.UTF8.GetBytes(param.ToString()));
                    foreach (DocRec doc in docs)
                    {
                        byte[] data = File.ReadAllBytes(Store.FilePath(doc));
                        Add(archive, doc.File, doc.Ext == "pdf" ? DocCrypto.DecryptDocument(data, doc.Key) : data);
                    }
                }
                return memory.ToArray();
            }
        }

        private static void Add(ZipArchive archive, string name, byte[] data)
        {
            using (Stream entry = archive.CreateEntry(name).Open())
                entry.Write(data, 0, data.Length);
        }

        private static void Json(HttpListenerResponse response, int status, JToken value)
        {
            byte[] data = Encoding.UTF8.GetBytes(value.ToString(Formatting.None));
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }

        private static JObject ParseJson(string body)
        {
            try
            {
                return string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            }
            catch (JsonException)
            {
                throw ApiError.BadRequest("body is not a JSON object");
            }
        }

        /// <summary>Form fields; the program's bodies start with "&amp;", so empty pairs are skipped.</summary>
        public static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>();
            foreach (string pair in (body ?? "").Split('&').Where(p => p.Length > 0))
            {
                int eq = pair.IndexOf('=');
                string name = HttpUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[name] = eq < 0 ? "" : HttpUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        private static string Get(Dictionary<string, string> form, string name) => form.TryGetValue(name, out string value) ? value : null;
    }
}
