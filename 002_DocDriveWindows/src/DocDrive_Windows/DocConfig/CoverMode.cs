namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Cover Mode.
    /// </summary>
    public enum CoverMode
    {
        Cover,
        NoCover
    }
}
