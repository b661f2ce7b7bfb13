/*
 * Code-behind for a weather panel that passes user actions to the MainVM held in DataContext. The
 * forecast-time slider selects a forecast hour on the weather map, and the typhoon switch
 * refreshes the vessel route. Help buttons open an in-app browser dialog, and hyperlinks start the
 * system handler. The show-weather button raises ShowWeatherClick only when the weather map has
 * something to show. The ViewModel property casts DataContext, so the handlers need a MainVM to be
 * set.
 */
using Jaldevo.App.Controls;
using Jaldevo.App.Dialogs;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Nvm.Windows.Vessel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Jaldevo.Nvm.Controls
{
    /// <summary>
    /// Combo item whose Text is Period followed by a Japanese suffix meaning "hours later"; for
    /// example, Period 6 shows as 6時間後.
    /// </summary>
    internal class ForecastHourPeriodComboBoxItem
    {
        public int Period { get; set; }

        public string Text { get { return Period + "時間後"; } }
    }

    public partial class WeatherPanelControl : UserControl
    {
        public event EventHandler ShowWeatherClick;

        private MainVM ViewModel { get { return (MainVM)DataContext; } }

        public WeatherPanelControl()
        {
            this.InitializeComponent();
        }
        private void HowToUse_Click(Object sender, RoutedEventArgs e)
        {
            this.ShowBrowser(WeatherHelpMaker.HowToUseUrl);
        }

        private void Overview_Click(Object sender, RoutedEventArgs e)
        {
            this.ShowBrowser(WeatherHelpMaker.OverviewUrl);
        }

        private void ShowBrowser(String url)
        {
            Jaldevo.App.Dialogs.BrowserDialog dialog = new Jaldevo.App.Dialogs.BrowserDialog(url, null, false, null);
            dialog.Owner = Application.Current.MainWindow;
            dialog.ShowDialog();
        }

        private void ForecastTimeSlider_ValueChanged(Object sender, RoutedPropertyChangedEventArgs<Double> e)
        {
            // Value changes are ignored while IsActiveByClick is true; the drag-completed handler
            // then selects the final slider value.
            if (this.forecastTimeSlider.IsActiveByClick is false)
            {
                ViewModel.WeatherMap.SelectForecastTime((Int32)this.forecastTimeSlider.Value);
            }
        }

        private void ShowWeatherButton_Click(Object sender, RoutedEventArgs e)
        {
            // Any one of a future forecast, a selected TIF file or typhoon mode is enough;
            // otherwise a warning asks the user to select a weather file.
            if (ViewModel.WeatherMap.IsInFutureForecast ||
                ViewModel.WeatherMap.HasSelectedTifFile ||
                ViewModel.WeatherMap.IsTyphoonMode)
            {
                if (ShowWeatherClick is null)
                    return;

                ShowWeatherClick(this, e);
                return;
            }

            MessageDialog.Show("気象ファイルを選択してください。", null, MessageDialogType.Warning);
        }
        private void TyphoonSwitch_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.VesselRouteMap.RefreshRoute();
        }

        private void TyphoonSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            ViewModel.VesselRouteMap.RefreshRoute();
        }

        private void ForecastTimeSlider_DragComleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            ViewModel.WeatherMap.SelectForecastTime((Int32)this.forecastTimeSlider.Value);
        }

        private void Hyperlink_RequestNavigate(object sender,
          System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
            e.Handled = true;
        }
    }
}
