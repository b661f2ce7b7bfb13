// Stands in for the web map renderer: keeps the layers and objects the program adds and removes and its view
// state, and raises MapInitialized once loaded. It draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Jaldevo.Geo;
using Jaldevo.Geo.Types;
using Jaldevo.WebMap.Types;
using DrawingColor = System.Drawing.Color;

namespace Jaldevo.WebMap
{
    /// <summary>One layer: its settings and the objects on it, by id.</summary>
    public partial class MapLayer
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public int ZIndex { get; set; }
        public int MinZoom { get; set; }
        public bool IsVisible { get; set; }
        public bool IsTitleVisible { get; set; } = true;
        public bool IsClickable { get; set; }
        public bool IsFaded { get; set; }
        public PointOption PointOption { get; set; }
        public PointOption TitleOption { get; set; }
        public Dictionary<string, MapObject> Objects { get; } = new Dictionary<string, MapObject>();
    }

    /// <summary>One drawn object: its geometry (point, line, polygon, ...) and its option.</summary>
    public partial class MapObject
    {
        public string Id { get; set; }
        public string LayerId { get; set; }
        public object Geometry { get; set; }
        public object Option { get; set; }
    }

    /// <summary>The renderer's view state that the program reads.</summary>
    public partial class MapView
    {
        public bool isDrag;
    }

    public partial class WebMapControl : Control
    {
        private int nextId;

        /// <summary>The map is ready once the control is first loaded: then it raises MapInitialized, as the real control does.</summary>
        public WebMapControl()
        {
            Loaded += OnFirstLoaded;
        }

        private void OnFirstLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnFirstLoaded;
            MapInitialized?.Invoke(this, EventArgs.Empty);
        }

        public const int MinZoomLevel = (int)MapZoomLevel.Min;
        public const int MaxZoomLevel = (int)MapZoomLevel.Max;

        public event EventHandler MapInitialized;
        public event EventHandler<GeoPoint> MouseMoved;
        public event EventHandler<int> WheelChanged;
        public event EventHandler<string> FeatureClicked;
        public event EventHandler FreeRoutePaused;
        public event EventHandler<int> FreeRouteDistanceChanged;

        public MapView mapControl { get; } = new MapView();

        /// <summary>Layers by id.</summary>
        public Dictionary<string, MapLayer> Layers { get; } = new Dictionary<string, MapLayer>();

        public bool IsBusy { get; set; }
        public string DefaultPlugin { get; set; }
        public int ZoomLevel { get; private set; } = 3;
        public GeoPoint Center { get; private set; } = new GeoPoint(0, 0);

        #region Layers

        public string CreateLayer(int zIndex, int minZoom, bool isVisible, bool isTitleVisible, bool isClickable)
            => NewLayer(null, zIndex, minZoom, isVisible, isTitleVisible, isClickable).Id;

        public string AddLayer(int zIndex, int minZoom, bool isVisible, bool isTitleVisible, bool isClickable)
            => CreateLayer(zIndex, minZoom, isVisible, isTitleVisible, isClickable);

        /// <summary>A new layer filed under key (the program's layer names, see KeyNames).</summary>
        public string GetStringIdString(string key, int minZoom, bool isVisible, bool isTitleVisible, bool isClickable)
            => NewLayer(key, 0, minZoom, isVisible, isTitleVisible, isClickable).Id;

        public string AppendPointLayer(string key, int minZoom, bool isVisible, bool isTitleVisible, bool isClickable)
            => NewLayer(key, 0, minZoom, isVisible, isTitleVisible, isClickable).Id;

        /// <summary>A point layer whose points default to pointOption and titleOption.</summary>
        public string AppendPointLayer(string key, int minZoom, PointOption pointOption, PointOption titleOption, bool isClickable)
        {
            var layer = NewLayer(key, 0, minZoom, pointOption?.IsVisible ?? true, titleOption?.IsTitleVisible ?? true, isClickable);
            layer.PointOption = pointOption;
            layer.TitleOption = titleOption;
            return layer.Id;
        }

        public void RemoveLayer(string layerId)
        {
            if (layerId != null)
                Layers.Remove(layerId);
        }

        public void RemoveLayers(IEnumerable<string> layerIds)
        {
            foreach (var id in layerIds?.ToList() ?? new List<string>())
                RemoveLayer(id);
        }

        /// <summary>Takes the layers off the map (their ids are no longer known).</summary>
        public void DisappearLayers(IEnumerable<string> layerIds) => RemoveLayers(layerIds);

        public void HideLayer(string layerId) => SetLayer(layerId, l => l.IsVisible = false);

        public void ShowLayer(string layerId) => SetLayer(layerId, l => l.IsVisible = true);

        public void SetIsVisibleOptions(IEnumerable<string> layerIds, bool isVisible)
        {
            foreach (var id in layerIds ?? Enumerable.Empty<string>())
                SetLayer(id, l => l.IsVisible = isVisible);
        }

        public void SetTitleOptions(IEnumerable<string> layerIds, bool isTitleVisible)
        {
            foreach (var id in layerIds ?? Enumerable.Empty<string>())
                SetLayer(id, l => l.IsTitleVisible = isTitleVisible);
        }

        public void RemoveLineString(IEnumerable<string> layerIds) => RemoveLayers(layerIds);

        public void RemoveMapImage(string layerId) => ClearLayer(layerId);

        /// <summary>Removes the given layers, the given layer, and the object with objectId (any of them may be null).</summary>
        public void RemoveMapObjects(IEnumerable<string> layerIds, string layerId, string objectId)
        {
            RemoveLayers(layerIds);
            RemoveLayer(layerId);
            if (objectId != null)
                foreach (var layer in Layers.Values)
                    layer.Objects.Remove(objectId);
        }

        #endregion

        #region Objects

        public List<string> DrawPoints(string layerId, List<(GeoPoint, PointOption)> points) => AddAll(layerId, points);
        public List<string> DrawPointOnLayer(string layerId, List<(GeoPoint, PointOption)> points) => AddAll(layerId, points);
        public List<string> AddPoints(string layerId, List<(GeoPoint, PointOption)> points) => AddAll(layerId, points);
        public List<string> AppendPoints(string layerId, List<(GeoPoint, PointOption)> points) => AddAll(layerId, points);
        public List<string> AddMarkEx_PointWithoutIcon(string layerId, List<(GeoPoint, PointOption)> points) => AddAll(layerId, points);
        public List<string> DrawPolylineOnLayer(string layerId, List<(GeoLine, LineOption)> lines) => AddAll(layerId, lines);
        public List<string> DrawCircleOnLayer(string layerId, List<(GeoPoint, CircleOption)> circles) => AddAll(layerId, circles);
        public List<string> DrawPolygons(string layerId, List<(Polygon, PolygonOption)> polygons) => AddAll(layerId, polygons);

        public List<string> AddPolygons(string layerId, List<Tuple<PolyData, PolygonOption>> polygons)
            => polygons.Select(p => Add(layerId, p.Item1, p.Item2)).ToList();

        public string AddPolyline(string layerId, List<GeoPoint> points, LineOption option) => Add(layerId, points, option);

        /// <summary>Draws a vessel symbol; returns its id.</summary>
        public string DrawPie(string layerId, GeoPoint point, PointOption option) => Add(layerId, point, option);

        public void ClearPointOnLayer(string layerId, string pointId)
        {
            if (layerId != null && pointId != null && Layers.TryGetValue(layerId, out var layer))
                layer.Objects.Remove(pointId);
        }

        /// <summary>Moves an object and gives it a new option; an unknown id does nothing.</summary>
        public void ModifyObject(string objectId, GeoPoint point, PointOption option)
        {
            var target = objectId == null ? null : Layers.Values.Select(l => l.Objects.TryGetValue(objectId, out var o) ? o : null).FirstOrDefault(o => o != null);
            if (target != null)
            {
                target.Geometry = point;
                target.Option = option;
            }
        }

        /// <summary>Replaces the route lines of a layer.</summary>
        public void SetRoutesOption(string layerId, List<(List<GeoPoint>, LineOption)> routes)
        {
            ClearLayer(layerId);
            AddAll(layerId, routes);
        }

        /// <summary>Adds the ECA pieces of a route to its layer.</summary>
        public void SetRoutesEcaOption(string layerId, List<(List<GeoLine>, LineOption)> routes) => AddAll(layerId, routes);

        /// <summary>Only the renderer draws vessel symbols, as it does weather, the base tile, the map switches and the free route: nothing is kept.</summary>
        public void SetVesselSymbol(object vesselId, GeoPoint position, PointOption option, string label, object labelColor) { }
        public void ClearVesselSymbol() { }

        /// <summary>Adds a layer keyed layerKey holding the ice (or other overlay) data in the given colour; returns its id.</summary>
        public string ViewIceDataMapObjects(object data, DrawingColor? color, string layerKey, int zIndex)
        {
            var layer = NewLayer(layerKey, zIndex, 0, true, true, false);
            Add(layer.Id, data, color);
            return layer.Id;
        }

        public void ViewWeatherObjects(object weatherInfos) { }

        #endregion

        #region View

        public int GetZoomLevel() => ZoomLevel;

        /// <summary>Zooms by the given number of steps, within the zoom range.</summary>
        public Task ZoomDiscreteAsync(int steps)
        {
            ZoomLevel = Math.Max(MinZoomLevel, Math.Min(MaxZoomLevel, ZoomLevel + steps));
            return Task.CompletedTask;
        }

        public void MoveTo(GeoPoint point)
        {
            if (point != null)
                Center = point;
        }

        public void SetBaseMapCenterCoordinate(GeoPoint point) => MoveTo(point);

        public GeoPoint GetCenterLocation() => Center;

        /// <summary>North-west corner of the view, from the centre, zoom level and size (256-pixel Mercator tiles).</summary>
        public GeoPoint GetLeftTopLocation() => Offset(-ActualWidth / 2, -ActualHeight / 2);

        public GeoPoint GetRightBottomLocation() => Offset(ActualWidth / 2, ActualHeight / 2);

        public void SetBaseTile(MapSkin skin) { }
        public void SetDragable(bool isDragable) { }
        public void ShowCountry(bool isVisible) { }
        public void ShowFreeRouteRoute(bool isVisible) { }
        public void SetRadarVisibility(bool isVisible) { }
        public void SetGraticuleVisibility(bool isVisible) { }

        /// <summary>Shows every vessel symbol again (nothing is drawn here).</summary>
        public void ShowVessel()
        {
        }

        public void BroadcastRoutePlugin(bool isOn) { }
        public void DrawFreeRoute(object routeType) { }
        public void ClearFreeRouteCollection() { }

        /// <summary>Nothing is cached by this stand-in.</summary>
        public void ClearCache()
        {
        }

        public void Refresh() => InvalidateVisual();

        public Window GetWindow() => Window.GetWindow(this);

        /// <summary>Writes the map picture as PNG; this stand-in draws nothing, so the picture is blank.</summary>
        public Task SaveCaptureAsync(string filePath)
        {
            var width = Math.Max(1, (int)ActualWidth);
            var height = Math.Max(1, (int)ActualHeight);
            var pixels = new byte[width * height * 4];
            var bitmap = BitmapSource.Create(width, height, 96, 96, PixelFormats.Bgra32, null, pixels, width * 4);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = File.Create(filePath))
                encoder.Save(stream);
            return Task.CompletedTask;
        }

        #endregion

        private MapLayer NewLayer(string key, int zIndex, int minZoom, bool isVisible, bool isTitleVisible, bool isClickable)
        {
            var layer = new MapLayer { Id = NewId("L"), Key = key, ZIndex = zIndex, MinZoom = minZoom, IsVisible = isVisible, IsTitleVisible = isTitleVisible, IsClickable = isClickable };
            Layers.Add(layer.Id, layer);
            return layer;
        }

        private void SetLayer(string layerId, Action<MapLayer> change)
        {
            if (layerId != null && Layers.TryGetValue(layerId, out var layer))
                change(layer);
        }

        private void ClearLayer(string layerId) => SetLayer(layerId, l => l.Objects.Clear());

        private List<string> AddAll<TGeometry, TOption>(string layerId, List<(TGeometry, TOption)> items)
            => items.Select(i => Add(layerId, i.Item1, i.Item2)).ToList();

        /// <summary>Adds an object to a layer (an unknown layer id is created, a null one gets a new layer) and returns its new id.</summary>
        private string Add(string layerId, object geometry, object option)
        {
            if (layerId == null)
                layerId = NewLayer(null, 0, 0, true, true, false).Id;
            if (!Layers.TryGetValue(layerId, out var layer))
            {
                layer = new MapLayer { Id = layerId, IsVisible = true };
                Layers.Add(layerId, layer);
            }
            var obj = new MapObject { Id = NewId("O"), LayerId = layerId, Geometry = geometry, Option = option };
            layer.Objects.Add(obj.Id, obj);
            return obj.Id;
        }

        private string NewId(string prefix) => prefix + (++nextId);

        private GeoPoint Offset(double dx, double dy)
        {
            var worldSize = 256 * Math.Pow(2, ZoomLevel);
            var x = (Center.Longitude + 180) / 360 * worldSize + dx;
            var sin = Math.Sin(Center.Latitude * Math.PI / 180);
            var y = (0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * worldSize + dy;
            var longitude = x / worldSize * 360 - 180;
            var n = Math.PI - 2 * Math.PI * y / worldSize;
            var latitude = 180 / Math.PI * Math.Atan(Math.Sinh(n));
            return new GeoPoint(latitude, longitude);
        }
    }
}
