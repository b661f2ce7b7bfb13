/*
 * Builds a printed report of a voyage's port rotation, with detail bands for arrivals, departures
 * and bunkers. ApplyPersonalOptions fills the report parameters from a PersonalOptions object and
 * from the current user's registry key. The per-cell handlers read those parameters while rows
 * print, so it has to run before the report renders. FormatArrivalCell and FormatDepartureCell set
 * each cell's borders from the current row index, countParameter and the status-line setting, then
 * take the cell's text from the object stored in its Tag. GetArrivalRob and GetDepartureRob pick
 * one of three ROB dictionaries by RobTypeParameter and return -1 when a bunker type has no entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Microsoft.Win32;
using Jaldevo.Extensions;
using Jaldevo.Nvm.Report;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Types.Option;
using Jaldevo.Types;

public partial class PortRotationReport : XtraReport
    {
    /// <summary>
    /// Must be assigned before GetVoyagePortIndex runs, since that method reads its PortRotations
    /// list without a null check.
    /// </summary>
    Voyage voyage;
    /// <summary>
    /// Together with includeForecastFlag, passed unchanged to IPort.GetArrivalText to choose what
    /// the arrival cells show.
    /// </summary>
    bool includeActualFlag;
    bool includeForecastFlag;
    Parameter TimeUnitParameter;
    Parameter RobTypeParameter;
    Parameter StatusLineParameter;
    /// <summary>
    /// Its text is inserted into a template string to build the numeric format for departure ROB
    /// values, so its contents decide decimals and layout of those cells.
    /// </summary>
    StringBuilder formatBuilder;
    IContainer components;
    TopMarginBand topMarginBand;
    BottomMarginBand bottomMarginBand;
    DetailBand detailBand;
    XRLabel titleLabel;
    XRPageInfo pageInfo;
    DetailReportBand voyageDetailReport;
    DetailBand voyageDetailBand;
    ObjectDataSource reportDataSource;
    DetailReportBand arrivalDetailReport;
    DetailBand arrivalDetailBand;
    DetailReportBand departureDetailReport;
    DetailBand departureDetailBand;
    XRTable headerTable;
    XRTableRow headerRow1;
    XRTableCell headerCell1;
    XRTableCell headerCell2;
    XRTableCell headerCell3;
    XRTableCell headerCell4;
    XRTableCell headerCell5;
    XRTableRow headerRow2;
    XRTableCell headerCell6;
    XRTableCell headerCell7;
    XRTableCell headerCell8;
    XRTableCell headerCell9;
    XRTableCell headerCell10;
    XRTable voyageTable;
    XRTableRow voyageRow1;
    XRTableCell voyageCell1;
    XRTableCell voyageCell2;
    XRTableCell voyageCell3;
    XRTableCell voyageCell4;
    XRTableRow voyageRow2;
    XRTableCell voyageCell5;
    XRTableCell voyageCell6;
    XRTableCell voyageCell7;
    XRTableCell voyageCell8;
    XRTable portTable;
    XRTableRow portRow1;
    XRTableCell portCell1;
    XRTableCell portCell2;
    XRTableCell portCell3;
    XRTableRow portRow2;
    XRTableCell portCell4;
    XRTableCell portCell5;
    XRTableCell portCell6;
    XRLabel label1;
    XRLabel label2;
    XRLabel label3;
    XRLabel label4;
    XRLabel label5;
    XRLabel label6;
    XRLabel label7;
    XRTable arrivalTable;
    XRTableRow arrivalRow1;
    XRTableCell arrivalCell1;
    XRTableCell arrivalCell2;
    XRTableCell arrivalCell3;
    XRTableRow arrivalRow2;
    XRTableCell arrivalCell4;
    XRTableCell arrivalCell5;
    XRTableCell arrivalCell6;
    XRTable departureTable;
    XRTableRow departureRow1;
    XRTableCell departureCell1;
    XRTableCell departureCell2;
    XRTableCell departureCell3;
    XRTableCell departureCell4;
    XRTableCell departureCell5;
    XRTableRow departureRow2;
    XRTableCell departureCell6;
    XRTableCell departureCell7;
    XRTableCell departureCell8;
    XRTableCell departureCell9;
    XRTableCell departureCell10;
    XRTable bunkerTable;
    XRTableRow bunkerRow1;
    XRTableCell bunkerCell1;
    XRTableCell bunkerCell2;
    XRTableCell bunkerCell3;
    XRTableCell bunkerCell4;
    XRTableRow bunkerRow2;
    XRTableCell bunkerCell5;
    XRTableCell bunkerCell6;
    XRTableCell bunkerCell7;
    XRTableCell bunkerCell8;
    XRLabel label8;
    XRLabel label9;
    XRLabel label10;
    XRLabel label11;
    XRTable summaryTable;
    XRTableRow summaryRow;
    XRTableCell summaryCell1;
    XRTableCell summaryCell2;
    XRTableCell summaryCell3;
    XRTableCell summaryCell4;
    XRTableCell summaryCell5;
    XRTableCell summaryCell6;
    XRTableCell summaryCell7;
    XRTableCell summaryCell8;
    XRTableCell summaryCell9;
    XRTableCell summaryCell10;
    XRTableCell summaryCell11;
    XRTableCell summaryCell12;
    XRTableCell summaryCell13;
    XRTableCell summaryCell14;
    XRTableCell summaryCell15;
    Parameter dateFormatParameter;
    Parameter timeFormatParameter;
    Parameter speedUnitParameter;
    Parameter distanceUnitParameter;
    Parameter ratioFormatParameter;
    Parameter fuelUnitParameter;
    Parameter dieselUnitParameter;
    XRLabel label12;
    XRLabel label13;
    XRLabel label14;
    XRLabel label15;
    XRLabel label16;
    XRLabel label17;
    XRLabel label18;
    XRLabel label19;
    XRTable footerTable;
    XRTableRow footerRow1;
    XRTableCell footerCell1;
    XRTableCell footerCell2;
    XRTableCell footerCell3;
    XRTableCell footerCell4;
    XRTableCell footerCell5;
    XRTableRow footerRow2;
    XRTableCell footerCell6;
    XRTableCell footerCell7;
    XRTableCell footerCell8;
    XRTableCell footerCell9;
    XRTableCell footerCell10;
    /// <summary>
    /// Unboxed with an (int) cast in both cell handlers, so it must hold a boxed int; a long or
    /// string value would make the cast throw. It is compared against the detail report's current
    /// row index to decide where the closing borders go.
    /// </summary>
    Parameter countParameter;
    XRTable remarksTable;
    XRTableRow remarksRow;
    XRTableCell remarksCell1;
    XRTableCell remarksCell2;
    XRTableCell remarksCell3;
    XRTableCell remarksCell4;
    XRTableCell remarksCell5;
    XRTableCell remarksCell6;
    XRTableCell remarksCell7;
    XRTableCell remarksCell8;
    XRTableCell remarksCell9;
    XRTableCell remarksCell10;
    XRTableCell remarksCell11;
    XRTableCell remarksCell12;
    XRTableCell remarksCell13;
    XRTableCell remarksCell14;
    XRTableCell remarksCell15;
    XRTableCell remarksCell16;
    XRTableCell remarksCell17;
    XRPageInfo groupPageInfo;
    GroupHeaderBand portGroupHeader;
    XRTable portHeaderTable;
    XRTableRow portHeaderRow1;
    XRTableCell portHeaderCell1;
    XRTableCell portHeaderCell2;
    XRTableCell portHeaderCell3;
    XRTableCell portHeaderCell4;
    XRTableCell portHeaderCell5;
    XRTableCell portHeaderCell6;
    XRTableCell portHeaderCell7;
    XRTableCell portHeaderCell8;
    XRTableRow portHeaderRow2;
    XRTableCell portHeaderCell9;
    XRTableCell portHeaderCell10;
    XRTableCell portHeaderCell11;
    XRTableCell portHeaderCell12;
    XRTableCell portHeaderCell13;
    XRTableCell portHeaderCell14;
    XRTableCell portHeaderCell15;
    XRTableCell portHeaderCell16;
    XRTableCell portHeaderCell17;
    XRTableCell portHeaderCell18;
    XRTableCell portHeaderCell19;
    XRTableCell portHeaderCell20;
    XRTableCell portHeaderCell21;
    XRTableCell portHeaderCell22;
    XRTableCell portHeaderCell23;
    XRLabel label20;
    GroupHeaderBand voyageGroupHeader;
    XRLabel label21;
    XRTable voyageHeaderTable;
    XRTableRow voyageHeaderRow1;
    XRTableCell voyageHeaderCell1;
    XRTableCell voyageHeaderCell2;
    XRTableCell voyageHeaderCell3;
    XRTableCell voyageHeaderCell4;
    XRTableCell voyageHeaderCell5;
    XRTableRow voyageHeaderRow2;
    XRTableCell voyageHeaderCell6;
    XRTableCell voyageHeaderCell7;
    XRTableCell voyageHeaderCell8;
    XRTableCell voyageHeaderCell9;
    XRTableCell voyageHeaderCell10;
    XRTableCell voyageHeaderCell11;
    XRTableCell voyageHeaderCell12;
    XRTableCell voyageHeaderCell13;
    XRTableCell voyageHeaderCell14;
    XRTableCell voyageHeaderCell15;
    XRTableCell voyageHeaderCell16;
    XRTableCell voyageHeaderCell17;
    XRTableCell voyageHeaderCell18;
    XRTableCell voyageHeaderCell19;
    XRTableCell voyageHeaderCell20;
    XRTableCell voyageHeaderCell21;
    XRTableCell voyageHeaderCell22;
    DetailReportBand bunkerDetailReport;
    DetailBand bunkerDetailBand;
    XRLabel label22;
    XRLabel label23;
    XRLabel label24;
    XRLabel label25;
    XRLabel label26;
    XRLabel label27;
    XRLabel label28;
    XRLabel label29;
    XRTable bunkerDetailTable;
    XRTableRow bunkerDetailRow1;
    XRTableCell bunkerDetailCell1;
    XRTableCell bunkerDetailCell2;
    XRTableCell bunkerDetailCell3;
    XRTableCell bunkerDetailCell4;
    XRTableCell bunkerDetailCell5;
    XRTableCell bunkerDetailCell6;
    XRTableRow bunkerDetailRow2;
    XRTableCell bunkerDetailCell7;
    XRTableCell bunkerDetailCell8;
    XRTableCell bunkerDetailCell9;
    XRTableCell bunkerDetailCell10;
    XRTableCell bunkerDetailCell11;
    XRTableCell bunkerDetailCell12;
    XRTableRow bunkerDetailRow3;
    XRTableCell bunkerDetailCell13;
    XRTableCell bunkerDetailCell14;
    XRTableCell bunkerDetailCell15;
    XRTableCell bunkerDetailCell16;
    XRTableCell bunkerDetailCell17;
    XRTableRow bunkerDetailRow4;
    XRTableCell bunkerDetailCell18;
    XRTableCell bunkerDetailCell19;
    XRTableCell bunkerDetailCell20;
    XRTableCell bunkerDetailCell21;
    XRTableCell bunkerDetailCell22;
    XRTableCell bunkerDetailCell23;
    XRLabel label30;
    XRLabel label31;
    XRLabel label32;
    XRTableCell additionalCell;

    void
    ApplyPersonalOptions(PersonalOptions options)
        {
        // Display formats and units are copied directly from the options object; the consumption
        // unit is split into separate fuel and diesel parameters.
        dateFormatParameter.Value = options.DateFormat;
        timeFormatParameter.Value = options.TimeFormat;
        speedUnitParameter.Value = options.SpeedUnit;
        distanceUnitParameter.Value = options.DistanceUnit;
        fuelUnitParameter.Value = options.ConsumptionUnit.FuelUnit;
        dieselUnitParameter.Value = options.ConsumptionUnit.DieselUnit;
        // The key is opened read-only and disposed by the using block once the three report
        // settings have been read.
        using (var key = Registry.CurrentUser.OpenSubKey(ProgramRegistry.SoftwareKey))
            {
            // Each registry value is read through the Get extension with the enum's default member
            // passed as an int. The result is cast back to the enum, so a stored value must be an
            // integer. The three defaults are Estimated, Big and GreenwichTime.
            RobTypeParameter.Value = (Jaldevo.Nvm.Report.ShowRobType)key.Get(EmbeddedStringTable.Lookup(24890), (int)Jaldevo.Nvm.Report.ShowRobType.Estimated);
            StatusLineParameter.Value = (Jaldevo.Nvm.Report.ShowStatusLineType)key.Get(EmbeddedStringTable.Lookup(24900), (int)Jaldevo.Nvm.Report.ShowStatusLineType.Big);
            TimeUnitParameter.Value = (TimeUnitType)key.Get(EmbeddedStringTable.Lookup(24933), (int)TimeUnitType.GreenwichTime);
            }
        }

    int
    GetVoyagePortIndex()
        {
        // Filters with PortRotationFilter.Instance.Matches and keeps the last match. For example,
        // with rotations [A, B, C] where A and C match, C is chosen.
        var portRotation = voyage.PortRotations.Where(PortRotationFilter.Instance.Matches).LastOrDefault();
        // A switch on a bool behaves as if/else: true takes the index of the found rotation, and
        // anything else means no rotation matched, including an empty list.
        switch (portRotation != null)
            {
            // The index is taken in the full PortRotations list, not in the filtered sequence, so
            // C in the example above gives 2.
            case true: return voyage.PortRotations.IndexOf(portRotation);
            default:
                return -1;
            }
        }

    void
    FormatArrivalCell(object sender, System.ComponentModel.CancelEventArgs e)
        {
        // Handler with the BeforePrint signature; a sender that is not a table cell is ignored,
        // and the cancel argument is never used.
        var cell = sender as XRTableCell;
        if (cell == null)
            return;
        int currentRow = arrivalDetailReport.CurrentRowIndex;
        int count = (int)countParameter.Value;
        // The right and bottom borders are added only when count is at least 1, equals the current
        // row index, and the status line setting is Big. With count 3 and Big, row 3 gets Left,
        // Right and Bottom while row 2 gets Left only. With count 0 every row gets Left only.
        if (count < 1 || count != currentRow || (Jaldevo.Nvm.Report.ShowStatusLineType)StatusLineParameter.Value != Jaldevo.Nvm.Report.ShowStatusLineType.Big)
            cell.Borders = BorderSide.Left;
        else
            cell.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
        // When the Tag holds no IPort, the existing text stays but the font is still recomputed
        // below.
        var port = cell.Tag as IPort;
        if (port != null)
            cell.Text = port.GetArrivalText(includeActualFlag, includeForecastFlag);
        // Runs after the text is assigned, so the font is computed from the final text.
        cell.Font = cell.GetFitFont();
        }

    double
    GetArrivalRob(PortBunker bunker, int index)
        {
        // The parameter is cast to ShowRobType; any value outside the three named members falls
        // through to the estimated arrival dictionary.
        var showRobType = (Jaldevo.Nvm.Report.ShowRobType)RobTypeParameter.Value;
        Dictionary<BunkerType, double> robs;
        switch (showRobType)
            {
            case Jaldevo.Nvm.Report.ShowRobType.Estimated:
                robs = bunker.ArrivalEstimatedRob;
                break;
            case Jaldevo.Nvm.Report.ShowRobType.Actual:
                robs = bunker.ArrivalActualRob;
                break;
            case Jaldevo.Nvm.Report.ShowRobType.Difference:
                robs = bunker.ArrivalDifferenceRob;
                break;
            default:
                robs = bunker.ArrivalEstimatedRob;
                break;
            }
        // The integer index is cast straight to BunkerType, so callers must pass the enum's
        // numeric value. A type missing from the dictionary yields -1, which callers treat as "no
        // value".
        if (robs.TryGetValue((BunkerType)index, out double tmp))
            return tmp;
        return -1;
        }

    double
    GetDepartureRob(PortBunker bunker, int index)
        {
        // Same selection as GetArrivalRob, using the departure dictionaries instead of the arrival
        // ones.
        var showRobType = (Jaldevo.Nvm.Report.ShowRobType)RobTypeParameter.Value;
        Dictionary<BunkerType, double> robs;
        switch (showRobType)
            {
            case Jaldevo.Nvm.Report.ShowRobType.Estimated:
                robs = bunker.DepartureEstimatedRob;
                break;
            case Jaldevo.Nvm.Report.ShowRobType.Actual:
                robs = bunker.DepartureActualRob;
                break;
            case Jaldevo.Nvm.Report.ShowRobType.Difference:
                robs = bunker.DepartureDifferenceRob;
                break;
            default:
                robs = bunker.DepartureEstimatedRob;
                break;
            }
        // Missing bunker types return -1; FormatDepartureCell turns that into an empty cell.
        if (robs.TryGetValue((BunkerType)index, out double tmp))
            return tmp;
        return -1;
        }

    void
    FormatDepartureCell(object sender, System.ComponentModel.CancelEventArgs e)
        {
        var cell = sender as XRTableCell;
        if (cell == null)
            return;
        int currentRow = departureDetailReport.CurrentRowIndex;
        int count = (int)countParameter.Value;
        // Same border rule as the arrival cells, but checked against the departure detail report's
        // row index.
        if (count < 1 || count != currentRow || (Jaldevo.Nvm.Report.ShowStatusLineType)StatusLineParameter.Value != Jaldevo.Nvm.Report.ShowStatusLineType.Big)
            cell.Borders = BorderSide.Left;
        else
            cell.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
        // Without a PortBunker in the Tag, the handler stops after setting borders, so the text
        // and font keep their previous values.
        var bunker = cell.Tag as PortBunker;
        if (bunker == null)
            return;
        // The bunker type index comes from formatting cell.Index with a table template and parsing
        // the result with Convert.ToInt32. That call throws FormatException if the formatted text
        // is not an integer.
        double value = GetDepartureRob(bunker, Convert.ToInt32(string.Format(EmbeddedStringTable.Lookup(24584), cell.Index)));
        // -1 is the "not found" result from GetDepartureRob and is shown as blank text.
        if (value == -1)
            cell.Text = "";
        else
            cell.Text = string.Format(string.Format(EmbeddedStringTable.Lookup(24588), formatBuilder), value);
        // Computed after the text is set, so the font matches the final content; the Tag check
        // above already returned for non-bunker cells.
        cell.Font = cell.GetFitFont();
        }
    }
