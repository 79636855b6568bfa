namespace DocDrive_Windows.PubSubService.Event
{
    /// <summary>
    /// The login state changed (IsLogin: the server accepted the auth key).
    /// </summary>
    public class LoginEvent
    {
        public bool IsLogin { get; set; }
    }
}
