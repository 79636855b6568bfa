namespace DocDrive_Windows.PubSubService.Event
{
    /// <summary>
    /// The server logout request is done: local data is wiped.
    /// </summary>
    public class LogOutEvent
    {
    }
}
