using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Operation;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.WebAPI;
using MetroFramework.Forms;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Base of the shelf items (cover, tile and list row). An item shows one document, follows its
    /// download state through the document's events once registered, and opens the document on a
    /// click: a downloaded document goes to the viewer (a video to the player); one that is not
    /// downloaded yet is queued in DownloadAll and opens when its download has ended.
    /// </summary>
    public class GroupBookShelfBase : UserControl, IDownload, IControl
    {
        /// <summary>
        /// Progress bar that knows the item it belongs to, so a press on it can drag the item.
        /// </summary>
        public class ItemProgressBar : MetroFramework.Controls.MetroProgressBar, IControl
        {
            public Control Root { get; set; }
        }

        protected DocumentResponse _document;
        protected bool _hasThumbnail;
        protected frmBookShelfUI _parent;
        protected MetroForm _parentView;
        protected ItemProgressBar progressBar;

        public Control Root { get; set; }

        /// <summary>
        /// Designer support only.
        /// </summary>
        public GroupBookShelfBase() : this(null)
        {
        }

        public GroupBookShelfBase(DocumentResponse document)
        {
            _document = document;
            progressBar = new ItemProgressBar();
        }

        public bool HasThumbnail()
        {
            return _hasThumbnail;
        }

        public string getDocumentResponseID
        {
            get { return _document?.key; }
        }

        public virtual void UpdateImageThumbnail(Image img)
        {
        }

        /// <summary>
        /// Puts the item back to the look of a document that is not downloaded.
        /// </summary>
        public virtual void ResetUI()
        {
        }

        protected virtual void willchange(object sender, EventArgs e)
        {
        }

        public void updateUI(DownloaderState sender, EventArgs e)
        {
            willchange(sender, e);
        }

        /// <summary>
        /// Follows the document's state and progress from now on.
        /// </summary>
        public virtual void register()
        {
            if (_document == null)
            {
                return;
            }
            _document.willChange -= willchange;
            _document.willChange += willchange;
            _document.Progressing -= OnProgressing;
            _document.Progressing += OnProgressing;
            _document.addUI(this);
        }

        public virtual void unregister()
        {
            if (_document == null)
            {
                return;
            }
            _document.willChange -= willchange;
            _document.Progressing -= OnProgressing;
            _document.removeUI(this);
        }

        private void OnProgressing(object sender, EventArgs e)
        {
            InvokeSetValue(progressBar, "Value", Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, _document.Percent)));
        }

        public virtual void setMouseDown(MouseEventHandler e)
        {
            this.MouseDown += e;
        }

        public virtual void removeMouseDown(MouseEventHandler e)
        {
            this.MouseDown -= e;
        }

        /// <summary>
        /// Opens the item's document; url (a link or history entry) chooses the page.
        /// </summary>
        public void Start_Viewer(URLRet url)
        {
            OpenDocument(_document, _parentView ?? _parent, url);
        }

        /// <summary>
        /// Opens doc in the viewer or the player when it is downloaded, otherwise queues its download
        /// and opens it once the download has ended. Returns true when a window was opened.
        /// </summary>
        public static bool OpenDocument(DocumentResponse doc, MetroForm parentView, URLRet url)
        {
            if (doc == null)
            {
                return false;
            }
            if (Service.MasterServices.BookshelfManager.IsExpiredDocument(doc.key) == DOCSTATUS.EXPIRED)
            {
                doc.State = DownloaderState.Expired;
                BookshelfService.ShowDocExpiredMessage("ExpiredDoc");
                return false;
            }

            if (!FileUtils.CheckExists(doc))
            {
                switch (doc.State)
                {
                    case DownloaderState.Working:
                    case DownloaderState.Building:
                    case DownloaderState.Dowload:
                    case DownloaderState.Resume:
                    case DownloaderState.Retry:
                        new frmConfirmYesNo("", "対象コンテンツをダウンロード中です。", true).ShowDialog();
                        return false;
                }
                DocumentResponse.OpenIfNeeded open = null;
                open = (s, e) =>
                {
                    doc.openIfNeeded -= open;
                    if (parentView != null && !parentView.IsDisposed && parentView.IsHandleCreated)
                    {
                        parentView.BeginInvoke((Action)(() => OpenDocument(doc, parentView, url)));
                    }
                };
                doc.openIfNeeded += open;
                DownloadAll.Instance.addItem(doc);
                if (doc.State == DownloaderState.Expired)
                {
                    doc.openIfNeeded -= open;
                    BookshelfService.ShowDocExpiredMessage("ExpiredDoc");
                }
                return false;
            }

            if (doc.ext != null && doc.ext.ToLower() == "mp4")
            {
                frmVideo opened = Application.OpenForms.OfType<frmVideo>().FirstOrDefault(f => f.checkOpened(doc));
                if (opened == null)
                {
                    frmVideo video = new frmVideo(doc);
                    video.shelfId = string.IsNullOrWhiteSpace(doc.ShelfId) ? DownloadAll.Instance.currentTab?.Name : doc.ShelfId;
                    FormFactory.SwitchForm(video);
                    video.Show();
                }
                return true;
            }

            frmViewer viewer = (frmViewer)FormFactory.GetBookViewerForm();
            if (viewer == null)
            {
                return false;
            }
            viewer.ParentView = parentView;
            viewer.BookShelfRes = DownloadAll.Instance.bookShelf;
            if (viewer.WindowState == FormWindowState.Minimized)
            {
                viewer.WindowState = FormWindowState.Maximized;
            }
            viewer.SafeShow();
            viewer.AddTabToTablist(doc, url);
            if (!viewer.IsDisposed)
            {
                viewer.BringToFront();
            }
            return true;
        }

        public void InvokeSetValue(Action action)
        {
            try
            {
                // Mono answers InvokeRequired from the thread that made the handle, so an item whose handle is
                // not made yet (or still being made) says false on any thread: the window it is made for answers.
                Control window = (Control)(_parentView ?? _parent) ?? this;
                if (this.InvokeRequired || window.InvokeRequired)
                {
                    window.BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Sets a property of control on the UI thread (for example "Value" of the progress bar).
        /// </summary>
        public void InvokeSetValue(Control control, string propertyName, object value)
        {
            InvokeSetValue(new Action(() =>
            {
                var property = control.GetType().GetProperty(propertyName);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(control, value, null);
                }
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                unregister();
            }
            base.Dispose(disposing);
        }
    }
}
