/*
 * Code-behind for the vessel sharing window that passes button, check box and tab events to the
 * VesselShareManagerVM held in DataContext. Both link buttons build a share address from the view
 * model's token and show it in the result box after a localized label. The email button then sends
 * that address on a background task while IsBusy is raised.
 */
using DevExpress.Xpf.Core;
using Jaldevo.App.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.ViewModel.Vessel;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Jaldevo.Nvm.Windows.Vessel
{
    /// <summary>
    /// VesselShareManagerWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VesselShareManagerWindow : BaseWindow
    {
        /// <summary>
        /// Casts DataContext on every access, so each handler depends on it already being a
        /// VesselShareManagerVM.
        /// </summary>
        private VesselShareManagerVM ViewModel => (VesselShareManagerVM)this.DataContext;

        public VesselShareManagerWindow(WindowPosition windowPosition)
        {
            this.InitializePosition(windowPosition);
            this.InitializeComponent();
        }

        private void BtnGetLink_Click(object sender, RoutedEventArgs e)
        {
            var token = this.ViewModel.GetToken();
            string shareMessage = $"https://app.rose.kr/{token}";

            this.SetShareTextBox( shareMessage );
        }

        private async void BtnSendEmailToShare_Click(object sender, RoutedEventArgs e)
        {
            var token = this.ViewModel.GetToken();
            string message = $"https://app.rose.kr/{token}";
            this.SetShareTextBox(message);
            await this.SendEmail("Share link : " + message);
        }

        private async Task SendEmail(string message)
        {
            // IsBusy is cleared in finally, so it resets even when sending throws.
            this.ViewModel.IsBusy = true;
            try
            {
                // Task.Run keeps sending off the UI thread, and the awaiting handler resumes on
                // the UI thread afterward.
                await Task.Run(() => EmailHelper.SendEmail("", "Vessel Share", message, ""));
            }
            finally
            {
                this.ViewModel.IsBusy = false;
            }
        }

        private void SetShareTextBox( string shareMessage)
        {
            this.tbResut.EditValue = this.ViewModel.Get("Label.GetLink") + shareMessage;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnUnshareAll_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.UnshareAll();
        }

        private void BtnUnshare_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Unshare();
        }

        private void CheckEdit_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Uncheck();
        }

        private void CheckEdit_Checked(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Check();
        }

        private void TcTab_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            // Index 1 is the second tab. Its share list is reloaded only when that tab becomes
            // selected.
            if(this.tcTab.SelectedIndex == 1)
            {
                this.ViewModel.RefreshShareItems();
            }
        }
    }
}
