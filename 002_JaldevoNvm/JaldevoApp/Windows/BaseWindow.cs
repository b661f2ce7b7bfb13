using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Jaldevo.App.Dialogs;

namespace Jaldevo.App.Windows
{
	/// <summary>
	/// Base class of the program's windows and dialogs: a lock that owned windows follow, a busy state,
	/// placement through <see cref="WindowPosition"/>, modal helpers and message boxes owned by the window.
	/// </summary>
	public partial class BaseWindow : Window
	{
		private bool isLocked;
		private string wTitle;
		private WindowPosition position;
		private WindowState restoreState = WindowState.Normal;

		public BaseWindow()
		{
			StateChanged += (s, e) =>
			{
				if (WindowState != WindowState.Minimized)
					restoreState = WindowState;
			};
		}

		/// <summary>Raised once, after the window's content was rendered for the first time.</summary>
		public event EventHandler ContentReady;

		/// <summary>Raised when <see cref="IsLocked"/> changes; the sender is this window.</summary>
		public event EventHandler LockedChanged;

		/// <summary>While locked, windows owned by this one disable themselves (they listen to <see cref="LockedChanged"/>).</summary>
		public bool IsLocked
		{
			get => isLocked;
			set
			{
				if (isLocked == value)
					return;
				isLocked = value;
				LockedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>Same as <see cref="IsLocked"/>.</summary>
		public bool Locked => IsLocked;

		/// <summary>True while the window works (see <see cref="SetBusy"/>).</summary>
		public bool IsBusy { get; private set; }

		/// <summary>The title the window was built with (before code changed it).</summary>
		public string WTitle => wTitle ?? Title;

		/// <summary>The owner; setting it ignores this window itself and windows not shown yet.</summary>
		public Window OwnerEx
		{
			get => Owner;
			set => SetOwner(value);
		}

		/// <summary>The position the window opens at; setting it applies it.</summary>
		public WindowPosition Position
		{
			get => position;
			set => SetWindowPosition(value);
		}

		/// <summary>A position centred on this window, for windows it opens.</summary>
		public WindowPosition CurrentPosition => GetPosition(WindowStartupLocation.CenterOwner);

		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);
			EventHandler handler = ContentReady;
			ContentReady = null;
			handler?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			if (wTitle == null)
				wTitle = Title;
		}

		#region Modal

		/// <summary>Shows the window modally over its owner (or the application's active window).</summary>
		public bool? ShowModal()
		{
			if (Owner == null)
			{
				Window active = GetActiveWindow();
				if (active != null && active != this)
					Owner = active;
				else if (WindowStartupLocation == WindowStartupLocation.CenterOwner)
					WindowStartupLocation = WindowStartupLocation.CenterScreen;
			}
			return ShowDialog();
		}

		/// <summary>Shows the window modally and runs <paramref name="onOk"/> when it closed with DialogResult true.</summary>
		public bool? ShowDialogResult(Action onOk)
		{
			bool? result = ShowModal();
			if (result == true)
				onOk?.Invoke();
			return result;
		}

		/// <summary>Same as <see cref="ShowDialogResult"/>.</summary>
		public bool? ShowResult(Action onOk)
		{
			return ShowDialogResult(onOk);
		}

		/// <summary>Same as <see cref="ShowDialogResult"/>.</summary>
		public bool? ShowDialog(Action onOk)
		{
			return ShowDialogResult(onOk);
		}

		/// <summary>Same as <see cref="ShowDialogResult"/> (the window is shown modally).</summary>
		public bool? Show(Action onOk)
		{
			return ShowDialogResult(onOk);
		}

		/// <summary>Closes the window with DialogResult false (a plain close when it is not modal).</summary>
		public void SetDialogResultCancel()
		{
			CloseDialog(this);
		}

		/// <summary>Closes <paramref name="window"/> with DialogResult false when it is modal, otherwise just closes it.</summary>
		public static void CloseDialog(Window window)
		{
			if (window == null)
				return;
			try
			{
				window.DialogResult = false;
			}
			catch (InvalidOperationException)
			{
				window.Close();
			}
		}

