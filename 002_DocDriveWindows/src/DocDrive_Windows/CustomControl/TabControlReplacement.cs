using MetroFramework.Controls;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Tab strip of the bookshelf window: one tab per shelf, the tab's Name holding the shelf id and
    /// its Tag the ShelfInfo.
    /// </summary>
    public class TabControlReplacement : MetroTabControl
    {
        public TabControlReplacement()
        {
            this.DoubleBuffered = true;
        }
    }
}
