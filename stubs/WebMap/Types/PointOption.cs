// Stands in for the web map renderer: how a point (icon and title) is drawn. A record, so callers copy it with `with`.
using System.Drawing;
using Jaldevo.Geo.Types;

namespace Jaldevo.WebMap.Types
{
    public partial record PointOption
    {
        public PointOption()
        {
        }

        public PointOption(double iconSize, Color? backgroundColor, Color? borderColor, IconType iconType, string title,
            TitleAlignment titleAlignment, Color? titleColor, Font titleFont, bool titleHide, bool titleShowOnFocus,
            double rotate, bool hideOnLowerLevel, bool hideOnUnFocusLevel)
        {
            IconSize = iconSize;
            BackgroundColor = backgroundColor;
            BorderColor = borderColor;
            IconType = iconType;
            Title = title;
            TitleAlignment = titleAlignment;
            TitleBackgroundColor = titleColor;
            TitleFont = titleFont;
            IsTitleVisible = !titleHide;
        }

        public PointOption(double size, Color? iconColor, Color? titleColor, IconType iconType, string title, TitleAlignment titleAlign,
            Font titleFont, bool showTitle, bool detachTitleFromPoint, int zIndex, bool anchorPointAtGeoLocation)
        {
            IconSize = size;
            BackgroundColor = iconColor;
            TitleBackgroundColor = titleColor;
            IconType = iconType;
            Title = title;
            TitleAlignment = titleAlign;
            TitleFont = titleFont;
            IsTitleVisible = showTitle;
        }

        public string Address { get; set; }
        public double IconSize { get; set; }
        public IconType IconType { get; set; }
        /// <summary>Fill colour of the icon.</summary>
        public Color? BackgroundColor { get; set; }
        public Color? BorderColor { get; set; }
        public string Title { get; set; }
        public TitleAlignment TitleAlignment { get; set; }
        /// <summary>Colour of the title text.</summary>
        public Color? TitleBackgroundColor { get; set; }
        public Font TitleFont { get; set; }
        public bool IsTitleVisible { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public bool IsClickable { get; set; }
        public bool IsFaded { get; set; }
        public string WebMapSymbolTemplateCode { get; set; }

        /// <summary>A copy of this option with another title.</summary>
        public PointOption NewPointOption(string title) => this with { Title = title };

        /// <summary>A copy of this option with another title; the template itself is left as it is.</summary>
        public PointOption SetTitle(string title) => this with { Title = title };

        public void SetIconType(IconType iconType) => IconType = iconType;

        public void SetIconColor(Color color) => BackgroundColor = color;
    }
}
