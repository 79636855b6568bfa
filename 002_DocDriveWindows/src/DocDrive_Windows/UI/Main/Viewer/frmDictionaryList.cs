/*
 * Shows the dictionary search results for a set of documents in a results window. SearchText
 * clears any earlier results, stores the term and starts a background search. The search's
 * progress reports collect SearchItem arrays into listdata and add groups to the hidden
 * LazyListView. When the search finishes, SortedDictionary reorders the results, they become
 * ListViewItems, and they are copied into the DataGridView as group header rows followed by entry
 * rows; each entry's commentary cell holds an RTF excerpt with the term colored red. Clicking an
 * entry, or having exactly one result, opens frmDictionaryViewer, and callers can step through the
 * pages that have hits with the next and previous page methods.
 */
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.ListView;
using DocDrive_Windows.Utils.Worker;
using MetroFramework.Components;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static DocDrive_Windows.Service.MasterServices;

namespace DocDrive_Windows.UI.Main.Viewer
{
    public partial class frmDictionaryList : CustomMetroForm
    {
        /// <summary>
        /// Set by SetParentControl. OnFormClosed dereferences it, so it must be assigned before the
        /// form closes.
        /// </summary>
        private PageViewerControl _currentControl;
        frmViewer _frmViewer;
        /// <summary>
        /// Filled from FoundRecord progress reports and reordered in place by SortedDictionary. The
        /// page navigation methods read it.
        /// </summary>
        private List<SearchItem> listdata = new List<SearchItem>();
        /// <summary>
        /// The term of the current search. The completed handler reuses it to restart after a
        /// cancellation and to build the highlighted excerpts.
        /// </summary>
        private string _textSearch;

        /// <summary>
        /// Shown while a search runs and hidden at the start of the completed handler.
        /// </summary>
        ProgressForm progress = new ProgressForm(null, TextResourceUtils.GetResourceByResourceName("Loading"));
        /// <summary>
        /// Starts as an idle plain worker, so IsBusy can be checked before any search has run. Each
        /// new search replaces it with a SearchBackgroundWorker.
        /// </summary>
        BackgroundWorker bw;

        Label dictionaryTitle;
        Label foundNo;
        /// <summary>
        /// Set only after a list with more than one result has been shown. Until then, deactivating
        /// the form does not hide it.
        /// </summary>
        bool showed;
        /// <summary>
        /// A bold font created once, on the first parsed item, and shared by all title subitems.
        /// Dispose frees it.
        /// </summary>
        Font itemfont;
        /// <summary>
        /// Items opened by row clicks. Each click inserts its item at the front, so the viewer gets
        /// the most recent first, and the list keeps earlier clicks.
        /// </summary>
        List<SearchItem> viewlist = new List<SearchItem>();

        public List<DocumentResponse> docs { get; set; }
        public frmDictionaryViewer FormDictionaryViewer { get; set; }
        private SearchBackgroundWorker.SearchType Searchtype;

        /// <summary>
        /// Adds two labels above the panel at y=41: one with the search title text and one for the
        /// result count, which starts empty.
        /// </summary>
        public frmDictionaryList()
        {
            InitializeComponent();

            dictionaryTitle = new Label();
            dictionaryTitle.AutoSize = true;
            dictionaryTitle.Location = new Point(23, 41);
            dictionaryTitle.Name = "foundTitle";
            dictionaryTitle.Size = new Size(42, 12);
            dictionaryTitle.TabIndex = 1;
            dictionaryTitle.Text = TextResourceUtils.GetResourceByResourceName("SearchTitle");
            dictionaryTitle.BackColor = Color.Transparent;
            Controls.Add(dictionaryTitle);

            foundNo = new Label();
            foundNo.AutoSize = true;
            foundNo.Location = new Point(70, 41);
            foundNo.Name = "foundNo";
            foundNo.Size = new Size(29, 12);
            foundNo.TabIndex = 2;
            Controls.Add(foundNo);

            ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            UpdateTextResource();
            Icon = FormFactory.GetIconOfTarger();
            bw = new BackgroundWorker();
        }


        /// <summary>
        /// Asks a running search to stop and then disposes the worker. The completed handler checks
        /// IsDisposed, so a late completion does no work on a closed form.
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
        /// Turns the viewer's control buttons back on after this window has gone.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            _currentControl.FormViewerContain.SetEnableControlButton(true);
        }

