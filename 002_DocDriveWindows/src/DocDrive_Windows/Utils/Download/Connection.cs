using System;
using System.Net;
using DocDrive_Windows.WebAPI;

namespace DocDrive_Windows.Utils.Download
{
    public partial class Connection
    {
        private const int CHECK_TIMEOUT = 5000;

        /// <summary>
        /// True when the configured web API server answers at all (any HTTP status), through the
        /// proxy of proxy.ini when one is set.
        /// </summary>
        public static bool CheckNet()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(APIManager.GetServerURL());
                request.Timeout = CHECK_TIMEOUT;
                try
                {
                    IWebProxy proxy = APIManager.GetProxySetting();
                    if (proxy != null)
                        request.Proxy = proxy;
                }
                catch
                {
                }
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException e)
            {
                if (e.Response != null)
                {
                    e.Response.Close();
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
