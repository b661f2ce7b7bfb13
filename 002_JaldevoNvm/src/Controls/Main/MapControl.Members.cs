using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Dialogs.Reports;
using Jaldevo.Nvm.Types;
using Jaldevo.WebMap.Types;

namespace Jaldevo.Nvm.Controls.Main
{
    /// <summary>
    /// Members the other MapControl parts call: start-up and tear-down, the Draw*/Clear* layer
    /// steps and the size/position helpers the main window reads.
    /// </summary>
    public partial class MapControl
    {
        private bool isMapStarted;

        private readonly AnchorZoom anchorZoom = new AnchorZoom();

        private readonly LoadLineZoneLoader loadLineZoneLoader = new LoadLineZoneLoader();

        #region Start / stop

        /// <summary>
        /// Loaded runs again each time the control re-enters the visual tree; the events and
        /// timers are set up only the first time.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isMapStarted)
                return;

            isMapStarted = true;
            parentWindow = Window.GetWindow(this);
            InitializeMapControl();
            InitEvents();
            StartTimer();
        }

        /// <summary>
        /// The layers can be drawn only once the web map is ready.
        /// </summary>
        private void WebMap_MapInitialized(object sender, EventArgs e)
        {
            InitializeMapBaseTile();
            InitializeOption();
        }

        private void RemoveViewModelHandlers()
        {
            App.Option.MapOption.PropertyChanging -= OnMapOptionChanging;
            App.Option.MapOption.PropertyChanged -= OnMapOptionChanged;
            App.Option.NavigationOption.PropertyChanged -= OnNavigationOptionChanged;
            App.Option.NetworkOption.PropertyChanged -= OnNetworkOptionChanged;

            ViewModel.CurrentSailingVoyageListChanged -= OnVoyageListChanged;
            ViewModel.VoyageDataViewListChanged -= OnVoyageListChanged;
            ViewModel.VoyagesAdded -= OnVoyageListChanged;
            ViewModel.VoyagesRemoved -= OnVoyageListChanged;
            ViewModel.AnchorZone.CollectionChanged -= OnAnchorZoneChanged;
            ViewModel.Typhoons.CollectionChanged -= OnTyphoonListChanged;
            ViewModel.IcelineInfoChanged -= OnIceLineInfoChanged;
            ViewModel.ForecastResult.PropertyChanged -= OnForecastResultPropertyChanged;
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;

            if (parentWindow != null)
            {
                parentWindow.Activated -= OnParentWindowActivationChanged;
                parentWindow.Deactivated -= OnParentWindowActivationChanged;
            }
        }

        /// <summary>
        /// The timers feed typhoon, ice-line and voyage positions; they stop with the handlers.
        /// </summary>
        private void RemoveDataProviderHandlers()
        {
            typhoonReloadTimer.Stop();
            icelineReloadTimer.Stop();
            typhoonPositionCalcTimer.Stop();
            voyagePositionCalcTimer.Stop();

            typhoonReloadTimer.Tick -= OnTyphoonReloadTimerFired;
            icelineReloadTimer.Tick -= OnIcelineReloadTimerFired;
            typhoonPositionCalcTimer.Tick -= OnTyphoonPositionCalcTimerFired;
            voyagePositionCalcTimer.Tick -= OnVoyagePositionCalcTimerFired;
        }

        private void RemoveFreeRouteDialogHandlers()
        {
            if (freeRouteDialog == null)
                return;

            freeRouteDialog.Closed -= OnFreeRouteReset;
            freeRouteDialog.PropertyChanged -= OnFreeRouteDialogPropertyChanged;
        }

        private void RemoveWebMapHandlers()
        {
            webMap.MouseMoved -= WebMap_MouseMoved;
            webMap.MapInitialized -= WebMap_MapInitialized;
            webMap.WheelChanged -= WebMap_WheelChanged;
            webMap.FreeRoutePaused -= WebMap_FreeRoutePaused;
            webMap.FeatureClicked -= WebMap_FeatureClicked;
            webMap.FreeRouteDistanceChanged -= WebMap_FreeRouteDistanceChanged;
        }

