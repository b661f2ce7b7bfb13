using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Types
{
	/// <summary>A voyage of a vessel: its port rotation, captain reports, display settings and state.</summary>
	public partial class Voyage : NotifyModel, ICloneable
	{
		private string name;
		private bool isLocked;
		private bool showAlways;
		private VoyageStatus status;
		private VoyageAlertType voyageAlertType;
		private ObservableCollection<PortRotation> portRotations = new ObservableCollection<PortRotation>();
		private ObservableCollection<CaptainReport> captainReports = new ObservableCollection<CaptainReport>();

		public int Id { get; set; }
		/// <summary>Same as Id (names used by the voyage list and the managers).</summary>
		public int VoyageID { get => Id; set => Id = value; }
		public int VoyageId { get => Id; set => Id = value; }
		public string Key { get; set; }
		public int ProjectId { get; set; }
		/// <summary>Sequence number of the voyage for its vessel.</summary>
		public int Index { get; set; }
		/// <summary>Voyage number as the company names it (e.g. "2401E").</summary>
		public string VoyageNumber { get; set; }
		public int? NextVoyageId { get; set; }
		public int? VoyageGroupId { get; set; }

		public string Name
		{
			get => name;
			set => Set(ref name, value);
		}

		public VoyageType Type { get; set; }
		/// <summary>Same as Type.</summary>
		public VoyageType VoyageType { get => Type; set => Type = value; }
		public VoyageStep VoyageStep { get; set; }
		/// <summary>Same as VoyageStep.</summary>
		public VoyageStep Step { get => VoyageStep; set => VoyageStep = value; }
		public VoyageState State { get; set; }
		public VoyageStateType StateType { get; set; }

		public VoyageStatus Status
		{
			get => status;
			set => Set(ref status, value);
		}

		public EditOperation Opertaion { get; set; }
		public VoyageLicenseNoticeType LicenseNoticeType { get; set; } = VoyageLicenseNoticeType.None;

		public int FolderId { get; set; }
		public string FolderKey { get; set; }
		public string CompanyCode { get; set; }
		public string OwnerCode { get; set; }
		/// <summary>The voyage is shared with other users.</summary>
		public bool Shared { get; set; }
		public string System { get; set; }
		public string Division { get; set; }

		public int? VesselId { get; set; }
		public long? VesselMmsi { get; set; }
		public string VesselName { get; set; }
		public VesselSection Vessel { get; set; } = new VesselSection();
		/// <summary>Same as Vessel.</summary>
		public VesselSection VesselSection { get => Vessel; set => Vessel = value; }
		/// <summary>The AIS vessel the voyage follows.</summary>
		public AisVessel VesselObject => AisVessel;
		public AisVessel AisVessel { get; set; }
		public string AisVesselName => AisVessel?.VesselName;
		public VoyageForecastSources DepartureForecastSource { get; set; }

		public DateTime CreatedDate { get; set; }
		public DateTime? RegDate { get; set; }
		public DateTime? ArriveDate { get; set; }
		public DateTime? EndDate { get; set; }
		public DateTime? CompletedDate { get; set; }
		public DateTime? StoppageLt { get; set; }

		public bool IsLocked
		{
			get => isLocked;
			set => Set(ref isLocked, value);
		}

		public bool IsVerified { get; set; }
		public bool? FinalDA { get; set; }
		public bool IsDomestic { get; set; }
		public bool IsCurrent { get; set; }
		public bool IsMonitoring { get; set; }
		public bool IsStartPortIncluded { get; set; }
		public int StartPortIndex { get; set; }
		/// <summary>While a rollback is shown, only the rotation at RollbackPortIndex is listed.</summary>
		public bool IsRollingBack { get; set; }
		public int RollbackPortIndex { get; set; } = -1;
		/// <summary>Names of the ECA areas the route crosses.</summary>
		public List<string> EcaAreas { get; set; } = new List<string>();

		public bool ShowAlways
		{
			get => showAlways;
			set => Set(ref showAlways, value);
		}

		public bool ShowTrack { get; set; }
		public bool UseWeatherRouting { get; set; }
		/// <summary>Interval between captain reports, in hours.</summary>
		public int ReportInterval { get; set; }
		public double TimeZone { get; set; }
		public string SpeedUnit { get; set; }
		public string DistanceUnit { get; set; }
		public double AlarmDistance { get; set; }
		public double SafetyDepth { get; set; }
		public int FuelOption { get; set; }
		public int BypassEcaCount { get; set; }
		public BypassEcaType BypassEcaType { get; set; }
		public bool UseEca { get; set; }
		public EcaFuelType EcaFuelType { get; set; }
		/// <summary>Distance (NM) before an ECA boundary from which ECA fuel is used.</summary>
		public double EcaMarginDistance { get; set; }
		public EcaStrategy EcaStrategy { get; set; }
		public bool UseDefaultEcaVessel { get; set; }
		public bool RespectEcaDropInDateTime { get; set; }
		public bool UseNavigationFormula { get; set; }
		public NavigationFormula NavigationFormula { get; set; }
		public bool IsNavigationFormulaAvailable { get; set; }
		public int DefaultSpeedCurveStandardId { get; set; }
		public AntiPiracyType AntiPiracyType { get; set; }
		public bool AntiPiracyIsAvailable { get; set; }
		public int IceConditionCode { get; set; }
		public double? Datum { get; set; }
		public double? CurrentDatumDifference { get; set; }

		public int? Heading { get; set; }
		/// <summary>Colours as ARGB integers.</summary>
		public int TrackColor { get; set; }
		public int NameColor { get; set; }

		public VoyageAlertType VoyageAlertType
		{
			get => voyageAlertType;
			set => Set(ref voyageAlertType, value);
		}

		/// <summary>Same as VoyageAlertType.</summary>
		public VoyageAlertType AlertType { get => VoyageAlertType; set => VoyageAlertType = value; }

		public ObservableCollection<PortRotation> PortRotations
		{
			get => portRotations;
			set => Set(ref portRotations, value ?? new ObservableCollection<PortRotation>());
		}

		/// <summary>The port rotations (same collection as PortRotations).</summary>
		public ObservableCollection<PortRotation> PortRotationList => PortRotations;

		/// <summary>The legs of the voyage, one per port rotation (same collection as PortRotations).</summary>
		public ObservableCollection<PortRotation> Legs => PortRotations;

		/// <summary>The rotations the route runs through: from the start port on.</summary>
		public IEnumerable<PortRotation> RouteRotations => PortRotations.Skip(Math.Max(0, StartPortIndex));

		public int LastPortIndex => PortRotations.Count - 1;

		/// <summary>The rotation at StartPortIndex (null when there is none).</summary>
		public PortRotation StartPortRotation => GetPortRotation(StartPortIndex, false);

		public bool IsStarted => PortRotations.Any(p => p.IsDeparted || p.IsArrived);

		/// <summary>Index of the port call the vessel is at or last left (0 before departure).</summary>
		public int CurrentPortRotationIndex
		{
			get
			{
				for (int i = PortRotations.Count - 1; i >= 0; i--)
					if (PortRotations[i].IsArrived || PortRotations[i].IsDeparted)
						return i;
				return 0;
			}
		}

		/// <summary>A voyage can be completed once the vessel has arrived at the last port.</summary>
		public bool CanComplete => Status != VoyageStatus.Completed && Status != VoyageStatus.Deleted
			&& PortRotations.Count > 0 && PortRotations[PortRotations.Count - 1].IsArrived;

		public bool IsCompleted => Status == VoyageStatus.Completed || (PortRotations.Count > 0 && PortRotations[PortRotations.Count - 1].IsArrived);

		public ObservableCollection<CaptainReport> CaptainReports
		{
			get => captainReports;
			set => Set(ref captainReports, value ?? new ObservableCollection<CaptainReport>());
		}

		/// <summary>Captain reports not yet assigned to a port rotation.</summary>
		public ObservableCollection<CaptainReport> UnhandledCaptainReports { get; set; } = new ObservableCollection<CaptainReport>();

		public List<YRCReport> YRCReports { get; set; } = new List<YRCReport>();

		public void SetAisVessel(AisVessel aisVessel)
		{
			AisVessel = aisVessel;
			if (aisVessel == null)
				return;
			VesselName = aisVessel.VesselName;
			VesselMmsi = aisVessel.Mmsi;
			Heading = aisVessel.Heading;
			Position = aisVessel.getPosition();
			if (string.IsNullOrEmpty(Name))
				Name = aisVessel.VesselName;
		}

		public AisVessel getAisVessel() => AisVessel;

		public VoyageForecastSources getDepartureForecastSource() => DepartureForecastSource;

		public VoyageAlertType GetVoyageAlertType() => VoyageAlertType;

		public bool HasNextVoyage() => NextVoyageId.HasValue && NextVoyageId.Value > 0;

		public bool IsInVoyageGroup() => VoyageGroupId.HasValue && VoyageGroupId.Value > 0;

		/// <summary>Daily reporting (a report every 24 hours).</summary>
		public bool IsEveryDayOption() => ReportInterval == 24;

		/// <summary>No captain reports yet, or the vessel has reached the last port.</summary>
		public bool IsCaptainReportCompletedOrEmpty()
		{
			if (CaptainReports.Count == 0)
				return true;
			return PortRotations.Count > 0 && PortRotations[PortRotations.Count - 1].IsArrived;
		}

		/// <summary>When the next captain report is due (last received report plus the report interval); null without reports.</summary>
		public DateTime? GetEstimatedReceivedAt()
		{
			var last = CaptainReports.Where(r => r.ReceivedAt.HasValue).Select(r => r.ReceivedAt.Value).DefaultIfEmpty().Max();
			if (last == default(DateTime) || ReportInterval <= 0)
				return null;
			return last.AddHours(ReportInterval);
		}

		/// <summary>The rotation at index, or null outside the list; with skipEmpty, an empty row gives null too.</summary>
		public PortRotation GetPortRotation(int index, bool skipEmpty)
		{
			if (index < 0 || index >= PortRotations.Count)
				return null;
			var rotation = PortRotations[index];
			return skipEmpty && rotation.IsEmpty() ? null : rotation;
		}

		/// <summary>The nearest rotation before index that has a port (any rotation when includeEmpty).</summary>
		public PortRotation FindPreviousItem(int index, bool includeEmpty)
		{
			for (int i = Math.Min(index, PortRotations.Count) - 1; i >= 0; i--)
				if (includeEmpty || PortRotations[i].Port != null)
					return PortRotations[i];
			return null;
		}

		public PortRotation FindPreviousItem(PortRotation rotation, bool includeEmpty)
		{
			int index = PortRotations.IndexOf(rotation);
			return index < 0 ? null : FindPreviousItem(index, includeEmpty);
		}

		/// <summary>The nearest rotation after the given one that has a port (any rotation when includeEmpty).</summary>
		public PortRotation GetNextPortRotation(PortRotation rotation, bool includeEmpty)
		{
			int index = PortRotations.IndexOf(rotation);
			if (index < 0)
				return null;
			for (int i = index + 1; i < PortRotations.Count; i++)
				if (includeEmpty || PortRotations[i].Port != null)
					return PortRotations[i];
			return null;
		}

		/// <summary>Same as GetNextPortRotation.</summary>
		public PortRotation GetNextPort(PortRotation rotation, bool includeEmpty) => GetNextPortRotation(rotation, includeEmpty);

		/// <summary>The port the leg to index departs from: the nearest earlier rotation with a port (with a departure time when requireDeparture).</summary>
		public PortRotation GetDepartureReferencePort(int index, bool requireDeparture)
		{
			for (int i = Math.Min(index, PortRotations.Count) - 1; i >= 0; i--)
			{
				var rotation = PortRotations[i];
				if (rotation.Port != null && (!requireDeparture || rotation.DepartureDate.HasValue))
					return rotation;
			}
			return null;
		}

		/// <summary>A rotation whose times are actual or fixed by the user (not recalculated).</summary>
		public bool IsFixedPort(PortRotation rotation)
		{
			if (rotation == null || !PortRotations.Contains(rotation))
				return false;
			return rotation.IsArrived || rotation.IsDeparted || rotation.IsArrivalTimeFixed || rotation.IsDepartureTimeFixed;
		}

		/// <summary>The rotation belongs to this voyage and has an arrival or departure time.</summary>
		public bool hasPortRotationTimes(PortRotation rotation)
		{
			return rotation != null && PortRotations.Contains(rotation) && (rotation.ArrivalDate.HasValue || rotation.DepartureDate.HasValue);
		}

		/// <summary>Copy with its own rotations (and their reports); it shares the voyage's report lists.</summary>
		public object Clone()
		{
			var copy = (Voyage)MemberwiseClone();
			copy.ClearPropertyChanged();
			copy.portRotations = new ObservableCollection<PortRotation>(PortRotations.Select(p => (PortRotation)p.Clone()));
			return copy;
		}

		/// <summary>Copy with its own rotations, reports and vessel.</summary>
		public object DeepClone()
		{
			var copy = (Voyage)Clone();
			copy.captainReports = new ObservableCollection<CaptainReport>(CaptainReports.Select(r => (CaptainReport)r.Clone()));
			copy.UnhandledCaptainReports = new ObservableCollection<CaptainReport>(UnhandledCaptainReports.Select(r => (CaptainReport)r.Clone()));
			copy.YRCReports = YRCReports.Select(r => new YRCReport { YRCST = r.YRCST, YRCDATE = r.YRCDATE }).ToList();
			copy.Vessel = (VesselSection)Vessel?.Clone();
			copy.EcaAreas = new List<string>(EcaAreas);
			copy.PassedRoute = new System.Collections.Generic.List<Jaldevo.Geo.Types.WayPoint>(PassedRoute);
			copy.RemainRoute = new System.Collections.Generic.List<Jaldevo.Geo.Types.WayPoint>(RemainRoute);
			return copy;
		}

		public override string ToString() => Name;
	}
}
