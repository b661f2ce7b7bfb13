/*
 * Code-behind for a map options panel that couples two ECA checkboxes and reports delete-cache
 * clicks through an event.
 */
using System;
using System.Windows;

namespace Jaldevo.Nvm.Controls.Option
{
    /// <summary>
    /// Interaction logic for MapOptionControl.xaml
    /// </summary>
    public partial class MapOptionControl
    {
        /// <summary>
        /// Subscribers get this control as sender and empty event args.
        /// </summary>
        public event EventHandler DeleteCacheClicked;

        public MapOptionControl( )
        {
            InitializeComponent( );
        }

        /// <summary>
        /// Turning local ECA display off also clears the China local ECA box, so that option is not
        /// left checked.
        /// </summary>
        private void CbShowLocalEca_Unchecked( object sender, RoutedEventArgs e )
        {
            cbShowChinaLocalEca.IsChecked = false;
        }

        private void DeleteCache_Click( object sender, RoutedEventArgs e )
        {
            DeleteCacheClicked?.Invoke( this, EventArgs.Empty );
        }
    }
}
