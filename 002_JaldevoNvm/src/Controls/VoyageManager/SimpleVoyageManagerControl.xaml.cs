/*
 * A WPF user control for a voyage's vessel data, shown as a single-row DevExpress grid, with unit
 * combo boxes, a voyage number box, a call sign box, a color picker and an alert list. Edits and
 * button clicks are passed on to the host window as events. Key handling inside the grid raises
 * FocusChanged so the host can move focus out of the control. Every data edit goes through
 * DataChanged, which sets IsModified on the view model held in DataContext once the control has
 * loaded. The grid's cell appearance handler paints in red any value that differs from the stored
 * vessel spec.
 */
namespace Jaldevo.Nvm.Controls.VoyageManager {
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Jaldevo.App.Windows;
    using Jaldevo.Nvm.Dialogs;
    using Jaldevo.Nvm.Types;
    using Jaldevo.Nvm.ViewModel;
    
    
    /// <summary>
    /// SimpleVoyageManagerControl
    /// </summary>
    public partial class SimpleVoyageManagerControl : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// Defaults to false because no metadata is given; when true, the Back and Delete keys do
        /// not clear cells.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(EmbeddedStringTable.Lookup(17377), typeof(bool), typeof(SimpleVoyageManagerControl));
        
        /// <summary>
        /// Raised for grid cell edits in every column except gcMv, with the grid's
        /// CellValueChangedEventArgs as the event args.
        /// </summary>
        public event EventHandler ValueChanged;
        
        public event EventHandler AddVesselClick;
        
        public event EventHandler GetVesselSpecClick;
        
        /// <summary>
        /// The host gets the original key args, so it can tell Right, Down and forward Tab apart
        /// when choosing where focus goes next.
        /// </summary>
        public event KeyEventHandler FocusChanged;
        
        /// <summary>
        /// Raised only for a change made while the combo has keyboard focus and had a previous
        /// value.
        /// </summary>
        public event EditValueChangedEventHandler DraftUnitTypeChanged;
        
        public event EditValueChangedEventHandler TpcUnitTypeChanged;
        
        public SimpleVoyageManagerControl() {
            InitializeComponent();
        }
        
        /// <summary>
        /// Assumes DataContext is a SimpleVoyageManagerVM; any other non-null type makes the cast
        /// throw.
        /// </summary>
        private SimpleVoyageManagerVM ViewModel {
            get { return (SimpleVoyageManagerVM)DataContext; }
        }
        
        public bool IsReadOnly {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        
        /// <summary>
        /// Edits in the gcMv column neither raise ValueChanged nor mark the view model as modified.
        /// </summary>
        private void TvVesselInfo_CellValueChanged(object sender, CellValueChangedEventArgs e) {
            if (e.Column == gcMv)
                return;
            ValueChanged?.Invoke(this, e);
            DataChanged();
        }
        
        private void TvVesselInfo_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Left on gcType jumps to gcKind and is consumed. Right and forward Tab notify the
            // host but are not consumed, so the grid still handles them too.
            switch (e.Key) {
                case Key.Left:
                    if (gVesselInfo.CurrentColumn == gcType) {
                        gVesselInfo.CurrentColumn = gcKind;
                        e.Handled = true;
                    }
                    break;
                case Key.Right:
                    FocusChanged?.Invoke(this, e);
                    break;
                case Key.Down:
                    // While a lookup popup is open, Down is left to the popup so it can move its
                    // selection; otherwise Down is consumed and the host is told.
                    if (IsComboBoxEditPopupOpen(tvVesselInfo))
                        break;
                    e.Handled = true;
                    FocusChanged?.Invoke(this, e);
                    break;
                case Key.Tab:
                    // This matches Shift alone, so Ctrl+Shift+Tab is treated as forward Tab and
                    // notifies the host.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                        break;
                    FocusChanged?.Invoke(this, e);
                    break;
                case Key.Back:
                case Key.Delete:
                    if (tvVesselInfo.IsEditing || IsReadOnly)
                        break;
                    // The key is consumed even on gcMv, where no cell is cleared. Other columns
                    // have their row-0 cell set to null, since the grid holds a single row.
                    e.Handled = true;
                    if (gVesselInfo.CurrentColumn != gcMv)
                        gVesselInfo.SetCellValue(0, gVesselInfo.CurrentColumn, null);
                    break;
            }
        }
        
        /// <summary>
        /// Returns false when no editor is active or when the active editor is not a lookup-type
        /// editor, such as a plain text editor.
        /// </summary>
        private bool IsComboBoxEditPopupOpen(TableView tableView) {
            LookUpEditBase editor = tableView.ActiveEditor as LookUpEditBase;
            if (editor == null)
                return false;
            return editor.IsPopupOpen;
        }
        
