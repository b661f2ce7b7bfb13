/*
 * Presents the folder and voyage hierarchy as a tree list and keeps its focus and selection in
 * step with the main view model. Initialize subscribes to the view model's PropertyChanged and
 * calls Refresh, which rebuilds every node recursively from RootFolder using the view model's
 * status filter and sort settings. Selection flows both ways: a SelectedVoyage change moves the
 * grid's current item, and grid current-item or selection changes write SelectedVoyage and the
 * selected items back, with isSelectedVoyageChanging stopping each side from echoing the other.
 * Toolbar clicks either raise this control's public events for the host or ask the view model to
 * create, rename, move, duplicate, delete or unshare items, mostly after a confirmation dialog.
 */
using Jaldevo.App.Controls;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Types.Search;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jaldevo.Nvm.Controls.Main
{
    /// <summary>
    /// MainFolderTabControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainFolderTabControl : UserControl
    {
        #region Private Field

        /// <summary>
        /// 폴더 이름 편집 모드 진입 순간 이전 폴더 이름
        /// </summary>
        private string prevFolderName;
        /// <summary>
        /// 편집이 끝난 순간 폴더 이름
        /// </summary>
        private string changedFolderName;
        /// <summary>
        /// Re-entrancy guard shared by ViewModelPropertyChanged, TlcVoyage_CurrentItemChanged and
        /// TlcVoyage_SelectionChanged. It is set while one side pushes the selection to the other,
        /// so the change event this triggers returns early instead of writing the value straight
        /// back.
        /// </summary>
        private bool isSelectedVoyageChanging;

        #endregion Private Field

        #region Event Field

        /// <summary>
        /// Manager 버튼 클릭 이벤트
        /// </summary>
        public event EventHandler ManagerClick;
        /// <summary>
        /// Captain Report 버튼 클릭 이벤트
        /// </summary>
        public event EventHandler CaptainReportClick;
        /// <summary>
        /// Voyage Report 버튼 클릭 이벤트
        /// </summary>
        public event EventHandler VoyageReportClick;
        /// <summary>
        /// Fleet Status Report 버튼 클릭 이벤트
        /// </summary>
        public event EventHandler FleetStatusReportClick;
        /// <summary>
        /// New Report 버튼 클릭 이벤트
        /// </summary>
        public event EventHandler NewReportClick;
        /// <summary>
        /// Extend 버튼 클릭 이벤트
        /// </summary>
        public event EventHandler ExtendClick;
        /// <summary>
        /// Complete 버튼 클릭 이벤트
        /// </summary>
        public event EventHandler CompleteClick;

        #endregion Event Field

        #region Public properties

        /// <summary>
        /// Casts DataContext on every access. With no DataContext the result is null, and handlers
        /// that dereference it throw; Refresh is the only member here that checks for null first.
        /// </summary>
        private MainVM ViewModel => (MainVM)this.DataContext;

        /// <summary>
        /// 현재 선택된 노드
        /// </summary>
        public TreeListNode FocusedNode => tlvVoyage.FocusedNode ?? tlvVoyage.GetNodeByRowHandle(0);

        /// <summary>
        /// 폴더/항차 목록 분류기 진행 중
        /// </summary>
        public bool IsUpdating { get; private set; }

        #endregion Public properties

        #region Constructor, Destructor

        /// <summary>
        /// 폴더/항차 목록 분류기 생성자
        /// </summary>
        public MainFolderTabControl() : base()
        {
            this.InitializeComponent();
        }

        private void UcVoyageTree_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion Constructor, Destructor

        #region Public Function

        public void AttachViewModelProperty()
        {
            // Each call adds one more handler; Initialize makes the single call in this control.
            this.ViewModel.PropertyChanged += ViewModelPropertyChanged;
        }

        #endregion Public Function

        #region Function

        /// <summary>
        /// ViewModel의 PropertyChanged에 대한 동작을 정의합니다.
        /// </summary>
        /// <param name="sender">Event sender object</param>
        /// <param name="e">PropertyChanged Event PropertyList</param>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedVoyage is followed; all other view-model property changes are ignored
            // here.
            if (e.PropertyName == "SelectedVoyage")
            {
                // When the change came from this control's own grid handlers, the flag is already
                // set and the grid is left as it is.
                if (!this.isSelectedVoyageChanging)
                {
                    this.isSelectedVoyageChanging = true;

                    // Makes the voyage current and then selects its row; when no node holds it
                    // (null, or filtered out by status), InvalidRowHandle is passed instead of a
                    // real row.
                    this.tlcVoyage.CurrentItem = this.ViewModel.SelectedVoyage;
                    this.tlcVoyage.SelectItem(this.tlvVoyage.GetNodeByContent(this.tlcVoyage.CurrentItem)?.RowHandle ?? DataControlBase.InvalidRowHandle);
                    // Normalizes the multi-selection for the new current item and hands it to the
                    // view model.
                    this.SetSelectedItems();

                    this.isSelectedVoyageChanging = false;
                }
            }
        }

        /// <summary>
        /// 폴더/항차 목록 노드 생성
        /// </summary>
        /// <param name="folder">폴더/항차 목록 노드 생성에 사용될 폴더</param>
        private TreeListNode CreateTreeNode(Folder folder)
        {
            // Sub-folder nodes are added before voyage nodes, so within each folder the
            // sub-folders always come first whatever the sort setting; the recursion covers the
            // whole subtree.
            var result = new TreeListNode(folder);

            foreach (Folder subFolder in GetSortedFolders())
            {
                result.Nodes.Add(this.CreateTreeNode(subFolder));
            }

            // Lets renames and other folder property changes expand or scroll the tree (see
            // FolderPropertyChanged).
            folder.PropertyChanged += FolderPropertyChanged;

            // Voyages sit in the folder's ExtendedData under "Voyages" and must be a List<Voyage>,
            // since GetSortedVoyages casts to it; a folder without that key gets sub-folder
            // children only.
            if (folder.ExtendedData.TryGetValue("Voyages", out object voyageList))
            {
                foreach (Voyage voyage in GetSortedVoyages(voyageList))
                {
                    result.Nodes.Add(new TreeListNode(voyage));
                }
            }

            return result;

            IEnumerable<Folder> GetSortedFolders()
            {
                // Name sort orders sub-folders by Name. Any other sort type keeps the collection's
                // own order, reversed when the direction is not Ascending; for example folders [A,
                // C, B] with Date sort and descending order give [B, C, A].
                if (this.ViewModel.TreeSortType == MainSortType.Name)
                {
                    if (this.ViewModel.TreeOrderDirection == OrderDirection.Ascending)
                    {
                        return folder.SubFolders.OrderBy(f => f.Name);
                    }

                    return folder.SubFolders.OrderByDescending(f => f.Name);
                }

                if (this.ViewModel.TreeOrderDirection != OrderDirection.Ascending)
                {
                    return folder.SubFolders.Reverse();
                }

                return folder.SubFolders;
            }

            IEnumerable<Voyage> GetSortedVoyages(object subVoyageListObject)
            {
                // When SelectedVoyageStatus is not a VoyageStatus (for example null), the pattern
                // test is true and every voyage passes; otherwise only voyages whose Status equals
                // it are kept.
                var voyages = ((List<Voyage>)subVoyageListObject).Where(m => this.ViewModel.SelectedVoyageStatus is not VoyageStatus status || m.Status == status);

                if (this.ViewModel.TreeSortType == MainSortType.Name)
                {
                    if (this.ViewModel.TreeOrderDirection == OrderDirection.Ascending)
                    {
                        return voyages.OrderBy(v => v.Name);
                    }

                    return voyages.OrderByDescending(v => v.Name);
                }

                // Unlike folders, voyages also support Date sort, which orders by CreatedDate.
                if (this.ViewModel.TreeSortType == MainSortType.Date)
                {
                    if (this.ViewModel.TreeOrderDirection == OrderDirection.Ascending)
                    {
                        return voyages.OrderBy(v => v.CreatedDate);
                    }

                    return voyages.OrderByDescending(v => v.CreatedDate);
                }

                // Any remaining sort type keeps the list order, reversed for a non-ascending
                // direction.
                if (this.ViewModel.TreeOrderDirection != OrderDirection.Ascending)
                {
                    return voyages.Reverse();
                }

                return voyages;
            }
        }

        /// <summary>
        /// 폴더/항차 노드의 이름이 변경되었을 때를 처리합니다.
        /// </summary>
        private void FolderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cast holds because CreateTreeNode subscribes this handler only on Folder
            // objects.
            var folder = (Folder)sender;

            // On a rename the parent folder's node is expanded so the renamed folder stays visible
            // among its siblings.
            if (e.PropertyName == "Name")
            {
                this.tlvVoyage.ExpandNode(
                    this.tlvVoyage.FindNodeByFieldValue("Content", folder.Parent).RowHandle);
            }
            else if (e.PropertyName == "DisplayName")
            {
                // A DisplayName change expands the folder's own node instead.
                this.tlvVoyage.ExpandNode(
                    this.tlvVoyage.FindNodeByFieldValue("Content", folder).RowHandle);
            }
            else
            {
                // Any other folder property change scrolls the focused row back into view.
                this.tlvVoyage.ScrollIntoView(this.tlvVoyage.FocusedRowHandle);
            }
        }

        /// <summary>
        /// 폴더/항차 목록 노드가 드래그 될 때 트리에서 드래그 위치에 따른 처리
        /// </summary>
        private void TlvVoyage_DragRecordOver(object sender, DevExpress.Xpf.Core.DragRecordOverEventArgs e)
        {
            // Append drops are refused everywhere, and a folder accepts only drops Inside it.
            // Voyage targets with a Before or After position fall through to the checks below.
            if (e.DropPosition == DropPosition.Append ||
                e.TargetRecord is Folder && e.DropPosition != DropPosition.Inside)
            {
                ResetDragEffect();
                return;
            }

            var dragOverNode = this.tlvVoyage.GetNodeByRowHandle(e.TargetRowHandle);

            // The focused node stands for the dragged node, since StartRecordDrag allows a drag
            // only when a focused node exists.
            TreeListNode focusedNode = this.tlvVoyage.GetNodeByRowHandle(this.tlvVoyage.FocusedRowHandle);

            // Dropping into the folder that already holds the dragged node would move nothing, so
            // it is refused.
            if (focusedNode.ParentNode == dragOverNode)
            {
                ResetDragEffect();
                return;
            }

            // Likewise a voyage target under the same parent would leave the dragged node in its
            // folder. In every other case Effects is left as the grid set it; for example dragging
            // voyage V1 from folder F1 over voyage V2 in folder F2 passes, and DropRecord then
            // moves V1 into F2.
            if (dragOverNode.Content is Voyage &&
                dragOverNode.ParentNode == focusedNode.ParentNode)
            {
                ResetDragEffect();
            }

            void ResetDragEffect()
            {
                // Setting Effects to None and marking the event handled shows the drop as not
                // allowed.
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// 폴더/항차 목록 노드 편집 모드 진입 전에 데이터 확인
        /// </summary>
        private void TlvVoyage_ShowingEditor(object sender, TreeListShowingEditorEventArgs e)
        {
            var selectedFolder = e.Node.Content as Folder;
            // Only folders other than the root can be renamed inline; voyages and the root cancel
            // the editor before it opens.
            if (selectedFolder is null || selectedFolder == this.ViewModel.RootFolder)
            {
                e.Cancel = true;
                e.Handled = true;
                return;
            }

            // Kept so HiddenEditor can detect an unchanged name or restore the old one.
            this.prevFolderName = selectedFolder.Name;
            // Editing is enabled only for this edit session and turned off again in HiddenEditor.
            this.tlvVoyage.AllowEditing = true;
        }

        /// <summary>
        /// 폴더/항차 목록 노드 편집 모드가 끝났을 때 데이터 저장
        /// </summary>
        private void TlvVoyage_HiddenEditor(object sender, TreeListEditorEventArgs e)
        {
            // Editor closes on voyage rows or empty nodes change nothing and leave AllowEditing
            // untouched.
            if (e.Node?.Content is not Folder folder)
            {
                return;
            }

            // changedFolderName is the text captured by PART_Editor_LostFocus; a null or empty
            // entry puts the name from edit start back after a warning.
            if (string.IsNullOrEmpty(this.changedFolderName))
            {
                this.ShowMessageBox("이름이 중복되었습니다.");
                folder.Name = this.prevFolderName;
            }
            else if (this.changedFolderName != this.prevFolderName)
            {
                // Only a real change is written: the folder object is renamed locally, then
                // UpdateFolder gets its key, the new name and the key of its parent, found by
                // searching from RootFolder. An identical name writes nothing.
                folder.Name = this.changedFolderName;
                this.ViewModel.UpdateFolder(folder.Key, folder.Name, this.ViewModel.RootFolder.FindParent(folder.Key).Key);
            }

            this.tlvVoyage.AllowEditing = false;
        }

        /// <summary>
        /// 폴더/항차 목록의 Editor에서 Focus가 사라졌을 때
        /// </summary>
        private void PART_Editor_LostFocus(object sender, RoutedEventArgs e)
        {
            // Stores the editor text when the inline editor loses focus; HiddenEditor reads it to
            // decide what to save.
            this.changedFolderName = ((GeneralTextEdit)sender).Text;
        }

        /// <summary>
        /// Manager 버튼 클릭
        /// </summary>
        private void BbiManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The delegate is copied into a local before the null check, so an unsubscribe between
            // the check and the call cannot leave a null to invoke; with no subscribers the click
            // is ignored. The bar item and its ItemClickEventArgs are passed on unchanged.
            if (this.ManagerClick is not EventHandler handler)
            {
                return;
            }

            handler(sender, e);
        }

        /// <summary>
        /// Captain Report 버튼 클릭
        /// </summary>
        private void BbiCaptainReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.CaptainReportClick is not EventHandler handler)
            {
                return;
            }

            handler(sender, e);
        }

        /// <summary>
        /// Voyage Report 버튼 클릭
        /// </summary>
        private void BbiVoyageReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.VoyageReportClick is not EventHandler handler)
            {
                return;
            }

            handler(sender, e);
        }

        private void BbiFleetStatusReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.FleetStatusReportClick is not EventHandler handler)
            {
                return;
            }

            handler(sender, e);
        }

        /// <summary>
        /// New Report 버튼 클릭
        /// </summary>
        private void BbiNewReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.NewReportClick is not EventHandler handler)
            {
                return;
            }

            handler(sender, e);
        }

        /// <summary>
        /// Delete 버튼 클릭
        /// </summary>
        private void BbiDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With no focused node it falls back to row 0, which holds the root folder node that
            // Refresh adds as the only top-level node.
            var selectedNode = this.tlvVoyage.FocusedNode ?? this.tlvVoyage.GetNodeByRowHandle(0);

            // Folders and voyages get different confirmation prompts; the view model is called
            // only when the question dialog returns true.
            if (selectedNode.Content is Folder folder)
            {
                if (Translation.Translate("선택한 폴더와 하위 항차가 모두 Share 해제되며 DeviceHub의 해당 폴더 및 하위 항차는 삭제처리 됩니다. Share 해제하시겠습니까?").QuestionMessageBoxResult(Window.GetWindow(this)))
                {
                    this.ViewModel.DeleteFolder(folder);
                }
            }
            else if (selectedNode.Content is Voyage voyage)
            {
                if (Translation.Translate("장비와 함께 회수되어 DevicHub의 해당 항차는 삭제처리 됩니다. Delete 하시겠습니까?").QuestionMessageBoxResult(Window.GetWindow(this)))
                {
                    this.ViewModel.DeleteVoyage(voyage);
                }
            }
        }

        /// <summary>
        /// Duplicate 버튼 클릭
        /// </summary>
        private void BbiDuplicate_ItemClick(object sender, ItemClickEventArgs e)
        {
            var selectedNode = this.tlvVoyage.FocusedNode ?? this.tlvVoyage.GetNodeByRowHandle(0);
            // Only voyages can be duplicated; with a folder focused the click does nothing.
            var sourceVoyage = selectedNode.Content as Voyage;

            if (sourceVoyage is not null)
            {
                // The view model proposes a default name for the copy, shown as the dialog's
                // initial text.
                var newName = this.ViewModel.GetCopiedVoyageName(sourceVoyage);
                bool nameExists;

                // Repeats until the user cancels, which returns without duplicating, or enters a
                // name NameExists reports as unused; a rejected name reappears as the next
                // prompt's default.
                do
                {
                    newName = GeneralTextInputDialog.GetInput("복제된 항차 명칭", "항차 명칭 입력", newName, Window.GetWindow(this));
                    if (newName is null) { return; } // 취소
                    nameExists = this.ViewModel.NameExists(newName);
                    if (nameExists)
                    {
                        this.ShowMessageBox("이름이 중복되었습니다.");
                    }
                } while (nameExists);

                this.ViewModel.DuplicateVoyage(sourceVoyage, newName);
            }
        }

        /// <summary>
        /// Rename 버튼 클릭
        /// </summary>
        private void BbiRename_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the inline editor on the focused row; TlvVoyage_ShowingEditor cancels it for
            // voyages and the root folder.
            this.tlvVoyage.ShowEditor();
        }

        /// <summary>
        /// New Folder 버튼 클릭
        /// </summary>
        private void BbiNewFolder_ItemClick(object sender, ItemClickEventArgs e)
        {
            var selectedNode = this.tlvVoyage.FocusedNode ?? this.tlvVoyage.GetNodeByRowHandle(0);
            // The focused node must hold a Folder, which becomes the parent of the new folder;
            // with nothing focused this is the root folder at row 0.
            var parentFolder = (Folder)selectedNode.Content;

            var folderName = GeneralTextInputDialog.GetInput(Translation.Translate("새 폴더 생성"), Translation.Translate("폴더 이름 입력"), string.Empty, Window.GetWindow(this));

            // A cancelled dialog returns null and creates nothing.
            if (folderName is not null)
            {
                this.ViewModel.InsertFolder(folderName, parentFolder.Key);
            }
        }

        /// <summary>
        /// Share 해제 버튼 클릭
        /// </summary>
        private void BbiUnshare_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With more than one item selected, only the Voyage entries are collected and folders
            // are skipped, and one question shows their count; for example three voyages and one
            // folder selected give a count of 3.
            if (this.tlcVoyage.SelectedItems.Count > 1)
            {
                var voyages = new List<Voyage>();

                foreach (object item in this.tlcVoyage.SelectedItems)
                {
                    if (item is Voyage selectedVoyage)
                    {
                        voyages.Add(selectedVoyage);
                    }
                }

                if (string.Format("{0}개 항차를 삭제하시겠습니까?", voyages.Count).QuestionMessageBoxResult(Window.GetWindow(this)))
                {
                    this.ViewModel.UnshareVoyages(voyages);
                }
            }
            else
            {
                // With one item or none selected, only a focused voyage is unshared; a focused
                // folder does nothing.
                var selectedNode = this.tlvVoyage.FocusedNode ?? this.tlvVoyage.GetNodeByRowHandle(0);
                if (selectedNode.Content is Voyage voyage)
                {
                    if (Translation.Translate("DeviceHub의 해당 항차는 삭제처리 됩니다. Share 해제하시겠습니까?").QuestionMessageBoxResult(Window.GetWindow(this)))
                    {
                        this.ViewModel.UnshareVoyage(voyage);
                    }
                }
            }
        }

        /// <summary>
        /// Show route 버튼 토글
        /// </summary>
        private void BciShowRoute_ItemClick(object sender, ItemClickEventArgs e)
        {
            // IsChecked is nullable, so the route is toggled only when the check state is known
            // and the current grid item is a voyage.
            if (this.bciShowRoute.IsChecked.HasValue && this.tlcVoyage.CurrentItem is Voyage voyage)
            {
                this.ViewModel.ToggleVoyageRoute(voyage, this.bciShowRoute.IsChecked.Value);
            }
        }

        /// <summary>
        /// Walks up the logical tree from the clicked element and stops at the first
        /// LightweightCellEditor; it returns null once it runs out of parents without finding one.
        /// </summary>
        private static LightweightCellEditor FindCellEditor(DependencyObject source)
        {
            var lightweightCellEditor = source;
            while (lightweightCellEditor != null)
            {
                if (lightweightCellEditor is LightweightCellEditor)
                {
                    break;
                }
                else
                {
                    lightweightCellEditor = LogicalTreeHelper.GetParent(lightweightCellEditor);
                }
            }

            return lightweightCellEditor as LightweightCellEditor;
        }

        private void UcVoyageTree_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Does nothing with no current item or while an editor is already open, so keys typed
            // into the editor are not handled again here.
            if (this.tlcVoyage.CurrentItem is null || this.tlvVoyage.ActiveEditor is not null)
            {
                return;
            }

            // Enter and F2 both start the inline rename; the key is not marked handled.
            if (e.Key == Key.Enter || e.Key == Key.F2)
            {
                this.tlvVoyage.ShowEditor();
            }
        }

        private void TlcVoyage_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            // Skipped while a sync from the view model is under way and whenever SelectedTabIndex
            // is 1.
            if (this.isSelectedVoyageChanging || this.ViewModel.SelectedTabIndex == 1)
            {
                return;
            }

            this.isSelectedVoyageChanging = true;

            try
            {
                // A voyage becomes SelectedVoyage; a folder or no item clears it.
                if (e.NewItem is Voyage voyage)
                {
                    this.ViewModel.SelectedVoyage = voyage;
                    // Returning inside try still runs the finally block, so the guard is reset on
                    // both paths and on exceptions.
                    return;
                }

                this.ViewModel.SelectedVoyage = null;
            }
            finally
            {
                this.isSelectedVoyageChanging = false;
            }
        }

        private void TlcVoyage_SelectionChanged(object sender, TreeListSelectionChangedEventArgs e)
        {
            // Uses the same guard and tab rule as TlcVoyage_CurrentItemChanged.
            if (this.isSelectedVoyageChanging || this.ViewModel.SelectedTabIndex == 1)
            {
                return;
            }

            this.isSelectedVoyageChanging = true;

            // Order matters: the selection is normalized first, then the current item is realigned
            // with what remains selected.
            this.SetSelectedItems();
            this.SyncCurrentItemWithSelection();

            this.isSelectedVoyageChanging = false;
        }

        public void ClearCurrentItem()
        {
            // Clears both the current item and the whole multi-selection of the grid.
            this.tlcVoyage.CurrentItem = null;
            this.tlcVoyage.UnselectAll();
        }

        private void TlvVoyage_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Double-clicking a voyage raises ManagerClick just like the Manager button; folder
            // rows are ignored.
            if (this.tlcVoyage.CurrentItem is Voyage && this.ManagerClick is EventHandler handler)
            {
                handler(sender, e);
            }
        }

        private void TlcVoyage_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (FindCellEditor(e.OriginalSource as DependencyObject) is LightweightCellEditor cellEditor)
            {
                // RowHandle is read through Value, so the cell editor's row is expected to have a
                // handle at this point.
                var rowHandle = cellEditor.RowData.RowHandle.Value;

                if (e.ChangedButton == MouseButton.Right)
                {
                    // A right-click on a row outside the current selection moves focus to it; a
                    // right-click inside a multi-selection keeps that selection intact.
                    if (!this.tlcVoyage.GetSelectedRowHandles().Contains(rowHandle))
                    {
                        this.tlcVoyage.View.FocusedRowHandle = rowHandle;
                    }

                    return;
                }

                // A plain left click on the row that is already current asks the view model to
                // show the selected voyage on the map; clicks with a modifier key held, or on
                // another row, are left to the grid's selection handling.
                if (e.ChangedButton == MouseButton.Left &&
                    this.tlcVoyage.GetRow(rowHandle) == this.tlcVoyage.CurrentItem &&
                    !KeyboardHelper.IsModifierKeyDown())
                {
                    this.ViewModel.ShowSelectedVoyageOnMap();
                }
            }
        }

        /// <summary>
        /// Voyage 상태 보기 버튼 토글
        /// </summary>
        private void VoyageType_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            var value = sender as BarCheckItem;

            if (value is null)
            {
                return;
            }

            // Only the checking transition acts; unchecking an item leaves the status filter as it
            // is.
            if (value.IsChecked == true)
            {
                // bcOnGoing maps to Active, bcStandby to Planning, and any other check item to
                // Completed.
                this.ViewModel.SelectedVoyageStatus = value == this.bcOnGoing ? VoyageStatus.Active
                    : value == this.bcStandby ? VoyageStatus.Planning : VoyageStatus.Completed;
                this.ViewModel.VoyageTypeChanged(true, false);
            }
        }

        /// <summary>
        /// Extend 버튼 클릭 이벤트
        /// </summary>
        private void BbiExtend_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.ExtendClick is not EventHandler handler)
            {
                return;
            }

            handler(sender, e);
        }

        /// <summary>
        /// Complete 버튼 클릭 이벤트
        /// </summary>
        private void BbiComplete_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.CompleteClick is not EventHandler handler)
            {
                return;
            }

            handler(sender, e);
        }

        private void SetSelectedItems()
        {
            // Only tab 0 keeps a selection synchronized with the view model.
            if (this.ViewModel.SelectedTabIndex != 0)
            {
                return;
            }

            // When the current item is a folder or a voyage with a RegDate, the selection
            // collapses to that one item; the Remove below covers the case where SelectItem still
            // left several items selected.
            if (this.tlcVoyage.CurrentItem is Folder ||
                this.tlcVoyage.CurrentItem is Voyage currentVoyage && currentVoyage.RegDate.HasValue)
            {
                this.tlcVoyage.UnselectAll();
                this.tlcVoyage.SelectItem(this.tlvVoyage.GetNodeByContent(this.tlcVoyage.CurrentItem)?.RowHandle ?? DataControlBase.InvalidRowHandle);

                if (this.tlcVoyage.SelectedItems.Count > 1)
                {
                    this.tlcVoyage.SelectedItems.Remove(this.tlcVoyage.CurrentItem);
                }
            }
            else
            {
                // Otherwise folders and voyages with a RegDate are dropped from the
                // multi-selection, so only voyages without RegDate stay; for example {V1 without
                // RegDate, V2 with RegDate, folder F} becomes {V1}. The list copy is needed
                // because UnselectItem changes SelectedItems during the loop.
                foreach (var item in ((IEnumerable<object>)this.tlcVoyage.SelectedItems).ToList())
                {
                    if (item is Folder ||
                        item is Voyage voyage && voyage.RegDate.HasValue)
                    {
                        this.tlcVoyage.UnselectItem(this.tlvVoyage.GetNodeByContent(item)?.RowHandle ?? DataControlBase.InvalidRowHandle);
                    }
                }
            }

            // The view model always receives the normalized selection, including an empty one.
            this.ViewModel.SetSelectedItems(this.tlcVoyage.SelectedItems);
        }

        private void SyncSelectedVoyageToTree()
        {
            if (this.ViewModel.SelectedTabIndex != 0)
            {
                return;
            }

            // The folder list is refreshed before the voyage is made current, so its row can be
            // searched among the refreshed items.
            this.ViewModel.RefreshTreeFolderList();
            this.tlcVoyage.CurrentItem = this.ViewModel.SelectedVoyage;

            // When the voyage has no row (FindRow is negative), SelectedVoyage falls back to the
            // grid's selected item, or null if that is a folder or nothing.
            if (this.tlcVoyage.FindRow(this.ViewModel.SelectedVoyage) >= 0)
            {
                return;
            }

            this.ViewModel.SelectedVoyage = this.tlcVoyage.SelectedItem as Voyage;
        }

        private void MoveToFolder(Folder targetFolder, TreeListNode focusedNode)
        {
            // A folder move is an UpdateFolder call with its own key and name and the target
            // folder's key as the new parent.
            if (focusedNode.Content is Folder folder)
            {
                this.ViewModel.UpdateFolder(folder.Key, folder.Name, targetFolder.Key);
                return;
            }

            if (focusedNode.Content is not Voyage voyage)
            {
                return;
            }

            // The new FolderKey is set on the object returned by Clone, and that object is what
            // UpdateVoyage receives.
            var movedVoyage = (Voyage)voyage.Clone();

            // Shared voyages are moved through MoveSharedVoyage by key instead of a voyage update.
            if (voyage.Shared)
            {
                this.ViewModel.MoveSharedVoyage(movedVoyage.Key, targetFolder.Key);
                return;
            }

            movedVoyage.FolderKey = targetFolder.Key;
            this.ViewModel.UpdateVoyage(movedVoyage);
        }

        private void SyncCurrentItemWithSelection()
        {
            // If the current item is still among the selected items, nothing needs to change.
            if (this.tlcVoyage.SelectedItems.Contains(this.tlcVoyage.CurrentItem))
            {
                return;
            }

            // A selected voyage becomes both the grid's current item and SelectedVoyage.
            if (this.tlcVoyage.SelectedItem is Voyage voyage)
            {
                this.tlcVoyage.CurrentItem = this.tlcVoyage.SelectedItem;
                this.ViewModel.SelectedVoyage = voyage;
                return;
            }

            // With nothing selected the current item is cleared; if the selected item is a folder,
            // the current item stays but SelectedVoyage is still cleared below.
            if (this.tlcVoyage.SelectedItem is null)
            {
                this.tlcVoyage.CurrentItem = null;
            }

            this.ViewModel.SelectedVoyage = null;
        }
        #endregion Function

        /// <summary>
        /// The dragged (focused) node moves into the target folder, or into the folder of the
        /// target voyage. The tree is rebuilt from the view model, so the grid's own move is
        /// cancelled.
        /// </summary>
        private void TlvVoyage_DropRecord(object sender, DropRecordEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;

            TreeListNode targetNode = this.tlvVoyage.GetNodeByRowHandle(e.TargetRowHandle);
            // The target is the folder under the pointer or, for a voyage row, that voyage's
            // parent folder; for example dropping on voyage V2 in folder F2 targets F2.
            Folder targetFolder = e.TargetRecord as Folder ?? targetNode?.ParentNode?.Content as Folder;
            TreeListNode focusedNode = this.tlvVoyage.GetNodeByRowHandle(this.tlvVoyage.FocusedRowHandle);

            // Nothing moves when no folder can be resolved or nothing is focused.
            if (targetFolder == null || focusedNode == null)
            {
                return;
            }

            MoveToFolder(targetFolder, focusedNode);
        }

        /// <summary>
        /// Voyages and folders can be dragged; the root folder cannot.
        /// </summary>
        private void TlvVoyage_StartRecordDrag(object sender, StartRecordDragEventArgs e)
        {
            TreeListNode focusedNode = this.tlvVoyage.GetNodeByRowHandle(this.tlvVoyage.FocusedRowHandle);
            // A drag is refused when nothing is focused as well as for the root folder.
            e.AllowDrag = focusedNode != null && focusedNode.Content != this.ViewModel.RootFolder;
            e.Handled = true;
        }

        private void ShowMessageBox(string message)
        {
            // Shows a warning dialog owned by the window that hosts this control.
            Jaldevo.App.Dialogs.MessageDialog.Show(message, Window.GetWindow(this), Jaldevo.App.Dialogs.MessageDialogType.Warning);
        }

        /// <summary>
        /// Called once by the main window after its view model is set: follows the view model's
        /// selection and builds the folder tree.
        /// </summary>
        public void Initialize()
        {
            this.AttachViewModelProperty();
            this.Refresh();
        }

        /// <summary>
        /// Rebuilds the tree from the root folder with the current status filter and sort, keeps
        /// the root expanded and puts the focus back on the item that had it.
        /// </summary>
        public void Refresh()
        {
            // Returns without changes until the DataContext is a MainVM with a root folder.
            if (this.ViewModel?.RootFolder == null)
            {
                return;
            }

            // IsUpdating is true only while the tree is rebuilt; finally resets it even when the
            // rebuild throws.
            this.IsUpdating = true;
            try
            {
                // The focused content is read before the old nodes are cleared, so focus can be
                // found again on the new nodes by content; if the item is gone or filtered out,
                // focus stays wherever the grid puts it.
                object focusedContent = this.tlvVoyage.FocusedNode?.Content;

                TreeListNode rootNode = this.CreateTreeNode(this.ViewModel.RootFolder);
                rootNode.IsExpanded = true;
                this.tlvVoyage.Nodes.Clear();
                this.tlvVoyage.Nodes.Add(rootNode);

                TreeListNode focusedNode = this.tlvVoyage.GetNodeByContent(focusedContent);
                if (focusedNode != null)
                {
                    this.tlvVoyage.FocusedRowHandle = focusedNode.RowHandle;
                }
            }
            finally
            {
                this.IsUpdating = false;
            }
        }
    }
}
