using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jaldevo.App.Dialogs
{
	/// <summary>The kind of a <see cref="MessageDialog"/>; it picks the icon text and the buttons.</summary>
	public enum MessageDialogType
	{
		OK,
		Ok = OK,
		Information,
		Question,
		Warning,
		Error,
		YesNo,
		Answer,
	}

	/// <summary>
	/// The program's message box: a caption, a message, buttons chosen by <see cref="DialogType"/> and an
	/// optional check box. <see cref="Result"/> is the text of the button that closed it (null when closed otherwise).
	/// </summary>
	public partial class MessageDialog : Window
	{
		public const string Yes = "Yes", No = "No", OK = "OK", Cancel = "Cancel";

		private readonly TextBlock captionText = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 8), TextWrapping = TextWrapping.Wrap };
		private readonly TextBlock messageText = new TextBlock { TextWrapping = TextWrapping.Wrap, MaxWidth = 480 };
		private readonly CheckBox checkBox = new CheckBox { Margin = new Thickness(0, 8, 0, 0), Visibility = Visibility.Collapsed };
		private readonly StackPanel buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };

		public MessageDialog()
		{
			SizeToContent = SizeToContent.WidthAndHeight;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			MinWidth = 280;
			var panel = new StackPanel { Margin = new Thickness(16) };
			panel.Children.Add(captionText);
			panel.Children.Add(messageText);
			panel.Children.Add(checkBox);
			panel.Children.Add(buttonPanel);
			Content = panel;
			KeyDown += (s, e) => { if (e.Key == Key.Escape) Close(); };
			Loaded += (s, e) => BuildButtons();
		}

		public string Caption { get; set; }

		public string Message { get; set; }

		public MessageDialogType DialogType { get; set; } = MessageDialogType.OK;

		public bool ShowCheckBox { get; set; }

		public string CheckBoxText { get; set; }

		/// <summary>The state of the check box when the dialog closed.</summary>
		public bool IsChecked { get; set; }

		/// <summary>The button pre-selected when the dialog opens (its text); null picks the first one.</summary>
		public string DefaultButton { get; set; }

		/// <summary>Button texts shown in place of those of <see cref="DialogType"/>; null keeps the type's buttons.</summary>
		public IList<string> Buttons { get; set; }

		/// <summary>The text of the button that closed the dialog; null when closed by Escape or the title bar.</summary>
		public string Result { get; private set; }

		/// <summary>The buttons this dialog type shows.</summary>
		public static IList<string> GetButtons(MessageDialogType type)
		{
			switch (type)
			{
				case MessageDialogType.Question:
				case MessageDialogType.YesNo:
					return new[] { Yes, No };
				case MessageDialogType.Answer:
					return new[] { Yes, No, Cancel };
				default:
					return new[] { OK };
			}
		}

		private void BuildButtons()
		{
			if (string.IsNullOrEmpty(Title))
				Title = DialogType == MessageDialogType.YesNo || DialogType == MessageDialogType.Answer ? MessageDialogType.Question.ToString() : DialogType.ToString();
			captionText.Text = Caption;
			captionText.Visibility = string.IsNullOrEmpty(Caption) ? Visibility.Collapsed : Visibility.Visible;
			messageText.Text = Message;
			checkBox.Content = CheckBoxText;
			checkBox.IsChecked = IsChecked;
			checkBox.Visibility = ShowCheckBox ? Visibility.Visible : Visibility.Collapsed;
			buttonPanel.Children.Clear();
			IList<string> buttons = Buttons ?? GetButtons(DialogType);
			foreach (string text in buttons)
			{
				var button = new Button { Content = text, MinWidth = 72, Margin = new Thickness(8, 0, 0, 0), IsDefault = DefaultButton == null ? text == buttons[0] : text == DefaultButton };
				button.Click += (s, e) => CloseWith(text);
				buttonPanel.Children.Add(button);
				if (button.IsDefault)
					button.Focus();
			}
		}

		private void CloseWith(string result)
		{
			Result = result;
			IsChecked = checkBox.IsChecked == true;
			Close();
		}

		/// <summary>Shows the dialog modally and returns <see cref="Result"/>.</summary>
		public string ShowModal(Window owner)
		{
			if (owner != null && owner != this && owner.IsLoaded)
				Owner = owner;
			else
				WindowStartupLocation = WindowStartupLocation.CenterScreen;
			ShowDialog();
			return Result;
		}

		public static string Show(string message, Window owner)
		{
			return Show(message, owner, MessageDialogType.Information);
		}

		public static string Show(string message, Window owner, MessageDialogType type)
		{
			return new MessageDialog { Message = message, DialogType = type }.ShowModal(owner);
		}

		/// <summary>Shows a dialog titled <paramref name="title"/> with <paramref name="caption"/> above the message.</summary>
		public static string Show(string title, string message, Window owner, MessageDialogType type, string caption)
		{
			return new MessageDialog { Title = title ?? string.Empty, Caption = caption, Message = message, DialogType = type }.ShowModal(owner);
		}

		/// <summary>Asks a Yes/No question; true for Yes.</summary>
		public static bool Confirm(string message, Window owner)
		{
			return Show(message, owner, MessageDialogType.Question) == Yes;
		}

		public static bool Confirm(Window owner, string message)
		{
			return Confirm(message, owner);
		}

		/// <summary>Asks a Yes/No question with <paramref name="defaultButton"/> pre-selected; returns the button text or null.</summary>
		public static string ShowYesNo(Window owner, string message, string defaultButton)
		{
			return new MessageDialog { Message = message, DialogType = MessageDialogType.YesNo, DefaultButton = defaultButton }.ShowModal(owner);
		}
	}

	public static partial class MessageDialogExtensions
	{
		/// <summary>
		/// Shows <paramref name="message"/> under this caption; returns the button text or null. A message of answers
		/// separated by '|' (a choice) gives the buttons in place of the text.
		/// </summary>
		public static string ShowMessage(this string caption, Window owner, MessageDialogType type, string message)
		{
			string[] answers = (message ?? string.Empty).Split('|');
			return answers.Length > 1
				? new MessageDialog { Caption = caption, DialogType = type, Buttons = answers }.ShowModal(owner)
				: new MessageDialog { Caption = caption, Message = message, DialogType = type }.ShowModal(owner);
		}
	}
}
