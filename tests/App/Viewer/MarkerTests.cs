using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.UI.Main.Viewer;
using DocDriveServer;
using Evviria.PDF.Annotations;
using Xunit;
using static DocDrive.Tests.App.Viewer.ViewerSession;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>The viewer's dictionary lookup of a selected word, page marks' memos and markers.</summary>
    [Collection("Viewer")]
    public class MarkerTests
    {
        private readonly ViewerSession _session;

        public MarkerTests(ViewerSession session)
        {
            _session = session;
        }

        /// <summary>
        /// Selects text on the page shown with the mouse, from PDF x = fromX to x = toX on the first line
        /// (Helvetica 24 at x 72, baseline 700: "Alpha two" has "two" from x 140 to 177).
        /// </summary>
        private static void Select(PageViewerControl pages, float fromX, float toX) => DragOnPage(pages, fromX, 706, toX, 710);

        /// <summary>Runs open, which shows the memo modal; the memo gets text and Save. Gives the memo's text as shown.</summary>
        private static string Memo(string text, Action open)
        {
            string shown = null;
            Answer<frmMemo>(memo =>
            {
                shown = memo.getTextMemo;
                Field<TextBox>(memo, "txtMemo").Text = text;
                Call(memo, "btnSave_Click", null, EventArgs.Empty);
            }, open);
            return shown;
        }

        private static DbAllMarker Stored(string fileKey, string markType) => MasterServices.DataContextService.SafeCall(() =>
            DBHelper.GetCurrentContext().DbAllMarkers.ToList().FirstOrDefault(m => m.File_key == fileKey && m.Mark_type == markType));

        private static string Text(DbAllMarker mark, string text) => mark.text_base64 == 1 ? Encoding.UTF8.GetString(Convert.FromBase64String(text)) : text;

        [Fact]
        public void PageMark_EditBookmark_StoresItsMemo()
        {
            var document = Document("viewer-memo", new[] { "Memo one", "Memo two" }, false);
            _session.BookShelf.docs.Add(document);
            frmViewer viewer = _session.Open(document);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                pages.JumpToPage(1);
                Call(pages, "_pbLeft_MouseMove", Field<PictureBox>(pages, "_pbLeft"), new MouseEventArgs(MouseButtons.None, 0, 20, 20, 0));
                Call(pages, "mnuBookmark_Click", null, EventArgs.Empty);

                Memo("read again", () => Call(pages, "mnuEditBookmark_Click", null, EventArgs.Empty));
                DbAllMarker mark = Stored(document.key, BookMarkType.pagemark.ToString());
                Assert.Equal(1, mark.Page_number);
                Assert.Equal("read again", Text(mark, mark.Text));

                // the memo opens with the stored text
                Assert.Equal("read again", Memo("read again", () => Call(pages, "mnuEditBookmark_Click", null, EventArgs.Empty)));
            }
            finally
            {
                viewer.Close();
                _session.BookShelf.docs.Remove(document);
            }
        }

        [Fact]
        public void Marker_OnSelectedText_IsStoredWithItsColourAndMemo()
        {
            var document = Document("viewer-marker", new[] { "Alpha one", "Alpha two" }, false);
            _session.BookShelf.docs.Add(document);
            frmViewer viewer = _session.Open(document);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                pages.JumpToPage(1);
                Select(pages, 139, 170);
                Assert.Equal("two", pages.m_textSelection.GetChars().Trim());

                // the context menu offers the four colours for a selection; Red is chosen
                var menu = Field<ContextMenuStrip>(pages, "mnuMenuRightClick");
                Call(pages, "mnuMenuRightClick_Opening", menu, new CancelEventArgs());
                ToolStripMenuItem red = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Name == "Red");
                Assert.Equal(4, menu.Items.OfType<ToolStripMenuItem>().Count(i => "marker".Equals(i.Tag)));
                Assert.Equal("two", Memo("see page one", () => red.PerformClick()).Trim());

                DbAllMarker marker = Stored(document.key, BookMarkType.marker.ToString());
                Assert.NotNull(marker);
                Assert.Equal((int)ColorType.Red, marker.Color_type);
                Assert.Equal(1, marker.Page_number);
                Assert.Equal("6,3", marker.range);
                Assert.Equal("see page one", Text(marker, marker.atstring));

                // and in the PDF, as a highlight on the page (the documents here have no pdf_engine setting);
                // its name and memo stay unset: the engine's annotation feature check refuses them
                Assert.Equal(1, pages.pageManager.GetPage(1).CountAnnots(new List<AnnotType> { AnnotType.Highlight }));
            }
            finally
            {
                viewer.Close();
                _session.BookShelf.docs.Remove(document);
            }
        }

        [Fact]
        public void Marker_InADocumentOfAnotherEngine_IsDrawnInItsColour_AndKeptThroughTheSync()
        {
            using (var standIn = new DocDrive.Tests.App.Web.StandIn())
            {
                try
                {
                    // Notes.pdf: the server names another PDF engine for it; a page mark of it set on another device
                    DocumentResponse notes = SyncTests.SignIn("Notes.pdf", out BookShelfResponse bookShelf, out string authKey);
                    standIn.Server.Store.Sync(authKey, new Newtonsoft.Json.Linq.JObject { ["shelf_id"] = notes.ShelfId, ["list"] = Newtonsoft.Json.Linq.JArray.Parse("[{\"key\":\"" + notes.key + "\",\"path\":\"" + notes.key + "/pagemark/1\",\"value\":\"{}\"}]") });
                    frmViewer viewer = SyncTests.OpenViewer(bookShelf, notes);
                    PageViewerControl pages = viewer.PageViewerControl;
                    DragOnPage(pages, 23, 162, 60, 166);                // "Meeting" in the first line, at x 24, baseline 160
                    var menu = Field<ContextMenuStrip>(pages, "mnuMenuRightClick");
                    Call(pages, "mnuMenuRightClick_Opening", menu, new CancelEventArgs());
                    Memo("", () => menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Name == "Red").PerformClick());

                    DbAllMarker marker = Stored(notes.key, BookMarkType.marker.ToString());
                    var drawn = Field<PictureBox>(pages, "_pbLeft").Controls.OfType<PictureBox>().Where(p => p.Name.StartsWith(marker.Key_path)).ToList();
                    Assert.NotEmpty(drawn);
                    Assert.All(drawn, p => Assert.Equal(Color.FromArgb(77, 255, 51, 51), p.BackColor));

                    viewer.Close();                                      // the viewer syncs the shelf on closing
                    Assert.NotNull(Stored(notes.key, BookMarkType.marker.ToString()));
                }
                finally
                {
                    MasterServices.SessionManager.CurrentSession.IsQuest = true;
                    DownloadAll.Instance.bookShelf = _session.BookShelf;
                }
            }
        }

        /// <summary>A dictionary index beside the document, as the server gives it: table dic, a row a page.</summary>
        internal static DocumentResponse Index(DocumentResponse document, string[] pages)
        {
            string indexKey = document.key + "-idx";
            string file = document.key + "_index.sqlite";
            string plain = Path.GetTempFileName();
            using (var connection = new SQLiteConnection("Data Source=" + plain + ";Version=3;"))
            {
                connection.Open();
                new SQLiteCommand("CREATE TABLE dic (word TEXT, num INTEGER, kaisetsu TEXT)", connection).ExecuteNonQuery();
                for (int i = 0; i < pages.Length; i++)
                {
                    var insert = new SQLiteCommand("INSERT INTO dic (word, num, kaisetsu) VALUES (@word, @num, @text)", connection);
                    insert.Parameters.AddWithValue("@word", pages[i]);
                    insert.Parameters.AddWithValue("@num", i + 1);
                    insert.Parameters.AddWithValue("@text", "About " + pages[i]);
                    insert.ExecuteNonQuery();
                }
            }
            SQLiteConnection.ClearAllPools();
            File.WriteAllBytes(CommonConst.BOOK_DIR + file, DocCrypto.EncryptIndex(File.ReadAllBytes(plain), indexKey));
            File.Delete(plain);
            return new DocumentResponse { name = file, key = indexKey, file = file, ext = "sqlite", ShelfId = ShelfId.ToString(),
                size = (int)new FileInfo(CommonConst.BOOK_DIR + file).Length };
        }

        [Fact]
        public void Dictionary_OfTheSelectedWord_ListsItsEntries_AndAnEntryOpensItsPage()
        {
            string[] texts = { "Alpha one", "Alpha two", "Alpha three two" };
            var document = Document("viewer-dict", texts, false);
            DocumentResponse index = Index(document, texts);
            document.setSQLFile(index);                          // as the bookshelf pairs them
            _session.BookShelf.docs.Add(document);
            _session.BookShelf.docs.Add(index);
            frmViewer viewer = _session.Open(document);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                pages.JumpToPage(1);
                Select(pages, 139, 170);
                Call(pages, "mnuDictionary_Click", null, EventArgs.Empty);

                frmDictionaryList list = pages.FormDictionarySearch;
                var grid = Field<DataGridView>(list, "dictionaryList");
                Assert.True(PumpUntil(() => list.Visible && grid.RowCount > 0));
                // entries with "two" in their heading: pages 2 and 3 (indexes 1 and 2), under a group row
                var headings = Enumerable.Range(0, grid.RowCount).Where(r => (string)grid[3, r].Value != "")
                    .Select(r => (string)grid[0, r].Value + "@" + grid[3, r].Value).ToList();
                Assert.Contains("Alpha two@1", headings);
                Assert.Contains("Alpha three two@2", headings);

                pages.JumpToPage(0);                                // back to the cover before the entry is opened
                int row = Enumerable.Range(0, grid.RowCount).First(r => (string)grid[0, r].Value == "Alpha three two");
                Call(list, "dictionaryList_CellClick", grid, new DataGridViewCellEventArgs(0, row));
                frmDictionaryViewer entry = list.FormDictionaryViewer;
                Assert.Equal("Alpha three two", entry.Text);
                Call(entry, "OpenDicPage_Click", null, EventArgs.Empty);
                Pump();

                Assert.Equal(document.key, viewer.CurrentDocument.key);
                Assert.Equal(1, viewer.PageViewerControl.CurrentPageIndex);     // pages 1-2
            }
            finally
            {
                CloseDictionary(viewer);
                viewer.Close();
                _session.BookShelf.docs.Remove(document);
                _session.BookShelf.docs.Remove(index);
            }
        }

        private static void CloseDictionary(frmViewer viewer)
        {
            viewer.PageViewerControl.FormDictionarySearch?.FormDictionaryViewer?.Dispose();
            viewer.PageViewerControl.FormDictionarySearch?.Dispose();
        }
    }
}
