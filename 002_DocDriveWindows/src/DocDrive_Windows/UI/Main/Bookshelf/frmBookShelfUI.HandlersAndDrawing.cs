/*
 * The rest of the bookshelf window: the designer-wired handlers (tile mode, bookmark list, search,
 * shelf tabs, "only downloaded" toggle, shown / resize, "download all" menu item) and the drawing of
 * the shelf. DrawBooshelfAndBookCovers builds one tab per shelf; DrawToFlowPanel shows the selected
 * shelf's documents in the current mode and filter, one page of items at a time (addPage), a page
 * being as many rows as fill the panel. RefreshBookShelf loads the shelf through the loader (from
 * the server, offline the cached copy) behind a progress dialog; Loader_onFinish draws it. User
 * shelf changes (send to / remove from a user shelf) are synced with the server and saved in the
 * session, or kept locally and synced at the next load when offline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.Utils.Worker;
using DocDrive_Windows.WebAPI;
using DocDrive_Windows_Lib.Utils;
using Newtonsoft.Json.Linq;
using Parser;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public partial class frmBookShelfUI : CustomMetroForm
    {
        private const string URI_FILE = "uri.tmp";
        /// <summary>
        /// Items per page and per row of the current mode, set by CalculateFlowSize.
        /// </summary>
        private int _pageSize = 1;
        private int _columns = 1;
        private bool _isDrawingTabs;

        private void btnTiles_Click(object sender, EventArgs e)
        {
            PublishEvent(GAEventAction.SETTING_SHELF_MODE, GAEventCategory.MODE_BOOK_SHELF, GAEventLabel.TILE, "");
            _modeDisplay = ModeDisplay.Tiles;
            mainPanel.Focus();
            Cursor.Current = Cursors.WaitCursor;
            changeContainer(ModeDisplay.Tiles);
            RefreshStateButtonDisplay();
            ControlsUtils.ChangeStateButtonToDeactive((Button)sender, _listStateImage);
            MasterServices.SessionManager.SaveFilterDisplayType(_modeDisplay);
            var tabpage = tabControl.SelectedTab;
            EnableTools(false);
            if (tabpage != null)
            {
                DrawnBookLists(GetLstDocOfShelf(tabpage.Name, _type, MasterServices.SessionManager.IsGuest, toggleDisplayDownloaded.Checked), ModeDisplay.Tiles);
            }
            else
            {
                DrawnBookLists(new List<DocumentResponse>(), ModeDisplay.Tiles);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens the list of bookmarks, markers and shapes of the selected shelf.
        /// </summary>
        private void btnBookMark_Click(object sender, EventArgs e)
        {
            PublishEvent(GAEventAction.TAP_BUTTON_BOOKMARK, GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF, DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT), "");
            if (DownloadAll.Instance.bookShelf == null || tabControl.SelectedTab == null)
            {
                return;
            }
            new SyncService(DownloadAll.Instance.bookShelf, tabControl.SelectedTab.Name, false).ShowBookMarkPage();
        }

        /// <summary>
        /// Offers the search kinds (full text, dictionary) under the search button.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            PublishEvent(GAEventAction.TAP_BUTTON_SEARCH, GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF, DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT), "");
            search_select.Show(btnSearch, 0, btnSearch.Height);
        }

        private void TxtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                btnSearch_Click(btnSearch, EventArgs.Empty);
            }
        }

        private void txtSearch_Leave(object sender, EventArgs e)
        {
            txtSearch.Text = txtSearch.Text.Trim();
        }

        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (_isDrawingTabs || e.TabPage == null)
            {
                return;
            }
            PublishEvent(GAEventAction.CHANGE_BOOKSHELF, GAEventCategory.CHANGE_BOOKSHELF, e.TabPage.Text, "");
        }

        /// <summary>
        /// A newly selected shelf becomes the current one (kept in the session) and is drawn.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isDrawingTabs)
            {
                return;
            }
            TabPage tab = tabControl.SelectedTab;
            DownloadAll.Instance.currentTab = tab;
            if (tab == null)
            {
                return;
            }
            MasterServices.SessionManager.SaveCurrentShelf(tab.Name);
            HideButtonEditSort();
            DrawToFlowPanel();
            // A click on the tab took the focus; wheel turns go to the focused control (paging).
            mainPanel.Focus();
        }

        private void toggleDisplayDownloaded_CheckStateChanged(object sender, EventArgs e)
        {
            PublishEvent(GAEventAction.CHANGE_BOOKSHELF, GAEventCategory.DOWNLOAD_ONLY, toggleDisplayDownloaded.Checked.ToString(), GAEventCategory.DOWNLOAD_ONLY);
            MasterServices.SessionManager.SaveFilterOnlyDownloadedFlag(toggleDisplayDownloaded.Checked);
            if (tabControl.SelectedTab != null)
            {
                DrawToFlowPanel();
            }
        }

        /// <summary>
        /// A guest's shelf comes with the form; otherwise the shelf is loaded (offline: the cached
        /// one). Links queued from the command line are opened afterwards; later ones come from a
        /// second start (ShowMe).
        /// </summary>
        private void frmBookShelfUI_Shown(object sender, EventArgs e)
        {
            if (MasterServices.SessionManager.IsGuest)
            {
                Loader_onFinish(DownloadAll.Instance.bookShelf);
            }
            else
            {
                RefreshBookShelf(Connection.CheckNet());
            }
            OpenQueuedLinks();
            mainPanel.Focus();
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // The second start's WM_SHOWME reaches no other process here: its writing uri.tmp
                // stands in for it, as the lock file stands in for the named mutex. (The watcher
                // takes no '\' paths, which MONO_IOMAP maps for files only.)
                var watcher = new FileSystemWatcher(CommonConst.BOOK_DIR.Replace('\\', Path.DirectorySeparatorChar), URI_FILE) { EnableRaisingEvents = true };
                watcher.Created += (s, a) => ShowMe();
                watcher.Changed += (s, a) => ShowMe();
                components.Add(watcher);
            }
        }

        private void OpenQueuedLinks()
        {
            var uriScheme = MasterServices.UriSchemeManager;
            while (uriScheme.URLSchemeList.Count > 0)
            {
                var url = uriScheme.Dequeue(uriScheme.URLSchemeList.Dequeue());
                if (url != null && DocConfigValue.isTargetScheme(url.scheme))
                {
                    ShowViewerByURL(url);
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && m.Msg == URINativeMethods.WM_SHOWME)
            {
                ShowMe();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// A second start left its link in uri.tmp (Program.Main): the bookshelf comes to the front,
        /// takes the link into UriSchemeManager and opens it as a link given at start. Runs on any
        /// thread; the file is taken once it holds the link.
        /// </summary>
        private void ShowMe()
        {
            form_BringToFront();
            InvokeSetValue(() =>
            {
                string file = CommonConst.BOOK_DIR + URI_FILE;
                string link = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
                if (link != "")
                {
                    File.Delete(file);
                    MasterServices.UriSchemeManager.URLSchemeList.Enqueue(link);
                    OpenQueuedLinks();
                }
            });
        }

        /// <summary>
        /// The list width follows the window; the shelf is drawn again when a row holds a different
        /// number of items.
        /// </summary>
        private void frmBookShelfUI_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized || mainContainer == null)
            {
                return;
            }
            WIDTH_LIST_ITEM = base.ClientSize.Width - (base.ClientSize.Width / 10);
            int columns = _columns;
            int pageSize = _pageSize;
            CalculateFlowSize();
            if (columns != _columns || pageSize != _pageSize)
            {
                DrawToFlowPanel();
            }
        }

        /// <summary>
        /// "Download all" of a document's menu: every document of the selected shelf that is not
        /// downloaded yet is queued.
        /// </summary>
        private void _toolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage tab = tabControl.SelectedTab;
            if (tab == null)
            {
                return;
            }
            foreach (DocumentResponse doc in GetLstDocOfShelf(tab.Name, FilterDoc.All, MasterServices.SessionManager.IsGuest, false))
            {
                if (!FileUtils.CheckExists(doc))
                {
                    DownloadAll.Instance.addItem(doc);
                }
            }
            if (tab is BookShelfTab)
            {
                ((BookShelfTab)tab).isDownloadAll = true;
            }
            DownloadAll.Instance.isDowloadAll = true;
            DocDrive_Windows.Operation.SessionManager.isDownloadAll(true);
        }

        private void UpdateTextResource()
        {
            tooltipMenu.SetToolTip(btnCover, TextResourceUtils.GetResourceByResourceName("Cover"));
            tooltipMenu.SetToolTip(btnTiles, TextResourceUtils.GetResourceByResourceName("Tile"));
            tooltipMenu.SetToolTip(btnList, TextResourceUtils.GetResourceByResourceName("List"));
            tooltipMenu.SetToolTip(btnAll, TextResourceUtils.GetResourceByResourceName("All"));
            tooltipMenu.SetToolTip(btnDocument, TextResourceUtils.GetResourceByResourceName("Document"));
            tooltipMenu.SetToolTip(btnMovies, TextResourceUtils.GetResourceByResourceName("Movie"));
            tooltipMenu.SetToolTip(btnRefresh, TextResourceUtils.GetResourceByResourceName("Refresh"));
            tooltipMenu.SetToolTip(btnBookMark, TextResourceUtils.GetResourceByResourceName("Bookmarks"));
            tooltipMenu.SetToolTip(btnSeting, TextResourceUtils.GetResourceByResourceName("Setting"));
            tooltipMenu.SetToolTip(btnNotify, TextResourceUtils.GetResourceByResourceName("Notification"));
            tooltipMenu.SetToolTip(btnSearch, TextResourceUtils.GetResourceByResourceName("Search"));
            tooltipMenu.SetToolTip(txtSearch, TextResourceUtils.GetResourceByResourceName("Search"));
            tooltipMenu.SetToolTip(btnEditSort, TextResourceUtils.GetResourceByResourceName("Edit"));
            search_normal.Text = TextResourceUtils.GetResourceByResourceName("Search");
            search_dictionary.Text = TextResourceUtils.GetResourceByResourceName("Dictionary");
            lblOnlyDownload.Text = TextResourceUtils.GetResourceByResourceName("OnlyDownloaded");
            lblPageLoading.Text = TextResourceUtils.GetResourceByResourceName("Loading");
        }

        private void ShowHideButtonOnForm(Button button, bool isShow)
        {
            InvokeSetValue(() =>
            {
                button.Visible = isShow;
            });
        }

        /// <summary>
        /// Sorting is offered on shelves the user may order (editable shelves and user shelves),
        /// never to a guest.
        /// </summary>
        private void HideButtonEditSort()
        {
            ShelfInfo shelf = tabControl.SelectedTab?.Tag as ShelfInfo;
            ShowHideButtonOnForm(btnEditSort, !MasterServices.SessionManager.IsGuest && shelf != null
                && (shelf.editable || shelf.shelf_type == ShelfInfo.USER_SHELF_TYPE));
        }

        public void InvokeSetValue(Action action)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(action);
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
        /// One tab per shelf of the loaded bookshelf (Name = shelf id, Tag = ShelfInfo), in the
        /// theme of the shelf's bar colour.
        /// </summary>
        private void DrawBooshelfAndBookCovers()
        {
            BookShelfResponse bookShelf = DownloadAll.Instance.bookShelf;
            _isDrawingTabs = true;
            try
            {
                tabControl.SuspendLayout();
                tabControl.TabPages.Clear();
                if (bookShelf?.shelves != null)
                {
                    foreach (ShelfInfo shelf in bookShelf.shelves.Where(s => s.disabled == 0))
                    {
                        BookShelfTab tab = new BookShelfTab();
                        tab.Name = shelf.id.ToString();
                        tab.Text = StringUtils.CutMiddleString(shelf.title ?? "", _font, BOOKSHELF_ITEM_MAX_LENGTH);
                        tab.ToolTipText = shelf.title;
                        tab.Tag = shelf;
                        tabControl.TabPages.Add(tab);
                    }
                }
                tabControl.ResumeLayout();
            }
            finally
            {
                _isDrawingTabs = false;
            }
            DownloadAll.Instance.currentTab = tabControl.SelectedTab;
            if (bookShelf != null)
            {
                var colors = ControlsUtils.GetBarColor(bookShelf);
                Operation.ThemseManager.THEMES_COLOR = colors.color;
                Operation.ThemseManager.THEMES_COLOR_STYLE = colors.colorTextboxBorder;
                Operation.ThemseManager.THEMES_COLOR_TITLE_BAR = colors.colorTitleBar;
            }
            HideButtonEditSort();
        }

        /// <summary>
        /// Draws the selected shelf again in the current mode and filter.
        /// </summary>
        private void DrawToFlowPanel()
        {
            changeContainer(_modeDisplay);
            TabPage tab = tabControl.SelectedTab;
            if (tab != null && DownloadAll.Instance.bookShelf != null)
            {
                DrawnBookLists(GetLstDocOfShelf(tab.Name, _type, MasterServices.SessionManager.IsGuest, toggleDisplayDownloaded.Checked), _modeDisplay);
            }
            else
            {
                DrawnBookLists(new List<DocumentResponse>(), _modeDisplay);
            }
        }

        /// <summary>
        /// Shows docs in the container of mode, starting with the first page.
        /// </summary>
        private void DrawnBookLists(List<DocumentResponse> docs, ModeDisplay mode)
        {
            CurrentDocs = docs;
            if (mainContainer == null)
            {
                changeContainer(mode);
            }
            CalculateFlowSize();
            addPage(0, true);
            updateToast(false);
        }

        /// <summary>
        /// The list row of doc: the one already made for it, else a new one.
        /// </summary>
        private GroupList CreateBookLists(DocumentResponse doc)
        {
            GroupList row = doc.UIs().OfType<GroupList>().FirstOrDefault(c => !c.IsDisposed);
            if (row != null)
            {
                return row;
            }
            row = new GroupList(doc);
            row.SetParent(this);
            row.ParentView = this;
            row.TextShow = doc.displayName;
            row.TextInfo = GetDocumentInfoText(doc);
            row.ToolTipTitle = doc.displayName;
            row.SetWidthLabel(WIDTH_LIST_ITEM - 100);
            row.Size = new Size(WIDTH_LIST_ITEM, HEIGHT_LIST_ITEM);
            row.register();
            return row;
        }

        private Control CreateItem(DocumentResponse doc, ModeDisplay mode)
        {
            switch (mode)
            {
                case ModeDisplay.Lists:
                    GroupList row = CreateBookLists(doc);
                    return row.Parent == null ? row : null;
                case ModeDisplay.Tiles:
                    GroupTiles tile = new GroupTiles(doc);
                    tile.ParentView = this;
                    tile.TextShow = doc.displayName;
                    tile.TextInfo = GetDocumentInfoText(doc);
                    tile.register();
                    return tile;
                default:
                    GroupCovers cover = new GroupCovers(doc);
                    cover.ParentView = this;
                    cover.TextShow = doc.displayName;
                    cover.ToolTipTitle = doc.displayName;
                    cover.ToolTipImage = doc.displayName;
                    cover.register();
                    return cover;
            }
        }

        private static string GetDocumentInfoText(DocumentResponse doc)
        {
            return (doc.ext ?? "").ToUpper() + "  " + string.Format("{0:#,0} KB", doc.size / 1024);
        }

        /// <summary>
        /// Size of one item in the current mode.
        /// </summary>
        private Size GetItemSize()
        {
            switch (_modeDisplay)
            {
                case ModeDisplay.Lists:
                    return new Size(WIDTH_LIST_ITEM, HEIGHT_LIST_ITEM);
                case ModeDisplay.Tiles:
                    return new Size(WIDTH_THUMBNAIL_TILE, HEIGHT_THUMBNAIL_TILE);
                default:
                    return new Size(WIDTH_THUMBNAIL, HEIGHT_THUMBNAIL);
            }
        }

        /// <summary>
        /// Items per row from the panel's width; a page is one row more than the panel shows, so two
        /// loaded pages always overfill it and it can scroll to load the next.
        /// </summary>
        private void CalculateFlowSize()
        {
            Size item = GetItemSize();
            Size panel = mainPanel.ClientSize;
            _columns = Math.Max(1, panel.Width / item.Width);
            int rows = Math.Max(1, panel.Height / item.Height + 1);
            _pageSize = _columns * rows;
            if (mainContainer != null)
            {
                mainContainer.Width = Math.Max(_columns * item.Width, panel.Width - SystemInformation.VerticalScrollBarWidth);
                ContainerPanel.Width = mainContainer.Width;
            }
        }

        /// <summary>
        /// Loads page pageIndex of CurrentDocs into the container: after the loaded pages (isTail)
        /// or before them. Pages outside the list load nothing.
        /// </summary>
        private void addPage(int pageIndex, bool isTail)
        {
            TabPage tab = tabControl.SelectedTab;
            if (tab == null || CurrentDocs == null || pageIndex < 0 || mainContainer == null)
            {
                return;
            }
            List<DocumentResponse> docs = CurrentDocs.Skip(pageIndex * _pageSize).Take(_pageSize).ToList();
            if (docs.Count == 0)
            {
                return;
            }
            updateToast(true);
            Size item = GetItemSize();
            int rows = (docs.Count + _columns - 1) / _columns;
            using (Panel page = new Panel())
            {
                page.Size = new Size(mainContainer.Width, rows * item.Height);
                foreach (DocumentResponse doc in docs)
                {
                    Control control = CreateItem(doc, _modeDisplay);
                    if (control == null)
                    {
                        continue;
                    }
                    if (isSorting)
                    {
                        ((IDownload)control).setMouseDown(MainContainer_MouseDown);
                    }
                    page.Controls.Add(control);
                }
                if (isTail)
                {
                    manager.addTail(tab, _modeDisplay, page, pageIndex);
                }
                else
                {
                    manager.addHead(tab, _modeDisplay, page, pageIndex);
                }
            }
            ContainerPanel.Height = Math.Max(mainContainer.Height, mainPanel.ClientSize.Height);
            updateToast(false);
        }

        /// <summary>
        /// Draws the shelves again from the reloaded bookshelf after a shelf's content or order
        /// changed, keeping the selected shelf.
        /// </summary>
        public void RedrawUI()
        {
            InvokeSetValue(() =>
            {
                string selected = tabControl.SelectedTab?.Name;
                DrawBooshelfAndBookCovers();
                if (selected != null && tabControl.TabPages.ContainsKey(selected))
                {
                    _isDrawingTabs = true;
                    tabControl.SelectTab(selected);
                    _isDrawingTabs = false;
                    DownloadAll.Instance.currentTab = tabControl.SelectedTab;
                    HideButtonEditSort();
                }
                DrawToFlowPanel();
            });
        }

        /// <summary>
        /// Searches the downloaded documents of all shelves (full text) or the dictionaries, and
        /// lists the hits in the search window; a hit opens its document at its page.
        /// </summary>
        private void SearchFullText(SearchBackgroundWorker.SearchType type)
        {
            string text = txtSearch.Text.Trim();
            if (text == "" || DownloadAll.Instance.bookShelf?.docs == null)
            {
                return;
            }
            if (_formSearch == null || _formSearch.IsDisposed)
            {
                _formSearch = new frmSearchList();
            }
            _formSearch.Bookshelf = DownloadAll.Instance.bookShelf;
            _formSearch.shelfId = tabControl.SelectedTab?.Name;
            _formSearch.docs = DownloadAll.Instance.bookShelf.docs
                .Where(d => DOCUMENT.Contains(d.ext))
                .Select(d => SQLite(d))
                .Where(d => FileUtils.CheckExists(d))
                .ToList();
            _formSearch.Owner = this;
            _formSearch.SafeShow();
            _formSearch.SearchText(text, type);
        }

        /// <summary>
        /// Takes docs off the selected user shelf.
        /// </summary>
        private void RemoveDocument(DocumentResponse[] docs)
        {
            ShelfInfo shelf = tabControl.SelectedTab?.Tag as ShelfInfo;
            if (shelf == null || shelf.docs == null || shelf.shelf_type != ShelfInfo.USER_SHELF_TYPE)
            {
                return;
            }
            foreach (DocumentResponse doc in docs)
            {
                shelf.docs.RemoveAll(entry => JParser.toObject<DocumentInfo>(entry.ToString(), false)?.key == doc.key);
            }
            SyncUserShelves();
        }

        /// <summary>
        /// Puts the documents keys (taken from shelf fromShelfId) on userShelf.
        /// </summary>
        private void SendUserShelf(string[] keys, int fromShelfId, ShelfInfo userShelf)
        {
            if (userShelf == null)
            {
                return;
            }
            if (userShelf.docs == null)
            {
                userShelf.docs = new List<object>();
            }
            foreach (string key in keys)
            {
                userShelf.docs.Add(new JObject { ["key"] = key, ["source_shelf_id"] = fromShelfId });
            }
            SyncUserShelves();
        }

        /// <summary>
        /// Sends all user shelves to the server and saves the bookshelf in the session.
        /// </summary>
        private void SyncUserShelves()
        {
            List<ShelfInfo> userShelves = DownloadAll.Instance.bookShelf.shelves.Where(s => s.shelf_type == ShelfInfo.USER_SHELF_TYPE).ToList();
            List<ShelfInfo> allShelves = DownloadAll.Instance.bookShelf.shelves;
            new ProgressForm((dialog) =>
            {
                callSyncUserShelf(dialog, userShelves, allShelves);
            }, TextResourceUtils.GetResourceByResourceName("Updating")).ShowDialog(this);
        }

        /// <summary>
        /// Pairs doc with its dictionary index (the "_index.sqlite" entry of the same name).
        /// </summary>
        private DocumentResponse SQLite(DocumentResponse doc)
        {
            DocumentResponse sqlite = DownloadAll.Instance.bookShelf.docs.Where(document => document.name.ToLower().Contains("_index.sqlite") && document.name.ToLower().Equals(doc.name.ToLower().Replace(".pdf", "_index.sqlite"))).FirstOrDefault();
            doc.setSQLFile(sqlite);
            return doc;
        }

        private bool isDownLoaded(DownloaderState state)
        {
            return state == DownloaderState.Ended;
        }

        /// <summary>
        /// Loads the bookshelf (online from the server, offline the cached copy) behind a progress
        /// dialog; Loader_onFinish draws it and closes the dialog.
        /// </summary>
        public void RefreshBookShelf(bool online)
        {
            progresser = new ProgressForm(null, TextResourceUtils.GetResourceByResourceName("Loading"));
            progresser.StartPosition = FormStartPosition.CenterScreen;
            Task.Run(() => loader.Execute(this, online));
            progresser.ShowDialog(this);
        }

        /// <summary>
        /// Opens the document a link names (scheme URL, history entry) at its page. False when the
        /// document is not on the bookshelf or could not be opened.
        /// </summary>
        public bool ShowViewerByURL(Operation.URLRet url)
        {
            if (url == null || url.documentKey == null || DownloadAll.Instance.bookShelf?.docs == null)
            {
                return false;
            }
            DocumentResponse doc = DownloadAll.Instance.bookShelf.docs.FirstOrDefault(d => d.key == url.documentKey);
            if (doc == null)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(url.shelfId) && tabControl.TabPages.ContainsKey(url.shelfId))
            {
                doc.ShelfId = url.shelfId;
            }
            return GroupBookShelfBase.OpenDocument(SQLite(doc), this, url);
        }

        /// <summary>
        /// Sends an analytics event and the matching service log record.
        /// </summary>
        private void PublishEvent(string action, string category, string label, string filterName)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = action,
                Category = category,
                Label = label
            });
            Program.EventAggregator.PublishEvent(new SendLogData
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = category,
                Event = action,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = "",
                filter_name = filterName,
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
        }
    }
}
