using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Windows.Vessel;

namespace Jaldevo.Nvm.Controls.Vessel
{
    /// <summary>
    /// The folder tree beside the vessel grid: selecting a folder lists its vessels, dropping dragged rows
    /// on a folder moves them there, and its menu exports the folder.
    /// </summary>
    public partial class VesselListControl
    {
        private Point? dragStart;

        private void FcTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            Folder folder = e.NewValue as Folder ?? viewModel?.RootFolder;
            if (folder == null || folder == viewModel.SelectedFolder) return;
            viewModel.SelectedFolder = folder;
            viewModel.InitPageInfo();
            FcTree_SelectEvent(sender, e);
        }

        private void FcTree_Drop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(int[]))) return;
            // The folder under the pointer: a folder row, or the top item (the root folder).
            Folder folder = (e.OriginalSource as FrameworkElement)?.DataContext as Folder ?? viewModel.RootFolder;
            e.Handled = true;
            viewModel.SelectedFolder = folder;
            FcTree_DroppedOverFolder(sender, e);
        }

        private void GcGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dragStart = e.GetPosition(gcGrid);
        }

        private void GcGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || dragStart == null) return;
            Vector moved = e.GetPosition(gcGrid) - dragStart.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            dragStart = null;
            int[] vesselIds = SelectedVesselIds.ToArray();
            if (vesselIds.Length > 0)
                DragDrop.DoDragDrop(gcGrid, vesselIds, DragDropEffects.Move);
        }

        private void MiExportFolder_Click(object sender, RoutedEventArgs e)
        {
            if (GetFileHubStatus() is false || viewModel.SelectedFolder is null) return;
            new ExportVesselWindow(new Jaldevo.App.Windows.WindowPosition(this.GetWindow(), WindowStartupLocation.CenterOwner), viewModel.SelectedFolder).ShowDialog();
        }
    }
}
