/*
 * Text label laid over another shape: it takes the owner's ValShape and zoom, sizes itself to the
 * measured extent of the shape's text, and centres itself on the owner's current bounds. The text
 * is stored as Base64-encoded UTF-8 and measured with a font of the shape's size times the zoom,
 * with the bold and italic flags applied. Placement is recomputed at construction, before every
 * paint and in UpdateBoundsShape, so an owner that has moved or resized is followed the next time
 * any of these runs.
 */
using DocDrive_Windows.WebAPI.WebResponse;
using DocDrive_Windows.Utils.Shape;
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DrawingPoint = System.Drawing.Point;
using DrawingSize = System.Drawing.Size;
using DrawingRectangleF = System.Drawing.RectangleF;
using System.Web;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// ShapeText inherits from ShapeBase.
    /// </summary>
    class ShapeText : ShapeBase
    {
        private ShapeBase shapeBase;
        /// <summary>
        /// Constructor.
        /// </summary>
        public ShapeText(ValShape valShape, ShapeBase shapeBase)
        {
            Margin = new Padding(0, 0, 0, 0);
            Padding = new Padding(0, 0, 0, 0);
            this.valShape = valShape;
            this.shapeBase = shapeBase;



            // The zoom is copied once here; the font size used for measuring is multiplied by this
            // value.
            this.ZoomShape = shapeBase.ZoomShape;

            UpdateBounds(shapeBase.Bounds.Location, shapeBase.Bounds.Size);

            // Disabled, so the label takes no mouse or keyboard input itself.
            Enabled = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Placement is refreshed before painting, so the label follows its owner without an
            // explicit call.
            UpdateBounds(shapeBase.Bounds.Location, shapeBase.Bounds.Size);
            base.OnPaint(e);
        }
        /// <summary>
        /// UpdateBoundsShape where user update size shape.
        /// </summary>
        public void UpdateBoundsShape()
        {
            UpdateBounds(shapeBase.Bounds.Location, shapeBase.Bounds.Size);
        }
        /// <summary>
        /// UpdateBounds where user update size textBox's . 
        /// </summary>
        /// <param name="location">Point</param>
        /// <param name="size">Size</param>
        private void UpdateBounds(Point location, Size size)
        {
            // A null text gives a zero size; otherwise width and height come from MeasureString,
            // e.g. font_size 12 at zoom 1.5 is measured at 18.
            if (valShape.text != null)
            {
                SizeShape = new SizeF(GetMinWidth(), GetMinHeight());
            }
            else
            {
                SizeShape = new SizeF(0, 0);
            }
            PointF newLocation = new PointF(GetLocationX(location), GetLocationY(location));
            LocationShape = newLocation;
        }

        /// <summary>
        /// Calculate Height To Draw.
        /// </summary>
        /// <returns>Float</returns>
        private float GetMinHeight()
        {
            SizeF measureString = new SizeF();
            using (Font font = ShapeUtils.GetFont(valShape.font_size * ZoomShape, valShape.font_bold, valShape.font_italic))
            {
                using (Graphics graphics = this.CreateGraphics())
                {
                    // The text is decoded from Base64 UTF-8 before measuring;
                    // Convert.FromBase64String throws FormatException on input that is not valid
                    // Base64.
                    var text = Encoding.UTF8.GetString(Convert.FromBase64String(valShape.text));
                    measureString = graphics.MeasureString(text , font);
                }
            }
            return measureString.Height;
        }
        /// <summary>
        /// Calculate Width To Draw.
        /// </summary>
        /// <returns>Float</returns>
        private float GetMinWidth()
        {
            SizeF measureString = new SizeF();
            using (Font font = ShapeUtils.GetFont(valShape.font_size * ZoomShape, valShape.font_bold, valShape.font_italic))
            {
                using (Graphics graphics = this.CreateGraphics())
                {
                    var text = Encoding.UTF8.GetString(Convert.FromBase64String(valShape.text));
                    measureString = graphics.MeasureString(text , font);
                }
            }
            return measureString.Width;
        }
        /// <summary>
        /// Caculator locationX
        /// </summary>
        /// <param name="location">Point</param>
        /// <returns>Float</returns>
        private float GetLocationX(Point location)
        {
            // Centres horizontally using integer halves: owner X 100, owner width 80 and label
            // width 30 give 100 + 40 − 15 = 125.
            return shapeBase.Location.X + (shapeBase.Width / 2) - (this.Width / 2);
        }
        /// <summary>
        /// Caculator locationY
        /// </summary>
        /// <param name="location">Point</param>
        /// <returns>Float</returns>
        private float GetLocationY(Point location)
        {
            return shapeBase.Location.Y + (shapeBase.Height / 2) - (this.Height / 2);
        }
    }
}
