using System;
using System.Linq;
using System.Windows;

namespace Jaldevo.App.Windows
{
	/// <summary>Opens windows at a <see cref="WindowPosition"/>.</summary>
	public static partial class WindowHelper
	{
		/// <summary>Places <paramref name="window"/> at the position (owner, startup location or point).</summary>
		public static void ShowWindow(WindowPosition windowPosition, Window window)
		{
			windowPosition?.Apply(window);
		}
	}

	public static partial class WindowUtil
	{
		/// <summary>A position owned by <paramref name="window"/> at the screen point.</summary>
		public static WindowPosition GetScreenPoint(Window window, Point screenPoint, WindowPositionType type)
		{
			return new WindowPosition(window, screenPoint, type);
		}
	}
}

namespace Jaldevo.App
{
	using Jaldevo.App.Windows;

	public static partial class WindowUtility
	{
		/// <summary>Gives <paramref name="window"/> the owner and placement of <paramref name="position"/>.</summary>
		public static void AttachWindow(WindowPosition position, Window window)
		{
			position?.Apply(window);
		}
	}

	public static partial class WindowExtensions
	{
		/// <summary>
		/// The most recently opened visible window owned by this one (or this window when it owns none), as a
		/// position at <paramref name="startupLocation"/>.
		/// </summary>
		public static WindowPosition FindLatestWindow(this Window window, WindowStartupLocation startupLocation)
		{
			Window latest = window;
			while (latest != null)
			{
				Window owned = latest.OwnedWindows.Cast<Window>().LastOrDefault(w => w.IsVisible);
				if (owned == null)
					break;
				latest = owned;
			}
			return new WindowPosition(latest, startupLocation);
		}

		/// <summary>A position owned by this window at <paramref name="startupLocation"/>.</summary>
		public static WindowPosition ToDialogOwner(this Window window, WindowStartupLocation startupLocation)
		{
			return new WindowPosition(window, startupLocation);
		}
	}
}
