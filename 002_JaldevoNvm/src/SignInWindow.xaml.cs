/*
 * Code-behind for the sign-in window. The constructor passes its two flags to the view model and
 * keeps the inverse of isSignOut as isReSignIn. Once the native window exists, it either signs in
 * automatically or focuses the first empty field. Enter, the button and auto sign-in all go
 * through SignIn, which lets one attempt run at a time and then either closes as a successful
 * dialog or hides itself behind a modal main window. When the main window closes, this window
 * shows itself again after a logout and closes otherwise.
 */
using DevExpress.Xpf.Editors;
using Jaldevo.App.Controls;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Controls;
using Jaldevo.Nvm.Controls.Option;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows;
using Jaldevo.Nvm.Windows.Vessel;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;

namespace Jaldevo.Nvm
{
    /// <summary>
    ///     SignInWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    /// 

    public partial class SignInWindow : BaseWindow
    {
        #region [Properties]

        bool IsMainWindow => this == Application.Current.MainWindow;
        /// <summary>
        /// The cast needs DataContext to hold a SignInVM by the time the constructor calls VM.Init
        /// right after InitializeComponent.
        /// </summary>
        SignInVM VM => (SignInVM)DataContext;

        #endregion //[Properties]

        #region [Field]

        /// <summary>
        /// Wrapped makes focus loop from the last control back to the first; one immutable request
        /// is shared by all instances.
        /// </summary>
        static readonly TraversalRequest focusNext = new TraversalRequest(FocusNavigationDirection.Next) { Wrapped = true };

        bool isSigningIn;

        /// <summary>
        /// Opened over a main window that stays (App.RequestSignIn): a successful sign-in only
        /// closes this dialog.
        /// </summary>
        readonly bool isReSignIn;

        #endregion //[Field]

        #region [Constructor]

        /// <summary>
        /// Passing true for isSignOut makes isReSignIn false, so a successful sign-in from this
        /// constructor opens the main window.
        /// </summary>
        public SignInWindow() : this(true, true) { }

        /// <summary>
        ///     Creates new object
        /// </summary>
        /// 
        public SignInWindow(bool showAutoSignOut, bool isSignOut)
        {
            InitializeComponent();
            VM.Init(showAutoSignOut, isSignOut);
            isReSignIn = !isSignOut;
        }

        #endregion //[Constructor]

        #region [Event]

        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            VM.OnLoaded();
        }

        private void BaseWindow_SourceInitialized(object sender, EventArgs e)
        {
            // SourceInitialized fires when the native window is created, before Loaded. Auto
            // sign-in needs both the saved setting and the view model's permission.
            if (VM.SignInAuto && VM.CanSignInAuto)
                SignIn();
            else
                SetInitialFocus();
        }

        private void BaseWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter in the password editor moves focus to the sign-in button and signs in. In
                // any other BaseEdit, Enter only advances focus.
                if (e.OriginalSource == this.pbePassword)
                {
                    this.btnSignIn.Focus();
                    SignIn();
                    return;
                }

                // 그 외에는 포커스만 이동
                var element = e.OriginalSource as BaseEdit;
                element?.MoveFocus(focusNext);
            }
        }

        private void BaseWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is no longer pressed, so the exception is
                // shown as an error instead of escaping the handler.
                DragMove();
            }
            catch (Exception ex)
            {
                ShowError(ex, LocalizationResources.MsgLogIn, ex.Message);
            }
        }

        private void bt_SignIn_Click(object sender, RoutedEventArgs e)
        {
            SignIn();
        }

        private void timerFL_Tick()
        {
            var timeRemain = VM.timeFL;

            // Shows nothing when timeFL is null or at least 10 minutes. For example, 9.7 minutes
            // left truncates to "9 minutes".
            if (!(timeRemain is TimeSpan remainTime) || !(remainTime.TotalMinutes < 10))
                return;

            int Time = (int)VM.timeFL?.TotalMinutes;

            this.ShowMessage("NVMv3", string.Format("Right now you are in free period, you have {0} minutes left.", Time), true);
        }

        private void Button_HideWindow_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button_Options_Click(object sender, RoutedEventArgs e)
        {
            this.ShowOptionPopup(OptionDialogType.ApplicationDialog, null);
        }

        private void HyperlinkText_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void btnSignUp_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(DataCenter.Config.SignUpUri.AbsoluteUri));
            e.Handled = true;
        }

        private void imgClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private async void hlUpdate_Click(object sender, RoutedEventArgs e)
        {
            await UpdateChecker.CheckAsync(this, null);
        }

        #endregion //[Event]

        #region [Method]

        private void SetInitialFocus()
        {
            // Focuses the first empty field. For example, a saved user ID with no password puts
            // focus in the password editor.
            if (string.IsNullOrEmpty(VM.UserID))
                tbUserID.Focus();
            else if (string.IsNullOrEmpty(VM.Password))
                pbePassword.Focus();
            else
                btnSignIn.Focus();
        }

        private async void ShowMessage(string title, string message, bool isWarning = false)
        {
            string result = MessageDialog.Show(
                title,
                message,
                this,
                isWarning ? MessageDialogType.Warning : MessageDialogType.Information,
                isWarning ? "Warning" : "Information");

            // The returned button label picks a web page to open; any other result does nothing.
            if (result == "Purchase")
            {
                Logger.Info(await WebPageService.OpenAsync(WebPages.Purchase, Array.Empty<string>()));
            }
            else if (result == "Contact")
            {
                Logger.Info(await WebPageService.OpenAsync(WebPages.Contact, Array.Empty<string>()));
            }
        }

        private void ShowMainWindow()
        {
            MainWindow mainWin = CreateMainWindow();
            // Blocks until the main window closes. CreateMainWindow has already hidden this
            // window.
            mainWin.ShowDialog();
            VM.OnMainWindowClosed();

            MainCloseReason? reason = mainWin.CloseReason;

            // Only a logout brings the sign-in window back; any other reason, including null,
            // closes it.
            if (reason == MainCloseReason.LogOut)
            {
                Show();
                return;
            }

            Close();
        }

        /// <summary>
        /// Enter, the button and auto sign-in can arrive while a sign-in is running; only one
        /// proceeds. A failed sign-in leaves the window up with the view model's error message.
        /// </summary>
        private void SignIn()
        {
            // Drops a second attempt that arrives while one is still running.
            if (isSigningIn)
                return;

            isSigningIn = true;
            try
            {
                if (!VM.SignIn())
                {
                    SetInitialFocus();
                    return;
                }
            }
            finally
            {
                // The flag is cleared even if VM.SignIn throws. It is cleared before
                // ShowMainWindow blocks, so signing in again after a logout still works.
                isSigningIn = false;
            }

            if (isReSignIn)
            {
                // Setting DialogResult closes the window and returns true from the caller's
                // ShowDialog.
                DialogResult = true;
                return;
            }

            ShowMainWindow();
        }

        /// <summary>
        /// Opens the option window on the given page (e.g. the network settings before sign-in).
        /// </summary>
        private void ShowOptionPopup(OptionDialogType dialogType, EventHandler deleteCache)
        {
            OptionWindow.ShowDialog(this, dialogType, deleteCache);
        }

        private MainWindow CreateMainWindow()
        {
            // The finally block resets IsBusy and hides this window even when loading the main
            // window throws.
            VM.IsBusy = true;
            try
            {
                return MainWindowLoader.Load(this, WindowStartupLocation.Manual).Window;
            }
            finally
            {
                VM.IsBusy = false;
                Hide();
            }
        }

        #endregion [Method]
    }
}
