using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the voyage manager window and its vessel and port controls (the window's
    /// DataContext, created in its XAML). Holds the edited voyage, the selected port row and
    /// the window state; the port list edits are made here.
    /// </summary>
    public partial class VoyageManagerVM : VoyageManagerViewModel
    {
        public const double DefaultWindowScale = 1.0;

        private Voyage voyage;
        private Voyage nextVoyage;
        private int selectedPortIndex;
        private int selectedVesselId;
        private bool isReadOnly;
        private bool isCalculationRequired;
        private double windowScale = DefaultWindowScale;
        private VoyageManagerBunkerGridViewOption bunkerGridViewOption = VoyageManagerBunkerGridViewOption.All;
        private TimeUnitType defaultTimeUnitType;

        /// <summary>Raised when the voyage asks the user for its ECA bypass type.</summary>
        public event EventHandler BypassEca;

        /// <summary>The edited voyage.</summary>
        public Voyage Voyage
        {
            get => voyage;
            set
            {
                if (SetProperty(ref voyage, value))
                {
                    RaisePropertyChanged(nameof(CurrentVoyage));
                    RaisePropertyChanged(nameof(VoyageColor));
                }
            }
        }

        /// <summary>The edited voyage, as the port control names it.</summary>
        public Voyage CurrentVoyage => Voyage;

        protected override VesselSection EditedVesselSection => Voyage?.Vessel;

        protected override Voyage EditedVoyage => Voyage;

        /// <summary>The voyage that follows this one; null or Id 0 while not saved.</summary>
        public Voyage NextVoyage
        {
            get => nextVoyage;
            protected set => SetProperty(ref nextVoyage, value);
        }

        /// <summary>Row of the port grid that has focus.</summary>
        public int SelectedPortIndex
        {
            get => selectedPortIndex;
            set => SetProperty(ref selectedPortIndex, value);
        }

        /// <summary>The vessel sections of the voyage, the one shown at SelectedVesselId.</summary>
        public ObservableCollection<VoyageManagerVessel> Vessels { get; } = new ObservableCollection<VoyageManagerVessel>();

        public int SelectedVesselId
        {
            get => selectedVesselId;
            set => SetProperty(ref selectedVesselId, value);
        }

        /// <summary>Locked or closed voyages open read-only.</summary>
        public bool IsReadOnly
        {
            get => isReadOnly;
            protected set => SetProperty(ref isReadOnly, value);
        }

        /// <summary>True after an edit that changes the calculated results.</summary>
        public bool IsCalculationRequired
        {
            get => isCalculationRequired;
            protected set => SetProperty(ref isCalculationRequired, value);
        }

        /// <summary>Zoom of the window content; 1 is 100 %.</summary>
        public double WindowScale
        {
            get => windowScale;
            set => SetProperty(ref windowScale, value);
        }

        public VoyageManagerBunkerGridViewOption BunkerGridViewOption
        {
            get => bunkerGridViewOption;
            set => SetProperty(ref bunkerGridViewOption, value);
        }

        /// <summary>Time unit new port rows start with.</summary>
        public TimeUnitType DefaultTimeUnitType
        {
            get => defaultTimeUnitType;
            protected set => SetProperty(ref defaultTimeUnitType, value);
        }

        /// <summary>The stored vessel data whose consumption the control compares with.</summary>
        public VesselData VesselDataConsumption => VesselData;

        /// <summary>The stored vessel data whose bunker items the control compares with.</summary>
        public VesselData VesselBunkerConsumption => VesselData;

        public int StartPortIndex => Voyage?.StartPortIndex ?? 0;

        /// <summary>The voyage has a start port row with a port set.</summary>
        public bool HasStartPort => Voyage?.StartPortRotation?.Port != null;

        /// <summary>Index of the last port the vessel reached; the start port before that.</summary>
        public int CurrentPortIndex
        {
            get
            {
                if (Voyage == null)
                    return 0;
                IList<PortRotation> ports = Voyage.PortRotations;
                for (int i = ports.Count - 1; i >= 0; i--)
                {
                    if (ports[i].IsArrived || ports[i].IsDeparted)
                        return i;
                }
                return StartPortIndex;
            }
        }

        /// <summary>No speed profile of the vessel section is incorrect, and every profile the legs use has speeds.</summary>
        public bool IsVesselValid
        {
            get
            {
                VesselSection vessel = Voyage?.Vessel;
                if (vessel == null || vessel.HasIncorrectConditions)
                    return false;
                return Voyage.PortRotations
                    .Where(port => port.SpeedType.HasValue)
                    .All(port => !VesselSection.IsIncorrectConditions(vessel.VesselSpeed.GetSpeedConditions(port.SpeedType.Value)));
            }
        }

        /// <summary>Every port leg with a speed type has a speed consumption for it.</summary>
        public bool IsConsumptionValid
        {
            get
            {
                VesselConsumption consumption = Voyage?.Vessel?.Vessel;
                if (consumption == null)
                    return false;
                return Voyage.PortRotations
                    .Where(port => port.SpeedType.HasValue)
                    .All(port => !consumption.GetSpeedConsumption(port.SpeedType.Value).IsEmpty);
            }
        }

        /// <summary>Prepares the window for the voyage: read-only state, vessels and flags.</summary>
        public void Initialize(Voyage voyage)
        {
            IsLoading = true;
            try
            {
                Load(voyage);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void Load(Voyage voyage)
        {
            Voyage = voyage;
            IsReadOnly = voyage.IsLocked || voyage.StateType == VoyageStateType.Closed || voyage.FinalDA == true;
            Vessels.Clear();
            Vessels.Add(new VoyageManagerVessel(voyage.Vessel));
            SelectedVesselId = 0;
            SelectedPortIndex = Math.Max(0, Math.Min(CurrentPortIndex, voyage.PortRotations.Count - 1));
            NextVoyage = LoadNextVoyage(voyage);
            VesselData = voyage.VesselId is int vesselId ? VoyageVessels.Get(vesselId) : null;
            IsCalculationRequired = false;
            IsModified = false;
        }

        /// <summary>The stored voyage the voyage names as its next one, or null.</summary>
        private static Voyage LoadNextVoyage(Voyage voyage)
        {
            if (!voyage.HasNextVoyage())
                return null;
            int nextId = voyage.NextVoyageId.Value;
            return new VoyageClient().GetVoyages().FirstOrDefault(v => v.Id == nextId);
        }

        /// <summary>Releases the voyage when the window closes.</summary>
        public void Cleanup()
        {
            Vessels.Clear();
            VesselData = null;
            NextVoyage = null;
        }

        /// <summary>Asks the window for the ECA bypass type (see SetBypassEcaType).</summary>
        protected void OnBypassEca()
        {
            BypassEca?.Invoke(this, EventArgs.Empty);
        }

        #region Ports

        public void AppendPort()
        {
            Voyage.PortRotations.Add(CreatePortRotation(null));
            SelectedPortIndex = Voyage.PortRotations.Count - 1;
            OnPortsChanged();
        }

        /// <summary>Inserts an empty port before the selected row.</summary>
        public void InsertPort()
        {
            int index = Math.Max(0, Math.Min(SelectedPortIndex, Voyage.PortRotations.Count));
            Voyage.PortRotations.Insert(index, CreatePortRotation(null));
            SelectedPortIndex = index;
            OnPortsChanged();
        }

        /// <summary>Removes the selected port unless the vessel already reached it.</summary>
        public void RemovePort()
        {
            int index = SelectedPortIndex;
            if (!IsEditablePort(index))
                return;
            Voyage.PortRotations.RemoveAt(index);
            SelectedPortIndex = Math.Max(0, Math.Min(index, Voyage.PortRotations.Count - 1));
            OnPortsChanged();
        }

        /// <summary>Removes every port the vessel has not reached yet.</summary>
        public void ClearPorts()
        {
            for (int i = Voyage.PortRotations.Count - 1; i >= 0; i--)
            {
                if (IsEditablePort(i))
                    Voyage.PortRotations.RemoveAt(i);
            }
            SelectedPortIndex = Math.Max(0, Math.Min(SelectedPortIndex, Voyage.PortRotations.Count - 1));
            OnPortsChanged();
        }

        public void MovePort(int fromIndex, int toIndex)
        {
            IList<PortRotation> ports = Voyage.PortRotations;
            if (fromIndex < 0 || fromIndex >= ports.Count || toIndex < 0 || toIndex >= ports.Count || fromIndex == toIndex)
                return;
            PortRotation port = ports[fromIndex];
            ports.RemoveAt(fromIndex);
            ports.Insert(toIndex, port);
            SelectedPortIndex = toIndex;
            OnPortsChanged();
        }

        /// <summary>Empties the port of the selected row.</summary>
        public void ClearFocusedPort()
        {
            PortRotation port = GetSelectedPort();
            if (port == null)
                return;
            port.Port = null;
            OnPortsChanged();
        }

        /// <summary>Called after the port grid changed a row.</summary>
        public void UpdatePortRotations()
        {
            OnPortsChanged();
        }

        /// <summary>Appends the default ports of a new voyage.</summary>
        public void SetDefaultPorts(List<IPort> ports)
        {
            foreach (IPort port in ports)
                Voyage.PortRotations.Add(CreatePortRotation(port));
            OnPortsChanged();
        }

        public void SetTimeUnitTypeForDefault(TimeUnitType timeUnitType)
        {
            DefaultTimeUnitType = timeUnitType;
            IsModified = true;
        }

        #endregion

        #region Values of the selected port and of the voyage

        public void SetArrival(DateTime arrivalDate)
        {
            GetSelectedPort().ArrivalDate = arrivalDate;
            OnVoyageChanged();
        }

        public void SetDeparture(DateTime departureDate)
        {
            GetSelectedPort().DepartureDate = departureDate;
            OnVoyageChanged();
        }

        public void SetStartPortArrival(DateTime arrivalDate)
        {
            Voyage.StartPortRotation.ArrivalDate = arrivalDate;
            OnVoyageChanged();
        }

        /// <summary>Sets the points the leg from this port must pass.</summary>
        public void SetRoutingPoints(int portIndex, IEnumerable<IPort> routingPoints)
        {
            Voyage.PortRotations[portIndex].RoutingPoints = routingPoints.ToList();
            // Calculate measures the leg to the next port again.
            PortRotation next = Voyage.GetNextPortRotation(Voyage.PortRotations[portIndex], false);
            if (next != null)
                next.Distance = 0;
            OnVoyageChanged();
        }

        public void SetPortConsumption(int portIndex, PortConsumption portConsumption)
        {
            Voyage.PortRotations[portIndex].PortConsumption = portConsumption;
            OnVoyageChanged();
        }

        public void SetSpeedConsumption(int portIndex, SpeedType? speedConsumption)
        {
            Voyage.PortRotations[portIndex].SpeedConsumption = speedConsumption;
            OnVoyageChanged();
        }

        public void SetNavigationFormula(bool useNavigationFormula, NavigationFormula navigationFormula)
        {
            Voyage.UseNavigationFormula = useNavigationFormula;
            Voyage.NavigationFormula = navigationFormula;
            VoyageCalculator.Ins.CalculateDistances(Voyage);
            OnVoyageChanged();
        }

        public void SetAntiPiracyType(AntiPiracyType antiPiracyType)
        {
            Voyage.AntiPiracyType = antiPiracyType;
            OnVoyageChanged();
        }

        public void SetEcaOption(bool useEca, EcaFuelType ecaFuelType, double ecaMarginDistance)
        {
            Voyage.UseEca = useEca;
            Voyage.EcaFuelType = ecaFuelType;
            Voyage.EcaMarginDistance = ecaMarginDistance;
            OnVoyageChanged();
        }

        public void SetBypassEcaType(BypassEcaType bypassEcaType)
        {
            Voyage.BypassEcaType = bypassEcaType;
            OnVoyageChanged();
        }

        public void SetAisVessel(AisVessel aisVessel)
        {
            Voyage.SetAisVessel(aisVessel);
            IsModified = true;
        }

        #endregion

        #region Vessel

        /// <summary>Number of stored vessels with this IMO number.</summary>
        public int GetVesselCount(string imo)
        {
            return VoyageVessels.CountByImo(imo);
        }

        /// <summary>The stored vessel with the id, or null.</summary>
        public VesselData GetVessel(int vesselId)
        {
            return VoyageVessels.Get(vesselId);
        }

        /// <summary>Takes a stored vessel (picked from the vessel list) as the voyage's vessel.</summary>
        public void SetVessel(VesselData vessel)
        {
            if (vessel == null)
                return;
            VoyageVessels.Apply(Voyage, vessel);
            VesselData = vessel;
            OnVoyageChanged();
            RefreshVesselGrids();
        }

        /// <summary>Stores the vessel edited in the vessel dialog and takes it as the voyage's vessel.</summary>
        public void SetVesselData(VesselData vessel)
        {
            VoyageVessels.Save(vessel);
            SetVessel(vessel);
        }

        /// <summary>Sets (or clears, for null) the arrival or departure ROB of one fuel at a port.</summary>
        public void UpdateRob(int portIndex, bool isArrivalRob, BunkerType bunkerType, double? rob)
        {
            PortBunker bunker = Voyage.PortRotations[portIndex].Bunker;
            BunkerQuantities quantities = isArrivalRob ? bunker.ArrivalRob : bunker.DepartureRob;
            if (rob.HasValue)
                quantities[bunkerType] = rob.Value;
            else
                quantities.Remove(bunkerType);
            OnVoyageChanged();
        }

        #endregion

        #region Calculation, captain reports and storage

        /// <summary>Calculates the voyage's times, consumption and ROBs (VoyageCalculator).</summary>
        public void Calculate()
        {
            VoyageCalculator.Ins.Calculate(Voyage);
            IsCalculationRequired = false;
            IsModified = true;
            RefreshSummary();
        }

        /// <summary>
        /// Calculates again after a rollback: estimated times of the ports the vessel has not
        /// reached are cleared first, so they follow from the last confirmed times.
        /// </summary>
        public void RecalculateVoyage()
        {
            foreach (PortRotation port in Voyage.RouteRotations.Skip(1))
            {
                if (!port.IsArrived && !port.IsArrivalTimeFixed)
                    port.ArrivalDate = null;
                if (!port.IsDeparted && !port.IsDepartureTimeFixed)
                    port.DepartureDate = null;
            }
            Calculate();
        }

        /// <summary>Tells the views to read the voyage's figures again.</summary>
        public void RefreshSummary()
        {
            RaisePropertyChanged(nameof(Voyage));
            RaisePropertyChanged(nameof(CurrentVoyage));
            RaisePropertyChanged(nameof(CurrentPortIndex));
        }

        /// <summary>
        /// Sets every leg's distance from the ports and routing points; a calculation is due after
        /// it. A route with ECA distance asks for the bypass type while none is chosen.
        /// </summary>
        public void GetDistance()
        {
            VoyageCalculator.Ins.CalculateDistances(Voyage);
            OnVoyageChanged();
            if (Voyage.UseEca && Voyage.BypassEcaType == BypassEcaType.None && Voyage.RouteRotations.Any(p => p.EcaDistance > 0))
                OnBypassEca();
        }

        /// <summary>
        /// Makes the port the voyage's start port, leaving at portTime; a start row is inserted
        /// at StartPortIndex when the voyage has none.
        /// </summary>
        public void SetStartPort(IPort port, DateTime portTime)
        {
            PortRotation start = Voyage.StartPortRotation;
            if (start?.IsStartPort != true)
            {
                int index = Math.Max(0, Math.Min(StartPortIndex, Voyage.PortRotations.Count));
                start = CreatePortRotation(null);
                Voyage.PortRotations.Insert(index, start);
                Voyage.StartPortIndex = index;
            }
            start.Port = port;
            start.IsStartPort = true;
            start.IsCustomStartPort = true;
            start.DepartureDate = portTime;
            OnPortsChanged();
        }

        /// <summary>Removes a start port set with SetStartPort (a custom start row).</summary>
        public void RollbackStartPosition()
        {
            PortRotation start = Voyage.StartPortRotation;
            if (start == null || !start.IsCustomStartPort)
                return;
            Voyage.PortRotations.Remove(start);
            OnPortsChanged();
        }

        /// <summary>
        /// Undoes the last confirmed report: the departure of the last port reached when it has
        /// departed, otherwise its arrival. The report is removed and the port marked again.
        /// </summary>
        public void RollbackLastReport()
        {
            PortRotation port = Voyage.PortRotations.LastOrDefault(p => p.IsArrived);
            if (port == null)
                return;
            CaptainReport report = port.IsDeparted
                ? Voyage.CaptainReports.LastOrDefault(r => r is DepartureReport && r.RotationId == port.RotationId)
                : Voyage.CaptainReports.LastOrDefault(r => r is ArrivalReport && r.RotationId == port.RotationId);
            if (report != null)
                Voyage.CaptainReports.Remove(report);
            if (port.IsDeparted)
                port.IsDeparted = false;
            else
                port.IsArrived = false;
            OnPortsChanged();
        }

        /// <summary>
        /// The arrival report of the port at reportIndex, or the departure report of the port
        /// before it (one index more after an included start port); a new report for the port
        /// when the voyage has none yet.
        /// </summary>
        public CaptainReport GetCaptainReport(int reportIndex, CaptainReportType reportType)
        {
            CaptainReportPorts.AssignRotationIds(Voyage);
            int portIndex = reportIndex;
            if (reportType == CaptainReportType.Departure)
            {
                portIndex = reportIndex - 1;
                // The window adds the extra index only for the selected start port itself.
                if (Voyage.IsStartPortIncluded && portIndex - 1 == StartPortIndex && SelectedPortIndex == StartPortIndex)
                    portIndex -= 1;
            }
            PortRotation port = Voyage.GetPortRotation(portIndex, false);
            if (port == null)
                throw new ArgumentOutOfRangeException(nameof(reportIndex));
            CaptainReport report = Voyage.CaptainReports.LastOrDefault(r => r.RotationId == port.RotationId
                && (reportType == CaptainReportType.Arrival ? r is ArrivalReport : r is DepartureReport));
            if (report != null)
                return report;
            if (reportType == CaptainReportType.Arrival)
                return new ArrivalReport { VoyageId = Voyage.Id, RotationId = port.RotationId, Port = port.Port, ReportPort = port.Port, ArrivalLt = port.ArrivalDate, ArrivalLtOffset = port.Port?.UtcOffset ?? TimeSpan.Zero };
            PortRotation next = Voyage.GetNextPortRotation(port, false);
            return new DepartureReport { VoyageId = Voyage.Id, RotationId = port.RotationId, Port = port.Port, ReportPort = port.Port, NextPort = next?.Port, Eta = next?.ArrivalDate, DepartureLt = port.DepartureDate, DepartureLtOffset = port.Port?.UtcOffset ?? TimeSpan.Zero };
        }

        /// <summary>
        /// Stores an edited report in the voyage (replacing the one with the same Id) and applies
        /// its time to the port it belongs to.
        /// </summary>
        public void SaveCaptainReport(CaptainReport report)
        {
            IList<CaptainReport> reports = Voyage.CaptainReports;
            int index = report.Id.HasValue ? reports.ToList().FindIndex(r => r.Id == report.Id) : -1;
            report.VoyageId = Voyage.Id;
            CaptainReportPorts.AssignId(Voyage, report);
            if (index >= 0)
                reports[index] = report;
            else
                reports.Add(report);
            CaptainReportPorts.Apply(report, Voyage.PortRotations.FirstOrDefault(p => p.RotationId == report.RotationId));
            VoyageCalculator.Ins.UpdateAlerts(Voyage);
            OnVoyageChanged();
            RaisePropertyChanged(nameof(Voyage));
        }

        /// <summary>
        /// Shows the reports again after a report window changed them (the windows edit the
        /// voyage's own report lists); the voyage is recalculated unless the user declined it.
        /// </summary>
        public void ReloadCaptainReports()
        {
            VoyageCalculator.Ins.UpdateAlerts(Voyage);
            OnVoyageChanged();
            if (NvmContext.Current.Settings.Recalculation)
                RecalculateVoyage();
            RaisePropertyChanged(nameof(Voyage));
            RaisePropertyChanged(nameof(CurrentVoyage));
        }

        /// <summary>Adds the AIS positions of the vessel between the two times as AIS reports, then stores the voyage.</summary>
        public void ImportHistory(DateTime from, DateTime to)
        {
            VoyageHistory.Import(Voyage, from, to);
            Save();
        }

        /// <summary>Stores the voyage on the server.</summary>
        public void Save()
        {
            IsSaving = true;
            try
            {
                new VoyageClient().Save(Voyage);
                IsModified = false;
                IsSaved = true;
            }
            finally
            {
                IsSaving = false;
            }
        }

        /// <summary>Deletes the stored voyage with its captain reports.</summary>
        public void Delete()
        {
            if (!string.IsNullOrEmpty(Voyage.Key))
                new VoyageClient().Delete(Voyage.Key);
            IsModified = false;
        }

        /// <summary>Marks the voyage completed now and stores it.</summary>
        public void CompleteVoyage()
        {
            Voyage.Status = VoyageStatus.Completed;
            Voyage.Step = VoyageStep.Completed;
            Voyage.CompletedDate = DateTime.Now;
            Voyage.EndDate = DateTime.UtcNow;
            Save();
        }

        /// <summary>Creates and stores the next voyage of the vessel, links it to this one and stores this one.</summary>
        public void CreateNextVoyage(VoyageType voyageType)
        {
            NextVoyage = VoyageHistory.CreateAndLinkNextVoyage(Voyage, voyageType);
            IsModified = false;
            IsSaved = true;
        }

        /// <summary>A new voyage following this one, to be edited and stored in its own window.</summary>
        public Voyage CreateNewVoyage(VoyageType voyageType)
        {
            return VoyageFactory.CreateNextVoyage(Voyage, voyageType);
        }

        #endregion

        private PortRotation GetSelectedPort()
        {
            int index = SelectedPortIndex;
            return index >= 0 && index < Voyage.PortRotations.Count ? Voyage.PortRotations[index] : null;
        }

        /// <summary>Ports the vessel reached (arrived or departed) can no longer be removed.</summary>
        private bool IsEditablePort(int index)
        {
            if (index < 0 || index >= Voyage.PortRotations.Count)
                return false;
            PortRotation port = Voyage.PortRotations[index];
            return !port.IsArrived && !port.IsDeparted && !port.IsStartPort;
        }

        private PortRotation CreatePortRotation(IPort port)
        {
            return new PortRotation { Port = port };
        }

        private void OnPortsChanged()
        {
            // StartPortIndex follows the start row when rows before it are added, removed or moved.
            int startIndex = Voyage.PortRotations.ToList().FindIndex(p => p.IsStartPort);
            if (startIndex >= 0)
                Voyage.StartPortIndex = startIndex;
            OnVoyageChanged();
            RaisePropertyChanged(nameof(CurrentPortIndex));
        }

        private void OnVoyageChanged()
        {
            IsModified = true;
            IsCalculationRequired = true;
        }
    }

    /// <summary>A vessel section of the voyage with its state in the vessel control.</summary>
    public partial class VoyageManagerVessel : NvmViewModelBase
    {
        private bool isMainSyncEnabled = true;
        private bool isMainEmpty = true;

        public VoyageManagerVessel(VesselSection section)
        {
            Section = section;
        }

        public VesselSection Section { get; }

        /// <summary>Whether the main consumption may be merged from the chart results.</summary>
        public bool IsMainSyncEnabled
        {
            get => isMainSyncEnabled;
            set => SetProperty(ref isMainSyncEnabled, value);
        }

        /// <summary>True while no main consumption figures were entered or merged.</summary>
        public bool IsMainEmpty
        {
            get => isMainEmpty;
            set => SetProperty(ref isMainEmpty, value);
        }
    }
}
