namespace DocDrive_Windows.Model.WebResponse
{
    /// <summary>
    /// A document entry of a user shelf: the document's key and the shelf it was taken from.
    /// </summary>
    public class DocumentInfo
    {
        public string key { get; set; }
        public int source_shelf_id { get; set; }
    }
}
