// One-call proxies of the binding extension and the map colours.
using Jaldevo.Geo.Types;

/// <summary>The user's option groups, for {JaldevoApp} bindings.</summary>
internal static partial class SingletonHolder273 { public static object GetValue() => Jaldevo.Nvm.Types.OptionManager.Shared; }

/// <summary>True when the user's map colour scheme is the dark one.</summary>
internal static partial class SharedHolder243 { public static bool IsDarkTheme() => MapOptionHlp.MapOptions.SkinType == MapSkinType.Black; }
