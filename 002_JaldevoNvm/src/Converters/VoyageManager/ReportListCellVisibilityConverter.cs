/*
 * Decides whether a report list cell is shown for a port rotation, based on the voyage type and
 * the state of the leg before it.
 */
using DevExpress.Xpf.Bars;
using Jaldevo.Nvm.Types;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class ReportListCellVisibilityConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Voyage voyage = values[0] as Voyage;
            if (voyage is not null)
            {
                PortRotation portRotation = values[1] as PortRotation;

                if (portRotation is not null)
                {
                    // IndexOf returns -1 for a rotation not in Legs, and index 0 has no
                    // predecessor. Both cases leave prevPort null, which collapses the cell for
                    // either voyage type.
                    var index = voyage.Legs.IndexOf(portRotation);
                    var prevPort = index - 1 >= 0 ? voyage.Legs[index - 1] : null;
                    if (voyage.Type == VoyageType.Report)
                    {
                        // For Report voyages, the cell shows only for a non-ECA rotation that has
                        // a port, whose previous leg has its date set, and which is not of the
                        // departure-and-arrival kind.
                        if (portRotation.Port is not null &&
                            PortRotationManager.IsEca(portRotation) == false &&
                            prevPort is not null &&
                            VesselItemManager.IsItemDateSet(prevPort) &&
                            DepartureArrivalVariationResolver.KindDepartureAndArrival(voyage, portRotation) == false)
                        {
                            return Visibility.Visible;
                        }
                    }
                    else if (voyage.Type == VoyageType.Hindsight)
                    {
                        // Hindsight voyages need only the previous leg's full date set; any other
                        // voyage type stays collapsed.
                        if (prevPort is not null &&
                            VesselItemManager.IsFullItemDateSet(prevPort))
                        {
                            return Visibility.Visible;
                        }
                    }
                }
            }

            return Visibility.Collapsed;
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
