/*
 * Draws a typhoon track and vessel markers on the web map and reacts to clicks on them.
 * TyphoonMapObject turns a typhoon's points into segments, icons and dashed circles on three
 * layers it creates, and records which drawn point id belongs to which typhoon point. A click on
 * one of those ids then opens a browser dialog for that point. VesselMapObject draws one vessel
 * symbol on a layer it is given and keeps the returned point id, so it can later clear, redraw or
 * modify that same symbol.
 */
using DevExpress.Mvvm;
using Jaldevo.App;
using Jaldevo.Geo;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.ViewModels;
using Jaldevo.Types;
using Jaldevo.WebMap;
using Jaldevo.WebMap.Types;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WebMapControl = Jaldevo.WebMap.WebMapControl;
using NvmModel;
using DevExpress.Xpf.Core;
using System.Timers;
using Timer = System.Timers.Timer;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;
using static Jaldevo.Nvm.Windows.Vessel.VesselListWindow;
using Jaldevo.Nvm.Windows;

namespace Jaldevo.Nvm.Controls.Main
{
    public partial class MapControl : UserControl
    {

        partial class TyphoonMapObject
        {
            /// <summary>
            /// Bold 40-point font shared by every title this typhoon object draws, both the
            /// current-position label and the label on the last track point.
            /// </summary>
            private readonly Font font = new Font(defaultFontFamily, 40, System.Drawing.FontStyle.Bold);
            public List<string> LayerIds { get; private set; } = new List<string>();
            /// <summary>
            /// Links each point id returned by the map to the typhoon point it was drawn for. A
            /// synthetic entry whose MetocDateTime is DateTime.MaxValue stands for the
            /// current-position title point.
            /// </summary>
            private readonly Dictionary<string, TyphoonPoint> pointIdMap = new Dictionary<string, TyphoonPoint>();
            public TyphoonMapObject(WebMapControl webMapControl, Typhoon typhoon)
            {
                this.webMapControl = webMapControl;
                Typhoon = typhoon;
            }

            /// <summary>
            /// Lets the caller check whether a clicked id belongs to this typhoon before routing
            /// the click to OnTyphoonPointClicked.
            /// </summary>
            public bool HasPointId(string pointId)
            {
                return pointIdMap.TryGetValue(pointId, out _);
            }

            /// <summary>
            /// Ids not in pointIdMap are ignored, so clicks on other objects do nothing here.
            /// </summary>
            public void OnTyphoonPointClicked(string pointId)
            {
                if (pointIdMap.TryGetValue(pointId, out var point))
                {
                    // The MaxValue marker is set in DrawTyphoon on the current-position entry.
                    // That point has no forecast time of its own, so the current UTC time is used
                    // and the header text stays empty.
                    var isCurrent = point.MetocDateTime == DateTime.MaxValue;
                    var utcOffset = DateTimeOffset.Now.Offset;
                    // TotalHours keeps fractions, so an offset of +05:30 is passed as 5.5.
                    var utcOffsetHours = utcOffset.TotalHours;
                    var localMetocDateTime = (isCurrent ? DateTime.UtcNow : point.MetocDateTime).ToLocal();
                    var head = isCurrent ? string.Empty : string.Format(EmbeddedStringTable.Lookup(17926), localMetocDateTime);

                    var url = string.Format(
                        EmbeddedStringTable.Lookup(18006),
                        Localize.Langueage.ToLanguageCode(),
                        Typhoon.Id,
                        head,
                        utcOffsetHours);

                    // The dialog gets a fixed 800 by 600 size and is centred on the window that
                    // hosts the map control before it is shown.
                    var dialog = Jaldevo.App.Dialogs.BrowserDialog.Open(url, null, false, null);

                    dialog.Width = 800;
                    dialog.Height = 600;
                    Window.GetWindow(webMapControl).ToDialogOwner(WindowStartupLocation.CenterOwner).Apply(dialog);
                    dialog.Show();
                }
            }