        /// <summary>
        /// Fills the draft unit choices in a fixed order: meter first, then feet.
        /// </summary>
        private void CeDraftUnitType_Initialized(object sender, EventArgs e) {
            ObservableCollection<UnitViewItem> items = new ObservableCollection<UnitViewItem>();
            items.Add(new UnitViewItem { Name = EmbeddedStringTable.Lookup(30282), Type = UnitType.Meter });
            items.Add(new UnitViewItem { Name = EmbeddedStringTable.Lookup(19701), Type = UnitType.Feet });
            ceDraftUnitType.ItemsSource = items;
        }
        
        private void ComboBoxEdit_EditorActivated(object sender, RoutedEventArgs e) {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            if (comboBoxEdit == null)
                return;
            // The two unit combos open their popup only while they hold keyboard focus; any other
            // combo editor opens its popup as soon as it activates.
            if ((comboBoxEdit == ceDraftUnitType || comboBoxEdit == ceTpcUnitType) && !comboBoxEdit.IsKeyboardFocusWithin)
                return;
            comboBoxEdit.ShowPopup();
        }
        
        /// <summary>
        /// When a unit popup closes, focus goes back to the matching value cell in row 0 (draft or
        /// TPC), so the user can go on typing the value the unit applies to.
        /// </summary>
        private void ComboBoxEdit_PopupClosed(object sender, ClosePopupEventArgs e) {
            if (sender == ceDraftUnitType)
                SelectAndFocus(0, gcDraft.VisibleIndex);
            else if (sender == ceTpcUnitType)
                SelectAndFocus(0, gcTpc.VisibleIndex);
        }
        
        /// <summary>
        /// Indexes the grid's Columns collection by the position it is given. Focusing the view and
        /// then setting row handle 0 puts the keyboard on that cell.
        /// </summary>
        private void SelectAndFocus(int rowHandle, int columnIndex) {
            tvVesselInfo.Grid.CurrentColumn = tvVesselInfo.Grid.Columns[columnIndex];
            tvVesselInfo.Focus();
            tvVesselInfo.FocusedRowHandle = rowHandle;
        }
        
