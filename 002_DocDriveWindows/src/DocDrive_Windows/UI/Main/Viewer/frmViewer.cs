/*
 * Shows open documents as tabs, each a TabPage backed by a PageViewerControl kept at the same
 * index in listPageViewerControl. The viewer of the selected tab is held in _viewerControl and
 * shown in the right panel of splitCover, while the left panel shows either a table of contents or
 * thumbnails. AddTabToTablist creates or reselects a tab, opens the PDF and picks its start page
 * from an explicit index, a URL or the last page stored in the local database. Tab switches pass
 * through Selecting and then Selected, which share flags to separate a close-button click from an
 * ordinary switch. Selected also re-checks expiry and swaps the visible viewer. Toolbar handlers
 * publish an analytics event and a log record, then forward the action to the current viewer;
 * closing the form saves annotation data, syncs queued shelves and deletes temporary files.
 */
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Operation;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.Utils.Shape;
using DocDrive_Windows.WebAPI;
using DocDrive_Windows.WebAPI.WebResponse;
using Microsoft.Win32;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using DocDrive_Windows_Lib.Utils;
using DocDrive_Windows.Model.Constant;

namespace DocDrive_Windows.UI.Main.Viewer
{
    /// <summary>
    /// Many methods look up a viewer and its tab by the same index, so tabBookList.TabPages and
    /// listPageViewerControl must be added to and removed from together.
    /// </summary>
    public class frmViewer : CustomMetroForm
    {
        /// <summary>
        /// Shared page history: Back jumps to HistoryPage when it is set, and the right-click menu
        /// on Back lists _historyList.
        /// </summary>
        private static HistoryManager HistoryManager => Service.MasterServices.HistoryManager;
        private static UriSchemeManager UriSchemeManager => Service.MasterServices.UriSchemeManager;
        /// <summary>
        /// Viewer of the tab being shown. It is null until AddTabToTablist or TabBookList_Selected
        /// assigns it, and several handlers use it without a null check.
        /// </summary>
        private PageViewerControl _viewerControl;
        /// <summary>
        /// One viewer per tab, in tab order; a new viewer is appended only at the end of
        /// AddTabToTablist, after its tab page already exists.
        /// </summary>
        private List<PageViewerControl> listPageViewerControl = new List<PageViewerControl>();
        private BookShelfResponse _bookShelf;
        private MetroForm _parentView;
        /// <summary>
        /// Font used to measure tab titles and history menu entries when they are shortened to fit.
        /// </summary>
        private Font _font = MetroFramework.MetroFonts.TabControl(MetroFramework.MetroTabControlSize.Medium, MetroFramework.MetroTabControlWeight.Light);
        /// <summary>
        /// Shelf ids queued by SyncContent with duplicates skipped; each one is synced in parallel
        /// when the form closes.
        /// </summary>
        private readonly List<String> _lstSyncShelf = new List<String>();
        /// <summary>
        /// Width limit passed with _font to CutStringByWidth for each history menu entry.
        /// </summary>
        private const int HISTORY_ITEM_MAX_LENGTH = 200;
        public Boolean IsFullScreen = false;
        /// <summary>
        /// Starts as an empty response, so CurrentDocument is not null before the first tab is
        /// opened.
        /// </summary>
        DocumentResponse _showDocument = new DocumentResponse();
        /// <summary>
        /// Set around the SelectedTab assignment in RemoveTab(int), so that TabBookList_Selected
        /// returns at once for that intermediate selection.
        /// </summary>
        private bool _RemovingTabNotChangeSelect = false;
        private bool _notSaveFDF = false;
        /// <summary>
        /// Tab that was current when Selecting fired; CloseTabViewer uses it to decide which tab
        /// stays selected after a close.
        /// </summary>
        private TabPage _oldTab = null;

        #region Control

        private Button btnGetBookmark;
        private Button btnAddBookmark;
        private Button btnEdit;
        private MetroFramework.Controls.MetroTextBox txtBoxSearch;
        private Button btnTableContent;
        private CustomControl.TabCustomControl tabBookList;

        public System.Windows.Forms.Button btnBack;

        private MetroFramework.Controls.MetroLabel lblHeader;
        private TableLayoutPanel tableContent;
        private Button btnSearchText;
        private Button btnThumbnail;
        private Boolean _disablePageMove = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitCover;
        public System.Windows.Forms.Button btnZoomIn;
        public System.Windows.Forms.Button btnZoomOut;
        public System.Windows.Forms.Button btnResetZoom;
        private MetroFramework.Components.MetroStyleManager styleManager;
        private MetroFramework.Components.MetroToolTip tooltipMenu;
        private System.Windows.Forms.ContextMenuStrip mnuHistoryRightClick;
        private DocDrive_Windows.CustomControl.MyPanel pnlFullScreenTip;
        private MetroFramework.Controls.MetroLabel lbFullScreenTip;

        #endregion Control

        /// <summary>
        /// True while CloseTabViewer is removing a tab. It stops a second removal and keeps
        /// Selecting from calling CloseTabViewer again for the selection change that the removal
        /// itself causes.
        /// </summary>
        private bool isDeleteBySelectTab = false;
        /// <summary>
        /// True when the close started from the mouse handler on the tab strip rather than from
        /// Selecting; TabBookList_Selected then does its full work even though a close is in
        /// progress.
        /// </summary>
        private bool isDeleteByButton = false;

        private bool is_selected_bookmark = false;
        /// <summary>
        /// Search result form; it is re-searched when an open document turns out to be expired, and
        /// it is handed on to PageViewerControl.
        /// </summary>
        private DocDrive_Windows.UI.Main.Bookshelf.frmSearchList fromSearchlist;
        /// <summary>
        /// Window size saved on entering full screen and restored on leaving it.
        /// </summary>
        private System.Drawing.Size oldWindownSize;
        public bool CheckCopy = false;
        /// <summary>
        /// Set only by the file-path constructor; it makes AddTabToTablist build viewers from
        /// _filePath.
        /// </summary>
        private bool isFastAccess = false;
        /// <summary>
        /// Side-panel state: the two button handlers keep at most one of these true, and
        /// TabBookList_Selected reapplies them to each tab it shows.
        /// </summary>
        private bool _isTableContent = false;
        private bool _isThumbnail = false;

        /// <summary>
        /// Document of the tab being shown; AddTabToTablist and TabBookList_Selected update it, and
        /// SyncContent and the bookmark button read its ShelfId.
        /// </summary>
        public DocumentResponse CurrentDocument
        {
            get { return _showDocument; }
            set { _showDocument = value; }
        }
        public bool Is_selected_bookmark
        {
            get { return is_selected_bookmark; }
            set{ is_selected_bookmark = value;}
        }
        /// <summary>
        /// Write-only: it sets the search box text without running a search.
        /// </summary>
        public string SearchValue
        {
            set{ txtBoxSearch.Text = value; }
        }

        /// <summary>
        /// Default setup: the wheel turns pages, a close-button check runs on mouse up over the tab
        /// strip, and tooltips are localized. It subscribes to the static
        /// SystemEvents.UserPreferenceChanging, which FormClosing unsubscribes again. The bookshelf
        /// form becomes the owner, so in WinForms this viewer stays above it and is minimized and
        /// closed with it.
        /// </summary>
        public frmViewer()
        {
            InitializeComponent();
            this.Icon = FormFactory.GetIconOfTarger();
            this.KeyPreview = true;
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.frmViewer_MouseWheel);
            tabBookList.MouseUp += TabBookList_CustomCloseButton;
            btnSearchText.Click += btnSearchText_Click;
            UpdateTextResource();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            is_selected_bookmark = false;
            SystemEvents.UserPreferenceChanging += SystemEvents_UserPreferenceChanging;

            pnlFullScreenTip.IsAutoClose = true;

            ControlBox = true;

            this.Owner = (frmBookShelfUI)FormFactory.GetBookShelfForm(null);

            oldWindownSize = this.Size;
            _notSaveFDF = false;
        }

