using System;
using System.Threading.Tasks;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Utils;
using DocDrive_Windows.WebAPI;
using RestSharp;

namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Sends every GoogleAnalyticsEvent as an analytics hit (Measurement Protocol form fields) to
    /// the AnalyticsURL setting, in the background; no setting, no hits. Failures are dropped.
    /// </summary>
    public class GoogleAnalyticsService : ISubscriber<GoogleAnalyticsEvent>
    {
        public void OnEventHandler(GoogleAnalyticsEvent e)
        {
            string url = DocConfigValue.ANALYTICS_URL;
            if (string.IsNullOrEmpty(url))
                return;

            var request = new RestRequest(Method.POST);
            request.AddParameter("v", "1");
            request.AddParameter("tid", DocConfigValue.ANALYTICS_TRACKING_ID);
            request.AddParameter("cid", DeviceInfoUtils.GetUDID());
            request.AddParameter("an", DeviceInfoUtils.GetAppID());
            request.AddParameter("av", DocConfigValue.getAppVersion());
            request.AddParameter("t", e.HitType.ToString());
            switch (e.HitType)
            {
                case HitType.exception:
                    request.AddParameter("exd", e.Message);
                    request.AddParameter("exf", e.Fatal ? "1" : "0");
                    break;
                case HitType.screenview:
                    request.AddParameter("cd", e.Document + " " + e.NumberPage);
                    request.AddParameter("sc", e.SessionStart ? "start" : "end");
                    break;
                default:
                    request.AddParameter("ec", e.Category);
                    request.AddParameter("ea", e.Action);
                    request.AddParameter("el", e.Label);
                    if (e.Value != null)
                        request.AddParameter("ev", Convert.ToString(e.Value));
                    break;
            }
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
