using System;
using Jaldevo.Geo.Types;

namespace Jaldevo.Types
{
	/// <summary>A vessel as last reported over AIS.</summary>
	public partial class AisVessel
	{
		public int Id { get; set; }
		/// <summary>Row number in a search result.</summary>
		public int Index { get; set; }
		public long Mmsi { get; set; }
		public long MMSI { get => Mmsi; set => Mmsi = value; }
		public long IMONumber { get; set; }
		public string Imo { get => IMO; set => IMO = value; }
		public string IMO { get => IMONumber > 0 ? IMONumber.ToString() : string.Empty; set => IMONumber = long.TryParse(value, out var n) ? n : 0; }
		public string VesselName { get; set; }
		public string Name { get => VesselName; set => VesselName = value; }
		public string VslName { get => VesselName ?? string.Empty; set => VesselName = value; }
		public string CallSign { get; set; }
		public string Flag { get; set; }
		public string FlagName { get => Flag; set => Flag = value; }
		public string VesselType { get; set; }
		public string TypeOfShip { get => VesselType; set => VesselType = value; }
		public int? DWT { get; set; }
		public int? Dwt { get => DWT; set => DWT = value; }
		public double? Draft { get; set; }
		public double? AISDraught { get => Draft; set => Draft = value; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double AISLatitude { get => Latitude; set => Latitude = value; }
		public double AISLongitude { get => Longitude; set => Longitude = value; }
		/// <summary>Speed over ground in tenths of a knot, as AIS sends it.</summary>
		public double? AISSpeed { get; set; }
		public double? Course { get; set; }
		public int? Heading { get; set; }
		public string AisDestination { get; set; }
		public string AISDest { get => AisDestination; set => AisDestination = value; }
		public string AisNavigationStatus { get; set; }
		public string AisNavStatus { get => AisNavigationStatus; set => AisNavigationStatus = value; }
		/// <summary>ETA the vessel reported (UTC).</summary>
		public DateTime? AISETAEst_UTC { get; set; }
		/// <summary>UTC time the position was received.</summary>
		public DateTime? ReceivedAt { get; set; }
		public DateTime? AISReceived { get => ReceivedAt; set => ReceivedAt = value; }
		/// <summary>UTC time the vessel sent the report.</summary>
		public DateTime? ReportDate { get; set; }

		/// <summary>AIS speed converted to knots (null when not reported).</summary>
		public double? GetAisSpeedKnots() => AISSpeed.HasValue ? Math.Round(AISSpeed.Value / 10.0, 1) : (double?)null;

		/// <summary>Reported position as a map point.</summary>
		public GeoPoint Position
		{
			get => new GeoPoint(Latitude, Longitude);
			set { Latitude = value?.Latitude ?? 0; Longitude = value?.Longitude ?? 0; }
		}

		/// <summary>The reported position, or null when the vessel has not reported one.</summary>
		public GeoPoint getPosition() => ReceivedAt.HasValue || Latitude != 0 || Longitude != 0 ? Position : null;

		public DateTime getUpdated() => ReceivedAt ?? ReportDate ?? DateTime.MinValue;

		public override string ToString() => VesselName;
	}
}
