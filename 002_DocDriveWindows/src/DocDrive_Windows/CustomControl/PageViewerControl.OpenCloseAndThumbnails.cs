/*
 * Opens, closes and searches the PDF shown by this viewer control, builds its page thumbnails and
 * logs page views. OpenPDFFile takes a stream from the fast-access path or from the synced shelf
 * folder and loads it. In FDF mode with stored markers, it merges the latest stored FDF into a
 * temporary copy of the PDF, reloads that copy and walks its highlight annotations.
 * CloseDocumentAndFile saves _currPageIndex as the document's last opened page in the local
 * database, then releases the page cache, the document and the stream, and ClearContents builds on
 * it. Thumbnails are drawn on a BackgroundWorker that starts over when it is cancelled, and the
 * search methods each replace their previous result form.
 */
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.Interface.Windows;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Operation;
using DocDrive_Windows.Properties;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.Utils.ListView;
using DocDrive_Windows.Utils.Worker;
using DocDrive_Windows.WebAPI.WebResponse;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BackgroundWorker = System.ComponentModel.BackgroundWorker;
using DocDrive_Windows.Database;
using NHotkey.WindowsForms;
using NHotkey;
using Evviria.PDF.Annotations;
using System.Text;
using QRCoder;
using MetroFramework.Controls;
using PDFReader_Demo_CSharp.BLLayer.PDF;

namespace DocDrive_Windows.CustomControl
{
    public partial class PageViewerControl : UserControl, ISubscriber<CacheStreamDeleteEvent>
    {
        /// <summary>
        /// Shortcuts that read the shared MasterServices instances again on each access, so they
        /// follow any replacement of those services.
        /// </summary>
        private static SessionManager SessionManager => Service.MasterServices.SessionManager;
        private static DataSyncService DataSyncService => Service.MasterServices.DataSyncService;
        /// <summary>
        /// Handles a page chosen in the tree. The tree node's Name holds the zero-based page index
        /// as text.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            int pageIndex;
            // On a failed parse TryParse leaves pageIndex at 0, so logging is skipped but the jump
            // below still goes to the first page.
            if (Int32.TryParse(e.Node.Name, out pageIndex))
            {
                //Logging pageview
                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.DOCUMENT + Path.GetFileNameWithoutExtension(_documentResponse.name),
                    Category = GAEventCategory.CONTENT_ITEM,
                    Label = string.Format("{0}: {1} - {2}: {3}", "Item", e.Node.Text.Replace("\r", ""), "Page", pageIndex + 1)
                });

