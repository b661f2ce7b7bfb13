/*
 * Drives a window that manages voyage sharing: it builds share links (shown in a text box and
 * optionally emailed), applies a code received from someone else, and removes shares either by
 * voyage or by user. Almost every handler forwards to the view model read from DataContext, so the
 * XAML must supply that context before the constructor touches it. The link and email handlers run
 * the same steps in the same order: a vessel must exist, the user confirms, permission is checked,
 * then a new code is made. The window's own state is IsChanged, which callers can read after it
 * closes.
 */
#pragma warning disable 1591

namespace Jaldevo.Nvm.Windows
{
    using Jaldevo.App.Windows;
    using Jaldevo.Nvm.ViewModel;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;

    /// <summary>
    /// VoyageShareManagerWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VoyageShareManagerWindow : BaseWindow
    {
        /// <summary>
        /// The cast is redone on every access; a null DataContext makes the first member access
        /// throw, and any other type throws InvalidCastException.
        /// </summary>
        private VoyageShareManagerVM ViewModel => (VoyageShareManagerVM)DataContext;

        /// <summary>
        /// Starts false and is only ever set to true here, by either unshare button or by a code
        /// apply that succeeds.
        /// </summary>
        public bool IsChanged { get; private set; }


        public VoyageShareManagerWindow(WindowPosition windowPosition)
        {
            Position = windowPosition;
            InitializeComponent();
            // Runs after InitializeComponent because it reads ceShare, which only exists once the
            // XAML has loaded.
            ViewModel.CbShareSearchType_EditValueChanged(ceShare.IsChecked);
            ViewModel.CbUnshareSearchTypeChangedAsync();

            // The resource format string receives ChartID as its first argument and VesselID as
            // its second.
            lblShareContent.Content = string.Format(Properties.Resources.Lang_ShareLink_Label, ViewModel.CurrentData.ChartID, ViewModel.CurrentData.VesselID);
        }

        private void WShareManager_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is acted on; e.Handled is not set, so the key still travels on.
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void BtnGetLink_Click(object sender, RoutedEventArgs e)
        {
            string shareMessage;

            // 선박이 없으면 안내
            if (ViewModel.ParamDictionary.Count <= 0)
            {
                this.MessageInfo(Properties.Resources.Lang_NVM_NoVessel);
                return;
            }

            // Declining the confirmation returns before any code is requested.
            if (!this.AcceptMessageAsync(Properties.Resources.Lang_NVM_Select1Vessel, ViewModel.CurrentData.ChartID, ViewModel.CurrentData.VesselID))
            {
                return;
            }

            // 권한 체크
            ViewModel.ExecShareUrlCheckAsync();
            // The no-permission message appears only when VesselColCount is below ChartID (2 < 3
            // shows it, 3 < 3 does not); if the message call returns true the process ends,
            // otherwise the handler goes on to make a code.
            if (ViewModel.CurrentData.VesselColCount < ViewModel.CurrentData.ChartID)
            {
                if (this.MessageInfoAsync(Properties.Resources.Lang_ShareLink_NoPermit))
                {
                    Environment.Exit(0);
                }
            }

            string code = ViewModel.GetNewCode();

            // The link is the fixed download address with the code appended as the code query
            // parameter.
            shareMessage = $"http://www.voyage-share.example/download/Share/?code={code}";
            SetShareTextBox(shareMessage);
        }

        private void SetShareTextBox(string shareMessage)
        {
            // Replaces any earlier text with the label, a line break, then the link.
            tbResut.Text = $"{Properties.Resources.Lang_ShareLink_GetLink_Label}{Environment.NewLine}{shareMessage}";
        }

        /// <summary>
        /// Repeats every step of BtnGetLink_Click, so the link is already shown before the email is
        /// sent.
        /// </summary>
        private async void BtnEmailToShare_Click(object sender, RoutedEventArgs e)
        {
            string shareMessage;

            // 선박이 없으면 안내
            if (ViewModel.ParamDictionary.Count <= 0)
            {
                this.MessageInfo(Properties.Resources.Lang_NVM_NoVessel);
                return;
            }

            if (!this.AcceptMessageAsync(Properties.Resources.Lang_NVM_Select1Vessel, ViewModel.CurrentData.ChartID, ViewModel.CurrentData.VesselID))
            {
                return;
            }

            // 권한 체크
            ViewModel.ExecShareUrlCheckAsync();
            if (ViewModel.CurrentData.VesselColCount < ViewModel.CurrentData.ChartID)
            {
                if (this.MessageInfoAsync(Properties.Resources.Lang_ShareLink_NoPermit))
                {
                    Environment.Exit(0);
                }
            }

            string code = ViewModel.GetNewCode();

            shareMessage = $"http://www.voyage-share.example/download/Share/?code={code}";
            SetShareTextBox(shareMessage);

            // The body text and the link are joined with no separator, so any spacing must come
            // from the resource string.
            string emailMessage = Properties.Resources.Lang_ShareLink_Email_Body + shareMessage;
            await SendEmail(emailMessage);
        }

        /// <summary>
        /// IsDrawing is true while the send runs; the finally block resets it even if the send
        /// throws, and the exception then passes on to the awaiting caller.
        /// </summary>
        private async Task SendEmail(string message)
        {
            try
            {
                // 처리 전
                ViewModel.IsDrawing = true;

                // 실제 처리
                await Task.Run(() =>
                 {
                     // Runs on a thread-pool thread so the UI thread is not blocked while the send
                     // completes; the first and last arguments are empty strings.
                     HubConnectionHelper.SendEmail(string.Empty, Properties.Resources.Lang_ShareLink_Email_Subject, message, string.Empty);
                 });
            }
            finally
            {
                // 처리 후
                ViewModel.IsDrawing = false;
            }
        }

        private void TcTab_SelectionChanged(object sender, DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs e)
        {
            // Index 1 is the second tab; selecting it clears both TxtCode and ShareCode, while
            // selecting any other tab leaves them as they are.
            if (tcTab.SelectedIndex == 1)
            {
                ViewModel.TxtCode = null;
                ViewModel.ShareCode = null;
            }
        }

        private void CeShare_Unchecked(object sender, RoutedEventArgs e)
        {
            ViewModel.CeShareUnchecked();
        }

        private void CeShare_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.CeShareChecked();
        }

