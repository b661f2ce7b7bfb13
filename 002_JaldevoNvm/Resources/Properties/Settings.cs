namespace Jaldevo.Nvm.Properties
{
	/// <summary>Application settings of the main program.</summary>
	public sealed partial class Settings
	{
		public static Settings Default { get; } = new Settings();

		/// <summary>Format of the report date and time columns.</summary>
		public string DateTimeFormat { get; set; } = "yyyy-MM-dd HH:mm";
	}
}
