/*
 * Turns a vessel-consumption change event's arguments into an (Area, Item) tuple, so a command
 * bound through the event receives both values as one parameter.
 */
using DevExpress.Mvvm.UI;
using Jaldevo.Nvm.Controls.VoyageManager;
using Jaldevo.Nvm.Types;
using System;

namespace Jaldevo.Nvm.Converters
{
    public class VesselConsumptionChangeEventArgsConverter : EventArgsConverterBase<VesselConsumptionChangeEventArgs>
    {
        protected override object Convert(object sender, VesselConsumptionChangeEventArgs args)
        {
            return new Tuple<VesselConsumptionAreaType, VesselConsumptionItemType>(args.Area, args.Item);
        }
    }
}
