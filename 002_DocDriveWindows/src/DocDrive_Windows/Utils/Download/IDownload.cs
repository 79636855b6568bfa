/*
 * Contract for a download item that registers, updates from a DownloaderState, manages mouse-down
 * handlers and exposes a response ID.
 */
using static DocDrive_Windows.DocConfig.DownloaderState;
using System;
using System.Windows.Forms;

namespace DocDrive_Windows.Utils.Download
{
    public interface IDownload
    {
        void register();
        void unregister();
        void updateUI(DocConfig.DownloaderState sender, EventArgs e);
        void setMouseDown(MouseEventHandler e);
        void removeMouseDown(MouseEventHandler e);
        string getDocumentResponseID { get; }

    }
}
