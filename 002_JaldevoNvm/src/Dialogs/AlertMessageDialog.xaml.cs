/*
 * Shows a movable message window placed by windowPosition. Escape, a double-click or a press of
 * any mouse button other than the left closes it, and a left-button press drags it.
 */
using Jaldevo.App.Windows;
using System.Windows;
using System.Windows.Input;

namespace Jaldevo.Nvm.Dialogs
{
    /// <summary>
    /// AlertMessageDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class AlertMessageDialog : BaseWindow
    {
        public AlertMessageDialog(string message, WindowPosition windowPosition)
        {
            InitializeComponent();
            this.SetLocation(windowPosition);
            this.tbText.Text = message;
        }

        private void BaseWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void BaseWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held, so it is called only then, and a press with any
            // other button closes the window.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
            else
            {
                this.Close();
            }
        }

        private void BaseWindow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
