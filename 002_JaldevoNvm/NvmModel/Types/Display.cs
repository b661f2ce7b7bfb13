using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;
using Jaldevo.Geo.Types;

namespace Jaldevo.Nvm.Types
{
	/// <summary>The map extent a weather forecast is requested for.</summary>
	public partial class ForecastParam
	{
		public double MapWidth { get; set; }
		public double MapHeight { get; set; }
		public double CenterLat { get; set; }
		public double CenterLon { get; set; }
		public double TopLat { get; set; }
		public double BottomLat { get; set; }
		public double LeftLon { get; set; }
		public double RightLon { get; set; }
	}

	/// <summary>
	/// Data handed over in an .rdml file: an XML document with an optional <c>ais</c> element (the vessel) and
	/// <c>port</c> elements (the default ports of the voyage).
	/// </summary>
	public partial class RdmlData
	{
		public Jaldevo.Types.AisVessel _aisData;
		private readonly List<Jaldevo.Types.IPort> defaultPorts = new List<Jaldevo.Types.IPort>();

		public List<Jaldevo.Types.IPort> GetNisDefaultPorts() => new List<Jaldevo.Types.IPort>(defaultPorts);

		/// <summary>Reads an .rdml file; with ignoreErrors, an unreadable file gives empty data instead of an exception.</summary>
		public static RdmlData OpenRdml(string path, bool ignoreErrors)
		{
			var data = new RdmlData();
			try
			{
				var root = XDocument.Load(path).Root;
				var ais = root?.Element("ais");
				if (ais != null)
				{
					data._aisData = new Jaldevo.Types.AisVessel
					{
						Mmsi = (long?)ais.Attribute("mmsi") ?? 0,
						IMONumber = (long?)ais.Attribute("imo") ?? 0,
						VesselName = (string)ais.Attribute("name"),
						CallSign = (string)ais.Attribute("callsign"),
						Latitude = (double?)ais.Attribute("lat") ?? 0,
						Longitude = (double?)ais.Attribute("lon") ?? 0,
						AisDestination = (string)ais.Attribute("destination"),
						ReceivedAt = (DateTime?)ais.Attribute("received")
					};
				}
				foreach (var port in root?.Elements("port") ?? Enumerable.Empty<XElement>())
				{
					data.defaultPorts.Add(new Jaldevo.Types.Port
					{
						Name = (string)port.Attribute("name"),
						UnLocode = (string)port.Attribute("unlocode"),
						Latitude = (double?)port.Attribute("lat") ?? 0,
						Longitude = (double?)port.Attribute("lon") ?? 0,
						UtcOffset = TimeSpan.FromHours((double?)port.Attribute("utcoffset") ?? 0)
					});
				}
			}
			catch (Exception ex) when (ignoreErrors && (ex is IOException || ex is System.Xml.XmlException || ex is FormatException || ex is UnauthorizedAccessException))
			{
			}
			return data;
		}
	}
}

namespace Jaldevo.Types
{
	/// <summary>Typhoons as last received from the server.</summary>
	public partial class TyphoonDataList
	{
		public List<Typhoon> Typhoons { get; set; } = new List<Typhoon>();

		/// <summary>The typhoons whose current intensity class is one of selectedTypes (all when none are given).</summary>
		public IEnumerable<Typhoon> GetTyphoons(IEnumerable<string> selectedTypes)
		{
			var types = selectedTypes?.ToList();
			if (types == null || types.Count == 0)
				return Typhoons.ToList();
			return Typhoons.Where(t =>
			{
				int index = t.CurrentIndex;
				var level = index < 0 ? null : t.TyphoonPoints[index].Level;
				return level != null && types.Contains(level, StringComparer.OrdinalIgnoreCase);
			}).ToList();
		}
	}



	/// <summary>Which boundary of the institute warranty limits is drawn.</summary>
	public enum InlBndr
	{
		General,
		Internal,
		/// <summary>Neither boundary is drawn.</summary>
		None
	}
}

namespace Jaldevo
{
	/// <summary>Data shared by the whole program.</summary>
	public static partial class GlobalVariables
	{
		public static Jaldevo.Types.TyphoonDataList TyphoonDataListFromServer { get; set; } = new Jaldevo.Types.TyphoonDataList();
	}
}

namespace Jaldevo.Nvm.Bindings
{
	/// <summary>Brushes of the white theme's chart and panel colours.</summary>
	public static partial class UnitChart
	{
		public static SolidColorBrush TextColor { get; } = Frozen(0x33, 0x33, 0x33);
		public static SolidColorBrush BackgroundColor { get; } = Frozen(0xFF, 0xFF, 0xFF);
		public static SolidColorBrush SecondaryBackgroundColor { get; } = Frozen(0xF5, 0xF5, 0xF5);
		public static SolidColorBrush BorderColor { get; } = Frozen(0xCC, 0xCC, 0xCC);
		public static SolidColorBrush HighlightColor { get; } = Frozen(0xE8, 0xF0, 0xF8);
		public static SolidColorBrush AlertColor { get; } = Frozen(0xE5, 0x39, 0x35);

		private static SolidColorBrush Frozen(byte r, byte g, byte b)
		{
			var brush = new SolidColorBrush(Color.FromRgb(r, g, b));
			brush.Freeze();
			return brush;
		}
	}
}
