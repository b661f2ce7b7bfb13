/*
 * Chooses a stoppage tooltip for a voyage that has a stoppage time: TimeSpentWaiting when
 * domestic, COMMERCIAL_TIME otherwise.
 */
using Jaldevo.Nvm.Types;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters
{
    public class VoyageStoppageTooltipConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Voyage voyage = value as Voyage;
            // The else belongs to the IsDomestic test, so a voyage without StoppageLt, like any
            // non-Voyage value, falls through to null.
            if (voyage != null)
                if (voyage.StoppageLt.HasValue)
                    if (voyage.IsDomestic)
                        return Jaldevo.Nvm.Properties.Resources.TimeSpentWaiting;
                    else
                        return Jaldevo.Nvm.Properties.Resources.COMMERCIAL_TIME;
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
