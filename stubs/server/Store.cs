// Stands in for the program's web API server: its state and rules (users and sign-in keys, devices,
// sessions, shelves, documents, user shelves, document order, bookmarks, merge, notifications, logs),
// kept in memory and written to the data folder after every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DocDriveServer
{
    /// <summary>A refused call: the JSON error {code, message} with its HTTP status.</summary>
    public class ApiError : Exception
    {
        public int Status { get; }
        public int Code { get; }

        public ApiError(int status, int code, string message) : base(message)
        {
            Status = status;
            Code = code;
        }

        public static ApiError NotAuthed() => new ApiError(401, 900, "not authed");
        public static ApiError AuthFailed() => new ApiError(401, 900, "_Auth failed");
        public static ApiError DeviceLimit() => new ApiError(403, 901, "device limit reached");
        public static ApiError Expired() => new ApiError(403, 902, "user expired");
        public static ApiError NotFound(string what) => new ApiError(404, 404, what + " not found");
        public static ApiError BadRequest(string what) => new ApiError(400, 400, what);
    }

    public class User
    {
        public string LoginId;
        /// <summary>Sign-in key without dashes, upper case.</summary>
        public string LoginKey;
        /// <summary>Organisation code for the tenant sign-in; null when the user has none.</summary>
        public string OrgCode;
        /// <summary>End of the subscription, epoch seconds; 0 = no end.</summary>
        public long UsageEndAt;
        /// <summary>How many devices (us-uuid) may be signed in at once; 0 = no limit.</summary>
        public int DeviceLimit;
        /// <summary>Shared shelves this user sees.</summary>
        public List<int> Shelves = new List<int>();
        public List<string> Devices = new List<string>();
        /// <summary>Per device: the "docdrive" keychain value sent at sign-in, and the device name.</summary>
        public Dictionary<string, string> Keychains = new Dictionary<string, string>();
        /// <summary>Set once this account was merged into another one (it can no longer sign in).</summary>
        public string MergedInto;

        public bool IsExpired(long now) => UsageEndAt > 0 && now >= UsageEndAt;
    }

    public class Session
    {
        public string AuthKey;
        public string LoginId;
        public string Uuid;
        public long CreatedAt;
    }

    public class ShelfDoc
    {
        public string Key;
        public int SourceShelfId;
    }

    public class ShelfRec
    {
        public const int SHARED = 1;
        public const int USER = 4;

        public int Id;
        public string Title;
        public int Type = SHARED;
        /// <summary>Login id of a user shelf's owner.</summary>
        public string Owner;
        public string ClientShelfId;
        public int Order;
        /// <summary>Documents in their default order (on a user shelf, the order they were added in).</summary>
        public List<ShelfDoc> Docs = new List<ShelfDoc>();
    }

    public class DocRec
    {
        public string Key, Name, File, Ext, CreatedAt, PublishAt;
        /// <summary>Byte length of the file as served.</summary>
        public int Size;
        /// <summary>End of the document's period, epoch seconds; 0 = none.</summary>
        public long ExpireAt;
        /// <summary>Key of the search index (_index.sqlite) that goes with this document, if any.</summary>
        public string IndexKey;
        /// <summary>True when the stored file is enciphered with the document's key (PDFs and indexes).</summary>
        public bool Encrypted;
        /// <summary>The viewer's parameters: its PDF engine ("evviria" or another), no top cover (1), right to left (1).</summary>
        public string PdfEngine = "evviria";
        public int NoTopCover, R2L;

        public bool IsExpired(long now) => ExpireAt > 0 && now > ExpireAt;
    }

    public class Mark
    {
        public string Key;
        public string Value;
    }

    public class NotificationRec
    {
        public string Title, Body, CreatedAt;
        /// <summary>Login id it is for; null = everybody.</summary>
        public string LoginId;
    }

    public class State
    {
        public List<User> Users = new List<User>();
        public List<Session> Sessions = new List<Session>();
        public List<ShelfRec> Shelves = new List<ShelfRec>();
        public List<DocRec> Docs = new List<DocRec>();
        /// <summary>Per "loginid|shelfId": the user's own order of a shelf.</summary>
        public Dictionary<string, List<string>> Orders = new Dictionary<string, List<string>>();
        /// <summary>Per "loginid|shelfId": path → bookmark, marker, shape or fdf entry.</summary>
        public Dictionary<string, Dictionary<string, Mark>> Marks = new Dictionary<string, Dictionary<string, Mark>>();
        public List<NotificationRec> Notifications = new List<NotificationRec>();
        /// <summary>The shelf whose documents make the guest package.</summary>
        public int GuestShelf;
        public int NextShelfId = 100;
    }

    /// <summary>
    /// The server's rules over its state. Every public method takes the lock, so HTTP threads may call
    /// them at once; the ones that change something write state.json again.
    /// </summary>
    public class Store
    {
        public const string API_VERSION = "1.2.0";
        public const string CLIENT_VERSION = "1.3.0";

        private readonly object _lock = new object();
        private readonly string _dataDir;
        private readonly State _state;
        private readonly List<JObject> _logs = new List<JObject>();
        private readonly List<JObject> _hits = new List<JObject>();

        /// <summary>Clock in epoch seconds; tests may set it.</summary>
        public Func<long> Now = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        public Store(string dataDir)
        {
            _dataDir = dataDir;
            Directory.CreateDirectory(FilesDir);
            string statePath = Path.Combine(dataDir, "state.json");
            if (File.Exists(statePath))
            {
                _state = JsonConvert.DeserializeObject<State>(File.ReadAllText(statePath));
            }
            else
            {
                _state = Seed.Build(this);
                Save();
            }
            _logs.AddRange(ReadLines("logs.jsonl"));
            _hits.AddRange(ReadLines("hits.jsonl"));
        }

        public string FilesDir => Path.Combine(_dataDir, "files");

        public State State => _state;

        // ---------------------------------------------------------------- sign-in and sessions

        /// <summary>
        /// Signs a device in: the key (dashes dropped) and, when given, the login id (and for the tenant
        /// sign-in the organisation code) must name a live account that has not ended, and the device
        /// must be known or fit under the account's device limit. Returns the new auth key.
        /// </summary>
        public string Login(string loginId, string loginKey, string orgCode, bool tenant, string uuid, string keychain, string deviceName)
        {
            lock (_lock)
            {
                User user = FindUser(loginId, loginKey);
                if (user == null || (tenant && !string.Equals(user.OrgCode, (orgCode ?? "").Trim(), StringComparison.OrdinalIgnoreCase)))
                    throw ApiError.AuthFailed();
                if (user.IsExpired(Now()))
                    throw ApiError.Expired();
                uuid = uuid ?? "";
                if (!user.Devices.Contains(uuid))
                {
                    if (user.DeviceLimit > 0 && user.Devices.Count >= user.DeviceLimit)
                        throw ApiError.DeviceLimit();
                    user.Devices.Add(uuid);
                }
                user.Keychains[uuid] = (keychain ?? "") + "|" + (deviceName ?? "");
                _state.Sessions.RemoveAll(s => s.LoginId == user.LoginId && s.Uuid == uuid);
                var session = new Session { AuthKey = Guid.NewGuid().ToString("N"), LoginId = user.LoginId, Uuid = uuid, CreatedAt = Now() };
                _state.Sessions.Add(session);
                Save();
                return session.AuthKey;
            }
        }

        /// <summary>Ends the session of authKey and frees its device when no other session holds it.</summary>
        public void Logout(string authKey)
        {
            lock (_lock)
            {
                Session session = _state.Sessions.FirstOrDefault(s => s.AuthKey == authKey);
                if (session == null)
                    return;
                _state.Sessions.Remove(session);
                User user = _state.Users.FirstOrDefault(u => u.LoginId == session.LoginId);
                if (user != null && !_state.Sessions.Any(s => s.LoginId == user.LoginId && s.Uuid == session.Uuid))
                    user.Devices.Remove(session.Uuid);
                Save();
            }
        }

        /// <summary>The signed-in user of authKey, or null.</summary>
        public User SessionUser(string authKey)
        {
            lock (_lock)
            {
                if (string.IsNullOrEmpty(authKey))
                    return null;
                Session session = _state.Sessions.FirstOrDefault(s => s.AuthKey == authKey);
                return session == null ? null : _state.Users.FirstOrDefault(u => u.LoginId == session.LoginId && u.MergedInto == null);
            }
        }

        /// <summary>The signed-in user of authKey; 900 when there is none, 902 when the account has ended.</summary>
        public User Authorize(string authKey)
        {
            User user = SessionUser(authKey) ?? throw ApiError.NotAuthed();
            if (user.IsExpired(Now()))
                throw ApiError.Expired();
            return user;
        }

        private User FindUser(string loginId, string loginKey)
        {
            string key = NormalizeKey(loginKey);
            string id = (loginId ?? "").Trim();
            if (key.Length == 0)
                return null;
            return _state.Users.FirstOrDefault(u => u.MergedInto == null && u.LoginKey == key
                && (id.Length == 0 || string.Equals(u.LoginId, id, StringComparison.OrdinalIgnoreCase)));
        }

        public static string NormalizeKey(string key) => (key ?? "").Trim().Replace("-", "").ToUpperInvariant();

        // ---------------------------------------------------------------- merge

        /// <summary>
        /// Merges the account named by loginId/loginKey into the signed-in one: its shared shelves, user
        /// shelves, bookmarks and orders move over (entries the current account already has win), and the
        /// merged account can no longer sign in. Version headers below the server's give 802 (API) and
        /// 803 (client); a wrong account, 900.
        /// </summary>
        public void Merge(string authKey, string apiVersion, string clientVersion, string loginId, string loginKey)
        {
            if (apiVersion != null && CompareVersion(apiVersion, API_VERSION) < 0)
                throw new ApiError(400, 802, "API version " + apiVersion + " is no longer supported");
            if (clientVersion != null && CompareVersion(clientVersion, CLIENT_VERSION) < 0)
                throw new ApiError(400, 803, "client version " + clientVersion + " is no longer supported");
            lock (_lock)
            {
                User target = SessionUser(authKey) ?? throw ApiError.NotAuthed();
                User merged = FindUser(loginId, loginKey);
                if (merged == null)
                    throw ApiError.AuthFailed();
                if (merged == target)
                    throw new ApiError(400, 900, "an account cannot be merged into itself");
                foreach (int shelf in merged.Shelves.Where(s => !target.Shelves.Contains(s)))
                    target.Shelves.Add(shelf);
                foreach (ShelfRec shelf in _state.Shelves.Where(s => s.Type == ShelfRec.USER && s.Owner == merged.LoginId))
                    shelf.Owner = target.LoginId;
                foreach (var entry in _state.Marks.Where(e => e.Key.StartsWith(merged.LoginId + "|")).ToList())
                {
                    Dictionary<string, Mark> marks = MarksOf(target.LoginId, entry.Key.Substring(merged.LoginId.Length + 1));
                    foreach (var mark in entry.Value.Where(m => !marks.ContainsKey(m.Key)))
                        marks[mark.Key] = mark.Value;
                    _state.Marks.Remove(entry.Key);
                }
                foreach (var entry in _state.Orders.Where(e => e.Key.StartsWith(merged.LoginId + "|")).ToList())
                {
                    string key = target.LoginId + entry.Key.Substring(merged.LoginId.Length);
                    if (!_state.Orders.ContainsKey(key))
                        _state.Orders[key] = entry.Value;
                    _state.Orders.Remove(entry.Key);
                }
                merged.MergedInto = target.LoginId;
                merged.Devices.Clear();
                _state.Sessions.RemoveAll(s => s.LoginId == merged.LoginId);
                Save();
            }
        }

        /// <summary>Compares dotted versions by the number at the start of each part ("1.3.0w" = 1.3.0).</summary>
        public static int CompareVersion(string a, string b)
        {
            string[] pa = a.Split('.'), pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                int x = LeadingNumber(i < pa.Length ? pa[i] : "0"), y = LeadingNumber(i < pb.Length ? pb[i] : "0");
                if (x != y)
                    return x.CompareTo(y);
            }
            return 0;
        }

        private static int LeadingNumber(string s)
        {
            string digits = new string(s.TakeWhile(char.IsDigit).ToArray());
            return digits.Length == 0 ? 0 : int.Parse(digits);
        }

        // ---------------------------------------------------------------- bookshelf

        /// <summary>The shelves the user sees: its shared shelves, then its user shelves.</summary>
        private List<ShelfRec> VisibleShelves(User user)
        {
            return _state.Shelves.Where(s => s.Type == ShelfRec.SHARED && user.Shelves.Contains(s.Id))
                .OrderBy(s => s.Order).ThenBy(s => s.Id)
                .Concat(_state.Shelves.Where(s => s.Type == ShelfRec.USER && s.Owner == user.LoginId).OrderBy(s => s.Order).ThenBy(s => s.Id))
                .ToList();
        }

        private ShelfRec VisibleShelf(User user, int shelfId) => VisibleShelves(user).FirstOrDefault(s => s.Id == shelfId);

        /// <summary>Keys of a shelf in the order this user sees them: its own order first, then the rest.</summary>
        private List<string> OrderedKeys(User user, ShelfRec shelf)
        {
            List<string> keys = shelf.Docs.Select(d => d.Key).ToList();
            if (!_state.Orders.TryGetValue(user.LoginId + "|" + shelf.Id, out List<string> order))
                return keys;
            return order.Where(keys.Contains).Concat(keys.Where(k => !order.Contains(k))).ToList();
        }

        /// <summary>Documents (and their search indexes) on any shelf the user sees.</summary>
        private List<DocRec> VisibleDocs(User user)
        {
            var keys = new HashSet<string>(VisibleShelves(user).SelectMany(s => s.Docs.Select(d => d.Key)));
            var docs = _state.Docs.Where(d => keys.Contains(d.Key)).ToList();
            var indexes = new HashSet<string>(docs.Where(d => d.IndexKey != null).Select(d => d.IndexKey));
            return _state.Docs.Where(d => keys.Contains(d.Key) || indexes.Contains(d.Key)).ToList();
        }

        /// <summary>The bookshelf (param call): shelves, documents, layout and account period.</summary>
        public JObject Bookshelf(string authKey)
        {
            lock (_lock)
            {
                User user = SessionUser(authKey) ?? throw ApiError.NotAuthed();
                long now = Now();
                var result = new JObject
                {
                    ["param"] = LayoutParam(),
                    ["tenant_setting"] = new JObject
                    {
                        ["tenant_name"] = user.OrgCode ?? "", ["owner_tenant_code"] = user.OrgCode ?? "", ["itex_tenant"] = "",
                        ["defaultdoc"] = new JObject(), ["limit_mobile_device"] = 0, ["concurrent_mobile_device"] = 0,
                        ["limit_pc_device"] = user.DeviceLimit, ["concurrent_pc_device"] = user.Devices.Count
                    },
                    ["notify"] = new JArray(),
                    ["info"] = new JArray(),
                    ["user_expired"] = user.IsExpired(now),
                    ["usage_start_at"] = 0,
                    ["usage_end_at"] = (int)user.UsageEndAt,
                    ["migrate_status"] = 0,
                    ["srvat"] = now.ToString(),
                    ["guest"] = 0
                };
                if (user.IsExpired(now))
                {
                    result["shelves"] = new JArray();
                    result["docs"] = new JArray();
                    return result;
                }
                result["shelves"] = new JArray(VisibleShelves(user).Select(s => ShelfJson(s, OrderedKeys(user, s))));
                result["docs"] = new JArray(VisibleDocs(user).Select(DocJson));
                return result;
            }
        }

        public static JObject LayoutParam()
        {
            return new JObject
            {
                ["shelf"] = new JObject
                {
                    ["title"] = "DocDrive", ["barcolor"] = new JArray(0.0, 0.68, 0.86), ["barcolor_index"] = 0,
                    ["shelfmode"] = 0, ["enabled"] = new JArray(), ["disabled"] = new JArray()
                },
                ["defaultdoc"] = new JObject
                {
                    ["param"] = new JObject
                    {
                        ["cover"] = 0, ["r2l"] = 0, ["view_landscape"] = 0, ["view_portrait"] = 0, ["view_nocurl"] = 0,
                        ["notopcover"] = 0, ["_notopcover"] = 0, ["_r2l"] = 0, ["pdf_engine"] = "evviria"
                    },
                    ["disabled"] = new JArray()
                }
            };
        }

        public static JObject ShelfJson(ShelfRec shelf, List<string> keys)
        {
            bool user = shelf.Type == ShelfRec.USER;
            return new JObject
            {
                ["id"] = shelf.Id, ["shelf_id"] = shelf.Id, ["client_shelf_id"] = shelf.ClientShelfId,
                ["title"] = shelf.Title, ["editable"] = user, ["disabled"] = 0, ["shelf_order"] = shelf.Order,
                ["shelf_type"] = shelf.Type,
                ["docs"] = user
                    ? new JArray(keys.Select(k => new JObject { ["key"] = k, ["source_shelf_id"] = shelf.Docs.First(d => d.Key == k).SourceShelfId }))
                    : new JArray(keys)
            };
        }

        public static JObject DocJson(DocRec doc)
        {
            return new JObject
            {
                ["key"] = doc.Key, ["name"] = doc.Name, ["file"] = doc.File, ["ext"] = doc.Ext, ["size"] = doc.Size,
                ["md5"] = "", ["created_at"] = doc.CreatedAt, ["publish_at"] = doc.PublishAt,
                ["expire_at"] = doc.ExpireAt > 0 ? doc.ExpireAt.ToString() : "",
                ["source_shelf_id"] = null,
                ["param"] = new JObject { ["notopcover"] = doc.NoTopCover, ["r2l"] = doc.R2L, ["pdf_engine"] = doc.PdfEngine }
            };
        }

        /// <summary>
        /// Validity of a document (expireddoc; the program sends the shelf it shows, which need not hold
        /// it): on no shelf the user sees (or unknown) is {"expired":true} with no expire_at (deleted);
        /// past its end date {"expired":true,"expire_at":t}; otherwise {"expired":false} with its end
        /// date ("" when none).
        /// </summary>
        public JObject CheckExpire(string authKey, string docKey)
        {
            lock (_lock)
            {
                DocRec doc = VisibleDocs(Authorize(authKey)).FirstOrDefault(d => d.Key == docKey);
                if (doc == null)
                    return new JObject { ["expired"] = true };
                string expireAt = doc.ExpireAt > 0 ? doc.ExpireAt.ToString() : "";
                return new JObject { ["expired"] = doc.IsExpired(Now()), ["publish_at"] = doc.PublishAt, ["expire_at"] = expireAt, ["is_show_dialog"] = "" };
            }
        }

        /// <summary>
        /// The stored bytes of a file the user may download: 404 when unknown, 403 when on none of the
        /// user's shelves, 410 when the document's period is over.
        /// </summary>
        public DocRec Download(string authKey, string file)
        {
            lock (_lock)
            {
                User user = Authorize(authKey);
                DocRec doc = _state.Docs.FirstOrDefault(d => d.File == file) ?? throw ApiError.NotFound("file");
                if (!VisibleDocs(user).Contains(doc))
                    throw new ApiError(403, 403, "file not on your shelves");
                DocRec main = doc.Ext == "sqlite" ? _state.Docs.FirstOrDefault(d => d.IndexKey == doc.Key) ?? doc : doc;
                if (main.IsExpired(Now()))
                    throw new ApiError(410, 410, "document expired");
                return doc;
            }
        }

        public string FilePath(DocRec doc) => Path.Combine(FilesDir, doc.File);

        // ---------------------------------------------------------------- document order

        /// <summary>
        /// Sets the user's order of a shelf (layout): keys not on the shelf are dropped, shelf keys left
        /// out follow in their default order.
        /// </summary>
        public void SetOrder(string authKey, int shelfId, List<string> order)
        {
            lock (_lock)
            {
                User user = Authorize(authKey);
                ShelfRec shelf = VisibleShelf(user, shelfId) ?? throw ApiError.NotFound("shelf");
                _state.Orders[user.LoginId + "|" + shelf.Id] = (order ?? new List<string>()).Where(k => k != null && shelf.Docs.Any(d => d.Key == k)).Distinct().ToList();
                Save();
            }
        }

        /// <summary>Drops the user's own order of a shelf (layout/reset): its default order again.</summary>
        public void ResetOrder(string authKey, int shelfId)
        {
            lock (_lock)
            {
                User user = Authorize(authKey);
                ShelfRec shelf = VisibleShelf(user, shelfId) ?? throw ApiError.NotFound("shelf");
                _state.Orders.Remove(user.LoginId + "|" + shelf.Id);
                Save();
            }
        }

        // ---------------------------------------------------------------- bookmarks, markers, shapes

        /// <summary>
        /// Applies the posted entries of one shelf (an empty value deletes the path, any other value sets
        /// it) and returns every live entry of that shelf for the user.
        /// </summary>
        public JObject Sync(string authKey, JObject body)
        {
            lock (_lock)
            {
                User user = Authorize(authKey);
                string shelfId = (string)body["shelf_id"];
                ShelfRec shelf = int.TryParse(shelfId, out int id) ? VisibleShelf(user, id) : null;
                if (shelf == null)
                    throw ApiError.NotFound("shelf");
                Dictionary<string, Mark> marks = MarksOf(user.LoginId, shelf.Id.ToString());
                foreach (JObject item in (body["list"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    string path = (string)item["path"];
                    string[] parts = (path ?? "").Split('/');
                    if (parts.Length != 3 || parts[0].Length == 0)
                        continue;
                    JToken value = item["value"];
                    string text = value == null || value.Type == JTokenType.Null ? "" : value.Type == JTokenType.String ? (string)value : value.ToString(Formatting.None);
                    if (text.Length == 0)
                        marks.Remove(path);
                    else
                        marks[path] = new Mark { Key = (string)item["key"] ?? parts[0], Value = text };
                }
                Save();
                return new JObject
                {
                    ["list"] = new JArray(marks.Select(m => new JObject { ["key"] = m.Value.Key, ["shelf_id"] = shelf.Id.ToString(), ["path"] = m.Key, ["value"] = m.Value.Value }))
                };
            }
        }

        private Dictionary<string, Mark> MarksOf(string loginId, string shelfId)
        {
            string key = loginId + "|" + shelfId;
            if (!_state.Marks.TryGetValue(key, out Dictionary<string, Mark> marks))
                _state.Marks[key] = marks = new Dictionary<string, Mark>();
            return marks;
        }

        // ---------------------------------------------------------------- user shelves

        /// <summary>
        /// Replaces the user's shelves with the posted full set (sync_shelf_info): known shelf ids are
        /// renamed and refilled, entries without one are created (once per client_shelf_id), the rest are
        /// deleted; order is the list order. Documents must be on a shelf the user sees. Returns the shelves
        /// with their server ids, as the JSON text the program expects in "shelves".
        /// </summary>
        public JObject SyncUserShelves(string authKey, JObject body)
        {
            lock (_lock)
            {
                User user = Authorize(authKey);
                var mine = _state.Shelves.Where(s => s.Type == ShelfRec.USER && s.Owner == user.LoginId).ToList();
                var kept = new List<ShelfRec>();
                var visible = new HashSet<string>(VisibleShelves(user).Where(s => s.Type == ShelfRec.SHARED).SelectMany(s => s.Docs.Select(d => d.Key)));
                int order = 0;
                foreach (JObject entry in (body["shelves"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    string clientId = (string)entry["client_shelf_id"] ?? "";
                    ShelfRec shelf = int.TryParse((string)entry["shelf_id"], out int id) ? mine.FirstOrDefault(s => s.Id == id) : null;
                    if (shelf == null && clientId.Length > 0)
                        shelf = mine.FirstOrDefault(s => s.ClientShelfId == clientId);
                    if (shelf == null)
                    {
                        shelf = new ShelfRec { Id = _state.NextShelfId++, Type = ShelfRec.USER, Owner = user.LoginId, ClientShelfId = clientId.Length > 0 ? clientId : null };
                        _state.Shelves.Add(shelf);
                    }
                    if (kept.Contains(shelf))
                        continue;
                    shelf.Title = (string)entry["shelf_title"] ?? "";
                    shelf.Order = order++;
                    // Documents already on the shelf keep the order they were added in; new ones follow.
                    List<string> added = shelf.Docs.Select(d => d.Key).ToList();
                    shelf.Docs = ReadShelfDocs(entry["docs"], visible).OrderBy(d => added.Contains(d.Key) ? added.IndexOf(d.Key) : added.Count).ToList();
                    kept.Add(shelf);
                }
                foreach (ShelfRec gone in mine.Where(s => !kept.Contains(s)))
                    RemoveShelf(gone);
                Save();
                var list = new JArray(kept.Select(s => ShelfJson(s, OrderedKeys(user, s))));
                return new JObject { ["shelves"] = list.ToString(Formatting.None) };
            }
        }

        private static List<ShelfDoc> ReadShelfDocs(JToken docs, HashSet<string> visible)
        {
            var result = new List<ShelfDoc>();
            foreach (JObject doc in (docs as JArray ?? new JArray()).OfType<JObject>())
            {
                string key = (string)doc["doc_key"];
                int.TryParse((string)doc["source_shelf_id"], out int source);
                if (key != null && visible.Contains(key) && !result.Any(d => d.Key == key))
                    result.Add(new ShelfDoc { Key = key, SourceShelfId = source });
            }
            return result;
        }

        private void RemoveShelf(ShelfRec shelf)
        {
            _state.Shelves.Remove(shelf);
            _state.Marks.Remove(shelf.Owner + "|" + shelf.Id);
        }

        private ShelfRec OwnShelf(User user, JToken shelfId)
        {
            int.TryParse((string)shelfId, out int id);
            return _state.Shelves.FirstOrDefault(s => s.Type == ShelfRec.USER && s.Owner == user.LoginId && s.Id == id)
                ?? throw ApiError.NotFound("shelf");
        }

        /// <summary>
        /// The single-step user-shelf calls: createshelf, adddocument / removedocument
        /// {shelf_id, docs:[{doc_key, source_shelf_id}]}, updateshelf {shelf_id, shelf_title},
        /// removeshelf {shelf_id}, setshelforder {shelves:[ids]}. Returns the changed shelf, if one.
        /// </summary>
        public JObject UserShelfCall(string authKey, string call, JObject body)
        {
            lock (_lock)
            {
                User user = Authorize(authKey);
                var visible = new HashSet<string>(VisibleShelves(user).Where(s => s.Type == ShelfRec.SHARED).SelectMany(s => s.Docs.Select(d => d.Key)));
                ShelfRec shelf = null;
                switch (call)
                {
                    case "createshelf":
                        int order = _state.Shelves.Count(s => s.Type == ShelfRec.USER && s.Owner == user.LoginId);
                        shelf = new ShelfRec { Id = _state.NextShelfId++, Type = ShelfRec.USER, Owner = user.LoginId, Title = (string)body["shelf_title"] ?? "", Order = order };
                        _state.Shelves.Add(shelf);
                        break;
                    case "adddocument":
                        shelf = OwnShelf(user, body["shelf_id"]);
                        foreach (ShelfDoc doc in ReadShelfDocs(body["docs"], visible).Where(d => !shelf.Docs.Any(e => e.Key == d.Key)))
                            shelf.Docs.Add(doc);
                        break;
                    case "removedocument":
                        shelf = OwnShelf(user, body["shelf_id"]);
                        var keys = (body["docs"] as JArray ?? new JArray()).OfType<JObject>().Select(d => (string)d["doc_key"]).ToList();
                        shelf.Docs.RemoveAll(d => keys.Contains(d.Key));
                        break;
                    case "updateshelf":
                        shelf = OwnShelf(user, body["shelf_id"]);
                        shelf.Title = (string)body["shelf_title"] ?? shelf.Title;
                        break;
                    case "removeshelf":
                        RemoveShelf(OwnShelf(user, body["shelf_id"]));
                        break;
                    case "setshelforder":
                        int i = 0;
                        foreach (JToken id in body["shelves"] as JArray ?? new JArray())
                            OwnShelf(user, id).Order = i++;
                        break;
                    default:
                        throw ApiError.NotFound("call");
                }
                Save();
                return shelf == null ? new JObject() : ShelfJson(shelf, shelf.Docs.Select(d => d.Key).ToList());
            }
        }

        // ---------------------------------------------------------------- guest, notifications, logs

        /// <summary>The guest shelf and its documents, for the guest package.</summary>
        public (ShelfRec shelf, List<DocRec> docs) GuestShelf()
        {
            lock (_lock)
            {
                ShelfRec shelf = _state.Shelves.First(s => s.Id == _state.GuestShelf);
                var keys = shelf.Docs.Select(d => d.Key).ToList();
                var docs = _state.Docs.Where(d => keys.Contains(d.Key) && d.Ext == "pdf").ToList();
                var indexes = docs.Select(d => d.IndexKey).ToList();
                return (shelf, docs.Concat(_state.Docs.Where(d => indexes.Contains(d.Key))).ToList());
            }
        }

        /// <summary>Messages for everybody, plus those for the signed-in user when there is one.</summary>
        public JObject Notifications(string authKey)
        {
            User user = SessionUser(authKey);
            lock (_lock)
            {
                var messages = _state.Notifications.Where(n => n.LoginId == null || (user != null && n.LoginId == user.LoginId));
                return new JObject { ["messages"] = new JArray(messages.Select(n => new JObject { ["title"] = n.Title, ["body"] = n.Body, ["created_at"] = n.CreatedAt })) };
            }
        }

        /// <summary>Service log records received (JSON of the program's SendLogData), oldest first.</summary>
        public List<JObject> Logs { get { lock (_lock) return _logs.ToList(); } }

        /// <summary>Analytics hits received (their form fields), oldest first.</summary>
        public List<JObject> Hits { get { lock (_lock) return _hits.ToList(); } }

        public void AddLog(JObject record) => Record(_logs, "logs.jsonl", record);

        public void AddHit(JObject record) => Record(_hits, "hits.jsonl", record);

        private void Record(List<JObject> list, string file, JObject record)
        {
            lock (_lock)
            {
                record["received_at"] = Now();
                list.Add(record);
                File.AppendAllText(Path.Combine(_dataDir, file), record.ToString(Formatting.None) + "\n");
            }
        }

        private IEnumerable<JObject> ReadLines(string file)
        {
            string path = Path.Combine(_dataDir, file);
            return File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Trim().Length > 0).Select(JObject.Parse) : Enumerable.Empty<JObject>();
        }

        private void Save()
        {
            string path = Path.Combine(_dataDir, "state.json");
            File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(_state, Formatting.Indented));
            if (File.Exists(path))
                File.Delete(path);
            File.Move(path + ".tmp", path);
        }
    }
}
