using System;
using System.Collections.Generic;
using System.Linq;

namespace Jaldevo.Nvm.Types
{
	/// <summary>Particulars shared by a vessel record and a voyage's vessel section.</summary>
	public partial class VesselSpec
	{
		public string Type { get; set; }
		public string Kind { get; set; }
		public double? Dwt { get; set; }
		public double? Draft { get; set; }
		public double? Tpc { get; set; }
		public int? Built { get; set; }
	}

	/// <summary>Identity and design speed of one version of a vessel record (shown side by side in the vessel report).</summary>
	public partial class VesselVersionInfo
	{
		public string ShipNameKor { get; set; }
		public long IMONumber { get; set; }
		public string VersionString { get; set; }
		public double DesignSpeedKnot { get; set; }
	}

	/// <summary>A vessel record: particulars, gear, rights and consumption per speed profile.</summary>
	public partial class VesselData : VesselSpec, ICloneable
	{
		[Newtonsoft.Json.JsonProperty]
		private Dictionary<SpeedType, VesselDataBunkerConsumption> bunkerConsumptions = new Dictionary<SpeedType, VesselDataBunkerConsumption>();

		public VesselData() { }

		/// <summary>A vessel record made from a voyage's vessel: its particulars, consumptions and speeds; identity from aisVessel when given.</summary>
		public VesselData(VesselData source, Jaldevo.Types.AisVessel aisVessel)
		{
			if (source != null)
			{
				var copy = source.ToData();
				Id = copy.Id; VesselName = copy.VesselName; Mmsi = copy.Mmsi; OwnerName = copy.OwnerName; CreatorName = copy.CreatorName;
				RightType = copy.RightType; Desc = copy.Desc; EquipmentDesc = copy.EquipmentDesc; ExpireRemove = copy.ExpireRemove;
				UpdatedDate = copy.UpdatedDate; VoyageKey = copy.VoyageKey; ForwardVessel = copy.ForwardVessel; AfterVessel = copy.AfterVessel;
				Type = copy.Type; Kind = copy.Kind; Dwt = copy.Dwt; Draft = copy.Draft; Tpc = copy.Tpc; Built = copy.Built;
				bunkerConsumptions = copy.bunkerConsumptions; speeds = copy.speeds; fuelConsumptions = copy.fuelConsumptions;
				conditionConsumptions = copy.conditionConsumptions;
			}
			if (aisVessel != null)
			{
				VesselName = aisVessel.VesselName;
				Mmsi = aisVessel.Mmsi;
			}
		}

		public int Id { get; set; }
		/// <summary>Id of a saved record; null while the record is new (Id 0).</summary>
		public int? VesselId { get => Id > 0 ? Id : (int?)null; set => Id = value ?? 0; }
		public string VesselName { get; set; }
		public string Name { get => VesselName; set => VesselName = value; }
		public string name { get => VesselName; set => VesselName = value; }
		/// <summary>Vessel name as shown in the M/V column.</summary>
		public string Mv { get => VesselName; set => VesselName = value; }
		public long Mmsi { get; set; }
		public string OwnerName { get; set; }
		public string CreatorName { get; set; }
		public VesselRightType RightType { get; set; }
		public string Desc { get; set; }
		/// <summary>Cargo gear lines, "[type][weight][D][qty][desc]" each, then a "/" line.</summary>
		public string EquipmentDesc { get; set; }
		public string GearDescription { get => EquipmentDesc; set => EquipmentDesc = value; }
		public DateTime ExpireRemove { get; set; }
		public DateTime? UpdatedDate { get; set; }
		public string VoyageKey { get; set; }
		public VesselVersionInfo ForwardVessel { get; set; }
		public VesselVersionInfo AfterVessel { get; set; }
		[Newtonsoft.Json.JsonProperty]
		private Dictionary<SpeedType, VesselDataSpeed> speeds = new Dictionary<SpeedType, VesselDataSpeed>();
		[Newtonsoft.Json.JsonProperty]
		private Dictionary<BunkerType, VesselDataBunkerConsumption> fuelConsumptions = new Dictionary<BunkerType, VesselDataBunkerConsumption>();
		[Newtonsoft.Json.JsonProperty]
		private Dictionary<VesselCondition, VesselDataBunkerConsumption> conditionConsumptions = new Dictionary<VesselCondition, VesselDataBunkerConsumption>();

		/// <summary>Ballast and laden speed of a speed profile, created empty on first use.</summary>
		public VesselDataSpeed Speed(SpeedType speedType)
		{
			if (!speeds.TryGetValue(speedType, out var speed))
				speeds[speedType] = speed = new VesselDataSpeed();
			return speed;
		}

