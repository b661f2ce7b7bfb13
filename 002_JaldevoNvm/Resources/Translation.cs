namespace Jaldevo.Nvm.Controls.Main
{
	/// <summary>Texts of the folder tab in the user's language.</summary>
	public static partial class Translation
	{
		/// <summary>The application resource text for text (text itself when there is none).</summary>
		public static string Translate(string text) => text.Translate();
	}
}
