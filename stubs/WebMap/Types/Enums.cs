// Stands in for the web map renderer: the symbol, alignment and line kinds it draws with.
namespace Jaldevo.WebMap.Types
{
    public enum IconType
    {
        Round,
        Triangle,
        Ship,
        Anchor,
        SolidFlag,
        C_HORIZONTAL,
        Circle_Hole_Dot,
        CircleWithoutTitle,
        EcaSearchCircleWithoutTitle,
        Typhoon,
        TyphoonArrow,
        TyphoonForecast,
        TropicalDepression,
        TypoonGlowingBlueCircle,
        TypoonGlowingBluePinkCircle,
        TypoonGlowingRedCircle,
        TypoonGlowingRedPinkCircle
    }

    /// <summary>Zoom range of the base map; points outside it are not drawn.</summary>
    public enum MapZoomLevel
    {
        Min = 0,
        Max = 19
    }

    /// <summary>Zoom levels the program gives to special groups of points.</summary>
    public enum ExtraZoomLevel
    {
        MajorPortCode = 3
    }

    /// <summary>Keys under which the program asks for its named layers.</summary>
    public static partial class KeyNames
    {
        public const string TargetLayer = "TargetLayer";
        public const string LabelLayer = "LabelLayer";
        public const string PolygonLayer = "PolygonLayer";
        public const string IceLineLayer = "IceLineLayer";
        public const string AisHistoryLayer = "AisHistoryLayer";
        public const string VoyageVesselLayer = "VoyageVesselLayer";
        public const string IceDangerSeaIconLayer = "IceDangerSeaIconLayer";
    }
}

namespace Jaldevo.Geo.Types
{
    public enum TitleAlignment
    {
        Start,
        CENTER,
        CB,
        Right,
        RightBottom,
        LeftTop,
        TopCenter
    }

    public enum LineStyle
    {
        Default,
        Solid,
        Dash,
        DashArray
    }
}
