using System.Collections.ObjectModel;
using System.Linq;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the unhandled captain report window (created in its XAML): the received
    /// reports not yet applied to a port of the voyage.
    /// </summary>
    public partial class UnhandledCaptainReportListVM : NvmViewModelBase
    {
        private Voyage voyage;
        private bool isBusy;
        private ObservableCollection<CaptainReport> captainReports = new ObservableCollection<CaptainReport>();

        /// <summary>Setting the voyage lists its unhandled reports.</summary>
        public Voyage Voyage
        {
            get => voyage;
            set
            {
                if (!SetProperty(ref voyage, value))
                    return;
                CaptainReportPorts.AssignRotationIds(value);
                CaptainReports = new ObservableCollection<CaptainReport>(value?.UnhandledCaptainReports ?? Enumerable.Empty<CaptainReport>());
            }
        }

        public ObservableCollection<CaptainReport> CaptainReports
        {
            get => captainReports;
            private set => SetProperty(ref captainReports, value);
        }

        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        /// <summary>Takes the report off the list: the listed one itself, or the one with its Id (the dialogs work on copies).</summary>
        public void RemoveCaptainReport(CaptainReport captainReport)
        {
            CaptainReport listed = CaptainReports.FirstOrDefault(r => ReferenceEquals(r, captainReport))
                ?? CaptainReports.FirstOrDefault(r => r.Id.HasValue && r.Id == captainReport.Id);
            if (listed == null)
                return;
            CaptainReports.Remove(listed);
            Voyage?.UnhandledCaptainReports.Remove(listed);
        }

        /// <summary>Assigns a received report to a port of the voyage and takes it off this list.</summary>
        public void ApplyCaptainReport(CaptainReport captainReport, PortRotation portRotation)
        {
            captainReport.VoyageId = Voyage.Id;
            captainReport.RotationId = portRotation.RotationId;
            if (captainReport.Port == null)
                captainReport.Port = portRotation.Port;
            RemoveCaptainReport(captainReport);
            CaptainReportPorts.AssignId(Voyage, captainReport);
            Voyage.CaptainReports.Add(captainReport);
            CaptainReportPorts.Apply(captainReport, portRotation);
        }
    }
}
