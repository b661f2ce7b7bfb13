using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;


namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// 항차보고의 항차 속력 정보 영역에 적용되는 Converter Class 입니다.
    /// </summary>
    public class SpeedTypeIndexConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// The speed type's underlying value is the index of its row.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? -1 : System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// This throws, so bindings that use this converter have to be one-way from source to
        /// target.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
