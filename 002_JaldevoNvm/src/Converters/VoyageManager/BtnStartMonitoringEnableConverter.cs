/*
 * Combines several bound conditions into one enabled flag for the start-monitoring button.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Windows;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class BtnStartMonitoringEnableConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// The button is enabled only when every bound condition is true.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty or null value array disables the button instead of counting as all-true.
            if (values == null || values.Length == 0)
                return false;
            foreach (object value in values)
            {
                // A value that is not a bool, such as DependencyProperty.UnsetValue before a
                // binding resolves, disables the button just like false.
                if (!(value is bool b) || !b)
                    return false;
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
