using DocDrive_Windows.Model.WebResponse;

namespace DocDrive_Windows.PubSubService.Event
{
    /// <summary>
    /// A guest login finished; BookShelfData holds the sample shelves.
    /// </summary>
    public class GuestLogin
    {
        public BookShelfResponse BookShelfData { get; set; }
        public bool IsSuccess { get; set; }
    }
}
