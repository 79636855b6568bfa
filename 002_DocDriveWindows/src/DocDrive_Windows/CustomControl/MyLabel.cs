using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Label that knows the shelf item it belongs to, so a press on it can drag the whole item.
    /// </summary>
    public class MyLabel : Label, IControl
    {
        public Control Root { get; set; }
    }
}
