using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.WebMap;
using Jaldevo.WebMap.Types;
using Color = System.Drawing.Color;

namespace Jaldevo.Nvm.Controls.Main
{
    /// <summary>
    /// Map helpers of MapControl. They are nested because they hand MapControl's private map
    /// objects (PgnMapObject, PortsMapObject, TyphoonMapObject, VoyageMapObject, ...) around.
    /// </summary>
    public partial class MapControl
    {
        /// <summary>Builds, draws, shows and clears MapControl's map objects.</summary>
        private static class WebMapUtil
        {
            private const char IdSeparator = '|';

            /// <summary>
            /// A map object for one sea-area file. localColor, when given, replaces the line
            /// colour (the border of the local areas), while brushColor still fills them.
            /// </summary>
            public static PgnMapObject GetPgnMapObject(WebMapControl webMap, PolyDataList polyDataList, Color lineColor, Color brushColor, int? zIndex = null, Color? localColor = null)
                => new PgnMapObject(webMap, polyDataList, localColor ?? lineColor, brushColor, zIndex);

            /// <summary>Redraws the object (its layers replace the old ones) with the given visibility.</summary>
            public static void DrawAndSetVisiblePgnObject(PgnMapObject mapObject, bool isVisible)
            {
                if (mapObject == null)
                    return;
                mapObject.Clear();
                mapObject.Draw(isVisible);
            }

            public static void SafeClearPgnMapObject(PgnMapObject mapObject) => mapObject?.Clear();

            /// <summary>One id naming all layers of the object (see SetPgnObjectVisible, SafeRemoveLayers).</summary>
            public static string GetMapObjectId(PgnMapObject mapObject) => mapObject == null ? null : string.Join(IdSeparator.ToString(), mapObject.LayerIds);

            public static string GetMapObjectId(TyphoonMapObject mapObject) => mapObject == null ? null : string.Join(IdSeparator.ToString(), mapObject.LayerIds);

            public static void SetPgnObjectVisible(WebMapControl webMap, string mapObjectId, bool isVisible)
                => webMap.SetIsVisibleOptions(SplitId(mapObjectId), isVisible);

            /// <summary>Removes the layers named by the ids (ids of GetMapObjectId included).</summary>
            public static void SafeRemoveLayers(WebMapControl webMap, IEnumerable<string> ids)
                => webMap?.RemoveLayers(ids?.SelectMany(SplitId).ToList());

            public static PortsMapObject GetPorts(WebMapControl webMap) => new PortsMapObject(webMap);

            public static void SafeClearPortsMapObject(PortsMapObject mapObject) => mapObject?.Clear();

            public static void DrawPortsMapObject(PortsMapObject mapObject) => mapObject?.Draw();

            /// <summary>A typhoon object with its track already drawn.</summary>
            public static TyphoonMapObject GetTyphoonMapObject(WebMapControl webMap, Typhoon typhoon)
            {
                var mapObject = new TyphoonMapObject(webMap, typhoon);
                mapObject.DrawTyphoon();
                return mapObject;
            }

            /// <summary>Height (metres) of the view above the map: the ground width of one 256-pixel tile at the zoom level.</summary>
            public static int GetAltitude(WebMapControl webMap) => (int)(40075016.686 / Math.Pow(2, webMap.GetZoomLevel()));

            private static IEnumerable<string> SplitId(string id)
                => string.IsNullOrEmpty(id) ? Enumerable.Empty<string>() : id.Split(new[] { IdSeparator }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Voyage map objects: makes them and remembers which belongs to which voyage.</summary>
        private static class VoyageMapObjectRegistry
        {
            private static readonly ConditionalWeakTable<Voyage, VoyageMapObject> made = new ConditionalWeakTable<Voyage, VoyageMapObject>();

            public static VoyageMapObject MakeVoyageMapObject(WebMapControl webMap, Voyage voyage)
            {
                var mapObject = new VoyageMapObject(webMap, voyage);
                made.Remove(voyage);
                made.Add(voyage, mapObject);
                return mapObject;
            }

            /// <summary>The map object last made for the voyage, or null.</summary>
            public static VoyageMapObject Find(Voyage voyage)
                => voyage != null && made.TryGetValue(voyage, out var mapObject) ? mapObject : null;
        }

        /// <summary>Route lines of voyages.</summary>
        private static class VoyageRouteDrawer
        {
            /// <summary>Draws the voyage's route and puts the ids of the drawn layers into LineStringIds.</summary>
            public static void GetLineStrings(VoyageMapObject voyageMapObject)
            {
                voyageMapObject.LayerIds.Clear();
                voyageMapObject.DrawVoyageRoute();
                voyageMapObject.LineStringIds.AddRange(voyageMapObject.LayerIds.Where(id => id != null));
                voyageMapObject.LayerIds.Clear();
            }
        }

        /// <summary>Captain reports shown on the map.</summary>
        private static class CaptainReportLookup
        {
            /// <summary>The report drawn as pointId on the voyage's map object, or null.</summary>
            public static CaptainReport GetCaptainReport(Voyage voyage, string pointId)
            {
                var reports = VoyageMapObjectRegistry.Find(voyage)?.CaptainReportMapObject;
                return reports != null && pointId != null && reports.HasPointId(pointId) ? reports.GetReportByPointId(pointId) : null;
            }
        }

        /// <summary>Map display state shared by the map parts.</summary>
        private static class MapDisplayState
        {
            /// <summary>Whether the map follows the selected vessel.</summary>
            public static bool IsTrackingMode { get; set; }
        }

        /// <summary>Collects the points of an AIS track: one marker per report and the line through them.</summary>
        private sealed class AisHistoryContext
        {
            private static readonly PointOption pointOption = new PointOption(3, Color.Black, null, IconType.Round, string.Empty, TitleAlignment.TopCenter, null, null, true, true, 0, true, true);

            public List<GeoPoint> geoPoints;
            public List<(GeoPoint, PointOption)> aisPointTuples;

            public void AddAisTrack(AisReport report)
            {
                var point = new GeoPoint(report.Latitude, report.Longitude);
                geoPoints.Add(point);
                aisPointTuples.Add((point, pointOption.NewPointOption(report.ReceivedAt?.ToString("dd HHmm'UTC'") ?? string.Empty)));
            }
        }

        /// <summary>Collects the areas and labels of a load line zone.</summary>
        private sealed class LoadLineZoneContext
        {
            private static readonly PolygonOption polygonOption = new PolygonOption { StrokeWeight = 1, lineColor = Color.FromArgb(160, 70, 110, 150), brushColor = Color.FromArgb(40, 70, 110, 150) };
            private static readonly PointOption labelOption = new PointOption(0, null, null, IconType.Triangle, string.Empty, TitleAlignment.CENTER, Color.FromArgb(70, 110, 150), null, false, true, 0, false, true);

            public List<Tuple<PolyData, PolygonOption>> polygonTuples;
            public List<(GeoPoint, PointOption)> labelPointTuples;

            public void AddPolygon(PolyData polyData) => polygonTuples.Add(Tuple.Create(polyData, polygonOption.NewPolygonOption(polyData.Name)));

            public void AddPolygonLabel(PolyDataLabel label) => labelPointTuples.Add((new GeoPoint(label.Latitude, label.Longitude), labelOption.NewPointOption(label.Text)));
        }
    }
}
