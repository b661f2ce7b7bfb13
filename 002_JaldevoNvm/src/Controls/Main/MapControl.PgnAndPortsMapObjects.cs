/*
 * Draws polygon data sets and their text labels onto a WebMapControl, and declares the state for
 * the port markers. PgnMapObject does nothing until Draw runs. Draw then creates a polygon layer
 * and a label layer and records both layer ids, so a later Clear can hide exactly those layers.
 * Every call to Draw adds two more ids, and only Clear empties the list, so calling Draw again
 * without Clear leaves the earlier layers both on the map and in the list. PortsMapObject's
 * constructor sets the names of its major ports and starts its layer-id list and point-to-port map
 * empty.
 */
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Drawing = System.Drawing;
using Geo = Jaldevo.Geo.Types;
using Jaldevo.Geo.Types;
using Jaldevo.WebMap;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Helpers;
using Jaldevo.App.Data;
using Jaldevo.Types;
using Jaldevo.Nvm.Controls.Option;
using Jaldevo.Nvm.Windows;

namespace Jaldevo.Nvm.Controls.Main
{
    // Declared inside the namespace: at file level the Jaldevo.WebMap namespace would hide it.
    using WebMap = Jaldevo.WebMap.Types;
    public partial class MapControl : UserControl
    {
        /// <summary>
        /// Renders one PolyDataList with fixed stroke and fill colors, keeping the styles shared by
        /// every instance in statics.
        /// </summary>
        private class PgnMapObject
        {
            private static readonly Drawing.Font font = new Drawing.Font(MapControl.defaultFontFamily, 9f, Drawing.FontStyle.Bold);
            private static readonly Drawing.Color titleColor = Drawing.Color.FromArgb(155, 155, 155);
            private static readonly WebMap.PolygonOption defaultPolygonOption = WebMapHelper.GetPolygonOption(strokeWeight: 0.8);
            /// <summary>
            /// Label template: its title starts blank and Draw fills it with each label's text; the
            /// title is centered and shown on focus, and the label hides at the unfocused level but
            /// not at lower levels.
            /// </summary>
            private static readonly WebMap.PointOption defaultLabelOption = WebMapHelper.GetPointOption(size: 8.5, title: string.Empty, titleAlignment: TitleAlignment.CENTER, titleColor: titleColor, titleFont: font, titleHide: false, titleShowOnFocus: true, rotate: 8.5, hideOnLowerLevel: false, hideOnUnFocusLevel: true);

            private readonly WebMapControl webMapControl;
            private readonly Drawing.Color lineColor;
            private readonly Drawing.Color brushColor;
            /// <summary>
            /// The label layer gets this value in the second CreateLayer slot, where the polygon
            /// layer always passes 0; it defaults to 1.
            /// </summary>
            private readonly int labelMinZoom;

            /// <summary>
            /// When this is null, both layers use z-index 9.
            /// </summary>
            private readonly int? zIndex;
            private readonly PolyDataList polyDataList;

            /// <summary>
            /// Only Draw adds to this list, two ids per call, and only Clear empties it.
            /// </summary>
            public List<string> LayerIds { get; private set; } = new List<string>();

            public PgnMapObject(WebMapControl webMapControl, PolyDataList polyDataList, Drawing.Color lineColor, Drawing.Color brushColor, int? zIndex = null, int labelMinZoom = 1)
            {
                this.webMapControl = webMapControl;
                this.labelMinZoom = labelMinZoom;
                this.zIndex = zIndex;
                this.brushColor = brushColor;
                this.lineColor = lineColor;
                this.polyDataList = polyDataList;
            }

            public void Clear()
            {
                // Hides every layer recorded since the last Clear, then forgets their ids so that
                // a second Clear hides nothing.
                webMapControl.DisappearLayers(LayerIds);
                LayerIds.Clear();
            }

            public void Draw(bool isVisible = false)
            {
                // The id is stored as soon as the layer exists, so Clear reaches this layer even
                // if the drawing below fails.
                var layerId = webMapControl.CreateLayer(zIndex ?? 9, 0, isVisible, true, false);
                LayerIds.Add(layerId);

                var polygonTuples = new List<(Geo.Polygon, WebMap.PolygonOption)>();
                polyDataList.ForEach(polyData =>
                {
                    // Each polygon option takes the polygon's name from the shared default, then
                    // gets this instance's line and fill colors.
                    var polygonOption = defaultPolygonOption.NewPolygonOption(polyData.Name);
                    polygonOption.lineColor = lineColor;
                    polygonOption.brushColor = brushColor;
                    polygonTuples.Add((polyData.ToPolygon(), polygonOption));
                });

                webMapControl.DrawPolygons(layerId, polygonTuples);

                // Uses the same z-index and visibility as the polygon layer, but passes
                // labelMinZoom where the polygon layer passes 0.
                layerId = webMapControl.CreateLayer(zIndex ?? 9, labelMinZoom, isVisible, true, false);
                LayerIds.Add(layerId);

                var labelPointTuples = new List<(GeoPoint, WebMap.PointOption)>();
                // Labels come from PolyDataList.Labels, not from the polygons, so their count need
                // not match the number of polygons drawn.
                polyDataList.Labels.ForEach((label) =>
                {
                    var pointOption = defaultLabelOption.NewPointOption(label.Text);
                    labelPointTuples.Add((new GeoPoint(label.Latitude, label.Longitude), pointOption));
                });

                webMapControl.DrawPoints(layerId, labelPointTuples);
            }
        }

        /// <summary>
        /// 항구
        /// </summary>
        internal partial class PortsMapObject
        {
            private static readonly Drawing.Color portPointColor;
            private static readonly Drawing.Color ecaPortPointColor;
            private static readonly Drawing.Color portTitleColor;
            private static readonly Drawing.Color portTitleBlackSkinColor;
            private static readonly Drawing.Font font;
            private static readonly WebMap.PointOption defaultPointOption;

            private readonly List<string> majorPortNames;
            private readonly WebMapControl webMapControl;

            private readonly List<string> portLayerIds;
            private readonly Dictionary<string, Port> portPointIdMap;
            /// <summary>
            /// Seeds the two major port names; the layer ids and the point-id-to-port map start
            /// empty.
            /// </summary>
            public PortsMapObject(WebMapControl webMapControl)
            {
                var majorPortNames = new List<string>();
                majorPortNames.Add("울산항"); //울산항
                majorPortNames.Add("부산항"); //부산항

                this.majorPortNames = majorPortNames;
                this.portLayerIds = new List<string>();
                this.portPointIdMap = new Dictionary<string, Port>();
                this.webMapControl = webMapControl;
            }
        }
    }
}
