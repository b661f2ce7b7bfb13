/*
 * Code-behind for a feedback dialog whose logic lives in a FeedbackVM read from DataContext. The
 * view model's Title is set from a localized string when bwFeedback loads and again whenever a
 * radio button is clicked. Send hands bwFeedback to the view model and closes with a true result
 * on success. Escape and Cancel both dismiss the dialog.
 */
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jaldevo.Nvm.Windows
{
    /// <summary>
    /// FeedbackWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FeedbackWindow : BaseWindow
    {
        #region ViewModel

        /// <summary>
        /// Re-read from DataContext on each access; returns null when DataContext is not a
        /// FeedbackVM.
        /// </summary>
        private FeedbackVM ViewModel { get { return DataContext as FeedbackVM; } }

        #endregion

        #region Constructor

        public FeedbackWindow(Window owner)
        {
            InitializeComponent();

            // Owning the window keeps it above the calling window.
            Owner = owner;
        }

        #endregion

        #region Event

        private void WFeedback_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                CloseDialog(this);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and hands false
            // back to the caller.
            DialogResult = false;
        }

        private async void Send_Click(object sender, RoutedEventArgs e)
        {
            // The await returns to the UI thread, so DialogResult and MessageDialog below are set
            // from the right thread.
            bool isSuccess = await ViewModel.SendFeedback(bwFeedback);
            if (isSuccess)
            {
                DialogResult = true;
            }
            else
            {
                // DialogResult stays unset here, so the window remains open for another attempt.
                MessageDialog.Show(UniString.Key("SEND_FAIL"), this);
            }
        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                // Matched by the element Name from XAML; any other radio button leaves Title
                // unchanged.
                if (rb.Name == "rbVessel")
                {
                    ViewModel.Title = UniString.Key("FEEDBACK_SERVICE_TITLE");
                }
                else if (rb.Name == "rbBug")
                {
                    ViewModel.Title = UniString.Key("FEEDBACK_BUG_TITLE");
                }
            }
        }

        #endregion

        private void BwFeedback_Loaded(object sender, RoutedEventArgs e)
        {
            // Gives Title its starting value before any radio button is clicked.
            ViewModel.Title = UniString.Key("FEEDBACK_BUG_TITLE");
        }
    }
}
