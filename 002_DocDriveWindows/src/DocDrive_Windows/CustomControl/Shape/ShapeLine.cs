using DocDrive_Windows.WebAPI.WebResponse;
using DocDrive_Windows.Utils.Shape;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DrawingPoint = System.Drawing.Point;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// Shape Line inherits from LineBase and Implement interface IShape.
    /// </summary>
    class ShapeLine : LineBase, IShape
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ShapeLine()
        {
            Paint += ShapeLine_Paint;
        }

        /// <summary>
        /// Call function OnDrawable from Shape Line.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PaintEventArgs</param>
        private void ShapeLine_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            OnDrawable(e.Graphics);
            listPointEditTemp = null;
            if (isResize)
            {
                DrawEditPointForLine(e.Graphics);
            }

        }

        /// <summary>
        /// Draw Line.
        /// </summary>
        /// <param name="g"></param>
        public void OnDrawable(Graphics g)
        {
            PointF pointStart = GetStartPointOfLine();
            PointF pointEnd = GetEndPointfOfLine();

            using (Pen _Pen = ShapeUtils.GetPenOfShape( valShape.color, penWidth, ZoomShape))
            {
                g.DrawLine(_Pen, pointStart, pointEnd);
            }

        }

        /// <summary>
        /// Not Implemnet.
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        public void OnResizeable(MouseEventArgs e)
        {
        }

    }
}
