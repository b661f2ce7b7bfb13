using DevExpress.Xpf.Grid;
using Jaldevo.App.Data;
using Jaldevo.Geo.Ext;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.ExportReport;
using Jaldevo.Nvm.ExportReport.Common;
using Jaldevo.Nvm.ExportReport.Common.Interfaces;
using Jaldevo.Nvm.ExportReport.Factories;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Windows;
using Jaldevo.Nvm.Windows.ForecastResult;
using Jaldevo.Nvm.Windows.ForecastValue;
using Jaldevo.Nvm.Windows.Typhoon;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Types;
using Jaldevo.Utility.Ext;
using Jaldevo.WebMap;
using Jaldevo.WebMap.Tiles;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;


using Application = System.Windows.Application;

namespace Jaldevo.Nvm.Controls.Main
{
    /// <summary>
    /// MapControl initialization
    /// </summary>
    public partial class MapControl
    {
        private void InitEvents()
        {
            // Subscribed once per control. Activation handlers are attached only when parentWindow
            // is set; otherwise the forecast-time popup is never adjusted.
            Option.MapOption.PropertyChanging += OnMapOptionChanging;
            Option.MapOption.PropertyChanged += OnMapOptionChanged;
                        
            Option.NavigationOption.PropertyChanged += OnNavigationOptionChanged;
            Option.NetworkOption.PropertyChanged += OnNetworkOptionChanged; //네트워크 연결상태가 바뀔 때마다 맵이 항상 보이도록 한다.
            
            typhoonReloadTimer.Tick += OnTyphoonReloadTimerFired;
            icelineReloadTimer.Tick += OnIcelineReloadTimerFired;
            typhoonPositionCalcTimer.Tick += OnTyphoonPositionCalcTimerFired;
            voyagePositionCalcTimer.Tick += OnVoyagePositionCalcTimerFired;

            viewModel.CurrentSailingVoyageListChanged += OnVoyageListChanged;//위치추적 선박리스트가 변할때마다 맵이 항상 보이도록 한다.
            viewModel.VoyageDataViewListChanged += OnVoyageListChanged;//위치추적 선박리스트가 변할때마다 맵이 항상 보이도록 한다.
            viewModel.AnchorZone.CollectionChanged += OnAnchorZoneChanged;
            viewModel.Typhoons.CollectionChanged += OnTyphoonListChanged;
            viewModel.IcelineInfoChanged += OnIceLineInfoChanged;
            viewModel.ForecastResult.PropertyChanged += OnForecastResultPropertyChanged;
                        
            viewModel.PropertyChanged += OnViewModelPropertyChanged;

            if (parentWindow != null)
            {
                parentWindow.Activated += OnParentWindowActivationChanged;
                parentWindow.Deactivated += OnParentWindowActivationChanged;
            }
        }

        /// <summary>
        /// 사용자 옵션 변경에 대한 이벤트 처리(성능 개선)
        /// </summary>
        private void OnMapOptionChanging(object sender, ObservablePropertyChangingEventArgs e)
        {
            // The change is cancelled only when all three hold: it is ShowTyphoonTrack, the
            // real-time update timer is running, and no proper vessel has been found for the
            // typhoon. Any other option change passes.
            if (e.PropertyName != nameof(Option.MapOption.ShowTyphoonTrack)) return;
            if (!viewModel.IsCurrentSailingUpdateTimerRunning) return;
            if (viewModel.Typhoon.IsProperVessel != null) return;

            e.IsCancel = true;
        }

        /// <summary>
        /// 사용자 옵션 변경에 대한 이벤트 처리(성능 개선)
        /// </summary>
        private void OnNavigationOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the move type and track span affect the voyage layer, so other navigation
            // options skip the redraw.
            if (e.PropertyName != nameof(Option.NavigationOption.MapMoveType) &&
                e.PropertyName != nameof(Option.NavigationOption.TrackTimeSpan))
                return;

            DrawVoyage();
        }

