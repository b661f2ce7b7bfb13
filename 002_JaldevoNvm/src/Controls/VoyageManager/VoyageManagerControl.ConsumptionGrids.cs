/*
 * Sets cell colours and keyboard behaviour for the main and sub bunker consumption grids, and
 * reports edits made in them. During cell drawing, background requests check each row against
 * ReferenceConsumption, and cells of synchronized rows or fixed-consumption vessels are painted
 * with blockedBrush; foreground requests compare the row with the vessel's original data from
 * ViewModel. The key handlers clear cells, steer Tab, Enter, Left and Right between columns, and
 * raise focusChangedHandler on Down so focus can leave the grid. When a grid's consumption is
 * synchronized, focus stays on row 0, and Down leaves the grid from any row. Every handler reads
 * the options from VesselData, so that state must be set before the grids are used.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    public partial class VoyageManagerControl : UserControl
    {
        /// <summary>
        /// Takes the original value for the column being drawn and passes SetForegroundColor
        /// whether the row still equals it. Only the first matching column is handled, and any
        /// other column leaves e untouched. The type test also accepts gcSubType, so it answers for
        /// either grid's type column.
        /// </summary>
        private void SetVesselMainBunkerConsumptionCellForeground(CustomCellAppearanceEventArgs e, VesselBunkerConsumptionItem item, VesselDataMainConsumption originItem)
        {
            if (e.Column == gcMainType || e.Column == gcSubType)
            {
                SetForegroundColor(e, item.BunkerType == originItem.BunkerType);
                return;
            }

            if (e.Column == gcMainIdle)
            {
                SetForegroundColor(e, item.IdleConsumption == originItem.IdleConsumption);
                return;
            }

            if (e.Column == gcMainWork)
            {
                SetForegroundColor(e, item.WorkConsumption == originItem.WorkConsumption);
                return;
            }

            if (e.Column == gcMainBallast)
            {
                SetForegroundColor(e, item.BallastConsumption == originItem.BallastConsumption);
                return;
            }

            if (e.Column == gcMainLaden)
            {
                SetForegroundColor(e, item.LadenConsumption == originItem.LadenConsumption);
                return;
            }
        }

        /// <summary>
        /// Paints the whole cell with blockedBrush whatever column it is in, and sets Handled so
        /// the grid takes Result as the cell's appearance.
        /// </summary>
        private void SetSyncedBackground(CustomCellAppearanceEventArgs e)
        {
            e.Result = blockedBrush;
            e.Handled = true;
        }

        /// <summary>
        /// Only the idle and work columns of either grid are blocked; other columns keep whatever
        /// background earlier steps chose. A column matches at most one of the two tests, so the
        /// missing return changes nothing.
        /// </summary>
        private void SetFixedBackground(CustomCellAppearanceEventArgs e)
        {
            if (e.Column == gcMainIdle || e.Column == gcSubIdle)
            {
                e.Result = blockedBrush;
                e.Handled = true;
            }

            if (e.Column == gcMainWork || e.Column == gcSubWork)
            {
                e.Result = blockedBrush;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The argument is false only when the row's value is zero or below while the reference
        /// value is positive. For example, item idle 0 with reference idle 3.5 gives false, and
        /// item 0 with reference 0 gives true. ReferenceConsumption must be non-null; the sub grid
        /// caller checks this through isCheckable. Ballast and laden exist only in the main grid,
        /// and sea only in the sub grid.
        /// </summary>
        private void SetVesselBunkerConsumptionCellBackground(CustomCellAppearanceEventArgs e, VesselBunkerConsumptionItem item)
        {
            if (e.Column == gcMainIdle || e.Column == gcSubIdle)
            {
                SetBackgroundColor(e, item.IdleConsumption > 0 || ReferenceConsumption.IdleConsumption <= 0);
                return;
            }

            if (e.Column == gcMainWork || e.Column == gcSubWork)
            {
                SetBackgroundColor(e, item.WorkConsumption > 0 || ReferenceConsumption.WorkConsumption <= 0);
                return;
            }

            if (e.Column == gcMainBallast)
            {
                SetBackgroundColor(e, item.BallastConsumption > 0 || ReferenceConsumption.BallastConsumption <= 0);
                return;
            }

            if (e.Column == gcMainLaden)
            {
                SetBackgroundColor(e, item.LadenConsumption > 0 || ReferenceConsumption.LadenConsumption <= 0);
                return;
            }

            if (e.Column == gcSubSea)
            {
                SetBackgroundColor(e, item.SeaConsumption > 0 || ReferenceConsumption.SeaConsumption <= 0);
            }
        }

        /// <summary>
        /// ConsumptionChanged is raised before ValueChanged, so if building its arguments or a
        /// ConsumptionChanged handler throws, ValueChanged is skipped. The exception is marked
        /// handled and passed to OnErrorOccured instead of escaping the grid event.
        /// </summary>
        private void TvConsumption_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                ConsumptionChanged?.Invoke(this, new VesselConsumptionChangeEventArgs(GetChangedConsumptionArea(e), GetChangedConsumption(e)));
                ValueChanged?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                e.Handled = true;
                OnErrorOccured(ex);
            }
        }

        private void TvVesselMain_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            // The options are read from VesselData on every key press with no null check, so this
            // handler needs VesselData to be set.
            bool isSyncMainConsumption = VesselData.Vessel.GetConsumptionOption(VesselData.BunkerType).IsSyncMainConsumption;
            bool isSyncSubConsumption = VesselData.Vessel.GetConsumptionOption(VesselData.BunkerType).IsSyncSubConsumption;
            switch (key)
            {
                case Key.Back:
                case Key.Delete:
                    // Clearing runs only outside an open editor, so Back and Delete still edit
                    // text while typing. Handling the key keeps the grid from acting on it as
                    // well.
                    if (tvVesselMain.IsEditing || IsReadOnly) return;
                    e.Handled = true;
                    gVesselMain.SetCellValue(tvVesselMain.FocusedRowHandle, (GridColumn)gVesselMain.CurrentColumn, null);
                    break;
                case Key.Tab:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        MoveToPreviousMainCell(e, isSyncSubConsumption);
                        return;
                    }

                    MoveToNextMainCell(e, isSyncSubConsumption);
                    break;
                case Key.Enter:
                    // Enter moves on only while a cell editor is open; otherwise the key is left
                    // to the grid.
                    if (tvVesselMain.IsEditing) MoveToNextMainCell(e, isSyncSubConsumption);
                    break;
                case Key.Left:
                    MoveToPreviousMainCell(e, isSyncSubConsumption);
                    break;
                case Key.Right:
                    // Right from the type column skips straight to the ballast column.
                    if (gVesselMain.CurrentColumn == gcMainType)
                    {
                        gVesselMain.CurrentColumn = gcMainBallast;
                        e.Handled = true;
                        return;
                    }

                    MoveToNextMainCell(e, isSyncSubConsumption);
                    break;
                case Key.Down:
                    // Down leaves this grid from the second row, or from any row when main
                    // consumption is synchronized, by raising focusChangedHandler. While a new row
                    // is being added, the grid keeps the key.
                    if ((tvVesselMain.FocusedRowHandle == 1 || isSyncMainConsumption) && !IsAddingNewRow(tvVesselMain))
                    {
                        e.Handled = true;
                        focusChangedHandler?.Invoke(this, e);
                    }

                    break;
            }
        }

        private void TvVesselMain_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            if (VesselData == null) return;
            if (!VesselData.Vessel.GetConsumptionOption(VesselData.BunkerType).IsSyncMainConsumption) return;
            // With main consumption synchronized only row 0 may hold focus, so any focus move is
            // reset to it.
            tvVesselMain.FocusedRowHandle = 0;
            e.Handled = true;
        }

        private void TvVesselSub_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            VesselBunkerConsumptionItem item = gVesselSub.GetRow(e.RowHandle) as VesselBunkerConsumptionItem;
            if (item == null || VesselData == null) return;
            if (IsBackgroundProperty(e))
            {
                // A cell is checked unless it is the focused, not yet handled cell of a grid that
                // has keyboard focus, and only when a reference exists.
                bool isCheckable = (e.CellSelectionState != SelectionState.Focused || e.Handled || !gVesselSub.IsKeyboardFocusWithin) && ReferenceConsumption != null;
                bool isSecondRow = isCheckable && e.RowHandle == 1;
                bool isSyncSubConsumption = VesselData.Vessel.GetConsumptionOption(VesselData.BunkerType).IsSyncSubConsumption;
                bool isFixedConsumption = VesselData.Vessel.IsFixedConsumption;

                // The steps run in order, so synced and fixed blocking overwrite any colour set by
                // the reference checks. For example, on row 1 with sub consumption synchronized,
                // every cell ends with blockedBrush.
                if (isCheckable) SetVesselBunkerConsumptionCellBackground(e, item);
                if (isSecondRow) SetSecondSubConsumptionCellBackground(e, item);
                if (isSyncSubConsumption && e.RowHandle == 1) SetSyncedBackground(e);
                if (isFixedConsumption) SetFixedBackground(e);
                return;
            }

            // Background requests returned above, so only foreground requests are compared with
            // the vessel's original data.
            if (!ShouldCompareWithOrigin(e)) return;
            if (ViewModel.VesselDataConsumption == null) return;
            VesselDataBunkerConsumption originVesselConsumption = ViewModel.VesselDataConsumption.GetBunkerConsumption(VesselData.BunkerType);
            // Row 0 is compared with the original SubConsumption, and every other row with
            // SecondSubConsumption.
            VesselDataSubConsumption originItem = e.RowHandle == 0
                ? originVesselConsumption.SubConsumption
                : originVesselConsumption.SecondSubConsumption;
            if (originItem != null) SetVesselSubBunkerConsumptionCellForeground(e, item, originItem);
        }

        /// <summary>
        /// Works like the main grid's comparison but over the sub grid's type, idle, work and sea
        /// columns; other columns leave e untouched.
        /// </summary>
        private void SetVesselSubBunkerConsumptionCellForeground(CustomCellAppearanceEventArgs e, VesselBunkerConsumptionItem item, VesselDataSubConsumption originItem)
        {
            if (e.Column == gcSubType)
            {
                SetForegroundColor(e, item.BunkerType == originItem.BunkerType);
                return;
            }

            if (e.Column == gcSubIdle)
            {
                SetForegroundColor(e, item.IdleConsumption == originItem.IdleConsumption);
                return;
            }

            if (e.Column == gcSubWork)
            {
                SetForegroundColor(e, item.WorkConsumption == originItem.WorkConsumption);
                return;
            }

            if (e.Column == gcSubSea)
            {
                SetForegroundColor(e, item.SeaConsumption == originItem.SeaConsumption);
                return;
            }
        }

        private void TvVesselSub_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            // Both options are needed, because the sub grid's move helpers take the main and sub
            // sync flags together.
            bool isSyncMainConsumption = VesselData.Vessel.GetConsumptionOption(VesselData.BunkerType).IsSyncMainConsumption;
            bool isSyncSubConsumption = VesselData.Vessel.GetConsumptionOption(VesselData.BunkerType).IsSyncSubConsumption;

            switch (key)
            {
                case Key.Back:
                case Key.Delete:
                    if (tvVesselSub.IsEditing || IsReadOnly) return;
                    e.Handled = true;
                    // Writes null into the focused cell, and the edit reaches
                    // TvConsumption_CellValueChanged like any other edit would.
                    gVesselSub.SetCellValue(tvVesselSub.FocusedRowHandle, (GridColumn) gVesselSub.CurrentColumn, null);
                    break;
                case Key.Tab:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        MoveToPreviousSubCell(e, isSyncMainConsumption, isSyncSubConsumption);
                        return;
                    }

                    MoveToNextSubCell(e, isSyncMainConsumption, isSyncSubConsumption);
                    break;
                case Key.Enter:
                    if (tvVesselSub.IsEditing) MoveToNextSubCell(e, isSyncMainConsumption, isSyncSubConsumption);
                    break;
                case Key.Left:
                    MoveToPreviousSubCell(e, isSyncMainConsumption, isSyncSubConsumption);
                    break;
                case Key.Right:
                    // Right from the type column skips straight to the sea column.
                    if (gVesselSub.CurrentColumn == gcSubType)
                    {
                        gVesselSub.CurrentColumn = gcSubSea;
                        e.Handled = true;
                        return;
                    }

                    MoveToNextSubCell(e, isSyncMainConsumption, isSyncSubConsumption);
                    break;
                case Key.Down:
                    // Down hands focus out from the second row, or from any row when sub
                    // consumption is synchronized, except while a new row is being added.
                    if ((tvVesselSub.FocusedRowHandle == 1 || isSyncSubConsumption) && !IsAddingNewRow(tvVesselSub))
                    {
                        e.Handled = true;
                        focusChangedHandler?.Invoke(this, e);
                    }

                    break;
            }
        }

        private void TvVesselSub_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            if (VesselData == null) return;
            if (!VesselData.Vessel.GetConsumptionOption(VesselData.BunkerType).IsSyncSubConsumption) return;
            // With sub consumption synchronized, focus is pinned to row 0, which is why Down
            // leaves the grid from any row.
            tvVesselSub.FocusedRowHandle = 0;
            e.Handled = true;
        }
    }
}
