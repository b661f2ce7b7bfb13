using System;
using System.Windows.Data;
using System.Windows.Markup;
using Jaldevo.Nvm.Types;
using System.Globalization;
using System.Linq;
using DevExpress.Xpf.Editors;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// ProvideValue returns this instance. ConvertBack throws, so any binding through it must stay
    /// one-way.
    /// </summary>
    public class AlertToDetailListConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// A voyage's alerts become the alert list's items: one item a line of the voyage alert
        /// tooltip (the domestic wording for a domestic voyage), its text as Content (what a
        /// double-click shows).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = (string)new VoyageAlertTooltipConverter().Convert(value, targetType, parameter, culture);
            return text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => new ListBoxEditItem { Content = line }).ToList();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
