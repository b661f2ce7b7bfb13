using System;
using System.Linq;
using System.Windows;
using Jaldevo.Nvm.Dialogs;
using Jaldevo.App.User;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Windows
{
    /// <summary>
    /// Members the main window's other code calls: ribbon start-up, the popup windows it closes and
    /// the voyage commands.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// While set, map redraws triggered by the view model keep the current layout (no cursor
        /// or voyage redraw).
        /// </summary>
        public static bool IsMustMaintainLayout { get; set; }

        /// <summary>
        /// The layer check items start from the saved map options and the full-map state.
        /// </summary>
        private void InitializeRibbon()
        {
            var mapOption = App.Option.MapOption;
            bciShowEca.IsChecked = mapOption.EcaSetting.IsVisible;
            bciShowLocalEca.IsChecked = mapOption.LocalEcaSetting.IsVisible;
            bciShowChinaLocalEca.IsChecked = mapOption.ChinaLocalEcaSetting.IsVisible;
            bciFullMap.IsChecked = ViewModel.IsFullMap;
            bciJaldevoMap.IsChecked = true;

            // The status bar shows the map's mouse position.
            var coordinate = new System.Windows.Data.MultiBinding { Converter = new Jaldevo.Nvm.Converters.MapMousePositionStringConverter() };
            coordinate.Bindings.Add(new System.Windows.Data.Binding(nameof(mcMap.MousePositionLon)) { Source = mcMap });
            coordinate.Bindings.Add(new System.Windows.Data.Binding(nameof(mcMap.MousePositionLat)) { Source = mcMap });
            System.Windows.Data.BindingOperations.SetBinding(bsiCoordinate, DevExpress.Xpf.Bars.BarItem.ContentProperty, coordinate);
        }

        /// <summary>
        /// An ECA layer item shows or hides its area: the setting is replaced, so the map option
        /// reports the change and the map sets the layer's visibility.
        /// </summary>
        private void BciShowEcaLayer_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            var mapOption = App.Option.MapOption;
            var setting = new Jaldevo.Geo.Types.MapAreaSetting { IsVisible = ((DevExpress.Xpf.Bars.BarCheckItem)sender).IsChecked == true };
            if (sender == bciShowEca)
                mapOption.EcaSetting = setting;
            else if (sender == bciShowLocalEca)
                mapOption.LocalEcaSetting = setting;
            else if (sender == bciShowChinaLocalEca)
                mapOption.ChinaLocalEcaSetting = setting;
        }

        /// <summary>
        /// The base map stays shown; the item offers the choice of map tiles.
        /// </summary>
        private void BciJaldevoMap_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            bciJaldevoMap.IsChecked = true;
            ShowMapTypeChangeDialog();
        }

        /// <summary>
        /// A new voyage starts from an AIS vessel: the search dialog offers the select button only
        /// when a voyage is to be created from the pick.
        /// </summary>
        private void ConstructCaptainReport(bool isCaptainReport)
        {
            SearchAisVessel(isCaptainReport);
        }

        /// <summary>
        /// Closes the info popup of the AIS vessel picked last.
        /// </summary>
        private void ClosePassengerShipWindow()
        {
            AisVesselInfoDialog.CloseInfoDialog();
        }

        /// <summary>
        /// Closes the list of vessels in a port area.
        /// </summary>
        private void ClosePerimeterWindow()
        {
            foreach (var window in OwnedWindows.OfType<AisVesselsInPortDialog>().ToList())
                window.Close();
        }

        /// <summary>
        /// The report selected in the captain report list is marked on the map; no selection
        /// removes the mark.
        /// </summary>
        private void OnSelectedCaptainReportChanged(CaptainReport report)
        {
            if (report == null)
            {
                mcMap.RemoveTargetPoint();
                return;
            }

            mcMap.ManageTargetPoint(report.Position, string.Empty, true);
        }

        /// <summary>
        /// Only an ended voyage is extended; it becomes active again.
        /// </summary>
        private void ExtendVoyage(Voyage voyage)
        {
            if (voyage?.EndDate.HasValue != true)
                return;

            ViewModel.ExtendVoyage(voyage);
        }

        /// <summary>
        /// When the server session has ended while the user is still signed in and the window is
        /// shown, the user signs in again over it (App.RequestSignIn); a failed sign-in closes the
        /// window as a sign-out, which brings the sign-in window back.
        /// </summary>
        private bool RequestSignInIfSessionEnded()
        {
            if (ViewModel.IsNisLogin || CurrentUser.Shared.IsLogin() == false || IsVisible == false)
                return false;

            CloseReason = MainCloseReason.LogOut;
            App.RequestSignIn();
            if (IsVisible)
            {
                CloseReason = null;
                return true;
            }

            AutoRefreshTimer.Shared.SetRefreshHandler(null, TimeSpan.FromSeconds(60));
            AutoRefreshTimer.Shared.SetLicenseCheckHandler(null, TimeSpan.FromHours(1));
            return true;
        }

        /// <summary>
        /// An ended voyage opens no window: the user is told it has ended and may extend it, which
        /// makes it active again.
        /// </summary>
        private void ShowEndedVoyage(Voyage voyage)
        {
            if (voyage?.EndDate.HasValue != true)
                return;

            if (this.YesNoDialog("1858"))
                ExtendVoyage(voyage);
        }
    }
}
