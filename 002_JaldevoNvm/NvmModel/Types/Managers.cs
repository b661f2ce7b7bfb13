using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Types
{
	/// <summary>Per-rotation figures the voyage manager grid shows.</summary>
	public static partial class PortRotationManager
	{
		public static double GetDistance(PortRotation rotation) => rotation?.Distance ?? 0;

		public static double GetEcaDistance(PortRotation rotation) => rotation?.EcaDistance ?? 0;

		/// <summary>The speed of the leg, or null when none is set.</summary>
		public static double? GetSpeed(PortRotation rotation) => rotation?.Speed;

		/// <summary>The rotation is an ECA position (or its port lies in an ECA).</summary>
		public static bool IsEca(PortRotation rotation) => rotation != null && (rotation.IsEca || (rotation.Port as Port)?.IsEca == true);

		public static bool IsRehandle(PortRotation rotation) => rotation?.IsRehandle ?? false;
	}

	/// <summary>Checks on the dates of a port rotation.</summary>
	public static partial class VesselItemManager
	{
		/// <summary>Arrival or departure is set.</summary>
		public static bool IsItemDateSet(PortRotation rotation) => rotation != null && (rotation.ArrivalDate.HasValue || rotation.DepartureDate.HasValue);

		/// <summary>Arrival and departure are both set.</summary>
		public static bool IsFullItemDateSet(PortRotation rotation) => rotation != null && rotation.ArrivalDate.HasValue && rotation.DepartureDate.HasValue;
	}

	/// <summary>Options of rotations that are positions rather than ports (virtual ports).</summary>
	public static partial class VirtualPortOptions
	{
		/// <summary>The consumption option of the rotation; ECA rotations without one use EcaNormal.</summary>
		public static PortConsumptionOption? GetPortConsumptionOption(PortRotation rotation)
		{
			if (rotation == null)
				return null;
			if (rotation.PortConsumptionOption.HasValue)
				return rotation.PortConsumptionOption;
			return IsEcaPort(rotation) ? PortConsumptionOption.EcaNormal : (PortConsumptionOption?)null;
		}

		public static bool IsEcaPort(PortRotation rotation) => PortRotationManager.IsEca(rotation);
	}

	/// <summary>Selects which time zone (local, fixed GMT offset or the port's) times are shown in.</summary>
	public partial class TimeZoneData
	{
		public TimeZoneType TimeZoneType { get; set; } = TimeZoneType.PortTimeZone;
		/// <summary>GMT offset in hours used with TimeZoneType.D_LT.</summary>
		public double GmtOffsetPresentLocation { get; set; }

		/// <summary>The offsets a time is shown with: UTC first, then the selected zone's.</summary>
		public List<KeyValuePair<string, TimeSpan>> GetSummaryList(TimeSpan portUtcOffset)
		{
			TimeSpan offset;
			switch (TimeZoneType)
			{
				case TimeZoneType.LocalTime: offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now); break;
				case TimeZoneType.D_LT: offset = TimeSpan.FromHours(GmtOffsetPresentLocation); break;
				default: offset = portUtcOffset; break;
			}
			return new List<KeyValuePair<string, TimeSpan>>
			{
				new KeyValuePair<string, TimeSpan>("UTC", TimeSpan.Zero),
				new KeyValuePair<string, TimeSpan>(TimeZoneType == TimeZoneType.D_LT ? "D.LT" : "LT", offset)
			};
		}
	}

	/// <summary>A voyage's licence period.</summary>
	public partial class VoyageSchedule
	{
		public int VoyageId { get; set; }
		public DateTime? ArrivalTime { get; set; }
		public DateTime? EndTime { get; set; }
	}

	/// <summary>Point balance entered for a user (point charge dialog).</summary>
	public partial class JaldevoCoinInfo
	{
		public int Point { get; private set; }
		public int TrialPoint { get; private set; }
		public bool IsPointUpdated { get; private set; }
		public bool IsTrialPointUpdated { get; private set; }
		public DateTime? TrialExpired { get; set; }

		public void PointUpdatedByManagerMachine(int point)
		{
			Point = point;
			IsPointUpdated = true;
		}

		public void TrialPointUpdatedByManagerMachine(int trialPoint)
		{
			TrialPoint = trialPoint;
			IsTrialPointUpdated = true;
		}
	}

	/// <summary>A row of the speed-consumption option list.</summary>
	public partial class SpeedConsumptionOptionViewData : NotifyModel
	{
		public SpeedType SpeedType { get; set; }
		public string Name { get; set; }
		/// <summary>Speed profile whose consumption this option uses.</summary>
		public SpeedType? UsedFFOption { get; set; }
		public double? SpeedBallast { get; set; }
		public double? SpeedLaden { get; set; }
		/// <summary>Fuel the consumptions are given for.</summary>
		public BunkerType? ConsumptionType { get; set; }
		public double? ConsumptionBallast { get; set; }
		public double? ConsumptionLaden { get; set; }
		public double? ConsumptionSea { get; set; }
		public double? ConsumptionIdle { get; set; }
		public double? ConsumptionWork { get; set; }
		public BunkerType? BunkerType { get; set; }
	}

	public partial class VesselConsumption
	{
		/// <summary>The speed profile whose consumption a profile uses: nothing sets another, so itself.</summary>
		public SpeedType? GetFFConsumptionOption(SpeedType? speedType) => speedType;
	}

	/// <summary>Filter of the rotations a report lists: rotations with a port and an arrival or departure.</summary>
	public partial class PortRotationFilter
	{
		public static PortRotationFilter Instance { get; } = new PortRotationFilter();

		public bool Matches(PortRotation rotation) => rotation != null && rotation.Port != null && VesselItemManager.IsItemDateSet(rotation);
	}

	/// <summary>Sea, ECA and port time of a voyage section (the voyage manager's EcaDuration); no member of it is read.</summary>
	public partial class PortDuration
	{
	}

	/// <summary>Settings of the running application context.</summary>
	public partial class NvmContextSettings
	{
		/// <summary>Ask before recalculating a voyage after a captain report changed.</summary>
		public bool ConfirmRecalculation { get; set; } = true;
		/// <summary>Recalculate the voyage after a captain report changed.</summary>
		public bool Recalculation { get; set; } = true;
	}

	public partial class NvmContext
	{
		public static NvmContext Current { get; } = new NvmContext();

		public NvmContextSettings Settings { get; } = new NvmContextSettings();

		public void SetRecalculation(bool recalculate) => Settings.Recalculation = recalculate;
	}

	/// <summary>Ports, the reference vessel and the speed profile the voyage manager starts from.</summary>
	public static partial class Config
	{
		public static List<Port> Ports { get; set; } = new List<Port>();
		public static VesselSpec Vessel { get; set; } = new VesselSpec();
		public static SpeedType SpeedType { get; set; } = SpeedType.None;
		public static VesselSpeedSet VesselSpeed { get; set; } = new VesselSpeedSet();
	}

	/// <summary>Field names of the voyage manager's date columns.</summary>
	public static partial class AppConstants
	{
		public const int gridColumn_ArrivalDate = 0;
		public const int gridColumn_DepartureDate = 1;

		public static readonly string[] GridColumnNameHashSet = { nameof(PortRotation.ArrivalDate), nameof(PortRotation.DepartureDate) };
	}

	/// <summary>Fixed values of the voyage windows.</summary>
	public static partial class Definition
	{
		/// <summary>How many days of history an import reaches back by default.</summary>
		public const int HistoryImportDays = 30;
		/// <summary>Zoom factor of report previews.</summary>
		public const double ReportPreviewZoom = 1.0;
		public const string JaldeVoNotConnectMessage = "The ECA list could not be loaded. Check the network connection.";
		public const string WebBrowserConstructFailMessage = "The web browser could not be started.";
	}

	/// <summary>Files of the map data, in the program's folder.</summary>
	public static partial class Cons
	{
		public static readonly string _F3_MapDataFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"MapData\MapData_F3.xml");
		public static readonly string _F4_MapDataFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"MapData\MapData_F4.xml");
	}

	/// <summary>Addresses of the server's web API (relative paths).</summary>
	public static partial class Constant
	{
		public static partial class API
		{
			public static partial class eca
			{
				public const string ecaList = "eca";
			}
		}
	}

	/// <summary>Registry keys of the program under HKEY_CURRENT_USER.</summary>
	public static partial class Constants
	{
		public const string RegistryUserKey = @"Software\Jaldevo\Nvm\User";

		/// <summary>Look of the map objects drawn by the program's own modules.</summary>
		public static ModuleMapOption ModuleMapOption { get; } = new ModuleMapOption();
	}

	/// <summary>Colours and sizes of captain report points and of the active vessel on the map.</summary>
	public partial class ModuleMapOption
	{
		public System.Drawing.Color CaptainPointColor { get; set; } = System.Drawing.Color.FromArgb(0x1E, 0x88, 0xE5);
		public System.Drawing.Color CaptainAisPointColor { get; set; } = System.Drawing.Color.FromArgb(0x43, 0xA0, 0x47);
		public System.Drawing.Color ActiveVesselPointColor { get; set; } = System.Drawing.Color.FromArgb(0xE5, 0x39, 0x35);
		public double CaptainPointSize { get; set; } = 8;
		public double CaptainAisPointSize { get; set; } = 6;
	}

	/// <summary>Folders of the vessel import.</summary>
	public static partial class NvmConstants
	{
		public static string ImportVesselDefaultFolderPath { get; } =
			System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Jaldevo", "Nvm", "ImportVessel");

		public static string ImportVesselFailedFolderPath { get; } = System.IO.Path.Combine(ImportVesselDefaultFolderPath, "Failed");
	}

	/// <summary>Product names.</summary>
	public static partial class NvmAppProduct
	{
		public const string SimpleProductName = "NVM";
		/// <summary>Product code used for file names (help file).</summary>
		public const string Nvmss = "Nvmss";
	}

	public partial class NvmSetting
	{
		public static NvmSetting Shared { get; } = new NvmSetting();

		private NvmSetting()
		{
			var version = typeof(NvmSetting).Assembly.GetName().Version;
			AppVersion = version.ToString(3);
			AppPatch = version.Revision;
		}

		public string AppVersion { get; }
		public int AppPatch { get; }
	}

	public partial class NvmConfig
	{
		public static NvmConfig Shared { get; } = new NvmConfig();

		/// <summary>Registry key (HKCU) of the saved map base layers.</summary>
		public string RegistryMapBasesKey { get; set; } = @"Software\Jaldevo\Nvm\MapBases";
	}

	public static partial class StringEtc
	{
		public const string HomepageString = "Homepage";
	}

	/// <summary>A folder the vessel export writes to, with the vessels of that folder.</summary>
	public partial class ExportVesselDirectory
	{
		public string FolderPath { get; set; }
		public List<int> VesselIds { get; set; } = new List<int>();
		public List<ExportVesselDirectory> SubDirectories { get; set; } = new List<ExportVesselDirectory>();
		public string Name => System.IO.Path.GetFileName(FolderPath ?? string.Empty);
	}

	public partial class ImportVesselDirectory
	{
		public string FolderPath { get; set; }
		public List<string> Files { get; set; } = new List<string>();
		public List<ImportVesselDirectory> SubDirectories { get; set; } = new List<ImportVesselDirectory>();
		public string Name => System.IO.Path.GetFileName(FolderPath ?? string.Empty);
	}
}

