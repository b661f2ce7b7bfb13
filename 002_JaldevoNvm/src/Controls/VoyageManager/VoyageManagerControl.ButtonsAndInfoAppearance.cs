/*
 * Handles events for the voyage manager control's buttons, alert list and vessel grids. Bunker
 * view option changes go to the view model, and two buttons forward to handler delegates. Edits to
 * the call sign or voyage colour mark the view model as modified once the control is loaded.
 * Double-clicking an alert opens an alert dialog at the mouse position. Vessel grid cells are
 * coloured by comparing the loaded vessel data with the values in Config. The handlers cast
 * DataContext to VoyageManagerViewModel, so that cast must succeed.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Jaldevo.App;
using Jaldevo.App.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Types;
using Jaldevo.Nvm;
using Jaldevo.Nvm.Dialogs;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Windows;
using Jaldevo.Nvm.Windows.Vessel;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Jaldevo.Nvm.ViewModel;
using DevExpress.Xpf.Ribbon;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    public partial class VoyageManagerControl : UserControl
    {
        private void CbBunkerRobOption_PopupClosed(
            object              sender,
            ClosePopupEventArgs e)
        {
            VoyageManagerBunkerGridViewOption option = (VoyageManagerBunkerGridViewOption)e.EditValue;
            VoyageManagerViewModel viewModel = (VoyageManagerViewModel)DataContext;

            // The chosen option is always stored as the ROB option. It is also stored as the
            // consumption option only when the consumption radio button is checked.
            viewModel.BunkerRobGridOptions = option;

            if (rbBunkerOptionConsumption.IsChecked == true)
            {
                viewModel.BunkerConsumptionGridOptions = option;

                ConsumptionViewOptionChanged?.Invoke(sender, e);
            }
            else
            {
                // Otherwise the ROB radio button is turned on so that the radio state matches the
                // ROB event raised next.
                if (rbBunkerOptionRob.IsChecked != true)
                    rbBunkerOptionRob.IsChecked = true;

                RobViewOptionChanged?.Invoke(sender, e);
            }
        }

        private void BtnGetVesselSpec_Click(
            object              sender,
            RoutedEventArgs     e)
        {
            // Passes this control as the sender, not the button that was clicked.
            getVesselSpecHandler?.Invoke(this, e);
        }

        private void BtnAddVessel_Click(
            object              sender,
            RoutedEventArgs     e)
        {
            addVesselHandler?.Invoke(this, e);
        }

        private void ListBoxEdit_MouseDoubleClick(
           object                 sender,
           MouseButtonEventArgs   e)
        {
            var item = lbeAlert.SelectedItem;

            if (item is ListBoxEditItem listBoxItem)
            {
                var path = listBoxItem.Content as string;

                // Only items whose content is a non-blank string open a dialog. Other items are
                // ignored.
                if (path != null && !String.IsNullOrWhiteSpace(path))
                {
                    var alertMessageWindowList = Application.Current.Windows.Cast<Window>().Where(x => x is AlertMessageDialog);
                    Window visibleWindow = null;

                    // Every alert dialog that is already open is closed before the new one is
                    // shown.
                    foreach (var window in alertMessageWindowList)
                    {
                        window.Close();
                    }

                    visibleWindow = Window.GetWindow(this);

                    // PointToScreen returns device pixels, and TransformFromDevice turns them into
                    // device-independent units. For example, at 150% scaling a device x of 300
                    // becomes 200.
                    Matrix transform = PresentationSource.FromVisual(visibleWindow).CompositionTarget.TransformFromDevice;
                    Point point = transform.Transform(PointToScreen(e.GetPosition(this)));

                    new AlertMessageDialog(path, WindowUtil.GetScreenPoint(visibleWindow, point, WindowPositionType.Mouse)).Show();
                }
            }
        }

        private void PceVoyageColor_ColorChanged(
            object                  sender,
            RoutedEventArgs         e)
        {
            DataChanged();
        }

        /// <summary>
        /// Clears the alert selection and ends any open cell editor in the four vessel grids.
        /// </summary>
        public void CloseEditor()
        {
            lbeAlert.UnSelectAll();

            gVesselInfo.View.CloseEditor();
            gVesselSpeed.View.CloseEditor();
            gVesselMain.View.CloseEditor();
            gVesselSub.View.CloseEditor();
        }

        private void TeCallSign_EditValueChanged(
            object                  sender,
            EditValueChangedEventArgs e)
        {
            DataChanged();
        }

        /// <summary>
        /// Sets IsModified only after the control has loaded, so value changes raised before then
        /// do not mark the view model as modified.
        /// </summary>
        private void DataChanged()
        {
            if (IsLoaded)
                ((VoyageManagerViewModel)DataContext).IsModified = true;
        }

        private void TvVesselInfo_CustomCellAppearance(
            object                          sender,
            CustomCellAppearanceEventArgs   e)
        {
            // When CanHighlightCell passes, only the Mv column is painted light blue. The method
            // then returns, skipping the comparison colouring for every column.
            if (CanHighlightCell(e))
            {
                if (e.Column == gcMv)
                {
                    e.Background = Brushes.LightBlue;
                    e.Handled = true;
                }

                return;
            }

            VoyageManagerViewModel viewModel = (VoyageManagerViewModel)DataContext;

            if (viewModel.VesselData == null || CanCustomizeCell(e) == false)
                return;

            var item = viewModel.VesselData;
            var origin = Config.Vessel;

            // Each column compares the loaded vessel value with Config.Vessel, passing true to
            // SetForegroundColor when the two are equal. Only one column is handled per call.
            if (e.Column == gcDwt)
            {
                SetForegroundColor(e, item.Dwt == origin.Dwt);
                return;
            }

            if (e.Column == gcDraft)
            {
                SetForegroundColor(e, item.Draft == origin.Draft);
                return;
            }

            if (e.Column == gcTpc)
            {
                SetForegroundColor(e, item.Tpc == origin.Tpc);
                return;
            }

            if (e.Column == gcType)
            {
                SetForegroundColor(e, item.Type == origin.Type);
                return;
            }

            if (e.Column == gcKind)
            {
                SetForegroundColor(e, item.Kind == origin.Kind);
                return;
            }

            if (e.Column == gcBuilt)
                SetForegroundColor(e, item.Built == origin.Built);
        }

        private void TvVesselSpeed_CustomCellAppearance(
            object                          sender,
            CustomCellAppearanceEventArgs   e)
        {
            if (CanCustomizeCell(e) == false)
                return;

            VoyageManagerViewModel viewModel = (VoyageManagerViewModel)DataContext;
            VesselData vesselData = viewModel.VesselData;

            if (vesselData == null)
                return;

            // Both the vessel's speeds and the configured speeds are taken for the speed type in
            // Config. Changing Config.SpeedType therefore changes which ballast and laden pair is
            // compared.
            SpeedType speedType = Config.SpeedType;
            VesselDataSpeed vesselDataSpeed = viewModel.VesselData.Speed(speedType);
            VesselSpeedItem fleetConfigSpeed = Config.VesselSpeed.Speed(speedType);

            if (e.Column == gcSpeedBallast)
            {
                SetForegroundColor(e, vesselDataSpeed.Ballast == fleetConfigSpeed.Ballast);
                return;
            }

            if (e.Column == gcSpeedLaden)
                SetForegroundColor(e, vesselDataSpeed.Laden == fleetConfigSpeed.Laden);
        }
    }
}
