/*
 * Print-event handlers (object, CancelEventArgs) that fill in the port rotation report's cells and
 * captions from report parameters and each cell's bound data, which they fetch with
 * NvmReportService.GetCellData. The cell handlers outline a row only when its current row index
 * equals countParameter and the status line type is RotationSerial. Bunker types come from the
 * cell Tag: it is formatted through a looked-up template and converted to an int. The two
 * consumption handlers walk a whole rotation collection and pass each pair of consecutive
 * rotations to GetSeaConsumption. Every handler that sets text ends by aligning the control with
 * SetDateTimeAlignment.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Jaldevo.Nvm.Report;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Types;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

public partial class PortRotationReport : XtraReport
{
    /// <summary>
    /// Draws borders on departure detail rows and then shows GetCalcValue for the cell's bunker
    /// type. Borders are reset before the data check, so a cell without a PortBunker loses any
    /// stale outline but keeps its previous text.
    /// </summary>
    private void SetCellBorders(object sender, System.ComponentModel.CancelEventArgs e)
    {
        XRTableCell xrcell = sender as XRTableCell;
        if (xrcell == null)
            return;
        int nBunkerType = NvmReportService.ConvertTag2Int32(string.Format(EmbeddedStringTable.Lookup(26606), xrcell.Tag));
        int currentRow = this.departureDetailReport.CurrentRowIndex;
        // A negative countParameter never matches a row index, so it switches highlighting off.
        int highlightRow = (int)this.countParameter.Value;
        if (highlightRow >= 0
            && highlightRow == currentRow
            && (ShowStatusLineType)this.StatusLineParameter.Value == ShowStatusLineType.RotationSerial)
        {
            PortRotation pr = this.departureDetailReport.GetCurrentRow() as PortRotation;
            // A rotation-end row always gets only a bottom border. Otherwise the bunker type picks
            // the sides: 0, the value equal to ConstantTable.GetInt32(5), or any other type, which
            // gets Top.
            if (pr != null && pr.IsRotationEnd)
                xrcell.Borders = BorderSide.Bottom;
            else if (nBunkerType == 0)
                xrcell.Borders = (BorderSide)ConstantTable.GetInt32(4);
            else if (nBunkerType == ConstantTable.GetInt32(5))
                xrcell.Borders = (BorderSide)ConstantTable.GetInt32(3);
            else
                xrcell.Borders = BorderSide.Top;
        }
        else
            xrcell.Borders = BorderSide.None;

        PortBunker portBunker = NvmReportService.GetCellData(xrcell) as PortBunker;
        if (portBunker == null)
            return;
        double value = this.GetCalcValue(portBunker, nBunkerType);
        // A zero result shows as a blank cell rather than a formatted zero.
        if (value == 0.0)
            xrcell.Text = "";
        else
            xrcell.Text = string.Format(string.Format(EmbeddedStringTable.Lookup(26419), this.formatBuilder), value);
        NvmReportService.SetDateTimeAlignment(xrcell, xrcell.Text);
    }

    /// <summary>
    /// Arrival-side bunker cell: shows supply plus delivery for the Tag's bunker type, for example
    /// 120 + 30 shown as 150. Its highlight row gets only a bottom border.
    /// </summary>
    private void SetBunkerCellValue(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Both totals start at 0.0 and are passed by ref, so whatever TryGetQuantity leaves in
        // them is what gets summed.
        double supplyQuantity = 0.0;
        double deliveryQuantity = 0.0;
        XRTableCell xrcell = sender as XRTableCell;
        if (xrcell == null)
            return;
        int currentRow = this.arrivalDetailReport.CurrentRowIndex;
        int highlightRow = (int)this.countParameter.Value;
        if (highlightRow >= 0
            && highlightRow == currentRow
            && (ShowStatusLineType)this.StatusLineParameter.Value == ShowStatusLineType.RotationSerial)
            xrcell.Borders = BorderSide.Bottom;
        else
            xrcell.Borders = BorderSide.None;

        PortBunker portBunker = NvmReportService.GetCellData(xrcell) as PortBunker;
        if (portBunker == null)
            return;
        AvgRule.TryGetQuantity(portBunker.SupplyQuantities, (BunkerType)NvmReportService.ConvertTag2Int32(string.Format(EmbeddedStringTable.Lookup(26128), xrcell.Tag)), ref supplyQuantity);
        AvgRule.TryGetQuantity(portBunker.DeliveryQuantities, (BunkerType)NvmReportService.ConvertTag2Int32(string.Format(EmbeddedStringTable.Lookup(26128), xrcell.Tag)), ref deliveryQuantity);
        // The cell stays blank only when both quantities are zero. A supply of 50 with a delivery
        // of -50 still prints a formatted 0.
        if (supplyQuantity != 0.0 || deliveryQuantity != 0.0)
            xrcell.Text = string.Format(string.Format(EmbeddedStringTable.Lookup(26194), this.formatBuilder), supplyQuantity + deliveryQuantity);
        else
            xrcell.Text = "";
        NvmReportService.SetDateTimeAlignment(xrcell, xrcell.Text);
    }

    /// <summary>
    /// The departure band is visible only for the Total ROB type; Laden, Ballast or any other value
    /// hides it.
    /// </summary>
    private void ToggleRobBand(object sender, CancelEventArgs e)
    {
        if (Jaldevo.Nvm.Report.ShowRobType.Total == (Jaldevo.Nvm.Report.ShowRobType)this.RobTypeParameter.Value)
            this.departureDetailReport.Visible = true;
        else
            this.departureDetailReport.Visible = false;
    }

    private void FormatTimeUnitCell(object sender, System.ComponentModel.CancelEventArgs e)
    {
        XRControl xrc;
        xrc = sender as XRControl;
        // The body ends in break, so the loop runs at most once and serves only as a null check on
        // the sender.
        while (xrc != null)
        {
            // Hour selects one caption, and every other time unit selects the other.
            if ((TimeUnitType)this.TimeUnitParameter.Value != TimeUnitType.Hour)
            {
                xrc.Text = EmbeddedStringTable.Lookup(26091);
            }
            else
                xrc.Text = EmbeddedStringTable.Lookup(25912);
            NvmReportService.SetDateTimeAlignment(xrc, xrc.Text);
            break;
        }
    }

    /// <summary>
    /// Prints a per-day value from the arrival detail row and multiplies it by 24 when the Hour
    /// unit is selected, so 1.5 prints as 36.
    /// </summary>
    private void FormatValueWithUnit(object sender, System.ComponentModel.CancelEventArgs e)
    {
        XRTableCell xrcell = sender as XRTableCell;
        if (xrcell == null)
            return;
        TimeUnitType timeUnit = (TimeUnitType)this.TimeUnitParameter.Value;
        int currentRow = this.arrivalDetailReport.CurrentRowIndex;
        int highlightRow = (int)this.countParameter.Value;
        if (highlightRow >= 0
            && highlightRow == currentRow
            && (ShowStatusLineType)this.StatusLineParameter.Value == ShowStatusLineType.RotationSerial)
            xrcell.Borders = BorderSide.Bottom;
        else
            xrcell.Borders = BorderSide.None;

        object objCalcValue = NvmReportService.GetCellData(xrcell);
        // Data that is not a boxed double leaves the text untouched; only the borders above have
        // been applied.
        if (!(objCalcValue is double))
            return;
        double calcValue = (double)objCalcValue;
        if (timeUnit != TimeUnitType.Hour)
            xrcell.Text = string.Format(Convert.ToString(this.ratioFormatParameter.Value), calcValue);
        else
            xrcell.Text = string.Format(Convert.ToString(this.ratioFormatParameter.Value), calcValue * 24.00);
        NvmReportService.SetDateTimeAlignment(xrcell, xrcell.Text);
    }

    private void ShowRobCaption(object sender, System.ComponentModel.CancelEventArgs e)
    {
        XRControl xrc = sender as XRControl;
        if (xrc == null)
            return;
        // Laden and Ballast have their own captions; Total and any other value fall through to the
        // default caption.
        switch ((Jaldevo.Nvm.Report.ShowRobType)this.RobTypeParameter.Value)
        {
            case Jaldevo.Nvm.Report.ShowRobType.Laden:
                {
                    xrc.Text = EmbeddedStringTable.Lookup(25981);
                    break;
                }
            case Jaldevo.Nvm.Report.ShowRobType.Ballast:
                {
                    xrc.Text = EmbeddedStringTable.Lookup(25752);
                    break;
                }
            default:
                {
                    xrc.Text = EmbeddedStringTable.Lookup(25741);
                    break;
                }
        }
        NvmReportService.SetDateTimeAlignment(xrc, xrc.Text);
    }

    /// <summary>
    /// Same selection as ShowRobCaption, but with a second set of caption strings.
    /// </summary>
    private void ShowRobCaptionAlt(object sender, CancelEventArgs e)
    {
        XRControl xrc = sender as XRControl;
        if (xrc == null)
            return;
        switch ((Jaldevo.Nvm.Report.ShowRobType)this.RobTypeParameter.Value)
        {
            case Jaldevo.Nvm.Report.ShowRobType.Laden:
                {
                    xrc.Text = EmbeddedStringTable.Lookup(29611);
                    break;
                }
            case Jaldevo.Nvm.Report.ShowRobType.Ballast:
                {
                    xrc.Text = EmbeddedStringTable.Lookup(29643);
                    break;
                }
            default:
                {
                    xrc.Text = EmbeddedStringTable.Lookup(29443);
                    break;
                }
        }
        NvmReportService.SetDateTimeAlignment(xrc, xrc.Text);
    }

    /// <summary>
    /// Computes one leg's consumption as the previous rotation's departure ROB minus the current
    /// rotation's arrival ROB, for example 500 - 420 = 80. It returns false with 0 when there is no
    /// previous rotation, when either ROB is missing for the type, or when either ROB is zero. A
    /// negative difference is still returned as true.
    /// </summary>
    private bool GetSeaConsumption(PortRotation x, PortRotation y, int nBunkerType, out double nSeaConsumption)
    {
        double departureRob = 0.0;
        double arrivalRob = 0.0;
        if (x == null)
        {
            nSeaConsumption = 0.0;
            return false;
        }
        PortBunker pbLast = x.Bunker;
        PortBunker pb = y.Bunker;
        bool bolLast = AvgRule.TryGetQuantity(pbLast.DepartureRob, (BunkerType)nBunkerType, ref departureRob);
        // Short-circuit order: the arrival lookup runs only after the departure lookup succeeds.
        if (!bolLast || !AvgRule.TryGetQuantity(pb.ArrivalRob, (BunkerType)nBunkerType, ref arrivalRob))
        {
            nSeaConsumption = 0.0;
            return false;
        }
        if (departureRob == 0.0 || arrivalRob == 0.0)
        {
            nSeaConsumption = 0.0;
            return false;
        }
        nSeaConsumption = departureRob - arrivalRob;
        return true;
    }

    /// <summary>
    /// Average daily consumption over undelayed legs: the sum of leg consumption divided by the sum
    /// of sea days. For example, legs of 80 and 60 over 4 and 3 sea days give 140 / 7 = 20.
    /// </summary>
    private void ComputeAverageConsumption(object sender, CancelEventArgs e)
    {
        double totalSeaDays;
        double totalConsumption;
        PortRotation portRotationLast;
        double legConsumption;
        ObservableCollection<PortRotation> portRotations;
        XRControl xrc;
        xrc = sender as XRControl;
        if (xrc == null)
            return;
        portRotations = NvmReportService.GetCellData(xrc) as ObservableCollection<PortRotation>;
        if (portRotations == null)
            return;
        // The text is cleared before summing, so the cell stays blank when no leg qualifies or the
        // total consumption is zero.
        xrc.Text = "";
        totalSeaDays = 0.0;
        totalConsumption = 0.0;
        portRotationLast = null;
        foreach (PortRotation pr in portRotations)
        {
            // !(DelayDays > 0.0) counts zero, negative and NaN delays as undelayed. The bunker
            // type is parsed from the Tag again on each iteration.
            if (!(pr.DelayDays > 0.0)
                && this.GetSeaConsumption(portRotationLast, pr, NvmReportService.ConvertTag2Int32(string.Format(EmbeddedStringTable.Lookup(18893), xrc.Tag)), out legConsumption))
            {
                // A null SeaDays adds no days, but that leg's consumption is still added.
                totalSeaDays = totalSeaDays + pr.SeaDays.GetValueOrDefault();
                totalConsumption = totalConsumption + legConsumption;
            }
            // The previous rotation advances on every iteration, including skipped ones, so each
            // leg always pairs with the rotation just before it.
            portRotationLast = pr;
        }
        if (totalSeaDays > 0.0 && totalConsumption != 0.0)
        {
            xrc.Text = string.Format(Convert.ToString(this.ratioFormatParameter.Value), totalConsumption / totalSeaDays);
        }
        NvmReportService.SetDateTimeAlignment(xrc, xrc.Text);
    }

    /// <summary>
    /// Same averaging as ComputeAverageConsumption, but only over delayed legs whose delay is fully
    /// confirmed. Delayed legs that are not fully confirmed are counted by neither handler.
    /// </summary>
    private void ComputeDeltaConsumption(object sender, System.ComponentModel.CancelEventArgs e)
    {
        double totalSeaDays;
        double totalConsumption;
        PortRotation portRotationLast;
        double legConsumption;
        ObservableCollection<PortRotation> portRotations;
        XRControl xrc;
        xrc = sender as XRControl;
        if (xrc == null)
            return;
        portRotations = NvmReportService.GetCellData(xrc) as ObservableCollection<PortRotation>;
        if (portRotations == null)
            return;
        xrc.Text = "";
        totalSeaDays = 0.0;
        totalConsumption = 0.0;
        portRotationLast = null;
        foreach (PortRotation pr in portRotations)
        {
            // The exact equality test means a confirmed delay of 1.9 against a delay of 2.0
            // excludes that leg.
            if (pr.DelayDays > 0.0
                && pr.ConfirmedDelayDays == pr.DelayDays
                && this.GetSeaConsumption(portRotationLast, pr, NvmReportService.ConvertTag2Int32(string.Format(EmbeddedStringTable.Lookup(18621), xrc.Tag)), out legConsumption))
            {
                totalSeaDays = totalSeaDays + pr.SeaDays.GetValueOrDefault();
                totalConsumption = totalConsumption + legConsumption;
            }
            portRotationLast = pr;
        }
        if (totalSeaDays > 0.0 && totalConsumption != 0.0)
        {
            xrc.Text = string.Format(Convert.ToString(this.ratioFormatParameter.Value), totalConsumption / totalSeaDays);
        }
        NvmReportService.SetDateTimeAlignment(xrc, xrc.Text);
    }
}
