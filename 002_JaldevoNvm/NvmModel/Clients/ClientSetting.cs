using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Client.System
{
	/// <summary>The program's setting groups by scope, for XAML (JaldevoApp markup extension).</summary>
	public static partial class Setting
	{
		public static object General() => UserSettings.Instance.General;
		public static object Client() => UserSettings.Instance;
		public static object Server() => DataCenter.Config;
		public static object Global() => NvmConfig.Shared;
		public static object Custom() => UserSettings.Instance.Personal;
		public static object User() => Jaldevo.Server.NvmServer.Shared.Session;
	}
}
