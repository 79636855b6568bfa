/*
 * Downloads a URL synchronously to a local file path. Any exception is shown to the user in a
 * message box instead of being thrown, so the method returns normally either way.
 */
using System;
using System.Windows.Forms;
using System.Net;

namespace DocDrive_Windows.Service {
    public class DocumentService {
        public static void DownLoadFile(String URL, String storage)  {            
            try {
                using (WebClient webClient = new WebClient()) {
                    webClient.DownloadFile(URL, storage);
                }
            } catch (Exception e) {
                MessageBox.Show(e.ToString());
            }
        }
    }
}
