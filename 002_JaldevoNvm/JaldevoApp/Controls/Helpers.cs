using System;
using System.Windows;
using System.Windows.Input;
using Jaldevo.App.Dialogs;
using Jaldevo.Nvm.Types;

namespace Jaldevo.App.Controls
{
	public static partial class KeyboardHelper
	{
		/// <summary>True while Ctrl, Shift, Alt or the Windows key is down.</summary>
		public static bool IsModifierKeyDown()
		{
			return Keyboard.Modifiers != ModifierKeys.None;
		}
	}

	public static partial class FocusHelper
	{
		/// <summary>Tab moves the focus from <paramref name="current"/> to <paramref name="next"/>, Shift+Tab to <paramref name="previous"/>.</summary>
		public static void HandleTabNavigation(UIElement current, KeyEventArgs e, UIElement previous, UIElement next)
		{
			if (e == null || e.Key != Key.Tab || current == null || !current.IsKeyboardFocusWithin)
				return;
			UIElement target = (Keyboard.Modifiers & ModifierKeys.Shift) != 0 ? previous : next;
			if (target == null)
				return;
			target.Focus();
			e.Handled = true;
		}
	}

	/// <summary>Message boxes of a control, owned by the window that holds it; texts with arguments are formatted first.</summary>
	public static partial class MessageBoxUtility
	{
		public static bool ShowQuestion(DependencyObject control, string message, params object[] args)
		{
			return MessageDialog.Confirm(MessageBoxHelper.Format(message, args), GetWindow(control));
		}

		public static void ShowWarning(DependencyObject control, string message, params object[] args)
		{
			MessageDialog.Show(MessageBoxHelper.Format(message, args), GetWindow(control), MessageDialogType.Warning);
		}

		private static Window GetWindow(DependencyObject control)
		{
			return control as Window ?? (control == null ? null : Window.GetWindow(control));
		}
	}
}
