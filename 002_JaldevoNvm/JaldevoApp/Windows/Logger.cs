using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Jaldevo.App.Dialogs;

namespace Jaldevo.App.Windows
{
	/// <summary>
	/// The program's log: lines go to the trace listeners and to a daily file under
	/// %LocalAppData%\Jaldevo\Nvm\Logs (a failing file write is ignored).
	/// </summary>
	public static partial class Logger
	{
		private static readonly object sync = new object();

		/// <summary>The folder of the log files.</summary>
		public static string LogFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Jaldevo", "Nvm", "Logs");

		public static void Info(object message)
		{
			Write("INFO", Convert.ToString(message, CultureInfo.InvariantCulture));
		}

		public static void Error(Exception exception, params object[] messages)
		{
			var text = new StringBuilder();
			if (messages != null)
				text.Append(string.Join(" ", messages.Where(m => m != null)));
			if (exception != null)
				text.Append(text.Length > 0 ? Environment.NewLine : string.Empty).Append(exception);
			Write("ERROR", text.ToString());
		}

		private static void Write(string level, string message)
		{
			string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, message);
			Trace.WriteLine(line);
			try
			{
				lock (sync)
				{
					Directory.CreateDirectory(LogFolder);
					File.AppendAllText(Path.Combine(LogFolder, DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + ".log"), line + Environment.NewLine);
				}
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}
	}

	/// <summary>What the program does with an exception it cannot handle where it happens: log it and tell the user.</summary>
	public partial class ExceptionHandler
	{
		public static ExceptionHandler Default { get; } = new ExceptionHandler();

		public void ExecuteDefaultHandling(Window owner, Exception exception)
		{
			if (exception == null)
				return;
			Logger.Error(exception, owner?.GetType().Name);
			MessageDialog.Show(exception.Message, owner, MessageDialogType.Error);
		}
	}

	/// <summary>Short message boxes owned by a window.</summary>
	public static partial class MessageBoxEx
	{
		public static void ShowInfoMessage(Window owner, string message)
		{
			MessageDialog.Show(message, owner, MessageDialogType.Information);
		}
	}

	/// <summary>Warnings and information owned by a window.</summary>
	public static partial class MessageHelper
	{
		public static void ShowWarning(Window owner, string message)
		{
			MessageDialog.Show(message, owner, MessageDialogType.Warning);
		}

		public static void ShowInformation(Window owner, string message)
		{
			MessageDialog.Show(message, owner, MessageDialogType.Information);
		}
	}

	/// <summary>Yes/No questions owned by a window.</summary>
	public static partial class Framework
	{
		/// <summary>True for Yes.</summary>
		public static bool ShowConfirmYesNoMessage(string message, Window owner)
		{
			return MessageDialog.Confirm(message, owner);
		}
	}

	/// <summary>Texts of the user interface by key.</summary>
	public static partial class UniString
	{
		/// <summary>The string resource of the application with this key, or the key itself when there is none.</summary>
		public static string Key(string key)
		{
			if (string.IsNullOrEmpty(key))
				return string.Empty;
			return Application.Current?.TryFindResource(key) as string ?? key;
		}
	}

	/// <summary>Marks a control that raises the map's events (used as the owner type of their dependency properties).</summary>
	public partial interface IEventControl
	{
	}

	/// <summary>Raised when a dialog is confirmed; a listener may set Cancel to keep it open.</summary>
	public delegate void FinishEventHandler(object sender, System.ComponentModel.CancelEventArgs e);

	/// <summary>A voyage manager window (only one set of them may be open).</summary>
	public partial interface IManagerWindow
	{
		/// <summary>Raised when the user signs out from the window.</summary>
		event EventHandler SignOut;

		/// <summary>Raised when the window's voyage starts monitoring.</summary>
		event EventHandler MonitoringStarted;
	}
}
