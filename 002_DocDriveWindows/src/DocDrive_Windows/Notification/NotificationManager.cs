using System;
using System.Threading.Tasks;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.WebAPI;
using RestSharp;

namespace DocDrive_Windows.Notification
{
    /// <summary>
    /// Fetches the user's notification messages from the web API.
    /// </summary>
    public class NotificationManager
    {
        public static string NOTIFICATION_PATH = "notification";

        /// <summary>
        /// Runs the call on a pool thread, so a caller may Wait() on the UI thread; onSuccess gets
        /// the list on a 200, onFail the URL and error when the server gave no answer.
        /// </summary>
        public Task LoadMessageRequest(CustomMetroForm context, Action<ListNotification> onSuccess, Action<string, string> onFail)
        {
            return Task.Run(() => APIManager.CallAPIToObjectAsync<ListNotification>(context, null, onSuccess, onFail,
                APIManager.GetServerURL() + NOTIFICATION_PATH, Method.GET, null));
        }
    }
}
