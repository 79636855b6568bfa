using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// PictureBox that knows the shelf item it belongs to, so a press on it can drag the whole item.
    /// </summary>
    public class MyPicture : PictureBox, IControl
    {
        public Control Root { get; set; }
    }
}
