/*
 * Code-behind for a WPF search panel: the user picks search ports, runs a voyage search, and works
 * with the results in a DevExpress tree list. The result panel slides over the option panel by
 * animating its left margin. The isSelectedVoyageChanging flag stops feedback loops between
 * MainVM's PropertyChanged notifications and the tree list's current-item and selection events.
 * Toolbar actions either work on the focused voyage through MainVM (delete, unshare, duplicate,
 * route display) or are passed to the host as custom events. Initialize must run once DataContext
 * holds a MainVM, or view model changes are never seen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.App.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Windows;
using Jaldevo.Nvm.Windows.Vessel;
using System.Windows.Media.Animation;

namespace Jaldevo.Nvm.Controls.Main
{
    /// <summary>
    /// MainSearchTabControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainSearchTabControl : UserControl
    {
        /// <summary>
        /// Re-entrancy guard shared by ViewModelPropertyChanged, TlcVoyage_CurrentItemChanged and
        /// TlcVoyage_SelectionChanged; it is set while one of them changes the tree list or the
        /// view model, so the events that raises in the others return early instead of looping.
        /// </summary>
        private bool isSelectedVoyageChanging = false;

        /// <summary>
        /// One shared request that moves focus to the next element and wraps to the first at the
        /// end of the tab order; it holds no per-instance state, so it can be static.
        /// </summary>
        private static readonly TraversalRequest nextDirection = new TraversalRequest(FocusNavigationDirection.Next) { Wrapped = true };
        /// <summary>
        /// Casts on every access, so a DataContext that is not a MainVM throws
        /// InvalidCastException.
        /// </summary>
        private MainVM ViewModel => (MainVM)DataContext;

        #region Custom Events

        /// <summary>
        /// Host-facing events; the handlers below raise them with the clicked bar item as sender,
        /// and the control itself does nothing more for these actions.
        /// </summary>
        public event EventHandler ManagerClick;
        public event EventHandler CaptainReportClick;
        public event EventHandler VoyageReportClick;
        public event EventHandler FleetStatusReportClick;
        public event EventHandler ExtendClick;
        public event EventHandler CompleteClick;
        #endregion

        public MainSearchTabControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ActualWidth is zero until WPF has measured the layout, so this offset can only be
        /// applied at Loaded and not in the constructor.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The result panel starts slid away, so the search options show first.
            if (!ViewModel.IsSearchResultVisible)
                panSearchResult.Margin = new Thickness(panSearchOption.ActualWidth, 0, 0, 0);
        }

        /// <summary>
        /// Each call adds another subscription, so it is reached once through Initialize.
        /// </summary>
        public void AttachViewModelProperty()
        {
            ViewModel.PropertyChanged += ViewModelPropertyChanged;
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the view model's current vessel changes, the tree list follows it: its current
            // item is set, its row is selected, and then the arrived-voyage selection rules in
            // SetSelectedItems are applied.
            if (e.PropertyName == nameof(MainVM.CurrentVesselAnyInfo))
            {
                if (isSelectedVoyageChanging)
                    return;

                isSelectedVoyageChanging = true;
                tlcVoyage.CurrentItem = ViewModel.CurrentVesselAnyInfo;
                tlcVoyage.SelectItem(tlvVoyage.GetNodeByContent(tlcVoyage.CurrentItem).RowHandle);
                SetSelectedItems();
                isSelectedVoyageChanging = false;
                return;
            }

            // The list reloads on its own only when switching to VoyageList while the result panel
            // is hidden and a manager is logged in; after the reload, the tree list's current item
            // becomes SelectedVoyage, or null if it is not a Voyage.
            if (e.PropertyName == nameof(MainVM.LookType) && !ViewModel.IsSearchResultVisible &&
                ViewModel.LookType == ELookType.VoyageList && ViewModel.IsManagerLogin)
            {
                ViewModel.GetVoyageList();
                ViewModel.SelectedVoyage = tlcVoyage.CurrentItem as Voyage;
            }
        }

        /// <summary>
        /// Only Tab pressed inside a DevExpress editor is redirected; other keys, and Tab from
        /// other sources, keep default handling.
        /// </summary>
        private void SearchPanel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Tab)
                return;

            if (e.OriginalSource is BaseEdit edit)
                edit.MoveFocus(nextDirection);
        }

        /// <summary>
        /// Only a non-Port value, such as null after the field is cleared, is written to the view
        /// model here; a Port value just advances focus, because PlePort_PortChanged stores it.
        /// </summary>
        private void PlePort_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // setter 보다 Behavior가 먼저 발동해서 오류 발생
            if (!(sender is PortEdit edit))
                return;

            if (!(e.NewValue is Port newPort))
                ViewModel.SearchPort = null;
            else
                edit.MoveFocus(nextDirection);

            // Re-reads the bound source into the editor so what it displays matches the view model
            // after the change above.
            edit.GetBindingExpression(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty).UpdateTarget();
        }

        /// <summary>
        /// Same pattern as PlePort_EditValueChanged, for the loading port and SearchLoading.
        /// </summary>
        private void PleLoading_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // setter 보다 Behavior가 먼저 발동해서 오류 발생
            if (!(sender is PortEdit edit))
                return;

            if (!(e.NewValue is Port newValue))
                ViewModel.SearchLoading = null;
            else
                edit.MoveFocus(nextDirection);

            edit.GetBindingExpression(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty).UpdateTarget();
        }

        /// <summary>
        /// Same pattern as PlePort_EditValueChanged, for the discharging port and
        /// SearchDischarging.
        /// </summary>
        private void PleDischarging_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // setter 보다 Behavior가 먼저 발동해서 오류 발생
            if (!(sender is PortEdit edit))
                return;

            if (!(e.NewValue is Port newValue))
                ViewModel.SearchDischarging = null;
            else
                edit.MoveFocus(nextDirection);

            edit.GetBindingExpression(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty).UpdateTarget();
        }

        /// <summary>
        /// The only path in this class that writes a non-null Port to SearchPort; non-Port values
        /// are ignored here and handled by PlePort_EditValueChanged.
        /// </summary>
        private void PlePort_PortChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (!(sender is PortEdit edit))
                return;

            if (!(e.NewValue is Port newPort))
                return;

            ViewModel.SearchPort = newPort;
            edit.MoveFocus(nextDirection);
        }

        private void PleLoading_PortChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (!(sender is PortEdit edit))
                return;

            if (!(e.NewValue is Port newValue))
                return;

            ViewModel.SearchLoading = newValue;
            edit.MoveFocus(nextDirection);
        }

        private void PleDischarging_PortChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (!(sender is PortEdit edit))
                return;

            if (!(e.NewValue is Port newValue))
                return;

            ViewModel.SearchDischarging = newValue;
            edit.MoveFocus(nextDirection);
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            // The list is loaded before the panel slides in, so the results are already there when
            // it appears.
            ViewModel.GetVoyageList();
            SetSearchResultVisible(true);
        }

        /// <summary>
        /// Example with an option panel 300 wide: showing animates the result panel's margin from
        /// (300,0,0,0) to 0 over 0.15 s, and hiding swaps the ends. The width is read at call time,
        /// so a resized panel is handled. The callback runs only when the animation completes.
        /// </summary>
        private void SetSearchResultVisible(bool visible, EventHandler callBack = null)
        {
            Thickness toMargin = new Thickness(0);
            Thickness fromMargin = new Thickness(panSearchOption.ActualWidth,
                0,
                0,
                0);

            // visible -> collapsed
            if (!visible)
            {
                var temp = fromMargin;
                fromMargin = toMargin;
                toMargin = temp;
            }

            var animation = new ThicknessAnimation()
            {
                From = fromMargin,
                To = toMargin,
                Duration = new Duration(TimeSpan.FromSeconds(0.15))
            };
            if (callBack != null)
                animation.Completed += callBack;

            panSearchResult.BeginAnimation(MarginProperty, animation);
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            // visible -> collapsed
            SetSearchResultVisible(false, (s, args) =>
            {
                ViewModel.ResetSelectedVoyage();
                ViewModel.SelectedVoyage = null;
            });
        }

        private void TlcVoyage_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            // Moving the current row updates SelectedVoyage only in the Fleet look type; a
            // non-Voyage item, such as null, clears it.
            if (isSelectedVoyageChanging || ViewModel.LookType != ELookType.Fleet)
                return;

            isSelectedVoyageChanging = true;
            if (e.NewItem is Voyage newvalue)
                ViewModel.SelectedVoyage = newvalue;
            else
                ViewModel.SelectedVoyage = null;

            isSelectedVoyageChanging = false;
        }

        private void TlcVoyage_SelectionChanged(object sender, TreeListSelectionChangedEventArgs e)
        {
            // On a selection change, the arrived-voyage rules are applied first, and then the
            // current item is realigned with whatever selection results.
            if (isSelectedVoyageChanging)
                return;

            isSelectedVoyageChanging = true;
            SetSelectedItems();
            SyncCurrentItemWithSelection();
            isSelectedVoyageChanging = false;
        }

        private void BciShowRoute_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // An indeterminate check state does nothing; otherwise route times for the current
            // voyage are shown or hidden to match the check.
            if (!bciShowRoute.IsChecked.HasValue)
                return;

            if (tlcVoyage.CurrentItem is Voyage voyage)
                ViewModel.ShowRouteTime(voyage, bciShowRoute.IsChecked.Value);
        }

        private void BbiManager_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            ManagerClick?.Invoke(sender, e);
        }

        private void BbiCaptainReport_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            CaptainReportClick?.Invoke(sender, e);
        }

        private void BbiVoyageReport_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            VoyageReportClick?.Invoke(sender, e);
        }

        private void BbiFleetStatusReport_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            FleetStatusReportClick?.Invoke(sender, e);
        }
        
        private void BbiDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // With nothing focused, the first row is used; the voyage is deleted only after the
            // user confirms.
            var row = tlvVoyage.FocusedNode;
            if (row == null)
                row = tlvVoyage.GetNodeByRowHandle(0);
            if (!(row.Content is Voyage voyage))
                return;

            if (Framework.ShowConfirmYesNoMessage("SelectedVoyage.Deletion_Title".TryFindResource() as string, Window.GetWindow(this)))
                ViewModel.DeleteVoyage(voyage);
        }

        private void BbiUnshare_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // With several rows selected, every selected Voyage is unshared after one confirmation
            // whose message is formatted with their count, so three selected voyages give a count
            // of 3. Otherwise only the focused row, or the first row, is unshared.
            if (tlcVoyage.SelectedItems.Count > 1)
            {
                var SelectedVoyageList = new List<Voyage>();
                foreach (var item in tlcVoyage.SelectedItems)
                {
                    if (item is Voyage voyage)
                        SelectedVoyageList.Add(voyage);
                }
                var message = "SP.Fleet_MSG.VoyageRouteCommonUnshareAlert".TryFindResource(
                        SelectedVoyageList.Count);
                if (!Framework.ShowConfirmYesNoMessage(message, Window.GetWindow(this)))
                    return;
                ViewModel.UnshareMultiVoyageInformation(SelectedVoyageList);
            }
            else
            {
                var row = tlvVoyage.FocusedNode;
                if (row == null)
                    row = tlvVoyage.GetNodeByRowHandle(0);

                if (!(row.Content is Voyage voyage))
                    return;

                if (!Framework.ShowConfirmYesNoMessage("Common.TableData_Restore_Msg".TryFindResource(), Window.GetWindow(this)))
                    return;

                ViewModel.UnshareVoyageInformation(voyage);
            }
        }

        private void BbiDuplicate_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            var row = tlvVoyage.FocusedNode;
            if (row == null)
                row = tlvVoyage.GetNodeByRowHandle(0);

            if (!(row.Content is Voyage baseVoyage))
                return;

            // The prompt starts filled with the voyage's authorized string. Cancel (null) aborts.
            // The loop ends only when ValidationVessel returns false; a true result shows the
            // invalid-name message and reopens the prompt with the rejected text filled in.
            var copyVesselInfo = ViewModel.GetAuthorizedVoyageString(baseVoyage);
            while (true)
            {
                copyVesselInfo = VoyageRouteCommon.InputCopyVesselInfo(
                    "SelectedVoyage.Duplicate_Title",
                    "SP.Fleet_MSG.CopyVesselInformationInfo",
                    copyVesselInfo, Window.GetWindow(this));

                if (copyVesselInfo == null)
                    return;

                if (!ViewModel.ValidationVessel(copyVesselInfo))
                    break;

                this.ShowInformationMessage("SP.Fleet_MSG.InvalidVesselName");
            }

            ViewModel.DuplicateVessel(baseVoyage, copyVesselInfo);
        }

        private void TlvVoyage_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            // RowDoubleClickEventArgs is passed on as the generic EventArgs of ManagerClick, and
            // only when the current item is a Voyage.
            if (tlcVoyage.CurrentItem is Voyage)
                ManagerClick?.Invoke(sender, e);
        }

        /// <summary>
        /// tlcVoyage(조회결과 TreeListControl)를 혼자 선택한 경우 바로 선택해줌,
        /// tlcVoyage를 다중 선택해서 우클릭한 경우 선택 상태를 유지해줌
        /// </summary>
        private void TlcVoyage_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks that are not inside a grid cell are ignored.
            var cellEditor = FindCellEditor(e.OriginalSource as DependencyObject);

            if (cellEditor == null)
                return;

            // A row that is already selected keeps the whole multi-selection, so the context menu
            // acts on all selected rows; any other row becomes the focused row.
            if (Enumerable.Contains(tlcVoyage.GetSelectedRowHandles(), 
                cellEditor.RowData.RowHandle.Value))
                return;

            tlcVoyage.FocusedRowHandle = cellEditor.RowData.RowHandle.Value;
        }

        private void BbiExtend_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            ExtendClick?.Invoke(sender, e);
        }

        private void BbiComplete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            CompleteClick?.Invoke(sender, e);
        }

        /// <summary>
        /// Walks up the visual tree from source, source included, and returns the nearest
        /// LightweightCellEditor, or null once the root is passed.
        /// </summary>
        internal static DevExpress.Xpf.Grid.LightweightCellEditor FindCellEditor(DependencyObject source)
        {
            while ((source != null) && !(source is DevExpress.Xpf.Grid.LightweightCellEditor))
            {
                source = VisualTreeHelper.GetParent(source);
            }
            return source as DevExpress.Xpf.Grid.LightweightCellEditor;
        }

        private void SetSelectedItems()
        {
            // These rules apply only in VoyageList: an arrived voyage, one with ArriveDate set,
            // can only be selected alone. If the current voyage has arrived it becomes the only
            // selection; otherwise arrived voyages are dropped from the selection. Example:
            // selection A (arrived), B and C with B current leaves B and C.
            if (ViewModel.LookType != ELookType.VoyageList)
                return;

            var currentVoyage = tlcVoyage.CurrentItem as Voyage;

            if (currentVoyage != null && currentVoyage.ArriveDate.HasValue)
            {
                tlcVoyage.UnselectAll();
                tlcVoyage.SelectItem(tlvVoyage.GetNodeByContent(tlcVoyage.CurrentItem).RowHandle);
                if (tlcVoyage.SelectedItems.Count > 1)
                    tlcVoyage.SelectedItems.Remove(tlcVoyage.CurrentItem);
            }
            else
            {
                // The ToList snapshot is needed because UnselectItem changes SelectedItems while
                // the loop is still going through it.
                foreach (var item in tlcVoyage.SelectedItems.Cast<object>().ToList())
                {
                    if (item is Voyage voyage && voyage.ArriveDate.HasValue)
                        tlcVoyage.UnselectItem(tlvVoyage.GetNodeByContent(item).RowHandle);
                }
            }

            // The final selection is always reported to the view model, even when no rule changed
            // it.
            ViewModel.VoyageSelected(tlcVoyage.SelectedItems);
        }

        private void SyncCurrentItemWithSelection()
        {
            // The current item stays put while it is still among the selected rows.
            if (tlcVoyage.SelectedItems.Contains(tlcVoyage.CurrentItem))
                return;

            // Otherwise the primary selected Voyage becomes current and SelectedVoyage. If it is
            // not a Voyage, SelectedVoyage is cleared, and the current item is cleared only when
            // nothing is selected.
            if (tlcVoyage.SelectedItem is Voyage voyage)
            {
                tlcVoyage.CurrentItem = tlcVoyage.SelectedItem;
                ViewModel.SelectedVoyage = voyage;
                return;
            }

            if (tlcVoyage.SelectedItem == null)
                tlcVoyage.CurrentItem = null;

            ViewModel.SelectedVoyage = null;
        }

        private void ShowInformationMessage(string message)
        {
            // Information dialog owned by the window that hosts this control.
            Jaldevo.App.Dialogs.MessageDialog.Show(message, Window.GetWindow(this), Jaldevo.App.Dialogs.MessageDialogType.Information);
        }

        /// <summary>
        /// Called once by the main window after its view model is set.
        /// </summary>
        public void Initialize()
        {
            // DataContext must already hold the MainVM, because the subscription is made on that
            // instance.
            AttachViewModelProperty();
        }
    }
}
