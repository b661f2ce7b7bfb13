using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the feedback window (created in its XAML).
    /// </summary>
    public partial class FeedbackVM : NvmViewModelBase
    {
        private string title;
        private bool isBusy;

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public bool IsBusy
        {
            get => isBusy;
            private set => SetProperty(ref isBusy, value);
        }

        /// <summary>
        /// Sends what was typed in the window (kind, reply address and text); true when the
        /// server accepted it.
        /// </summary>
        public async Task<bool> SendFeedback(Window window)
        {
            string kind = window.FindName("rbVessel") is ToggleButton vessel && vessel.IsChecked == true ? "Vessel" : "Bug";
            string address = GetText(window, "teEmailAddress");
            string text = GetText(window, "teEmailContent");
            if (string.IsNullOrWhiteSpace(text))
                return false;

            string body = string.IsNullOrWhiteSpace(address) ? text : address + Environment.NewLine + text;
            IsBusy = true;
            try
            {
                string feedbackTitle = Title;
                await Task.Run(() => NvmServer.Shared.SendFeedback(kind, feedbackTitle, body, null));
                return true;
            }
            catch (ServerException)
            {
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private static string GetText(Window window, string name)
        {
            return window.FindName(name) is BaseEdit edit ? edit.EditValue as string : null;
        }
    }
}
