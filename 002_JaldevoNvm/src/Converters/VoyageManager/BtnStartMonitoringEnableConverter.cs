using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Windows;
using Jaldevo.Nvm.ViewModel.VoyageManager;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// Multi-value converter used inline from XAML. ConvertBack throws, so its bindings must be
    /// one-way.
    /// </summary>
    public class BtnStartMonitoringEnableConverter : MarkupExtension, IMultiValueConverter
    {
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
