using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using DocDrive.Tests.App.Viewer;
using DocDrive_Windows;
using DocDrive_Windows.Database;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Service;
using DocDrive_Windows.WebAPI;
using Xunit;

namespace DocDrive.Tests.App.Web
{
    /// <summary>What Program.Main sets up before the first call, and a sign-in as the login form makes it.</summary>
    public static class WebSession
    {
        private static readonly FieldInfo SyncTask = typeof(DataSyncService).GetField("_syncTask", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly FieldInfo ShelfSyncs = typeof(DataSyncService).GetField("lstTasks", BindingFlags.NonPublic | BindingFlags.Instance);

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

        /// <summary>
        /// Until the shelf syncs that the loads started (DataSyncService.StartSyncThread) are over, with messages pumped (a sync
        /// reports to the UI thread): a test that loads shelves ends only after them, so none runs on into the next test.
        /// </summary>
        public static void WaitForSyncs()
        {
            Assert.True(ViewerSession.PumpUntil(() => ((Task)SyncTask.GetValue(MasterServices.DataSyncService))?.IsCompleted != false
                && ((IDictionary<string, Task>)ShelfSyncs.GetValue(MasterServices.DataSyncService)).Count == 0, 30000), "the shelf syncs ended");
        }
    }
}
