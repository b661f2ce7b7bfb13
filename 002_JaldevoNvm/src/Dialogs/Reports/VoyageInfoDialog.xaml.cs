/*
 * Shows one shared, reusable pop-up window with a voyage's details and its latest captain or AIS
 * report, placed near a point on an owner window. ShowInfoDialog either builds the static instance
 * or closes the existing one, then resets its owner, position, data, visible sections and click
 * callbacks before showing it. A normal close only hides the window and cancels the close, so the
 * same instance is reused. Only when the owner window closes is the instance really closed and
 * dropped, so the next call builds a new one.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Dialogs.Reports
{
    public partial class VoyageInfoDialog : BaseWindow
    {
        public virtual CaptainReport Report { get; private set; }
        
        public virtual Voyage Voyage { get; private set; }

        /// <summary>
        /// Callbacks supplied by the caller of ShowInfoDialog; each call replaces all of them, so
        /// button clicks always reach the latest caller.
        /// </summary>
        private Action<Voyage, bool>   changeRouteVisible = null;
        private Action                 positionReportClick = null;
        private Action<Voyage>         voyageManagerClick = null;
        private Action                 voyageReportClick = null;
        private Action                 callback = null;
        /// <summary>
        /// Set only when the owner window is closing; it lets the closing handler finish a real
        /// close instead of hiding.
        /// </summary>
        private bool                   IsParentClosed = false;

        public VoyageInfoDialog(Voyage voyage, CaptainReport captainReport)
        {
            DataContext = this;

            InitializeComponent();

            this.Voyage = voyage;
            this.Report = captainReport;
        }

        /// <summary>
        /// The single shared instance; null until the first ShowInfoDialog call and again after the
        /// owner window closes.
        /// </summary>
        private static VoyageInfoDialog dialog = null;
        public static void ShowInfoDialog(Voyage voyage, CaptainReport captainReport, WindowPosition windowPosition, bool vesselInfoVisible, Action<Voyage, bool> changeRouteVisible, Action positionReportClick, Action<Voyage> voyageManagerClick, Action voyageReportClick, Action callback = null)
        {
            if (dialog == null)
            {
                dialog = new VoyageInfoDialog(voyage, captainReport);
            }
            else
            {
                // On reuse the window is closed first, so the closing handler can run the previous
                // caller's callback and hide it before its fields are reset.
                dialog.Close();
            }

            dialog.SetOwner(windowPosition.Window);

            // With no point, the top-left corner goes to the middle of the primary screen;
            // otherwise it is offset 50 units, e.g. point (200, 300) gives Left 250 and Top 350.
            dialog.Left = windowPosition.Point == null ? SystemParameters.PrimaryScreenWidth /2 : windowPosition.Point.Value.X + 50; 
            dialog.Top = windowPosition.Point == null ? SystemParameters.PrimaryScreenHeight /2 : windowPosition.Point.Value.Y + 50; 

            dialog.Topmost = true;
            dialog.Voyage = voyage;
            dialog.Report = captainReport;
            // Clearing and restoring DataContext makes the bindings read Voyage and Report again,
            // because their setters raise no change notice here.
            dialog.DataContext = null;
            dialog.DataContext = dialog;

            dialog.gbVesselInfo.Visibility = vesselInfoVisible ? Visibility.Visible : Visibility.Collapsed;
            dialog.gShowRouteAlways.Visibility = vesselInfoVisible ? Visibility.Visible : Visibility.Collapsed;
            dialog.btnPositionReport.Visibility = vesselInfoVisible ? Visibility.Visible : Visibility.Collapsed;
            dialog.btnVoyageReport.Visibility = vesselInfoVisible ? Visibility.Visible : Visibility.Collapsed;
            // Star widths share the button row when the report buttons show; Auto lets the
            // collapsed columns shrink to nothing.
            dialog.cdPositionReport.Width = vesselInfoVisible ? new GridLength(15, GridUnitType.Star) : GridLength.Auto;
            dialog.cdVoyageReport.Width = vesselInfoVisible ? new GridLength(15, GridUnitType.Star) : GridLength.Auto;

            dialog.btnPositionReport.Visibility = vesselInfoVisible ? Visibility.Visible : Visibility.Collapsed;
            dialog.btnVoyageReport.Visibility = vesselInfoVisible ? Visibility.Visible : Visibility.Collapsed;
            
            dialog.tbReportTitle.Text = vesselInfoVisible ? "REPORT" : "CALL SIGN : ";

            dialog.SetEta();
            dialog.SetAisFieldValue();
            dialog.SetBunkerRobValue();
            dialog.changeRouteVisible = changeRouteVisible;
            dialog.callback = callback;
            dialog.positionReportClick = positionReportClick;
            dialog.voyageManagerClick = voyageManagerClick;
            dialog.voyageReportClick = voyageReportClick;
            dialog.Show();
        }

        public static bool GetIsVisible()
        {
            // Returns false when no instance exists yet, e.g. before the first show or after the
            // owner has closed.
            return dialog == null ? false : dialog.IsVisible;
        }

        public static void CloseInfoDialog()
        {
            if (dialog == null)
            {
                return;
            }

            dialog.Close();
        }        

        /// <summary>
        /// The ETA is taken from a departure or arrival report with the port's UTC offset, or zero
        /// when no port is set. An AIS report falls back to the local offset and a placeholder text
        /// when it has no port. Any other report, or null, clears the label.
        /// </summary>
        private void SetEta()
        {
            var departureReport = this.Report as DepartureReport;
            if (departureReport != null)
            {
                lbCaptainEta.Content = new ReportTimeStringConverter().Convert(new object[] { departureReport.Eta, departureReport.Port == null ? TimeSpan.Zero : departureReport.Port.UtcOffset }, null, null, null);
                return;
            }

            var arrivalReport = this.Report as ArrivalReport;
            if (arrivalReport != null)
            {
                lbCaptainEta.Content = new ReportTimeStringConverter().Convert(new object[] { arrivalReport.Eta, arrivalReport.Port == null ? TimeSpan.Zero : arrivalReport.Port.UtcOffset }, null, null, null);
                return;
            }

            var aisReport = this.Report as AisReport;
            if (aisReport == null)
            {
                lbCaptainEta.Content = null;
                return;
            }

            if (aisReport.Port != null)
            {
                lbCaptainEta.Content = new ReportTimeStringConverter().Convert(new object[] { aisReport.ReportedEta, aisReport.Port.UtcOffset }, null, null, null);
                return;
            }

            lbCaptainEta.Content = new ReportTimeStringConverter().Convert(new object[] { aisReport.ReportedEta, TimeZoneInfo.Local.GetUtcOffset(DateTime.Now), "--.--.____ --:--" }, null, null, null);
        }


        private void SetAisFieldValue()
        {
            // Anything that is not an AIS report, including a null report, hides the AIS section.
            var aisReport = this.Report as AisReport;
            if (aisReport == null)
            {
                panAisPart.Visibility = Visibility.Collapsed;
                return;
            }

            panAisPart.Visibility = Visibility.Visible;

            lbAisDestination.Content = aisReport.AisDestination;
            lbDraft.Content = aisReport.ActDraft();
            lbAisStatus.Content = aisReport.AisStatus;
            lbAisSpeed.Content = aisReport.Speed;
        }

        /// <summary>
        /// The bunker section is the reverse of the AIS section: it shows only for non-AIS reports.
        /// </summary>
        private void SetBunkerRobValue()
        {
            Label name, rob;
            
            var aisReport = this.Report as AisReport;
            if (aisReport != null)
            {
                panBunkerPart.Visibility = Visibility.Collapsed;
                return;
            }

            panBunkerPart.Visibility = Visibility.Visible;

            // The instance is reused, so the labels from the previous report are removed before
            // new ones are added.
            panBunkerName.Children.Clear();
            panBunkerValue.Children.Clear();

            // A null report leaves the bunker section visible but empty.
            if (this.Report == null)
            {
                return;
            }

            foreach(var fuelInfo in this.Report.FuelInfos)
            {
                name = new Label();
                rob = new Label();

                name.Content = fuelInfo.Key.ToString().ToUpper();
                // Names and values go into two parallel panels, so each pair lines up by index.
                // For example, 1234.567 shows as "1,234.57MT" and 0 as "0MT", with separators that
                // follow the current culture.
                rob.Content = string.Format("{0:#,0.##}MT", fuelInfo.Value);

                panBunkerName.Children.Add(name);
                panBunkerValue.Children.Add(rob);
            }
        }

        private void ImgClose_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is held down, so the other buttons are
            // ignored.
            if(e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnVoyageManager_Click(object sender, RoutedEventArgs e)
        {
            if (this.voyageManagerClick != null)
            {
                this.voyageManagerClick(this.Voyage);
            }
            // Unlike the report buttons, this one closes the dialog after handing the voyage on.
            this.Close();
        }

        private void BtnVoyageReport_Click(object sender, RoutedEventArgs e)
        {
            if (this.voyageReportClick == null)
            {
                return;
            }

            this.voyageReportClick();
        }

        private void ParentWindow_LockedChanged(object sender, EventArgs e)
        {
            var owner = (BaseWindow)sender;

            // The dialog stays disabled for as long as its owner is locked.
            this.IsEnabled = owner.Locked == false;
        }

        private void SetOwner(Window owner)
        {
            BaseWindow baseWindow = owner as BaseWindow;

            // The owner's LockedChanged and Closing events are needed, so any other window type is
            // rejected before anything is subscribed.
            if (!(owner is BaseWindow))
            {
                throw new InvalidOperationException("Owner window type must be 'BaseWindow'");
            }

            // Unsubscribing from the previous owner keeps each handler attached to only one
            // window, even when the same owner is set again.
            if(this.Owner != null)
            {
                ((BaseWindow)this.Owner).LockedChanged -= ParentWindow_LockedChanged;
                ((BaseWindow)this.Owner).Closing -= ParentWindow_Closing;
            }

            baseWindow.LockedChanged += ParentWindow_LockedChanged;
            baseWindow.Closing += ParentWindow_Closing;

            this.Owner = owner;
        }


        private void ParentWindow_Closing(object sender, CancelEventArgs e)
        {
            // This flag lets the Close call below really close the window instead of hiding it.
            // Clearing the static field then forces a fresh instance on the next show.
            IsParentClosed = true;

            if (dialog != null)
            {
                dialog.Close();
            }

            dialog = null;

            var parent = sender as BaseWindow;
            if (parent != null)
            {
                parent.LockedChanged -= ParentWindow_LockedChanged;
                parent.Closing -= ParentWindow_Closing;
            }
        }


        private void BaseWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The callback runs at most once per show, because it is cleared right after being
            // called.
            if (this.callback != null)
            {
                this.callback();
            }
            this.callback = null;

            if (IsParentClosed)
            {
                e.Cancel = false;
                return;
            }

            // A close that does not come from the owner only hides the window, so the static
            // instance stays alive for reuse.
            this.Hide();
            e.Cancel = true;
        }

        private void BaseWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void CbShowRoute_Click(object sender, RoutedEventArgs e)
        {
            if (this.changeRouteVisible == null)
            {
                return;
            }

            // Passes the voyage and the new check state, so the caller can show or hide that
            // voyage's route.
            this.changeRouteVisible(this.Voyage, this.cbShowRoute.IsChecked.Value);
        }

        private void BtnPositionReport_Click(object sender, RoutedEventArgs e)
        {
            if (this.positionReportClick == null)
            {
                return;
            }

            this.positionReportClick();
        }
    }
}
