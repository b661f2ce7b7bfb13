/*
 * Chooses the start-monitoring button tooltip from a '|'-separated parameter, the same way the
 * caption converter chooses its text.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class BtnStartMonitoringTooltipConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Like the caption: the parameter holds "monitoring|not monitoring" tooltips.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The first piece is used when monitoring and the last otherwise, so a parameter
            // without '|' gives the same tooltip for both states and a missing one gives "".
            string[] tips = (parameter as string ?? string.Empty).Split('|');
            bool isMonitoring = value is bool b && b;
            return isMonitoring ? tips[0] : tips[tips.Length - 1];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
