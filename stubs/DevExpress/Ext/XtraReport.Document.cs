// Stand-in for DevExpress XtraReports members the printed reports' designer code sets (report export options, style colour).
namespace DevExpress.XtraPrinting
{
	/// <summary>Export settings of a report.</summary>
	public partial class ExportOptions
	{
		public PrintPreviewExportOptions PrintPreview { get; } = new PrintPreviewExportOptions();
	}

	/// <summary>Settings of the export from the print preview.</summary>
	public partial class PrintPreviewExportOptions
	{
		public string DefaultFileName { get; set; }
	}
}

namespace DevExpress.XtraReports.UI
{
	using System.Drawing;
	using DevExpress.XtraPrinting;

	public partial class XRControlStyle
	{
		public Color BackColor { get; set; } = Color.Empty;
	}

	public partial class XtraReport
	{
		public ExportOptions ExportOptions { get; } = new ExportOptions();

		/// <summary>Builds the report document: its bands row by row over the data source, raising BeforePrint; the stand-in draws no pages.</summary>
		public void CreateDocument() => PrintControl(null);
	}
}
