/*
 * Runs the main map screen: a left panel with folder and search tabs beside the map control mcMap,
 * a ribbon menu, a status bar and a tray icon that keeps the program running while the window is
 * hidden. The constructor restores the stored geometry and wires the map's buttons, and
 * ContentRendered then subscribes to view model changes, starts the shared refresh and license
 * timers and handles any start arguments. Most ribbon, tab and map handlers lead into a few
 * routines (VoyageManagerClick, CaptainReportListClick, VoyageReportClick, SearchAisVessel and
 * SelectAisVessel), and most of these first call CloseOtherWindows so the earlier popups are
 * closed. Closing hides the window to the tray unless CloseReason has been set first by sign-out,
 * the tray's exit item or Exit; a real close stores the geometry and disposes the tray icon and
 * the view model.
 */
using Jaldevo.App.Data;
using Jaldevo.App.Dialogs;
using Jaldevo.App.User;
using Jaldevo.App.Windows;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Controls.Main;
using Jaldevo.Nvm.Dialogs;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Types;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Jaldevo.Nvm.Windows
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : BaseWindow
    {
        #region Field
        /// <summary>
        /// Created in InitializeTrayIcon and disposed in BwMain_Closed; the icon stays in the
        /// notification area while the window is hidden.
        /// </summary>
        private System.Windows.Forms.NotifyIcon trayIcon;
        /// <summary>
        /// The list window last opened by OpenCaptainReportListWindow. It is closed by
        /// CloseOtherWindows, reopened for the new voyage when the view model reports
        /// KEY_ConstructCaptainReport, and its changes are stored before a reload.
        /// </summary>
        private CaptainReportListWindow CaptainReportListWindow;
        /// <summary>
        /// The modeless search dialog last shown by SearchAisVessel; CloseOtherWindows closes it
        /// before another popup opens.
        /// </summary>
        private AisSearchDialog AisSearchDialog;

        /// <summary>
        /// Every access returns the shared singleton, so option changes made here are seen by all
        /// other users of OptionManager.Shared.
        /// </summary>
        private OptionManager OptionManager
        {
            get { return OptionManager.Shared; }
        }

        /// <summary>
        /// Casts DataContext on each access, so it is null while no DataContext is set, which
        /// TcTab_SelectionChanged checks for.
        /// </summary>
        private MainVM ViewModel
        {
            get { return (MainVM)DataContext; }
        }

        // MainWindow DialogType 식별 필드
        public MainCloseReason? CloseReason { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// The wait cursor covers the whole setup and is reset in finally even when a step throws.
        /// InitializeComponent must come first because every later step uses the named controls.
        /// </summary>
        public MainWindow(WindowPosition windowPosiiton)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                InitializeComponent();
                // Stored registry geometry is applied first, so whatever SetWindowPosition then
                // applies from the given position replaces it.
                LoadWindowPosition();

                SetWindowPosition(windowPosiiton, this);

                InitializeTrayIcon();
                InitializeUpdater();

                // The map's own buttons go to the same handlers as the ribbon items, so both paths
                // check the current voyage the same way.
                mcMap.PositionReportClick += CaptainReportListClick;
                mcMap.VoyageManagerClick += VoyageManagerClick;
                mcMap.VoyageReportClick += VoyageReportClick;
                // Lets the view model ask the folder tab to reload; BwMain_Closed removes this
                // subscription before the view model is disposed.
                ViewModel.RefreshFolderRequested += mftcFolderTab.Refresh;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        #endregion

        #region OnLoad, OnClosed
        /// <summary>
        /// CreateSubKey opens the key or creates an empty one, so on a first run every GetValue
        /// falls back to its default: position 0, 0, size 800 by 800, state 0 (Normal) and a 250
        /// pixel left column. WindowState is stored as its integer value, so 2 reads back as
        /// Maximized.
        /// </summary>
        private void LoadWindowPosition()
        {
            using (var reg = Registry.CurrentUser.CreateSubKey(NvmConfig.Shared.RegistryMapBasesKey))
            {
                Left = Convert.ToDouble(reg.GetValue("Left", 0d));
                Top = Convert.ToDouble(reg.GetValue("Top", 0d));
                Width = Convert.ToDouble(reg.GetValue("Width", 800d));
                Height = Convert.ToDouble(reg.GetValue("Height", 800d));
                WindowState = (WindowState)Convert.ToInt32(reg.GetValue("WindowState", 0));
                cdLeftColumn.Width = new GridLength(Convert.ToDouble(reg.GetValue("cdLeftColumn", 250d)));
            }
        }

        /// <summary>
        /// Handles three view model properties: the full-map switch, a request to rebuild the
        /// captain report list, and the start of a reload. It is async void, so the awaited map
        /// check returns control to the dispatcher while it runs.
        /// </summary>
        private async void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == MainVM.KEY_ShowMyMap)
            {
                // On robust platforms the map is asked first whether full-map mode may start; a
                // false answer turns the flag back off and leaves the layout as it was.
                if (ViewModel.IsFullMap && ViewModel.IsPlatformRobust)
                {
                    if (await mcMap.CheckFullMapAsync() == false)
                    {
                        ViewModel.IsFullMap = false;
                        return;
                    }
                }

                // Full-map mode collapses the left column to zero width; leaving it gives the
                // column a star width again with a minimum of the left panel's current width.
                cdLeftColumn.Width = ViewModel.IsFullMap ? new GridLength(0) : new GridLength(1, GridUnitType.Star);
                cdLeftColumn.MinWidth = ViewModel.IsFullMap ? 0 : dpLeftPanel.ActualWidth;
                gMain.Margin = ViewModel.IsFullMap ? new Thickness(0) : new Thickness(2);
                // Together these make the window borderless, topmost, maximized and fixed in size
                // while the map fills it, and restore a normal resizable window when the mode
                // ends.
                WindowStyle = ViewModel.IsFullMap ? WindowStyle.None : WindowStyle.SingleBorderWindow;
                Topmost = ViewModel.IsFullMap;
                WindowState = ViewModel.IsFullMap ? WindowState.Maximized : WindowState.Normal;
                ResizeMode = ViewModel.IsFullMap ? ResizeMode.NoResize : ResizeMode.CanResize;
                rcMenu.Visibility = ViewModel.IsFullMap ? Visibility.Collapsed : Visibility.Visible;
                sbcStatusBar.Visibility = ViewModel.IsFullMap ? Visibility.Collapsed : Visibility.Visible;

                // A zoom in directly followed by a zoom out leaves the zoom level where it was
                // while making the map draw again at the restored size.
                if (!ViewModel.IsFullMap && ViewModel.IsPlatformRobust)
                {
                    mcMap.ZoomIn(false);
                    mcMap.ZoomOut(false);
                }
            }
            else if (e.PropertyName == MainVM.KEY_ConstructCaptainReport)
            {
                // Only a list that is visible at that moment is rebuilt.
                // OpenCaptainReportListWindow closes the old list first, and its Closed handler
                // stores any pending changes.
                if (CaptainReportListWindow?.IsVisible == true)
                {
                    OpenCaptainReportListWindow(ViewModel.CurrentVoyage);
                }
            }
            else if (e.PropertyName == nameof(MainVM.IsLoading) && ViewModel.IsLoading)
            {
                // A refresh reloads the voyages: the open captain report list's changes are stored first.
                SaveCaptainReportList(CaptainReportListWindow);
            }
        }

        /// <summary>
        /// Called from BwMain_Closed; writes the same value names LoadWindowPosition reads, with
        /// WindowState as an integer and the left column's actual pixel width.
        /// </summary>
        private void SaveWindowPosition()
        {
            using (var reg = Registry.CurrentUser.CreateSubKey(NvmConfig.Shared.RegistryMapBasesKey))
            {
                reg.SetValue("Left", this.Left);
                reg.SetValue("Top", this.Top);
                reg.SetValue("WindowState", (int)WindowState);
                reg.SetValue("Width", this.Width);
                reg.SetValue("Height", this.Height);
                reg.SetValue("cdLeftColumn", this.cdLeftColumn.ActualWidth);
            }
        }
        #endregion

        #region Menu EventHandlers

        // 로그아웃
        private void BbiSignOut_ItemClick(object sender, ItemClickEventArgs e)
        {
            SignOut();
        }

        /// <summary>
        /// CloseReason is set before Close so BwMain_Closing lets the window close instead of
        /// hiding it to the tray. The timer handlers are replaced with null so the shared timers
        /// stop calling RefreshMain and CheckLicense on this window; the intervals match those set
        /// in ContentRendered.
        /// </summary>
        private void SignOut()
        {
            CloseReason = MainCloseReason.LogOut;
            ViewModel.SignOut();
            mcMap.ClearMap();
            AutoRefreshTimer.Shared.SetRefreshHandler(null, TimeSpan.FromSeconds(60));
            AutoRefreshTimer.Shared.SetLicenseCheckHandler(null, TimeSpan.FromHours(1));
            Close();
        }

        private void BbiZoomIn_ItemClick(object sender, ItemClickEventArgs e)
        {
            mcMap.ZoomIn(false);
        }

        private void BbiZoomOut_ItemClick(object sender, ItemClickEventArgs e)
        {
            mcMap.ZoomOut(false);
        }

        private void BbiFullExtend_ItemClick(object sender, ItemClickEventArgs e)
        {
            mcMap.ZoomOutToFullExtend();
        }

        private void BbiOption_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The map follows the option objects it listens to; the layer check items are read again.
            if (OptionManager.ShowOptionDialog(this, null, refreshMapAction: mcMap.DeleteCache) == true)
                InitializeRibbon();
        }

        /// <summary>
        /// Checking the item opens the free route dialog; the callback unchecks the item again when
        /// the dialog reports back, so the item follows the dialog's state. Unchecking it closes
        /// the dialog.
        /// </summary>
        private void BciFreeRoute_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            BarCheckItem freeRouteBtn = (BarCheckItem)sender;
            bool? isChecked = freeRouteBtn.IsChecked;

            if (isChecked == true)
            {
                mcMap.OpenFreeRouteDialog((dialog, args) => freeRouteBtn.IsChecked = false);
                return;
            }

            mcMap.CloseFreeRouteDialog();
        }

        private void BbiReload_ItemClick(object sender, ItemClickEventArgs e)
        {
            mcMap.Refresh();
        }
        #endregion

        #region TabControl EventHandlers
        /// <summary>
        /// Every tab change is reported to the view model first. Tab 0 is the folder tab, which is
        /// reloaded; tab 1 is the search tab, where the current voyage is cleared so no selection
        /// from the folder tab is carried over. Other indexes only get the report.
        /// </summary>
        private void TcTab_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            if (ViewModel is null)
            {
                return;
            }

            ViewModel.OnTabChanged();

            if (e.NewSelectedIndex == 0)
            {
                mftcFolderTab.Refresh();
                return;
            }

            if (e.NewSelectedIndex == 1)
            {
                ViewModel.CurrentVoyage = null;
            }
        }
        #endregion

        #region WeatherPanel EventHandlers
        private void WpcWeatherPanel_ShowWeatherClick(object sender, EventArgs e)
        {
            this.ShowWeather();
        }

        /// <summary>
        /// Forecast and sea layers are hidden while the weather request runs. The finally block
        /// queries the forecast and shows both layers again even when ShowWeatherAsync throws; the
        /// exception still leaves this async void method afterwards.
        /// </summary>
        private async void ShowWeather()
        {
            if (CheckMapSize() == false)
            {
                return;
            }

            mcMap.ShowForecastLayer = false;
            mcMap.ShowMySea = false;

            try
            {
                // Copies the visible map area into the view model's forecast parameters before the
                // request, so the forecast is asked for the area on screen.
                ResetForecastMapParam();
                await ViewModel.ShowWeatherAsync();
            }
            finally
            {
                mcMap.QueryForecast();
                mcMap.ShowForecastLayer = true;
                mcMap.ShowMySea = true;
            }
        }
        #endregion

        #region Inner Functions
        /// <summary>
        /// Returns true unless the map is wide and zoomed all the way out. A 1600 by 1000 map
        /// passes because 1600 &lt; 2000; a 2400 by 1000 map passes only at zoom level 2 or more,
        /// and at level 1 message 1053 is shown and false is returned.
        /// </summary>
        private bool CheckMapSize()
        {
            if (mcMap.MapWidth < mcMap.MapHeight * 2 || mcMap.MapWidth < 1000)
            {
                return true;
            }

            if (mcMap.GetZoomLevel() > 1)
            {
                return true;
            }

            App.Language.GetLanguageText("1053").ShowMessage(this, MessageDialogType.Error, "1050");
            return false;
        }

        /// <summary>
        /// Writes into the parameter object the view model holds, not a copy, so the next
        /// ShowWeatherAsync reads these values.
        /// </summary>
        private void ResetForecastMapParam()
        {
            ForecastParam oPara = ViewModel.ForecastMapParam;
            oPara.MapWidth = mcMap.MapWidth;
            oPara.MapHeight = mcMap.MapHeight;
            oPara.CenterLat = mcMap.CenterLat;
            oPara.CenterLon = mcMap.CenterLon;
            oPara.TopLat = mcMap.TopLat;
            oPara.LeftLon = mcMap.LeftLon;
            oPara.BottomLat = mcMap.BottomLat;
            oPara.RightLon = mcMap.RightLon;
        }

        /// <summary>
        /// 맵타입 변경 다이얼로그 표시
        /// </summary>
        private bool ShowMapTypeChangeDialog()
        {
            // The question dialog's buttons are formatted into message 1137 from two map type
            // names and "MapTypeNo", and the button's name comes back as the result.
            var sMapTypeName = "MapTypeNo";
            var sResult = App.Language.GetLanguageText("1136").ShowMessage(this, MessageDialogType.Question, string.Format(App.Language.GetLanguageText("1137"), MapType.TileOSM, MapType.TileStamenTerrain, sMapTypeName));

            // A null result, for example when the dialog is closed without a button, counts as the
            // "MapTypeNo" answer.
            var sSelected = sResult ?? sMapTypeName;

            if (string.Equals(sSelected, sMapTypeName))
            {
                return false;
            }

            // Any other result is a map type's name, parsed back into the enum; a string that is
            // not a member name makes Enum.Parse throw.
            var eMapType = (MapType)Enum.Parse(typeof(MapType), sSelected);

            // The map type is stored in the view model's map option before the refresh so the map
            // reloads with the new type.
            ViewModel.MapOption.MapType = eMapType;
            ViewModel.RefreshMap();

            return true;
        }
        #endregion

        #region Window EventHandlers
        private void BwMain_Loaded(object sender, RoutedEventArgs e)
        {
            // 메인 창 제목에 제품명과 버전을 표시
            this.Title = string.Concat(new string[]
            {
                NvmAppProduct.SimpleProductName,
                " ",
                NvmSetting.Shared.AppVersion,
                " ",
                NvmSetting.Shared.AppPatch.ToString(),
                " ",
                Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                ""
            });

            // Not awaited: the update check and the notices run after Loaded returns, while the
            // window is already shown.
            CheckUpdateAndShowNoticeAsync();
        }

        /// <summary>
        /// The local handler is shared by a double click on the icon and the first menu item; it
        /// shows the window hidden by BwMain_Closing and sets its state back to Normal. The second
        /// menu item sets CloseReason to Exit before Close so the closing handler does not hide the
        /// window again.
        /// </summary>
        private void InitializeTrayIcon()
        {
            void ShowEventHandler(object sender, EventArgs args)
            {
                this.Show();
                this.WindowState = WindowState.Normal;
            }

            // This local variable shadows the field, which is assigned from it once the icon is
            // set up.
            System.Windows.Forms.NotifyIcon trayIcon = new System.Windows.Forms.NotifyIcon();
            // The icon is taken from the file of the entry assembly, so the tray shows the
            // program's own icon.
            trayIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
            trayIcon.ContextMenu = new System.Windows.Forms.ContextMenu();
            trayIcon.Text = NvmAppProduct.SimpleProductName;
            trayIcon.Visible = true;
            this.trayIcon = trayIcon;

            this.trayIcon.DoubleClick += ShowEventHandler;
            this.trayIcon.ContextMenu.MenuItems.Add(CreateMenuItem(App.Language.GetLanguageText("1006"), ShowEventHandler));
            this.trayIcon.ContextMenu.MenuItems.Add(CreateMenuItem(App.Language.GetLanguageText("1009"), (sender, args) =>
            {
                CloseReason = MainCloseReason.Exit;
                Close();
            }));
        }

        /// <summary>
        /// Helper for the tray menu: a Windows Forms menu item with its text and click handler.
        /// </summary>
        internal static System.Windows.Forms.MenuItem CreateMenuItem(string text, EventHandler clickEventHandler)
        {
            System.Windows.Forms.MenuItem value = new System.Windows.Forms.MenuItem();
            value.Text = text;
            value.Click += clickEventHandler;
            return value;
        }

        /// <summary>
        /// Decides between three outcomes: cancel while the splash screen is shown, hide to the
        /// tray while a user is logged in and no CloseReason is set, and otherwise log out and let
        /// the window close.
        /// </summary>
        private void BwMain_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (ldDecorator.IsSplashScreenShown == true)
                {
                    e.Cancel = true;
                    return;
                }

                // A click on the window's close button leaves CloseReason null, so a logged-in
                // user gets the tray; SignOut, the tray's exit item and Exit set a reason and
                // reach the logout below.
                if (CurrentUser.Shared.IsLogin() && CloseReason == null)
                {
                    // 창 닫기는 트레이로 숨김
                    e.Cancel = true;
                    // Open popups and the free route dialog are closed before hiding so none stays
                    // on screen without its main window.
                    mcMap.CloseFreeRouteDialog();
                    CloseOtherWindows();
                    Hide();
                    return;
                }

                LogoutNis();
            }
            finally
            {
                // After any cancel the reason is cleared, so a later plain close hides to the tray
                // again instead of reusing an old reason.
                if (e.Cancel)
                {
                    this.CloseReason = null;
                }
            }
        }

        /// <summary>
        /// Runs only after the close went through. Disposing the tray icon removes it from the
        /// notification area; the view model handler is removed before the view model is disposed.
        /// </summary>
        private void BwMain_Closed(object sender, EventArgs e)
        {
            SaveWindowPosition();

            trayIcon?.Dispose();

            ViewModel.RefreshFolderRequested -= mftcFolderTab.Refresh;
            ViewModel.Dispose();
        }

        /// <summary>
        /// Errors are shown and logged but not rethrown, so a failed logout does not stop the
        /// window from closing.
        /// </summary>
        private void LogoutNis()
        {
            try
            {
                if (ViewModel.IsNisLogin)
                {
                    ViewModel.LogoutNis();
                }
            }
            catch (Exception ex)
            {
                ErrorChecker.ShowMessageAndLogError("1096", ex, "1097", "1098");
            }
        }

        /// <summary>
        /// Escape always turns full-map mode off without marking the key handled; F11 switches the
        /// mode. The layout then follows in OnViewModelPropertyChanged when the view model reports
        /// the change under KEY_ShowMyMap.
        /// </summary>
        private void BwMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                ViewModel.IsFullMap = false;
                return;
            }

            // F9 shows the weather only while the weather option is enabled; otherwise the key
            // goes on unhandled.
            if (e.Key == Key.F9 && ViewModel.WeatherOption.IsEnabled)
            {
                ShowWeather();
                e.Handled = true;
                return;
            }

            // F1 is marked handled with no action, so no other F1 handling runs for this window.
            if (e.Key == Key.F1)
            {
                e.Handled = true;
                return;
            }

            if (e.Key == Key.F11)
            {
                ViewModel.IsFullMap = ViewModel.IsFullMap == false;
                e.Handled = true;
            }
        }

        // MainWindow 표시후 실행 작업
        private void BwMain_ContentRendered(object sender, EventArgs e)
        {
            ((INotifyPropertyChanged)ViewModel).PropertyChanged += OnViewModelPropertyChanged;
            // The weather panel's typhoon switch asks for the routes to be drawn again.
            ViewModel.VesselRouteMap.RouteRefreshRequested += (s, args) => mcMap.Refresh();
            // The weather panel's forecast slider shows the weather of the hour it picks.
            ViewModel.WeatherMap.ForecastTimeSelected += (s, args) => ShowWeather();

            // Both tabs are initialized after the view model handlers above are attached, so
            // events raised during their setup already reach this window.
            mftcFolderTab.Initialize();
            mstcSearchTab.Initialize();

            // The refresh handler runs every 60 seconds and the license check every hour; SignOut
            // replaces both with null.
            AutoRefreshTimer.Shared.SetRefreshHandler(RefreshMain, TimeSpan.FromSeconds(60));
            AutoRefreshTimer.Shared.SetLicenseCheckHandler(CheckLicense, TimeSpan.FromHours(1));

            // Start arguments are handled after the tabs are ready. SetBusy(false) ends the busy
            // state and Focus gives the window the keyboard so BwMain_KeyDown receives keys.
            TryInitializeStartArgs();
            InitializeRibbon();
            SetBusy(false);
            Focus();
        }

        /// <summary>
        /// 라이센스를 확인 합니다.
        /// </summary>
        private void CheckLicense(object sender, EventArgs e)
        {
            // A missing license or one with no time left shows message 3238 and signs out; a
            // RemainingTime of 0 seconds signs out, while 1 second returns.
            License license = ViewModel.CurrentLicense;

            if (license != null)
            {
                TimeSpan remaining = license.RemainingTime;
                if (remaining.TotalSeconds > 0)
                {
                    return;
                }
            }

            this.ShowMessage("3238");
            SignOut();
        }

        #region Update
        /// <summary>
        /// Notices are requested only after the update check has finished, including a failed
        /// check, since CheckUpdate catches its errors. The handler is attached before the request
        /// so the notice event cannot be raised before it is listening.
        /// </summary>
        private async void CheckUpdateAndShowNoticeAsync()
        {
            await CheckUpdate();

            NoticeManager.Shared.NoticeReceived += MainWindow_NoticeReceived;
            NoticeManager.Shared.Initialize();
            NoticeManager.Shared.RequestNotices();
        }

        /// <summary>
        /// Notice 수신 완료 시
        /// </summary>
        private void MainWindow_NoticeReceived(object sender, EventArgs e)
        {
            // The handler removes itself after the first event, so notices are shown at most once
            // for this window.
            if (NoticeManager.Shared.HasNotices())
            {
                NoticeManager.Shared.ShowNotice(this);
            }

            NoticeManager.Shared.NoticeReceived -= MainWindow_NoticeReceived;
        }

        /// <summary>
        /// 메인 창 내용 갱신
        /// </summary>
        private void RefreshMain(object sender, EventArgs e)
        {
            // The timer refresh is skipped while any manager window is open or when
            // RequestSignInIfSessionEnded returns true.
            if (this.IsAnyManagerWindow() == false && RequestSignInIfSessionEnded() == false)
            {
                this.ViewModel.Refresh();
            }
        }

        /// <summary>
        /// Public entry for other windows; unlike RefreshMain it refreshes without checking for
        /// manager windows or the session.
        /// </summary>
        public void Refresh()
        {
            this.ViewModel.Refresh();
        }
        #endregion

        /// <summary>
        /// 도움말(HELP) 버튼 클릭
        /// </summary>
        private void BbiHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            FileCommand.Run(FileRepo.GetHelpFilePath(NvmAppProduct.Nvmss));
        }

        private void BbiFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            new FeedbackWindow(this).ShowModal();
        }

        private void BbiVoyageManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Passing null makes VoyageManagerClick use the view model's current voyage.
            VoyageManagerClick(null);
        }

        /// <summary>
        /// Needs a current voyage that has not ended: no voyage shows message 1139, and a voyage
        /// with an EndDate goes to ShowEndedVoyage instead of the dialog.
        /// </summary>
        private void BbiAutoCaptainReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            Voyage oVoyage = ViewModel.CurrentVoyage;
            if (oVoyage == null)
            {
                this.ShowMessage("1139");
                return;
            }
            if (oVoyage.EndDate.HasValue)
            {
                ShowEndedVoyage(oVoyage);
                return;
            }

            new AutoCaptainReportDialog(this, oVoyage).ShowModal();
        }
        #endregion

        /// <summary>
        /// 닫기 버튼 클릭
        /// </summary>
        public void Exit()
        {
            // CloseMainWindow is set first so BwMain_Closing lets the window close instead of
            // hiding it.
            this.CloseReason = MainCloseReason.CloseMainWindow;
            this.Close();
        }

        #region HandleMessage
        /// <summary>
        /// Handles strings passed to the program, treating each one as a file path. Paths that are
        /// not existing .rdml files are skipped; each matching file is read, deleted, and then
        /// either leads to the vessel search or straight to voyage creation.
        /// </summary>
        public void HandleMessage(IEnumerable<string> receivedStrings)
        {
            RdmlData rdmlData = null;

            // Reads the captured rdmlData when it runs, so it takes the default ports from
            // whichever file was assigned when the vessel gets selected.
            void OnVesselSelected(AisVessel aisVessel)
            {
                SelectAisVessel(aisVessel, rdmlData.GetNisDefaultPorts());
            }

            this.Restore();
            // Setting Topmost on and straight off again brings the window above other windows
            // without leaving it topmost.
            this.Topmost = true;
            this.Topmost = false;
            this.Activate();

            // The message is refused while a manager window is open; TryInitializeStartArgs logs
            // this exception instead of showing it.
            if (IsAnyManagerWindow())
            {
                throw new InvalidOperationException("Arguments_not_handled");
            }

            rdmlData = null;
            foreach (var path in receivedStrings)
            {
                if (IsMatchingFilePath(path) == false)
                {
                    continue;
                }

                rdmlData = RdmlData.OpenRdml(path, true);
                // The file is deleted right after reading, so the same file is never handled
                // twice.
                FileRepo.Delete(path);

                // A file without vessel data opens the search dialog with the file's default
                // ports; one with vessel data goes straight to SelectAisVessel.
                if (rdmlData._aisData == null)
                {
                    SearchAisVessel(true, OnVesselSelected, rdmlData.GetNisDefaultPorts());
                }
                else
                {
                    OnVesselSelected(rdmlData._aisData);
                }
            }
        }

        /// <summary>
        /// Reads the start arguments stored in App.SharedProperties and sets that entry to null at
        /// once, so they are handled at most once. A value that is not a string array, or an empty
        /// one, is ignored, and errors from HandleMessage are only logged.
        /// </summary>
        public void TryInitializeStartArgs()
        {
            object value;
            App.SharedProperties.TryGetValue(EmbeddedStringTable.Lookup(28657), out value);
            App.SharedProperties[EmbeddedStringTable.Lookup(28657)] = null;

            string[] args = value as string[];
            if (args == null || args.Length == 0)
            {
                return;
            }

            try
            {
                HandleMessage(args);
            }
            catch (Exception ex)
            {
                ErrorChecker.LogError(ex);
            }
        }

        /// <summary>
        /// True only for an existing file whose extension is .rdml in any letter case: "a.RDML" on
        /// disk gives true, and a missing file gives false without the extension being checked.
        /// </summary>
        internal static bool IsMatchingFilePath(string filePath)
        {
            if (File.Exists(filePath))
            {
                return string.Equals(Path.GetExtension(filePath), ".rdml", StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }
        #endregion

        #region Related to Folder
        private void MftcFolderTab_ManagerClick(object sender, EventArgs e)
        {
            VoyageManagerClick(null);
        }

        private void MstcSearchTab_ManagerClick(object sender, EventArgs e)
        {
            VoyageManagerClick(null);
        }

        /// <summary>
        /// Uses the given voyage, or the current one when none is given; with neither, message 1228
        /// is shown. The manager edits a deep clone, not the instance the view model holds, and
        /// ended voyages go to ShowEndedVoyage.
        /// </summary>
        private void VoyageManagerClick(Voyage voyage = null)
        {
            if (this.ViewModel.CurrentVoyage is null && voyage is null)
            {
                this.ShowMessage("1228");
                return;
            }

            Voyage theVoyage = (Voyage)(voyage != null ? voyage.DeepClone() : this.ViewModel.CurrentVoyage.DeepClone());
            if (theVoyage.EndDate.HasValue)
            {
                ShowEndedVoyage(theVoyage);
                return;
            }

            CloseOtherWindows();

            // Simple voyages open the simple manager and Normal ones the full manager; any other
            // type opens nothing. Both get callbacks for monitoring start and for sign-out.
            if (theVoyage.Type == VoyageType.Simple)
            {
                var simpleManager = new SimpleVoyageManagerWindow(this, theVoyage, null);
                simpleManager.monitoringStartedCallBack = MonitoringStartedCallBack;
                simpleManager.signoutAction = SignOutCallBack;
                simpleManager.ShowModal();
                return;
            }

            if (theVoyage.Type == VoyageType.Normal)
            {
                var manager = new VoyageManagerWindow(this, theVoyage, null);
                manager.monitoringStartedCallBack = MonitoringStartedCallBack;
                manager.signoutAction = SignOutCallBack;
                manager.ShowModal();
            }
        }

        /// <summary>
        /// The sender is the voyage whose monitoring began; anything else is ignored. Active
        /// voyages are reloaded and the one with the same VoyageID is selected, or null if the
        /// reload does not contain it.
        /// </summary>
        private void MonitoringStartedCallBack(object sender, EventArgs e)
        {
            Voyage voyage = sender as Voyage;
            if (voyage is null)
            {
                return;
            }

            ViewModel.RefreshVoyages(VoyageStep.Active);
            ViewModel.CurrentVoyage = ViewModel.CurrentUserVoyages.FirstOrDefault(x => x.VoyageID == voyage.VoyageID);
        }

        private void SignOutCallBack(object sender, EventArgs e)
        {
            SignOut();
        }

        private void BbiCaptainReportList_ItemClick(object sender, ItemClickEventArgs e)
        {
            CaptainReportListClick();
        }

        private void MftcFolderTab_CaptainReportClick(object sender, EventArgs e)
        {
            CaptainReportListClick();
        }

        private void MstcSearchTab_CaptainReportClick(object sender, EventArgs e)
        {
            CaptainReportListClick();
        }

        /// <summary>
        /// Needs a current voyage; without one message 1138 is shown.
        /// </summary>
        private void CaptainReportListClick()
        {
            if (this.ViewModel.CurrentVoyage is null)
            {
                this.ShowMessage("1138");
                return;
            }
            OpenCaptainReportListWindow(ViewModel.CurrentVoyage);
        }

        /// <summary>
        /// Other popups are closed first, which also closes and stores an earlier list. Ended
        /// voyages go to ShowEndedVoyage and no list is opened.
        /// </summary>
        private void OpenCaptainReportListWindow(Voyage voyage)
        {
            CloseOtherWindows();

            if (voyage is null)
            {
                return;
            }

            if (voyage.EndDate.HasValue)
            {
                ShowEndedVoyage(voyage);
                return;
            }

            this.CaptainReportListWindow = new CaptainReportListWindow(voyage, Window.GetWindow(this));

            // The list goes near the bottom of the window: for a 900 high window and a 300 high
            // list, top is 600; the other value is the Y of the map point converted from (0, 20).
            double top = this.ActualHeight - this.CaptainReportListWindow.Height;
            Point mapPoint = this.mcMap.ToMapPoint(new Point(0, 20));
            SetWindowPosition(this.CreateWindowPosition(this.ToScreenPoint(this, top, mapPoint.Y), WindowPositionType.TopLeftOwner), this.CaptainReportListWindow);

            // Report selections in the list go to OnSelectedCaptainReportChanged.
            this.CaptainReportListWindow.SetOnSelectedCaptainReportChanged(OnSelectedCaptainReportChanged);
            // The list edits the voyage's own reports; a changed voyage is stored when the list closes.
            CaptainReportListWindow listWindow = this.CaptainReportListWindow;
            // The handler keeps the local reference, so it stores the window that closed even
            // after the field points to a newer list.
            listWindow.Closed += (s, e) => SaveCaptainReportList(listWindow);
            this.CaptainReportListWindow.Show();
        }

        /// <summary>Stores the voyage whose reports the list changed (the store reloads the voyages as well).</summary>
        private void SaveCaptainReportList(CaptainReportListWindow listWindow)
        {
            // Does nothing for a null window or one without changes.
            if (listWindow?.IsChanged != true)
                return;
            // Cleared first: the reload may reopen the list, closing this one.
            listWindow.IsChanged = false;
            // The voyage is taken from the list's own view model, which holds the reports the list
            // edited.
            ViewModel.UpdateVoyage(((CaptainReportListVM)listWindow.DataContext).Voyage);
        }
        #endregion

        #region AIS Search
        /// <summary>
        /// AIS Vessel 검색
        /// </summary>
        private void SearchAisVessel(bool showSelectButton)
        {
            // Uses OnSelectAisVessel as the select action and no default ports.
            this.SearchAisVessel(showSelectButton, OnSelectAisVessel, null);
        }

        /// <summary>
        /// AIS Vessel 검색(디폴트 포트 추가)
        /// </summary>
        private void SearchAisVessel(bool showSelectButton, Action<AisVessel> selectAisVesselAction, List<IPort> defaultPorts = null)
        {
            // Closes other popups, then shows the search dialog modeless and owned by this window
            // at the stored search location. Selecting a vessel in the list calls
            // OnSelectedVesselChanged; the select button calls the given action.
            this.CloseOtherWindows();

            this.AisSearchDialog = new AisSearchDialog(false, showSelectButton, defaultPorts)
            {
                Owner = this
            };
            SetWindowPosition(this.GetNisSearchWindowLocation(), this.AisSearchDialog);
            this.AisSearchDialog.SetOnSelectedVesselChanged(OnSelectedVesselChanged);
            this.AisSearchDialog.SetOnSelectAisVessel(selectAisVesselAction);
            this.AisSearchDialog.Show();
        }

        private WindowPosition GetNisSearchWindowLocation()
        {
            double top;
            double offset;

            // Both values come from the registry: the top defaults to 60, and the offset defaults
            // to the Y of the map point converted from (0, 20).
            using (var reg = Registry.CurrentUser.CreateSubKey(NvmConfig.Shared.RegistryMapBasesKey))
            {
                top = Convert.ToDouble(reg.GetValue("SearchWindowTop", 60d));
                Point mapPoint = mcMap.ToMapPoint(new Point(0, 20));
                offset = Convert.ToDouble(reg.GetValue("SearchWindowOffset", mapPoint.Y));
            }

            return this.CreateWindowPosition(this.ToScreenPoint(this, top, offset), WindowPositionType.TopLeftOwner);
        }

        /// <summary>
        /// 선택 AIS 에 따른 처리
        /// </summary>
        private void OnSelectedVesselChanged(AisVessel aisVessel, List<IPort> defaultPorts)
        {
            // Closes the passenger ship and perimeter windows, marks the vessel on the map and
            // centers on it, then shows its info dialog. The dialog's close callback removes the
            // arrow and the target point again.
            ClosePassengerShipWindow();
            ClosePerimeterWindow();

            // The label offset shrinks 10 per character of the vessel name: a 2 letter name gives
            // 20, a 4 letter name 0 and a 6 letter name -20.
            int iLabelOffset = 40 - aisVessel.VslName.Length * 10;
            mcMap.DrawVesselArrow(aisVessel.Position, iLabelOffset, aisVessel.VslName);
            mcMap.ManageTargetPoint(aisVessel.Position, "", false);
            mcMap.MoveTo(aisVessel.Position);

            Point center = new Point(mcMap.MapWidth / 2, mcMap.MapHeight / 2);
            // The info dialog is placed from the map's center with 100 and 100 passed on.
            WindowPosition windowPosition = mcMap.GetMapWindowPosition(center, 100, 100);

            AisVesselInfoDialog.ShowVesselInfoDialog(aisVessel, defaultPorts, windowPosition, SelectAisVessel, () =>
            {
                mcMap.RemoveVesselArrow();
                mcMap.RemoveTargetPoint();
            });
        }

        private void OnSelectAisVessel(AisVessel aisVessel)
        {
            this.SelectAisVessel(aisVessel, null);
        }

        /// <summary>
        /// Asks for a voyage type in a modal dialog and stops unless it returns true. A new voyage
        /// is then built in the selected folder and opened in the matching manager; the list is
        /// refreshed only when the manager returns true.
        /// </summary>
        private void SelectAisVessel(AisVessel aisVessel, List<IPort> defaultPorts = null)
        {
            CloseOtherWindows();

            var dlg = new VoyageTemplateSelectDialog
            {
                Owner = Window.GetWindow(this)
            };

            bool? result = dlg.ShowModal();
            if (result != true)
            {
                return;
            }

            Voyage voyage = CreateVoyage(aisVessel, dlg.SelectedType, GetSelectedFolderId());

            if (dlg.SelectedType == VoyageType.Simple)
            {
                SimpleVoyageManagerWindow oSimpleManager = new SimpleVoyageManagerWindow(this, voyage, defaultPorts);
                oSimpleManager.monitoringStartedCallBack = MonitoringStartedCallBack;
                result = oSimpleManager.ShowModal();

                if (result == true)
                {
                    ViewModel.Refresh();
                }
                return;
            }

            // Types other than Simple and Normal stop here without a manager.
            if (dlg.SelectedType != VoyageType.Normal)
            {
                return;
            }

            VoyageManagerWindow oManager = new VoyageManagerWindow(this, voyage, defaultPorts);
            oManager.monitoringStartedCallBack = MonitoringStartedCallBack;
            result = oManager.ShowModal();

            if (result == true)
            {
                ViewModel.Refresh();
            }
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// AIS처리시 다른 팝업창을 닫는다.
        /// </summary>
        private void CloseOtherWindows()
        {
            // Closes every popup this window tracks before another one opens; the search dialog
            // and the list window are skipped when null.
            ClosePassengerShipWindow();
            ClosePerimeterWindow();
            AisSearchDialog?.Close();
            this.CaptainReportListWindow?.Close();
        }

        private void BbiNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Both ribbon items go to ConstructCaptainReport and differ only in the
            // isCaptainReport flag.
            this.ConstructCaptainReport(isCaptainReport: true);
        }

        private void BbiAisSearch_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ConstructCaptainReport(isCaptainReport: false);
        }

        /// <summary>
        /// The focused node decides the folder: a folder gives its Id, or 0 when the Id is null; a
        /// voyage gives the folder it is in; any other content gives 0.
        /// </summary>
        private int GetSelectedFolderId()
        {
            TreeListNode node = this.mftcFolderTab.FocusedNode;

            if (node.Content is Folder folder)
            {
                return folder.Id.GetValueOrDefault();
            }
            if (node.Content is Voyage voyage)
            {
                return voyage.FolderId;
            }
            return 0;
        }

        /// <summary>
        /// Fills a new template voyage for the selected vessel from the user's company and personal
        /// settings; weather routing, safety depth and fuel option are copied only for Normal
        /// voyages.
        /// </summary>
        private Voyage CreateVoyage(AisVessel aisVessel, VoyageType voyageType, int folderId)
        {
            Random random = new Random();

            Voyage voyage = VoyageFactory.GetVoyageTemplate();

            voyage.FolderId = folderId;
            voyage.CompanyCode = CurrentUser.Shared.Company.Code;

            // Three random bytes make the track color and the fourth stays 0. On a little-endian
            // machine bytes 10, 20, 30, 0 give 0x001E140A, which is 1971210.
            byte[] color = new byte[4];
            color[0] = (byte)random.Next(256);
            color[1] = (byte)random.Next(256);
            color[2] = (byte)random.Next(256);
            voyage.TrackColor = BitConverter.ToInt32(color, 0);

            voyage.SetAisVessel(aisVessel);
            voyage.Type = voyageType;

            voyage.ReportInterval = CurrentUser.Shared.Pers.ReportInterval;
            voyage.TimeZone = CurrentUser.Shared.Pers.TimeZone.GetValueOrDefault();
            voyage.SpeedUnit = CurrentUser.Shared.Pers.SpeedUnit;
            voyage.DistanceUnit = CurrentUser.Shared.Pers.DistanceUnit;
            voyage.AlarmDistance = CurrentUser.Shared.Pers.AlarmDistance;
            voyage.ShowTrack = CurrentUser.Shared.Pers.ShowTrack;

            if (voyage.Type == VoyageType.Normal)
            {
                voyage.UseWeatherRouting = CurrentUser.Shared.Pers.UseWeatherRouting;
                voyage.SafetyDepth = CurrentUser.Shared.Pers.SafetyDepth;
                voyage.FuelOption = CurrentUser.Shared.Pers.FuelOption;
            }

            return voyage;
        }

        /// <summary>
        /// The file name carries the time down to the second; the path is returned only after the
        /// capture has been saved there.
        /// </summary>
        public async Task<string> GetCaptureImagePath()
        {
            string path = Path.Combine(FileRepo.GetTempDirectory(true), string.Format("MapCapture_{0:yyyyMMddHHmmss}.png", DateTime.Now));
            await mcMap.SaveCaptureImage(path);
            return path;
        }

        /// <summary>
        /// Collects voyages owned by the current user from this folder and all its subfolders,
        /// depth first. A folder without a voyage list adds none, but its subfolders are still
        /// searched.
        /// </summary>
        private List<Voyage> GetVoyageInFolder(Folder folder)
        {
            List<Voyage> voyages = new List<Voyage>();

            object value;
            if (folder.Data.TryGetValue(MainVM.VoyagesDataKey, out value))
            {
                voyages = ((List<Voyage>)value).Where(m => m.OwnerCode == ViewModel.UserCode).ToList();
            }

            foreach (Folder subFolder in folder.SubFolders)
            {
                voyages.AddRange(GetVoyageInFolder(subFolder));
            }

            return voyages;
        }

        /// <summary>
        /// True when any voyage has an EndDate, after showing message 1228; null or an empty
        /// sequence gives false without a message.
        /// </summary>
        private bool HasStoppedVoyages(IEnumerable<Voyage> voyages)
        {
            if (voyages != null && voyages.Any(v => v.EndDate.HasValue))
            {
                this.ShowMessage("1228");
                return true;
            }

            return false;
        }
        #endregion

        #region NIS(ReadOnly Mode)
        private void BbiVesselManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The vessel list is loaded while the waiting indicator is shown, then opened modal in
            // the center of this window.
            this.ldDecorator.ShowWaiting(() => VesselListWindow.Load(new WindowPosition(this, WindowStartupLocation.CenterOwner), false)).ShowModal();
        }

        private void BbiVoyageShareManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            VoyageShareManagerWindow oShareManager = this.ldDecorator.ShowWaiting(() => new VoyageShareManagerWindow(new WindowPosition(this, WindowStartupLocation.CenterOwner)));
            oShareManager.ShowModal();

            // 공유 변경 후 목록 갱신
            if (oShareManager.IsChanged)
            {
                ViewModel.Refresh();
            }
        }

        private void BbiVoyageReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            VoyageReportClick();
        }

        /// <summary>
        /// Needs a current voyage that has not ended; no voyage shows message 1140. The report is
        /// prepared on a deep clone, so the voyage the view model holds is not changed by the
        /// preview.
        /// </summary>
        private void VoyageReportClick()
        {
            if (this.ViewModel.CurrentVoyage is null)
            {
                this.ShowMessage("1140");
                return;
            }

            if (this.ViewModel.CurrentVoyage.EndDate.HasValue)
            {
                ShowEndedVoyage(this.ViewModel.CurrentVoyage);
                return;
            }

            Voyage oVoyage = (Voyage)this.ViewModel.CurrentVoyage.DeepClone();

            this.ViewModel.PrepareVoyageReport(oVoyage);

            var oPreview = new PreviewDialog(this, new VoyageReport(oVoyage), 1);
            oPreview.WindowStyle = WindowStyle.ToolWindow;
            oPreview.ShowModal();
        }

        private void BbiPrintFleetStatusReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.PrintFleetStatusReportClick();
        }

        private void ShowNavigationOption(object sender, ItemClickEventArgs e)
        {
            // Opens the option dialog at its map navigation page; the ECA handler below opens the
            // ECA page. Both pass the map's cache delete as the refresh action.
            OptionManager.ShowOptionDialog(this, OptionDialogType.WithMapNavigationOption, refreshMapAction: mcMap.DeleteCache);
        }

        private void ShowNavigationOptionEca(object sender, ItemClickEventArgs e)
        {
            OptionManager.ShowOptionDialog(this, OptionDialogType.WithMapNavigationOptionEca, refreshMapAction: mcMap.DeleteCache);
        }

        /// <summary>
        /// Eula
        /// </summary>
        private void BbiEula_ItemClick(object sender, ItemClickEventArgs e)
        {
            FileCommand.Run(LocalizedText.EulaPath);
        }

        /// <summary>
        /// Open Source
        /// </summary>
        private void BbiOpenSource_ItemClick(object sender, ItemClickEventArgs e)
        {
            var dlg = new OpenSourceDialog
            {
                Owner = Window.GetWindow(this)
            };
            dlg.ShowDialog();
        }
        #endregion

        #region Related to Folder
        private void MftcFolderTab_NewReportClick(object sender, EventArgs e)
        {
            this.ConstructCaptainReport(isCaptainReport: true);
        }

        private void MftcFolderTab_VoyageReportClick(object sender, EventArgs e)
        {
            this.VoyageReportClick();
        }

        private void MstcSearchTab_VoyageReportClick(object sender, EventArgs e)
        {
            this.VoyageReportClick();
        }

        private void MftcFolderTab_FleetStatusReportClick(object sender, EventArgs e)
        {
            this.PrintFleetStatusReportClick();
        }

        private void MstcSearchTab_FleetStatusReportClick(object sender, EventArgs e)
        {
            this.PrintFleetStatusReportClick();
        }

        /// <summary>
        /// True while any open window of the application implements IManagerWindow; the timer
        /// refresh and HandleMessage both check this.
        /// </summary>
        public bool IsAnyManagerWindow()
        {
            return App.Current.Windows.Cast<System.Windows.Window>().Where(item => item is IManagerWindow).Cast<IManagerWindow>().Any();
        }
        #endregion

        #region Option Related Event
        private void RcMenu_RibbonPopupMenuShowing(object sender, RibbonPopupMenuShowingEventArgs e)
        {
            // Every popup menu of the ribbon is cancelled, so right-clicking the ribbon shows
            // nothing.
            e.Cancel = true;
        }
        #endregion

        #region Folder Option
        /// <summary>
        /// After the sort type changes the folder tab is reloaded, and the search is run again only
        /// when the search tab is showing and a search has already been done. The sort order
        /// handler below does the same.
        /// </summary>
        private void SbSortType_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChangeSortType();
            tcTab.Focus();
            mftcFolderTab.Refresh();

            if (ViewModel.SelectedTabIndex == 1 && ViewModel.IsSearched)
            {
                ViewModel.Search();
            }
        }

        private void SbSortOrder_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChangeSortOrder();
            tcTab.Focus();
            mftcFolderTab.Refresh();

            if (ViewModel.SelectedTabIndex == 1 && ViewModel.IsSearched)
            {
                ViewModel.Search();
            }
        }
        #endregion

        #region Voyage Controll (Voyage End, Extension)
        private void MftcFolderTab_ExtendClick(object sender, EventArgs e)
        {
            ExtendVoyage(this.ViewModel.CurrentVoyage);
        }

        private void MftcFolderTab_CompleteClick(object sender, EventArgs e)
        {
            CompleteVoyage(this.ViewModel.CurrentVoyage);
        }

        private void MstcSearchTab_ExtendClick(object sender, EventArgs e)
        {
            ExtendVoyage(this.ViewModel.CurrentVoyage);
        }

        private void MstcSearchTab_CompleteClick(object sender, EventArgs e)
        {
            CompleteVoyage(this.ViewModel.CurrentVoyage);
        }

        /// <summary>
        /// Null does nothing; the voyage is completed only after a yes to question 1857.
        /// </summary>
        private void CompleteVoyage(Voyage voyage)
        {
            if (voyage is null)
            {
                return;
            }

            if (this.YesNoDialog("1857") == false)
            {
                return;
            }

            this.ViewModel.CompleteVoyage(voyage);
        }
        #endregion

        #region Jaldevo Point
        /// <summary>
        /// Jaldevo Point
        /// </summary>
        private void BbiJaldevoPoints_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowLicenseDetailWindow();
        }

        /// <summary>
        /// 구매 페이지 표시
        /// </summary>
        private void BtnBuy_Click(object sender, RoutedEventArgs e)
        {
            LicenseCommand.ShowPurchasePage();
        }

        /// <summary>
        /// 라이센스 정보를 표시하는 창을 보여줍니다.
        /// </summary>
        private void ShowLicenseDetailWindow()
        {
            // The view model is refreshed before the modal window opens.
            this.ViewModel.Refresh();

            var window = new LicenseDetailWindow
            {
                Owner = Window.GetWindow(this)
            };
            window.ShowModal();
        }

        /// <summary>
        /// Jaldevo Point 충전(BbiChargeJaldevoPoint)
        /// </summary>
        private void BbiChargeJaldevoPoint_ItemClick(object sender, ItemClickEventArgs e)
        {
            JaldevoPointChargeDialog oDialog = new JaldevoPointChargeDialog
            {
                Owner = this
            };

            // Only an accepted dialog is charged; a failed charge shows the message of the last
            // charge, or null when there is none.
            bool? result = oDialog.ShowDialog();
            if (result == true)
            {
                if (!ViewModel.ChargeJaldevoPoint(oDialog.JaldevoPointInfo))
                    this.ShowWarning(ViewModel.LastPointCharge?.Message);
            }
        }
        #endregion

        #region Load Coordinates File
        /// <summary>
        /// Reads comma separated lines from the chosen text file; each line with at least two
        /// fields becomes a GeoPoint of the first two, extra fields are ignored, and empty lines or
        /// lines with one field are skipped. "35.1,129.0" becomes GeoPoint(35.1, 129.0).
        /// </summary>
        private void BbiLoadCoordinatesFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "시뮬레이션 좌표 파일(*.txt)|*.txt";
            fileDialog.Title = "좌표 파일을 선택해주세요.";

            if (fileDialog.ShowDialog() != true)
            {
                return;
            }

            List<GeoPoint> oPoints = new List<GeoPoint>();
            StreamReader fileReader = new StreamReader(fileDialog.FileName);

            string sLine;
            string[] oFields;

            while ((sLine = fileReader.ReadLine()) != null)
            {
                if (sLine.NotEmpty())
                {
                    oFields = sLine.Split(',');
                    if (oFields != null && oFields.Length > 1)
                    {
                        oPoints.Add(new GeoPoint(oFields[0].ToDouble(), oFields[1].ToDouble()));
                    }
                }
            }

            fileReader.Close();

            // The free route dialog is opened only when it is not already open by the check item,
            // with the same uncheck callback as the ribbon item.
            if (bciFreeRoute.IsChecked == false)
            {
                mcMap.OpenFreeRouteDialog((dialog, args) => bciFreeRoute.IsChecked = false);
            }
        }
        #endregion

        #region Search Ports and Near Port Ships
        private void BtnDetail_Click(object sender, RoutedEventArgs e)
        {
            this.ShowLicenseDetailWindow();
        }

        private void BbiGetAnchorZone_ItemClick(object sender, ItemClickEventArgs e)
        {
            FindPortDialog oFindPort = new FindPortDialog
            {
                Owner = Window.GetWindow(this)
            };

            // With a port picked, its anchor zone is shown and the map moves to the port.
            if (oFindPort.ShowModal() == true)
            {
                ViewModel.ShowAnchorZone(oFindPort.SelectedPort.PortId);
                mcMap.MoveTo(new GeoPoint(oFindPort.SelectedPort.Lat, oFindPort.SelectedPort.Lon));
            }
        }

        private void BbiGetVesselsInPortArea_ItemClick(object sender, ItemClickEventArgs e)
        {
            FindPortDialog oFindPort = new FindPortDialog
            {
                Owner = Window.GetWindow(this)
            };

            if (oFindPort.ShowModal() != true)
            {
                return;
            }

            ViewModel.ShowPortArea(oFindPort.SelectedPort.PortId);
            mcMap.MoveTo(new GeoPoint(oFindPort.SelectedPort.Lat, oFindPort.SelectedPort.Lon));

            // The list goes near the bottom: a 900 high window gives top 600. Picking a vessel
            // selects it in the view model by id and shows it; closing the dialog clears the port
            // area and the vessel arrow.
            double top = this.ActualHeight - 300;
            Point mapPoint = mcMap.ToMapPoint(new Point(0, 20));
            WindowPosition oLocation = this.CreateWindowPosition(this.ToScreenPoint(this, top, mapPoint.Y), WindowPositionType.TopLeftOwner);

            AisVesselsInPortDialog.ShowVesselsDialog(ViewModel.PortAreaVessels.Vessels, oLocation,
                aisVesselId => ShowPortAreaVessel(ViewModel.SelectPortAreaVessel((int)aisVesselId)),
                () => { ViewModel.ClearPortArea(); mcMap.RemoveVesselArrow(); });
        }
        #endregion

        /// <summary>
        /// 창 상태 변경 알림
        /// </summary>
        private void BwMain_StateChanged(object sender, EventArgs e)
        {
            // Window state changes are passed to the view model only on robust platforms.
            if (ViewModel.IsPlatformRobust)
            {
                ViewModel.NotifyWindowStateChanged();
            }
        }

        #region UpdateManager
        /// <summary>
        /// Each access builds a new UpdateService.
        /// </summary>
        private UpdateService UpdateManager
        {
            get { return new UpdateService(); }
        }

        /// <summary>
        /// 업데이터 초기화 실행
        /// </summary>
        private void InitializeUpdater()
        {
            // UpdateAlarm is the callback for updates found by the updater.
            UpdateManager.Initialize(UpdateAlarm, null);
        }

        /// <summary>
        /// 업데이트 확인
        /// </summary>
        private async Task CheckUpdate()
        {
            // Errors are logged with their base exception and not rethrown, so
            // CheckUpdateAndShowNoticeAsync still requests notices afterwards.
            try
            {
                await UpdateService.OpenUpdaterAsync(this, UpdaterExecuting);
            }
            catch (Exception ex)
            {
                ErrorChecker.LogError(ex.GetBaseException(), "NIS210", "CheckUpdate");
            }
        }

        /// <summary>
        /// The update flag is set only while no notice is pending.
        /// </summary>
        private void UpdateAlarm(object sender, EventArgs e)
        {
            if (ViewModel.HasNotice)
                return;

            ViewModel.HasUpdate = true;
        }

        private async void BbiUpdate_ItemClick(object sender, ItemClickEventArgs e)
        {
            await UpdateService.OpenUpdaterAsync(this, UpdaterExecuting);
        }

        private void UpdaterExecuting(object sender, UpdaterExecutingEvent e)
        {
            // The updater is cancelled unless ConfirmUpdaterExecuting returns true.
            e.Cancel = ConfirmUpdaterExecuting() == false;
        }

        /// <summary>
        /// A stored "do not ask again" returns the stored answer, false when none was stored.
        /// Otherwise the question is shown: Yes gives true and No false, and only those two answers
        /// store the choice when the box is checked, so Yes with the box checked makes later calls
        /// return true without asking. Any other result returns false and stores nothing.
        /// </summary>
        private bool ConfirmUpdaterExecuting()
        {
            using (var reg = Registry.CurrentUser.CreateSubKey(NvmConfig.Shared.RegistryMapBasesKey))
            {
                if (Convert.ToBoolean(reg.GetValue("ShowUpdaterConfirm", true)) == false)
                {
                    return Convert.ToBoolean(reg.GetValue("UpdaterConfirmAnswer", false));
                }

                MessageDialog dialog = new MessageDialog();
                dialog.Caption = "";
                dialog.Message = App.Language.GetLanguageText("3288");
                dialog.DialogType = MessageDialogType.Question;
                dialog.ShowCheckBox = true;
                dialog.CheckBoxText = "Do not ask again";
                dialog.Owner = this;
                dialog.ShowDialog();

                bool isYes = string.Equals(dialog.Result, "Yes");
                if (isYes == false && string.Equals(dialog.Result, "No") == false)
                {
                    return isYes;
                }

                if (dialog.IsChecked)
                {
                    reg.SetValue("ShowUpdaterConfirm", false);
                    reg.SetValue("UpdaterConfirmAnswer", isYes);
                }

                return isYes;
            }
        }
        #endregion
    }
}
