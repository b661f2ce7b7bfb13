/*
 * A WPF user control that lists vessels in a grid, with a folder tree, search fields, a pager and
 * a resizable preview pane, all driven by the VesselListVM passed to InitializeViewModel. Toolbar
 * buttons, grid keys, double clicks and folder drops first raise a public event carrying
 * ForwardedEventArgs; the control runs its own Handle*Event default only when no subscriber sets
 * Handled. Open, send, print, delete and export also require a signed-in session through
 * GetFileHubStatus before anything else happens. The current selection is read live from the grid
 * through derived properties, split into owned and linked vessels by rightType. Grid layout,
 * preview width and preview visibility are read from the current-user registry in the constructor
 * and written back only when SaveLayout is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Jaldevo.App.Controls;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Dialogs.Vessel;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Types.Search;
using Jaldevo.Nvm.ViewModel.Vessel;
using Jaldevo.Nvm.Windows;
using Jaldevo.Nvm.Windows.Vessel;

namespace Jaldevo.Nvm.Controls.Vessel
{
    /// <summary>
    /// VesselListControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VesselListControl : UserControl
    {
        #region Events

        /// <summary>
        /// Shared by the search editors' Enter handling; Wrapped set to true makes focus continue
        /// from the last focusable element to the first.
        /// </summary>
        private static readonly TraversalRequest nextDirection = new TraversalRequest(FocusNavigationDirection.Next) { Wrapped = true };

        /// <summary>
        /// Defaults to true, but LoadLayout overwrites it from the registry before the constructor
        /// decides whether to show or hide the preview.
        /// </summary>
        public static readonly DependencyProperty IsVisiblePreviewProperty = DependencyProperty.Register(nameof(IsVisiblePreview), typeof(bool), typeof(VesselListControl), new PropertyMetadata(true));

        /// <summary>
        /// Each event receives a ForwardedEventArgs wrapping the originating event args; a
        /// subscriber that sets Handled suppresses the control's default action for that click.
        /// </summary>
        public event VesselActionHandler NewVesselClick;
        public event VesselActionHandler OpenVesselClick;
        public event VesselActionHandler DeleteVesselClick;
        public event VesselActionHandler SendVesselClick;
        public event VesselActionHandler PrintVesselClick;
        public event VesselActionHandler ImportVesselClick;
        public event VesselActionHandler ExportVesselClick;
        public event VesselActionHandler ShareVesselClick;
        public event VesselActionHandler VesselMove;

        #endregion

        /// <summary>
        /// Assigned only by InitializeViewModel and null until then; the handlers below dereference
        /// it without checks, so that call has to come before the user interacts.
        /// </summary>
        private VesselListVM viewModel;

        private readonly SolidColorBrush SharedVesselTypeBrush = string.IsNullOrEmpty(Application.Current.TryFindResource("") as string) ? new SolidColorBrush() : new SolidColorBrush((Color)ColorConverter.ConvertFromString(""));

        #region Prpoerties

        /// <summary>
        /// Remembered width of the preview column: loaded from the registry with 300 as the
        /// default, updated by BPreview_SizeChanged while the pane is visible, and reapplied by
        /// ShowPreview.
        /// </summary>
        private double PreviewWidth
        {
            get;
            set;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Evaluated again on every access from the grid's current SelectedItems; none of the
        /// derived selection properties cache anything.
        /// </summary>
        private IEnumerable<VesselItem> SelectedVessel => gcGrid.SelectedItems.Cast<VesselItem>();

        public IEnumerable<int> SelectedVesselIds => SelectedVessel.Select(item => item.Id).Distinct();
        
        /// <summary>
        /// Takes the last of the distinct ids in selection order; for example, selected ids 5, 7, 5
        /// give the distinct sequence 5, 7 and the result 7. With no selection the result is null.
        /// </summary>
        public int? SelectedVesselId => SelectedVesselIds.Any() ? SelectedVesselIds.Last() : (int?)null;

        public IEnumerable<string> SelectedVesselNames => SelectedVessel.Select(item => item.Name).Distinct();

        /// <summary>
        /// The selection is split by rightType: items whose type is Owed count as owned, and every
        /// other right type counts as linked, so the two id sets together cover the whole
        /// selection.
        /// </summary>
        public IEnumerable<int> SelectedOwnedVesselIds => SelectedVessel.Where(item => item.rightType == VesselRightType.Owed).Select(item => item.Id).Distinct();

        public IEnumerable<int> SelectedLinkedVesselIds => SelectedVessel.Where(item => item.rightType != VesselRightType.Owed).Select(item => item.Id).Distinct();

        /// <summary>
        /// Creator names of the linked items, joined into the confirmation text shown by the delete
        /// and move handlers.
        /// </summary>
        public IEnumerable<string> SelectedLinkedCreatorNames => SelectedVessel.Where(item => item.rightType != VesselRightType.Owed).Select(item => item.CreatorName).Distinct();

        public bool IsVisiblePreview
        {
            get => (bool)GetValue(IsVisiblePreviewProperty);
            set => SetValue(IsVisiblePreviewProperty, value);
        }

        #endregion

        #region Constructors

        public VesselListControl()
        {
            InitializeComponent();

            // In the designer, the constructor stops before touching the registry or the preview
            // column.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // This must run before the IsVisiblePreview check, because it sets that property from
            // the stored value.
            LoadLayout();

            if (IsVisiblePreview)
            {
                ShowPreview();
            }
            else
            {
                HidePreview();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// When called with null, a new view model is created through VesselListVM.Create; setting
        /// DataContext is what binds the XAML to it.
        /// </summary>
        public void InitializeViewModel(VesselListVM vm = null)
        {
            viewModel = vm ?? VesselListVM.Create();

            DataContext = viewModel;
        }

        /// <summary>
        /// Public overload that opens the import window with the given vessel data already
        /// supplied, targeting the currently selected folder, and returns the dialog result after
        /// the list has been refreshed where applicable.
        /// </summary>
        public bool? OpenImportVessel(IEnumerable<VesselData> vessels)
        {
            var folder = GetImportFolder(out var isEmptyFolder);
            var window = new ImportVesselWindow(new Jaldevo.App.Windows.WindowPosition(this.GetWindow(), WindowStartupLocation.CenterOwner), folder, isEmptyFolder, vessels);
            return ShowImportWindow(window);
        }

        #endregion

        #region Private Methods

        private void LoadLayout()
        {
            // The grid layout and the two values below share one key; CreateSubKey opens the key
            // or creates it if it is missing.
            gcGrid.RestoreLayoutFromRegistry(@"SOFTWARE\SolsaRio\LayoutData\NVM\VesselListControl");

            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\SolsaRio\LayoutData\NVM\VesselListControl"))
            {
                // A stored "412.5" gives 412.5; a missing or unparsable value falls back to 300
                // for the width and true for visibility.
                PreviewWidth = double.TryParse(key?.GetValue($@"PreviewWidth")?.ToString(), out var previewWidth) ? previewWidth : 300D;
                IsVisiblePreview = bool.TryParse(key?.GetValue($@"IsVisiblePreview")?.ToString(), out var isVisiblePreview) ? isVisiblePreview : true;
            }
        }

        /// <summary>
        /// Hooks the owning window's Closed event so that the view model's TryClose runs when that
        /// window closes; the local handler unsubscribes itself after running.
        /// </summary>
        private void UcVesselList_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            var window = this.GetWindow();

            void OnWindowClosed(object s, EventArgs a)
            {
                viewModel.TryClose();
                window.Closed -= OnWindowClosed;
            }

            window.Closed += OnWindowClosed;
        }

        private void DpSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter inside a search editor moves focus on to the next element instead of
            // submitting; only editors derived from BaseEdit are handled.
            if (e.Key != Key.Enter) return;
            if (e.OriginalSource is not BaseEdit editor) return;
            editor.MoveFocus(nextDirection);
        }

        private void TcTab_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            // Page info is reset only when a tab is actually selected, not when the selection is
            // cleared.
            if (e.NewSelectedItem == null) return;
            viewModel.InitPageInfo();
        }

        private void BtnOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (GetFileHubStatus() is false) return;
            RaiseOpenEvent(e);
        }

        private void OpenVessel(int? vesselId)
        {
            // With an id, a VesselDialog already open for that vessel is brought forward instead
            // of a second one being opened; without an id, a dialog for a new vessel is created.
            if (vesselId.HasValue)
            {
                var openedVessel = GetOpenedVessel(vesselId.Value);
                if (openedVessel is not null)
                {
                    openedVessel.Activate(byPassClose: true);
                }
                else
                {
                    CreateVesselWindow(vesselId);
                }
            }
            else
            {
                CreateVesselWindow(vesselId);
            }
        }

        /// <summary>
        /// 선박을 추가 또는 수정하는 창을 엽니다.
        /// </summary>
        /// <param name="vesselId"></param>
        private void CreateVesselWindow(int? vesselId)
        {
            // A null vessel puts the dialog into new-vessel mode; the callback given to Show
            // passes window.Item to UpdateVessel when an id was supplied, or to AddVessel
            // otherwise.
            var vessel = vesselId.HasValue ? viewModel.GetSelectedItem(vesselId.Value) : null;
            var window = new VesselDialog(new Jaldevo.App.Windows.WindowPosition(this.GetWindow(), WindowStartupLocation.CenterOwner), vessel, false);

            window.Show(() =>
            {
                if (vesselId.HasValue)
                {
                    viewModel.UpdateVessel(window.Item);
                }
                else
                {
                    viewModel.AddVessel(window.Item);
                }
            });
        }

        private VesselDialog GetOpenedVessel(int vesselId)
        {
            // Scans every open application window and returns the first VesselDialog whose Item.Id
            // matches, or null when none matches.
            foreach (var open in Application.Current.Windows)
            {
                if (open is not VesselDialog window) continue;
                if (window.Item.Id != vesselId) continue;
                return window;
            }
            return null;
        }

        private void CloseVessels(IEnumerable<int> vesselIds)
        {
            // Used before deleting or removing vessels so that no dialog stays open on them; ids
            // without an open dialog are skipped.
            foreach (var vesselId in vesselIds)
            {
                GetOpenedVessel(vesselId)?.Close();
            }
        }

        /// <summary>
        /// The Open button, Enter in the grid and a row double-click all share this path; the
        /// default open runs only if no subscriber marks the args handled.
        /// </summary>
        private void RaiseOpenEvent(EventArgs sourceEventArgs)
        {
            var args = new ForwardedEventArgs(sourceEventArgs);
            OpenVesselClick?.Invoke(this, args);
            if (args.Handled) return;

            HandleOpenEvent();
        }

        private void HandleOpenEvent()
        {
            if (CheckItemSelected() is false) return;
            // Only one vessel is opened, SelectedVesselId, even when several rows are selected.
            OpenVessel(SelectedVesselId);
        }

        private void HandleNewEvent()
        {
            // The view model's permission is enforced by throwing rather than by ignoring the
            // click silently.
            if (viewModel.CanCreateVessel is false)
            {
                throw new InvalidOperationException("");
            }

            OpenVessel(null);
        }

        private void BtnSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (GetFileHubStatus() is false) return;
            var args = new ForwardedEventArgs(e);
            SendVesselClick?.Invoke(sender, args);
            if (args.Handled) return;
            
            HandleSendEvent();
        }

        private void HandleSendEvent()
        {
            if (CheckItemSelected() is false) return;
            var vesselId = SelectedVesselId;
            var vessel = vesselId is null ? null : viewModel.GetSelectedItem(SelectedVesselId.Value);
            // Sends the single selected vessel as a file named after the vessel with the ".ves"
            // extension.
            VesselImportExport.SendVessel(this.GetWindow(), vessel.ToData(), vessel.name + @".ves", null, default(DevExpress.XtraPrinting.ExportFormat), true);
        }

        private void BtnPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (GetFileHubStatus() is false) return;
            var args = new ForwardedEventArgs(e);
            PrintVesselClick?.Invoke(sender, args);
            if (args.Handled) return;

            HandlePrintEvent();
        }

        private void HandlePrintEvent()
        {
            if (CheckItemSelected() is false) return;
            var vesselId = SelectedVesselId;
            var vessel = vesselId is null ? null : viewModel.GetSelectedItem(SelectedVesselId.Value);
            // Prints a detail report for SelectedVesselId only, not for every selected row.
            new VesselDetailReport(vessel.ToData()).Print();
        }

        private void BtnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (GetFileHubStatus() is false) return;
            var args = new ForwardedEventArgs(e);
            DeleteVesselClick?.Invoke(sender, args);
            if (args.Handled) return;
            
            HandleDeleteEvent();
        }

        private void HandleDeleteEvent()
        {
            // The selection is copied into lists first because closing dialogs and deleting change
            // the grid's rows. Linked ids are also part of selectedVesselIds, so linked vessels
            // reach both confirmations below.
            var selectedVesselIds = SelectedVesselIds.ToList();
            var linkedVessels = SelectedLinkedVesselIds.ToList();
            var linkedCreatorNames = SelectedLinkedCreatorNames.ToList();
            var selectedVessels = SelectedVessel.ToList();

            // First phase: one confirmation covers every selected id; a single id goes to Delete,
            // while several go to DeleteMulti, whose results carry the id in Item1 and the outcome
            // in Item2.
            if (selectedVesselIds.Count > 0 && MessageBoxUtility.ShowQuestion(this, ""))
            {
                CloseVessels(selectedVesselIds);

                if (selectedVesselIds.Count == 1)
                {
                    viewModel.Delete(selectedVesselIds[0]);
                }
                else
                {
                    var unAllowedResults = viewModel.DeleteMulti(selectedVesselIds).Where(result => result.Item2.IsSuccess == false);
                    if (unAllowedResults.Count() > 0)
                    {
                        // Each failed id is mapped back to its name through the copied selection,
                        // then listed with its message; returning here skips the linked-vessel
                        // phase.
                        var vessels = unAllowedResults.Select(result => (selectedVessels.First(vessel => vessel.Id == result.Item1)?.Name, result.Item2.Message)).ToList();
                        ShowPostBeDeletedMessage(vessels, StringHelper.FormatMessage(Texts.NP0530Message, unAllowedResults.Count()));
                        return;
                    }
                }
            }

            // Second phase, reached when the first question is declined or all deletions succeed:
            // linked vessels are removed after their own confirmation naming the creators.
            if (linkedVessels.Count > 0 && MessageBoxUtility.ShowQuestion(this, Texts.WarningCanNotRemoveShared_, string.Join("", linkedCreatorNames)))
            {
                CloseVessels(linkedVessels);
                viewModel.Delete(linkedVessels);
            }
        }

        /// <summary>
        /// Opens the import window in the given mode, Vessel file or Excel, for the currently
        /// selected folder.
        /// </summary>
        private bool? OpenImportVessel(ImportMode importMode)
        {
            var folder = GetImportFolder(out var isEmptyFolder);
            var window = new ImportVesselWindow(new Jaldevo.App.Windows.WindowPosition(this.GetWindow(), WindowStartupLocation.CenterOwner), folder, isEmptyFolder, importMode);
            return ShowImportWindow(window);
        }

        private Folder GetImportFolder(out bool isEmptyFolder)
        {
            // If the folder tree has not been loaded yet, a non-refresh search loads it first so
            // that RootFolder can be searched.
            if (viewModel.RootFolder is null)
            {
                viewModel.Search(isRefresh: false);
            }

            var folder = viewModel.RootFolder.FindFolder(viewModel.SelectedFolder.Id.Value);
            // The folder counts as empty only when it has no subfolders and the view model reports
            // zero items in the selected folder.
            isEmptyFolder = folder.Folders.Count() <= 0 && viewModel.SelectedFolder.ItemCount <= 0;
            return folder;
        }

        private bool? ShowImportWindow(ImportVesselWindow window)
        {
            // ShowDialog returns true, false or null; the list is searched again for anything
            // other than an explicit false, so null also triggers a refresh.
            if (window.ShowDialog() != false)
            {
                viewModel.Search(isRefresh: false);
            }

            return window.DialogResult;
        }

        private void HandleExportEvent()
        {
            // This is a lazy query, evaluated again at each Count() and when it is passed to
            // OpenExportVessel.
            var vesselIds = SelectedVesselIds;
            if (vesselIds.Count() <= 0)
            {
                MessageBoxUtility.ShowWarning(this, "");
                return;
            }

            // Without linked vessels, one confirmation with the selected count is asked; with
            // linked vessels, the confirmation below is asked instead. Either way, a yes opens the
            // export window for all selected ids.
            if (SelectedLinkedVesselIds.Count() <= 0)
            {
                if (MessageBoxUtility.ShowQuestion(this, "", vesselIds.Count()))
                {
                    OpenExportVessel(vesselIds);
                }
                return;
            }

            if (MessageBoxUtility.ShowQuestion(this, "", vesselIds.Count()))
            {
                OpenExportVessel(vesselIds);
            }
        }

        private bool? OpenExportVessel(IEnumerable<int> vesselIds)
        {
            // Modal export window for the given ids, positioned centred over the owning window.
            return new ExportVesselWindow(new Jaldevo.App.Windows.WindowPosition(this.GetWindow(), WindowStartupLocation.CenterOwner), vesselIds).ShowDialog();
        }

        private void HandleMoveEvent()
        {
            // The selection is copied first, because moving reloads the list and changes what is
            // selected.
            var vesselIds = SelectedVesselIds.ToList();
            var linkedVesselIds = SelectedLinkedVesselIds.ToList();
            var linkedCreatorNames = SelectedLinkedCreatorNames.ToList();

            // All selected ids, linked ones included, are passed to MoveVessel.
            if (vesselIds.Count() > 0)
            {
                viewModel.MoveVessel(vesselIds);
            }

            // Linked vessels are additionally offered for removal after a confirmation naming
            // their creators, with their open dialogs closed first.
            if (linkedVesselIds.Count() > 0 && MessageBoxUtility.ShowQuestion(this, "", string.Join("", linkedCreatorNames)))
            {
                CloseVessels(linkedVesselIds);
                viewModel.Delete(linkedVesselIds);
            }
        }

        private bool CheckItemSelected()
        {
            var vesselId = SelectedVesselId;
            if (vesselId.HasValue is false)
            {
                // Shared guard for open, send and print: it warns and returns false when nothing
                // is selected.
                MessageBoxUtility.ShowWarning(this, Texts.WarningNotSelected);
                return false;
            }

            return true;
        }

        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            // The editors are cleared directly, and the view model is reset separately, because
            // the handlers below push values only on LostFocus or while an editor has keyboard
            // focus.
            teVesselName.EditValue = teFlag.EditValue = seMinDwt.EditValue = seMaxDwt.EditValue = seMinBuilt.EditValue = seMaxBuilt.EditValue = null;
            viewModel.ResetSearch();
        }

        private void GcGrid_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Replaces the display text only for the right-type column and only when the cell
            // value is a VesselRightType.
            if (e.Column != gcRightType) return;
            if (e.Value is not VesselRightType rightType) return;
            e.DisplayText = GetRightTypeName(rightType);
        }

        private void GcGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the grid behaves like the Open button, including the session check.
            if (e.Key != Key.Enter) return;
            if (GetFileHubStatus() is false) return;
            RaiseOpenEvent(e);
        }

        private string GetRightTypeName(VesselRightType rightType)
        {
            // Member and Template are shown by their enum name; every other type, Owed included,
            // shows an empty cell.
            return rightType switch
            {
                VesselRightType.Member or VesselRightType.Template => rightType.ToString(),
                _ => string.Empty,
            };
        }

        /// <summary>
        /// 컬럼명을 클릭해 정렬합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GvGrid_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            // Sorting is done by the view model: Handled and AllowSorting false stop the grid's
            // own sort. HeaderValign holds the sort icon, which serves as the column's sort state.
            e.Handled = true;
            e.AllowSorting = false;

            // The cycle per column is none, then ascending (up icon), then descending (down icon),
            // then back to none with the default order field ascending.
            if (e.Column.HeaderValign == ImageAssets.SortDownRed)
            {
                e.Column.HeaderValign = null;
                viewModel.UpdateOrderByField(default(VesselOrderField), OrderDirection.Ascending);
                return;
            }

            // Column Tag must hold a VesselOrderField. A column without an icon moves to ascending
            // and one showing the up icon moves to descending; every other column's icon is
            // cleared.
            var activeColumn = (VesselOrderField)e.Column.Tag;
            var direction = e.Column.HeaderValign == ImageAssets.SortUpRed ? OrderDirection.Descending : OrderDirection.Ascending;
            var icon = direction == OrderDirection.Ascending ? ImageAssets.SortUpRed : ImageAssets.SortDownRed;
            foreach (var column in gcGrid.Columns)
            {
                column.HeaderValign = column == e.Column ? icon : null;
            }
            viewModel.UpdateOrderByField(activeColumn, direction);
        }

        private void GvGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // A double-click opens the row through the same path as the Open button.
            if (GetFileHubStatus() is false) return;
            RaiseOpenEvent(e);
        }

        /// <summary>
        /// 셀 서식을 설정합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GvGrid_CustomCellAppearance(object sender, CustomCellAppearanceEventArgs e)
        {
            // Rows that are not VesselItem, properties other than background, and focused rows or
            // cells are skipped, so the focus highlight keeps its normal look.
            if (gcGrid.GetRow(e.RowHandle) is not VesselItem item) return;
            if (e.Property != TextBlock.BackgroundProperty) return;
            if (e.RowSelectionState == SelectionState.Focused) return;
            if (e.CellSelectionState == SelectionState.Focused) return;
            SetCellBackground(e, item);
        }

        private void SetCellBackground(CustomCellAppearanceEventArgs e, VesselItem item)
        {
            // Only the right-type cells of shared types, Member and Template, get
            // SharedVesselTypeBrush, the same two types that show text in that column.
            if (e.Column != gcRightType) return;
            if (item.rightType != VesselRightType.Member && item.rightType != VesselRightType.Template) return;

            e.Result = SharedVesselTypeBrush;
            e.Handled = true;
        }

        #endregion

        #region Control Events

        /// <summary>
        /// New, Refresh, Import and Share do not call GetFileHubStatus before acting.
        /// </summary>
        private void BtnNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            var args = new ForwardedEventArgs(e);
            NewVesselClick?.Invoke(sender, args);
            if (args.Handled) return;
            
            HandleNewEvent();
        }

        private void BtnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            viewModel.Search(isRefresh: true);
        }

        private void BtnImport_ItemClick(object sender, ItemClickEventArgs e)
        {
            var args = new ForwardedEventArgs(e);
            ImportVesselClick?.Invoke(sender, args);
            if (args.Handled) return;
            
            OpenImportVessel(ImportMode.Vessel);
        }

        private void BtnImportExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            var args = new ForwardedEventArgs(e);
            ImportVesselClick?.Invoke(sender, args);
            if (args.Handled) return;

            OpenImportVessel(ImportMode.Excel);
        }

        private void BtnExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (GetFileHubStatus() is false) return;
            var eventArgs = new ForwardedEventArgs(e);
            ExportVesselClick?.Invoke(sender, eventArgs);
            if (eventArgs.Handled) return;
            
            HandleExportEvent();
        }

        private void PgControl_PageNumberChanged(object sender, EventArgs e)
        {
            // Pager changes are forwarded to the view model, which handles the paging.
            viewModel.UpdatePageInfo(pgControl.PageNumber);
        }

        private void PgControl_FetchCountChanged(object sender, EventArgs e)
        {
            viewModel.UpdateFetchCount(pgControl.FetchCount);
        }

        private void FcTree_SelectEvent(object sender, EventArgs e)
        {
            // Selecting a folder in the tree runs a search with its default arguments.
            viewModel.Search();
        }

        private void FcTree_DroppedOverFolder(object sender, EventArgs e)
        {
            var args = new ForwardedEventArgs(e);
            // Dropping grid rows on a folder raises VesselMove, and HandleMoveEvent runs only if
            // no subscriber handled it.
            VesselMove?.Invoke(sender, args);
            if(args.Handled) return;
            
            HandleMoveEvent();
        }

        private void GridDragDropManager_CustomDraggingInfo(object sender, DragInfoEventArgs e)
        {
            // The drag tooltip lists the distinct selected names one per line, and it is shown
            // even when only one row is dragged.
            e.MultipleItemsDescription = string.Join("" + Environment.NewLine, SelectedVesselNames);
            e.ShowMultipleItemsDescriptionForSingleItem = true;
        }

        /// <summary>
        /// Vessel list grid layout을 저장합니다.
        /// </summary>
        public void SaveLayout()
        {
            // Writes to the same key LoadLayout reads; SetValue stores the double and bool as
            // strings, which LoadLayout parses back with TryParse. Nothing in this control calls
            // this method.
            gcGrid.SaveLayoutToRegistry(@"SOFTWARE\SolsaRio\LayoutData\NVM\VesselListControl");

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\SolsaRio\LayoutData\NVM\VesselListControl"))
            {
                key?.SetValue(@"PreviewWidth", PreviewWidth);
                key?.SetValue(@"IsVisiblePreview", IsVisiblePreview);
            }
        }
        
        private void BtnShare_ItemClick(object sender, ItemClickEventArgs e)
        {
            var args = new ForwardedEventArgs(e);
            ShareVesselClick?.Invoke(sender, args);
            if (args.Handled) return;
            
            HandleShareEvent();
        }

        private void HandleShareEvent()
        {
            // Opens the share manager without blocking, centred over the owning window.
            new VesselShareManagerWindow(new Jaldevo.App.Windows.WindowPosition(this.GetWindow(), WindowStartupLocation.CenterOwner)).Show();
        }

        #region Searchs

        private void TeVesselName_LostFocus(object sender, RoutedEventArgs e)
        {
            // Text search fields are committed to the view model when the editor loses focus, not
            // on each keystroke.
            viewModel.VesselName = (string)teVesselName.EditValue;
        }

        private void TeFlag_LostFocus(object sender, RoutedEventArgs e)
        {
            viewModel.Flag = (string)teFlag.EditValue;
        }

        private void SeMinDwt_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Values are pushed only while the editor has keyboard focus, so programmatic changes,
            // such as BtnClear setting null, do not reach the view model.
            if (seMinDwt.IsKeyboardFocusWithin is false) return;

            viewModel.MinDwt = (double?)e.NewValue;
        }

        private void SeMaxDwt_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (seMaxDwt.IsKeyboardFocusWithin is false) return;

            viewModel.MaxDwt = (double?)e.NewValue;
        }

        private void SeMinBuilt_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (seMinBuilt.IsKeyboardFocusWithin is false) return;

            viewModel.MinBuild = (int?)e.NewValue;
        }

        private void SeMaxBuilt_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (seMaxBuilt.IsKeyboardFocusWithin is false) return;

            viewModel.MaxBuild = (int?)e.NewValue;
        }

        private void SeMaxBuilt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            FocusHelper.HandleTabNavigation(seMaxBuilt, e, seMinBuilt, teVesselName);
        }

        private void TeVesselName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            FocusHelper.HandleTabNavigation(teVesselName, e, seMaxBuilt, seMinDwt);
        }

        #endregion

        #endregion

        #region Preview

        private void UcPreview_CloseButtonClick(object sender, EventArgs e)
        {
            // The close button hides the pane; the same pane is brought back by
            // BtnPreviewExpand_Click.
            HidePreview();
            ucPreview.UpdateLayout();
        }

        private void HidePreview()
        {
            IsVisiblePreview = false;
            // MinWidth is lowered together with Width, because the 300 minimum set by ShowPreview
            // would otherwise keep the column 300 wide.
            cdPreview.MinWidth = 0;
            cdPreview.Width = new GridLength(0);
        }

        private void BtnPreviewExpand_Click(object sender, RoutedEventArgs e)
        {
            ucPreview.UpdateLayout();
            ShowPreview();
        }

        private void ShowPreview()
        {
            // Restores the remembered width with a 300 minimum; for example, a remembered 250
            // still renders at 300.
            cdPreview.MinWidth = 300;
            cdPreview.Width = new GridLength(PreviewWidth);
            IsVisiblePreview = true;
        }

        private void BPreview_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The width is tracked only while the pane is visible, so collapsing the column to 0
            // does not overwrite the remembered width.
            if (bPreview.IsVisible is false) return;
            PreviewWidth = bPreview.ActualWidth;
        }

        #endregion

        private Window GetWindow()
        {
            // The calls to this.GetWindow() elsewhere resolve to this instance method; it returns
            // the window hosting the control, or null when it is not hosted.
            return Window.GetWindow(this);
        }

        /// <summary>
        /// Vessel files live on the server (file hub): opening, sending, printing, deleting and
        /// exporting need a signed-in session.
        /// </summary>
        private bool GetFileHubStatus()
        {
            return Jaldevo.App.User.CurrentUser.Shared.IsLogin();
        }

        /// <summary>
        /// Lists the vessels that could not be deleted, each with its reason, under the message.
        /// </summary>
        private void ShowPostBeDeletedMessage(List<(string Name, string Message)> vessels, string message)
        {
            // Each failed vessel becomes a "Name: Message" line under the summary message in a
            // warning box owned by the hosting window.
            var lines = vessels.Select(vessel => vessel.Name + ": " + vessel.Message);
            MessageBox.Show(GetWindow(), message + Environment.NewLine + string.Join(Environment.NewLine, lines), string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
