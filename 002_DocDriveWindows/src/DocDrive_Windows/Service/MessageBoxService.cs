namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Service the start creates and keeps (Program.MessageBoxService); the code calls nothing on it.
    /// </summary>
    public class MessageBoxService
    {
    }
}
