using System.CodeDom;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Shape;
using DocDrive_Windows.Utils.ListView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.CustomControl.Shape;
using DocDrive_Windows.PubSubService;

using DocDrive_Windows.WebAPI.WebResponse;
using Evviria.PDF;
using System.Linq;
using MetroFramework.Controls;
using DocDrive_Windows.PubSubService.Event;
using Task = System.Threading.Tasks.Task;
using DocDrive_Windows.Model;
using DocDrive_Windows.UI.Main.Bookshelf;

namespace DocDrive_Windows.CustomControl
{
    public partial class PageViewerControl : UserControl, ISubscriber<CacheStreamDeleteEvent>
    {
        public void SearchTextAdvanced(string search)
        {
            if (search.Length == 0)
            {
                return;
            }
            if(FormSearch != null)
            {
                FormSearch.Dispose();
            }
            FormSearch = new frmSearchListBookViewer();

            FormSearch.SetParentControl(this);
            FormSearch.SetParentView(_frmViewer);
            FormSearch.Owner = _frmViewer;
            FormSearch.Show();
            FormSearch.Document = _pdfDocument;

            FormSearch.SearchTextAdvanced(search, CurrentPageIndex);
            FormViewerContain.SetEnableControlButton(false);
        }
        internal void DrawCompleted()
        {
            ShapeUtils.RemoveSelectShape(_mainPanel, _documentResponse);
        }
        public bool ShowFormSearch()
        {
            if (FormSearch != null && !FormSearch.IsDisposed)
            {
                FormSearch.Close();
            }
            if (_bookShelfSearchResultForm != null && !_bookShelfSearchResultForm.IsDisposed 
            && _bookShelfSearchResultForm.listView?.Items?.Count > 0)
            {
                if (_bookShelfSearchResultForm.WindowState == FormWindowState.Minimized)
                {
                    if (_bookShelfSearchResultForm.Tag != null && typeof(FormWindowState) == _bookShelfSearchResultForm.Tag.GetType())
                    {

                        _bookShelfSearchResultForm.WindowState = (FormWindowState)_bookShelfSearchResultForm.Tag;
                    }
                    else
                    {
                        _bookShelfSearchResultForm.WindowState = FormWindowState.Maximized;
                    }
                }
                _bookShelfSearchResultForm.Show();
                _bookShelfSearchResultForm.BringToFront();
                return true;
            }

            return false;
        }

        public void SetBookShelfSearchResultForm(frmSearchList frmSearchList)
        {
            _bookShelfSearchResultForm = frmSearchList;
        }

#if REPEATED_PIECE // repeats of the Document/DocumentResponse properties in PageViewerControl.cs: left out of the build
        public Document Document
        {
            get { return _pdfDocument; }
        }

        public DocDrive_Windows.Model.WebResponse.DocumentResponse DocumentResponse
        {
            get => _documentResponse;
            set => _documentResponse = value;
        }

#endif
        public string ShelfId
        {
            get => _shelfId;
            set => _shelfId = value;
        }

        public void DrawSearchText()
        {
            if (_resultSearch != null && _resultSearch.KeyWords.Any())
            {
                ClearPbSearchList(true);
                ClearPbSearchList(false);
                foreach (string word in _resultSearch.KeyWords)
                {
                    List<Model.SearchPage> resultsLeft = TextPageUtils.SearchInTextPage(word, _documentResponse.file, GetTextPage(true));
                    List<Model.SearchPage> resultsRight = TextPageUtils.SearchInTextPage(word, _documentResponse.file, GetTextPage(false));
                    if (GetPage(true) != null)
                    {
                        float zoom = m_fZoom;
                        var listPbSearchResultsLeft = TextPageUtils.CreateSelectTextsViewer(TextPageUtils.GetTextSelections(resultsLeft, GetTextPage(true), word), GetPage(true), 0, zoom, 0);
                        listPbSearchResultsLeft = AddMouseEventForSearch(listPbSearchResultsLeft, hightLightClick, true);
                        var listSearchLeft = GetSearchPbList(true);
                        GetPictureBox(true).Controls.AddRange(listPbSearchResultsLeft.ToArray());
                        listSearchLeft.AddRange(listPbSearchResultsLeft);
                    }
                    if (GetPage(false) != null)
                    {
                        float zoom = m_fZoom;
                        var listPbSearchResultsRight = TextPageUtils.CreateSelectTextsViewer(TextPageUtils.GetTextSelections(resultsRight, GetTextPage(false), word), GetPage(false), 0, zoom, 0);
                        listPbSearchResultsRight = AddMouseEventForSearch(listPbSearchResultsRight, hightLightClick, false);
                        var listSearchRight = GetSearchPbList(false);
                        GetPictureBox(false).Controls.AddRange(listPbSearchResultsRight.ToArray());
                        listSearchRight.AddRange(listPbSearchResultsRight);
                    }
                }
                
            }
        }

