/*
 * Part of a DevExpress XtraReport that lists fleet status rows, with event handlers that adjust
 * bands and cells while the report prints. ApplyPersonalOptions fills the report parameters from a
 * PersonalOptions object and from values under the current user's registry key.
 * FleetStatusReport_BeforePrint uses those values to show or hide the logo footer and two detail
 * sub-reports. The cell handlers run for each row of detailBand2. They find the current row in
 * fleetItems by CurrentRowIndex, draw a top border where the VoyageItem changes, and format number
 * text from the control's Tag.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Microsoft.Win32;
using Jaldevo.Nvm.Controls.Option;
using Jaldevo.Nvm.Properties;
using Jaldevo.Nvm.ViewModels;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Types.Option;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Report
{
    public partial class FleetStatusReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Text placed between each formatted cell's fixed prefix and its number; if the builder is
        /// null, string concatenation treats it as empty.
        /// </summary>
        private StringBuilder labelTextBuilder;
        /// <summary>
        /// Must hold the items in the same order as the rows detailBand2 prints, because the
        /// handlers index it with detailBand2.CurrentRowIndex; a shorter list makes those lookups
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private readonly ObservableCollection<FleetStatusItem> fleetItems;
        /// <summary>
        /// Image file that FleetStatusReport_BeforePrint reads with Image.FromFile, only while the
        /// logo picture box has no image yet.
        /// </summary>
        private string imagePath;

        /// <summary>
        /// Decides whether secondDetailReport is visible, and is also the consumption type passed
        /// to ConvertConsumptionAmountToDefaultUnit for the bunker cells.
        /// </summary>
        private Parameter consumptionTypeParam;
        /// <summary>
        /// Decides only whether thirdDetailReport is visible: Hide hides it, and any other value
        /// shows it.
        /// </summary>
        private Parameter consumptionParam;
        /// <summary>
        /// With Day, energy values print unchanged; with any other TimeUnitType, FormatEnergyCell
        /// multiplies them by 24.
        /// </summary>
        private Parameter timeUnitParam;
        /// <summary>
        /// When set to ShowMapType.Show, the report footer and its logo become visible.
        /// </summary>
        private Parameter mapTypeParameter;

        private IContainer components;
        private TopMarginBand topMarginBand;
        private BottomMarginBand bottomMarginBand;
        private DetailBand detailBand;
        /// <summary>
        /// The seven Parameter fields are added to the report in one Parameters.AddRange call near
        /// the end of BuildReportLayout. The order of that call is the order the parameters panel
        /// shows them and the index order FleetStatusReport_ParametersRequestSubmit walks.
        /// </summary>
        private Parameter appVersionParameter;
        private Parameter distanceUnitParameter;
        private Parameter speedUnitParameter;
        private Parameter speedShortUnitParameter;
        private XRControlStyle labelStyle;
        private Parameter titleParameter;
        private XRLabel titleLabel;
        private XRPageInfo pageInfo;
        private XRTable headerTable;
        private XRTableRow headerRow1;
        private XRTableCell headerCell1;
        private XRTableCell headerCell2;
        private XRTableCell headerCell3;
        private XRTableCell headerCell4;
        private XRTableCell headerCell5;
        private XRTableRow headerRow2;
        private XRTableCell headerRow2Cell1;
        private XRTableCell headerRow2Cell2;
        private XRTableCell headerRow2Cell3;
        private XRTableCell headerRow2Cell4;
        private XRTableCell headerRow2Cell5;
        private XRLabel summaryLabel1;
        private XRLabel summaryLabel2;
        private XRLabel summaryLabel3;
        private XRLabel summaryLabel4;
        private DetailReportBand detailBand2;
        private DetailBand vesselDetailBand;
        private XRTable vesselTable;
        private XRTableRow vesselRow;
        private XRTableCell vesselCell1;
        private XRTableCell vesselCell2;
        private XRTableCell vesselCell3;
        private XRTableCell vesselCell4;
        private XRTableCell vesselCell5;
        private XRTableCell vesselCell6;
        private XRTableCell vesselCell7;
        private XRTableCell vesselCell8;
        private ReportFooterBand reportFooter;
        private XRPictureBox logoPictureBox;
        private DetailReportBand secondDetailReport;
        private DetailBand secondDetailBand;
        /// <summary>
        /// masterFuelUnitParameter and engineerFuelUnitParameter are the only parameters with AllowNull set. An
        /// expression or handler that reads them has to cope with a null value.
        /// </summary>
        private Parameter masterFuelUnitParameter;
        private Parameter engineerFuelUnitParameter;
        private XRTable detailTable;
        private XRTableRow detailRow;
        private XRTableCell detailCell1;
        private XRTableCell detailCell2;
        private XRTableCell detailCell3;
        private XRTableCell detailCell4;
        private XRTableCell detailCell5;
        private XRTableCell detailCell6;
        private XRTableCell detailCell7;
        private XRTableCell detailCell8;
        private XRLabel detailLabel;
        private XRTableCell detailCell9;
        private XRTableCell detailCell10;
        private XRTableCell detailCell11;
        private XRTableCell detailCell12;
        private XRTableCell detailCell13;
        private DetailReportBand thirdDetailReport;
        private DetailBand thirdDetailBand;
        private XRTable footerTable;
        private XRTableRow footerRow;
        private XRTableCell footerCell1;
        private XRTableCell footerCell2;
        private XRTableCell footerCell3;
        private XRTableCell footerCell4;
        private XRTableCell footerCell5;
        private XRTableCell footerCell6;
        private XRTableCell footerCell7;
        private XRTableCell footerCell8;
        private XRTableCell footerCell9;
        private XRTableCell footerCell10;
        private XRTableCell footerCell11;
        private XRTableCell footerCell12;
        private XRTableCell footerCell13;
        private XRPageInfo footerPageInfo;
        private GroupHeaderBand groupHeader1;
        private XRLabel groupLabel1;
        private XRTable groupTable1;
        private XRTableRow groupRow1A;
        private XRTableCell groupRow1ACell1;
        private XRTableCell groupRow1ACell2;
        private XRTableCell groupRow1ACell3;
        private XRTableRow groupRow1B;
        private XRTableCell groupRow1BCell1;
        private XRTableCell groupRow1BCell2;
        private XRTableCell groupRow1BCell3;
        private XRTableCell groupRow1BCell4;
        private XRTableCell groupRow1BCell5;
        private XRTableCell groupRow1BCell6;
        private XRTableCell groupRow1BCell7;
        private XRTableRow groupRow1C;
        private XRTableCell groupRow1CCell1;
        private XRTableCell groupRow1CCell2;
        private XRTableCell groupRow1CCell3;
        private XRTableCell groupRow1CCell4;
        private XRTableCell groupRow1CCell5;
        private XRTableCell groupRow1CCell6;
        private XRTableCell groupRow1CCell7;
        private XRTableCell groupRow1CCell8;
        private XRTableCell groupRow1CCell9;
        private XRTableCell groupRow1CCell10;
        private XRTableCell groupRow1CCell11;
        private XRTableCell groupRow1CCell12;
        private XRTableCell groupRow1CCell13;
        private GroupHeaderBand groupHeader2;
        private XRLabel groupLabel2;
        private XRTable groupTable2;
        private XRTableRow groupRow2A;
        private XRTableCell groupRow2ACell1;
        private XRTableCell groupRow2ACell2;
        private XRTableCell groupRow2ACell3;
        private XRTableCell groupRow2ACell4;
        private XRTableCell groupRow2ACell5;
        private XRTableRow groupRow2B;
        private XRTableCell groupRow2BCell1;
        private XRTableCell groupRow2BCell2;
        private XRTableCell groupRow2BCell3;
        private XRTableCell groupRow2BCell4;
        private XRTableCell groupRow2BCell5;
        private XRTableCell groupRow2BCell6;
        private XRTableCell groupRow2BCell7;
        private XRTableCell groupRow2BCell8;
        private GroupHeaderBand groupHeader3;
        private XRLabel groupLabel3;
        private XRTable groupTable3;
        private XRTableRow groupRow3A;
        private XRTableCell groupRow3ACell1;
        private XRTableCell groupRow3ACell2;
        private XRTableCell groupRow3ACell3;
        private XRTableRow groupRow3B;
        private XRTableCell groupRow3BCell1;
        private XRTableCell groupRow3BCell2;
        private XRTableCell groupRow3BCell3;
        private XRTableCell groupRow3BCell4;
        private XRTableCell groupRow3BCell5;
        private XRTableCell groupRow3BCell6;
        private XRTableCell groupRow3BCell7;
        private XRTableRow groupRow3C;
        private XRTableCell groupRow3CCell1;
        private XRTableCell groupRow3CCell2;
        private XRTableCell groupRow3CCell3;
        private XRTableCell groupRow3CCell4;
        private XRTableCell groupRow3CCell5;
        private XRTableCell groupRow3CCell6;
        private XRTableCell groupRow3CCell7;
        private XRTableCell groupRow3CCell8;
        private XRTableCell groupRow3CCell9;
        private XRTableCell groupRow3CCell10;
        private XRTableCell groupRow3CCell11;
        private XRTableCell groupRow3CCell12;
        private XRTableCell groupRow3CCell13;

        /// <summary>
        /// Copies the unit strings straight from options into the matching parameters, then reads
        /// the four display choices from the registry. The later handlers cast these parameter
        /// values to enums, so the values set here decide which bands print and how numbers are
        /// scaled.
        /// </summary>
        private void ApplyPersonalOptions(PersonalOptions options)
        {
            appVersionParameter.Value = options.AppVersion;
            distanceUnitParameter.Value = options.DistanceUnitString;
            speedUnitParameter.Value = options.SpeedUnitString;
            speedShortUnitParameter.Value = options.SpeedShortUnitString;
            masterFuelUnitParameter.Value = options.FuelConsumption.MasterUnitString;
            engineerFuelUnitParameter.Value = options.FuelConsumption.EngineerUnitString;

            // If the user key does not exist, userKey is null, every ?. yields null, and ?? falls
            // back to 0. If the key exists but a value name is missing, GetValue returns the
            // default 0 instead.
            using (var userKey = Registry.CurrentUser.OpenSubKey(Constants.RegistryUserKey))
            {
                // The cast unboxes the registry value, so a stored value has to be a DWORD (boxed
                // int). A missing value gives the enum member numbered 0.
                consumptionTypeParam.Value = (ShowConsumptionType) (userKey?.GetValue(ShowFuelConsumptionTypeOptionControl.RegKeyName, 0) ?? 0);
                mapTypeParameter.Value = (ShowMapType)(userKey?.GetValue(ShowMapTypeOptionControl.RegKeyName, 0) ?? 0);
                timeUnitParam.Value = (TimeUnitType) (userKey?.GetValue(TimeUnitOptionControl.RegKeyName, 0) ?? 0);
                consumptionParam.Value = (ShowConsumptionType) (userKey?.GetValue(ShowCommercialFuelConsumptionTypeOptionControl.RegKeyName, 0) ?? 0);
            }
        }

        /// <summary>
        /// BeforePrint handler for table cells in the detailBand2 rows. It gives a cell a top
        /// border only on the first row of a new VoyageItem, so the border marks where each voyage
        /// group starts.
        /// </summary>
        private void ApplyGroupBorders(object sender, CancelEventArgs e)
        {
            var cell = sender as XRTableCell;

            if (cell == null)
                return;

            var idx = detailBand2.CurrentRowIndex;
            // The same cell object prints every row, so the border is cleared first; otherwise a
            // border from an earlier row would carry over.
            cell.Borders = BorderSide.None;
            if (idx <= 0)
            {
                return;
            }

            // Example: if rows 2 and 3 share one VoyageItem and row 4 has another, as compared by
            // !=, then only row 4 gets the top border. Row 0 never gets one.
            if (fleetItems[idx - 1].VoyageItem != fleetItems[idx].VoyageItem)
            {
                cell.Borders = BorderSide.Top;
            }
        }

        /// <summary>
        /// Runs once before the report prints and applies the parameter values to band visibility.
        /// Any parameter value other than Hide, or other than Show for the map, falls into the
        /// branch shown here.
        /// </summary>
        private void FleetStatusReport_BeforePrint(object sender, CancelEventArgs e)
        {
            if ((ShowMapType)mapTypeParameter.Value == ShowMapType.Show)
            {
                reportFooter.Visible = true;
                logoPictureBox.ImageAlignment = ImageAlignment.MiddleCenter;
                // The logo is loaded only while the picture box has no image, so printing the
                // report again does not read the file again.
                if (logoPictureBox.ImageSource == null)
                {
                    // The image is copied into a new Bitmap so the loaded image can be disposed at
                    // the end of the using block. Image.FromFile keeps the file open until the
                    // image is disposed.
                    using (var logo = Image.FromFile(imagePath))
                    {
                        logoPictureBox.ImageSource = new ImageSource(new Bitmap(logo));
                    }
                }
            }
            else
            {
                reportFooter.Visible = false;
            }

            // consumptionParam controls thirdDetailReport, and consumptionTypeParam controls
            // secondDetailReport.
            if (((ShowConsumptionType) consumptionParam.Value) == ShowConsumptionType.Hide)
                thirdDetailReport.Visible = false;
            else
                thirdDetailReport.Visible = true;

            if (((ShowConsumptionType) consumptionTypeParam.Value) == ShowConsumptionType.Hide)
                secondDetailReport.Visible = false;
            else
                secondDetailReport.Visible = true;
        }

        /// <summary>
        /// BeforePrint handler for energy cells. It uses the same voyage-border rule as
        /// ApplyGroupBorders, then builds the text from a fixed prefix, labelTextBuilder and the
        /// value stored in Tag. The tooltip repeats the final text.
        /// </summary>
        private void FormatEnergyCell(object sender, CancelEventArgs e)
        {
            var control = sender as XRControl;

            if (control == null)
                return;

            var idx = detailBand2.CurrentRowIndex;
            control.Borders = BorderSide.None;
            if (idx > 0 && fleetItems[idx - 1].VoyageItem != fleetItems[idx].VoyageItem)
            {
                control.Borders = BorderSide.Top;
            }

            // Tag must be null or a boxed double, or this cast throws. A null value stays null
            // when multiplied by 24, and it prints as nothing after the prefix.
            var fillingValue = (double?)control.Tag;
            // Example: if Tag is 2.5, a Day setting prints 2.5, and any other time unit prints 60.
            if ((TimeUnitType)timeUnitParam.Value == TimeUnitType.Day)
                control.Text = "captured pos " + labelTextBuilder + fillingValue;
            else
                control.Text = "captured pos " + labelTextBuilder + (fillingValue * 24);

            control.ToolTip = control.Text;
        }

        /// <summary>
        /// BeforePrint handler for bunker consumption cells. It converts the PortBunker in Tag with
        /// the flag set to true, prints the amount after "≤ " and labelTextBuilder, and then
        /// applies the voyage border rule.
        /// </summary>
        private void FormatBunkerConsumption(object sender, CancelEventArgs e)
        {
            var control = sender as XRControl;

            if (control == null)
                return;

            var bunker = control.Tag as PortBunker;
            // Returning here leaves the control's text, tooltip and borders as they were for the
            // previous row, because nothing has been reset yet.
            if (bunker == null)
                return;

            // The current row's column is chosen by the control's own name. Example: a control
            // named X reads column BunkerCapabilityX.
            var amount = ConvertConsumptionAmountToDefaultUnit(bunker, (ShowConsumptionType)consumptionTypeParam.Value, true, GetCurrentColumnValue<string>("BunkerCapability" + control.Name));

            // A null or zero amount leaves the cell blank, and the tooltip is blank too.
            if (amount == null || amount == 0)
            {
                control.Text = "";
            }
            else
            {
                control.Text = "≤ " + labelTextBuilder + amount;
            }

            control.ToolTip = control.Text;

            // The border is decided after the text, with the same rule as ApplyGroupBorders: none
            // on row 0, and a top border where the VoyageItem differs from the previous row.
            var idx = detailBand2.CurrentRowIndex;
            control.Borders = BorderSide.None;
            if (idx <= 0)
            {
                return;
            }

            if (fleetItems[idx - 1].VoyageItem != fleetItems[idx].VoyageItem)
            {
                control.Borders = BorderSide.Top;
            }
        }

        /// <summary>
        /// Same steps as FormatBunkerConsumption for ratio cells. The only difference is that false
        /// is passed to ConvertConsumptionAmountToDefaultUnit.
        /// </summary>
        private void FormatBunkerRatio(object sender, CancelEventArgs e)
        {
            var control = sender as XRControl;

            if (control == null)
                return;

            var bunker = control.Tag as PortBunker;
            if (bunker == null)
                return;

            // The third argument, false, is the one difference from FormatBunkerConsumption, which
            // passes true for the same bunker, consumption type and column.
            var amount = ConvertConsumptionAmountToDefaultUnit(bunker, (ShowConsumptionType)consumptionTypeParam.Value, false, GetCurrentColumnValue<string>("BunkerCapability" + control.Name));

            if (amount == null || amount == 0)
            {
                control.Text = "";
            }
            else
            {
                control.Text = "≤ " + labelTextBuilder + amount;
            }

            control.ToolTip = control.Text;

            // As in the other handlers, borders are cleared for every row, and a top border is set
            // only where the VoyageItem changes after row 0.
            var idx = detailBand2.CurrentRowIndex;
            control.Borders = BorderSide.None;
            if (idx <= 0)
            {
                return;
            }

            if (fleetItems[idx - 1].VoyageItem != fleetItems[idx].VoyageItem)
            {
                control.Borders = BorderSide.Top;
            }
        }
    }
}
