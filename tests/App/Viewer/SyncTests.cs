using System.Linq;
using System.Net;
using DocDrive.Tests.App.Web;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.WebAPI;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>The marks of a shelf synchronised with the server stand-in (job 11), as the viewer does on closing.</summary>
    [Collection("Viewer")]
    public class SyncTests
    {
        private readonly ViewerSession _session;

        public SyncTests(ViewerSession session)
        {
            _session = session;
        }

        private static JObject ShelfMarks(StandIn standIn, string authKey, string shelfId, params JObject[] list)
        {
            return standIn.Server.Store.Sync(authKey, new JObject { ["shelf_id"] = shelfId, ["list"] = new JArray(list) });
        }

        [Fact]
        public void Sync_KeepsThePageMarksOfTheServer_AndSendsTheDeletedOnes()
        {
            using (var standIn = new StandIn())
            {
                try
                {
                    MasterServices.SessionManager.CurrentSession.IsQuest = false;
                    // the user's marks start empty (the viewer tests leave marks of documents on no shelf of this user's)
                    MasterServices.DataContextService.SafeCall(() =>
                    {
                        DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(DBHelper.GetCurrentContext().DbAllMarkers.ToList());
                        DBHelper.GetCurrentContext().SaveChanges();
                    });
                    string authKey = WebSession.SignIn("demo", "DEMO-1234-ABCD");
                    BookShelfResponse bookShelf = BookshelfService.LoadBookAndBookShelf(null, r => { }, (u, e) => { }, true).Result;
                    DownloadAll.Instance.bookShelf = bookShelf;
                    string shelfId = bookShelf.shelves[0].id.ToString();
                    DocumentResponse notes = bookShelf.docs.First(d => d.name == "Notes.pdf");
                    var client = new WebClient();
                    client.Headers["us-auth"] = authKey;
                    client.DownloadFile(APIManager.GetServerURL() + BookshelfService.DOWNLOAD_BOOK_PATH + "?file=" + notes.file, CommonConst.BOOK_DIR + notes.file);

                    // a page mark set on another device
                    string path = notes.key + "/pagemark/1";
                    ShelfMarks(standIn, authKey, shelfId, new JObject { ["key"] = notes.key, ["path"] = path, ["value"] = "{\"text\":\"\",\"pagelabel\":\"2\"}" });

                    new SyncService(bookShelf, shelfId, false).Sync();

                    DbAllMarker mark = MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers.ToList()
                        .FirstOrDefault(m => m.File_key == notes.key && m.Mark_type == BookMarkType.pagemark.ToString() && m.Page_number == 1 && m.Deleted == 0));
                    Assert.NotNull(mark);
                    Assert.Equal(shelfId, mark.Shelf_id);

                    // deleted here, it is deleted on the server too
                    MasterServices.DataContextService.SafeCall(() =>
                    {
                        mark.Deleted = 1;
                        mark.Synced = 0;
                        DBHelper.GetCurrentContext().SaveChanges();
                    });
                    new SyncService(bookShelf, shelfId, false).Sync();

                    Assert.DoesNotContain(ShelfMarks(standIn, authKey, shelfId)["list"], m => (string)m["path"] == path);
                }
                finally
                {
                    MasterServices.SessionManager.CurrentSession.IsQuest = true;
                    DownloadAll.Instance.bookShelf = _session.BookShelf;
                }
            }
        }
    }
}
