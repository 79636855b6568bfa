/*
 * Colour styles with explicit values: Default is -1, outside the 0 to 13 range used by the named
 * colours.
 */
namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Docdrive Color Style
    /// </summary>
    public enum DocdriveColorStyle
    {
        Default = -1,
        Black = 0,
        White = 1,
        Silver = 2,
        Blue = 3,
        Green = 4,
        Lime = 5,
        Teal = 6,
        Orange = 7,
        Brown = 8,
        Pink = 9,
        Magenta = 10,
        Purple = 11,
        Red = 12,
        Yellow = 13
    }
}
