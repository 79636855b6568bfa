using System.Linq;
using DocDrive_Windows.Database;
using DocDrive_Windows.Service;

namespace DocDrive_Windows.Utils.Download
{
    /// <summary>
    /// Records which document files were fetched and how often, in the offline send table
    /// DBOfflineSendBytes (Type 2 = document).
    /// </summary>
    public class DownLoadCountByteManage
    {
        private const short TYPE_DOCUMENT = 2;
        private static DownLoadCountByteManage _instance;
        private static readonly object _lock = new object();

        private DownLoadCountByteManage()
        {
        }

        public static DownLoadCountByteManage getInstance()
        {
            lock (_lock)
            {
                return _instance ?? (_instance = new DownLoadCountByteManage());
            }
        }

        /// <summary>
        /// Records the start of the download of fileName (one row per file; a new start of the same
        /// file counts as a retry).
        /// </summary>
        public void startDowloadFile(string fileName, string url)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            MasterServices.DataContextService.SafeCall(() =>
            {
                var context = DBHelper.GetCurrentContext();
                DBOfflineSendByte row = context.DBOfflineSendBytes.ToList().FirstOrDefault(r => r.Type == TYPE_DOCUMENT && r.FileName == fileName);
                if (row == null)
                {
                    context.DBOfflineSendBytes.Add(new DBOfflineSendByte { FileName = fileName, Size = 0, RetryCount = 0, Type = TYPE_DOCUMENT });
                }
                else
                {
                    row.RetryCount++;
                }
                context.SaveChanges();
            });
        }
    }
}
