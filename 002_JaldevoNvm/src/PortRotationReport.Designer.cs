using System.ComponentModel;
using System.Text;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

public partial class PortRotationReport : XtraReport
{
    /// <summary>
    /// Report of one voyage's port rotation; the include flags decide whether actual and
    /// forecast times are printed.
    /// </summary>
    public PortRotationReport(Voyage voyage, bool includeActual, bool includeForecast)
    {
        InitializeComponent();
        this.voyage = voyage;
        this.includeActualFlag = includeActual;
        this.includeForecastFlag = includeForecast;
        reportDataSource.DataSource = voyage;
        // The cell formatters read these parameters: the user's units and display choices, and the port the voyage is at.
        ApplyPersonalOptions(OptionManager.Instance.Personal);
        countParameter.Value = GetVoyagePortIndex();
        foreach (XRTableCell cell in new[] { arrivalCell1, arrivalCell2, arrivalCell3, arrivalCell4, arrivalCell5, arrivalCell6 })
            cell.BeforePrint += FormatArrivalCell;
        foreach (XRTableCell cell in new[] { departureCell1, departureCell2, departureCell3, departureCell4, departureCell5, departureCell6, departureCell7, departureCell8, departureCell9, departureCell10 })
            cell.BeforePrint += FormatDepartureCell;
    }

