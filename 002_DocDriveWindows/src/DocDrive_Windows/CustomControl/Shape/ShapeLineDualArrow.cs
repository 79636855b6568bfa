using DocDrive_Windows.WebAPI.WebResponse;
using DocDrive_Windows.Utils.Shape;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DrawingPoint = System.Drawing.Point;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// Shape Arrow inherits from LineBase and implement interface IShape.
    /// </summary>
    class ShapeLineDualArrow : LineBase, IShape
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ShapeLineDualArrow()
        {
            Paint += ShapeLineDualArrow_Paint;
        }

        /// <summary>
        /// Call function OnDrawable from Shape Arrow.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">PaintEventArgs</param>
        private void ShapeLineDualArrow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            OnDrawable(e.Graphics);
            listPointEditTemp = null;
            if (isResize)
            {
                DrawEditPointForLine(e.Graphics);
            }
        }

        /// <summary>
        /// Draw Arrow base on inside.
        /// </summary>
        /// <param name="g"></param>
        public void OnDrawable(Graphics g)
        {
            PointF pointStart = GetStartPointOfLine();
            PointF pointEnd = GetEndPointfOfLine();

            using (Pen _Pen = ShapeUtils.GetPenOfShape(valShape.color, penWidth, ZoomShape))
            {
                using (AdjustableArrowCap myArrow2 = new AdjustableArrowCap(5, 5))
                {
                    _Pen.CustomStartCap = myArrow2;
                    _Pen.CustomEndCap = myArrow2;
                    g.DrawLine(_Pen, pointStart, pointEnd);
                }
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
