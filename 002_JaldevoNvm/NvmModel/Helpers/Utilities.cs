using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Utilities
{
    public static partial class ColorUtility
    {
        /// <summary>Colour of "#RRGGBB" or "#AARRGGBB" (the # may be left out).</summary>
        public static Color HexToColor(string hex)
        {
            var digits = (hex ?? string.Empty).Trim().TrimStart('#');
            if ((digits.Length != 6 && digits.Length != 8) ||
                !int.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                throw new FormatException("Not a colour: " + hex);
            }
            return digits.Length == 6 ? Color.FromArgb(255, Color.FromArgb(value)) : Color.FromArgb(value);
        }
    }

    /// <summary>Colours that follow the map skin.</summary>
    public static partial class DefaultSkinUtility
    {
        /// <summary>Colour of secondary texts (names of ports and way points).</summary>
        public static Color TextSecondary => IsBlackSkin() ? Color.FromArgb(190, 190, 190) : Color.FromArgb(96, 96, 96);

        public static bool IsBlackSkin() => MapOptionHlp.MapOptions.SkinType == MapSkinType.Black;
    }

    public static partial class KeywordHelper
    {
        /// <summary>The text of a keyword from the application resources; the keyword itself when there is none.</summary>
        public static string ConvertPlaceHolder(string keyword)
            => Application.Current?.TryFindResource(keyword) as string ?? keyword;
    }

    public static partial class WebUtility
    {
        /// <summary>Address of the port information page.</summary>
        public static string PortInformationUrl { get; set; } = new Uri(DataCenter.Config.BaseUri, "port/information").AbsoluteUri;

        /// <summary>The port information page for the given query argument.</summary>
        public static string GetPortInformationUrl(string argument)
            => string.IsNullOrEmpty(PortInformationUrl) ? "about:blank" : PortInformationUrl + "?" + argument;
    }
}