        /// <summary>
        /// The skin changes the base tiles; any other map option redraws the layers it governs.
        /// </summary>
        private void OnMapOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(App.Option.MapOption.MapSkin))
            {
                InitializeMapBaseTile();
                return;
            }

            SetPgnObjectVisibility(e.PropertyName);
            ManageSeaIce();
            ManageOceanDepth();
            ManageGraticule();
            ManageCountryNames();
            ManageTheSeas();
            DrawPorts();
            DrawTyphoonData();
        }

        #endregion

        #region Draw

        /// <summary>
        /// Redraws the vessels of the voyage list shown in the selected tab and the routes of the
        /// selected, route-selected and always-shown voyages.
        /// </summary>
        private void DrawVoyage()
        {
            ClearVoyages();
            DrawVoyageVessels(GetVoyageListBySelectedTab().ToList());
            ManageSelectVoyageRoute();
            ManageRemainVoyageRoute();
            ManageShowRouteAlways();
        }

        private void DrawTyphoonData()
        {
            ClearTyphoons();
            ManageTyphoons();
        }

        private void DrawIceline()
        {
            ManageSeaIce();
        }

        private void DrawForecastResult()
        {
            RemoveWeather();
            if (ViewModel.ForecastResult != null)
                DrawWeather();
        }

        /// <summary>
        /// The anchorages of the view model replace the ones drawn.
        /// </summary>
        private void DrawAnchorZone()
        {
            RemoveAnchorZone();
            if (ViewModel.AnchorZones.Count == 0)
                return;

            var option = Jaldevo.Nvm.Helpers.WebMapHelper.GetPolygonOption(strokeWeight: 0.8);
            anchorZoneLayerId = webMap.CreateLayer(9, 0, true, true, false);
            webMap.DrawPolygons(anchorZoneLayerId, ViewModel.AnchorZones
                .Select(zone => (new Jaldevo.Geo.Polygon(zone.PortId.ToString(), zone.Points), option)).ToList());
        }

        private void DrawGrid()
        {
            ManageGraticule();
        }

        /// <summary>
        /// The cursor is the target marker on the voyage's current position.
        /// </summary>
        private void DrawCursor(Voyage voyage)
        {
            ManageTargetPoint(voyage.CurrentPosition);
        }

        /// <summary>
        /// The forecast time popup follows the moved map.
        /// </summary>
        private void DrawTimeline()
        {
            UpdateForecastTimePosition();
        }

        /// <summary>
        /// The zoom anchor (the map centre) follows the moved map.
        /// </summary>
        private void DrawScale()
        {
            UpdateAnchors();
        }

        private void DrawPorts()
        {
            LoadPortsMapObject();
            ManagePorts();
        }

        /// <summary>
        /// Captain report points of every voyage on the map.
        /// </summary>
        private void DrawCaptainReport()
        {
            foreach (var voyageMapObject in voyageMapObjects)
                voyageMapObject.CaptainReportMapObject.DrawCaptainReports();
        }

        private void DrawPgnPolygons()
        {
            LoadPgnObjects();
            DrawPgnObjects();
        }

        /// <summary>
        /// The polygon labels that block the map tooltips over the PGN areas.
        /// </summary>
        private void DrawPgnLabels()
        {
            DrawPgnTooltipBlock();
        }

        private void DrawLoadLineZone()
        {
            foreach (var zone in loadLineZoneLoader.Zones)
                DrawLoadLineZone(zone);
        }

        private void AddCargoLoadLineZone()
        {
            loadLineZoneLoader.LStopForExportSkin = false;
            DrawLoadLineZone();
        }

        private void DeleteCargoLoadLineZone()
        {
            webMap.RemoveMapObjects(loadLineZoneLayerIds, null, null);
            loadLineZoneLayerIds.Clear();
        }

        private void RemoveCargoLoadLineZone()
        {
            DeleteCargoLoadLineZone();
        }

        private void UpdateAnchors()
        {
            anchorZoom.Anchor = new Point(ActualWidth / 2, ActualHeight / 2);
        }

        #endregion

        #region Clear / refresh

        private void RefreshMapLayers()
        {
            ClearMapLayers();
            InitializeOption();
        }

        private void ClearMapLayers()
        {
            ClearVoyages();
            ClearTyphoons();
            ClearPgnObjects();
            RemoveAisHistory();
            RemoveAnchorZone();
            DeleteCargoLoadLineZone();
        }

        private void ClearWebMapLayers()
        {
            webMap.RemoveMapObjects(countryNameLayerIds, null, null);
            countryNameLayerIds.Clear();
            webMap.RemoveMapObjects(seaNameLayerIds, null, null);
            seaNameLayerIds.Clear();
            webMap.RemoveMapObjects(seaIceLayerIds, null, null);
            seaIceLayerIds.Clear();
            webMap.RemoveMapObjects(null, oceanDepthLayerId, null);
            oceanDepthLayerId = null;
            RemoveWeather();
        }

        private void ClearCustomObjects()
        {
            RemoveVesselArrow();
            RemoveTargetPoint();
        }

        private void ClearMapObjects()
        {
            portsMapObject?.Clear();
            voyageMapObjects.Clear();
            typhoonMapObjects.Clear();
        }

        /// <summary>
        /// Removes the route layers drawn for one voyage.
        /// </summary>
        private void ClearVoyageLayers(Voyage voyage)
        {
            var voyageMapObject = voyageMapObjects.SingleOrDefault(x => x.Voyage == voyage);
            if (voyageMapObject == null)
                return;

            webMap.RemoveMapObjects(voyageMapObject.LayerIds, null, null);
            voyageMapObject.LayerIds.Clear();
        }

        /// <summary>
        /// The report was edited in place: its voyage is saved and the report points redrawn.
        /// </summary>
        private void OnCaptainReportDialogClosed(CaptainReportDialog dialog)
        {
            if (dialog.IsReadOnly)
                return;

            ViewModel.UpdateVoyage(dialog.Voyage);
            DrawCaptainReport();
        }

        #endregion

        #region Position and size

        private Window GetWindow()
        {
            return Window.GetWindow(this);
        }

        /// <summary>
        /// A point of this control in screen coordinates.
        /// </summary>
        private Point GetScreenPoint(double x, double y)
        {
            return PointToScreen(new Point(x, y));
        }

        /// <summary>
        /// A point of the map (browser) surface in screen coordinates.
        /// </summary>
        private Point BrowserToScreen(double x, double y)
        {
            return PointToScreen(new Point(x, y));
        }

        public double MapWidth => ActualWidth;

        public double MapHeight => ActualHeight;

        /// <summary>
        /// A point of the map in the coordinates of the window that holds it.
        /// </summary>
        public Point ToMapPoint(Point point)
        {
            UIElement window = Window.GetWindow(this);
            return window == null ? point : TranslatePoint(point, window);
        }

        public double CenterLat => webMap.GetCenterLocation().Latitude;

        public double CenterLon => webMap.GetCenterLocation().Longitude;

        /// <summary>
        /// Edges of the visible map, from its centre, pixel size and zoom level (web Mercator,
        /// 256-pixel tiles).
        /// </summary>
        public double TopLat => MercatorYToLatitude(LatitudeToMercatorY(CenterLat) - MapHeight / 2d);

        public double BottomLat => MercatorYToLatitude(LatitudeToMercatorY(CenterLat) + MapHeight / 2d);

        public double LeftLon => CenterLon - MapWidth / 2d * DegreesPerPixel;

        public double RightLon => CenterLon + MapWidth / 2d * DegreesPerPixel;

        private double WorldPixels => 256d * Math.Pow(2d, webMap.GetZoomLevel());

        private double DegreesPerPixel => 360d / WorldPixels;

        private double LatitudeToMercatorY(double latitude)
        {
            double sin = Math.Sin(latitude * Math.PI / 180d);
            return (0.5d - Math.Log((1d + sin) / (1d - sin)) / (4d * Math.PI)) * WorldPixels;
        }

        private double MercatorYToLatitude(double y)
        {
            double n = Math.PI - 2d * Math.PI * y / WorldPixels;
            return 180d / Math.PI * Math.Atan(Math.Sinh(n));
        }

        public bool ShowForecastLayer
        {
            get => weatherLayerId != null;
            set
            {
                if (value)
                    DrawForecastResult();
                else
                    RemoveWeather();
            }
        }

        private bool showMySea = true;

        /// <summary>
        /// Shows or hides the sea-name layers (while weather is fetched they are hidden).
        /// </summary>
        public bool ShowMySea
        {
            get => showMySea;
            set
            {
                showMySea = value;
                webMap.SetIsVisibleOptions(seaNameLayerIds, value && ViewModel.MapOption.ShowSeaName);
            }
        }

        /// <summary>
        /// Draws the view model's forecast result and places its time popup.
        /// </summary>
        public void QueryForecast()
        {
            DrawForecastResult();
            UpdateForecastTimePosition();
        }

        /// <summary>
        /// Full-map mode needs a started map with a size.
        /// </summary>
        public Task<bool> CheckFullMapAsync()
        {
            return Task.FromResult(isMapStarted && ActualWidth > 0 && ActualHeight > 0);
        }

        #endregion

        /// <summary>
        /// The anchor is the map centre; a discrete zoom step doubles or halves the scale around it.
        /// </summary>
        private sealed class AnchorZoom
        {
            public Point Anchor { get; set; }

            public double Scale { get; private set; } = 1d;

            public bool IsAnchorFocused { get; private set; }

            public void calcScale(bool zoomOut, bool focusAnchor = false)
            {
                Scale = zoomOut ? Scale / 2d : Scale * 2d;
                IsAnchorFocused = focusAnchor;
            }
        }

        /// <summary>
        /// Holds the cargo load-line zones once read, and the last read error.
        /// </summary>
        private sealed class LoadLineZoneLoader
        {
            public List<LoadLineZone> Zones { get; } = new List<LoadLineZone>();

            public Exception ReadoutException { get; set; }

            /// <summary>
            /// Set while a skin other than MOFS is shown: the zones are not drawn then.
            /// </summary>
            public bool LStopForExportSkin { get; set; }
        }

        internal partial class PortsMapObject
        {
            private static NavigationOption GetNavigationOption()
            {
                return App.Option.NavigationOption;
            }

            private static PointOption GetPortPointOption()
            {
                return defaultPointOption;
            }

            private static PointOption GetPortTitleOption()
            {
                return defaultPointOption;
            }
        }

        internal partial class VesselMapObject
        {
            /// <summary>
            /// The symbol template follows the icon: ship or anchor.
            /// </summary>
            private string WebMapSymbolTemplateCode => iconType.ToString();

            /// <summary>
            /// The layer of a marker image drawn with the vessel; DrawVessel draws none, so it stays null.
            /// </summary>
            public string MarkerImageId { get; set; }
        }
    }
}
