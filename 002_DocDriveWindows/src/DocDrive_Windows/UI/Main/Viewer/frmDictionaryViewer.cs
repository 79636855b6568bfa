/*
 * Shows one dictionary search hit (its title and commentary) in a small popup, and hands that
 * hit's document and page to the main document viewer when any of its labels is clicked.
 * SetViewData must run before openPage, because openPage reads the page and document key it
 * stores, and docs must be assigned before GetDoc is used. openPage logs the tap to analytics and
 * to the usage log, may queue the document for download, and drops an expired document along with
 * its viewer tab. It opens a viewer tab only when the bookshelf entry's download state is Ended.
 * The showed flag links the Deactivate handler to the download notice, so losing focus closes the
 * popup except while that notice is up.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Operation;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.ListView;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.Utils.Worker;
using DocDrive_Windows.WebAPI;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.Viewer
{
    public partial class frmDictionaryViewer : CustomMetroForm
    {
        private PageViewerControl _currentControl;
        private frmViewer _frmViewer;
        private string page = "";
        private string docKey = "";
        /// <summary>
        /// Search hits that the page-navigation helpers scan; ClearSearchResult empties it.
        /// </summary>
        private List<SearchItem> listdata = new List<SearchItem>();
        private LazyListView _resultList = null;
        public LazyListView ResultList
        {
            get { return _resultList; }
            set { _resultList = value; }
        }
        private frmDictionaryList _frmDicList;
        /// <summary>
        /// True once the form has loaded, and while it is true, deactivation closes the form;
        /// openPage clears it for as long as the modal download notice is open.
        /// </summary>
        private bool showed;
        private ProgressForm progress = new ProgressForm(null, TextResourceUtils.GetResourceByResourceName("Loading"));

        public frmDictionaryViewer(frmDictionaryList frmDicList)
        {
            _frmDicList = frmDicList;
            this.InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.Icon = FormFactory.GetIconOfTarger();
            this.backToDicList.Click += BackToDicList_Click;
            this.OpenDicPage.Click += OpenDicPage_Click;
            this.Resize += FrmDictionaryViewer_Resize;
            // Pins the open label to the right edge with x = form width − label width − right
            // padding, e.g. 900 − 94 − 20 = 786; the resize handler repeats this so the label
            // follows the edge.
            OpenDicPage.Location = new System.Drawing.Point(this.Width - OpenDicPage.Width - this.Padding.Right, OpenDicPage.Location.Y);
        }
        private void FrmDictionaryViewer_Resize(object sender, EventArgs e)
        {
            // Same right-edge placement as in the constructor, rerun on every resize.
            OpenDicPage.Location = new System.Drawing.Point(this.Width - OpenDicPage.Width - this.Padding.Right, OpenDicPage.Location.Y);
        }
        public void SetViewData(List<SearchItem> Viewdata)
        {
            // Only the first hit is shown, and an empty list throws ArgumentOutOfRangeException;
            // page and docKey are kept for openPage.
            this.Text = Viewdata[0].Title;
            title.Text = Viewdata[0].Title;
            commentary.Text = Viewdata[0].CommentaryText;
            page = Viewdata[0].Page;
            docKey = Viewdata[0].Doc_Key;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
        }

        public void ClearSearchResult()
        {
            listdata.Clear();
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        public void SetParentControl(PageViewerControl parentControl)
        {
            _currentControl = parentControl;
        }

        public void SetParentView(frmViewer frmViewer)
        {
            _frmViewer = frmViewer;
        }

        /// <summary>
        /// Forwards to the parent viewer, and does nothing when SetParentView has not been called.
        /// </summary>
        public void EnabledSearch(bool isEnable)
        {
            if (_frmViewer != null)
                _frmViewer.EnabledSearch(isEnable);
        }

        /// <summary>
        /// Scans forward one page at a time and increments before each lookup, so currPage itself
        /// is never returned; e.g. with hits on pages 3 and 7 and currPage 3 it checks 4, 5, 6, 7
        /// and returns 7, and with no later hit it runs past totalPage and returns -2. Each hit's
        /// Page string must parse as an integer or int.Parse throws; docKey is not used.
        /// </summary>
        public int GetNextPageSearch(int currPage, int totalPage, string docKey)
        {
            SearchItem it = null;
            while (it == null && currPage <= totalPage)
            {
                currPage++;
                it = listdata.FirstOrDefault(a => int.Parse(a.Page) == currPage);
            }

            if (it == null)
                return -2;
            return int.Parse(it.Page);
        }

        /// <summary>
        /// Walks down from currPage looking for an earlier page that has a hit, and returns that
        /// page, or -2 once the count drops below zero; Page strings must parse as integers.
        /// </summary>
        public int GetPreviousPageSearch(int currPage, string docKey)
        {
            SearchItem it = null;
            while (it == null && currPage >= 0)
            {
                currPage--;
                it = listdata.FirstOrDefault(a => int.Parse(a.Page) == currPage);
            }
            if (it == null)
                return -2;
            return int.Parse(it.Page);
        }

        private void frmDictionaryViewer_Deactivate(object sender, EventArgs e)
        {
            // Closes the popup as soon as it loses focus after loading; the flag is false while
            // openPage's download notice is showing, so that notice taking focus does not close
            // this form.
            if (showed)
                this.Close();
        }
        public DocumentResponse GetDoc(string key)
        {
            // docs must be set first, because Where on a null list throws; the query itself is
            // never null, and when keys repeat the first match wins.
            IEnumerable<DocumentResponse> query = docs.Where(document => document.key.Equals(key));
            if (query != null && query.Count() > 0)
            {
                return query.First();
            }
            return null;
        }
        private void BackToDicList_Click(object sender, EventArgs e)
        {
            // Shows the results list again.
            _frmDicList.Visible = true;
        }
        private void OpenDicPage_Click(object sender, EventArgs e)
        {
            // The title, the commentary and the open label all lead to the same openPage.
            openPage();
        }
        private void title_Click(object sender, EventArgs e)
        {
            openPage();
        }
        private void commentary_Click(object sender, EventArgs e)
        {
            openPage();
        }
        private void openPage()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Logs the tap twice: once as an analytics event and once as a usage-log record
                // with the same category and action, with unused fields sent as empty strings.
                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.TAP_BUTTON_SEARCH,
                    Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                    Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
                });

                //send log search button
                Program.EventAggregator.PublishEvent(new SendLogData()
                {
                    loginid = Service.MasterServices.SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = Service.MasterServices.SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                    Event = GAEventAction.TAP_BUTTON_SEARCH,
                    os_version = DocConfigValue.getOSVersion(),
                    app_version = DocConfigValue.getAppVersion(),
                    tenant_name = "",
                    mode = "",
                    stack_trace = "",
                    filter_name = "",
                    document_name = "",
                    page_label = "",
                    keyword = "",
                    label_title = "",
                    pageIndex = ""
                }); ;

                // doc comes from the docs given to this form and docInfo from the download
                // bookshelf; if the document is missing from the bookshelf, docInfo is null, and
                // the exception that follows is logged by the catch below.
                DocumentResponse doc = GetDoc(docKey);
                DocumentResponse docInfo = DownloadAll.Instance.bookShelf.docs.FirstOrDefault(n => n.key == docKey);

                //check doc download complete
                if (doc == null || (doc.State != DownloaderState.Building && doc.State != DownloaderState.Working && doc.State != DownloaderState.Ended))
                {
                    // Builds the download URL from the server address, the book download path and
                    // a "?file=" query holding the file name, starts the byte-count download for
                    // that file, then queues the item for background download.
                    string downloadPath = APIManager.GetServerURL() + BookshelfService.DOWNLOAD_BOOK_PATH;
                    docInfo.DownLoadURL = APIManager.BuildStringRequestURL(downloadPath, "?file=" + docInfo.file);
                    DownLoadCountByteManage.getInstance().startDowloadFile(docInfo.file, docInfo.DownLoadURL);

                    // register background task to start downloading
                    DownloadAll.Instance.addItem(docInfo);
                }

                // From here on, the bookshelf entry is used, so its State decides what happens
                // next.
                doc = docInfo;

                //check document is expired or not
                BookshelfManager shelfManager = MasterServices.BookshelfManager;

                // An expired document is removed from the shelf, its tab is closed in the viewer
                // if one exists, and nothing is opened.
                if (shelfManager.IsExpiredDocument(doc.key) == DocConfig.DOCSTATUS.EXPIRED)
                {
                    shelfManager.RemoveDocumentItemWhenExpired(doc);
                    frmViewer viewer = (frmViewer)FormFactory.GetBookViewerForm();
                    if (viewer != null)
                    {
                        viewer.RemoveTab(doc.key);
                    }

                    return;
                }

                Console.WriteLine(docInfo.State);

                // Only Ended opens the document; Working and Building show a notice, while
                // Prepared, Pausing, Canceled and Abort take no action here.
                switch (docInfo.State)
                {
                    case DownloaderState.Working:
                    case DownloaderState.Building:
                        // Cleared so that the deactivation caused by the modal notice does not
                        // close this form, and set again once the notice is dismissed.
                        showed = false;
                        frmConfirmYesNo confirmDialog = new frmConfirmYesNo("", "対象コンテンツをダウンロード中です。", true);
                       
                        // Sends this popup behind so the modal notice appears on top.
                        this.SendToBack();
                        confirmDialog.BringToFront();
                        confirmDialog.ShowDialog();
                        confirmDialog.Dispose();
                        showed = true;
                        break;
                    case DownloaderState.Prepared:
                    case DownloaderState.Pausing:
                    case DownloaderState.Canceled:
                    case DownloaderState.Abort:
                        {

                        }
                        break;
                    case DownloaderState.Ended:

                        // Close detail form
                        this.Close();

                        // open viewer
                        frmViewer v = (frmViewer)FormFactory.GetBookViewerForm();
                        // The popup is closed first; the viewer then gets a tab for doc opened at
                        // the stored page (e.g. "12" opens page 12), receives the shared search
                        // results, and is brought forward and rendered. page must parse as an
                        // integer.
                        v.AddTabToTablist(doc, null, int.Parse(page), true);
                        v.PageViewerControl.SetSearchResults(ListViewUtils.ResultSet);

                        v.BringToFront();
                        v.PageViewerControl.RenderPageToForm();
                        Cursor.Current = Cursors.Default;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is logged here and not rethrown.
                DLog.Writer.Error(ex, typeof(frmDictionaryViewer).Name);
            }
        }
        private void frmDictionaryViewer_Load(object sender, EventArgs e)
        {
            this.showed = true;
        }

        private Font itemfont;

        /// <summary>
        /// Disposes the designer's components; this cleanup is skipped when components is null, but
        /// base disposal always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                if (itemfont != null)
                {
                    itemfont.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
