/*
 * Lists the markers stored in the local database (page marks, shapes and text markers) and lets
 * the user open or delete them. LoadForm picks one of two modes from _isBookViewer: a shelf mode
 * with one tab per shelf, filled by DrawBookMarkByTabPage, or a viewer mode with a single list for
 * one document, filled by DrawBookMarkByKey. Both modes read DbAllMarker rows, optionally keep
 * only those that match the search text through CheckValues, and pass batches to
 * UpdateListBookmark on worker threads, which builds the ListViewItems on the UI thread. Each item
 * stores page label, file key, file name, shelf id, page number and row ID as sub-items 1 to 6,
 * and OpenBookMark and deleteMarker read them back by those positions. The shelf data, tab key,
 * mode and, for viewer mode, the book key and viewer must be set before the form loads.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.WebAPI;
using DocDrive_Windows.WebAPI.WebResponse;
using MetroFramework;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Database;
using DocDrive_Windows;
using DocDrive_Windows.Service;
using DocDrive_Windows_Lib.Utils;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Factory;
using System.ComponentModel.Design;

namespace DocDrive_Windows.UI.Main.BookMarkList
{
    public partial class frmBookMarkList : CustomMetroForm
    {
        /// <summary>
        /// Supplies the shelves that become tabs and the document list that OpenBookMark searches
        /// when a document has expired.
        /// </summary>
        private BookShelfResponse _bookshelf;
        /// <summary>
        /// A shelf id kept as text: it is the tab Name looked up in LoadForm and the Shelf_id
        /// filter in viewer mode.
        /// </summary>
        private string _tabIndex;
        private bool _isBookViewer;
        /// <summary>
        /// Used as the File_key filter in viewer mode, and as the shelf id in OpenBookMark when the
        /// current tab has an empty Name.
        /// </summary>
        private string _bookKey;
        /// <summary>
        /// Set by listView_MouseClick so the context menu handlers act on the item and list that
        /// were last clicked.
        /// </summary>
        private ListViewItem _currentViewItem;
        private ListView _currentListView;
        private frmViewer _frmViewer;
        public BookMark BookmarkResult = null;
        /// <summary>
        /// Set before the expiry check, so it holds the clicked document's key even when the dialog
        /// ends with Cancel.
        /// </summary>
        public string SelectedDocumentKey = null;
        /// <summary>
        /// Non-null only after OpenBookMark has closed the form with DialogResult.OK.
        /// </summary>
        public ListViewItem SelectedItem { get { return _seletectedItem; } }
        public void SetViewer(frmViewer viewer)
        {
            this._frmViewer = viewer;
        }
        public void SetBookKey(string shelfId)
        {
            this._bookKey = shelfId;
        }
        /// <summary>
        /// Holds the page number (sub-item 5) of each deleted marker, not its row ID; the form
        /// passes the list to the viewer when it closes.
        /// </summary>
        private List<int> _deletedIndexes = new List<int>();
        private ListViewItem _seletectedItem;
        private TabPage _currentTab;
        private ListView _currentViewerListView;
        /// <summary>
        /// Used only to measure the truncation of shape and marker titles; Dispose releases it.
        /// </summary>
        private Font _font = MetroFonts.TabControl(MetroTabControlSize.Medium, MetroTabControlWeight.Light);
        /// <summary>
        /// Leaves the shelf data unset, so SetBookShelf must run before Load, because LoadForm
        /// reads _bookshelf in shelf mode.
        /// </summary>
        public frmBookMarkList()
        {
            InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            UpdateTextRersource();
            this.Icon = FormFactory.GetIconOfTarger();
        }

        /// <summary>
        /// The parameter names hide the fields, which is why each assignment goes through this.
        /// </summary>
        public frmBookMarkList(BookShelfResponse _bookshelf, string _tabIndex, bool _isBookViewer)
        {
            InitializeComponent();
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            UpdateTextRersource();
            this.Icon = FormFactory.GetIconOfTarger();
            this._bookshelf = _bookshelf;
            this._tabIndex = _tabIndex;
            this._isBookViewer = _isBookViewer;
        }

        private void UpdateTextRersource()
        {
            this.Text = TextResourceUtils.GetResourceByResourceName("AllMarkers");
            openToolStripMenuItem.Text = TextResourceUtils.GetResourceByResourceName("Open");
            deleteToolStripMenuItem.Text = TextResourceUtils.GetResourceByResourceName("Delete");
            deleteAllToolStripMenuItem.Text = TextResourceUtils.GetResourceByResourceName("AllDelete");            
        }

        /// <summary>
        /// Must run before the form loads; later calls only affect the next search or the next tab
        /// switch.
        /// </summary>
        public void SetBookShelf(BookShelfResponse bookshelf, string tabIndex, bool isBookViewer)
        {
            this._bookshelf = bookshelf;
            this._tabIndex = tabIndex;
            this._isBookViewer = isBookViewer;
        }

        /// <summary>
        /// Returns an auto-sized label in the tall font size, placed at the given point and showing
        /// the given text.
        /// </summary>
        private MetroFramework.Controls.MetroLabel CreateLabel(int posWidth, int posHeight, string bookName)
        {
            MetroFramework.Controls.MetroLabel label = new MetroFramework.Controls.MetroLabel
            {
                AutoSize = true,
                FontSize = MetroFramework.MetroLabelSize.Tall,
                Location = new System.Drawing.Point(posWidth, posHeight),
                Name = "label1",
                Size = new System.Drawing.Size(35, 25),
                Text = bookName,
                UseStyleColors = true
            };
            return label;
        }

        /// <summary>
        /// Viewer lists get the handler that also opens the context menu on a right click. Shelf
        /// lists only open an item on a left click, so Delete and Delete All are reachable only in
        /// viewer mode.
        /// </summary>
        private ListView CreateListView(bool isBookViewer)
        {
            ListView list = new BookMarkListView();
            list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            list.Dock = DockStyle.Fill;
            list.Location = new System.Drawing.Point(3, 3);
            list.Name = "listView";
            list.Size = new System.Drawing.Size(544, 455);
            list.UseCompatibleStateImageBehavior = false;

            if (isBookViewer)
            {
                list.MouseClick += listView_MouseClick;
            }
            else
            {
                list.MouseClick += listView_Click;
            }
            return list;
        }

        /// <summary>
        /// The tab's old controls are disposed before Clear, because Clear removes them without
        /// releasing their handles.
        /// </summary>
        private void SearchInBookShelf()
        {
            foreach (Control control in _currentTab.Controls.Cast<Control>().ToList()) control.Dispose();
            _currentTab.Controls.Clear();
            DrawBookMarkByTabPage(tabControl.SelectedTab, txtSearch.Text);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (_isBookViewer)
            {
                SearchInViewer();
                return;
            }

            SearchInBookShelf();
        }

        /// <summary>
        /// Enter runs the same search as the button, in the same mode.
        /// </summary>
        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (_isBookViewer)
                {
                    SearchInViewer();
                    return;
                }

                SearchInBookShelf();
            }
        }

        /// <summary>
        /// ListView.Clear removes columns as well as items, so the two columns that
        /// DrawBookMarkByKey adds do not pile up on each search.
        /// </summary>
        private void SearchInViewer()
        {
            _currentViewerListView.Clear();
            _currentViewerListView.Refresh();
            DrawBookMarkByKey(_bookKey, _currentViewerListView, txtSearch.Text);
        }

        /// <summary>
        /// The shelf id comes from the item's own sub-item 4 when no tab exists (viewer mode), from
        /// _bookKey when the tab Name is empty, and otherwise from the tab Name. The expiry status
        /// is read only after the modal progress dialog that runs the verification returns. An
        /// expired document is removed and the form closes with Cancel. Otherwise the item is kept
        /// and the form closes with OK. Both paths close the form.
        /// </summary>
        private void OpenBookMark(ListViewItem item)
        {
            // Sub-item 0 is the item text, so index 2 is File_key and index 5 is Page_number in
            // the array built by CreateListViewItem.
            string key = item.SubItems[2].Text;
            var title = item.SubItems[3].Text;
            string shelfid = "";

            if (_currentTab == null)
            {
                shelfid = item.SubItems[4].Text;
            }
            else
            {
                if (_currentTab.Name.Equals(""))
                {
                    shelfid = _bookKey;
                }
                else
                {
                    shelfid = _currentTab.Name;

                }
            }
            var key_indexID = item.SubItems[5].Text;
            SelectedDocumentKey = key;

            Action<CustomMetroForm> verificationAction = (dialog) =>
            {
                BookshelfService.VerifyExpiredDocument(dialog, shelfid, key, true, true);
            };
            new ProgressForm(verificationAction, TextResourceUtils.GetResourceByResourceName("Loading")).ShowDialog();

            var _bookshellDao = MasterServices.BookshelfManager;
            var isExpiredDocument = _bookshellDao.IsExpiredDocument(key);
            if (isExpiredDocument == DOCSTATUS.EXPIRED)
            {
                var selectedDocument = _bookshelf.docs.ToList().Where(m => m.key == key).FirstOrDefault();
                _bookshellDao.RemoveDocumentItemWhenExpired(selectedDocument);
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                _seletectedItem = item;
                this.DialogResult = DialogResult.OK;
            }
            this.Close();
        }

        /// <summary>
        /// Shelf-mode click: an item with an empty first sub-item (the page label) is ignored.
        /// </summary>
        private void listView_Click(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ListViewItem item = ((ListView)sender).SelectedItems[0];
                if (item.SubItems[1].Text == string.Empty)
                {
                    return;
                }
                OpenBookMark(item);
            }
        }

        /// <summary>
        /// Viewer-mode click: the list and item are recorded before the button is checked, so a
        /// right click prepares the Open, Delete and Delete All commands.
        /// </summary>
        private void listView_MouseClick(object sender, MouseEventArgs e)
        {
            _currentListView = (ListView)sender;
            ListViewItem item = _currentListView.SelectedItems[0];
            _currentViewItem = item;
            if (e.Button == MouseButtons.Right)
            {
                menu.Show(System.Windows.Forms.Cursor.Position);
            }
            else if (e.Button == MouseButtons.Left)
            {
                OpenBookMark(_currentViewItem);
            }
        }

        /// <summary>
        /// Tries to read the text as base64 UTF-8 and falls back to the raw text on a
        /// FormatException, then does a case-insensitive substring test. Example: "abc!" is not
        /// valid base64, so it is compared as is, and a search for "BC" matches. Null text never
        /// matches, and an empty search text matches any non-null text.
        /// </summary>
        private static bool CheckValues(string text, string searchText)
        {
            if (text == null)
            {
                return false;
            }
            string decodedText;
            try
            {
                decodedText = Encoding.UTF8.GetString(Convert.FromBase64String(text)).ToLower();
            }
            catch (FormatException)
            {
                decodedText = text.ToLower();
            }
            if (decodedText.Contains(searchText.ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Waits for the shelf's sync to finish, then loads every undeleted marker ordered by file
        /// key and picks the ones that belong to this tab. It then applies the search filter, and
        /// finally builds a tile ListView and fills it per file on worker threads. When no
        /// undeleted marker exists, the loops never run and the tab stays empty.
        /// </summary>
        private void DrawBookMarkByTabPage(TabPage tabPage, string searchText)
        {
            MasterServices.DataSyncService.WaitSyncComplete(tabPage.Name, true);
            _currentTab = tabControl.SelectedTab;
            _currentTab.BackColor = System.Drawing.Color.White;
            List<DbAllMarker> lstMarker = new List<DbAllMarker>();
            List<DbAllMarker> lstSource;
            if (searchText.Equals(""))
            {
                var lstMarkerDocument = MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers
                                      .ToList().Where(m => m.Deleted == 0).ToList().OrderBy(o => o.File_key).ToList());
                foreach (var marker in lstMarkerDocument)
                {
                    var shelfId = tabPage.Name;
                    // The shelf is matched by comparing its id as text with the tab Name, which
                    // LoadForm set from the id.
                    var _bookShelf = _bookshelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(tabPage.Name));
                    {

                        // For a user shelf, a marker is kept when its Shelf_id equals the source
                        // shelf of the custom document that has the same file key. If no custom
                        // document matches, shelfId stays the tab Name.
                        if (_bookShelf.shelf_type == ShelfInfo.USER_SHELF_TYPE)
                        {
                            List<DocumentInfo> lstCustomDoc = _bookShelf.getCustomDocument();
                            int tmp;
                            if (lstCustomDoc != null)
                            {
                                foreach (var doc in lstCustomDoc)
                                {
                                    if (doc.key.Equals(marker.File_key))
                                    {
                                        // If the source shelf id does not parse, tmp is 0, and
                                        // only markers whose Shelf_id is "0" would match.
                                        int.TryParse(doc.source_shelf_id.ToString(), out tmp);
                                        shelfId = tmp.ToString();
                                        break;
                                    }
                                }
                                if (marker.Shelf_id != null && marker.Shelf_id.Equals(shelfId))
                                {
                                    lstMarker.Add(marker);
                                }
                            }
                        }
                        else
                        {
                            // Other shelf types replace the whole list with the tab's markers. The
                            // query does not depend on the current marker, so every pass produces
                            // the same list.
                            lstMarker = MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers
                                 .ToList().Where(m => m.Shelf_id == tabPage.Name && m.Deleted == 0).ToList().OrderBy(o => o.File_key).ToList());
                        }
                    }                
                }
            }
            else
            {
                var lstSourceDocument = MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers
                                     .ToList().Where(m => m.Deleted == 0).ToList().OrderBy(o => o.File_key).ToList());
                

                lstSource = new List<DbAllMarker>();
                foreach (var marker in lstSourceDocument)
                {
                    var shelfId = tabPage.Name;
                    var _bookShelf = _bookshelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(tabPage.Name));
                    {
                        if (_bookShelf.shelf_type == ShelfInfo.USER_SHELF_TYPE)
                        {                            
                            List<DocumentInfo> lstCustomDoc = _bookShelf.getCustomDocument();
                            int tmp;
                            if (lstCustomDoc != null)
                            {
                                foreach (var doc in lstCustomDoc)
                                {
                                    if (doc.key.Equals(marker.File_key))
                                    {
                                        int.TryParse(doc.source_shelf_id.ToString(), out tmp);
                                        shelfId = tmp.ToString();
                                        break;
                                    }
                                }
                                if (marker.Shelf_id != null && marker.Shelf_id.Equals(shelfId))
                                {
                                    lstSource.Add(marker);
                                }
                            }
                        }
                        else
                        {
                            lstSource = MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers
                                 .ToList().Where(m => m.Shelf_id == tabPage.Name && m.Deleted == 0).ToList().OrderBy(o => o.File_key).ToList());
                        }
                    }
                }
                // A marker passes the search when either its Text or its atstring contains the
                // search text.
                foreach (var bm in lstSource)
                {
                    if (CheckValues(bm.Text, searchText) || CheckValues(bm.atstring, searchText))
                    {
                        lstMarker.Add(bm);
                    }
                }
            }

            if (lstMarker.Count > 0)
            {
                // Tile view with two header-less columns, each half the form's width.
                var listView = CreateListView(false);
                listView.View = View.Tile;
                listView.SmallImageList = lstImgIcon;
                listView.LargeImageList = lstImgIconLarge;
                listView.Columns.Add(String.Empty, this.Width / 2);
                listView.Columns.Add(String.Empty, this.Width / 2);
                listView.HeaderStyle = ColumnHeaderStyle.None;
                listView.Font = new Font("Segoe UI", 12f);
                List<string> listFileKey = new List<string>();
                Font font = new Font("Segoe UI", 15f);
                // Invoke adds the list to the tab on the UI thread before any worker thread posts
                // items to it.
                this.Invoke(new Action(() =>
                {
                    tabPage.Controls.Add(listView);
                }));

                int i = 1;
                foreach (var marker in lstMarker)
                {
                    // A group is made for every marker, but only the group made for the first
                    // marker of each file key is given to a worker, so only that group receives
                    // items.
                    var groupItem = new ListViewGroup
                    {
                        Name = marker.File_name,
                        Header = Path.GetFileNameWithoutExtension(marker.File_name)
                    };

                    this.Invoke(new Action(() =>
                    {
                        listView.Groups.Add(groupItem);
                    }));

                    try
                    {
                        Console.WriteLine("Times " + (i++));
                        if (!listFileKey.Any(m => m == marker.File_key))
                        {
                            listFileKey.Add(marker.File_key);
                            // Gathers all markers of this file in page order. The file key goes
                            // into listFileKey, so later markers of the same file start no further
                            // thread.
                            var lstTmp = lstMarker.Where(m => m.File_key == marker.File_key)
                                .OrderBy(m => m.Page_number).ToList();
                            // One thread per file; the order in which files' items appear is not
                            // fixed.
                            Thread t = new Thread(() =>
                            {
                                UpdateListBookmark(lstTmp, groupItem, tabPage.Name, listView);
                            });
                            t.Start();
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        Console.WriteLine(ex);
                    }
                    catch (Exception ee)
                    {
                        Console.WriteLine(ee);
                    }
                }
            }
        }

        /// <summary>
        /// Filters on both _tabIndex (shelf) and bookKey (file) and orders by page number. One
        /// worker thread posts the result in pages of ten. Example: 23 markers give 23 / 10 = 2
        /// plus 1 for the remainder of 3, so three batches of 10, 10 and 3 items.
        /// </summary>
        private void DrawBookMarkByKey(string bookKey, ListView listView, string searchText)
        {
            listView.View = View.Tile;
            listView.SmallImageList = lstImgIcon;
            listView.LargeImageList = lstImgIconLarge;
            listView.Columns.Add(string.Empty, 200);
            listView.Columns.Add(string.Empty, this.Width / 2);
            listView.Font = new Font("Segoe UI", 12f);
            var lstMarker = new List<DbAllMarker>();
            if (searchText.Equals(""))
            {
                lstMarker = MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers.ToList()
                                .Where(m => m.Shelf_id == _tabIndex && m.File_key == bookKey && m.Deleted == 0)
                                .OrderBy(m => m.Page_number).ToList());
            }
            else
            {
                List<DbAllMarker> lstSource = MasterServices.DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers
                                .ToList().Where(m => m.Shelf_id == _tabIndex && m.File_key == bookKey && m.Deleted == 0)
                         .OrderBy(m => m.Page_number).ToList());
                foreach (var bm in lstSource)
                {
                    if (CheckValues(bm.Text, searchText) || CheckValues(bm.atstring, searchText))
                    {
                        lstMarker.Add(bm);
                    }
                }
            }

            if (lstMarker.Count > 0)
            {
                Thread t = new Thread(() =>
                {
                    int pageSize = 10;
                    int pagenumber = 0;
                    int skipSize = 0;
                    int pageCount = lstMarker.Count / pageSize;
                    if ((lstMarker.Count % pageSize) != 0) { pageCount++; }
                    for (int i = 0; i < pageCount; i++)
                    {
                        skipSize = (pagenumber * pageSize);
                        List<DbAllMarker> inputLst = lstMarker.Skip(skipSize).Take(pageSize).ToList();
                        pagenumber++;
                        // Passing a null group leaves viewer-mode items ungrouped.
                        UpdateListBookmark(inputLst, null, _tabIndex, listView);
                    }
                });
                t.Start();
            }
        }

        /// <summary>
        /// Called from worker threads; posts one batch to the UI thread. IsDisposed is checked
        /// again inside the delegate because the form may close between posting and running. Errors
        /// are written to the console and not raised.
        /// </summary>
        private void UpdateListBookmark(List<DbAllMarker> lstTmp, ListViewGroup groupItem, string tabName, ListView listView)
        {
            try
            {
            // The items are measured and added on the UI thread: GDI+ text is not safe from two threads (Mono).
            // BeginInvoke, not Invoke: while the form loads, Mono's Invoke runs on the calling thread.
            if (!IsDisposed)
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    if (!IsDisposed)
                        listView.Items.AddRange(CreateListViewItem(lstTmp, groupItem, tabName).ToArray());
                }));
            }
            catch(Exception ee)
            {
                Console.WriteLine(ee);
            }
        }

        private void frmBookMarkList_Load(object sender, EventArgs e)
        {
            LoadForm();
        }

        /// <summary>
        /// Viewer mode drops the tab control and shows one list for _bookKey. Shelf mode adds a tab
        /// per shelf, named after the shelf id, or after the sample resource for a guest session.
        /// It then selects the tab whose Name equals _tabIndex.
        /// </summary>
        private void LoadForm()
        {
            _currentTab = tabControl.SelectedTab;
            this.Controls.Add(txtSearch);
            if (_isBookViewer)
            {
                this.Text = TextResourceUtils.GetResourceByResourceName("Markers");
                this.Controls.Remove(tabControl);
                _currentViewerListView = CreateListView(true);
                DrawBookMarkByKey(_bookKey, _currentViewerListView, txtSearch.Text);
                this.Controls.Add(_currentViewerListView);
            }
            else
            {
                this.Text = TextResourceUtils.GetResourceByResourceName("AllMarkers");
                foreach (ShelfInfo item in _bookshelf.shelves)
                {
                    TabPage tabPage = new TabPage();
                    tabPage.Location = new System.Drawing.Point(4, 38);
                    if (MasterServices.SessionManager.CurrentSession.IsQuest)
                    {
                        tabPage.Name = TextResourceUtils.GetResourceByResourceName("Sample");
                        tabPage.Text = TextResourceUtils.GetResourceByResourceName("SampleShelf");
                    }
                    else
                    {
                        tabPage.Name = item.id + "";
                        // The tab caption is shortened in the middle to fit 300 pixels in the
                        // tab's font.
                        tabPage.Text = StringUtils.CutMiddleString(item.title, tabPage.Font, 300);
                    }
                    this.tabControl.Controls.Add(tabPage);
                }
                this.tabControl.SelectedTab = this.tabControl.TabPages[_tabIndex];
                // When the requested tab is already the first, selected tab, selecting it changes
                // nothing and no Selected event draws it, so it is drawn here.
                if (this.tabControl.SelectedIndex == 0)
                {
                    DrawBookMarkByTabPage(tabControl.TabPages[_tabIndex], txtSearch.Text);
                }
            }
        }

        /// <summary>
        /// Each switch disposes the tab's previous list and redraws it with the current search
        /// text, so the marker list is re-read from the database every time.
        /// </summary>
        private void tabControlBookMark_Selected(object sender, TabControlEventArgs e)
        {
            if (tabControl.SelectedTab != null)
            {
                _currentTab = this.tabControl.SelectedTab;
                _currentTab.BackColor = System.Drawing.Color.White;
                foreach (Control control in _currentTab.Controls.Cast<Control>().ToList()) control.Dispose();
                _currentTab.Controls.Clear();
                _currentTab.Refresh();
                DrawBookMarkByTabPage(_currentTab, txtSearch.Text);
            }
        }

        /// <summary>
        /// Builds one item per marker and skips fdf marks and unknown types. Page marks use their
        /// Text, base64-decoded when text_base64 is 1, or a resource title, with large image 5.
        /// Shapes show their decoded text cut to 200 pixels, or the raw text if decoding throws,
        /// plus the shape name, and use the pattern as image. Text markers show their decoded
        /// atstring with image 7. A marker whose atstring is not valid base64 is skipped.
        /// </summary>
        private List<ListViewItem> CreateListViewItem(List<DbAllMarker> lstTmp, ListViewGroup groupItem, string tabName)
        {
            List<ListViewItem> lstView = new List<ListViewItem>();
            foreach (DbAllMarker marker in lstTmp)
            {
                string title = "";
                string[] subTitle = null;
                int? colorType = null;
                int imageType = 1;
                if (marker.Mark_type == BookMarkType.fdf.ToString())
                {
                    continue;
                }
                if (marker.Mark_type == BookMarkType.pagemark.ToString())
                {
                    if(marker.Text != null && marker.Text != "")
                    {
                        if(marker.text_base64 == 1)
                        {
                            title = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(marker.Text));
                        }
                        else
                        {
                         title = marker.Text;
                        }                      
                    }else
                    {
                        title = TextResourceUtils.GetResourceByResourceName("PageMark");
                    }
                    
                    imageType = 5;
                    colorType = null;
                    // The order here fixes the sub-item positions that OpenBookMark and
                    // deleteMarker read: 1 page label, 2 file key, 3 file name, 4 shelf, 5 page
                    // number, 6 ID.
                    subTitle = new string[] { $"({string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), marker.Page_lable)})", marker.File_key, marker.File_name,tabName, ""+marker.Page_number, ""+marker.ID };
                }
                else if (marker.Mark_type == BookMarkType.shape.ToString())
                {
                    string text = "";
                    if (marker.Text != null && marker.Text != "")
                    {
                        try
                        {
                            text = StringUtils.CutStringByWidth(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(marker.Text)), _font, 200);
                        }catch(Exception ex)
                        {
                            DLog.Writer.Error(ex, "exception");
                            text = StringUtils.CutStringByWidth(marker.Text, _font, 200);
                        }
                    }
                    title = (text != "" ? text : TextResourceUtils.GetResourceByResourceName("Shape")) + 
                        ": " + GetTypeShape(marker.pattern);
                    // The pattern doubles as the large-image index; a null pattern keeps index 1.
                    imageType = (marker.pattern != null) ? marker.pattern.Value : imageType;
                    colorType = marker.Color_type;
                    subTitle = new string[] { $"({string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), marker.Page_lable)})", marker.File_key, marker.File_name, tabName, ""+marker.Page_number, "" + marker.ID};
                }
                else if (marker.Mark_type == BookMarkType.marker.ToString())
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(marker.atstring))
                            title = StringUtils.CutStringByWidth(Encoding.UTF8.GetString(Convert.FromBase64String(marker.atstring)), _font, 200);
                    }
                    catch (FormatException ex)
                    {
                        continue;
                    }
                    // An empty title is replaced by a tab character so that the item text is never
                    // empty.
                    if (string.IsNullOrEmpty(title))
                        title = "\t";
                    imageType = 7;
                    colorType = marker.Color_type;
                    subTitle = new string[] { $"({string.Format(TextResourceUtils.GetResourceByResourceName("PageNumber"), marker.Page_lable)})", marker.File_key, marker.File_name, tabName, "" + marker.Page_number, "" + marker.ID};
                }
                else
                {
                    continue;
                }
                lstView.Add(CreateItemInList(imageType, groupItem, colorType, title, subTitle));
            }
            return lstView;
        }
        /// <summary>
        /// Runs a sync over the shelf data and tab key that this form holds.
        /// </summary>
        public void Sync()
        {
            SyncService sync = new SyncService(_bookshelf, _tabIndex, true);
            sync.Sync();
        }
        /// <summary>
        /// The index 1 passed to Add is overwritten by image_index on the next line.
        /// </summary>
        private void AddRow(ListView listView, int image_index, string item_title, params string[] subitem_titles)
        {
            ListViewItem item = listView.Items.Add(item_title, 1);
            item.ImageIndex = image_index;
            for (int i = 0; i < subitem_titles.Count(); i++) item.SubItems.Add(subitem_titles[i]);
        }

        /// <summary>
        /// The group is assigned only when one is given, and the colour only when a colour type
        /// exists; otherwise the list's default colour is used. The sub-items follow the text, so
        /// subitem_titles[0] becomes sub-item 1.
        /// </summary>
        private ListViewItem CreateItemInList(int image_index, ListViewGroup group, int? color_type, string item_title, params string[] subitem_titles)
        {
            ListViewItem item = new ListViewItem();
            if (group != null)
                item.Group = group;
            item.Text = item_title;
            
            if (color_type != null)
            {
                item.ForeColor = GetColor(color_type);
            }
            item.ImageIndex = image_index;
            for (int i = 0; i < subitem_titles.Count(); i++) item.SubItems.Add(subitem_titles[i]);
            return item;
        }

        /// <summary>
        /// Acts on the item recorded by the last viewer-mode click.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenBookMark(_currentViewItem);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            deleteMarker(_currentViewItem);
        }

        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Iterates over a copy, because deleteMarker removes each item from the collection
            // being enumerated.
            foreach(ListViewItem item in _currentListView.Items.Cast<ListViewItem>().ToList())
            {
                deleteMarker(item);
            }
        }

        /// <summary>
        /// Records the page number, then soft-deletes the row by its ID (sub-item 6): Deleted is
        /// set to 1 and Synced to 0 so the change is still pending for sync. If no row has that ID,
        /// nothing is saved, but the item is still removed. The viewer is then told to refresh its
        /// page marks, so _frmViewer must be set.
        /// </summary>
        private void deleteMarker(ListViewItem item)
        {
            _deletedIndexes.Add(Int32.Parse(item.SubItems[5].Text));
            MasterServices.DataContextService.SafeCall(() =>
            {
                int id = int.Parse(item.SubItems[6].Text);
                var selectedItem = DBHelper.GetCurrentContext().DbAllMarkers.FirstOrDefault(m => m.ID == id);
                if (selectedItem != null)
                {
                    selectedItem.Deleted = 1;
                    selectedItem.Synced = 0;
                    DBHelper.GetCurrentContext().Entry(selectedItem).State = System.Data.Entity.EntityState.Modified;
                    DBHelper.GetCurrentContext().SaveChanges();
                    
                }
            });
            item.Remove();
            _frmViewer.PageViewerControl.ShowOrNotMarkPage();

        }

        /// <summary>
        /// Maps the pattern code to a localized shape name: 0 rectangle, 1 circle, 2 line, 3 arrow,
        /// 4 double arrow, 5 free hand. A null or unlisted code gives free hand.
        /// </summary>
        private string GetTypeShape(int? pattern)
        {
            string shape = ShapeType.FreeHand.ToString();
            if (pattern != null)
            {
                switch (pattern)
                {
                    case 0:
                        shape = ShapeType.Rect.ToString();
                        break;
                    case 1:
                        shape = ShapeType.Circle.ToString();
                        break;
                    case 2:
                        shape = ShapeType.Line.ToString();
                        break;
                    case 3:
                        shape = ShapeType.Arrow.ToString();
                        break;
                    case 4:
                        shape = ShapeType.DualArrow.ToString();
                        break;
                    case 5:
                        shape = ShapeType.FreeHand.ToString();
                        break;
                }
            }
            return TextResourceUtils.GetResourceByResourceName(shape);
        }

        /// <summary>
        /// Colour codes 0 to 3 give black, red, blue and green; null or any other code gives green.
        /// </summary>
        private Color GetColor(int? color)
        {
            Color colorType = Color.Green;
            if (color != null)
            {
                switch (color)
                {
                    case 0:
                        colorType = Color.Black;
                        break;
                    case 1:
                        colorType = Color.Red;
                        break;
                    case 2:
                        colorType = Color.Blue;
                        break;
                    case 3:
                        colorType = Color.Green;
                        break;

                }
            }
            return colorType;
        }

        /// <summary>
        /// The viewer is told about deleted markers only in viewer mode, only when it is set, and
        /// only when something was deleted.
        /// </summary>
        private void frmBookMarkList_FormClosed(object sender, FormClosedEventArgs e)
        {
            if(_isBookViewer && _frmViewer != null && _frmViewer.PageViewerControl != null 
                            && _deletedIndexes.Count() > 0)
            {
                _frmViewer.PageViewerControl.RefreshViewerForMarker(_deletedIndexes);
            }
        }

        /// <summary>
        /// Releases the measuring font before the designer's components and the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (_font != null))
            {
                _font.Dispose();
                _font = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