		/// <summary>The consumption kept for one fuel, created empty on first use.</summary>
		public VesselDataBunkerConsumption GetBunkerConsumption(BunkerType bunkerType)
		{
			if (!fuelConsumptions.TryGetValue(bunkerType, out var consumption))
				fuelConsumptions[bunkerType] = consumption = new VesselDataBunkerConsumption();
			return consumption;
		}

		/// <summary>The consumption for a loading condition, created empty on first use.</summary>
		public VesselDataBunkerConsumption GetBunkerItem(VesselCondition condition)
		{
			if (!conditionConsumptions.TryGetValue(condition, out var consumption))
				conditionConsumptions[condition] = consumption = new VesselDataBunkerConsumption();
			return consumption;
		}

		/// <summary>A stand-alone copy of the record, as exported, sent or printed.</summary>
		public VesselData ToData() => (VesselData)Clone();

		/// <summary>The consumption of a speed profile, created empty on first use.</summary>
		public VesselDataBunkerConsumption GetBunkerConsumption(SpeedType speedType)
		{
			if (!bunkerConsumptions.TryGetValue(speedType, out var consumption))
				bunkerConsumptions[speedType] = consumption = new VesselDataBunkerConsumption();
			return consumption;
		}

		public virtual object Clone()
		{
			var copy = (VesselData)MemberwiseClone();
			copy.bunkerConsumptions = bunkerConsumptions.ToDictionary(p => p.Key, p => p.Value.Clone());
			copy.speeds = speeds.ToDictionary(p => p.Key, p => p.Value.Clone());
			copy.fuelConsumptions = fuelConsumptions.ToDictionary(p => p.Key, p => p.Value.Clone());
			copy.conditionConsumptions = conditionConsumptions.ToDictionary(p => p.Key, p => p.Value.Clone());
			return copy;
		}

		public override string ToString() => VesselName;
	}

	/// <summary>Loading condition of a vessel.</summary>
	public enum VesselCondition
	{
		Ballast,
		Laden
	}

	/// <summary>Display state of one loading condition in the voyage manager.</summary>
	public partial class VesselConditionData
	{
		/// <summary>The main speed row applies to this condition.</summary>
		public bool IsMainSpeed { get; set; } = true;
		/// <summary>The sync check box is shown for this condition.</summary>
		public bool IsSyncVisible { get; set; } = true;
	}

	/// <summary>Per-condition display state of a voyage's vessel.</summary>
	public partial class VesselConditionSet
	{
		[Newtonsoft.Json.JsonProperty]
		private readonly Dictionary<VesselCondition, VesselConditionData> conditions = new Dictionary<VesselCondition, VesselConditionData>();

		/// <summary>The vessel part is shown dimmed (not editable).</summary>
		public bool IsDisabled { get; set; }

		public VesselConditionData GetConditionData(VesselCondition condition)
		{
			if (!conditions.TryGetValue(condition, out var data))
				conditions[condition] = data = new VesselConditionData();
			return data;
		}
	}

	/// <summary>Ballast and laden values of a vessel (speeds).</summary>
	public partial class VesselDataSpeed
	{
		public double? Ballast { get; set; }
		public double? Laden { get; set; }

		public VesselDataSpeed Clone() => (VesselDataSpeed)MemberwiseClone();
	}

	/// <summary>Ballast and laden speed of one speed profile.</summary>
	public partial class VesselSpeedItem : VesselDataSpeed
	{
		public SpeedType SpeedType { get; set; }
	}

	/// <summary>Main-engine consumption of one fuel (per day at sea ballast/laden, in port idle/working).</summary>
	public partial class VesselDataMainConsumption
	{
		public BunkerType? Type { get; set; }
		public BunkerType? BunkerType { get => Type; set => Type = value; }
		public double? Ballast { get; set; }
		public double? Laden { get; set; }
		public double? Idle { get; set; }
		public double? Work { get; set; }
		[Newtonsoft.Json.JsonIgnore] public double BallastConsumption { get => Ballast ?? 0; set => Ballast = value; }
		[Newtonsoft.Json.JsonIgnore] public double LadenConsumption { get => Laden ?? 0; set => Laden = value; }
		[Newtonsoft.Json.JsonIgnore] public double IdleConsumption { get => Idle ?? 0; set => Idle = value; }
		[Newtonsoft.Json.JsonIgnore] public double WorkConsumption { get => Work ?? 0; set => Work = value; }

