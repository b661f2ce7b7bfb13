/*
 * Passes a grid's focused row index through a two-way multi-binding and sends the grid back along
 * with the new index.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class PortFocusedIndexConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Holds the grid from the most recent Convert and stays null until Convert has run.
        /// </summary>
        GridControl grid = null;

        /// <summary>
        /// Slot 0 is the grid, slot 1 the focused index; the grid is kept for ConvertBack.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            grid = values.Length > 0 ? values[0] as GridControl : null;
            // A missing or non-int index becomes -1.
            return values.Length > 1 && values[1] is int index ? index : -1;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns both source values, so the grid slot is written back unchanged.
            return new object[] { grid, value };
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
