using System;

namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Application Type
    /// </summary>
    public enum ApplicationType
    {
        NON_FDF,
        FDF
    }
}
