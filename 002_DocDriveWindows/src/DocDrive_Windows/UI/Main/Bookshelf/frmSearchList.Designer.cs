using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.UI.Main.LoadingForm;
using DocDrive_Windows.Utils.Worker;

namespace DocDrive_Windows.UI.Main.Bookshelf
{
    public class frmSearchList : DocDrive_Windows.CustomControl.CustomMetroForm
    {
        private System.ComponentModel.IContainer components;
        private Label searchTitle;
        private Label foundNo;
        private ImageList lstImgIconLarge;
        public DocDrive_Windows.Utils.ListView.LazyListView listView;
        private MetroFramework.Components.MetroStyleManager styleManager;
        private Panel panel1;
        private Utils.Worker.SearchBackgroundWorker bw;
        private string _textSearch;
        private Utils.Worker.SearchBackgroundWorker.SearchType Searchtype;
        public string TextSearch
        {
            get
            {
                return _textSearch;
            }
        }
        public Model.WebResponse.BookShelfResponse Bookshelf { get; set; }
        public List<Model.WebResponse.DocumentResponse> docs { get; set; }
        public string shelfId { get; set; }
        private List<SearchItem> listdata = new List<SearchItem>();
        private ProgressForm progress = new ProgressForm(null, Utils.TextResourceUtils.GetResourceByResourceName("Loading"));
        private System.Drawing.Font itemfont = null;
        private Dictionary<string, List<KeyValuePair<string, string>>> query = new Dictionary<string, List<KeyValuePair<string, string>>>();
        public frmSearchList()
        {
            InitializeComponent();

            searchTitle = new System.Windows.Forms.Label();
            this.searchTitle.AutoSize = true;
            this.searchTitle.Location = new System.Drawing.Point(23, 41);
            this.searchTitle.Name = "foundTitle";
            this.searchTitle.Size = new System.Drawing.Size(42, 12);
            this.searchTitle.TabIndex = 1;
            this.searchTitle.Text = Utils.TextResourceUtils.GetResourceByResourceName("SearchTitle");
            this.searchTitle.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.searchTitle);
            foundNo = new System.Windows.Forms.Label();
            this.foundNo.AutoSize = true;
            this.foundNo.Location = new System.Drawing.Point(70, 41);
            this.foundNo.Name = "foundNo";
            this.foundNo.Size = new System.Drawing.Size(29, 12);
            this.foundNo.TabIndex = 2;
            this.Controls.Add(foundNo);
            this.Icon = DocDrive_Windows.Factory.FormFactory.GetIconOfTarger();
            listView.setParentForm(this);
            listView.SmallImageList = lstImgIconLarge;
            listView.LargeImageList = lstImgIconLarge;
            listView.Columns.Add("Book", 280);
            listView.Columns.Add("Text", 280);
            listView.Columns.Add("Page", 50);
            listView.Columns[0].Width = 280;
            for (int i = 1; i < listView.Columns.Count; i++)
            {
                listView.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            listView.MultiSelect = false;
            listView.OwnerDraw = true;
            listView.ListViewItemSorter = new Utils.ListView.ListViewItemComparer(4);
            Utils.ControlsUtils.InitColorButtonAndThemse(this, styleManager);
            UpdateTextResource();
            this.bw = new SearchBackgroundWorker();
            this.progress.Owner = this;
        }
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
            if (this.Owner != null)
            {
                this.Owner.Enabled = true;
                if (this.Owner.GetType() == typeof(frmBookShelfUI))
                {
                    ((frmBookShelfUI)this.Owner).SetEnableForAllControl(true);
                }
                this.Owner.BringToFront();
            }
        }
        public void UpdateFoundState()
        {
            try
            {
                int n = listdata.Count;
                foundNo.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    if (n > 0)
                    {
                        foundNo.Text = Convert.ToString(n);
                    }
                    else
                    {
                        foundNo.Text = Utils.TextResourceUtils.GetResourceByResourceName("SearchResults");
                    }
                    foundNo.Refresh();
                }));
            }
            catch (ObjectDisposedException ex) { DLog.Writer.Error(ex, ""); }
            catch (InvalidOperationException ex) { DLog.Writer.Error(ex, ""); }
        }
        private void CreateSearchSection(Utils.Worker.SearchBackgroundWorker.SearchType type)
        {
            if (bw.IsBusy)
            {
                bw.CancelAsync();
            }
            bw.Dispose();
            ClearSearchResult();
            bw = new SearchBackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.WorkerReportsProgress = true;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.DoWork += bw_DoWork;
            bw.ProgressChanged += Bw_ProgressChanged;
            bw.RunWorkerAsync(type);
            this.progress.Show();
            foundNo.Text = "";
        }
        private void Bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case SearchBackgroundWorker.REPORT_ADD_GROUP:
                    if (e.UserState.GetType() == typeof(System.Windows.Forms.ListViewGroup))
                    {
                        try
                        {
                            listView.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                            {
                                listView.Groups.Add(e.UserState as System.Windows.Forms.ListViewGroup);
                            }));
                        }
                        catch (InvalidOperationException ex)
                        {
                            DLog.Writer.Error(ex, "Exception");
                        }
                    }
                    break;
                case SearchBackgroundWorker.REPORT_ADD_ITEMS:
                    if (e.UserState.GetType() == typeof(SearchItem[]))
                    {
                        if ((e.UserState as SearchItem[]).Length != 0)
                        {
                            listdata.AddRange(e.UserState as SearchItem[]);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

            this.progress.Hide();
            if (this.IsDisposed)
            {
                return;
            }

            if (e.Cancelled && !String.IsNullOrEmpty(_textSearch))
            {
                return;
            }

            SortedDictionary(listdata);
            listdata = listdata.Distinct().ToList();

            listView.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                listView.Items.AddRange(listdata.Take<SearchItem>(listdata.Count > 100 ? 100 : listdata.Count).Select(si => ParseToListViewItem(si)).ToArray());

                sizeLastCollum(this.listView);
            }));
            UpdateFoundState();
        }

        void SortedDictionary(List<SearchItem> listdt)
        {

            List<string> listHeader = new List<string>();
            for (int i = 0; i < listView.Groups.Count; i++)
            {
                if (!listHeader.Contains(listView.Groups[i].Tag.ToString()))
                {
                    listHeader.Add(listView.Groups[i].Tag.ToString());
                }

            }
            List<SearchItem>[] result = new List<SearchItem>[listHeader.Count];
            for (int i = 0; i < listHeader.Count; i++)
                result[i] = new List<SearchItem>();

            String[] listStringHeader = { "見出し語", "読み", "見出し語欧文", "同意語", "同意語欧文", "関連語", "解説文中" };

            foreach (SearchItem n in listdt)
            {
                for (int i = 0; i < listHeader.Count; i++)
                {
                    if (n.Group.Tag.ToString().Equals(listHeader[i]))
                    {
                        result[i].Add(n);
                        break;
                    }
                }
            }
            List<SearchItem>[] listStringIndex = new List<SearchItem>[listStringHeader.Length];
            for (int i = 0; i < listStringHeader.Length; i++)
                listStringIndex[i] = new List<SearchItem>();
            foreach (List<SearchItem> listSeatchItemEachGroup in result)
            {
                bool found = false;
                for (int i = 0; i < listStringHeader.Length; ++i)
                    listStringIndex[i].Clear();

                foreach (SearchItem se in listSeatchItemEachGroup)
                {
                    for (int index = 0; index < listStringHeader.Length; index++)
                    {
                        if (se.Group.Header.EndsWith(listStringHeader[index]))
                        {
                            listStringIndex[index].Add(se);
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                        break;
                }

                if (found == false)
                {
                    listSeatchItemEachGroup.Sort((x, y) => (int.Parse(x.Page)).CompareTo(int.Parse(y.Page)));
                }
                else
                {
                    for (int index = listStringIndex.Length - 1; index >= 0; index--)
                    {
                        foreach (SearchItem item in listStringIndex[index])
                        {
                            listSeatchItemEachGroup.Remove(item);
                        }
                        listStringIndex[index].Sort((x, y) => (int.Parse(x.Page)).CompareTo(int.Parse(y.Page)));
                        listSeatchItemEachGroup.InsertRange(0, listStringIndex[index]);
                    }
                }
            }
            listdt.Clear();


            foreach (List<SearchItem> listSeatchItemEachByGroup in result)
            {
                listdt.AddRange(listSeatchItemEachByGroup);
            }
        }
        void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            SearchBackgroundWorker.SearchType type = ((SearchBackgroundWorker.SearchType)e.Argument);
            switch (type)
            {
                case (SearchBackgroundWorker.SearchType.ALL):
                    {
                        Utils.TextPageUtils.SearchAllFiles(_textSearch, docs, listView, sender as Utils.Worker.SearchBackgroundWorker, e);
                        break;

                    }
                case (SearchBackgroundWorker.SearchType.DICTION):
                    {
                        var documents = DocDrive_Windows.Utils.Download.DownloadAll.Instance.bookShelf.docs.Where(doc => doc.SQLite() != null && System.IO.Path.GetExtension(doc.name) != ".sqlite").ToList<Model.WebResponse.DocumentResponse>();
                        Utils.TextPageUtils.SearchAllFilesDictionary(_textSearch, documents, listView, sender as Utils.Worker.SearchBackgroundWorker, e);
                        break;
                    }
                case (SearchBackgroundWorker.SearchType.NORMAL):
                    {
                        Utils.TextPageUtils.SearchAllFilesNormal(_textSearch, docs, listView, sender as Utils.Worker.SearchBackgroundWorker, e);
                        break;
                    }
                case (SearchBackgroundWorker.SearchType.ADVANCED):
                    {
                        Utils.TextPageUtils.SearchAllFilesAdvanced(query, docs, listView, sender as Utils.Worker.SearchBackgroundWorker, e);
                        break;
                    }
            }
            try
            {

                var count = listView.Items.Count;
            }
            catch (ObjectDisposedException ex) { DLog.Writer.Error(ex, ""); }
            catch (InvalidOperationException ex) { DLog.Writer.Error(ex, ""); }
        }
        public void SearchText(string text, Utils.Worker.SearchBackgroundWorker.SearchType type)
        {
            this.Searchtype = type;
            if (text != null && !text.Trim().Equals(""))
            {
                this.ClearSearchResult();
                _textSearch = text;
                CreateSearchSection(type);
            }
        }

        public void SearchAdvanced(string originalQuery, Dictionary<string, List<KeyValuePair<string, string>>> parsedQuery, Utils.Worker.SearchBackgroundWorker.SearchType type)
        {
            this.Searchtype = type;
            if (parsedQuery.Any())
            {
                ClearSearchResult();
                query = parsedQuery;
                _textSearch = originalQuery;
                CreateSearchSection(type);
            }
        }

        internal void ReSearch()
        {
            this.SearchText(_textSearch, Searchtype);
        }

        private void UpdateTextResource()
        {
            this.Text = DocDrive_Windows.Utils.TextResourceUtils.GetResourceByResourceName("Search");
        }

        public void ClearSearchResult()
        {
            listView.Items.Clear();
            listView.Groups.Clear();
            listdata.Clear();
        }
        private ListViewItem ParseToListViewItem(SearchItem se)
        {
            var list = new ListViewItem();

            list.Text = se.Title;
            list.SubItems.Add(se.SearchIntext);
            list.SubItems[list.SubItems.Count - 1].Tag = se.Key_start;
            list.UseItemStyleForSubItems = false;
            if (itemfont == null)
            {
                itemfont = new System.Drawing.Font(list.Font, System.Drawing.FontStyle.Bold);
            }
            list.SubItems[0].Font = itemfont;
            list.SubItems.Add(se.ShowPage);
            list.SubItems.Add(se.Page);
            list.SubItems.Add(se.Doc_Key);
            list.Group = se.Group;
            list.ImageIndex = se.ImageIndex;
            if (se is SearchItemAdvanced)
            {
                list.Tag = ((SearchItemAdvanced)se).HighlightText;
            }
            else
            {
                list.Tag = _textSearch;
            }
            return list;
        }
       
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        public Model.WebResponse.DocumentResponse GetDoc(string key)
        {
            var document = docs.Where(delegate(DocDrive_Windows.Model.WebResponse.DocumentResponse p)
            {

                return p.key.Equals(key);

            });
            if (document != null && document.Count() > 0)
            {
                return document.First();

            }
            return null;
        }
        private void frmSearchList_Activated(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.Owner.Refresh();
            }
        }
        private void ListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = false;
        }
        private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                int indexOffset = 0;
                if (e.SubItem.Tag != null)
                {
                    indexOffset = (int)e.SubItem.Tag;
                }
                string search = e.SubItem.Text;
                string target = e.Item.Tag.ToString();
                search = search.Replace("\t", " ").Replace("\n", " ");
                Font fTmp = e.SubItem.Font;
                Color cTmp = e.SubItem.ForeColor;
                BufferedGraphics buffer = null;
                float x = 0;
                int start = indexOffset > 0 ? search.Substring(indexOffset).ToUpper().IndexOf(target.ToUpper()) : search.ToUpper().IndexOf(target.ToUpper());
                if (start != -1 && indexOffset > 0)
                {
                    start += indexOffset;
                }
                if (start != -1)
                {
                    buffer = DocDrive_Windows.Utils.DrawingControl.AllocateBuffer(e.Graphics, e.Bounds);
                    if (e.Item.Selected && this.listView.ContainsFocus)
                    {
                        using (System.Drawing.SolidBrush backBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(51, 153, 255)))
                        {
                            buffer.Graphics.FillRectangle(backBrush, e.SubItem.Bounds);
                        }
                    }
                    else
                    {
                        using (System.Drawing.SolidBrush backBrush = new System.Drawing.SolidBrush(e.SubItem.BackColor))
                        {
                            buffer.Graphics.FillRectangle(backBrush, e.SubItem.Bounds);
                        }
                    }

                    string[] strs = { search.Substring(0, start), search.Substring(start, target.Length), search.Substring(start + target.Length) };

                    float tabWitdh = buffer.Graphics.MeasureString(" ", fTmp).Width;
                    x += tabWitdh;
                    foreach (string s in strs)
                    {
                        if (s.ToUpper().Equals(target.ToUpper()))
                        {
                            cTmp = Color.Red;
                        }
                        else
                        {
                            cTmp = e.Item.SubItems[1].ForeColor;
                        }
                        string drawText = s;
                        SizeF size = buffer.Graphics.MeasureString(drawText, fTmp);
                        size.Width += 5;
                        float tmp = size.Width;
                        if (size.Width + x > e.SubItem.Bounds.Width - 15)
                        {
                            int lenght = (int)(s.Length / size.Width * (e.SubItem.Bounds.Width - 15 - x));
                            if (lenght < 1)
                            {
                                break;
                            }
                            drawText = s.Substring(0, lenght - 3 < 0 ? 0 : lenght - 3) + (lenght - 3 > 0 ? "..." : "...".Substring(0, lenght));

                        }
                        using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(cTmp))
                        {
                            buffer.Graphics.DrawString(drawText, fTmp, textBrush, new RectangleF(e.Bounds.X + x, e.Bounds.Y + (e.Bounds.Height - size.Height) / 2, tmp, e.Bounds.Height));
                        }
                        if (!drawText.EndsWith(" "))
                        {
                            x += tmp - tabWitdh;
                        }
                        else { x += tmp; }
                    }
                    buffer.Render();
                    buffer.Dispose();
                }
                else
                {
                    e.DrawDefault = true;
                }

            }
            else
            {
                if (e.ColumnIndex == 0)
                {
                    if (e.SubItem.Tag == null)
                    {
                        e.SubItem.Tag = e.SubItem.Text;
                        float Width = e.Graphics.MeasureString(e.SubItem.Text, e.SubItem.Font).Width;
                        if (Width > listView.Columns[0].Width - 80)
                        {
                            float length = (e.SubItem.Text.Length) * (listView.Columns[0].Width - 75f) / Width;
                            e.SubItem.Text = e.SubItem.Text.Substring(0, (int)length - 3) + "...";
                        }
                    }

                }
                e.DrawDefault = true;
            }
        }


        void sizeLastCollum(DocDrive_Windows.Utils.ListView.LazyListView lv)
        {
            if (lv.Width == 0 || lv.Columns.Count < 1)
            {
                return;
            }
            for (int i = 1; i < lv.Columns.Count - 1; i++)
            {
                int sizeColumn = (int)(lv.Width * 0.4);
                if (lv.Width > 200)
                {
                    if (sizeColumn <= lv.Columns[i].Width - 5 || sizeColumn >= lv.Columns[i].Width + 5)
                        lv.Columns[i].Width = sizeColumn;
                }

            }
            if (lv.Columns[lv.Columns.Count - 1].Width != 70)
            {
                lv.Columns[lv.Columns.Count - 1].Width = 70;
            }
        }
        private void frmSearchList_Load(object sender, EventArgs e)
        {
            sizeLastCollum(this.listView);
        }

        private void listView_Resize(object sender, EventArgs e)
        {
            sizeLastCollum(sender as DocDrive_Windows.Utils.ListView.LazyListView);
            (sender as DocDrive_Windows.Utils.ListView.LazyListView).Invalidate();
            (sender as DocDrive_Windows.Utils.ListView.LazyListView).Refresh();

        }

        private void listView_ScrollToEnd(object sender, ScrollEventArgs e)
        {

            this.listView.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                var listViewItems = listdata.Skip(listView.Items.Count).Take(listdata.Count - listView.Items.Count > 100 ? 100 : listdata.Count - listView.Items.Count).Select(si => ParseToListViewItem(si)).ToArray();
                listView.Items.AddRange(listViewItems);
            }));
        }
        public int GetNextPageSearch(int currPage, int totalPage, string docKey)
        {
            SearchItem t = null;
            var docResults = listdata.Where(a => a.Doc_Key == docKey);
            while (t == null && currPage <= totalPage)
            {
                currPage++;
                t = docResults.FirstOrDefault(a => int.Parse(a.Page) == currPage);
            }
            if (t == null)
            {
                return -2;
            }
            else
            {
                return int.Parse(t.Page);
            }
        }

        public int GetPreviousPageSearch(int currPage,  string docKey)
        {
            SearchItem t = null;
            var docResults = listdata.Where(a => a.Doc_Key == docKey);
            while (t == null && currPage >= 0)
            {
                currPage--;
                t = docResults.FirstOrDefault(a => int.Parse(a.Page) == currPage);
            }
            if (t == null)
            {
                return -2;
            }
            else
            {
                return int.Parse(t.Page);
            }
        }

        private void listView_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (((ListView)sender).SelectedItems.Count > 0)
                {
                    var item = ((ListView)sender).SelectedItems[0];
                    /// Log Google Event
                    Program.EventAggregator.PublishEvent(new DocDrive_Windows.PubSubService.Event.GoogleAnalyticsEvent
                    {
                        HitType = DocConfig.HitType.@event,
                        Action = Model.Constant.GAEventAction.TAP_BUTTON_SEARCH,
                        Category = Model.Constant.GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                        Label = DateTime.Now.ToString(Model.Constant.GAEventLabel.DATETIME_FORMAT),
                        Value = null
                    });

                    Program.EventAggregator.PublishEvent(new DocDrive_Windows.Service.SendLogData
                    {
                        loginid = DocDrive_Windows.Service.MasterServices.SessionManager.CurrentSession.LoginID,
                        managementid = DocDrive_Windows.Utils.DeviceInfoUtils.GetManagementID(),
                        org_code = DocDrive_Windows.Service.MasterServices.SessionManager.CurrentSession.Org_Code,
                        contents_code = "",
                        created_at = DateTime.UtcNow.ToString(DocDrive_Windows.DocConfig.DocConfigValue.DATE_FORMAT),
                        log_type = Model.Constant.GAEventCategory.EVENT,
                        event_type = Model.Constant.GAEventCategory.SELECT_BUTTON_IN_BOOKSHELF,
                        Event = Model.Constant.GAEventAction.TAP_BUTTON_SEARCH,
                        os_version = DocDrive_Windows.DocConfig.DocConfigValue.getOSVersion(),
                        app_version = DocDrive_Windows.DocConfig.DocConfigValue.getAppVersion(),
                        tenant_name = "",
                        mode = "",
                        stack_trace = "",
                        filter_name = "",
                        document_name = "",
                        page_label = "",
                        keyword = "",
                        label_title = "",
                        pageIndex = "",
                    });


                    string page = item.SubItems[3].Text;
                    Model.WebResponse.DocumentResponse doc = GetDoc(item.SubItems[4].Text);

                    Model.WebResponse.DocumentResponse doc2 = Utils.Download.DownloadAll.Instance.bookShelf.docs.FirstOrDefault(n => n.key == item.SubItems[4].Text);
                    if (doc == null || (doc.State != DocConfig.DownloaderState.Building && doc.State != DocConfig.DownloaderState.Working && doc.State != DocConfig.DownloaderState.Ended))
                    {
                        var apiPath = WebAPI.APIManager.GetServerURL() + WebAPI.BookshelfService.DOWNLOAD_BOOK_PATH;
                        doc2.DownLoadURL = WebAPI.APIManager.BuildStringRequestURL(apiPath, "?file=" + doc2.file);
                        Utils.Download.DownLoadCountByteManage.getInstance().startDowloadFile(doc2.file, doc2.DownLoadURL);
                        Utils.Download.DownloadAll.Instance.addItem(doc2);
                    }
                    doc = doc2;

                    var bookshelfManeger = DocDrive_Windows.Service.MasterServices.BookshelfManager;
                    if (bookshelfManeger.IsExpiredDocument(doc.key) == DocDrive_Windows.DocConfig.DOCSTATUS.EXPIRED)
                    {
                        bookshelfManeger.RemoveDocumentItemWhenExpired(doc);
                        if (Searchtype == SearchBackgroundWorker.SearchType.ADVANCED)
                        {
                            SearchAdvanced(_textSearch, query, Searchtype);
                        }
                        else
                        {
                            ReSearch();
                        }
                        var viewerTemp = (Viewer.frmViewer)DocDrive_Windows.Factory.FormFactory.GetBookViewerForm();
                        if (viewerTemp != null)
                        {
                            viewerTemp.RemoveTab(doc.key);
                        }

                        return;
                    }
                    switch (doc2.State)
                    {
                        case (DocConfig.DownloaderState.Working):
                        case (DocConfig.DownloaderState.Building):
                            {
                                var confirm = new DocDrive_Windows.CustomControl.frmConfirmYesNo("", "対象コンテンツをダウンロード中です。", true);
                                confirm.ShowDialog();
                                confirm.Dispose();
                                return;
                            }
                        case (DocConfig.DownloaderState.Ended):
                            break;
                        default:
                            return;
                    }
                    Viewer.frmViewer viewer = (Viewer.frmViewer)DocDrive_Windows.Factory.FormFactory.GetBookViewerForm();
                    viewer.SetBookShelfSearchResultForm(this);
                    viewer.ParentView = (frmBookShelfUI)Factory.FormFactory.GetBookShelfForm(null);
                    viewer.BookShelfRes = this.Bookshelf;

                    if (viewer.WindowState == FormWindowState.Minimized)
                    {
                        viewer.WindowState = FormWindowState.Maximized;
                        viewer.Activate();
                    }
                    else
                    {
                        viewer.Owner = this.Owner;
                        DocDrive_Windows.Utils.FormExtension.SafeShow(viewer);
                    }

                    if (System.IO.File.Exists(Model.Constant.CommonConst.BOOK_DIR + doc.file))
                    {

                        viewer.AddTabToTablist(doc, null, int.Parse(page), true);

                    }

                    viewer.PageViewerControl.SetAllSearchResults(TextSearch, query, (DocDrive_Windows.Utils.ListView.LazyListView)sender, true);
                    viewer.BringToFront();
                    this.Refresh();
                    Cursor.Current = Cursors.Default;

                    listView.SelectedIndices.Clear();
                }
            }
            catch (Exception ex) { DLog.Writer.Error(ex, typeof(frmSearchList).Name); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (itemfont != null)
                {
                    itemfont.Dispose();
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearchList));
            this.lstImgIconLarge = new System.Windows.Forms.ImageList(this.components);
            this.styleManager = new MetroFramework.Components.MetroStyleManager(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.listView = new DocDrive_Windows.Utils.ListView.LazyListView();
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.lstImgIconLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lstImgIconLarge.ImageStream")));
            this.lstImgIconLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.lstImgIconLarge.Images.SetKeyName(0, "front_pages.png");
            this.styleManager.Owner = this;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.listView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(27, 75);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1163, 583);
            this.panel1.TabIndex = 1;
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.isWillRedraw = false;
            this.listView.KeyWord = null;
            this.listView.LargeImageList = this.lstImgIconLarge;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.OwnerDraw = true;
            this.listView.PagePreviousIndex = 0;
            this.listView.Size = new System.Drawing.Size(1159, 579);
            this.listView.SmallImageList = this.lstImgIconLarge;
            this.listView.TabIndex = 0;
            this.listView.UpdateItemIndex = -1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ScrollToEnd += new System.Windows.Forms.ScrollEventHandler(this.listView_ScrollToEnd);
            this.listView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.ListView_DrawItem);
            this.listView.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.Click += new System.EventHandler(this.listView_Click);
            this.listView.Resize += new System.EventHandler(this.listView_Resize);
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(1217, 681);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 231);
            this.Name = "frmSearchList";
            this.Padding = new System.Windows.Forms.Padding(27, 75, 27, 23);
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.None;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search Results";
            this.TextAlign = MetroFramework.Forms.MetroFormTextAlign.Center;
            this.Activated += new System.EventHandler(this.frmSearchList_Activated);
            this.Load += new System.EventHandler(this.frmSearchList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleManager)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
