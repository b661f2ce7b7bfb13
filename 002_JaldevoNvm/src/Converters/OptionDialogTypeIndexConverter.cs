/*
 * A value converter that XAML can use inline, because ProvideValue returns this same instance.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters
{
    public partial class OptionDialogTypeIndexConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
