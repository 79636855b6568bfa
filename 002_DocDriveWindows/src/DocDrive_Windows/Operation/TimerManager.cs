/*
 * Tracks how long the app has been offline, using a Unix-seconds timestamp stored on the first
 * session row. When the network is reachable, updateExpirationTimer refreshes that timestamp and
 * runs the offline cache. Otherwise it checks the elapsed time. Once more than TIMECHECK seconds
 * have passed, the account is marked expired if the stored user expiry has been reached, and the
 * window then restarts. CheckExpireOfflineDocument separately compares the current time with a
 * per-document server time.
 */
using System;
using System.Linq;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Service;

namespace DocDrive_Windows.Operation {
    public class TimerManager {

        /// <summary>
        /// This is the length of the offline window in seconds: 21600 s is six hours.
        /// </summary>
        long TIMECHECK = 21600;

        public void CheckTimeOffline() {
            MasterServices.DataContextService.SafeCall(() => {
                // A session row must exist, because the member access follows FirstOrDefault
                // directly.
                var offlineTime = DBHelper.GetCurrentContext().DBSessions.FirstOrDefault().OfflineTime;
                long now = GetCurrentTime();
                // Example: an offline time of 1000 and a current time of 22700 differ by 21700,
                // which is more than 21600, so the expiry check runs. A null OfflineTime skips the
                // check.
                if (offlineTime.HasValue && now - offlineTime.Value > TIMECHECK) {
                    //Check user expired when phone offline
                    long userExpiredTime = this.getUserExpiredTime();
                    // An expiry of 0, which is also the result when the value cannot be parsed,
                    // means the account never expires here.
                    if (userExpiredTime > 0 && now >= userExpiredTime) {
                        MasterServices.AccountManager.UpdateAccountStatus(ACCOUNT_STATUS.EXPIRED);
                    }

                    // The window is restarted whether or not the account expired, so the next
                    // check waits another full period.
                    MasterServices.TimerManager.ResetTimeOffline();
                }
            });
        }

        private long getUserExpiredTime()
        {
            var dbSession = DBHelper.GetCurrentContext().DBSessions.FirstOrDefault();

            string temp = dbSession.UserExpiredTime;
            long t = 0;
            // TryParse leaves t at 0 for null, empty or non-numeric text.
            long.TryParse(temp, out t);
            return t;
        }

        public void ResetTimeOffline() {
            MasterServices.DataContextService.SafeCall(() => {
                DBHelper.GetCurrentContext().DBSessions.FirstOrDefault().OfflineTime = GetCurrentTime();
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        private long GetCurrentTime() {
            // Seconds since the Unix epoch in UTC, the same unit as the stored offline,
            // user-expiry and srvat values.
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        public void updateExpirationTimer(CustomMetroForm context = null) {
            if (Connection.CheckNet()) {
                MasterServices.TimerManager.ResetTimeOffline();
                Utils.CacheOffline.DoCache(context);
            } else {
                MasterServices.TimerManager.CheckTimeOffline();
            }
        }

        public bool CheckExpireOfflineDocument(string currentShelfID, string dockey) {
            // ToList loads every expire row into memory before filtering by document key.
            var expireDoc = MasterServices.DataContextService.SafeCall(() => {
                return DBHelper.GetCurrentContext()
                    .DBExpireDocs
                    .ToList()
                    .FirstOrDefault(a => (a.doc_key == dockey));
            });

            if (expireDoc != null) {
                long reval = 0;
                long.TryParse(expireDoc.srvat, out reval);
                // An srvat that is unparsable or not positive means the document has no expiry, so
                // the method returns false.
                if (reval > 0) {
                    return GetCurrentTime() > reval;
                }
            }
            return false;
        }
    }
}
