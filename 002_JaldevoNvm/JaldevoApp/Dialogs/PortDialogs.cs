using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.App.Dialogs
{
	/// <summary>Finds a port of the port list by name, second name, UN/LOCODE or abbreviation.</summary>
	public partial class FindPortDialog : BaseWindow
	{
		private const int MaxShown = 200;
		private readonly TextBox searchBox = new TextBox();
		private readonly ListBox portList = new ListBox { Height = 280, DisplayMemberPath = "Key" };
		private readonly IEnumerable<Port> ports;

		public FindPortDialog() : this(null)
		{
		}

		/// <param name="ports">The ports to search; null searches the program's port list.</param>
		public FindPortDialog(IEnumerable<Port> ports)
		{
			this.ports = ports ?? Config.Ports;
			Title = "Find Port";
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			searchBox.TextChanged += (s, e) => Search();
			searchBox.PreviewKeyDown += (s, e) =>
			{
				if (e.Key == Key.Down && portList.Items.Count > 0)
				{
					portList.SelectedIndex = Math.Min(portList.SelectedIndex + 1, portList.Items.Count - 1);
					e.Handled = true;
				}
			};
			portList.MouseDoubleClick += (s, e) =>
			{
				if (Accept())
					DialogLayout.Close(this, true);
			};
			var body = new DockPanel();
			DockPanel.SetDock(searchBox, Dock.Top);
			searchBox.Margin = new Thickness(0, 0, 0, 8);
			body.Children.Add(searchBox);
			body.Children.Add(portList);
			body.MinWidth = 360;
			DialogLayout.Build(this, body, Accept);
			Loaded += (s, e) => searchBox.Focus();
			Search();
		}

		/// <summary>The chosen port (after OK).</summary>
		public Port SelectedPort { get; private set; }

		/// <summary>Same as <see cref="SelectedPort"/>.</summary>
		public Port Port => SelectedPort;

		private void Search()
		{
			string text = searchBox.Text.Trim();
			IEnumerable<Port> found = (ports ?? Enumerable.Empty<Port>()).Where(p => p != null && Matches(p, text));
			portList.ItemsSource = found.OrderBy(p => p.Name, StringComparer.CurrentCultureIgnoreCase).Take(MaxShown)
				.Select(p => new KeyValuePair<string, Port>(p.GetName(true, true), p)).ToList();
			if (portList.Items.Count > 0)
				portList.SelectedIndex = 0;
		}

		private static bool Matches(Port port, string text)
		{
			if (text.Length == 0)
				return true;
			CompareInfo compare = CultureInfo.CurrentCulture.CompareInfo;
			foreach (string value in new[] { port.Name, port.Port2, port.UnLocode, port.Abbreviation })
			{
				if (!string.IsNullOrEmpty(value) && compare.IndexOf(value, text, CompareOptions.IgnoreCase) >= 0)
					return true;
			}
			return false;
		}

		private bool Accept()
		{
			if (!(portList.SelectedItem is KeyValuePair<string, Port> item))
			{
				ShowWarning("Select a port.");
				return false;
			}
			SelectedPort = item.Value;
			return true;
		}
	}

	/// <summary>Shows the details of a port.</summary>
	public partial class PortInfoDialog : BaseWindow
	{
		private readonly Grid details = new Grid();

		public PortInfoDialog()
		{
			Title = "Port Information";
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			SizeToContent = SizeToContent.WidthAndHeight;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			var close = new Button { Content = "Close", MinWidth = 72, IsCancel = true, IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
			close.Click += (s, e) => Close();
			var panel = new StackPanel { Margin = new Thickness(12) };
			panel.Children.Add(details);
			panel.Children.Add(close);
			Content = panel;
		}

		public Port Port { get; private set; }

		public void SetPort(Port port)
		{
			Port = port;
			Title = port?.Name ?? "Port Information";
			var rows = new List<(string, UIElement)>();
			if (port != null)
			{
				void Add(string label, string value)
				{
					if (!string.IsNullOrEmpty(value))
						rows.Add((label, new TextBlock { Text = value, VerticalAlignment = VerticalAlignment.Center }));
				}
				Add("Name", port.Name);
				Add("Local name", port.Port2);
				Add("UN/LOCODE", port.UnLocode);
				Add("Abbreviation", port.Abbreviation);
				Add("Nation", port.NationCode);
				Add("Position", CoordinateDialog.FormatLatitude(port.Latitude) + " " + CoordinateDialog.FormatLongitude(port.Longitude));
				Add("UTC offset", FormatOffset(port.UtcOffset));
				Add("ECA", port.IsEca ? "Yes" : "No");
			}
			Grid grid = DialogLayout.Rows(rows.ToArray());
			details.Children.Clear();
			details.Children.Add(grid);
		}

		private static string FormatOffset(TimeSpan offset)
		{
			return (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString(@"hh\:mm", CultureInfo.InvariantCulture);
		}
	}
}
