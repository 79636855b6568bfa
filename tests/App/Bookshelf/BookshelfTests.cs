using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocDrive.Tests.App.Viewer;
using DocDrive.Tests.App.Web;
using DocDrive_Windows;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.BookMarkList;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.Setting;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Worker;
using DocDriveServer;
using Xunit;
using static DocDrive.Tests.App.Bookshelf.BookshelfWindow;

namespace DocDrive.Tests.App.Bookshelf
{
    /// <summary>The bookshelf window of a signed-in user, against the server stand-in.</summary>
    [Collection("Web")]
    public class BookshelfTests
    {
        /// <summary>One tab per shelf; the chosen shelf's documents in cover, tile and list mode.</summary>
        [Fact]
        public void ShowsATabPerShelfAndTheChosenShelfInEachMode()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                Assert.Equal(new[] { "Shared Shelf A", "Shared Shelf B", "My picks" }, window.Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                window.Select(ShelfA);
                window.Click("btnCover");
                Assert.Equal(new[] { Guide, Notes, Clip }, window.Shown);
                Assert.All(window.Items, i => Assert.IsType<GroupCovers>(i));

                window.Click("btnTiles");
                Assert.Equal(new[] { Guide, Notes, Clip }, window.Shown);
                Assert.All(window.Items, i => Assert.IsType<GroupTiles>(i));

                window.Select(ShelfB);
                window.Click("btnList");
                Assert.Equal(new[] { Notes, Old }, window.Shown);
                Assert.All(window.Items, i => Assert.IsType<GroupList>(i));
            }
        }

        /// <summary>
        /// A guest's shelf, drawn once when the bookshelf is shown, keeps its covers whole: the delayed
        /// restore of the panel's size (started while the form was not yet visible) restores the size of
        /// the loaded page, not that of the empty panel.
        /// </summary>
        [Fact]
        public void AGuestsShelfShowsItsCoversWhole()
        {
            using (new StandIn())
            using (new DialogCloser())
            using (var window = new BookshelfWindow(guest: true))
            {
                ViewerSession.Pump(500);
                var covers = window.Field<Control>("mainContainer");

                Assert.Equal(new[] { Guide, Notes }, window.Shown);
                Assert.All(window.Items, cover => Assert.InRange(cover.Bottom, 1, covers.ClientSize.Height));
            }
        }

        /// <summary>
        /// A guest's downloaded cover shows its first page once the guest access (which empties the data
        /// folder) has opened the bookshelf: the page is drawn and kept, enciphered, in the thumbnail folder.
        /// </summary>
        [Fact]
        public void AGuestsDownloadedCoverShowsItsFirstPage()
        {
            // Behind the licence check: the engine's manager and PDF module.
            Module1.FSCRT_Library_CreateDefaultMgr();
            Module1.FSCRT_PDFModule_Initialize();
            ThumbnailUtils.RemoveThumbnail("Guide.pdf");  // drawn by an earlier test
            using (new StandIn())
            using (new DialogCloser())
            using (var window = new BookshelfWindow(guest: true))
            {
                var guide = (GroupCovers)window.Items.Single(i => i.getDocumentResponseID == Guide);

                Assert.Equal(ImageUtil.Decrypt(CommonConst.BOOK_DIR_THUMB + "guide", Guide).Size, guide.ImageCusor.Size);
            }
        }