namespace Jaldevo.Nvm.Types.Search
{
	/// <summary>Search criteria of the vessel list.</summary>
	public partial class VesselDataSearchOption
	{
		/// <summary>A fresh set of default criteria (all vessels, any name).</summary>
		public static VesselDataSearchOption Default => new VesselDataSearchOption();

		public string Name { get; set; } = string.Empty;
		public string Type { get; set; }
	}

	/// <summary>An event forwarded from a child control, carrying the original arguments.</summary>
	public partial class ForwardedEventArgs : EventArgs
	{
		public ForwardedEventArgs(EventArgs originalEventArgs)
		{
			OriginalEventArgs = originalEventArgs;
		}

		public EventArgs OriginalEventArgs { get; }
		public bool Handled { get; set; }
	}
}

namespace Jaldevo.Types
{
	/// <summary>AIS vessel categories searched by the AIS search.</summary>
	public static partial class VesselGroup
	{
		public static readonly string[] AisVesselCategories = { "Cargo", "Tanker", "Passenger", "Fishing", "Tug", "Other" };
	}
}

namespace Jaldevo.Nvm
{
	/// <summary>A voyage row of the sharing window.</summary>
	public partial class VoyageViewData : Jaldevo.Nvm.Types.NotifyModel
	{
		private bool isChecked;

