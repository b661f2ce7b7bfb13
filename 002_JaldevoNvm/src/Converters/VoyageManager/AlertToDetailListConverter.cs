using System;
using System.Windows.Data;
using System.Windows.Markup;
using Jaldevo.Nvm.Types;
using System.Globalization;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// ProvideValue returns this instance. ConvertBack throws, so any binding through it must stay
    /// one-way.
    /// </summary>
    public class AlertToDetailListConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// A flags alert value becomes the list of the alerts it holds (None left out).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Enum alert))
                return Array.Empty<object>();
            var list = new System.Collections.Generic.List<object>();
            foreach (Enum item in Enum.GetValues(alert.GetType()))
            {
                if (System.Convert.ToInt64(item) != 0 && alert.HasFlag(item))
                    list.Add(item);
            }
            return list;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
