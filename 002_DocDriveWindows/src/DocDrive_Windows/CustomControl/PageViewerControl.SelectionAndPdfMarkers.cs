/*
 * Handles mouse input on the viewer's two page picture boxes and turns stored markers into PDF
 * highlight annotations. The left and right MouseMove and MouseUp handlers pass an isLeft flag to
 * shared helpers, and that flag picks which page, text page, picture box and list the helpers work
 * on. During a drag the screen point is mapped through the inverse display matrix to a character
 * index. GetSelectRect then rebuilds the side's selection rectangles and m_textSelection, and
 * RenderSelectText draws them. A click with no movement is first checked against link annotations
 * and then against the page-turn zones at the page edges. Markers stored in the database are
 * rebuilt as Highlight annotations, and WriteFDFData saves the document and exports its
 * annotations to an FDF file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DocDrive_Windows.Utils;
using Evviria.PDF;
using System.Drawing;
using DocDrive_Windows.Operation;
using DocDrive_Windows.DocConfig;
using Evviria.PDF.Annotations;
using System.Data.SQLite;
using DocDrive_Windows.Database;
using DocDrive_Windows.WebAPI.WebResponse;
using DocDrive_Windows.WebAPI;
using DocDrive_Windows.Model;
using Newtonsoft.Json;
using PDFReader_Demo_CSharp.BLLayer.PDF;

using System.Windows.Forms.VisualStyles;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Xml.Serialization;

using NHotkey;
using NHotkey.WindowsForms;
using DocDrive_Windows.Model.WebResponse;
using Serilog;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using DocDrive_Windows.Model.Constant;
using System.IO;
using System.Runtime.ExceptionServices;
using Page = Evviria.PDF.Page;

namespace DocDrive_Windows.CustomControl
{
    public partial class PageViewerControl : UserControl, DocDrive_Windows.PubSubService.ISubscriber<CacheStreamDeleteEvent>
    {
        #region event-handler-left
        /// <summary>
        /// Shared by both page boxes. It pans the panel while the hand tool is active and the left
        /// button is held, and it extends the text selection while a selection drag is in progress.
        /// </summary>
        private void Page_MouseMove(object sender, MouseEventArgs e, bool isLeft)
        {
            // Recorded on every move, whether or not a button is down, so the last hover position
            // stays current.
            _mouseCurrentPoint.X = e.X;
            _mouseCurrentPoint.Y = e.Y;

            if (m_bLButtonDown && m_bHandTool)
            {
                // Moves the content with the cursor by subtracting the offset from the press
                // point. Example: scroll value 200 and a cursor 30 px right of _pLbdown gives 200
                // - 30 = 170.
                int newHorValue = _mainPanel.HorizontalScroll.Value - e.Location.X + (int)_pLbdown.X;
                int newVerValue = _mainPanel.VerticalScroll.Value - e.Location.Y + (int)_pLbdown.Y;
                // Clamps both values to the range 0 to Maximum, so a computed -15 becomes 0.
                if (newHorValue < 0)
                    newHorValue = 0;
                if (newHorValue > _mainPanel.HorizontalScroll.Maximum)
                    newHorValue = _mainPanel.HorizontalScroll.Maximum;
                if (newVerValue < 0)
                    newVerValue = 0;
                if (newVerValue > _mainPanel.VerticalScroll.Maximum)
                    newVerValue = _mainPanel.VerticalScroll.Maximum;

                // WinForms returns AutoScrollPosition as negative offsets, so the cached view
                // positions are read back from the panel rather than copied from the positive
                // values just assigned.
                _mainPanel.AutoScrollPosition = new Point(newHorValue, newVerValue);
                m_iVViewPosition = _mainPanel.AutoScrollPosition.Y;
                m_iHViewPosition = _mainPanel.AutoScrollPosition.X;
            }

            //if mouse mode is select text and left button is down,get selected text
            if (_bSelecting && e.Button == MouseButtons.Left)
            {
                // Movement of at least one pixel in either axis from the press point marks the
                // gesture as a drag. Page_MouseUp relies on m_bClick to tell a plain click from a
                // drag.
                if (Math.Abs(_pLbdown.X - (float)e.Location.X) >= 1 || Math.Abs(_pLbdown.Y - (float)e.Location.Y) >= 1)
                    m_bClick = true;

                // The selection is extended only when the page has characters and a selection was
                // started.
                if (_bHasChar && _bStartSelect)
                {
                    Evviria.PointF pt = new Evviria.PointF(e.Location.X, e.Location.Y);
                    int index = 0;
                    // When no character lies near the cursor, the current selection is left
                    // unchanged.
                    if (!GetCharIndexByPoint(pt, ref index, isLeft))
                        return;
                    // Returning while the cursor stays over the same character avoids rebuilding
                    // and redrawing the selection on every pixel of movement.
                    if (index == _nEndCharIndex)
                        return;

                    _nEndCharIndex = index;

                    Evviria.PointF pt1 = new Evviria.PointF(_ptSelectStart.X, _ptSelectStart.Y);

                    // Recomputed from the original press point on each move, because which side of
                    // the start character the selection begins on depends on the drag direction.
                    _nStartCharIndex = GetStartCharIndexByPoint(pt1, isLeft);
                    // Rebuilds this side's rectangle list from the two indices, then draws it.
                    GetSelectRect(_nStartCharIndex, _nEndCharIndex, isLeft);
                    RenderSelectText(isLeft);
                }
            }
        }
        #endregion

        #region event-handler-right
        //page left only
        private void _pbLeft_MouseMove(object sender, MouseEventArgs e)
        {
            // The left box forwards with isLeft true. _mouseOnLeft is set after the shared handler
            // runs.
            Page_MouseMove(sender, e, true);
            _mouseOnLeft = true;
        }
        #endregion
        //page right only
        private void _pbRight_MouseMove(object sender, MouseEventArgs e)
        {
            // The right box forwards with isLeft false and records that the mouse is over the
            // right page.
            Page_MouseMove(sender, e, false);
            _mouseOnLeft = false;
        }
        /// <summary>
        /// Ends a left-button selection gesture on one side and always clears the pressed-button
        /// flag that drives hand-tool panning.
        /// </summary>
        private void Page_MouseUp(object sender, MouseEventArgs e, bool isLeft)
        {
            // Fetched before the button check, because a plain click needs to empty this list.
            List<Evviria.RectF> selectedRects = GetSelectRectList(isLeft);

            if (e.Button == MouseButtons.Left)
            {
                // A press with no movement leaves m_bClick false. The side's rectangles are then
                // emptied and redrawn, which clears any earlier selection.
                if (!m_bClick && selectedRects != null)
                {
                    selectedRects.RemoveRange(0, selectedRects.Count);
                    RenderSelectText(isLeft);    
                }

                // Runs for both clicks and drags, so the final state of the list is always drawn
                // once the button is released.
                RenderSelectText(isLeft);
                _bStartSelect = false; 
            }

            // Cleared for any button, which stops hand-tool panning in Page_MouseMove.
            m_bLButtonDown = false;
        }
        private void _pbLeft_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // find goto action only if the mouse position doesn't move between mouse down and up
                if (e.X == _mouseClickPoint.X && e.Y == _mouseClickPoint.Y)
                {
                    // The URL information for the current page, on the left side, is looked up
                    // first so the link hit-test can use it.
                    URLRet urlRet = HistoryManager.GetClickedContentURL(_currPageIndex, true, this._documentResponse);
                    Page page = GetPage(true);
                    AnnotationManager aManager = new AnnotationManager(); 
                    Evviria.PointF originPoint = new Evviria.PointF(e.Location.X, e.Location.Y);
                    //convert to Page Matrix
                    Evviria.PointF transPoint = TransformPageMatrixToPointF(0, 0, originPoint, true);
                    // The link is hit-tested in page coordinates. When a goto action is found, the
                    // current page is pushed to history before the jump, and the early return
                    // means the page-turn zones are not checked for this click.
                    GotoAction gotoAction = aManager.GetLinkAnnotationAction(page, transPoint, urlRet);
                    if (gotoAction != null)
                    {
                        MasterServices.HistoryManager.SaveCurrentPageToHistory(_currPageIndex);

                        // show in tab
                        this.JumpToPage(gotoAction.destination.PageIndex, true);
                        return;
                    }
                    else
                    {
                        //PrevPageBtn
                        if (_maxPageMode.Equals(PageMode.Double))
                        {
                            int prev_w, prev_h;
                            if (_pageModeR2L == PageModeR2L.L2R)
                            {
                                prev_w = 0;
                                // Example: a box 600 px wide gives prev_h = 200, so the L2R zone
                                // is 0 < X < 200.
                                prev_h = _pbLeft.Width / 3;

                                // prev_y equals the full height, so the Y test reduces to e.Y > 0
                                // and the zone spans the whole height.
                                int prev_y = _pbLeft.Height;
                                //clicked on prev button
                                if (e.X > prev_w && e.X < (prev_w + prev_h) && e.Y > _pbLeft.Height - prev_y
                                    && CurrentPageIndex > 0)
                                {
                                    // Reached only past the CurrentPageIndex > 0 guard, so the
                                    // first page never tries to go back in double mode.
                                    PreviousPage(true);

                                }
                            }
                            else
                            {
                                prev_w = _pbLeft.Width;
                                // Right-to-left: with width 600 the zone becomes 400 < X < 600.
                                prev_h = _pbLeft.Width / 3;

                                int prev_y = _pbLeft.Height;
                                //clicked on prev button
                                if (e.X < prev_w && e.X > (prev_w - prev_h) && e.Y > _pbLeft.Height - prev_y
                                    && CurrentPageIndex > 0)
                                {
                                    PreviousPage(true);

                                }
                            }
                        }
                        else if (_maxPageMode.Equals(PageMode.Single))
                        {
                            // In single mode the left box is the only page, so both edge thirds
                            // are active. prev_w is reused as the edge coordinate for each test.
                            int prev_w = 0, prev_h = _pbLeft.Width / 3;
                            int prev_y = _pbLeft.Height;

                            if (_pageModeR2L == PageModeR2L.L2R)
                            {
                                prev_w = 0;

                                // In L2R the left third goes back and the right third goes
                                // forward. No page-index guard is applied here.
                                if (e.X > prev_w && e.X < (prev_w + prev_h) && e.Y > _pbLeft.Height - prev_y)
                                {
                                    PreviousPage(true);

                                }
                                prev_w = _pbLeft.Width;

                                if (e.X < prev_w && e.X > (prev_w - prev_h) && e.Y > _pbLeft.Height - prev_y)
                                {
                                    NextPage(true);

                                }
                            }
                            else
                            {
                                // In R2L the directions are mirrored: the right third goes forward
                                // and the left third goes back.
                                prev_w = _pbLeft.Width;

                                if (e.X < prev_w && e.X > (prev_w - prev_h) && e.Y > _pbLeft.Height - prev_y)
                                {
                                    NextPage(true);

                                }

                                prev_w = 0;

                                if (e.X > prev_w && e.X < (prev_w + prev_h) && e.Y > _pbLeft.Height - prev_y)
                                {
                                    PreviousPage(true);

                                }
                            }
                        }
                    }
                }
                // Reached only when no link jump happened. The release point is stored in
                // _mouseClickPoint.
                this._mouseClickPoint.X = e.X;
                this._mouseClickPoint.Y = e.Y;
            }
            // The shared selection clean-up runs for the left side after any page turn.
            Page_MouseUp(sender, e, true);
        }
        private void _pbRight_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Works like the left handler but with isLeft false. Without a link, only a
                // next-page zone on the outer edge of the right page is tested.
                if (e.X == _mouseClickPoint.X && e.Y == _mouseClickPoint.Y)
                {
                    URLRet urlRet = HistoryManager.GetClickedContentURL(this._currPageIndex, false, this._documentResponse);
                    Page page = GetPage(false);
                    AnnotationManager aManager = new AnnotationManager(); 
                    Evviria.PointF originPoint = new Evviria.PointF(e.Location.X, e.Location.Y);
                    //convert to Page Matrix
                    Evviria.PointF transPoint = TransformPageMatrixToPointF(0, 0, originPoint, false);
                    GotoAction gotoAction = aManager.GetLinkAnnotationAction(page, transPoint, urlRet);
                    if (gotoAction != null)
                    {
                        MasterServices.HistoryManager.SaveCurrentPageToHistory(_currPageIndex);

                        // show in tab
                        this.JumpToPage(gotoAction.destination.PageIndex, true);
                        return;
                    }
                    else
                    {
                        if (_pageModeR2L == PageModeR2L.L2R)
                        {
                            // In L2R the outer edge is the right third. Example: width 600 gives
                            // 400 < X < 600.
                            int next_w = _pbRight.Width;
                            int next_h = _pbRight.Width / 3;
                            int next_y = _pbRight.Height;

                            // The Y test subtracts the right box's height from the left box's
                            // height. When both boxes are the same height it reduces to e.Y > 0.
                            if (e.X < next_w && e.X > (next_w - next_h) && e.Y > _pbLeft.Height - next_y)
                            {
                                NextPage(true);

                            }
                        }
                        else
                        {
                            // In R2L the outer edge is the left third. Example: width 600 gives 0
                            // < X < 200.
                            int next_w = 0;
                            int next_h = _pbRight.Width / 3;
                            int next_y = _pbRight.Height;

                            if (e.X > next_w && e.X < (next_w + next_h) && e.Y > _pbLeft.Height - next_y)
                            {
                                NextPage(true);

                            }
                        }
                    }
                }
                this._mouseClickPoint.X = e.X;
                this._mouseClickPoint.Y = e.Y;
            }
            // The shared selection clean-up runs for the right side.
            Page_MouseUp(sender, e, false);
        }
        #region method-double&pdf-handler
        /// <summary>
        /// Returns -1 when no character lies near the point. Otherwise GetStartCharIndex adjusts
        /// the character index according to which half of the character the point falls in.
        /// </summary>
        private int GetStartCharIndexByPoint(Evviria.PointF pt, bool isLeft)
        {
            TextPage tp = GetTextPage(isLeft);
            int charIndex = -1;
            if (!GetCharIndexByPoint(pt, ref charIndex, isLeft))
            {
                return -1;
            }

            // Converted to PDF space so the x value can be compared with the character's bounding
            // box.
            Evviria.PointF pdfPoint = TransformPageMatrixToPointF(0, 0, pt, isLeft);

            // The _startCharIndex and _endCharIndex fields decide the drag direction used for the
            // adjustment.
            return GetStartCharIndex(pdfPoint.X, charIndex, _startCharIndex, _endCharIndex, isLeft);
        }
        /// <summary>
        /// Maps the screen point through the inverse display matrix and asks the text page for the
        /// nearest character within a tolerance of 10 page units. When the text page is null, index
        /// keeps the caller's value; with -1 passed in, the result is false.
        /// </summary>
        private bool GetCharIndexByPoint(Evviria.PointF pt, ref int index, bool isLeft)
        {
            TextPage tp = GetTextPage(isLeft);
            if (tp != null)
            {
                Evviria.PointF pdfPoint = TransformPageMatrixToPointF(0, 0, pt, isLeft);

                index = tp.GetCharIndexAtPos(pdfPoint.X, pdfPoint.Y, 10f);
            }
            if (-1 == index)
                return false;
            return true;
        }
        /// <summary>
        /// Builds the same display matrix used to render the page at the current zoom and rotation,
        /// inverts it, and maps a client point back into PDF page space. Returns null when there is
        /// no page for the side.
        /// </summary>
        private Evviria.PointF TransformPageMatrixToPointF(int x, int y, Evviria.PointF originPointF,bool isLeft)
        {
            Page cPage = GetPage(isLeft);

            if (cPage == null)
                return null;

            float width = (float)cPage.GetSize().Width;

            float height = (float)cPage.GetSize().Height;

            float getWidth = 0, getHeight = 0;

            // Rotation values 0 and 2 keep the page's orientation; any other value swaps width and
            // height. Example: a 600x800 page at zoom 1.5 with rotation 1 gives getWidth 1200 and
            // getHeight 900.
            if (m_pageRotation == 0 || m_pageRotation == 2)
            {
                getHeight = (float)(height * m_fZoom);
                getWidth = (float)(width * m_fZoom);
            }
            else
            {
                getHeight = (float)(width * m_fZoom);
                getWidth = (float)(height * m_fZoom);
            }
            // Adding 0.5 before truncation rounds to the nearest pixel, so 899.6 becomes 900.
            var mtx = cPage.GetDisplayMatrix(x, y, (int)(getWidth + 0.5), (int)(getHeight + 0.5), m_pageRotation);
            // Reversing the matrix turns the page-to-device mapping into device-to-page.
            mtx = mtx.GetReverse();

            return mtx.TransformPointF(originPointF);
        }

        /// <summary>
        /// This System.Drawing overload only flips the y axis against the page height. Example:
        /// height 800 and y 100 give 700.
        /// </summary>
        private System.Drawing.PointF TransformPageMatrixToPointF(int x, int y, System.Drawing.PointF originPointF, bool isLeft)
        {
            System.Windows.Size pageSize = GetPageSize(isLeft);
            float width = (float)pageSize.Width;
            float height = (float)pageSize.Height;
            return new System.Drawing.PointF(originPointF.X, height - originPointF.Y);
        }

        /// <summary>
        /// The same flip, but taking the absolute value, so y 900 on a height of 800 gives 100
        /// instead of -100.
        /// </summary>
        private System.Drawing.PointF TransformPointFToPageMatrix(int x, int y, System.Drawing.PointF originPointF, bool isLeft)
        {
            System.Windows.Size pageSize = GetPageSize(isLeft);
            float width = (float)pageSize.Width;
            float height = (float)pageSize.Height;
            return new System.Drawing.PointF(originPointF.X, Math.Abs(height - originPointF.Y));
        }
        /// <summary>
        /// Only the location is moved, through AxisOfYSymmetry; the size is kept as is.
        /// </summary>
        private System.Drawing.RectangleF TransformPageMatrixToRectf(int x, int y, System.Drawing.RectangleF originRectF, bool isLeft)
        {
            originRectF.Location = AxisOfYSymmetry(originRectF, isLeft);
            return new System.Drawing.RectangleF(originRectF.Location, originRectF.Size);
        }
        /// <summary>
        /// Mirrors a rectangle across the page's horizontal axis. The bottom edge is used so the
        /// flipped rectangle covers the same band. Example: height 800, y 100, height 20 gives a
        /// new y of 680.
        /// </summary>
        private System.Drawing.PointF AxisOfYSymmetry(System.Drawing.RectangleF originRectF, bool isLeft)
        {
            System.Windows.Size pageSize = GetPageSize(isLeft);
            float height = (float)pageSize.Height;
            System.Drawing.PointF pointF = originRectF.Location;
            pointF.Y = height - (originRectF.Location.Y + originRectF.Height);
            return pointF;
        }
        /// <summary>
        /// For a forward drag (end &gt;= start), the selection starts after the character when x is
        /// past its midpoint, and at the character otherwise. For a backward drag it keeps the
        /// character when x is past the midpoint, and takes charIndex - 1 otherwise. Example: BBox
        /// 100..110 has midpoint 105, so x = 107 in a forward drag gives charIndex + 1.
        /// </summary>
        private int GetStartCharIndex(float pageX, int charIndex, int startCharIndex, int endCharIndex, bool isLeft)
        {
            TextPage tp = GetTextPage(isLeft);
            int result = 0;
            CharInfo charInfo = tp.GetCharInfo(charIndex);
            if (endCharIndex - startCharIndex >= 0)
            {
                if (pageX > ((charInfo.BBox.Left + charInfo.BBox.Right) / 2))
                    result = charIndex + 1;
                else
                    result = charIndex;
            }
            else
            {
                if (pageX > ((charInfo.BBox.Left + charInfo.BBox.Right) / 2))
                    result = charIndex;
                else
                    result = charIndex - 1;
            }

            return result; // return char index
        }
        //Select text by character index
        private void GetSelectRect(int starIndex, int endIndex, bool isLeft)
        {
            Page page = GetPage(isLeft);
            TextPage textPage = GetTextPage(isLeft);

            List<Evviria.RectF> selectedRects = GetSelectRectList(isLeft);

            // Deselecting first removes the old highlight boxes even when the new range turns out
            // empty or invalid.
            DeselectPage(isLeft);

            int iCount = endIndex - starIndex;
            // Equal indices mean nothing is selected, so the list is emptied and nothing more is
            // done.
            if (starIndex == endIndex)
            {
                if (selectedRects != null) selectedRects.RemoveRange(0, selectedRects.Count);
                return;
            }
            // Swaps the indices for backward drags. Example: start 12, end 5 becomes start 5, end
            // 12, with iCount 7.
            if (iCount < 0)
            {
                int iTemp = endIndex;
                endIndex = starIndex;
                starIndex = iTemp;
                iCount = Math.Abs(iCount);
            }
            // The range is inclusive, so 5..12 covers 8 characters.
            iCount++;

            if (page != null)
            {
                // When the page exists, its text page is reloaded with LoadTextPage(0) and
                // replaces the one from GetTextPage.
                textPage = page.LoadTextPage(0);
            }

            CharRange range = new CharRange(starIndex, iCount);

            // A negative start, such as -1 from GetStartCharIndexByPoint, abandons the selection
            // after the deselect above, leaving it empty.
            if (starIndex < 0)
            {
                return;
            }

            m_textSelection = textPage.SelectByRange(range);

            if (m_textSelection == null)
            {
                return;
            }

            // Records which side owns m_textSelection, since the field is shared by both pages.
            _selectOnLeft = isLeft;

            if (selectedRects != null) selectedRects.RemoveRange(0, selectedRects.Count);
            // Each piece contributes one rectangle in page coordinates to the list
            // RenderSelectText draws.
            int segments = m_textSelection.CountPieces(); //Get segment number>=1
            for (int i = 0; i < segments; i++)
            {
                Evviria.RectF rc = m_textSelection.GetPieceRect(i);
                if (selectedRects != null) selectedRects.Add(rc);
            }
        }

        // Delete the highlighted text and empty the selection.
        private void DeselectPage(bool isLeft)
        {
            List<Evviria.RectF> selectedRects = GetSelectRectList(isLeft);
            List<PictureBox> selectedPbs = GetSelectPbList(isLeft);
            PictureBox pb = GetPictureBox(isLeft);

            // m_textSelection is shared, so deselecting either side drops the current selection.
            m_textSelection = null;
            if (selectedRects != null) selectedRects.RemoveRange(0, selectedRects.Count);
            if (selectedPbs == null) return;
            // Each overlay box is detached from the page picture box before being disposed.
            foreach (PictureBox pbox in selectedPbs)
            {
                pb.Controls.Remove(pbox);
                pbox.Dispose();
            }
        }

        /// <summary>
        /// The two flags choose which overlay groups are removed, search hits and/or selection.
        /// Each box in a chosen group is detached and disposed, and then that list is emptied.
        /// </summary>
        private void RemoveSearchAndSelectHighlight(bool isLeft, bool bSearchText=true, bool bSelectText=true)
        {
            PictureBox pb = GetPictureBox(isLeft);
            List<PictureBox> highlightPboxList = GetSearchPbList(isLeft);
            List<PictureBox> selectPboxList = GetSelectPbList(isLeft);

            if (highlightPboxList != null & bSearchText )
            {
                foreach (PictureBox pbox in highlightPboxList)
                {
                    pb.Controls.Remove(pbox);
                    pbox.Dispose();
                }
                highlightPboxList.RemoveRange(0, highlightPboxList.Count);
                highlightPboxList = null;
            }
                
            if (selectPboxList != null & bSelectText)
            {
                foreach (PictureBox pbox in selectPboxList)
                {
                    pb.Controls.Remove(pbox);
                    pbox.Dispose();
                }
                selectPboxList.RemoveRange(0, selectPboxList.Count);
                selectPboxList = null;
            }
        }
        /// <summary>
        /// Converts one selection rectangle from page coordinates to client coordinates and adds a
        /// translucent overlay box on the side's picture box. The box is also tracked in the side's
        /// selection list.
        /// </summary>
        private void DrawSelectText(Evviria.RectF rc, bool isLeft)
        {
            PictureBox pb = GetPictureBox(isLeft);
            List<PictureBox> pboxList = GetSelectPbList(isLeft);
            // convert a pdf position to a client position
            Evviria.RectF ZoomCilentRt = TransformPageMatrixToRectf(0, m_iVViewPosition, rc, isLeft);

            // the zoom scale is not 1 , convert ZoomCilentRt to cilent rectangle
            float left = Math.Min(ZoomCilentRt.Left, ZoomCilentRt.Right);
            float right = Math.Max(ZoomCilentRt.Left, ZoomCilentRt.Right);
            float top = Math.Min(ZoomCilentRt.Top, ZoomCilentRt.Bottom);
            float bottom = Math.Max(ZoomCilentRt.Top, ZoomCilentRt.Bottom);

            // Disabled so the overlay box itself does not take input.
            PictureBox hilightbox = new PictureBox();
            hilightbox.Enabled = false;
            // Left is rounded to the nearest pixel. Top is also offset by the cached vertical view
            // position.
            hilightbox.Left = (int)(left + 0.5);
            hilightbox.Top = (int)((top + 0.5) - m_iVViewPosition);
            hilightbox.Size = new Size((int)(right - left), (int)(bottom - top));
            // An alpha of 32 out of 255 gives a faint blue tint that leaves the text readable.
            System.Drawing.Color clr = System.Drawing.Color.FromArgb(32, 0, 0, 255);
            hilightbox.BackColor = clr;
            if (!isLeft)
                hilightbox.Location.Offset(_pbRight.Location);
            pb.Controls.Add(hilightbox);
            hilightbox.BringToFront();
            // Tracking the box lets DeselectPage and RemoveSearchAndSelectHighlight remove it
            // later.
            if (pboxList != null) pboxList.Add(hilightbox);
        }

        /// <summary>
        /// Rebuilds one page's highlight annotations from the database. A null page index does
        /// nothing, not even the FDF write.
        /// </summary>
        public void DbMarkerToPdfMarker(int? pageIndex)
        {
            if (!pageIndex.HasValue) return;
            List<AnnotType> filter = new List<AnnotType>();
            filter.Add(AnnotType.Highlight);
            Page page = pageManager.GetPage(pageIndex.Value);
            TextPage tp = pageManager.GetTextPage(pageIndex.Value);

            if (page.CountAnnots(filter) > 0)
            {
                // Always fetches index 0 and removes it until none remain, so removals never shift
                // the index being read.
                while (true)
                {
                    IAnnot annot = page.GetAnnot(filter, 0);
                    if (annot == null)
                    {
                        break;
                    }
                    page.RemoveAnnot(annot);
                }
            }

            // Markers for this shelf, document key and page. Each range string is parsed as two
            // integers passed to CharRange. A value without a comma, or one that is not a number,
            // throws here, and nothing in this method catches it.
            List<ValMarker> listMarker = MarkerUtils.GetListMarkerInDB(_shelfId, DocumentResponse.key, pageIndex.Value);
            if (listMarker != null)
            {
                foreach (ValMarker item in listMarker)
                {
                    var charIndex = item.range.Split(',');
                    CharRange range = new CharRange(int.Parse(charIndex[0]), int.Parse(charIndex[1]));
                    TextSelection selection = tp.SelectByRange(range);
                    // A fully transparent color is used, so only the annotation added next is
                    // visible.
                    System.Drawing.Color clr = System.Drawing.Color.FromArgb(0, System.Drawing.Color.Transparent);
                    TextPageUtils.CreateSelectTextViewer(selection,page,0,m_fZoom,0,clr);
                    AddPdfMarkerAtPage(selection, item.key, (ColorType)item.color, pageIndex.Value);
                }
                
            }
            // The document is saved and exported to FDF once, after all markers on the page are
            // added.
            WriteFDFData();
        }

        /// <summary>
        /// Does the same rebuild for every page from 0 to CountPages - 1, then writes the FDF once
        /// at the end.
        /// </summary>
        public void DbMarkerToPdfMarkerAll()
        {
            int pageCount = Document.CountPages();
            List<AnnotType> filter = new List<AnnotType>();
            filter.Add(AnnotType.Highlight);
            for (int i = 0; i < pageCount; i++)
            {
                Page page = pageManager.GetPage(i);
                TextPage tp = pageManager.GetTextPage(i);

                if (page.CountAnnots(filter) > 0)
                {
                    while (true)
                    {
                        IAnnot annot = page.GetAnnot(filter, 0);
                        if (annot == null)
                        {
                            break;
                        }
                        page.RemoveAnnot(annot);
                    }
                }

                List<ValMarker> listMarker = MarkerUtils.GetListMarkerInDB(_shelfId, DocumentResponse.key, i);
                if (listMarker != null)
                {
                    foreach (ValMarker item in listMarker)
                    {
                        var charIndex = item.range.Split(',');
                        CharRange range = new CharRange(int.Parse(charIndex[0]), int.Parse(charIndex[1]));
                        TextSelection selection = tp.SelectByRange(range);
                        System.Drawing.Color clr = System.Drawing.Color.FromArgb(0, System.Drawing.Color.Transparent);
                        TextPageUtils.CreateSelectTextViewer(selection, page, 0, m_fZoom, 0, clr);
                        AddPdfMarkerAtPage(selection, item.key, (ColorType)item.color, i);
                    }

                }
            }
            WriteFDFData();
        }

        /// <summary>
        /// Lets the AccessViolationException catch below observe faults raised inside the native
        /// PDF code on .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private void DrawMarkText(bool isLeft)
        {
            RemoveTempMarkText(isLeft);
            if (this._enableEvviria == ApplicationType.FDF)
            {
                RemoveTempPdfMarker(isLeft);
            }
            List<ValMarker> markerRects = GetMarkerRectList(isLeft);
            List<PictureBox> pboxList = GetMarkerPbList(isLeft);
            PictureBox pb = GetPictureBox(isLeft);
            TextPage textPage = GetTextPage(isLeft);
            // Each marker has its own try block, so a bad range string or a missing color key
            // skips only that marker and is written to the console.
            foreach (ValMarker markerInfo in markerRects)
            {
                try
                {
                    var charIndex = markerInfo.range.Split(',');
                    var point = markerInfo.point.Split(',');
                    CharRange range = new CharRange(int.Parse(charIndex[0]), int.Parse(charIndex[1]));

                    if (textPage == null) continue;
                    TextSelection selection = textPage.SelectByRange(range);
                    // The color is looked up by the enum's name. A missing key throws, and the
                    // general catch below handles it.
                    System.Drawing.Color clr = listMarkColor[((ColorType)markerInfo.color).ToString()];
                    if (this._enableEvviria == ApplicationType.FDF)
                    {
                        clr = System.Drawing.Color.FromArgb(0, System.Drawing.Color.Transparent);
                    }
                    List<PictureBox> PboxList = TextPageUtils.CreateSelectTextViewer(selection, GetPage(isLeft), 0, m_fZoom, 0, clr);
                    if (PboxList == null) continue;
                    int i = 0;
                    foreach (PictureBox pbox in PboxList)
                    {
                        // Box names take the form "key@n", so AddPdfMarker can split on '@' to
                        // recover the marker key. Tag records the side the box belongs to.
                        pbox.Name = markerInfo.key + "@" + (i++);
                        pbox.Tag = isLeft;
                        // The click handler is attached only when annotation drawing is off.
                        if (!this.isDrawAnnotation)
                        {
                            pbox.Click += markerItemClick;
                        }
                        pboxList.Add(pbox);
                    }
                    if (this._enableEvviria == ApplicationType.FDF)
                    {
                        // Only the first box's name is passed, since every box shares the same key
                        // before the '@'.
                        AddPdfMarker(selection, PboxList[0].Name, (ColorType)markerInfo.color,isLeft);
                    }
                    pb.Controls.AddRange(PboxList.ToArray());

                }
                catch (AccessViolationException e)
                {
                    Console.WriteLine(e);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

            }
            // The page is rendered once after all markers, not once per marker.
            if (this._enableEvviria == ApplicationType.FDF)
                RenderPageByGE(isLeft);
        }
        /// <summary>
        /// Finds the database row whose Key_path matches the key part of keyCode and adds a
        /// Highlight annotation for it to this side's page. Nothing is added when no row matches.
        /// </summary>
        private void AddPdfMarker(TextSelection selection, String keyCode,ColorType color,bool isLeft)
        {
            Page cPage = GetPage(isLeft);
            uint pdfcolor = this.GetPDFColor(color);
            String keyMarker = keyCode.Split('@')[0];
            DbAllMarker dbAllMarker = MasterServices.DataContextService.SafeCall<DbAllMarker>(() =>
            {
                return DBHelper.GetCurrentContext().DbAllMarkers.FirstOrDefault(m => m.Key_path == keyMarker);
            });
            if (dbAllMarker == null)
                return;
            // atstring holds Base64-encoded UTF-8 text. Invalid Base64 throws a FormatException,
            // which DrawMarkText catches.
            String markerText = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(dbAllMarker.atstring));
            // The annotation is created with an empty rectangle; its covered area comes from the
            // quad points set below.
            Evviria.RectF bbox = new Evviria.RectF(0, 0, 0, 0);
            Highlight highlightAnnot = (Highlight)cPage.AddAnnot(bbox, AnnotType.Highlight);
            highlightAnnot.SetName(dbAllMarker.Key_path);
            highlightAnnot.SetTitle("Marker");
            // The contents pack the fields with colons. Example: page number 3, color Red, range
            // "10,5" and label "iv" give "3:Red:10,5:iv".
            String marker = dbAllMarker.Page_number + ":" + color.ToString() + ":" + dbAllMarker.range.ToString() + ":" + dbAllMarker.Page_lable;
            highlightAnnot.SetContents(marker);
           
            highlightAnnot.SetSubject(markerText);
            highlightAnnot.SetFlags(4);
            BorderInfo borderInfo = new BorderInfo(pdfcolor, (float)1f, Evviria.PDF.Annotations.BorderStyle.Solid, 0f, 0f, null);
            highlightAnnot.SetBorderInfo(borderInfo);

            int segments = selection.CountPieces(); //Get segment number>=1
            // Four corner points are added for each selection piece, and pieces with a null
            // rectangle are skipped. The appearance stream is then regenerated so the annotation
            // is drawn from the new points.
            var quadPoints = new List<Evviria.PointF>();
            for (int i = 0; i < segments; i++)
            {
                Evviria.RectF rc = selection.GetPieceRect(i);
                if (rc != null)
                {
                    quadPoints.Add(new Evviria.PointF(rc.Left, rc.Top));
                    quadPoints.Add(new Evviria.PointF(rc.Right, rc.Top));
                    quadPoints.Add(new Evviria.PointF(rc.Left, rc.Bottom));
                    quadPoints.Add(new Evviria.PointF(rc.Right, rc.Bottom));
                }
            }
            highlightAnnot.SetQuadPoints(quadPoints);
            highlightAnnot.ResetApppearanceStream();
        }
        /// <summary>
        /// Same as AddPdfMarker, but the page is taken from pageManager by absolute index. The
        /// database rebuild methods use it because they do not work in terms of left and right
        /// sides.
        /// </summary>
        private void AddPdfMarkerAtPage(TextSelection selection, String keyCode, ColorType color, int pageIndex)
        {
            Page cPage = pageManager.GetPage(pageIndex);
            uint pdfcolor = this.GetPDFColor(color);
            String keyMarker = keyCode.Split('@')[0];
            DbAllMarker dbAllMarker = MasterServices.DataContextService.SafeCall<DbAllMarker>(() =>
            {
                return DBHelper.GetCurrentContext().DbAllMarkers.FirstOrDefault(m => m.Key_path == keyMarker);
            });
            if (dbAllMarker == null)
                return;
            String markerText = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(dbAllMarker.atstring));
            Evviria.RectF bbox = new Evviria.RectF(0, 0, 0, 0);
            Highlight highlightAnnot = (Highlight)cPage.AddAnnot(bbox, AnnotType.Highlight);
            highlightAnnot.SetName(dbAllMarker.Key_path);
            highlightAnnot.SetTitle("Marker");
            String marker = dbAllMarker.Page_number + ":" + color.ToString() + ":" + dbAllMarker.range.ToString() + ":" + dbAllMarker.Page_lable;
            highlightAnnot.SetContents(marker);
            highlightAnnot.SetSubject(markerText);
            highlightAnnot.SetFlags(4);
            BorderInfo borderInfo = new BorderInfo(pdfcolor, (float)1f, Evviria.PDF.Annotations.BorderStyle.Solid, 0f, 0f, null);
            highlightAnnot.SetBorderInfo(borderInfo);

            int segments = selection.CountPieces(); //Get segment number>=1
            var quadPoints = new List<Evviria.PointF>();
            for (int i = 0; i < segments; i++)
            {
                Evviria.RectF rc = selection.GetPieceRect(i);
                if (rc != null)
                {
                    quadPoints.Add(new Evviria.PointF(rc.Left, rc.Top));
                    quadPoints.Add(new Evviria.PointF(rc.Right, rc.Top));
                    quadPoints.Add(new Evviria.PointF(rc.Left, rc.Bottom));
                    quadPoints.Add(new Evviria.PointF(rc.Right, rc.Bottom));
                }
            }
            highlightAnnot.SetQuadPoints(quadPoints);
            highlightAnnot.ResetApppearanceStream();
        }
        /// <summary>
        /// Saves the in-memory Document to BOOK_DIR + "pdf" + file, reopens that copy, and exports
        /// its annotations to the .fdf path. Example: file "a.pdf" is saved as "pdfa.pdf" and
        /// exported to "a.fdf".
        /// </summary>
        public void WriteFDFData(Boolean fromViewer = false)
        {
            String fdfPath = CommonConst.BOOK_DIR + this._documentResponse.file.Replace(".pdf", ".fdf");
            String filePath = CommonConst.BOOK_DIR + "pdf" + this._documentResponse.file;
            String fdfoutPath = CommonConst.BOOK_DIR + "fdf" + this._documentResponse.file;
            Evviria.PDF.Document fPdfDoc = Document;
            // Without a loaded document nothing is saved or exported.
            if (fPdfDoc == null) return;
            fPdfDoc.SaveToFile(filePath, 4u);
            FSDKobject lVallaroObject = new FSDKobject();
            // If the saved copy cannot be opened, no FDF is produced.
            if (!lVallaroObject.openPDFFile(filePath))
                return;
            var readerDoc = lVallaroObject.getDocument();
            lVallaroObject.DocumentToFDFFile(readerDoc, fdfPath);

            // Unless the call comes from the viewer, the FDF is deleted right after it is
            // exported. It is deleted before the PDF copy is closed.
            if (!fromViewer && File.Exists(fdfPath))
                FileUtils.deleteFileSafety(fdfPath);
            lVallaroObject.closePDFFile();
        }
        private void ImportMarker()
        {
            List<ValMarker> markedList = MarkerUtils.GetListMarkerInDB(this.ShelfId, DocumentResponse.key, -1);
            String fdfPath = CommonConst.BOOK_DIR + this._documentResponse.file.Replace(".pdf", ".fdf");
            String pdfPath = CommonConst.BOOK_DIR + "pdf" + this._documentResponse.file;

            if (markedList.Count > 0)
            {
                try
                {
                    var bytes = Convert.FromBase64String(markedList.Last().@string);
                    using (var imageFile = File.Create(fdfPath))
                    {
                        imageFile.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    return;
                }
            }

        }
        /// <summary>
        /// Maps a ColorType to the uint color value passed to BorderInfo. Black maps to 0, and any
        /// color not listed takes the same value as Red.
        /// </summary>
        private uint GetPDFColor(ColorType color)
        {
            uint colorIndex = 0;
            switch (color)
            {
                case ColorType.Black:
                    colorIndex = 0;
                    break;
                case ColorType.Green:
                    colorIndex = 1305144166;
                    break;
                case ColorType.Blue:
                    colorIndex = 1303562741;
                    break;
                case ColorType.Red:
                    colorIndex = 1308606667;
                    break;
                default:
                    colorIndex = 1308606667;
                    break;
            }
            return colorIndex;
        }
        #endregion
    }
}
