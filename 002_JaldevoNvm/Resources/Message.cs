using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;

namespace Jaldevo.Nvm.Dialogs
{
	/// <summary>The program's message boxes as the dialog extensions show them.</summary>
	public static partial class Message
	{
		public static string Show(string message, Window owner, MessageDialogType type)
		{
			return MessageDialog.Show(message, owner, type);
		}

		/// <summary>A Yes/No question; true for Yes.</summary>
		public static bool ShowAsk(string message, Window owner)
		{
			return MessageDialog.Confirm(message, owner);
		}

		/// <summary>A question whose default button is buttonContent; returns the chosen button's text (null when closed).</summary>
		public static string ShowCustomAsk(string message, Window owner, MessageDialogType type, string buttonContent)
		{
			return new MessageDialog { Message = message, DialogType = type, DefaultButton = buttonContent }.ShowModal(owner);
		}

		public static void ShowError(Window owner, System.Exception exception)
		{
			ExceptionHandler.Default.ExecuteDefaultHandling(owner, exception);
		}

		/// <summary>The message followed by one "name: description" line per detail.</summary>
		public static void ShowErrorDetailBox(List<(string name, string description)> details, string message, Window owner, MessageDialogType type)
		{
			var lines = new[] { message }.Concat((details ?? new List<(string name, string description)>()).Select(d => d.name + ": " + d.description));
			MessageDialog.Show(string.Join(System.Environment.NewLine, lines), owner, type);
		}

		/// <summary>A message with a "Do not show again" check box; true when it was checked.</summary>
		public static bool ShowDoNotShowAgain(string message, Window owner, MessageDialogType type)
		{
			var dialog = new MessageDialog { Message = message, DialogType = type, ShowCheckBox = true, CheckBoxText = "Do not show again" };
			dialog.ShowModal(owner);
			return dialog.IsChecked;
		}
	}
}
