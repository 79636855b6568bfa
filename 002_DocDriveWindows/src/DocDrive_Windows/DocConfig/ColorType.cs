using System;

namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Color Type
    /// </summary>
    public enum ColorType
    {
        Black = 0,
        Red = 1,
        Blue = 2,
        Green = 3
    }
}
