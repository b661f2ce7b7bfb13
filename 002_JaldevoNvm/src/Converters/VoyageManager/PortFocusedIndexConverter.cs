using DevExpress.Xpf.Grid;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class PortFocusedIndexConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Starts null. It is kept for as long as this converter instance lives.
        /// </summary>
        GridControl grid = null;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
