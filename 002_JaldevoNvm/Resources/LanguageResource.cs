namespace Jaldevo.Nvm.Windows
{
	/// <summary>Texts of the voyage manager window from the application resources.</summary>
	public static partial class LanguageResource
	{
		/// <summary>The text of key (the key itself when there is none).</summary>
		public static string GetText(string key) => key.GetString();
	}
}
