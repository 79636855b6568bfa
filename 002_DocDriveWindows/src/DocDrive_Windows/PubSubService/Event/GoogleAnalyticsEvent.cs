using DocDrive_Windows.DocConfig;

namespace DocDrive_Windows.PubSubService.Event
{
    /// <summary>
    /// One analytics hit: an event (Category/Action/Label/Value), a screen view (Document,
    /// NumberPage, SessionStart) or an exception (Message, Fatal).
    /// </summary>
    public class GoogleAnalyticsEvent
    {
        public HitType HitType { get; set; }
        public string Category { get; set; }
        public string Action { get; set; }
        public string Label { get; set; }
        public int? Value { get; set; }
        public string Document { get; set; }
        public int NumberPage { get; set; }
        public bool SessionStart { get; set; }
        public string Message { get; set; }
        public bool Fatal { get; set; }
    }
}
