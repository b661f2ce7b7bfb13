using System;

namespace Jaldevo
{
	/// <summary>A position with the UTC offset of the place (as picked in the coordinate dialog).</summary>
	public partial class GeoPosition
	{
		public GeoPosition() { }

		public GeoPosition(double latitude, double longitude, TimeSpan timeZone)
		{
			Latitude = latitude;
			Longitude = longitude;
			TimeZone = timeZone;
		}

		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public TimeSpan TimeZone { get; set; }

		/// <summary>The position as a map point.</summary>
		public Jaldevo.Geo.Types.GeoPoint ToTnLatLng() => new Jaldevo.Geo.Types.GeoPoint(Latitude, Longitude);
	}
}

namespace Jaldevo.Types
{
	/// <summary>A place a voyage can call at or pass (port, anchorage, routing point).</summary>
	public partial interface IPort
	{
		string Name { get; }
		/// <summary>Secondary (local) name of the port.</summary>
		string Port2 { get; }
		string UnLocode { get; }
		double Latitude { get; }
		double Longitude { get; }
		/// <summary>Standard UTC offset of the port's time zone.</summary>
		TimeSpan UtcOffset { get; }
		/// <summary>UTC offset in force at the port (daylight saving included).</summary>
		TimeSpan EsspECA { get; }

		string GetName(bool withUnLocode, bool withPort2);
		string GetArrivalText(bool includeActual, bool includeForecast);
		string ShortName(bool freeze = false, bool ignoreOnlyFreeze = false);
		/// <summary>"Name (UNLOCODE)" style text used in routing and port lists.</summary>
		string ToPortNamePortCode(bool withPort2, bool codeFirst);
	}

	public partial class Port : IPort
	{
		public int PortId { get; set; }
		public string Name { get; set; }
		public string PortName { get => Name; set => Name = value; }
		public string Port2 { get; set; }
		public string UnLocode { get; set; }
		/// <summary>Short code (abbreviation) used in lists and reports.</summary>
		public string Abbreviation { get; set; }
		public string NationCode { get; set; }
		public string PortNumber { get; set; }
		public string EssentialPortCode { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public TimeSpan UtcOffset { get; set; }
		public TimeSpan EsspECA { get; set; }
		public PortCategoryCode CategoryCode { get; set; } = PortCategoryCode.Port;
		/// <summary>Lowest map zoom level the port is drawn at.</summary>
		public int ZoomLevel { get; set; }
		public bool IsLocalEca { get; set; }
		public bool IsEca { get; set; }
		/// <summary>A frozen port keeps its short name even when renamed.</summary>
		public bool IsFrozen { get; set; }

		public double Lat { get => Latitude; set => Latitude = value; }
		public double Lon { get => Longitude; set => Longitude = value; }

		public double GetLatitude() => Latitude;
		public double GetLongitude() => Longitude;
		public bool IsLocalEcaPort() => IsLocalEca;
		public int GetNvmZoomLevel() => ZoomLevel;
		public PortCategoryCode GetPortCategoryCode() => CategoryCode;

		/// <summary>Nation code followed by the port number, e.g. "KR" + "PUS".</summary>
		public string ToNationPortNumber() => (NationCode ?? string.Empty) + (PortNumber ?? string.Empty);

		public string GetName(bool withUnLocode, bool withPort2)
		{
			var text = Name ?? string.Empty;
			if (withPort2 && !string.IsNullOrEmpty(Port2) && Port2 != Name)
				text += " / " + Port2;
			if (withUnLocode && !string.IsNullOrEmpty(UnLocode))
				text += " (" + UnLocode + ")";
			return text;
		}

		public string ToPortNamePortCode(bool withPort2, bool codeFirst)
		{
			var name = GetName(false, withPort2);
			if (string.IsNullOrEmpty(UnLocode))
				return name;
			return codeFirst ? UnLocode + " " + name : name + " (" + UnLocode + ")";
		}

		public virtual string GetArrivalText(bool includeActual, bool includeForecast) => GetName(false, false);

		/// <summary>The abbreviation when there is one (always when frozen, unless ignoreOnlyFreeze), else the name.</summary>
		public string ShortName(bool freeze = false, bool ignoreOnlyFreeze = false)
		{
			bool useAbbreviation = !string.IsNullOrEmpty(Abbreviation) && (!freeze || IsFrozen || ignoreOnlyFreeze);
			return useAbbreviation ? Abbreviation : Name;
		}

		public override string ToString() => Name;
	}
}
