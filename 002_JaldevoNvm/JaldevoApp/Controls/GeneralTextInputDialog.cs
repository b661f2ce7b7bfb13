using System.Windows;
using System.Windows.Controls;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;

namespace Jaldevo.App.Controls
{
	/// <summary>Asks for one line of text.</summary>
	public partial class GeneralTextInputDialog : BaseWindow
	{
		private readonly TextBox input = new TextBox { MinWidth = 280 };

		public GeneralTextInputDialog(string title, string label, string text)
		{
			Title = title ?? string.Empty;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			input.Text = text ?? string.Empty;
			var body = new StackPanel();
			if (!string.IsNullOrEmpty(label))
				body.Children.Add(new TextBlock { Text = label, Margin = new Thickness(0, 0, 0, 4) });
			body.Children.Add(input);
			DialogLayout.Build(this, body, () => true);
			Loaded += (s, e) =>
			{
				input.Focus();
				input.SelectAll();
			};
		}

		public string Text => input.Text;

		/// <summary>Asks for a text; returns it (trimmed), or null when cancelled or left empty.</summary>
		public static string GetInput(string title, string label, string text, Window owner)
		{
			var dialog = new GeneralTextInputDialog(title, label, text);
			dialog.SetOwner(owner);
			if (dialog.ShowModal() != true)
				return null;
			string result = dialog.Text.Trim();
			return result.Length == 0 ? null : result;
		}
	}
}
