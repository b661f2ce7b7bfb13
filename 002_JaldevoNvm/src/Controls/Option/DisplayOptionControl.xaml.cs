/*
 * Code-behind for a display options panel whose reset button sets the bound options' default scale
 * to 14.
 */
using System.Windows;
using Jaldevo.Nvm.Types.Option;

namespace Jaldevo.Nvm.Controls.Option
{
    /// <summary>
    /// Interaction logic for DisplayOptionControl.xaml
    /// </summary>
    public partial class DisplayOptionControl
    {
        /// <summary>
        /// The DataContext is cast on each access, so it must hold a GeneralOptions when reset is
        /// clicked.
        /// </summary>
        private GeneralOptions Options => (GeneralOptions)DataContext;

        public DisplayOptionControl( )
        {
            InitializeComponent( );
        }

        private void BtnReset_Click( object sender, RoutedEventArgs e )
        {
            Options.DefaultScale = 14;
        }
    }
}
