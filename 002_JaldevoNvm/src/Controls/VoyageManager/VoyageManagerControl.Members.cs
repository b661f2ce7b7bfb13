using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    /// <summary>
    /// Members the other VoyageManagerControl parts call: the listener fields behind the
    /// explicit events, cell navigation between the four grids and the cell appearance helpers.
    /// </summary>
    public partial class VoyageManagerControl
    {
        private EventHandler ballastSpeedHandler;
        private EventHandler ladenSpeedHandler;
        private EventHandler speedTypeHandler;
        private EventHandler addVesselHandler;
        private EventHandler getVesselSpecHandler;
        private EventHandler fixPortConsumptionHandler;
        private KeyEventHandler focusChangedHandler;
        private EditValueChangedEventHandler speedConsumptionNameChangedHandler;
        private EditValueChangedEventHandler draftUnitTypeChangedHandler;
        private EditValueChangedEventHandler tpcUnitTypeChangedHandler;

        public static readonly DependencyProperty VesselWarningVisibilityProperty =
            DependencyProperty.Register(nameof(VesselWarningVisibility), typeof(Visibility), typeof(VoyageManagerControl), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ConsumptionWarningVisibilityProperty =
            DependencyProperty.Register(nameof(ConsumptionWarningVisibility), typeof(Visibility), typeof(VoyageManagerControl), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Shows the warning mark next to the vessel data (set by the manager window when the
        /// vessel is not valid).
        /// </summary>
        public Visibility VesselWarningVisibility
        {
            get => (Visibility)GetValue(VesselWarningVisibilityProperty);
            set => SetValue(VesselWarningVisibilityProperty, value);
        }

        /// <summary>
        /// Shows the warning mark next to the consumption grids.
        /// </summary>
        public Visibility ConsumptionWarningVisibility
        {
            get => (Visibility)GetValue(ConsumptionWarningVisibilityProperty);
            set => SetValue(ConsumptionWarningVisibilityProperty, value);
        }

        #region Cell navigation

        /// <summary>
        /// From the last vessel info column focus goes to the speed grid; otherwise to the next cell.
        /// </summary>
        private void MoveToNextInfoCell(KeyEventArgs e)
        {
            var context = new InfoKeyDownContext { Owner = this, KeyArgs = e };
            if (HandleVesselInfoKeyDown(ref context))
                return;

            e.Handled = true;
            tvVesselInfo.MoveNextCell();
        }

        private void MoveToNextSpeedCell(KeyEventArgs e)
        {
            var context = new SpeedKeyDownContext { Owner = this, KeyArgs = e };
            if (HandleSpeedLadenKeyDown(ref context))
                return;

            e.Handled = true;
            tvVesselSpeed.MoveNextCell();
        }

        private void MoveToPreviousSpeedCell(KeyEventArgs e)
        {
            var context = new SpeedKeyDownContext { Owner = this, KeyArgs = e };
            HandleSpeedBallastKeyDown(ref context);
            if (e.Handled)
                return;

            e.Handled = true;
            tvVesselSpeed.MovePrevCell();
        }

        private void MoveToNextMainCell(KeyEventArgs e, bool isSyncSubConsumption)
        {
            var state = new MainKeyDownState { Owner = this, KeyArgs = e, isSyncSubConsumption = isSyncSubConsumption };
            if (HandleMainGridKeyDown(ref state))
                return;

            e.Handled = true;
            tvVesselMain.MoveNextCell();
        }

        private void MoveToPreviousMainCell(KeyEventArgs e, bool isSyncSubConsumption)
        {
            var state = new MainKeyDownState { Owner = this, KeyArgs = e, isSyncSubConsumption = isSyncSubConsumption };
            HandleMainTypeKeyDown(ref state);
            if (e.Handled)
                return;

            e.Handled = true;
            tvVesselMain.MovePrevCell();
        }

        private void MoveToNextSubCell(KeyEventArgs e, bool isSyncMainConsumption, bool isSyncSubConsumption)
        {
            var state = new SubKeyDownState { Owner = this, KeyArgs = e, isSyncMainConsumption = isSyncMainConsumption, isSyncSubConsumption = isSyncSubConsumption };
            if (HandleSubGridKeyDown(ref state))
                return;

            e.Handled = true;
            tvVesselSub.MoveNextCell();
        }

        private void MoveToPreviousSubCell(KeyEventArgs e, bool isSyncMainConsumption, bool isSyncSubConsumption)
        {
            var state = new SubKeyDownState { Owner = this, KeyArgs = e, isSyncMainConsumption = isSyncMainConsumption, isSyncSubConsumption = isSyncSubConsumption };
            HandleSubTypeKeyDown(ref state);
            if (e.Handled)
                return;

            e.Handled = true;
            tvVesselSub.MovePrevCell();
        }

        private static GridColumn GetLastColumn(TableView tableView)
        {
            var columns = tableView.Grid.Columns;
            return columns.Count == 0 ? null : columns[columns.Count - 1];
        }

        private static bool IsAddingNewRow(TableView tableView)
        {
            return tableView.FocusedRowHandle == GridControl.NewItemRowHandle;
        }

        /// <summary>
        /// The focused column of the main consumption grid, or null while that grid has no focus.
        /// </summary>
        private object GetFocusedMainCell()
        {
            return gVesselMain.IsKeyboardFocusWithin ? gVesselMain.CurrentColumn : null;
        }

        #endregion

        #region Cell appearance

        private bool CanCustomizeCell(CustomCellAppearanceEventArgs e)
        {
            return IsForegroundProperty(e);
        }

        /// <summary>
        /// Inside an ECA duration the background of the MV column is highlighted.
        /// </summary>
        private bool CanHighlightCell(CustomCellAppearanceEventArgs e)
        {
            return EcaDuration != null && IsBackgroundProperty(e);
        }

        private bool ShouldCompareWithOrigin(CustomCellAppearanceEventArgs e)
        {
            return IsForegroundProperty(e);
        }

        /// <summary>
        /// A synced second row shows no values: its text is transparent.
        /// </summary>
        private void HideCellText(CustomCellAppearanceEventArgs e)
        {
            e.Result = Brushes.Transparent;
            e.Handled = true;
        }

        /// <summary>
        /// Disabled vessel data is drawn with the blocked (wave) pattern.
        /// </summary>
        private void SetLowLightPattern(CustomCellAppearanceEventArgs e)
        {
            e.Result = blockedBrush;
            e.Handled = true;
        }

        /// <summary>
        /// Compares a main grid cell with the stored vessel's row (row 0 the first main fuel,
        /// other rows the second).
        /// </summary>
        private void SetForegroundColor(CustomCellAppearanceEventArgs e, VesselBunkerConsumptionItem item)
        {
            if (ViewModel.VesselDataConsumption == null)
                return;
            VesselDataBunkerConsumption origin = ViewModel.VesselDataConsumption.GetBunkerConsumption(VesselData.BunkerType);
            VesselDataMainConsumption originItem = e.RowHandle == 0 ? origin.MainFirst : origin.MainSecond;
            if (originItem != null)
                SetVesselMainBunkerConsumptionCellForeground(e, item, originItem);
        }

        /// <summary>Marks a cell whose value is missing while the stored vessel has one.</summary>
        private void SetBackgroundColor(CustomCellAppearanceEventArgs e, VesselBunkerConsumptionItem item)
        {
            if (ReferenceConsumption != null)
                SetVesselBunkerConsumptionCellBackground(e, item);
        }

        /// <summary>
        /// Main grid background: a cell is valid when it has a value or the vessel's consumption
        /// for the condition has none.
        /// </summary>
        private void CalculateConsumptionAndSetColors(CustomCellAppearanceEventArgs e, VesselBunkerConsumptionItem item, VesselDataMainConsumption mainConsumption)
        {
            if (e.Column == gcMainBallast)
                SetBackgroundColor(e, item.BallastConsumption > 0 || mainConsumption.BallastConsumption <= 0);
            else if (e.Column == gcMainLaden)
                SetBackgroundColor(e, item.LadenConsumption > 0 || mainConsumption.LadenConsumption <= 0);
            else if (e.Column == gcMainIdle)
                SetBackgroundColor(e, item.IdleConsumption > 0 || mainConsumption.IdleConsumption <= 0);
            else if (e.Column == gcMainWork)
                SetBackgroundColor(e, item.WorkConsumption > 0 || mainConsumption.WorkConsumption <= 0);
        }

        /// <summary>The second sub row is checked against the stored vessel's second generator fuel.</summary>
        private void SetSecondSubConsumptionCellBackground(CustomCellAppearanceEventArgs e, VesselBunkerConsumptionItem item)
        {
            if (ViewModel.VesselDataConsumption == null)
                return;
            VesselDataSubConsumption origin = ViewModel.VesselDataConsumption.GetBunkerConsumption(VesselData.BunkerType).SubSecond;
            if (origin == null)
                return;
            if (e.Column == gcSubSea)
                SetBackgroundColor(e, item.SeaConsumption > 0 || origin.SeaConsumption <= 0);
            else if (e.Column == gcSubIdle)
                SetBackgroundColor(e, item.IdleConsumption > 0 || origin.IdleConsumption <= 0);
            else if (e.Column == gcSubWork)
                SetBackgroundColor(e, item.WorkConsumption > 0 || origin.WorkConsumption <= 0);
        }

        /// <summary>
        /// The stored vessel's consumption of the section's fuel (first main and sub rows), or
        /// null while the voyage has no stored vessel.
        /// </summary>
        private VesselBunkerConsumptionItem ReferenceConsumption
        {
            get
            {
                if (ViewModel.VesselDataConsumption == null || VesselData == null)
                    return null;
                VesselDataBunkerConsumption origin = ViewModel.VesselDataConsumption.GetBunkerConsumption(VesselData.BunkerType);
                return new VesselBunkerConsumptionItem
                {
                    BunkerType = VesselData.BunkerType,
                    BallastConsumption = origin.MainFirst.BallastConsumption,
                    LadenConsumption = origin.MainFirst.LadenConsumption,
                    IdleConsumption = origin.MainFirst.IdleConsumption,
                    WorkConsumption = origin.MainFirst.WorkConsumption,
                    SeaConsumption = origin.SubFirst.SeaConsumption,
                };
            }
        }

        #endregion

        #region Values and messages

        private VesselConsumptionAreaType GetChangedConsumptionArea(CellValueChangedEventArgs e)
        {
            var state = new CellChangeState { Owner = this, CellArgs = e };
            return GetConsumptionArea(ref state);
        }

        private VesselConsumptionItemType GetChangedConsumption(CellValueChangedEventArgs e)
        {
            var state = new CellChangeState { Owner = this, CellArgs = e };
            return GetConsumptionItem(ref state);
        }

        /// <summary>Releases the fixed (speed-independent) consumption of the voyage's vessel.</summary>
        private void ClearFixPortConsumption()
        {
            if (VesselData == null || !VesselData.Vessel.IsFixedConsumption)
                return;
            VesselData.Vessel.IsFixedConsumption = false;
            ViewModel.IsModified = true;
        }

        private void OnErrorOccured(Exception ex)
        {
            MessageBox.Show(Window.GetWindow(this), ex.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private bool ShowQuestion(string message)
        {
            return MessageBox.Show(Window.GetWindow(this), message, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        private bool ShowConfirmMessage(string message)
        {
            return MessageBox.Show(Window.GetWindow(this), message, string.Empty, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
        }

        #endregion
    }
}
