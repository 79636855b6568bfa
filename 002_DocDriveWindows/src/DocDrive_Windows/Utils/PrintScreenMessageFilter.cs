using System.Windows.Forms;

namespace DocDrive_Windows.Utils
{
    class PrintScreenMessageFilter : IMessageFilter
    {
        public bool PreFilterMessage(ref Message WM)
        {
            if (((int)WM.WParam & 0xFFFF) == 44)
            {
                Clipboard.Clear();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
