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
    }
}
