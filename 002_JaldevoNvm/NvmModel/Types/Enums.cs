using System;

namespace Jaldevo.Nvm.Types
{
	/// <summary>Kind of a voyage (voyage manager template or simple-manager variant).</summary>
	public enum VoyageType
	{
		Normal,
		Ballast,
		Simple,
		/// <summary>The template dialog's names: Standard is Normal, Generic is Simple.</summary>
		Standard = Normal,
		Generic = Simple,
		ActualVoyage,
		PreVoyage,
		Report,
		Hindsight
	}

	public enum VoyageStep
	{
		None,
		CreateVoyage,
		Active,
		Completed
	}

	public enum VoyageStatus
	{
		Planning,
		Active,
		Completed,
		Deleted
	}

	public enum VoyageState
	{
		Planning,
		Sailing,
		Completed
	}

	public enum VoyageStateType
	{
		Open,
		Closed
	}

	[Flags]
	public enum VoyageAlertType
	{
		None = 0,
		BunkerShortage = 1,
		DepartureDelayedConnection = 2,
		DelayDelayedConnection = 4,
		DelayedClearedArrival = 8,
		DelayNoon = 16,
		DepartureMissingBunker = 32,
		DepartureMissingCargo = 64,
		LastReport = 128
	}

	[Flags]
	public enum VoyageLicenseNoticeType
	{
		None = 1,
		Init = 2,
		Close = 4
	}

	public enum CaptainReportType
	{
		All,
		Noon,
		Arrival,
		Departure,
		Stoppage,
		Resuming,
		Event
	}

	/// <summary>Warning flags of a captain report; the numeric value of each single flag's bit index is used with ReportWarning.TypeNames.</summary>
	[Flags]
	public enum ReportWarningType
	{
		None = 0,
		Position = 1,
		Speed = 2,
		Distance = 4,
		Consumption = 8,
		RemainOnBoard = 16,
		Time = 32
	}

	public enum DuplicationHandlingType
	{
		Skip,
		Replace,
		Override,
		Rename,
		Both
	}

	public enum TimeUnitType
	{
		GreenwichTime,
		Hour,
		Day
	}

	public enum TimeZoneType
	{
		LocalTime,
		D_LT,
		PortTimeZone
	}

	public enum VesselConsumptionAreaType
	{
		MainConsumption,
		SubConsumption
	}

	public enum VesselConsumptionItemType
	{
		ME,
		ME_Ballast,
		ME_Laden,
		ME_IDLE,
		ME_WORK,
		DG,
		DG_Sea,
		DG_IDLE,
		DG_Work
	}

	public enum MapType
	{
		TileOSM,
		TileStamenTerrain
	}

	public enum MainSortType
	{
		Name,
		Date
	}

	public enum OrderDirection
	{
		Ascending,
		Descending
	}

	public enum ELookType
	{
		Fleet,
		VoyageList
	}

	public enum PortRotationType
	{
		Normal,
		Position,
		Routing
	}

	public enum ListStatus
	{
		Ready,
		Loading,
		Loaded,
		Failed
	}

	public enum VesselOrderField
	{
		Name,
		Type,
		Dwt,
		Built,
		Owner,
		UpdatedDate
	}

	public enum BunkerType
	{
		HFO,
		LSFO,
		MDO,
		MGO,
		LSMGO,
		LNG
	}

	public enum SpeedType
	{
		None,
		Eco,
		Full,
		Slow
	}

	public enum VesselRightType
	{
		None,
		Owed,
		ReadWrite,
		ReadOnly,
		Member,
		Template
	}

	public enum UnitType
	{
		Meter,
		Meters,
		Feet,
		Inches,
		Seconds,
		BTU,
		DegreesAngular,
		Units,
		WtPcnt,
		VolPcnt
	}

	public enum EditOperation
	{
		None,
		Add,
		Modify,
		Delete
	}

	public enum VoyageForecastSources
	{
		Ais,
		CaptainReport,
		ManualPosition
	}

	public enum OptionDialogType
	{
		ApplicationDialog,
		WithMapNavigationOption,
		WithMapNavigationOptionEca
	}

	public enum VoyageManagerBunkerGridViewOption
	{
		All,
		Consumption,
		Rob
	}

	public enum PortConsumptionOption
	{
		EcaNormal,
		EcaDistanceZero,
		IncludeEcaDistance,
		IncludePartEcaDistance
	}

	/// <summary>How a route treats ECA areas.</summary>
	public enum BypassEcaType
	{
		None,
		Minimize,
		Avoid
	}

	/// <summary>How ECA legs are planned (simple voyage manager).</summary>
	public enum EcaStrategy
	{
		None,
		ShortestDistance,
		MinimizeEcaDistance,
		AvoidEca
	}

	/// <summary>Fuel burnt inside ECA areas.</summary>
	public enum EcaFuelType
	{
		LSMGO,
		ULSFO,
		VLSFOWithScrubber,
		LNG
	}

	/// <summary>How sailing distances are calculated.</summary>
	public enum NavigationFormula
	{
		GreatCircle,
		RhumbLine,
		Mixed
	}

	/// <summary>How a route treats piracy high-risk areas.</summary>
	public enum AntiPiracyType
	{
		None,
		Avoid,
		Transit
	}

	/// <summary>IMO CII ship type categories.</summary>
	public enum CiiVesselType
	{
		BulkCarrier,
		GasCarrier,
		Tanker,
		ContainerShip,
		GeneralCargoShip,
		RefrigeratedCargoCarrier,
		CombinationCarrier,
		LngCarrier,
		RoRoCargoShipVehicleCarrier,
		RoRoCargoShip,
		RoRoPassengerShip,
		CruisePassengerShip
	}

	public static partial class CiiVesselTypeExtensions
	{
		/// <summary>Display text of a CII ship type: the member name with spaces before inner capitals.</summary>
		public static string ToStringLanguage(this CiiVesselType type)
		{
			var name = type.ToString();
			var sb = new System.Text.StringBuilder(name.Length + 8);
			for (int i = 0; i < name.Length; i++)
			{
				if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
					sb.Append(' ');
				sb.Append(name[i]);
			}
			return sb.ToString().Replace("Ro Ro", "Ro-Ro").Replace("Lng ", "LNG ");
		}
	}
}

namespace Jaldevo.Nvm.Types.Option
{
	public enum GlobalSettingType
	{
		Name,
		UNLOCODE
	}
}

namespace Jaldevo.Types
{
	public enum PortCategoryCode
	{
		Unknown,
		Port,
		Anchorage,
		Terminal,
		Canal
	}
}
