using System.Drawing;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Geo.Types
{
    /// <summary>The user's map options.</summary>
    public static partial class MapOptionHlp
    {
        public static MapOption MapOptions => UserSettings.Instance.MapOption;

        public static MapAreaSetting TyphoonSetting => MapOptions.TyphoonSetting;
    }

    public static partial class VesselArrow
    {
        /// <summary>The colour stored as an ARGB number; a number without alpha (0xRRGGBB) is taken as opaque.</summary>
        public static Color CastColor(int argb)
        {
            var color = Color.FromArgb(argb);
            return color.A == 0 ? Color.FromArgb(255, color) : color;
        }
    }
}