		/// <summary>The result of a modal window; setting it on a window shown without ShowDialog just closes it.</summary>
		public new bool? DialogResult
		{
			get => base.DialogResult;
			set
			{
				try
				{
					base.DialogResult = value;
				}
				catch (InvalidOperationException)
				{
					// A window already closed (no source left) is left alone.
					if (PresentationSource.FromVisual(this) != null)
						Close();
				}
			}
		}

		#endregion

		#region Position and size

		public void SetOwner(Window owner)
		{
			if (owner != null && owner != this && owner.IsLoaded)
				Owner = owner;
		}

		/// <summary>Applies <paramref name="windowPosition"/> to <paramref name="window"/> (this window when null).</summary>
		public void SetWindowPosition(WindowPosition windowPosition, Window window = null)
		{
			window = window ?? this;
			if (window == this)
				position = windowPosition;
			windowPosition?.Apply(window);
		}

		public void ApplyWindowPosition(WindowPosition windowPosition)
		{
			SetWindowPosition(windowPosition);
		}

		public void InitializePosition(WindowPosition windowPosition)
		{
			SetWindowPosition(windowPosition);
		}

		public void SetLocation(WindowPosition windowPosition)
		{
			SetWindowPosition(windowPosition);
		}

		public void SetLocation(WindowStartupLocation startupLocation)
		{
			WindowStartupLocation = startupLocation == WindowStartupLocation.CenterOwner && Owner == null ? WindowStartupLocation.CenterScreen : startupLocation;
		}

		/// <summary>Sets the width; NaN leaves it as it is.</summary>
		public void SetWidth(double width)
		{
			if (!double.IsNaN(width) && width > 0)
				Width = width;
		}

		/// <summary>Sets the height; NaN leaves it as it is.</summary>
		public void SetHeight(double height)
		{
			if (!double.IsNaN(height) && height > 0)
				Height = height;
		}

		/// <summary>A position owned by this window at <paramref name="startupLocation"/>.</summary>
		public WindowPosition GetPosition(WindowStartupLocation startupLocation)
		{
			return new WindowPosition(this, startupLocation);
		}

		/// <summary>A position owned by this window at the screen point.</summary>
		public WindowPosition GetPosition(Point screenPoint, WindowPositionType type)
		{
			return new WindowPosition(this, screenPoint, type);
		}

		public WindowPosition CreateWindowPosition(Point screenPoint, WindowPositionType type)
		{
			return GetPosition(screenPoint, type);
		}

		public WindowPosition WithStartupLocation(WindowStartupLocation startupLocation)
		{
			return GetPosition(startupLocation);
		}

		/// <summary>The screen point (device-independent units) of the point (x, y) relative to <paramref name="visual"/>.</summary>
		public Point ToScreenPoint(Visual visual, double x, double y)
		{
			return WindowPosition.ToScreen(visual ?? this, new Point(x, y));
		}

		/// <summary>Same as <see cref="ToScreenPoint"/>.</summary>
		public Point GetRelativePoint(Visual visual, double x, double y)
		{
			return ToScreenPoint(visual, x, y);
		}

		/// <summary>Brings the window back from the tray or taskbar in the state it had before.</summary>
		public void Restore()
		{
			if (!IsVisible)
				Show();
			if (WindowState == WindowState.Minimized)
				WindowState = restoreState;
		}

		#endregion

		#region Busy and errors

		/// <summary>Marks the window busy (wait cursor, input still allowed) or idle.</summary>
		public void SetBusy(bool busy)
		{
			IsBusy = busy;
			Cursor = busy ? Cursors.Wait : null;
		}

		/// <summary>Writes the exception to the trace log.</summary>
		public void LogException(Exception exception)
		{
			if (exception != null)
				Logger.Error(exception, GetType().Name);
		}

		#endregion

		#region Messages

