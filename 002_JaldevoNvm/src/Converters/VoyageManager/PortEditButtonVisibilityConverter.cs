/*
 * Shows a port edit button only when some rotation after the given row has a port set.
 */
using DevExpress.Xpf.Grid;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class PortEditButtonVisibilityConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Scans from index + 1 to the end and returns the first rotation whose Port is not null.
        /// Example: index 2 in five items checks items 3 and 4, while an index at or past the last
        /// item yields an empty sequence and null.
        /// </summary>
        private PortRotation GetNextPortItem(ObservableCollection<PortRotation> items, int index)
        {
            // A negative index, such as -1 for no row, gives null and so a collapsed button.
            if (index < 0)
            {
                return null;
            }

            var itemList = items.Skip(index + 1);
            var result = itemList.FirstOrDefault(item => item.Port is not null);
            return result;
        }

        /// <summary>
        /// Slot 0 is the port rotations, slot 1 the row index: the button shows when a later
        /// rotation has a port.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var items = values.Length > 0 ? values[0] as ObservableCollection<PortRotation> : null;
            // A missing collection, fewer than two values or a non-int index collapses the button.
            if (items == null || values.Length < 2 || !(values[1] is int index))
                return System.Windows.Visibility.Collapsed;
            return GetNextPortItem(items, index) != null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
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