        private void hightLightClick(object sender, MouseEventArgs e)
        {
            PictureBox pbParent = (PictureBox)sender;
            PictureBox parent = null;
            if (pbParent.Tag is bool)
            {
                var isLeft = (bool)pbParent.Tag;
                parent = GetPictureBox(isLeft);
            }

            Point pos = parent.PointToScreen(pbParent.Bounds.Location);
            pos.Y += pbParent.Height;
            mnuHightLight.Show(pos);
        }

        private List<PictureBox> AddMouseEventForSearch(List<PictureBox> listPb, MouseEventHandler MouseClickSearch, bool isLeft)
        {
            if (listPb.Count() > 0)
            {
                foreach (var pictureBox in listPb)
                {
                    pictureBox.MouseClick += MouseClickSearch;
                    pictureBox.MouseMove += MouseMoveSearch;
                    pictureBox.MouseLeave += MouseLeaveSearch;
                    pictureBox.Tag = isLeft;
                }
            }

            return listPb;
        }
        
        private void MouseLeaveSearch(object sender, EventArgs e)
        {
            Cursor = Cursors.IBeam;
        }

        private void MouseMoveSearch(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Default;
        }

        public void SetSearchResults(LazyListView searchResults)
        {
            _resultSearch = searchResults;
            _frmViewer.SetSearchToTextBox(searchResults.KeyWord);
        }

        public void SetAllSearchResults(string search, Dictionary<string, List<KeyValuePair<string, string>>> query, LazyListView searchResults, bool updateTextBox = true)
        {
            List<string> words = new List<string>();
            foreach (var orPart in query)
            {
                words.Add(orPart.Key);
                foreach (var andPart in orPart.Value)
                {
                    if (andPart.Key == " " || andPart.Key == "|")
                    {
                        words.Add(andPart.Value);
                    }
                }
            }
            searchResults.KeyWords = words;
            _resultSearch = searchResults;
            if (updateTextBox)
            {
                _frmViewer.SetSearchToTextBox(search);
            }
        }
        
        private void ClearPbSearchList(bool isLeft)
        {
            List<PictureBox> listPictureBox = GetSearchPbList(isLeft);
            PictureBox parent = GetPictureBox(isLeft);
            foreach (PictureBox child in listPictureBox)
            {
                parent.Controls.Remove(child);
            }
            listPictureBox.Clear();
        }

        private void mnuClear_Click(object sender, EventArgs e)
        {
            _resultSearch = null;
            ClearPbSearchList(true);
            ClearPbSearchList(false);
        }

        private void mnuNext_Click(object sender, EventArgs e)
        {
            int nextIndex = GetNextPageSearch();
            if (nextIndex >= 0)
            {
                JumpToPage(nextIndex, true);
            }
        }

        private void mnuBefore_Click(object sender, EventArgs e)
        {
            int previous = GetPreviousPageSearch();
            if (previous >= 0)
            {
                JumpToPage(previous, true);
            }
        }

        private void mnuList_Click(object sender, EventArgs e)
        {
            string keySearch = _resultSearch.KeyWord;
            bool exitsForm = false;
            foreach (Form form in Application.OpenForms)
            {
                
                if (form.Equals(FormSearch))
                {
                    form.WindowState = FormWindowState.Normal;
                    FormSearch.Focus();
                    exitsForm = true;
                    break;
                }
            }
            if (!exitsForm)
            {
                SearchText(keySearch);
            }

        }


