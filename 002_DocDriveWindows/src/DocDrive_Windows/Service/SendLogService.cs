using System;
using System.Threading.Tasks;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.WebAPI;
using Parser;
using RestSharp;

namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Posts every SendLogData record as JSON, with the API headers, to the service-log server
    /// (LogServerURL setting + APIManager.LOG_PATH), in the background; no setting, no posts.
    /// Failures are dropped.
    /// </summary>
    public class SendLogService : ISubscriber<SendLogData>
    {
        public void OnEventHandler(SendLogData e)
        {
            if (string.IsNullOrEmpty(DocConfigValue.LOG_SERVER_URL))
                return;

            string url = DocConfigValue.LOG_SERVER_URL + APIManager.LOG_PATH;
            var request = APIManager.GetDefaulRestRequest(Method.POST, "application/json");
            request.AddParameter("application/json", JParser.SerializeObject(e), ParameterType.RequestBody);
            Task.Run(() =>
            {
                try
                {
                    APIManager.CreateRestClientWithProxy(url).Execute(request);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            });
        }
    }
}
