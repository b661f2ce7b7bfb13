using Jaldevo.Nvm.Types;

namespace Jaldevo.Geo.Types
{
	public partial class MapOption
	{
		private MapType mapType;

		/// <summary>Tile source of the base map.</summary>
		public MapType MapType { get => mapType; set => Set(ref mapType, value); }
	}
}
