namespace Jaldevo.Nvm.Dialogs
{
	/// <summary>Texts of the AIS dialogs.</summary>
	public static partial class ResourceStrings
	{
		public const string Err_NullParent = "The parent window is missing.";
	}
}
