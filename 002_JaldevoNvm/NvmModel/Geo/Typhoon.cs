using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jaldevo.Geo.Types
{
    /// <summary>One track point of a typhoon: observed (history), current or forecast.</summary>
    public partial class TyphoonPoint
    {
        public string Name { get; set; }

        /// <summary>Intensity class as the data source names it.</summary>
        public string Level { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        /// <summary>Time (UTC) the point is valid for.</summary>
        public DateTime MetocDateTime { get; set; }

        /// <summary>Time (UTC) of the analysis the point comes from.</summary>
        public DateTime LowerDateTime { get; set; }

        public bool IsHistory { get; set; }

        public bool IsForecast { get; set; }

        /// <summary>Moving speed in tenths of a knot.</summary>
        public int MoveSpeed { get; set; }

        /// <summary>Wind speed in tenths of a metre per second.</summary>
        public int WindSpeed { get; set; }
    }

    /// <summary>A typhoon and its track, oldest point first. A new track raises PropertyChanged.</summary>
    public partial class Typhoon : INotifyPropertyChanged
    {
        private List<TyphoonPoint> typhoonPoints = new List<TyphoonPoint>();

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; set; }

        public List<TyphoonPoint> TyphoonPoints
        {
            get => typhoonPoints;
            set
            {
                typhoonPoints = value ?? new List<TyphoonPoint>();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TyphoonPoints)));
            }
        }

        /// <summary>Index of the latest point that is not a forecast, or -1 when there is none.</summary>
        public int CurrentIndex => TyphoonPoints.FindLastIndex(p => !p.IsForecast);

        /// <summary>Position of the point at CurrentIndex, or null.</summary>
        public GeoPoint CurrentPoint
        {
            get
            {
                var index = CurrentIndex;
                return index < 0 ? null : new GeoPoint(TyphoonPoints[index].Latitude, TyphoonPoints[index].Longitude);
            }
        }
    }
}
