using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;
using Jaldevo.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the simple voyage manager window (created in its XAML): the edited voyage,
    /// its loading and saving state and the voyage options.
    /// </summary>
    public partial class SimpleVoyageManagerVM : VoyageManagerViewModel, IDisposable
    {
        private Voyage data;
        private Voyage nextVoyage;
        private Voyage latestVoyage;
        private bool isReadOnly;
        private double windowScale = VoyageManagerVM.DefaultWindowScale;
        private TimeUnitType timeUnitType;
        private VoyageMonitoringOption monitoringOption = new VoyageMonitoringOption();

        /// <summary>Raised when the voyage asks the user for its ECA bypass count.</summary>
        public event EventHandler BypassEca;

        /// <summary>The edited voyage.</summary>
        public Voyage Data
        {
            get => data;
            private set
            {
                if (SetProperty(ref data, value))
                {
                    RaisePropertyChanged(nameof(Voyage));
                    RaisePropertyChanged(nameof(VoyageColor));
                }
            }
        }

        /// <summary>The edited voyage, as the controls name it.</summary>
        public Voyage Voyage => Data;

        protected override VesselSection EditedVesselSection => Data?.Vessel;

        protected override Voyage EditedVoyage => Data;

        /// <summary>The voyage that follows this one; null or Index 0 while not saved.</summary>
        public Voyage NextVoyage
        {
            get => nextVoyage;
            protected set => SetProperty(ref nextVoyage, value);
        }

        /// <summary>The latest voyage of the same vessel, checked before monitoring starts.</summary>
        public Voyage LatestVoyage
        {
            get => latestVoyage;
            protected set => SetProperty(ref latestVoyage, value);
        }

        public bool IsReadOnly
        {
            get => isReadOnly;
            protected set => SetProperty(ref isReadOnly, value);
        }

        /// <summary>Whether the user's session is still signed in.</summary>
        public bool IsSignedIn => NvmServer.Shared.IsSignedIn;

        /// <summary>Zoom of the window content; 1 is 100 %.</summary>
        public double WindowScale
        {
            get => windowScale;
            set => SetProperty(ref windowScale, value);
        }

        /// <summary>Time unit the port grid shows.</summary>
        public TimeUnitType TimeUnitType
        {
            get => timeUnitType;
            private set => SetProperty(ref timeUnitType, value);
        }

        /// <summary>
        /// The speed the voyage is planned at (the port control's initial speed editor): the vessel
        /// section's speed of the profile it sails at, for its loading condition.
        /// </summary>
        public double? InitialSpeed
        {
            get
            {
                VesselSpeedItem speed = Data?.Vessel?.VesselSpeed.Speed(Data.Vessel.SpeedType);
                return Data?.Vessel?.Condition == VesselCondition.Laden ? speed?.Laden : speed?.Ballast;
            }
            set
            {
                VesselSpeedItem speed = Data.Vessel.VesselSpeed.Speed(Data.Vessel.SpeedType);
                if (Data.Vessel.Condition == VesselCondition.Laden)
                    speed.Laden = value;
                else
                    speed.Ballast = value;
                IsModified = true;
                RaisePropertyChanged(nameof(InitialSpeed));
            }
        }

        /// <summary>Start time and interval the AIS monitoring would use.</summary>
        public VoyageMonitoringOption MonitoringOption
        {
            get => monitoringOption;
            protected set => SetProperty(ref monitoringOption, value);
        }

        /// <summary>No speed profile of the vessel section is incorrect, and every profile the legs use has speeds.</summary>
        public bool IsValidVessel
        {
            get
            {
                VesselSection vessel = Data?.Vessel;
                if (vessel == null || vessel.HasIncorrectConditions)
                    return false;
                return Data.PortRotations
                    .Where(port => port.SpeedType.HasValue)
                    .All(port => !VesselSection.IsIncorrectConditions(vessel.VesselSpeed.GetSpeedConditions(port.SpeedType.Value)));
            }
        }

        /// <summary>The voyage has at least two ports, each with a port set.</summary>
        public bool IsValidVoyage => Data != null && Data.PortRotations.Count >= 2 && Data.PortRotations.All(port => port.Port != null);

        public void SetVoyage(Voyage voyage)
        {
            Data = voyage;
        }

        public void Initialize(Voyage voyage)
        {
            IsLoading = true;
            try
            {
                Data = voyage;
                IsReadOnly = voyage.IsLocked || voyage.StateType == VoyageStateType.Closed || voyage.FinalDA == true;
                List<Voyage> voyages = new VoyageClient().GetVoyages();
                NextVoyage = voyage.HasNextVoyage() ? voyages.FirstOrDefault(v => v.Id == voyage.NextVoyageId.Value) : null;
                LatestVoyage = voyages
                    .Where(v => v.Id != voyage.Id && voyage.VesselId.HasValue && v.VesselId == voyage.VesselId)
                    .OrderByDescending(v => v.Index)
                    .FirstOrDefault();
                VesselData = voyage.VesselId is int vesselId ? VoyageVessels.Get(vesselId) : null;
                IsModified = false;
            }
            finally
            {
                IsLoading = false;
            }
        }

        public void ChangeTimeType(TimeUnitType timeUnitType)
        {
            TimeUnitType = timeUnitType;
        }

        /// <summary>Appends the default ports of a new voyage.</summary>
        public void AddDefaultPorts(List<IPort> ports)
        {
            foreach (IPort port in ports)
                Data.PortRotations.Add(new PortRotation { Port = port });
            IsModified = true;
        }

        public void OnBypassEcaChanged(int bypassEcaCount)
        {
            Data.BypassEcaCount = bypassEcaCount;
            IsModified = true;
        }

        public void OnNavigationFormulaChanged(bool isAvailable, int curveStandardId)
        {
            Data.IsNavigationFormulaAvailable = isAvailable;
            Data.DefaultSpeedCurveStandardId = curveStandardId;
            IsModified = true;
        }

        public void OnAntiPiracyChanged(bool antiPiracyIsAvailable)
        {
            Data.AntiPiracyIsAvailable = antiPiracyIsAvailable;
            IsModified = true;
        }

        public void OnEcaOptionChanged(EcaStrategy ecaStrategy, bool useDefaultEcaVessel, bool respectEcaDropInDateTime)
        {
            Data.EcaStrategy = ecaStrategy;
            Data.UseDefaultEcaVessel = useDefaultEcaVessel;
            Data.RespectEcaDropInDateTime = respectEcaDropInDateTime;
            IsModified = true;
        }

        /// <summary>Asks the window for the ECA bypass count.</summary>
        protected void OnBypassEca()
        {
            BypassEca?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Number of stored vessels with this name.</summary>
        public int GetVesselCount(string vesselName)
        {
            return VoyageVessels.CountByName(vesselName);
        }

        /// <summary>The stored vessel with the id, or null.</summary>
        public VesselData FindVesselData(int vesselId)
        {
            return VoyageVessels.Get(vesselId);
        }

        /// <summary>Takes a stored vessel (picked from the vessel list) as the voyage's vessel.</summary>
        public void ApplyVessel(VesselData vessel)
        {
            if (vessel == null)
                return;
            VoyageVessels.Apply(Data, vessel);
            VesselData = vessel;
            IsModified = true;
            RaisePropertyChanged(nameof(InitialSpeed));
        }

        /// <summary>Stores the vessel edited in the vessel dialog and takes it as the voyage's vessel.</summary>
        public void UpdateVessel(VesselData vessel)
        {
            VoyageVessels.Save(vessel);
            ApplyVessel(vessel);
        }

        /// <summary>
        /// A new voyage takes the AIS vessel's reported speed as the speed of its vessel section's
        /// profile (for the planned condition) when no speed is entered there yet.
        /// </summary>
        public void UpdateSpeedCurve(AisVessel vessel)
        {
            if (vessel == null || !(vessel.AISSpeed > 0) || Data.Vessel == null)
                return;
            // AIS speed is kept in tenths of a knot.
            InitialSpeed = InitialSpeed ?? vessel.AISSpeed.Value / 10.0;
        }

        /// <summary>
        /// Calculates the voyage's times, consumption and ROBs (VoyageCalculator), which also sets the
        /// missing leg distances. A route with ECA distance asks for the bypass count while none is set.
        /// </summary>
        public void Calculate()
        {
            VoyageCalculator.Ins.Calculate(Data);
            IsModified = true;
            ApplyChanges();
            if (Data.EcaStrategy != EcaStrategy.None && Data.BypassEcaCount == 0 && Data.RouteRotations.Any(p => p.EcaDistance > 0))
                OnBypassEca();
        }

        /// <summary>
        /// Called before a check or save: this view model writes edits into the voyage as they
        /// are made, so only the bound views are told to read it again.
        /// </summary>
        public void ApplyChanges()
        {
            RaisePropertyChanged(nameof(Data));
            RaisePropertyChanged(nameof(Voyage));
            RaisePropertyChanged(nameof(InitialSpeed));
        }

        /// <summary>Stores the voyage on the server.</summary>
        public void OnSaveClick()
        {
            IsSaving = true;
            try
            {
                new VoyageClient().Save(Data);
                IsModified = false;
                IsSaved = true;
            }
            finally
            {
                IsSaving = false;
            }
        }

        /// <summary>Deletes the stored voyage with all its data (captain reports).</summary>
        public void DeleteAllVesselData()
        {
            if (!string.IsNullOrEmpty(Data.Key))
                new VoyageClient().Delete(Data.Key);
            IsModified = false;
        }

        /// <summary>Adds the AIS positions of the vessel between the two times as AIS reports, then stores the voyage.</summary>
        public void ImportVesselHistory(DateTime from, DateTime to)
        {
            VoyageHistory.Import(Data, from, to);
            OnSaveClick();
        }

        /// <summary>Creates and stores the next voyage of the vessel and links it to this one.</summary>
        public void Bind(VoyageType voyageType)
        {
            NextVoyage = VoyageHistory.CreateAndLinkNextVoyage(Data, voyageType);
            IsModified = false;
            IsSaved = true;
        }

        /// <summary>A new voyage following this one, to be edited and stored in its own window.</summary>
        public Voyage CreateVoyage(VoyageType voyageType)
        {
            return VoyageFactory.CreateNextVoyage(Data, voyageType);
        }

        /// <summary>Marks the voyage completed now and stores it.</summary>
        public void CompleteVoyage()
        {
            Data.Status = VoyageStatus.Completed;
            Data.Step = VoyageStep.Completed;
            Data.CompletedDate = DateTime.Now;
            Data.EndDate = DateTime.UtcNow;
            OnSaveClick();
        }

        /// <summary>Starts the AIS monitoring of the voyage with MonitoringOption's interval and stores it.</summary>
        public void StartMonitoring()
        {
            Data.IsMonitoring = true;
            Data.Step = VoyageStep.Active;
            Data.ReportInterval = Math.Max(1, (int)Math.Round(MonitoringOption.Interval.TotalHours));
            OnSaveClick();
        }

        public void Dispose()
        {
            VesselData = null;
            NextVoyage = null;
            LatestVoyage = null;
        }
    }

    /// <summary>When AIS monitoring of a voyage starts and how often it reports.</summary>
    public partial class VoyageMonitoringOption
    {
        public DateTime StartTime { get; set; } = DateTime.Now;

        public TimeSpan Interval { get; set; } = TimeSpan.FromHours(1);
    }
}
