namespace DocDrive_Windows.Operation
{
    /// <summary>
    /// A place in a document: from a link with the program's URI scheme, or a page kept in the
    /// viewer's history. page is a page label, index a page number.
    /// </summary>
    public class URLRet
    {
        public string scheme { get; set; }
        public string content { get; set; }
        public string page { get; set; }
        public string index { get; set; }
        public string warn { get; set; }
        public string shelfId { get; set; }
        public string documentKey { get; set; }

        public URLRet(string scheme, string content, string page, string index, string warn, string shelfId, string documentKey)
        {
            this.scheme = scheme;
            this.content = content;
            this.page = page;
            this.index = index;
            this.warn = warn;
            this.shelfId = shelfId;
            this.documentKey = documentKey;
        }
    }
}
