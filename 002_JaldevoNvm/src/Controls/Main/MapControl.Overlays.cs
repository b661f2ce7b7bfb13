/*
 * Builds, shows, hides and removes the map's zone polygon overlays, port markers and typhoon
 * tracks on webMap, and exposes the current view geometry plus mouse-position and loading state.
 * LoadPgnObjects parses each zone's polygon data into a map object held in its own field, then
 * adds typhoons. DrawPgnObjects renders those objects with visibility taken from
 * MapOptionHlp.MapOptions, and SetPgnObjectVisibility later toggles only the objects tied to one
 * changed option. ClearPgnObjects hands every zone object to the clearing helper. Typhoons are
 * tracked in the shared typhoonMapObjects and typhoonLayerIds lists, so loading must precede
 * drawing or toggling, and ClearTyphoons must run before typhoons are loaded again.
 */
using DevExpress.XtraReports.UI;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Properties;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Types;
using Jaldevo.WebMap;
using Jaldevo.WebMap.Types;
using NetDraw = System.Drawing;
using GeoGeoPoint = Jaldevo.Geo.Types.GeoPoint;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Jaldevo.Nvm.Controls.Main
{
    /// <summary>
    /// MapControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MapControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Casts DataContext on each access, so a DataContext of another type throws here;
        /// ManageTyphoons depends on it for the selected typhoon types.
        /// </summary>
        private MainVM ViewModel => (MainVM)DataContext;

        #region - 인터페이스 추가

        /// <summary>
        /// Asked from webMap on every read and not cached, so it always reflects the current pan
        /// and zoom.
        /// </summary>
        public GeoPoint CenterPoint => webMap.GetCenterLocation();

        /// <summary>
        /// 지도의 왼쪽 위 좌표
        /// </summary>
        public GeoPoint LeftTopPoint => webMap.GetLeftTopLocation();

        /// <summary>
        /// 지도의 오른쪽 아래 좌표
        /// </summary>
        public GeoPoint RightBottomPoint => webMap.GetRightBottomLocation();

        /// <summary>
        /// 좌상단 지도 경도, 위도 위치와 화면의 y축 차이(=>2D Scene 이동을 위해 필요)
        /// </summary>
        public int LeftTopYGap => 1;

        /// <summary>
        /// 우하단 지도 경도, 위도 위치와 화면의 y축 차이(=>2D Scene 이동을 위해 필요)
        /// </summary>
        public int RightBottomYGap => 1;
        #endregion

        /// <summary>
        /// Each call parses the polygon data again and overwrites every overlay field with a new
        /// object. ClearPgnObjects is the method here that passes the previous objects to the
        /// clearing helper, so it belongs between two loads.
        /// </summary>
        private void LoadPgnObjects()
        {
            // The second colour is a fixed semi-transparent grey: alpha 116 of 255 is about 45%
            // opacity, unlike the resource colours used by most other zones.
            piracyMapObject = WebMapUtil.GetPgnMapObject(
                              webMap,
                              PGNParser.GetPgnData(JegoHlp.PIRACY),
                              NvmResources.PiracyColor,
                              NetDraw.Color.FromArgb(116, 219, 221, 222));

            // The general and internal boundary sets (inl/iwl and their USA counterparts) share
            // one colour; which set shows is chosen by the boundary type option, not by colour.
            inlMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.INL),
                           NvmResources.InlIwlColor,
                           NvmResources.InlIwlColor);

            iwlMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.IWL),
                           NvmResources.InlIwlColor,
                           NvmResources.InlIwlColor);

            hraMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.HRA),
                           NvmResources.HraShellFillColor,
                           NvmResources.HraColor);

            erzMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.ERZ),
                           NetDraw.Color.LightSkyBlue,
                           NetDraw.Color.LightSkyBlue);

            woaMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.WOA),
                           NvmResources.WoaColor,
                           NvmResources.WoaColor);

            // The four ECA-type overlays pass an extra argument of 13 to the helper; the other
            // zones use its default.
            ecaMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.ECA),
                           NetDraw.Color.LightGoldenrodYellow,
                           NetDraw.Color.LightGoldenrodYellow,
                           13);

            // Only this overlay passes a seventh argument, LocalEcaColor, on top of the shared ECA
            // colours and the 13.
            localEcaMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.LOCAL_ECA),
                           NetDraw.Color.LightGoldenrodYellow,
                           NetDraw.Color.LightGoldenrodYellow,
                           13,
                           NvmResources.LocalEcaColor);

            chinaLocalEcaMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.CHINA_LOCAL_ECA),
                           NetDraw.Color.LightGoldenrodYellow,
                           NetDraw.Color.LightGoldenrodYellow,
                           13);

            ecaInUsaMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.ECA_IN_USA),
                           NetDraw.Color.LightGoldenrodYellow,
                           NetDraw.Color.LightGoldenrodYellow,
                           13);

            jwlMapObject = WebMapUtil.GetPgnMapObject(
                           webMap,
                           PGNParser.GetPgnData(JegoHlp.JWL),
                           NvmResources.JwlColor,
                           NvmResources.JwlColor);

            jwlSafeMapObject = WebMapUtil.GetPgnMapObject(
                               webMap,
                               PGNParser.GetPgnData(JegoHlp.JWL_SAFE),
                               NvmResources.JwlColor,
                               NvmResources.JwlColor);

            inlInUsaMapObject = WebMapUtil.GetPgnMapObject(
                                webMap,
                                PGNParser.GetPgnData(JegoHlp.INL_IN_USA),
                                NvmResources.InlIwlColor,
                                NvmResources.InlIwlColor);

            iwlInUsaMapObject = WebMapUtil.GetPgnMapObject(
                                webMap,
                                PGNParser.GetPgnData(JegoHlp.IWL_IN_USA),
                                NvmResources.InlIwlColor,
                                NvmResources.InlIwlColor);

            polarCodeMapObject = WebMapUtil.GetPgnMapObject(
                                 webMap,
                                 PGNParser.GetPgnData(JegoHlp.POLAR_CODE),
                                 NetDraw.Color.Gold,
                                 NetDraw.Color.Gold);

            // Typhoons are appended to the shared lists rather than replacing them, so a repeated
            // load without ClearTyphoons leaves earlier entries in place.
            ManageTyphoons();
        }

        /// <summary>
        /// Releases the same fifteen zone objects that LoadPgnObjects creates; a zone added to one
        /// method needs a matching line in the other.
        /// </summary>
        private void ClearPgnObjects()
        {
            WebMapUtil.SafeClearPgnMapObject(piracyMapObject);
            WebMapUtil.SafeClearPgnMapObject(inlMapObject);
            WebMapUtil.SafeClearPgnMapObject(iwlMapObject);
            WebMapUtil.SafeClearPgnMapObject(hraMapObject);
            WebMapUtil.SafeClearPgnMapObject(erzMapObject);
            WebMapUtil.SafeClearPgnMapObject(woaMapObject);
            WebMapUtil.SafeClearPgnMapObject(ecaMapObject);
            WebMapUtil.SafeClearPgnMapObject(localEcaMapObject);
            WebMapUtil.SafeClearPgnMapObject(chinaLocalEcaMapObject);
            WebMapUtil.SafeClearPgnMapObject(ecaInUsaMapObject);
            WebMapUtil.SafeClearPgnMapObject(jwlMapObject);
            WebMapUtil.SafeClearPgnMapObject(jwlSafeMapObject);
            WebMapUtil.SafeClearPgnMapObject(inlInUsaMapObject);
            WebMapUtil.SafeClearPgnMapObject(iwlInUsaMapObject);
            WebMapUtil.SafeClearPgnMapObject(polarCodeMapObject);

            // The point layer id is nulled after removal so the field no longer names a layer that
            // has been removed from the map.
            webMap.RemoveLayer(jwlPointLayerId);
            jwlPointLayerId = null;
        }

        /// <summary>
        /// Visibility rules: the boundary type chooses between the general pair (inl, inlInUsa) and
        /// the internal pair (iwl, iwlInUsa), so at most one pair shows, and neither shows for any
        /// other type value. ecaInUsa follows EcaSetting, and both JWL objects follow JwlSetting.
        /// </summary>
        private void DrawPgnObjects()
        {
            var mapOptions = MapOptionHlp.MapOptions;

            WebMapUtil.DrawAndSetVisiblePgnObject(piracyMapObject, mapOptions.PiracySetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(inlMapObject, (InlBndr)mapOptions.InlSetting.BndrType == InlBndr.General);
            WebMapUtil.DrawAndSetVisiblePgnObject(iwlMapObject, (InlBndr)mapOptions.InlSetting.BndrType == InlBndr.Internal);
            WebMapUtil.DrawAndSetVisiblePgnObject(hraMapObject, mapOptions.HraSetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(erzMapObject, mapOptions.ErzSetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(woaMapObject, mapOptions.WoaSetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(ecaMapObject, mapOptions.EcaSetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(localEcaMapObject, mapOptions.LocalEcaSetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(chinaLocalEcaMapObject, mapOptions.ChinaLocalEcaSetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(ecaInUsaMapObject, mapOptions.EcaSetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(jwlMapObject, mapOptions.JwlSetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(jwlSafeMapObject, mapOptions.JwlSetting.IsVisible);
            WebMapUtil.DrawAndSetVisiblePgnObject(inlInUsaMapObject, (InlBndr)mapOptions.InlSetting.BndrType == InlBndr.General);
            WebMapUtil.DrawAndSetVisiblePgnObject(iwlInUsaMapObject, (InlBndr)mapOptions.InlSetting.BndrType == InlBndr.Internal);
            WebMapUtil.DrawAndSetVisiblePgnObject(polarCodeMapObject, mapOptions.PolarCodeSetting.IsVisible);
        }

        /// <summary>
        /// Called with the name of a changed MapOption property; names not listed fall through and
        /// change nothing. Each case must keep the same mapping as DrawPgnObjects, and the objects
        /// must already exist because their ids are read from the fields.
        /// </summary>
        private void SetPgnObjectVisibility(string propertyName)
        {
            var mapOptions = MapOptionHlp.MapOptions;

            switch (propertyName)
            {
                case (nameof(MapOption.PiracySetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(piracyMapObject), mapOptions.PiracySetting.IsVisible);
                    break;

                // One boundary setting drives four objects. For example, BndrType General shows
                // inl and inlInUsa and hides iwl and iwlInUsa.
                case (nameof(MapOption.InlSetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(inlMapObject), (InlBndr)mapOptions.InlSetting.BndrType == InlBndr.General);
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(iwlMapObject), (InlBndr)mapOptions.InlSetting.BndrType == InlBndr.Internal);
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(inlInUsaMapObject), (InlBndr)mapOptions.InlSetting.BndrType == InlBndr.General);
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(iwlInUsaMapObject), (InlBndr)mapOptions.InlSetting.BndrType == InlBndr.Internal);
                    break;

                case (nameof(MapOption.HraSetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(hraMapObject), mapOptions.HraSetting.IsVisible);
                    break;

                case (nameof(MapOption.ErzSetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(erzMapObject), mapOptions.ErzSetting.IsVisible);
                    break;

                case (nameof(MapOption.WoaSetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(woaMapObject), mapOptions.WoaSetting.IsVisible);
                    break;

                // The USA ECA overlay has no option of its own and is switched together with the
                // main ECA overlay.
                case (nameof(MapOption.EcaSetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(ecaMapObject), mapOptions.EcaSetting.IsVisible);
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(ecaInUsaMapObject), mapOptions.EcaSetting.IsVisible);
                    break;

                case (nameof(MapOption.LocalEcaSetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(localEcaMapObject), mapOptions.LocalEcaSetting.IsVisible);
                    break;

                case (nameof(MapOption.ChinaLocalEcaSetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(chinaLocalEcaMapObject), mapOptions.ChinaLocalEcaSetting.IsVisible);
                    break;

                case (nameof(MapOption.PolarCodeSetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(polarCodeMapObject), mapOptions.PolarCodeSetting.IsVisible);
                    break;

                // Both JWL objects share one setting, matching DrawPgnObjects.
                case (nameof(MapOption.JwlSetting)):
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(jwlSafeMapObject), mapOptions.JwlSetting.IsVisible);
                    WebMapUtil.SetPgnObjectVisible(webMap, WebMapUtil.GetMapObjectId(jwlMapObject), mapOptions.JwlSetting.IsVisible);
                    break;
            }
        }


        /// <summary>
        /// Order matters: port data is refreshed first, then the old drawing is cleared, then ports
        /// are redrawn from the refreshed data. This assumes LoadPortsMapObject has already created
        /// portsMapObject.
        /// </summary>
        private void ManagePorts()
        {
            AppUtil.UpdatePortMapObjectData(this);
            WebMapUtil.SafeClearPortsMapObject(portsMapObject);
            WebMapUtil.DrawPortsMapObject(portsMapObject);
        }

        private void LoadPortsMapObject()
        {
            // Created lazily once; later calls keep the existing object, so ports are refreshed
            // through ManagePorts rather than by recreating them.
            if (portsMapObject == null)
                portsMapObject = WebMapUtil.GetPorts(webMap);
        }

        private void ManageTyphoons()
        {
            // Nothing is added while the typhoon option is hidden. Otherwise the server list is
            // filtered by the types selected in the view model.
            if (MapOptionHlp.TyphoonSetting.IsVisible)
                foreach (var typhoon in GlobalVariables.TyphoonDataListFromServer.GetTyphoons(ViewModel.TyphoonSelectedTypes))
                {
                    TyphoonMapObject typhoonMapObject;

                    // Each typhoon is handled independently and any exception is swallowed, so one
                    // failing typhoon is skipped and the rest are still added. If the failure
                    // comes after the object was added, the object is listed without a matching
                    // layer id.
                    try
                    {
                        typhoonMapObject = WebMapUtil.GetTyphoonMapObject(webMap, typhoon);
                        typhoonMapObjects.Add(typhoonMapObject);
                        typhoonLayerIds.Add(WebMapUtil.GetMapObjectId(typhoonMapObject));
                    }
                    catch { }
                }
        }

        /// <summary>
        /// Layers are removed by their recorded ids before both lists are emptied, so the next
        /// ManageTyphoons starts from empty lists.
        /// </summary>
        private void ClearTyphoons()
        {
            WebMapUtil.SafeRemoveLayers(webMap, typhoonLayerIds);
            typhoonMapObjects.Clear();
            typhoonLayerIds.Clear();
        }

        /// <summary>
        /// Computed from webMap on each read.
        /// </summary>
        public int Altitude => WebMapUtil.GetAltitude(webMap);

        /// <summary>
        /// Stored in a dependency property so bindings are notified when the mouse longitude is
        /// updated.
        /// </summary>
        public double MousePositionLon
        {
            get => (double)GetValue(MousePositionLonProperty);
            set => SetValue(MousePositionLonProperty, value);
        }
        /// <summary>
        /// Stored in a dependency property so bindings are notified when the mouse latitude is
        /// updated.
        /// </summary>
        public double MousePositionLat
        {
            get => (double)GetValue(MousePositionLatProperty);
            set => SetValue(MousePositionLatProperty, value);
        }

        /// <summary>
        /// A dependency property, so a binding can follow the map's loading state.
        /// </summary>
        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }
    }
}
