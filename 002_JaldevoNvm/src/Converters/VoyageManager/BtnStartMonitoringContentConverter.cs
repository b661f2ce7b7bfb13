/*
 * Picks the start-monitoring button caption from a '|'-separated parameter according to the bound
 * flag.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Windows;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class BtnStartMonitoringContentConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// The parameter holds the two captions as "monitoring|not monitoring"; the bound flag
        /// picks one.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With no '|' the single caption serves both states, and a missing parameter yields ""
            // for both; for "Stop|Start", true gives "Stop" and false gives "Start".
            string[] captions = (parameter as string ?? string.Empty).Split('|');
            // Null or non-bool values count as not monitoring.
            bool isMonitoring = value is bool b && b;
            return isMonitoring ? captions[0] : captions[captions.Length - 1];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