            /// <summary>
            /// Builds all shapes in memory first, then creates the layers and draws each list in
            /// one call. The ids for drawn points come back in input order, and that order is used
            /// to fill pointIdMap.
            /// </summary>
            public void DrawTyphoon()
            {
                var lines = new List<(GeoLine GeoLine, LineOption LineOption)>();
                var points = new List<(GeoPoint GeoPoint, PointOption PointOption)>();
                var circles = new List<(GeoPoint GeoPoint, CircleOption CircleOption)>();
                var latestTyphoonPoints = new List<TyphoonPoint>();

                for (var i = 0; i < Typhoon.TyphoonPoints.Count; i++)
                {
                    var typhoonPoint = Typhoon.TyphoonPoints[i];
                    var geoPoint = new GeoPoint(typhoonPoint.Latitude, typhoonPoint.Longitude);

                    // Each point except the last starts a segment to the next one, so n points
                    // give n-1 segments. Each segment is styled from its starting point.
                    if (i < Typhoon.TyphoonPoints.Count - 1)
                    {
                        var geoNextPoint = new GeoPoint(
                            Typhoon.TyphoonPoints[i + 1].Latitude,
                            Typhoon.TyphoonPoints[i + 1].Longitude);
                        var geoLine = new GeoLine(geoPoint, geoNextPoint);
                        var lineOption = GetLineOption(typhoonPoint);
                        lines.Add((geoLine, lineOption));
                    }

                    var pointOption = GetPointOption(typhoonPoint);
                    points.Add((geoPoint, pointOption));

                    // Forecast points also get a white dashed circle. The value passed last is
                    // MoveSpeed divided by 10, so a speed of 150 gives 15.
                    if (typhoonPoint.IsForecast) //判断是否是预测的台风,预测的标记不一样.
                        circles.Add((geoPoint,
                            WebMapControlEnvironment.CreateCircleOption(10, WebMapControlEnvironment.WhiteColor, LineStyle.Dash, 0, (double)typhoonPoint.MoveSpeed / 10)));
                    // latestTyphoonPoints is built in the same order as points, so index i in both
                    // lists refers to the same drawn point.
                    latestTyphoonPoints.Add(typhoonPoint);
                }

                // A negative CurrentIndex means no current position, so no title point, wind
                // circle or marker entry is added.
                if (Typhoon.CurrentIndex >= 0)
                {
                    var titleIcon = Typhoon.CurrentPoint.Latitude > 0 ? IconType.TyphoonForecast : IconType.Typhoon;
                    var currentPoint = Typhoon.TyphoonPoints[Typhoon.CurrentIndex];
                    var titleText = GetTyphoonTitle(currentPoint, true);
                    var titleColor = WebMapControlEnvironment.BlueColor;
                    var titleOption = WebMapControlEnvironment.CreatePointOption(0, default(Color?), default(Color?), titleIcon, titleText, TitleAlignment.LeftTop, titleColor, font, false, true, 0, true, true);
                    // The wind circle is coloured by the current point's level. Its last argument
                    // is WindSpeed divided by 10, so a speed of 300 gives 30.
                    var windOption = WebMapControlEnvironment.CreateCircleOption(3, GetTyphoonColor(currentPoint.Level), LineStyle.Dash, 0, (double)currentPoint.WindSpeed / 10);

                    points.Add((Typhoon.CurrentPoint, titleOption));
                    circles.Add((Typhoon.CurrentPoint, windOption));
                    // Marker entry that pairs with the title point added just above.
                    // OnTyphoonPointClicked recognises it by its MaxValue time.
                    latestTyphoonPoints.Add(new TyphoonPoint { MetocDateTime = DateTime.MaxValue });
                }

                // Every layer id is added to LayerIds so the whole typhoon drawing can be found
                // again through that list.
                var lineLayerId = webMapControl.CreateLayer(4, 0, true, true, false);
                LayerIds.Add(lineLayerId);
                webMapControl.DrawPolylineOnLayer(lineLayerId, lines);

                var circleLayerId = webMapControl.CreateLayer(6, 0, true, true, false);
                LayerIds.Add(circleLayerId);
                webMapControl.DrawCircleOnLayer(circleLayerId, circles);

                var pointLayerId = webMapControl.CreateLayer(3, 0, true, true, false);
                LayerIds.Add(pointLayerId);
                var pointIds = webMapControl.DrawPointOnLayer(pointLayerId, points);

                // Pairs ids with points by position. With 5 track points and a current position
                // there are 6 points and 6 markers. Dictionary.Add throws if the map ever returns
                // an id that is already in the map.
                for (var i = 0; i < latestTyphoonPoints.Count; i++)
                {
                    pointIdMap.Add(pointIds[i], latestTyphoonPoints[i]);
                }
            }

            /// <summary>
            /// The checks run in order and the first match wins. The first two need the whole level
            /// string to match, while the rest only need it to contain a substring, so an earlier
            /// substring can hide a later one. A level that matches nothing gets Color.FromArgb(0),
            /// which has alpha 0 and is fully transparent.
            /// </summary>
            private System.Drawing.Color GetTyphoonColor(string level)
            {
                return level == EmbeddedStringTable.Lookup(17694) ? WebMapControlEnvironment.OrangeColorRed
                    : level == EmbeddedStringTable.Lookup(17665) ? WebMapControlEnvironment.WhiteColor
                    : level.Contains(EmbeddedStringTable.Lookup(17668)) ? WebMapControlEnvironment.YellowColor
                    : level.Contains(EmbeddedStringTable.Lookup(17670)) ? WebMapControlEnvironment.PurpleColor
                    : level.Contains(EmbeddedStringTable.Lookup(17672)) ? WebMapControlEnvironment.PinkColor
                    : level.Contains(EmbeddedStringTable.Lookup(17674)) ? WebMapControlEnvironment.BlueColor
                    : level.Contains(EmbeddedStringTable.Lookup(17676)) ? WebMapControlEnvironment.RedColor
                    : Color.FromArgb(0);
            }

