using System.Drawing;

namespace BraviDor.UI.Entities
{
    /// <summary>
    /// The console's palette. Methods rather than properties, so every call hands out a fresh
    /// <see cref="Color"/> value.
    /// </summary>
    public static class AMColors
    {
        /// <summary>
        /// Accent blue: text of a hovered item and the frame colour of borderless forms.
        /// </summary>
        public static Color Color1()
        {
            return Color.FromArgb(0, 114, 198);
        }

        /// <summary>
        /// Pale blue behind a hovered button or tab.
        /// </summary>
        public static Color Color2()
        {
            return Color.FromArgb(232, 239, 249);
        }

        /// <summary>
        /// Light blue of a selected tab or tree node and of a hovered item's border.
        /// </summary>
        public static Color Color3()
        {
            return Color.FromArgb(213, 225, 242);
        }

        /// <summary>
        /// Mid blue border of a hovered pop-out menu item.
        /// </summary>
        public static Color Color6()
        {
            return Color.FromArgb(164, 191, 229);
        }

        /// <summary>
        /// Default text colour.
        /// </summary>
        public static Color FontColor()
        {
            return Color.FromArgb(43, 87, 154);
        }

        /// <summary>
        /// Secondary text colour, used for values next to their labels.
        /// </summary>
        public static Color FontColorLight()
        {
            return Color.FromArgb(110, 134, 170);
        }
    }
}
