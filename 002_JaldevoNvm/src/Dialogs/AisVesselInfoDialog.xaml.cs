/*
 * Shows one shared, reusable window with the details of an AIS vessel, placed at a given position
 * over a BaseWindow owner. Each show refreshes the vessel, the default port list, the handlers and
 * the label text on the same instance. A close request from the user hides the window and cancels
 * the close, so the instance survives for the next show. It is only really closed, and the static
 * instance cleared, when its owner starts closing. The create-voyage button hides the window and
 * then passes the vessel and ports to the SelectVessel handler.
 */
using Jaldevo.App.Windows;
using Jaldevo.Types;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jaldevo.Nvm.Dialogs
{
    /// <summary>
    /// Interaction logic for AisVesselInfoDialog.xaml
    /// </summary>
    public partial class AisVesselInfoDialog : BaseWindow
    {
        #region Event
        public event Action<AisVessel, System.Collections.Generic.List<IPort>> SelectVessel;
        #endregion
        #region Event callback
        private event Action callback;
        #endregion
        /// <summary>
        /// The single shared instance; it is null before the first show and again after the owner
        /// closes.
        /// </summary>
        private static AisVesselInfoDialog dialog;
        public virtual AisVessel Vessel { get; private set; }
        /// <summary>
        /// Set only when the owner is closing, so that the closing handler lets the close go ahead
        /// instead of hiding.
        /// </summary>
        private bool isRealClose;
        private System.Collections.Generic.List<IPort> defaultPorts;

        private AisVesselInfoDialog(AisVessel vessel, Action<AisVessel, System.Collections.Generic.List<IPort>> selectVessel)
        {
            DataContext = this;
            InitializeComponent();
            SelectVessel += selectVessel;
            Vessel = vessel;
        }
        public static void ShowVesselInfoDialog(AisVessel vessel, System.Collections.Generic.List<IPort> defaultPorts, WindowPosition windowPosition, Action<AisVessel, System.Collections.Generic.List<IPort>> selectVessel, Action callback)
        {
            // The panel is built once; each call replaces the select handler with its own.
            if (dialog == null)
            {
                dialog = new AisVesselInfoDialog(vessel, selectVessel);
            }
            dialog.SelectVessel = selectVessel;
            dialog.SetOwner(windowPosition.Owner);
            // A missing position puts the window at the screen's top-left corner (0, 0).
            dialog.Left = (windowPosition.Position == null ? 0 : windowPosition.Position.Value.X);
            dialog.Top = (windowPosition.Position == null ? 0 : windowPosition.Position.Value.Y);
            dialog.Vessel = vessel;
            dialog.defaultPorts = defaultPorts;
            // Setting the DataContext to null first makes the bindings re-read the replaced
            // Vessel, because assigning the same object again would not refresh them.
            dialog.DataContext = null;
            dialog.DataContext = dialog;

            dialog.SetAisFieldValue();
            dialog.Show();
            // Only the callback from the latest show is kept, so a later close invokes that one.
            dialog.callback = callback;
            dialog.Activate();
        }

        public static void CloseInfoDialog()
        {
            if (dialog == null)
                return;
            dialog.Close();
        }

        private void SetAisFieldValue()
        {
            TimeSpan offset = DateTimeOffset.Now.Offset;
            lbVesselName.Content = DomainConvert.GetFullName(Vessel);
            lbCallSign.Content = Vessel.CallSign;
            lbMMSI.Content = Vessel.MMSI;
            lbFlag.Content = Vessel.Flag;
            lbType.Content = Vessel.VesselType;
            lbIMO.Content = Vessel.IMO;
            // A null DWT shows as blank text rather than an empty label.
            lbDwt.Content = (Vessel.DWT == null ? string.Empty : Vessel.DWT.Value.ToString());
            lbDraft.Content = Vessel.Draft;
            lbStatus.Content = Vessel.AisNavigationStatus;
            lbDestination.Content = Vessel.AisDestination;
            // The converter is called directly with the timestamp and the machine's current UTC
            // offset, as a binding would pass them.
            lbCaptainEta.Content = new ReportTimeStringConverter().Convert(new object[] { Vessel.ReceivedAt, offset }, null, null, null);
            lbReceived.Content = new ReportTimeStringConverter().Convert(new object[] { Vessel.ReportDate, offset }, null, null, null);
            lbPosition.Content = DomainConvert.GetPosition(Vessel.Latitude, Vessel.Longitude, offset);
            lbSpeed.Content = Vessel.GetAisSpeedKnots();
        }

        private void ImgClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnCreateVoyage_Click(object sender, RoutedEventArgs e)
        {
            // Close normally just hides the window here and runs the stored callback, and this
            // happens before the SelectVessel handlers get the vessel and ports.
            Close();
            if (SelectVessel != null)
                SelectVessel(dialog.Vessel, dialog.defaultPorts);
        }
        private void ParentWindow_LockedChanged(object sender, EventArgs e)
        {
            BaseWindow parentWindow = (BaseWindow)sender;
            // Only Locked == true disables the window; false or null enables it.
            IsEnabled = (parentWindow.Locked == true ? false : true);
        }
        private void SetOwner(Window owner)
        {
            // A null owner, or one that is not a BaseWindow, throws.
            if (!(owner is BaseWindow parentWindow))
            {
                throw new ArgumentException(ResourceStrings.Err_NullParent);
            }
            else
            {
                // A reused window drops its handlers on the previous owner first, so the handlers
                // never stack and a replaced owner no longer drives it.
                if (this.Owner != null)
                {
                    ((BaseWindow)this.Owner).LockedChanged -= ParentWindow_LockedChanged;
                    ((BaseWindow)this.Owner).Closing -= new System.ComponentModel.CancelEventHandler(ParentWindow_Closing);
                }
                parentWindow.LockedChanged += ParentWindow_LockedChanged;
                parentWindow.Closing += new System.ComponentModel.CancelEventHandler(ParentWindow_Closing);

                base.Owner = parentWindow;
            }
        }

        private void ParentWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The flag is set before Close so that the closing handler does not cancel this close.
            // Clearing the instance makes the next show build a new window.
            isRealClose = true;
            if (dialog != null)
                dialog.Close();
            dialog = null;
            if (sender is BaseWindow parent)
            {
                parent.LockedChanged -= ParentWindow_LockedChanged;
                parent.Closing -= new System.ComponentModel.CancelEventHandler(ParentWindow_Closing);
            }
        }

        private void BaseWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hiding and cancelling keeps the window alive for reuse. The callback runs whether
            // the close is real or only a hide.
            if (isRealClose)
            {
                e.Cancel = false;
            }
            else
            {
                Hide();
                e.Cancel = true;
            }
            if (callback != null)
                callback();
        }

        private void BaseWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape takes the same Close path as the close buttons, so it hides the window and
            // runs the callback.
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
