/*
 * Edits a cloned vessel record in a modal WPF window and hands the edited copy back through Item
 * when the dialog closes with true. The constructor clones the vessel and builds the gear list
 * from its equipment text. It then sets the read-only and name-lock state, binds the clone as
 * DataContext and sets the title. SetGearDesc writes the gear grid back into EquipmentDesc before
 * OK, print or mail use Item. The key handlers chain the speed, main and sub consumption grids
 * into one Tab and arrow path, and switching the speed tab fills that tab's empty port values from
 * the SpeedType.None consumption.
 */
namespace Jaldevo.Nvm.Dialogs.Vessel
{
    using Jaldevo.App.Controls;
    using Jaldevo.App.Windows;
    using Jaldevo.Nvm.Controls;
    using Jaldevo.Nvm.Controls.Vessel;
    using Jaldevo.Nvm.Report;
    using Jaldevo.Nvm.Types;
    using Jaldevo.Nvm.Types.Option;
    using Jaldevo.Types;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using System.Linq;
    using DevExpress.XtraPrinting;
    using System.Collections.ObjectModel;

    public partial class VesselDialog : BaseWindow
    {
        #region Dependency properties

        /// <summary>
        /// Fetched once from the application resources in the constructor and used only to paint
        /// the gcSubEmpty column of the sub-consumption grid.
        /// </summary>
        readonly Brush blockedBrush;

        /// <summary>
        /// Registered as attached but read and written through the instance wrapper below; the key
        /// handlers check it before clearing a grid cell with Back or Delete.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.RegisterAttached("IsReadOnly", typeof(bool), typeof(VesselDialog), new PropertyMetadata(false));
        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }

        #endregion

        private ObservableCollection<VesselGearDesc> GearDescList { get; set; }

        public VesselData Item { get; private set; }

        /// <summary>
        /// Item is set before GearDescList is built, because GetVesselGearDescs reads
        /// Item.EquipmentDesc. With no vessel, Item comes from CreateNewVessel.
        /// </summary>
        public VesselDialog(WindowPosition windowPosition, VesselData vessel = null, bool isReadOnly = false)
        {
            blockedBrush = (Brush)Application.Current.Resources["Brush.ContentArea.GradientMiddle"];

            this.InitializeComponent();

            var item = (VesselData)vessel?.Clone();
            if (item == null)
                item = CreateNewVessel();
            Item = item;
            GearDescList = new ObservableCollection<VesselGearDesc>(GetVesselGearDescs(vessel?.Desc));

            // readOnlyFlag comes from the argument or a shared read-only right. isNameLocked also
            // counts any shared right. It also counts a vessel that already has a name while
            // ExpireRemove is MinValue. Example: isReadOnly false, RightType None, ExpireRemove
            // MinValue and VesselName "A" lock the name field but leave the dialog editable.
            var readOnlyFlag = isReadOnly || (vessel != null && vessel.RightType == VesselRightType.ReadOnly);
            var isNameLocked = isReadOnly
                || Item.RightType != VesselRightType.None
                || (Item.ExpireRemove == DateTime.MinValue && !string.IsNullOrEmpty(Item.VesselName));

            // The ExpireRemove == MinValue case hides mailing, printing and the updated-date
            // labels; UpdateTitle uses the same test to pick the plain title.
            if (Item.ExpireRemove == DateTime.MinValue)
            {
                this.btnSendEmail.Visibility = System.Windows.Visibility.Collapsed;
                this.btnPrint.Visibility = System.Windows.Visibility.Collapsed;
                this.lblInform.Visibility = Visibility.Collapsed;
                this.lblUpdatedDate.Visibility = Visibility.Collapsed;
            }
            else
                this.lblUpdatedDate.Content = Item.UpdatedDate.ToString();


            // This needs a passed vessel, so a null vessel with isReadOnly true still shows OK and
            // Send.
            if (vessel != null && readOnlyFlag == true)
            {
                this.btnSendEmail.Visibility = System.Windows.Visibility.Collapsed;
                this.btnOK.Visibility = Visibility.Collapsed;
            }

            // Focus starts on the call sign when the name editor is disabled, since a disabled
            // control cannot take focus.
            if (isNameLocked == true)
            {
                this.gteMv.IsEnabled = false;
                this.teCallSign.Focus();
            }
            else
                this.gteMv.Focus();

            // The editors bind to the clone, so edits reach the caller's object only if the caller
            // takes Item after a true result.
            DataContext = Item;
            this.gcGrid.ItemsSource = GearDescList;
            IsReadOnly = readOnlyFlag;
            UpdateTitle(readOnlyFlag);
            windowPosition.Apply(this);
        }

