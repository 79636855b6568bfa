namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Document status.
    /// </summary>
    public enum DOCSTATUS
    {
        VALID = 0,
        EXPIRED = 1
    }
}
