/*
 * Enumerates account states, with values following declaration order from 0 for NOAuth to 6 for
 * LOGIN_FAILED.
 */
namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Account Status
    /// </summary>
    public enum ACCOUNT_STATUS
    {
        NOAuth,
        AUTHED,
        EXPIRED,
        LIMITED_DEVIVE_OVER,
        INVALID_GRANT,
        GUEST,
        LOGIN_FAILED
    }
}
