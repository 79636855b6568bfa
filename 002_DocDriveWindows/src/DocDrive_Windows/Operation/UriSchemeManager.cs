using System;
using System.Collections.Generic;
using System.Web;
using DocDrive_Windows.UI.Main.Viewer;

namespace DocDrive_Windows.Operation
{
    /// <summary>
    /// Links with the program's URI scheme, e.g.
    /// docdrive://open?shelfId=12&amp;documentKey=abc&amp;page=iv&amp;index=3&amp;warn=1&amp;content=Title.
    /// URLSchemeList queues the links given on the command line until the bookshelf opens them.
    /// </summary>
    public class UriSchemeManager
    {
        public Queue<string> URLSchemeList { get; } = new Queue<string>();

        /// <summary>
        /// Reads a link into a URLRet; null when the text is not an absolute URI.
        /// </summary>
        public URLRet Dequeue(string url)
        {
            Uri uri;
            if (string.IsNullOrWhiteSpace(url) || !Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri))
            {
                return null;
            }
            var query = HttpUtility.ParseQueryString(uri.Query);
            return new URLRet(uri.Scheme, query["content"], query["page"], query["index"], query["warn"], query["shelfId"], query["documentKey"]);
        }

        /// <summary>
        /// Page index the link points to in the viewer's current document: its page label when
        /// given, else its index; -1 when neither is found.
        /// </summary>
        public int getPageIndex(frmViewer viewer, URLRet url)
        {
            if (!string.IsNullOrEmpty(url.page) && viewer.PageViewerControl != null)
            {
                return viewer.PageViewerControl.GetIndexOfPageLabel(url.page);
            }
            int index;
            return int.TryParse(url.index, out index) ? index : -1;
        }
    }
}