        /// <summary>
        /// Returns true when a viewer for doc.key is already open, first selecting its tab unless
        /// it is already the current document; returns false for a null doc or when no viewer
        /// matches. The tab index comes from the viewer's position in listPageViewerControl, which
        /// depends on the list and the tab pages staying aligned.
        /// </summary>
        public bool checkOpened(DocumentResponse doc)
        {
            if (doc == null)
            {
                return false;
            }

            List<PageViewerControl> lstThisDoc = listPageViewerControl.Where(x => x.ShowDocument.key.Equals(doc.key)).ToList();
            if (lstThisDoc.Count > 0)
            {
                PageViewerControl thisDocContainer = lstThisDoc.FirstOrDefault();
                if (thisDocContainer != null && !CurrentDocument.key.Equals(doc.key))
                {
                    tabBookList.SelectedIndex = listPageViewerControl.IndexOf(thisDocContainer);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recomputes the page mode for every open viewer when system preferences change, for
        /// example after a display change. Assigning CurrentPageIndex its own value runs the
        /// property setter again with the same page.
        /// </summary>
        private void SystemEvents_UserPreferenceChanging(object sender, UserPreferenceChangingEventArgs e)
        {
            DocConfig.PageMode pageMode = GetCurrentPageModeByScreen();
            foreach (PageViewerControl p in listPageViewerControl)
            {
                p.SetMaxPageMode(pageMode);
            }
            _viewerControl.CurrentPageIndex = _viewerControl.CurrentPageIndex;
        }

        /// <summary>
        /// Replaces the designer tooltips with localized text from TextResourceUtils; the second
        /// btnResetZoom call is the one that remains.
        /// </summary>
        private void UpdateTextResource()
        {
            tooltipMenu.SetToolTip(btnResetZoom, "100%");
            tooltipMenu.SetToolTip(btnGetBookmark, TextResourceUtils.GetResourceByResourceName("Bookmarks"));
            tooltipMenu.SetToolTip(btnSearchText, TextResourceUtils.GetResourceByResourceName("Search"));
            tooltipMenu.SetToolTip(txtBoxSearch, TextResourceUtils.GetResourceByResourceName("Search"));
            tooltipMenu.SetToolTip(btnTableContent, TextResourceUtils.GetResourceByResourceName("TableContent"));
            tooltipMenu.SetToolTip(btnThumbnail, TextResourceUtils.GetResourceByResourceName("Thumbnail"));
            tooltipMenu.SetToolTip(btnZoomIn, TextResourceUtils.GetResourceByResourceName("ZoomIn"));
            tooltipMenu.SetToolTip(btnZoomOut, TextResourceUtils.GetResourceByResourceName("ZoomOut"));
            tooltipMenu.SetToolTip(btnResetZoom, TextResourceUtils.GetResourceByResourceName("ResetZoom"));
            tooltipMenu.SetToolTip(btnBack, TextResourceUtils.GetResourceByResourceName("Back"));
            tooltipMenu.SetToolTip(btnEdit, TextResourceUtils.GetResourceByResourceName("Shape"));
            lbFullScreenTip.Text = TextResourceUtils.GetResourceByResourceName("FullScreenTip");
        }
        /// <summary>
        /// File path for the fast-access constructor; it is passed to each PageViewerControl that
        /// AddTabToTablist creates in that mode.
        /// </summary>
        string _filePath = "";
        /// <summary>
        /// Fast-access setup for opening a file path directly. Compared with the default
        /// constructor, the close-button check runs on mouse down, and there is no wheel handler,
        /// no localized tooltips, no preference subscription and no owner.
        /// </summary>
        public frmViewer(string filePath)
        {
            InitializeComponent();
            this.Icon = FormFactory.GetIconOfTarger();
            _filePath = filePath;
            isFastAccess = true;
            tabBookList.MouseDown += TabBookList_CustomCloseButton;
            btnSearchText.Click += btnSearchText_Click;
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
        }

        /// <summary>
        /// Picks the largest page mode for the screen. More than one monitor always gives Double. A
        /// single portrait virtual screen gives Single, for example 1080 wide by 1920 high, and
        /// 1920 by 1080 gives Double.
        /// </summary>
        public DocConfig.PageMode GetCurrentPageModeByScreen()
        {
            int width = SystemInformation.VirtualScreen.Width;
            int height = SystemInformation.VirtualScreen.Height;
            if (Screen.AllScreens.Length > 1)
            { 
                return DocConfig.PageMode.Double;
            }
            if (height > width)
            {
                return DocConfig.PageMode.Single;
            }
            return DocConfig.PageMode.Double;
        }

        /// <summary>
        /// Marks the close as started by the mouse handler before testing whether the pointer hit a
        /// tab's close button.
        /// </summary>
        private void TabBookList_CustomCloseButton(object sender, MouseEventArgs e)
        {
            isDeleteByButton = true;
            CloseTabViewer(e.Location);
        }

        /// <summary>
        /// Finds the tab whose close-button rectangle contains mousePoint and removes it, but never
        /// the last remaining tab. isDeleteBySelectTab is raised before the selection changes, so
        /// the Selecting event that change raises does not call back into this method. The tab page
        /// is removed first and then its viewer at the same index, which keeps the two lists
        /// aligned.
        /// </summary>
        private void CloseTabViewer(Point mousePoint)
        {
            for (int i = 0; i < this.tabBookList.TabPages.Count; i++)
            {
                Rectangle r = tabBookList.GetCloseButtonRectangle(i);
                if (r.Contains(mousePoint))
                {
                    if (tabBookList.TabPages.Count == 1)
                    {
                        break;
                    }
                    else
                    {
                        if (!isDeleteBySelectTab)
                        {
                            isDeleteBySelectTab = true;
                            // If the tab being closed is the one that was current, a neighbour
                            // takes over: the next tab, or the previous one when it is last.
                            // Otherwise the old current tab stays selected, or the first tab if it
                            // is gone. With tabs A, B, C and B current, closing B selects C;
                            // closing C while C is current selects B.
                            if (tabBookList.TabPages[i].Equals(_oldTab))
                            {
                                tabBookList.SelectedTab = (i + 1 < tabBookList.TabPages.Count) ? tabBookList.TabPages[i + 1] : tabBookList.TabPages[i - 1];
                            }
                            else
                            {
                                tabBookList.SelectedTab = (tabBookList.TabPages.IndexOf(_oldTab) != -1) ? _oldTab : tabBookList.TabPages[0];
                            }
                            tabBookList.TabPages.RemoveAt(i);
                            listPageViewerControl[i].control_ClearContents();
                            listPageViewerControl.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs before each tab change. It records the tab being left and, unless a close is
        /// already underway, checks whether the click landed on a close button, turning the cursor
        /// position into tab-strip coordinates. Every viewer's open search form is disposed on each
        /// switch.
        /// </summary>
        private void TabBookList_Selecting(object sender, TabControlCancelEventArgs e)
        {
            _oldTab = _currentTab;
            if (!isDeleteBySelectTab)
            {
                isDeleteByButton = false;
                CloseTabViewer(tabBookList.PointToClient(Cursor.Position));
            }
            foreach (PageViewerControl p in listPageViewerControl)
            {
                if (p.FormSearch != null && !p.FormSearch.IsDisposed)
                {
                    p.FormSearch.Dispose();
                }
            }
        }
        /// <summary>
        /// Starts as a placeholder page that belongs to no tab strip, so the first close finds it
        /// missing and falls back to the first tab.
        /// </summary>
        private TabPage _currentTab = new MetroFramework.Controls.MetroTabPage();

        /// <summary>
        /// Makes the newly selected tab the visible one. It exits early for RemoveTab's
        /// intermediate selection and for a selection raised by a close that started in Selecting,
        /// where it also clears that flag. The page name has the form shelfId@documentKey, so
        /// "12@abc" gives shelf "12" and document "abc". Clearing HistoryPage means a later Back
        /// closes the form instead of jumping to a page of the previous document.
        /// </summary>
        private void TabBookList_Selected(object sender, TabControlEventArgs e)
        {
            if (_RemovingTabNotChangeSelect)
                return;
            if (isDeleteBySelectTab && !isDeleteByButton)
            {
                isDeleteBySelectTab = false;
                return;
            }
            _currentTab = e.TabPage;
            if (_currentTab == null)
            {
                return;
            }
            string shelfCurId = _currentTab.Name.Split('@')[0];
            string docCurId = _currentTab.Name.Split('@')[1];
            HistoryManager.HistoryPage = null;
            PageViewerControl searchOldTab = null;
            searchOldTab = listPageViewerControl.FirstOrDefault(a => a.Name.Equals(_currentTab.Name));
            // Mono selects the first tab page as soon as it is added, before its viewer is in the list;
            // AddTabToTablist shows that tab itself.
            if (searchOldTab == null)
                return;
            // An oldPage of -2 marks the outgoing viewer as already reported. Otherwise one screen
            // view is published with a 1-based page, where -1 counts as page 0. For example,
            // oldPage 4 is reported as page 5, and oldPage -1 as page 1. It is then reset to -2 so
            // the same visit is not reported twice.
            if (_viewerControl.oldPage != -2)
            {
                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.screenview,
                    Document = _viewerControl.DocumentResponse.name,
                    NumberPage = (_viewerControl.oldPage == -1 ? 0 : _viewerControl.oldPage) + 1,
                    SessionStart = false
                });

                Program.EventAggregator.PublishEvent(new SendLogData()
                {
                    loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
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
                    document_name = _viewerControl.DocumentResponse.name,
                    page_label = ((_viewerControl.oldPage == -1 ? 0 : _viewerControl.oldPage) + 1) + "",
                    keyword = "",
                    label_title = "",
                    pageIndex = ""
                });

                _viewerControl.oldPage = -2;
            }
            // Switched only after the outgoing viewer has been reported, because the events above
            // read _viewerControl.
            _viewerControl = searchOldTab;
            
            // The expiry check for the selected document runs inside a modal ProgressForm, and the
            // status below is read after ShowDialog returns.
            new ProgressForm((dialog) =>
            {
                BookshelfService.VerifyExpiredDocument(dialog, shelfCurId, docCurId, true, true);
            },
            TextResourceUtils.GetResourceByResourceName("Loading")).ShowDialog();
            
            BookshelfManager _bookshelfManager = MasterServices.BookshelfManager;
            // An expired document is removed from the bookshelf, the search results are refreshed
            // and its tab is closed. e.TabPageIndex indexes listPageViewerControl, which depends
            // on the two lists staying aligned.
            if (_bookshelfManager.IsExpiredDocument(docCurId) == DOCSTATUS.EXPIRED)
            {
                var selectedIndex = e.TabPageIndex;
                _bookshelfManager.RemoveDocumentItemWhenExpired(listPageViewerControl[selectedIndex].DocumentResponse);
                
                if (fromSearchlist != null)
                {
                    fromSearchlist.ReSearch();
                }
                RemoveTab(selectedIndex);
                return;
            }
            else
            {
                // For a valid document the viewer is prepared, the header and contents button are
                // updated, and its control replaces whatever was in the right panel.
                ConfigTreeView();
                _viewerControl.EnsurePDFFile();
                CurrentDocument = searchOldTab.ShowDocument;
                lblHeader.Text = _viewerControl.DocumentResponse.displayName;
                ShowHideTableContentButton();
                splitCover.Panel2.Controls.Clear();
                splitCover.Panel2.Controls.Add(searchOldTab);

                // The table of contents reopens only if this document has one; otherwise the panel
                // collapses. The thumbnail check then reopens it for thumbnails, so on a switch
                // the panel follows the flag the buttons last set.
                if (_isTableContent && _viewerControl.IsContentTableExist)
                {
                    splitCover.Panel1Collapsed = false;
                    splitCover.SplitterDistance = 200;
                    _viewerControl.ShowTableC(splitCover.Panel1);
                }
                else
                    splitCover.Panel1Collapsed = true;

                if (_isThumbnail)
                {
                    splitCover.Panel1Collapsed = false;
                    splitCover.SplitterDistance = 200;
                    _viewerControl.ShowThumbnail(splitCover.Panel1);
                }
                // Jumping to the viewer's own current page shows it again at the position it had
                // when the tab was left.
                searchOldTab.JumpToPage(searchOldTab.CurrentPageIndex);
            }
            // Both close flags are cleared so the next selection starts from a neutral state.
            isDeleteByButton = false;
            isDeleteBySelectTab = false;
        }

        /// <summary>
        /// Removes the tab at index and picks its neighbour: the next tab, or the previous one when
        /// it is last. With a single tab it only presses Back, which either closes the form or
        /// jumps within the history. The viewer is cleared and dropped from the list before the tab
        /// page is removed.
        /// </summary>
        public void RemoveTab(int index)
        {
            if (tabBookList.TabPages.Count > 1)
            {
                TabPage removeTab = tabBookList.TabPages[index];
                PageViewerControl pControl = listPageViewerControl[index];
                pControl.control_ClearContents();
                listPageViewerControl.Remove(pControl);
                // The selected tab is tagged "deleted", and the loop steps the candidate back over
                // any tagged page: by 2 when it is past index, by 1 otherwise. Example: with four
                // tabs, removing index 1 while it is selected gives candidate 2. If page 2 carried
                // a tag, the step would go back to 0.
                tabBookList.SelectedTab.Tag = "deleted";
                int selectedIndex = index < tabBookList.TabPages.Count - 1 ? index + 1 : index - 1;
                while (tabBookList.TabPages[selectedIndex].Tag != null)
                {
                    selectedIndex -= selectedIndex > index ? 2 : 1;
                }
                if (selectedIndex >= 0)
                {
                    // The suppress flag keeps TabBookList_Selected from handling this intermediate
                    // selection, which happens while the old page still exists.
                    _RemovingTabNotChangeSelect = true;
                    tabBookList.SelectedTab = tabBookList.TabPages[selectedIndex];
                    _RemovingTabNotChangeSelect = false;
                }
                tabBookList.TabPages.Remove(removeTab);

                if (tabBookList.TabPages.Count <= 0)
                {
                    btnBack.PerformClick();
                }
                else
                {
                    // SelectedTab is cleared and then set again through Invoke from a new thread.
                    // The UI thread runs that assignment only after this call returns, so
                    // TabBookList_Selected handles the remaining tab once the removal has
                    // finished.
                    TabPage curr = tabBookList.SelectedTab;
                    tabBookList.SelectedTab = null;
                    new Thread(() => {
                        Invoke(new MethodInvoker (()=>
                        {
                            tabBookList.SelectedTab = curr;
                        }));
                    }).Start();
                }
            }
            else
            {
                btnBack.PerformClick();
            }
        }

        /// <summary>
        /// Closes the tab whose viewer shows documentKey; nothing happens for a null or unknown
        /// key. The loop runs over the tab count but reads the viewer list, which depends on the
        /// two staying aligned.
        /// </summary>
        public void RemoveTab(String documentKey)
        {
            if (documentKey == null)
            {
                return;
            }
            int i = -1;
            for (int j = 0; j < tabBookList.TabPages.Count; j++)
            {
                if (listPageViewerControl[j].DocumentResponse.key == documentKey)
                {
                    i = j;
                    break;
                }
            }
            if (i != -1)
            {
                if (tabBookList.TabPages.Count > 1)
                {
                    listPageViewerControl[i].control_ClearContents();
                    listPageViewerControl.RemoveAt(i);
                    tabBookList.TabPages.RemoveAt(i);
                    // The tab that moved into slot i is selected, or the new last tab if the
                    // removed one was last. For example, removing i = 2 out of 3 selects index 1.
                    tabBookList.SelectedTab = i < tabBookList.TabPages.Count ? tabBookList.TabPages[i] : tabBookList.TabPages[i - 1];
                }
                else
                {
                    // For the last tab, clearing HistoryPage makes the Back click close the form
                    // rather than jump within the history.
                    HistoryManager.HistoryPage = null;
                    btnBack.PerformClick();
                }
            }
        }

        /// <summary>
        /// The contents button shows only when the current document has a table of contents and the
        /// form is not in full screen.
        /// </summary>
        private void ShowHideTableContentButton()
        {
            if (_viewerControl.IsContentTableExist && !IsFullScreen)
            {
                btnTableContent.Show();
            }
            else
            {
                btnTableContent.Hide();
            }
        }

        private void TabBookList_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Opens currentDocument in a new tab or reselects its existing one, then jumps to a start
        /// page. An explicit pageIndex other than -1 comes first; otherwise a URL page label or
        /// 1-based index, or else the last page stored for the document. The same document already
        /// open under a different shelf is ignored.
        /// </summary>
        public void AddTabToTablist(DocumentResponse currentDocument, URLRet URL = null, int pageIndex = -1,bool sendGANo43Event = false)
        {
            bool isExist = false;
            if (listPageViewerControl.Any(n => (n.containKey == currentDocument.key) && (n.ShelfId != currentDocument.ShelfId)))
            {
                return;
            }

            // An empty ShelfId takes the name of DownloadAll's current tab. LINQ's First throws
            // when no shelf has a matching id.
            currentDocument.ShelfId = string.IsNullOrWhiteSpace(currentDocument.ShelfId) ? DownloadAll.Instance.currentTab.Name : currentDocument.ShelfId;
            ShelfInfo shelfEntity = DownloadAll.Instance.bookShelf.shelves.First(n => n.id.ToString() == currentDocument.ShelfId);
            // Search shelves take source_shelf_id from the matching document entry in the shelf's
            // docs. Other shelves use their own id, which int.Parse requires to be numeric, so
            // ShelfId "12" gives 12.
            if(shelfEntity.shelf_type == (int)ShelfType.Search)
            {
                foreach (var item in shelfEntity.docs)
                {
                    DocumentResponse shelfDoc = Parser.JParser.toObject<DocumentResponse>(item.ToString(), true);

                    if (currentDocument.key == shelfDoc.key)
                    {
                        currentDocument.source_shelf_id = shelfDoc.source_shelf_id;
                    }
                }   
            }
            else
            {
                currentDocument.source_shelf_id = int.Parse(currentDocument.ShelfId);
            }
             

            // Tab and viewer share this name, for example "12@abc". TabBookList_Selected splits it
            // and ShowHistoryPage rebuilds it to find a viewer.
            String name = currentDocument.ShelfId + "@" + currentDocument.key;
            PageViewerControl pageViewerControl = null;

            // Matches on the key part only. An existing tab is selected, which raises the
            // selection events, and its viewer is reused for the page jump below.
            for(int i = 0; i < listPageViewerControl.Count; i++) {
                if (listPageViewerControl[i].Name.Split('@')[1].Equals(currentDocument.key))
                {
                    isExist = true;
                    tabBookList.SelectedTab = tabBookList.TabPages[i];
                    if (tabBookList.SelectedTab == null)
                    {
                        return;
                    }
                    pageViewerControl = listPageViewerControl[i];
                    break;
                }
            }
            if (!isExist)
            {
                // Only the first tab of a signed-in user has its expiry checked here; if the
                // document has expired it is removed, the search is refreshed and the whole form
                // closes.
                if (!MasterServices.SessionManager.IsGuest && listPageViewerControl.Count == 0)
                {
                    new ProgressForm((dialog) => {
                        BookshelfService.VerifyExpiredDocument(dialog, currentDocument.ShelfId, currentDocument.key, true, true);
                    },
                    TextResourceUtils.GetResourceByResourceName("Loading")).ShowDialog(this);

                    BookshelfManager _bookshelfManager = MasterServices.BookshelfManager;
                    if (_bookshelfManager.IsExpiredDocument(currentDocument.key) == DOCSTATUS.EXPIRED)
                    {
                        _bookshelfManager.RemoveDocumentItemWhenExpired(currentDocument);
                        if (fromSearchlist != null)
                        {
                            fromSearchlist.ReSearch();
                        }
                        this.Close();
                        return;
                    }
                }

                CurrentDocument = currentDocument;
                lblHeader.Text = CurrentDocument.displayName;

                // The tab title is shortened in the middle to a width of 300 using _font.
                // _currentTab is set now so the selection at the end of this method targets this
                // page.
                TabPage tp = new TabPage();
                tp.Text = DocDrive_Windows_Lib.Utils.StringUtils.CutMiddleString(CurrentDocument.displayName, _font, 300);
                tp.Controls.Clear();
                tp.Name = name;
                tp.BackColor = Color.Transparent;
                tabBookList.Controls.Add(tp);
                _currentTab = tp;

                splitCover.Panel2.Controls.Clear();
                if (!isFastAccess)
                {
                    pageViewerControl = new PageViewerControl(this)
                    {
                        Parent = splitCover.Panel2,
                        Width = ClientSize.Width
                    };
                }
                else
                {
                    pageViewerControl = new PageViewerControl(this, _filePath)
                    {
                        Parent = splitCover.Panel2,
                        Width = ClientSize.Width
                    };
                }
                // containKey and ShelfId feed the other-shelf check at the top of this method.
                pageViewerControl.SetMaxPageMode(GetCurrentPageModeByScreen());
                pageViewerControl.Dock = DockStyle.Fill;
                pageViewerControl.ShowDocument = currentDocument;
                pageViewerControl.Dock = DockStyle.Fill;
                pageViewerControl.Name = name;
                pageViewerControl.ShelfId = currentDocument.ShelfId;
                pageViewerControl.containKey = currentDocument.key;
                
                // If the PDF cannot be opened, the first document closes the form. Otherwise the
                // new tab page is removed and the previous viewer, header and current tab are
                // restored. The new viewer has not been appended to listPageViewerControl at this
                // point.
                if (!pageViewerControl.OpenPDFFile())
                {
                    frmConfirmYesNo errorDlg = new frmConfirmYesNo("Error", "Can't open file. \nPlease try again.", true);
                    errorDlg.ShowDialog();
                    if (listPageViewerControl.Count == 0)
                    {
                        this.Close();
                    }
                    else
                    {
                        tabBookList.Controls.Remove(tp);
                        listPageViewerControl.Remove(pageViewerControl);
                        splitCover.Panel2.Controls.Clear();
                        splitCover.Panel2.Controls.Add(_viewerControl);
                        _currentTab = tabBookList.SelectedTab;
                        CurrentDocument = _viewerControl.ShowDocument;
                        lblHeader.Text = _viewerControl.DocumentResponse.displayName;
                    }
                    return;
                }
            }

            // The stored page is the Last_page_opened of the local DbDoc with the same key, with
            // -1 mapped to 0; without such a row it is 0.
            int pageopen = 0;
            DbDoc doc = MasterServices.DataContextService.SafeCall(() =>
            {
                return DBHelper.GetCurrentContext().DbDocs.ToList().FirstOrDefault(a => a.Key.Equals(currentDocument.key));

            });
            if (doc != null)
            {
                pageopen = doc.Last_page_opened;
                if (doc.Last_page_opened == -1)
                {
                    pageopen = 0;
                }
            }

            var jumptoPage = pageIndex != -1 ? pageIndex : pageopen;
            var isWarnPageNotFound = false;
            var isWarnIndexNotFound = false;
            // A URL page label wins over a URL index. A label is accepted when it resolves to 0
            // through page count - 1. The index is read as 1-based, so "5" gives page 4. With
            // neither, the stored page is used. A failed lookup shows a warning only when URL.warn
            // is set.
            if (URL != null)
            {
                String strMessage = null;
                bool finalResult = true;

                if (!string.IsNullOrEmpty(URL.page))
                {
                    int jumpToPage = pageViewerControl.GetIndexOfPageLabel(URL.page);
                    if (0 <= jumpToPage && jumpToPage < pageViewerControl.GetPageNumber())
                    {
                        isWarnPageNotFound = true;
                        finalResult = true;
                        jumptoPage = jumpToPage;
                    }
                    else
                    {
                        strMessage = TextResourceUtils.GetResourceByResourceName("PageNotFound");
                        finalResult = false;
                    }
                }
                else if (!string.IsNullOrEmpty(URL.index))
                {
                    int jumpToPage = pageopen;
                    if (int.TryParse(URL.index, out jumpToPage) && jumpToPage >= 0 && jumpToPage <= pageViewerControl.GetPageNumber())
                    {
                        isWarnIndexNotFound = true;
                        finalResult = true;
                        jumptoPage = jumpToPage - 1;
                    }
                    else
                    {
                        strMessage = TextResourceUtils.GetResourceByResourceName("IndexNotFound");
                        finalResult = false;

                    }
                }
                else
                {
                    jumptoPage = pageopen;
                }

                if (URL.warn != null && !finalResult)
                {
                    frmConfirmYesNo warnRes = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Warning"), strMessage, true);
                    warnRes.Focus();
                    warnRes.BringToFront();
                    warnRes.ShowDialog();
                }
            }

            // In cover mode without an explicit pageIndex, the computed page is used as it is;
            // otherwise only a page within range is. Any other case falls back to the stored page,
            // with a warning when URL.warn is set and the label or index flag was raised.
            if ((pageViewerControl.getPageModeCover() == PageModeCover.Cover && pageIndex == -1) || (jumptoPage >= 0 && jumptoPage < pageViewerControl.GetPageNumber()))
            {
                pageViewerControl.JumpToPage(jumptoPage, false);
            }
            else
            {
                if(URL != null && URL.warn != null)
                {
                    String strMessage = null;
                    if (isWarnPageNotFound)
                    {
                        strMessage = TextResourceUtils.GetResourceByResourceName("PageNotFound");
                    }
                    else if (isWarnIndexNotFound)
                    {
                        strMessage = TextResourceUtils.GetResourceByResourceName("IndexNotFound");
                    }
                    if (strMessage != null)
                    {
                        frmConfirmYesNo warnRes = new frmConfirmYesNo(TextResourceUtils.GetResourceByResourceName("Warning"), strMessage, true);
                        warnRes.Focus();
                        warnRes.BringToFront();
                        warnRes.ShowDialog();
                    }
                }
                pageViewerControl.JumpToPage(pageopen, sendGANo43Event);
            }

            // A new viewer is appended only now, which restores the index alignment with the tab
            // page added earlier.
            if (!isExist)
            {
                listPageViewerControl.Add(pageViewerControl);
                pageViewerControl.Parent = splitCover.Panel2;
                splitCover.Panel2.Controls.Add(pageViewerControl);
            }

            // When the selected tab is at index 0, _viewerControl is assigned here along with its
            // tree view and contents button, because TabBookList_Selected returned early for it.
            tabBookList.SelectedTab = _currentTab;
            if (tabBookList.SelectedTab == _currentTab)
            {
                if (tabBookList.SelectedIndex.Equals(0))
                {
                    _viewerControl = pageViewerControl;
                    ConfigTreeView();
                    ShowHideTableContentButton();
                }
            }
            PageViewerControl.SetBookShelfSearchResultForm(fromSearchlist);
            // A minimized viewer is brought back maximized so the opened document is visible.
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Keeps the search result form and copies its search text into the box, without running a
        /// search.
        /// </summary>
        internal void SetBookShelfSearchResultForm(DocDrive_Windows.UI.Main.Bookshelf.frmSearchList frmSearchList)
        {
            fromSearchlist = frmSearchList;
            this.txtBoxSearch.Text = fromSearchlist.TextSearch;
        }

        /// <summary>
        /// Opens the bookmark page through a SyncService bound to this form and the current
        /// document. For a search shelf with a source shelf, the bookmarks come from that source
        /// shelf. After ShowBookMarkPage returns, CurrentPageIndex is assigned its own value to run
        /// its setter again, and the thumbnail images are cleared if a thumbnail list exists.
        /// </summary>
        private void btnGetBookmark_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BUTTON_BOOKMARK,
                Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
                Value = null
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Event = GAEventAction.TAP_BUTTON_BOOKMARK,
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
            });

            btnGetBookmark.FlatAppearance.BorderSize = 0;
            btnGetBookmark.FlatAppearance.BorderColor = Color.White;

            var shelfId = CurrentDocument.ShelfId;
            if (DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(shelfId)).shelf_type == (int)ShelfType.Search && CurrentDocument.source_shelf_id != null)
            {
                shelfId = CurrentDocument.source_shelf_id.ToString();
            }
            _notSaveFDF = true;
            var syncService = new SyncService(_bookShelf, shelfId, true);
            syncService.SetBookKey(CurrentDocument.key);
            syncService.SetViewer(this);

            syncService.ShowBookMarkPage();
            if (PageViewerControl != null)
            {
                PageViewerControl.CurrentPageIndex = PageViewerControl.CurrentPageIndex;
            }
            _viewerControl.GetThumbnailListView()?.LargeImageList.Images.Clear();
        }

        /// <summary>
        /// Toggles the table of contents. Opening it clears the thumbnail flag, shows a 200-pixel
        /// left panel and focuses the tree so arrow keys go to it. Closing collapses the panel and
        /// moves focus to the tab strip.
        /// </summary>
        private void btnTableContent_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BUTTON_CONTENT,
                Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Label = GAEventLabel.GetCurrentTime(),
                Value = null
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Event = GAEventAction.TAP_BUTTON_CONTENT,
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
            });

            if (!_isTableContent)
            {
                _isTableContent = true;
                _isThumbnail = false;
                splitCover.Panel1Collapsed = false;
                splitCover.SplitterDistance = 200;
                _viewerControl.ShowTableC(splitCover.Panel1);
                _viewerControl.GetTreeView().Focus();
            }
            else
            {
                splitCover.Panel1Collapsed = true;
                _isTableContent = false;
                tabBookList.Focus();
            }
        }

