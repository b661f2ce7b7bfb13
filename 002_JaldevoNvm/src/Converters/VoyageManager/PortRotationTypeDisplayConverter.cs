/*
 * Shows a port rotation type's name, shortened to one character unless UseFullName is set.
 */
using DevExpress.Mvvm.UI;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class PortRotationTypeDisplayConverter : MarkupExtension, IValueConverter
    {
        public bool UseFullName { get; set; }

        /// <summary>
        /// The port rotation type by name, or by its first letter when not UseFullName.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null becomes the empty string, which is returned as is, so Substring never runs on
            // an empty name. Example: with UseFullName false, a name Abc gives A.
            string name = value?.ToString() ?? string.Empty;
            if (UseFullName || name.Length == 0)
                return name;
            return name.Substring(0, 1);
        }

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
