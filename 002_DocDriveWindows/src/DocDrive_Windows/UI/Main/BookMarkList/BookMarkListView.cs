/*
 * A ListView whose window is created with the composited extended style, so Windows double-buffers
 * its painting.
 */
using System.Windows.Forms;

namespace DocDrive_Windows.UI.Main.BookMarkList
{
    class BookMarkListView : ListView
    {
        protected override CreateParams CreateParams
        {
            get
            {
                // Starts from the base parameters, so the list view's own styles survive the OR.
                var cp = base.CreateParams;
                cp.ExStyle = cp.ExStyle | 0x02000000; // WS_EX_COMPOSITED 
                return cp;
            }
        }
    }
}
