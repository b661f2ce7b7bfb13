using System.Collections.Generic;
using Jaldevo.Geo.Types;

namespace Jaldevo.Nvm.Types
{
	public partial class Voyage
	{
		/// <summary>Current (last known) position of the vessel.</summary>
		public GeoPoint Position { get; set; }
		public GeoPoint CurrentPosition { get => Position; set => Position = value; }
		/// <summary>Ends of the route segment the vessel is on (used to orient the vessel symbol).</summary>
		public GeoPoint DirectionFrom { get; set; }
		public GeoPoint DirectionTo { get; set; }
		/// <summary>Route already sailed, and route still ahead, as way points.</summary>
		public List<WayPoint> PassedRoute { get; set; } = new List<WayPoint>();
		public List<WayPoint> RemainRoute { get; set; } = new List<WayPoint>();
	}
}
