/*
 * Gives a domestic voyage a link tooltip made of the REPORTS resource, the character with code
 * 0x02CE and the voyage name; every other value gets null.
 */
using Jaldevo.Nvm.Types;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters
{
    public class VoyageLinkTooltipConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Voyage voyage = value as Voyage;
            // Returning null leaves the element without a tooltip, both for non-Voyage values and
            // for non-domestic voyages.
            if (voyage != null)
                if (voyage.IsDomestic)
                    return Jaldevo.Nvm.Properties.Resources.REPORTS + (char)0x02CE + voyage.Name;
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
