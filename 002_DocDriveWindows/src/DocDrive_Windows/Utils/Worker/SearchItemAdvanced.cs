namespace DocDrive_Windows.Utils.Worker
{
    /// <summary>
    /// Search hit of an advanced (AND/OR) search: also holds the word that was found.
    /// </summary>
    public class SearchItemAdvanced : SearchItem
    {
        public string HighlightText { get; set; }
    }
}
