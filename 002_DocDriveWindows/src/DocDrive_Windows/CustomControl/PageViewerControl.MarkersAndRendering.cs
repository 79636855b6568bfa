/*
 * Shows and edits sticky-note markers on the one or two displayed pages, and renders those pages
 * into the left and right picture boxes. Every side-specific step is picked by a bool isLeft,
 * which selects the page, the picture box, the marker PictureBox list and the ValMarker list
 * through the GetPage, GetPictureBox, GetMarkerPbList and GetMarkerRectList helpers. Marker edits
 * go to the DbAllMarkers table, with memo text stored as base64 of UTF-8. After each edit
 * _frmViewer.SyncContent is called, and in FDF mode the FDF data is also written. RenderPageToForm
 * runs a full redraw: it picks the page mode, computes a fit-to-panel zoom, renders the page
 * bitmaps, positions the boxes and then draws the overlays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.Interface;
using DocDrive_Windows.Model.Interface.Windows;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.WebAPI.WebResponse;
using Evviria;
using Evviria.PDF;
using Evviria.PDF.Annotations;
using DocDrive_Windows.Database;
using DocDrive_Windows.Model.WebResponse;
using DateTime = System.DateTime;
using Action = System.Action;

namespace DocDrive_Windows.CustomControl
{
    public partial class PageViewerControl
    {
        /// <summary>
        /// Click handler for a marker PictureBox. The sender's Tag must be a boxed bool naming the
        /// side, and the text of its Name before '@' is the marker's Key_path. The handler logs a
        /// view, opens the memo dialog on the stored text, then saves new text or removes the
        /// marker, depending on which button closed the dialog.
        /// </summary>
        private void markerItemClick(object sender, EventArgs e)
        {
            // The view is logged before the database lookup, so it is recorded even when no stored
            // marker matches the key.
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.VIEW_MARKER,
                Category = GAEventCategory.USER_ACTION_WITH_MARKER,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
            });

            // This mirrors the analytics hit into the app's own log record. Fields that do not
            // apply to marker actions are sent as empty strings.
            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.USER_ACTION_WITH_MARKER,
                Event = GAEventAction.VIEW_MARKER,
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

            // The side lookups below unbox Tag as bool, so a Tag of any other type makes the cast
            // throw.
            var picMarker = sender as PictureBox;
            var lstMarker = GetMarkerPbList((bool)picMarker.Tag);
            var pic = GetPictureBox((bool)picMarker.Tag);
            var lisMarkerRect = GetMarkerRectList((bool)picMarker.Tag);
            // The key is the text before the first '@' in the name. For example, a control named
            // "k1@2" gives the key "k1". Unstick later matches all boxes whose names start with
            // this key.
            var keyMarker = picMarker.Name.Split('@')[0];
            // SafeCall wraps the context access. The result is the first record with this key, or
            // null.
            DbAllMarker dbAllMarker = DataContextService.SafeCall(() =>
            {
                return DBHelper.GetCurrentContext().DbAllMarkers.FirstOrDefault(m => m.Key_path == keyMarker);
            });
            // With no stored record there is nothing to show, so the dialog is never opened.
            if (dbAllMarker == null)
            {
                return;
            }
            // atstring holds the memo as base64-encoded UTF-8. The Save branch encodes it back the
            // same way, so the round trip keeps the text unchanged.
            var text = Encoding.UTF8.GetString(Convert.FromBase64String(dbAllMarker.atstring));
            // The icon is chosen by the name of the ColorType member that matches the stored
            // Color_type.
            Image imageMarker = MarkerUtils.GetImageMarker(Enum.GetName(typeof(ColorType), dbAllMarker.Color_type));
            frmMemo frmMeno = new frmMemo(text, false, imageMarker);
            var frm = frmMeno.ShowDialog();
            // If the dialog is closed with any result other than OK, the marker is left untouched
            // and nothing more is logged.
            if (frm != DialogResult.OK)
            {
                return;
            }
            // getReturnMemo reports which action the user chose. Only Save and Unstick change
            // anything; every other value returns.
            switch (frmMeno.getReturnMemo)
            {
                case StateMarker.Save:
                    {
                        Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
                        {
                            HitType = HitType.@event,
                            Action = GAEventAction.MODIFY_MARKER,
                            Category = GAEventCategory.USER_ACTION_WITH_MARKER,
                            Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
                        });

                        Program.EventAggregator.PublishEvent(new SendLogData()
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

                        // The modify event has already been logged by this point, but when the
                        // text is unchanged the method returns here, with no database write,
                        // redraw or sync.
                        if (text == frmMeno.getTextMemo)
                        {
                            return;
                        }
                        // The new text is written and saved first. In FDF mode every Text
                        // annotation is then stripped from both pages, and both sides redraw their
                        // marker text from the stored records, so the drawn markers reflect the
                        // edit.
                        DataContextService.SafeCall(() =>
                        {
                            DbAllMarker dbAllMarker1 = DBHelper.GetCurrentContext().DbAllMarkers.FirstOrDefault(a => a.Key_path.Equals(keyMarker));
                            if (dbAllMarker1 != null)
                            {
                                dbAllMarker1.atstring = Convert.ToBase64String(Encoding.UTF8.GetBytes(frmMeno.getTextMemo));
                            }
                            DBHelper.GetCurrentContext().SaveChanges();
                            if (_enableEvviria == ApplicationType.FDF)
                            {
                                RemoveTempPdfMarker(true);
                                RemoveTempPdfMarker(false);
                            }
                            DrawMarkText(true);
                            DrawMarkText(false);
                        });
                        // The FDF data is written after SafeCall has returned, so it is written
                        // after the save and the redraw.
                        if (_enableEvviria == ApplicationType.FDF)
                        {
                            WriteFDFData(false);
                        }
                        _frmViewer.SyncContent();
                        return;
                    }
                case StateMarker.Unstick:
                    {
                        Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
                        {
                            HitType = HitType.@event,
                            Action = GAEventAction.REMOVE_MARKER,
                            Category = GAEventCategory.USER_ACTION_WITH_MARKER,
                            Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
                        });


                        Program.EventAggregator.PublishEvent(new SendLogData()
                        {
                            loginid = SessionManager.CurrentSession.LoginID,
                            managementid = DeviceInfoUtils.GetManagementID(),
                            org_code = SessionManager.CurrentSession.Org_Code,
                            contents_code = "",
                            created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                            log_type = GAEventCategory.EVENT,
                            event_type = GAEventCategory.USER_ACTION_WITH_MARKER,
                            Event = GAEventAction.REMOVE_MARKER,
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

                        // Both lists are copied with ToList before the loops, because removing
                        // items from a list while enumerating it would throw. Only the lists of
                        // the side taken from the clicked box's Tag are cleaned here.
                        var markerWillDelete = lstMarker.Where(a => a.Name.StartsWith(keyMarker)).ToList();
                        var valMarkerWillDelete = lisMarkerRect.Where(a => a.key != null && a.key.Equals(keyMarker)).ToList();
                        // Each matching box is detached from the page picture box and from the
                        // side's list before it is disposed.
                        foreach (PictureBox markerDelete in markerWillDelete)
                        {
                            pic.Controls.Remove(markerDelete);
                            lstMarker.Remove(markerDelete);
                            markerDelete.Dispose();
                        }
                        foreach (ValMarker valMarker in valMarkerWillDelete)
                        {
                            lisMarkerRect.Remove(valMarker);
                        }
                        // The record is kept in the table: Deleted is set to 1 and Synced cleared
                        // to 0, rather than the row being removed.
                        DataContextService.SafeCall(() =>
                        {
                            DbAllMarker dbAllMarker1 = DBHelper.GetCurrentContext().DbAllMarkers.FirstOrDefault(a => a.Key_path.Equals(keyMarker));
                            dbAllMarker1.Deleted = 1;
                            dbAllMarker1.Synced = 0;
                            DBHelper.GetCurrentContext().SaveChanges();
                        });
                        _frmViewer.SyncContent();
                        // In FDF mode both sides redraw their annotations and page bitmaps before
                        // the FDF data is written.
                        if (_enableEvviria == ApplicationType.FDF)
                        {
                            RenderAnnotation(true);
                            RenderAnnotation(false);
                            RenderPageByGE(true);
                            RenderPageByGE(false);
                            WriteFDFData(false);
                        }
                        return;
                    }
                default:
                    return;
            }
        }
        /// <summary>
        /// Empties the ValMarker list for one side and removes and disposes every marker box from
        /// that side's picture box. A null or empty list is skipped.
        /// </summary>
        private void RemoveMarkText(bool isLeft)
        {
            var pic = GetPictureBox(isLeft);
            var lstMarker = GetMarkerPbList(isLeft);
            var lisMarkerRect = GetMarkerRectList(isLeft);
            if (lisMarkerRect != null && lisMarkerRect.Count != 0)
            {
                // RemoveRange(0, Count) clears the existing list object in place rather than
                // replacing it.
                lisMarkerRect.RemoveRange(0, lisMarkerRect.Count);
            }
            if (lstMarker != null && lstMarker.Count != 0)
            {
                foreach (PictureBox markerDelete in lstMarker)
                {
                    pic.Controls.Remove(markerDelete);
                    markerDelete.Dispose();
                }
                // The box list is cleared only after the loop, because removing items inside the
                // foreach would break the enumeration.
                lstMarker.RemoveRange(0, lstMarker.Count);
            }
        }

        /// <summary>
        /// Detaches and disposes the marker boxes of one side but leaves both of that side's lists
        /// as they are. Any exception is written to the console and not rethrown.
        /// </summary>
        private void RemoveTempMarkText(bool isLeft)
        {
            try
            {
                var pic = GetPictureBox(isLeft);
                var lstMarker = GetMarkerPbList(isLeft);
                var lisMarkerRect = GetMarkerRectList(isLeft);
                if (lstMarker != null && lstMarker.Count != 0)
                {
                    foreach (PictureBox markItem in lstMarker)
                    {
                        // The control removal is marshalled onto the viewer form's thread through
                        // Invoke, while the Dispose call runs on the calling thread.
                        _frmViewer.Invoke(new Action(() => { pic.Controls.Remove(markItem); }));
                        markItem.Dispose();
                    }
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Deletes every Text annotation from one page, then re-renders that page's bitmap. If
        /// there is no page, the method returns and nothing is rendered.
        /// </summary>
        public void RemoveTempPdfMarker(bool isLeft)
        {
            var page = GetPage(isLeft);
            List<AnnotType> typeMarker = new List<AnnotType>();
            typeMarker.Add(AnnotType.Text);
            if (page == null)
            {
                return;
            }
            while (true)
            {
                // Each pass asks for the first Text annotation and removes it. The loop ends once
                // GetAnnot returns null.
                var anno = page.GetAnnot(typeMarker, 0);
                if (anno == null)
                {
                    break;
                }
                page.RemoveAnnot(anno);
            }

            RenderPageByGE(isLeft);
        }
        /// <summary>
        /// Creates a new marker from the current text selection and the chosen color. The marker is
        /// added to the side's list and inserted into the database, then synced and rendered.
        /// </summary>
        private void AddMarkText(bool isLeft, int indexColor, string textMemo)
        {
            Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
            {
                HitType = HitType.@event,
                Action = GAEventAction.ADD_MARKER,
                Category = GAEventCategory.USER_ACTION_WITH_MARKER,
                Label = DateTime.Now.ToString(GAEventLabel.DATETIME_FORMAT),
            });


            Program.EventAggregator.PublishEvent(new SendLogData()
            {
                loginid = SessionManager.CurrentSession.LoginID,
                managementid = DeviceInfoUtils.GetManagementID(),
                org_code = SessionManager.CurrentSession.Org_Code,
                contents_code = "",
                created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                log_type = GAEventCategory.EVENT,
                event_type = GAEventCategory.USER_ACTION_WITH_MARKER,
                Event = GAEventAction.ADD_MARKER,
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

            // The new marker joins this side's in-memory list before the database insert, so
            // RenderAnnotation below already sees it.
            var mutipleMarkerOfPage = GetMarkerRectList(isLeft);
            m_textSelection.CountPieces();

            // The right side uses the next page index. The range is "start,length", with start
            // being the smaller of the two character indices; for example, start 40 and end 25
            // give "25,16". The point is the left and bottom of the first selection piece. Each
            // marker gets a fresh GUID key.
            var markRect = new ValMarker()
            {
                page = isLeft ? _currPageIndex : _currPageIndex + 1,
                pageLabel = GetPageLabelOfIndex(isLeft ? _currPageIndex : _currPageIndex + 1),
                range = (_nStartCharIndex > _nEndCharIndex ? _nEndCharIndex : _nStartCharIndex) + "," +
                    (Math.Abs(_nEndCharIndex - _nStartCharIndex) + 1),
                point = m_textSelection.GetPieceRect(0).Left + "," + m_textSelection.GetPieceRect(0).Bottom,
                color = indexColor,
                key = Guid.NewGuid().ToString(),
                @string = Convert.ToBase64String(Encoding.UTF8.GetBytes(textMemo)),
                text_base64 = 1
            };
            mutipleMarkerOfPage.Add(markRect);
            // This expects _shelfId to match a loaded shelf. For a user-type shelf, the document's
            // source_shelf_id, when set, is used as the shelf stored with the marker.
            var shelfId = _shelfId;
            if (DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(_shelfId)).shelf_type == ShelfInfo.USER_SHELF_TYPE)
            {
                if (_documentResponse.source_shelf_id != null)
                {
                    shelfId = _documentResponse.source_shelf_id.ToString();
                }
            }
            MarkerUtils.InsertMarkerToDB(_documentResponse, shelfId, markRect);
            _frmViewer.SyncContent();
            // The selection is cleared before the annotations are redrawn. In FDF mode the page
            // bitmap is re-rendered as well, and the FDF data is written.
            DeselectPage(isLeft);
            RenderAnnotation(isLeft);
            if (_enableEvviria == ApplicationType.FDF)
            {
                RenderPageByGE(isLeft);
                WriteFDFData(false);
            }
        }
        /// <summary>
        /// Maps a rectangle in page coordinates to display coordinates, placed at the x,y offset,
        /// at the current zoom and rotation. For rotations 1 and 3 the width and height swap. For
        /// example, a 600x800 page at zoom 0.5 with rotation 1 gives a 400x300 content area.
        /// </summary>
        private RectF TransformPageMatrixToRectf(int x, int y, RectF originRectF, bool isLeft)
        {
            var page = GetPage(isLeft);
            float weight = (float)page.GetSize().Width;
            float height = (float)page.GetSize().Height;

            float contentHeight = 0;
            float contentWeight = 0;

            if (m_pageRotation == 0 || m_pageRotation == 2)
            {
                contentHeight = height * m_fZoom;
                contentWeight = weight * m_fZoom;
            }
            else
            {
                contentHeight = weight * m_fZoom;
                contentWeight = height * m_fZoom;
            }
            // The content size is truncated to whole pixels before the display matrix is built.
            var matrix = page.GetDisplayMatrix(x, y, (int)contentWeight, (int)contentHeight, m_pageRotation);
            return matrix.TransformRectF(originRectF);
        }
        /// <summary>
        /// Full redraw of the current spread. If the screen's page mode differs from _maxPageMode,
        /// drawing is resumed and the method returns without rendering anything.
        /// </summary>
        public void RenderPageToForm()
        {
            Utils.DrawingControl.SuspendDrawing(this);
            if (_maxPageMode != _frmViewer.GetCurrentPageModeByScreen())
            {
                Utils.DrawingControl.ResumeDrawing(this);
                return;
            }
            // Double mode applies unless the current page is the last one. For example, with 10
            // pages, index 8 uses _maxPageMode and index 9 falls back to single.
            _curPageMode = _currPageIndex < (_pdfDocument.CountPages() - 1) ? _maxPageMode : PageMode.Single;
            _mainPanel.AutoScroll = false;
            var pgLeft = new Page();
            var pgRight = new Page();
            pgLeft = pageManager.GetPage(_currPageIndex);
            if (_curPageMode == PageMode.Double)
            {
                pgRight = pageManager.GetPage(_currPageIndex + 1);
            }
            // The fitted zoom is also stored as the default. SetPositionForPage resets the scroll
            // to the origin only while the zoom equals this default.
            m_fZoom = GetfZoomOfContent(pgLeft, pgRight);
            m_fZoomDefault = m_fZoom;
            // The bitmaps must be rendered before SetPositionForPage, because it reads the box
            // sizes that RenderPageByGE sets.
            RenderPageByGE(true);
            if (_curPageMode.Equals(PageMode.Double))
            {
                RenderPageByGE(false);
            }
            SetPositionForPage();

            // Index -1 hides the page-mark icons on both sides.
            if (_currPageIndex == -1)
            {
                _imgMarkRight.Visible = false;
                _imgMarkLeft.Visible = false;
            }
            //render highlight and marker
            RenderAnnotation(true);
            RenderSelectText(true);
            RenderAnnotation(false);
            RenderSelectText(false);
            // The right box is refreshed before the left one, after both sides' annotations and
            // selections have been drawn.
            GetPictureBox(false).Refresh();
            GetPictureBox(true).Refresh();

            // A fresh render counts as the default zoom: the reset controls are hidden or
            // disabled, and the left page becomes active.
            _historyPageMode = _curPageMode;
            _frmViewer.btnResetZoom.Visible = false;
            mnuZoomReset.Enabled = false;
            _pageLeftIsActive = true;
            Utils.DrawingControl.ResumeDrawing(this);
        }
        /// <summary>
        /// Fit-to-panel zoom. It is the smaller of panel height divided by the taller page and
        /// available width divided by the summed page widths, then clamped by checkMinMaxZoom. For
        /// example, a 1000x800 panel with two 600x800 pages gives h 1.0 and w 1000/1200, about
        /// 0.833, so the zoom is 0.833.
        /// </summary>
        private float GetfZoomOfContent(Page leftPage, Page rightPage)
        {
            double contentHeight = GetMaxHeight(leftPage, rightPage);

            float h = (float)_mainPanel.Height / (float)contentHeight;
            double contentWidth = GetMaxWeight(leftPage, rightPage);

            float wContent = _mainPanel.Width;
            if (rightPage != null && leftPage != null)
            {
                wContent = _mainPanel.Width;
            }
            else if (rightPage == null && leftPage == null)
            {
                wContent = 0;
            }
            else if (rightPage == null || leftPage == null)
            {
                // With only one page present, it is fitted into half the panel width.
                wContent = _mainPanel.Width / 2;
            }

            float w = wContent / (float)contentWidth;

            m_fZoom = Math.Min(h, w);
            m_fZoom = checkMinMaxZoom(m_fZoom);

            // This exact comparison holds when checkMinMaxZoom returned m_fMinZoom itself.
            // Scrolling is then enabled, since a page at minimum zoom may not fit the panel.
            if (m_fZoom == m_fMinZoom)
            {
                _mainPanel.AutoScroll = true;
            }
            return m_fZoom;
        }
        /// <summary>
        /// Pages sit side by side, so their widths add: 600 and 500 give 1100. A single page gives
        /// its own width, and no page gives 0.
        /// </summary>
        private double GetMaxWeight(Page leftPage, Page rightPage)
        {
            if (rightPage != null && leftPage != null)
            {
                return leftPage.GetSize().Width + rightPage.GetSize().Width;
            }
            else if (rightPage != null && leftPage == null)
            {
                return rightPage.GetSize().Width;
            }
            else if (rightPage == null && leftPage != null)
            {
                return leftPage.GetSize().Width;
            }
            return 0;
        }
        /// <summary>
        /// The taller page sets the height: 800 and 700 give 800. A single page gives its own
        /// height, and no page gives 0.
        /// </summary>
        private double GetMaxHeight(Page leftPage, Page rightPage)
        {
            if (rightPage != null && leftPage != null)
            {
                return Math.Max(leftPage.GetSize().Height, rightPage.GetSize().Height);
            }
            else if (rightPage != null && leftPage == null)
            {
                return rightPage.GetSize().Height;
            }
            else if (rightPage == null && leftPage != null)
            {
                return leftPage.GetSize().Height;
            }
            return 0;
        }
        /// <summary>
        /// Sizes one side's picture box to the page size times the zoom plus _pagePadding. Half the
        /// vertical scrollbar width comes off the width and the full horizontal scrollbar height
        /// comes off the height. For example, a 600-wide page at zoom 1.0 with padding 10 and a
        /// 16-pixel scrollbar gives a width of 602.
        /// </summary>
        public void RenderPageByGE(bool isLeft)
        {
            //get element
            var panel = GetPanel();
            var pic = GetPictureBox(isLeft);
            var page = GetPage(isLeft);
            // When this side has no page, the other side's size is used, so that side must have a
            // page.
            var size = page == null ? GetPage(!isLeft).GetSize() : page.GetSize(); 
            // AutoScrollPosition reports its offsets as zero or negative values. The X offset is
            // reused below for a box that has moved left of the panel's origin.
            m_iVViewPosition = panel.AutoScrollPosition.Y;
            m_iHViewPosition = panel.AutoScrollPosition.X;
            int scrollVerticaWidth = 0;
            int scrollHorizonWidth = 0;
            int currWeightPB = 0;
            int currHeightPB = 0;
            //add scrollbar size
            if (_mainPanel.VerticalScroll.Visible)
            {
                scrollVerticaWidth = SystemInformation.VerticalScrollBarWidth;
            }
            if (_mainPanel.HorizontalScroll.Visible)
            {
                scrollHorizonWidth = SystemInformation.HorizontalScrollBarHeight;
            }

            // Rotations 1 and 3 swap the page's width and height; rotations 0 and 2 keep them. No
            // other rotation value sets a size, so the box would get zero size.
            switch (m_pageRotation)
            {
                case 0:
                    {
                        currWeightPB = (int)(size.Width * m_fZoom + _pagePadding - (scrollVerticaWidth / 2));
                        currHeightPB = (int)(size.Height * m_fZoom + _pagePadding - scrollHorizonWidth);
                        break;
                    }
                case 1:
                    {
                        currHeightPB = (int)(size.Width * m_fZoom + _pagePadding - scrollHorizonWidth);
                        currWeightPB = (int)(size.Height * m_fZoom + _pagePadding - (scrollVerticaWidth / 2));
                        break;
                    }
                case 2:
                    {
                        currWeightPB = (int)(size.Width * m_fZoom + _pagePadding - (scrollVerticaWidth / 2));
                        currHeightPB = (int)(size.Height * m_fZoom + _pagePadding - scrollHorizonWidth);
                        break;
                    }
                case 3:
                    {
                        currHeightPB = (int)(size.Width * m_fZoom + _pagePadding - scrollHorizonWidth);
                        currWeightPB = (int)(size.Height * m_fZoom + _pagePadding - (scrollVerticaWidth / 2));
                        break;
                    }
            }
            Bitmap bmpRender = null;

            // A missing page gets a blank 32-bit ARGB bitmap of the box size. Otherwise the
            // rendered page buffer is shown.
            bmpRender = page == null ? new Bitmap(currWeightPB, currHeightPB, System.Drawing.Imaging.PixelFormat.Format32bppArgb) : GetRenderPageBuffer(isLeft);

            // The old image is disposed before the new one is assigned, so each render does not
            // leave a bitmap undisposed.
            if (pic.Image != null)
            {
                pic.Image.Dispose();
            }
            pic.Image = null;
            pic.Image = bmpRender;
            pic.Size = new Size(currWeightPB, currHeightPB);
            if (pic.Left < 0)
            {
                pic.Left = m_iHViewPosition;
            }

            // The right-click menu is reassigned on every render of the box.
            pic.ContextMenuStrip = this.mnuMenuRightClick;//assignment to right click     
            bmpRender = null;
        }
        /// <summary>
        /// Draws every selection rectangle on one side, then hides the caret and refreshes the box.
        /// When m_bSelect is set and there are no rectangles, it returns before the caret and
        /// refresh steps.
        /// </summary>
        private void RenderSelectText(bool isLeft)
        {
            var rectfs = GetSelectRectList(isLeft);
            PictureBox pbox = GetPictureBox(isLeft);

            if (m_bSelect && rectfs.Count == 0)
            {
                return;
            }

            //render text selected
            foreach (RectF rect in rectfs)
            {
                DrawSelectText(rect, isLeft);
            }

            WindowsAPI.HideCaret(pbox.Handle);
            pbox.Refresh();
        }
        /// <summary>
        /// Clears search and selection highlights first, so that markers, shapes and search hits
        /// are redrawn on a clean side. The page mark shown is that of the current page for the
        /// left side and of the next page for the right side.
        /// </summary>
        private void RenderAnnotation(bool isLeft)
        {
            //remove all highlight from left and right pictureboxes
            RemoveSearchAndSelectHighlight(isLeft, true, true);
            //draw maker text
            DrawMarkText(isLeft);
            //draw shape of marker and syncontent
            DrawShapes(isLeft);
            //draw highlight text
            DrawSearchText();
            //Show or hide icon marker in right

            ShowOrNotPageMark(isShowMarkPage(isLeft ? (int?)CurrentPageIndex : CurrentPageIndex + 1), isLeft);
        }
        /// <summary>
        /// Places the boxes in the panel. At the default zoom the scroll goes back to the origin.
        /// Vertically, both boxes are offset by half the space left under the taller box, floored
        /// at 0; for example, a client height of 900 and boxes of 820 and 800 give 40.
        /// </summary>
        public void SetPositionForPage()
        {
            if (m_fZoom == m_fZoomDefault)
            {
                _mainPanel.AutoScrollPosition = new Point(0, 0);

            }
            int heightRendered = (_mainPanel.ClientSize.Height - (_pbLeft.Height > _pbRight.Height ? _pbLeft.Height : _pbRight.Height)) / 2;
            heightRendered = heightRendered < 0 ? 0 : heightRendered;
            Point canvasPoint = new Point(_mainPanel.AutoScrollPosition.X, _mainPanel.AutoScrollPosition.Y + heightRendered);


            _pbLeft.Show();
            if (_curPageMode == PageMode.Double)
            {
                if (_curPageMode == PageMode.Double)
                {
                    // Left-to-right order: the left box goes first and the right box is placed at
                    // its right edge. They are centred when their combined width fits the client
                    // area, for example (1000 - 400 - 400) / 2 = 100; otherwise they start at the
                    // scroll X.
                    if (_pageModeR2L == 0)
                    {
                        if (_pbLeft.Width + _pbRight.Width > _mainPanel.ClientSize.Width)
                        {
                            _pbLeft.Location = canvasPoint;
                        }
                        else
                        {
                            _pbLeft.Location = new Point((_mainPanel.ClientSize.Width - _pbLeft.Width - _pbRight.Width) / 2, canvasPoint.Y);
                        }
                        _pbRight.Location = new Point(_pbLeft.Right, canvasPoint.Y);

                        // The right page-mark icon is pinned to the top-right corner of whichever
                        // box sits on the right.
                        _pbRight.Controls.Add(_imgMarkRight);

                        _imgMarkLeft.Parent = _pbLeft;
                        _imgMarkRight.Parent = _pbRight;
                        _imgMarkRight.Location = new Point(_pbRight.Width - _imgMarkRight.Width, 0);
                        _pbRight.Show();
                    }
                    else
                    {
                        // Right-to-left order: the right box takes the first position and the left
                        // box is placed after it, using the same centring rule.
                        if (_pbLeft.Width + _pbRight.Width > _mainPanel.ClientSize.Width)
                        {
                            _pbRight.Location = canvasPoint;
                        }
                        else
                        {
                            _pbRight.Location = new Point((_mainPanel.ClientSize.Width - _pbLeft.Width - _pbRight.Width) / 2, canvasPoint.Y);
                        }
                        _pbLeft.Location = new Point(_pbRight.Right, canvasPoint.Y);

                        _pbLeft.Controls.Add(_imgMarkRight);

                        _imgMarkLeft.Parent = _pbRight;
                        _imgMarkRight.Parent = _pbLeft;
                        _imgMarkRight.Location = new Point(_pbLeft.Width - _imgMarkRight.Width, 0);
                        _pbRight.Show();
                    }
                }
                _historyPageMode = _curPageMode;
            }
            else if (_curPageMode == PageMode.Single)
            {
                // A single page is centred horizontally only when it fits; otherwise it keeps its
                // current X, and the right box is hidden.
                if (_pbLeft.Width <= _mainPanel.ClientSize.Width)
                {
                    _pbLeft.Location = new Point((_mainPanel.ClientSize.Width - _pbLeft.Width) / 2, canvasPoint.Y);
                }

                _pbRight.Hide();

                // In right-to-left order, the right-side page-mark icon is moved onto the single
                // box at its top-right corner.
                if (_pageModeR2L == 0)
                {
                    _imgMarkLeft.Parent = _pbLeft;
                }
                else
                {
                    _imgMarkRight.Parent = _pbLeft;
                    _imgMarkRight.Location = new Point(_pbLeft.Width - _imgMarkRight.Width, 0);
                }
                _historyPageMode = _curPageMode;
            }
        }
    }
}
