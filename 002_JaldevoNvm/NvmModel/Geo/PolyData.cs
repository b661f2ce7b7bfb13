using System.Collections.Generic;
using System.Linq;
using Jaldevo.Geo;

namespace Jaldevo.Geo.Types
{
    /// <summary>A text placed on the map at a position of an area.</summary>
    public partial class PolyDataLabel
    {
        public PolyDataLabel(string text, double latitude, double longitude)
        {
            Text = text;
            Latitude = latitude;
            Longitude = longitude;
        }

        public string Text { get; }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    /// <summary>One named area of a sea-area file: its corners and its labels.</summary>
    public partial class PolyData
    {
        public PolyData(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public List<GeoPoint> Points { get; } = new List<GeoPoint>();

        public List<PolyDataLabel> Labels { get; } = new List<PolyDataLabel>();

        public Polygon ToPolygon() => new Polygon(Name, Points);
    }

    /// <summary>The areas of one sea-area file.</summary>
    public partial class PolyDataList : List<PolyData>
    {
        /// <summary>The labels of every area, in area order.</summary>
        public List<PolyDataLabel> Labels => this.SelectMany(p => p.Labels).ToList();
    }

    /// <summary>Load line zones (seasonal areas) drawn on the cargo skin.</summary>
    public partial class LoadLineZone
    {
        public LoadLineZone(PolyDataList polyDatas)
        {
            PolyDatas = polyDatas;
        }

        public PolyDataList PolyDatas { get; }
    }
}
