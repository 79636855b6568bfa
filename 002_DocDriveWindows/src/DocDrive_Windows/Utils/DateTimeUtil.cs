using System;

namespace DocDrive_Windows.Utils
{
    public class DateTimeUtil
    {
        /// <summary>
        /// Current time the way the server writes its times (srvat, expire_at): epoch seconds, UTC.
        /// </summary>
        public static long GetCurrentTimeServerType()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}
