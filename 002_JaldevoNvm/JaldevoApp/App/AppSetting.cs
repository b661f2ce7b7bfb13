using System.Windows;
using Jaldevo.App.Dialogs;

namespace Jaldevo.App.App
{
	/// <summary>Application-wide settings of the framework.</summary>
	public static partial class Setting
	{
		/// <summary>Base address of the ECA list pages.</summary>
		public static string EcaListInfoUrl { get; set; } = Jaldevo.Nvm.DataCenter.Config.BaseUri.AbsoluteUri;

		/// <summary>True opens the ECA list in the system's web browser instead of a dialog.</summary>
		public static bool EcaListInfoUseWebBrowser { get; set; }
	}

	/// <summary>Routes messages of the program to the user.</summary>
	public static partial class Router
	{
		/// <summary>Shows the message owned by <paramref name="owner"/>; returns the button text, or null when dismissed.</summary>
		public static string ConfirmMessage(string message, Window owner, MessageDialogType type)
		{
			return MessageDialog.Show(message, owner, type);
		}
	}
}
