using System.Collections.Generic;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.WebAPI.WebResponse;

namespace DocDrive_Windows.PubSubService.Event
{
    /// <summary>
    /// Asks DataSyncService to sync the bookmarks/markers/shapes of one shelf with the server.
    /// </summary>
    public class SyncEvent
    {
        public List<BookMarkPost> BookMarks { get; set; }
        public List<DocumentResponse> Docs { get; set; }
        public string ShelfId { get; set; }
        public int Srvat { get; set; }
    }
}