        /// <summary>
        /// Shows the result count, or the no-results resource text when the list is empty, by
        /// calling Invoke on the label. If the label is disposed or has no window handle, the
        /// exception is logged and the label is left as it is.
        /// </summary>
        public void UpdateFoundState()
        {
            try
            {
                int count = listdata.Count;
                foundNo.Invoke(new MethodInvoker(() =>
                {
                     if (count > 0) {
                        foundNo.Text = Convert.ToString(count);
                    } else {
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
        /// A call made while a search is running only requests cancellation and returns. The
        /// completed handler then sees Cancelled and calls back here with the stored term, so the
        /// newest request runs once the old search has ended.
        /// </summary>
        private void CreateSearchSection(SearchBackgroundWorker.SearchType type)
        {
            if (bw.IsBusy)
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
            // The search adds its groups through listView.Invoke: with no window of its own the list had the worker
            // add them itself (Mono) or throw and drop the document's entries; its window marshals them to this thread.
            IntPtr listWindow = listView.Handle;
            // The ProgressChanged and Completed handlers are posted to this UI thread, so clearing
            // listdata and the label after the start cannot wipe out results from this run.
            bw.RunWorkerAsync();
            progress.Show(this);
            listdata.Clear();
            foundNo.Text = "";
        }

        /// <summary>
        /// ProgressPercentage carries a SearchStatus code, not a percentage. UserState carries a
        /// SearchItem[] for found records or a ListViewGroup for groups.
        /// </summary>
        private void Bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (IsDisposed) return;

            switch (e.ProgressPercentage)
            {
                case (int)SearchBackgroundWorker.SearchStatus.Completed:
                    {
                        int count = listdata.Count;
                        foundNo.Invoke(new MethodInvoker(() =>
                        {
                            if (count>0){
                                foundNo.Text = Convert.ToString(count);
                            }
                        }));
                    }
                    break;
                case (int)SearchBackgroundWorker.SearchStatus.FoundRecord:
                    {
                        // Only an exact SearchItem[] is accepted, and empty arrays add nothing.
                        if (e.UserState.GetType() == typeof(SearchItem[]))
                        {
                            if ((e.UserState as SearchItem[]).Length > 0)
                            {
                                listdata.AddRange(e.UserState as SearchItem[]);
                            }
                        }
                    }
                    break;
                case (int)SearchBackgroundWorker.SearchStatus.InProgress:
                    {
                        // The groups must be in listView before the completed handler runs,
                        // because parsed items refer to them and SortedDictionary reads their
                        // Tags.
                        if (e.UserState.GetType() == typeof(ListViewGroup))
                        {
                            try
                            {
                                listView.Invoke(new MethodInvoker(() =>
                                {
                                    listView.Groups.Add(e.UserState as ListViewGroup);
                                }));
                            }
                            catch (InvalidOperationException ex)
                            {
                                DLog.Writer.Error(ex, "Exception");
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the progress form before the disposed check, so it closes even when this form has
        /// gone. A cancelled run with a term stored starts the pending search again.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progress.Hide();
            if (IsDisposed) return;

            if (e.Cancelled)
            {
                if (!string.IsNullOrEmpty(_textSearch))
                {
                    CreateSearchSection(this.Searchtype);
                }
                return;
            }

            this.SortedDictionary(listdata);

            this.UpdateFoundState();

            // Skips as many listdata entries as listView already has items and parses the rest.
            // For example, with 0 items and 10 results, all 10 are added in sorted order.
            listView.Items.AddRange(listdata.Skip(listView.Items.Count).Take(listdata.Count).Select(si => this.ParseToListViewItem(si)).ToArray());

            listView.Invoke(new MethodInvoker(() =>
            {
                this.sizeLastCollum(listView);
            }));

            // The grid is unbound, so it is rebuilt from scratch by setting RowCount and filling
            // each cell.
            dictionaryList.RowCount = 0;

            // State carried from row to row: the last group header, the previous row's commentary
            // text and a search offset within it. Consecutive rows with the same text therefore
            // highlight successive matches.
            string group = "";
            string col1 = "";
            string col2 = "";
            int ind = 0;
            string item = "";

            for (int i = 0; i < listView.Items.Count; i++)
            {
                ListViewItem rowItem = listView.Items[i];

                // A change of group header inserts a header row: its first cell is replaced with a
                // bold orange 12pt text cell, and cells 1 to 3 are set to "". That empty column 1
                // is how CellPainting and CellClick recognize header rows.
                if (!group.Equals(rowItem.Group.Header))
                {
                    group = rowItem.Group.Header;
                    dictionaryList.RowCount++;
                    DataGridViewTextBoxCell bCell = new DataGridViewTextBoxCell();
                    DataGridViewCellStyle grpCell = new DataGridViewCellStyle();
                    grpCell.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold);
                    grpCell.ForeColor = Color.Orange;
                    dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[0] = bCell;
                    dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[0].Style = grpCell;
                    dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[0].Value = group;
                    dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[1].Value = "";
                    dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[2].Value = "";
                    dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[3].Value = "";
                }

                dictionaryList.RowCount++;
                dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[0].Value = rowItem.SubItems[0].Text;

                col2 = rowItem.SubItems[1].Text;

                // New commentary text restarts the match search at offset 0.
                if (!col2.Equals(col1))
                {
                    col1 = col2;
                    ind = 0;
                }

                int startIndex = 0;
                // When the offset is past the end of the text, startIndex stays 0 and is handled
                // as a match at the start.
                if (rowItem.SubItems[1].Text.Length > ind)
                {
                    startIndex = rowItem.SubItems[1].Text.IndexOf(_textSearch, ind);
                }
                else
                {
                    startIndex = 0;
                }

                // The excerpt is a window of up to 120 characters centered on the middle of the
                // match. For a term of 4 characters found at 200: startIndex 202, start 142, so
                // the excerpt is text[142..262] plus "..." and gets a "..." prefix; the next
                // offset is 205.
                int length = 120;

                if (startIndex != -1)
                {
                    startIndex = startIndex + _textSearch.Length / 2;
                    int startPosition = startIndex - length / 2;

                    if (startPosition < 0) startPosition = 0;

                    // The excerpt never starts before the end of the previous match in the same
                    // text. If that offset lies past the end of the text, the excerpt falls back
                    // to starting at 0.
                    if (startPosition < ind)
                    {
                        startPosition = ind;
                        if (rowItem.SubItems[1].Text.Length < startPosition)
                        {
                            startPosition = 0;
                        }
                    }
                    if (rowItem.SubItems[1].Text.Substring(startPosition).Length > length)
                    {
                        item = rowItem.SubItems[1].Text.Substring(startPosition, length) + "...";
                    }
                    else
                    {
                        item = rowItem.SubItems[1].Text.Substring(startPosition);
                    }
                    if (startPosition > 0)
                    {
                        item = "..." + item;
                    }
                    ind = startIndex + _textSearch.Length - 1;
                }
                else
                {
                    if (rowItem.SubItems[1].Text.Length > length)
                    {
                        item = rowItem.SubItems[1].Text.Substring(0, length);
                    }
                    else
                    {
                        item = rowItem.SubItems[1].Text;
                    }
                    ind = 0;
                }

                // editRichText is used as a scratch buffer. Find selects the first occurrence of
                // the term in the excerpt, so only that occurrence is colored red. The RTF is
                // stored in the commentary cell, then the buffer is reset to black and emptied for
                // the next row.
                editRichText.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
                editRichText.Text = item;

                var searchText = _textSearch;
                var currentPos = editRichText.SelectionStart;
                var length1 = editRichText.SelectionLength;
                int textIndex = 0;
                int wordEndIndex = editRichText.Find(searchText, textIndex, RichTextBoxFinds.None);
                if (wordEndIndex != -1)
                {
                    editRichText.SelectionColor = Color.Red;
                }
                editRichText.Select(currentPos, length1);

                dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[1].Value = editRichText.Rtf;
                editRichText.SelectAll();
                editRichText.SelectionColor = Color.Black;
                editRichText.Rtf = "";

                // Cells 2 to 5 follow the grid's column order (SHOWPAGE, PAGE, docKey,
                // COMMENTARYTEXT), which matches subitems 2 to 5 from ParseToListViewItem.
                dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[2].Value = rowItem.SubItems[2].Text;
                dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[3].Value = rowItem.SubItems[3].Text;
                dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[4].Value = rowItem.SubItems[4].Text;
                dictionaryList.Rows[dictionaryList.RowCount - 1].Cells[5].Value = rowItem.SubItems[5].Text;
            }

            Show();

            // A single result skips the list: this form is hidden and the viewer opens straight
            // away, owned by Parent. Otherwise the list stays up and will hide when it loses
            // focus.
            if (listdata.Count == 1)
            {
                Visible = false;
                FormDictionaryViewer = new frmDictionaryViewer(this);
                FormDictionaryViewer.SetParentControl(_currentControl);
                ListViewUtils.ResultSet = this.listView;
                FormDictionaryViewer.SetViewData(listdata.ToList());
                FormDictionaryViewer.docs = docs.ToList();
                FormDictionaryViewer.Show(Parent);
            }
            else
            {
                showed = true;
                Focus();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It sorts the shared docs list in place by name, then hands
        /// the worker and its event args to the search, which reports progress and checks for
        /// cancellation. The item count read only touches the control, and disposed or cross-thread
        /// exceptions from it are logged.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            this.docs.Sort((doc1, doc2) => { return string.Compare(doc1.name, doc2.name); });
            TextPageUtils.SearchAllFilesDictionary(_textSearch, this.docs, this.listView, sender as SearchBackgroundWorker, e);
            try
            {
                var lCount = this.listView.Items.Count;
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
        /// The subitem order here is what the completed handler reads: 0 title, 1 search text (its
        /// Tag holds Key_start), 2 ShowPage, 3 Page, 4 Doc_Key and 5 CommentaryText. Setting
        /// UseItemStyleForSubItems to false lets the bold font apply to the title only.
        /// </summary>
        private ListViewItem ParseToListViewItem(SearchItem se)
        {
            ListViewItem item = new ListViewItem();
            item.Text = se.Title;
            item.SubItems.Add(se.SearchIntext);
            item.SubItems[item.SubItems.Count-1].Tag=se.Key_start;
            item.UseItemStyleForSubItems = false;

            if (itemfont==null) itemfont = new Font(item.Font, FontStyle.Bold);
            item.SubItems[0].Font = itemfont;

            item.SubItems.Add(se.ShowPage);
            item.SubItems.Add(se.Page);
            item.SubItems.Add(se.Doc_Key);
            item.SubItems.Add(se.CommentaryText);
            item.Group = se.Group;
            item.ImageIndex = se.ImageIndex;
            return item;
        }

        /// <summary>
        /// Splits the results into buckets by group Tag, in the order the groups first appear in
        /// listView. Each bucket is then either sorted by page number or rearranged by heading
        /// suffix. Items whose Tag matches no group are lost when listdt is rebuilt at the end.
        /// Every Page must parse as an int.
        /// </summary>
        private void SortedDictionary(List<SearchItem> listdt)
        {
            var langGroup = new List<string>(); ;
            for (int i = 0; i < listView.Groups.Count; i++)
            {
                if (!langGroup.Contains(listView.Groups[i].Tag.ToString()))
                {
                    langGroup.Add(listView.Groups[i].Tag.ToString());
                }
            }
            List<SearchItem>[] group = new List<SearchItem>[langGroup.Count];
            for (int i = 0; i < langGroup.Count; i++)
            {
                group[i] = new List<SearchItem>();
            }

            // The seven heading suffixes, in the order their items are placed within a bucket.
            string[] groupHeadings = { "見出し語", "読み", "見出し語欧文", "同意語", "同意語欧文", "関連語", "解説文中" };
            foreach (var item in listdt)
            {
                for (int i = 0; i < langGroup.Count; i++)
                {
                    if (item.Group.Tag.ToString().Equals(langGroup[i]))
                    {
                        group[i].Add(item);
                        break;
                    }
                }
            }

            var group1 = new List<SearchItem>[groupHeadings.Length];
            for (int i = 0; i < groupHeadings.Length; i++)
            {
                group1[i] = new List<SearchItem>();
            }
            foreach (var item in group)
            {
                // The choice depends on the bucket's first item. If its header ends with none of
                // the suffixes, the loop breaks and the whole bucket is sorted by page. Once an
                // item has matched, the flag stays true for the rest of the bucket.
                bool flg = false;

                
                for (int i = 0; i < groupHeadings.Length; i++)
                {
                    group1[i].Clear();
                }
              
                foreach (var eitem in item)
                {
                   
                    for (int i = 0; i < groupHeadings.Length; i++)
                    {
                        if (eitem.Group.Header.EndsWith(groupHeadings[i]))
                        {
                            group1[i].Add(eitem);
                            flg = true;
                            break;
                        }
                    }
                    if (!flg)
                    {
                        break;
                    }
                }

                if (!flg)
                {
                    item.Sort((SearchItem x, SearchItem y) =>
                   {
                       return int.Parse(x.Page).CompareTo(int.Parse(y.Page));
                   });

                    continue;
                }
                
                // Walks the suffixes from last to first, removing each suffix's items and
                // inserting them page-sorted at the front, so the first suffix ends up first.
                // Items that matched no suffix stay after them in their earlier order.
                for (int i = group1.Length - 1; i >= 0; i--)
                {
                    foreach (var it in group1[i])
                    {
                        item.Remove(it);
                    }
                    group1[i].Sort((SearchItem x, SearchItem y) =>
                    {
                        return int.Parse(x.Page).CompareTo(int.Parse(y.Page));
                    });
                    item.InsertRange(0, group1[i]);
                }
            }
            listdt.Clear();
            foreach (var item in group)
            {
                listdt.AddRange(item);
            }
        }

        /// <summary>
        /// A null or blank term does nothing except store the type. Otherwise the earlier results
        /// are cleared before the new search starts.
        /// </summary>
        public void SearchText(string text, SearchBackgroundWorker.SearchType type)
        {
            Searchtype = type;
            if (text != null && !text.Trim().Equals(""))
            {
                ClearSearchResult();

                _textSearch = text;
                CreateSearchSection(type);
            }
        }

        private void UpdateTextResource()
        {
            Text = TextResourceUtils.GetResourceByResourceName("Define");
        }

        public void ClearSearchResult()
        {
            listView.Items.Clear();
            listView.Groups.Clear();
            listdata.Clear();
        }

        public void SetParentControl(PageViewerControl parentControl)
        {
            this._currentControl = parentControl;
        }

        public void SetParentView(frmViewer frmViewer)
        {
            this._frmViewer = frmViewer;
        }

        public void EnabledSearch(bool isEnable)
        {
            if (_frmViewer != null)
            {
                _frmViewer.EnabledSearch(isEnable);
            }
        }

        /// <summary>
        /// The middle columns (index 1 to count minus 2) are set to 40% of the list width, but only
        /// when the width is over 200 and the new size differs by 5 or more. For a width of 869
        /// that gives 347. The last column is fixed at 70.
        /// </summary>
        void sizeLastCollum(LazyListView lv)
        {
            if (lv.Width == 0 || lv.Columns.Count < 1) return;
            for (int i = 1; i < lv.Columns.Count - 1; i++)
            {
                int a = (int)(lv.Width * 0.40);
                if (lv.Width > 200)
                {
                    if (a <= lv.Columns[i].Width - 5 || a >= lv.Columns[i].Width + 5)
                    {
                        lv.Columns[i].Width = a;
                    }
                }
            }
            if (lv.Columns[lv.Columns.Count - 1].Width != 70)
                lv.Columns[lv.Columns.Count - 1].Width = 70;
        }
        private void frmDictionaryList_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks pages currPage+1 through totalPage+1 for the first page with a result and returns
        /// -2 when there is none. For example, with currPage 3 and hits on page 7, it returns 7.
        /// </summary>
        public int GetNextPageSearch(int currPage, int totalPage, string docKey)
        {
            SearchItem data = null;
            while (data == null && currPage <= totalPage)
            {
                currPage++;
                data = listdata.FirstOrDefault(a => int.Parse(a.Page) == currPage);
            }
            if (data == null)
                return -2;
            return int.Parse(data.Page);
        }

        /// <summary>
        /// Checks pages currPage-1 down to -1 for a page with a result and returns -2 when there is
        /// none.
        /// </summary>
        public int GetPreviousPageSearch(int currPage, string docKey)
        {
            SearchItem data = null;
            while (data == null && currPage >= 0)
            {
                currPage--;
                data = listdata.FirstOrDefault(a => int.Parse(a.Page) == currPage);
            }
            if (data == null)
                return -2;
            return int.Parse(data.Page);
        }

        private void frmDictionaryList_Deactivate(object sender, EventArgs e)
        {
            if (showed)
            {
                Visible = false;
            }
        }

        /// <summary>
        /// Returns the first document whose key equals the given key, or null when no document has
        /// it.
        /// </summary>
        public DocumentResponse GetDoc(string key)
        {
            var doc = docs.Where(document => document.key.Equals(key));
            if(doc!=null && doc.Count() > 0)
            {
                return doc.First();
            }
            return null;
        }

        /// <summary>
        /// Header rows are painted as one merged cell. The first cell's rectangle is widened over
        /// columns 1 and 2, and over column 3 when it is visible, then moved up and left by 1 so
        /// its border sits on the grid lines. The header's other cells skip painting so they do not
        /// draw over it. All other cells paint normally.
        /// </summary>
        private void dictionaryList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == 0 && (string)dgv[e.ColumnIndex + 1, e.RowIndex].Value == "")
            {
                Rectangle rect = e.CellBounds;
                DataGridViewCell cell = dgv[e.ColumnIndex+1, e.RowIndex];
                cell.Value = "";
                DataGridViewCell cell2 = dgv[e.ColumnIndex + 2, e.RowIndex];
                cell2.Value = "";
                DataGridViewCell cell3 = dgv[e.ColumnIndex + 3, e.RowIndex];
                cell3.Value = "";
                rect.Width = rect.Width + (cell.Size.Width + cell2.Size.Width + (cell3.Visible ? cell3.Size.Width : 0));
                rect.X = rect.X -1;
                rect.Y = rect.Y -1;
                using (SolidBrush backBrush = new SolidBrush(e.CellStyle.BackColor))
                    e.Graphics.FillRectangle(backBrush, rect);
                using (Pen gridPen = new Pen(dgv.GridColor))
                    e.Graphics.DrawRectangle(gridPen, rect);
                TextRenderer.DrawText(e.Graphics, e.FormattedValue.ToString(), e.CellStyle.Font,
                rect, e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter);
                e.Handled = true;
            }else if (e.ColumnIndex == 1 && (string)dgv[e.ColumnIndex, e.RowIndex].Value == "")
            {
                e.Handled = true;
            }
            else if (e.ColumnIndex == 2 && (string)dgv[e.ColumnIndex, e.RowIndex].Value == "")
            {
                e.Handled = true;
            }else if(e.ColumnIndex == 3 && (string)dgv[e.ColumnIndex, e.RowIndex].Value == "")
            {
                e.Handled = true;
            }
            else
            {
                e.Paint(e.ClipBounds, e.PaintParts);
            }
        }

        /// <summary>
        /// Clicks on header rows are ignored, and so is row 0. Otherwise the click publishes an
        /// analytics event and a log event, rebuilds a SearchItem from the row's cells, adds it to
        /// the front of viewlist, and opens a new viewer owned by this form before hiding the list.
        /// Any exception is logged.
        /// </summary>
        private void dictionaryList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView dgv = (DataGridView)sender;
                if((string)dgv[1, e.RowIndex].Value == "")
                {
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                if (e.RowIndex > 0)
                {
                    Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
                    {
                        HitType = global::DocDrive_Windows.DocConfig.HitType.@event,
                        Action = DocDrive_Windows.Model.Constant.GAEventAction.TAP_BUTTON_SEARCH,
                        Category = DocDrive_Windows.Model.Constant.GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                        Label = DateTime.Now.ToString(DocDrive_Windows.Model.Constant.GAEventLabel.DATETIME_FORMAT),
                        Value = null
                    });

                    Program.EventAggregator.PublishEvent(new SendLogData
                    {
                        loginid = SessionManager.CurrentSession.LoginID,
                        managementid = DeviceInfoUtils.GetManagementID(),
                        org_code = SessionManager.CurrentSession.Org_Code,
                        contents_code = "",
                        created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                        log_type = DocDrive_Windows.Model.Constant.GAEventCategory.EVENT,
                        event_type = DocDrive_Windows.Model.Constant.GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                        Event = DocDrive_Windows.Model.Constant.GAEventAction.TAP_BUTTON_SEARCH,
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
                    SearchItem item = new SearchItem();
                    item.Title = (string)dgv[0, e.RowIndex].Value;
                    item.CommentaryText= (string)dgv[5, e.RowIndex].Value;

                    item.ShowPage = (string)dgv[2, e.RowIndex].Value;
                    item.Page = (string)dgv[3, e.RowIndex].Value;
                    item.Doc_Key = (string)dgv[4, e.RowIndex].Value;

                    viewlist.Insert(0,item);

                    FormDictionaryViewer = new frmDictionaryViewer(this);
                    FormDictionaryViewer.SetParentControl(_currentControl);
                    ListViewUtils.ResultSet = this.listView;
                    FormDictionaryViewer.docs = docs.ToList();
                    FormDictionaryViewer.SetViewData(viewlist.ToList());
                    FormDictionaryViewer.Show(this);

                    FormDictionaryViewer.BringToFront();

                    Visible = false;
                }
                Cursor.Current = Cursors.Default;
            }
            catch(Exception ex)
            {
                DLog.Writer.Error(ex, typeof(frmDictionaryList).Name);
            }
           
        }

        /// <summary>
        /// Besides the designer components, this also frees the shared bold font, but only when
        /// components is not null.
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
