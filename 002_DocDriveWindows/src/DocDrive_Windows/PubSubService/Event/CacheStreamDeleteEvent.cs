namespace DocDrive_Windows.PubSubService.Event
{
    /// <summary>
    /// The cached stream of the document with this key is gone: viewers showing it reload.
    /// </summary>
    public class CacheStreamDeleteEvent
    {
        public string Key { get; set; }
    }
}
