using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Bookshelf;

namespace DocDrive_Windows.Utils.Download
{
    /// <summary>
    /// The download queue of the bookshelf, and the shelf it belongs to. Documents added with
    /// addItem are downloaded one after the other on a background thread: Dowload (queued),
    /// Working (transfer, Percent), Building (page text of a PDF), then Ended, or Error, or Expired
    /// when the document's period is over. The shelf items follow these states through the
    /// document's events.
    /// </summary>
    public class DownloadAll : IDisposable
    {
        private static readonly object _instanceLock = new object();
        private static DownloadAll _instance;

        /// <summary>
        /// Key of the page text file, as TextPageUtils.ReadJson reads it.
        /// </summary>
        private const string TEXT_FILE_KEY = "@_ENCRYPTION_KEY_PLACEHOLDER_@";

        private readonly AutoResetEvent _signal = new AutoResetEvent(false);
        private Thread _worker;

        public static DownloadAll Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new DownloadAll();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// The shelf shown in the bookshelf window (shelves and documents).
        /// </summary>
        public BookShelfResponse bookShelf { get; set; }

        /// <summary>
        /// The selected shelf tab; its Name is the shelf id.
        /// </summary>
        public TabPage currentTab { get; set; }

        public frmBookShelfUI _BookShelfView { get; set; }

        /// <summary>
        /// Documents waiting for or in download, in order.
        /// </summary>
        public List<DocumentResponse> downloading { get; private set; } = new List<DocumentResponse>();

        /// <summary>
        /// Session flag "download all" (kept in the session, restored when the bookshelf loads).
        /// </summary>
        public bool isDowloadAll { get; set; }

        /// <summary>
        /// Set while the queue is being shut down; long work (the page text) stops on it.
        /// </summary>
        public bool isInterrupted { get; private set; }

        /// <summary>
        /// Set while the download in progress is being cancelled (its document deleted).
        /// </summary>
        public bool Cancelling { get; private set; }

        public bool Disposed { get; private set; }

        private DownloadAll()
        {
        }

        /// <summary>
        /// Queues doc. An expired document is refused (Expired), a downloaded one only reports Ended.
        /// </summary>
        public void addItem(DocumentResponse doc)
        {
            if (doc == null || isInterrupted)
            {
                return;
            }
            if (IsExpired(doc))
            {
                doc.State = DownloaderState.Expired;
                return;
            }
            if (FileUtils.CheckExists(doc))
            {
                doc.State = DownloaderState.Ended;
                return;
            }
            lock (downloading)
            {
                if (downloading.Contains(doc))
                {
                    return;
                }
                doc.Percent = 0;
                downloading.Add(doc);
            }
            doc.State = DownloaderState.Dowload;
            StartWorker();
            _signal.Set();
        }

        /// <summary>
        /// Deletes the downloaded files of doc (document, page text, thumbnail; a queued download is
        /// dropped). With resetUI the shelf items of doc go back to the not-downloaded look.
        /// </summary>
        public void DeleteDownload(DocumentResponse doc, bool resetUI)
        {
            if (doc == null)
            {
                return;
            }
            try
            {
                lock (downloading)
                {
                    // The document in transfer (first in the queue) stops its transfer or page text.
                    Cancelling = doc.Equals(downloading.FirstOrDefault());
                    downloading.Remove(doc);
                }
                doc.State = DownloaderState.Deleting;
                string file = doc.file;
                if (file != null && file.ToLower().EndsWith("mp4") && !file.Contains("@AE"))
                {
                    file = file.Insert(file.LastIndexOf('.'), "@AE");
                }
                if (file != null)
                {
                    FileUtils.deleteFileSafety(CommonConst.BOOK_DIR + file);
                    FileUtils.deleteFileSafety(CommonConst.BOOK_DIR + file + ".txt");
                    FileUtils.deleteFileSafety(CommonConst.BOOK_DIR + doc.file.Replace("@AE", "") + Connection.PARTIAL_EXTENSION);
                    FileUtils.deleteFileSafety(CommonConst.BOOK_DIR_THUMB + file.ToLower().Replace(".pdf", ""));
                    ThumbnailUtils.RemoveThumbnail(doc.file);
                    DataSyncService.removeBookmarkDoc(doc);
                }
                doc.State = DownloaderState.Deleted;
            }
            finally
            {
                Cancelling = false;
            }
            if (resetUI)
            {
                foreach (GroupBookShelfBase item in doc.UIs().OfType<GroupBookShelfBase>().ToList())
                {
                    item.ResetUI();
                }
            }
        }

