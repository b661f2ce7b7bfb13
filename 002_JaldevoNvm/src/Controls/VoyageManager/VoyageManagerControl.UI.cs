/*
 * Supporting types for the voyage manager control. They pair a display name with a unit type, give
 * three XAML converters their markup-extension and ConvertBack members, and carry
 * consumption-change event data. Each converter's ProvideValue returns the instance itself, so it
 * can be written inline in XAML without declaring a resource. Each ConvertBack throws, so bindings
 * through these converters can only flow from source to target.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Controls.VoyageManager
{
    public class UnitViewItem
    {
        public string Name { get; set; }
        public UnitType Type { get; set; }
    }

    public partial class VesselSpeedToObservableCollectionConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// A TwoWay binding that tries to write back through this converter fails with
        /// NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning the same instance means each inline use in XAML works with the object XAML
        /// created for it.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
    public partial class VesselButtonVisibilityConverter : MarkupExtension, IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public partial class VoyageNumberBackgroundConverter : MarkupExtension, IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    public class VesselConsumptionChangeEventArgs : EventArgs
    {
        public VesselConsumptionAreaType Area { get; set; }
        public VesselConsumptionItemType Item { get; set; }

        /// <summary>
        /// Both values are set at construction, but the public setters let handlers change them
        /// later.
        /// </summary>
        public VesselConsumptionChangeEventArgs(VesselConsumptionAreaType area, VesselConsumptionItemType item)
        {
            Area = area;
            Item = item;
        }
    }
}
