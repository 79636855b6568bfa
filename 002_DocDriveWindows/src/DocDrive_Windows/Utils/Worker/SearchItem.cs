using System.Windows.Forms;

namespace DocDrive_Windows.Utils.Worker
{
    /// <summary>
    /// One search hit: the document and page it was found on and the text around it.
    /// </summary>
    public class SearchItem
    {
        /// <summary>
        /// Title of the hit (document name or dictionary keyword).
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The text around the hit.
        /// </summary>
        public string SearchIntext { get; set; }

        /// <summary>
        /// Position of the hit in SearchIntext.
        /// </summary>
        public int Key_start { get; set; }

        /// <summary>
        /// Page text shown in the list.
        /// </summary>
        public string ShowPage { get; set; }

        /// <summary>
        /// Page index (0 based).
        /// </summary>
        public string Page { get; set; }

        public string Doc_Key { get; set; }

        public string CommentaryText { get; set; }

        public ListViewGroup Group { get; set; }

        public int ImageIndex { get; set; }
    }
}