		public bool IsEmpty => !(Ballast > 0) && !(Laden > 0) && !(Idle > 0) && !(Work > 0);

		public VesselDataMainConsumption Clone() => (VesselDataMainConsumption)MemberwiseClone();
	}

	/// <summary>Generator (sub-engine) consumption of one fuel (per day at sea, in port idle/working).</summary>
	public partial class VesselDataSubConsumption
	{
		public BunkerType? Type { get; set; }
		public BunkerType? BunkerType { get => Type; set => Type = value; }
		public double? Sea { get; set; }
		public double? Idle { get; set; }
		public double? Work { get; set; }
		[Newtonsoft.Json.JsonIgnore] public double SeaConsumption { get => Sea ?? 0; set => Sea = value; }
		[Newtonsoft.Json.JsonIgnore] public double IdleConsumption { get => Idle ?? 0; set => Idle = value; }
		[Newtonsoft.Json.JsonIgnore] public double WorkConsumption { get => Work ?? 0; set => Work = value; }

		public bool IsEmpty => !(Sea > 0) && !(Idle > 0) && !(Work > 0);

		public VesselDataSubConsumption Clone() => (VesselDataSubConsumption)MemberwiseClone();
	}

	/// <summary>Consumption of a speed profile: two main-engine fuels and two generator fuels.</summary>
	public partial class VesselDataBunkerConsumption
	{
		public VesselDataMainConsumption MainFirst { get; set; } = new VesselDataMainConsumption();
		public VesselDataMainConsumption MainSecond { get; set; } = new VesselDataMainConsumption();
		public VesselDataSubConsumption SubFirst { get; set; } = new VesselDataSubConsumption();
		public VesselDataSubConsumption SubSecond { get; set; } = new VesselDataSubConsumption();
		public VesselDataSubConsumption SubConsumption { get => SubFirst; set => SubFirst = value; }
		public VesselDataSubConsumption SecondSubConsumption { get => SubSecond; set => SubSecond = value; }
		/// <summary>Main-engine row used at sea (the first row; same as MainFirst).</summary>
		public VesselDataMainConsumption VesselConsumptionSea { get => MainFirst; set => MainFirst = value; }
		/// <summary>Main-engine row used in port and for mileage (the second row; same as MainSecond).</summary>
		public VesselDataMainConsumption VesselConsumptionPortMileage { get => MainSecond; set => MainSecond = value; }

		public bool IsEmpty => MainFirst.IsEmpty && MainSecond.IsEmpty && SubFirst.IsEmpty && SubSecond.IsEmpty;

		public VesselDataBunkerConsumption Clone()
		{
			var copy = (VesselDataBunkerConsumption)MemberwiseClone();
			copy.MainFirst = MainFirst?.Clone();
			copy.MainSecond = MainSecond?.Clone();
			copy.SubFirst = SubFirst?.Clone();
			copy.SubSecond = SubSecond?.Clone();
			return copy;
		}
	}

	/// <summary>One row of the voyage manager's consumption grid (a fuel with its main and sub consumptions).</summary>
	public partial class VesselBunkerConsumptionItem
	{
		public BunkerType? BunkerType { get; set; }
		public double BallastConsumption { get; set; }
		public double LadenConsumption { get; set; }
		public double SeaConsumption { get; set; }
		public double IdleConsumption { get; set; }
		public double WorkConsumption { get; set; }
	}

	/// <summary>Reference consumption values a grid row is checked against.</summary>
	public partial class ReferenceConsumption
	{
		public double BallastConsumption { get; set; }
		public double LadenConsumption { get; set; }
		public double SeaConsumption { get; set; }
		public double IdleConsumption { get; set; }
		public double WorkConsumption { get; set; }
	}

	/// <summary>Sync settings of one fuel in a vessel's consumption.</summary>
	public partial class ConsumptionOption
	{
		public bool IsSyncMainConsumption { get; set; }
		public bool IsSyncSubConsumption { get; set; }
	}

	/// <summary>Consumption of a vessel per speed profile, with the per-fuel sync options.</summary>
	public partial class VesselConsumption
	{
		[Newtonsoft.Json.JsonProperty]
		private readonly Dictionary<SpeedType, VesselDataBunkerConsumption> consumptions = new Dictionary<SpeedType, VesselDataBunkerConsumption>();
		[Newtonsoft.Json.JsonProperty]
		private readonly Dictionary<BunkerType, ConsumptionOption> options = new Dictionary<BunkerType, ConsumptionOption>();

