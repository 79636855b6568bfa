/*
 * Keeps two kinds of navigation history: a single nullable page index, and a list of URLRet
 * entries with the newest first, capped at ten. Saving an entry first removes an equal older
 * entry, so repeated pages move to the front instead of appearing twice. Removing an entry also
 * drops every newer entry before it. GetClickedContentURL builds the URLRet for a clicked page,
 * which callers can then save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using DocDrive_Windows.Model.Constant;
using Evviria.PDF;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Service;

namespace DocDrive_Windows.Operation {
    public class HistoryManager {

        /// <summary>
        /// This is the cap exposed through HISTORY_SIZE. The trim at 'Count &gt; 9' followed by one
        /// insert keeps the list at no more than ten entries.
        /// </summary>
        const int _HISTORY_SIZE = 10;

        private int? _historyPage;

        public List<URLRet> _historyList { get; set; }

        public int HISTORY_SIZE {
            get {
                return _HISTORY_SIZE;
            }
        }
        public HistoryManager() {
            _historyPage = null;
            _historyList = new List<URLRet>();
        }
        public int? HistoryPage {
            get {
                return _historyPage;
            }
            set {
                _historyPage = value;
            }
        }
        public void SaveCurrentPageToHistory(int indexPage) {
            
            // Values below -1 are ignored and the previous index is kept. The value -1 itself is
            // stored.
            if (indexPage >= -1) {
                _historyPage = indexPage;
            }
        }
        public void CleanHistory() {
            _historyPage = null;
        }
        public void SavePageToHistoryList(URLRet page, string shelfId, string documentKey) {
            if (page != null) {
                // The duplicate test uses the incoming page's own shelfId and documentKey, before
                // the override arguments are applied below.
                URLRet oldItem = _historyList.FirstOrDefault(a => a.page == page.page && a.index == page.index && a.documentKey == page.documentKey && a.warn == page.warn && a.shelfId == page.shelfId);
                if (oldItem != null) {
                    _historyList.Remove(oldItem);
                }
                // Example: with 10 entries and a new unique page, the last (oldest) entry is
                // removed, leaving 9, and the insert brings the count back to 10.
                if (_historyList.Count > 9) {
                    _historyList.RemoveAt(_historyList.Count - 1);
                }

                // The overrides change the caller's URLRet object itself, and that same object is
                // stored in the list.
                if (shelfId != null) {
                    page.shelfId = shelfId;
                }

                if (documentKey != null) {
                    page.documentKey = documentKey;
                }

                // Index 0 always holds the most recent entry.
                _historyList.Insert(0, page);
                
            }
        }
        public void SavePageToHistoryList(URLRet page) {
            SavePageToHistoryList(page, null, null);
        }
        public void RemoveHistoryPage(URLRet page) {
            if (page != null) {
                // This match compares content instead of documentKey and shelfId, so it can match
                // a different entry than the save path would.
                URLRet oldItem = _historyList
                    .FirstOrDefault(a => a.page == page.page && a.index == page.index && a.content == page.content && a.warn == page.warn);
                if (oldItem != null) {
                    int index = _historyList.IndexOf(oldItem);
                    // This removes index + 1 entries from the front. For example, a match at index
                    // 2 removes entries 0, 1 and 2, which are the match and everything newer.
                    for (int i = 0; i <= index; i++) {
                        _historyList.RemoveAt(0);
                    }
                }
            }
        }
        public void CleanHistoryList() {
            _historyList.Clear();
        }

        public static URLRet GetClickedContentURL(int currentIndex, bool isLeft, DocumentResponse _documentResponse) {
            //Case click on right, set currentPageIndex to +1
            if (!isLeft) {
                // Example: index 4 with isLeft false becomes 5, while index 4 with isLeft true
                // stays 4.
                currentIndex++;
            }

            // A left click at -1 is clamped to page 0.
            if (currentIndex < 0) {
                currentIndex = 0;
            }

            // The document name is passed without its extension, and the page index is passed as a
            // string. The shelf id and document key come from the same response.
            URLRet clickedContentURL = new URLRet(
                "",
                Path.GetFileNameWithoutExtension(_documentResponse.name),
                null,
                currentIndex.ToString(),
                null,
                _documentResponse.ShelfId,
                _documentResponse.key);

            return clickedContentURL;
        }
    }
}
