using System;
using System.Diagnostics;
using System.Globalization;
using Jaldevo.Nvm.Types;

namespace JaldevoCore.Global
{
	/// <summary>Parameters of the online captain reporter link.</summary>
	public static partial class Security
	{
		/// <summary>"voyage=&lt;key&gt;&amp;vessel=&lt;name&gt;&amp;mmsi=&lt;mmsi&gt;&amp;interval=&lt;hours&gt;" of the voyage.</summary>
		public static string GetReporterParameterString(Voyage voyage)
		{
			if (voyage == null)
			{
				throw new ArgumentNullException(nameof(voyage));
			}
			return string.Format(CultureInfo.InvariantCulture, "voyage={0}&vessel={1}&mmsi={2}&interval={3}",
				voyage.Key ?? voyage.Id.ToString(CultureInfo.InvariantCulture),
				voyage.VesselName ?? voyage.Name ?? string.Empty,
				voyage.VesselMmsi?.ToString(CultureInfo.InvariantCulture) ?? string.Empty,
				voyage.ReportInterval);
		}
	}

	public static partial class Util
	{
		/// <summary>Opens the mail program with a new message (mailto:).</summary>
		public static void OpenEmailClient(string to, string subject, string body, string cc)
		{
			string uri = "mailto:" + Uri.EscapeDataString(to ?? string.Empty)
				+ "?subject=" + Uri.EscapeDataString(subject ?? string.Empty)
				+ "&body=" + Uri.EscapeDataString(body ?? string.Empty)
				+ (string.IsNullOrEmpty(cc) ? string.Empty : "&cc=" + Uri.EscapeDataString(cc));
			Process.StartSimpleUri(uri);
		}
	}

	public static partial class Process
	{
		/// <summary>Opens an address with its associated program; errors are only traced.</summary>
		public static void StartSimpleUri(string uri)
		{
			if (string.IsNullOrWhiteSpace(uri))
			{
				return;
			}
			try
			{
				System.Diagnostics.Process.Start(new ProcessStartInfo(uri.Trim()) { UseShellExecute = true });
			}
			catch (Exception ex)
			{
				Trace.WriteLine("StartSimpleUri: " + ex.Message);
			}
		}
	}
}
