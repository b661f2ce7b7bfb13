/*
 * A one-way multi-binding converter usable inline in XAML through ProvideValue returning this;
 * ConvertBack throws NotSupportedException, and ShowOnFirstLoading, settable as a markup property,
 * defaults to true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters
{
    public partial class IsSplashScreenShownConverter : MarkupExtension, IMultiValueConverter
    {
        public bool ShowOnFirstLoading { get; set; } = true;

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
