namespace Jaldevo.Geo.Types
{
    /// <summary>
    /// A position in degrees (north and east positive). X is the longitude, Y the latitude.
    /// </summary>
    public partial class GeoPoint
    {
        public GeoPoint()
        {
        }

        public GeoPoint(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double X
        {
            get => Longitude;
            set => Longitude = value;
        }

        public double Y
        {
            get => Latitude;
            set => Latitude = value;
        }

        public double getLat() => Latitude;

        public double getLon() => Longitude;
    }

    /// <summary>A straight piece of a route between two positions.</summary>
    public partial class GeoLine
    {
        public GeoLine(GeoPoint start, GeoPoint end)
        {
            Start = start;
            End = end;
        }

        public GeoPoint Start { get; }

        public GeoPoint End { get; }
    }

    /// <summary>A port or turning point of a route, as drawn on the map.</summary>
    public partial class WayPoint
    {
        public WayPoint(int type, string portName, GeoPoint mapPoint)
        {
            Type = type;
            PortName = portName;
            MapPoint = mapPoint;
        }

        public int Type { get; }

        public string PortName { get; }

        public GeoPoint MapPoint { get; }

        public GeoPoint GetMapRoutePoint() => MapPoint;
    }
}

namespace Jaldevo.Geo
{
    using System.Collections.Generic;
    using Jaldevo.Geo.Types;

    /// <summary>A closed area given by its corner positions (the last corner joins the first).</summary>
    public partial class Polygon
    {
        public Polygon(string name, IEnumerable<GeoPoint> points)
        {
            Name = name;
            Points = new List<GeoPoint>(points);
        }

        public string Name { get; }

        public List<GeoPoint> Points { get; }

        /// <summary>Ray casting on longitude/latitude; a polygon that crosses 180° must be split in the data.</summary>
        public bool Contains(GeoPoint point)
        {
            var inside = false;
            for (int i = 0, j = Points.Count - 1; i < Points.Count; j = i++)
            {
                var a = Points[i];
                var b = Points[j];
                if ((a.Latitude > point.Latitude) != (b.Latitude > point.Latitude) &&
                    point.Longitude < (b.Longitude - a.Longitude) * (point.Latitude - a.Latitude) / (b.Latitude - a.Latitude) + a.Longitude)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
