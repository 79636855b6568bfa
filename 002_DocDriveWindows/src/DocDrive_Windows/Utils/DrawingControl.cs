using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Freezes a control's layout while many children change and lays it out and repaints it once
    /// afterwards.
    /// </summary>
    public static class DrawingControl
    {
        public static void SuspendDrawing(Control parent)
        {
            if (parent == null || parent.IsDisposed)
            {
                return;
            }
            parent.SuspendLayout();
        }

        public static void ResumeDrawing(Control parent)
        {
            if (parent == null || parent.IsDisposed)
            {
                return;
            }
            parent.ResumeLayout(true);
            parent.Refresh();
        }

        /// <summary>
        /// A buffer for the bounds of the target that is drawn on in the target's coordinates, as on Windows
        /// (Mono's buffer graphics start at the buffer's own corner).
        /// </summary>
        public static BufferedGraphics AllocateBuffer(Graphics target, Rectangle bounds)
        {
            BufferedGraphics buffer = BufferedGraphicsManager.Current.Allocate(target, bounds);
            if (buffer.Graphics.Transform.IsIdentity)
            {
                buffer.Graphics.TranslateTransform(-bounds.X, -bounds.Y);
            }
            return buffer;
        }
    }
}