        private void mnuHightLight_Opening(object sender, CancelEventArgs e)
        {
            mnuClear.Text = TextResourceUtils.GetResourceByResourceName("Clear");
            mnuBefore.Text = TextResourceUtils.GetResourceByResourceName("Previous");
            mnuNext.Text = TextResourceUtils.GetResourceByResourceName("Next");
            mnuList.Text = TextResourceUtils.GetResourceByResourceName("List");
            int nextIndex = GetNextPageSearch();
            int previous = GetPreviousPageSearch();

            mnuNext.Visible = nextIndex >= 0;
            mnuBefore.Visible = previous >= 0;
        }

        private int GetNextPageSearch()
        {
            if (FormSearch != null)
            {
                return FormSearch.GetNextPageSearch(_currPageIndex + (_curPageMode == PageMode.Double ? 1 : 0), Document.CountPages(), DocumentResponse.key);
            }
            else if (_bookShelfSearchResultForm != null)
            {
                return _bookShelfSearchResultForm.GetNextPageSearch(_currPageIndex + (_curPageMode == PageMode.Double ? 1 : 0), Document.CountPages(), DocumentResponse.key);
            }

            return -2;
        }

        private int GetPreviousPageSearch()
        {
            if (FormSearch != null)
            {
                return FormSearch.GetPreviousPageSearch(_currPageIndex, DocumentResponse.key);
            }
            else if (_bookShelfSearchResultForm != null)
            {
                return _bookShelfSearchResultForm.GetPreviousPageSearch(_currPageIndex, DocumentResponse.key);
            }
            return -2;
        }

        public void ShowOrNotPageMark(bool value, bool isLeft)
        {
            if (_pageModeR2L == PageModeR2L.RightToLeft)
            {
                isLeft = !isLeft;
            }
            if (isLeft)
            {
                if (value)
                {
                    _imgMarkLeft.Show();
                }
                else
                {
                    _imgMarkLeft.Hide();
                }
                _imgMarkLeft.Refresh();
            }
            else
            {
                if (value)
                {
                    _imgMarkRight.Show();
                }
                else
                {
                    _imgMarkRight.Hide();
                }
                _imgMarkRight.Refresh();
            }
        }

        private void DrawShapes(bool isLeft)
        {
            RemovePbShape(isLeft);

            GetListShape(isLeft);
            var pbPage = GetPictureBox(isLeft);
            var shapeRectList = GetShapeRectList(isLeft);

            foreach (var shapeItem in shapeRectList)
            {
                DrawShape(shapeItem, isLeft);
            }
        }

        private void RemovePbShape(bool isLeft)
        {
            var shapePbList = GetListPbShape(isLeft).ToArray();

            foreach (var item in shapePbList)
            {
                _mainPanel.Controls.Remove(item);
                item.Dispose();
            }
            
        }

