// Stand-in for the DevExpress WPF print preview control (DevExpress.Xpf.Printing), written from the
// program's calls: it keeps the document it is given; no printing engine, nothing is rendered.
using System.Windows.Controls;

namespace DevExpress.Xpf.Printing
{
	public partial class DocumentPreviewControl : Control
	{
		/// <summary>The report (or document) previewed.</summary>
		public object DocumentSource { get; set; }

		/// <summary>Zoom of the preview (1 = 100 %).</summary>
		public double Zoom { get; set; } = 1;
	}
}
