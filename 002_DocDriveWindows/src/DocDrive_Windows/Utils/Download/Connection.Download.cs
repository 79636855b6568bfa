using System;
using System.IO;
using System.Net;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.WebAPI;
using RestSharp;

namespace DocDrive_Windows.Utils.Download
{
    /// <summary>
    /// File transfer from the server's download path: GET doc.DownLoadURL with the API headers into
    /// BOOK_DIR + doc.file. The bytes go to "&lt;file&gt;.download" first and the file takes its
    /// name when complete (a video is encrypted into its "@AE" name); an interrupted transfer
    /// resumes from what is there (Range).
    /// </summary>
    public partial class Connection
    {
        private const int BUFFER_SIZE = 0x10000;
        public const string PARTIAL_EXTENSION = ".download";

        /// <summary>
        /// Downloads doc's file and waits for it. With changeState the document's State and Percent
        /// follow the transfer (shelf items show them). Returns false when the server refused the
        /// file or the transfer failed.
        /// </summary>
        public bool StartDownload(DocumentResponse doc, bool changeState)
        {
            if (doc == null || string.IsNullOrEmpty(doc.file))
            {
                return false;
            }
            // A stored video's name carries "@AE" (FileUtils.CheckExists adds it); the server's does not.
            string file = doc.file.Replace("@AE", "");
            if (string.IsNullOrEmpty(doc.DownLoadURL))
            {
                doc.DownLoadURL = APIManager.BuildStringRequestURL(APIManager.GetServerURL() + BookshelfService.DOWNLOAD_BOOK_PATH, "?file=" + file);
            }
            string target = CommonConst.BOOK_DIR + file;
            string partial = target + PARTIAL_EXTENSION;
            try
            {
                long done = File.Exists(partial) ? new FileInfo(partial).Length : 0;
                HttpWebRequest request = CreateRequest(doc.DownLoadURL);
                if (done > 0)
                {
                    request.AddRange(done);
                    if (changeState) doc.State = DownloaderState.Resume;
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response.StatusCode != HttpStatusCode.PartialContent)
                    {
                        done = 0;
                    }
                    long total = response.ContentLength < 0 ? doc.size : done + response.ContentLength;
                    if (changeState) doc.State = DownloaderState.Working;
                    using (Stream input = response.GetResponseStream())
                    using (FileStream output = new FileStream(partial, done > 0 ? FileMode.Append : FileMode.Create, FileAccess.Write))
                    {
                        byte[] buffer = new byte[BUFFER_SIZE];
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            if (DownloadAll.Instance.isInterrupted || DownloadAll.Instance.Cancelling
                                || doc.State == DownloaderState.Deleting || doc.State == DownloaderState.Deleted)
                            {
                                return false;
                            }
                            output.Write(buffer, 0, read);
                            done += read;
                            doc.NumberOfByteDownloaded = done;
                            if (changeState && total > 0)
                            {
                                doc.Percent = (int)Math.Min(100, done * 100 / total);
                            }
                        }
                    }
                }
                if (file.ToLower().EndsWith("mp4"))
                {
                    // Videos come plain and are stored encrypted under the "@AE" name.
                    CustomFileStream plain = FileStreamManager.GetFileStream(partial, FileMode.Open, doc.key);
                    bool encrypted = plain != null && plain.EcryptedFile(target.Insert(target.LastIndexOf('.'), "@AE"), doc.key);
                    FileStreamManager.CloseFileStream(plain);
                    return encrypted;
                }
                if (File.Exists(target))
                {
                    File.Delete(target);
                }
                File.Move(partial, target);
                return true;
            }
            catch (WebException ex)
            {
                // A refused file (an error status) leaves nothing behind; a broken connection keeps
                // the partial file for the next try.
                if (ex.Response != null)
                {
                    ex.Response.Close();
                    FileUtils.deleteFileSafety(partial);
                }
                Console.WriteLine(ex);
                return false;
            }
            catch (IOException ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        private static HttpWebRequest CreateRequest(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            foreach (Parameter header in APIManager.GetDefaulRestRequest(Method.GET, null).Parameters)
            {
                if (header.Type == ParameterType.HttpHeader && header.Value != null
                    && !WebHeaderCollection.IsRestricted(header.Name))
                {
                    request.Headers[header.Name] = header.Value.ToString();
                }
            }
            try
            {
                IWebProxy proxy = APIManager.GetProxySetting();
                if (proxy != null)
                    request.Proxy = proxy;
            }
            catch
            {
            }
            return request;
        }
    }
}
