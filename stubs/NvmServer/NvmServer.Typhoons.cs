// Stands in for the maker's typhoon data service: the track points of the running typhoons, read from the local
// data file named by the settings (TyphoonDataFile).
using System;
using System.Collections.Generic;

namespace Jaldevo.Server
{
	/// <summary>One track point of a typhoon (points of one typhoon share its Id).</summary>
	public partial class ServerTyphoonPoint
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Level { get; set; }
		public double Lat { get; set; }
		public double Lon { get; set; }
		public DateTime Time { get; set; }
		public bool IsForecast { get; set; }
		public int MoveSpeed { get; set; }
		public int WindSpeed { get; set; }
	}

	public partial class ServerSettings
	{
		/// <summary>JSON list of <see cref="ServerTyphoonPoint"/>.</summary>
		public string TyphoonDataFile { get; set; }
	}

	public partial class NvmServer
	{
		public List<ServerTyphoonPoint> GetTyphoons()
		{
			return ReadDataFile<ServerTyphoonPoint>(Settings.TyphoonDataFile);
		}
	}
}
