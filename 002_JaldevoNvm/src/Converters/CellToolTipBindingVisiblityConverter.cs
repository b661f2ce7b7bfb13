/*
 * Filters a bound value: Convert returns it unchanged when IsToolTipVisible accepts it and null
 * otherwise, which leaves a ToolTip target empty; ConvertBack throws, and ProvideValue lets XAML
 * use the instance inline.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters
{
    public partial class CellToolTipBindingVisiblityConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (IsToolTipVisible(value))
            {
                return value;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
