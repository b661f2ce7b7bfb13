/*
 * Handles keyboard navigation, editing shortcuts, unit-type selection, header renaming and cell
 * colouring for the vessel info, speed, sub and main grids. The info and speed table views
 * intercept keys before the grid sees them. Back and Delete clear a cell in row handle 0, Tab and
 * the arrow keys step through cells, and Down passes focus on through focusChangedHandler. Combo,
 * checkbox and button-edit events are turned into handler invocations, and the affected cells or
 * grids are then refreshed. All of this reads shared state from VesselData and its current
 * Condition, and a grid that loses focus is stored as LastFocusedTable.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Jaldevo.App.Controls;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    public partial class VoyageManagerControl : UserControl
    {
        /// <summary>
        /// Back and Delete clear the current cell except in gcMv, but only when no editor is open
        /// and the control is not read-only. Tab without Shift and Right both call
        /// MoveToNextInfoCell. Left from gcType jumps to gcKind, and other Left presses keep
        /// default behaviour.
        /// </summary>
        private void TvVesselInfo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key;
            switch (key)
            {
                case Key.Back:
                case Key.Delete:
                    {
                        // While an editor is open the key must reach it so it can delete
                        // characters, so it is not handled here.
                        if (tvVesselInfo.IsEditing || IsReadOnly) break;

                        e.Handled = true;
                        if (gVesselInfo.CurrentColumn != gcMv)
                        {
                            // Only row handle 0 is cleared.
                            gVesselInfo.SetCellValue(0, gVesselInfo.CurrentColumn, null);
                        }

                        break;
                    }
                case Key.Tab:
                    {
                        // Shift+Tab is left unhandled, so the grid's own backward navigation
                        // applies.
                        if (e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                        {
                            MoveToNextInfoCell(e);
                        }

                        break;
                    }
                case Key.Left:
                    {
                        if (gVesselInfo.CurrentColumn == gcType)
                        {
                            gVesselInfo.CurrentColumn = gcKind;
                            e.Handled = true;
                        }

                        break;
                    }
                case Key.Right:
                    {
                        MoveToNextInfoCell(e);
                        break;
                    }
                case Key.Down:
                    {
                        // With a lookup popup open, Down must stay inside the popup list, so it is
                        // not intercepted.
                        if (IsComboBoxEditPopupOpen(tvVesselInfo)) break;

                        // The key is marked handled before the handler runs, so the grid does not
                        // also move its focused row.
                        e.Handled = true;
                        focusChangedHandler?.Invoke(this, e);
                        break;
                    }
            }
        }

        public void RefreshVessel()
        {
            CommonHelper.RefreshGrid(gVesselInfo);
            CommonHelper.RefreshGrid(gVesselSpeed);
            CommonHelper.RefreshGrid(gVesselSub);
            CommonHelper.RefreshGrid(gVesselMain);
        }

        /// <summary>
        /// ActiveEditor is null when nothing is being edited, so the as-cast yields null and the
        /// method returns false.
        /// </summary>
        private bool IsComboBoxEditPopupOpen(TableView tableView)
        {
            LookUpEditBase lookUpEdit = tableView.ActiveEditor as LookUpEditBase;
            return lookUpEdit != null && lookUpEdit.IsPopupOpen;
        }

        /// <summary>
        /// Sets the result only when the flag is true. Otherwise e.Handled stays false and the
        /// default appearance is used.
        /// </summary>
        private void SetForegroundColor(CustomCellAppearanceEventArgs e, bool isEqual)
        {
            if (isEqual)
            {
                e.Result = UIHelper.Brushes.EditBoxReadOnly;
                e.Handled = true;
            }
        }

        private void SetBackgroundColor(CustomCellAppearanceEventArgs e, bool isValidValue)
        {
            if (isValidValue)
            {
                e.Result = UIHelper.Brushes.Transparent;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns false for appearance queries that have no column. Either background property
        /// counts, since the cell may be asked for either one.
        /// </summary>
        private bool IsBackgroundProperty(CustomCellAppearanceEventArgs e)
        {
            if (e.Column == null) return false;

            if (e.Property == TextBlock.BackgroundProperty ||
                e.Property == Control.BackgroundProperty)
            {
                return true;
            }

            return false;
        }

        private bool IsForegroundProperty(CustomCellAppearanceEventArgs e)
        {
            if (e.Column == null) return false;

            if (e.Property == TextBlock.ForegroundProperty ||
                e.Property == Control.ForegroundProperty)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When the condition is not main speed, the user must confirm first, and cancelling
        /// returns without raising SubSyncClick. IsMainSpeed is read again afterwards because the
        /// handler may have changed it. The refreshed cell in column 1 is on row 0 when it is main
        /// speed and on row 1 otherwise.
        /// </summary>
        private void BtnSubSync_Click(object sender, RoutedEventArgs e)
        {
            bool isMainSpeed = VesselData.VesselData.GetConditionData(VesselData.Condition).IsMainSpeed;
            if (!isMainSpeed && !ShowConfirmMessage(EmbeddedStringTable.Lookup(29761))) return;

            SubSyncClick?.Invoke(this, e);

            isMainSpeed = VesselData.VesselData.GetConditionData(VesselData.Condition).IsMainSpeed;
            TableViewHelper.RefreshCellValue(this, tvVesselSub, isMainSpeed ? 0 : 1, 1);
            CommonHelper.RefreshGrid(gVesselSub);
        }

        /// <summary>
        /// Builds a new two-item list each time the editor initializes, with Feet first and Meter
        /// second.
        /// </summary>
        private void CeDraftUnitType_Initialized(object sender, EventArgs e)
        {
            ObservableCollection<UnitViewItem> draftUnitTypeComboItemSource = new ObservableCollection<UnitViewItem>();
            draftUnitTypeComboItemSource.Add(new UnitViewItem
            {
                Name = "N00243",
                Type = UnitType.Feet
            });
            draftUnitTypeComboItemSource.Add(new UnitViewItem
            {
                Name = "N00242",
                Type = UnitType.Meter
            });
            ceDraftUnitType.ItemsSource = draftUnitTypeComboItemSource;
        }

        /// <summary>
        /// After a popup closes, redraws the row-0 cell of the column paired with that combo.
        /// VisibleIndex is used, so the right cell is found even if columns have been reordered.
        /// </summary>
        private void ComboBoxEdit_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            if (sender == ceDraftUnitType)
            {
                TableViewHelper.RefreshCellValue(this, tvVesselInfo, 0, gcDraft.VisibleIndex);
            }
            else if (sender == ceTpcUnitType)
            {
                TableViewHelper.RefreshCellValue(this, tvVesselInfo, 0, gcTpc.VisibleIndex);
            }
        }

        private void UnitTypeComboBoxEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ComboBoxEdit comboBox = sender as ComboBoxEdit;

            if (comboBox == null) return;

            // Values set while the combo lacks keyboard focus, such as changes from code, do not
            // raise the handlers.
            if (!comboBox.IsKeyboardFocusWithin) return;

            if (e.NewValue == null) return;

            if (comboBox == ceDraftUnitType)
            {
                draftUnitTypeChangedHandler?.Invoke(this, e);
            }
            else if (comboBox == ceTpcUnitType)
            {
                tpcUnitTypeChangedHandler?.Invoke(this, e);
            }
        }

        /// <summary>
        /// The handler runs first and the fix-port consumption is cleared after it. Marking the
        /// event handled stops the checkbox from processing the click itself.
        /// </summary>
        private void CbFixPortConsumption_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            fixPortConsumptionHandler?.Invoke(this, e);
            this.ClearFixPortConsumption();
            e.Handled = true;
        }

        /// <summary>
        /// Commits a new main-speed title when the header editor loses focus, and only for editors
        /// whose Tag is true. If the trimmed text differs from the current title, the handler
        /// receives the old title and the new text. For example, with the title "Eco", typing " Eco
        /// " trims to "Eco", so nothing is raised.
        /// </summary>
        private void BeTabHeader_LostFocus(object sender, RoutedEventArgs e)
        {
            ButtonEdit buttonEdit = sender as ButtonEdit;

            if (buttonEdit == null) return;

            if (!(buttonEdit.Tag is bool isMainSpeed)) return;

            string text = buttonEdit.Text == null ? string.Empty : buttonEdit.Text.Trim();

            if (isMainSpeed != true) return;

            // The title is re-read on every call, so later calls see any change the handler made.
            string GetMainSpeedTitle()
            {
                VesselSpeedItem selectedMainSpeedItem = VesselData.VesselSpeed.GetVesselSpeedItem(VesselData.Condition);
                return selectedMainSpeedItem == null ? null : CommonHelper.ConvertVesselSpeedTitleValue(selectedMainSpeedItem);
            }

            string oldValue = GetMainSpeedTitle();
            if (oldValue != text)
            {
                try
                {
                    speedConsumptionNameChangedHandler?.Invoke(sender, new EditValueChangedEventArgs(GetMainSpeedTitle(), text));

                    // When the text is blank, the editor is reset to whatever title exists after
                    // the handler has run.
                    if (string.IsNullOrEmpty(text))
                    {
                        buttonEdit.EditValue = GetMainSpeedTitle();
                    }
                }
                catch
                {
                    // If the handler throws, the editor goes back to the current title before the
                    // exception is rethrown, so the shown text does not drift from the data.
                    buttonEdit.EditValue = GetMainSpeedTitle();
                    throw;
                }
            }
        }

        private void BeTabHeader_KeyDown(object sender, KeyEventArgs e)
        {
            CommonHelper.RunKeyEvent((UIElement)sender, e, tvVesselInfo, tvVesselSpeed);
        }

        private void GridControl_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            GridControl gridControl = sender as GridControl;
            if (gridControl == null) return;

            if (!(e.NewValue is bool isFocused)) return;
            // Only losing focus triggers this: the view is recorded as LastFocusedTable and the
            // grid is refreshed.
            if (!isFocused)
            {
                this.SaveFocus(gridControl.View);
                CommonHelper.RefreshGrid(gridControl);
            }
        }

        private void SaveFocus(object sender)
        {
            TableView tableView = sender as TableView;

            if (tableView != null)
            {
                LastFocusedTable = tableView;
            }
        }

        /// <summary>
        /// Works like the info-grid handler, but Shift+Tab and Left move backwards, Enter advances
        /// only while an editor is open, and Down always hands focus off because there is no popup
        /// check. Back and Delete may clear any column.
        /// </summary>
        private void TvVesselSpeed_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key;
            switch (key)
            {
                case Key.Back:
                case Key.Delete:
                    {
                        if (tvVesselSpeed.IsEditing || IsReadOnly) break;

                        e.Handled = true;
                        gVesselSpeed.SetCellValue(0, gVesselSpeed.CurrentColumn, null);
                        break;
                    }
                case Key.Tab:
                    {
                        if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                        {
                            MoveToPreviousSpeedCell(e);
                        }
                        else
                        {
                            MoveToNextSpeedCell(e);
                        }

                        break;
                    }
                case Key.Enter:
                    {
                        if (tvVesselSpeed.IsEditing)
                        {
                            MoveToNextSpeedCell(e);
                        }

                        break;
                    }
                case Key.Left:
                    {
                        MoveToPreviousSpeedCell(e);
                        break;
                    }
                case Key.Right:
                    {
                        MoveToNextSpeedCell(e);
                        break;
                    }
                case Key.Down:
                    {
                        e.Handled = true;
                        focusChangedHandler?.Invoke(this, e);
                        break;
                    }
            }
        }

        private void GridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                // Supplies values only on get requests. List row 0 gets the first label and every
                // other row gets the second.
                e.Value = e.ListSourceRowIndex == 0 ? "N00250" : "N00251";
            }
        }

        /// <summary>
        /// Colours the main consumption grid, and only for rows that are
        /// VesselBunkerConsumptionItem. Foreground queries and background queries take separate
        /// paths.
        /// </summary>
        private void TvVesselMain_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            VesselBunkerConsumptionItem bunkerItem = gVesselMain.GetRow(e.RowHandle) as VesselBunkerConsumptionItem;
            if (bunkerItem == null) return;

            VesselSection section = VesselData;
            if (section == null) return;

            if (this.IsForegroundProperty(e))
            {
                // A cell counts as focused only when it has the focused state, no earlier handler
                // has set the result, and the grid holds keyboard focus.
                bool isFocusedCell = e.CellSelectionState == SelectionState.Focused && !e.Handled && gVesselMain.IsKeyboardFocusWithin;
                bool isEqual = isFocusedCell || this.GetFocusedMainCell() == null;
                // For example, if another cell is focused, isEqual is false: row 1 then gets both
                // the foreground and the background treatment, while row 0 gets only the
                // foreground one.
                bool isValidValue = isEqual || e.RowHandle != 1;
                bool isSyncVisible = VesselData.VesselData.GetConditionData(VesselData.Condition).IsSyncVisible;
                bool isLowLight = VesselData.VesselData.IsDisabled;
                if (isEqual == false)
                {
                    SetForegroundColor(e, bunkerItem);
                }

                if (isValidValue == false)
                {
                    SetBackgroundColor(e, bunkerItem);
                }

                // When sync is visible, the text in row 1 is hidden.
                if (isSyncVisible == true && e.RowHandle == 1)
                {
                    HideCellText(e);
                }

                if (isLowLight == true)
                {
                    SetLowLightPattern(e);
                }

                // Returning here keeps foreground queries out of the background logic below.
                return;
            }

            if (!this.IsBackgroundProperty(e))
            {
                return;
            }

            if (ViewHelper.GetViewModel(this).VesselBunkerConsumption == null)
            {
                return;
            }

            VesselDataBunkerConsumption bunkerConsumption = ViewHelper.GetViewModel(this).VesselBunkerConsumption.GetBunkerItem(VesselData.Condition);
            // Row 0 reads the sea consumption and every other row reads the port-mileage
            // consumption.
            VesselDataMainConsumption mainConsumption = e.RowHandle == 0 ? bunkerConsumption.VesselConsumptionSea : bunkerConsumption.VesselConsumptionPortMileage;

            if (mainConsumption == null)
            {
                return;
            }

            this.CalculateConsumptionAndSetColors(e, bunkerItem, mainConsumption);
        }
    }
}
