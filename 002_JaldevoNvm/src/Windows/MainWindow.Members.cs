using System;
using System.Linq;
using System.Windows;
using Jaldevo.Nvm.Dialogs;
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

        private void PrintFleetStatusReportClick()
        {
            throw new NotImplementedException();
        }

        private void ExtendVoyage(Voyage voyage)
        {
            throw new NotImplementedException();
        }

        private void ShowEndedVoyage(Voyage voyage)
        {
            throw new NotImplementedException();
        }
    }
}
