/*
 * A WPF user control that wraps the embedded webMap component and forwards zoom, navigation,
 * capture, cache, refresh and clear requests to it. Every zoom request passes through CanZoom,
 * which uses isZoomEnabled and isWaitingInput to let only one request through at a time.
 * OpenFreeRouteDialog creates a free-route dialog, and that dialog's property changes drive the
 * web map's route plugin. The fields hold layer ids, map objects and timers for the map's
 * overlays. ShowVoyageInfoDialog opens a vessel detail window for a voyage that is drawn on the
 * map.
 */
using Jaldevo.App.Windows;
using Jaldevo.Geo;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Dialogs.Map;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.WebMap;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Jaldevo.Nvm.Controls.Main
{
    public partial class MapControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// ShowVoyageInfoDialog passes these delegates to VesselDetailWindow.ShowWindow as they are
        /// at that moment, so assigning a new delegate later does not change a window that is
        /// already open.
        /// </summary>
        public Action PositionReportClick;
        public Action<Voyage> VoyageManagerClick;
        public Action VoyageReportClick;

        #region 변경 DependencyProperty

        /// <summary>
        /// These are registered with an empty PropertyMetadata, so they default to 0.0 and false
        /// and run no change callback.
        /// </summary>
        public static readonly DependencyProperty MousePositionLonProperty = DependencyProperty.Register("MousePositionLon", typeof(double), typeof(MapControl), new PropertyMetadata());
        public static readonly DependencyProperty MousePositionLatProperty = DependencyProperty.Register("MousePositionLat", typeof(double), typeof(MapControl), new PropertyMetadata());
        public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.Register("IsLoading", typeof(bool), typeof(MapControl), new PropertyMetadata());

        #endregion

        #region 변수
        
        /// <summary>
        /// This stays false until InitializeMapControl or SetZoomEnabled sets it. Each zoom method
        /// also clears it while its zoom step runs, so CanZoom refuses overlapping zooms.
        /// </summary>
        private bool isZoomEnabled;
        /// <summary>
        /// CanZoom sets this for 200 ms after it accepts a request; a request that arrives during
        /// that time waits it out and is then refused.
        /// </summary>
        private bool isWaitingInput = false;

        #region 레이어

        /// <summary>
        /// Pack URI to a font embedded in the assembly; the part after '#' names the font family.
        /// </summary>
        private static readonly string defaultFontFamily = "/Jaldevo.Nvm;component/Resources/Fonts/#Pretendard";
        private string jwlPointLayerId;
        private string anchorZoneLayerId;
        private string weatherLayerId;
        private string voyageVesselsLayerId;
        private string targetLayerId;
        private string oceanDepthLayerId;
        /// <summary>
        /// Features that span several web map layers keep a list of ids here; the single-layer
        /// features above keep one string each.
        /// </summary>
        private List<string> selectedVoyageRouteLayerIds = new List<string>();
        private List<string> remainVoyageRouteLayerIds = new List<string>();
        private List<string> showRouteAlwaysLayerIds = new List<string>();
        private List<string> typhoonLayerIds = new List<string>();
        private List<string> loadLineZoneLayerIds = new List<string>();
        private List<string> countryNameLayerIds = new List<string>();
        private List<string> seaNameLayerIds = new List<string>();
        private List<string> seaIceLayerIds = new List<string>();
        private List<string> aisHistoryLayerIds = new List<string>();

        /// <summary>
        /// 지도가 표현되는 위치이다.
        /// </summary>
        private System.Windows.Window parentWindow;

        /// <summary>
        /// 출항/입항시 jwl영역 이동허용 여부
        /// true : 이동허용,
        /// false : 이동하지 않음.
        /// </summary>
        private bool directMoveAllowed = true;

        #endregion

        #region 객체

        #region 항로

        // AIS 정보
        private VesselMapObject aisVesselMapObject;

        // 항로
        private PgnMapObject piracyMapObject;               // 해적출몰해역 (해사법에선 해적위험해역이라고 칭할수도) - param
        private PgnMapObject inlMapObject;                  // INL (권고통항로) - param
        private PgnMapObject iwlMapObject;                  // IWL (선박피항로) - param
        private PgnMapObject hraMapObject;                  // HRA ( 일본법에선 HRA 해역) - param
        private PgnMapObject erzMapObject;                  // ERZ (본선 엔진 관리 감독 위험 해역) - API
        private PgnMapObject woaMapObject;                  // WOA (전쟁금지 해역) - API
        private PgnMapObject ecaMapObject;                  // ECA (배출통제지역) - API
        private PgnMapObject localEcaMapObject;             // 국내 연료유 황함유량 배출 규제 해역 EC22
        private PgnMapObject chinaLocalEcaMapObject;        // 중국 ECA 제한 해역 ECH
        private PgnMapObject ecaInUsaMapObject;             // ECA_in_USA 해역 ECU
        private PgnMapObject jwlMapObject;                  // 내습관리해역 (일본 JWL) = JWL
        private PgnMapObject jwlSafeMapObject;              // 일본 연안안전 경보 JWSF
        private PgnMapObject inlInUsaMapObject;             // INL_in_USA 해역 INU
        private PgnMapObject iwlInUsaMapObject;             // IWL_in_USA 해역 IWU
        private PgnMapObject polarCodeMapObject;            // 폴라 코드 PCD
        private PortsMapObject portsMapObject;

        // 태풍
        private List<TyphoonMapObject> typhoonMapObjects = new List<TyphoonMapObject>();
        // 항해
        private List<VoyageMapObject> voyageMapObjects = new List<VoyageMapObject>();

        #endregion

        #region 지도 플러그인

        // 무항로
        private FreeRouteDialog freeRouteDialog;

        #endregion

        #endregion

        #region 타이머

        /// <summary>
        /// These timers are created here but not started. DispatcherTimer ticks run on the UI
        /// thread.
        /// </summary>
        private DispatcherTimer typhoonReloadTimer = new DispatcherTimer();
        private DispatcherTimer icelineReloadTimer = new DispatcherTimer();
        private DispatcherTimer typhoonPositionCalcTimer = new DispatcherTimer();
        private DispatcherTimer voyagePositionCalcTimer = new DispatcherTimer();

        #endregion

        #region AIS History

        /// <summary>
        /// Links each AIS history point id to the AisReport it was drawn from.
        /// </summary>
        Dictionary<string, AisReport> aisHistoryPointIdMap = new Dictionary<string, AisReport>();

        #endregion

        // Zooming
        private Size mapSize = new Size(10, 10);

        #endregion

        #region ZOOMING

        /// <summary>
        /// This is async void, so callers cannot await it or catch its exceptions. The drag check
        /// runs before CanZoom, so a drag does not use up the debounce window.
        /// </summary>
        public async void ZoomIn(bool useAnchor = false)
        {
            if (webMap.mapControl.isDrag ||
                await CanZoom() == false)
            {
                return;
            }

            // The anchor is rescaled before the zoom starts: false when zooming in, true when
            // zooming out (ZoomOut).
            if (useAnchor)
                anchorZoom.calcScale(false, focusAnchor: true);

            // The flag is cleared for the whole await, so a second click during the zoom step
            // makes CanZoom return false.
            isZoomEnabled = false;
            await webMap.ZoomDiscreteAsync(1);
            isZoomEnabled = true;
        }

        public async void ZoomOut(bool useAnchor = false)
        {
            if (webMap.mapControl.isDrag ||
                await CanZoom() == false)
            {
                return;
            }

            if (useAnchor)
                anchorZoom.calcScale(true, focusAnchor: true);

            isZoomEnabled = false;
            await webMap.ZoomDiscreteAsync(-1);
            isZoomEnabled = true;
        }

        /// <summary>
        /// Steps out eight discrete levels in one call. Unlike ZoomIn and ZoomOut, it does not
        /// check for a drag.
        /// </summary>
        public async void ZoomOutToFullExtend()
        {
            if (await CanZoom() == false)
            {
                return;
            }

            isZoomEnabled = false;
            await webMap.ZoomDiscreteAsync(-8);
            isZoomEnabled = true;
        }

        /// <summary>
        /// Example: a click at t=0 sets isWaitingInput, waits 200 ms and returns true. A second
        /// click at t=100 finds the flag set and polls every 500 ms until it is cleared (seen at
        /// t=600), then returns false, so a double click gives one zoom. Continuations resume on
        /// the WPF UI thread, so the flag is not touched from two threads at once.
        /// </summary>
        public async Task<bool> CanZoom()
        {
            if (isZoomEnabled == false) 
            {
                return false;
            }

            if (isWaitingInput) // 더블 클릭 방지
            {
                do
                {
                    await Task.Delay(500);
                } while (isWaitingInput);
                
                return false;
            }
            else
            {
                isWaitingInput = true;
                await Task.Delay(200);
                isWaitingInput = false;
                return true;
            }
        }

        #endregion

        #region NAVIGATION

        public void MoveTo(GeoPoint point)
        {
            webMap.MoveTo(point);
        }

        // 무항로 플러그인 관련
        public void OpenFreeRouteDialog(EventHandler dialogClosedCallBack = null)
        {
            // A new dialog is built only when there is none or the current one is hidden. If a
            // visible dialog exists, nothing happens, and dialogClosedCallBack is not attached.
            if (freeRouteDialog == null || freeRouteDialog.IsVisible == false)
            {
                freeRouteDialog = new FreeRouteDialog
                {
                    Owner = this.GetWindow()
                };

                // Places the dialog's top-left corner at this control's top-left point on screen.
                Point position = this.GetScreenPoint(0, 0);
                freeRouteDialog.Left = position.X;
                freeRouteDialog.Top = position.Y;

                if (dialogClosedCallBack != null)
                {
                    freeRouteDialog.Closed += dialogClosedCallBack;
                }

                // A change to IsOpen switches the route plugin on or off. A new route type redraws
                // the free route and then empties the collected route points.
                freeRouteDialog.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(freeRouteDialog.IsOpen))
                    {
                        webMap.BroadcastRoutePlugin(freeRouteDialog.IsOpen);
                    }
                    else if (e.PropertyName == nameof(freeRouteDialog.SelectedRouteType))
                    {
                        webMap.DrawFreeRoute(freeRouteDialog.SelectedRouteType);
                        webMap.ClearFreeRouteCollection();
                    }
                };
                // OnFreeRouteReset runs in addition to any dialogClosedCallBack attached above.
                freeRouteDialog.Closed += OnFreeRouteReset;
                // The Ports and Ship switches of the dialog show or hide the country names and the vessel.
                freeRouteDialog.PropertyChanged += OnFreeRouteDialogPropertyChanged;
                freeRouteDialog.WindowClosed += (sender, e) =>
                {
                    webMap.ClearFreeRouteCollection();
                };

                freeRouteDialog.Show();
                // The plugin is switched on right after Show, without waiting for an IsOpen
                // change.
                webMap.BroadcastRoutePlugin(true);
            }
        }

        public void CloseFreeRouteDialog()
        {
            // The field is read once into a local, so the null check and Close act on the same
            // instance.
            var dialogToClose = freeRouteDialog;
            if (dialogToClose == null)
                return;
            dialogToClose.Close();
        }

        #endregion

        #region CAPTURE

        /// <summary>
        /// Awaits the web map capture, so its exceptions reach the caller.
        /// </summary>
        public async Task SaveCaptureImage(string filePath)
        {
            await webMap.SaveCaptureAsync(filePath);
        }

        #endregion

        /// <summary>
        /// 바인딩 처리시 VM에서 호출
        /// </summary>
        /// <param name="isEnabled"></param>
        public void SetZoomEnabled(bool isEnabled)
        {
            // Setting false makes CanZoom refuse every zoom request until this is called with
            // true.
            isZoomEnabled = isEnabled;
        }

        /// <summary>
        /// 바인딩 처리시 VM에서 호출
        /// </summary>
        /// <param name="isEnabled"></param>
        public void SetDragMapEnabled(bool isEnabled)
        {
            webMap.SetDragable(isEnabled);
        }

        #region CACHE

        public void DeleteCache(object sender, EventArgs e)
        {
            webMap.ClearCache();
        }

        #endregion

        #region ZOOM LEVEL

        public int GetZoomLevel()
        {
            return webMap.GetZoomLevel();
        }

        #endregion

        #region SIZE

        public void SaveMapSize()
        {
            // Width and Height are NaN unless they were set explicitly, so the saved size can be
            // NaN.
            this.mapSize = new Size(this.Width, this.Height);
        }

        #endregion

        #region REFRESH

        public void Refresh()
        {
            // Layers are rebuilt before the web map itself is refreshed.
            this.RefreshMapLayers();
            webMap.Refresh();
        }

        #endregion

        #region INIT

        private void InitializeMapControl()
        {
            this.isZoomEnabled = true;
        }

        #endregion

        #region GET POSITION

        /// <summary>
        /// Example: point (100, 50) with margins 10 and 20 is converted from browser to screen
        /// coordinates, shifted by (10, 20), and then handed to the window to place above it.
        /// </summary>
        public WindowPosition GetMapWindowPosition(Point point, int leftMargin, int topMargin)
        {
            Point p = this.BrowserToScreen(point.X, point.Y);
            p.X += leftMargin;
            p.Y += topMargin;

            return this.GetWindow().GetWindowPosition(p, WindowPositionType.Upper);
        }

        #endregion

        #region CLEAR

        public void ClearMap()
        {
            // Clears in a fixed order: map layers, then web map layers, then custom objects, then
            // map objects.
            this.ClearMapLayers();
            this.ClearWebMapLayers();
            this.ClearCustomObjects();
            this.ClearMapObjects();
        }

        #endregion

        #region CONSTRUCTOR

        public MapControl()
        {
            this.InitializeComponent();
            // webMap receives the new DataContext on every change, so its bindings follow this
            // control's view model.
            this.DataContextChanged += (sender, e) => webMap.DataContext = this.DataContext;
        }

        #endregion

        #region LEGACY : 선박 상세 정보 창 열기 (항해 버튼 클릭)

        private void ShowVoyageInfoDialog(Voyage voyage)
        {
            // Takes the latest report by YRCDATE whose YRCST is not 6, or null if there is none.
            var lastYRCLog = voyage.YRCReports.Where(r => r.YRCST != 6).OrderByDescending(r => r.YRCDATE).FirstOrDefault();
            // Returns when no drawn map object has this ProjectId. If two objects share it,
            // SingleOrDefault throws.
            if (this.voyageMapObjects.SingleOrDefault(o => o.Voyage?.ProjectId == voyage.ProjectId) == null)
            {
                return;
            }

            // These two calls run before the completed-date check, so for a completed voyage the
            // method closes any open detail window, shows the popup and opens no new window.
            VesselDetailWindow.CloseWindow();
            CaptionPopup.ShowPopup();

            Point point = this.BrowserToScreen(0, 0);
            WindowPosition position = this.GetWindow().GetWindowPosition(point, WindowPositionType.Upper);
            DateTime? completedDate = voyage.CompletedDate;
            if (completedDate.HasValue)
            {
                return;
            }

            // The last argument lets the detail window clear this voyage's layers from the map.
            VesselDetailWindow.ShowWindow(
                voyage,
                lastYRCLog,
                position,
                true,
                this.ViewModel.ChangeRouteVisible,
                PositionReportClick,
                VoyageManagerClick,
                VoyageReportClick,
                () => this.ClearVoyageLayers(voyage));
        }

        #endregion

        #region GET VOYAGE LIST

        /// <summary>
        /// Tab index 0 returns VoyageList; any other index returns VesselList.
        /// </summary>
        private IList<Voyage> GetVoyageListBySelectedTab()
        {
            return this.ViewModel.SelectedTabIndex != 0 ? this.ViewModel.VesselList :
                        this.ViewModel.VoyageList;
        }

        #endregion
    }

}
