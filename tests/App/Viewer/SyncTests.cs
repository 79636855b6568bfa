using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DocDrive.Tests.App.Bookshelf;
using DocDrive.Tests.App.Web;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.CustomControl.Shape;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.WebAPI;
using Newtonsoft.Json.Linq;
using Xunit;
using static DocDrive.Tests.App.Bookshelf.BookshelfWindow;
using static DocDrive.Tests.App.Viewer.ViewerSession;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>The marks of a shelf synchronised with the server stand-in when the viewer closes.</summary>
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

        /// <summary>
        /// Signed in as demo with the user's marks empty (the viewer tests leave marks of documents on no shelf of
        /// this user's); the named document of the first shelf downloaded, as opened from that shelf's tab.
        /// </summary>
        internal static DocumentResponse SignIn(string name, out BookShelfResponse bookShelf, out string authKey)
        {
            MasterServices.SessionManager.CurrentSession.IsQuest = false;
            ClearMarks();
            authKey = WebSession.SignIn("demo", "DEMO-1234-ABCD");
            bookShelf = BookshelfService.LoadBookAndBookShelf(null, r => { }, (u, e) => { }, true).Result;
            DownloadAll.Instance.bookShelf = bookShelf;
            WebSession.WaitForSyncs();     // the sync the load started
            DocumentResponse document = bookShelf.docs.First(d => d.name == name);
            document.ShelfId = bookShelf.shelves[0].id.ToString();
            var client = new WebClient();
            client.Headers["us-auth"] = authKey;
            client.DownloadFile(APIManager.GetServerURL() + BookshelfService.DOWNLOAD_BOOK_PATH + "?file=" + document.file, CommonConst.BOOK_DIR + document.file);
            return document;
        }

        /// <summary>The marks kept on this device dropped, as in a fresh data folder.</summary>
        internal static void ClearMarks() => MasterServices.DataContextService.SafeCall(() =>
        {
            DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(DBHelper.GetCurrentContext().DbAllMarkers.ToList());
            DBHelper.GetCurrentContext().SaveChanges();
        });

        /// <summary>The document open in the viewer from its shelf, as the program opens it.</summary>
        internal static frmViewer OpenViewer(BookShelfResponse bookShelf, DocumentResponse document)
        {
            var viewer = (frmViewer)FormFactory.GetBookViewerForm();
            viewer.BookShelfRes = bookShelf;
            viewer.Show();
            viewer.AddTabToTablist(document);
            Pump();
            return viewer;
        }

        [Fact]
        public void ClosingTheViewer_SendsItsMarks_AndKeepsTheServersPageMarksAndShapes_InAFreshDataFolder()
        {
            using (var standIn = new StandIn())
            {
                try
                {
                    DocumentResponse guide = SignIn("Guide.pdf", out BookShelfResponse bookShelf, out string authKey);
                    string shelfId = guide.ShelfId;

                    // a page mark with its memo and a rectangle, set on another device as the program sends them
                    string memo = Convert.ToBase64String(Encoding.UTF8.GetBytes("buy grapes"));
                    ShelfMarks(standIn, authKey, shelfId,
                        new JObject { ["key"] = guide.key, ["path"] = guide.key + "/pagemark/1", ["value"] = "{\"text\":\"" + memo + "\",\"pagelabel\":\"2\",\"text_base64\":1}" },
                        new JObject { ["key"] = guide.key, ["path"] = guide.key + "/shape/r1", ["value"] = "{\"key\":\"r1\",\"page\":0,\"pageLabel\":null,\"rect\":\"80,0,200,100\",\"pattern\":0,\"color\":1}" });

                    // a page mark with a memo added here; the viewer closed syncs the shelf
                    frmViewer viewer = OpenViewer(bookShelf, guide);
                    PageViewerControl pages = viewer.PageViewerControl;
                    pages.JumpToPage(0);                            // Guide opens at its last page: back to the cover, alone on the right
                    Call(pages, "_pbRight_MouseMove", Field<PictureBox>(pages, "_pbRight"), new MouseEventArgs(MouseButtons.None, 0, 20, 20, 0));
                    Call(pages, "mnuBookmark_Click", null, EventArgs.Empty);
                    Answer<frmMemo>(form =>
                    {
                        Field<TextBox>(form, "txtMemo").Text = "read again";
                        Call(form, "btnSave_Click", null, EventArgs.Empty);
                    }, () => Call(pages, "mnuEditBookmark_Click", null, EventArgs.Empty));
                    viewer.Close();

                    var marks = MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers.ToList()
                        .Where(m => m.File_key == guide.key && m.Shelf_id == shelfId && m.Deleted == 0).ToList());
                    DbAllMarker other = marks.Single(m => m.Mark_type == BookMarkType.pagemark.ToString() && m.Page_number == 1);
                    Assert.Equal(memo, other.Text);
                    Assert.Equal("1", marks.Single(m => m.Mark_type == BookMarkType.shape.ToString() && m.Key_path == "r1").Page_lable);
                    Assert.Contains(ShelfMarks(standIn, authKey, shelfId)["list"], m => (string)m["path"] == guide.key + "/pagemark/0");
                    // the annotations (FDF) sent on closing came back and were expanded: their working files are gone
                    Assert.Empty(Directory.GetFiles(CommonConst.BOOK_DIR, "*" + Path.ChangeExtension(guide.file, ".fdf")));

                    // the rectangle drawn on its page and deleted through its menu: deleted on the server too
                    viewer = OpenViewer(bookShelf, guide);
                    ShapeRectangle rectangle = Shapes<ShapeRectangle>(viewer).Single();
                    typeof(ShapeBase).GetMethod("MenuDelete_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rectangle, new object[] { null, EventArgs.Empty });
                    viewer.Close();
                    Assert.DoesNotContain(ShelfMarks(standIn, authKey, shelfId)["list"], m => (string)m["path"] == guide.key + "/shape/r1");

                    // the other device's page mark deleted from the page's menu, nothing else changed: deleted on the server at the close
                    viewer = OpenViewer(bookShelf, guide);
                    pages = viewer.PageViewerControl;
                    pages.JumpToPage(1);
                    Call(pages, "_pbLeft_MouseMove", Field<PictureBox>(pages, "_pbLeft"), new MouseEventArgs(MouseButtons.None, 0, 20, 20, 0));
                    Call(pages, "mnuBookmark_Click", null, EventArgs.Empty);
                    viewer.Close();
                    Assert.DoesNotContain(ShelfMarks(standIn, authKey, shelfId)["list"], m => (string)m["path"] == guide.key + "/pagemark/1");
                }
                finally
                {
                    MasterServices.SessionManager.CurrentSession.IsQuest = true;
                    DownloadAll.Instance.bookShelf = _session.BookShelf;
                }
            }
        }
    
        private static List<DbAllMarker> Marks(string fileKey) => MasterServices.DataContextService.SafeCall(() =>
            DBHelper.GetCurrentContext().DbAllMarkers.ToList().Where(m => m.File_key == fileKey && m.Deleted == 0).ToList());

        private static string Base64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>The document's cover clicked on the bookshelf (downloaded first when it is not yet); the viewer showing it.</summary>
        private static frmViewer OpenFromCover(BookshelfWindow window, string key)
        {
            window.Items.Single(i => i.getDocumentResponseID == key).Start_Viewer(null);
            var viewer = (frmViewer)FormFactory.GetBookViewerForm();
            Assert.True(PumpUntil(() => viewer.PageViewerControl?.ShowDocument?.key == key, 20000));
            return viewer;
        }

        /// <summary>
        /// A second device signed in as demo, changing nothing first: the marks another device left on the
        /// server come with a download and with the bookshelf's next load; a memo edited on a synced page mark is
        /// sent on closing, and Guide's annotations (FDF) go back with the other device's highlight in them.
        /// </summary>
        [Fact]
        public void ASecondDevice_GetsTheOtherDevicesMarks_AtADownloadAndAtTheBookshelfsLoad_AndSendsItsMemo()
        {
            using (var standIn = new StandIn())
            {
                string other = standIn.Server.Store.Login("demo", "DEMO-1234-ABCD", null, false, "other-device", "", "Other");
                string fdfPath = Guide + "/fdf/Guide.fdf";
                JObject Mark(string path, string value) => new JObject { ["key"] = path.Split('/')[0], ["path"] = path, ["value"] = value };
                string Rect(string key) => "{\"key\":\"" + key + "\",\"page\":0,\"pageLabel\":null,\"rect\":\"80,0,200,100\",\"pattern\":0,\"color\":1}";
                string fdf = "%FDF-1.2\n1 0 obj\n<</FDF<</Annots[<</Type/Annot/Subtype/Highlight/Page 0/Rect[72 690 200 720]" +
                    "/QuadPoints[72 720 200 720 72 690 200 690]/C[1 0 0]/Contents(Guide:Red:0,7:1)>>]>>>>\nendobj\ntrailer\n<</Root 1 0 R>>\n%%EOF\n";
                ShelfMarks(standIn, other, ShelfA,
                    Mark(Guide + "/pagemark/1", "{\"text\":\"" + Base64("buy grapes") + "\",\"pagelabel\":\"2\",\"text_base64\":1}"),
                    Mark(fdfPath, Base64(fdf)),
                    Mark(Notes + "/shape/notes-r", Rect("notes-r")));
                using (var window = new BookshelfWindow())
                {
                    window.Select(ShelfA);

                    // Guide, then Notes, downloaded from their covers: each opens with its marks; Notes' leave Guide's
                    frmViewer viewer = OpenFromCover(window, Guide);
                    Assert.Equal(Base64("buy grapes"), Marks(Guide).Single(m => m.Mark_type == "pagemark").Text);
                    viewer.Close();
                    viewer = OpenFromCover(window, Notes);
                    Assert.Single(Shapes<ShapeRectangle>(viewer));
                    viewer.Close();
                    Assert.Single(Marks(Guide), m => m.Mark_type == "pagemark");

                    // a rectangle the other device puts on Guide's cover comes with the bookshelf's next load
                    ShelfMarks(standIn, other, ShelfA, Mark(Guide + "/shape/guide-r", Rect("guide-r")));
                    window.Click("btnRefresh");
                    Assert.True(PumpUntil(() => Marks(Guide).Any(m => m.Key_path == "guide-r")));
                    viewer = OpenFromCover(window, Guide);
                    PageViewerControl pages = viewer.PageViewerControl;
                    pages.JumpToPage(0);
                    Assert.Single(Shapes<ShapeRectangle>(viewer));

                    // the page mark's memo edited here
                    pages.JumpToPage(1);
                    Call(pages, "_pbLeft_MouseMove", Field<PictureBox>(pages, "_pbLeft"), new MouseEventArgs(MouseButtons.None, 0, 20, 20, 0));
                    Answer<frmMemo>(form =>
                    {
                        Field<TextBox>(form, "txtMemo").Text = "read again";
                        Call(form, "btnSave_Click", null, EventArgs.Empty);
                    }, () => Call(pages, "mnuEditBookmark_Click", null, EventArgs.Empty));
                    // a line from the shape palette on that page, stored at a click on the page
                    ChooseShape(viewer, "btnLine");
                    var click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                    Call(pages, "_pbLeft_MouseDown", Field<PictureBox>(pages, "_pbLeft"), click);
                    Call(pages, "_pbLeft_MouseUp", Field<PictureBox>(pages, "_pbLeft"), click);
                    viewer.Close();

                    // sent on closing, the line with its page label; Guide's annotations on the server keep the other device's highlight (not an empty file from here)
                    var list = ShelfMarks(standIn, other, ShelfA)["list"];
                    Assert.Contains(Base64("read again"), (string)list.Single(m => (string)m["path"] == Guide + "/pagemark/1")["value"]);
                    Assert.Equal("2", (string)JObject.Parse((string)list.Single(m => ((string)m["path"]).StartsWith(Guide + "/shape/") && (string)m["path"] != Guide + "/shape/guide-r")["value"])["pageLabel"]);
                    Assert.Contains("/Highlight", Encoding.UTF8.GetString(Convert.FromBase64String((string)list.Single(m => (string)m["path"] == fdfPath)["value"])));
                }
            }
        }
    }
}
