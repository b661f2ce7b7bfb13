using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Jaldevo.App.Windows;

namespace Jaldevo.App.Dialogs
{
	/// <summary>Message boxes of the voyage windows; texts with arguments are formatted first.</summary>
	public static partial class MessageBoxHelper
	{
		public static string ShowMessage(string message, Window owner, MessageDialogType type)
		{
			return MessageDialog.Show(message, owner, type);
		}

		public static void ShowMessageInformation(Window owner, string message, params object[] args)
		{
			MessageDialog.Show(Format(message, args), owner, MessageDialogType.Information);
		}

		public static void ShowMessageError(Window owner, string message, params object[] args)
		{
			MessageDialog.Show(Format(message, args), owner, MessageDialogType.Error);
		}

		/// <summary>A Yes/No question; true for Yes.</summary>
		public static bool ShowMessageQuestion(Window owner, string message, params object[] args)
		{
			return MessageDialog.Confirm(Format(message, args), owner);
		}

		/// <summary>Asks with the buttons <paramref name="buttons"/> names (several joined by "_"); returns the text of the one clicked, or null when dismissed.</summary>
		public static string ShowMessageSelection(Window owner, string message, string buttons)
		{
			return new MessageDialog { Message = message, DialogType = MessageDialogType.Answer, Buttons = buttons.Split('_') }.ShowModal(owner);
		}

		/// <summary>Logs the exception and tells the user that <paramref name="operation"/> failed.</summary>
		public static void ShowUnhandledExceptionMessage(Exception exception, string message, string operation)
		{
			Logger.Error(exception, operation, message);
			Window owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
			MessageDialog.Show(Format(message, new object[] { operation }), owner, MessageDialogType.Error);
		}

		internal static string Format(string message, object[] args)
		{
			if (message == null || args == null || args.Length == 0)
				return message;
			try
			{
				return string.Format(message, args);
			}
			catch (FormatException)
			{
				return message + " " + string.Join(" ", args);
			}
		}
	}

	/// <summary>A short note shown over a window for a few seconds (e.g. "please wait").</summary>
	public static partial class ErrorToolTip
	{
		private static readonly TimeSpan ShowTime = TimeSpan.FromSeconds(3);

		public static void ShowInfo(Window window, string message)
		{
			if (window == null || string.IsNullOrEmpty(message))
				return;
			var popup = new Popup
			{
				PlacementTarget = window,
				Placement = PlacementMode.Center,
				AllowsTransparency = true,
				StaysOpen = false,
				Child = new Border
				{
					Background = SystemColors.InfoBrush,
					BorderBrush = SystemColors.ActiveBorderBrush,
					BorderThickness = new Thickness(1),
					Padding = new Thickness(8, 4, 8, 4),
					Child = new TextBlock { Text = message, Foreground = SystemColors.InfoTextBrush, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 },
				},
			};
			var timer = new DispatcherTimer { Interval = ShowTime };
			timer.Tick += (s, e) =>
			{
				timer.Stop();
				popup.IsOpen = false;
			};
			popup.IsOpen = true;
			timer.Start();
		}
	}
}

namespace Jaldevo.Service
{
	using Jaldevo.App.Dialogs;

	/// <summary>Message boxes owned by the application's active window.</summary>
	public static partial class MessageWindowHelper
	{
		/// <summary>
		/// Shows the message with the buttons (Yes/No or OK); returns the answer, or null when the dialog was
		/// dismissed. <paramref name="defaultResult"/> is the pre-selected button.
		/// </summary>
		public static MessageBoxResult? ShowMessage(string message, MessageBoxButton buttons, MessageBoxResult defaultResult)
		{
			Window owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
			bool yesNo = buttons == MessageBoxButton.YesNo || buttons == MessageBoxButton.YesNoCancel;
			var dialog = new MessageDialog
			{
				Message = message,
				DialogType = buttons == MessageBoxButton.YesNoCancel ? MessageDialogType.Answer : yesNo ? MessageDialogType.YesNo : MessageDialogType.OK,
				DefaultButton = defaultResult.ToString(),
			};
			switch (dialog.ShowModal(owner))
			{
				case MessageDialog.Yes:
					return MessageBoxResult.Yes;
				case MessageDialog.No:
					return MessageBoxResult.No;
				case MessageDialog.OK:
					return MessageBoxResult.OK;
				case MessageDialog.Cancel:
					return MessageBoxResult.Cancel;
				default:
					return null;
			}
		}
	}
}
