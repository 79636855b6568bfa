/*
 * Sync states; None is the default value, 0.
 */
namespace DocDrive_Windows.Service
{
    public enum SyncStatus
    {
        None,
        Completed,
        Running
    }
}