        /// <summary>
        /// Builds the title in two steps. The base text depends on ExpireRemove and the flag. Then
        /// a shared right appends its prefix, the owner name and the closing text. Example: a
        /// ReadOnly share with flag true gives ReadOnly title + SharedReadOnly + OwnerName +
        /// SharedEnd.
        /// </summary>
        public void UpdateTitle(bool isReadOnly)
        {
            if (Item.ExpireRemove == DateTime.MinValue)
            {
                this.Title = Strings.VesselDialog_Title;
            }
            else if (isReadOnly)
            {
                this.Title = Strings.VesselDialog_Title_ReadOnly;
            }
            else
            {
                this.Title = Strings.VesselDialog_Title_Modify;
            }

            // rights - 0 : none, 1 : read only, 2 : read write
            var rights = Item.RightType;
            switch (rights)
            {
                case VesselRightType.ReadWrite:
                    {
                        this.Title = this.Title + Strings.VesselDialog_Title_SharedReadWrite + Item.OwnerName + Strings.VesselDialog_Title_SharedEnd;
                        break;
                    }
                case VesselRightType.ReadOnly:
                    {
                        this.Title = this.Title + Strings.VesselDialog_Title_SharedReadOnly + Item.OwnerName + Strings.VesselDialog_Title_SharedEnd;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the list from Item.EquipmentDesc. Splitting on both '\r' and '\n' turns each
        /// "\r\n" into an empty entry, which the Where step drops. The "/" lines written by
        /// SetGearDesc and every other line count only if the parsed VesselGearDesc has a UnitType.
        /// </summary>
        IEnumerable<VesselGearDesc> GetVesselGearDescs(string GearDesc)
        {
            var vesselGearDescs = new List<VesselGearDesc>();
            if (!string.IsNullOrEmpty(Item.EquipmentDesc))
            {
                var split = Item.EquipmentDesc.Split('\n', '\r');
                var comp = split.Where(item => !string.IsNullOrEmpty(item));
                foreach (var item in comp)
                {
                    var desc = new VesselGearDesc(item);
                    if (!string.IsNullOrEmpty(desc.UnitType))
                    {
                        vesselGearDescs.Add(desc);
                    }
                }
            }

            return vesselGearDescs;
        }

        /// <summary>
        /// Hides Window.ShowDialog so the owner is set before the window is shown modally; the
        /// result is the DialogResult set by OK (true) or Cancel (false).
        /// </summary>
        public new bool? ShowDialog(Window owner)
        {
            Owner = owner;

            return base.ShowDialog();
        }

        private void WVessel_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
                Close();
        }

        /// <summary>
        /// Enter acts like Tab and moves focus to the next element. It is marked handled so no
        /// later handler also acts on it.
        /// </summary>
        private void DpnlMain_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var element = Keyboard.FocusedElement as UIElement;

                if (element != null)
                {
                    element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Tab or Enter inside the gear grid sends focus back to the gear type combo instead of
        /// moving through the grid rows.
        /// </summary>
        private void GcGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.Enter)
            {
                cbGearType.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Copies the first main consumption into the second for the speed tab now selected. The
        /// tab index is cast straight to SpeedType, so tab order must match the enum order.
        /// </summary>
        private void BtnMainCopy_Click(object sender, RoutedEventArgs e)
        {
            var consumption = Item.GetBunkerConsumption((SpeedType)tcSpeedConsumption.SelectedIndex);

            Copy(consumption.MainSecond, consumption.MainFirst);
            gVesselMain.Focus();
            gVesselSub.Focus();
        }

        private void BtnSubCopy_Click(object sender, RoutedEventArgs e)
        {
            var consumption = Item.GetBunkerConsumption((SpeedType)tcSpeedConsumption.SelectedIndex);

            Copy(consumption.SubSecond, consumption.SubFirst);
            gVesselMain.Focus();
            gVesselSub.Focus();
        }

        /// <summary>
        /// Copies the type and each value field onto the existing target object; the target keeps
        /// its own identity, so its bindings stay attached.
        /// </summary>
        private void Copy(VesselDataMainConsumption target, VesselDataMainConsumption source)
        {
            target.Type = source.Type;

            target.Ballast = source.Ballast;
            target.Laden = source.Laden;
            target.Idle = source.Idle;
            target.Work = source.Work;
        }

        private void Copy(VesselDataSubConsumption target, VesselDataSubConsumption source)
        {
            target.Type = source.Type;

            target.Sea = source.Sea;
            target.Idle = source.Idle;
            target.Work = source.Work;
        }

        /// <summary>
        /// The list is capped at 10 entries and a warning is shown at the cap. Otherwise a row is
        /// built from the four gear editors' current values.
        /// </summary>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            cbGearType.Focus();

            if (GearDescList.Count >= 10)
            {
                this.ShowWarning(Strings.VesselDialog_AddVesselGearError);
                return;
            }

            GearDescList.Add(new VesselGearDesc(
                (string)cbGearType.EditValue,
                Convert.ToDouble(teGearWeight.Value),
                Convert.ToInt32(teGearQuantity.Value),
                (string)cbGearPosition.EditValue));
        }

        /// <summary>
        /// The focused row handle is used as the index into GearDescList, so grid rows must stay in
        /// list order for the right entry to go.
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            cbGearType.Focus();

            if (gcGrid.SelectedItem != null)
            {
                GearDescList.RemoveAt(gvGrid.FocusedRowHandle);
            }
        }


        private void BtnCancel_Click(object sender, RoutedEventArgs e) => this.DialogResult = false;

        /// <summary>
        /// A name of only spaces counts as empty. Name is copied from VesselName and the gear grid
        /// is written into EquipmentDesc before the true result, so the caller gets both.
        /// </summary>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(Item.VesselName?.Trim()))
            {
                this.ShowWarning(Strings.VesselDialog_MessageErrorNull);
                gteMv.Focus();
                return;
            }

            Item.Name = Item.VesselName;
            SetGearDesc();
            this.DialogResult = true;
        }

