using DocDrive_Windows.CustomControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.Utils.ListView
{
    /// <summary>
    /// ListView of search results and page thumbnails. Thumbnails (a list made for a PageViewerControl) are
    /// rendered only when their item is drawn, with the page-mark corner on marked pages; ScrollToEnd tells the
    /// owner that the last item came into view so it can add the next block of results.
    /// </summary>
    public class LazyListView : System.Windows.Forms.ListView
    {
        private const int WM_VSCROLL = 0x0115;

        private readonly PageViewerControl _pageViewControl;
        private readonly Dictionary<int, bool> _markedPages = new Dictionary<int, bool>();
        private List<string> _keyWords = new List<string>();
        private bool _drawBookmark = false;
        private int _updateItemIndex = -1;
        private int _endReachedCount = -1;
        private Form _parentForm;

        /// <summary>
        /// Raised when the last item has come into view.
        /// </summary>
        public event ScrollEventHandler ScrollToEnd;

        public LazyListView()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Thumbnail list of the pages of the document shown in pageViewControl.
        /// </summary>
        public LazyListView(PageViewerControl pageViewControl) : this()
        {
            _pageViewControl = pageViewControl;
        }

        [Browsable(false)]
        public PageViewerControl PageViewControl
        {
            get { return _pageViewControl; }
        }

        /// <summary>
        /// Set while the list is hidden and its items must be drawn again when it is shown.
        /// </summary>
        public bool isWillRedraw { get; set; }

        /// <summary>
        /// The word searched for.
        /// </summary>
        public string KeyWord { get; set; }

        /// <summary>
        /// All words of the search (an advanced search has several); the KeyWord alone if none were set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> KeyWords
        {
            get
            {
                if (_keyWords.Count == 0 && !string.IsNullOrEmpty(KeyWord))
                {
                    return new List<string> { KeyWord };
                }
                return _keyWords;
            }
            set { _keyWords = value ?? new List<string>(); }
        }

        /// <summary>
        /// Index of the page shown before the last jump (history of the thumbnail list).
        /// </summary>
        public int PagePreviousIndex { get; set; }

        /// <summary>
        /// The index of an item whose page mark has changed: it is drawn again.
        /// </summary>
        public int UpdateItemIndex
        {
            get { return _updateItemIndex; }
            set
            {
                _updateItemIndex = value;
                if (value < 0)
                {
                    return;
                }
                _markedPages.Remove(value);
                if (value < Items.Count)
                {
                    RedrawItems(value, value, true);
                }
            }
        }

        /// <summary>
        /// Draw the page-mark corner on the thumbnails of marked pages.
        /// </summary>
        public void SetDrawBookmark(bool drawBookmark)
        {
            _drawBookmark = drawBookmark;
            _markedPages.Clear();
            Invalidate();
        }

        /// <summary>
        /// The form holding the list: when it is activated again a pending redraw is done.
        /// </summary>
        public void setParentForm(Form form)
        {
            if (_parentForm != null)
            {
                _parentForm.Activated -= ParentForm_Activated;
            }
            _parentForm = form;
            if (_parentForm != null)
            {
                _parentForm.Activated += ParentForm_Activated;
            }
        }

        private void ParentForm_Activated(object sender, EventArgs e)
        {
            RedrawIfNeeded();
        }

        private void RedrawIfNeeded()
        {
            if (!isWillRedraw || !Visible)
            {
                return;
            }
            isWillRedraw = false;
            _markedPages.Clear();
            Invalidate();
        }

        public override void Refresh()
        {
            _markedPages.Clear();
            base.Refresh();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            RedrawIfNeeded();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            RedrawIfNeeded();
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (_pageViewControl != null && View == View.LargeIcon)
            {
                DrawThumbnailItem(e);
            }
            else
            {
                base.OnDrawItem(e);
            }
            if (e.ItemIndex == Items.Count - 1)
            {
                // Raised after the paint, since the handler adds items.
                BeginInvoke((MethodInvoker)(() => CheckScrollToEnd(ScrollEventType.EndScroll)));
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            CheckScrollToEnd(e.Delta < 0 ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            CheckScrollToEnd(ScrollEventType.EndScroll);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_VSCROLL)
            {
                CheckScrollToEnd(ScrollEventType.EndScroll);
            }
        }

        /// <summary>
        /// Raises ScrollToEnd once for each item count when the last item is in view.
        /// </summary>
        private void CheckScrollToEnd(ScrollEventType type)
        {
            if (IsDisposed || ScrollToEnd == null || Items.Count == 0 || Items.Count == _endReachedCount)
            {
                return;
            }
            Rectangle last = GetItemRect(Items.Count - 1);
            if (last.Top >= ClientRectangle.Bottom)
            {
                return;
            }
            _endReachedCount = Items.Count;
            ScrollToEnd(this, new ScrollEventArgs(type, Items.Count - 1));
        }

        private void DrawThumbnailItem(DrawListViewItemEventArgs e)
        {
            Graphics g = e.Graphics;
            bool isCurrent = e.Item.Selected || e.Item.Focused || e.ItemIndex == _pageViewControl.CurrentPageIndex;
            using (Brush back = new SolidBrush(isCurrent ? SystemColors.Highlight : BackColor))
            {
                g.FillRectangle(back, e.Bounds);
            }

            Size imageSize = LargeImageList != null
                ? LargeImageList.ImageSize
                : new Size(ThumbnailUtils.WIDTH_THUMBNAIL, ThumbnailUtils.HEIGHT_THUMBNAIL);
            Rectangle imageRect = new Rectangle(e.Bounds.X + (e.Bounds.Width - imageSize.Width) / 2, e.Bounds.Y + 2, imageSize.Width, imageSize.Height);

            Image thumbnail = GetThumbnail(e.Item, e.ItemIndex);
            if (thumbnail != null)
            {
                Rectangle fit = FitInto(thumbnail.Size, imageRect);
                if (_drawBookmark && IsMarkedPage(e.ItemIndex))
                {
                    using (Image marked = (Image)thumbnail.Clone())
                    {
                        ThumbnailUtils.AddBookmarkToImage(marked);
                        g.DrawImage(marked, fit);
                        (marked.Tag as Image)?.Dispose();
                    }
                }
                else
                {
                    g.DrawImage(thumbnail, fit);
                }
            }

            Rectangle textRect = new Rectangle(e.Bounds.X, imageRect.Bottom, e.Bounds.Width, Math.Max(e.Bounds.Bottom - imageRect.Bottom, Font.Height));
            TextRenderer.DrawText(g, e.Item.Text, Font, textRect, isCurrent ? SystemColors.HighlightText : ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
        }

        private static Rectangle FitInto(Size size, Rectangle box)
        {
            if (size.Width <= 0 || size.Height <= 0)
            {
                return box;
            }
            float scale = Math.Min((float)box.Width / size.Width, (float)box.Height / size.Height);
            int width = (int)(size.Width * scale);
            int height = (int)(size.Height * scale);
            return new Rectangle(box.X + (box.Width - width) / 2, box.Y + (box.Height - height) / 2, width, height);
        }

        /// <summary>
        /// The thumbnail of a page, rendered the first time its item is drawn and kept in the thumbnail cache.
        /// </summary>
        private Image GetThumbnail(ListViewItem item, int pageIndex)
        {
            if (item.Tag is Image)
            {
                return (Image)item.Tag;
            }
            if (_pageViewControl.ShowDocument == null || _pageViewControl.pageManager == null)
            {
                return null;
            }
            try
            {
                ListViewItem cached = ThumbnailUtils.GetPageThumbnailFromCache(_pageViewControl.ShowDocument.file, pageIndex);
                if (!(cached.Tag is Image))
                {
                    Evviria.PDF.Page page = _pageViewControl.pageManager.GetPage(pageIndex);
                    if (page == null)
                    {
                        return null;
                    }
                    Image image = ThumbnailUtils.ConvertPageForImage(page, ThumbnailUtils.WIDTH_THUMBNAIL, ThumbnailUtils.HEIGHT_THUMBNAIL);
                    ThumbnailUtils.AddBoderToImage(image);
                    cached.Tag = image;
                }
                item.Tag = cached.Tag;
                return (Image)cached.Tag;
            }
            catch (Exception ex)
            {
                DLog.Writer.Error(ex, typeof(LazyListView).Name);
                return null;
            }
        }

        private bool IsMarkedPage(int pageIndex)
        {
            bool marked;
            if (!_markedPages.TryGetValue(pageIndex, out marked))
            {
                try
                {
                    marked = _pageViewControl.isShowMarkPage(pageIndex);
                }
                catch (Exception ex)
                {
                    DLog.Writer.Error(ex, typeof(LazyListView).Name);
                    marked = false;
                }
                _markedPages[pageIndex] = marked;
            }
            return marked;
        }
    }
}
