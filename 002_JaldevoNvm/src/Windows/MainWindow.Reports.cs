using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Jaldevo.App.Dialogs;
using Jaldevo.Nvm.Converters;
using Jaldevo.Nvm.Report;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Windows
{
    public partial class MainWindow
    {
        /// <summary>
        /// Previews the fleet status report of the voyages selected in the list (all voyages of the
        /// list when none is selected), with the map captured for its footer.
        /// </summary>
        private async void PrintFleetStatusReportClick()
        {
            List<Voyage> voyages = (ViewModel.SelectedVoyages.Count > 0 ? ViewModel.SelectedVoyages : ViewModel.VoyageList).ToList();
            if (voyages.Count == 0)
            {
                this.ShowMessage("1140");
                return;
            }

            var items = (ObservableCollection<FleetStatusItem>)new VoyageListToFleetStatusItemListConverter()
                .Convert(voyages, typeof(ObservableCollection<FleetStatusItem>), null, CultureInfo.CurrentCulture);
            string imagePath = Path.Combine(Path.GetTempPath(), "FleetStatusMap.png");
            await mcMap.SaveCaptureImage(imagePath);

            new PreviewDialog(this, new FleetStatusReport(items, imagePath), 1).ShowModal();
        }
    }
}
