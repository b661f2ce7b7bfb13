/*
 * Builds a tab caption from two bound strings, so "Main" and "Vessel A" give "Main / Vessel A"; if
 * either slot is not a string, such as null or an unset binding value, the caption is empty.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters
{
    public class MainTabVoyageDisplayConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var tabName = values[0] as string;
            var vesselName = values[1] as string;
            if (tabName != null && vesselName != null)
            {
                return $"{tabName} / {vesselName}";
            }

            return "";
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
