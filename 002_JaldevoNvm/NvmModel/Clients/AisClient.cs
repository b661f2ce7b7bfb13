using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.Server;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Clients
{
	/// <summary>
	/// AIS data of the server as the program's AIS vessels (no data file on the server: empty answers).
	/// </summary>
	public partial class AisClient
	{
		public AisClient() : this(NvmServer.Shared) { }

		public AisClient(NvmServer server)
		{
			Server = server ?? throw new ArgumentNullException(nameof(server));
		}

		public NvmServer Server { get; }

		/// <summary>
		/// Vessels whose name (or MMSI, IMO, call sign) contains the text, of the categories (all when none), numbered
		/// from 1 in <see cref="AisVessel.Index"/>.
		/// </summary>
		public List<AisVessel> SearchVessels(IEnumerable<string> categories, string text)
		{
			var vessels = Filter(Server.SearchAisVessels(text), categories).Select(ToAisVessel).ToList();
			for (int i = 0; i < vessels.Count; i++)
			{
				vessels[i].Index = i + 1;
			}
			return vessels;
		}

		/// <summary>Names of all vessels of the categories, sorted.</summary>
		public List<string> GetVesselNames(IEnumerable<string> categories)
		{
			return Filter(Server.GetAisPositions(), categories)
				.Select(p => p.Name).Where(n => !string.IsNullOrEmpty(n))
				.Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
		}

		/// <summary>The latest position of the vessel, or null.</summary>
		public AisVessel GetVessel(long mmsi)
		{
			AisPosition position = Server.GetAisPositions().FirstOrDefault(p => p.Mmsi == mmsi);
			return position == null ? null : ToAisVessel(position);
		}

		/// <summary>Positions of the vessel between two times, oldest first.</summary>
		public List<AisVessel> GetHistory(long mmsi, DateTime from, DateTime to)
		{
			return Server.GetAisHistory((int)mmsi, from, to).Select(ToAisVessel).ToList();
		}

		/// <summary>Vessels in the area (south, west, north, east in degrees).</summary>
		public List<AisVessel> GetVesselsInArea(double south, double west, double north, double east)
		{
			return Server.GetAisPositionsInArea(south, west, north, east).Select(ToAisVessel).ToList();
		}

		static IEnumerable<AisPosition> Filter(IEnumerable<AisPosition> positions, IEnumerable<string> categories)
		{
			var list = categories?.ToList();
			if (list == null || list.Count == 0)
			{
				return positions;
			}
			return positions.Where(p => string.IsNullOrEmpty(p.VesselType) || list.Contains(p.VesselType, StringComparer.OrdinalIgnoreCase));
		}

		public static AisVessel ToAisVessel(AisPosition p)
		{
			return new AisVessel
			{
				Mmsi = p.Mmsi,
				IMONumber = p.Imo,
				VesselName = p.Name,
				CallSign = p.CallSign,
				VesselType = p.VesselType,
				Flag = p.Flag,
				Latitude = p.Lat,
				Longitude = p.Lon,
				// AIS speed is kept in tenths of a knot.
				AISSpeed = Math.Round(p.Speed * 10.0, 1),
				Course = p.Course,
				Heading = (int)Math.Round(p.Heading),
				Draft = p.Draft > 0 ? p.Draft : (double?)null,
				AisDestination = p.Destination,
				AisNavigationStatus = p.Status,
				AISETAEst_UTC = p.Eta,
				ReceivedAt = p.Time,
				ReportDate = p.Time,
			};
		}
	}
}