        /// <summary>
        /// Hides and shows the parent form, then focuses it by looking up its Name in
        /// Application.OpenForms; nothing happens when no parent is set.
        /// </summary>
        private void FormChanged(object sender, EventArgs e)
        {
            if (this._parentView != null)
            {
                this._parentView.Hide();
                this._parentView.Show();

                Application.OpenForms[_parentView.Name].Focus();
            }
        }

        /// <summary>
        /// Clears every viewer's contents and empties the list; the tab pages themselves are left
        /// in place.
        /// </summary>
        private void ClearAllContents()
        {
            foreach (PageViewerControl l in listPageViewerControl)
            {
                l.control_ClearContents();
            }
            listPageViewerControl.Clear();
        }

        /// <summary>
        /// Docks the current viewer's tree to fill its panel. HideSelection false keeps the current
        /// entry highlighted when the tree loses focus.
        /// </summary>
        private void ConfigTreeView()
        {
            TreeView treeView = _viewerControl.GetTreeView();
            treeView.Dock = DockStyle.Fill;
            treeView.Location = new System.Drawing.Point(0, 0);
            treeView.Name = "treeView";
            treeView.Size = new System.Drawing.Size(45, 564);
            treeView.TabIndex = 10;
            treeView.HideSelection = false;
        }