                // Sends the same page view to the app's own log, with the one-based page in
                // page_label and the zero-based index kept as text.
                Program.EventAggregator.PublishEvent(new SendLogData()
                {
                    loginid = SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.CONTENT_ITEM,
                    Event = GAEventAction.DOCUMENT + Path.GetFileNameWithoutExtension(_documentResponse.name),
                    os_version = DocConfigValue.getOSVersion(),
                    app_version = DocConfigValue.getAppVersion(),
                    tenant_name = "",
                    mode = "",
                    stack_trace = "",
                    filter_name = "",
                    document_name = _documentResponse.name,
                    page_label = "Page: " + (pageIndex + 1),
                    keyword = "",
                    label_title = string.Format("{0}: {1} - {2}: {3}", "Item", e.Node.Text.Replace("\r", ""), "Page", pageIndex + 1),
                    pageIndex = pageIndex + ""
                });
            }
            // Order matters: the page shown before the jump is saved to history first, so going
            // back returns to it.
            try
            {
                MasterServices.HistoryManager.SaveCurrentPageToHistory(CurrentPageIndex);
                URLRet urlRet = Operation.HistoryManager.GetClickedContentURL(CurrentPageIndex, true, _documentResponse);
                MasterServices.HistoryManager.SavePageToHistoryList(urlRet, ShelfId, DocumentResponse.key);
                // When the selection came from a key press the page is not jumped to again; the
                // flag is cleared after every selection so it affects only one event.
                if (!_isSelectedByKey) JumpToPage(pageIndex, true);
                _isSelectedByKey = false;
            }
            catch (Exception exception)
            {
                DLog.Writer.Error(exception, typeof(PageViewerControl).Name);
            }
        }

        /// <summary>
        /// If a worker is still running it is only asked to cancel; bw_RunWorkerCompleted then sees
        /// Cancelled and calls this method again, so a new run starts only after the old one has
        /// finished.
        /// </summary>
        private void CreateThumbnails()
        {
            if (bw.IsBusy)
            {
                bw.CancelAsync();
                return;
            }
            // A new worker is made for each run and the completion and work handlers are attached
            // before it starts.
            bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.WorkerReportsProgress = false;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.DoWork += bw_DoWork;
            bw.RunWorkerAsync();
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is true only when the DoWork handler set e.Cancel; ThumbnailUtils receives
            // the sender and e for that reason.
            if (e.Cancelled)
            {
                CreateThumbnails();
            }
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and fills _lvThumbnails for every page, passing the page
            // labels read in OpenPDFFile.
            ThumbnailUtils.GetThumbnailOfAllPageFromPDF(_documentResponse.file, _pdfDocument.CountPages(), _lvThumbnails, sender, e, listPageLabel);
        }

        /// <summary>
        /// Puts the thumbnail list into the given panel. The list is created and filled only on the
        /// first call; later calls reattach it and move focus to the current page.
        /// </summary>
        public void ShowThumbnail(Panel panel)
        {
            // Nothing is shown until a document is loaded, because generation needs its page
            // count.
            if (_pdfDocument == null) return;

            panel.Controls.Clear();
            if (_lvThumbnails == null)
            {
                _lvThumbnails = ThumbnailUtils.CreateManagedListView(this);
                _lvThumbnails.SetDrawBookmark(true);
                panel.Controls.Add(_lvThumbnails);
                CreateThumbnails();
            }
            else
            {
                panel.Controls.Add(_lvThumbnails);
                // A CurrentPageIndex of -1 means no page is current yet, so the first thumbnail
                // gets focus. An index beyond the items already drawn moves focus nowhere.
                if (CurrentPageIndex == -1 && _lvThumbnails.Items.Count > 0)
                {
                    _lvThumbnails.Items[0].Focused = true;
                    _lvThumbnails.EnsureVisible(0);
                }
                else if (CurrentPageIndex > -1 && _lvThumbnails.Items.Count > CurrentPageIndex)
                {
                    _lvThumbnails.Items[CurrentPageIndex].Focused = true;
                    _lvThumbnails.EnsureVisible(CurrentPageIndex);
                }
                _lvThumbnails.Refresh();
            }
        }

        /// <summary>
        /// Opens the current document and returns false if the PDF engine cannot load it. Any
        /// document that is already open is closed first, which also saves its last page.
        /// </summary>
        public bool OpenPDFFile()
        {
            if (_pdfDocument != null) CloseDocumentAndFile();

            // The shelf id used to look up stored FDF markers is source_shelf_id when it is set,
            // and ShelfId otherwise.
            var shelfId = _documentResponse.source_shelf_id == null ? _documentResponse.ShelfId : _documentResponse.source_shelf_id.ToString();
            if (isFastAccess)
            {
                _fileStream = FileUtils.OpenFileFromPath(_filePath);
            }
            else
            {
                // Waits for this shelf's sync to finish before the file is opened, then opens a
                // managed stream tied to the document key.
                DataSyncService.WaitSyncComplete(ShelfId, true);
                _fileStream = FileStreamManager.GetFileStream(CommonConst.BOOK_DIR + _documentResponse.file, FileMode.Open, _documentResponse.key);
            }
            if (_fileStream == null) GC.Collect();
            _pdfDocument = new Evviria.PDF.Document();
            // Page labels live next to the book file with ".txt" appended, read using the document
            // key; when that file is absent listPageLabel is left as it was.
            String listPageLabelPath = CommonConst.BOOK_DIR + _documentResponse.file + ".txt";
            if (File.Exists(listPageLabelPath))
            {
                listPageLabel = TextPageUtils.ReadJson(listPageLabelPath, _documentResponse.key);
            }
            bool res = _pdfDocument.Load(_fileStream, "", 0);
            List<ValMarker> listFdfInDB = FdfUtils.GetListFdfInDB(shelfId, _documentResponse.key);
            int countPagesPDF = 0;
            bool is_sync_via_fdf = false;
            // Example for file "abc.pdf": the FDF goes to "abc.fdf", the temporary PDF to
            // "pdfabc.pdf" and the merged PDF to "fdfabc.pdf", all in BOOK_DIR.
            string fileFDF = CommonConst.BOOK_DIR + _documentResponse.file.Replace(".pdf", ".fdf");
            string filePDFTMP = CommonConst.BOOK_DIR + "pdf" + _documentResponse.file;
            string filePDFFTMP = CommonConst.BOOK_DIR + "fdf" + _documentResponse.file;
            int lastPageOpend = 0;
            var doc = DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbDocs.ToList().FirstOrDefault(a => a.Key.Equals(_documentResponse.key)));
            // FDF merging happens only in FDF mode, and only when the newest stored marker record
            // has content; only that last record is used.
            if (_enableEvviria == ApplicationType.FDF && listFdfInDB.Count > 0 && listFdfInDB.Last().@string != null)
            {
                ImportMarker();
                // The stored FDF is Base64 text; it is decoded and written over any earlier FDF
                // file.
                byte[] bytes = Convert.FromBase64String(listFdfInDB.Last().@string);
                FileStream fso = new FileStream(fileFDF, FileMode.Create, FileAccess.Write);
                fso.Write(bytes, 0, bytes.Length);
                fso.Close();
                _pdfDocument.SaveToFile(filePDFTMP, 4, null);
                // A stored last page of -1 is treated as page 0.
                if(doc != null) { 
                lastPageOpend = doc.Last_page_opened;
                    if (doc.Last_page_opened == -1) lastPageOpend = 0;
                }
                // _currPageIndex is set before closing because CloseDocumentAndFile writes it to
                // Last_page_opened, which keeps the remembered page. It is then reset to 0 for the
                // merged document.
                _currPageIndex = lastPageOpend;
                CloseDocumentAndFile();
                _currPageIndex = 0;
                FSDKobject fsdKobject = new FSDKobject();
                //Open PDF File
                fsdKobject.openPDFFile(filePDFTMP);
                // The page count is taken from the temporary copy before the FDF is merged, and it
                // bounds the highlight scan below.
                PDFReader_Demo_CSharp.BLLayer.PDF.Document docTmp = fsdKobject.getDocument();
                countPagesPDF = fsdKobject.getDocument().GetPageCount();
                //FDF File To Document
                fsdKobject.FDFFileToDocument(fileFDF, docTmp);
                //Save PDF File
                fsdKobject.SavePDFFile(filePDFFTMP);
                //Close PDF file
                fsdKobject.CloseDocumentAndFile();
                // The unmerged copy is deleted; the merged file stays and is loaded in place of
                // the original stream.
                FileUtils.deleteFileSafety(filePDFTMP);
                is_sync_via_fdf = true;
                _pdfDocument = new Evviria.PDF.Document();
                res = _pdfDocument.LoadFromFilePath(filePDFFTMP, null, 1);

            }
            // Copying is allowed only when the document's Param holds a string_copy line set to
            // "1". A missing document, a missing Param or any other value turns it off.
            if (doc == null || doc.Param == null)
            {
                _frmViewer.CheckCopy = false;
            }
            else
            {
                // Param is read line by line, and a later string_copy line overrides an earlier
                // one. Example: the line  "string_copy": "1"  splits at ':' into a value that
                // trims to "1" with quotes, so copying is turned on.
                var par = doc.Param.Split(new[] { "\r\n" }, StringSplitOptions.None);
                for (int i = 0; i < par.Length; i++)
                {
                    if (par[i].Contains("string_copy"))
                    {
                        var pStr1 = par[i].Split(':');
                        if (pStr1[1].Trim().Equals("\"0\""))
                        {
                            _frmViewer.CheckCopy = false;
                        }
                        else if (pStr1[1].Trim().Equals("\"1\""))
                        {
                            _frmViewer.CheckCopy = true;
                        }
                        else
                        {
                            _frmViewer.CheckCopy = false;
                        }
                    }
                }
            }
            // The tree view is built before the load result is checked.
            CreateTreeView();
            if (!res)
            {
                // A failed load closes everything again, which also saves the current page index.
                CloseDocumentAndFile();
                return false;
            }
            pageManager = new PageManagerUtils(this, _pdfDocument);

            // Without an FDF merge there are no imported highlights to read, so the method ends
            // here.
            if (!is_sync_via_fdf) 
            {
                return true;
            }
            List<AnnotType> anns = new List<AnnotType>();
            anns.Add(AnnotType.Highlight);
            // Only Highlight annotations are read. Their contents are split on ':', with the
            // colour name at index 1, the range at index 2 and an optional page label at index 3.
            for(int i = 0; i< countPagesPDF; i++)
            {
                Evviria.PDF.Page _tmpPage = pageManager.GetPage(i);
                if (_tmpPage != null)
                {
                    int _annCount = _tmpPage.CountAnnots(anns);
                    for(int j = 0; j< _annCount; j++)
                    {
                        Highlight hlt = (Highlight)_tmpPage.GetAnnot(anns, j);
                        // Highlights without contents are skipped.
                        if (hlt == null || hlt.GetContents() == null ) continue;
                        ValMarker valMarker = new ValMarker();
                        string[] props = hlt.GetContents().Split(':');
                        // Example: contents "x:Red:10-20:iv" give colour Red, range "10-20" and
                        // label "iv". Without a fourth part the label becomes the one-based page
                        // number, and fewer than three parts skip the highlight.
                        if (props.Count() > 2)
                        {
                            valMarker.page = i;
                            valMarker.pageLabel = props.Count() > 3 ? props[3] : (i +1) + "";
                            valMarker.range = props[2];
                            valMarker.point = hlt.GetRect().Left.ToString() + "," + hlt.GetRect().Top.ToString();
                            switch (props[1].Trim())
                            {
                                case "Black":
                                    valMarker.color = (int)ColorType.Black;
                                    break;
                                case "Red":
                                    valMarker.color = (int)ColorType.Red;
                                    break;
                                case "Blue":
                                    valMarker.color = (int)ColorType.Blue;
                                    break;
                                case "Green":
                                    valMarker.color = (int)ColorType.Green;
                                    break;
                                // An unknown colour name leaves the marker's colour at its default
                                // value.
                                default:
                                    break;
                            }
                            valMarker.key = System.Guid.NewGuid().ToString();
                            // The highlight subject is stored as Base64 UTF-8 text, and
                            // text_base64 = 1 marks it as encoded.
                            valMarker.@string = Convert.ToBase64String(Encoding.UTF8.GetBytes(hlt.GetSubject()));
                            valMarker.text_base64 = 1;
                            // SyncContent is called once for each highlight read.
                            _frmViewer.SyncContent();
                        }
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Hides the caret on the picture box and disposes its image, so the bitmap memory is freed
        /// now and not left to the finalizer.
        /// </summary>
        private void ReleasePictureBox(PictureBox pb)
        {
            WindowsAPI.HideCaret(pb.Handle);
            if (pb.Image != null)
            {
                pb.Image.Dispose();
                pb.Image = null;
            }
        }

        /// <summary>
        /// Tears down the view: releases both page images, closes the document and saves its last
        /// page, closes the search form and drops cached thumbnails for this file. It then logs a
        /// closing screen view.
        /// </summary>
        public void ClearContents()
        {
            ReleasePictureBox(_pbLeft);
            ReleasePictureBox(_pbRight);
            CloseDocumentAndFile();
            if (FormSearch != null && !FormSearch.IsDisposed)
            {
                FormSearch.Dispose();
                FormSearch = null;
            }
            ThumbnailUtils.ClearMemory(_documentResponse.file);
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.screenview,
                Document = _documentResponse.name,
                NumberPage = (oldPage == -1 ? 0 : oldPage) + 1,
                SessionStart = false
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.SCREENVIEW,
                event_type = "",
                Event = "",
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = "",
                filter_name = "",
                document_name = _documentResponse.name,
                page_label = (oldPage == -1 ? 0 : oldPage) + 1 + "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
        }

        /// <summary>
        /// Runs ClearContents on the UI thread, so it can be called from any thread.
        /// </summary>
        public void control_ClearContents()
        {
            InvokeSetValue(() =>
            {
                ClearContents();
            });
        }

        /// <summary>
        /// When called from another thread the action is queued with BeginInvoke and runs later;
        /// otherwise it runs at once. Exceptions from BeginInvoke or from the inline call are
        /// swallowed, but an exception inside a queued action is not caught here.
        /// </summary>
        public void InvokeSetValue(Action action)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(action);
                }
                else action();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Records _currPageIndex as this document's last opened page, adding a database row built
        /// from the document response when none exists. It then frees the page cache, the document
        /// and the stream, and returns true.
        /// </summary>
        public bool CloseDocumentAndFile()
        {
            DataContextService.SafeCall(() =>
            {
                try
                {
                // The whole DbDocs table is loaded and searched in memory by key.
                var doc = DBHelper.GetCurrentContext().DbDocs.ToList().FirstOrDefault(a => a.Key.Equals(_documentResponse.key));
                if (doc != null)
                {
                    doc.Last_page_opened = _currPageIndex;
                }
                else
                {
                    doc = new DbDoc()
                    {
                        Key = _documentResponse.key,
                        Name = _documentResponse.name,
                        Ext = _documentResponse.ext,
                        File = _documentResponse.file,
                        Md5 = _documentResponse.md5,
                        Size = Convert.ToString(_documentResponse.size),
                        Created_at = _documentResponse.created_at,
                        LocalFilePath = CommonConst.BOOK_DIR + _documentResponse.file,
                        Param = _documentResponse.param?.ToString(),
                        Last_page_opened = _currPageIndex,
                    };
                    DBHelper.GetCurrentContext().DbDocs.Add(doc);
                }

                DBHelper.GetCurrentContext().SaveChanges();
                }
                finally
                {
                // The finally block releases the page cache, the document and the stream even when
                // the database save throws. Each field is set to null so a second call does
                // nothing here.
                if (pageManager != null)
                {
                    pageManager.RemoveCacheTextPage(-10, PageMode.None);
                }
                if (_pdfDocument != null)
                {
                    _pdfDocument.Close();
                    _pdfDocument = null;
                }
                if (_fileStream != null)
                {
                    FileStreamManager.CloseFileStream((CustomFileStream)_fileStream);
                    _fileStream = null;
                }
                }
            });
            // save information doc đã mở lần cuối
            return true;
        }

        /// <summary>
        /// Searches the dictionary indexes of the shelf's documents. Null or blank text is ignored,
        /// and any open dictionary result form is replaced.
        /// </summary>
        private void SearchFullText(string text, SearchBackgroundWorker.SearchType type)
        {
            if (text != null && !text.Trim().Equals(""))
            {
                if (FormDictionarySearch != null && !FormDictionarySearch.IsDisposed)
                {
                    FormDictionarySearch.Dispose();
                }

                FormDictionarySearch = new frmDictionaryList();
                FormDictionarySearch.SetParentControl(this);
                FormDictionarySearch.SetParentView(_frmViewer);
                FormDictionarySearch.Owner = _frmViewer;

                // Only documents whose SQLite() result is not null take part, and .sqlite files
                // themselves are left out.
                var items = DownloadAll.Instance.bookShelf.docs.Where(doc => doc.SQLite() != null && Path.GetExtension(doc.name) != ".sqlite").ToList();
                FormDictionarySearch.docs = items.ToList();
                FormDictionarySearch.SearchText(text, type);
            }
        }

        /// <summary>
        /// Attaches a document's search index to it and returns the same instance. The index is the
        /// shelf entry whose name matches the document name with ".pdf" replaced by
        /// "_index.sqlite", ignoring case. Example: "Manual.PDF" matches "manual_index.sqlite".
        /// With no match, null is set.
        /// </summary>
        private DocumentResponse SQLite(DocumentResponse doc)
        {
            DocumentResponse sqlite = DownloadAll.Instance.bookShelf.docs.Where(document => document.name.ToLower().Contains("_index.sqlite") && document.name.ToLower().Equals(doc.name.ToLower().Replace(".pdf", "_index.sqlite"))).FirstOrDefault();
            doc.setSQLFile(sqlite);
            return doc;
        }

        /// <summary>
        /// Lists shelf documents for the given filter. With the Document filter the DOCUMENT array
        /// keeps documents whose extension is in it; without a filter, extensions in
        /// IGNORE_DOCUMENT are dropped.
        /// </summary>
        private List<DocumentResponse> GetLstDocOfShelfDownloaded(int shelfIndex, FilterDoc type, Boolean isGuest, bool isDisplayDownloaded)
        {
            string[] ignore = null;

            if(type == FilterDoc.Document)
            {
                ignore = DOCUMENT;
            }

            // Guests get documents from the whole bookshelf with no shelf check. Their unfiltered
            // list also skips attaching SQLite indexes.
            if (isGuest)
            {
                if (ignore != null)
                    return DownloadAll.Instance.bookShelf.docs.Select(d => SQLite(d)).Where(d => ignore.Contains((d.ext))).ToList();

                return DownloadAll.Instance.bookShelf.docs.Where(d => !IGNORE_DOCUMENT.Contains(d.ext)).ToList();
            }

            // With isDisplayDownloaded set, a document must also exist on disk according to
            // FileUtils.CheckExists.
            if (isDisplayDownloaded)
            {
                // Results keep the order of the keys in the shelf's docs list; shelfIndex must be
                // a valid index into shelves.
                if (ignore != null)
                    return DownloadAll.Instance.bookShelf.docs.Where(d => DownloadAll.Instance.bookShelf.shelves[shelfIndex].docs.Contains(d.key) && ignore.Contains(d.ext) && FileUtils.CheckExists(d)).Select(d => SQLite(d)).OrderBy(d => DownloadAll.Instance.bookShelf.shelves[shelfIndex].docs.IndexOf(d.key)).ToList();

                return DownloadAll.Instance.bookShelf.docs.Where(d => DownloadAll.Instance.bookShelf.shelves[shelfIndex].docs.Contains(d.key) && !IGNORE_DOCUMENT.Contains(d.ext) && FileUtils.CheckExists(d)).Select(d => SQLite(d)).OrderBy(d => DownloadAll.Instance.bookShelf.shelves[shelfIndex].docs.IndexOf(d.key)).ToList();
            }

            if(ignore != null)
                return DownloadAll.Instance.bookShelf.docs.Where(d => DownloadAll.Instance.bookShelf.shelves[shelfIndex].docs.Contains(d.key) && ignore.Contains(d.ext)).Select(d => SQLite(d)).OrderBy(d => DownloadAll.Instance.bookShelf.shelves[shelfIndex].docs.IndexOf(d.key)).ToList();

            return DownloadAll.Instance.bookShelf.docs.Where(d => DownloadAll.Instance.bookShelf.shelves[shelfIndex].docs.Contains(d.key) && !IGNORE_DOCUMENT.Contains(d.ext)).Select(d => SQLite(d)).OrderBy(d => DownloadAll.Instance.bookShelf.shelves[shelfIndex].docs.IndexOf(d.key)).ToList();
        }

        /// <summary>
        /// Starts a text search in the open document. Empty text is ignored, and any earlier search
        /// form is disposed and replaced.
        /// </summary>
        public void SearchText(string text)
        {
            if (text.Length == 0)
            {
                return;
            }
            if (FormSearch != null)
            {
                FormSearch.Dispose();
            }
            FormSearch = new frmSearchListBookViewer();
            FormSearch.SetParentControl(this);
            FormSearch.SetParentView(_frmViewer);
            FormSearch.Owner = _frmViewer;
            FormSearch.Show();
            
            // The form gets the loaded document before searching and starts from the current page.
            // The viewer's control buttons stay disabled while it is open.
            FormSearch.Document = _pdfDocument;
            FormSearch.SearchTextAdvanced(text, CurrentPageIndex);
            FormViewerContain.SetEnableControlButton(false);
        }
    }
}