		/// <summary>Shows the text of the message key (see <see cref="UniString.Key"/>).</summary>
		public string ShowMessage(string key)
		{
			return MessageDialog.Show(UniString.Key(key), this, MessageDialogType.Information);
		}

		public string ShowMessageFormat(string format, params object[] args)
		{
			return MessageDialog.Show(string.Format(format, args), this, MessageDialogType.Information);
		}

		public void ShowInfo(string message)
		{
			MessageDialog.Show(message, this, MessageDialogType.Information);
		}

		public void ShowWarning(string message)
		{
			MessageDialog.Show(message, this, MessageDialogType.Warning);
		}

		/// <summary>Logs the exception and shows its message.</summary>
		public void ShowError(Exception exception)
		{
			LogException(exception);
			MessageDialog.Show(exception?.Message, this, MessageDialogType.Error);
		}

		/// <summary>Logs the exception and shows <paramref name="message"/> under <paramref name="title"/>.</summary>
		public void ShowError(Exception exception, string title, string message)
		{
			LogException(exception);
			MessageDialog.Show(title, message ?? exception?.Message, this, MessageDialogType.Error, null);
		}

		/// <summary>Asks a Yes/No question; true for Yes.</summary>
		public bool ShowConfirm(string message)
		{
			return MessageDialog.Confirm(message, this);
		}

		public bool ShowConfirmFormat(string format, params object[] args)
		{
			return ShowConfirm(string.Format(format, args));
		}

		/// <summary>Asks with Yes, No and Cancel under <paramref name="caption"/>; returns the button text, or null when dismissed.</summary>
		public string ShowSelection(string message, string caption)
		{
			return new MessageDialog { Caption = caption, Message = message, DialogType = MessageDialogType.Answer }.ShowModal(this);
		}

		/// <summary>Asks the Yes/No question of the message key (see <see cref="UniString.Key"/>); true for Yes.</summary>
		public bool YesNoDialog(string key)
		{
			return ShowConfirm(UniString.Key(key));
		}

		/// <summary>Asks an OK/Cancel question owned by <paramref name="owner"/>.</summary>
		public MessageBoxResult OkCancelQuestion(string message, Window owner)
		{
			return MessageDialog.Show(message, owner ?? this, MessageDialogType.Question) == MessageDialog.Yes ? MessageBoxResult.OK : MessageBoxResult.Cancel;
		}

		public void MessageInfo(string message)
		{
			ShowInfo(message);
		}

		/// <summary>Shows the information; true once it is closed, since its only answer is OK.</summary>
		public bool MessageInfoAsync(string message)
		{
			MessageDialog.Show(message, this, MessageDialogType.Information);
			return true;
		}

		/// <summary>Asks to accept the formatted message; true for Yes.</summary>
		public bool AcceptMessageAsync(string format, params object[] args)
		{
			return ShowConfirm(args == null || args.Length == 0 ? format : string.Format(format, args));
		}

		#endregion

		private static Window GetActiveWindow()
		{
			Application app = Application.Current;
			if (app == null)
				return null;
			foreach (Window window in app.Windows)
			{
				if (window.IsActive)
					return window;
			}
			return app.MainWindow != null && app.MainWindow.IsLoaded ? app.MainWindow : null;
		}
	}

	public static partial class WindowExtensions
	{
		/// <summary>The window that holds this element; for a window, its owner.</summary>
		public static Window GetParentWindow(this DependencyObject element)
		{
			return element is Window window ? window.Owner : element == null ? null : Window.GetWindow(element);
		}

		/// <summary>A position owned by this window at the screen point.</summary>
		public static WindowPosition GetWindowPosition(this Window window, Point screenPoint, WindowPositionType type)
		{
			return new WindowPosition(window, screenPoint, type);
		}

		/// <summary>True for OK or Yes.</summary>
		public static bool ok(this MessageBoxResult result)
		{
			return result == MessageBoxResult.OK || result == MessageBoxResult.Yes;
		}
	}
}
