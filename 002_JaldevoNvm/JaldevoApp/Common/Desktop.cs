using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Jaldevo.App.Common
{
	/// <summary>The work area of the screen a window is on, in device-independent units.</summary>
	public static partial class DesktopMetrics
	{
		public static double Left(Window window)
		{
			return WorkArea(window).Left;
		}

		public static double Top(Window window)
		{
			return WorkArea(window).Top;
		}

		private static Rect WorkArea(Window window)
		{
			if (window == null)
				return SystemParameters.WorkArea;
			var handle = new WindowInteropHelper(window).Handle;
			if (handle == System.IntPtr.Zero)
				return SystemParameters.WorkArea;
			System.Drawing.Rectangle area = System.Windows.Forms.Screen.FromHandle(handle).WorkingArea;
			Matrix fromDevice = PresentationSource.FromVisual(window)?.CompositionTarget?.TransformFromDevice ?? Matrix.Identity;
			Point topLeft = fromDevice.Transform(new Point(area.Left, area.Top));
			Point bottomRight = fromDevice.Transform(new Point(area.Right, area.Bottom));
			return new Rect(topLeft, bottomRight);
		}
	}

	/// <summary>Where the program keeps its settings.</summary>
	public static partial class AppRoot
	{
		/// <summary>The program's key under HKEY_CURRENT_USER.</summary>
		public const string RegistryPath = @"SOFTWARE\Jaldevo\NVM";
	}
}
