using System;
using System.Windows;
using System.Windows.Media;

namespace Jaldevo.App.Windows
{
	/// <summary>How a window is placed against its screen point.</summary>
	public enum WindowPositionType
	{
		/// <summary>The window's top-left corner goes to the point.</summary>
		Default,
		/// <summary>The point is the mouse position; the window opens just below-right of it.</summary>
		Mouse,
		/// <summary>The point is a top-left corner inside the owner; the window is kept on the owner's screen area.</summary>
		TopLeftOwner,
		/// <summary>The window opens above the point, its bottom-left corner at the point.</summary>
		Upper,
	}

	/// <summary>
	/// Where a window opens: an owner window plus either a startup location (e.g. CenterOwner) or a screen point
	/// (in device-independent units) placed as <see cref="Type"/> says.
	/// </summary>
	public partial class WindowPosition
	{
		private const double MouseOffset = 16;

		public WindowPosition(Window owner, WindowStartupLocation startupLocation)
		{
			Owner = owner;
			StartupLocation = startupLocation;
		}

		public WindowPosition(Window owner, Point position, WindowPositionType type)
		{
			Owner = owner;
			Point = position;
			Type = type;
			StartupLocation = WindowStartupLocation.Manual;
		}

		/// <summary>The owner window (may be null).</summary>
		public Window Owner { get; }

		/// <summary>Same as <see cref="Owner"/>.</summary>
		public Window Window => Owner;

		/// <summary>The screen point, or null when the window is placed by <see cref="StartupLocation"/>.</summary>
		public Point? Point { get; }

		/// <summary>Same as <see cref="Point"/>.</summary>
		public Point? Position => Point;

		public WindowPositionType Type { get; } = WindowPositionType.Default;

		public WindowStartupLocation StartupLocation { get; }

		/// <summary>The left edge for a window placed at the point (the owner's left edge, or 0, without a point).</summary>
		public double Left => Point?.X ?? Owner?.Left ?? 0;

		/// <summary>The top edge for a window placed at the point (the owner's top edge, or 0, without a point).</summary>
		public double Top => Point?.Y ?? Owner?.Top ?? 0;

		public Point? GetPoint()
		{
			return Point;
		}

		public WindowStartupLocation GetStartPosition()
		{
			return StartupLocation;
		}

		/// <summary>Sets the window's owner and startup location, and places it at the point when there is one.</summary>
		public void Apply(Window window)
		{
			if (window == null)
				return;
			if (Owner != null && Owner != window && Owner.IsLoaded && window.Owner == null)
				window.Owner = Owner;
			if (Point == null)
			{
				window.WindowStartupLocation = StartupLocation == WindowStartupLocation.CenterOwner && window.Owner == null
					? WindowStartupLocation.CenterScreen
					: StartupLocation;
				return;
			}
			window.WindowStartupLocation = WindowStartupLocation.Manual;
			Move(window);
		}

		/// <summary>Moves the window to the point as <see cref="Type"/> says; once it has a size it is also kept on screen.</summary>
		public void Move(Window window)
		{
			if (window == null || Point == null)
				return;
			if (window.IsLoaded)
			{
				Place(window);
				return;
			}
			window.WindowStartupLocation = WindowStartupLocation.Manual;
			Place(window);
			// The size is known only once the window is shown; then the window is placed again.
			void OnLoaded(object sender, RoutedEventArgs e)
			{
				window.Loaded -= OnLoaded;
				Place(window);
			}
			window.Loaded += OnLoaded;
		}

		private void Place(Window window)
		{
			Point p = Point.Value;
			double width = window.ActualWidth > 0 ? window.ActualWidth : (double.IsNaN(window.Width) ? 0 : window.Width);
			double height = window.ActualHeight > 0 ? window.ActualHeight : (double.IsNaN(window.Height) ? 0 : window.Height);
			double left = p.X, top = p.Y;
			switch (Type)
			{
				case WindowPositionType.Mouse:
					left += MouseOffset;
					top += MouseOffset;
					break;
				case WindowPositionType.Upper:
					top -= height;
					break;
			}
			Rect area = Type == WindowPositionType.TopLeftOwner && Owner != null && Owner.WindowState == WindowState.Normal
				? new Rect(Owner.Left, Owner.Top, Owner.ActualWidth, Owner.ActualHeight)
				: SystemParameters.WorkArea;
			if (area.Width < width || area.IsEmpty)
				area = SystemParameters.VirtualScreenWidth > 0
					? new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop, SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight)
					: area;
			if (!area.IsEmpty && width > 0 && height > 0)
			{
				left = Math.Max(area.Left, Math.Min(left, area.Right - width));
				top = Math.Max(area.Top, Math.Min(top, area.Bottom - height));
			}
			window.Left = left;
			window.Top = top;
		}

		/// <summary>Converts a point relative to <paramref name="visual"/> to a screen point in device-independent units.</summary>
		public static Point ToScreen(Visual visual, Point point)
		{
			if (visual == null || PresentationSource.FromVisual(visual) == null)
				return point;
			Point screen = visual.PointToScreen(point);
			PresentationSource source = PresentationSource.FromVisual(visual);
			return source?.CompositionTarget != null ? source.CompositionTarget.TransformFromDevice.Transform(screen) : screen;
		}
	}
}
