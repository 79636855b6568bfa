using DocDrive_Windows.Utils.Shape;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// Shape Ellipse inherits from RectangleBase and Implement interface IShape.
    /// </summary>
    class ShapeEllipse : RectangleBase, IShape
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ShapeEllipse()
        {
            Location = Point.Round(LocationShape);
            Size = Size.Round(SizeShape);
            Paint += ShapeEllipse_Paint;
        }

        /// <summary>
        /// Call function OnDrawable from Shape Ellipse.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PaintEventArgs</param>
        private void ShapeEllipse_Paint(object sender, PaintEventArgs e)
        {
            OnDrawable(e.Graphics);
            listPointEditTemp = null;
            if (isResize)
            {
                DrawEditPointForRect(e.Graphics);
            }
        }

        /// <summary>
        /// Draw the ellipse inside the shape's rectangle.
        /// </summary>
        /// <param name="g"></param>
        public void OnDrawable(Graphics g)
        {
            RectangleF myRectangleF = GetRectFToDraw();
            using (Pen _Pen = ShapeUtils.GetPenOfShape(valShape.color, penWidth, ZoomShape))
            {
                g.DrawEllipse(_Pen, myRectangleF);
            }
        }

        /// <summary>
        /// Not Implement.
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        public void OnResizeable(MouseEventArgs e)
        {
        }
    }
}
