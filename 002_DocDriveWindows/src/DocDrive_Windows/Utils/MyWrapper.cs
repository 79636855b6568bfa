using System.Windows.Forms;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Drag data of the bookshelf's sort mode: the shelf item being moved.
    /// </summary>
    public class MyWrapper
    {
        public Control Control { get; private set; }

        public MyWrapper(Control control)
        {
            Control = control;
        }
    }
}
