namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Download All State.
    /// </summary>
    public enum DownloadAllState : byte
    {
        None,
        Preparing,
        Started
    }
}
