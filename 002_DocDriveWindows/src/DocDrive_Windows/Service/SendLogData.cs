namespace DocDrive_Windows.Service
{
    /// <summary>
    /// One record for the service log (sent as JSON by SendLogService; the property names are the keys).
    /// </summary>
    public class SendLogData
    {
        public string loginid { get; set; }
        public string managementid { get; set; }
        public string org_code { get; set; }
        public string contents_code { get; set; }
        public string created_at { get; set; }
        public string log_type { get; set; }
        public string event_type { get; set; }
        public string Event { get; set; }
        public string os_version { get; set; }
        public string app_version { get; set; }
        public string tenant_name { get; set; }
        public string mode { get; set; }
        public string stack_trace { get; set; }
        public string filter_name { get; set; }
        public string document_name { get; set; }
        public string page_label { get; set; }
        public string keyword { get; set; }
        public string label_title { get; set; }
        public string pageIndex { get; set; }
    }
}