		/// <summary>Consumption is fixed per day regardless of speed.</summary>
		public bool IsFixedConsumption { get; set; }

		public VesselDataBunkerConsumption GetSpeedConsumption(SpeedType speedType)
		{
			if (!consumptions.TryGetValue(speedType, out var consumption))
				consumptions[speedType] = consumption = new VesselDataBunkerConsumption();
			return consumption;
		}

		public ConsumptionOption GetConsumptionOption(BunkerType bunkerType)
		{
			if (!options.TryGetValue(bunkerType, out var option))
				options[bunkerType] = option = new ConsumptionOption();
			return option;
		}
	}

	/// <summary>Speeds of a vessel per speed profile, with the loading condition each applies to.</summary>
	public partial class VesselSpeedSet
	{
		[Newtonsoft.Json.JsonProperty]
		private readonly Dictionary<SpeedType, VesselSpeedItem> speeds = new Dictionary<SpeedType, VesselSpeedItem>();

		/// <summary>The speed profile used as main speed for a loading condition: nothing sets one, so SpeedType.None.</summary>
		public VesselSpeedItem GetVesselSpeedItem(VesselCondition condition)
		{
			return Speed(SpeedType.None);
		}

		/// <summary>Loading condition description per speed profile ("B" ballast, "L" laden, "BL" both).</summary>
		public Dictionary<SpeedType, string> Conditions { get; } = new Dictionary<SpeedType, string>();

		public VesselSpeedItem Speed(SpeedType speedType)
		{
			if (!speeds.TryGetValue(speedType, out var item))
				speeds[speedType] = item = new VesselSpeedItem { SpeedType = speedType };
			return item;
		}

		/// <summary>The speeds entered for a profile: ballast first, then laden (missing ones skipped).</summary>
		public IList<double> GetSpeedConditions(SpeedType speedType)
		{
			var item = Speed(speedType);
			var list = new List<double>();
			if (item.Ballast.HasValue) list.Add(item.Ballast.Value);
			if (item.Laden.HasValue) list.Add(item.Laden.Value);
			return list;
		}

		public string GetGndDescription(SpeedType speedType)
		{
			return Conditions.TryGetValue(speedType, out var text) ? text : speedType.ToString();
		}
	}

	/// <summary>The vessel part of a voyage: the vessel record with its speeds and consumption for the voyage.</summary>
	public partial class VesselSection : VesselData
	{
		public BunkerType BunkerType { get; set; }
		/// <summary>Speed profile the section sails at.</summary>
		public SpeedType SpeedType { get; set; }
		public VesselConsumption Consumption { get; set; } = new VesselConsumption();
		/// <summary>Same as Consumption.</summary>
		public VesselConsumption Vessel { get => Consumption; set => Consumption = value; }
		public VesselSpeedSet vesselSpeedSet { get; set; } = new VesselSpeedSet();
		public VesselSpeedSet VesselSpeed { get => vesselSpeedSet; set => vesselSpeedSet = value; }
		/// <summary>Particulars as registered (the voyage's values are compared with them).</summary>
		public VesselSpec Spec { get; set; } = new VesselSpec();
		/// <summary>Loading condition the section is planned in.</summary>
		public VesselCondition Condition { get; set; }
		/// <summary>Per-condition display state.</summary>
		public VesselConditionSet VesselData { get; set; } = new VesselConditionSet();
		/// <summary>Last known position of the vessel (null when unknown).</summary>
		public Jaldevo.Geo.Types.GeoPoint GeoPoint { get; set; }

		/// <summary>Conditions are incorrect when a profile has no speed, or a speed that is not positive.</summary>
		public static bool IsIncorrectConditions(IList<double> speeds)
		{
			return speeds == null || speeds.Count == 0 || speeds.Any(s => s <= 0);
		}

		/// <summary>Some speed profile that has speeds entered has incorrect conditions.</summary>
		public bool HasIncorrectConditions
		{
			get
			{
				foreach (SpeedType speedType in Enum.GetValues(typeof(SpeedType)))
				{
					var speeds = vesselSpeedSet.GetSpeedConditions(speedType);
					if (speeds.Count > 0 && IsIncorrectConditions(speeds))
						return true;
				}
				return false;
			}
		}

		public override object Clone()
		{
			var copy = (VesselSection)base.Clone();
			return copy;
		}
	}

	/// <summary>A row of the vessel list.</summary>
	public partial class VesselItem
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string CreatorName { get; set; }
		public VesselRightType rightType { get; set; }
	}
}
