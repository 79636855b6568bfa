namespace DocDrive_Windows.Service
{
    /// <summary>
    /// Service held by MasterServices.DBService; the code calls nothing on it (the database is
    /// reached through DBHelper and SyncDataContextService).
    /// </summary>
    public class DatabaseService
    {
    }
}
