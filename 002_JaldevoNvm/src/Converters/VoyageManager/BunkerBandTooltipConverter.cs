/*
 * Looks up a bunker band tooltip in the resources under the key BandName, an underscore and the
 * name of the bound VoyageManagerBunkerGridViewOption value.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class BunkerBandTooltipConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Without a BandName every value returns null.
        /// </summary>
        public string BandName { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(BandName) && value is VoyageManagerBunkerGridViewOption bandStatus)
            {
                // A key with no resource entry makes GetString return null, so unknown
                // combinations show no tooltip.
                return Properties.Resources.ResourceManager.GetString($"{BandName}_{bandStatus}");
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
