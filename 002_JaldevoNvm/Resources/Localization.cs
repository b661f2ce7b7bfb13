namespace Jaldevo.Nvm
{
	/// <summary>Localized texts by resource key (the key itself when there is none).</summary>
	public static partial class Localization
	{
		public static string GetString(string key) => key.GetString();
	}
}
