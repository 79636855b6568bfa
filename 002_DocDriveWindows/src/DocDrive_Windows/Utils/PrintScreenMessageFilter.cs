using System.Windows.Forms;

namespace DocDrive_Windows.Utils
{
    class PrintScreenMessageFilter : IMessageFilter
    {
        public bool PreFilterMessage(ref Message WM)
        {
            // Keys.Snapshot (VK_SNAPSHOT, 44) is the print-screen key in a key message; in a WM_CHAR it is a typed ','.
            if ((WM.Msg == 0x100 || WM.Msg == 0x101 || WM.Msg == 0x104 || WM.Msg == 0x105) && ((int)WM.WParam & 0xFFFF) == (int)Keys.Snapshot)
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
