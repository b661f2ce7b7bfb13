// One-call proxies of Translations, the binding extension and the map colours.
using Jaldevo.Geo.Types;

/// <summary>The key part of a message id in Translations.</summary>
internal static partial class ModelResolver { public static string GetKey(IViewModelSource messageId) => messageId?.ToString(); }

/// <summary>The key part of a query id in Translations.</summary>
internal static partial class SingletonHolder267 { public static string GetKey(IElementSource queryId) => queryId?.ToString(); }

/// <summary>The text of an id that Translations has no entry for: the id's own text.</summary>
internal static partial class FallbackResolver { public static string GetText(object id) => id?.ToString(); }

/// <summary>The user's option groups, for {JaldevoApp} bindings.</summary>
internal static partial class SingletonHolder273 { public static object GetValue() => Jaldevo.Nvm.Types.OptionManager.Shared; }

/// <summary>True when the user's map colour scheme is the dark one.</summary>
internal static partial class SharedHolder243 { public static bool IsDarkTheme() => MapOptionHlp.MapOptions.SkinType == MapSkinType.Black; }
