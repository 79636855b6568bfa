using Evviria.PDF;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// One cached page of the open document: its index, the loaded page and its text page.
    /// </summary>
    public class PageUtils
    {
        public int IndexPage { get; set; }

        public Page PageDocument { get; set; }

        public TextPage TextPageDocument { get; set; }
    }
}
