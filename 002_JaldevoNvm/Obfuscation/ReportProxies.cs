// One-call proxies of the printed reports (FleetStatusReport, PortRotationReport).
using System;
using System.Collections;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

internal static partial class InstanceHolder57 { public static Color ldf() => Color.Transparent; }
internal static partial class InstanceHolder58 { public static void ldh(XRControlStyle style, Color color) => style.BackColor = color; }
internal static partial class InstanceHolder66 { public static Color ldx() => Color.Black; }
internal static partial class InstanceHolder71 { public static Color leh() => Color.Gray; }
internal static partial class InstanceHolder83 { public static ExportOptions lfg(XtraReport report) => report.ExportOptions; }
internal static partial class InstanceHolder84 { public static PrintPreviewExportOptions lfi(ExportOptions options) => options.PrintPreview; }
internal static partial class InstanceHolder85 { public static void lfk(PrintPreviewExportOptions options, string fileName) => options.DefaultFileName = fileName; }

internal static partial class InstanceHolder148
{
	/// <summary>Weight of the segment from previous to entry for the ratio column named by parameterName.</summary>
	public static bool calcSegmentInfo(PortRotationReport report, Jaldevo.Nvm.Types.PortRotation previous, Jaldevo.Nvm.Types.PortRotation entry, string parameterName, ref double segmentWeight)
	{
		throw new NotImplementedException();
	}
}

internal static partial class InstanceHolder151 { public static void Invoke(XtraReport report) => report.CreateDocument(); }
internal static partial class SingletonHolder5362 { public static int Invoke(XtraReportBase band) => (band.DataSource as ICollection)?.Count ?? 0; }
internal static partial class SingletonHolder5462 { public static object Invoke(XRControl control) => control.Tag; }
internal static partial class SingletonHolder5482 { public static string Invoke(XRControl control) => control.Text; }
internal static partial class SingletonHolder5492 { public static void Invoke(XRControl control, string text) => control.ToolTip = text; }
internal static partial class SingletonHolder5502 { public static string Invoke(XRControl control) => control.Name; }
internal static partial class SingletonHolder5512 { public static string Invoke(string text) => text.Trim(); }
internal static partial class SingletonHolder1202 { public static string Invoke(object value) => Convert.ToString(value); }
