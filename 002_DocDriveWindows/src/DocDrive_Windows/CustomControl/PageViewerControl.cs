/*
 * A WinForms control that displays a document opened through Evviria.PDF as single pages or
 * two-page spreads, with an optional cover page that stands alone. Every page change goes through
 * JumpToPage. It bounds and aligns the index, syncs the thumbnail list and assigns
 * CurrentPageIndex. That setter clears the overlays on both page slots and re-renders. JumpToPage
 * then publishes analytics and log events and records the last page opened. Touch pan and zoom
 * gestures are turned into synthetic mouse events, page flicks or zoom steps. Zoom steps are
 * clamped by checkMinMaxZoom, which also toggles the zoom buttons on the owning frmViewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using MetroFramework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alteridem.WinTouch;

using DocDrive_Windows.CustomControl.Shape;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.ListView;
using DocDrive_Windows.WebAPI.WebResponse;
using Evviria.PDF;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using ShapeBase = DocDrive_Windows.CustomControl.Shape.ShapeBase;
using ShapeUtils = DocDrive_Windows.Utils.Shape.ShapeUtils;
using RectF = Evviria.RectF;
using DocDrive_Windows.UI.Main.Setting;

namespace DocDrive_Windows.CustomControl {
    public partial class PageViewerControl : UserControl, ISubscriber<CacheStreamDeleteEvent> {
        
        /// <summary>
        /// Backing field shared by DocumentResponse and ShowDocument. Only the ShowDocument setter
        /// also runs GetDocumentPageMode.
        /// </summary>
        private DocumentResponse _documentResponse;
        public DocumentResponse DocumentResponse { get => _documentResponse; set => _documentResponse = value; }
        public PageModeCover getPageModeCover() {
            return this._pageModeCover;
        }
        public TreeView GetTreeView() {
            return this._treeView;
        }
        public PageMode GetMaxPageMode() {
            return this._maxPageMode;
        }
        public ApplicationType GetEnableEvviria() {
            return this._enableEvviria;
        }
        public void SetMaxPageMode(PageMode pageMode) {
            this._maxPageMode = pageMode;
        }
        /// <summary>
        /// Writes the field directly, so it skips the cover mapping, overlay clearing and rendering
        /// done by the CurrentPageIndex setter.
        /// </summary>
        public void SetCurrentPageIndex(int pageIndex) {
            this._currPageIndex = pageIndex;
        }
        private PageMode _historyPageMode;
        /// <summary>
        /// Page mode that is currently displayed.
        /// </summary>
        private PageMode _curPageMode = PageMode.Single;
        /// <summary>
        /// The numeric value of this mode is the step NextPage and PreviousPage add or subtract.
        /// When it is Double, JumpToPage aligns indices to the first page of a spread.
        /// </summary>
        private PageMode _maxPageMode = PageMode.Double;
        /// <summary>
        /// Field initializers read these from BookshelfManager when the control is constructed,
        /// before any constructor body runs.
        /// </summary>
        private PageModeCover _pageModeCover = MasterServices.BookshelfManager.GetPageModeCover();
        private PageModeR2L _pageModeR2L = MasterServices.BookshelfManager.GetPageR2L();
        private TreeView _treeView;
        private ApplicationType _enableEvviria = ApplicationType.FDF;
        private GestureListener _gesture;
        /// <summary>
        /// Rewritten on every pan event that is not ignored, and decides which picture box the
        /// touch point is converted against.
        /// </summary>
        private bool touchOnLeft = false;
        private bool isDrawAnnotation = false;
        private LazyListView _lvThumbnails;
        public string containKey;

        private Point _mouseClickPoint = new Point(0, 0);
        private PointF _mouseCurrentPoint = new PointF(0, 0);
        private PointF _mouseLastPoint = new PointF(0, 0);
        /// <summary>
        /// The four character indices start at -1 until a selection sets them.
        /// </summary>
        private int _startCharIndex = -1;
        private int _endCharIndex = -1;
        private int _nStartCharIndex = -1;
        private int _nEndCharIndex = -1;
        /// <summary>
        /// In Double mode with a cover this may hold -1, which stands for the cover page. Otherwise
        /// it is zero or greater.
        /// </summary>
        private int _currPageIndex;
        private float _pagePadding = 0.5f;

        private FileStream _fileStream;
        private Document _pdfDocument;

        /// <summary>
        /// Overlay lists come in Left/Right pairs, one for each page slot of a spread. The
        /// CurrentPageIndex setter clears both sides before re-rendering.
        /// </summary>
        public List<RectF> m_rectLeftSearchList = new List<RectF>();
        public List<RectF> m_rectRightSearchList = new List<RectF>();
        public List<RectF> m_rectLeftSelectList = new List<RectF>();
        public List<RectF> m_rectRightSelectList = new List<RectF>();
        private List<ValMarker> m_rectLeftMarkerList = new List<ValMarker>();
        private List<ValMarker> m_rectRightMarkerList = new List<ValMarker>();
        private List<ValShape> _rectLeftShapeList = new List<ValShape>();
        private List<ValShape> _rectRightShapeList = new List<ValShape>();
        private string _filePath = "";
        private List<PictureBox> m_pbLeftSelectList = new List<PictureBox>();
        private List<PictureBox> m_pbRightSelectList = new List<PictureBox>();
        private List<PictureBox> m_pbLeftSearchList = new List<PictureBox>();
        private List<PictureBox> m_pbRightSearchList = new List<PictureBox>();
        private List<PictureBox> m_pbLeftMarkerList = new List<PictureBox>();
        private List<PictureBox> m_pbRightMarkerList = new List<PictureBox>();
        private List<ShapeBase> listShapeBaseLeft = new List<ShapeBase>();
        private List<ShapeBase> listShapeBaseRight = new List<ShapeBase>();
        public Document Document => _pdfDocument;
        public frmSearchListBookViewer FormSearch { get; set; }
        public frmDictionaryList FormDictionarySearch { get; set; }

        private bool m_bSelect = true;

        private bool _selectOnLeft = true;
        private bool _mouseOnLeft = true;
        private bool _pageLeftIsActive = true;

        private TreeNode _treeNote = null;
        private frmViewer _frmViewer;
        public frmViewer FormViewerContain {
            get => _frmViewer;
        }

        DocDrive_Windows.UI.Main.Bookshelf.frmSearchList _bookShelfSearchResultForm;

        private LazyListView _resultSearch;

        private bool _bStartSelect = false;
        private bool _bSelecting = false;
        private bool _bHasChar = false;
        private Evviria.PointF _ptSelectStart;
        private Evviria.PointF _pLbdown;
        public bool _isSelectedByKey = false;
        public TextSelection m_textSelection = null;
        private string _shelfId = null;

        private bool isFastAccess = false;
        private bool m_bLButtonDown = false;
        private bool m_bClick = false;
        private bool m_bHandTool = false;
        /// <summary>
        /// m_fZoom is always kept within m_fMinZoom and m_fMaxZoom by checkMinMaxZoom. ResetZoom
        /// returns it to m_fZoomDefault.
        /// </summary>
        private float m_fZoom = 1;
        private float m_fZoomDefault = 1;
        private float m_fMaxZoom = 4;
        private float m_fMinZoom = 0.3f;
        private int m_iVViewPosition = 0;
        private int m_iHViewPosition = 0;
        private int m_pageRotation = 0;

        private const int pageBetween = 0;
        private BackgroundWorker bw;
        public  PageManagerUtils pageManager;
        Point oldOffsetPan = new Point(0, 0);
        Point oldLocationPan = new Point(0, 0);
        /// <summary>
        /// Counts pan events in the current gesture. It is compared with maxTimePan to tell a quick
        /// flick from a slow drag, and is reset when the gesture ends.
        /// </summary>
        private float timePan = 0;
        private double oldPercentChange = 0d;
        private List<TextOnly> listPageLabel = new List<TextOnly>();

        /// <summary>
        /// The three-argument FromArgb gives Black full opacity. The colored entries use alpha 77
        /// so marked text stays visible underneath.
        /// </summary>
        Dictionary<string, Color> listMarkColor = new Dictionary<string, Color> {
            {"Black", Color.FromArgb(0, 0, 0)},
            {"Green", Color.FromArgb(77, 51, 255, 153)},
            {"Blue", Color.FromArgb(77, 51, 51, 255)},
            {"Red",Color.FromArgb(77, 255, 51, 51)}
        };

        private float maxTimePan = 50;
        /// <summary>
        /// -2 means no page has been shown yet, so the first JumpToPage never returns early. -1 is
        /// the cover in cover mode.
        /// </summary>
        public int oldPage = -2;
        /// <summary>
        /// File extensions in lower case without a leading dot.
        /// </summary>
        private readonly string[] DOCUMENT = { "pdf", "xlsx", "xls", "ppt", "pptx", "doc", "docx" };
        private readonly string[] IGNORE_DOCUMENT = { "xml", "sqlite" };
        /// <summary>
        /// Only this constructor subscribes to CacheStreamDeleteEvent and creates the gesture
        /// listener on _mainPanel, wiring its Pan and Zoom events.
        /// </summary>
        public PageViewerControl(frmViewer frmViewer) {
            this._frmViewer = frmViewer;
            this.InitializeComponent();
            this._treeView = new TreeView();
            this.UpdateTextResource();
            Program.EventAggregator.SubsribeEvent<CacheStreamDeleteEvent>(this);
            bw = new BackgroundWorker();
            GestureConfig[] configs = new GestureConfig[] { new GestureConfig() { Id = 4u, Want = 22u, Block = 8u } };
            _gesture = new GestureListener(_mainPanel, configs);
            _gesture.Pan += new EventHandler<PanEventArgs>(_gesture_Pan);
            _gesture.Zoom += new EventHandler<ZoomEventArgs>(_gesture_Zoom);
        }

        /// <summary>
        /// oldPercentChange is stored only when a gesture begins, so each later event is compared
        /// with the starting value. For example, if the gesture begins at 1.0, then 1.2 and 1.3
        /// each zoom in one step and 0.9 zooms out one step. An event equal to the start value does
        /// nothing.
        /// </summary>
        private void _gesture_Zoom(object sender, ZoomEventArgs e) {
            if (e.Begin) {
                oldPercentChange = e.PercentChange;
            }
            if (!e.Begin) {
                if (oldPercentChange == e.PercentChange) {
                    return;
                }
                if (oldPercentChange < e.PercentChange) {
                    ZoomContent(true);
                } else {
                    ZoomContent(false);
                }
            }
        }

        /// <summary>
        /// Follows ActiveControl down through nested ContainerControls and returns the deepest
        /// active control. A non-container argument is returned unchanged. If a container has no
        /// active control, the result is null.
        /// </summary>
        public Control FindFocusedControl(Control control) {
            var container = control as ContainerControl;
            while (container != null) {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }
            return control;
        }

        /// <summary>
        /// While a shape is being drawn on _mainPanel, both branches leave the gesture unhandled.
        /// Otherwise each pan event becomes a left-button MouseEventArgs in the touched page box's
        /// coordinates and is passed to Page_MouseDown (on begin) and Page_MouseMove.
        /// </summary>
        private void _gesture_Pan(object sender, PanEventArgs e) {
            Point pointConvert = Point.Empty;
            if (e.Begin && ShapeUtils.isDrawShape(_mainPanel)) {

            } else {
                if (ShapeUtils.isDrawShape(_mainPanel)) {
                    return;
                }
                this.touchOnLeft = CheckTouchOnPageLeft(e.Location);
                if (this.touchOnLeft) {
                    pointConvert = _pbLeft.PointToClient(e.Location);
                } else {
                    pointConvert = _pbRight.PointToClient(e.Location);
                }

                MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 0, pointConvert.X, pointConvert.Y, 0);
                timePan++;
                if (e.Begin) {
                    this.Page_MouseDown(null, args, this.touchOnLeft);
                    this.oldOffsetPan = e.PanOffset;
                    this.oldLocationPan = e.Location;
                }
                this.Page_MouseMove(null, args, this.touchOnLeft);
                // A flick is a gesture that ends within fewer than maxTimePan events. Its
                // direction comes from the end X compared with the start X. For example, a start
                // at X 400 and an end at X 250 after 10 events moves to the next page.
                if (e.End && timePan < maxTimePan) {
                    if (e.Location.X < oldLocationPan.X) {
                        this.NextPage(true);
                    } else {
                        this.PreviousPage(true);
                    }
                }
                if (e.End) {
                    timePan = 0;
                }
                this.oldOffsetPan = e.PanOffset;
                // timePan was already reset above when the gesture ended, so this prints 0 for an
                // ending event.
                Console.WriteLine(timePan);
            }
        }
        /// <summary>
        /// location is in screen coordinates. The result is true only when the direct child of
        /// _mainPanel under the point is _pbLeft, so the right page, empty space or any other
        /// control all count as right.
        /// </summary>
        private bool CheckTouchOnPageLeft(Point location) {
            Point pointConvert = _mainPanel.PointToClient(location);
            Control control = _mainPanel.GetChildAtPoint(pointConvert);
            if (control is PictureBox && control.Equals(_pbLeft)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the box's image with a copy in which the given color is transparent. The Bitmap
        /// constructor makes the copy, so the previous Image object is not modified.
        /// </summary>
        private void MakePictureBoxTransparent(PictureBox pbxLogo, Color MakeThisColorTransparent) {
            Bitmap bmp = new Bitmap(pbxLogo.Image);
            bmp.MakeTransparent(MakeThisColorTransparent);
            pbxLogo.Image = bmp;
        }
        /// <summary>
        /// Returns a new bitmap and leaves input unchanged.
        /// </summary>
        private Bitmap MakeBitmapTransparent(Bitmap input, Color MakeThisColorTransparent) {
            Bitmap bmp = new Bitmap(input);
            bmp.MakeTransparent(MakeThisColorTransparent);
            return bmp;
        }

        /// <summary>
        /// Fast-access constructor that opens a file path directly. It creates no gesture listener
        /// and makes no event subscription, so _gesture stays null.
        /// </summary>
        public PageViewerControl(frmViewer frmViewer, string filePath) {
            this._frmViewer = frmViewer;
            this.InitializeComponent();
            this._treeView = new TreeView();
            this._filePath = filePath;
            this.isFastAccess = true;
            this.UpdateTextResource();
            bw = new BackgroundWorker();
        }

        /// <summary>
        /// Neither panel argument is stored. _frmViewer and _filePath keep their defaults.
        /// </summary>
        public PageViewerControl(TableLayoutPanel inactive, TableLayoutPanel active) {
            InitializeComponent();
            bw = new BackgroundWorker();
            this._treeView = new TreeView();
        }
        /// <summary>
        /// Reads each menu caption from the localized text resources by resource name.
        /// </summary>
        private void UpdateTextResource() {
            // コピー
            mnuCopy.Text = TextResourceUtils.GetResourceByResourceName("CopyAndShortcut");
            // メニュー
            mnuZoomIn.Text = TextResourceUtils.GetResourceByResourceName("ZoomIn");
            mnuZoomOut.Text = TextResourceUtils.GetResourceByResourceName("ZoomOut");
            mnuZoomReset.Text = TextResourceUtils.GetResourceByResourceName("ResetZoom");
            // ブックマーク
            mnuEditBookmark.Text = TextResourceUtils.GetResourceByResourceName("EditBookmark");
        }

        /// <summary>
        /// Changes only the zoom factor and the button states through checkMinMaxZoom. No page is
        /// re-rendered here.
        /// </summary>
        public void zoomOut() {
            m_fZoom -= 0.1f;
            checkMinMaxZoom(m_fZoom);
        }
        public void zoomIn() {
            m_fZoom += 0.1f;
            checkMinMaxZoom(m_fZoom);
        }
        /// <summary>
        /// Any selected shape is removed before the zoom changes. Both pages are rendered and
        /// positioned before the annotations on them are redrawn.
        /// </summary>
        public void ResetZoom() {
            ShapeUtils.RemoveSelectShape(_mainPanel, _documentResponse);
            m_fZoom = m_fZoomDefault;
            checkMinMaxZoom(m_fZoom);
            _mainPanel.AutoScroll = false;
            RenderPageByGE(true);
            RenderPageByGE(false);
            SetPositionForPage();
            RenderAnnotation(true);
            RenderAnnotation(false);
        }
        /// <summary>
        /// Clamps m_fZoom in place and returns the clamped value. The argument is returned only
        /// when it is in range. For example, 0.35 - 0.1 gives 0.25, which becomes 0.3 and disables
        /// zoom out. 3.95 + 0.1 gives 4.05, which becomes 4 and disables zoom in. The max test is
        /// &gt;=, so exactly 4 disables zoom in, while exactly 0.3 keeps zoom out enabled.
        /// </summary>
        private float checkMinMaxZoom(float value) {
            // The viewer's zoom buttons are re-enabled only when no search form is attached. At
            // the limits they are disabled whether or not one is attached.
            if (FormSearch == null) {
                this._frmViewer.btnZoomIn.Enabled = true;
                this._frmViewer.btnZoomOut.Enabled = true;
            }
            this.mnuZoomIn.Enabled = true;
            this.mnuZoomOut.Enabled = true;
            if (m_fZoom < m_fMinZoom) {
                this._frmViewer.btnZoomOut.Enabled = false;
                this.mnuZoomOut.Enabled = false;
                m_fZoom = m_fMinZoom;
                return m_fMinZoom;
            }
            if (m_fZoom >= m_fMaxZoom) {
                this._frmViewer.btnZoomIn.Enabled = false;
                this.mnuZoomIn.Enabled = false;
                m_fZoom = m_fMaxZoom;
                return m_fMaxZoom;
            }
            // The reset button is hidden at the default zoom. It is shown only outside full
            // screen. In full screen its visibility is left as it was.
            if (m_fZoom == m_fZoomDefault) {
                this._frmViewer.btnResetZoom.Hide();
                this.mnuZoomReset.Enabled = false;
            } else if (m_fZoom != m_fZoomDefault && !this._frmViewer.IsFullScreen) {
                this._frmViewer.btnResetZoom.Show();
                this.mnuZoomReset.Enabled = true;
            }
            return value;
        }

        /// <summary>
        /// Re-evaluates button state without changing the zoom.
        /// </summary>
        public void showHideBtnResetZoom() {
            checkMinMaxZoom(m_fZoom);
        }

        public LazyListView GetThumbnailListView() {
            return _lvThumbnails;
        }

        public int CurrentPageIndex {
            get { return _currPageIndex; }
            // In Double mode with a cover, 0 maps to -1 (the cover). In Single mode, -1 maps to 0,
            // so the cover index never survives a switch to single pages.
            set {
                if (this._maxPageMode.Equals(PageMode.Double)) {
                    if (value == 0 && this._pageModeCover == PageModeCover.Cover) {
                        _currPageIndex = -1; // pageCover = -1
                    } else {
                        _currPageIndex = value;
                    }
                } else {
                    _currPageIndex = value == -1 ? 0 : value;
                }
                // Exceptions from clearing or rendering are only written to the console. The index
                // has already changed by then, so a failed render leaves the new index in place.
                try {
                    ShapeUtils.RemoveSelectShape(_mainPanel, _documentResponse);
                    RemovePbShape(true);
                    RemovePbShape(false);
                    ClearPbSearchList(true);
                    ClearPbSearchList(false);
                    DeselectPage(true);
                    DeselectPage(false);
                    RemoveMarkText(true);
                    RemoveMarkText(false);
                    // Markers are reloaded after the old mark text is removed and before
                    // RenderPageToForm draws the page.
                    GetListMarker(false);
                    GetListMarker(true);
                    RenderPageToForm();
                    // Once the page is shown, pageManager is told the new position so it can
                    // prepare pages and evict cached text relative to this index and mode.
                    this.pageManager.PreparePage(this._currPageIndex, this._maxPageMode);
                    this.pageManager.RemoveCacheTextPage(this._currPageIndex, this._maxPageMode);
                } catch (Exception ex) {
                    Console.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Left/Up go back and Right/Down go forward. Any other key is ignored. Keyboard moves pass
        /// false, so they publish no flick events.
        /// </summary>
        public void MovePage(Keys key) {
            switch (key) {
                case Keys.Left:
                case Keys.Up:
                    PreviousPage(false);
                    break;
                case Keys.Right:
                case Keys.Down:
                    NextPage(false);
                    break;
            }
        }

        /// <summary>
        /// There is no upper bound here, because JumpToPage ignores an index at or beyond the page
        /// count. For example, with a step of 2, page 4 goes to 6, and in a 6-page document nothing
        /// happens.
        /// </summary>
        public void NextPage(bool sendGANo15Event) {
            int index = this.CurrentPageIndex + (int)this._maxPageMode;
            // Equal only when the mode's step is 0, which would make the move a no-op.
            if (index == CurrentPageIndex) {
                return;
            } else if (sendGANo15Event) {
                Program.EventAggregator.PublishEvent<GoogleAnalyticsEvent>(new GoogleAnalyticsEvent {
                    HitType = HitType.@event,
                    Action = GAEventAction.FLICK,
                    Category = GAEventCategory.FLICK_AT_VIEWER,
                    Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
                });
                // Mirrors the analytics flick event in the app's own log record. Fields that do
                // not apply are sent as empty strings.
                Program.EventAggregator.PublishEvent<SendLogData>(new SendLogData() {
                    loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.FLICK_AT_VIEWER,
                    Event = GAEventAction.FLICK,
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
            this.JumpToPage(index, true);
        }

        /// <summary>
        /// The target is clamped to 0. From the cover (-1) it becomes 0, which differs from -1.
        /// JumpToPage then aligns 0 back to -1 in cover mode and only redraws annotations.
        /// </summary>
        public void PreviousPage(bool sendGANo15Event) {
            int index = this.CurrentPageIndex - (int)this._maxPageMode;
            if (index < 0) {
                index = 0;
            }
            if (index == CurrentPageIndex) {
                return;
            } else if (sendGANo15Event) {
                Program.EventAggregator.PublishEvent<GoogleAnalyticsEvent>(new GoogleAnalyticsEvent {
                    HitType = HitType.@event,
                    Action = GAEventAction.FLICK,
                    Category = GAEventCategory.FLICK_AT_VIEWER,
                    Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
                });
                Program.EventAggregator.PublishEvent<SendLogData>(new SendLogData() {
                    loginid = MasterServices.SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = MasterServices.SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.FLICK_AT_VIEWER,
                    Event = GAEventAction.FLICK,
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
            this.JumpToPage(index, true);
        }

        /// <summary>
        /// Synchronized locks on this instance, so concurrent callers of this method run one at a
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void JumpToPage(int index, bool sendGANo43Event = false) {
            // Anything below -1 becomes 0. An index at or beyond CountPages() is silently ignored.
            index = index < -1 ? 0 : index;
            int numPage = this._pdfDocument.CountPages();
            if (index < numPage) {
                // The thumbnail list is synced with the requested index before spread alignment,
                // and only when it already has more items than the current index.
                if (_lvThumbnails != null && _lvThumbnails.Items.Count > _currPageIndex && _lvThumbnails.Items.Count > 0) {
                    
                    // The cover has no thumbnail of its own, so a negative index focuses the first
                    // item.
                    if (index < 0) {
                        _lvThumbnails.Items[0].Selected = false;
                        _lvThumbnails.Items[0].Focused = true;
                        _lvThumbnails.EnsureVisible(0);
                        _lvThumbnails.PagePreviousIndex = 0;
                    } else {
                        if (index < _lvThumbnails.Items.Count) {
                            _lvThumbnails.Items[index].Selected = false;
                            _lvThumbnails.Items[index].Focused = true;
                            _lvThumbnails.EnsureVisible(index);
                        }
                        _lvThumbnails.PagePreviousIndex = index;
                    }

                    if (_frmViewer.GetSplitContainer() != null) {
                        _frmViewer.GetSplitContainer().Panel1.Refresh();
                    }
                }
                // Aligns the index to the first page of its spread. With a cover, spreads start at
                // odd indices (-1, 1, 3...), so 4 becomes 3. Without a cover, they start at even
                // indices, so 5 becomes 4.
                if (_maxPageMode.Equals(PageMode.Double)) {
                    if ((index + (this._pageModeCover == PageModeCover.Cover ? 1 : 0)) % 2 != 0) {
                        index--;
                    }
                }
                // Jumping to the spread already shown only redraws the annotations on both pages.
                if (this.oldPage == index && oldPage != -2) {
                    RenderAnnotation(true);
                    RenderAnnotation(false);
                    return;
                }
                if (CurrentPageIndex == index && oldPage != -2) {
                    return;
                }
                // Goes through the property setter, which applies the cover mapping, clears
                // overlays and renders the page.
                CurrentPageIndex = index;

                // When leaving an earlier page, a closing screenview is sent for it. The cover is
                // reported as page 1.
                if (CurrentPageIndex != this.oldPage && this.oldPage != -2) {
                    Program.EventAggregator.PublishEvent<GoogleAnalyticsEvent>(
                    new GoogleAnalyticsEvent {
                        HitType = HitType.screenview,
                        Document = this._documentResponse.name,
                        NumberPage = (this.oldPage == -1 ? 0 : this.oldPage) + 1,
                        SessionStart = false
                    });
                    Program.EventAggregator.PublishEvent<SendLogData>(new SendLogData() {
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
                        document_name = this._documentResponse.name,
                        page_label = (this.oldPage == -1 ? 0 : this.oldPage) + 1 + "",
                        keyword = "",
                        label_title = "",
                        pageIndex = ""
                    });
                }

                // Opens a screenview for the new page, again reporting the cover as page 1. Both
                // this event and the closing one need _documentResponse to be set.
                Program.EventAggregator.PublishEvent<GoogleAnalyticsEvent>(
                new GoogleAnalyticsEvent {
                    HitType = HitType.screenview,
                    Document = this._documentResponse.name,
                    NumberPage = (index == - 1 ? 0 : index) + 1,
                    SessionStart = true
                });

                Program.EventAggregator.PublishEvent<SendLogData>(new SendLogData() {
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
                    document_name = this._documentResponse.name,
                    page_label = ((index == -1 ? 0 : index) + 1) + "",
                    keyword = "",
                    label_title = "",
                    pageIndex = ""
                });

                // oldPage now matches the page just shown, so a repeat jump to it only redraws
                // annotations.
                this.oldPage = CurrentPageIndex;
                // All stored documents are loaded and the first one whose key matches is taken.
                // Only the entity's field is set here, and it may be -1 for the cover.
                DbDoc resumeDoc = MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbDocs.ToList().FirstOrDefault(a => a.Key.Equals(_documentResponse.key)));
                if (resumeDoc != null) {
                    resumeDoc.Last_page_opened = _currPageIndex;
                }
                // Looks for a table-of-contents node whose Name equals the index, searching all
                // descendants. The flag is cleared only when a match is found.
                if (_isSelectedByKey && _treeNote != null) {
                    TreeNode[] node = _treeNote.Nodes.Find((index).ToString(), true);
                    if (node.Count() > 0) {
                        _treeView.SelectedNode = node[0];
                        _isSelectedByKey = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Setting the document through this property also runs GetDocumentPageMode, unlike the
        /// DocumentResponse property.
        /// </summary>
        public DocumentResponse ShowDocument {
            get => _documentResponse;
            set {
                _documentResponse = value;
                GetDocumentPageMode();
            }
        }

        /// <summary>
        /// Computed from _pdfDocument on each read.
        /// </summary>
        public bool IsContentTableExist {
            get {
                return BookMarkUtils.HasTableContent(_pdfDocument);
            }
        }

        /// <summary>
        /// Replaces the panel's contents with the tree view only when a document is loaded.
        /// Otherwise the panel is left as it was.
        /// </summary>
        public void ShowTableC(Panel panel) {
            if (_pdfDocument != null) {
                panel.Controls.Clear();
                panel.Controls.Add(this._treeView);
            }
        }

        /// <summary>
        /// The root is expanded and added only when the document yields one. The AfterSelect
        /// handler is attached on every call either way.
        /// </summary>
        private void CreateTreeView() {
            _treeNote = BookMarkUtils.BuildTableContent(_pdfDocument);
            if (_treeNote != null) {
                _treeNote.Expand();
                _treeView.Nodes.Add(_treeNote);
            }
            _treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);

        }

        /// <summary>
        /// Checks only the root's direct children and returns the value itself when a child's text
        /// matches it exactly, or an empty string otherwise. It expects CreateTreeView to have
        /// produced a root.
        /// </summary>
        public String GetPageLabel(string value) {
            foreach (TreeNode node in _treeNote.Nodes) {
                if (node.Text == value) {
                    return value;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// The same count that JumpToPage uses as its exclusive upper bound.
        /// </summary>
        public int GetPageNumber() {
            return this._pdfDocument.CountPages();
        }
    }
}
