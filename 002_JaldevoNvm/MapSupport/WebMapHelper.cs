using System.Drawing;
using Jaldevo.Geo.Types;
using Jaldevo.WebMap.Types;

namespace Jaldevo.Nvm.Helpers
{
    /// <summary>Option templates for the map objects; callers copy them with NewPointOption/NewPolygonOption.</summary>
    public static partial class WebMapHelper
    {
        public static PointOption GetPointOption(double size, Color? color = null, Color? haloColor = null, IconType iconType = IconType.Round,
            string title = "", TitleAlignment titleAlignment = TitleAlignment.CENTER, Color? titleColor = null, Font titleFont = null,
            bool titleHide = false, bool titleShowOnFocus = true, double rotate = 0, bool hideOnLowerLevel = true, bool hideOnUnFocusLevel = true)
            => new PointOption(size, color, haloColor, iconType, title, titleAlignment, titleColor, titleFont, titleHide, titleShowOnFocus,
                rotate, hideOnLowerLevel, hideOnUnFocusLevel);

        public static PolygonOption GetPolygonOption(double strokeWeight)
            => new PolygonOption { StrokeWeight = strokeWeight, lineColor = Color.Gray, brushColor = Color.FromArgb(60, Color.Gray) };
    }
}
