using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Jaldevo.App.Dialogs
{
	/// <summary>
	/// Shows a web page in a window (a WPF WebBrowser), or in the system's web browser when asked to or when the
	/// WebBrowser control cannot be built.
	/// </summary>
	public partial class BrowserDialog : Window
	{
		private readonly string url;
		private readonly string postData;
		private readonly string headers;
		private readonly bool useSystemBrowser;
		private WebBrowser browser;
		private bool showTitleBar = true;

		public BrowserDialog(string url) : this(url, null, false, null)
		{
		}

		public BrowserDialog(Uri url, string postData, bool useSystemBrowser, string headers) : this(url?.AbsoluteUri, postData, useSystemBrowser, headers)
		{
		}

		/// <param name="url">The page.</param>
		/// <param name="postData">Form data to post to the page; null for a plain GET.</param>
		/// <param name="useSystemBrowser">True opens the page in the system's web browser instead of this window.</param>
		/// <param name="headers">Extra HTTP headers (CR/LF separated); may be null.</param>
		public BrowserDialog(string url, string postData, bool useSystemBrowser, string headers = null)
		{
			this.url = url;
			this.postData = postData;
			this.useSystemBrowser = useSystemBrowser;
			this.headers = headers;
			Width = 1024;
			Height = 768;
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			PreviewKeyDown += OnPreviewKeyDown;
		}

		/// <summary>Shown when the page cannot be loaded.</summary>
		public string ContentUrlFailMessage { get; set; } = "The page could not be loaded.";

		/// <summary>Shown when the WebBrowser control cannot be built (the page then opens in the system's browser).</summary>
		public string WebBrowserConstructFailMessage { get; set; } = "The web browser could not be started.";

		/// <summary>Blocks F5 / Ctrl+R.</summary>
		public bool DisableReloadKey { get; set; } = true;

		/// <summary>Blocks the back/forward keys (Alt+Left/Right, Backspace, browser keys).</summary>
		public bool DisableNavigationKey { get; set; } = true;

		public bool ShowTitleBar
		{
			get => showTitleBar;
			set
			{
				showTitleBar = value;
				WindowStyle = value ? WindowStyle.SingleBorderWindow : WindowStyle.None;
			}
		}

		/// <summary>Builds a dialog for the page; the caller shows it.</summary>
		public static BrowserDialog Open(string url, string postData, bool useSystemBrowser, string headers)
		{
			return new BrowserDialog(url, postData, useSystemBrowser, headers);
		}

		public new void Show()
		{
			if (Prepare())
				base.Show();
		}

		public new bool? ShowDialog()
		{
			return Prepare() ? base.ShowDialog() : false;
		}

		/// <summary>Builds the browser and starts loading; false when the page went to the system's browser instead.</summary>
		private bool Prepare()
		{
			if (browser != null)
				return true;
			if (string.IsNullOrWhiteSpace(url) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
			{
				MessageDialog.Show(ContentUrlFailMessage, Owner, MessageDialogType.Warning);
				return false;
			}
			if (useSystemBrowser)
				return !OpenInSystemBrowser(uri);
			try
			{
				browser = new WebBrowser();
			}
			catch (Exception)
			{
				MessageDialog.Show(WebBrowserConstructFailMessage, Owner, MessageDialogType.Warning);
				OpenInSystemBrowser(uri);
				return false;
			}
			browser.Navigated += (s, e) =>
			{
				if (string.IsNullOrEmpty(Title) && browser.Document != null)
					Title = uri.Host;
			};
			Content = browser;
			try
			{
				byte[] data = postData == null ? null : System.Text.Encoding.UTF8.GetBytes(postData);
				browser.Navigate(uri, null, data, headers);
			}
			catch (Exception)
			{
				MessageDialog.Show(ContentUrlFailMessage, Owner, MessageDialogType.Warning);
				return false;
			}
			return true;
		}

		private bool OpenInSystemBrowser(Uri uri)
		{
			try
			{
				Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
				return true;
			}
			catch (Exception)
			{
				MessageDialog.Show(ContentUrlFailMessage, Owner, MessageDialogType.Warning);
				return false;
			}
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			Key key = e.Key == Key.System ? e.SystemKey : e.Key;
			bool reload = key == Key.F5 || key == Key.BrowserRefresh || (key == Key.R && Keyboard.Modifiers == ModifierKeys.Control);
			bool navigation = key == Key.BrowserBack || key == Key.BrowserForward
				|| ((key == Key.Left || key == Key.Right) && Keyboard.Modifiers == ModifierKeys.Alt);
			if ((reload && DisableReloadKey) || (navigation && DisableNavigationKey && !(e.OriginalSource is TextBoxBase)))
				e.Handled = true;
			else if (key == Key.Escape)
				Close();
		}
	}
}