        /// <summary>
        /// Toggles the thumbnail panel. Opening it clears the table-of-contents flag; closing marks
        /// the thumbnail list to be redrawn next time. Focus goes back to the viewer either way, so
        /// arrow keys turn pages.
        /// </summary>
        private void btnThumbnail_Click(object sender, EventArgs e)
        {
            if (!_isThumbnail)
            {
                _isTableContent = false;
                splitCover.SplitterDistance = 200;
                _isThumbnail = true;
                splitCover.Panel1Collapsed = false;
                _viewerControl.ShowThumbnail(splitCover.Panel1);
            }
            else
            {
                _isThumbnail = false;
                splitCover.Panel1Collapsed = true;
                _viewerControl.GetThumbnailListView().isWillRedraw = true;
            }
            _viewerControl.Focus();
        }

        private void tabBookList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        public MetroForm ParentView
        {
            get { return _parentView; }
            set { _parentView = value; }
        }

        /// <summary>
        /// Same field as _viewerControl.
        /// </summary>
        public PageViewerControl PageViewerControl
        {
            get { return _viewerControl; }
            set { _viewerControl = value; }
        }

        /// <summary>
        /// Bookshelf data passed to each SyncService this form creates.
        /// </summary>
        public BookShelfResponse BookShelfRes
        {
            get { return _bookShelf; }
            set { _bookShelf = value; }
        }

