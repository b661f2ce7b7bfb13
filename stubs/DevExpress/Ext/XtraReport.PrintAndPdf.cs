// Stand-in for the DevExpress XtraReport print and PDF export members the vessel sheet uses; no printing engine.
namespace DevExpress.XtraReports.UI
{
	public partial class XtraReport
	{
		/// <summary>Sends the report to the printer; the stand-in only builds the document.</summary>
		public void Print(string printerName = null)
		{
			CreateDocument();
		}

		/// <summary>Writes the report as a PDF file; the stand-in writes an empty file, as it renders no pages.</summary>
		public void ExportToPdf(string path)
		{
			CreateDocument();
			System.IO.File.WriteAllBytes(path, new byte[0]);
		}
	}
}
