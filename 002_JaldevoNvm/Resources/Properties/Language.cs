namespace Jaldevo.Nvm.Properties
{
	/// <summary>Texts of the vessel import and export windows.</summary>
	public sealed partial class Language
	{
		public static Language Default { get; } = new Language();

		public string PleaseSelectFolder => "Please select a folder.";
	}
}
