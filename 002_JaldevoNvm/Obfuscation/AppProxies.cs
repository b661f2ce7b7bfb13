// Helpers of App.xaml.cs (start-up image, registry values, native library, error messages, windows, options, tooltips).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Jaldevo.Nvm;
using Jaldevo.Nvm.Windows;
using Microsoft.Win32;

// --- start-up values ---
/// <summary>The image at uri; a missing image is the blank placeholder.</summary>
internal static partial class ImageLoader
{
	public static ImageSource LoadOrBlank(Uri uri)
	{
		try { return new BitmapImage(uri); }
		catch (Exception ex) when (ex is IOException || ex is UriFormatException || ex is NotSupportedException || ex is InvalidOperationException) { return ImageFactory.Blank; }
	}
}

// --- registry and log ---
/// <summary>The program's key under HKEY_CURRENT_USER.</summary>
internal static partial class ProgramRegistry
{
	public const string SoftwareKey = @"Software\Jaldevo\Nvm";
}

internal static partial class RegistryValueReader
{
	/// <summary>A yes/no value of the key; null when it is missing or no yes/no.</summary>
	public static bool? ReadBool(RegistryKey key, string name) => bool.TryParse(Convert.ToString(key?.GetValue(name), CultureInfo.InvariantCulture), out bool value) ? value : (bool?)null;

	/// <summary>A number value of the key (read with the invariant culture); null when it is missing or no number.</summary>
	public static double? ReadDouble(RegistryKey key, string name) => double.TryParse(Convert.ToString(key.GetValue(name), CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : (double?)null;
}

// --- library ---
/// <summary>Loads the native library copied by App.InitializeLib.</summary>
internal static partial class NativeLibrary
{
	[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern IntPtr LoadLibrary(string fileName);

	public static IntPtr Load(string path) => LoadLibrary(path);
}

// --- error messages ---
/// <summary>Error messages the program reports for the user (App shows or logs them); no part of this build reports one.</summary>
internal sealed partial class ErrorMessageSource
{
	public static ErrorMessageSource Shared { get; } = new ErrorMessageSource();

	public event EventHandler<string> ErrorMessage { add { } remove { } }
}

// --- windows ---
internal static partial class OpenWindows
{
	/// <summary>The program's main window (the application's first window is the sign-in window).</summary>
	public static MainWindow FirstMainWindow() => Application.Current?.Windows.OfType<MainWindow>().FirstOrDefault();

	/// <summary>The active window of the application, else its main window.</summary>
	public static Window ActiveOrMainWindow() => Application.Current?.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive) ?? Application.Current?.MainWindow;
}

/// <summary>Stops another running instance (never this process).</summary>
internal static partial class ProcessKiller
{
	public static void KillUnlessCurrent(Process process)
	{
		if (process.Id != Process.GetCurrentProcess().Id)
			process.Kill();
	}
}

// --- options ---
internal static partial class ByteArrays
{
	/// <summary>data when it holds any byte, else fallback.</summary>
	public static byte[] NonEmptyOr(byte[] data, byte[] fallback) => data != null && data.Length != 0 ? data : fallback;
}

// --- tooltips and editors ---
/// <summary>The tooltip App keeps placed at the mouse on an element.</summary>
internal static partial class ToolTipPlacement
{
	internal static readonly DependencyProperty PlacedToolTipProperty = DependencyProperty.RegisterAttached("PlacedToolTip", typeof(ToolTip), typeof(ToolTipPlacement));

	public static void SetPlacedToolTip(FrameworkElement element, ToolTip toolTip) => element.SetValue(PlacedToolTipProperty, toolTip);
}
