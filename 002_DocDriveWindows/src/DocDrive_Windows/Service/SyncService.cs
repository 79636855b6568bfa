using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.UI.Main.BookMarkList;
using DocDrive_Windows.UI.Main.Viewer;
using System.Linq;
using System.Windows.Forms;

namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Page marks, markers and shapes of one shelf: shows them in the bookmark list (opening the chosen one
    /// in the viewer) and synchronises them with the server.
    /// </summary>
    public class SyncService
    {
        private readonly BookShelfResponse _bookShelf;
        private readonly string _shelfId;
        private readonly bool _isBookViewer;
        private string _bookKey;
        private frmViewer _viewer;

        /// <param name="bookShelf">The user's bookshelf</param>
        /// <param name="shelfId">The shelf</param>
        /// <param name="isBookViewer">true when the list is opened from the viewer (it lists the open document)</param>
        public SyncService(BookShelfResponse bookShelf, string shelfId, bool isBookViewer)
        {
            _bookShelf = bookShelf;
            _shelfId = shelfId;
            _isBookViewer = isBookViewer;
        }

        /// <summary>
        /// The document whose marks are listed.
        /// </summary>
        public void SetBookKey(string bookKey)
        {
            _bookKey = bookKey;
        }

        /// <summary>
        /// The viewer the list belongs to; the chosen mark is opened in it.
        /// </summary>
        public void SetViewer(frmViewer viewer)
        {
            _viewer = viewer;
        }

        /// <summary>
        /// Shows the bookmark list; the mark chosen there is opened at its page.
        /// </summary>
        public void ShowBookMarkPage()
        {
            using (var bookMarkList = new frmBookMarkList(_bookShelf, _shelfId, _isBookViewer))
            {
                bookMarkList.SetBookKey(_bookKey);
                if (_viewer != null)
                {
                    bookMarkList.SetViewer(_viewer);
                }
                DialogResult result = _viewer != null ? bookMarkList.ShowDialog(_viewer) : bookMarkList.ShowDialog();
                if (result != DialogResult.OK || bookMarkList.SelectedItem == null)
                {
                    return;
                }
                OpenBookMark(bookMarkList.SelectedDocumentKey, bookMarkList.SelectedItem);
            }
        }

        /// <summary>
        /// Opens the document of a list item at the item's page (sub items: label, page, key, name, shelf, page index, id).
        /// </summary>
        private void OpenBookMark(string documentKey, ListViewItem item)
        {
            DocumentResponse document = _bookShelf.docs.FirstOrDefault(d => d.key == documentKey);
            if (document == null)
            {
                return;
            }
            int pageIndex;
            if (!int.TryParse(item.SubItems[5].Text, out pageIndex))
            {
                pageIndex = -1;
            }
            if (string.IsNullOrWhiteSpace(document.ShelfId))
            {
                string shelfId = item.SubItems[4].Text;
                document.ShelfId = string.IsNullOrWhiteSpace(shelfId) ? _shelfId : shelfId;
            }

            frmViewer viewer = _viewer ?? (frmViewer)FormFactory.GetBookViewerForm();
            if (viewer.BookShelfRes == null)
            {
                viewer.BookShelfRes = _bookShelf;
            }
            if (!viewer.Visible)
            {
                viewer.Show();
            }
            viewer.AddTabToTablist(document, null, pageIndex);
        }

        /// <summary>
        /// Sends the shelf's changed marks to the server and stores what the server returns.
        /// </summary>
        public void Sync()
        {
            int shelfId;
            if (MasterServices.SessionManager.IsGuest || !int.TryParse(_shelfId, out shelfId))
            {
                return;
            }
            int srvat;
            int.TryParse(_bookShelf.srvat, out srvat);
            var bookMarks = MasterServices.DataSyncService.GetAllBookMarks(shelfId).ToList();
            MasterServices.DataSyncService.SyncBookMark(bookMarks, _bookShelf.docs, _shelfId, srvat);
        }
    }
}
