using DocDrive.Tests.App.Viewer;
using DocDrive_Windows;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using Xunit;

namespace DocDrive.Tests.App.Core
{
    /// <summary>A link with the program's URI scheme given on the command line (Program.Main queues it).</summary>
    [Collection("Viewer")]
    public class LinkTests
    {
        private readonly ViewerSession _session;

        public LinkTests(ViewerSession session)
        {
            _session = session;
            if (DLog.Writer == null)
                DLog.DocLogInit();
        }

        /// <summary>
        /// While the bookshelf is up, a second start of the program with a link hands it on (data/uri.tmp):
        /// the bookshelf opens its document in the viewer at its page.
        /// </summary>
        [Fact]
        public void ALinkFromASecondStartOpensItsDocument()
        {
            // The first instance holds the lock that stands in for the named mutex, as Program.Main takes it.
            Assert.True(URINativeMethods.LockInstance("{0A49D547-FEBF-4BB5-8366-7872EAD52A84}"));
            frmBookShelfUI shelf = ShowShelf(out frmViewer viewer);
            try
            {
                using (var program = new ProgramProcess(ownHome: false))
                {
                    var second = program.Start("docdrive://open?shelfId=" + ViewerSession.ShelfId + "&documentKey=" + _session.Beta.key + "&index=2");
                    Assert.True(ViewerSession.PumpUntil(() => second.HasExited, 60000));
                }

                Assert.True(ViewerSession.PumpUntil(() => viewer.PageViewerControl?.ShowDocument?.key == _session.Beta.key));
                ViewerSession.Pump();
                Assert.Equal(1, viewer.PageViewerControl.CurrentPageIndex);
            }
            finally
            {
                URINativeMethods.UnlockInstance();
                viewer.Close();
                shelf.Dispose();   // the next test shows a new one (Shown comes once a form)
            }
        }

        /// <summary>When the bookshelf is shown the queued link opens its document in the viewer at its page.</summary>
        [Fact]
        public void QueuedLinkOpensItsDocumentAtItsPage()
        {
            var links = MasterServices.UriSchemeManager.URLSchemeList;
            links.Enqueue("docdrive://open?shelfId=" + ViewerSession.ShelfId + "&documentKey=" + _session.Alpha.key + "&index=2 ");
            frmBookShelfUI shelf = ShowShelf(out frmViewer viewer);
            try
            {
                Assert.True(ViewerSession.PumpUntil(() => links.Count == 0));
                ViewerSession.Pump();
                Assert.Equal(_session.Alpha.key, viewer.PageViewerControl.ShowDocument.key);
                Assert.Equal(1, viewer.PageViewerControl.CurrentPageIndex);
            }
            finally
            {
                viewer.Close();
                shelf.Dispose();   // the next test shows a new one (Shown comes once a form)
            }
        }

        /// <summary>The guest session and its shelf, as the viewer tests open them: the bookshelf shown, and the viewer.</summary>
        private frmBookShelfUI ShowShelf(out frmViewer viewer)
        {
            MasterServices.SessionManager.CurrentSession.IsQuest = true;
            DownloadAll.Instance.bookShelf = _session.BookShelf;
            FormFactory.ReleaseBookViewForm();
            var shelf = (frmBookShelfUI)FormFactory.GetBookShelfForm(DownloadAll.Instance.bookShelf);
            shelf.Show();
            viewer = (frmViewer)FormFactory.GetBookViewerForm();
            return shelf;
        }
    }
}
