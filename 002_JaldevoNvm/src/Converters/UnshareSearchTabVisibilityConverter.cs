/*
 * Negates a bound bool for a one-way XAML binding; the result is a boxed bool, not a Visibility
 * value.
 */
using Jaldevo.Nvm.Types;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
namespace Jaldevo.Nvm.Converters
{
    public class UnshareSearchTabVisibilityConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws when the value is null or not a bool, so the binding must
            // always supply a bool.
            var isShared = (bool)value;
            return isShared ? false : true;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
