using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Dialogs.Map
{
    /// <summary>
    /// Free route tool window over the map: route type, the measured distance, and switches for
    /// port names and the route ship. The map control follows its properties through
    /// PropertyChanged. Hiding (the close button) keeps it reusable; Close ends it.
    /// </summary>
    public partial class FreeRouteDialog : BaseWindow, INotifyPropertyChanged
    {
        private readonly TextBlock tbDistance;
        private NavigationFormula selectedRouteType;
        private int distance;
        private bool isOpen;
        private bool isFreeRouteEditing;
        private bool isPortsOn = true;
        private bool isFreeRouteShipVisible = true;

        public FreeRouteDialog()
        {
            Title = "Free Route";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;

            var panel = new StackPanel { Margin = new Thickness(10) };
            var cbRouteType = new ComboBox { ItemsSource = Enum.GetValues(typeof(NavigationFormula)), SelectedItem = selectedRouteType, MinWidth = 140 };
            cbRouteType.SelectionChanged += (s, e) => SelectedRouteType = (NavigationFormula)cbRouteType.SelectedItem;
            var cbPorts = new CheckBox { Content = "Ports", IsChecked = isPortsOn };
            cbPorts.Click += (s, e) => IsPortsOn = cbPorts.IsChecked == true;
            var cbShip = new CheckBox { Content = "Ship", IsChecked = isFreeRouteShipVisible };
            cbShip.Click += (s, e) => IsFreeRouteShipVisible = cbShip.IsChecked == true;
            tbDistance = new TextBlock();
            panel.Children.Add(cbRouteType);
            panel.Children.Add(cbPorts);
            panel.Children.Add(cbShip);
            panel.Children.Add(tbDistance);
            Content = panel;

            Loaded += (s, e) => IsOpen = true;
            Closed += (s, e) =>
            {
                IsOpen = false;
                WindowClosed?.Invoke(this, EventArgs.Empty);
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised once the window is really closed, after the map has been told the tool is off.
        /// </summary>
        public event EventHandler WindowClosed;

        public NavigationFormula SelectedRouteType
        {
            get => selectedRouteType;
            set => Set(ref selectedRouteType, value);
        }

        /// <summary>
        /// Length of the drawn route, as reported by the map.
        /// </summary>
        public int Distance
        {
            get => distance;
            set
            {
                if (Set(ref distance, value))
                    tbDistance.Text = value.ToString("N0");
            }
        }

        public bool IsOpen
        {
            get => isOpen;
            set => Set(ref isOpen, value);
        }

        /// <summary>
        /// True while route points are being added on the map.
        /// </summary>
        public bool IsFreeRouteEditing
        {
            get => isFreeRouteEditing;
            set => Set(ref isFreeRouteEditing, value);
        }

        public bool IsPortsOn
        {
            get => isPortsOn;
            set => Set(ref isPortsOn, value);
        }

        public bool IsFreeRouteShipVisible
        {
            get => isFreeRouteShipVisible;
            set => Set(ref isFreeRouteShipVisible, value);
        }

        private bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return false;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
