/*
 * A bar button item that exposes a Status dependency property of type ListStatus for binding. Each
 * time its image loads, the image and this item are passed to SetPreviewMouseLeftButtonDown.
 */
using DevExpress.Xpf.Bars;
using Jaldevo.Nvm.Types;
using System.Windows;
using System.Windows.Controls;

namespace Jaldevo.Nvm.Controls
{
    public partial class RefreshBarButtonItem : BarButtonItem
    {
        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status", typeof(ListStatus), typeof(RefreshBarButtonItem));

        public ListStatus Status
        {
            get
            {
                return (ListStatus)GetValue(StatusProperty);
            }
            set
            {
                SetValue(StatusProperty, value);
            }
        }

        public RefreshBarButtonItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This runs on every Loaded event, which WPF can raise again when the image re-enters the
        /// visual tree.
        /// </summary>
        private void Image_Loaded(object sender, RoutedEventArgs e)
        {
            ((Image)sender).SetPreviewMouseLeftButtonDown(this);
        }

    }
}
