using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Converters
{
    /// <summary>
    /// Checks the load-line button whose ConverterParameter (an InlBndr name) is the bound BndrType; checking a
    /// button writes its boundary back.
    /// </summary>
    public partial class InlBndrCheckedConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int type && ((InlBndr)type).ToString() == (string)parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is true ? (int)Enum.Parse(typeof(InlBndr), (string)parameter) : Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
