/*
 * A WPF user control that shows a voyage's port rotations in a DevExpress grid and passes edits
 * made there to the `VoyageManagerVM` taken from `DataContext`. Port picks, deletions, ROB values,
 * row moves and add, insert or remove requests each call a view-model method, then refresh the
 * grid and return focus to it. Focus and edit permissions are set column by column for the focused
 * row whenever the current cell changes. Cell colours come from a custom appearance handler. An
 * overlay line follows the last arrived or departed port, kept current by listening to the items
 * collection and to each item's property changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Jaldevo.App.Controls;
using Jaldevo.App.Dialogs;
using Jaldevo.Nvm.Dialogs;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    public partial class VoyageManagerPortControl : UserControl
    {
        // 그리드 header 할당 높이.
        // 해당 높이를 제외한 row 영역에 높이 값.
        private const int HeaderHeight = 42;
        /// <summary>
        /// Height of one grid row, used to move the step status line down by one row for each
        /// visible row above the tracked port.
        /// </summary>
        private const int RowHeight = 21;

        /// <summary>
        /// Background for cells whose values the voyage calculates. It is used for locked cells of
        /// a started voyage and for the distance columns of ports not yet reached.
        /// </summary>
        private readonly System.Windows.Media.Brush calculatedBrush = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#FFEFE5A0");

        /// <summary>
        /// Background for the index cell of a locked row.
        /// </summary>
        private readonly System.Windows.Media.Brush blockedBrush = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#FFB09FCC");


        // Model을 반환하는 프로퍼티.
        private VoyageManagerVM ViewModel => (VoyageManagerVM)DataContext;

        // 항해가 시작됐는지 여부를 반환하는 프로퍼티.
        private bool IsStarted
        {
            get
            {
                // False when there is no data context or no current voyage.
                return ViewModel?.CurrentVoyage?.IsStarted ?? false;
            }
        }

        // 출발항이 있는지 여부를 반환하는 프로퍼티.
        private bool HasStartPort
        {
            get
            {
                // Reads `DataContext` once, so the null check and the read use the same view
                // model.
                VoyageManagerVM viewModel = ViewModel;

                if (viewModel == null)
                    return false;

                return viewModel.HasStartPort;
            }
        }

        // 보고 목록 버튼을 클릭할 때 발생하는 이벤트.
        public event EventHandler ReportListClick;

        // 라우팅 포인트 버튼을 클릭할 때 발생하는 이벤트.
        public event EventHandler RoutingPointClick;

        // 항차 속도 표 버튼을 클릭할 때 발생하는 이벤트.
        public event EventHandler PortConsumptionOptionClick;

        // 항차 속도 입력 값 버튼을 클릭할 때 발생하는 이벤트.
        public event EventHandler SpeedConsumptionOptionClick;

        // ArrivalTime Calendar 버튼을 클릭할 때 발생하는 이벤트.
        public event EventHandler ArrivalCalendarClick;

        // DepartureTime Calendar 버튼을 클릭할 때 발생하는 이벤트.
        public event EventHandler DepartureCalendarClick;

        /// <summary>
        /// When true, the port and speed consumption option buttons do nothing. The default is
        /// false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(VoyageManagerPortControl), new PropertyMetadata(false));

        public VoyageManagerPortControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the drop-down as soon as the in-place editor activates, so the user needs no
        /// second click.
        /// </summary>
        private void PopupBaseEdit_EditorActivated(object sender, RoutedEventArgs e)
        {
            (sender as PopupBaseEdit)?.TryShowPopup();
        }

        private void PortType_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            // Only when the popup closed while the port type column was still current does focus
            // move on to the port column for the next entry.
            if (gPortSection.CurrentColumn == gcPortType)
            {
                gPortSection.CurrentColumn = gcPort;
            }
        }

        private void RaisePortChanged(object value, EventArgs e)
        {
            // Writes the new port and clears the row's distances first, so the refresh and the
            // rotation update both see the new value. The editor is hidden last, which discards
            // rather than posts its text. A null value empties the port cell.
            ClearContentCellsCoordinate(value);

            gPortSection.RefreshData();
            ViewModel.UpdatePortRotations();
            tvPortSection.HideEditor();
        }

        private void SetCurrentCellValue(object value)
        {
            // Targets the focused row and whatever column is current, so callers must have the
            // port column current.
            gPortSection.SetCellValue(
                tvPortSection.FocusedRowHandle,
                (GridColumn)gPortSection.CurrentColumn,
                value);
        }

        private void PortEdit_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            // Only changes typed while the editor holds keyboard focus get the lock check; values
            // set by code pass through unchecked.
            if (((PortEdit)sender).IsKeyboardFocusWithin == false)
            {
                return;
            }

            RaisePortChanging(e);
        }

        private void PortEdit_PortDeleting(object sender, EventArgs e)
        {
            // Reached from the editor's delete request and from the Delete or Backspace key on the
            // port column. A row with no port is left alone.
            PortRotation portItem = (PortRotation)gPortSection.GetFocusedRow();

            if (portItem.Port == null)
                return;

            // The editor is closed before the confirmation dialog opens, so the dialog does not
            // sit over an open cell.
            tvPortSection.HideEditor();

            if (MessageDialog.Confirm(GetPortDeleteMsg(portItem), Window.GetWindow(this)) == false)
                return;

            // The view model clears its focused port first; `RaisePortChanged(null)` then empties
            // the port cell and both distance cells.
            ViewModel.ClearFocusedPort();

            RaisePortChanged(null, e);
        }

        private string GetPortDeleteMsg(PortRotation portItem)
        {
            return $"Do you want to delete {portItem.Port.Name}?";
        }

        /// <summary>
        /// Hooks the cell's port button, whose picked port or coordinate goes to the focused cell.
        /// The button is a type of this assembly, so the cell template can't name its handler.
        /// </summary>
        private void PortEdit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first keeps one subscription per button, because `Loaded` can fire
            // more than once for the same element.
            foreach (PortEditButton button in ((PortEdit)sender).Buttons.OfType<PortEditButton>())
            {
                button.PortSelected -= PortEditButton_PortChanged;
                button.PortSelected += PortEditButton_PortChanged;
            }
        }

        private void PortEditButton_PortChanged(object sender, EditValueChangedEventArgs e)
        {
            // Wraps the picked value in changing-style arguments so it goes through the same lock
            // check as typed input.
            EditValueChangingEventArgs args = new EditValueChangingEventArgs(e.OldValue, e.NewValue);

            RaisePortChanging(args);

            // On a locked row the pick is cancelled and nothing is written.
            if (args.IsCancel == false)
            {
                RaisePortChanged(e.NewValue, e);
            }
        }

        private void PortEdit_CoordinateCanceled(object sender, EventArgs e)
        {
            // Discards the open editor without writing a value when coordinate entry is abandoned.
            tvPortSection.HideEditor();
        }

        private void Rob_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Handles ROB edits only. The bunker type is read from the current column's `Tag`,
            // parsed without regard to case; columns whose tag is not a `BunkerType` are ignored.
            if ((sender is GeneralSpinEdit generalSpinEdit) == false)
                return;

            // Ignores value changes made without the user typing in the editor, such as values
            // loaded into the grid.
            if (generalSpinEdit.IsKeyboardFocusWithin == false)
                return;

            if (Enum.TryParse(gPortSection.CurrentColumn.Tag.ToString(), true, out BunkerType bunkerType) == false)
                return;

            // The view model addresses rows by visible index, not by grid row handle.
            int index = gPortSection.GetRowVisibleIndexByHandle(tvPortSection.FocusedRowHandle);
            // The column's membership in the arrival ROB band decides arrival ROB versus departure
            // ROB. A null new value is passed on as-is.
            bool isArrivalRob = gbArrivalRob.Columns.Contains(gPortSection.CurrentColumn);

            ViewModel.UpdateRob(index, isArrivalRob, bunkerType, (double?)e.NewValue);
        }

        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            RaiseGridButtonEventAndKeepFocus(() => ViewModel.ClearPorts());
        }

        private void BtnAppend_Click(object sender, RoutedEventArgs e)
        {
            RaiseGridButtonEventAndKeepFocus(() => ViewModel.AppendPort());
        }

        private void BtnInsert_Click(object sender, RoutedEventArgs e)
        {
            RaiseGridButtonEventAndKeepFocus(() => ViewModel.InsertPort());
        }

        private void BtnRemove_Click(object sender, RoutedEventArgs e)
        {
            RaiseGridButtonEventAndKeepFocus(() => ViewModel.RemovePort());
        }

        private void RaiseGridButtonEventAndKeepFocus(Action action)
        {
            // Remembers the current column, posts any open edit to the data before the action
            // changes rows, runs the action, then restores the column. The `finally` block
            // refreshes and refocuses the grid even if the action throws.
            try
            {
                GridColumn focusedColumn = (GridColumn)gPortSection.CurrentColumn;

                // `CloseEditor` saves the editor's value, unlike `HideEditor`, so a half-typed
                // entry is not lost when rows shift.
                tvPortSection.CloseEditor();

                action();

                // If the action left focus on a locked cell, for example a completed row of a
                // started voyage, the port column becomes current, since it is never locked.
                gPortSection.CurrentColumn = IsLockedCell(focusedColumn, tvPortSection.FocusedRowHandle) ? gcPort : focusedColumn;
            }
            finally
            {
                gPortSection.RefreshData();
                gPortSection.Focus();
            }
        }

        private void BtnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            // The target handle is one less than the focused handle; `BtnMoveDown_Click` adds one
            // instead.
            RaiseFocusedRowMove(tvPortSection.FocusedRowHandle - 1);
        }

        private void BtnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            RaiseFocusedRowMove(tvPortSection.FocusedRowHandle + 1);
        }

        private void RaiseFocusedRowMove(int newRowHandle)
        {
            // Both handles are turned into visible indexes for the view model. Equal indexes mean
            // there is nothing to move.
            int currentRowIndex = gPortSection.GetRowVisibleIndexByHandle(tvPortSection.FocusedRowHandle);
            int targetRowIndex = gPortSection.GetRowVisibleIndexByHandle(newRowHandle);

            if (currentRowIndex == targetRowIndex)
                return;

            bool rowChanged = false;
            try
            {
                ViewModel.MovePort(currentRowIndex, targetRowIndex);

                // Focus follows the moved row only when `MovePort` returned normally. Otherwise
                // the grid is refreshed and focused without moving the focused row.
                rowChanged = true;
            }
            finally
            {
                gPortSection.RefreshData();

                if (rowChanged)
                    tvPortSection.FocusedRowHandle = newRowHandle;

                gPortSection.Focus();
            }
        }

        private void BtnReportList_Click(object sender, RoutedEventArgs e)
        {
            // The editor is committed before the host handles the event, so the host sees current
            // values.
            RaiseGridButtonEventAndKeepFocus(() => ReportListClick?.Invoke(sender, e));
        }

        private void BtnRoutingPoint_Click(object sender, RoutedEventArgs e)
        {
            RaiseGridButtonEventAndKeepFocus(() => RoutingPointClick?.Invoke(sender, e));
        }

        private void BtnPortConsumptionOption_Click(object sender, RoutedEventArgs e)
        {
            // Read-only mode blocks this button and the speed consumption button; the report list
            // and routing point buttons stay active.
            if (IsReadOnly)
                return;

            RaiseGridButtonEventAndKeepFocus(() => PortConsumptionOptionClick?.Invoke(sender, e));
        }

        private void BtnSpeedConsumptionOption_Click(object sender, RoutedEventArgs e)
        {
            if (IsReadOnly)
                return;

            RaiseGridButtonEventAndKeepFocus(() => SpeedConsumptionOptionClick?.Invoke(sender, e));
        }

        private void GPortSection_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks on arrival or departure cells open calendars instead of in-place editors.
            // Clicks elsewhere pass to the grid as usual.
            TableViewHitInfo hitInfo = tvPortSection.CalcHitInfo(e.OriginalSource as DependencyObject);

            if (hitInfo.InRowCell == false)
                return;

            PortRotation portItem = (PortRotation)gPortSection.GetRow(hitInfo.RowHandle);

            if (hitInfo.Column == gcArrival)
            {
                // The row itself decides, against the current voyage, whether its arrival time may
                // be edited. If not, the click goes to the grid.
                if (portItem.CanEditArrival(ViewModel.CurrentVoyage) == false)
                    return;

                // Marking the click handled keeps the grid from acting on it before the calendar
                // event is raised.
                e.Handled = true;

                RaiseGridButtonEventAndKeepFocus(() => ArrivalCalendarClick?.Invoke(sender, e));
                return;
            }

            if (hitInfo.Column == gcDeparture)
            {
                if (portItem.CanEditDeparture(ViewModel.CurrentVoyage) == false)
                    return;

                e.Handled = true;

                RaiseGridButtonEventAndKeepFocus(() => DepartureCalendarClick?.Invoke(sender, e));
            }
        }

        private void TvPortSection_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete or Backspace outside edit mode clears the current cell. While an editor is
            // open, the keys act on the editor's text.
            if (e.Key != Key.Delete && e.Key != Key.Back)
                return;

            if (tvPortSection.IsEditing)
                return;

            // Columns that `ChangeColumnStatus` made non-editable ignore the keys.
            if (gPortSection.CurrentColumn == null || gPortSection.CurrentColumn.AllowEditing == DefaultBoolean.False)
                return;

            if (gPortSection.CurrentColumn == gcPort)
            {
                // The port column goes through the confirmed deletion path, which also clears the
                // row's distances.
                PortEdit_PortDeleting(sender, e);
            }
            else if (gPortSection.CurrentColumn == gcPortConsumptionOption ||
                     gPortSection.CurrentColumn == gcSpeedConsumptionOption ||
                     gPortSection.CurrentColumn == gcArrival ||
                     gPortSection.CurrentColumn == gcDeparture)
            {
                // Option and time columns are changed only through their buttons and calendars, so
                // the keys leave them untouched.
                return;
            }
            else if (gPortSection.CurrentColumn == gcPortType)
            {
                // A port type can be cleared only while the row has no port.
                if (gPortSection.GetFocusedRowCellValue(gcPort) != null)
                    return;

                gPortSection.SetFocusedRowCellValue(gcPortType, null);
            }
            else
            {
                gPortSection.SetFocusedRowCellValue((GridColumn)gPortSection.CurrentColumn, null);
            }

            // Each branch that gets here marks the key handled, including the port column when the
            // user declines the deletion.
            e.Handled = true;

            gPortSection.RefreshRow(tvPortSection.FocusedRowHandle);
        }

        private void GPortSection_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            ChangeColumnStatus();
        }

        private void GPortSection_CurrentColumnChanged(object sender, CurrentColumnChangedEventArgs e)
        {
            ChangeColumnStatus();
        }

        private void ChangeColumnStatus()
        {
            // Focus and edit flags apply to a whole column, so they are recomputed for the focused
            // row each time the current row or column changes. Locked cells become unfocusable and
            // disabled cells uneditable.
            if (ViewModel == null)
                return;

            foreach (GridColumn item in tvPortSection.VisibleColumns)
            {
                item.AllowFocus = IsLockedCell(item, tvPortSection.FocusedRowHandle) == false;

                item.AllowEditing = IsDisabledCell(item, tvPortSection.FocusedRowHandle) ? DefaultBoolean.False : DefaultBoolean.True;
            }
        }

        private bool IsDisabledCell(GridColumn column, int rowHandle)
        {
            // The row's visible index is compared with the voyage's current port index.
            int rowIndex = gPortSection.GetRowVisibleIndexByHandle(rowHandle);

            PortRotation portItem = (PortRotation)gPortSection.GetRow(rowHandle);

            if (portItem == null)
                return false;

            // A port cell is disabled only after the current port and only once that row has
            // arrived or departed. A missing row disables nothing.
            if (column == gcPort)
            {
                if (rowIndex > ViewModel.CurrentPortIndex)
                    return portItem.IsArrived || portItem.IsDeparted;

                return false;
            }
            else if (column == gcPortConsumptionOption)
            {
                // The consumption option and report list columns are never edited in place.
                return true;
            }
            else if (column == gcSpeedConsumptionOption ||
                column == gcReportList)
            {
                return true;
            }

            return false;
        }

        private void TvPortSection_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            // Rows that are not `PortRotation` items keep the default look.
            PortRotation portItem = gPortSection.GetRow(e.RowHandle) as PortRotation;
            if (portItem == null)
                return;

            int index = gPortSection.GetRowVisibleIndexByHandle(e.RowHandle);

            if (e.Property == TextBlock.BackgroundProperty)
            {
                // A focused cell keeps the grid's focus highlight while the grid holds keyboard
                // focus and no earlier handler has set its colour.
                if (e.SelectionState == SelectionState.Focused && e.Handled == false && gPortSection.IsKeyboardFocusWithin)
                    return;

                SetCellBackground(e, portItem, index);
                return;
            }

            if (e.Property == TextBlock.ForegroundProperty)
            {
                SetCellForeground(e, portItem, index);
            }
        }

        private void SetCellBackground(CustomCellAppearanceEventArgs e, PortRotation item, int index)
        {
            // True when the voyage holds a rotation at this row's visible index.
            bool HasPortRotationAtIndex()
            {
                return ViewModel?.CurrentVoyage?.GetPortRotation(index, false) != null;
            }

            // Locked cells get the locked brush, then `calculatedBrush` where the column holds a
            // value the voyage computes. The result is always marked handled.
            if (IsLockedCell((GridColumn)e.Column, e.RowHandle))
            {
                // Whether this row has a port, read from the port cell of the same row.
                bool hasPort = (IPort)gPortSection.GetCellValue(e.RowHandle, gcPort) != null;

                e.Result = VoyageManagerBrushes.LockedCell;

                if (e.Column == gcIndex)
                {
                    e.Result = blockedBrush;
                }
                else if (e.Column == gcPortType || e.Column == gcPort)
                {
                    // Position-port rows show their type and port as calculated once a start port
                    // exists.
                    if (item != null && item.IsPositionPort && HasStartPort)
                    {
                        e.Result = calculatedBrush;
                    }
                }
                else if (IsStarted && HasStartPort)
                {
                    // ECA distance, sea and initial speed count as calculated for any row that has
                    // a port and a matching rotation.
                    if (e.Column == gcEcaDistance ||
                        e.Column == gcSea ||
                        e.Column == gcInitialSpeed)
                    {
                        if (hasPort && HasPortRotationAtIndex())
                        {
                            e.Result = calculatedBrush;
                        }
                    }
                    else if (gbSpeedInfo.Columns.Contains(e.Column) ||
                        gbSailingTime.Columns.Contains(e.Column))
                    {
                        // Speed and sailing time columns are calculated only for ports that are
                        // not fixed in the voyage.
                        if (hasPort &&
                            HasPortRotationAtIndex() &&
                            ViewModel?.CurrentVoyage?.IsFixedPort(item) == false)
                        {
                            e.Result = calculatedBrush;
                        }
                    }
                    else if (gbPerformInfo.Columns.Contains(e.Column) ||
                        gbArrivalRob.Columns.Contains(e.Column) ||
                        gbPortConsumption.Columns.Contains(e.Column) ||
                        gbSeaConsumption.Columns.Contains(e.Column))
                    {
                        // Performance, arrival ROB and consumption columns also exclude position
                        // ports.
                        if (hasPort &&
                            item != null &&
                            item.IsPositionPort == false &&
                            HasPortRotationAtIndex() &&
                            ViewModel?.CurrentVoyage?.IsFixedPort(item) == false)
                        {
                            e.Result = calculatedBrush;
                        }
                    }
                    else if (gbDepartureRob.Columns.Contains(e.Column))
                    {
                        // Departure ROB accepts a position port even without a rotation at that
                        // index.
                        if (hasPort &&
                            ((item != null && item.IsPositionPort) || HasPortRotationAtIndex()) &&
                            ViewModel?.CurrentVoyage?.IsFixedPort(item) == false)
                        {
                            e.Result = calculatedBrush;
                        }
                    }
                    else if (e.Column == gcIdle)
                    {
                        // Idle time counts as calculated for ports that are not of the `Normal`
                        // type.
                        if (hasPort && (item == null || item.PortType != PortRotationType.Normal))
                        {
                            e.Result = calculatedBrush;
                        }
                    }
                    else if (e.Column == gcWork)
                    {
                        if (hasPort && item != null && item.HasCargoWork)
                        {
                            e.Result = calculatedBrush;
                        }
                    }
                    else if (e.Column == gcArrival)
                    {
                        if (hasPort && (item == null || item.IsPositionPort == false || HasPortRotationAtIndex()))
                        {
                            e.Result = calculatedBrush;
                        }
                    }
                    else if (e.Column == gcDeparture)
                    {
                        if (hasPort)
                        {
                            e.Result = calculatedBrush;
                        }
                    }
                }

                // Marked handled even when only the locked brush applies, so no later colouring
                // replaces it.
                e.Handled = true;
                return;
            }

            if (e.Column == gcPort)
            {
                // Unlocked port cells that `IsDisabledCell` rejects are shaded as disabled.
                if (IsDisabledCell(gcPort, e.RowHandle))
                {
                    e.Result = VoyageManagerBrushes.DisabledPort;

                    e.Handled = true;
                }
            }
            else if (e.Column == gcSpeedConsumptionOption)
            {
                SpeedType? speedType = item.SpeedType;

                // With no speed type chosen, the option cell keeps its default look.
                if (speedType.HasValue == false)
                    return;

                VesselConsumption consumption = ViewModel.CurrentVoyage.Vessel.Consumption;

                // Flags the speed option cell when the vessel has no consumption data for the
                // chosen speed type.
                if (consumption.GetSpeedConsumption(speedType.Value).IsEmpty)
                {
                    e.Result = VoyageManagerBrushes.MissingConsumption;

                    e.Handled = true;
                }
            }
            else if (e.Column == gcDistance || e.Column == gcEcaDistance)
            {
                // Distances of ports not yet reached are shown as calculated values.
                if (item.IsArrived == false)
                {
                    e.Result = calculatedBrush;

                    e.Handled = true;
                }
            }
        }

        private void SetCellForeground(CustomCellAppearanceEventArgs e, PortRotation item, int index)
        {
            double? previousDistance;
            double? currentDistance;

            if (e.Column == gcDistance)
            {
                // Text turns the changed-distance colour when a distance differs from its original
                // value and the port is not yet reached. For example, `Distance` 120 against
                // `OriginalDistance` 100 is coloured, while 100 against 100 is not.
                currentDistance = item.Distance;
                previousDistance = item.OriginalDistance;

                // Nullable equality: two nulls count as unchanged, but null against a number
                // counts as changed.
                if (currentDistance == previousDistance || item.IsArrived)
                    return;

                e.Result = VoyageManagerBrushes.ChangedDistance;

                e.Handled = true;
                return;
            }
            else if (e.Column == gcEcaDistance)
            {
                currentDistance = item.EcaDistance;
                previousDistance = item.OriginalEcaDistance;

                if (currentDistance == previousDistance || item.IsArrived)
                    return;

                e.Result = VoyageManagerBrushes.ChangedDistance;

                e.Handled = true;
                return;
            }

            if (e.Column == gcArrival)
            {
                // The fixed check runs first, so a fixed time that is also delayed shows as fixed.
                if (item.IsArrivalTimeFixed)
                {
                    e.Result = VoyageManagerBrushes.FixedTime;

                    e.Handled = true;
                    return;
                }

                if (item.IsArrivalDelayed)
                {
                    e.Result = VoyageManagerBrushes.DelayedTime;

                    e.Handled = true;
                }

                return;
            }

            if (e.Column == gcDeparture)
            {
                if (item.IsDepartureTimeFixed)
                {
                    e.Result = VoyageManagerBrushes.FixedTime;

                    e.Handled = true;
                    return;
                }

                if (item.IsDepartureDelayed)
                {
                    e.Result = VoyageManagerBrushes.DelayedTime;

                    e.Handled = true;
                }
            }
        }

        public void Refresh()
        {
            // Saves the focused row and column, steps focus through row handles 0 to
            // `VisibleRowCount - 1`, then restores both and reloads the data.
            int focusedRowHandle = tvPortSection.FocusedRowHandle;
            ColumnBase focusedColumn = gPortSection.CurrentColumn;

            for (var rowHandle = 0; rowHandle < gPortSection.VisibleRowCount; rowHandle++)
            {
                tvPortSection.FocusedRowHandle = rowHandle;
            }

            tvPortSection.FocusedRowHandle = focusedRowHandle;

            gPortSection.CurrentColumn = focusedColumn;

            gPortSection.RefreshData();
        }

        public void SetFocus()
        {
            // An empty grid only receives focus.
            gPortSection.Focus();

            PortRotation item = gPortSection.GetRow(0) as PortRotation;

            if (item == null)
                return;

            gPortSection.CurrentColumn = gcPort;

            // 첫번째 Port에 IsFocused 설정.
            tvPortSection.FocusedRowHandle = item.IsCustomStartPort ? 1 : 0;
        }

        private void GPortSection_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            // Redraws the status line for the new source, moves the collection and item handlers
            // from the old collection to the new one, and leaves sources that are not
            // `ObservableCollection` unwatched.
            DrawStepStatusLine();

            if (e.OldItemsSource is ObservableCollection<PortRotation> oldItemsSource)
            {
                oldItemsSource.CollectionChanged -= OnItemsSourceCollectionChanged;

                foreach (var item in oldItemsSource)
                {
                    item.PropertyChanged -= OnPortPropertyChanged;
                }
            }

            if (!(e.NewItemsSource is ObservableCollection<PortRotation> itemsSource))
                return;

            // Removing before adding keeps each handler attached once if the same collection is
            // set again.
            itemsSource.CollectionChanged -= OnItemsSourceCollectionChanged;
            itemsSource.CollectionChanged += OnItemsSourceCollectionChanged;

            foreach (var item in itemsSource)
            {
                item.PropertyChanged -= OnPortPropertyChanged;
                item.PropertyChanged += OnPortPropertyChanged;
            }
        }

        private void OnPortPropertyChanged(object s, PropertyChangedEventArgs args)
        {
            // Only the `PortItem` and `Status` changes move the status line.
            if (args.PropertyName == "PortItem" || args.PropertyName == "Status")
            {
                DrawStepStatusLine();
            }
        }

        private void OnItemsSourceCollectionChanged(object s, NotifyCollectionChangedEventArgs args)
        {
            // Unsubscribing then resubscribing every item gives newly added items one handler and
            // leaves existing ones with one.
            DrawStepStatusLine();

            if (s is ObservableCollection<PortRotation> items)
            {
                foreach (var item in items)
                {
                    item.PropertyChanged -= OnPortPropertyChanged;
                    item.PropertyChanged += OnPortPropertyChanged;
                }
            }

            // Refreshing is skipped while the port cell editor is open.
            if (IsPortEditing == false)
            {
                gPortSection.RefreshData();
            }
        }

        private void DrawStepStatusLine()
        {
            // The line follows the last port in collection order that has arrived or departed.
            // With none, both markers are hidden.
            PortRotation portItem = GetLastUpdatedPort();

            if (portItem == null)
            {
                gDepartureUpdated.Visibility = Visibility.Hidden;
                gArrivalUpdated.Visibility = Visibility.Hidden;
                return;
            }

            // 현재 VoyageNode를 찾아 Visible index 반환.
            int index = portItem.IsStartPort
                ? gPortSection.GetRowHandleByListIndex(ViewModel.CurrentPortIndex)
                : gPortSection.VisibleItems.IndexOf(portItem);

            // 반환한 visible index 기준 line 스타일 지정.
            gStepStatus.Margin = new Thickness(11, 20 + 43 + index * RowHeight, 11, 11);

            // 도착이나 출발 현황을 표시.
            if (portItem.IsDeparted)
            {
                gArrivalUpdated.Visibility = Visibility.Hidden;
                gDepartureUpdated.Visibility = Visibility.Visible;
                return;
            }

            if (portItem.IsArrived)
            {
                gArrivalUpdated.Visibility = Visibility.Visible;
                gDepartureUpdated.Visibility = Visibility.Hidden;
            }
        }

        private void ComboBox_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            // Any combo popup closing triggers the full `Refresh`.
            Refresh();
        }

        private void CbTimeType_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Only user changes count, and not the first value assigned when the old value was
            // null.
            if (cbTimeType.IsKeyboardFocusWithin == false)
                return;

            if (e.OldValue == null)
                return;

            ViewModel.SetTimeUnitTypeForDefault((TimeUnitType)e.NewValue);
        }

        public void CloseEditor()
        {
            // Lets the host post the open cell edit to the data.
            gPortSection.View.CloseEditor();
        }

        private void BtnPrevStep_Click(object sender, RoutedEventArgs e)
        {
            // Rolling back needs at least two arrival or departure reports.
            int reportCountForConfirm = ViewModel.CurrentVoyage.CaptainReports
                .Count(r => r is ArrivalReport || r is DepartureReport);

            if (reportCountForConfirm < 2)
            {
                MessageDialog.Show("Captain Report has already been unconfirmed.", null, MessageDialogType.Warning);
                return;
            }

            // The port to roll back is the last rotation that has arrived.
            PortRotation previousPort = ViewModel.CurrentVoyage.PortRotations
               .LastOrDefault(x => x.IsArrived);

            // The start port can be rolled back only once it has departed.
            if (previousPort.IsStartPort)
            {
                if (previousPort.IsDeparted == false)
                {
                    MessageDialog.Show("Captain Report has already been unconfirmed.", null, MessageDialogType.Warning);
                    return;
                }
            }

            var short_name = previousPort.Port.ShortName;
            var report_name = previousPort.IsDeparted ? "DepartureReport" : "ArrivalReport";
            // Placeholder {1} takes the report name and {0} the port's short name, e.g. "Click
            // ArrivalReport for X to roll back."
            var msg = string.Format("Click {1} for {0} to roll back.\r\nThe following data will be reset.", short_name, report_name);
            // "No" is passed as the dialog's default answer. Only an explicit "Yes" proceeds.
            if (MessageDialog.ShowYesNo(Window.GetWindow(this), msg, "No") != "Yes")
            {
                return;
            }

            // Rolls back, recalculates the voyage, refreshes the summary, then puts focus on the
            // first port row.
            ViewModel.RollbackLastReport();
            ViewModel.RecalculateVoyage();
            ViewModel.RefreshSummary();
            SetFocus();
        }

        private void GPortSection_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            // Outside a rollback, the grid's normal filtering applies.
            if (ViewModel.CurrentVoyage.IsRollingBack == false)
                return;

            // Only the rollback port's row is marked handled, so only its `Visible = false` is
            // applied. Other rows fall back to the grid's normal filtering.
            e.Visible = false;

            if (e.ListSourceRowIndex == ViewModel.CurrentVoyage.RollbackPortIndex)
            {
                e.Handled = true;
            }
        }

        private void ShowStartPositionAsPortButton_Click(object sender, RoutedEventArgs e)
        {
            // This button and the edit button both open the same start port dialog.
            SetStartPort();
        }

        private void RollbackStartPositionButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.RollbackStartPosition();
        }

        private void EditStartPortButtonInfo_Click(object sender, RoutedEventArgs e)
        {
            SetStartPort();
        }

        private void SetStartPort()
        {
            // The dialog is modal and owned by this control's window. Anything other than an
            // explicit OK leaves the voyage unchanged.
            var dlg = new PortInputDialog("Select Start Port.");
            dlg.Owner = Window.GetWindow(this);

            bool? result = dlg.ShowDialog();

            if (result != true)
                return;

            // 출항지 설정.
            ViewModel.SetStartPort(dlg.Port, dlg.PortTime.Value);
            // Refocuses the first port row, which becomes row 1 if a custom start port now
            // occupies row 0.
            SetFocus();
        }

        private void BtnGetDistance_Click(object sender, RoutedEventArgs e)
        {
            // After the view model fills in distances, the grid is reloaded and refocused.
            ViewModel.GetDistance();

            gPortSection.RefreshData();
            gPortSection.Focus();
        }

        private PortRotation GetLastUpdatedPort()
        {
            // Returns null when the source is not an `ObservableCollection<PortRotation>` or no
            // port has arrived or departed.
            ObservableCollection<PortRotation> portRotations = gPortSection.ItemsSource as ObservableCollection<PortRotation>;

            if (portRotations == null)
                return null;

            return portRotations.LastOrDefault(p => p.IsArrived || p.IsDeparted);
        }

        /// <summary>
        /// True while the port cell editor is open.
        /// </summary>
        private bool IsPortEditing => tvPortSection.IsEditing && gPortSection.CurrentColumn == gcPort;

        /// <summary>
        /// Once the voyage has started, the cells of completed port calls hold calculated values
        /// and are locked; the port column always stays reachable.
        /// </summary>
        private bool IsLockedCell(GridColumn column, int rowHandle)
        {
            // Before the voyage starts nothing is locked, and a row handle with no item is never
            // locked.
            if (column == gcPort || !IsStarted)
                return false;

            PortRotation portItem = gPortSection.GetRow(rowHandle) as PortRotation;
            return portItem != null && portItem.IsCompleted;
        }

        /// <summary>
        /// A port change on a locked row is cancelled.
        /// </summary>
        private void RaisePortChanging(EditValueChangingEventArgs e)
        {
            // Applies to both typed ports and ports picked with the cell button.
            if (IsLockedCell((GridColumn)gPortSection.CurrentColumn, tvPortSection.FocusedRowHandle))
                e.IsCancel = true;
        }

        /// <summary>
        /// Writes the new port into the focused cell; the leg distances measured from the old
        /// port's coordinates are cleared so they are recalculated.
        /// </summary>
        private void ClearContentCellsCoordinate(object value)
        {
            // The port is written before the distances are cleared, all in the focused row.
            SetCurrentCellValue(value);
            gPortSection.SetCellValue(tvPortSection.FocusedRowHandle, gcDistance, null);
            gPortSection.SetCellValue(tvPortSection.FocusedRowHandle, gcEcaDistance, null);
        }
    }
}
