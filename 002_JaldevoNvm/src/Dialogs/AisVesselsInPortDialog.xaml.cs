/*
 * Keeps one shared window that lists AIS vessels and reuses it for every ShowVesselsDialog call.
 * Each call rebinds the grid, owner, position, size and both handlers, then shows the window. When
 * the user closes it, it is only hidden. It is really closed, and the shared reference cleared,
 * only when its owner closes. Moving the grid's current row reports that vessel's Id through the
 * selection handler.
 */
using DevExpress.Xpf.Grid;
using Jaldevo.App.Windows;
using Jaldevo.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Jaldevo.Nvm.Dialogs
{
    /// <summary>
    /// AisVesselsInPortDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class AisVesselsInPortDialog : BaseWindow
    {

        public AisVesselsInPortDialog()
        {
            InitializeComponent();
        }


        /// <summary>
        ///  Ais船舶情報ダイアログを表示する
        /// </summary>
        /// <param name="windowPosition">ダイアログ表示位置</param>
        /// <param name="aisVessels">AIS船舶リスト</param>
        public static void ShowVesselsDialog(IList<AisVessel> aisVessels, WindowPosition windowPosition, Action<ulong> selectedVesselChanged , Action callback)
        {
            // A new window is created only on the first call, or after the owner's closing has
            // cleared the shared reference.
            if (dialog == null)
            {
                dialog = new AisVesselsInPortDialog();
            }

            // As with the vessel info panel: the owner's closing really closes this shared window.
            dialog.SetOwner(windowPosition.Owner);
            // SetOwner runs first because it throws when the owner is not a BaseWindow, so nothing
            // else is changed in that case.
            dialog.gcGrid.ItemsSource = aisVessels;

            //ダイアログ表示位置指定
            dialog.SetLocation(windowPosition.GetStartPosition());
            // GetPoint's X and Y are used as width and height, and NaN is passed when it returns
            // null.
            dialog.SetWidth(windowPosition.GetPoint()?.X ?? double.NaN);
            dialog.SetHeight(windowPosition.GetPoint()?.Y ?? double.NaN);

            // Clearing before adding leaves only this call's handlers, so a caller from an earlier
            // show is no longer notified.
            dialog.selectedVesselChanged = null;
            dialog.selectedVesselChanged += selectedVesselChanged;
            dialog.callback = null;
            dialog.callback += callback;
            dialog.Show();
        }


        /// <summary>
        /// Set only when the owner closes, so that BaseWindow_Closing lets the close go through
        /// instead of hiding.
        /// </summary>
        bool isRealClose;
        static AisVesselsInPortDialog dialog;


        event Action callback;

        private void SetOwner(Window owner)
        {

            if (!(owner is BaseWindow parent))
                throw new Exception("parent is not BaseWindow");

            // Unhooking the previous owner first means a reused window, whether given the same
            // owner or another, keeps no old or doubled subscriptions.
            if (this.Owner != null)
            {
                ((BaseWindow)this.Owner).LockedChanged -= ParentWindow_LockedChanged;
                ((BaseWindow)this.Owner).Closing -= ParentWindow_Closing;
            }

            parent.LockedChanged += ParentWindow_LockedChanged;
            parent.Closing += ParentWindow_Closing;

            this.Owner = owner;
        }

        private void ParentWindow_Closing(object sender, CancelEventArgs e)
        {
            // Set before Close, so the window's own Closing handler does not cancel and hide. The
            // reference is then cleared, so the next show creates a new window.
            isRealClose = true;

            if (dialog != null)
                dialog.Close();
            dialog = null;

            if (sender is BaseWindow parent)
            {
                parent.LockedChanged -= ParentWindow_LockedChanged;
                parent.Closing -= ParentWindow_Closing;
            }
        }

        private void ParentWindow_LockedChanged(object sender, System.EventArgs e)
        {
            var ownerWindow = (BaseWindow)sender;

            this.IsEnabled = !ownerWindow.Locked;
        }

        private void BaseWindow_Closing(object sender, CancelEventArgs e)
        {

            if (isRealClose)
            {
                e.Cancel = false;
            }
            else
            {
                // Hiding keeps the instance for the next ShowVesselsDialog call.
                this.Hide();
                e.Cancel = true;
            }

            // This runs on both a hide and a real close.
            callback?.Invoke();
        }

        private void GcGrid_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            var value = (Jaldevo.Types.AisVessel)gcGrid.CurrentItem;
            // Rows with an Id of 0 or below are not reported, which also keeps negative Ids out of
            // the ulong cast.
            if (value != null && value.Id > 0)
            {
                selectedVesselChanged?.Invoke((ulong)value.Id);
            }
        }

        event Action<ulong> selectedVesselChanged;
    }
}
