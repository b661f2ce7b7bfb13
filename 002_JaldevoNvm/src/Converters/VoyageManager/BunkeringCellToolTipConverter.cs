/*
 * Builds a bunkering cell tooltip from a multi-binding where values[1] is the row's PortRotation
 * and values[2] is the GridColumn whose Tag names a BunkerType; the tooltip shows that type's
 * total purchase and consumption on two lines.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using Jaldevo.Nvm.Types;
using DevExpress.Xpf.Grid;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class BunkeringCellToolTipConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[1] is PortRotation rotation && values[2] is GridColumn column)
            {
                var columnValue = column.Tag;
                var columnValueStr = columnValue?.ToString();
                // The Tag text is parsed ignoring case; a null Tag or a name that is no BunkerType
                // gives no tooltip.
                if (!Enum.TryParse(columnValueStr, true, out BunkerType type)) return null;

                // A type absent from a collection counts as 0, so purchases of 120 with no
                // consumption entry show 120 and 0.
                var ifoConsumption = rotation.PurchaseBunkers.Contains(type) ? rotation.PurchaseBunkers[type] : 0;
                var ifoBunkerConsumption = rotation.ConsumedBunkers.Contains(type) ? rotation.ConsumedBunkers[type] : 0;
                return $"{Properties.Resources.TotalPurchase}: {ifoConsumption}\n{Properties.Resources.TotalConsumption}: {ifoBunkerConsumption}";
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