    /// <summary>
    /// Builds every band, table, row, cell, label and parameter of the report and attaches
    /// each to its parent.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.formatBuilder = new StringBuilder();
        this.TimeUnitParameter = new Parameter { Name = "TimeUnitParameter", Visible = false };
        this.RobTypeParameter = new Parameter { Name = "RobTypeParameter", Visible = false };
        this.StatusLineParameter = new Parameter { Name = "StatusLineParameter", Visible = false };
        this.topMarginBand = new TopMarginBand();
        this.bottomMarginBand = new BottomMarginBand();
        this.detailBand = new DetailBand();
        this.titleLabel = new XRLabel();
        this.pageInfo = new XRPageInfo();
        this.voyageDetailReport = new DetailReportBand();
        this.voyageDetailBand = new DetailBand();
        this.reportDataSource = new ObjectDataSource();
        this.arrivalDetailReport = new DetailReportBand();
        this.arrivalDetailBand = new DetailBand();
        this.departureDetailReport = new DetailReportBand();
        this.departureDetailBand = new DetailBand();
        this.headerTable = new XRTable();
        this.headerRow1 = new XRTableRow();
        this.headerCell1 = new XRTableCell();
        this.headerCell2 = new XRTableCell();
        this.headerCell3 = new XRTableCell();
        this.headerCell4 = new XRTableCell();
        this.headerCell5 = new XRTableCell();
        this.headerRow2 = new XRTableRow();
        this.headerCell6 = new XRTableCell();
        this.headerCell7 = new XRTableCell();
        this.headerCell8 = new XRTableCell();
        this.headerCell9 = new XRTableCell();
        this.headerCell10 = new XRTableCell();
        this.voyageTable = new XRTable();
        this.voyageRow1 = new XRTableRow();
        this.voyageCell1 = new XRTableCell();
        this.voyageCell2 = new XRTableCell();
        this.voyageCell3 = new XRTableCell();
        this.voyageCell4 = new XRTableCell();
        this.voyageRow2 = new XRTableRow();
        this.voyageCell5 = new XRTableCell();
        this.voyageCell6 = new XRTableCell();
        this.voyageCell7 = new XRTableCell();
        this.voyageCell8 = new XRTableCell();
        this.portTable = new XRTable();
        this.portRow1 = new XRTableRow();
        this.portCell1 = new XRTableCell();
        this.portCell2 = new XRTableCell();
        this.portCell3 = new XRTableCell();
        this.portRow2 = new XRTableRow();
        this.portCell4 = new XRTableCell();
        this.portCell5 = new XRTableCell();
        this.portCell6 = new XRTableCell();
        this.label1 = new XRLabel();
        this.label2 = new XRLabel();
        this.label3 = new XRLabel();
        this.label4 = new XRLabel();
        this.label5 = new XRLabel();
        this.label6 = new XRLabel();
        this.label7 = new XRLabel();
        this.arrivalTable = new XRTable();
        this.arrivalRow1 = new XRTableRow();
        this.arrivalCell1 = new XRTableCell();
        this.arrivalCell2 = new XRTableCell();
        this.arrivalCell3 = new XRTableCell();
        this.arrivalRow2 = new XRTableRow();
        this.arrivalCell4 = new XRTableCell();
        this.arrivalCell5 = new XRTableCell();
        this.arrivalCell6 = new XRTableCell();
        this.departureTable = new XRTable();
        this.departureRow1 = new XRTableRow();
        this.departureCell1 = new XRTableCell();
        this.departureCell2 = new XRTableCell();
        this.departureCell3 = new XRTableCell();
        this.departureCell4 = new XRTableCell();
        this.departureCell5 = new XRTableCell();
        this.departureRow2 = new XRTableRow();
        this.departureCell6 = new XRTableCell();
        this.departureCell7 = new XRTableCell();
        this.departureCell8 = new XRTableCell();
        this.departureCell9 = new XRTableCell();
        this.departureCell10 = new XRTableCell();
        this.bunkerTable = new XRTable();
        this.bunkerRow1 = new XRTableRow();
        this.bunkerCell1 = new XRTableCell();
        this.bunkerCell2 = new XRTableCell();
        this.bunkerCell3 = new XRTableCell();
        this.bunkerCell4 = new XRTableCell();
        this.bunkerRow2 = new XRTableRow();
        this.bunkerCell5 = new XRTableCell();
        this.bunkerCell6 = new XRTableCell();
        this.bunkerCell7 = new XRTableCell();
        this.bunkerCell8 = new XRTableCell();
        this.label8 = new XRLabel();
        this.label9 = new XRLabel();
        this.label10 = new XRLabel();
        this.label11 = new XRLabel();
        this.summaryTable = new XRTable();
        this.summaryRow = new XRTableRow();
        this.summaryCell1 = new XRTableCell();
        this.summaryCell2 = new XRTableCell();
        this.summaryCell3 = new XRTableCell();
        this.summaryCell4 = new XRTableCell();
        this.summaryCell5 = new XRTableCell();
        this.summaryCell6 = new XRTableCell();
        this.summaryCell7 = new XRTableCell();
        this.summaryCell8 = new XRTableCell();
        this.summaryCell9 = new XRTableCell();
        this.summaryCell10 = new XRTableCell();
        this.summaryCell11 = new XRTableCell();
        this.summaryCell12 = new XRTableCell();
        this.summaryCell13 = new XRTableCell();
        this.summaryCell14 = new XRTableCell();
        this.summaryCell15 = new XRTableCell();
        this.dateFormatParameter = new Parameter { Name = "dateFormatParameter", Visible = false };
        this.timeFormatParameter = new Parameter { Name = "timeFormatParameter", Visible = false };
        this.speedUnitParameter = new Parameter { Name = "speedUnitParameter", Visible = false };
        this.distanceUnitParameter = new Parameter { Name = "distanceUnitParameter", Visible = false };
        this.ratioFormatParameter = new Parameter { Name = "ratioFormatParameter", Visible = false };
        this.fuelUnitParameter = new Parameter { Name = "fuelUnitParameter", Visible = false };
        this.dieselUnitParameter = new Parameter { Name = "dieselUnitParameter", Visible = false };
        this.label12 = new XRLabel();
        this.label13 = new XRLabel();
        this.label14 = new XRLabel();
        this.label15 = new XRLabel();
        this.label16 = new XRLabel();
        this.label17 = new XRLabel();
        this.label18 = new XRLabel();
        this.label19 = new XRLabel();
        this.footerTable = new XRTable();
        this.footerRow1 = new XRTableRow();
        this.footerCell1 = new XRTableCell();
        this.footerCell2 = new XRTableCell();
        this.footerCell3 = new XRTableCell();
        this.footerCell4 = new XRTableCell();
        this.footerCell5 = new XRTableCell();
        this.footerRow2 = new XRTableRow();
        this.footerCell6 = new XRTableCell();
        this.footerCell7 = new XRTableCell();
        this.footerCell8 = new XRTableCell();
        this.footerCell9 = new XRTableCell();
        this.footerCell10 = new XRTableCell();
        this.countParameter = new Parameter { Name = "countParameter", Visible = false };
        this.remarksTable = new XRTable();
        this.remarksRow = new XRTableRow();
        this.remarksCell1 = new XRTableCell();
        this.remarksCell2 = new XRTableCell();
        this.remarksCell3 = new XRTableCell();
        this.remarksCell4 = new XRTableCell();
        this.remarksCell5 = new XRTableCell();
        this.remarksCell6 = new XRTableCell();
        this.remarksCell7 = new XRTableCell();
        this.remarksCell8 = new XRTableCell();
        this.remarksCell9 = new XRTableCell();
        this.remarksCell10 = new XRTableCell();
        this.remarksCell11 = new XRTableCell();
        this.remarksCell12 = new XRTableCell();
        this.remarksCell13 = new XRTableCell();
        this.remarksCell14 = new XRTableCell();
        this.remarksCell15 = new XRTableCell();
        this.remarksCell16 = new XRTableCell();
        this.remarksCell17 = new XRTableCell();
        this.groupPageInfo = new XRPageInfo();
        this.portGroupHeader = new GroupHeaderBand();
        this.portHeaderTable = new XRTable();
        this.portHeaderRow1 = new XRTableRow();
        this.portHeaderCell1 = new XRTableCell();
        this.portHeaderCell2 = new XRTableCell();
        this.portHeaderCell3 = new XRTableCell();
        this.portHeaderCell4 = new XRTableCell();
        this.portHeaderCell5 = new XRTableCell();
        this.portHeaderCell6 = new XRTableCell();
        this.portHeaderCell7 = new XRTableCell();
        this.portHeaderCell8 = new XRTableCell();
        this.portHeaderRow2 = new XRTableRow();
        this.portHeaderCell9 = new XRTableCell();
        this.portHeaderCell10 = new XRTableCell();
        this.portHeaderCell11 = new XRTableCell();
        this.portHeaderCell12 = new XRTableCell();
        this.portHeaderCell13 = new XRTableCell();
        this.portHeaderCell14 = new XRTableCell();
        this.portHeaderCell15 = new XRTableCell();
        this.portHeaderCell16 = new XRTableCell();
        this.portHeaderCell17 = new XRTableCell();
        this.portHeaderCell18 = new XRTableCell();
        this.portHeaderCell19 = new XRTableCell();
        this.portHeaderCell20 = new XRTableCell();
        this.portHeaderCell21 = new XRTableCell();
        this.portHeaderCell22 = new XRTableCell();
        this.portHeaderCell23 = new XRTableCell();
        this.label20 = new XRLabel();
        this.voyageGroupHeader = new GroupHeaderBand();
        this.label21 = new XRLabel();
        this.voyageHeaderTable = new XRTable();
        this.voyageHeaderRow1 = new XRTableRow();
        this.voyageHeaderCell1 = new XRTableCell();
        this.voyageHeaderCell2 = new XRTableCell();
        this.voyageHeaderCell3 = new XRTableCell();
        this.voyageHeaderCell4 = new XRTableCell();
        this.voyageHeaderCell5 = new XRTableCell();
        this.voyageHeaderRow2 = new XRTableRow();
        this.voyageHeaderCell6 = new XRTableCell();
        this.voyageHeaderCell7 = new XRTableCell();
        this.voyageHeaderCell8 = new XRTableCell();
        this.voyageHeaderCell9 = new XRTableCell();
        this.voyageHeaderCell10 = new XRTableCell();
        this.voyageHeaderCell11 = new XRTableCell();
        this.voyageHeaderCell12 = new XRTableCell();
        this.voyageHeaderCell13 = new XRTableCell();
        this.voyageHeaderCell14 = new XRTableCell();
        this.voyageHeaderCell15 = new XRTableCell();
        this.voyageHeaderCell16 = new XRTableCell();
        this.voyageHeaderCell17 = new XRTableCell();
        this.voyageHeaderCell18 = new XRTableCell();
        this.voyageHeaderCell19 = new XRTableCell();
        this.voyageHeaderCell20 = new XRTableCell();
        this.voyageHeaderCell21 = new XRTableCell();
        this.voyageHeaderCell22 = new XRTableCell();
        this.bunkerDetailReport = new DetailReportBand();
        this.bunkerDetailBand = new DetailBand();
        this.label22 = new XRLabel();
        this.label23 = new XRLabel();
        this.label24 = new XRLabel();
        this.label25 = new XRLabel();
        this.label26 = new XRLabel();
        this.label27 = new XRLabel();
        this.label28 = new XRLabel();
        this.label29 = new XRLabel();
        this.bunkerDetailTable = new XRTable();
        this.bunkerDetailRow1 = new XRTableRow();
        this.bunkerDetailCell1 = new XRTableCell();
        this.bunkerDetailCell2 = new XRTableCell();
        this.bunkerDetailCell3 = new XRTableCell();
        this.bunkerDetailCell4 = new XRTableCell();
        this.bunkerDetailCell5 = new XRTableCell();
        this.bunkerDetailCell6 = new XRTableCell();
        this.bunkerDetailRow2 = new XRTableRow();
        this.bunkerDetailCell7 = new XRTableCell();
        this.bunkerDetailCell8 = new XRTableCell();
        this.bunkerDetailCell9 = new XRTableCell();
        this.bunkerDetailCell10 = new XRTableCell();
        this.bunkerDetailCell11 = new XRTableCell();
        this.bunkerDetailCell12 = new XRTableCell();
        this.bunkerDetailRow3 = new XRTableRow();
        this.bunkerDetailCell13 = new XRTableCell();
        this.bunkerDetailCell14 = new XRTableCell();
        this.bunkerDetailCell15 = new XRTableCell();
        this.bunkerDetailCell16 = new XRTableCell();
        this.bunkerDetailCell17 = new XRTableCell();
        this.bunkerDetailRow4 = new XRTableRow();
        this.bunkerDetailCell18 = new XRTableCell();
        this.bunkerDetailCell19 = new XRTableCell();
        this.bunkerDetailCell20 = new XRTableCell();
        this.bunkerDetailCell21 = new XRTableCell();
        this.bunkerDetailCell22 = new XRTableCell();
        this.bunkerDetailCell23 = new XRTableCell();
        this.label30 = new XRLabel();
        this.label31 = new XRLabel();
        this.label32 = new XRLabel();
        this.additionalCell = new XRTableCell();

