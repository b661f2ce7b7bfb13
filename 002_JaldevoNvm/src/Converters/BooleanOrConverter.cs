using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Jaldevo.Nvm.Converters
{
    /// <summary>True when any of the bound values is true (busy flags of a window's loading decorator).</summary>
    public partial class BooleanOrConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values != null && values.OfType<bool>().Any(v => v);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>Same as <see cref="BooleanOrConverter"/> (the key the unhandled report window uses).</summary>
    public partial class MultiBooleanOrConverter : BooleanOrConverter
    {
    }
}
