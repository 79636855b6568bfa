/*
 * Main bookshelf window: it shows the user's shelves as tabs and their documents in cover, tile or
 * list mode, and reports clicks and scrolls as analytics events and service log records through
 * Program.EventAggregator. Both constructors set the per-target logo, paint styles and theme, and
 * subscribe Loader_onFinish to the shared LoadBookShelfRequest. When a load finishes, that handler
 * stores the result in the DownloadAll singleton, rebuilds the shelf tabs and reselects the saved
 * shelf. It then replays the current display-mode click and runs a modal pass that downloads
 * missing or mismatched SQLite files for each document. Scrolling to either end of mainPanel asks
 * ListViewManager for the outermost loaded page and loads its neighbour through addPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;
using DocDrive_Windows.WebAPI;
using MetroFramework;
using DocDrive_Windows.CustomControl;
using System.Drawing;
using System.Threading;
using DocDrive_Windows.CustomControl.Cover;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.PubSubService.Event;
using static DocDrive_Windows.Service.MasterServices;
using Parser;
using DocDrive_Windows.Factory;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Operation;
using Alteridem.WinTouch;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public partial class frmBookShelfUI : CustomMetroForm
    {
        /// <summary>
        /// Extension lists are lowercase and carry no leading dot, so any comparison against them
        /// must normalise a file's extension the same way.
        /// </summary>
        readonly string[] DOCUMENT = new string[] { "pdf", "xlsx", "xls", "ppt", "pptx", "doc", "docx" };
        readonly string[] IGNORE_DOCUMENT = new string[] { "xml", "sqlite" };
        readonly string[] MOVIES = new string[] { "mp4" };
        private FormWindowState mLastState;

        /// <summary>
        /// Pixel sizes of one item in each display mode; only the list-item width is not readonly,
        /// so it is the one dimension that may be changed at run time.
        /// </summary>
        private readonly int HEIGHT_THUMBNAIL = 230;
        private readonly int WIDTH_THUMBNAIL = 210;
        private readonly int HEIGHT_LIST_ITEM = 60;
        private int WIDTH_LIST_ITEM = 540;

        private readonly int HEIGHT_THUMBNAIL_TILE = 130;
        private readonly int WIDTH_THUMBNAIL_TILE = 280;
        private CustomFlowLayoutPanel mainContainer;
        private frmSetings frmPopup;
        private ProgressForm progresser;
        /// <summary>
        /// The active display mode and the active filter; the isSorting setter and Loader_onFinish
        /// read them to decide which mode or filter button to disable and which mode handler to
        /// replay.
        /// </summary>
        private DocDrive_Windows.DocConfig.ModeDisplay _modeDisplay;
        private DocDrive_Windows.DocConfig.FilterDoc _type;
        private List<DocumentResponse> CurrentDocs;
        private BackgroundWorker pageLoader;

        /// <summary>
        /// Tracks which pages of the selected tab are loaded for each display mode; the mouse-wheel
        /// handler asks it for the first and last loaded page, and enableView asks it for the
        /// container size to restore.
        /// </summary>
        ListViewManager manager = new ListViewManager();
        LoadBookShelfRequest loader = new LoadBookShelfRequest();
        private bool is_selected_bookmark;
        private bool isRefreshUI;
        private decimal _size;
        private frmSearchList _formSearch;
        /// <summary>
        /// Maps a toolbar button's Name to the resource names of its normal and selected icons; the
        /// map is handed out through getListStateImage, so lookups there must use these exact
        /// button names.
        /// </summary>
        private Dictionary<string, StateImage> _listStateImage = new Dictionary<string, StateImage>()
        {
            {"btnCover" ,new StateImage(){select = "ic_cover", selected = "ic_cover_selected"} },
            {"btnTiles" ,new StateImage(){select = "ic_tile", selected = "ic_tiles_selected"} },
            {"btnList",new StateImage(){select = "ic_list", selected = "ic_list_selected"} },
            {"btnAll" ,new StateImage(){select = "ic_all", selected = "ic_all_selected"} },
            {"btnDocument",new StateImage(){select = "ic_document", selected = "ic_document_selected"} },
            {"btnMovies",new StateImage(){select = "ic_movie", selected = "ic_movie_selected"} }
       };
        public ContextMenuStrip _bookShelfMenu;
        private ToolStripMenuItem _toolStripMenuItem;
        private const int BOOKSHELF_ITEM_MAX_LENGTH = 200;
        private frmAddDocToUserShelf FormUserBookShelfAdd { get; set; }
        private frmUserBookShelfEdit FormUserBookShelfEdit { get; set; }
        private ToolStripMenuItem _toolStripMenuItemForUserShelf;
        private ToolStripMenuItem _toolStripMenuItemForCustomShelf;
        private ToolStripMenuItem _toolStripMenuItemMnuBookshelf;
        private ToolStripMenuItem _toolStripMenuItemMnuUserBookshelfEdit;
        private ToolStripMenuItem _toolStripMenuItemMnuUserBookshelfAdd;
        private Font _font = MetroFramework.MetroFonts.TabControl(MetroFramework.MetroTabControlSize.Medium, MetroFramework.MetroTabControlWeight.Light);
        private readonly GestureListener _gesture;
        private Point oldLocationPanOffset;
        private Point oldLocationPan;
        private bool isScroll;
        private bool showEdit;
        public string customShelfName;
        public bool isShelfNameChange;

        private System.ComponentModel.IContainer components;
        private MetroFramework.Components.MetroToolTip tooltipMenu;
        private MetroFramework.Components.MetroStyleManager styleManager;
        private MetroFramework.Controls.MetroContextMenu search_select;
        private ToolStripMenuItem search_normal;
        private ToolStripMenuItem search_dictionary;
        private Panel panel1;
        private ContextMenuStrip MenuSortContent;
        private ToolStripMenuItem mnuResetSort;
        private ToolStripMenuItem mnuSort;
        private ContextMenuStrip mnuBookshelfTabsRightClick;
        private TableLayoutPanel tableLayoutPanel1;
        private MyPanel myToast;
        private Label lblPageLoading;
        private MyPanel mainPanel;
        private Panel ContainerPanel;
        private Button btnSearch;
        private TabControlReplacement tabControl;
        private MetroFramework.Controls.MetroTextBox txtSearch;
        private Button btnCover;
        private Button btnAll;
        public Button btnRefresh;
        private Button btnList;
        private Button btnBookMark;
        private Button btnTiles;
        private Button btnMovies;
        private Button btnDocument;
        private Button btnSeting;
        private MetroFramework.Controls.MetroToggle toggleDisplayDownloaded;
        private Label lblOnlyDownload;
        private PictureBox imgLogo;
        private Button btnNotify;
        private Button btnEditSort;
        private Panel panel2;
        private ContextMenuStrip mnuUserBookshelf;

        /// <summary>
        /// Plain wrapper over is_selected_bookmark with no side effects; both constructors reset it
        /// to false.
        /// </summary>
        public bool Is_selected_bookmark
        {
            get
            {
                return is_selected_bookmark;
            }

            set
            {
                is_selected_bookmark = value;
            }
        }

        public Dictionary<string, StateImage> getListStateImage
        {
            get
            {
                return _listStateImage;
            }
        }

        private bool _isSorting;
        /// <summary>
        /// Switches between sorting and browsing. While sorting, the caption and tooltip read
        /// "Done", and the tab strip, the search box, the downloaded-only toggle and every control
        /// covered by SetEnableForAllControl are disabled. On leaving, the caption returns to
        /// "Edit", controls are re-enabled, and the buttons for the current mode and filter are
        /// disabled again. For example, leaving sort mode in Lists mode with the Movie filter
        /// leaves btnList and btnMovies disabled.
        /// </summary>
        public bool isSorting
        {
            get
            {
                return this._isSorting;
            }

            set
            {
                this._isSorting = value;
                if (value)
                {
                    btnEditSort.Text = TextResourceUtils.GetResourceByResourceName("Done");
                    tooltipMenu.SetToolTip(btnEditSort, TextResourceUtils.GetResourceByResourceName("Done"));
                }
                else
                {
                    btnEditSort.Text = TextResourceUtils.GetResourceByResourceName("Edit");
                    tooltipMenu.SetToolTip(btnEditSort, TextResourceUtils.GetResourceByResourceName("Edit"));
                }
                SetEnableForAllControl(!value);
                this.tabControl.Enabled = !value;
                this.txtSearch.Enabled = !value;
                this.toggleDisplayDownloaded.Enabled = !value;

                // Re-enabled after the blanket call so the button that ends sorting always stays
                // clickable, even while everything else is disabled.
                btnEditSort.Enabled = true;
                // The active mode and filter buttons are kept disabled so the current choice
                // cannot be clicked again; this must run after SetEnableForAllControl(true) or
                // that call would re-enable them.
                if (!value)
                {
                    switch (_modeDisplay)
                    {
                        case DocDrive_Windows.DocConfig.ModeDisplay.Covers:
                            btnCover.Enabled = false;
                            break;
                        case DocDrive_Windows.DocConfig.ModeDisplay.Lists:
                            btnList.Enabled = false;
                            break;
                        case DocDrive_Windows.DocConfig.ModeDisplay.Tiles:
                            btnTiles.Enabled = false;
                            break;
                    }
                    switch (_type)
                    {
                        case DocDrive_Windows.DocConfig.FilterDoc.All:
                            btnAll.Enabled = false;
                            break;
                        case DocDrive_Windows.DocConfig.FilterDoc.Document:
                            btnDocument.Enabled = false;
                            break;
                        case DocDrive_Windows.DocConfig.FilterDoc.Movie:
                            btnMovies.Enabled = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Used when a bookshelf response is already in hand: it becomes DownloadAll's shared shelf
        /// before any drawing happens, and the theme is applied without reading the session's
        /// cached JSON.
        /// </summary>
        public frmBookShelfUI(BookShelfResponse _bookshelf)
        {
            InitializeComponent();
            DownloadAll.Instance.bookShelf = _bookshelf;
            // Only these four targets replace the logo; any other target keeps the image set by
            // InitializeComponent.
            switch (DocConfigValue.GetTargetDoc())
            {
                case Target.Main:
                    this.imgLogo.Image = Properties.Resources.login_logo;
                    break;
                case Target.eTextService:
                    this.imgLogo.Image = Properties.Resources.loginlogo_etextservice;
                    break;
                case Target.TorsaRo:
                    this.imgLogo.Image = Properties.Resources.loginlogo_torsaro;
                    break;
                case Target.Taltavik:
                    this.imgLogo.Image = Properties.Resources.loginlogo_taltavik;
                    break;
            }
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.Icon = FormFactory.GetIconOfTarger();
            UpdateTextResource();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.txtSearch.KeyPress += new KeyPressEventHandler(this.TxtSearch_KeyPress);
            this.FormBorderStyle = FormBorderStyle.None;
            Is_selected_bookmark = false;
            // The toggle is only ever switched on here; a null or false session value leaves the
            // designer's initial state unchanged.
            bool? filterOnlyDownloaded = MasterServices.SessionManager.CurrentSession.FilterOnlyDownloaded;
            if (filterOnlyDownloaded.HasValue && filterOnlyDownloaded.Value)
            {
                this.toggleDisplayDownloaded.Checked = filterOnlyDownloaded.Value;
            }
            mainPanel.MouseWheel += new MouseEventHandler(MainPanel_MouseWheel);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Loader_onFinish receives the result of every shelf load, so the form's first real
            // drawing happens there rather than in the constructor.
            loader.onFinish += Loader_onFinish;
            this.MouseClick += new MouseEventHandler(Mouse_Click);
            this.mLastState = this.WindowState;
            if (MasterServices.SessionManager.IsGuest)
            {
                ShowHideButtonOnForm(btnNotify, false);
            }
            // Gesture handling is attached to mainPanel with one explicit config whose values are
            // passed through as they stand; pan gestures go to _gesture_Pan.
            _gesture = new GestureListener(mainPanel, new[]
            {
                new GestureConfig
                {
                    Id = 4,
                    Want = 22,
                    Block = 8
                }
            });
            _gesture.Pan += _gesture_Pan;
        }

        /// <summary>
        /// Each click anywhere on the form sends two records that describe the same tap: an
        /// analytics event and a service log entry, both carrying the screen position of the
        /// cursor.
        /// </summary>
        private void Mouse_Click(object sender, MouseEventArgs e)
        {
            // Label concatenation example: a cursor at screen point (120, 340) gives LOCATION
            // followed by "x.120 ,y.340".
            Program.EventAggregator.PublishEvent<GoogleAnalyticsEvent>(new GoogleAnalyticsEvent()
            {
                HitType = HitType.@event,
                Action = GAEventAction.TAP_BOOKSHELF,
                Category = GAEventCategory.TAP_AT_BOOKSHELF,
                Label = GAEventLabel.LOCATION + "x." + Cursor.Position.X + " ,y." + Cursor.Position.Y,
                Value = null
            });
            // The log record repeats the tap in the service's own format. Fields that do not apply
            // are sent as empty strings, and the position goes in stack_trace without the
            // "x."/"y." prefixes, for example LOCATION followed by "120 ,340".
            Program.EventAggregator.PublishEvent<DocDrive_Windows.Service.SendLogData>(new DocDrive_Windows.Service.SendLogData
            {
                loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.TAP_AT_BOOKSHELF,
                Event = GAEventAction.TAP_BOOKSHELF,
                os_version = DocConfigValue.getOSVersion(),
                app_version = DocConfigValue.getAppVersion(),
                tenant_name = "",
                mode = "",
                stack_trace = GAEventLabel.LOCATION + System.Windows.Forms.Cursor.Position.X + " ," + System.Windows.Forms.Cursor.Position.Y,
                filter_name = "",
                document_name = "",
                page_label = "",
                keyword = "",
                label_title = "",
                pageIndex = ""
            });
        }

        /// <summary>
        /// Infinite scrolling: a wheel turn at the bottom of mainPanel loads the page after the
        /// last loaded one, a turn at the top loads the page before the first. Either case also
        /// logs a vertical flick.
        /// </summary>
        private void MainPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            var t = (sender as Panel).VerticalScroll;
            // In WinForms the largest reachable scroll Value is Maximum - LargeChange + 1, so this
            // test means the panel is at or near the bottom. Example: Maximum 1000, LargeChange
            // 300 triggers once Value reaches 700.
            if (t.Value >= t.Maximum - t.LargeChange)
            {
                Program.EventAggregator.PublishEvent<GoogleAnalyticsEvent>(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.VERTICAL_FLICK,
                    Category = GAEventCategory.SCROLL_BOOKSHELF,
                    Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
                    Value = null
                });
                Program.EventAggregator.PublishEvent<DocDrive_Windows.Service.SendLogData>(new DocDrive_Windows.Service.SendLogData
                {
                    loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.SCROLL_BOOKSHELF,
                    Event = GAEventAction.VERTICAL_FLICK,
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
                if (this.tabControl.SelectedTab != null)
                {
                    // The tail is the last page already shown for this tab and display mode, so
                    // the next page is tail + 1; the true flag marks the bottom case.
                    int tail = this.manager.getPageTail(this.tabControl.SelectedTab, _modeDisplay) + 1;
                    addPage(tail, true);
                }
            }
            else if (t.Value < t.SmallChange)
            {
                Program.EventAggregator.PublishEvent<GoogleAnalyticsEvent>(new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.VERTICAL_FLICK,
                    Category = GAEventCategory.SCROLL_BOOKSHELF,
                    Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
                    Value = null
                });
                Program.EventAggregator.PublishEvent<DocDrive_Windows.Service.SendLogData>(new DocDrive_Windows.Service.SendLogData
                {
                    loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.SCROLL_BOOKSHELF,
                    Event = GAEventAction.VERTICAL_FLICK,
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
                if (this.tabControl.SelectedTab != null)
                {
                    // Page numbers start at 0: a head of 0 means the first page is already shown,
                    // so nothing is prepended. Otherwise page head - 1 is loaded with the false
                    // flag for the top case.
                    int head = this.manager.getPageHead(this.tabControl.SelectedTab, _modeDisplay);
                    if (head > 0)
                    {
                        addPage(head - 1, false);
                    }
                }
            }
            // Repaints in every case, including wheel turns in the middle of the panel that load
            // nothing.
            this.mainPanel.Invalidate();
        }

        /// <summary>
        /// Used when no bookshelf response is passed in. The shelf and the theme colours are
        /// rebuilt from the JSON cached in the session, and a fixed blue with the default Metro
        /// style is used when nothing is cached.
        /// </summary>
        public frmBookShelfUI()
        {
            InitializeComponent();
            switch (DocConfigValue.GetTargetDoc())
            {
                case Target.Main:
                    this.imgLogo.Image = Properties.Resources.login_logo;
                    break;
                case Target.eTextService:
                    this.imgLogo.Image = Properties.Resources.loginlogo_etextservice;
                    break;
                case Target.TorsaRo:
                    this.imgLogo.Image = Properties.Resources.loginlogo_torsaro;
                    break;
                case Target.Taltavik:
                    this.imgLogo.Image = Properties.Resources.loginlogo_taltavik;
                    break;
            }
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.Icon = FormFactory.GetIconOfTarger();
            UpdateTextResource();
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.txtSearch.KeyPress += new KeyPressEventHandler(this.TxtSearch_KeyPress);
            this.FormBorderStyle = FormBorderStyle.None;
            Is_selected_bookmark = false;
            bool? filterOnlyDownloaded = MasterServices.SessionManager.CurrentSession.FilterOnlyDownloaded;
            if (filterOnlyDownloaded.HasValue && filterOnlyDownloaded.Value)
            {
                this.toggleDisplayDownloaded.Checked = filterOnlyDownloaded.Value;
            }
            if (MasterServices.SessionManager.CurrentSession.bookShelfResult != null)
            {
                // The cached shelf is parsed once and stored in DownloadAll; all three theme
                // values are then derived from that stored object through GetBarColor.
                DownloadAll.Instance.bookShelf = JParser.toObject<BookShelfResponse>(MasterServices.SessionManager.CurrentSession.bookShelfResult, true);
                ThemseManager.THEMES_COLOR = ControlsUtils.GetBarColor(DownloadAll.Instance.bookShelf).color;
                ThemseManager.THEMES_COLOR_STYLE = ControlsUtils.GetBarColor(DownloadAll.Instance.bookShelf).colorTextboxBorder;
                ThemseManager.THEMES_COLOR_TITLE_BAR = ControlsUtils.GetBarColor(DownloadAll.Instance.bookShelf).colorTitleBar;
            }
            else
            {
                ThemseManager.THEMES_COLOR = Color.FromArgb(0, 174, 219);
                ThemseManager.THEMES_COLOR_STYLE = MetroColorStyle.Default;
            }
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            loader.onFinish += Loader_onFinish;
            this.mLastState = this.WindowState;
            mainPanel.MouseWheel += new MouseEventHandler(MainPanel_MouseWheel);
            if (MasterServices.SessionManager.IsGuest)
            {
                ShowHideButtonOnForm(btnNotify, false);
            }
            // Unlike the other constructor, the gesture listener here uses its default
            // configuration.
            _gesture = new GestureListener(mainPanel);
            _gesture.Pan += _gesture_Pan;
        }

        /// <summary>
        /// Form has no window-state-changed event, so a state change is detected by comparing
        /// WindowState with the last seen value on every client-size change.
        /// </summary>
        protected override void OnClientSizeChanged(EventArgs e)
        {
            if (this.WindowState != this.mLastState)
            {
                this.mLastState = this.WindowState;
                this.OnWindowStateChanged(this.mLastState);
            }
            base.OnClientSizeChanged(e);
        }
        #region Minimize When Touch Hide Keyboard
        /// <summary>
        /// Minimizing hides the whole layout table; restoring shows it again from a short-lived
        /// thread so the restore completes before the layout is rebuilt.
        /// </summary>
        protected void OnWindowStateChanged(FormWindowState s)
        {
            if (s == FormWindowState.Minimized) // minimizing
            {
                this.Invalidate();
                tableLayoutPanel1.Visible = false;
            }
            else
            {
                // Runs only if the table is still hidden, so repeated restore notifications do not
                // start extra threads.
                if (!tableLayoutPanel1.Visible)
                {
                    Thread thread = new Thread(enableView);
                    thread.Start();
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread: it waits 50 ms, then hands the UI work to InvokeSetValue,
        /// because controls must not be touched from this thread.
        /// </summary>
        private void enableView()
        {
            System.Threading.Thread.Sleep(50);
            InvokeSetValue(new Action(() =>
            {
                this.Invalidate();
                // Layout is suspended while the table is made visible and the container is
                // resized, so the layout pass runs once at ResumeLayout.
                this.tableLayoutPanel1.SuspendLayout();
                this.tableLayoutPanel1.Visible = true;
                if (mainContainer != null)
                {
                    // MinimumSize is set together with Size so the flow layout cannot shrink the
                    // container below the size the manager restores.
                    Size size = manager.restoreSize();
                    mainContainer.MinimumSize = size;
                    mainContainer.Size = size;
                }
                tableLayoutPanel1.ResumeLayout();
                // Focus is returned to mainPanel because wheel events go to the focused control;
                // without it, end-of-list paging would stop after a restore.
                this.mainPanel.Focus();
            }));
        }

        /// <summary>
        /// Same 50 ms delay and hand-off as enableView, but only to give focus back to mainPanel.
        /// </summary>
        private void tryFocusMainPanel()
        {
            System.Threading.Thread.Sleep(50);
            InvokeSetValue(new Action(() =>
            {
                this.mainPanel.Focus();
            }));
        }
        #endregion
        /// <summary>
        /// Handles the end of a shelf load. A null result or an expired account closes the progress
        /// form and stops without redrawing. Otherwise the shelf is drawn, the saved shelf tab is
        /// reselected and the current display mode is replayed. A modal pass then checks every
        /// document's SQLite file.
        /// </summary>
        private void Loader_onFinish(object sender)
        {
            if (sender == null)
            {
                progresser?.Close();
                return;
            }
            // The cast result replaces the shared shelf that DownloadAll and the drawing code
            // read, so DrawBooshelfAndBookCovers below draws the new data.
            DownloadAll.Instance.bookShelf = sender as BookShelfResponse;
            // An expired user is reported to AccountManager and nothing is drawn, so the previous
            // shelf stays on screen.
            if (DownloadAll.Instance.bookShelf.user_expired)
            {
                MasterServices.AccountManager.UpdateAccountStatus(ACCOUNT_STATUS.EXPIRED);
                progresser?.Close();
                return;
            }
            DrawBooshelfAndBookCovers();
            try
            {
                // The saved shelf is reselected only when a tab with that key exists; if selection
                // throws, the progress form is closed and processing continues with whatever tab
                // is selected.
                if (tabControl.TabPages.ContainsKey(MasterServices.SessionManager.CurrentSession.CurrentShelf))
                {
                    this.tabControl.SelectTab(MasterServices.SessionManager.CurrentSession.CurrentShelf);
                }
            }
            catch
            {
                progresser?.Close();
            }
            // DownloadAll keeps the selected tab so download code outside this form can refer to
            // the shelf being shown.
            DownloadAll.Instance.currentTab = this.tabControl.SelectedTab;

            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            // Calling the mode button's click handler with null event args rebuilds the items for
            // the restored tab in the current mode, using the same path as a user click.
            switch (_modeDisplay)
            {
                case DocDrive_Windows.DocConfig.ModeDisplay.Covers:
                    btnCover_Click(btnCover, null);
                    break;
                case DocDrive_Windows.DocConfig.ModeDisplay.Lists:
                    btnList_Click(btnList, null);
                    break;
                case DocDrive_Windows.DocConfig.ModeDisplay.Tiles:
                    btnTiles_Click(btnTiles, null);
                    break;
            }
            progresser?.Close();
            // The delegate walks every document of the new shelf. Whenever the local SQLite file
            // is missing or its length differs from the size the server reports, it builds
            // download URLs for the document and its SQLite file and starts both downloads.
            ProgressForm temp = new ProgressForm(delegate (CustomMetroForm dialog)
            {
                if (DownloadAll.Instance?.bookShelf?.docs != null)
                {
                    foreach (var item in DownloadAll.Instance?.bookShelf?.docs)
                    {
                        // SQLite(item) is called before item.SQLite() is read; documents whose
                        // item.SQLite() is still null are skipped.
                        SQLite(item);
                        if (item.SQLite() != null)
                        {
                            string sqlfile = CommonConst.BOOK_DIR + item.SQLite().file;
                            // Both checks are needed: the file may be absent, or it may be partial
                            // or stale. Example: a server size of 2048 bytes and a local file of
                            // 1024 bytes triggers a new download.
                            if (!File.Exists(sqlfile) || new FileInfo(sqlfile).Length != item.SQLite().size)
                            {
                                string url = APIManager.GetServerURL() + BookshelfService.DOWNLOAD_BOOK_PATH;
                                // Both URLs use the same download endpoint and differ only in the
                                // file query value: one names the document, the other its SQLite
                                // file.
                                item.DownLoadURL = APIManager.BuildStringRequestURL(url, "?file=" + item.file);
                                item.SQLite().DownLoadURL = APIManager.BuildStringRequestURL(url, "?file=" + item.SQLite().file);
                                // The document file is registered with the byte-count manager by
                                // name and URL, while the SQLite file is downloaded directly
                                // through a new Connection.
                                DownLoadCountByteManage.getInstance().startDowloadFile(item.file, item.DownLoadURL);
                                Connection connection = new Connection();
                                connection.StartDownload(item.SQLite(), false);
                            }
                        }
                    }
                }
            }, TextResourceUtils.GetResourceByResourceName("Loading"));
            // Shown modally with this form as owner, so hiding the sort button and the final Close
            // run only after the dialog closes.
            temp.ShowDialog(this);
            HideButtonEditSort();
            progresser?.Close();
        }
    }
}