        /// <summary>
        /// Closes the download control dialog (pause / stop of a download) if one is open.
        /// </summary>
        public void closeDownloadControlDialog()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Name == "frmComfirm").ToList())
            {
                form.BeginInvoke(new Action(form.Close));
            }
        }

        private bool IsExpired(DocumentResponse doc)
        {
            if (MasterServices.BookshelfManager.IsExpiredDocument(doc.key) == DOCSTATUS.EXPIRED)
            {
                return true;
            }
            long expireAt;
            return long.TryParse(doc.expire_at, out expireAt) && expireAt > 0
                && expireAt < (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        private void StartWorker()
        {
            lock (_signal)
            {
                if (_worker != null)
                {
                    return;
                }
                _worker = new Thread(Work);
                _worker.IsBackground = true;
                _worker.Name = "DownloadAll";
                _worker.Start();
            }
        }

        private void Work()
        {
            while (!isInterrupted)
            {
                DocumentResponse doc;
                lock (downloading)
                {
                    doc = downloading.FirstOrDefault();
                }
                if (doc == null)
                {
                    _signal.WaitOne();
                    continue;
                }
                try
                {
                    Download(doc);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    doc.State = DownloaderState.Error;
                }
                lock (downloading)
                {
                    downloading.Remove(doc);
                }
            }
            Disposed = true;
        }

        private void Download(DocumentResponse doc)
        {
            bool ok = new Connection().StartDownload(doc, true);
            if (isInterrupted || Cancelling || doc.State == DownloaderState.Deleting || doc.State == DownloaderState.Deleted)
            {
                return;
            }
            // The dictionary index of a PDF comes with it.
            DocumentResponse sqlite = doc.SQLite();
            if (ok && sqlite != null && !File.Exists(CommonConst.BOOK_DIR + sqlite.file))
            {
                ok = new Connection().StartDownload(sqlite, false);
            }
            if (!ok)
            {
                doc.State = DownloaderState.Error;
                return;
            }
            if (doc.file.ToLower().EndsWith("pdf") && !MasterServices.SessionManager.IsGuest)
            {
                doc.State = DownloaderState.Building;
                if (!BuildPageText(doc))
                {
                    doc.State = DownloaderState.Error;
                    return;
                }
                MasterServices.DataSyncService.StartSyncDoc(bookShelf.shelves, doc, bookShelf.srvat);
            }
            if (!FileUtils.CheckExists(doc))
            {
                doc.State = DownloaderState.Error;
                return;
            }
            System.Drawing.Image thumbnail = ThumbnailUtils.GetThumbnail(doc.file, doc.key);
            if (thumbnail != null)
            {
                foreach (GroupBookShelfBase item in doc.UIs().OfType<GroupBookShelfBase>().ToList())
                {
                    item.InvokeSetValue(() => item.UpdateImageThumbnail(thumbnail));
                }
            }
            doc.Percent = 100;
            doc.State = DownloaderState.Ended;
        }

        /// <summary>
        /// Writes the page text and labels of a downloaded PDF to "&lt;file&gt;.txt", encrypted the way
        /// TextPageUtils.ReadJson reads it.
        /// </summary>
        private bool BuildPageText(DocumentResponse doc)
        {
            string path = CommonConst.BOOK_DIR + doc.file;
            CustomFileStream stream = FileStreamManager.GetFileStream(path, FileMode.Open, doc.key);
            if (stream == null)
            {
                return false;
            }
            try
            {
                Evviria.PDF.Document pdf = new Evviria.PDF.Document();
                if (!pdf.Load(stream, "", 0))
                {
                    return false;
                }
                string json = TextPageUtils.CreateJsonObject(pdf, TextPageUtils.GetListPageLabel(stream), doc);
                pdf.Close();
                if (json == null || json == "isInterrupted")
                {
                    return false;
                }
                File.WriteAllText(path + ".txt", TextPageUtils.Encrypt(json, TEXT_FILE_KEY.Replace("@", doc.key)));
                return true;
            }
            finally
            {
                FileStreamManager.CloseFileStream(stream);
            }
        }

        /// <summary>
        /// Stops the queue (used at logout and exit); Disposed turns true once the worker has ended.
        /// </summary>
        public void Dispose()
        {
            isInterrupted = true;
            lock (downloading)
            {
                downloading.Clear();
            }
            lock (_signal)
            {
                if (_worker == null)
                {
                    Disposed = true;
                    return;
                }
            }
            _signal.Set();
        }
    }
}
