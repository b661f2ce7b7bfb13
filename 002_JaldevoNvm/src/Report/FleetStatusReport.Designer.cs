namespace Jaldevo.Nvm.Report {
    
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using Jaldevo.Nvm.Types;
    using Jaldevo.Types;
    
    
    /// <summary>
    /// Summary description for FleetStatusReport.
    /// </summary>
    public partial class FleetStatusReport : DevExpress.XtraReports.UI.XtraReport {

        private void OnArrivalBunkerBeforePrint(object sender, CancelEventArgs e) {
            XRControl control = sender as XRControl;
            if (control == null) {
                return;
            }
            PortBunker bunker = control.Report.GetCurrentRow() as PortBunker;
            if (bunker == null) {
                return;
            }
            int bunkerType = Convert.ToInt32(EmbeddedStringTable.Lookup(29666) + control.Tag);
            double? value = GetBunkerConsumption(bunker, (ShowConsumptionType)consumptionParam.Value, true, bunkerType);
            if (value.HasValue && value.Value != 0d) {
                control.Text = EmbeddedStringTable.Lookup(19373) + labelTextBuilder + value;
            } else {
                control.Text = "";
            }
            control.ToolTip = control.Text;

            int rowIndex = detailBand2.CurrentRowIndex;
            control.Borders = BorderSide.None;
            if (rowIndex > 0 && fleetItems[rowIndex - 1].VesselName != fleetItems[rowIndex].VesselName) {
                control.Borders = BorderSide.Top;
            }
        }

        private void OnDepartureBunkerBeforePrint(object sender, CancelEventArgs e) {
            XRControl control = sender as XRControl;
            if (control == null) {
                return;
            }
            PortBunker bunker = control.Report.GetCurrentRow() as PortBunker;
            if (bunker == null) {
                return;
            }
            int bunkerType = Convert.ToInt32(EmbeddedStringTable.Lookup(19244) + control.Tag);
            double? value = GetBunkerConsumption(bunker, (ShowConsumptionType)consumptionParam.Value, false, bunkerType);
            if (value.HasValue && value.Value != 0d) {
                control.Text = EmbeddedStringTable.Lookup(19543) + labelTextBuilder + value;
            } else {
                control.Text = "";
            }
            control.ToolTip = control.Text;

            int rowIndex = detailBand2.CurrentRowIndex;
            control.Borders = BorderSide.None;
            if (rowIndex > 0 && fleetItems[rowIndex - 1].VesselName != fleetItems[rowIndex].VesselName) {
                control.Borders = BorderSide.Top;
            }
        }

        private double? GetBunkerConsumption(PortBunker bunker, ShowConsumptionType type, bool isArrival, int bunkerType) {
            switch (type) {
                case ShowConsumptionType.Total:
                    return GetConsumption((BunkerType)bunkerType, isArrival ? bunker.ArrivalTotalConsumptions : bunker.DepartureTotalConsumptions);
                case ShowConsumptionType.Laden:
                    return GetConsumption((BunkerType)bunkerType, isArrival ? bunker.ArrivalLadenConsumptions : bunker.DepartureLadenConsumptions);
                case ShowConsumptionType.Ballast:
                    return GetConsumption((BunkerType)bunkerType, isArrival ? bunker.ArrivalBallastConsumptions : bunker.DepartureBallastConsumptions);
                default:
                    return null;
            }
        }

        private double? GetBunkerRob(PortBunker bunker, ShowConsumptionType type, bool isArrival, int bunkerType) {
            switch (type) {
                case ShowConsumptionType.Total:
                    return GetConsumption((BunkerType)bunkerType, isArrival ? bunker.ArrivalTotalRobs : bunker.DepartureTotalRobs);
                case ShowConsumptionType.Laden:
                    return GetConsumption((BunkerType)bunkerType, isArrival ? bunker.ArrivalLadenRobs : bunker.DepartureLadenRobs);
                case ShowConsumptionType.Ballast:
                    return GetConsumption((BunkerType)bunkerType, isArrival ? bunker.ArrivalBallastRobs : bunker.DepartureBallastRobs);
                default:
                    return null;
            }
        }

        private double? GetConsumption(BunkerType bunkerType, Dictionary<BunkerType, double> consumptions) {
            double value;
            if (consumptions.TryGetValue(bunkerType, out value)) {
                return value;
            }
            return null;
        }

        private void OnTimeUnitLabelBeforePrint(object sender, CancelEventArgs e) {
            XRControl control = sender as XRControl;
            if (control == null) {
                return;
            }
            if ((TimeUnitType)timeUnitParam.Value == TimeUnitType.Day) {
                control.Text = EmbeddedStringTable.Lookup(17165);
            } else {
                control.Text = EmbeddedStringTable.Lookup(17032);
            }
            control.ToolTip = control.Text;
        }

        private void OnConsumptionTypeLabelBeforePrint(object sender, CancelEventArgs e) {
            XRControl control = sender as XRControl;
            if (control == null) {
                return;
            }
            ShowConsumptionType type = (ShowConsumptionType)consumptionTypeParam.Value;
            if (type == ShowConsumptionType.Total) {
                control.Text = EmbeddedStringTable.Lookup(21556);
            } else if (type == ShowConsumptionType.Laden) {
                control.Text = EmbeddedStringTable.Lookup(21622);
            } else {
                control.Text = EmbeddedStringTable.Lookup(11259);
            }
            control.ToolTip = control.Text;
        }

        private void OnConsumptionLabelBeforePrint(object sender, CancelEventArgs e) {
            XRControl control = sender as XRControl;
            if (control == null) {
                return;
            }
            ShowConsumptionType type = (ShowConsumptionType)consumptionParam.Value;
            if (type == ShowConsumptionType.Total) {
                control.Text = EmbeddedStringTable.Lookup(11016);
            } else if (type == ShowConsumptionType.Laden) {
                control.Text = EmbeddedStringTable.Lookup(8535);
            } else {
                control.Text = EmbeddedStringTable.Lookup(8523);
            }
            control.ToolTip = control.Text;
        }

        private void OnParametersRequestBeforeShow(object sender, DevExpress.XtraReports.Parameters.ParametersRequestEventArgs e) {
            ApplyParameterValues();
        }

        /// <summary>
        /// The parameters panel opens with the user's current units and display choices.
        /// </summary>
        private void ApplyParameterValues() {
            ApplyPersonalOptions(OptionManager.Instance.Personal);
        }

        /// <summary>
        /// Arrival (isArrival) or departure consumption of the bunker type named by the column
        /// value; null when the value names no bunker type.
        /// </summary>
        private double? ConvertConsumptionAmountToDefaultUnit(PortBunker bunker, ShowConsumptionType type, bool isArrival, string bunkerTypeValue) {
            int bunkerType;
            if (!int.TryParse(bunkerTypeValue, out bunkerType)) {
                return null;
            }
            return GetBunkerConsumption(bunker, type, isArrival, bunkerType);
        }

        private void FormatFooterConsumption(object sender, CancelEventArgs e) {
            FormatFooterTotal(sender as XRControl, true);
        }

        private void FormatFooterRatio(object sender, CancelEventArgs e) {
            FormatFooterTotal(sender as XRControl, false);
        }

        /// <summary>
        /// A footer cell totals the arrival or departure consumption of its bunker type (its Tag)
        /// over all rows; a zero total leaves the cell blank.
        /// </summary>
        private void FormatFooterTotal(XRControl control, bool isArrival) {
            if (control == null || fleetItems == null) {
                return;
            }
            int bunkerType;
            if (!int.TryParse(Convert.ToString(control.Tag), out bunkerType)) {
                return;
            }
            ShowConsumptionType type = (ShowConsumptionType)consumptionTypeParam.Value;
            double total = 0d;
            foreach (FleetStatusItem item in fleetItems) {
                if (item.Bunker != null) {
                    total += GetBunkerConsumption(item.Bunker, type, isArrival, bunkerType) ?? 0d;
                }
            }
            control.Text = total == 0d ? "" : labelTextBuilder + total.ToString();
            control.ToolTip = control.Text;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
