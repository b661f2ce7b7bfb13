/*
 * A one-way value converter that XAML can create inline, since ProvideValue returns this instance;
 * ConvertBack throws NotSupportedException, and GmtVisible is a settable XAML property that starts
 * as true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters
{
    public partial class DatetimeGmtStringConverter : MarkupExtension, IValueConverter
    {
        public bool GmtVisible { get; set; } = true;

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
