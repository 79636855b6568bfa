/*
 * BackgroundWorker for searches that adds a Tag slot for caller data, a pause flag, and constants
 * and enums describing the search type and report codes.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DocDrive_Windows.Utils.Worker
{
    public class SearchBackgroundWorker : BackgroundWorker
    {

        public enum SearchType
        {
            DICTION, NORMAL, ALL, ADVANCED
        }

        /// <summary>
        /// Report codes for the progress reports of the search; SearchStatus gives the same three
        /// values names.
        /// </summary>
        public const int REPORT_UPDATE_NUMBER = 1;
        public const int REPORT_ADD_ITEMS = 2;
        public const int REPORT_ADD_GROUP = 3;

        public enum SearchStatus
        {
            Completed = REPORT_UPDATE_NUMBER,
            FoundRecord = REPORT_ADD_ITEMS,
            InProgress = REPORT_ADD_GROUP
        }

        public object Tag { get; set; }

        /// <summary>
        /// Stored only through setPause and read through IsPause; the worker itself never checks
        /// it, so the work loop must poll it.
        /// </summary>
        private bool pause = false;

        public bool IsPause
        {
            get
            {
                return pause;
            }
        }

        public void setPause(bool p)
        {
            pause = p;
        }

    }
}
