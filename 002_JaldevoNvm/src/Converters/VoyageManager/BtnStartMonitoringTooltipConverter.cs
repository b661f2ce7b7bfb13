using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel.VoyageManager;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// ProvideValue returns itself for inline XAML use. ConvertBack throws, so bind it one-way.
    /// </summary>
    public class BtnStartMonitoringTooltipConverter : MarkupExtension, IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
