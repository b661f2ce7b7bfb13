// Stands in for the web map renderer: its stock colours and option factories.
using System.Drawing;
using Jaldevo.Geo.Types;
using Jaldevo.WebMap.Types;

namespace Jaldevo.WebMap
{
    public static partial class WebMapControlEnvironment
    {
        public static readonly Color WhiteColor = Color.White;
        public static readonly Color RedColor = Color.FromArgb(230, 30, 30);
        public static readonly Color OrangeColorRed = Color.FromArgb(255, 69, 0);
        public static readonly Color YellowColor = Color.FromArgb(255, 215, 0);
        public static readonly Color PinkColor = Color.FromArgb(255, 105, 180);
        public static readonly Color PurpleColor = Color.FromArgb(128, 0, 128);
        public static readonly Color BlueColor = Color.FromArgb(30, 110, 230);
        /// <summary>The blue given by its number code 0xFF0000FF.</summary>
        public static readonly Color BlueColorNumberCode = Color.FromArgb(unchecked((int)0xFF0000FF));

        /// <summary>
        /// Builds a point option. A fontSize above 0 replaces the size of the given font.
        /// </summary>
        public static PointOption CreatePointOption(double size, Color? iconColor = null, Color? borderColor = null,
            IconType iconType = IconType.Round, string title = "", TitleAlignment titleAlignment = TitleAlignment.Start,
            Color? titleColor = null, Font font = null, bool titleHide = false, bool titleShowOnFocus = true,
            double rotate = 0, bool hideOnLowerLevel = true, bool hideOnUnFocusLevel = true, float fontSize = 0)
        {
            if (font != null && fontSize > 0)
            {
                font = new Font(font.FontFamily, fontSize, font.Style);
            }

            return new PointOption(size, iconColor, borderColor, iconType, title, titleAlignment, titleColor, font,
                titleHide, titleShowOnFocus, rotate, hideOnLowerLevel, hideOnUnFocusLevel);
        }

        public static CircleOption CreateCircleOption(double weight, Color color, LineStyle lineStyle, int zIndex, double radius)
            => new CircleOption(weight, color, lineStyle, zIndex, radius);
    }
}
