namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Book Mark type
    /// </summary>
    public enum BookMarkType
    {
        pagemark = 0,
        shape = 1,
        marker = 2,
        fdf = 3,
    }
}