        private void OnNetworkOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only RenderingMode swaps the map plugin; other network options leave it unchanged.
            if (e.PropertyName != nameof(Option.NetworkOption.RenderingMode))
                return;

             webMap.DefaultPlugin = Option.NetworkOption.RenderingMode.ToWebMapDefaultPlugin();
        }

        /// <summary>
        /// TyphoonList에 Typhoon 개체 이벤트 헨들링
        /// </summary>
        private void OnTyphoonListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //PropertyChanged 이벤트 받아서 화면 갱신하기
            foreach (var t in viewModel.Typhoons)
            {
                // Removing first keeps a typhoon that is already listed at exactly one handler, so
                // a list change never makes one typhoon redraw twice.
                t.PropertyChanged -= OnTyphoonPropertyChanged;
                t.PropertyChanged += OnTyphoonPropertyChanged;
            }

            DrawTyphoonData();
        }

        private void OnTyphoonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DrawTyphoonData();
        }

        private void OnIceLineInfoChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Option.MapOption.ShowTyphoonTrack)) return;
            DrawIceline();
        }

        private void OnForecastResultPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a new position list redraws. The voyage layer is also redrawn, but only during
            // real-time tracking.
            if (e.PropertyName != nameof(viewModel.ForecastResult.PositionList)) return;

            DrawForecastResult();

            if (viewModel.IsCurrentSailingUpdateTimerRunning)
            {
                DrawVoyage(); //실시간 위치추적시만 화면갱신
            }
        }

        /// <summary>
        /// 태풍정보 갱신 타이머 Tick 이벤트 핸들러
        /// - 2시간 주기
        /// </summary>
        private void OnTyphoonReloadTimerFired(object sender, EventArgs e)
        {
            viewModel.QueryCurrentlyRunningTyphoon();
        }

        private async void OnIcelineReloadTimerFired(object sender, EventArgs e)
        {
            if (viewModel?.IceLineInfo == null) return;

            // Data is reloaded when nothing is loaded yet, or when the loaded year differs from
            // the current UTC year.
            if (viewModel.IceLineInfo.FeatureList == null || viewModel.IceLineInfo.YYYY != DateTime.UtcNow.ToString("yyyy"))
            {
                await viewModel.IceLineInfo.Load();
            }
            // IceLineStep counts days ahead, e.g. step 2 gives 48 hours later.
            var date = Jaldevo.Utility.Euro.Datetime.AddHours(24 * viewModel.IceLineStep);

            // Clamp to the loaded weeks so the selected layer always exists: a date before Week01
            // becomes Week01, and one after Week04 becomes Week04.
            if (date < viewModel.IceLineInfo.Week01)
                date = viewModel.IceLineInfo.Week01;
            else if (date > viewModel.IceLineInfo.Week04)
                date = viewModel.IceLineInfo.Week04;

            viewModel.SelectedIceLayerDateTime = date;
        }

        /// <summary>
        /// 태풍 예상 위치 계산 타이머 Tick 이벤트 핸들러
        /// - 10분 주기
        /// </summary>
        private void OnTyphoonPositionCalcTimerFired(object sender, EventArgs e)
        {
            viewModel.CalcTyphoonPosition();
        }

        private void OnVoyagePositionCalcTimerFired(object sender, EventArgs e)
        {
            viewModel.CalcVoyagePosition();
        }
        

        /// <summary>
        /// Call OnVoyageListChanged()
        /// - CurrentSailingVoyageList 혹은 CurrentSailingVoyageList 요소에 변동사항이 있는 경우 호출됨
        /// - 화면 처리
        /// </summary>
        private void OnVoyageListChanged()
        {
            List<Voyage> voyageList = viewModel.GetVoyageTrackList();
            
            // Symbols are cleared first so vessels that left the list disappear. New symbols are
            // added only for the MC and OC skins, so other skins show none.
            webMap.ClearVesselSymbol();

            if (viewModel.CurrentSkin == MapSkin.MC || viewModel.CurrentSkin == MapSkin.OC )
            {
                foreach (var d in voyageList)
                {
                    var v = VoyageCalculator.Ins.ICEUPConditionFontColor(d);

                    webMap.SetVesselSymbol(d.Id, d.Vessel.GeoPoint, null, d.IceConditionCode.ToString(CultureInfo.InvariantCulture) ?? string.Empty,
                        v.FontColor.Val());
                }
            }
 

            // The track list and the near-typhoon vessel search are updated before DrawVoyage and
            // DrawTyphoonData, so both draw from current data.
            viewModel.VoyageTrackList = voyageList;
            viewModel.IsTickUpdateRequired = true;

            if (viewModel.Typhoon != null && viewModel.Option.ProximityAlertFilter.IsShowTyphoonNearMyShip)
            {
                viewModel.Typhoon.FindProperVesselWhenNearTyphoon();
            }

            DrawVoyage();

            DrawTyphoonData();
        }

        private void OnAnchorZoneChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DrawAnchorZone();
        }
        
        /// <summary>
        /// - ViewModel.CurrentSkin 변경시 - 부모 Window(MainWindow)의 Skin 적용 요청
        /// - ViewModel.CenterCoordinate, 혹은 ViewModel.CurrentSailingVoyage 변경 시 화면 처리
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(viewModel.CurrentSkin))
            {
                
                App.Current.ApplySkin(null);
            }
            else if (e.PropertyName == nameof(viewModel.CenterCoordinate))
            {
                Voyage voyage = viewModel.CurrentSailingVoyage;
                
                // Map 화면을 예측 선박 또는 현재 항해중인 선박을 기준으로 화면이 움직이도록 로직 변경 (성능 개선)
                webMap.IsBusy = true;
                // The finally block resets IsBusy even when a draw throws.
                try
                {
                    DrawGrid();

                    if (voyage != null)
                    {
                        GeoPoint origin = viewModel.VoyageOrigin;
                        // The base map is re-centred on the origin only when a direct move is not
                        // allowed and an origin exists.
                        if (!directMoveAllowed && origin != null)
                        {
                            webMap.SetBaseMapCenterCoordinate(origin);
                        }

                        if (!MainWindow.IsMustMaintainLayout)
                        {
                            DrawCursor(voyage);
                        }

                        DrawTimeline();
                    }

                    DrawScale();
                }
                finally
                {
                    webMap.IsBusy = false;
                }

                
                // This runs after IsBusy is cleared, and is skipped if a draw above threw.
                SmallMap.RecalculateAllLayout();
            }
            else if (e.PropertyName == nameof(viewModel.CurrentSailingVoyage))
            {
                if (!MainWindow.IsMustMaintainLayout)
                {
                    DrawVoyage();
                }

                // Forecast is drawn here only when no GeoPointResult exists yet.
                if (viewModel.ForecastResult?.GeoPointResult == null)
                {
                    DrawForecastResult();
                }
            }
            else if (e.PropertyName == nameof(viewModel.IsShowLastForecastResultOnly))
            {
                DrawForecastResult();
            }
            else if (e.PropertyName == nameof(viewModel.HighlightedForecastResult))
            {
                DrawForecastResult();
            }
        }

        /// <summary>
        /// 부모 WPF 윈도우(MainWindow)의 ActivationChange 이벤트 핸들러
        /// </summary>
        private void OnParentWindowActivationChanged(object sender, EventArgs e)
        {
            #region Forecast Time
            
            Binding b = new Binding();
            b.Source = nameof(MainWindow);
            b.Mode = BindingMode.OneWay;

            Binding a = b;
            // Activated and Deactivated share this handler, so IsActive decides the popup state
            // each time.
            if (parentWindow != null && parentWindow.IsActive)
                puForecastTime.SetBinding(Popup.IsOpenProperty, a);
            else
                puForecastTime.IsOpen = true;
            #endregion
        }
    }
}
