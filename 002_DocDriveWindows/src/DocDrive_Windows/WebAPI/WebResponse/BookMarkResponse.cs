using System.Collections.Generic;

namespace DocDrive_Windows.WebAPI.WebResponse
{
    /// <summary>
    /// Reply of the sync call: every bookmark, marker, shape and fdf entry of a shelf.
    /// </summary>
    public class BookMarkResponse
    {
        public List<BookMark> list { get; set; }
    }

    /// <summary>
    /// One synced entry; path is "docKey/markType/id", value the JSON of a ValPageMark, ValMarker
    /// or ValShape (empty when the entry was deleted).
    /// </summary>
    public class BookMark
    {
        public string key { get; set; }
        public string shelf_id { get; set; }
        public string path { get; set; }
        public string value { get; set; }
    }

    public class BookMarkPost
    {
        public string key { get; set; }
        public string path { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// Body of the sync call: the local changes of one shelf since the server time srvat.
    /// </summary>
    public class BookMarkPostResponse
    {
        public List<BookMarkPost> list { get; set; }
        public string shelf_id { get; set; }
        public int srvat { get; set; }
    }

    public class ValPageMark
    {
        public string text { get; set; }
        public string pagelabel { get; set; }
        public int text_base64 { get; set; }
    }

    public class ValMarker
    {
        public string key { get; set; }
        public int page { get; set; }
        public string pageLabel { get; set; }
        public string point { get; set; }
        public string range { get; set; }
        public int color { get; set; }
        public string @string { get; set; }
        public int text_base64 { get; set; }
    }

    public class ValShape
    {
        public string key { get; set; }
        public int page { get; set; }
        public string pageLabel { get; set; }
        public string rect { get; set; }
        public string pnt1 { get; set; }
        public string pnt2 { get; set; }
        public string points { get; set; }
        public string text { get; set; }
        public int text_base64 { get; set; }
        public int pattern { get; set; }
        public int color { get; set; }
        public int font_size { get; set; }
        public bool font_bold { get; set; }
        public bool font_italic { get; set; }
    }

    public class OrderResponse
    {
        public List<string> order { get; set; }
    }

    /// <summary>
    /// Reply of usershelf/sync_shelf_info; shelves holds the JSON text of the synced shelf list.
    /// </summary>
    public class SyncResponse
    {
        public string shelves { get; set; }
    }
}
