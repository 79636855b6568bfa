using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.WebAPI;
using Parser;

namespace DocDrive_Windows.Operation
{
    /// <summary>
    /// Holds the loaded bookshelf (shelves, documents, default page settings) and the documents the
    /// server reported as expired, loads the shelf from the server (or the cached copy offline) and
    /// takes expired documents off the shelf.
    /// </summary>
    public class BookshelfManager
    {
        private readonly Dictionary<string, DOCSTATUS> _expiredItems = new Dictionary<string, DOCSTATUS>();

        /// <summary>
        /// The loaded shelf; it is the shelf the bookshelf window shows (DownloadAll's).
        /// </summary>
        public BookShelfResponse BookShelfResponse
        {
            get { return DownloadAll.Instance.bookShelf; }
            set { DownloadAll.Instance.bookShelf = value; }
        }

        /// <summary>
        /// Loads the shelf after an automatic login and opens the bookshelf window with it; without a
        /// usable shelf the login window is shown again.
        /// </summary>
        public async Task GetBookShelves(Form context)
        {
            BookShelfResponse result = await RefreshBookShelf(context as CustomMetroForm, Connection.CheckNet());
            if (result == null || result.shelves == null || MasterServices.AccountManager.STATUS != ACCOUNT_STATUS.AUTHED)
            {
                context.Show();
                return;
            }
            FormFactory.GetBookShelfForm(result).Show();
        }

        /// <summary>
        /// Loads the shelf (online from the server, offline the cached copy). A load that brings no
        /// shelves keeps the shelf loaded before.
        /// </summary>
        public Task<BookShelfResponse> RefreshBookShelf(CustomMetroForm context, bool online)
        {
            return Task.Run(() =>
            {
                BookShelfResponse result = BookshelfService.LoadBookAndBookShelf(context, r => { }, (url, message) => { }, online).Result;
                if (result != null && result.shelves != null)
                {
                    BookShelfResponse = result;
                    return result;
                }
                return BookShelfResponse;
            });
        }

        public void AddOrUpdateExpiredItem(string documentKey, DOCSTATUS status)
        {
            lock (_expiredItems)
            {
                _expiredItems[documentKey] = status;
            }
        }

        public DOCSTATUS IsExpiredDocument(string documentKey)
        {
            lock (_expiredItems)
            {
                DOCSTATUS status;
                if (documentKey != null && _expiredItems.TryGetValue(documentKey, out status))
                {
                    return status;
                }
            }
            return DOCSTATUS.VALID;
        }

        /// <summary>
        /// Deletes the expired document's files, takes it off every shelf, saves the shelf and
        /// redraws the bookshelf window.
        /// </summary>
        public void RemoveDocumentItemWhenExpired(DocumentResponse doc)
        {
            if (doc == null)
            {
                return;
            }
            DownloadAll.Instance.DeleteDownload(doc, false);
            doc.State = DownloaderState.Expired;

            BookShelfResponse shelf = BookShelfResponse;
            if (shelf == null)
            {
                return;
            }
            shelf.docs?.RemoveAll(d => d.key == doc.key);
            if (shelf.shelves != null)
            {
                foreach (ShelfInfo shelfInfo in shelf.shelves)
                {
                    shelfInfo.docs?.RemoveAll(d => GetDocumentKey(d) == doc.key);
                }
            }
            MasterServices.SessionManager.UpdateBookShelf(shelf);

            var view = DownloadAll.Instance._BookShelfView;
            if (view != null && !view.IsDisposed)
            {
                view.InvokeSetValue(() => view.RedrawUI());
            }
        }

        private static string GetDocumentKey(object entry)
        {
            DocumentResponse document = entry as DocumentResponse;
            if (document != null)
            {
                return document.key;
            }
            string text = entry?.ToString();
            if (text != null && text.TrimStart().StartsWith("{"))
            {
                return JParser.toObject<DocumentInfo>(text, false)?.key;
            }
            return text;
        }

        /// <summary>
        /// notopcover 1 means the first page is not a cover page.
        /// </summary>
        public PageModeCover GetCoverModeFromNoTopCover(int notopcover)
        {
            return notopcover == 1 ? PageModeCover.NoCover : PageModeCover.Cover;
        }

        /// <summary>
        /// Cover setting of the shelf's default document parameters (a cover page when unknown).
        /// </summary>
        public PageModeCover GetPageModeCover()
        {
            DefaultDocParam param = GetDefaultDocParam();
            if (param == null)
            {
                return PageModeCover.Cover;
            }
            return GetCoverModeFromNoTopCover(param.notopcover);
        }

        /// <summary>
        /// Reading direction of the shelf's default document parameters (left to right when unknown).
        /// </summary>
        public PageModeR2L GetPageR2L()
        {
            DefaultDocParam param = GetDefaultDocParam();
            if (param == null)
            {
                return PageModeR2L.LeftToRight;
            }
            return param.r2l == 1 ? PageModeR2L.RightToLeft : PageModeR2L.LeftToRight;
        }

        private DefaultDocParam GetDefaultDocParam()
        {
            return BookShelfResponse?.param?.defaultdoc?.param;
        }
    }
}