        /// <summary>
        /// The download thread's update of a cover made and registered by the window but not yet shown (no
        /// handle yet) runs on the window's thread: a cover laid out beside the window's own drawing breaks the heap.
        /// </summary>
        [Fact]
        public void ADownloadUpdatesANewCoverOnTheWindowsThread()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                var cover = (GroupBookShelfBase)typeof(frmBookShelfUI).GetMethod("CreateItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(window.Form, new object[] { window.Doc(Guide), ModeDisplay.Covers });
                System.Threading.Thread ranOn = null;
                System.Threading.Tasks.Task.Run(() => cover.InvokeSetValue(() => ranOn = System.Threading.Thread.CurrentThread)).Wait();
                ViewerSession.PumpUntil(() => ranOn != null);
                cover.unregister();
                cover.Dispose();

                Assert.Same(System.Threading.Thread.CurrentThread, ranOn);
            }
        }

        /// <summary>
        /// A shelf of 33 documents chosen by a click on its tab pages on as the wheel turns over its
        /// covers: the next pages are added until its last document is in view.
        /// </summary>
        [Fact]
        public void PagesOnAsTheWheelTurns()
        {
            using (var standIn = new StandIn())
            {
                State state = standIn.Server.Store.State;
                DocRec notes = state.Docs.Single(d => d.Key == Notes);
                string[] keys = Enumerable.Range(0, 31).Select(i => "e0000000-" + i.ToString("0000")).ToArray();
                foreach (string key in keys)
                {
                    state.Docs.Add(new DocRec { Key = key, Name = key + ".pdf", File = key + ".pdf", Ext = "pdf", CreatedAt = notes.CreatedAt, PublishAt = notes.PublishAt, Size = notes.Size });
                    state.Shelves.Single(s => s.Id == 2).Docs.Add(new ShelfDoc { Key = key });
                }
                using (var window = new BookshelfWindow())
                {
                    window.Click("btnCover");
                    foreach (string shelf in new[] { ShelfA, ShelfB })
                    {
                        Rectangle tab = window.Tabs.GetTabRect(window.Tabs.TabPages.IndexOfKey(shelf));
                        ClickOnScreen(window.Tabs.PointToScreen(new Point(tab.X + tab.Width / 2, tab.Y + tab.Height / 2)));
                    }
                    var covers = window.Field<Control>("mainPanel");
                    Point middle = covers.PointToScreen(new Point(covers.Width / 2, covers.Height / 2));
                    Xdotool("mousemove " + middle.X + " " + middle.Y + " click --repeat 6 --delay 300 5");

                    var last = window.Items.Last();
                    Assert.Equal(keys.Last(), last.getDocumentResponseID);
                    Assert.InRange(covers.RectangleToClient(last.RectangleToScreen(last.ClientRectangle)).Bottom, 1, covers.ClientSize.Height);
                }
            }
        }

        /// <summary>Movies, documents, all; "only downloaded" keeps the downloaded ones.</summary>
        [Fact]
        public void FiltersByKindAndByDownload()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                window.Select(ShelfA);
                window.Click("btnMovies");
                Assert.Equal(new[] { Clip }, window.Shown);
                window.Click("btnDocument");
                Assert.Equal(new[] { Guide, Notes }, window.Shown);
                window.Click("btnAll");

                window.Field<CheckBox>("toggleDisplayDownloaded").CheckState = CheckState.Checked;
                ViewerSession.Pump();
                Assert.Empty(window.Shown);
                window.Field<CheckBox>("toggleDisplayDownloaded").CheckState = CheckState.Unchecked;
                ViewerSession.Pump();
                Assert.Equal(new[] { Guide, Notes, Clip }, window.Shown);
            }
        }

        /// <summary>Refreshing without the server shows the shelf kept from the last load.</summary>
        [Fact]
        public void RefreshOfflineShowsTheCachedShelf()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                DocConfigValue.SERVER_URL = "http://127.0.0.1:" + DocDriveServer.StubServer.FreePort() + "/api/";
                window.Click("btnRefresh");
                ViewerSession.Pump(500);

                Assert.Equal(3, window.Tabs.TabPages.Count);
                window.Select(ShelfB);
                Assert.Equal(new[] { Notes, Old }, window.Shown);
            }
        }

        /// <summary>
        /// "Download all" of a document's menu fetches the shelf's documents, refuses the expired one
        /// without asking the server, and "Delete" removes the download again.
        /// </summary>
        [Fact]
        public void DownloadsFromTheMenuRefusesExpiredAndDeletes()
        {
            using (var standIn = new StandIn())
            using (var window = new BookshelfWindow())
            {
                // Behind the licence check: the engine's manager and PDF module, for the page text.
                Module1.FSCRT_Library_CreateDefaultMgr();
                Module1.FSCRT_PDFModule_Initialize();
                var requests = new StringWriter();
                standIn.Server.Log = TextWriter.Synchronized(requests);
                window.Select(ShelfB);
                DocumentResponse notes = window.Doc(Notes), old = window.Doc(Old);

                window.Form.CreateMenu(notes);
                window.Form._bookShelfMenu.Items[0].PerformClick();
                window.Form._bookShelfMenu.Close();

                Assert.Equal(DownloaderState.Expired, old.State);
                Assert.True(ViewerSession.PumpUntil(() => notes.State == DownloaderState.Ended, 20000));
                Assert.True(FileUtils.CheckExists(notes));
                Assert.Contains("file=Notes.pdf", requests.ToString());
                Assert.DoesNotContain("file=Old.pdf", requests.ToString());
                // a page mark kept for the downloaded document goes with its download
                MasterServices.DataContextService.SafeCall(() =>
                {
                    DBHelper.GetCurrentContext().DbAllMarkers.Add(new DbAllMarker { File_key = notes.key, Shelf_id = ShelfB, Mark_type = "pagemark", Page_number = 0, Deleted = 0, Synced = 1 });
                    DBHelper.GetCurrentContext().SaveChanges();
                });

                window.Form.CreateMenu(notes);
                window.Form._bookShelfMenu.Items[0].PerformClick();
                window.Form._bookShelfMenu.Close();
                ViewerSession.Pump();

                Assert.False(File.Exists(CommonConst.BOOK_DIR + notes.file));
                Assert.Equal(DownloaderState.Prepared, notes.State);
                Assert.DoesNotContain(MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers.ToList()), m => m.File_key == notes.key);
            }
        }

        /// <summary>
        /// A user shelf sorted with the Edit button: an item dragged onto another swaps with it; Done
        /// saves the order and keeps the Edit button; after one more document is sent to the shelf, Reset
        /// brings back the order the documents were added in.
        /// </summary>
        [Fact]
        public void SortsAUserShelfAndResetsItsOrder()
        {
            using (var standIn = new StandIn())
            {
                ShelfRec picks = standIn.Server.Store.State.Shelves.Single(s => s.Id == 100);
                picks.Docs.Add(new ShelfDoc { Key = Notes, SourceShelfId = 1 });
                picks.Docs.Add(new ShelfDoc { Key = Clip, SourceShelfId = 1 });
                using (var window = new BookshelfWindow())
                {
                    window.Select(MyPicks);
                    var edit = window.Field<Button>("btnEditSort");
                    Assert.True(edit.Visible);
                    window.ChooseFromMenu("btnEditSort", "MenuSortContent", "mnuSort");
                    Control from = window.Items[2], to = window.Items[0];
                    DragOnScreen(from.PointToScreen(new Point(from.Width / 2, 20)), to.PointToScreen(new Point(to.Width / 2, 20)));
                    window.Click("btnEditSort");
                    ViewerSession.Pump(300);
                    Assert.True(edit.Visible);
                    Assert.Equal(new[] { Clip, Notes, Guide }, window.Shown);
                    window.Select(ShelfB);
                    window.Invoke("AddDocToUserShelf_Click", new ToolStripMenuItem { Name = MyPicks, Tag = window.Doc(Old) }, EventArgs.Empty);
                    window.Select(MyPicks);

                    WhenShown<DocDrive_Windows.CustomControl.frmConfirmYesNo>(confirm => confirm.btnOK.PerformClick());
                    window.ChooseFromMenu("btnEditSort", "MenuSortContent", "mnuResetSort");
                    ViewerSession.Pump(300);
                    Assert.Equal(new[] { Guide, Notes, Clip, Old }, window.Shown);
                }
            }
        }

        /// <summary>A document sent to a user shelf is on it after a reload; removed, it is gone.</summary>
        [Fact]
        public void SendsToAndRemovesFromAUserShelf()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                window.Select(ShelfB);
                window.Invoke("AddDocToUserShelf_Click", new ToolStripMenuItem { Name = MyPicks, Tag = window.Doc(Notes) }, EventArgs.Empty);
                window.Click("btnRefresh");
                window.Select(MyPicks);
                Assert.Equal(new[] { Guide, Notes }, window.Shown);

                window.Invoke("RemoveDocFromUserShelf_Click", new ToolStripMenuItem { Tag = window.Doc(Notes) }, EventArgs.Empty);
                window.Click("btnRefresh");
                window.Select(MyPicks);
                Assert.Equal(new[] { Guide }, window.Shown);
            }
        }

        /// <summary>The messages button lists the user's notifications.</summary>
        [Fact]
        public void ListsNotifications()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                string[] titles = null;
                WhenShown<frmNotify>(notify =>
                {
                    titles = ViewerSession.Field<ListView>(notify, "lstMessages").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                    notify.Close();
                });
                window.Click("btnNotify");

                Assert.Equal(new[] { "Welcome", "Maintenance", "New document" }, titles);
            }
        }

        /// <summary>The bookmark button lists the selected shelf's marks under their document.</summary>
        [Fact]
        public void ListsTheShelfsMarks()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                MasterServices.DataContextService.SafeCall(() =>
                {
                    // a marker before it whose text can't be read is left out, and only it
                    DBHelper.GetCurrentContext().DbAllMarkers.Add(new DbAllMarker { File_key = Guide, File_name = "Guide.pdf", Shelf_id = ShelfA, Mark_type = "marker", Page_number = 0, Page_lable = "1", atstring = "%%%", Deleted = 0, Synced = 0 });
                    DBHelper.GetCurrentContext().DbAllMarkers.Add(new DbAllMarker { File_key = Guide, File_name = "Guide.pdf", Shelf_id = ShelfA, Mark_type = "pagemark", Page_number = 1, Page_lable = "2", Deleted = 0, Synced = 0 });
                    DBHelper.GetCurrentContext().SaveChanges();
                });
                window.Select(ShelfA);
                ListViewItem[] listed = null;
                // Answered after the list's Load: with no sync running (the window waited for its load's), the Load does not wait
                // in a loading box, whose modal loop would run this timer inside it (a form is Visible during its Load under Mono).
                WhenShown<frmBookMarkList>(list =>
                {
                    ListView marks() => ViewerSession.Field<TabControl>(list, "tabControl").SelectedTab.Controls.OfType<ListView>().FirstOrDefault();
                    ViewerSession.PumpUntil(() => marks()?.Items.Count > 0);
                    listed = marks()?.Items.Cast<ListViewItem>().ToArray();
                    list.Close();
                });
                window.Click("btnBookMark");

                ListViewItem mark = Assert.Single(listed);
                Assert.Equal("Guide", mark.Group.Header);
                Assert.Equal(new[] { Guide, "Guide.pdf", ShelfA, "1" }, mark.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Take(4).Select(s => s.Text));
            }
        }

        /// <summary>
        /// Dictionary search over the downloaded documents lists the entries with the word; its hit in
        /// Guide, chosen while Shared Shelf B (which does not hold Guide) is selected, opens Guide and
        /// leaves its download in place.
        /// </summary>
        [Fact]
        public void SearchesTheDictionaries()
        {
            using (new StandIn())
            using (var dialogs = new DialogCloser())
            using (var window = new BookshelfWindow())
            {
                // Behind the licence check: the engine's manager and PDF module.
                Module1.FSCRT_Library_CreateDefaultMgr();
                Module1.FSCRT_PDFModule_Initialize();
                window.Select(ShelfA);
                Assert.True(window.DownloadFromMenu(window.Doc(Guide)));
                window.Select(ShelfB);

                frmSearchList results = window.Search("apple", "search_dictionary");
                Assert.True(ViewerSession.PumpUntil(() => results.listView.Items.Count > 0));
                ListViewItem hit = results.listView.Items[0];
                Assert.Equal(Guide, hit.SubItems[4].Text);

                Rectangle bounds = hit.Bounds;
                ClickOnScreen(results.listView.PointToScreen(new Point(bounds.X + 10, bounds.Y + bounds.Height / 2)));
                var viewer = (frmViewer)FormFactory.GetBookViewerForm();
                Assert.True(ViewerSession.PumpUntil(() => viewer.PageViewerControl?.ShowDocument?.key == Guide));
                Assert.Empty(dialogs.Messages);
                Assert.True(FileUtils.CheckExists(window.Doc(Guide)));
                results.Close();
                viewer.Close();
                FormFactory.ReleaseBookViewForm();
            }
        }

        /// <summary>The version button of the settings popup opens the user guide.</summary>
        [Fact]
        public void SettingsOpenTheUserGuide()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                bool guideShown = false;
                WhenShown<frmSetings>(settings =>
                {
                    WhenShown<frmUserGuild>(guide =>
                    {
                        guideShown = true;
                        guide.Close();
                    });
                    ViewerSession.Field<Button>(settings, "metroButton1").PerformClick();
                    settings.Close();
                });
                window.Click("btnSeting");

                Assert.True(guideShown);
            }
        }

        /// <summary>A video that is not downloaded yet is fetched and then handed to the player.</summary>
        [Fact]
        public void OpensAVideoInThePlayer()
        {
            using (new StandIn())
            using (var window = new BookshelfWindow())
            {
                window.Select(ShelfA);
                window.Click("btnCover");
                window.Items.Single(i => i.getDocumentResponseID == Clip).Start_Viewer(null);

                Assert.True(ViewerSession.PumpUntil(() => Application.OpenForms.OfType<frmVideo>().Any(), 20000));
                Assert.True(FileUtils.CheckExists(window.Doc(Clip)));
                foreach (var video in Application.OpenForms.OfType<frmVideo>().ToList())
                    video.Close();
            }
        }
    }
}
