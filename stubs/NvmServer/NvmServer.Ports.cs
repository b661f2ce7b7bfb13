// Stands in for the maker's port data service: the port list, read from the local data file named by the settings
// (PortDataFile).
using System.Collections.Generic;

namespace Jaldevo.Server
{
	/// <summary>One port of the port list.</summary>
	public partial class ServerPort
	{
		public int PortId { get; set; }
		public string Name { get; set; }
		public string UnLocode { get; set; }
		public double Lat { get; set; }
		public double Lon { get; set; }
		/// <summary>UTC offset of the port's time zone, in hours.</summary>
		public double UtcOffset { get; set; }
		/// <summary>Lowest map zoom level the port is drawn at.</summary>
		public int ZoomLevel { get; set; }
		/// <summary>The port lies in a local ECA.</summary>
		public bool IsLocalEca { get; set; }
	}

	public partial class ServerSettings
	{
		/// <summary>JSON list of <see cref="ServerPort"/>; none means no ports.</summary>
		public string PortDataFile { get; set; }
	}

	public partial class NvmServer
	{
		public List<ServerPort> GetPorts()
		{
			return ReadDataFile<ServerPort>(Settings.PortDataFile);
		}
	}
}
