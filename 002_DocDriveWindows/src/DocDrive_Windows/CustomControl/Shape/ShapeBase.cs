using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils;
using DocDrive_Windows.Utils.Shape;
using DocDrive_Windows.WebAPI.WebResponse;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// Base of the shapes drawn over a page of the viewer. The control lies over the shape's rectangle on the
    /// page panel, with a border of sizeEditPoint + padding around it for the edit points. valShape holds the
    /// shape in page coordinates (PDF units, origin bottom left); LocationShape/SizeShape are the shape's
    /// rectangle at the current zoom relative to the page's picture.
    /// A selected shape (isResize) shows its edit points: dragging one resizes, dragging the shape moves it,
    /// right click opens its menu (colour, text, delete).
    /// </summary>
    internal class ShapeBase : UserControl
    {
        private PointF _locationShape = PointF.Empty;
        private SizeF _sizeShape = SizeF.Empty;
        private float _marginLeft;
        private float _marginTop;
        private Point _mouseDownPoint = Point.Empty;
        private ContextMenuStrip _menuRightClick;

        public bool clicked = false;
        public bool isDraw = false;
        public bool isResize = false;
        public bool isSelected = false;
        public bool isPan = false;

        public bool isLeft = true;
        public bool isDoublePage = false;
        public string LeftPageLabe;
        public string RightPageLabe;
        /// <summary>
        /// Left edge of the right page on the panel (double page mode).
        /// </summary>
        public float PageBreak;
        /// <summary>
        /// Left edge of the left page on the panel.
        /// </summary>
        public float CanvasMarginLeft;

        public ValShape valShape;
        public DocumentResponse DocumentResponse;
        public string ShelfId;

        /// <summary>
        /// The label showing the text of a line shape.
        /// </summary>
        public ShapeText shapeText;

        public float ZoomShape = 1f;
        public float PaddingHorizontal = 0f;
        public float PaddingVertical = 0f;
        public float sizeEditPoint = 10f;
        public int penWidth = 3;
        public float cornerRadius = 0f;

        /// <summary>
        /// Start and end of a line in page units, origin top left of the page.
        /// </summary>
        public PointF PointStart;
        public PointF PointEnd;

        /// <summary>
        /// The edit points drawn at the last paint.
        /// </summary>
        public Dictionary<RESIZE_SHAPE, PointF> listPointEditTemp;

        public RESIZE_SHAPE _resizeKind = RESIZE_SHAPE.UNKNOW;

        public ShapeBase()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            Margin = new Padding(0);
            Padding = new Padding(0);
        }

        /// <summary>
        /// Left of the page's picture on the panel.
        /// </summary>
        public float MarginLeft
        {
            get { return _marginLeft; }
            set { _marginLeft = value; }
        }

        /// <summary>
        /// Top of the page's picture on the panel.
        /// </summary>
        public float MarginTop
        {
            get { return _marginTop; }
            set { _marginTop = value; }
        }

        /// <summary>
        /// Location of the shape at the current zoom, relative to the page (for a text label: on the panel).
        /// </summary>
        public PointF LocationShape
        {
            get { return _locationShape; }
            set
            {
                _locationShape = value;
                if (IsOnPage)
                {
                    PointF scroll = GetScrollPosition();
                    Location = Point.Round(new PointF(value.X + MarginLeft + scroll.X - EdgeHorizontal,
                        value.Y + MarginTop + scroll.Y - EdgeVertical));
                }
                else
                {
                    Location = Point.Round(value);
                }
            }
        }

        /// <summary>
        /// Size of the shape at the current zoom.
        /// </summary>
        public SizeF SizeShape
        {
            get { return _sizeShape; }
            set
            {
                _sizeShape = value;
                Size = IsOnPage
                    ? Size.Round(new SizeF(value.Width + EdgeHorizontal * 2, value.Height + EdgeVertical * 2))
                    : Size.Round(value);
            }
        }

        private bool IsOnPage
        {
            get { return !(this is ShapeText); }
        }

        protected float EdgeHorizontal
        {
            get { return sizeEditPoint + PaddingHorizontal; }
        }

        protected float EdgeVertical
        {
            get { return sizeEditPoint + PaddingVertical; }
        }

        private PointF GetScrollPosition()
        {
            var panel = Parent as ScrollableControl;
            return panel == null ? PointF.Empty : (PointF)panel.AutoScrollPosition;
        }

        /// <summary>
        /// The shape's rectangle inside the control.
        /// </summary>
        protected RectangleF GetRectFToDraw()
        {
            return new RectangleF(EdgeHorizontal, EdgeVertical,
                Math.Max(0, Width - EdgeHorizontal * 2), Math.Max(0, Height - EdgeVertical * 2));
        }

        /// <summary>
        /// Origin of the shape's rectangle inside the control, in page units.
        /// </summary>
        protected PointF GetStartPoint()
        {
            return ShapeUtils.ReduceZoomOfPoint(GetRectFToDraw().Location, ZoomShape);
        }

        #region Paint

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            PaintPagesBehind(e.Graphics);
        }

        /// <summary>
        /// Draws the page pictures lying behind the shape, so that the page shows through around the shape.
        /// </summary>
        private void PaintPagesBehind(Graphics g)
        {
            if (Parent == null) return;
            int index = Parent.Controls.GetChildIndex(this, false);
            for (int i = Parent.Controls.Count - 1; i > index; i--)
            {
                var picture = Parent.Controls[i] as PictureBox;
                if (picture == null || !picture.Visible || picture.Image == null || !picture.Bounds.IntersectsWith(Bounds))
                {
                    continue;
                }
                Rectangle target = new Rectangle(picture.Left - Left, picture.Top - Top, picture.Width, picture.Height);
                Size image = picture.Image.Size;
                switch (picture.SizeMode)
                {
                    case PictureBoxSizeMode.StretchImage:
                        break;
                    case PictureBoxSizeMode.Zoom:
                        float scale = Math.Min((float)picture.Width / image.Width, (float)picture.Height / image.Height);
                        Size fit = new Size((int)(image.Width * scale), (int)(image.Height * scale));
                        target = new Rectangle(target.X + (picture.Width - fit.Width) / 2, target.Y + (picture.Height - fit.Height) / 2, fit.Width, fit.Height);
                        break;
                    case PictureBoxSizeMode.CenterImage:
                        target = new Rectangle(target.X + (picture.Width - image.Width) / 2, target.Y + (picture.Height - image.Height) / 2, image.Width, image.Height);
                        break;
                    default:
                        target.Size = image;
                        break;
                }
                g.DrawImage(picture.Image, target);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (valShape == null || valShape.text == null) return;

            if (this is ShapeText)
            {
                string text = DecodeText(valShape.text);
                using (Font font = ShapeUtils.GetFont(valShape.font_size * ZoomShape, valShape.font_bold, valShape.font_italic))
                using (Brush brush = ShapeUtils.GetBrushOfShape(valShape.color))
                {
                    e.Graphics.DrawString(text, font, brush, 0, 0);
                }
            }
            else if (this is LineBase)
            {
                if (shapeText == null && Parent != null)
                {
                    BeginInvoke((MethodInvoker)ShowShapeText);
                }
            }
            else
            {
                ShapeUtils.DrawTextForRect(e.Graphics, valShape, GetRectFToDraw(), ZoomShape);
            }
        }

        private static string DecodeText(string text)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(text));
            }
            catch (FormatException)
            {
                return text;
            }
        }

        /// <summary>
        /// Puts the label with the text of a line over the middle of the line.
        /// </summary>
        private void ShowShapeText()
        {
            if (IsDisposed || Parent == null) return;
            if (valShape.text == null)
            {
                if (shapeText != null)
                {
                    Parent.Controls.Remove(shapeText);
                    shapeText.Dispose();
                    shapeText = null;
                }
                return;
            }
            if (shapeText == null)
            {
                shapeText = new ShapeText(valShape, this);
                Parent.Controls.Add(shapeText);
            }
            shapeText.ZoomShape = ZoomShape;
            shapeText.UpdateBoundsShape();
            shapeText.BringToFront();
            shapeText.Invalidate();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            shapeText?.UpdateBoundsShape();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            shapeText?.UpdateBoundsShape();
        }

        /// <summary>
        /// Draws an edit point and remembers where it is.
        /// </summary>
        protected void DrawEditPoint(Graphics g, PointF point, RESIZE_SHAPE kind)
        {
            if (listPointEditTemp == null)
            {
                listPointEditTemp = new Dictionary<RESIZE_SHAPE, PointF>();
            }
            listPointEditTemp[kind] = point;
            var circle = new RectangleF(point.X - sizeEditPoint / 2, point.Y - sizeEditPoint / 2, sizeEditPoint, sizeEditPoint);
            g.FillEllipse(Brushes.White, circle);
            using (Pen pen = new Pen(Color.DimGray, 1f))
            {
                g.DrawEllipse(pen, circle);
            }
        }

        /// <summary>
        /// Draws the eight edit points of the shape's rectangle.
        /// </summary>
        protected void DrawEditPointForRect(Graphics g)
        {
            RectangleF rect = GetRectFToDraw();
            float centerX = rect.Left + rect.Width / 2;
            float centerY = rect.Top + rect.Height / 2;
            DrawEditPoint(g, new PointF(rect.Left, rect.Top), RESIZE_SHAPE.TOPLEFT);
            DrawEditPoint(g, new PointF(centerX, rect.Top), RESIZE_SHAPE.TOPCENTER);
            DrawEditPoint(g, new PointF(rect.Right, rect.Top), RESIZE_SHAPE.TOPRIGHT);
            DrawEditPoint(g, new PointF(rect.Left, centerY), RESIZE_SHAPE.LEFT);
            DrawEditPoint(g, new PointF(rect.Right, centerY), RESIZE_SHAPE.RIGHT);
            DrawEditPoint(g, new PointF(rect.Left, rect.Bottom), RESIZE_SHAPE.BOTTOMLEFT);
            DrawEditPoint(g, new PointF(centerX, rect.Bottom), RESIZE_SHAPE.BOTTOMCENTER);
            DrawEditPoint(g, new PointF(rect.Right, rect.Bottom), RESIZE_SHAPE.BOTTOMRIGHT);
        }

        #endregion

        #region Mouse

        /// <summary>
        /// The edit point under the mouse, UNKNOW when there is none.
        /// </summary>
        private RESIZE_SHAPE GetEditPointAt(PointF point)
        {
            if (!isResize || listPointEditTemp == null) return RESIZE_SHAPE.UNKNOW;
            foreach (var editPoint in listPointEditTemp)
            {
                if (Math.Abs(editPoint.Value.X - point.X) <= sizeEditPoint && Math.Abs(editPoint.Value.Y - point.Y) <= sizeEditPoint)
                {
                    return editPoint.Key;
                }
            }
            return RESIZE_SHAPE.UNKNOW;
        }

        private static Cursor GetResizeCursor(RESIZE_SHAPE kind)
        {
            switch (kind)
            {
                case RESIZE_SHAPE.TOPLEFT:
                case RESIZE_SHAPE.BOTTOMRIGHT:
                    return Cursors.SizeNWSE;
                case RESIZE_SHAPE.TOPRIGHT:
                case RESIZE_SHAPE.BOTTOMLEFT:
                    return Cursors.SizeNESW;
                case RESIZE_SHAPE.LEFT:
                case RESIZE_SHAPE.RIGHT:
                    return Cursors.SizeWE;
                case RESIZE_SHAPE.TOPCENTER:
                case RESIZE_SHAPE.BOTTOMCENTER:
                    return Cursors.SizeNS;
                default:
                    return Cursors.Default;
            }
        }

        /// <summary>
        /// Whether the point (control coordinates) lies on the shape: near the line of a line shape,
        /// inside the rectangle of the others.
        /// </summary>
        private bool IsOnShape(PointF point)
        {
            if (!(this is LineBase))
            {
                return ShapeUtils.PointOnRectSegment(point, GetRectFToDraw(), sizeEditPoint);
            }
            PointF scroll = GetScrollPosition();
            PointF start = new PointF(PointStart.X * ZoomShape - Left + MarginLeft + scroll.X, PointStart.Y * ZoomShape - Top + MarginTop + scroll.Y);
            PointF end = new PointF(PointEnd.X * ZoomShape - Left + MarginLeft + scroll.X, PointEnd.Y * ZoomShape - Top + MarginTop + scroll.Y);
            return ShapeUtils.PointOnLineSegment(point, isLeft, start, end, penWidth * ZoomShape + sizeEditPoint / 2);
        }

        /// <summary>
        /// The cursor for the mouse position: a resize cursor over an edit point, SizeAll over a selected shape,
        /// Hand over a shape that is not selected, IBeam (the page's cursor) elsewhere.
        /// While the mouse only hovers, _resizeKind follows (edit point, MOVE, or UNKNOW) unless
        /// updateResizeKind is false (during a drag the kind stays).
        /// </summary>
        protected Cursor ChangeCursorInRect(MouseEventArgs e, bool updateResizeKind = true)
        {
            RESIZE_SHAPE kind = GetEditPointAt(e.Location);
            Cursor cursor;
            if (kind != RESIZE_SHAPE.UNKNOW)
            {
                cursor = GetResizeCursor(kind);
            }
            else if (IsOnShape(e.Location))
            {
                cursor = isResize ? Cursors.SizeAll : Cursors.Hand;
                kind = isResize ? RESIZE_SHAPE.MOVE : RESIZE_SHAPE.UNKNOW;
            }
            else
            {
                cursor = Cursors.IBeam;
            }
            if (updateResizeKind && e.Button == MouseButtons.None)
            {
                _resizeKind = kind;
            }
            return cursor;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            clicked = true;
            if (isDraw)
            {
                return;
            }
            CloseMenuRightClick();
            if (Cursor == Cursors.Default)
            {
                // No move came before the press (touch): the cursor is worked out at the first move.
                isPan = true;
            }
            Cursor cursor = ChangeCursorInRect(e, false);
            if (cursor == Cursors.IBeam)
            {
                // A press beside the shape is a press on the page: the selection ends.
                _resizeKind = RESIZE_SHAPE.UNKNOW;
                if (isResize && Parent != null)
                {
                    ShapeUtils.RemoveSelectShape(Parent, DocumentResponse);
                }
                return;
            }
            if (!isResize)
            {
                isResize = true;
                isSelected = true;
                _resizeKind = RESIZE_SHAPE.UNKNOW;
                Cursor = ChangeCursorInRect(e, false);
                Invalidate();
                if (e.Button == MouseButtons.Right)
                {
                    ShowMenuRightClick(e.Location);
                }
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                ShowMenuRightClick(e.Location);
                return;
            }
            _mouseDownPoint = e.Location;
            RESIZE_SHAPE editPoint = GetEditPointAt(e.Location);
            _resizeKind = editPoint != RESIZE_SHAPE.UNKNOW ? editPoint : RESIZE_SHAPE.MOVE;
            Cursor = cursor;
        }

        /// <summary>
        /// Moves the shape with the mouse while it is dragged.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_resizeKind == RESIZE_SHAPE.MOVE && e.Button == MouseButtons.Left)
            {
                Location = new Point(Left + e.X - _mouseDownPoint.X, Top + e.Y - _mouseDownPoint.Y);
                Parent?.Invalidate(Bounds);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_resizeKind != RESIZE_SHAPE.UNKNOW)
            {
                _resizeKind = RESIZE_SHAPE.UNKNOW;
                Parent?.Refresh();
            }
        }

        /// <summary>
        /// Resizes the control c by dragging the edit point kind to the mouse position.
        /// A rectangle keeps a minimum size; a line may become flat.
        /// </summary>
        protected void ResizeShapeRect(Control c, MouseEventArgs e, RESIZE_SHAPE kind, bool isRect)
        {
            Rectangle bounds = c.Bounds;
            int mouseX = bounds.Left + e.X;
            int mouseY = bounds.Top + e.Y;
            int edgeX = (int)Math.Round(EdgeHorizontal);
            int edgeY = (int)Math.Round(EdgeVertical);
            int minSize = isRect ? (int)Math.Round(sizeEditPoint) : 0;
            int left = bounds.Left, top = bounds.Top, right = bounds.Right, bottom = bounds.Bottom;

            switch (kind)
            {
                case RESIZE_SHAPE.TOPLEFT:
                    left = mouseX - edgeX; top = mouseY - edgeY;
                    break;
                case RESIZE_SHAPE.TOPCENTER:
                    top = mouseY - edgeY;
                    break;
                case RESIZE_SHAPE.TOPRIGHT:
                    right = mouseX + edgeX; top = mouseY - edgeY;
                    break;
                case RESIZE_SHAPE.LEFT:
                    left = mouseX - edgeX;
                    break;
                case RESIZE_SHAPE.RIGHT:
                    right = mouseX + edgeX;
                    break;
                case RESIZE_SHAPE.BOTTOMLEFT:
                    left = mouseX - edgeX; bottom = mouseY + edgeY;
                    break;
                case RESIZE_SHAPE.BOTTOMCENTER:
                    bottom = mouseY + edgeY;
                    break;
                case RESIZE_SHAPE.BOTTOMRIGHT:
                    right = mouseX + edgeX; bottom = mouseY + edgeY;
                    break;
                default:
                    return;
            }

            int minWidth = edgeX * 2 + minSize;
            int minHeight = edgeY * 2 + minSize;
            if (right - left < minWidth)
            {
                if (left != bounds.Left) left = right - minWidth; else right = left + minWidth;
            }
            if (bottom - top < minHeight)
            {
                if (top != bounds.Top) top = bottom - minHeight; else bottom = top + minHeight;
            }
            c.Bounds = Rectangle.FromLTRB(left, top, right, bottom);
            c.Parent?.Invalidate(Rectangle.Union(bounds, c.Bounds));
        }

        /// <summary>
        /// Carries a change of the control's bounds over to valShape.rect (page units, y upwards).
        /// </summary>
        protected void UpdateValShapeRect(RectangleF oldBounds, RectangleF newBounds)
        {
            if (oldBounds == newBounds || valShape == null || valShape.rect == null) return;
            RectangleF rect = ShapeUtils.ConvertStringToRectF(valShape.rect);
            rect.X += (newBounds.Left - oldBounds.Left) / ZoomShape;
            rect.Y -= (newBounds.Bottom - oldBounds.Bottom) / ZoomShape;
            rect.Width += (newBounds.Width - oldBounds.Width) / ZoomShape;
            rect.Height += (newBounds.Height - oldBounds.Height) / ZoomShape;
            valShape.rect = ShapeUtils.ConvertRectFtoString(rect);

            _locationShape = new PointF(_locationShape.X + newBounds.Left - oldBounds.Left, _locationShape.Y + newBounds.Top - oldBounds.Top);
            _sizeShape = new SizeF(_sizeShape.Width + newBounds.Width - oldBounds.Width, _sizeShape.Height + newBounds.Height - oldBounds.Height);
        }

        #endregion

        #region Facing pages

        /// <summary>
        /// In double page mode a shape moved over the break between the pages goes to the other page:
        /// its page, page label and coordinates are changed to that page's.
        /// </summary>
        public void PageBrakeOpFacingPage()
        {
            if (!isDoublePage || valShape == null) return;
            float centerX = Left + Width / 2f - GetScrollPosition().X;
            bool onLeft = centerX < PageBreak;
            if (onLeft == isLeft) return;

            float shift = (PageBreak - CanvasMarginLeft) / ZoomShape;
            if (!onLeft) shift = -shift;

            if (valShape.rect != null)
            {
                RectangleF rect = ShapeUtils.ConvertStringToRectF(valShape.rect);
                rect.X += shift;
                valShape.rect = ShapeUtils.ConvertRectFtoString(rect);
            }
            if (valShape.pnt1 != null && valShape.pnt2 != null)
            {
                PointF pnt1 = ShapeUtils.ConvertStringToPointF(valShape.pnt1);
                PointF pnt2 = ShapeUtils.ConvertStringToPointF(valShape.pnt2);
                valShape.pnt1 = ShapeUtils.ConvertPointFtoString(new PointF(pnt1.X + shift, pnt1.Y));
                valShape.pnt2 = ShapeUtils.ConvertPointFtoString(new PointF(pnt2.X + shift, pnt2.Y));
            }
            PointStart = new PointF(PointStart.X + shift, PointStart.Y);
            PointEnd = new PointF(PointEnd.X + shift, PointEnd.Y);
            _locationShape = new PointF(_locationShape.X + shift * ZoomShape, _locationShape.Y);

            valShape.page += onLeft ? -1 : 1;
            valShape.pageLabel = onLeft ? LeftPageLabe : RightPageLabe;
            MarginLeft = onLeft ? CanvasMarginLeft : PageBreak;
            isLeft = onLeft;
        }

        #endregion

        #region Menu

        /// <summary>
        /// Whether the shape's menu is open.
        /// </summary>
        public bool MenuShowOrNot()
        {
            return _menuRightClick != null && _menuRightClick.Visible;
        }

        public void CloseMenuRightClick()
        {
            if (MenuShowOrNot())
            {
                _menuRightClick.Close();
            }
        }

        private void ShowMenuRightClick(Point location)
        {
            if (_menuRightClick == null)
            {
                _menuRightClick = new ContextMenuStrip();
                foreach (string color in Enum.GetNames(typeof(ColorType)))
                {
                    var colorItem = new ToolStripMenuItem(TextResourceUtils.GetResourceByResourceName(color))
                    {
                        Name = color,
                        Image = MarkerUtils.GetImageMarker(color)
                    };
                    colorItem.Click += MenuColor_Click;
                    _menuRightClick.Items.Add(colorItem);
                }
                _menuRightClick.Items.Add(new ToolStripSeparator());
                var textItem = new ToolStripMenuItem(TextResourceUtils.GetResourceByResourceName("Edit")) { Name = "Edit" };
                textItem.Click += MenuText_Click;
                _menuRightClick.Items.Add(textItem);
                var deleteItem = new ToolStripMenuItem(TextResourceUtils.GetResourceByResourceName("Delete")) { Name = "Delete" };
                deleteItem.Click += MenuDelete_Click;
                _menuRightClick.Items.Add(deleteItem);
            }
            _menuRightClick.Show(this, location);
        }

        private void MenuColor_Click(object sender, EventArgs e)
        {
            valShape.color = (int)(ColorType)Enum.Parse(typeof(ColorType), ((ToolStripMenuItem)sender).Name);
            Invalidate();
            shapeText?.Invalidate();
        }

        private void MenuText_Click(object sender, EventArgs e)
        {
            string text = valShape.text == null ? "" : DecodeText(valShape.text);
            using (var memo = new frmMemo(text))
            {
                if (memo.ShowDialog() != DialogResult.OK) return;
                text = memo.getTextMemo;
            }
            if (string.IsNullOrEmpty(text))
            {
                valShape.text = null;
            }
            else
            {
                valShape.text = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
                valShape.text_base64 = 1;
            }
            if (valShape.font_size == 0)
            {
                valShape.font_size = 12;
            }
            if (this is LineBase)
            {
                ShowShapeText();
            }
            Invalidate();
        }

        private void MenuDelete_Click(object sender, EventArgs e)
        {
            Control parent = Parent;
            if (valShape.key != null && ShapeUtils.GetShapeByKey(valShape.key) != null)
            {
                ShapeUtils.RemoveShape(DocumentResponse, ShelfId, valShape);
                ((frmViewer)FormFactory.GetBookViewerForm()).SyncContent();
            }
            // A deleted shape has no key left to be saved under.
            valShape.key = null;
            valShape.points = null;
            parent?.Controls.Remove(this);
            parent?.Refresh();
            Dispose();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _menuRightClick?.Dispose();
                _menuRightClick = null;
            }
            base.Dispose(disposing);
        }
    }
}
