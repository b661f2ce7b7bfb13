using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Jaldevo.App.Windows
{
	/// <summary>A small caption shown at the mouse for a few seconds (one at a time).</summary>
	public static partial class CaptionPopup
	{
		private static readonly TimeSpan ShowTime = TimeSpan.FromSeconds(3);
		private static Popup popup;
		private static DispatcherTimer timer;

		/// <summary>The text <see cref="ShowPopup"/> shows.</summary>
		public static string Caption { get; set; }

		/// <summary>Shows <see cref="Caption"/> at the mouse; an empty caption closes the popup.</summary>
		public static void ShowPopup()
		{
			if (popup == null)
			{
				popup = new Popup { Placement = PlacementMode.Mouse, AllowsTransparency = true, StaysOpen = true, IsHitTestVisible = false };
				timer = new DispatcherTimer { Interval = ShowTime };
				timer.Tick += (s, e) =>
				{
					timer.Stop();
					popup.IsOpen = false;
				};
			}
			popup.IsOpen = false;
			timer.Stop();
			if (string.IsNullOrEmpty(Caption))
				return;
			popup.Child = new Border
			{
				Background = SystemColors.InfoBrush,
				BorderBrush = SystemColors.ActiveBorderBrush,
				BorderThickness = new Thickness(1),
				Padding = new Thickness(6, 2, 6, 2),
				Child = new TextBlock { Text = Caption, Foreground = SystemColors.InfoTextBrush },
			};
			popup.IsOpen = true;
			timer.Start();
		}
	}
}
