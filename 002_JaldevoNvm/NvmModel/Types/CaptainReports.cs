using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Types
{
	/// <summary>A report sent by the vessel's captain (or derived from AIS) for a voyage.</summary>
	public abstract partial class CaptainReport : NotifyModel, ICloneable
	{
		public int? Id { get; set; }
		/// <summary>Server id of the report (null until saved).</summary>
		public int? ReportId { get => Id; set => Id = value; }
		public int VoyageId { get; set; }
		public int RotationId { get; set; }
		public IPort Port { get; set; }
		/// <summary>Local time of the report.</summary>
		public DateTime? ReportLt { get; set; }
		public TimeSpan ReportLtOffset { get; set; }
		/// <summary>UTC time the report was first received.</summary>
		public DateTime? ReceivedAt { get; set; }
		/// <summary>UTC time the last revision of the report was received.</summary>
		public DateTime? LastReceivedAt { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Speed { get; set; }
		public ReportWarningType WarningType { get; set; }
		/// <summary>Port the vessel last departed from.</summary>
		public Port DeparturePort { get; set; }
		/// <summary>Reported position (with the place's UTC offset).</summary>
		public GeoPosition ReportPosition
		{
			get => new GeoPosition(Latitude, Longitude, ReportLtOffset);
			set
			{
				Latitude = value?.Latitude ?? 0;
				Longitude = value?.Longitude ?? 0;
				// Every view of the position (ReportPosition, Position, LatLng) shows the new one.
				OnPropertyChanged(string.Empty);
			}
		}
		public double ReportPositionLon { get => Longitude; set => Longitude = value; }
		/// <summary>Reported position as a map point.</summary>
		public Jaldevo.Geo.Types.GeoPoint Position
		{
			get => new Jaldevo.Geo.Types.GeoPoint(Latitude, Longitude);
			set
			{
				Latitude = value?.Latitude ?? 0;
				Longitude = value?.Longitude ?? 0;
				// Every view of the position (ReportPosition, Position, LatLng) shows the new one.
				OnPropertyChanged(string.Empty);
			}
		}
		public bool IsCompleted { get; set; }
		/// <summary>Remaining fuel on board per bunker type.</summary>
		public BunkerQuantities FuelInfos { get; set; } = new BunkerQuantities();

		/// <summary>Kind of the report, from its class.</summary>
		public CaptainReportType ReportType
		{
			get
			{
				switch (this)
				{
					case NoonReport _: return CaptainReportType.Noon;
					case ArrivalReport _: return CaptainReportType.Arrival;
					case DepartureReport _: return CaptainReportType.Departure;
					case StoppageReport _: return CaptainReportType.Stoppage;
					case ResumingReport _: return CaptainReportType.Resuming;
					default: return CaptainReportType.Event;
				}
			}
		}

		/// <summary>Source of the report: "AIS" for AIS reports, else "Captain".</summary>
		public string Type => this is AisReport ? "AIS" : "Captain";

		/// <summary>UTC offset of the reporting time.</summary>
		public TimeSpan ReportingTimeZone => ReportLtOffset;

		/// <summary>Reporting time in UTC (the local time less its offset).</summary>
		public DateTime? ReportingDate => ReportLt - ReportLtOffset;

		/// <summary>Icon (an ImageSource) of the report list's warning column; none without warnings. Typed object so the
		/// model loads without the WPF assemblies.</summary>
		public object WarningImage
			=> WarningType == ReportWarningType.None ? null : Jaldevo.Nvm.ImageFactory.getImage("Warning", "16x16");

		public DateTime? GetFirstReceivedTime() => ReceivedAt;

		/// <summary>The next free report Id of the voyage (handled and unhandled reports).</summary>
		public static int NextId(Voyage voyage)
		{
			return voyage.CaptainReports.Concat(voyage.UnhandledCaptainReports).Select(r => r.Id ?? 0).DefaultIfEmpty().Max() + 1;
		}

		/// <summary>The UTC offset times of the report refer to: the departure port's, else the report port's.</summary>
		public TimeSpan ReferencedTimezone() => DeparturePort?.UtcOffset ?? Port?.UtcOffset ?? ReportLtOffset;

		/// <summary>Time between the first and the last reception (zero when received once).</summary>
		public TimeSpan? GetTimeDiff()
		{
			if (ReceivedAt == null)
				return null;
			return (LastReceivedAt ?? ReceivedAt) - ReceivedAt;
		}

		public virtual object Clone()
		{
			var copy = (CaptainReport)MemberwiseClone();
			copy.ClearPropertyChanged();
			copy.FuelInfos = new BunkerQuantities(FuelInfos);
			return copy;
		}
	}

	public partial class NoonReport : CaptainReport
	{
		public DateTime? NoonLt { get => ReportLt; set => ReportLt = value; }
		public TimeSpan NoonLtOffset { get => ReportLtOffset; set => ReportLtOffset = value; }
		/// <summary>Expected arrival at the next port.</summary>
		public DateTime? Eta { get; set; }
	}

	public partial class ArrivalReport : CaptainReport
	{
		public DateTime AisTimestamp { get; set; }
		public DateTime? ArrivalLt { get => ReportLt; set => ReportLt = value; }
		public TimeSpan ArrivalLtOffset { get => ReportLtOffset; set => ReportLtOffset = value; }
		public DateTime? Eta { get; set; }
		public DateTime? Etd { get; set; }
		/// <summary>Total distance of the leg, and the part of it inside ECAs.</summary>
		public double DistanceTotal { get; set; }
		public double DistanceEca { get; set; }
		public string Cargo { get; set; }
		public IPort LastPort { get; set; }
		public IPort NextPort { get; set; }
		public IPort ReportPort { get; set; }
		public TimeSpan PortTimeZone { get; set; }
		public TimeSpan ArrivalTimeZone { get; set; }
		public TimeSpan BerthTimeZone { get; set; }
	}

	public partial class DepartureReport : CaptainReport
	{
		public DateTime AisTimestamp { get; set; }
		public DateTime? DepartureLt { get => ReportLt; set => ReportLt = value; }
		public TimeSpan DepartureLtOffset { get => ReportLtOffset; set => ReportLtOffset = value; }
		public DateTime? Eta { get; set; }
		/// <summary>Actual time of berthing, when the captain reported it.</summary>
		public DateTime? Atb { get; set; }
		/// <summary>The report was made at the end of the anchoring period (EAP) instead of at departure.</summary>
		public bool IsEapReport { get; set; }
		/// <summary>Total distance of the leg, and the part of it inside ECAs.</summary>
		public double DistanceTotal { get; set; }
		public double DistanceEca { get; set; }
		public string Cargo { get; set; }
		public IPort LastPort { get; set; }
		public IPort NextPort { get; set; }
		public IPort ReportPort { get; set; }
		public TimeSpan PortTimeZone { get; set; }
		public TimeSpan NextPortTimeZone { get; set; }

		public bool IsATB() => Atb.HasValue;
	}

	public partial class StoppageReport : CaptainReport
	{
		public DateTime? StoppageLt { get => ReportLt; set => ReportLt = value; }
		public TimeSpan StoppageLtOffset { get => ReportLtOffset; set => ReportLtOffset = value; }
		public TimeSpan TimeOffset { get => ReportLtOffset; set => ReportLtOffset = value; }
		/// <summary>Stoppage position as picked (with its UTC offset).</summary>
		public GeoPosition LatLng { get => ReportPosition; set => ReportPosition = value; }
		public string Reason { get; set; }
		/// <summary>Expected time the voyage goes on.</summary>
		public DateTime? Eta { get; set; }
	}

	public partial class ResumingReport : CaptainReport
	{
		public DateTime? ResumingLt { get => ReportLt; set => ReportLt = value; }
		public TimeSpan ResumingLtOffset { get => ReportLtOffset; set => ReportLtOffset = value; }
		public DateTime? Eta { get; set; }
	}

	public partial class AisReport : CaptainReport
	{
		public string AisDestination { get; set; }
		public string AisStatus { get; set; }
		public double? Draft { get; set; }
		public DateTime? ReportedEta { get; set; }

		/// <summary>Actual draft text as shown (empty when AIS sent none).</summary>
		public string ActDraft() => Draft.HasValue ? Draft.Value.ToString("0.0") : string.Empty;
	}

	/// <summary>Display names of the report warning flags, keyed by the flag value.</summary>
	public static partial class ReportWarning
	{
		public static readonly IReadOnlyDictionary<int, string> TypeNames = BuildNames();

		private static Dictionary<int, string> BuildNames()
		{
			var names = new Dictionary<int, string>();
			foreach (ReportWarningType type in Enum.GetValues(typeof(ReportWarningType)))
				names[(int)type] = type.ToString();
			return names;
		}
	}

	/// <summary>A logged YRC entry of a voyage (status code and date).</summary>
	public partial class YRCReport
	{
		public int YRCST { get; set; }
		public DateTime YRCDATE { get; set; }
	}
}
