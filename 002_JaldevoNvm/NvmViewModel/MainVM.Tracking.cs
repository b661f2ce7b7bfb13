using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel.Main;
using Jaldevo.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// What the map control reads for tracking: the voyages drawn, the selected route and vessel, the sailing voyage,
    /// typhoon and ice state, and the change events the map listens to.
    /// </summary>
    public partial class MainVM
    {
        private Voyage selectedRouteVoyage;
        private Voyage currentSailingVoyage;
        private GeoPoint centerCoordinate;
        private bool isRouteHidden;
        private bool isShowLastForecastResultOnly;
        private object highlightedForecastResult;
        private DateTime selectedIceLayerDateTime;
        private bool isTracking;

        /// <summary>The list of sailing (tracked) voyages changed.</summary>
        public event Action CurrentSailingVoyageListChanged;

        /// <summary>The voyages shown in the lists changed.</summary>
        public event Action VoyageDataViewListChanged;

        /// <summary>The ice line data changed.</summary>
        public event PropertyChangedEventHandler IcelineInfoChanged;

        #region Tracking

        /// <summary>Voyages whose vessels are drawn and tracked on the map (set by the map after each change).</summary>
        public List<Voyage> VoyageTrackList { get; set; } = new List<Voyage>();

        /// <summary>The map must redraw its time-dependent layers on the next tick.</summary>
        public bool IsTickUpdateRequired { get; set; }

        /// <summary>The position timer of the sailing voyage runs (a voyage is tracked).</summary>
        public bool IsCurrentSailingUpdateTimerRunning => isTracking && currentSailingVoyage != null;

        /// <summary>The voyage followed on the map.</summary>
        public Voyage CurrentSailingVoyage
        {
            get => currentSailingVoyage;
            private set => SetProperty(ref currentSailingVoyage, value);
        }

        /// <summary>Where the followed voyage started (its first port or its position).</summary>
        public GeoPoint VoyageOrigin
        {
            get
            {
                Voyage voyage = currentSailingVoyage;
                var port = voyage?.PortRotations.Select(p => p.Port).FirstOrDefault(p => p != null);
                return port != null ? new GeoPoint(port.Latitude, port.Longitude) : voyage?.Position;
            }
        }

        /// <summary>Centre of the map (follows the tracked voyage's position).</summary>
        public GeoPoint CenterCoordinate
        {
            get => centerCoordinate;
            set => SetProperty(ref centerCoordinate, value);
        }

        /// <summary>The voyage whose route is drawn highlighted.</summary>
        public Voyage SelectedRouteVoyage
        {
            get => selectedRouteVoyage;
            set => SetProperty(ref selectedRouteVoyage, value);
        }

        /// <summary>The vessel of the selected voyage.</summary>
        public int? SelectedVesselId => currentVoyage?.VesselId;

        /// <summary>Routes are not drawn (only vessels).</summary>
        public bool IsRouteHidden
        {
            get => isRouteHidden;
            set => SetProperty(ref isRouteHidden, value);
        }

        public MapSkin CurrentSkin => MapOption.MapSkin;

        public MapSnapshot Snapshot { get; } = new MapSnapshot();

        public MainViewOption Option { get; } = new MainViewOption();

        /// <summary>The voyages the map tracks: those of the shown list that have not ended.</summary>
        public List<Voyage> GetVoyageTrackList()
        {
            IEnumerable<Voyage> source = SelectedTabIndex != 0 ? (IEnumerable<Voyage>)VesselList : VoyageList;
            if (IsSelectedVoyageOnly && currentVoyage != null)
            {
                source = source.Where(v => v.Key == currentVoyage.Key);
            }
            return source.Where(v => !v.EndDate.HasValue).ToList();
        }

        /// <summary>A vessel clicked on the map: its voyage becomes selected and followed.</summary>
        public void ClickVesselItemCommand(Voyage voyage)
        {
            if (voyage == null)
            {
                return;
            }
            CurrentVoyage = voyage;
            SelectedRouteVoyage = voyage;
            CurrentSailingVoyage = voyage;
            isTracking = true;
            if (voyage.Position != null)
            {
                CenterCoordinate = voyage.Position;
            }
            CurrentSailingVoyageListChanged?.Invoke();
        }

        /// <summary>Stops following the voyage.</summary>
        public void StopTracking()
        {
            isTracking = false;
            CurrentSailingVoyage = null;
            CurrentSailingVoyageListChanged?.Invoke();
        }

        public void SnapshotSizeChanged()
        {
            Snapshot.IsSnapshotSize = false;
            RaisePropertyChanged(nameof(Snapshot));
        }

        /// <summary>Voyage positions are taken from the loaded data; the map is asked to draw them again.</summary>
        public void CalcVoyagePosition()
        {
            if (currentSailingVoyage?.Position != null)
            {
                CenterCoordinate = currentSailingVoyage.Position;
            }
            VoyageDataViewListChanged?.Invoke();
        }

        #endregion

        #region Typhoon, forecast, ice

        /// <summary>Same collection as <see cref="TyphoonList"/>.</summary>
        public ObservableCollection<Typhoon> Typhoons => TyphoonList;

        /// <summary>Same collection as <see cref="AnchorZones"/>.</summary>
        public ObservableCollection<AnchorZone> AnchorZone => AnchorZones;

        private TyphoonWatch typhoonWatch;

        /// <summary>The near-typhoon search over the tracked voyages and the typhoons shown.</summary>
        public TyphoonWatch Typhoon => typhoonWatch ?? (typhoonWatch = new TyphoonWatch(() => VoyageTrackList, () => TyphoonList));

        public bool IsShowLastForecastResultOnly
        {
            get => isShowLastForecastResultOnly;
            set => SetProperty(ref isShowLastForecastResultOnly, value);
        }

        public object HighlightedForecastResult
        {
            get => highlightedForecastResult;
            set => SetProperty(ref highlightedForecastResult, value);
        }

        /// <summary>Days ahead of the ice layer shown.</summary>
        public int IceLineStep { get; set; }

        public DateTime SelectedIceLayerDateTime
        {
            get => selectedIceLayerDateTime;
            set
            {
                if (SetProperty(ref selectedIceLayerDateTime, value))
                {
                    IcelineInfoChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedIceLayerDateTime)));
                }
            }
        }

        /// <summary>Takes the typhoons last received (of the selected classes) into <see cref="TyphoonList"/>.</summary>
        public void QueryCurrentlyRunningTyphoon()
        {
            LoadTyphoonsFromServer();
            var typhoons = GlobalVariables.TyphoonDataListFromServer?.GetTyphoons(TyphoonSelectedTypes)?.ToList() ?? new List<Typhoon>();
            TyphoonList.Clear();
            foreach (Typhoon typhoon in typhoons)
            {
                TyphoonList.Add(typhoon);
            }
        }

        /// <summary>Typhoon positions come with the typhoon data; the map is asked to draw them again.</summary>
        public void CalcTyphoonPosition()
        {
            RaisePropertyChanged(nameof(TyphoonList));
        }

        #endregion
    }
}

