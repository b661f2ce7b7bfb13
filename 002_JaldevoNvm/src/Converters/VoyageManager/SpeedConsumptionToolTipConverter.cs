/*
 * Builds the speed condition tooltip from a vessel speed set and a speed type.
 */
using Jaldevo.Nvm.Types;
using Jaldevo.Types;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class SpeedConsumptionToolTipConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            VesselSpeedSet vesselSpeedSet = values[0] as VesselSpeedSet;

            if (vesselSpeedSet is not null)
            {
                // When a set has no speed type chosen yet, the tooltip shows the no-speed-type
                // message.
                if (values[1] is null)
                {
                    return Messages.IDS_NoSpeedType;
                }

                if (values[1] is SpeedType speedType)
                {
                    // The doubled braces leave a literal {0} in the format string, which
                    // string.Format fills with the set's description for this speed type, followed
                    // by the condition text.
                    return string.Format($"{{0}} {Messages.IDS_Condition}", vesselSpeedSet.GetGndDescription(speedType));
                }
            }

            // Binding.DoNothing leaves the current tooltip in place for any other input.
            return Binding.DoNothing;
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
