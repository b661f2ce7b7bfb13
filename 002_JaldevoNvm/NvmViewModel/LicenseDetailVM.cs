using System.Collections.ObjectModel;
using System.Linq;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the licence detail window (created in its XAML): the voyages the account's
    /// licence covers, each with its arrival and the licence end.
    /// </summary>
    public partial class LicenseDetailVM : NvmViewModelBase
    {
        private ObservableCollection<VoyageSchedule> schedule = new ObservableCollection<VoyageSchedule>();
        private License license;
        private ObservableCollection<Voyage> voyages = new ObservableCollection<Voyage>();

        /// <summary>Licensed voyage schedules, one per voyage; empty without a valid licence.</summary>
        public ObservableCollection<VoyageSchedule> Schedule
        {
            get => schedule;
            private set => SetProperty(ref schedule, value);
        }

        /// <summary>The licensed voyages, rows of the licence notice grid (each has its schedule).</summary>
        public ObservableCollection<Voyage> Voyages
        {
            get => voyages;
            private set => SetProperty(ref voyages, value);
        }

        /// <summary>The account's licence as the server answered it; null when there is none.</summary>
        public License License
        {
            get => license;
            private set => SetProperty(ref license, value);
        }

        /// <summary>Asks the server for the licence and lists the voyages it covers.</summary>
        public void Initialize()
        {
            License = License.Request(NvmServer.Shared);
            if (License == null || !License.IsValid)
            {
                Schedule = new ObservableCollection<VoyageSchedule>();
                Voyages = new ObservableCollection<Voyage>();
                return;
            }
            Voyages = new ObservableCollection<Voyage>(new VoyageClient().GetVoyages());
            Schedule = new ObservableCollection<VoyageSchedule>(Voyages.Select(voyage => new VoyageSchedule
            {
                VoyageId = voyage.Id,
                ArrivalTime = voyage.PortRotations.LastOrDefault()?.ArrivalDate ?? voyage.ArriveDate,
                EndTime = License.ExpiryDate
            }));
        }
    }
}