        private void CeUnshareUser_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.CeUnshareUser_CheckedAsync();
        }

        private void CeUnshareUser_Unchecked(object sender, RoutedEventArgs e)
        {
            ViewModel.CeUnshareUser_UncheckedAsync();
        }

        private void BtnUnshareAll_Click(object sender, RoutedEventArgs e)
        {
            // Only an OK answer proceeds, and the message is built from VesselID.
            if (this.OkCancelQuestion(string.Format(Properties.Resources.Lang_ShareVoyage_PopupText_UnshareAll_Msg, ViewModel.CurrentData.VesselID), this).ok())
            {
                ViewModel.UnshareAllAsync();
                IsChanged = true;
            }
        }

        private void BtnUnshare_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the unshare-all button, no confirmation is asked before the call.
            ViewModel.UnshareAsync();
            IsChanged = true;
        }

        /// <summary>
        /// Applies a share code received from another user: the voyage shared under that code is
        /// added to this user's voyages.
        /// </summary>
        private async void BtnApply_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.TxtCode = teCode.Text;
            // ApplyCode runs on a worker thread after TxtCode has been filled from the text
            // editor; a result of 0 means the code is invalid, and any other value marks the
            // change and closes the window.
            if (await Task.Run(() => ViewModel.ApplyCode()) == 0)
            {
                this.MessageInfo(Properties.Resources.Lang_ShareLink_InvalidCode);
                return;
            }
            IsChanged = true;
            Close();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void GcUnshareVoyage_CurrentItemChanged(object sender, DevExpress.Xpf.Grid.CurrentItemChangedEventArgs e)
        {
            // The as-cast yields null when there is no current row or it is not a VoyageViewData,
            // and that null is passed on unchanged.
            ViewModel.CurrentUnshareVoyage = e.NewItem as VoyageViewData;
            ViewModel.SetAssignedUserListGrid();

            // Setting IsChecked to true raises CeUnshareUser_Checked only if the box was not
            // already checked.
            ceUnshareUser.IsChecked = true;
        }
        
        private void CbShareSearchType_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ViewModel.CbShareSearchType_EditValueChanged(ceShare.IsChecked);
        }

        private void CbUnshareVoyageStep_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ViewModel.CbUnshareVoyageStepChangedAsync();
        }

        private void CeUnshareVoyage_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.CeUnshareVoyageChecked();
        }

        private void CeUnshareVoyage_Unchecked(object sender, RoutedEventArgs e)
        {
            ViewModel.CeUnshareVoyageUnchecked();
        }

        private void GcUnshareUserName_CurrentItemChanged(object sender, DevExpress.Xpf.Grid.CurrentItemChangedEventArgs e)
        {
            ViewModel.CurrentUnshareUser = e.NewItem as UserViewData;
            ViewModel.SetAssignedVoByUserGrid();

            // As with the voyage grid, the Checked handler fires only when the box changes state.
            ceUnshareVoyage.IsChecked = true;
        }
        
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // A sender that is not a CheckBox leaves cb null, so the Parent test fails and nothing
            // is updated.
            CheckBox cb = sender as CheckBox;
            bool? isChecked = cb?.IsChecked;

            if (cb?.Parent is DevExpress.Xpf.Grid.EditGridCellData cellData)
            {
                if (cellData.DataContext is VoyageViewData vo)
                {
                    // Assumes IsChecked is true or false; a null value makes this cast throw.
                    vo.IsChecked = (bool)isChecked;
                    return;
                }

                // A row that is neither a VoyageViewData nor a UserViewData is left unchanged.
                if (cellData.DataContext is UserViewData user)
                {
                    user.IsChecked = (bool)isChecked;
                    return;
                }
            }
        }

        private void cbUnshareSearchType_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // The first item lists by voyage, the second by user.
            ViewModel.RbUnshareVoyage = !(sender is DevExpress.Xpf.Editors.ComboBoxEdit cb && cb.ItemsSource is System.Collections.IList types && types.IndexOf(cb.EditValue) == 1);
            // The value is true unless the sender is a ComboBoxEdit whose list holds EditValue at
            // index 1; index 0, a value missing from the list (-1), or a source that is not an
            // IList all give true.
            if (ViewModel.RbUnshareVoyage)
            {
                ViewModel.CbUnshareSearchTypeChangedAsync();
            }
            else
            {
                // In by-user mode the voyage grid selection is cleared and no refresh call is
                // made.
                gcUnshareVoyage.SelectedItem = null;
            }
        }
    }
}
