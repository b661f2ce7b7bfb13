using System;
using System.Windows.Data;
using System.Windows.Markup;
using Jaldevo.Nvm.Types;
using System.Globalization;
using Jaldevo.Nvm.ViewModel.VoyageManager;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// ProvideValue returns this instance. ConvertBack throws, so any binding through it must stay
    /// one-way.
    /// </summary>
    public class AlertToDetailListConverter : MarkupExtension, IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
