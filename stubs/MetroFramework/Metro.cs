// Stand-in for MetroFramework's style enums, colours and fonts (the outside MetroFramework library is not
// served by NuGet): only the values the program names.
using System.Drawing;

namespace MetroFramework
{
    public enum MetroColorStyle { Default, Black, White, Blue, Green, Orange, Red }

    public enum MetroThemeStyle { Default, Light }

    public enum MetroButtonSize { Medium, Tall }

    public enum MetroLabelSize { Medium, Tall }

    public enum MetroLabelWeight { Regular, Bold }

    public enum MetroTextBoxSize { Medium, Tall }

    public enum MetroTabControlSize { Medium }

    public enum MetroTabControlWeight { Light }

    public enum MetroProgressBarSize { Small }

    public static class MetroColors
    {
        public static Color Blue { get { return Color.FromArgb(0, 174, 219); } }

        /// <summary>The colour a style shows (the form's top band).</summary>
        internal static Color Of(MetroColorStyle style)
        {
            switch (style)
            {
                case MetroColorStyle.Black: return Color.Black;
                case MetroColorStyle.White: return Color.White;
                case MetroColorStyle.Green: return Color.Green;
                case MetroColorStyle.Orange: return Color.Orange;
                case MetroColorStyle.Red: return Color.Red;
                default: return Blue;
            }
        }
    }

    public static class MetroFonts
    {
        /// <summary>Font of the given size (pixels) and weight, on the system's sans-serif family.</summary>
        internal static Font Plain(float pixels, bool bold)
        {
            return new Font(FontFamily.GenericSansSerif, pixels, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
        }

        public static Font TabControl(MetroTabControlSize size, MetroTabControlWeight weight)
        {
            return Plain(14f, false);
        }
    }
}
