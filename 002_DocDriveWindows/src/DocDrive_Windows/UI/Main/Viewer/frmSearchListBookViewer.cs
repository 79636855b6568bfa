/*
 * Shows full-text search results for the document open in a parent page viewer and lets the user
 * jump to a hit. SearchText or SearchTextAdvanced stores the query and calls CreateSearchSection,
 * which starts a SearchBackgroundWorker whose bw_DoWork hands the query to
 * TextPageUtils.SearchInDocumentAdvanced. Its progress reports add SearchItem batches to listdata
 * and groups to the list view. On completion the results are ordered and the first 100 become
 * rows, and scrolling to the end loads 100 more at a time. SetParentControl must be called before
 * a search, a click or a close, since all those paths use _currentControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Factory;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.ListView;
using DocDrive_Windows.Utils.Worker;
using DocDrive_Windows_Lib.Utils;
using System.Drawing;
using DocDrive_Windows.Service;
using DocDrive_Windows.WebAPI;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Operation;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.PubSubService.Event;

namespace DocDrive_Windows.UI.Main.Viewer
{
    public partial class frmSearchListBookViewer : CustomMetroForm
    {
        /// <summary>
        /// Parent page viewer, read by highlighting, clicking, closing and the search itself; set
        /// through SetParentControl.
        /// </summary>
        private PageViewerControl _currentControl;
        private frmViewer _frmViewer;
        /// <summary>
        /// Last query text, kept so a cancelled run can restart with it and so the viewer can
        /// highlight it.
        /// </summary>
        private string _textSearch;
        private int _currentPageIndex;
        /// <summary>
        /// Current worker; CreateSearchSection replaces it with a fresh SearchBackgroundWorker for
        /// each search it starts.
        /// </summary>
        private BackgroundWorker bw;
        private Label searchTitle;
        private Label foundNo;
        /// <summary>
        /// Set once the first rows are shown; Deactivate closes the form only after that, so the
        /// form stays open while a search is still running.
        /// </summary>
        private bool showed = false;
        /// <summary>
        /// Bold font shared by every title cell, created on first use in ParseToListViewItem and
        /// released in Dispose.
        /// </summary>
        private Font itemfont;

        public string TextSearch
        {
            get => _textSearch;
        }

        /// <summary>
        /// All hits collected so far; the list view holds only a leading part of it, filled 100
        /// rows at a time.
        /// </summary>
        private List<SearchItem> listdata = new List<SearchItem>();
        public Evviria.PDF.Document Document { get; set; }
        /// <summary>
        /// One progress window reused across searches: shown when a worker starts and hidden when
        /// it completes.
        /// </summary>
        private ProgressForm progress = new ProgressForm(null, TextResourceUtils.GetResourceByResourceName("Loading"));
        //key: column name, value = list(key = resource, value= value within column)
        private Dictionary<string, List<KeyValuePair<string, string>>> query = new Dictionary<string, List<KeyValuePair<string, string>>>();
        public frmSearchListBookViewer()
        {
            // The labels below are added after the designer controls, directly on the form, so
            // they sit in its top padding above the docked panel.
            InitializeComponent();
            searchTitle = new System.Windows.Forms.Label();
            searchTitle.AutoSize = true;
            searchTitle.Location = new System.Drawing.Point(23, 41);
            searchTitle.Name = "foundTitle";
            searchTitle.Size = new System.Drawing.Size(42, 12);
            searchTitle.TabIndex = 1;
            searchTitle.Text = TextResourceUtils.GetResourceByResourceName( "SearchTitle");
            searchTitle.BackColor = Color.Transparent;
            Controls.Add(searchTitle);

            foundNo = new System.Windows.Forms.Label();
            foundNo.AutoSize = true;
            foundNo.Location = new System.Drawing.Point(62, 41);
            foundNo.Name = "foundNo";
            foundNo.Size = new System.Drawing.Size(29, 12);
            foundNo.TabIndex = 2;
            Controls.Add(foundNo);

            WindowState = FormWindowState.Maximized;
            listView.setParentForm(this);
            listView.LargeImageList = lstImgIconLarge;
            listView.Columns.Add("Book", 280);
            listView.Columns.Add("Text", 280);
            listView.Columns.Add("Page", 50);
            // Starts at 1 so the Book column keeps its fixed width of 280; only Text and Page are
            // fitted to their content.
            for (int i = 1; i < listView.Columns.Count; i++)
            {
                listView.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            UpdateTextResource();
            Icon = FormFactory.GetIconOfTarger();
            // A plain worker is created here only so bw is never null; CreateSearchSection
            // replaces it before any work runs.
            bw = new BackgroundWorker();
            // Manual is needed for the Location set next to take effect instead of the designer's
            // CenterParent; the form lands 26 pixels in from the right edge of the primary
            // screen's working area and 125 pixels down.
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - Width - 26, 125);
        }


        /// <summary>
        /// Requests cancellation of a running search and disposes the worker; the completion and
        /// progress handlers check IsDisposed before touching controls.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (bw != null)
            {
                if (bw.IsBusy)
                {
                    bw.CancelAsync();
                }
                bw.Dispose();
            }

        }

        /// <summary>
        /// Re-enables the parent viewer's control buttons once this form is gone, whichever path
        /// closed it.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            _currentControl.FormViewerContain.SetEnableControlButton(true);
        }

        /// <summary>
        /// Shows the hit count, or the no-results resource text when listdata is empty. The count
        /// is read before the Invoke, so the label shows the count at call time; Invoke lets any
        /// thread call this. If the label is disposed or has no handle yet, the exception is logged
        /// and ignored.
        /// </summary>
        public void UpdateFoundState()
        {
            try
            {
                int count = listdata.Count;
                foundNo.Invoke((MethodInvoker)(() =>
                {
                    if (count > 0)
                    {
                        foundNo.Text = Convert.ToString(count);
                    }
                    else
                    {
                        foundNo.Text = TextResourceUtils.GetResourceByResourceName("SearchResults");
                    }
                    foundNo.Refresh();
                }));

            }
            catch (ObjectDisposedException ex)
            {
                DLog.Writer.Error(ex, "");
            }
            catch (InvalidOperationException ex)
            {
                DLog.Writer.Error(ex, "");
            }
        }
        /// <summary>
        /// A search requested while one runs does not start a second worker: it only asks for
        /// cancellation and returns. bw_RunWorkerCompleted then sees Cancelled and, with
        /// _textSearch non-empty, calls this method again so the newest query runs. Otherwise a
        /// fresh worker is wired to the three handlers and started, the progress window shown, and
        /// old results cleared.
        /// </summary>
        private void CreateSearchSection()
        {
            if( bw.IsBusy)
            {
                bw.CancelAsync();
                return;
            }
            bw = new SearchBackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.WorkerReportsProgress = true;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.DoWork += bw_DoWork;
            bw.ProgressChanged += Bw_ProgressChanged;
            bw.RunWorkerAsync();
            progress.Show(this);
            // When started from the UI thread, progress reports run there only after this method
            // returns, so this clear still happens before the first batch is added.
            listdata.Clear();
            foundNo.Text = "";
        }


        /// <summary>
        /// Handles two report codes. REPORT_ADD_ITEMS appends a SearchItem[] batch to listdata,
        /// skipping empty batches and other types; REPORT_ADD_GROUP adds a ListViewGroup to the
        /// list view. Other codes are ignored. No rows are created here; rows come only from
        /// completion and ScrollToEnd.
        /// </summary>
        private void Bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            switch (e.ProgressPercentage)
            {
                case SearchBackgroundWorker.REPORT_ADD_ITEMS:
                    {
                        if (e.UserState.GetType() == typeof(SearchItem[]))
                        {
                            if ((e.UserState as SearchItem[]).Length > 0)
                            {
                                listdata.AddRange((e.UserState as SearchItem[]));
                            }
                        }
                        break;
                    }
                case SearchBackgroundWorker.REPORT_ADD_GROUP:
                    {
                        if (e.UserState.GetType() == typeof(ListViewGroup))
                        {
                            try
                            {
                                listView.Invoke((MethodInvoker)(() =>
                                {
                                    listView.Groups.Add(e.UserState as ListViewGroup);
                                }));
                            }
                            catch (InvalidOperationException ex)
                            {
                                DLog.Writer.Error(ex, "Exception");
                            }
                        }
                        break;
                    }
            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Hidden before the IsDisposed and Cancelled checks so the progress window goes away
            // on every outcome.
            progress.Hide();
            if (IsDisposed)
            {
                return;
            }
            if (e.Cancelled)
            {
                if (!string.IsNullOrEmpty(_textSearch))
                {
                    CreateSearchSection();
                }
                return;
            }
            // OrderBy is a stable sort, so after the next line items run by page number and,
            // within one page, keep the category order set by SortedDictionary.
            SortedDictionary(listdata);
            // Distinct relies on SearchItem's equality; every Page must parse as an integer or
            // Convert throws.
            listdata = listdata.Distinct().OrderBy(o => Convert.ToInt32(o.Page)).ToList();
            UpdateFoundState();
            // Adds at most the first 100 results as rows, skipping any rows already present; the
            // rest wait for ScrollToEnd. With 250 hits, 100 rows appear now.
            listView.Items.AddRange(listdata.Skip(listView.Items.Count).Take(listdata.Count > 100 ? 100 : listdata.Count).Select(si => ParseToListViewItem((SearchItemAdvanced)si)).ToArray());
            listView.Invoke((MethodInvoker)(() =>
            {
                sizeLastCollum(listView);
            }));
            Focus();
            showed = true;
        }

        /// <summary>
        /// Runs on the worker thread. The search reports its results through the worker passed in
        /// and gets e so it can mark the run cancelled. Afterwards, if listdata is still empty, the
        /// no-results text is set on the UI thread through Invoke.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            TextPageUtils.SearchInDocumentAdvanced(query, _currentControl, listView, sender as SearchBackgroundWorker, e);
            try
            {
                if (listdata.Count == 0)
                {
                    searchTitle.Invoke(new Action(() =>
                    {
                        foundNo.Text = TextResourceUtils.GetResourceByResourceName("SearchResults");
                        foundNo.Refresh();
                    }));
                }
            }
            catch (ObjectDisposedException ex)
            {
                DLog.Writer.Error(ex, "");
            }
            catch (InvalidOperationException ex)
            {
                DLog.Writer.Error(ex, "");
            }
        }

        /// <summary>
        /// Builds one row: column 0 the bold title, column 1 the matched text with Key_start in its
        /// Tag as the offset where highlighting begins, column 2 the displayed page, an empty
        /// column 3, and column 4 the raw Page that listView_Click parses to jump. The item Tag
        /// holds HighlightText, which listView_DrawSubItem searches for.
        /// </summary>
        private ListViewItem ParseToListViewItem(SearchItemAdvanced se)
        {
            var lvi = new ListViewItem();

            lvi.Text = se.Title;

            // Create sub-items and add them to the ListViewItem.
            lvi.SubItems.Add(se.SearchIntext);
            lvi.SubItems[lvi.SubItems.Count - 1].Tag = se.Key_start;
            // Needed so the bold font set on the first sub-item does not apply to the whole row.
            lvi.UseItemStyleForSubItems = false;
            if (itemfont == null)
            {
                itemfont = new Font(lvi.Font, FontStyle.Bold);
            }
            lvi.SubItems[0].Font = itemfont;

            lvi.SubItems.Add(se.ShowPage);
            lvi.SubItems.Add("");
            lvi.SubItems.Add(se.Page);

            lvi.ImageIndex = se.ImageIndex;
            lvi.Group = se.Group;
            lvi.Tag = se.HighlightText;
            return lvi;
        }

        /// <summary>
        /// If the first item has no group, results are taken as ungrouped: only the Book column
        /// shrinks to 70 and the order is kept. Otherwise each item goes into the bucket of the
        /// first category its group header ends with; buckets are sorted by page and joined in the
        /// fixed category order. Items whose header ends with none of the seven are dropped. An
        /// empty list takes the grouping path and sets the width to 280.
        /// </summary>
        private void SortedDictionary(List<SearchItem> listdt)
        {
            string[] sortedItem = { "見出し語", "読み", "見出し語欧文", "同意語", "同意語欧文", "関連語", "解説文中" };
            if (listdt.Count != 0 && listdt[0].Group == null)
            {
                listView.Columns[0].Width = 70;
                return;
            }
            List<SearchItem>[] arr = new List<SearchItem>[sortedItem.Length];
            for (int i = 0; i < sortedItem.Length; i++)
            {
                arr[i] = new List<SearchItem>();
            }

            foreach (SearchItem itemSearch in listdt)
            {
                for (int i = 0; i < sortedItem.Length; i++)
                {
                    if (itemSearch.Group.Header.EndsWith(sortedItem[i]))
                    {
                        arr[i].Add(itemSearch);
                        break;
                    }
                }
            }
            listdt.Clear();
            foreach (List<SearchItem> itemSearch in arr)
            {
                itemSearch.Sort((x, y) => int.Parse(x.Page).CompareTo(int.Parse(y.Page)));
                listdt.AddRange(itemSearch);
            }
            listView.Columns[0].Width = 280;
        }


        /// <summary>
        /// A null text is ignored. Unlike SearchTextAdvanced, this does not parse text into query,
        /// so the run uses whatever query is already stored.
        /// </summary>
        public void SearchText(string text, int currentPageIndex)
        {
            if (text != null)
            {
                _textSearch = text;
                _currentPageIndex = currentPageIndex;
                CreateSearchSection();
            }

        }

        /// <summary>
        /// Parses the query into column-keyed terms before starting; an empty string starts
        /// nothing.
        /// </summary>
        public void SearchTextAdvanced(string originalQuery, int currentPageIndex)
        {
            if (originalQuery.Length > 0)
            {
                query = TextPageUtils.ParseSearchText(originalQuery);
                _currentPageIndex = currentPageIndex;
                _textSearch = originalQuery;
                CreateSearchSection();
            }

        }

        private void UpdateTextResource()
        {
            this.Text = TextResourceUtils.GetResourceByResourceName("Search");
        }



        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Set parent's control
        /// </summary>
        /// <param name="parentControl"></param>
        public void SetParentControl(PageViewerControl parentControl)
        {
            _currentControl = parentControl;
        }


        /// <summary>
        /// Set parent's view
        /// </summary>
        /// <param name="frmViewer"></param>
        public void SetParentView(frmViewer frmViewer)
        {
            _frmViewer = frmViewer;
        }
        /// <summary>
        /// Forwards to the parent viewer's search toggle; does nothing when SetParentView has not
        /// been called.
        /// </summary>
        public void EnabledSearch(bool isEnable)
        {
            if (_frmViewer != null)
            {
                _frmViewer.EnabledSearch(isEnable);
            }
        }

        private void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
        }

        /// <summary>
        /// Only the Text column is custom drawn. Its text, with spaces collapsed, is searched
        /// case-insensitively for the item's highlight text from the offset in the sub-item Tag. On
        /// a hit it is split into before, match and after, drawn left to right into an off-screen
        /// buffer with the match in red, each part cut with "..." where it would come within 15
        /// pixels of the cell's right edge. Without a hit the default drawing is used.
        /// </summary>
        private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                LazyListView lv = (LazyListView)sender;
                string text = e.SubItem.Text;
                text = StringUtils.RemoveUselessSpace(text);
                Font fnt = e.SubItem.Font;
                Color fntColor = e.SubItem.ForeColor;
                float start = 0;
                int startIndex = 0;
                if (e.SubItem.Tag != null)
                {
                    int.TryParse(e.SubItem.Tag.ToString(), out startIndex);
                }
                var searchText = e.Item.Tag.ToString();
                var index = text.Substring(startIndex).ToUpper().IndexOf(searchText.ToUpper());
                if (index != -1)
                {
                    // Turns the offset within the substring back into one within the whole text:
                    // startIndex 10 and a hit at 4 give 14.
                    index += startIndex;
                    BufferedGraphics grafx = DrawingControl.AllocateBuffer(e.Graphics, e.SubItem.Bounds);
                    // Draw the background.
                    using (SolidBrush backBrush = new SolidBrush(e.SubItem.BackColor))
                    {
                        grafx.Graphics.FillRectangle(backBrush, e.SubItem.Bounds);
                    }
                    string[] arrtext = new string[3];
                    arrtext[0] = text.Substring(0, index);
                    arrtext[1] = text.Substring(index, searchText.Length); ;
                    arrtext[2] = text.Substring(index + searchText.Length);
                    // The width of one space is used as the left margin and subtracted between
                    // parts to cancel the gap MeasureString leaves at the end of a string.
                    float space = grafx.Graphics.MeasureString(" ", fnt).Width;

                    start += space;
                    foreach (var t in arrtext)
                    {
                        // A part is red whenever it equals the search text ignoring case, so a
                        // before or after part that happens to equal it is red too.
                        if (t.ToUpper().Equals(searchText.ToUpper()))
                        {
                            fntColor = Color.Red;
                        }
                        else
                        {
                            fntColor = e.Item.SubItems[1].ForeColor;
                        }
                        string tempToMeasure = t;


                        SizeF size = grafx.Graphics.MeasureString(tempToMeasure, fnt);
                        size.Width += 5;
                        var f = size.Width;
                        if (size.Width + start > e.SubItem.Bounds.Width - 15)
                        {
                            // Estimates how many characters fit by assuming an even width per
                            // character. Example: 40 characters measuring 200 pixels with 110
                            // pixels left gives 22, so 21 are kept plus "...". When not even one
                            // fits, the remaining parts are not drawn.
                            var length = (int)((tempToMeasure.Length / size.Width) * (e.SubItem.Bounds.Width - 15 - start));
                            if (length < 1)
                            {
                                break;
                            }
                            tempToMeasure = tempToMeasure.Substring(0, length - 1) + "...";
                        }
                        using (SolidBrush textBrush = new SolidBrush(fntColor))
                        {
                            // The layout rectangle uses the width f of the part before cutting and
                            // centres it vertically in the row.
                            grafx.Graphics.DrawString(tempToMeasure, fnt, textBrush, new RectangleF(e.Bounds.X + start, e.Bounds.Y + (e.Bounds.Height - size.Height) / 2, f, e.Bounds.Height));
                        }
                        // A part ending in a space keeps its full width so the space shows; other
                        // parts give back one space width to close the gap.
                        if (!tempToMeasure.EndsWith(" "))
                        {
                            start += f - space;
                        }
                        else
                        {
                            start += f;
                        }

                    }
                    // Each time a row with a hit is painted, the parent viewer's search results
                    // are refreshed from this list view and its highlight redrawn, passing false
                    // where the click path passes true.
                    _currentControl.SetAllSearchResults(_textSearch, query, lv, false);
                    _currentControl.DrawSearchText();

                    // Copies the buffered drawing to the screen in one step, then frees the
                    // buffer.
                    grafx.Render();
                    grafx.Dispose();


                }
                else
                {
                    e.DrawDefault = true;
                }
            }
            else
            {
                // Column 0 titles longer than 8 characters are cut once to fit the column width
                // minus 70; the original text goes into the Tag, and a non-null Tag marks the cell
                // as done for later repaints. Example: 30 characters measuring 300 pixels in a 280
                // column (210 available) gives 21, keeping 18 plus "...".
                if (e.ColumnIndex == 0 && e.SubItem.Tag == null)
                {

                    if (e.SubItem.Text.Length > 8)
                    {
                        e.SubItem.Tag = e.SubItem.Text;
                        SizeF size = e.Graphics.MeasureString(e.SubItem.Text, e.SubItem.Font);
                        if (size.Width > (listView.Columns[0].Width - 70))
                        {
                            var length = (int)((e.SubItem.Text.Length / size.Width) * (listView.Columns[0].Width - 70));
                            e.SubItem.Text = e.SubItem.Text.Substring(0, Math.Max(length - 3, 0)) + "...";
                        }
                    }
                }
                e.DrawDefault = true;
            }
        }
        
        private void listView_SizeChanged(object sender, EventArgs e)
        {
            sizeLastCollum(listView);
        }

        /// <summary>
        /// Widens only columns narrower than 100 pixels. Column i gets the list width times (count
        /// - i) / count, at least 100, plus 100. Example with width 774 and three columns: column 1
        /// becomes 516 + 100 = 616, column 2 becomes 258 + 100 = 358. A zero width is skipped.
        /// </summary>
        private void sizeLastCollum(LazyListView lv)
        {
            if (lv.Width == 0)
            {
                return;
            }
            for (int i = 1; i < lv.Columns.Count; i++)
            {
                int width = (int)(lv.Width * ((float)(lv.Columns.Count - i) / lv.Columns.Count));
                width = width < 100 ? 100 : width;
                if (lv.Columns[i].Width < 100)
                {
                    lv.Columns[i].Width = width + 100;
                }
            }
        }
        private void frmSearchListBookViewer_Load(object sender, EventArgs e)
        {
            sizeLastCollum(listView);
        }

        /// <summary>
        /// Appends the next batch of at most 100 results. With 250 hits and 100 rows it adds 100,
        /// then 50, then nothing.
        /// </summary>
        private void listView_ScrollToEnd(object sender, ScrollEventArgs e)
        {
            if (listView.Items.Count < listdata.Count)
            {
                listView.Invoke((MethodInvoker)(() =>
                {
                    listView.Items.AddRange(listdata.Skip(listView.Items.Count).Take(listdata.Count - listView.Items.Count > 100 ? 100 : listdata.Count - listView.Items.Count).Select(si => ParseToListViewItem((SearchItemAdvanced)si)).ToArray());
                    sizeLastCollum(listView);
                }));
            }
        }

        /// <summary>
        /// Scans page by page after currPage for the first page with a hit and returns it, or -2
        /// when none is found. Example: hits on pages 3 and 7 with currPage 3 return 7.
        /// </summary>
        public int GetNextPageSearch(int currPage, int totalPage, string docKey)
        {
            SearchItem result = null;
            while (result == null && currPage <= totalPage)
            {
                currPage++;
                result = listdata.FirstOrDefault(a => int.Parse(a.Page) == currPage);
            }
            if (result == null)
            {
                return -2;
            }
            return int.Parse(result.Page);
        }

        /// <summary>
        /// Mirror of GetNextPageSearch going backwards: hits on pages 3 and 7 with currPage 7
        /// return 3; -2 when none is found.
        /// </summary>
        public int GetPreviousPageSearch(int currPage, string docKey)
        {
            SearchItem result = null;
            while (result == null && currPage >= 0)
            {
                currPage--;
                result = listdata.FirstOrDefault(a => int.Parse(a.Page) == currPage);
            }
            if (result == null)
            {
                return -2;
            }
            return int.Parse(result.Page);
        }

        private void frmSearchListBookViewer_Deactivate(object sender, EventArgs e)
        {
            if (showed)
            {
                Close();
            }
        }

        /// <summary>
        /// Clicks with nothing selected do nothing. For an expired document the item is removed
        /// from the bookshelf and its viewer tab closed, with no jump. Otherwise the tap is
        /// published for analytics and logging and the viewer jumps to the row's page. The form
        /// closes either way, and for non-guest sessions the document's expiry is then checked in a
        /// modal progress dialog. Exceptions are logged.
        /// </summary>
        private void listView_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (((LazyListView)sender).SelectedItems.Count > 0)
                {
                    LazyListView lv = (LazyListView)sender;
                    ListViewItem selectedItem = lv.SelectedItems[0];
                    DocumentResponse docResp = _currentControl.DocumentResponse;

                    BookshelfManager bsManager = MasterServices.BookshelfManager;
                    if (bsManager.IsExpiredDocument(docResp.key) == DOCSTATUS.EXPIRED)
                    {
                        bsManager.RemoveDocumentItemWhenExpired(docResp);
                        var viewer = (frmViewer)FormFactory.GetBookViewerForm();
                        if (viewer != null)
                        {
                            viewer.RemoveTab(docResp.key);
                        }
                    }
                    else
                    {
                        Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                        {
                            HitType = HitType.@event,
                            Action = GAEventAction.TAP_BUTTON_SEARCH,
                            Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                            Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT)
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
                        });

                        // Column 4 holds the raw Page from ParseToListViewItem, not the page text
                        // shown in column 2.
                        string pageNo = selectedItem.SubItems[4].Text;

                        _currentControl.SetAllSearchResults(_textSearch, query, lv, true);
                        _currentControl.JumpToPage(int.Parse(pageNo), true);
                        _currentControl.FormViewerContain.SafeShow();
                        EnabledSearch(true);
                    }
                    // Closing triggers OnFormClosed, which re-enables the parent viewer's buttons.
                    Close();
                    if( !MasterServices.SessionManager.IsGuest)
                    {
                        new ProgressForm(dialog => BookshelfService.VerifyExpiredDocument(dialog, _currentControl.ShelfId, docResp.key, true, true), TextResourceUtils.GetResourceByResourceName("Loading")).ShowDialog();
                    }
                   
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                DLog.Writer.Error(ex, typeof(frmSearchListBookViewer).Name);
            }

        }

        /// <summary>
        /// Releases the shared bold font with the designer components; both are freed only when
        /// disposing is true and components is non-null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
