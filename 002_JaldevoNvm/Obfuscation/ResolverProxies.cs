// One-call proxy of the map colours.
using Jaldevo.Geo.Types;

/// <summary>True when the user's map colour scheme is the dark one.</summary>
internal static partial class SharedHolder243 { public static bool IsDarkTheme() => MapOptionHlp.MapOptions.SkinType == MapSkinType.Black; }
