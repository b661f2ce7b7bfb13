using System.Globalization;

namespace Jaldevo.Nvm
{
	/// <summary>The user's interface language.</summary>
	public static partial class Localize
	{
		public static CultureInfo Langueage => CultureInfo.CurrentUICulture;
	}

	public static partial class LocalizeExtensions
	{
		/// <summary>The two-letter language code of the culture (e.g. "en").</summary>
		public static string ToLanguageCode(this CultureInfo culture) => culture.TwoLetterISOLanguageName;
	}
}
