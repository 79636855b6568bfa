using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.WebAPI;
using Parser;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Work done offline and sent when the network is back: a shelf's document order saved while
    /// offline (CacheType.Sort, the ShelfInfo {id, docs} as JSON) is posted to the server by DoCache,
    /// which the expiration timer runs whenever the network is there.
    /// </summary>
    public static class CacheOffline
    {
        private const int STATUS_PENDING = 0;

        /// <summary>
        /// Keeps content as the pending cache entry of its kind; for the sort order a newer order of
        /// the same shelf replaces the older one.
        /// </summary>
        public static void SaveCacheData(CacheType type, string content)
        {
            int shelfId = type == CacheType.Sort ? GetShelfId(content) : 0;
            MasterServices.DataContextService.SafeCall(() =>
            {
                var context = DBHelper.GetCurrentContext();
                var older = context.DbCacheOfflines.ToList()
                    .Where(c => c.CacheType == (int)type && c.CacheStatus == STATUS_PENDING && type == CacheType.Sort && GetShelfId(c.CacheData) == shelfId)
                    .ToList();
                context.DbCacheOfflines.RemoveRange(older);
                context.DbCacheOfflines.Add(new DbCacheOffline
                {
                    CacheType = (int)type,
                    CacheData = content,
                    CacheStatus = STATUS_PENDING
                });
                context.SaveChanges();
            });
        }

        /// <summary>
        /// Sends every pending entry; an entry the server accepted is removed, the others stay for
        /// the next try.
        /// </summary>
        public static void DoCache(CustomMetroForm context)
        {
            List<DbCacheOffline> pending = MasterServices.DataContextService.SafeCall(() =>
                DBHelper.GetCurrentContext().DbCacheOfflines.ToList().Where(c => c.CacheStatus == STATUS_PENDING).ToList());
            if (pending == null)
            {
                return;
            }
            foreach (DbCacheOffline entry in pending)
            {
                if (entry.CacheType != (int)CacheType.Sort)
                {
                    continue;
                }
                ShelfInfo shelf = JParser.toObject<ShelfInfo>(entry.CacheData, true);
                if (shelf == null)
                {
                    continue;
                }
                List<string> keys = (shelf.docs ?? new List<object>()).Select(d => GetDocumentKey(d)).ToList();
                var response = Task.Run(() => BookshelfService.DocumentOrderForShelf(context, shelf.id.ToString(), keys, null, null)).Result;
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    MasterServices.DataContextService.SafeCall(() =>
                    {
                        DBHelper.GetCurrentContext().DbCacheOfflines.Remove(entry);
                        DBHelper.GetCurrentContext().SaveChanges();
                    });
                }
            }
        }

        /// <summary>
        /// An entry of a shelf's docs is a key (shared shelves) or a {key, source_shelf_id} object
        /// (user shelves).
        /// </summary>
        private static string GetDocumentKey(object entry)
        {
            string text = entry?.ToString();
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            if (text.TrimStart().StartsWith("{"))
            {
                return JParser.toObject<DocumentInfo>(text, false)?.key;
            }
            return text;
        }

        private static int GetShelfId(string content)
        {
            ShelfInfo shelf = JParser.toObject<ShelfInfo>(content, false);
            return shelf == null ? 0 : shelf.id;
        }
    }
}
