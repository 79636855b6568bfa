namespace DocDrive_Windows.Utils.ListView
{
    /// <summary>
    /// Hands a result list from one search window on to the next (dictionary list → dictionary viewer → page viewer).
    /// </summary>
    public class ListViewUtils
    {
        /// <summary>
        /// The list of the last dictionary search whose result was opened.
        /// </summary>
        public static LazyListView ResultSet { get; set; }
    }
}
