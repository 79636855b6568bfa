/*
 * Supplies the viewer's per-side data and its right-click menu behaviour: a boolean isLeft picks
 * between the page at _currPageIndex and the page at _currPageIndex + 1, and the matching left or
 * right list of selections, markers, shapes and search hits. Pages come from pageManager, which
 * ReloadDocument rebuilds from a file stream. When a cache-delete event arrives for this
 * document's key, the document is closed so that EnsurePDFFile reloads it on next use. Marker and
 * bookmark lookups first resolve a source shelf id and then query the local marker table. The
 * context menu is rebuilt on every opening from the text selection, bookmark state and target, and
 * several actions publish analytics and log events before doing their work.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;
using System.Security.Policy;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl.Shape;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.Utils.Shape;
using DocDrive_Windows.WebAPI.WebResponse;
using Evviria;
using Evviria.PDF;
using MetroFramework;
using Newtonsoft.Json;
using Parser;
using Size = System.Windows.Size;
using SoundPlayer = System.Media.SoundPlayer;
using CommonConst = DocDrive_Windows.Model.Constant.CommonConst;
using Image = System.Drawing.Image;
using Serilog;
using DateTime = System.DateTime;
using Action = System.Action;
using Clipboard = System.Windows.Forms.Clipboard;

namespace DocDrive_Windows.CustomControl
{
    public partial class PageViewerControl : UserControl, ISubscriber<CacheStreamDeleteEvent>
    {
        #region GetSource

        /// <summary>
        /// Renders one side's page at the current zoom and rotation into a new 32-bit bitmap. It
        /// returns null when rendering throws, so callers must handle a null result.
        /// </summary>
        private Bitmap GetRenderPageBuffer(bool isLeft)
        {
            var page = GetPage(isLeft);
            var tw = 0;
            var th = 0;
            var pageSize = page.GetSize();
            // If the page reports a zero size, it is fetched once more from pageManager for the
            // same side and its size is read again.
            if (pageSize == new Size(0, 0))
            {
                page = pageManager.GetPage(isLeft ? _currPageIndex : _currPageIndex + 1);
                pageSize = page.GetSize();
            }

            // Rotations 1 and 3 swap width and height. Example: a 600 x 800 page at zoom 1.5 with
            // padding 10 gives tw 910 and th 1210 for rotation 0 or 2, and tw 1210 and th 910 for
            // rotation 1 or 3. Any other rotation value leaves both at 0.
            switch (m_pageRotation)
            {
                case 0:
                case 2:
                    tw = (int)((pageSize.Width) * m_fZoom + _pagePadding);
                    th = (int)((pageSize.Height) * m_fZoom + _pagePadding);
                    break;
                case 1:
                case 3:
                    th = (int)((pageSize.Width) * m_fZoom + _pagePadding);
                    tw = (int)((pageSize.Height) * m_fZoom + _pagePadding);
                    break;
            }

            // The display matrix maps the page onto the full tw x th target, so padding is
            // included in the render area.
            Matrix matrix = page.GetDisplayMatrix(0, 0, tw, th, 0);
            PixelSource buffer = new PixelSource();
            buffer.Width = tw;
            buffer.Height = th;
            buffer.Format = PixelFormat.Format32bppRgb;
            try
            {
                // RenderPage fills buffer.PixelBuffer. The array is then pinned so the Bitmap
                // below can wrap its memory directly.
                page.RenderPage(buffer, matrix, 64u, null);
                var pixels = buffer.PixelBuffer;
                var pixelHandle = GCHandle.Alloc(pixels, GCHandleType.Pinned);
                // The stride (tw * 32 + 31) / 32 * 4 rounds each row of 32-bit pixels up to whole
                // 4-byte units, which for 32bpp equals tw * 4; for example, tw 910 gives 3640
                // bytes. The pinned handle and the array go with the bitmap to
                // CopyImageAndFreeOringinal, and this method never frees the pin itself.
                return ThumbnailUtils.CopyImageAndFreeOringinal(
                    new Bitmap(tw, th, (tw * 32 + 31) / 32 * 4, PixelFormat.Format32bppRgb,
                        pixelHandle.AddrOfPinnedObject()), pixelHandle, pixels);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);

                return null;
            }
        }

        /// <summary>
        /// These isLeft selectors return the control's own fields rather than copies, so adding to
        /// or clearing a returned list changes that side's state in the viewer.
        /// </summary>
        private PictureBox GetPictureBox(bool isLeft)
        {
            if (isLeft)
            {
                return _pbLeft;
            }
            else
            {
                return _pbRight;
            }
        }

        private Panel GetPanel()
        {
            return _mainPanel;
        }

        /// <summary>
        /// Logs each call, then returns pageManager's text page for the left side (_currPageIndex)
        /// or the right side (_currPageIndex + 1).
        /// </summary>
        private TextPage GetTextPage(bool isLeft)
        {
            Console.WriteLine("GetTextPage at index" + _currPageIndex + " " + isLeft + " is used");
            TextPage textPage = new TextPage();
            if (isLeft)
            {
                textPage = pageManager.GetTextPage(_currPageIndex);
            }
            else
            {
                textPage = pageManager.GetTextPage(_currPageIndex + 1);
            }

            return textPage;
        }

        private Page GetPage(bool isLeft)
        {
            if (isLeft)
            {
                return pageManager.GetPage(_currPageIndex);
            }
            else
            {
                return pageManager.GetPage(_currPageIndex + 1);
            }
        }

        /// <summary>
        /// Falls back to the other side's page when the requested one is null, for example a right
        /// side past the last page, so the size of the page that does exist is used.
        /// </summary>
        private Size GetPageSize(bool isLeft)
        {
            var page = isLeft ? pageManager.GetPage(_currPageIndex) : pageManager.GetPage(_currPageIndex + 1);
            if (page == null)
            {
                page = GetPage(!isLeft);
            }

            return page.GetSize();
        }

        private List<PictureBox> GetSelectPbList(bool isLeft)
        {
            if (isLeft)
            {
                return m_pbLeftSelectList;
            }
            else
            {
                return m_pbRightSelectList;
            }
        }

        private List<RectF> GetSelectRectList(bool isLeft)
        {
            if (isLeft)
            {
                return m_rectLeftSelectList;
            }
            else
            {
                return m_rectRightSelectList;
            }
        }

        private List<PictureBox> GetMarkerPbList(bool isLeft)
        {
            if (isLeft)
            {
                return m_pbLeftMarkerList;
            }
            else
            {
                return m_pbRightMarkerList;
            }
        }

        private List<ValMarker> GetMarkerRectList(bool isLeft)
        {
            if (isLeft)
            {
                return m_rectLeftMarkerList;
            }
            else
            {
                return m_rectRightMarkerList;
            }
        }

        private List<ValShape> GetShapeRectList(bool isLeft)
        {
            if (isLeft)
            {
                return _rectLeftShapeList;
            }
            else
            {
                return _rectRightShapeList;
            }
        }

        private List<RectF> GetSearchRectList(bool isLeft)
        {
            if (isLeft)
            {
                return m_rectLeftSearchList;
            }
            else
            {
                return m_rectRightSearchList;
            }
        }

        private List<PictureBox> GetSearchPbList(bool isLeft)
        {
            if (isLeft)
            {
                return m_pbLeftSearchList;
            }
            else
            {
                return m_pbRightSearchList;
            }
        }

        private List<ShapeBase> GetListPbShape(bool isLeft)
        {
            if (isLeft)
            {
                return listShapeBaseLeft;
            }
            else
            {
                return listShapeBaseRight;
            }
        }

        /// <summary>
        /// Asks pageManager again for this side's text page and page, releases and closes whichever
        /// are non-null, then forces a full garbage collection.
        /// </summary>
        private void ReleasePageResource(bool isLeft)
        {
            var textPageLeft = GetTextPage(isLeft);
            var pageLeft = GetPage(isLeft);
            if (textPageLeft != null)
            {
                textPageLeft.Release();
                textPageLeft = null;
            }

            if (pageLeft != null)
            {
                pageLeft.Close();
                pageLeft = null;
            }

            GC.Collect();
        }

        #endregion

        /// <summary>
        /// Every resize clears _historyPageMode. Re-rendering is skipped while either scroll bar is
        /// visible or no document is loaded; otherwise the selected shape is removed and both pages
        /// are laid out again for the new size.
        /// </summary>
        private void _mainPanel_Resize(object sender, EventArgs e)
        {
            this._historyPageMode = PageMode.None;
            if (_mainPanel.HorizontalScroll.Visible || _mainPanel.VerticalScroll.Visible) return;
            if (_pdfDocument == null) return;
            ShapeUtils.RemoveSelectShape(_mainPanel, _documentResponse);
            RenderPageToForm();
        }

        #region Marker

        public void SetShelfId(string value)
        {
            // Most marker, bookmark and shape lookups in this file resolve their shelf against
            // this value.
            this._shelfId = value;
        }

        /// <summary>
        /// On .NET Framework, this attribute lets the catch below receive an
        /// AccessViolationException instead of the process ending. In that case the page is
        /// reported as unmarked.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public bool isShowMarkPage(int? pageNumber)
        {
            try
            {
                // For a shelf of type eTextBookshelf, marks are stored against the document's
                // source_shelf_id when it has one; every other shelf uses _shelfId. The same
                // resolution is repeated in mnuEditBookmark_Click, GetListMarker and GetListShape.
                string sourceShelfId = this._shelfId;
                if (DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(_shelfId)).shelf_type == (int)ShelfType.eTextBookshelf)
                {
                    if (_documentResponse.source_shelf_id != null)
                    {
                        sourceShelfId = _documentResponse.source_shelf_id.ToString();
                    }
                }
                // Loads the whole marker table into memory and then looks for a pagemark that
                // matches the shelf, the file key and the page number.
                var result = DataContextService.SafeCall(() =>
                {
                    return DBHelper.DBTables.DbAllMarkers.ToList().FirstOrDefault(m =>
                        m.Shelf_id == sourceShelfId && m.File_key == _documentResponse.key &&
                        m.Mark_type == BookMarkType.pagemark.ToString() && m.Page_number == pageNumber);
                });
                if (result == null)
                {
                    return false;
                }

                // A row whose Deleted value is not 0 is a soft-deleted mark and counts as absent,
                // so the result is true only for a live matching pagemark.
                return ((int?)result.Deleted == 0) ? true : false;
            }
            catch (AccessViolationException e)
            {
                Console.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// Updates the page-mark indicator for the current page and, in double mode, for the next
        /// page as well. It then repaints the thumbnail list so its marks match.
        /// </summary>
        public void ShowOrNotMarkPage()
        {
            ShowOrNotPageMark(isShowMarkPage(CurrentPageIndex), true);
            if (_maxPageMode.Equals(PageMode.Double))
            {
                ShowOrNotPageMark(isShowMarkPage(CurrentPageIndex + 1), false);
            }
            if (_lvThumbnails != null)
            {
                _lvThumbnails.Refresh();
            }
        }

        /// <summary>
        /// For each index, moves _currPageIndex to the first index of that page's spread and
        /// redraws marker text on both sides. The original index is restored afterwards.
        /// </summary>
        public void RefreshViewerForMarker(List<int> deletedIndexes)
        {
            var temp = _currPageIndex;
            foreach (var pageIndex in deletedIndexes)
            {
                int index = pageIndex;
                // Because != and == bind tighter than ^, one is subtracted when oddness and cover
                // mode differ. Without cover, 5 becomes 4 and 4 stays. With cover, 4 becomes 3, 5
                // stays, and 0 becomes -1.
                if (index % 2 != 0 ^ _pageModeCover == PageModeCover.Cover)
                    index -= 1;
                _currPageIndex = index;
                DrawMarkText(true);
                DrawMarkText(false);
            }

            _currPageIndex = temp;
        }

        #endregion

        #region ContextMenu

        private void mnuBookmark_Click(object sender, EventArgs e)
        {
            // The target is the page under the mouse. A _currPageIndex of -1, which cover mode can
            // produce, maps to page 0. This handler serves both the add and the delete label set
            // in mnuMenuRightClick_Opening.
            var currPage = this._mouseOnLeft ? _currPageIndex : _currPageIndex + 1;
            currPage = currPage == -1 ? 0 : currPage;
            if (_lvThumbnails != null)
            {
                _lvThumbnails.UpdateItemIndex = currPage;
            }
            var pageLabel = GetPageLabelOfIndex(currPage);
            BookMarkUtils.SetBookmark(_frmViewer.BookShelfRes,
                _shelfId,
                _documentResponse, currPage, "", pageLabel);
            // Syncs after the bookmark is written. ShowOrNotMarkPage runs last so the indicator
            // reflects the new state.
            _frmViewer.SyncContent();

            Program.EventAggregator.PublishEvent(
                new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.TAP_BUTTON_ADD_BOOKMARK,
                    Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                    Label = GAEventLabel.GetCurrentTime(),
                    Value = null
                });

            // Records the same action in the log stream, with the fields not used here left empty.
            Program.EventAggregator.PublishEvent(
                new SendLogData()
                {
                    loginid = SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = SessionManager.CurrentSession.Org_Code,
                   contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                    Event = GAEventAction.TAP_BUTTON_ADD_BOOKMARK,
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
            ShowOrNotMarkPage();
        }

        private void mnuEditBookmark_Click(object sender, EventArgs e)
        {
            // These events are published before the lookup, so they are sent even when no pagemark
            // exists and the method returns early.
            Program.EventAggregator.PublishEvent(
                new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.MODIFY_MARKER,
                    Category = GAEventCategory.USER_ACTION_WITH_MARKER,
                    Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
                    Value = null
                });

            Program.EventAggregator.PublishEvent(
                new SendLogData()
                {
                    loginid = SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = SessionManager.CurrentSession.Org_Code,
                   contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.USER_ACTION_WITH_MARKER,
                    Event = GAEventAction.MODIFY_MARKER,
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
            int indexPage = _mouseOnLeft ? _currPageIndex : _currPageIndex + 1;
            string sourceShelfId = this._shelfId;
            // Resolves the source shelf the same way as isShowMarkPage.
            if (DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(_shelfId)).shelf_type == (int)ShelfType.eTextBookshelf)
            {
                if (_documentResponse.source_shelf_id != null)
                {
                    sourceShelfId = _documentResponse.source_shelf_id.ToString();
                }
            }
            // Maps an index of -1 to page 0, matching mnuBookmark_Click.
            indexPage = indexPage == -1 ? 0 : indexPage;
            var result = DataContextService.SafeCall(() => DBHelper.DBTables.DbAllMarkers.ToList().Where(m =>
                    m.Shelf_id == sourceShelfId && m.File_key == _documentResponse.key &&
                    m.Mark_type == BookMarkType.pagemark.ToString() && m.Page_number == indexPage)
                .FirstOrDefault());
            if (result == null)
            {
                return;
            }

            // Stored memo text is base64-encoded UTF-8 when text_base64 is 1 and plain text
            // otherwise. It is decoded before being shown in the dialog.
            frmMemo frmMemo = new frmMemo((result.text_base64 == 1)
                    ? System.Text.Encoding.UTF8.GetString(
                        Convert.FromBase64String(
                            result.Text))
                    : result.Text);
            frmMemo.ShowDialog();
            if (frmMemo.DialogResult != DialogResult.OK) return;
            // Saved text is always base64-encoded UTF-8, and the comparison uses the encoded form.
            // So a legacy plain "memo" compared with the encoded "bWVtbw==" differs, and it is
            // saved again as base64 even if the user did not edit it.
            var memoText = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(frmMemo.getTextMemo));
            if (result.Text == null || !result.Text.Equals(memoText))
            {
                result.Text = memoText;
                result.text_base64 = 1;
                // The row is marked as not synced, saved, and then SyncContent is triggered.
                result.Synced = 0;
                DataContextService.SafeCall(() => DBHelper.DBTables.SaveChanges());
                _frmViewer.SyncContent();
            }
        }
        
        private void mnuCopyMenuItem_Click(object sender, EventArgs e)
        {
            if (m_textSelection == null) return;
            // Copies the selected characters; without a selection this does nothing.
            Clipboard.SetDataObject(m_textSelection.GetChars());
        }

        private void mnuHandTool_Click(object sender, EventArgs e)
        {
            _pbLeft.Cursor = Cursors.Hand;
            _pbRight.Cursor = Cursors.Hand;
            m_bSelect = false;
            m_bHandTool = true;
            // Switching to the hand tool clears the text selection on both pages. Switching back
            // to select mode clears nothing.
            DeselectPage(true);
            DeselectPage(false);
        }

        private void mnuSelect_Click(object sender, EventArgs e)
        {
            _pbLeft.Cursor = Cursors.IBeam;
            _pbRight.Cursor = Cursors.IBeam;
            m_bSelect = true;
            m_bHandTool = false;
        }

        private void mnuFullscreen_Click(object sender, EventArgs e)
        {
            // Toggles the flag first, then applies it.
            _frmViewer.IsFullScreen = !_frmViewer.IsFullScreen;
            _frmViewer.SetFullScreen();
        }

        private void SetMarker(object sender, EventArgs e)
        {
            var menuItem = (ToolStripMenuItem)sender;
            // The item's Name must be a ColorType member name, which holds for items built by
            // InitMarkerMenu from listMarkColor keys; Enum.Parse throws otherwise.
            int colorType = (int)(ColorType)Enum.Parse(typeof(ColorType), menuItem.Name);
            frmMemo frmMemo = new frmMemo(m_textSelection.GetChars(), true, MarkerUtils.GetImageMarker(menuItem.Name));
            if (frmMemo.ShowDialog() != DialogResult.OK) return;
            var memoText = frmMemo.getTextMemo;
            // On OK, the marker goes to the side holding the selection (_selectOnLeft), not the
            // side under the mouse.
            AddMarkText(_selectOnLeft, colorType, memoText);
        }

        private void GetListMarker(bool isLeft)
        {
            var markerList = GetMarkerRectList(isLeft);
            int pageIndex = isLeft ? _currPageIndex : _currPageIndex + 1;
            string sourceShelfId = this._shelfId;
            if (DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(_shelfId)).shelf_type == (int)ShelfType.eTextBookshelf)
            {
                if (_documentResponse.source_shelf_id != null)
                {
                    sourceShelfId = _documentResponse.source_shelf_id.ToString();
                }
            }
            // Appends this side's markers from the database. Existing entries are kept because
            // this method does not clear the list, unlike GetListShape.
            markerList.AddRange(MarkerUtils.GetListMarkerInDB(sourceShelfId, DocumentResponse.key, pageIndex));
        }

        private void GetListShape(bool isLeft)
        {
            var shapeList = GetShapeRectList(isLeft);
            // Cleared first, so repeated calls replace the list instead of duplicating shapes.
            shapeList.Clear();
            int pageIndex = isLeft ? _currPageIndex : _currPageIndex + 1;
            // The default comes from the ShelfId property, while the shelf-type check uses
            // _shelfId.
            string sourceShelfId = ShelfId;
            if (DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(_shelfId)).shelf_type == (int)ShelfType.eTextBookshelf)
            {
                if (_documentResponse.source_shelf_id != null)
                {
                    sourceShelfId = _documentResponse.source_shelf_id.ToString();
                }
            }
            var shapes = ShapeUtils.GetListShapeInDB(sourceShelfId, _documentResponse.key, pageIndex);
            shapeList.AddRange(shapes);
        }

        private void mnuMenuRightClick_Opening(object sender, CancelEventArgs e)
        {
            // Each opening starts from a reset state: tool items and edit-bookmark are hidden, and
            // last time's marker colour items are removed. Without RemoveMakerColorOnMenu, every
            // opening with a selection would append another set of colour items.
            mnuHandTool.Visible = false;
            mnuSelect.Visible = false;
            mnuEditBookmark.Visible = false;

            RemoveMakerColorOnMenu();

            if (m_textSelection != null)
            {
                mnuCopy.Visible = true;
                mnuSeparator1.Visible = true;
                mnuSeparator2.Visible = true;
                mnuSearch.Text = TextResourceUtils.GetResourceByResourceName("Search");
                mnuSearch.Visible = true;
                InitMarkerMenu(new EventHandler(SetMarker));
                mnuDictionary.Text = TextResourceUtils.GetResourceByResourceName("Define");
                mnuDictionary.Visible = true;
                mnuSeparator5.Visible = true;

                mnuDictionary.Enabled = true;
            }
            else
            {
                mnuSearch.Visible = false;
                mnuCopy.Visible = false;
                mnuSeparator1.Visible = false;
                mnuDictionary.Visible = false;
                mnuSeparator5.Visible = false;
            }


            mnuBookmark.Visible = true;
            var currPage = this._mouseOnLeft ? _currPageIndex : _currPageIndex + 1;
            currPage = currPage == -1 ? 0 : currPage;
            // isShowMarkPage is called twice, and each call reads the full marker table. The label
            // offers adding or deleting, and edit appears only when a live mark exists.
            mnuBookmark.Text = !isShowMarkPage(currPage)
                ? TextResourceUtils.GetResourceByResourceName("AddPageMark")
                : TextResourceUtils.GetResourceByResourceName("DeleteBookmark");
            mnuEditBookmark.Visible = isShowMarkPage(currPage);

            mnuFullscreen.Text = _frmViewer.IsFullScreen
                ? TextResourceUtils.GetResourceByResourceName("ExitFullscreen")
                : TextResourceUtils.GetResourceByResourceName("Fullscreen");

            // Applied last, so for these targets copy and edit-bookmark stay hidden whatever the
            // selection or bookmark state.
            switch (DocConfigValue.GetTargetDoc())
            {
                case Target.eTextService:
                case Target.Zalvozo:
                case Target.TorsaRo:
                    mnuCopy.Visible = false;
                    mnuSeparator1.Visible = false;
                    mnuEditBookmark.Visible = false;
                    break;
            }
        }

        private void RemoveMakerColorOnMenu()
        {
            mnuSeparator2.Visible = false;
            // Matching items are collected first and removed afterwards, because removing while
            // indexing forward would skip entries. The exact type check excludes subclasses, and
            // the "marker" tag must match the one InitMarkerMenu sets.
            var items = mnuMenuRightClick.Items;
            var listMenuMaker = new List<ToolStripMenuItem>();
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].GetType().Equals(typeof(ToolStripMenuItem)))
                {
                    var menuItem = (ToolStripMenuItem)items[i];
                    if (menuItem.Tag != null && menuItem.Tag.Equals("marker"))
                    {
                        listMenuMaker.Add(menuItem);
                    }
                }
            }

            foreach (var menuMaker in listMenuMaker)
            {
                mnuMenuRightClick.Items.Remove(menuMaker);
            }

            mnuMenuRightClick.Refresh();
        }

        #endregion

        #region Zoom
        /// <summary>
        /// Shows or hides all three zoom items together.
        /// </summary>
        private void ShowAndHideZoomMenu(bool isShow)
        {
            mnuZoomIn.Visible = isShow;
            mnuZoomOut.Visible = isShow;
            mnuZoomReset.Visible = isShow;
        }
        #endregion

        /// <summary>
        /// Adds one item per listMarkColor entry. The key becomes the item's Name, which SetMarker
        /// parses, and is also used for the image and text resource. The "marker" tag lets
        /// RemoveMakerColorOnMenu find these items on the next opening.
        /// </summary>
        private void InitMarkerMenu(EventHandler Action)
        {
            mnuSeparator2.Visible = true;
            foreach (var item in listMarkColor)
            {
                var menuItem = new ToolStripMenuItem(item.Key);
                menuItem.Image = MarkerUtils.GetImageMarker(item.Key);
                menuItem.Click += Action;
                menuItem.Name = item.Key;
                menuItem.Tag = "marker";
                menuItem.Text = TextResourceUtils.GetResourceByResourceName(item.Key);
                mnuMenuRightClick.Items.Add(menuItem);
            }
        }

        public void ZoomContent(bool isZoom)
        {
            Program.EventAggregator.PublishEvent(
                new GoogleAnalyticsEvent()
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.PINCH,
                    Category = GAEventCategory.PINCH_AT_VIEWER,
                    Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
                    Value = null
                });
            Program.EventAggregator.PublishEvent(
                new SendLogData()
                {
                    loginid = SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = SessionManager.CurrentSession.Org_Code,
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
            // SuspendDrawing and ResumeDrawing bracket the whole re-layout and must stay paired.
            DrawingControl.SuspendDrawing(this);
            if (isZoom)
            {
                zoomIn();
            }
            else
            {
                zoomOut();
            }
            // After the zoom step, the selected shape is removed and both pages are re-rendered,
            // then positioned. Annotations are drawn last, over the rendered pages.
            ShapeUtils.RemoveSelectShape(_mainPanel, _documentResponse);
            _mainPanel.AutoScroll = true;
            RenderPageByGE(true);
            RenderPageByGE(false);

            SetPositionForPage();
            RenderAnnotation(true);
            RenderAnnotation(false);
            DrawingControl.ResumeDrawing(this);
        }

        private void mnuZoomIn_Click(object sender, EventArgs e)
        {
            ZoomContent(true);
        }

        private void mnuZoomOut_Click(object sender, EventArgs e)
        {
            ZoomContent(false);
        }

        private void mnuZoomReset_Click(object sender, EventArgs e)
        {
            ResetZoom();
        }

        /// <summary>
        /// Ignores cancelled runs. Invoke runs the redraw on _frmViewer's UI thread and waits for
        /// it. Annotations are redrawn on the left side when the worker's page equals
        /// _currPageIndex, and on the right side otherwise.
        /// </summary>
        public void WorkerRunCompleted(object sender, RunWorkerCompletedEventArgs e, PageUtils pageUtils)
        {
            if (e.Cancelled) return;
            _frmViewer.Invoke(new Action(() =>
            {
                RenderAnnotation(pageUtils.IndexPage == _currPageIndex);
            }));
        }

        #region PubSub

        public void OnEventHandler(CacheStreamDeleteEvent e)
        {
            // Reacts only when the deleted cache entry belongs to this document's key.
            if (_documentResponse.key.Equals(e.Key))
            {
                // Release page and document, reload when need
                CloseDocumentAndFile();
            }
        }
        #endregion

        #region Document And File Reload

        /// <summary>
        /// Lazy counterpart to the close in OnEventHandler: the document is rebuilt only when none
        /// is loaded.
        /// </summary>
        public void EnsurePDFFile()
        {
            if (_pdfDocument == null)
            {
                ReloadDocument();
            }
        }

        private void ReloadDocument()
        {
            // Fast access opens the file from _filePath. Otherwise the stream comes from
            // FileStreamManager under BOOK_DIR, keyed by the document key.
            if (isFastAccess)
            {
                _fileStream = FileUtils.OpenFileFromPath(_filePath);
            }
            else
            {
                _fileStream = FileStreamManager.GetFileStream(CommonConst.BOOK_DIR + _documentResponse.file,
                    FileMode.Open, _documentResponse.key);
            }

            if (_fileStream == null)
            {
                GC.Collect();
            }

            _pdfDocument = new Document();
            // pageManager is replaced only when Load returns true.
            if (_pdfDocument.Load(_fileStream, "", 0))
            {
                pageManager = new PageManagerUtils(this, _pdfDocument);
            }
        }

        /// <summary>
        /// Reads display settings from param, which arrives either as a dictionary or in a form
        /// converted with toObject. The keys notopcover, r2l and pdf_engine must all be present,
        /// because the indexer throws KeyNotFoundException otherwise.
        /// </summary>
        private void GetDocumentPageMode()
        {
            if (_documentResponse?.param == null) { return; }

            Dictionary<string, object> param;
            if (_documentResponse.param.GetType() == typeof(Dictionary<string, object>))
            {
                param = (Dictionary<string, object>)_documentResponse.param;
            }
            else
            {
                param = _documentResponse.param.ToString().toObject<Dictionary<string, object>>(true);
            }
            // A value that is not an integer leaves the current cover mode unchanged; a valid one
            // is converted to a cover mode by BookshelfManager.
            if (int.TryParse(param["notopcover"].ToString(), out int notNoCover))
            {
                _pageModeCover = (PageModeCover)BookshelfManager.GetCoverModeFromNoTopCover(notNoCover);
            }

            // Likewise, a non-integer r2l value keeps the current reading direction.
            if (int.TryParse(param["r2l"].ToString(), out int pageModeR2L))
            {
                _pageModeR2L = (PageModeR2L)pageModeR2L;
            }

            // Any engine other than "evviria" sets NON_FDF, while "evviria" leaves _enableEvviria
            // as it was.
            if (param["pdf_engine"].ToString() != "evviria")
            {
                _enableEvviria = ApplicationType.NON_FDF;
            }
        }

        #endregion
    }
}
