using System;
using System.Windows;
using System.Windows.Controls;

namespace Jaldevo.App.Dialogs
{
	/// <summary>Builds the plain layout of the framework's small dialogs: content above OK/Cancel buttons.</summary>
	internal static partial class DialogLayout
	{
		/// <summary>Sets the window's content to <paramref name="body"/> with OK and Cancel below; OK runs <paramref name="accept"/>.</summary>
		public static void Build(Window window, UIElement body, Func<bool> accept, string okText = "OK")
		{
			window.SizeToContent = SizeToContent.WidthAndHeight;
			window.ResizeMode = ResizeMode.NoResize;
			window.ShowInTaskbar = false;
			if (window.WindowStartupLocation == WindowStartupLocation.Manual)
				window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			var ok = new Button { Content = okText, MinWidth = 72, IsDefault = true, Margin = new Thickness(8, 0, 0, 0) };
			var cancel = new Button { Content = "Cancel", MinWidth = 72, IsCancel = true, Margin = new Thickness(8, 0, 0, 0) };
			ok.Click += (s, e) =>
			{
				if (accept == null || accept())
					Close(window, true);
			};
			var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
			buttons.Children.Add(ok);
			buttons.Children.Add(cancel);
			var panel = new DockPanel { Margin = new Thickness(12), LastChildFill = true };
			DockPanel.SetDock(buttons, Dock.Bottom);
			panel.Children.Add(buttons);
			panel.Children.Add(body);
			window.Content = panel;
		}

		/// <summary>Closes the window with the result (a plain close when it was not shown modally).</summary>
		public static void Close(Window window, bool result)
		{
			try
			{
				window.DialogResult = result;
			}
			catch (InvalidOperationException)
			{
				window.Close();
			}
		}

		/// <summary>A two-column grid of labelled rows.</summary>
		public static Grid Rows(params (string label, UIElement editor)[] rows)
		{
			var grid = new Grid();
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star), MinWidth = 200 });
			for (int i = 0; i < rows.Length; i++)
			{
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				var label = new TextBlock { Text = rows[i].label, Margin = new Thickness(0, 4, 8, 4), VerticalAlignment = VerticalAlignment.Center };
				Grid.SetRow(label, i);
				grid.Children.Add(label);
				if (rows[i].editor is FrameworkElement element)
					element.Margin = new Thickness(0, 4, 0, 4);
				Grid.SetRow(rows[i].editor, i);
				Grid.SetColumn(rows[i].editor, 1);
				grid.Children.Add(rows[i].editor);
			}
			return grid;
		}
	}
}
