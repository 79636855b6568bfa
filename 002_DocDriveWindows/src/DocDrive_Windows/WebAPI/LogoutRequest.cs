/*
 * Runs logout on a new thread: it stops the shared downloads, deletes download references, waits
 * for disposal, sends the logout request and then publishes LogOutEvent.
 */
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Utils.Download;
using System;
using System.Threading;

namespace DocDrive_Windows.WebAPI
{
    public class LogoutRequest
    {
        public static string LOGOUT_PATH = "logout";

        public void Execute()
        {
            Thread th = new Thread(new ThreadStart(DoWork));
            th.Start();
        }

        public void DoWork()
        {
            DownloadAll.Instance.downloading?.Clear();
            DownloadAll.Instance.Dispose();
            Operation.SessionManager.isDownloadAll(false);

            DownloadReferences.Delete();

            // wait until Downloading is disposed
            while (DownloadAll.Instance.Disposed == false)
            {

            }
            
            string url = APIManager.GetServerURL() + LOGOUT_PATH;
            try
            {
                // Any error from the logout request is ignored, so LogOutEvent is published even
                // when the server call fails.
                Request.GetDefaulRestRequest(url, "GET");
            }
            catch (Exception){ }
            Thread.Sleep(100);

            Program.EventAggregator.PublishEvent(new LogOutEvent());
        }
    }
}
