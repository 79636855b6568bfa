using System.IO;
using DocDrive_Windows;
using DocDrive_Windows.Database;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Service;
using DocDrive_Windows.WebAPI;

namespace DocDrive.Tests.App.Web
{
    /// <summary>What Program.Main sets up before the first call, and a sign-in as the login form makes it.</summary>
    public static class WebSession
    {
        public static void Begin()
        {
            if (Program.EventAggregator == null)
                Program.EventAggregator = new EventAggregator();
            if (DLog.Writer == null)
                DLog.DocLogInit();
            Directory.CreateDirectory(CommonConst.BOOK_DIR);
            MasterServices.SessionManager.InitSession();
            new LocalDB().createTables();
        }

        /// <summary>Signs in through AccountAPI.Login and stores the key as AccountManager does; the key, or null.</summary>
        public static string SignIn(string loginId, string loginKey)
        {
            string authKey = null;
            new AccountAPI().Login(null, loginId, loginKey, response =>
            {
                authKey = response.authkey;
                MasterServices.SessionManager.UpdateSessionAsLoginSuccess(response.authkey);
            }, (url, error) => { }).Wait();
            return authKey;
        }
    }
}
