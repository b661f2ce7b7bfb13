/*
 * Works out which UTC offset to show for a port, as a TimeSpan, from the time zone mode in
 * TimeZoneData. The multi-binding Convert unpacks its two slots and calls the static overloads,
 * which code can also call directly; the IPort overload reads port.UtcOffset before the mode is
 * checked, so it needs a non-null port even though only PortTimeZone uses that offset.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Converters
{
    public class PortUtcOffsetConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Slot 0 must be an IPort and slot 1 a TimeZoneData, else the result is null; fewer than
        /// two values throws IndexOutOfRangeException.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var port = values[0] as IPort;
            if (port != null)
            {
                var timeZoneData = values[1] as TimeZoneData;
                if (timeZoneData != null)
                {
                    return Convert(port, timeZoneData);
                }
            }

            return null;
        }
        public static TimeSpan Convert(IPort port, TimeZoneData timeZoneData)
        {
            return Convert(port.UtcOffset, timeZoneData);
        }
        public static TimeSpan Convert(TimeSpan portTimeZone, TimeZoneData timeZoneData)
        {
            switch (timeZoneData.TimeZoneType)
            {
                case TimeZoneType.LocalTime:
                    // GetUtcOffset gives the machine zone's current offset, so daylight saving is
                    // applied.
                    var gtZone = TimeZoneInfo.Local;
                    return gtZone.GetUtcOffset(DateTime.Now);
                // GmtOffsetPresentLocation is taken as hours, so 9 gives 09:00:00 and -3 gives
                // -03:00:00.
                case TimeZoneType.D_LT:
                {
                    var gmt = timeZoneData.GmtOffsetPresentLocation;
                    return TimeSpan.FromHours(gmt);
                }
                case TimeZoneType.PortTimeZone:
                    return portTimeZone;
                default:
                    throw new InvalidOperationException("unhandled time zone type: " + timeZoneData.TimeZoneType);
            }
        }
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
