using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Jaldevo.App.Windows;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Types.Option;
using Jaldevo.Nvm.ViewModel.Main;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// Map side of the main window's view model: options, full-map mode, routes, weather, typhoons, ice, AIS, licence
    /// and points.
    /// </summary>
    public partial class MainVM
    {
        private bool showDependantsAlways;

        /// <summary>Voyages were added to (or reloaded into) the lists: the map redraws them.</summary>
        public event Action VoyagesAdded;

        /// <summary>Voyages were removed from the lists: the map redraws them.</summary>
        public event Action VoyagesRemoved;

        /// <summary>The main window's state changed (minimized/restored).</summary>
        public event EventHandler WindowStateChanged;

        #region Options and map mode

        public MapOption MapOption => UserSettings.Instance.MapOption;

        public NavigationOption NavigationOption => UserSettings.Instance.NavigationOption;

        public NetworkOption NetworkOption => UserSettings.Instance.NetworkOption;

        public WeatherOption WeatherOption { get; } = new WeatherOption();

        /// <summary>The map fills the window (raises <see cref="KEY_ShowMyMap"/>).</summary>
        public bool IsFullMap
        {
            get => isFullMap;
            set => SetProperty(ref isFullMap, value, KEY_ShowMyMap);
        }

        /// <summary>The map renderer draws with the graphics hardware (not in software).</summary>
        public bool IsPlatformRobust => NetworkOption.RenderingMode != RenderingMode.Software;

        /// <summary>Routes and tracks of all voyages stay shown, not only the selected one's.</summary>
        public bool ShowDependantsAlways
        {
            get => showDependantsAlways;
            set => SetProperty(ref showDependantsAlways, value);
        }

        /// <summary>Keeps the map options and asks the map to draw again.</summary>
        public void RefreshMap()
        {
            UserSettings.Instance.Save();
            RaisePropertyChanged(nameof(MapOption));
            VoyagesAdded?.Invoke();
        }

        public void NotifyWindowStateChanged()
        {
            WindowStateChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Routes

        /// <summary>Shows or hides the voyage's route on the map (kept with the voyage).</summary>
        public void ToggleVoyageRoute(Voyage voyage, bool isVisible)
        {
            ChangeRouteVisible(voyage, isVisible);
        }

        /// <summary>Shows or hides the route of a voyage of the search list, with its times.</summary>
        public void ShowRouteTime(Voyage voyage, bool isVisible)
        {
            if (voyage?.Key == null)
            {
                return;
            }
            ChangeRouteVisible(voyage, isVisible);
        }

        public void ChangeRouteVisible(Voyage voyage, bool isVisible)
        {
            if (voyage == null || voyage.ShowAlways == isVisible)
            {
                return;
            }
            voyage.ShowAlways = isVisible;
            if (voyage.Key != null)
            {
                Run(() => client.Save(voyage));
            }
            VoyagesAdded?.Invoke();
        }

        #endregion

        #region Weather, typhoons, ice

        public ForecastParam ForecastMapParam { get; } = new ForecastParam();

        public ForecastResult ForecastResult { get; } = new ForecastResult();

        public WeatherMap WeatherMap { get; } = new WeatherMap();

        public VesselRouteMap VesselRouteMap { get; } = new VesselRouteMap();

        public ObservableCollection<Typhoon> TyphoonList { get; } = new ObservableCollection<Typhoon>();

        /// <summary>Intensity classes of the typhoons shown (all when empty).</summary>
        public ObservableCollection<string> TyphoonSelectedTypes { get; } = new ObservableCollection<string>();

        public IceLineInfo IceLineInfo { get; } = new IceLineInfo();

        /// <summary>
        /// Asks the server for the weather of the map area in <see cref="ForecastMapParam"/> at the selected forecast
        /// time; no data from the server leaves the result empty.
        /// </summary>
        public async Task ShowWeatherAsync()
        {
            if (!WeatherOption.IsEnabled)
            {
                return;
            }
            ForecastParam area = ForecastMapParam;
            DateTime time = DateTime.UtcNow.AddHours(WeatherMap.SelectedForecastHour);
            IsBusy = true;
            try
            {
                List<WeatherPoint> points = await Task.Run(() =>
                    client.Server.GetWeather(area.BottomLat, area.LeftLon, area.TopLat, area.RightLon, time));
                ForecastResult.Set(time, points);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        #region AIS and tools

        /// <summary>AIS track points shown with the selected voyage.</summary>
        public List<AisReport> AisHistoryPoints { get; } = new List<AisReport>();

        public ObservableCollection<AnchorZone> AnchorZones { get; } = new ObservableCollection<AnchorZone>();

        public PortAreaVessels PortAreaVessels { get; } = new PortAreaVessels();

        /// <summary>Radius of the anchorage drawn around a port, in nautical miles.</summary>
        public const double AnchorZoneRadiusNm = 3d;

        /// <summary>Shows the anchorage of the port (of the program's port list) in place of the one shown; an unknown port clears it.</summary>
        public void ShowAnchorZone(int portId)
        {
            AnchorZones.Clear();
            Jaldevo.Types.Port port = Config.Ports?.FirstOrDefault(p => p.PortId == portId);
            if (port != null)
                AnchorZones.Add(Main.AnchorZone.Around(port, AnchorZoneRadiusNm));
        }

        /// <summary>Forgets the vessels of the port area shown.</summary>
        public void ClearPortArea()
        {
            PortAreaVessels.Vessels.Clear();
        }

        /// <summary>Readies the copy of a voyage that the voyage report prints: empty port rotation rows are left out.</summary>
        public void PrepareVoyageReport(Voyage voyage)
        {
            if (voyage == null)
                throw new ArgumentNullException(nameof(voyage));
            foreach (PortRotation empty in voyage.PortRotations.Where(p => p.IsEmpty()).ToList())
                voyage.PortRotations.Remove(empty);
        }

        #endregion

        #region Licence and points

        /// <summary>The account's licence as the server answers it now; null when it has none.</summary>
        public License CurrentLicense
        {
            get
            {
                try
                {
                    return client.Server.IsSignedIn ? License.Request(client.Server) : null;
                }
                catch (ServerException)
                {
                    return null;
                }
            }
        }

        /// <summary>The server's answer to the last point charge.</summary>
        public PointAnswer LastPointCharge { get; private set; }

        /// <summary>Asks the server to charge the points; the answer (paid or not) is kept in <see cref="LastPointCharge"/>.</summary>
        public bool ChargeJaldevoPoint(JaldevoCoinInfo pointInfo)
        {
            if (pointInfo == null)
            {
                return false;
            }
            try
            {
                LastPointCharge = client.Server.ChargePoints(pointInfo.Point + pointInfo.TrialPoint);
            }
            catch (ServerException ex)
            {
                LastPointCharge = new PointAnswer { Paid = false, Message = ex.Message };
            }
            RaisePropertyChanged(nameof(LastPointCharge));
            return LastPointCharge.Paid;
        }

        #endregion
    }
}

namespace Jaldevo.Nvm.ViewModel.Main
{
    /// <summary>Whether the weather layer can be asked for (F9, weather panel).</summary>
    public partial class WeatherOption
    {
        public bool IsEnabled { get; set; } = true;
    }

    /// <summary>Weather of the map area at one time, as the server answered it.</summary>
    public partial class ForecastResult : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime Time { get; private set; }

        public List<WeatherPoint> WeatherInfos { get; private set; } = new List<WeatherPoint>();

        /// <summary>Forecast positions of the followed voyage; none is computed here.</summary>
        public List<GeoPoint> PositionList { get; private set; } = new List<GeoPoint>();

        /// <summary>Forecast route points; null until a forecast exists.</summary>
        public List<GeoPoint> GeoPointResult { get; private set; }

        public void Set(DateTime time, List<WeatherPoint> weatherInfos)
        {
            Time = time;
            WeatherInfos = weatherInfos ?? new List<WeatherPoint>();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Time)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(WeatherInfos)));
        }
    }

    /// <summary>The forecast time chosen on the weather panel's slider, and its modes.</summary>
    public partial class WeatherMap
    {
        /// <summary>Hours after now of the forecast shown.</summary>
        public int SelectedForecastHour { get; private set; }

        public bool IsInFutureForecast => SelectedForecastHour > 0;

        /// <summary>A forecast image file is chosen (none is kept here).</summary>
        public bool HasSelectedTifFile { get; set; }

        public bool IsTyphoonMode { get; set; }

        /// <summary>Raised when another forecast hour is chosen (the main window then shows that time's weather).</summary>
        public event EventHandler ForecastTimeSelected;

        public void SelectForecastTime(int hours)
        {
            if (SelectedForecastHour == Math.Max(0, hours))
                return;
            SelectedForecastHour = Math.Max(0, hours);
            ForecastTimeSelected?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Asks the map to draw the voyage routes again (raised for the map).</summary>
    public partial class VesselRouteMap
    {
        public event EventHandler RouteRefreshRequested;

        public void RefreshRoute()
        {
            RouteRefreshRequested?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Colour of the ice line layer.</summary>
    public partial class IceLineColor
    {
        public System.Drawing.Color LineColor { get; set; } = System.Drawing.Color.FromArgb(255, 0, 160, 255);

        public System.Drawing.Color GetLineColor() => LineColor;
    }

    /// <summary>Sea ice area and ice line shown on the map (none until the data is loaded).</summary>
    public partial class IceLineInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public List<List<GeoPoint>> IceArea { get; private set; } = new List<List<GeoPoint>>();

        public List<List<GeoPoint>> IceLine { get; private set; } = new List<List<GeoPoint>>();

        public IceLineColor Color { get; } = new IceLineColor();

        /// <summary>Features of the loaded ice data; null until loaded.</summary>
        public List<object> FeatureList { get; private set; }

        /// <summary>Year of the loaded data ("yyyy").</summary>
        public string YYYY { get; private set; }

        /// <summary>First and last of the four weekly ice layers.</summary>
        public DateTime Week01 { get; private set; }

        public DateTime Week04 { get; private set; }

        /// <summary>
        /// Loads the ice data of this year: the server has none, so the layers of the four weeks from this week
        /// are empty.
        /// </summary>
        public Task Load()
        {
            DateTime today = DateTime.UtcNow.Date;
            Week01 = today.AddDays(-(int)today.DayOfWeek);
            Week04 = Week01.AddDays(21);
            YYYY = today.ToString("yyyy", System.Globalization.CultureInfo.InvariantCulture);
            FeatureList = new List<object>();
            Set(new List<List<GeoPoint>>(), new List<List<GeoPoint>>());
            return Task.CompletedTask;
        }

        public IceLineColor GetColor() => Color;

        public void Set(List<List<GeoPoint>> iceArea, List<List<GeoPoint>> iceLine)
        {
            IceArea = iceArea ?? new List<List<GeoPoint>>();
            IceLine = iceLine ?? new List<List<GeoPoint>>();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IceArea)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IceLine)));
        }
    }

    /// <summary>The anchorage area of a port.</summary>
    public partial class AnchorZone
    {
        public int PortId { get; set; }

        public List<GeoPoint> Points { get; set; } = new List<GeoPoint>();

        /// <summary>A closed ring of 36 points at <paramref name="radiusNm"/> around the port.</summary>
        public static AnchorZone Around(Jaldevo.Types.Port port, double radiusNm)
        {
            var zone = new AnchorZone { PortId = port.PortId };
            double latRadius = radiusNm / 60d;
            double lonRadius = latRadius / Math.Max(Math.Cos(port.Latitude * Math.PI / 180d), 0.01d);
            for (int i = 0; i <= 36; i++)
            {
                double angle = i * 10d * Math.PI / 180d;
                zone.Points.Add(new GeoPoint(port.Latitude + latRadius * Math.Cos(angle), port.Longitude + lonRadius * Math.Sin(angle)));
            }
            return zone;
        }
    }

    /// <summary>AIS vessels in the port area shown (listed by AisVesselsInPortDialog).</summary>
    public partial class PortAreaVessels
    {
        public List<Jaldevo.Types.AisVessel> Vessels { get; internal set; } = new List<Jaldevo.Types.AisVessel>();
    }
}
