using System;

namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Cache Enum.
    /// </summary>
    public enum CacheType
    {
        Sort = 1
    }
}
