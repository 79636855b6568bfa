using System;
using System.Linq;
using System.Windows.Forms;
using DocDrive.Tests.App.Viewer;
using DocDrive.Tests.App.Web;
using DocDrive_Windows;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils.Download;
using DocDriveServer;
using Xunit;
using static DocDrive.Tests.App.Bookshelf.BookshelfWindow;

namespace DocDrive.Tests.App.Bookshelf
{
    /// <summary>The bookshelf's search over the downloaded documents, and its paging as a shelf grows.</summary>
    [Collection("Web")]
    public class BookshelfSearchTests
    {
        /// <summary>
        /// Once Notes (seeded without a dictionary index) is downloaded, the search menu offers the full
        /// text; its hit chosen in the result list opens the viewer on Notes at its page.
        /// </summary>
        [Fact]
        public void FullTextHitOpensTheDocumentAtItsPage()
        {
            using (new StandIn())
            using (new DialogCloser())
            using (var window = new BookshelfWindow())
            {
                // Behind the licence check: the engine's manager and PDF module.
                Module1.FSCRT_Library_CreateDefaultMgr();
                Module1.FSCRT_PDFModule_Initialize();
                window.Select(ShelfB);
                Assert.True(window.DownloadFromMenu(window.Doc(Notes)));

                // Ctrl+V in the search box while the clipboard holds no text
                Clipboard.Clear();
                ViewerSession.Call(window.Field<Control>("txtSearch"), "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
                frmSearchList results = window.Search("grapes", "search_normal");
                Assert.True(window.Field<ToolStripItem>("search_normal").Enabled);
                Assert.True(ViewerSession.PumpUntil(() => results.listView.Items.Count > 0));
                ListViewItem hit = results.listView.Items.Cast<ListViewItem>().Single();
                Assert.Equal("1", hit.SubItems[3].Text);

                hit.Selected = true;
                ViewerSession.Call(results, "listView_Click", results.listView, EventArgs.Empty);
                var viewer = (frmViewer)FormFactory.GetBookViewerForm();
                Assert.True(ViewerSession.PumpUntil(() => viewer.PageViewerControl.ShowDocument?.key == Notes));
                Assert.Equal(0, viewer.PageViewerControl.CurrentPageIndex);   // Notes has no top cover: page 1 is the right one of the spread from 0
                results.Close();
                viewer.Close();
                FormFactory.ReleaseBookViewForm();
            }
        }

        /// <summary>A shelf longer than a page shows one page; scrolled to the bottom, the next page is added.</summary>
        [Fact]
        public void ScrollingToTheBottomAddsTheNextPage()
        {
            using (var standIn = new StandIn())
            {
                // Shelf A grows to 60 documents, far more than one page of covers.
                State state = standIn.Server.Store.State;
                for (int i = 0; i < 57; i++)
                {
                    state.Docs.Add(new DocRec { Key = "page-doc-" + i, Name = "Page" + i + ".pdf", File = "Page" + i + ".pdf", Ext = "pdf", Size = 1024, CreatedAt = "20260101090000", PublishAt = "20260101090000" });
                    state.Shelves.Single(s => s.Id == 1).Docs.Add(new ShelfDoc { Key = "page-doc-" + i });
                }
                using (var window = new BookshelfWindow())
                {
                    window.Select(ShelfA);
                    window.Click("btnList");
                    int pageSize = window.Field<int>("_pageSize");
                    Assert.InRange(pageSize, 1, 29);
                    Assert.Equal(pageSize, window.Shown.Count);

                    var panel = window.Field<Panel>("mainPanel");
                    window.Invoke("mainPanel_Scroll", panel, new ScrollEventArgs(ScrollEventType.ThumbPosition, panel.VerticalScroll.Maximum));
                    Assert.Equal(2 * pageSize, window.Shown.Count);
                    Assert.Equal(new[] { Guide, Notes, Clip, "page-doc-0" }, window.Shown.Take(4));
                }
            }
        }
    }
}
