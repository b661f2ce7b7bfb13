using System;
using System.Windows;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows;

namespace Jaldevo.Nvm
{
	/// <summary>
	/// Builds the main window after a sign-in: the window (with its MainVM from XAML), placed as given but owned by no
	/// window (the sign-in window closes when the main window hides to the tray, and would take an owned window with it),
	/// and the user's folders and voyages loaded from the server.
	/// </summary>
	public partial class MainWindowLoader
	{
		private MainWindowLoader(MainWindow window, MainVM viewModel)
		{
			Window = window;
			ViewModel = viewModel;
		}

		public MainWindow Window { get; }

		public MainVM ViewModel { get; }

		public static MainWindowLoader Load(Window owner, WindowStartupLocation startupLocation)
		{
			var window = new MainWindow(new WindowPosition(null, startupLocation));
			var viewModel = window.DataContext as MainVM ?? throw new InvalidOperationException("The main window has no MainVM.");
			viewModel.Refresh();
			return new MainWindowLoader(window, viewModel);
		}
	}
}
