using System.Windows;
using Jaldevo.App.Dialogs;

namespace Jaldevo.Nvm.Report
{
    /// <summary>
    /// Shows the print preview of a voyage report source.
    /// </summary>
    public static partial class CommonReportManagerControl
    {
        public static void Preview(Window owner, VoyageReportSource reportSource, double zoom)
        {
            new PreviewDialog(owner, new VoyageReport(reportSource.Voyage), (int)zoom).ShowModal();
        }
    }
}
