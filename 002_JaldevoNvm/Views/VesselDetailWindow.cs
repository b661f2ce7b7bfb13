using System;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Windows.Vessel
{
    /// <summary>
    /// Detail popup of a voyage's vessel on the map: its name, the last YRC log entry, and the
    /// voyage commands (position report, voyage manager, voyage report, route on/off). One popup
    /// is shared; showing another voyage replaces the first.
    /// </summary>
    public partial class VesselDetailWindow : BaseWindow
    {
        private static VesselDetailWindow window;

        private Action closedCallback;

        private VesselDetailWindow(Voyage voyage, YRCReport lastYrcLog, bool isRouteVisible, Action<Voyage, bool> changeRouteVisible, Action positionReportClick, Action<Voyage> voyageManagerClick, Action voyageReportClick)
        {
            Title = voyage.VesselName;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = voyage.VesselName });
            if (lastYrcLog != null)
                panel.Children.Add(new TextBlock { Text = lastYrcLog.YRCDATE.ToString("yyyy-MM-dd HH:mm") });
            panel.Children.Add(CreateButton("Position Report", () => positionReportClick?.Invoke()));
            panel.Children.Add(CreateButton("Voyage Manager", () => voyageManagerClick?.Invoke(voyage)));
            panel.Children.Add(CreateButton("Voyage Report", () => voyageReportClick?.Invoke()));
            var cbRoute = new CheckBox { Content = "Route", IsChecked = isRouteVisible };
            cbRoute.Click += (s, e) => changeRouteVisible?.Invoke(voyage, cbRoute.IsChecked == true);
            panel.Children.Add(cbRoute);
            Content = panel;

            Closed += (s, e) =>
            {
                if (window == this)
                    window = null;
                closedCallback?.Invoke();
            };
        }

        public static void ShowWindow(Voyage voyage, YRCReport lastYrcLog, WindowPosition windowPosition, bool isRouteVisible, Action<Voyage, bool> changeRouteVisible, Action positionReportClick, Action<Voyage> voyageManagerClick, Action voyageReportClick, Action closedCallback)
        {
            CloseWindow();
            window = new VesselDetailWindow(voyage, lastYrcLog, isRouteVisible, changeRouteVisible, positionReportClick, voyageManagerClick, voyageReportClick)
            {
                closedCallback = closedCallback
            };
            window.SetLocation(windowPosition);
            window.Show();
        }

        public static void CloseWindow()
        {
            window?.Close();
        }

        private static Button CreateButton(string text, Action click)
        {
            var button = new Button { Content = text, Margin = new Thickness(0, 4, 0, 0) };
            button.Click += (s, e) => click();
            return button;
        }
    }
}