        private void UnitTypeComboBoxEdit_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            // A null OldValue marks the first assignment, for example from initial binding. That
            // assignment and changes made without keyboard focus raise no event.
            if (comboBoxEdit == null || !comboBoxEdit.IsKeyboardFocusWithin || e.OldValue == null)
                return;
            if (comboBoxEdit == ceDraftUnitType)
                DraftUnitTypeChanged?.Invoke(this, e);
            else if (comboBoxEdit == ceTpcUnitType)
                TpcUnitTypeChanged?.Invoke(this, e);
        }
        
        private void TeVoyageNumber_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            string voyageNumber = e.NewValue as string;
            // A non-empty number hides the voyage-name border; clearing the number does not show
            // it again. The view model is marked modified either way.
            if (voyageNumber != null && !string.IsNullOrEmpty(voyageNumber))
                SetVoyageNameBorderVisible(Visibility.Collapsed);
            DataChanged();
        }
        
        public void SetVoyageNameBorderVisible(Visibility visibility) {
            bdVoyageName.Visibility = visibility;
            // Focusing the voyage number editor lets the user type the missing value at once.
            if (visibility == Visibility.Visible)
                teVoyageNumber.Focus();
        }
        
        private void LbeAlert_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            ListBoxEditItem item = lbeAlert.SelectedItem as ListBoxEditItem;
            if (item == null)
                return;
            string message = item.Content as string;
            if (message == null || string.IsNullOrEmpty(message))
                return;
            
            // Any open alert dialog is closed first, so only one alert message is shown at a time.
            foreach (Window window in Application.Current.Windows.Cast<Window>().Where(x => x is AlertMessageDialog))
                window.Close();
            
            Window owner = Window.GetWindow(this);
            // The mouse position is turned into screen pixels and then into device-independent
            // units. At 144 DPI, which is a scale of 1.5, a screen point (300,150) becomes
            // (200,100).
            Matrix transform = PresentationSource.FromVisual(owner).CompositionTarget.TransformFromDevice;
            Point position = transform.Transform(PointToScreen(e.GetPosition(this)));
            new AlertMessageDialog(message, new WindowPosition(owner, position, WindowPositionType.Default)).Show();
        }
        
        public void SetMvBorderVisible(Visibility visibility) {
            bdMv.Visibility = visibility;
            // When the border is shown, focus moves to the DWT column so the user can fix the
            // vessel data.
            if (visibility == Visibility.Visible)
                gcDwt.Focus();
        }
        
        private void BtnGetVesselSpec_Click(object sender, RoutedEventArgs e) {
            GetVesselSpecClick?.Invoke(this, e);
        }
        
        private void BtnAddVessel_Click(object sender, RoutedEventArgs e) {
            AddVesselClick?.Invoke(this, e);
        }
        
        private void PceVoyageColor_ColorChanged(object sender, RoutedEventArgs e) {
            DataChanged();
        }
        
        private void TeCallSign_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            DataChanged();
        }
        
        private void DataChanged() {
            // Changes raised before the control has loaded, such as from initial binding, do not
            // mark the view model as modified.
            if (IsLoaded)
                ViewModel.IsModified = true;
        }
        
        public void CloseEditor() {
            // Focus is moved to the alert list before the grid's active editor is closed.
            lbeAlert.Focus();
            gVesselInfo.View.CloseEditor();
        }
        
        private void TvVesselInfo_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e) {
            // Only the gcMv column gets a custom background (light yellow); all other backgrounds
            // keep the grid default.
            if (IsBackgroundProperty(e)) {
                if (e.Column == gcMv) {
                    e.Result = Brushes.LightYellow;
                    e.Handled = true;
                }
                return;
            }
            
            // Foreground checks need both VesselData and Voyage.Vessel.Spec. For example, a Dwt of
            // 50000 against a spec Dwt of 52000 is shown in red.
            if (ViewModel.VesselData == null || !IsForegroundProperty(e))
                return;
            
            VesselData vesselData = ViewModel.VesselData;
            VesselSpec vesselSpec = ViewModel.Voyage.Vessel.Spec;
            
            if (e.Column == gcDwt)
                SetForegroundColor(e, vesselData.Dwt == vesselSpec.Dwt);
            else if (e.Column == gcDraft)
                SetForegroundColor(e, vesselData.Draft == vesselSpec.Draft);
            else if (e.Column == gcTpc)
                SetForegroundColor(e, vesselData.Tpc == vesselSpec.Tpc);
            else if (e.Column == gcType)
                SetForegroundColor(e, vesselData.Type == vesselSpec.Type);
            else if (e.Column == gcKind)
                SetForegroundColor(e, vesselData.Kind == vesselSpec.Kind);
            else if (e.Column == gcBuilt)
                SetForegroundColor(e, vesselData.Built == vesselSpec.Built);
        }
        
        private bool IsBackgroundProperty(CustomCellAppearanceEventArgs e) {
            // A null column means the request is not for a cell, so neither background nor
            // foreground handling applies.
            if (e.Column == null)
                return false;
            return e.Property == TextBlock.BackgroundProperty || e.Property == Control.BackgroundProperty;
        }
        
        private bool IsForegroundProperty(CustomCellAppearanceEventArgs e) {
            if (e.Column == null)
                return false;
            return e.Property == TextBlock.ForegroundProperty || e.Property == Control.ForegroundProperty;
        }
        
        private void SetForegroundColor(CustomCellAppearanceEventArgs e, bool isEqual) {
            // Equal values leave the event unhandled, so the grid keeps its default text color.
            if (isEqual)
                return;
            e.Result = Brushes.Red;
            e.Handled = true;
        }

        /// <summary>
        /// Both warning marks are collapsed by default until the host sets them.
        /// </summary>
        public static readonly DependencyProperty InvalidVesselVisibilityProperty =
            DependencyProperty.Register(nameof(InvalidVesselVisibility), typeof(Visibility), typeof(SimpleVoyageManagerControl), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty InvalidVoyageVisibilityProperty =
            DependencyProperty.Register(nameof(InvalidVoyageVisibility), typeof(Visibility), typeof(SimpleVoyageManagerControl), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Shows the warning mark at the vessel data (set by the manager window when it is invalid).
        /// </summary>
        public Visibility InvalidVesselVisibility {
            get => (Visibility)GetValue(InvalidVesselVisibilityProperty);
            set => SetValue(InvalidVesselVisibilityProperty, value);
        }

        /// <summary>
        /// Shows the warning mark at the voyage number (set by the manager window when it is invalid).
        /// </summary>
        public Visibility InvalidVoyageVisibility {
            get => (Visibility)GetValue(InvalidVoyageVisibilityProperty);
            set => SetValue(InvalidVoyageVisibilityProperty, value);
        }
    }
}
