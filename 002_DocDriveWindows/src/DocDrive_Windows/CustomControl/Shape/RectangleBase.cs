using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Utils.Shape;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// Base for rectangle shape 
    /// </summary>
    internal class RectangleBase : ShapeBase
    {
        public RectangleBase()
        {
            this.Location = Point.Round(this.LocationShape);
            this.Size = Size.Round(SizeShape);
        }

        /// <summary>
        /// Overide method when mouse move
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None || isPan)
            {
                Cursor = ChangeCursorInRect(e);
                isPan = false;
            }

            if (Cursor != Cursors.SizeAll && Cursor != Cursors.IBeam && _resizeKind != RESIZE_SHAPE.UNKNOW && e.Button == MouseButtons.Left)
            {
                //** Lưu lại location bắt đầu **/
                var oldBound = (RectangleF)Bounds;
                ResizeShapeRect(this, e, _resizeKind, true);
                // Cập nhật lại location
                var newBound = (RectangleF)Bounds;
                UpdateValShapeRect(oldBound, newBound);
                return;
            }

            if (Cursor == Cursors.SizeAll && _resizeKind == RESIZE_SHAPE.MOVE && e.Button == MouseButtons.Left)
            {
                //** Lưu lại location bắt đầu **/
                var oldBounds = (RectangleF)Bounds;
                base.OnMouseMove(e);
                //Cập nhật lại vị trí
                RectangleF newBounds = (RectangleF)Bounds;
                UpdateValShapeRect(oldBounds, newBounds);
            }
        }
    }
}
