/*
 * Manages keyboard focus and batched data updates for four DevExpress grids (vessel info, speed,
 * main, sub) and the borders and editors around them. The constructor makes the info view the
 * last-focused table, so SetFocus can restore a cell before the user has focused anything. Key,
 * popup-close and edit handlers move focus to fixed row and column positions, so editing flows
 * from one grid to the next. BeginUpdate and EndUpdate must be called as a pair so that all four
 * grids refresh together.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    public partial class VoyageManagerControl : UserControl
    {
        /// <summary>
        /// Resolved once per control from application resources, so Application.Current must exist
        /// and the key must be defined when the control is created.
        /// </summary>
        private readonly Brush blockedBrush = (Brush)Application.Current.FindResource("waveBrush");

        public VoyageManagerControl()
        {
            InitializeComponent();

            // Gives the no-argument SetFocus a table to restore even before any grid has been
            // focused.
            LastFocusedTable = tvVesselInfo;
        }

        public void BeginUpdate()
        {
            // Each grid stays suspended until the matching EndDataUpdate, so every BeginUpdate
            // call needs a following EndUpdate.
            gVesselInfo.BeginDataUpdate();
            gVesselSpeed.BeginDataUpdate();
            gVesselMain.BeginDataUpdate();
            gVesselSub.BeginDataUpdate();
        }

        public void EndUpdate()
        {
            gVesselInfo.EndDataUpdate();
            gVesselSpeed.EndDataUpdate();
            gVesselMain.EndDataUpdate();
            gVesselSub.EndDataUpdate();
        }
        
        /// <summary>
        /// 화면에 포커스 지정
        /// </summary>
        public void SetFocus(bool initFocus = false)
        {
            // An initial focus always goes to row handle 1, column 2 of the vessel info grid.
            if (initFocus)
            {
                SelectAndFocus(tvVesselInfo, 1, 2);
            }
            else
            {
                // Re-selects the current row and column before focusing so the cell highlight
                // comes back; the cast assumes the current column is a GridColumn.
                LastFocusedTable.SelectCell(LastFocusedTable.FocusedRowHandle, (GridColumn)LastFocusedTable.Grid.CurrentColumn);
                LastFocusedTable.Focus();
            }
        }

        public void SetFocus(KeyEventArgs e)
        {
            // A missing key event is handled like an initial focus request.
            if (e == null)
            {
                SetFocus(true);
                return;
            }

            //ctrl + shift
            if (e.Key == Key.Tab
             && e.KeyboardDevice.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift))
            {
                // The selected vessel's flags pick the target: with sync off, sub row 2, column 5;
                // with sync on and main empty, sub row 1, column 5; otherwise main row 2, column
                // 6.
                if (!ViewModel.Vessels[ViewModel.SelectedVesselId].IsMainSyncEnabled)
                {
                    SelectAndFocus(tvVesselSub, 2, 5);
                }
                else if (ViewModel.Vessels[ViewModel.SelectedVesselId].IsMainEmpty)
                {
                    SelectAndFocus(tvVesselSub, 1, 5);
                }
                else
                {
                    SelectAndFocus(tvVesselMain, 2, 6);
                }
            }
            else
            {
                // Any other key, including Tab without both modifiers, resets focus to the info
                // grid's first cell.
                SetFocus(true);
            }
        }

        /// <summary>
        /// Set Mv Border Visibility 
        /// </summary>
        public void SetMvBorderVisible(Visibility visibility)
        {
            // Showing the border moves keyboard focus into gcDwt, while hiding it leaves focus
            // where it is.
            bdMv.Visibility = visibility;

            if (visibility == Visibility.Visible)
            {
                gcDwt.Focus();
            }
        }

        public void SetVoyageNameBorderVisible(Visibility visibility)
        {
            // Showing the border puts the caret in the voyage number editor.
            bdVoyageName.Visibility = visibility;

            if (visibility == Visibility.Visible)
            {
                teVoyageNumber.Focus();
            }
        }
        #region event
        /// <summary>
        /// Subscribers are stored in backing delegate fields, so raising this event has to go
        /// through those fields.
        /// </summary>
        public event EditValueChangedEventHandler SpeedConsumptionNameChanged
        {
            add { speedConsumptionNameChangedHandler += value; }
            remove { speedConsumptionNameChangedHandler -= value; }
        }

        public event EditValueChangedEventHandler DraftUnitTypeChanged
        {
            add { draftUnitTypeChangedHandler += value; }
            remove { draftUnitTypeChangedHandler -= value; }
        }

        public event EditValueChangedEventHandler TpcUnitTypeChanged
        {
            add { tpcUnitTypeChangedHandler += value; }
            remove { tpcUnitTypeChangedHandler -= value; }
        }
        #endregion
        #region dependency property
        public bool IsChangingData
        {
            get { return (bool)GetValue(IsChangingDataProperty); }
            set { SetValue(IsChangingDataProperty, value); }
        }

        public bool AllowSpeedConsumptionNameEditing
        {
            get { return (bool)GetValue(AllowSpeedConsumptionNameEditingProperty); }
            set { SetValue(AllowSpeedConsumptionNameEditingProperty, value); }
        }

        public PortDuration EcaDuration
        {
            get { return (PortDuration)GetValue(EcaDurationProperty); }
            set { SetValue(EcaDurationProperty, value); }
        }

        private static void EcaDurationPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Only a PortDuration value refreshes the main and sub grids; setting null leaves
            // their rows as they are.
            if (e.NewValue is PortDuration)
            {
                var control = (VoyageManagerControl)sender;
                control.gVesselMain.RefreshData();
                control.gVesselSub.RefreshData();
            }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        #endregion
        #region private function
        /// <summary>
        /// 셀 값 변경 이벤트 (MV 제외)
        /// </summary>
        private void TableView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Edits in the gcMv column neither raise ValueChanged nor move focus.
            if(e.Column != gcMv)
            {
                ValueChanged?.Invoke(this, e);

                SetFocus();
            }
        }

        private void TeVoyageNumber_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Only a non-empty voyage number hides the border, but focus is restored after every
            // edit.
            if(e.NewValue is string voyageNumber && !string.IsNullOrEmpty(voyageNumber))
                SetVoyageNameBorderVisible(Visibility.Collapsed);

            SetFocus();
        }

        private void ComboBoxEdit_EditorActivated(object sender, RoutedEventArgs e)
        {
            var comboBoxEdit = sender as ComboBoxEdit;

            if (comboBoxEdit == null)
                return;

            // The two unit-type combos open their popup only when they already hold keyboard
            // focus; every other combo opens on each activation.
            if (comboBoxEdit == ceDraftUnitType
             || comboBoxEdit == ceTpcUnitType)
            {
                if (!comboBoxEdit.IsKeyboardFocusWithin)
                    return;
            }

            comboBoxEdit.ShowPopup();
        }
        #endregion
        #region vesselinfo
        /// <summary>
        /// vesselinfo 에서 vsl TYPE을 선택 했을 때 speed loaded 포커스 처리용(기본 포커스 문제점)
        /// </summary>
        private void VesselType_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            // Closing the popup in the gcType column sends focus to row 1, column 1 of the speed
            // grid.
            if (gVesselInfo.CurrentColumn == gcType)
            {
                SelectAndFocus(tvVesselSpeed, 1, 1);
            }
        }
        #endregion
        #region selectandfocus
        private void SelectAndFocus(TableView tableView, int rowHandle, int columnIndex)
        {
            // The column is set before the row handle, so the focused cell lands on both; the
            // index is a position in the Columns collection.
            tableView.Grid.CurrentColumn = tableView.Grid.Columns[columnIndex];
            tableView.FocusedRowHandle = rowHandle;
            tableView.Focus();
        }
        #endregion
        #region vesselmain
        private void BunkerTypeMain_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            if (gVesselMain.IsKeyboardFocusWithin)
            {
                // After a bunker type is chosen in the main grid, moves to the gcMainBallast
                // column, but only while keyboard focus is still inside that grid.
                gVesselMain.CurrentColumn = gcMainBallast;
            }
        }

        private void BtnMainSync_Click(object sender, RoutedEventArgs e)
        {
            // If the main grid already holds data, the user must confirm the merge first, because
            // it cannot be edited afterwards; answering no stops the sync.
            var isMainEmpty = ViewModel.Vessels[ViewModel.SelectedVesselId].IsMainEmpty;

            if (!isMainEmpty)
            {
                if (!this.ShowQuestion("차트 실적을 합산 하시겠습니까? \n합산을 하면 다시 수정하실 수 없습니다."))
                    return;
            }

            // The empty flag is read again after the event is raised, so the focus row follows the
            // state after the sync: 1 if main is still empty, otherwise 2.
            MainSyncClick?.Invoke(this, e);

            //Focus 설정
            SelectAndFocus(tvVesselMain,
                ViewModel.Vessels[ViewModel.SelectedVesselId].IsMainEmpty ? 1 : 2,
                2);

            // View 강제 동기화
            gVesselMain.RefreshData();
        }
        #endregion
        #region vesselsub
        private void BunkerTypeSub_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            if (gVesselSub.IsKeyboardFocusWithin)
            {
                // Mirrors the main grid: after a bunker type is chosen in the sub grid, moves to
                // the gcSubSea column while focus stays inside.
                gVesselSub.CurrentColumn = gcSubSea;
            }
        }
        #endregion
    }
}
