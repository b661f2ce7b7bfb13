/*
 * Builds and manages the map layers for ports, a route line and route waypoints on a
 * WebMapControl. Ports come from Config.Ports and are kept only if their category is Port. They
 * are grouped by zoom level, and each group is split into normal, ECA, China local ECA and local
 * ECA buckets, which all go onto one point layer per zoom level. The id of each created point maps
 * back to its port, so a clicked point can open an info dialog. Each object keeps the layer ids it
 * created, and Clear removes them; Draw only adds layers, so Clear is what resets the map before a
 * redraw.
 */
using Jaldevo.App;
using Jaldevo.App.Dialogs;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types.Option;
using Jaldevo.WebMap;
using Jaldevo.WebMap.Types;
using Jaldevo.Nvm.Utilities;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Jaldevo.Nvm.Controls.Main
{
    public partial class MapControl : UserControl
    {
        internal partial class PortsMapObject
        {
            /// <summary>
            /// Sets the shared colours, font and template option once for the type. Points built
            /// from the template start not visible and faded. The title background is chosen from
            /// the skin here, but AddPortPoints picks it again for each point, so a later skin
            /// change takes effect on the next Draw.
            /// </summary>
            static PortsMapObject()
            {
                portPointColor = Color.FromArgb(214, 86, 83);
                ecaPortPointColor = Color.FromArgb(87, 166, 56);
                portTitleColor = DefaultSkinUtility.TextSecondary;
                portTitleBlackSkinColor = Color.FromArgb(0, 0, 0);

                font = new Font(defaultFontFamily, 9.6f);

                defaultPointOption = new PointOption()
                {
                    Address = null,
                    BackgroundColor = portPointColor,
                    BorderColor = DefaultSkinUtility.TextSecondary,
                    IconType = IconType.CircleWithoutTitle,
                    Title = "",
                    TitleAlignment = TitleAlignment.Right,
                    TitleBackgroundColor = DefaultSkinUtility.IsBlackSkin() ? portTitleBlackSkinColor : portTitleColor,
                    TitleFont = font,
                    IsVisible = false,
                    IsClickable = true,
                    IconSize = 0,
                    IsFaded = true,
                    IsTitleVisible = true
                }; //포트 포인트 기본 옵션
            }

            /// <summary>
            /// Removes every port layer, then forgets the layer ids and the point-to-port mapping,
            /// so HasPortPointId and OpenPortInfoDialog find nothing until Draw runs again.
            /// </summary>
            public void Clear()
            {
                webMapControl.RemoveLayers(portLayerIds);
                portLayerIds.Clear();
                portPointIdMap.Clear();
            }

            /// <summary>
            /// Makes one point layer for each zoom level. Levels come in ascending order because
            /// GroupPortsByMajor returns a SortedList.
            /// </summary>
            public void Draw()
            {
                var portsGroup = GroupPortsByMajor();
                foreach (var zoomLevel in portsGroup.Keys)
                {
                    // Both bounds are excluded: a group whose level equals MapZoomLevel.Min or
                    // MapZoomLevel.Max is not drawn at all.
                    if (zoomLevel <= (int)MapZoomLevel.Min || zoomLevel >= (int)MapZoomLevel.Max)
                        continue;

                    var ports = portsGroup[zoomLevel];
                    var normalPorts = new List<Port>();
                    var ecaPorts = new List<Port>();
                    var localEcaPorts = new List<Port>();
                    var chinaLocalEcaPorts = new List<Port>();

                    // Read again for each zoom level; only the two ECA buckets below depend on it.
                    var navigationOption = GetNavigationOption();
                    foreach (var port in ports)
                    {
                        var position = new GeoPoint(port.GetLatitude(), port.GetLongitude());
                        // The checks are ordered, and each port lands only in the first bucket it
                        // matches. A port inside both the local ECA area and the general ECA area
                        // goes to localEcaPorts, so its colour follows the ECA option instead of
                        // always being the ECA colour.
                        if (port.IsLocalEcaPort() || GeoHelper.IsInArea(EcaMapObject.GetLocalEcaAreaRange(), position))
                        {
                            localEcaPorts.Add(port);
                            continue;
                        }

                        if (GeoHelper.IsInArea(EcaMapObject.GetChinaLocalEcaAreaRange(), position))
                        {
                            chinaLocalEcaPorts.Add(port);
                            continue;
                        }

                        if (GeoHelper.IsInArea(EcaMapObject.GetEcaAreaRange(), position))
                        {
                            ecaPorts.Add(port);
                            continue;
                        }
                        
                        normalPorts.Add(port);
                    }

                    // All four buckets of this zoom level share this single layer.
                    var layerId = webMapControl.AppendPointLayer("PortPointLayer", zoomLevel, GetPortPointOption(), GetPortTitleOption(), false);
                    portLayerIds.Add(layerId);
                    AddPortPoints(layerId, normalPorts, false);
                    AddPortPoints(layerId, ecaPorts, true);
                    // China local ECA ports get the ECA colour only when the China ECA option is
                    // on; otherwise they use the normal port colour.
                    AddPortPoints(layerId, chinaLocalEcaPorts, OptionUtility.GetChinaEcaOnOption(navigationOption));
                    AddPortPoints(layerId, localEcaPorts, OptionUtility.GetEcaOnOption(navigationOption));
                }
            }

            public void SetPortsVisibility(bool visible)
            {
                webMapControl.SetIsVisibleOptions(portLayerIds, visible);
            }

            public void SetPortNamesVisibility(bool visible)
            {
                webMapControl.SetTitleOptions(portLayerIds, visible);
            }

            /// <summary>
            /// Reports whether a map point id belongs to a port drawn by the last Draw since the
            /// most recent Clear.
            /// </summary>
            public bool HasPortPointId(string pointId)
            {
                return portPointIdMap.TryGetValue(pointId, out _);
            }

            /// <summary>
            /// Ids that are not in the map return silently, so this call is harmless for points
            /// from other layers.
            /// </summary>
            public void OpenPortInfoDialog(string pointId)
            {
                if (!portPointIdMap.TryGetValue(pointId, out Port port))
                    return;

                // The localized placeholder is a format string that gets the nation port number
                // and the essential port code as its two arguments.
                var argument = string.Format(KeywordHelper.ConvertPlaceHolder($"CharterInformation.PortInformation.Argument"), $"{port?.ToNationPortNumber()}", port?.EssentialPortCode);
                BrowserDialog portInformationDialog = new BrowserDialog(WebUtility.GetPortInformationUrl(argument))
                {
                    Title = StringEtc.HomepageString,
                    ShowTitleBar = true
                };

                // The dialog is attached to the most recent window found from the map's window
                // before Show, with centre-of-owner placement.
                WindowUtility.AttachWindow(webMapControl.GetWindow().FindLatestWindow(WindowStartupLocation.CenterOwner), portInformationDialog);

                portInformationDialog.Show();
            }

            /// <summary>
            /// Groups ports by the zoom level at which they appear. A port whose name is in
            /// majorPortNames goes to ExtraZoomLevel.MajorPortCode whatever its own zoom level is;
            /// every other port uses GetNvmZoomLevel. Ports of any other category are skipped.
            /// </summary>
            private SortedList<int, List<Port>> GroupPortsByMajor()
            {
                var portsGroup = new SortedList<int, List<Port>>();
                foreach (var port in Config.Ports)
                {
                    if (port.GetPortCategoryCode() != PortCategoryCode.Port)
                        continue;

                    var zoomLevel = majorPortNames.Contains(port.PortName) ? (int)ExtraZoomLevel.MajorPortCode : port.GetNvmZoomLevel();
                    if (!portsGroup.TryGetValue(zoomLevel, out var list))
                    {
                        list = new List<Port>();
                        portsGroup.Add(zoomLevel, list);
                    }

                    list.Add(port);
                }

                return portsGroup;
            }

            /// <summary>
            /// Builds one tuple per port in list order. It pairs pointIds[i] with ports[i], so it
            /// relies on AppendPoints returning ids in the same order and count as the tuples. An
            /// id that is already present is overwritten with the new port.
            /// </summary>
            private List<string> AddPortPoints(string layerId, List<Port> ports, bool isEca)
            {
                var pointTuples = new List<(GeoPoint position, PointOption option)>();

                void AddPort(Port port)
                {
                    // The with expression copies the shared template, so the changes below affect
                    // only this point's option.
                    var option = PortsMapObject.defaultPointOption with { Title = port.PortName };
                    option.BackgroundColor = isEca ? ecaPortPointColor : portPointColor;
                    option.TitleBackgroundColor = DefaultSkinUtility.IsBlackSkin() ? portTitleBlackSkinColor : portTitleColor;

                    var point = new GeoPoint(port.GetLatitude(), port.GetLongitude());
                    pointTuples.Add((point, option));
                }

                ports.ForEach(port => AddPort(port));
                var pointIds = webMapControl.AppendPoints(layerId, pointTuples);
                for (var i = 0; i < ports.Count; i++)
                    portPointIdMap[pointIds[i]] = ports[i];

                return pointIds;
            }
        }

        /// <summary>
        /// Draws one route as a base line, a main line and the segments where the route crosses ECA
        /// areas, all on one layer whose id is kept for Clear.
        /// </summary>
        internal class RouteLineObject
        {
            private readonly Color lineColor = ColorUtility.HexToColor("#AA6E0F");
            private readonly Color ecaLineColor = ColorUtility.HexToColor("#38761d");
            private readonly Color baseLineColor = ColorUtility.HexToColor("#E2B27B");

            private readonly WebMapControl webMapControl;
            private readonly LineOption lineOption;
            private readonly LineOption ecaLineOption;
            private readonly LineOption baseLineOption;

            public string LayerId { get; set; }

            public List<GeoPoint> RoutePoints { get; private set; }

            public bool IsRhumbline { get; private set; }

            public int Interval { get; private set; }

            public bool IsRemainRoute { get; private set; }

            /// <summary>
            /// When routePoints is empty, RoutePoints stays null and Draw does nothing. A
            /// rhumb-line route is turned into loxodrome points at the given interval; otherwise
            /// the list is copied with ToList, so later changes to the caller's list do not reach
            /// the drawn route.
            /// </summary>
            public RouteLineObject(WebMapControl webMapControl, List<GeoPoint> routePoints, bool isRemainRoute, int interval, bool isRhumbline)
            {
                this.webMapControl = webMapControl;
                Interval = interval;
                IsRemainRoute = isRemainRoute;
                IsRhumbline = isRhumbline;
                if(routePoints.Count > 0)
                    RoutePoints = IsRhumbline ? GeoHelper.GetLoxodromeGeoPoints(routePoints, interval) : routePoints.ToList();

                // A remaining route is dashed. This style applies to the main and ECA lines only;
                // the base line always uses the default style.
                var lineStyle = IsRemainRoute ? Geo.Types.LineStyle.DashArray : Geo.Types.LineStyle.Default;

                baseLineOption = new LineOption()
                {
                    Title = "Keyword.Caption.Route",
                    Color = baseLineColor,
                    LineStyle = Geo.Types.LineStyle.Default,
                    Weight = 0,
                };

                ecaLineOption = new LineOption()
                {
                    Title = "Keyword.Caption.Base",
                    Color = ecaLineColor,
                    LineStyle = lineStyle,
                    Weight = 2,
                };

                lineOption = new LineOption()
                {
                    Title = "Keyword.Caption.Base",
                    Color = lineColor, // AA6E0F
                    LineStyle = lineStyle,
                    Weight = 1,
                };
            }

            /// <summary>
            /// After Clear, LayerId is null, and the next Draw creates a fresh layer.
            /// </summary>
            public void Clear()
            {
                webMapControl.RemoveLayer(LayerId);
                LayerId = null;
            }

            /// <summary>
            /// The two flags only decide which local ECA areas count when the ECA segments are
            /// computed.
            /// </summary>
            public void Draw(bool useLocalEca, bool useChinaLocalEca)
            {
                var points = RoutePoints;
                // Returns before any layer is created, so LayerId keeps its previous value when
                // there are no points.
                if(points == null || !points.Any())
                    return;

                LayerId = webMapControl.AppendPointLayer("RouteLineLayer", 0, true, true, false);

                // Uses the points that were already densified in the constructor, together with
                // the same rhumb-line flag and interval.
                var ecaData = GeoHelper.GetRemainIntersectEcaArea(RoutePoints, IsRhumbline, Interval, useLocalEca, useChinaLocalEca);

                // The base option and the main option are both applied to the same point list.
                var lineTuples = new List<(List<GeoPoint> routePoints, LineOption option)>()
                {
                    (RoutePoints, this.baseLineOption),
                    (RoutePoints, this.lineOption)
                };
                webMapControl.SetRoutesOption(LayerId, lineTuples);

                // The ECA segments are separate GeoLine pieces, so they go through their own call
                // with the ECA option.
                var ecaLineTuples = new List<(List<GeoLine> routes, LineOption option)>();
                ecaLineTuples.Add((ecaData, this.ecaLineOption));
                webMapControl.SetRoutesEcaOption(LayerId, ecaLineTuples);
            }
        }

        /// <summary>
        /// Draws the route's waypoints as visible, clickable points titled with each port name, on
        /// one layer kept in LayerId.
        /// </summary>
        internal class RoutePortObject
        {
            private static readonly Color defaultRoutePortColor = ColorUtility.HexToColor("#088CC0");
            private static readonly Font defaultFont = new Font(defaultFontFamily, 9.6f, System.Drawing.FontStyle.Bold);
            /// <summary>
            /// Unlike the port template, this one is visible and not faded, and it uses a bold
            /// font.
            /// </summary>
            private static readonly PointOption defaultPointOption = new PointOption()
            {
                Address = null,
                BackgroundColor = defaultRoutePortColor,
                BorderColor = DefaultSkinUtility.TextSecondary,
                IconType = IconType.EcaSearchCircleWithoutTitle,
                Title = null,
                TitleAlignment = TitleAlignment.Right,
                TitleBackgroundColor = DefaultSkinUtility.TextSecondary,
                TitleFont = defaultFont,
                IsVisible = true,
                IsClickable = true,
                IconSize = 0,
                IsFaded = false,
                IsTitleVisible = true
            }; //경유지 포인트 기본 옵션

            private readonly WebMapControl webMapControl;

            public string LayerId { get; set; }

            public List<WayPoint> RoutePorts { get; private set; }

            /// <summary>
            /// Keeps the caller's list itself, so changes to that list show up on the next Draw.
            /// </summary>
            public RoutePortObject(WebMapControl webMapControl, List<WayPoint> routePorts)
            {
                this.webMapControl = webMapControl;
                RoutePorts = routePorts;
            }

            public void Clear()
            {
                webMapControl.RemoveLayer(LayerId);
                LayerId = null;
            }

            /// <summary>
            /// Creates a new layer on every call. The returned point ids are not kept, so points
            /// drawn here cannot be traced back to waypoints by this object.
            /// </summary>
            public void Draw()
            {
                var ports = RoutePorts;
                var routePortTuples = new List<(GeoPoint position, PointOption option)>();

                void AddRoutePort(WayPoint port)
                {
                    // Copies the shared template with the waypoint's name as the title, leaving
                    // the template unchanged.
                    var option = RoutePortObject.defaultPointOption with { Title = port.PortName };
                    routePortTuples.Add((port.GetMapRoutePoint(), option));
                }

                // The layer must exist before AppendPoints, which needs its id.
                LayerId = webMapControl.AppendPointLayer("RoutePortLayer", 0, true, true, false);

                ports.ForEach(port => AddRoutePort(port));
                webMapControl.AppendPoints(LayerId, routePortTuples);
            }
        }

        internal partial class TyphoonMapObject
        {
            private readonly WebMapControl webMapControl;

            /// <summary>
            /// Set only inside this class; the setter is private.
            /// </summary>
            public Typhoon Typhoon { get; private set; }
        }
    }
}
