using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Types
{
	/// <summary>One port call (leg end) of a voyage: port, times, distances, consumption settings and bunkers.</summary>
	public partial class PortRotation : NotifyModel, ICloneable
	{
		private IPort port;
		private DateTime? arrivalDate;
		private DateTime? departureDate;
		private double distance;
		private double ecaDistance;
		private SpeedType? speedType;

		public int RotationId { get; set; }
		public PortRotationType PortType { get; set; }

		public IPort Port
		{
			get => port;
			set => Set(ref port, value);
		}

		/// <summary>The port chosen in the port column (the same as Port).</summary>
		public IPort SelectedPort { get => Port; set => Port = value; }

		public DateTime? ArrivalDate
		{
			get => arrivalDate;
			set => Set(ref arrivalDate, value);
		}

		public DateTime? DepartureDate
		{
			get => departureDate;
			set => Set(ref departureDate, value);
		}

		/// <summary>Sea distance from the previous port (NM).</summary>
		public double Distance
		{
			get => distance;
			set => Set(ref distance, value);
		}

		/// <summary>Part of Distance inside ECA areas (NM).</summary>
		public double EcaDistance
		{
			get => ecaDistance;
			set => Set(ref ecaDistance, value);
		}

		/// <summary>Distances as calculated by the route, before a manual change.</summary>
		public double OriginalDistance { get; set; }
		public double OriginalEcaDistance { get; set; }

		public SpeedType? SpeedType
		{
			get => speedType;
			set => Set(ref speedType, value);
		}

		/// <summary>Speed/consumption profile chosen for the leg to this port (null: vessel default).</summary>
		public SpeedType? SpeedConsumption { get; set; }
		public double? Speed { get; set; }
		public PortConsumptionOption? PortConsumptionOption { get; set; }
		public PortConsumption PortConsumption { get; set; } = new PortConsumption();

		public double? SeaDays { get; set; }
		public double? PortDays { get; set; }
		public double DelayDays { get; set; }
		public double? ConfirmedDelayDays { get; set; }
		public double? DType_FI { get; set; }
		public string cEquipment { get; set; }
		public int? iPoints { get; set; }
		public int? obtnCoordPort { get; set; }

		public bool HasCargoWork { get; set; }
		public bool IsStartPort { get; set; }
		public bool IsCustomStartPort { get; set; }
		public bool IsPositionPort { get; set; }
		public bool IsRotationEnd { get; set; }
		public bool IsPortCall { get; set; } = true;
		public bool IsManualActivitySetting { get; set; }
		public bool IsEca { get; set; }
		public bool IsRehandle { get; set; }
		public bool IsArrived { get; set; }
		public bool IsDeparted { get; set; }
		public bool IsArrivalTimeFixed { get; set; }
		public bool IsDepartureTimeFixed { get; set; }
		public bool IsArrivalUpdated { get; set; }
		public bool IsDepartureUpdated { get; set; }
		public bool IsArrivalDelayed { get; set; }
		public bool IsDepartureDelayed { get; set; }

		/// <summary>The vessel has arrived at and left this port.</summary>
		public bool IsCompleted => IsArrived && IsDeparted;

		/// <summary>The vessel has already passed this port (arrived or departed).</summary>
		public bool IsPassed => IsArrived || IsDeparted;

		public PortBunker Bunker { get; set; } = new PortBunker();
		public BunkerQuantities PurchaseBunkers { get; set; } = new BunkerQuantities();
		public BunkerQuantities ConsumedBunkers { get; set; } = new BunkerQuantities();
		public List<IPort> RoutingPoints { get; set; } = new List<IPort>();
		public ObservableCollection<CaptainReport> CaptainReports { get; set; } = new ObservableCollection<CaptainReport>();

		/// <summary>A row without a port and without times.</summary>
		public bool IsEmpty() => Port == null && !ArrivalDate.HasValue && !DepartureDate.HasValue;

		/// <summary>The arrival time can be edited while the voyage is editable and the vessel has not arrived yet.</summary>
		public bool CanEditArrival(Voyage voyage)
		{
			if (voyage == null || voyage.IsLocked || voyage.IsVerified || Port == null)
				return false;
			return !IsArrived && !IsStartPort;
		}

		/// <summary>The departure time can be edited while the voyage is editable and the vessel has not left yet.</summary>
		public bool CanEditDeparture(Voyage voyage)
		{
			if (voyage == null || voyage.IsLocked || voyage.IsVerified || Port == null)
				return false;
			return !IsDeparted;
		}

		public object Clone()
		{
			var copy = (PortRotation)MemberwiseClone();
			copy.ClearPropertyChanged();
			copy.Bunker = Bunker?.Clone();
			copy.PurchaseBunkers = new BunkerQuantities(PurchaseBunkers);
			copy.ConsumedBunkers = new BunkerQuantities(ConsumedBunkers);
			copy.RoutingPoints = new List<IPort>(RoutingPoints ?? new List<IPort>());
			copy.PortConsumption = PortConsumption?.Clone();
			copy.CaptainReports = new ObservableCollection<CaptainReport>((CaptainReports ?? new ObservableCollection<CaptainReport>()).Select(r => (CaptainReport)r.Clone()));
			return copy;
		}
	}

	/// <summary>Consumption of a port call per bunker type, idle and working (per day).</summary>
	public partial class PortConsumption
	{
		public BunkerQuantities Idle { get; set; } = new BunkerQuantities();
		public BunkerQuantities Work { get; set; } = new BunkerQuantities();
		/// <summary>Days in port idle and working.</summary>
		public double IdleDays { get; set; }
		public double WorkDays { get; set; }

		public bool IsEmpty => Idle.Count == 0 && Work.Count == 0;

		/// <summary>Total consumption of a bunker type over the port stay.</summary>
		public double GetTotal(BunkerType type)
		{
			Idle.TryGetValue(type, out var idle);
			Work.TryGetValue(type, out var work);
			return idle * IdleDays + work * WorkDays;
		}

		public PortConsumption Clone()
		{
			var copy = (PortConsumption)MemberwiseClone();
			copy.Idle = new BunkerQuantities(Idle);
			copy.Work = new BunkerQuantities(Work);
			return copy;
		}
	}

	/// <summary>A position a leg is routed through on the way to the next port.</summary>
	public partial class RoutingPoint : Port
	{
		public RoutingPoint() { CategoryCode = PortCategoryCode.Unknown; }
	}

	/// <summary>Bunker figures of a port call per bunker type: ROBs, consumptions and supplies.</summary>
	public partial class PortBunker
	{
		public BunkerQuantities ArrivalRob { get; set; } = new BunkerQuantities();
		public BunkerQuantities ArrivalActualRob { get; set; } = new BunkerQuantities();
		public BunkerQuantities ArrivalEstimatedRob { get; set; } = new BunkerQuantities();
		public BunkerQuantities DepartureRob { get; set; } = new BunkerQuantities();
		public BunkerQuantities DepartureActualRob { get; set; } = new BunkerQuantities();
		public BunkerQuantities DepartureEstimatedRob { get; set; } = new BunkerQuantities();
		public BunkerQuantities ArrivalTotalConsumptions { get; set; } = new BunkerQuantities();
		public BunkerQuantities ArrivalLadenConsumptions { get; set; } = new BunkerQuantities();
		public BunkerQuantities ArrivalBallastConsumptions { get; set; } = new BunkerQuantities();
		public BunkerQuantities DepartureTotalConsumptions { get; set; } = new BunkerQuantities();
		public BunkerQuantities DepartureLadenConsumptions { get; set; } = new BunkerQuantities();
		public BunkerQuantities DepartureBallastConsumptions { get; set; } = new BunkerQuantities();
		public BunkerQuantities ArrivalTotalRobs { get; set; } = new BunkerQuantities();
		public BunkerQuantities ArrivalLadenRobs { get; set; } = new BunkerQuantities();
		public BunkerQuantities ArrivalBallastRobs { get; set; } = new BunkerQuantities();
		public BunkerQuantities DepartureTotalRobs { get; set; } = new BunkerQuantities();
		public BunkerQuantities DepartureLadenRobs { get; set; } = new BunkerQuantities();
		public BunkerQuantities DepartureBallastRobs { get; set; } = new BunkerQuantities();
		public BunkerQuantities SupplyQuantities { get; set; } = new BunkerQuantities();
		public BunkerQuantities DeliveryQuantities { get; set; } = new BunkerQuantities();

		/// <summary>Actual minus estimated ROB at arrival, per bunker type present in both.</summary>
		public BunkerQuantities ArrivalDifferenceRob => Difference(ArrivalActualRob, ArrivalEstimatedRob);

		/// <summary>Actual minus estimated ROB at departure, per bunker type present in both.</summary>
		public BunkerQuantities DepartureDifferenceRob => Difference(DepartureActualRob, DepartureEstimatedRob);

		private static BunkerQuantities Difference(BunkerQuantities actual, BunkerQuantities estimated)
		{
			var result = new BunkerQuantities();
			if (actual == null || estimated == null)
				return result;
			foreach (var pair in actual)
				if (estimated.TryGetValue(pair.Key, out var value))
					result[pair.Key] = pair.Value - value;
			return result;
		}

		public PortBunker Clone()
		{
			var copy = (PortBunker)MemberwiseClone();
			foreach (var property in typeof(PortBunker).GetProperties())
				if (property.CanWrite && property.PropertyType == typeof(BunkerQuantities))
					property.SetValue(copy, new BunkerQuantities((BunkerQuantities)property.GetValue(this)));
			return copy;
		}
	}
}