        /// <summary>
        /// The search is logged even for blank text, because both events are published before the
        /// empty check. The untrimmed text is then passed to the viewer.
        /// </summary>
        private void btnSearchText_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.SEARCH,
                Category = GAEventCategory.KEYWORD,
                Label = txtBoxSearch.Text.Trim(),
                Value = null
            });
            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.KEYWORD,
                Event = GAEventAction.SEARCH,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = "",
                filter_name = "",
                document_name = "",
                page_label = "",
                keyword = txtBoxSearch.Text.Trim(),
                label_title = "",
                pageIndex = ""
            });


            if (txtBoxSearch.Text.Trim().Equals(""))
            {
                return;
            }
            _viewerControl.SearchTextAdvanced(txtBoxSearch.Text);
        }

        /// <summary>
        /// Enter searches like the button, with an added null check on the viewer. For Ctrl+V, the
        /// clipboard text is replaced by its RemoveUselessSpace form when that result is not empty,
        /// so the cleaned text stays on the clipboard afterwards.
        /// </summary>
        public void txtBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.SEARCH,
                    Category = GAEventCategory.KEYWORD,
                    Label = txtBoxSearch.Text,
                    Value = null
                });
                Program.EventAggregator.PublishEvent(new SendLogData()
                {
                    loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.KEYWORD,
                    Event = GAEventAction.SEARCH,
                    os_version = DocConfigValue.getOSVersion(),
                    app_version = DocConfigValue.getAppVersion(),
                    tenant_name = "",
                    mode = "",
                    stack_trace = "",
                    filter_name = "",
                    document_name = "",
                    page_label = "",
                    keyword = txtBoxSearch.Text.Trim(),
                    label_title = "",
                    pageIndex = ""
                });


                if (txtBoxSearch.Text.Trim().Equals(""))
                {
                    return;
                }
                if (_viewerControl != null)
                {

                    _viewerControl.SearchTextAdvanced(txtBoxSearch.Text);
                }
            }
            else
            {
                if (e.KeyData == (Keys.Control | Keys.V))
                {
                    string text = DocDrive_Windows_Lib.Utils.StringUtils.RemoveUselessSpace(Clipboard.GetText());
                    if (text.Length > 0)
                    {
                        Clipboard.SetText(text);
                    }
                }
            }
        }

        private void btnAddBookmark_Click(object sender, EventArgs e)
        {
        }

        private void ShowOrNotMarkPage()
        {
            if (_viewerControl != null)
            {
                _viewerControl.ShowOrNotMarkPage();
            }
        }

        /// <summary>
        /// Also reached through PerformClick from both RemoveTab methods. Pending drawing is
        /// finished first. With no history page, or one equal to the current page, the form closes;
        /// otherwise the viewer jumps there and the history is cleared. For example, HistoryPage 7
        /// while on page 3 jumps to 7.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BUTTON_BACK,
                Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Label = GAEventLabel.NULL,
                Value = null
            });
            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Event = GAEventAction.TAP_BUTTON_BACK,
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
            });

            if (_viewerControl != null)
            {
                _viewerControl.DrawCompleted();
            }
            if (HistoryManager.HistoryPage == null || HistoryManager.HistoryPage == PageViewerControl.CurrentPageIndex)
            {
                this.Close();
            }
            else
            {
                _viewerControl.JumpToPage((int)HistoryManager.HistoryPage, sendGANo43Event:true);
                HistoryManager.CleanHistory();
            }
        }

        /// <summary>
        /// The selected shape is cleared before the annotation popup opens. Cancelling only
        /// disposes the popup. OK creates the shape from the popup's valShape and publishes a
        /// second analytics and log pair after it is created.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            frmAnnotationPopup f = new frmAnnotationPopup();
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BUTTON_SHAPE,
                Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
                Value = null
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Event = GAEventAction.TAP_BUTTON_SHAPE,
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
            });

            ShapeUtils.RemoveSelectShape(_viewerControl, _viewerControl.DocumentResponse);

            f.ShowDialog();
            if (f.DialogResult != DialogResult.OK)
            {
                f.Dispose();
                return;
            }
            ValShape rect = f.valShape;
            f.Dispose();

            _viewerControl.CreateNewShape(rect);

            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BUTTON_LIVE,
                Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Label = GAEventLabel.GetCurrentTime(),
                Value = null
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Event = GAEventAction.TAP_BUTTON_LIVE,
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
            });

        }

        /// <summary>
        /// A positive wheel delta turns to the previous page; zero or negative turns to the next. A
        /// typical notch of 120 goes back and -120 goes forward.
        /// </summary>
        private void frmViewer_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Console.WriteLine("frmViewer_MouseWheel");
            if (_viewerControl != null)
            {
                if (e.Delta > 0)
                {
                    _viewerControl.PreviousPage(false);
                }
                else
                {
                    _viewerControl.NextPage(false);
                }
            }
        }

        /// <summary>
        /// Closing runs in this order: finish drawing, write the FDF data, store the annotation
        /// file, release shared state, sync queued shelves, delete temporary files, then wait for
        /// data sync. Only _viewerControl, the tab being shown, goes through the FDF steps.
        /// </summary>
        private void frmViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            string path = "";
            string pathPDFF = "";
            string pathFDFF = "";

            if (_viewerControl!=null)
            {
                _viewerControl.DrawCompleted();

                _viewerControl.WriteFDFData(true);

                if (_viewerControl != null && _viewerControl.GetEnableEvviria() == ApplicationType.FDF)
                {
                    // For file "a.pdf" the paths are BOOK_DIR + "a.fdf", BOOK_DIR + "pdfa.pdf" and
                    // BOOK_DIR + "fdfa.pdf".
                    path = CommonConst.BOOK_DIR + _viewerControl.DocumentResponse.file.Replace(".pdf", ".fdf");
                    pathPDFF = CommonConst.BOOK_DIR + "pdf" + _viewerControl.DocumentResponse.file;
                    pathFDFF = CommonConst.BOOK_DIR + "fdf" + _viewerControl.DocumentResponse.file;

                    // The existing .fdf is stored as a base64 marker keyed by the .fdf name, with
                    // text_base64 set to 1.
                    if (File.Exists(path))
                    {
                        string base64 = System.Convert.ToBase64String(File.ReadAllBytes(path));
                        ValMarker marker;
                        marker = new ValMarker();
                        marker.key = _viewerControl.DocumentResponse.file.Replace(".pdf", ".fdf");
                        
                        marker.@string = base64;
                        marker.text_base64 = 1;

                        // A null nullable source_shelf_id turns into an empty string through
                        // ToString, so ShelfId is replaced only when a source shelf is set.
                        if (!string.IsNullOrWhiteSpace(_viewerControl.DocumentResponse.source_shelf_id.ToString()))
                        {
                            _viewerControl.DocumentResponse.ShelfId = _viewerControl.DocumentResponse.source_shelf_id.ToString();
                        }
                        
                        FdfUtils.InsertFDFToDB(_viewerControl.DocumentResponse, _viewerControl.DocumentResponse.file, marker); 
                    }
                }
            }
            
            // SystemEvents holds its handlers in a static event, so unsubscribing here stops that
            // event from keeping this form alive.
            HistoryManager.CleanHistoryList();
            FormFactory.ReleaseBookViewForm();

            SystemEvents.UserPreferenceChanging -= SystemEvents_UserPreferenceChanging;
            foreach (PageViewerControl p in listPageViewerControl)
            {
                p.ShowFormSearch();
            }
            ClearAllContents();
            // Each queued shelf syncs on its own SyncService. Parallel.ForEach returns only after
            // all of them have finished.
            Parallel.ForEach(_lstSyncShelf, (shelfId) =>
                {
                    var syncService = new SyncService(_bookShelf, shelfId, false);
                    syncService.Sync();
                });

            // Paths stay empty when the FDF branch above did not run, so these deletions are
            // skipped in that case.
            if (_viewerControl != null && _viewerControl.GetEnableEvviria() == ApplicationType.FDF)
            {
                if (!pathPDFF.Equals("") && File.Exists(pathPDFF)){
                    FileUtils.deleteFileSafety(pathPDFF);
                }
                if (!path.Equals("") && File.Exists(path)){
                    FileUtils.deleteFileSafety(path);
                }
                if (!pathFDFF.Equals("") && File.Exists(pathFDFF)){
                    FileUtils.deleteFileSafety(pathFDFF);
                }
            }
            // Closing waits here until the data sync service reports completion.
            MasterServices.DataSyncService.WaitSyncComplete();
        }

        /// <summary>
        /// Docks the current viewer to fill again after every resize.
        /// </summary>
        private void frmViewer_Resize(object sender, EventArgs e)
        {
            if (_viewerControl != null)
            {
                _viewerControl.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// The search box is disabled and enabled once, and focus goes to splitCover rather than to
        /// the search box.
        /// </summary>
        private void frmViewer_Load(object sender, EventArgs e)
        {
            txtBoxSearch.Enabled = false;
            txtBoxSearch.Enabled = true;
            splitCover.Focus();
        }

        /// <summary>
        /// KeyPreview lets the form see these keys first: Ctrl with = zooms in, Ctrl with - zooms
        /// out, and Ctrl+0 resets the zoom.
        /// </summary>
        private void frmViewer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.Oemplus)
                _viewerControl.ZoomContent(true);
            else if (e.Control && e.KeyCode == Keys.OemMinus)
                _viewerControl.ZoomContent(false);
            else if (e.Control && e.KeyCode == Keys.D0)
                _viewerControl.ResetZoom();
        }

        internal void SetSearchToTextBox(string searchString)
        {
            txtBoxSearch.Text = searchString;
        }


        /// <summary>
        /// While the search box has focus, ProcessCmdKey passes arrow keys on instead of turning
        /// pages.
        /// </summary>
        private void txtBoxSearch_Enter(object sender, EventArgs e)
        {
            _disablePageMove = true;
        }

        private void txtBoxSearch_Leave(object sender, EventArgs e)
        {
            _disablePageMove = false;
        }

        public void EnabledSearch(Boolean isEnable)
        {
            txtBoxSearch.Enabled = isEnable;
            btnSearchText.Enabled = isEnable;
        }

        /// <summary>
        /// Queues the current shelf for syncing at close, at most once. string.Copy stores a
        /// separate string instance.
        /// </summary>
        public void SyncContent()
        {
            if (!_lstSyncShelf.Any(x => x.Equals(CurrentDocument.ShelfId)))
            {
                String newShelfId = string.Copy(CurrentDocument.ShelfId);
                _lstSyncShelf.Add(newShelfId);
            }
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            _viewerControl.ZoomContent(true);
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            _viewerControl.ZoomContent(false);
        }

        /// <summary>
        /// Resetting the zoom is logged under the pinch action and category before the viewer
        /// resets.
        /// </summary>
        private void btnResetZoom_Click(object sender, EventArgs e)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.PINCH,
                Category = GAEventCategory.PINCH_AT_VIEWER,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
                Value = null
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.PINCH_AT_VIEWER,
                Event = GAEventAction.PINCH,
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
            });

            _viewerControl.ResetZoom();
        }

        /// <summary>
        /// Tells FormFactory that this form is now the active one.
        /// </summary>
        private void frmViewer_Activated(object sender, EventArgs e)
        {
            FormFactory.SwitchForm(this);
        }

        /// <summary>
        /// Tab cycles through the tabs and wraps around, so with 3 tabs index 2 goes to 0. Esc only
        /// leaves full screen, F11 toggles it, and F3 focuses the search box. Arrow keys turn pages
        /// unless the search box or the tree view has focus. Every path still returns the base
        /// result, so this method marks no key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Tab:
                    int selectedIndex = tabBookList.SelectedIndex + 1;
                    if (selectedIndex > tabBookList.TabPages.Count - 1)
                    {
                        selectedIndex = 0;
                    }
                    tabBookList.SelectedTab = tabBookList.TabPages[selectedIndex];
                    break;

                case Keys.Escape:
                    if (IsFullScreen)
                    {
                        IsFullScreen = false;
                        SetFullScreen();
                    }
                    break;

                case Keys.F11:
                    IsFullScreen = !IsFullScreen;
                    SetFullScreen();
                    break;
                case Keys.F3:
                    txtBoxSearch.Focus();
                    break;
            }
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    if (!_disablePageMove)
                    {
                        if (_viewerControl.GetTreeView().Focused)
                            return base.ProcessCmdKey(ref msg, keyData);
                        _viewerControl._isSelectedByKey = true;
                        _viewerControl.MovePage(keyData);
                    }
                    else
                        return base.ProcessCmdKey(ref msg, keyData);
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Only a right click gets through. It logs a long press and rebuilds the history menu,
        /// which is attached to Back as its context menu.
        /// </summary>
        private void btnBack_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.LONG_PRESS_BUTTON_BACK,
                Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Label = GAEventLabel.GetCurrentTime(),
                Value = null
            });

            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                Event = GAEventAction.LONG_PRESS_BUTTON_BACK,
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
            });

            ShowHistoryMenu(_font, HISTORY_ITEM_MAX_LENGTH);
        }

        /// <summary>
        /// Rebuilds the menu from the history list, with separators between entries but none after
        /// the last. Each entry shows the file name shortened to maxLength and a 1-based page, so
        /// index "4" reads "(Page 5)". Tag keeps the URLRet for the click handler.
        /// </summary>
        private void ShowHistoryMenu(Font font, int maxLength)
        {
            mnuHistoryRightClick.Items.Clear();
            for (int i = 0; i < HistoryManager._historyList.Count; i++)
            {
                URLRet r = HistoryManager._historyList[i];
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                menuItem.Click += new EventHandler(historyItem_click);
                // Set item name.
                menuItem.Text = DocDrive_Windows_Lib.Utils.StringUtils.CutStringByWidth(Path.GetFileNameWithoutExtension(r.content), font, maxLength) + " " + "(Page " + (int.Parse(r.index) + 1) + ")";
                menuItem.Name = i.ToString();
                menuItem.Tag = r;
                // Add Item to ContextMenuStrip
                mnuHistoryRightClick.Items.Add(menuItem);

                if (i < HistoryManager._historyList.Count - 1)
                    mnuHistoryRightClick.Items.Add("-");
            }
            btnBack.ContextMenuStrip = mnuHistoryRightClick;
        }

        /// <summary>
        /// Does nothing until the bookshelf response is loaded; otherwise it opens the chosen entry
        /// through the bookshelf form.
        /// </summary>
        private void historyItem_click(object sender, EventArgs e)
        {
            if (MasterServices.BookshelfManager.BookShelfResponse == null)
            {
                return;
            }
            frmBookShelfUI frm = (frmBookShelfUI)FormFactory.GetBookShelfForm(MasterServices.BookshelfManager.BookShelfResponse);
            ShowHistoryPage(frm, (URLRet)((ToolStripMenuItem)sender).Tag);
        }

        /// <summary>
        /// Opens the URL through the bookshelf form and drops it from the history. If a viewer
        /// named shelfId@documentKey exists, it jumps to the page that UriSchemeManager computes
        /// for the URL.
        /// </summary>
        public void ShowHistoryPage(frmBookShelfUI frm, URLRet URL)
        {
            frm.ShowViewerByURL(URL);
            HistoryManager.RemoveHistoryPage(URL);
            PageViewerControl searchOldTab = null;
            if (URL.shelfId != null && URL.documentKey != null)
            {
                searchOldTab = listPageViewerControl.FirstOrDefault(a => a.Name.Equals(URL.shelfId + "@" + URL.documentKey));
            }
            if (searchOldTab != null)
                searchOldTab.JumpToPage(UriSchemeManager.getPageIndex(this, URL), sendGANo43Event:true);
        }

        private void frmViewer_Deactivate(object sender, EventArgs e)
        {
        }

        public SplitContainer GetSplitContainer()
        {
            return splitCover;
        }

        /// <summary>
        /// Applies the current IsFullScreen value, which callers set before calling. Entering saves
        /// the window size, removes the control box, covers the primary screen and hides the
        /// toolbar and tab strip. Leaving restores the saved size and shows the controls again; the
        /// reset-zoom and contents buttons decide their own visibility. _viewerControl must be set,
        /// because it is laid out at the end.
        /// </summary>
        public void SetFullScreen()
        {
            if (IsFullScreen)
            {
                this.SuspendLayout();
                // The table is laid out once for the whole change: under Mono (X11) a control resized several times in a row can keep an earlier size
                tableContent.SuspendLayout();
                oldWindownSize = this.Size;
                this.ControlBox = false;

                this.SetDesktopBounds(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                btnBack.Hide();
                lblHeader.Hide();
                btnZoomIn.Hide();
                btnZoomOut.Hide();
                btnResetZoom.Hide();
                btnTableContent.Hide();
                btnThumbnail.Hide();
                btnGetBookmark.Hide();
                btnEdit.Hide();
                txtBoxSearch.Hide();
                btnSearchText.Hide();
                tabBookList.Hide();
                pnlFullScreenTip.Show();
                this.ResumeLayout();
                tableContent.ResumeLayout();
            }
            else
            {
                this.SuspendLayout();
                tableContent.SuspendLayout();
                this.ControlBox = true;
                this.Size = oldWindownSize;
                btnBack.Show();
                lblHeader.Show();
                btnZoomIn.Show();
                btnZoomOut.Show();
                _viewerControl.showHideBtnResetZoom();
                ShowHideTableContentButton();
                btnThumbnail.Show();
                btnGetBookmark.Show();
                btnEdit.Show();
                txtBoxSearch.Show();
                btnSearchText.Show();
                tabBookList.Show();
                pnlFullScreenTip.Hide();
                this.ResumeLayout();
                tableContent.ResumeLayout();
            }
            // Under Mono (X11) the server's answers to earlier sizes can be read after a later change (F11 and Esc pressed quickly) and
            // taken as the windows' sizes: after a round trip to the server they are all read, then the page view is laid out again
            PointToScreen(Point.Empty);
            Application.DoEvents();
            tableContent.PerformLayout();
            splitCover.PerformLayout();
            splitCover.Panel2.PerformLayout();
            _viewerControl.PerformLayout();
        }

        /// <summary>
        /// Only controls in tableContent whose exact type is Button are changed, apart from the
        /// search button, which keeps its state. Back is always left enabled, so with enb false
        /// every toolbar button except Back and search is disabled.
        /// </summary>
        public void SetEnableControlButton(Boolean enb)
        {
            foreach (Control ctrl in tableContent.Controls)
                if (ctrl.GetType() == typeof(System.Windows.Forms.Button) && ctrl != btnSearchText)
                    ctrl.Enabled = enb;
            btnBack.Enabled = true;
        }

        /// <summary>
        /// Compares WindowState before and after the base window procedure handles each message,
        /// and raises OnFormWindowStateChanged when it differs, for example when going from
        /// maximized to normal.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            FormWindowState lastWindowState = WindowState;
            base.WndProc(ref m);
            if (WindowState != lastWindowState)
                OnFormWindowStateChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Finishes any pending drawing on the current viewer when the window state changes.
        /// </summary>
        protected virtual void OnFormWindowStateChanged(EventArgs e)
        {
            if (_viewerControl != null)
            {
                _viewerControl.DrawCompleted();
            }
        }

        /// <summary>
        /// Disposes the designer container that holds the style manager and the history menu, then
        /// the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 12-column, 3-row table. Row 0 is the toolbar: Back, a header that takes the
        /// spare width, zoom in/out/reset, contents, thumbnails, a hidden add-bookmark button,
        /// bookmarks, edit, the search box and the search button. Row 1 is the tab strip and row 2
        /// the split view; both span all columns, and the split view takes the remaining height.
        /// The left panel of the split view starts collapsed, and the tab strip's Selecting and
        /// Selected events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewer));
            this.btnGetBookmark = new System.Windows.Forms.Button();
            this.btnAddBookmark = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnTableContent = new System.Windows.Forms.Button();
            this.txtBoxSearch = new MetroFramework.Controls.MetroTextBox();
            this.btnThumbnail = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.lblHeader = new MetroFramework.Controls.MetroLabel();
            this.tableContent = new System.Windows.Forms.TableLayoutPanel();
            this.btnSearchText = new System.Windows.Forms.Button();
            this.tabBookList = new DocDrive_Windows.CustomControl.TabCustomControl();
            this.splitCover = new System.Windows.Forms.SplitContainer();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnResetZoom = new System.Windows.Forms.Button();
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.tooltipMenu = new MetroFramework.Components.MetroToolTip();
            this.mnuHistoryRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pnlFullScreenTip = new DocDrive_Windows.CustomControl.MyPanel();
            this.lbFullScreenTip = new MetroFramework.Controls.MetroLabel();
            this.tableContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitCover)).BeginInit();
            this.splitCover.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.pnlFullScreenTip.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnGetBookmark
            // 
            this.btnGetBookmark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetBookmark.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnGetBookmark.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_bookmark_book;
            this.btnGetBookmark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnGetBookmark.FlatAppearance.BorderSize = 0;
            this.btnGetBookmark.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGetBookmark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGetBookmark.Location = new System.Drawing.Point(641, 3);
            this.btnGetBookmark.Name = "btnGetBookmark";
            this.btnGetBookmark.Size = new System.Drawing.Size(40, 39);
            this.btnGetBookmark.TabIndex = 6;
            this.tooltipMenu.SetToolTip(this.btnGetBookmark, "List Book mark");
            this.btnGetBookmark.UseVisualStyleBackColor = false;
            this.btnGetBookmark.Click += new System.EventHandler(this.btnGetBookmark_Click);
            // 
            // btnAddBookmark
            // 
            this.btnAddBookmark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddBookmark.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnAddBookmark.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_bookmark_flag;
            this.btnAddBookmark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAddBookmark.FlatAppearance.BorderSize = 0;
            this.btnAddBookmark.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddBookmark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAddBookmark.Location = new System.Drawing.Point(595, 3);
            this.btnAddBookmark.Name = "btnAddBookmark";
            this.btnAddBookmark.Size = new System.Drawing.Size(40, 39);
            this.btnAddBookmark.TabIndex = 6;
            this.tooltipMenu.SetToolTip(this.btnAddBookmark, "Add Book mark");
            this.btnAddBookmark.UseVisualStyleBackColor = false;
            this.btnAddBookmark.Visible = false;
            this.btnAddBookmark.Click += new System.EventHandler(this.btnAddBookmark_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnEdit.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_annotation;
            this.btnEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEdit.Location = new System.Drawing.Point(687, 3);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(40, 39);
            this.btnEdit.TabIndex = 6;
            this.tooltipMenu.SetToolTip(this.btnEdit, "Edit");
            this.btnEdit.UseVisualStyleBackColor = false;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnTableContent
            // 
            this.btnTableContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTableContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnTableContent.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_table_content;
            this.btnTableContent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTableContent.FlatAppearance.BorderSize = 0;
            this.btnTableContent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTableContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTableContent.Location = new System.Drawing.Point(503, 3);
            this.btnTableContent.Name = "btnTableContent";
            this.btnTableContent.Size = new System.Drawing.Size(40, 39);
            this.btnTableContent.TabIndex = 6;
            this.tooltipMenu.SetToolTip(this.btnTableContent, "Table Content");
            this.btnTableContent.UseVisualStyleBackColor = false;
            this.btnTableContent.Click += new System.EventHandler(this.btnTableContent_Click);
            // 
            // txtBoxSearch
            // 
            this.txtBoxSearch.Anchor = System.Windows.Forms.AnchorStyles.Left;
            // 
            // 
            // 
            this.txtBoxSearch.CustomButton.Image = null;
            this.txtBoxSearch.CustomButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtBoxSearch.CustomButton.Location = new System.Drawing.Point(167, 1);
            this.txtBoxSearch.CustomButton.Name = "";
            this.txtBoxSearch.CustomButton.Size = new System.Drawing.Size(37, 37);
            this.txtBoxSearch.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.txtBoxSearch.CustomButton.TabIndex = 1;
            this.txtBoxSearch.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.txtBoxSearch.CustomButton.UseSelectable = true;
            this.txtBoxSearch.CustomButton.Visible = false;
            this.txtBoxSearch.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.txtBoxSearch.Lines = new string[0];
            this.txtBoxSearch.Location = new System.Drawing.Point(733, 3);
            this.txtBoxSearch.MaxLength = 32767;
            this.txtBoxSearch.Name = "txtBoxSearch";
            this.txtBoxSearch.PasswordChar = '\0';
            this.txtBoxSearch.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtBoxSearch.SelectedText = "";
            this.txtBoxSearch.SelectionLength = 0;
            this.txtBoxSearch.SelectionStart = 0;
            this.txtBoxSearch.ShortcutsEnabled = true;
            this.txtBoxSearch.Size = new System.Drawing.Size(205, 39);
            this.txtBoxSearch.TabIndex = 3;
            this.tooltipMenu.SetToolTip(this.txtBoxSearch, "Search");
            this.txtBoxSearch.UseSelectable = true;
            this.txtBoxSearch.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.txtBoxSearch.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.txtBoxSearch.Enter += new System.EventHandler(this.txtBoxSearch_Enter);
            this.txtBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBoxSearch_KeyDown);
            this.txtBoxSearch.Leave += new System.EventHandler(this.txtBoxSearch_Leave);
            // 
            // btnThumbnail
            // 
            this.btnThumbnail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnThumbnail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnThumbnail.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_thumbnail;
            this.btnThumbnail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnThumbnail.FlatAppearance.BorderSize = 0;
            this.btnThumbnail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnThumbnail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnThumbnail.Location = new System.Drawing.Point(549, 3);
            this.btnThumbnail.Name = "btnThumbnail";
            this.btnThumbnail.Size = new System.Drawing.Size(40, 39);
            this.btnThumbnail.TabIndex = 6;
            this.tooltipMenu.SetToolTip(this.btnThumbnail, "Thumbnail");
            this.btnThumbnail.UseVisualStyleBackColor = false;
            this.btnThumbnail.Click += new System.EventHandler(this.btnThumbnail_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnBack.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_back;
            this.btnBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBack.Location = new System.Drawing.Point(3, 3);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(40, 40);
            this.btnBack.TabIndex = 10;
            this.tooltipMenu.SetToolTip(this.btnBack, "Back");
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            this.btnBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnBack_MouseDown);
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lblHeader.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.lblHeader.Location = new System.Drawing.Point(46, 0);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(316, 46);
            this.lblHeader.TabIndex = 11;
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableContent
            // 
            this.tableContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableContent.ColumnCount = 12;
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableContent.Controls.Add(this.btnBack, 0, 0);
            this.tableContent.Controls.Add(this.btnAddBookmark, 7, 0);
            this.tableContent.Controls.Add(this.btnGetBookmark, 8, 0);
            this.tableContent.Controls.Add(this.btnEdit, 9, 0);
            this.tableContent.Controls.Add(this.txtBoxSearch, 10, 0);
            this.tableContent.Controls.Add(this.btnSearchText, 11, 0);
            this.tableContent.Controls.Add(this.btnThumbnail, 6, 0);
            this.tableContent.Controls.Add(this.lblHeader, 1, 0);
            this.tableContent.Controls.Add(this.btnTableContent, 5, 0);
            this.tableContent.Controls.Add(this.tabBookList, 0, 1);
            this.tableContent.Controls.Add(this.splitCover, 0, 2);
            this.tableContent.Controls.Add(this.btnZoomIn, 2, 0);
            this.tableContent.Controls.Add(this.btnZoomOut, 3, 0);
            this.tableContent.Controls.Add(this.btnResetZoom, 4, 0);
            this.tableContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableContent.Location = new System.Drawing.Point(20, 33);
            this.tableContent.Margin = new System.Windows.Forms.Padding(0);
            this.tableContent.Name = "tableContent";
            this.tableContent.RowCount = 3;
            this.tableContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableContent.Size = new System.Drawing.Size(984, 715);
            this.tableContent.TabIndex = 12;
            // 
            // btnSearchText
            // 
            this.btnSearchText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnSearchText.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_search;
            this.btnSearchText.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSearchText.FlatAppearance.BorderSize = 0;
            this.btnSearchText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearchText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSearchText.Location = new System.Drawing.Point(941, 3);
            this.btnSearchText.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnSearchText.Name = "btnSearchText";
            this.btnSearchText.Size = new System.Drawing.Size(40, 39);
            this.btnSearchText.TabIndex = 4;
            this.tooltipMenu.SetToolTip(this.btnSearchText, "Search");
            this.btnSearchText.UseVisualStyleBackColor = false;
            // 
            // tabBookList
            // 
            this.tableContent.SetColumnSpan(this.tabBookList, 12);
            this.tabBookList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabBookList.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabBookList.ItemSize = new System.Drawing.Size(200, 30);
            this.tabBookList.Location = new System.Drawing.Point(3, 49);
            this.tabBookList.Name = "tabBookList";
            this.tabBookList.Padding = new System.Drawing.Point(13, 5);
            this.tabBookList.Size = new System.Drawing.Size(978, 34);
            this.tabBookList.TabIndex = 0;
            this.tabBookList.TabStop = false;
            this.tabBookList.UseSelectable = true;
            this.tabBookList.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.TabBookList_Selecting);
            this.tabBookList.Selected += new System.Windows.Forms.TabControlEventHandler(this.TabBookList_Selected);
            // 
            // splitCover
            // 
            this.tableContent.SetColumnSpan(this.splitCover, 12);
            this.splitCover.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitCover.Location = new System.Drawing.Point(0, 86);
            this.splitCover.Margin = new System.Windows.Forms.Padding(0);
            this.splitCover.Name = "splitCover";
            // 
            // splitCover.Panel1
            // 
            this.splitCover.Panel1.AutoScroll = true;
            this.splitCover.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitCover.Panel1Collapsed = true;
            this.splitCover.Panel1MinSize = 45;
            // 
            // splitCover.Panel2
            // 
            this.splitCover.Panel2.AutoScroll = true;
            this.splitCover.Panel2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.splitCover.Panel2MinSize = 0;
            this.splitCover.Size = new System.Drawing.Size(984, 629);
            this.splitCover.SplitterDistance = 45;
            this.splitCover.TabIndex = 9;
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomIn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnZoomIn.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_zoom_in;
            this.btnZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnZoomIn.FlatAppearance.BorderSize = 0;
            this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomIn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnZoomIn.Location = new System.Drawing.Point(365, 3);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(40, 39);
            this.btnZoomIn.TabIndex = 6;
            this.tooltipMenu.SetToolTip(this.btnZoomIn, "Zoom in");
            this.btnZoomIn.UseVisualStyleBackColor = false;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomOut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnZoomOut.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_zoom_out;
            this.btnZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnZoomOut.FlatAppearance.BorderSize = 0;
            this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnZoomOut.Location = new System.Drawing.Point(411, 3);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(40, 39);
            this.btnZoomOut.TabIndex = 6;
            this.tooltipMenu.SetToolTip(this.btnZoomOut, "Zoom Out");
            this.btnZoomOut.UseVisualStyleBackColor = false;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnResetZoom
            // 
            this.btnResetZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetZoom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(219)))));
            this.btnResetZoom.BackgroundImage = global::DocDrive_Windows.Properties.Resources.ic_zoom_100;
            this.btnResetZoom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnResetZoom.FlatAppearance.BorderSize = 0;
            this.btnResetZoom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResetZoom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnResetZoom.Location = new System.Drawing.Point(457, 3);
            this.btnResetZoom.Name = "btnResetZoom";
            this.btnResetZoom.Size = new System.Drawing.Size(40, 39);
            this.btnResetZoom.TabIndex = 6;
            this.tooltipMenu.SetToolTip(this.btnResetZoom, "Reset 100%");
            this.btnResetZoom.UseVisualStyleBackColor = false;
            this.btnResetZoom.Visible = false;
            this.btnResetZoom.Click += new System.EventHandler(this.btnResetZoom_Click);
            // 
            // styleManager
            // 
            this.styleManager.Owner = this;
            // 
            // tooltipMenu
            // 
            this.tooltipMenu.Style = MetroFramework.MetroColorStyle.Blue;
            this.tooltipMenu.StyleManager = null;
            this.tooltipMenu.Theme = MetroFramework.MetroThemeStyle.Light;
            // 
            // mnuHistoryRightClick
            // 
            this.mnuHistoryRightClick.Name = "mnuHistoryRightClick";
            this.mnuHistoryRightClick.Size = new System.Drawing.Size(61, 4);
            // 
            // pnlFullScreenTip
            // 
            this.pnlFullScreenTip.BackColor = System.Drawing.Color.White;
            this.pnlFullScreenTip.Controls.Add(this.lbFullScreenTip);
            this.pnlFullScreenTip.IsAutoClose = false;
            this.pnlFullScreenTip.Location = new System.Drawing.Point(5, 9);
            this.pnlFullScreenTip.Name = "pnlFullScreenTip";
            this.pnlFullScreenTip.Root = null;
            this.pnlFullScreenTip.Size = new System.Drawing.Size(397, 20);
            this.pnlFullScreenTip.TabIndex = 15;
            this.pnlFullScreenTip.Visible = false;
            // 
            // lbFullScreenTip
            // 
            this.lbFullScreenTip.AutoSize = true;
            this.lbFullScreenTip.Location = new System.Drawing.Point(3, -1);
            this.lbFullScreenTip.Name = "lbFullScreenTip";
            this.lbFullScreenTip.Size = new System.Drawing.Size(164, 19);
            this.lbFullScreenTip.TabIndex = 0;
            this.lbFullScreenTip.Text = "Press ESC to exit fullscreen";
            // 
            // frmViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.ControlBox = false;
            this.Controls.Add(this.pnlFullScreenTip);
            this.Controls.Add(this.tableContent);
            this.DisplayHeader = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "frmViewer";
            this.Padding = new System.Windows.Forms.Padding(20, 33, 20, 20);
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Viewer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.frmViewer_Activated);
            this.Deactivate += new System.EventHandler(this.frmViewer_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmViewer_FormClosing);
            this.Load += new System.EventHandler(this.frmViewer_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmViewer_KeyDown);
            this.Resize += new System.EventHandler(this.frmViewer_Resize);
            this.tableContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitCover)).EndInit();
            this.splitCover.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.pnlFullScreenTip.ResumeLayout(false);
            this.pnlFullScreenTip.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
