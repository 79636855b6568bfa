using System.Drawing;
using MetroFramework;

namespace DocDrive_Windows.Operation
{
    /// <summary>
    /// Theme of the windows: the bar colour of the loaded shelf (ControlsUtils.GetBarColor), read by
    /// every form when it applies its colours. The default is the blue used before a shelf is known.
    /// </summary>
    public class ThemseManager
    {
        public static Color THEMES_COLOR { get; set; } = MetroColors.Blue;

        public static MetroColorStyle THEMES_COLOR_STYLE { get; set; } = MetroColorStyle.Blue;

        public static MetroColorStyle THEMES_COLOR_TITLE_BAR { get; set; } = MetroColorStyle.Blue;

        /// <summary>
        /// Colour of the document titles under the covers, on the shelf background.
        /// </summary>
        public static Color TEXT_COLOR_GROUP_COVER { get; set; } = Color.Black;
    }
}
