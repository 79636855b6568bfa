using DocDrive.Tests.App.Viewer;
using DocDrive_Windows;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.Viewer;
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

        /// <summary>When the bookshelf is shown the queued link opens its document in the viewer at its page.</summary>
        [Fact]
        public void QueuedLinkOpensItsDocumentAtItsPage()
        {
            var links = MasterServices.UriSchemeManager.URLSchemeList;
            links.Enqueue("docdrive://open?shelfId=" + ViewerSession.ShelfId + "&documentKey=" + _session.Alpha.key + "&index=2 ");
            // The guest session and its shelf, as the viewer tests open them
            MasterServices.SessionManager.CurrentSession.IsQuest = true;
            DownloadAll.Instance.bookShelf = _session.BookShelf;
            FormFactory.ReleaseBookViewForm();
            var shelf = (frmBookShelfUI)FormFactory.GetBookShelfForm(DownloadAll.Instance.bookShelf);
            shelf.Show();

            var viewer = (frmViewer)FormFactory.GetBookViewerForm();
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
                shelf.Hide();
            }
        }
    }
}
