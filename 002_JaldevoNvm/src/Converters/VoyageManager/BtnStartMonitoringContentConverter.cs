using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Windows;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// Used inline as a markup extension. ConvertBack throws, so bind it one-way only.
    /// </summary>
    public class BtnStartMonitoringContentConverter : MarkupExtension, IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
