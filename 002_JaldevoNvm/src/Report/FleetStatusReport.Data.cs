using System.Collections.ObjectModel;
using System.Text;
using DevExpress.XtraReports.Parameters;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Report
{
    public partial class FleetStatusReport
    {
        /// <summary>
        /// The report of the fleet status rows (one per port rotation, see
        /// VoyageListToFleetStatusItemListConverter); imagePath is the map image its footer shows.
        /// </summary>
        public FleetStatusReport(ObservableCollection<FleetStatusItem> items, string imagePath) : this()
        {
            fleetItems = items ?? new ObservableCollection<FleetStatusItem>();
            this.imagePath = imagePath;
            labelTextBuilder = new StringBuilder();

            // The display choices read from the user's registry key (ApplyPersonalOptions).
            consumptionTypeParam = new Parameter { Name = nameof(consumptionTypeParam), Type = typeof(ShowConsumptionType), Visible = false };
            consumptionParam = new Parameter { Name = nameof(consumptionParam), Type = typeof(ShowConsumptionType), Visible = false };
            timeUnitParam = new Parameter { Name = nameof(timeUnitParam), Type = typeof(TimeUnitType), Visible = false };
            mapTypeParameter = new Parameter { Name = nameof(mapTypeParameter), Type = typeof(ShowMapType), Visible = false };

            detailBand2.DataSource = fleetItems;
            secondDetailReport.DataSource = fleetItems;
            thirdDetailReport.DataSource = fleetItems;

            ParametersRequestBeforeShow += OnParametersRequestBeforeShow;
            ApplyParameterValues();
        }
    }
}
