// One-call proxies of the printed reports (FleetStatusReport, PortRotationReport).
using System;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Jaldevo.Nvm.Report;
using Jaldevo.Nvm.Types;


internal static partial class InstanceHolder148
{
	/// <summary>The sea consumption of the leg from previous to entry for the bunker type; false when the leg has no data.</summary>
	public static bool calcSegmentInfo(PortRotationReport report, PortRotation previous, PortRotation entry, int bunkerType, ref double consumption) => report.TryGetSeaConsumption(previous, entry, bunkerType, out consumption);
}

internal static partial class InstanceHolder151 { public static void Invoke(XtraReport report) => report.CreateDocument(); }
internal static partial class SingletonHolder5362 { public static int Invoke(XtraReportBase band) => band.CurrentRowIndex; }
internal static partial class SingletonHolder5462 { public static object Invoke(XRControl control) => NvmReportService.GetCellData(control); }
internal static partial class SingletonHolder5482 { public static string Invoke(XRControl control) => control.Text; }
internal static partial class SingletonHolder5492 { public static void Invoke(XRControl control, string text) => NvmReportService.SetDateTimeAlignment(control, text); }
internal static partial class SingletonHolder5502 { public static object Invoke(XRControl control) => control.Tag; }
internal static partial class SingletonHolder5512 { public static int Invoke(string tag) => NvmReportService.ConvertTag2Int32(tag); }
internal static partial class SingletonHolder1202 { public static string Invoke(object value) => Convert.ToString(value); }
