/*
 * A grid-cell button for a port value: it shows an info image when Port holds a Port and an edit
 * image otherwise, and on click it acts on whatever its bound EditValue holds. A Port opens the
 * port info dialog, a Coordinate opens the coordinate dialog seeded with it, and anything else
 * opens the context menu. Choices made in the find-port or coordinate dialog are reported only
 * through PortSelected, which carries the old and new values. The control itself never writes Port
 * or EditValue, so the handler must update the bound value.
 */
using DevExpress.Xpf.Editors;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;
using Jaldevo.Types;
using System.Windows;
using System.Windows.Controls;

namespace Jaldevo.Nvm.Controls
{
    public partial class PortEditButton : ButtonInfo
    {
        public static readonly DependencyProperty PortProperty = DependencyProperty.Register(nameof(Port), typeof(IPort), typeof(PortEditButton), new PropertyMetadata(PortChanged));

        public event EditValueChangedEventHandler PortSelected;

        public IPort Port
        {
            get
            {
                return (IPort)GetValue(PortProperty);
            }
            set
            {
                SetValue(PortProperty, value);
            }
        }

        /// <summary>
        /// The check is against the concrete Port type, so null or any other IPort implementation
        /// collapses the info image and shows the edit image. Exactly one of the two images is
        /// visible at any time.
        /// </summary>
        private static void PortChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PortEditButton)d).imgInfo.Visibility = (e.NewValue is Port) ? Visibility.Visible : Visibility.Collapsed;
            ((PortEditButton)d).imgEdit.Visibility = (e.NewValue is Port) ? Visibility.Collapsed : Visibility.Visible;
        }

        public PortEditButton()
        {
            InitializeComponent();
        }

        private void MiFindPort_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new FindPortDialog
            {
                Owner = Window.GetWindow(this)
            };
            var result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, so a cancelled or closed dialog (false or null)
            // raises nothing. The old value in the event is always null here.
            if (result == true)
            {
                var eventArgs = new EditValueChangedEventArgs(null, dlg.Port);
                PortSelected?.Invoke(this, eventArgs);
            }
        }

        private void MiCoordinate_Click(object sender, RoutedEventArgs e)
        {
            ShowCoordinateDialog(null);
        }

        private void ButtonInfo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.EditValue is Port port)
            {
                ShowPortInfoDialog(port);
            }
            else if (this.EditValue is Coordinate coordinate)
            {
                ShowCoordinateDialog(coordinate);
            }
            else
            {
                ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Only the owner window from WindowPosition is used; the dialog is modal and nothing is
        /// reported back.
        /// </summary>
        private void ShowPortInfoDialog(Port port)
        {
            var pos = new WindowPosition(Window.GetWindow(this), WindowStartupLocation.CenterOwner);
            var dlg = new PortInfoDialog
            {
                Owner = pos.Owner
            };
            dlg.SetPort(port);
            dlg.ShowDialog();
        }

        /// <summary>
        /// coordinate is null when this is opened from the menu, and it is passed unchanged as the
        /// event's old value. Only a true result raises PortSelected, and unlike the other dialogs
        /// no Owner is set here.
        /// </summary>
        private void ShowCoordinateDialog(Coordinate coordinate)
        {
            var dlg = new CoordinateDialog(coordinate);
            var result = dlg.ShowDialog();
            if (result == true)
            {
                var eventArgs = new EditValueChangedEventArgs(coordinate, dlg.Coordinate);
                PortSelected?.Invoke(this, eventArgs);
            }
        }

        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(PortEditButton));

        /// <summary>
        /// The value of the port cell the button belongs to (a port, a coordinate or nothing);
        /// bound by the cell template.
        /// </summary>
        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }
    }
}
