/*
 * A single-value converter used inline in XAML through ProvideValue returning this; ConvertBack
 * throws NotSupportedException, so a two-way binding through it fails on write-back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters
{
    public partial class SortTypeContentConverter : MarkupExtension, IValueConverter
    {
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
