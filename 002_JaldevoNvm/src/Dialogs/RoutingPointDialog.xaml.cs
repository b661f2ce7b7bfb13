/*
 * Shows a port rotation's routing points in a grid where the user can move one point up or down a
 * step at a time or delete the selected point. The dialog reports through DialogResult whether
 * anything changed. The constructor loads the routing points into Ports and binds the window to
 * itself, so the grid and the From/To labels read these properties. A successful swap or a removal
 * sets isChanged. OK returns true only when that flag is set, so closing an untouched list looks
 * the same as Cancel.
 */
namespace Jaldevo.Nvm.Dialogs
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using DevExpress.Xpf.Bars;
    using Jaldevo.App.Data;
    using Jaldevo.App.Windows;
    using Jaldevo.Nvm.Types;
    using Jaldevo.Types;

    /// <summary>
    /// RoutingPointDialog.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RoutingPointDialog : BaseWindow
    {
        /// <summary>
        /// Set by any swap or delete, and it decides which result BtnOk_Click returns.
        /// </summary>
        private bool isChanged;

        public WpfObservableRangeCollection<IPort> Ports { get; set; }

        public bool Editable { get; set; }

        public string From { get; set; }

        public string To { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoutingPointDialog" /> class.
        /// </summary>
        /// <param name="portRotation">The <see cref="portRotation"/>.</param>
        /// <param name="prevportRotation">The <see cref="prevportRotation"/>.</param>
        /// <param name="windowPosition">The <see cref="windowPosition"/>.</param>
        public RoutingPointDialog(PortRotation portRotation, PortRotation prevportRotation, WindowPosition windowPosition)
        {
            this.InitializeComponent();

            this.Left = windowPosition.Left;
            this.Top = windowPosition.Top;

            this.DataContext = this;
            this.isChanged = false;

            this.Ports = new WpfObservableRangeCollection<IPort>(portRotation.RoutingPoints);

            // An empty rotation makes the dialog read-only and adds a read-only suffix to the
            // title.
            this.Editable = !portRotation.IsEmpty();

            if (!this.Editable)
            {
                this.Title = string.Concat(this.WTitle, " (Read only)");
            }

            this.From = (prevportRotation != null ? prevportRotation.Port.ToPortNamePortCode(false, false) : null);
            this.To = (portRotation != null ? portRotation.Port.ToPortNamePortCode(false, false) : null);
        }

        private void BtnMoveUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            var dragFromRowHandle = this.gcGrid.GetRowHandleByListIndex(this.gvGrid.FocusedRowHandle);
            // Looks up the row one position above the focused one; SwapItem drops the move when
            // this falls outside the list.
            var dragToRowHandle = this.gcGrid.GetRowHandleByListIndex(this.gvGrid.FocusedRowHandle - 1);
            this.SwapItem(dragFromRowHandle, dragToRowHandle);
        }

        private void BtnMoveDownItemClick(object sender, ItemClickEventArgs e)
        {
            var dragFromRowHandle = this.gcGrid.GetRowHandleByListIndex(this.gvGrid.FocusedRowHandle);
            var dragToRowHandle = this.gcGrid.GetRowHandleByListIndex(this.gvGrid.FocusedRowHandle + 1);
            this.SwapItem(dragFromRowHandle, dragToRowHandle);
        }

        private void SwapItem(int index, int newIndex)
        {
            // Only the target is range-checked: with three points, moving down from the last one
            // (index 2) gives a target of 3, which exceeds Count - 1 = 2, so nothing happens.
            if (newIndex < 0 || newIndex > ((IList<IPort>)this.Ports).Count - 1)
            {
                return;
            }

            if (index != newIndex)
            {
                var item = (IPort)this.Ports[index];

                this.Ports[index]    = (IPort)this.Ports[newIndex];
                this.Ports[newIndex] = item;

                // The grid is refreshed after the in-place swap, and focus moves to newIndex so
                // the moved point stays selected and repeated clicks keep moving the same point.
                this.gcGrid.RefreshData();
                this.gvGrid.FocusedRowHandle = newIndex;
                this.isChanged               = true;
            }
        }

        private void BtnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Does nothing when no row is selected or when the selection is not an IPort.
            if (this.gcGrid.SelectedItem is IPort item)
            {
                this.Ports.Remove(item);

                this.isChanged = true;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.isChanged)
            {
                this.DialogResult = true;
            }
            else
            {
                this.DialogResult = false;
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
