using System;
using System.Globalization;
using System.Windows.Markup;
using System.Xml.Serialization;

namespace Jaldevo.Nvm.Types.Option
{
	/// <summary>Units the fuel and diesel consumptions are shown in.</summary>
	public partial class ConsumptionUnitOption
	{
		public string FuelUnit { get; set; } = "MT";
		public string DieselUnit { get; set; } = "MT";
	}

	/// <summary>Unit texts of the fuel consumption for the master's and the engineer's figures.</summary>
	public partial class FuelConsumptionUnit
	{
		public string MasterUnitString { get; set; } = "MT/day";
		public string EngineerUnitString { get; set; } = "MT/day";
	}

	/// <summary>The user's own settings: formats, units and the defaults given to new voyages.</summary>
	public partial class PersonalOptions : NotifyModel
	{
		private string speedUnit = "kn";
		private string distanceUnit = "NM";

		[XmlIgnore]
		public string AppVersion => typeof(PersonalOptions).Assembly.GetName().Version.ToString();

		public string DateFormat { get; set; } = "yyyy-MM-dd";
		public string TimeFormat { get; set; } = "HH:mm";

		public string SpeedUnit
		{
			get => speedUnit;
			set => Set(ref speedUnit, value);
		}

		public string DistanceUnit
		{
			get => distanceUnit;
			set => Set(ref distanceUnit, value);
		}

		[XmlIgnore]
		public string SpeedUnitString => SpeedUnit;
		[XmlIgnore]
		public string SpeedShortUnitString => string.Equals(SpeedUnit, "kn", StringComparison.OrdinalIgnoreCase) ? "kt" : SpeedUnit;
		[XmlIgnore]
		public string DistanceUnitString => DistanceUnit;

		public ConsumptionUnitOption ConsumptionUnit { get; set; } = new ConsumptionUnitOption();
		public FuelConsumptionUnit FuelConsumption { get; set; } = new FuelConsumptionUnit();
		/// <summary>The vessel report draws hatches vertically.</summary>
		public bool hatchVertical { get; set; }

		/// <summary>Defaults for new voyages.</summary>
		public int ReportInterval { get; set; } = 24;
		public double? TimeZone { get; set; }
		public double AlarmDistance { get; set; }
		public bool ShowTrack { get; set; } = true;
		public bool UseWeatherRouting { get; set; }
		public double SafetyDepth { get; set; }
		public int FuelOption { get; set; }
	}

	/// <summary>Application-wide display settings.</summary>
	public partial class GeneralOptions : NotifyModel
	{
		private int defaultScale = 14;
		private GlobalSettingType namingOption;
		private int portNameDisplayStyle;

		/// <summary>The options in use (those of UserSettings.Instance).</summary>
		public static GeneralOptions Current => UserSettings.Instance.General;

		/// <summary>Map zoom level used when the map is reset.</summary>
		public int DefaultScale
		{
			get => defaultScale;
			set => Set(ref defaultScale, value);
		}

		public GlobalSettingType NamingOption
		{
			get => namingOption;
			set => Set(ref namingOption, value);
		}

		/// <summary>0 shows a port's name, any other value its second (local) name.</summary>
		public int PortNameDisplayStyle
		{
			get => portNameDisplayStyle;
			set => Set(ref portNameDisplayStyle, value);
		}

		/// <summary>Fuels a new vessel's consumption rows start with.</summary>
		public BunkerType? MainFirstBunkerType { get; set; } = BunkerType.HFO;
		public BunkerType? MainSecondBunkerType { get; set; } = BunkerType.LSFO;
		public BunkerType? SubFirstBunkerType { get; set; } = BunkerType.MGO;
		public BunkerType? SubSecondBunkerType { get; set; } = BunkerType.LSMGO;

		/// <summary>Culture name of the user interface ("" = the system's).</summary>
		public string LanguageName { get; set; } = string.Empty;
		/// <summary>Culture name used for number and date formats ("" = the system's).</summary>
		public string RegionalSetting { get; set; } = string.Empty;

		[XmlIgnore]
		public XmlLanguage Language => XmlLanguage.GetLanguage(string.IsNullOrEmpty(LanguageName) ? CultureInfo.CurrentUICulture.IetfLanguageTag : LanguageName);
	}
}
