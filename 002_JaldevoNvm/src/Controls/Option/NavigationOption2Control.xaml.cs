/*
 * Code-behind for an options panel that lists every BypassEcaType value in a combo box and
 * re-raises a hyperlink click as the public EcaListInfoClick event.
 */
using System;
using System.Windows;

namespace Jaldevo.Nvm.Controls.Option
{
    /// <summary>
    /// NavigationOption2Control.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NavigationOption2Control
    {
        public event EventHandler EcaListInfoClick;
        public NavigationOption2Control()
        {
            InitializeComponent();
            cbBypassEcaType.ItemsSource = Enum.GetValues(typeof(Jaldevo.Nvm.Types.BypassEcaType));
        }

        private void HlEcaListInfo_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the hyperlink's own sender and arguments, and does nothing when no handler
            // is attached.
            EcaListInfoClick?.Invoke(sender, e);
        }
    }
}
