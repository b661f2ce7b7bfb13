/*
 * Turns a bound report object into a short status label: departure, arrival, noon, AIS, stoppage
 * and resuming reports each map to a fixed text, and anything else, including null, becomes an
 * empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Converters
{
    public class CaptainReprotTypeStringConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Type tests run in this order and the first match returns, so an object that passes
        /// several of these tests gets the earliest label.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var departureReport = value as DepartureReport;
            if (departureReport != null)
            {
                // The time part applies the custom format HH:mm to the result of ToUtc; a value of
                // 14:05 gives "S. ETD    14:05", or "S. EAP    14:05" when IsEapReport is set.
                if (departureReport.IsEapReport)
                {
                    return string.Format("S. EAP    {0:HH:mm}", departureReport.AisTimestamp.ToUtc());
                }
                else
                {
                    return string.Format("S. ETD    {0:HH:mm}", departureReport.AisTimestamp.ToUtc());
                }
            }

            var arrivalReport = value as ArrivalReport;
            if (arrivalReport != null)
            {
                return string.Format("S. ETA    {0:HH:mm}", arrivalReport.AisTimestamp.ToUtc());
            }

            if (value is NoonReport)
                return "S. Noon";

            var aisReport = value as AisReport;
            if (aisReport != null)
            {
                // Zero or negative speed both fall to the empty label.
                if (aisReport.Speed > 0)
                    return "SNG";
                else
                    return "";
            }

            if (value is StoppageReport)
                return "S. Stop";

            if (value is ResumingReport)
                return "S. Resume";

            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
