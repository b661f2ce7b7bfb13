/*
 * Formats a port's UTC time as calendar text together with a summary of its time zone offset.
 */
using Jaldevo.Nvm.Types;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class PortUtcTimeDisplayConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Looks up the summary for utcTimeOffset in timeZoneData and passes it with the UTC time
        /// to CalendarDateTimeText. The method can be called from code as well as from bindings.
        /// </summary>
        public static string Convert(DateTime utcTime, TimeSpan utcTimeOffset, TimeZoneData timeZoneData)
        {
            var offsetSummary = timeZoneData.GetSummaryList(utcTimeOffset);

            return CalendarDateTimeText.GetText(utcTime, offsetSummary);
        }

        /// <summary>
        /// Slot 0 is the UTC time, slot 1 the port's offset, slot 2 the time zone data.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // If any of the three slots is missing or of the wrong type, including null, the
            // converter returns an empty string without calling the formatter.
            if (values.Length < 3 || !(values[0] is DateTime utcTime) || !(values[1] is TimeSpan offset) || !(values[2] is TimeZoneData timeZoneData))
                return string.Empty;
            return Convert(utcTime, offset, timeZoneData);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
