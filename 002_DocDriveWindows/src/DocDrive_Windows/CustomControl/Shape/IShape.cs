using System.Windows.Forms;
using DocDrive_Windows.WebAPI.WebResponse;
using System.Drawing;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Utils.Shape;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// This interface defines drawing and resizing of shapes.
    /// </summary>
   public interface IShape
    {
        /// <summary>
        /// Draw.
        /// </summary>
        /// <param name="g">Graphics</param>
        void OnDrawable(Graphics g);
        /// <summary>
        /// OnResizeble.
        /// </summary>
        /// <param name="e">MouseEvenArgs</param>
        void OnResizeable(MouseEventArgs e);    
    }
}