		public int VoyageId { get; set; }
		public string Name { get; set; }
		public string VesselName { get; set; }

		public bool IsChecked
		{
			get => isChecked;
			set => Set(ref isChecked, value);
		}
	}

	/// <summary>A user row of the sharing window.</summary>
	public partial class UserViewData : Jaldevo.Nvm.Types.NotifyModel
	{
		private bool isChecked;

		public string UserId { get; set; }
		public string Name { get; set; }
		public string CompanyName { get; set; }

		public bool IsChecked
		{
			get => isChecked;
			set => Set(ref isChecked, value);
		}
	}


	/// <summary>Layout constants and the registry key of the current options.</summary>
	public static partial class AppConsts
	{
		public const string AppCurrentOptionsPath = @"Software\Jaldevo\Nvm\CurrentOptions";
		public const double DefaultMargin = 10;
		public const double TitleTopSpace = 24;
	}
}

namespace Jaldevo.Nvm.Principal
{
	/// <summary>The signed-in user as an identity handed to the web pages of the server.</summary>
	public partial class Principal
	{
		public Principal() : this(Environment.UserName, null) { }

		public Principal(string userId, string companyCode)
		{
			UserId = userId;
			CompanyCode = companyCode;
		}

		public string UserId { get; set; }
		public string CompanyCode { get; set; }
	}
}

namespace Jaldevo.Nvm.Types
{
	/// <summary>A printed report that carries a caption (shown as the preview's title).</summary>
	public partial interface IReportHost
	{
		string ReportCaption { get; set; }
	}
}