        private void DrawShape(ValShape shapeItem, bool isLeft)
        {
            try
            {
                switch ((ShapeType)shapeItem.pattern)
                {
                    case ShapeType.Rect:
                        DrawRect(isLeft, shapeItem);
                        break;

                    case ShapeType.Circle:
                        DrawCircle(isLeft, shapeItem);
                        break;

                    case ShapeType.Line:
                        DrawLine(isLeft, shapeItem);
                        break;

                    case ShapeType.Arrow:
                        DrawArrow(isLeft, shapeItem);
                        break;

                    case ShapeType.DualArrow:
                        DrawDualArrow(isLeft, shapeItem);
                        break;

                    case ShapeType.FreeHand:
                        DrawFreeHand(isLeft, shapeItem);
                        break;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
            }

        }

        public void CreateNewShape(ValShape valShape)
        {
            ShapeType shapeType = (ShapeType)valShape.pattern;

            Page page = GetPage(_pageLeftIsActive);
            if (page == null) 
            {
                _pageLeftIsActive = !_pageLeftIsActive;
                page = GetPage(_pageLeftIsActive);
            }
            GetShapeRectList(_pageLeftIsActive); 
            PointF firstPoint = new PointF(Convert.ToSingle(page.GetSize().Width / 4d), Convert.ToSingle(page.GetSize().Height / 2d));
            SizeF firstSize = new SizeF(200, 100);
            RectangleF rect = new RectangleF(firstPoint, firstSize);

            rect = TransformPageMatrixToRectf(0, 0, rect, _pageLeftIsActive);

            switch (shapeType)
            {
                case ShapeType.Line:
                case ShapeType.Arrow:
                case ShapeType.DualArrow:
                    valShape.pnt1 = ShapeUtils.ConvertPointFtoString(firstPoint);
                    valShape.pnt2 = ShapeUtils.ConvertPointFtoString(new PointF(firstPoint.X + 200, firstPoint.Y - 100));
                    break;

                case ShapeType.FreeHand:
                    rect.Location = new PointF(0, 0);
                    if (_pbRight.Visible)
                    {
                        _pageLeftIsActive = _pageLeftIsActive || _currPageIndex > 0;
                        
                        if (_pageLeftIsActive)
                        {
                            rect.Size = new SizeF(_pbLeft.Width / m_fZoom + _pbRight.Width / m_fZoom, Math.Max(_pbLeft.Height, _pbRight.Height) / m_fZoom);
                        }
                        else 
                        {
                            rect.Size = new SizeF(_pbRight.Width / m_fZoom, _pbRight.Height / m_fZoom);
                        }
                    }
                    else
                    {
                        rect.Size = new SizeF(_pbLeft.Width / m_fZoom, _pbLeft.Height / m_fZoom);
                    }
                    break;
            }

            valShape.rect = ShapeUtils.ConvertRectFtoString(rect);
            valShape.color = 1;
            valShape.page = _pageLeftIsActive ? _currPageIndex : _currPageIndex + 1;
            valShape.pageLabel = GetPageLabelOfIndex(valShape.page);
            DrawShape(valShape, _pageLeftIsActive);
            GetShapeRectList(_pageLeftIsActive).Add(valShape);
        }

        private void DrawRect(bool isLeft, ValShape valShape)
        {
            var listShape = GetListPbShape(isLeft);

            RectangleF rect = ShapeUtils.ConvertStringToRectF(valShape.rect);

            rect = TransformPageMatrixToRectf(m_iHViewPosition, m_iVViewPosition, rect, isLeft);

            var shape = new ShapeRectangle();

            shape.Parent = _mainPanel;
            shape.isLeft = isLeft;
            shape.valShape = valShape;
            shape.CanvasMarginLeft = _pbLeft.Location.X;
            shape.MarginLeft = isLeft ? _pbLeft.Location.X : _pbRight.Location.X;
            shape.MarginTop = _pbLeft.Location.Y;
            shape.ZoomShape = m_fZoom;
            shape.LocationShape = ShapeUtils.IncreaseZoomOfPoint(rect.Location, m_fZoom);
            shape.SizeShape = ShapeUtils.IncreaseZoomOfSizeF(rect.Size, m_fZoom);
            shape.DocumentResponse = _documentResponse;
            shape.ShelfId = _shelfId;
            shape.LeftPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page) : GetPageLabelOfIndex(valShape.page - 1);
            if (_pbRight.Visible)
            {
                shape.PageBreak = _pbRight.Location.X;
                shape.isDoublePage = true;
                shape.RightPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page + 1) : GetPageLabelOfIndex(valShape.page);
            }

            _mainPanel.Controls.Add(shape);
            listShape.Add(shape);
            shape.BringToFront();
        }
        
