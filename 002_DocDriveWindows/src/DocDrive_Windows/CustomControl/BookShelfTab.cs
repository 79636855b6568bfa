/*
 * Extends the Metro tab page with one public flag, false by default, marking the tab as
 * all-download.
 */
using MetroFramework.Controls;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl
{
    public class BookShelfTab : MetroTabPage
    {
        /// <summary>
        /// 今のタブがすべてダウンロードか
        /// </summary>
        public bool isDownloadAll = false;
    }
}
