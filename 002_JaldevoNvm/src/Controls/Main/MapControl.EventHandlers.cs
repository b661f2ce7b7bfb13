/*
 * Connects the map control to option, view-model, timer and parent-window events, and turns each
 * notification into a redraw of the affected map layer. InitEvents attaches the handlers. Most
 * handlers check the property name and then call Draw methods defined elsewhere in the partial
 * class, which drive the webMap. Timer ticks only ask the view model to recalculate or reload. The
 * property and collection changes that follow come back through these same handlers, which then
 * redraw. OnVoyageListChanged stores the track list on the view model before it draws.
 */
using DevExpress.Xpf.Grid;
using Jaldevo.App.Data;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Windows;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Types;
using Jaldevo.WebMap;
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
        /// <summary>
        /// Each += adds another subscription, so calling this more than once makes every handler
        /// run that many times per event. The window hooks are attached only if parentWindow is
        /// already non-null when this runs.
        /// </summary>
        private void InitEvents()
        {
            App.Option.MapOption.PropertyChanging += OnMapOptionChanging;
            App.Option.MapOption.PropertyChanged += OnMapOptionChanged;
                        
            App.Option.NavigationOption.PropertyChanged += OnNavigationOptionChanged;
            App.Option.NetworkOption.PropertyChanged += OnNetworkOptionChanged; //네트워크 연결상태가 바뀔 때마다 맵이 항상 보이도록 한다.
            
            typhoonReloadTimer.Tick += OnTyphoonReloadTimerFired;
            icelineReloadTimer.Tick += OnIcelineReloadTimerFired;
            typhoonPositionCalcTimer.Tick += OnTyphoonPositionCalcTimerFired;
            voyagePositionCalcTimer.Tick += OnVoyagePositionCalcTimerFired;

            // One parameterless handler serves all four voyage events, so any of them rebuilds the
            // vessel symbols and redraws voyages and typhoons.
            ViewModel.CurrentSailingVoyageListChanged += OnVoyageListChanged;//위치추적 선박리스트가 변할때마다 맵이 항상 보이도록 한다.
            ViewModel.VoyageDataViewListChanged += OnVoyageListChanged;//위치추적 선박리스트가 변할때마다 맵이 항상 보이도록 한다.
            ViewModel.VoyagesAdded += OnVoyageListChanged;
            ViewModel.VoyagesRemoved += OnVoyageListChanged;
            ViewModel.AnchorZone.CollectionChanged += OnAnchorZoneChanged;
            ViewModel.Typhoons.CollectionChanged += OnTyphoonListChanged;
            ViewModel.IcelineInfoChanged += OnIceLineInfoChanged;
            ViewModel.ForecastResult.PropertyChanged += OnForecastResultPropertyChanged;
                        
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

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
            // The change is flagged as cancelled only when all three checks pass: the property is
            // ShowTyphoonTrack, the current-sailing update timer is running, and
            // Typhoon.IsProperVessel is null.
            if (e.PropertyName != nameof(App.Option.MapOption.ShowTyphoonTrack)) return;
            if (!ViewModel.IsCurrentSailingUpdateTimerRunning) return;
            if (ViewModel.Typhoon.IsProperVessel != null) return;

            e.IsCancel = true;
        }

        /// <summary>
        /// 사용자 옵션 변경에 대한 이벤트 처리(성능 개선)
        /// </summary>
        private void OnNavigationOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only MapMoveType and TrackTimeSpan lead to a voyage redraw. Every other navigation
            // option is ignored here.
            if (e.PropertyName != nameof(App.Option.NavigationOption.MapMoveType) &&
                e.PropertyName != nameof(App.Option.NavigationOption.TrackTimeSpan))
                return;

            DrawVoyage();
        }

        private void OnNetworkOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(App.Option.NetworkOption.RenderingMode))
                return;

             // The default plugin is recomputed from the new rendering mode through the
             // ToWebMapDefaultPlugin extension.
             webMap.DefaultPlugin = App.Option.NetworkOption.RenderingMode.ToWebMapDefaultPlugin();
        }

        /// <summary>
        /// TyphoonList에 Typhoon 개체 이벤트 헨들링
        /// </summary>
        private void OnTyphoonListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //PropertyChanged 이벤트 받아서 화면 갱신하기
            foreach (var t in ViewModel.Typhoons)
            {
                // Removing before adding leaves exactly one subscription per typhoon, even though
                // this loop revisits the whole collection on every change. Without the removal,
                // each existing item would gain one more handler per change.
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
            // Only a notification whose property name matches ShowTyphoonTrack redraws the ice
            // line; any other name returns without drawing.
            if (e.PropertyName != nameof(App.Option.MapOption.ShowTyphoonTrack)) return;
            DrawIceline();
        }

        private void OnForecastResultPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only PositionList changes pass. The forecast layer is then always redrawn, but
            // voyages are redrawn only while the live update timer runs.
            if (e.PropertyName != nameof(ViewModel.ForecastResult.PositionList)) return;

            DrawForecastResult();

            if (ViewModel.IsCurrentSailingUpdateTimerRunning)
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
            ViewModel.QueryCurrentlyRunningTyphoon();
        }

        private async void OnIcelineReloadTimerFired(object sender, EventArgs e)
        {
            // The null-conditional check lets an early tick return quietly before the view model
            // or its ice-line info exists.
            if (ViewModel?.IceLineInfo == null) return;

            // Reloads when no features are loaded yet, or when the stored YYYY differs from the
            // current UTC year. For example, data from the previous year is reloaded on the first
            // tick after the year changes.
            if (ViewModel.IceLineInfo.FeatureList == null || ViewModel.IceLineInfo.YYYY != DateTime.UtcNow.ToString("yyyy"))
            {
                await ViewModel.IceLineInfo.Load();
            }
            // The target is Euro.Datetime moved forward by IceLineStep days of 24 hours, so a step
            // of 3 adds 72 hours. The result is then clamped to the Week01 to Week04 range, so the
            // selected layer date stays within the loaded weeks.
            var date = Jaldevo.Utility.Euro.Datetime.AddHours(24 * ViewModel.IceLineStep);

            if (date < ViewModel.IceLineInfo.Week01)
                date = ViewModel.IceLineInfo.Week01;
            else if (date > ViewModel.IceLineInfo.Week04)
                date = ViewModel.IceLineInfo.Week04;

            ViewModel.SelectedIceLayerDateTime = date;
        }

        /// <summary>
        /// 태풍 예상 위치 계산 타이머 Tick 이벤트 핸들러
        /// - 10분 주기
        /// </summary>
        private void OnTyphoonPositionCalcTimerFired(object sender, EventArgs e)
        {
            ViewModel.CalcTyphoonPosition();
        }

        private void OnVoyagePositionCalcTimerFired(object sender, EventArgs e)
        {
            ViewModel.CalcVoyagePosition();
        }
        

        /// <summary>
        /// Call OnVoyageListChanged()
        /// - CurrentSailingVoyageList 혹은 CurrentSailingVoyageList 요소에 변동사항이 있는 경우 호출됨
        /// - 화면 처리
        /// </summary>
        private void OnVoyageListChanged()
        {
            // All symbols are cleared first and rebuilt only for the MC and OC skins, so any other
            // skin is left with no vessel symbols from this method.
            List<Voyage> voyageList = ViewModel.GetVoyageTrackList();
            
            webMap.ClearVesselSymbol();

            if (ViewModel.CurrentSkin == MapSkin.MC || ViewModel.CurrentSkin == MapSkin.OC )
            {
                foreach (var d in voyageList)
                {
                    // The label is the ice condition code, formatted with the invariant culture so
                    // it does not vary with the user's locale. The font colour comes from
                    // ICEUPConditionFontColor.
                    var v = VoyageCalculator.Ins.ICEUPConditionFontColor(d);

                    webMap.SetVesselSymbol(d.Id, d.Vessel.GeoPoint, null, d.IceConditionCode.ToString(CultureInfo.InvariantCulture) ?? string.Empty,
                        v.FontColor.Val());
                }
            }
 

            // The new list and the IsTickUpdateRequired flag are set before the proximity search
            // and the two redraws that follow.
            ViewModel.VoyageTrackList = voyageList;
            ViewModel.IsTickUpdateRequired = true;

            // The near-typhoon vessel search runs only when a typhoon exists and the proximity
            // option is on. The typhoon layer is drawn afterwards.
            if (ViewModel.Typhoon != null && ViewModel.Option.ProximityAlertFilter.IsShowTyphoonNearMyShip)
            {
                ViewModel.Typhoon.FindProperVesselWhenNearTyphoon();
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
            if (e.PropertyName == nameof(ViewModel.CurrentSkin))
            {
                
                // A skin change only re-applies the application skin, passing null; no layers are
                // redrawn here.
                App.Current.ApplySkin(null);
            }
            else if (e.PropertyName == nameof(ViewModel.AisHistoryPoints))
            {
                // The old AIS history is removed before the new points are drawn, so repeated
                // updates do not stack layers.
                RemoveAisHistory();
                DrawAisHistory();
            }
            else if (e.PropertyName == nameof(ViewModel.CenterCoordinate))
            {
                Voyage voyage = ViewModel.CurrentSailingVoyage;
                
                // Map 화면을 예측 선박 또는 현재 항해중인 선박을 기준으로 화면이 움직이도록 로직 변경 (성능 개선)
                webMap.IsBusy = true;
                // IsBusy stays true through every drawing step, and the finally block clears it
                // even if a draw throws.
                try
                {
                    DrawGrid();

                    if (voyage != null)
                    {
                        GeoPoint origin = ViewModel.VoyageOrigin;
                        // Recentres on VoyageOrigin only when direct moves are not allowed and an
                        // origin exists. Otherwise the base map centre is left alone.
                        if (!directMoveAllowed && origin != null)
                        {
                            webMap.SetBaseMapCenterCoordinate(origin);
                        }

                        // The cursor is skipped while MainWindow.IsMustMaintainLayout is set, but
                        // the timeline is still drawn for the voyage.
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

                
                // Runs after the busy section has ended, once IsBusy is already false.
                SmallMap.RecalculateAllLayout();
            }
            else if (e.PropertyName == nameof(ViewModel.CurrentSailingVoyage))
            {
                if (!MainWindow.IsMustMaintainLayout)
                {
                    DrawVoyage();
                }

                // The forecast is redrawn here only when there is no GeoPointResult yet.
                if (ViewModel.ForecastResult?.GeoPointResult == null)
                {
                    DrawForecastResult();
                }
            }
            else if (e.PropertyName == nameof(ViewModel.IsShowLastForecastResultOnly))
            {
                DrawForecastResult();
            }
            else if (e.PropertyName == nameof(ViewModel.HighlightedForecastResult))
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
            
            // The binding's Source is the string produced by nameof(MainWindow), and no path is
            // set.
            Binding b = new Binding();
            b.Source = nameof(MainWindow);
            b.Mode = BindingMode.OneWay;

            // The popup is bound only while the parent window is active. Otherwise it is closed
            // directly by setting IsOpen to false.
            if (parentWindow != null && parentWindow.IsActive)
                puForecastTime.SetBinding(Popup.IsOpenProperty, b);
            else
                puForecastTime.IsOpen = false;
            #endregion
        }
    }
}