        this.headerTable.Rows.Add(this.headerRow1);
        this.headerRow1.Cells.Add(this.headerCell1);
        this.headerRow1.Cells.Add(this.headerCell2);
        this.headerRow1.Cells.Add(this.headerCell3);
        this.headerRow1.Cells.Add(this.headerCell4);
        this.headerRow1.Cells.Add(this.headerCell5);
        this.headerTable.Rows.Add(this.headerRow2);
        this.headerRow2.Cells.Add(this.headerCell6);
        this.headerRow2.Cells.Add(this.headerCell7);
        this.headerRow2.Cells.Add(this.headerCell8);
        this.headerRow2.Cells.Add(this.headerCell9);
        this.headerRow2.Cells.Add(this.headerCell10);
        this.voyageTable.Rows.Add(this.voyageRow1);
        this.voyageRow1.Cells.Add(this.voyageCell1);
        this.voyageRow1.Cells.Add(this.voyageCell2);
        this.voyageRow1.Cells.Add(this.voyageCell3);
        this.voyageRow1.Cells.Add(this.voyageCell4);
        this.voyageTable.Rows.Add(this.voyageRow2);
        this.voyageRow2.Cells.Add(this.voyageCell5);
        this.voyageRow2.Cells.Add(this.voyageCell6);
        this.voyageRow2.Cells.Add(this.voyageCell7);
        this.voyageRow2.Cells.Add(this.voyageCell8);
        this.portTable.Rows.Add(this.portRow1);
        this.portRow1.Cells.Add(this.portCell1);
        this.portRow1.Cells.Add(this.portCell2);
        this.portRow1.Cells.Add(this.portCell3);
        this.portTable.Rows.Add(this.portRow2);
        this.portRow2.Cells.Add(this.portCell4);
        this.portRow2.Cells.Add(this.portCell5);
        this.portRow2.Cells.Add(this.portCell6);
        this.arrivalTable.Rows.Add(this.arrivalRow1);
        this.arrivalRow1.Cells.Add(this.arrivalCell1);
        this.arrivalRow1.Cells.Add(this.arrivalCell2);
        this.arrivalRow1.Cells.Add(this.arrivalCell3);
        this.arrivalTable.Rows.Add(this.arrivalRow2);
        this.arrivalRow2.Cells.Add(this.arrivalCell4);
        this.arrivalRow2.Cells.Add(this.arrivalCell5);
        this.arrivalRow2.Cells.Add(this.arrivalCell6);
        this.departureTable.Rows.Add(this.departureRow1);
        this.departureRow1.Cells.Add(this.departureCell1);
        this.departureRow1.Cells.Add(this.departureCell2);
        this.departureRow1.Cells.Add(this.departureCell3);
        this.departureRow1.Cells.Add(this.departureCell4);
        this.departureRow1.Cells.Add(this.departureCell5);
        this.departureTable.Rows.Add(this.departureRow2);
        this.departureRow2.Cells.Add(this.departureCell6);
        this.departureRow2.Cells.Add(this.departureCell7);
        this.departureRow2.Cells.Add(this.departureCell8);
        this.departureRow2.Cells.Add(this.departureCell9);
        this.departureRow2.Cells.Add(this.departureCell10);
        this.bunkerTable.Rows.Add(this.bunkerRow1);
        this.bunkerRow1.Cells.Add(this.bunkerCell1);
        this.bunkerRow1.Cells.Add(this.bunkerCell2);
        this.bunkerRow1.Cells.Add(this.bunkerCell3);
        this.bunkerRow1.Cells.Add(this.bunkerCell4);
        this.bunkerTable.Rows.Add(this.bunkerRow2);
        this.bunkerRow2.Cells.Add(this.bunkerCell5);
        this.bunkerRow2.Cells.Add(this.bunkerCell6);
        this.bunkerRow2.Cells.Add(this.bunkerCell7);
        this.bunkerRow2.Cells.Add(this.bunkerCell8);
        this.summaryTable.Rows.Add(this.summaryRow);
        this.summaryRow.Cells.Add(this.summaryCell1);
        this.summaryRow.Cells.Add(this.summaryCell2);
        this.summaryRow.Cells.Add(this.summaryCell3);
        this.summaryRow.Cells.Add(this.summaryCell4);
        this.summaryRow.Cells.Add(this.summaryCell5);
        this.summaryRow.Cells.Add(this.summaryCell6);
        this.summaryRow.Cells.Add(this.summaryCell7);
        this.summaryRow.Cells.Add(this.summaryCell8);
        this.summaryRow.Cells.Add(this.summaryCell9);
        this.summaryRow.Cells.Add(this.summaryCell10);
        this.summaryRow.Cells.Add(this.summaryCell11);
        this.summaryRow.Cells.Add(this.summaryCell12);
        this.summaryRow.Cells.Add(this.summaryCell13);
        this.summaryRow.Cells.Add(this.summaryCell14);
        this.summaryRow.Cells.Add(this.summaryCell15);
        this.footerTable.Rows.Add(this.footerRow1);
        this.footerRow1.Cells.Add(this.footerCell1);
        this.footerRow1.Cells.Add(this.footerCell2);
        this.footerRow1.Cells.Add(this.footerCell3);
        this.footerRow1.Cells.Add(this.footerCell4);
        this.footerRow1.Cells.Add(this.footerCell5);
        this.footerTable.Rows.Add(this.footerRow2);
        this.footerRow2.Cells.Add(this.footerCell6);
        this.footerRow2.Cells.Add(this.footerCell7);
        this.footerRow2.Cells.Add(this.footerCell8);
        this.footerRow2.Cells.Add(this.footerCell9);
        this.footerRow2.Cells.Add(this.footerCell10);
        this.remarksTable.Rows.Add(this.remarksRow);
        this.remarksRow.Cells.Add(this.remarksCell1);
        this.remarksRow.Cells.Add(this.remarksCell2);
        this.remarksRow.Cells.Add(this.remarksCell3);
        this.remarksRow.Cells.Add(this.remarksCell4);
        this.remarksRow.Cells.Add(this.remarksCell5);
        this.remarksRow.Cells.Add(this.remarksCell6);
        this.remarksRow.Cells.Add(this.remarksCell7);
        this.remarksRow.Cells.Add(this.remarksCell8);
        this.remarksRow.Cells.Add(this.remarksCell9);
        this.remarksRow.Cells.Add(this.remarksCell10);
        this.remarksRow.Cells.Add(this.remarksCell11);
        this.remarksRow.Cells.Add(this.remarksCell12);
        this.remarksRow.Cells.Add(this.remarksCell13);
        this.remarksRow.Cells.Add(this.remarksCell14);
        this.remarksRow.Cells.Add(this.remarksCell15);
        this.remarksRow.Cells.Add(this.remarksCell16);
        this.remarksRow.Cells.Add(this.remarksCell17);
        this.portHeaderTable.Rows.Add(this.portHeaderRow1);
        this.portHeaderRow1.Cells.Add(this.portHeaderCell1);
        this.portHeaderRow1.Cells.Add(this.portHeaderCell2);
        this.portHeaderRow1.Cells.Add(this.portHeaderCell3);
        this.portHeaderRow1.Cells.Add(this.portHeaderCell4);
        this.portHeaderRow1.Cells.Add(this.portHeaderCell5);
        this.portHeaderRow1.Cells.Add(this.portHeaderCell6);
        this.portHeaderRow1.Cells.Add(this.portHeaderCell7);
        this.portHeaderRow1.Cells.Add(this.portHeaderCell8);
        this.portHeaderTable.Rows.Add(this.portHeaderRow2);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell9);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell10);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell11);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell12);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell13);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell14);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell15);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell16);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell17);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell18);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell19);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell20);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell21);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell22);
        this.portHeaderRow2.Cells.Add(this.portHeaderCell23);
        this.voyageHeaderTable.Rows.Add(this.voyageHeaderRow1);
        this.voyageHeaderRow1.Cells.Add(this.voyageHeaderCell1);
        this.voyageHeaderRow1.Cells.Add(this.voyageHeaderCell2);
        this.voyageHeaderRow1.Cells.Add(this.voyageHeaderCell3);
        this.voyageHeaderRow1.Cells.Add(this.voyageHeaderCell4);
        this.voyageHeaderRow1.Cells.Add(this.voyageHeaderCell5);
        this.voyageHeaderTable.Rows.Add(this.voyageHeaderRow2);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell6);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell7);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell8);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell9);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell10);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell11);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell12);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell13);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell14);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell15);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell16);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell17);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell18);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell19);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell20);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell21);
        this.voyageHeaderRow2.Cells.Add(this.voyageHeaderCell22);
        this.bunkerDetailTable.Rows.Add(this.bunkerDetailRow1);
        this.bunkerDetailRow1.Cells.Add(this.bunkerDetailCell1);
        this.bunkerDetailRow1.Cells.Add(this.bunkerDetailCell2);
        this.bunkerDetailRow1.Cells.Add(this.bunkerDetailCell3);
        this.bunkerDetailRow1.Cells.Add(this.bunkerDetailCell4);
        this.bunkerDetailRow1.Cells.Add(this.bunkerDetailCell5);
        this.bunkerDetailRow1.Cells.Add(this.bunkerDetailCell6);
        this.bunkerDetailTable.Rows.Add(this.bunkerDetailRow2);
        this.bunkerDetailRow2.Cells.Add(this.bunkerDetailCell7);
        this.bunkerDetailRow2.Cells.Add(this.bunkerDetailCell8);
        this.bunkerDetailRow2.Cells.Add(this.bunkerDetailCell9);
        this.bunkerDetailRow2.Cells.Add(this.bunkerDetailCell10);
        this.bunkerDetailRow2.Cells.Add(this.bunkerDetailCell11);
        this.bunkerDetailRow2.Cells.Add(this.bunkerDetailCell12);
        this.bunkerDetailTable.Rows.Add(this.bunkerDetailRow3);
        this.bunkerDetailRow3.Cells.Add(this.bunkerDetailCell13);
        this.bunkerDetailRow3.Cells.Add(this.bunkerDetailCell14);
        this.bunkerDetailRow3.Cells.Add(this.bunkerDetailCell15);
        this.bunkerDetailRow3.Cells.Add(this.bunkerDetailCell16);
        this.bunkerDetailRow3.Cells.Add(this.bunkerDetailCell17);
        this.bunkerDetailTable.Rows.Add(this.bunkerDetailRow4);
        this.bunkerDetailRow4.Cells.Add(this.bunkerDetailCell18);
        this.bunkerDetailRow4.Cells.Add(this.bunkerDetailCell19);
        this.bunkerDetailRow4.Cells.Add(this.bunkerDetailCell20);
        this.bunkerDetailRow4.Cells.Add(this.bunkerDetailCell21);
        this.bunkerDetailRow4.Cells.Add(this.bunkerDetailCell22);
        this.bunkerDetailRow4.Cells.Add(this.bunkerDetailCell23);
        this.bunkerDetailRow4.Cells.Add(this.additionalCell);

        // Cells print fields of the voyage (detail band) or of its port rotation in the row (detail reports); the
        // captions stay empty. The arrival and departure formatters write their text from the Tag.
        Bind("Text", new XRControl[] { this.titleLabel, this.headerCell6, this.headerCell7, this.headerCell8, this.headerCell9, this.headerCell10 },
            "[Name]", "[VesselName]", "[VoyageNumber]", "[Type]", "[Status]", "[CreatedDate]");
        Bind("Text", new XRControl[] { this.voyageCell1, this.voyageCell2, this.voyageCell3, this.voyageCell4, this.voyageCell5, this.voyageCell6, this.voyageCell7, this.voyageCell8 },
            "[PortType]", "[Distance]", "[EcaDistance]", "[Speed]", "[SpeedType]", "[SeaDays]", "[PortDays]", "[DelayDays]");
        Bind("Tag", new XRControl[] { this.arrivalCell1 }, "[Port]");
        Bind("Text", new XRControl[] { this.arrivalCell2, this.arrivalCell3, this.arrivalCell4, this.arrivalCell5, this.arrivalCell6 },
            "[ArrivalDate]", "[DepartureDate]", "[Port.UnLocode]", "[Port.Latitude]", "[Port.Longitude]");
        Bind("Tag", new XRControl[] { this.departureCell1, this.departureCell2, this.departureCell3, this.departureCell4, this.departureCell5, this.departureCell6, this.departureCell7, this.departureCell8, this.departureCell9, this.departureCell10 },
            "[Bunker]");
        // Bunker figures of the port call, each the total over its bunker types.
        Bind("Text", new XRControl[] { this.bunkerDetailCell1, this.bunkerDetailCell2, this.bunkerDetailCell3, this.bunkerDetailCell4, this.bunkerDetailCell5, this.bunkerDetailCell6, this.bunkerDetailCell7, this.bunkerDetailCell8, this.bunkerDetailCell9, this.bunkerDetailCell10, this.bunkerDetailCell11, this.bunkerDetailCell12, this.bunkerDetailCell13, this.bunkerDetailCell14, this.bunkerDetailCell15, this.bunkerDetailCell16, this.bunkerDetailCell17, this.bunkerDetailCell18, this.bunkerDetailCell19, this.bunkerDetailCell20, this.bunkerDetailCell21, this.bunkerDetailCell22, this.bunkerDetailCell23, this.additionalCell },
            "[Bunker.ArrivalRob.Total]", "[Bunker.ArrivalActualRob.Total]", "[Bunker.ArrivalEstimatedRob.Total]", "[Bunker.DepartureRob.Total]", "[Bunker.DepartureActualRob.Total]", "[Bunker.DepartureEstimatedRob.Total]",
            "[Bunker.ArrivalTotalConsumptions.Total]", "[Bunker.ArrivalLadenConsumptions.Total]", "[Bunker.ArrivalBallastConsumptions.Total]", "[Bunker.DepartureTotalConsumptions.Total]", "[Bunker.DepartureLadenConsumptions.Total]", "[Bunker.DepartureBallastConsumptions.Total]",
            "[Bunker.ArrivalTotalRobs.Total]", "[Bunker.ArrivalLadenRobs.Total]", "[Bunker.ArrivalBallastRobs.Total]", "[Bunker.DepartureTotalRobs.Total]", "[Bunker.DepartureLadenRobs.Total]",
            "[Bunker.DepartureBallastRobs.Total]", "[Bunker.SupplyQuantities.Total]", "[Bunker.DeliveryQuantities.Total]", "[Bunker.ArrivalDifferenceRob.Total]", "[Bunker.DepartureDifferenceRob.Total]", "[PurchaseBunkers.Total]", "[ConsumedBunkers.Total]");

        this.detailBand.Controls.AddRange(new XRControl[] { this.titleLabel, this.pageInfo, this.headerTable, this.portTable, this.label1, this.label2, this.label3, this.label4, this.label5, this.label6, this.label7, this.bunkerTable, this.label8, this.label9, this.label10, this.label11, this.summaryTable, this.label12, this.label13, this.label14, this.label15, this.label16, this.label17, this.label18, this.label19, this.footerTable, this.remarksTable, this.groupPageInfo });
        this.voyageDetailBand.Controls.AddRange(new XRControl[] { this.voyageTable });
        this.arrivalDetailBand.Controls.AddRange(new XRControl[] { this.arrivalTable });
        this.departureDetailBand.Controls.AddRange(new XRControl[] { this.departureTable });
        this.portGroupHeader.Controls.AddRange(new XRControl[] { this.portHeaderTable, this.label20 });
        this.voyageGroupHeader.Controls.AddRange(new XRControl[] { this.label21, this.voyageHeaderTable });
        this.bunkerDetailBand.Controls.AddRange(new XRControl[] { this.label22, this.label23, this.label24, this.label25, this.label26, this.label27, this.label28, this.label29, this.bunkerDetailTable, this.label30, this.label31, this.label32 });

        this.voyageDetailReport.Bands.AddRange(new Band[] { this.voyageGroupHeader, this.voyageDetailBand });
        this.arrivalDetailReport.Bands.AddRange(new Band[] { this.portGroupHeader, this.arrivalDetailBand });
        this.departureDetailReport.Bands.Add(this.departureDetailBand);
        this.bunkerDetailReport.Bands.Add(this.bunkerDetailBand);
        this.Bands.AddRange(new Band[] { this.topMarginBand, this.detailBand, this.voyageDetailReport, this.arrivalDetailReport, this.departureDetailReport, this.bunkerDetailReport, this.bottomMarginBand });
        this.Parameters.AddRange(new Parameter[] { this.TimeUnitParameter, this.RobTypeParameter, this.StatusLineParameter, this.dateFormatParameter, this.timeFormatParameter, this.speedUnitParameter, this.distanceUnitParameter, this.ratioFormatParameter, this.fuelUnitParameter, this.dieselUnitParameter, this.countParameter });
        this.DataSource = this.reportDataSource;
        foreach (DetailReportBand detailReport in new[] { this.voyageDetailReport, this.arrivalDetailReport, this.departureDetailReport, this.bunkerDetailReport })
        {
            detailReport.DataSource = this.reportDataSource;
            detailReport.DataMember = "PortRotations";
        }
        this.ParametersRequestSubmit += this.RequestParameters;
        // ToggleRobBand shows or hides the departure band by the ROB type setting.
        this.departureDetailReport.BeforePrint += this.ToggleRobBand;
    }

    /// <summary>
    /// Binds each control's property to the expression at its position (one expression: to that one), set before it prints.
    /// </summary>
    private static void Bind(string propertyName, XRControl[] controls, params string[] expressions)
    {
        for (int i = 0; i < controls.Length; i++)
            controls[i].ExpressionBindings.Add(new ExpressionBinding("BeforePrint", propertyName, expressions.Length == 1 ? expressions[0] : expressions[i]));
    }

    /// <summary>
    /// Departure quantity of one bunker type under the selected ROB type; 0 when the type has
    /// no entry (printed as a blank cell).
    /// </summary>
    private double GetCalcValue(PortBunker portBunker, int bunkerType)
    {
        double value = GetDepartureRob(portBunker, bunkerType);
        return value < 0 ? 0.0 : value;
    }
}
