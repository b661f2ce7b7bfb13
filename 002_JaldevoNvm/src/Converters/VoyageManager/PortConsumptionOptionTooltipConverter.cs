/*
 * Picks the tooltip text for a port rotation's consumption option. Convert copies the option, the
 * ECA-port flag and both distances from slot 0 into fields. GetTooltip then chooses a message set
 * by option, and SelectMessageKey narrows it to normal, part-ECA or all-ECA sea. The fields are
 * shared instance state, so SetProperties must run before GetTooltip in each conversion.
 */
using DevExpress.Xpf.Core;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    public class PortConsumptionOptionTooltipConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Per-conversion values; each Convert overwrites all four, so nothing from an earlier row
        /// carries over.
        /// </summary>
        PortConsumptionOption? portConsumptionOption;
        bool isEcaPort = false;
        double? ecaDistance;
        double? distance;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            SetProperties(values[0]);

            return GetTooltip();
        }
        void SetProperties(object item)
        {
            if (item is PortRotation portRotation)
            {
                portConsumptionOption = VirtualPortOptions.GetPortConsumptionOption(portRotation);
                isEcaPort = VirtualPortOptions.IsEcaPort(portRotation);
                ecaDistance = PortRotationManager.GetEcaDistance(portRotation);
                distance = PortRotationManager.GetDistance(portRotation);
            }
            else
            {
                // Input that is not a PortRotation clears every field, so GetTooltip returns null
                // rather than the previous row's text.
                portConsumptionOption = null;
                isEcaPort = false;
                ecaDistance = null;
                distance = null;
            }
        }
        string GetTooltip()
        {
            if (portConsumptionOption is null)
            {
                return null;
            }

            // Only EcaNormal depends on the ECA-port flag; any other option outside the four
            // listed gives null, as does a null option above.
            string key = portConsumptionOption switch
            {
                PortConsumptionOption.EcaNormal => isEcaPort
                    ? this.SelectMessageKey(Messages.IDS_Eca_EcaPortNormal, Messages.IDS_Eca_EcaPortPartEca, Messages.IDS_Eca_EcaPortAllEca)
                    : this.SelectMessageKey(Messages.IDS_Eca_Normal, Messages.IDS_Eca_PartEca, Messages.IDS_Eca_AllEca),
                PortConsumptionOption.EcaDistanceZero =>
                    this.SelectMessageKey(Messages.IDS_Eca_DistanceZero, Messages.IDS_Eca_DistanceZeroPartEca, Messages.IDS_Eca_DistanceZeroAllEca),
                PortConsumptionOption.IncludeEcaDistance =>
                    this.SelectMessageKey(Messages.IDS_Eca_IncludeDistance, Messages.IDS_Eca_IncludePartEcaDistance, Messages.IDS_Eca_FullDistance),
                PortConsumptionOption.IncludePartEcaDistance =>
                    this.SelectMessageKey(Messages.IDS_Eca_IncludeDistance, Messages.IDS_Eca_PartDistance, Messages.IDS_Eca_PartDistance),
                _ => null
            };


            return key;
        }

        string SelectMessageKey(string normalSea, string partEcaSea, string allEcaSea)
        {
            // In a nullable comparison, a null ecaDistance is never greater than the threshold, so
            // it falls to normalSea, as does any distance at or below it. Example: ecaDistance 5
            // with distance 12.5 gives partEcaSea, 12.5 with 12.5 gives allEcaSea, and 0 gives
            // normalSea.
            double maintainDouble = 0.000001;

            if (ecaDistance > maintainDouble)
            {
                // Equality is exact, with no tolerance, so the whole leg counts as ECA only when
                // both distances are identical.
                if (ecaDistance == distance)
                {
                    return allEcaSea;
                }

                return partEcaSea;
            }

            return normalSea;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
