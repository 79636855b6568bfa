using DocDrive_Windows.WebAPI.WebResponse;
using DocDrive_Windows.Utils.Shape;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DrawingPoint = System.Drawing.Point;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// Shape Rectangle inherits from RectangleBase and Implement interface IShape.
    /// </summary>
    class ShapeRectangle : RectangleBase, IShape
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ShapeRectangle()
        {
            Location = Point.Round(LocationShape);
            Size = Size.Round(SizeShape);
            Paint += ShapeRectangle_Paint;
        }

        /// <summary>
        /// Call function OnDrawable from Shape Rectangle.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PaintEventArgs</param>
        private void ShapeRectangle_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            OnDrawable(e.Graphics);
            listPointEditTemp = null;
            if (isResize)
            {
                DrawEditPointForRect(e.Graphics);
            }
        }
        /// <summary>
        /// Draw rectangle base on inside.
        /// </summary>
        /// <param name="g"></param>
        public void OnDrawable(Graphics g)
        {
            RectangleF myRectangleF = GetRectFToDraw();
            using (Pen _Pen = ShapeUtils.GetPenOfShape(valShape.color, penWidth, ZoomShape))
            {
                using (GraphicsPath path = RoundedRectF(myRectangleF, cornerRadius, ZoomShape))
                {
                    g.DrawPath(_Pen, path);
                }
            }
        }

        /// <summary>
        /// Not Implemnet.
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        public void OnResizeable(MouseEventArgs e)
        {
           
        }
        public static GraphicsPath RoundedRectF(RectangleF bounds, float radius, float zoom = 1)
        {
            var diameter = radius * 2 * zoom;
            var size = new SizeF(diameter, diameter);
            var arc = new RectangleF(bounds.Location, size);
            var path = new GraphicsPath();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }
    }
}
