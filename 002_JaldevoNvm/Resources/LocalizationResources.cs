namespace Jaldevo.Nvm
{
	/// <summary>Texts of the sign-in window.</summary>
	public static partial class LocalizationResources
	{
		public const string MsgLogIn = "Sign In";
	}
}