        /// <summary>
        /// The grid is written into Item first so the report shows unsaved gear edits; Item is the
        /// clone, so Cancel afterwards still leaves the caller's vessel unchanged.
        /// </summary>
        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            SetGearDesc();

            Print(new VesselDetailReport(Item), null);
        }


        /// <summary>
        /// Writes each gear entry as "[type][weight][D][qty][desc]" (the form VesselGearDesc reads) on its own
        /// line, each followed by a "/" line: the dialog reads the lines back, the report the '/' segments.
        /// </summary>
        private void SetGearDesc()
        {
            // Rebuilt from empty on every call, so repeated print or mail calls do not duplicate
            // entries. Example: type "A", weight 1.5, qty 2, desc "x" gives
            // "[A][1.5][D][2][x]\r\n/\r\n". The weight uses the current culture's number format.
            Item.EquipmentDesc = string.Empty;
            using (var items = GearDescList.GetEnumerator())
            {
                while (items.MoveNext())
                {
                    var item = items.Current;
                    Item.EquipmentDesc = $"{Item.EquipmentDesc}[{item.UnitType}][{item.UnitWeight}][D][{item.UnitQty}][{item.UnitDesc}]\r\n/\r\n";
                }
            }
        }

        private void BtnSendEmail_Click(object sender, RoutedEventArgs e)
        {
            // As for print, the gear grid is written into Item first.
            SetGearDesc();
            SendMail(new VesselDetailReport(Item), null, null, ExportFormat.Pdf, true);
        }

        /// <summary>
        /// Opens the combo's drop-down as soon as its in-place editor activates, so one key or
        /// click shows the choices.
        /// </summary>
        private void ComboBoxEdit_EditorActivated(object sender, RoutedEventArgs e)
        {
            var editor = sender as ComboBoxEdit;

            if (editor != null)
                editor.ShowPopup();
        }

        /// <summary>
        /// After a main bunker type is picked, the current column moves to Ballast, but only while
        /// the grid still holds keyboard focus.
        /// </summary>
        private void BunkerTypeMain_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            if (gVesselMain.IsKeyboardFocusWithin)
            {
                gVesselMain.CurrentColumn = gcMainBallast;
            }
        }

        /// <summary>
        /// After a sub bunker type is picked, the current column moves to Sea, but only while the
        /// grid still holds keyboard focus.
        /// </summary>
        private void BunkerTypeSub_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            if (gVesselSub.IsKeyboardFocusWithin)
            {
                gVesselSub.CurrentColumn = gcSubSea;
            }
        }

        /// <summary>
        /// Fills the unbound label column: row 0 gets the main-engine text and every other row gets
        /// the sub-engine text.
        /// </summary>
        private void GridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                if (e.ListSourceRowIndex == 0)
                {
                    e.Value = Convert.ToString("Main Engine Consupmtion");
                }
                else
                {
                    e.Value = Convert.ToString("Sub Engine Consupmtion");
                }
            }
        }

        /// <summary>
        /// Only the background of gcSubEmpty is replaced. Setting Handled stops the default
        /// appearance for that cell.
        /// </summary>
        private void TvVesselSub_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            if (e.Property == TextBlock.BackgroundProperty)
            {
                if (e.Column == gcSubEmpty)
                {
                    e.Result = blockedBrush;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The speed grid is used as a single row, handle 0. Back or Delete outside edit mode
        /// clears the current cell unless the dialog is read-only. Down is swallowed so focus stays
        /// on that row. Enter moves on only while a cell is being edited.
        /// </summary>
        private void TvVesselSpeed_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
            case Key.Back:
            case Key.Delete:
                if (this.tvVesselSpeed.IsEditing == false && this.IsReadOnly == false)
                {
                    e.Handled = true;
                    this.gVesselSpeed.SetCellValue(0, (GridColumn)this.gVesselSpeed.CurrentColumn, null);
                }
                break;
            case Key.Tab:
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    MoveBack();
                else
                    MoveForward();
                break;
            case Key.Enter:
                if (this.tvVesselSpeed.IsEditing)
                    MoveForward();
                break;
            case Key.Left:
                MoveBack();
                break;
            case Key.Right:
                MoveForward();
                break;
            case Key.Down:
                e.Handled = true;
                break;
            }

            // Local functions capture e, so they can mark the key handled. Leaving the Ballast
            // column backwards jumps to seCev.
            void MoveBack()
            {
                if (this.gVesselSpeed.CurrentColumn == this.gcSpeedBallast)
                {
                    e.Handled = true;
                    this.seCev.Focus();
                }
            }

            // Leaving the Laden column forwards jumps to row 0, column 1 of the main grid.
            void MoveForward()
            {
                if (this.gVesselSpeed.CurrentColumn == this.gcSpeedLaden)
                {
                    e.Handled = true;
                    this.SelectAndFocus(this.tvVesselMain, 0, 1);
                }
            }
        }

        /// <summary>
        /// The main grid has rows 0 and 1. Right from the type column skips to Ballast. Down from
        /// row 1 moves to row 0 of the sub grid at the same visible column, unless a combo popup is
        /// open or the column is Laden.
        /// </summary>
        private void TvVesselMain_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
            case Key.Back:
            case Key.Delete:
                if (this.tvVesselMain.IsEditing == false && this.IsReadOnly == false)
                {
                    e.Handled = true;
                    this.gVesselMain.SetCellValue(this.tvVesselMain.FocusedRowHandle, (GridColumn)this.gVesselMain.CurrentColumn, null);
                }
                break;
            case Key.Tab:
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    MoveBack();
                else
                    MoveForward();
                break;
            case Key.Enter:
                if (this.tvVesselMain.IsEditing)
                    MoveForward();
                break;
            case Key.Left:
                MoveBack();
                break;
            case Key.Right:
                if (this.gVesselMain.CurrentColumn == this.gcMainType)
                {
                    this.gVesselMain.CurrentColumn = this.gcMainBallast;
                    e.Handled = true;
                }
                else
                    MoveForward();
                break;
            case Key.Down:
                if (this.tvVesselMain.FocusedRowHandle == 1
                    && this.IsComboBoxEditPopupOpen(this.tvVesselMain) == false
                    && this.gVesselMain.CurrentColumn != this.gcMainLaden)
                {
                    e.Handled = true;
                    this.SelectAndFocus(this.tvVesselSub, 0, this.gVesselMain.CurrentColumn.VisibleIndex);
                }
                break;
            }

            // Shift+Tab or Left from the type column of row 0 returns to column 1 of the speed
            // grid.
            void MoveBack()
            {
                if (this.gVesselMain.CurrentColumn == this.gcMainType && this.tvVesselMain.FocusedRowHandle == 0)
                {
                    e.Handled = true;
                    this.SelectAndFocus(this.tvVesselSpeed, 0, 1);
                }
            }

            // Only the last column of row 1 passes to row 0, column 1 of the sub grid; the bool
            // result is not read by the callers.
            bool MoveForward()
            {
                if (this.gVesselMain.CurrentColumn.IsLast == false || this.tvVesselMain.FocusedRowHandle != 1)
                    return false;

                e.Handled = true;
                this.SelectAndFocus(this.tvVesselSub, 0, 1);
                return true;
            }
        }

        /// <summary>
        /// False when there is no active editor or it is not a LookUpEditBase, so arrow keys
        /// navigate unless a drop-down is actually open.
        /// </summary>
        private bool IsComboBoxEditPopupOpen(TableView tableView) => tableView.ActiveEditor is LookUpEditBase result ? result.IsPopupOpen : false;

        /// <summary>
        /// Up from row 0 returns to row 1 of the main grid at the same visible column, unless a
        /// combo popup is open. Right from the type column skips to Sea. Left moves back only from
        /// the type column.
        /// </summary>
        private void TvVesselSub_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
            case Key.Back:
            case Key.Delete:
                if (this.tvVesselSub.IsEditing == false && this.IsReadOnly == false)
                {
                    e.Handled = true;
                    this.gVesselSub.SetCellValue(this.tvVesselSub.FocusedRowHandle, (GridColumn)this.gVesselSub.CurrentColumn, null);
                }
                break;
            case Key.Tab:
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    MoveBack();
                else
                    MoveForward();
                break;
            case Key.Enter:
                if (this.tvVesselSub.IsEditing)
                    MoveForward();
                break;
            case Key.Left:
                if (this.gVesselSub.CurrentColumn == this.gcSubType)
                    MoveBack();
                break;
            case Key.Up:
                if (this.tvVesselSub.FocusedRowHandle == 0 && this.IsComboBoxEditPopupOpen(this.tvVesselSub) == false)
                {
                    e.Handled = true;
                    this.SelectAndFocus(this.tvVesselMain, 1, this.gVesselSub.CurrentColumn.VisibleIndex);
                }
                break;
            case Key.Right:
                if (this.gVesselSub.CurrentColumn == this.gcSubType)
                {
                    this.gVesselSub.CurrentColumn = this.gcSubSea;
                    e.Handled = true;
                }
                else
                    MoveForward();
                break;
            }

            // Leaving the type column of row 0 backwards lands on row 1, column 5 of the main
            // grid.
            void MoveBack()
            {
                if (this.gVesselSub.CurrentColumn == this.gcSubType && this.tvVesselSub.FocusedRowHandle == 0)
                {
                    e.Handled = true;
                    this.SelectAndFocus(this.tvVesselMain, 1, 5);
                }
            }

            // Tab or Right past the last column of row 1 leaves the grids for the owner field.
            void MoveForward()
            {
                if (this.gVesselSub.CurrentColumn.IsLast && this.tvVesselSub.FocusedRowHandle == 1)
                {
                    e.Handled = true;
                    this.teOwner.Focus();
                }
            }
        }

        /// <summary>
        /// columnIndex indexes the Columns collection, while some callers pass VisibleIndex, so the
        /// two orders must agree. The column and row are set before Focus so the grid opens on that
        /// cell.
        /// </summary>
        private void SelectAndFocus(TableView tableView, int rowHandle, int columnIndex)
        {
            tableView.Grid.CurrentColumn = tableView.Grid.Columns[columnIndex];
            tableView.FocusedRowHandle = rowHandle;
            tableView.Focus();
        }

        private void BeTabHeader_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) => Common.CheckSpeedConsumptionForTabHeader((UIElement)sender, e, this.gsTpcTpi, this.tvVesselSpeed);

        /// <summary>
        /// An emptied tab header falls back to the SpeedType member name of the selected tab, for
        /// example the name SpeedType.None has at index 0.
        /// </summary>
        private void BeTabHeader_LostFocus(object sender, RoutedEventArgs e)
        {
            var consumption = sender as ButtonEdit;

            if (consumption != null && string.IsNullOrEmpty(consumption.EditValue?.ToString()))
                consumption.Text = ((SpeedType)this.tcSpeedConsumption.SelectedIndex).ToString();
        }

        /// <summary>
        /// Moving to any tab other than SpeedType.None seeds that tab's consumption from the None
        /// consumption, only where its own values are empty.
        /// </summary>
        private void TcSpeedConsumption_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            var index = (SpeedType)e.NewSelectedIndex;
            if (index != SpeedType.None)
            {
                var main = Item.GetBunkerConsumption(SpeedType.None);
                var port = Item.GetBunkerConsumption(index);
                this.TryCopyPortConsumption(main, port);
            }
        }

        private void TryCopyPortConsumption(VesselDataBunkerConsumption source, VesselDataBunkerConsumption target)
        {
            this.TryCopyMainPortConsumption(source.MainFirst, target.MainFirst);
            this.TryCopyMainPortConsumption(source.MainSecond, target.MainSecond);
            this.TryCopySubPortConsumption(source.SubFirst, target.SubFirst);
            this.TryCopySubPortConsumption(source.SubSecond, target.SubSecond);
        }

        /// <summary>
        /// Type is copied only when unset. Idle and Work are copied together only when both are
        /// empty. Example: Idle 0 with Work null takes both, but Idle 3 with Work null takes
        /// neither. Ballast and Laden are never copied.
        /// </summary>
        private void TryCopyMainPortConsumption(VesselDataMainConsumption source, VesselDataMainConsumption target)
        {
            if (target.Type == null)
                target.Type = source.Type;

            if (IsPortConsumptionEmpty(target.Idle) && IsPortConsumptionEmpty(target.Work))
            {
                target.Idle = source.Idle;
                target.Work = source.Work;
            }
        }

        /// <summary>
        /// Same rules as the main copy; Sea is never copied.
        /// </summary>
        private void TryCopySubPortConsumption(VesselDataSubConsumption source, VesselDataSubConsumption target)
        {
            if (target.Type == null)
                target.Type = source.Type;

            if (IsPortConsumptionEmpty(target.Idle) && IsPortConsumptionEmpty(target.Work))
            {
                target.Idle = source.Idle;
                target.Work = source.Work;
            }
        }

        /// <summary>
        /// Zero counts as empty as well as null, so an explicit 0 is overwritten by the source
        /// value.
        /// </summary>
        private bool IsPortConsumptionEmpty(double? value) => value == null || (value.Value == 0.0);

        /// <summary>
        /// An edit in row 0 is mirrored into row 1 of the same column, while edits in row 1 stay
        /// there. The mirrored write targets row 1, so this handler cannot repeat it.
        /// </summary>
        private void TvVesselMain_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.RowHandle == 0)
                this.gVesselMain.SetCellValue(1, e.Column, e.Value);
        }

        private void TvVesselSub_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.RowHandle == 0)
                this.gVesselSub.SetCellValue(1, e.Column, e.Value);
        }

        /// <summary>
        /// Sets all four bunker types from the general options, replacing whatever types the
        /// consumption already has.
        /// </summary>
        internal static void ApplyDefaultBunkerTypes(VesselDataBunkerConsumption consumption)
        {
            GeneralOptions options = NvmApp.Current.GeneralOptions;

            consumption.MainFirst.Type = options.MainFirstBunkerType;
            consumption.MainSecond.Type = options.MainSecondBunkerType;
            consumption.SubFirst.Type = options.SubFirstBunkerType;
            consumption.SubSecond.Type = options.SubSecondBunkerType;
        }

        /// <summary>
        /// A new vessel starts empty; the dialog's fields fill it.
        /// </summary>
        private static VesselData CreateNewVessel()
        {
            return new VesselData();
        }

        /// <summary>Prints the report on the printer (null: the default one).</summary>
        private void Print(object report, string printerName)
        {
            ((DevExpress.XtraReports.UI.XtraReport)report).Print(printerName);
        }

        /// <summary>
        /// Mails the report through the server, as a PDF attachment when attachReport is set; the subject
        /// defaults to the vessel's name.
        /// </summary>
        private void SendMail(object report, string recipient, string subject, ExportFormat exportFormat, bool attachReport)
        {
            string path = null;
            if (attachReport)
            {
                // Invalid file-name characters are removed by splitting on them and joining the
                // parts. A blank name becomes "vessel". The extension is the lowercased format
                // name, so Pdf gives ".pdf".
                string name = string.IsNullOrWhiteSpace(Item.VesselName) ? "vessel" : string.Concat(Item.VesselName.Trim().Split(System.IO.Path.GetInvalidFileNameChars()));
                path = System.IO.Path.Combine(FileRepo.GetTempDirectory(true), name + "." + exportFormat.ToString().ToLowerInvariant());
                ((DevExpress.XtraReports.UI.XtraReport)report).ExportToPdf(path);
            }

            // A null recipient is passed as an empty string and a null subject becomes the vessel
            // name. A false result shows a warning and nothing is retried.
            if (!EmailHelper.SendEmail(recipient ?? string.Empty, subject ?? Item.VesselName, string.Empty, path))
                this.ShowWarning("The e-mail could not be sent.");
        }

        /// <summary>
        /// Brings the open dialog of a vessel to the front (restored if minimized) instead of
        /// opening a second one; byPassClose keeps it open even when it was about to close.
        /// </summary>
        public bool Activate(bool byPassClose)
        {
            // Without byPassClose, a window that is not visible is left alone and false is
            // returned.
            if (!byPassClose && !IsVisible)
                return false;

            if (WindowState == WindowState.Minimized)
                WindowState = WindowState.Normal;
            // Restores a minimized window first, then returns the result of Window.Activate.
            return Activate();
        }
    }
}