namespace Jaldevo.Nvm.ViewModel.Main
{
    /// <summary>Map capture state.</summary>
    public partial class MapSnapshot
    {
        /// <summary>The map has the size of a capture.</summary>
        public bool IsSnapshotSize { get; set; }
    }

    public partial class ProximityAlertFilter
    {
        public bool IsShowTyphoonNearMyShip { get; set; }
    }

    /// <summary>View options of the main map.</summary>
    public partial class MainViewOption
    {
        public ProximityAlertFilter ProximityAlertFilter { get; } = new ProximityAlertFilter();
    }

    /// <summary>The search for a tracked vessel near a typhoon.</summary>
    public partial class TyphoonWatch
    {
        /// <summary>Distance (nautical miles) from a typhoon's current position within which a vessel counts as near.</summary>
        public const double NearDistance = 500;

        private readonly Func<IEnumerable<Voyage>> voyages;
        private readonly Func<IEnumerable<Typhoon>> typhoons;

        public TyphoonWatch(Func<IEnumerable<Voyage>> voyages, Func<IEnumerable<Typhoon>> typhoons)
        {
            this.voyages = voyages;
            this.typhoons = typhoons;
        }

        /// <summary>The tracked voyage whose vessel is nearest to a typhoon (within <see cref="NearDistance"/>); null when none.</summary>
        public Voyage IsProperVessel { get; private set; }

        public void FindProperVesselWhenNearTyphoon()
        {
            var centres = typhoons().Select(t => t.CurrentPoint).Where(p => p != null).ToList();
            IsProperVessel = voyages()
                .Where(v => v.Position != null && centres.Count > 0)
                .Select(v => new { Voyage = v, Distance = centres.Min(c => GeoHelper.GetRhumbDistance(v.Position, c)) })
                .Where(x => x.Distance <= NearDistance)
                .OrderBy(x => x.Distance)
                .Select(x => x.Voyage)
                .FirstOrDefault();
        }
    }
}