        private void DrawCircle(bool isLeft, ValShape valShape)
        {
            var listShape = GetListPbShape(isLeft);

            RectangleF rect = ShapeUtils.ConvertStringToRectF(valShape.rect);

            rect = TransformPageMatrixToRectf(0, m_iVViewPosition, rect, isLeft);
            var shape = new ShapeEllipse();

            shape.Parent = _mainPanel;
            shape.isLeft = isLeft;
            shape.valShape = valShape;
            shape.CanvasMarginLeft = _pbLeft.Location.X;
            shape.MarginLeft = isLeft ? _pbLeft.Location.X : _pbRight.Location.X;
            shape.MarginTop = _pbLeft.Location.Y;
            shape.ZoomShape = m_fZoom;
            shape.LocationShape = ShapeUtils.IncreaseZoomOfPoint(rect.Location, m_fZoom);
            shape.SizeShape = ShapeUtils.IncreaseZoomOfSizeF(rect.Size, m_fZoom);
            shape.DocumentResponse = _documentResponse;
            shape.ShelfId = _shelfId;
            shape.LeftPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page) : GetPageLabelOfIndex(valShape.page - 1);
            if (_pbRight.Visible)
            {
                shape.PageBreak = _pbRight.Location.X;
                shape.isDoublePage = true;
                shape.RightPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page + 1) : GetPageLabelOfIndex(valShape.page);
            }
            _mainPanel.Controls.Add(shape);
            listShape.Add(shape);
            shape.BringToFront();
        }

        private void DrawLine(bool isLeft, ValShape valShape)
        {
            var listShape = GetListPbShape(isLeft);
            PointF pointStart = ShapeUtils.ConvertStringToPointF(valShape.pnt1);
            PointF pointEnd = ShapeUtils.ConvertStringToPointF(valShape.pnt2);

            pointStart = TransformPageMatrixToPointF(0, m_iVViewPosition, pointStart, isLeft);
            pointEnd = TransformPageMatrixToPointF(0, m_iVViewPosition, pointEnd, isLeft);

            var shape = new ShapeLine();

            shape.Parent = _mainPanel;
            shape.isLeft = isLeft;
            shape.valShape = valShape;
            shape.CanvasMarginLeft = _pbLeft.Location.X;
            shape.MarginLeft = isLeft ? _pbLeft.Location.X : _pbRight.Location.X;
            shape.MarginTop = _pbLeft.Location.Y;
            shape.ZoomShape = m_fZoom;
            shape.PointStart = pointStart;
            shape.PointEnd = pointEnd;
            shape.DocumentResponse = _documentResponse;
            shape.ShelfId = _shelfId;
            shape.InitLine();
            shape.LeftPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page) : GetPageLabelOfIndex(valShape.page - 1);
            if (_pbRight.Visible)
            {
                shape.PageBreak = _pbRight.Location.X;
                shape.isDoublePage = true;
                shape.RightPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page + 1) : GetPageLabelOfIndex(valShape.page);
            }
            _mainPanel.Controls.Add(shape);
            listShape.Add(shape);
            shape.BringToFront();
        }

        private void DrawArrow(bool isLeft, ValShape valShape)
        {
            var listShape = GetListPbShape(isLeft);

            // Transform PointF by matrix
            PointF pointStart = ShapeUtils.ConvertStringToPointF(valShape.pnt1);
            PointF pointEnd = ShapeUtils.ConvertStringToPointF(valShape.pnt2);

            pointStart = TransformPageMatrixToPointF(0, m_iVViewPosition, pointStart, isLeft);
            pointEnd = TransformPageMatrixToPointF(0, m_iVViewPosition, pointEnd, isLeft);

            var shape = new ShapeLineArrow();

            shape.Parent = _mainPanel;
            shape.isLeft = isLeft;
            shape.valShape = valShape;
            shape.CanvasMarginLeft = _pbLeft.Location.X;
            shape.MarginLeft = isLeft ? _pbLeft.Location.X : _pbRight.Location.X;
            shape.MarginTop = _pbLeft.Location.Y;
            shape.ZoomShape = m_fZoom;
            shape.PointStart = pointStart;
            shape.PointEnd = pointEnd;
            shape.DocumentResponse = _documentResponse;
            shape.ShelfId = _shelfId;
            shape.InitLine();
            shape.LeftPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page) : GetPageLabelOfIndex(valShape.page - 1);
            if (_pbRight.Visible)
            {
                shape.PageBreak = _pbRight.Location.X;
                shape.isDoublePage = true;
                shape.RightPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page + 1) : GetPageLabelOfIndex(valShape.page);
            }
            _mainPanel.Controls.Add(shape);
            listShape.Add(shape);
            shape.BringToFront();
        }

        private void DrawDualArrow(bool isLeft, ValShape valShape)
        {
            var pictureBox = GetPictureBox(isLeft);
            var listShape = GetListPbShape(isLeft);

            // Transform PointF by matrix
            PointF pointStart = ShapeUtils.ConvertStringToPointF(valShape.pnt1);
            PointF pointEnd = ShapeUtils.ConvertStringToPointF(valShape.pnt2);

            pointStart = TransformPageMatrixToPointF(0, m_iVViewPosition, pointStart, isLeft);
            pointEnd = TransformPageMatrixToPointF(0, m_iVViewPosition, pointEnd, isLeft);

            var shape = new ShapeLineDualArrow();

            shape.Parent = _mainPanel;
            shape.isLeft = isLeft;
            shape.valShape = valShape;
            shape.CanvasMarginLeft = _pbLeft.Location.X;
            shape.MarginLeft = isLeft ? _pbLeft.Location.X : _pbRight.Location.X;
            shape.MarginTop = _pbLeft.Location.Y;
            shape.ZoomShape = m_fZoom;
            shape.PointStart = pointStart;
            shape.PointEnd = pointEnd;
            shape.DocumentResponse = _documentResponse;
            shape.ShelfId = _shelfId;
            shape.InitLine();
            shape.LeftPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page) : GetPageLabelOfIndex(valShape.page - 1);
            if (_pbRight.Visible)
            {
                shape.PageBreak = _pbRight.Location.X;
                shape.isDoublePage = true;
                shape.RightPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page + 1) : GetPageLabelOfIndex(valShape.page);
            }
            _mainPanel.Controls.Add(shape);
            listShape.Add(shape);
            shape.BringToFront();
        }

        private void DrawFreeHand(bool isLeft, ValShape valShape)
        {
            var listShape = GetListPbShape(isLeft);

            RectangleF rect = ShapeUtils.ConvertStringToRectF(valShape.rect);

            rect = TransformPageMatrixToRectf(0, m_iVViewPosition, rect, isLeft);
            var shape = new ShapeFreehand();

            shape.Parent = _mainPanel;
            shape.isLeft = isLeft;
            shape.valShape = valShape;
            shape.CanvasMarginLeft = _pbLeft.Location.X;
            shape.MarginLeft = isLeft ? _pbLeft.Location.X : _pbRight.Location.X;
            shape.MarginTop = _pbLeft.Location.Y;
            shape.ZoomShape = m_fZoom;
            shape.SizeShape = ShapeUtils.IncreaseZoomOfSizeF(rect.Size, m_fZoom);
            shape.LocationShape = ShapeUtils.IncreaseZoomOfPoint(rect.Location, m_fZoom);
            shape.DocumentResponse = _documentResponse;
            shape.ShelfId = _shelfId;
            shape.LeftPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page) : GetPageLabelOfIndex(valShape.page - 1);
            if (_pbRight.Visible)
            {
                shape.PageBreak = _pbRight.Location.X;
                shape.isDoublePage = true;
                shape.RightPageLabe = isLeft ? GetPageLabelOfIndex(valShape.page + 1) : GetPageLabelOfIndex(valShape.page);
            }
            _mainPanel.Controls.Add(shape);
            shape.InitGesture();
            listShape.Add(shape);
            shape.BringToFront();
        }

        private void Page_MouseDown(object sender, MouseEventArgs e, bool isLeft)
        {
            #region
            ShapeUtils.RemoveSelectShape(_mainPanel, _documentResponse);
            _mouseClickPoint.X = e.X;
            _mouseClickPoint.Y = e.Y;
            if (e.Button == MouseButtons.Left)
            {
                PictureBox pictureBox = GetPictureBox(isLeft);
                Page page = GetPage(isLeft);
                TextPage textPage = GetTextPage(isLeft);
                var selectRectList = GetSelectRectList(isLeft);
                var selectPbList = GetSelectPbList(isLeft);

                m_bLButtonDown = true;

                DeselectPage(_selectOnLeft);

                m_bClick = false;
                _pLbdown = new Evviria.PointF(e.Location.X, e.Location.Y);

                if (m_bSelect && !m_bClick && !isDrawAnnotation)
                {
                    Evviria.PointF point = new Evviria.PointF(e.Location.X, e.Location.Y);
                    _bStartSelect = true;
                    _bSelecting = true;
                    if (textPage == null)
                    {
                        return;
                    }

                    if (GetStartCharIndexByPoint(point, isLeft) > -1)
                    {
                        _bHasChar = true;
                    }
                    _ptSelectStart = new Evviria.PointF(point.X, point.Y);
                }
                _pageLeftIsActive = isLeft;
            }
            _frmViewer.ActiveControl = this;
            #endregion
        }

        private void _pbLeft_MouseDown(object sender, MouseEventArgs e)
        {
            Page_MouseDown(sender, e, true);
        }

        private void _pbRight_MouseDown(object sender, MouseEventArgs e)
        {
            Page_MouseDown(sender, e, false);
        }
    }
}