            private string GetTyphoonTitle(TyphoonPoint point, bool isCurrent)
            {
                // The suffix uses the fractional hours of the local UTC offset and the absolute
                // minute part. For -03:30 that is -3.5 and 30.
                var diff = DateTimeOffset.Now.Offset;
                var utcOffsetSuffix = string.Format(EmbeddedStringTable.Lookup(17789), diff.TotalHours, Math.Abs(diff.Minutes));

                if (isCurrent)
                {
                    // The current title shows the point's name and level with the present UTC
                    // time. The other branch shows only the point's own time converted to local
                    // time.
                    return string.Format(EmbeddedStringTable.Lookup(23869), point.Name, point.Level, DateTime.UtcNow) + utcOffsetSuffix;
                }
                else
                {
                    var metocDateTime = point.MetocDateTime;
                    return string.Format(EmbeddedStringTable.Lookup(17558), metocDateTime.ToLocalTime()) + utcOffsetSuffix;
                }
            }

            private PointOption GetPointOption(TyphoonPoint typhoonPoint)
            {
                // Only the final point of a track with at least two points gets the arrow style. A
                // single-point track falls through to the plain icon.
                if (Typhoon.TyphoonPoints.Last() == typhoonPoint && Typhoon.TyphoonPoints.Count > 1)
                {
                    var point = Typhoon.TyphoonPoints[Typhoon.TyphoonPoints.Count - 2];
                    var currentGeoPoint = new GeoPoint(typhoonPoint.Latitude, typhoonPoint.Longitude);
                    // The arrow's angle comes from the second-to-last point to the last one, so it
                    // points along the last leg of the track.
                    var angle = CalculateHelper.CalculateAngleOfTwoPoints(
                        new GeoPoint(point.Latitude, point.Longitude),
                        currentGeoPoint);

                    return WebMapControlEnvironment.CreatePointOption(
                        0,
                        GetTyphoonColor(typhoonPoint.Level),
                        default(Color?),
                        IconType.TyphoonArrow,
                        GetTyphoonTitle(typhoonPoint, false),
                        TitleAlignment.LeftTop,
                        WebMapControlEnvironment.WhiteColor,
                        font, true, true,
                        angle, true, true);
                }

                // Called with isCurrent false, so the icon depends only on the point's IsHistory,
                // IsForecast and latitude sign (north when latitude is above 0).
                var iconType = GetIconType(isCurrent: false, default);
                return WebMapControlEnvironment.CreatePointOption(
                        0,
                        default(Color?),
                        default(Color?),
                        iconType,
                        string.Empty,
                        TitleAlignment.LeftTop,
                        default(Color?),
                        null, false, true,
                        0, true, true);

                IconType GetIconType(bool isCurrent = false, double currentLatitude = 0)
                {
                    if (isCurrent)
                    {
                        return currentLatitude > 0 ? IconType.TyphoonForecast : IconType.Typhoon;
                    }

                    var isHistory = typhoonPoint.IsHistory;
                    var isForecast = typhoonPoint.IsForecast;
                    var isNorth = typhoonPoint.Latitude > 0;

                    // Any history point gets TropicalDepression, whatever its hemisphere.
                    if (isHistory && isNorth)
                    {
                        return IconType.TropicalDepression;
                    }

                    if (isHistory && isNorth == false)
                    {
                        return IconType.TropicalDepression;
                    }

                    if (isHistory == false && isNorth && isForecast == false)
                    {
                        return IconType.TypoonGlowingBlueCircle;
                    }

                    if (isHistory == false && isNorth == false && isForecast == false)
                    {
                        return IconType.TypoonGlowingBluePinkCircle;
                    }

                    if (isHistory == false && isNorth && isForecast)
                    {
                        return IconType.TypoonGlowingRedPinkCircle;
                    }

                    if (isHistory == false && isNorth == false && isForecast)
                    {
                        return IconType.TropicalDepression;
                    }
                    // Reached only when none of the combinations above match.
                    return IconType.TypoonGlowingRedCircle;
                }
            }

