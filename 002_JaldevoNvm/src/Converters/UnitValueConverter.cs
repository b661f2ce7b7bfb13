/*
 * Multiplies a bound number by a factor taken from the unit in slot 1 and divides it back on
 * write-back, handing the same unit back as the second source value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters
{
    public partial class UnitValueConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Set by each Convert and read by ConvertBack, so write-back relies on an earlier Convert
        /// on this same instance; before that it is null.
        /// </summary>
        private object type;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            type = values[1];


            double? res = ReadNumber(values[0]);
            double? convertValue = UnitFactor(type);


            // Null when ReadNumber yields null; otherwise the number scaled by the unit
            // factor.
            if (res == null)
                return null;
            else
                return res * convertValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            double? res = ReadNumber(value);
            double convertValue = UnitFactor(type);

            object[] objs = new object[2];
            // With a factor of 2, a displayed 40 read by ReadNumber goes back to the source as 20,
            // undoing Convert's 20 × 2.
            objs[0] = res == null ? null : res / convertValue;
            objs[1] = type;

            return objs;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
