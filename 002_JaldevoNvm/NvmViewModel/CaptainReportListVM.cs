using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the captain report list window (created in its XAML): the reports of a
    /// voyage, or of one port leg when a port index is given.
    /// </summary>
    public partial class CaptainReportListVM : NvmViewModelBase
    {
        private Voyage voyage;
        private int? portIndex;
        private string fromPort;
        private string toPort;
        private ObservableCollection<CaptainReport> reports = new ObservableCollection<CaptainReport>();

        public Voyage Voyage
        {
            get => voyage;
            private set => SetProperty(ref voyage, value);
        }

        public string FromPort
        {
            get => fromPort;
            private set => SetProperty(ref fromPort, value);
        }

        public string ToPort
        {
            get => toPort;
            private set => SetProperty(ref toPort, value);
        }

        public ObservableCollection<CaptainReport> Reports
        {
            get => reports;
            private set => SetProperty(ref reports, value);
        }

        public void InitData(Voyage voyage)
        {
            InitData(voyage, null);
        }

        /// <summary>
        /// Sets the voyage and the leg (from the port at portIndex to the next one) that the
        /// list belongs to.
        /// </summary>
        public void InitData(Voyage voyage, int? portIndex)
        {
            CaptainReportPorts.AssignRotationIds(voyage);
            Voyage = voyage;
            this.portIndex = portIndex;
            FromPort = null;
            ToPort = null;
            if (portIndex is int index && index >= 0 && index < voyage.PortRotations.Count)
            {
                PortRotation from = voyage.PortRotations[index];
                FromPort = from.Port?.Name;
                if (index + 1 < voyage.PortRotations.Count)
                    ToPort = voyage.PortRotations[index + 1].Port?.Name;
            }
        }

        /// <summary>Lists the voyage's reports; with a port index, those of that port only.</summary>
        public void LoadData()
        {
            IEnumerable<CaptainReport> reports = Voyage?.CaptainReports ?? Enumerable.Empty<CaptainReport>();
            // The grid keys its rows by Id: reports made elsewhere without one (e.g. AIS history) get one here.
            foreach (CaptainReport report in reports.Where(r => r.Id == null).ToList())
                CaptainReportPorts.AssignId(Voyage, report);
            PortRotation port = GetPort();
            if (port != null)
                reports = reports.Where(r => r.RotationId == port.RotationId);
            Reports = new ObservableCollection<CaptainReport>(reports);
        }

        /// <summary>Replaces the listed report that has the same Id with the edited one.</summary>
        public void Refresh(CaptainReport report)
        {
            int index = GetCaptainReportIndex(report.Id ?? 0);
            if (index < 0)
                return;
            ReplaceInVoyage(Reports[index], report);
            Reports[index] = report;
            CaptainReportPorts.Apply(report, GetRotation(report));
        }

        /// <summary>Adds a report made by hand. It counts as received at its own time (UTC), which the map shows beside it.</summary>
        public void Add(CaptainReport report)
        {
            report.VoyageId = Voyage.Id;
            report.ReceivedAt = report.ReceivedAt ?? report.ReportingDate;
            PortRotation port = GetPort();
            if (port != null)
                report.RotationId = port.RotationId;
            CaptainReportPorts.AssignId(Voyage, report);
            Voyage.CaptainReports.Add(report);
            Reports.Add(report);
            CaptainReportPorts.Apply(report, GetRotation(report));
        }

        public CaptainReport CreateReport(CaptainReportType type)
        {
            switch (type)
            {
                case CaptainReportType.Noon:
                    return new NoonReport();
                case CaptainReportType.Arrival:
                    return new ArrivalReport();
                case CaptainReportType.Departure:
                    return new DepartureReport();
                case CaptainReportType.Stoppage:
                    return new StoppageReport();
                case CaptainReportType.Resuming:
                    return new ResumingReport();
                default:
                    return null;
            }
        }

        public void DeleteCaptainReport(CaptainReport report)
        {
            Voyage.CaptainReports.Remove(report);
            Reports.Remove(report);
        }

        /// <summary>Position of the report with this Id in the list, or -1.</summary>
        public int GetCaptainReportIndex(int id)
        {
            for (int i = 0; i < Reports.Count; i++)
            {
                if (Reports[i].Id == id)
                    return i;
            }
            return -1;
        }

        /// <summary>The user accepted the report's warnings: they are cleared and the row shown again.</summary>
        public void UpdateReportWarning(CaptainReport report)
        {
            report.WarningType = ReportWarningType.None;
            int index = Reports.IndexOf(report);
            if (index >= 0)
                Reports[index] = report;
        }

        private PortRotation GetPort()
        {
            return portIndex is int index && Voyage != null ? Voyage.GetPortRotation(index, false) : null;
        }

        private PortRotation GetRotation(CaptainReport report)
        {
            return report.RotationId == 0 ? null : Voyage.PortRotations.FirstOrDefault(p => p.RotationId == report.RotationId);
        }

        private void ReplaceInVoyage(CaptainReport old, CaptainReport report)
        {
            int index = Voyage.CaptainReports.IndexOf(old);
            if (index >= 0)
                Voyage.CaptainReports[index] = report;
        }
    }
}