            private LineOption GetLineOption(TyphoonPoint startTyphoonPoint)
            {
                // The first argument is 3 when the start point's MetocDateTime equals its
                // LowerDateTime, and 1 otherwise. The colour follows the start point's level.
                return new LineOption(startTyphoonPoint.MetocDateTime == startTyphoonPoint.LowerDateTime ? 3 : 1
                    , GetTyphoonColor(startTyphoonPoint.Level), LineStyle.Solid, 0);
            }
        }

        partial class VesselMapObject
        {
            /// <summary>
            /// Default icon colour, used only to build defaultPointOption below.
            /// </summary>
            private static readonly Color defaultTitleColor = WebMapControlEnvironment.BlueColorNumberCode;

            private static readonly Font defaultFont = new Font(
                defaultFontFamily,
                100,
                System.Drawing.FontStyle.Bold
                );

            /// <summary>
            /// Template shared by every vessel. GetPointOption fills in the name, icon and colour
            /// for each vessel from it.
            /// </summary>
            private static readonly PointOption defaultPointOption = WebMapControlEnvironment.CreatePointOption(
                30,
                title: string.Empty,
                titleAlignment: TitleAlignment.RightBottom,
                iconColor: defaultTitleColor,
                fontSize: 29,
                font: defaultFont);

            private readonly WebMapControl webMapControl;
            private readonly Color color;

            private readonly IconType iconType;
            private readonly string vesselName;
            private readonly int? angle;

            /// <summary>
            /// vesselPoint is the position used by every draw, redraw and modify call.
            /// </summary>
            private readonly GeoPoint vesselPoint;
            private readonly GeoPoint directionFrom;
            private readonly GeoPoint directionTo;

            /// <summary>
            /// Null until the first draw. The draw methods replace it with the id the map returns,
            /// and RemoveVessel sets it back to null.
            /// </summary>
            public string VesselPointId { get; set; }
            /// <summary>
            /// Must be set to a non-blank value before DrawVessel, which throws otherwise.
            /// </summary>
            public string LayerId { get; set; }


            public VesselMapObject(WebMapControl webMapControl, GeoPoint point, GeoPoint directionFrom, GeoPoint directionTo, int? angle,
                string name, Color color, bool isAnchor, string pointId = null, string layerId = null)
            {
                this.webMapControl = webMapControl;
                this.vesselPoint = point;
                this.vesselName = name;
                this.directionFrom = directionFrom;
                this.directionTo = directionTo;
                this.angle = angle;
                this.color = color;
                // isAnchor picks the Anchor icon. Otherwise the Ship icon is used.
                this.iconType = isAnchor ? IconType.Anchor : IconType.Ship;
                this.VesselPointId = pointId;
                this.LayerId = layerId;
            }

            private PointOption GetPointOption()
            {
                var pointOption = defaultPointOption.SetTitle(vesselName);
                pointOption.SetIconType(iconType);
                pointOption.SetIconColor(color);

                pointOption.WebMapSymbolTemplateCode = WebMapSymbolTemplateCode;

                return pointOption;
            }

            /// <summary>
            /// A null or blank id never matches, even when VesselPointId is null too. Other ids are
            /// compared with ordinal, case-sensitive string equality.
            /// </summary>
            public bool EqualsPointId(string pointId)
            {
                return string.IsNullOrWhiteSpace(pointId) ? false : pointId.Equals(this.VesselPointId);
            }

            public void DrawVessel()
            {
                // The parameter name for the exception comes from the string table.
                if (string.IsNullOrWhiteSpace(LayerId))
                {
                    throw new ArgumentNullException(EmbeddedStringTable.Lookup(18042));
                }

                // DrawPie returns the new point's id, and it is stored so later clear and modify
                // calls target this symbol.
                VesselPointId = webMapControl.DrawPie(LayerId, vesselPoint, GetPointOption());
            }

            public void RemoveVessel()
            {
                // Without a layer there is nothing to clear, so the call does nothing instead of
                // throwing.
                if (string.IsNullOrWhiteSpace(LayerId))
                {
                    return;
                }

                webMapControl.ClearPointOnLayer(LayerId, VesselPointId);
                VesselPointId = null;
            }

            /// <summary>
            /// Clears the old symbol first so the map holds only one symbol for this vessel, then
            /// stores the id of the new one. Unlike DrawVessel, it does not check LayerId.
            /// </summary>
            public void RedrawVessel()
            {
                webMapControl.ClearPointOnLayer(LayerId, VesselPointId);
                VesselPointId = webMapControl.DrawPie(LayerId, vesselPoint, GetPointOption());
            }

            /// <summary>
            /// Updates the existing symbol in place and keeps its id. It relies on VesselPointId
            /// from an earlier draw.
            /// </summary>
            public void ModifyVessel()
            {
                webMapControl.ModifyObject(VesselPointId, vesselPoint, GetPointOption());
            }
        }
    }
}
