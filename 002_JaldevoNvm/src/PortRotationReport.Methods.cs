/*
 * Event handlers that format the cells and borders of a port rotation report, plus disposal of the
 * report's components. The cell formatter walks a cell's port rotation entries, passes each entry
 * and the one before it to GetSeaConsumption, and writes total weight divided by total length
 * using the ratio format parameter. The two border handlers compare the detail report's current
 * row index with the count parameter and check the status line parameter to choose between side
 * borders, no borders and a full box.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Jaldevo.Nvm.Report;
using Jaldevo.Nvm.Types;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System;

public partial class PortRotationReport : XtraReport {
    #region Private Methods

    /// <summary>
    /// Example: two counted segments with DType_FI 100 and 50 and weights 20 and 10 give 30 / 150 =
    /// 0.2, formatted by ratioFormatParameter.
    /// </summary>
    private void FormatPortRotationCell(object sender, CancelEventArgs e) {
        var cell = sender as XRControl;
        if (cell == null) return;
        var portRotations = NvmReportService.GetCellData(cell) as ObservableCollection<PortRotation>;
        if (portRotations == null) return;
        cell.Text = "";
        // Holds the previous entry so each segment runs from it to the current entry; the first
        // entry is paired with null.
        PortRotation lastEntry = null;
        double lenght = 0;
        double weight = 0;
        double segWeight = 0;
        foreach (var entry in portRotations) {
            // Entries with null or non-positive iPoints add nothing, but they still become
            // lastEntry below.
            if (entry.iPoints != null && entry.iPoints > 0) {
                if (entry.obtnCoordPort != entry.iPoints) {
                    if (GetSeaConsumption(lastEntry, entry, NvmReportService.ConvertTag2Int32(string.Format(EmbeddedStringTable.Lookup(18529), cell.Tag)), out segWeight)) {
                        // Length is added only when GetSeaConsumption succeeds, so both sums cover
                        // the same segments.
                        lenght += entry.DType_FI.GetValueOrDefault();
                        weight += segWeight;
                    }
                }
            }

            lastEntry = entry;
        }
        // With no counted length, or with zero weight, the text stays empty and no division
        // happens.
        if (lenght > 0 && weight != 0) {
            cell.Text = string.Format(Convert.ToString(ratioFormatParameter.Value), weight / lenght);
        }
        // Alignment is set even when the text is empty.
        NvmReportService.SetDateTimeAlignment(cell, cell.Text);
    }

    private void RequestParameters(object sender, ParametersRequestEventArgs e) {
        CreateDocument();
    }

    private void ApplyTableCellBorder(object sender, CancelEventArgs e) {
        var cell = sender as XRTableCell;
        if (cell == null) return;
        int lastGroupPort = arrivalDetailReport.CurrentRowIndex;
        int port = (int)countParameter.Value;
        // Only a count of at least 1 that equals the current row index, with status lines set to
        // ALL, removes the borders; every other case keeps left and right borders.
        if (port >= 1 && port == lastGroupPort) {
            var statusLinetype = (ShowStatusLineType)StatusLineParameter.Value;
            if (statusLinetype == ShowStatusLineType.ALL) {
                cell.Borders = BorderSide.None;
                return;
            }
        }
        cell.Borders = BorderSide.Left | BorderSide.Right;
    }

    private void ApplyRowBorder(object sender, CancelEventArgs e) {
        var cell = sender as XRTableCell;
        if (cell == null) return;
        int lastGroupPort = arrivalDetailReport.CurrentRowIndex;
        int port = (int)countParameter.Value;
        if (port >= 1 && port == lastGroupPort) {
            var statusLinetype = (ShowStatusLineType)StatusLineParameter.Value;
            if (statusLinetype == ShowStatusLineType.ALL) {
                var data = arrivalDetailReport.GetCurrentRow() as PortRotation;
                // In that matching case, a row with no equipment gets no borders and any other row
                // gets a full box.
                if (data != null && String.IsNullOrEmpty(data.cEquipment)) {
                    cell.Borders = BorderSide.None;
                    return;
                }
                cell.Borders = BorderSide.All;
                return;
            }
        }
        cell.Borders = BorderSide.Left | BorderSide.Right;
    }
    #endregion Private Methods
    #region Protected Methods

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        // The base class is disposed whether or not components exist.
        base.Dispose(disposing: disposing);
    }

    #endregion Protected Methods
}
