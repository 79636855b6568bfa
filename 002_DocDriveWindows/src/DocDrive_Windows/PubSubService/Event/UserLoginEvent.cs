namespace DocDrive_Windows.PubSubService.Event
{
    /// <summary>
    /// A user login finished (the bookshelf is being shown).
    /// </summary>
    public class UserLoginEvent
    {
        public bool IsSuccess { get; set; }
    }
}
