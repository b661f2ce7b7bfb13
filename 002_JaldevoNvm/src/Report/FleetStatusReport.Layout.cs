/*
 * Builds the whole printed layout of a landscape A4 DevExpress report in code. The constructor
 * calls BuildReportLayout, which creates every band, label, table, row, cell and parameter,
 * configures them, and then assembles them into the report's Bands, Parameters and StyleSheet
 * collections. The main detail band holds the title, summary captions, page info and a two-row
 * header table. Three DetailReportBand sections follow, and each pairs a one-row data table with a
 * group header whose multi-row table gives that data's column headings. Most names, captions,
 * sizes and positions are read through EmbeddedStringTable.Lookup and ConstantTable. Cell content
 * comes from ExpressionBinding entries, and per-cell BeforePrint handlers run at print time.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace Jaldevo.Nvm.Report
{
    public partial class FleetStatusReport : XtraReport
    {
        /// <summary>
        /// Layout construction is the constructor's only work. No control field has a value before
        /// BuildReportLayout runs, so any code that later touches this instance relies on this call
        /// having completed.
        /// </summary>
        public FleetStatusReport()
        {
            this.BuildReportLayout();
        }

        /// <summary>
        /// Raised when the user submits values in the parameters panel. It only writes each
        /// parameter's Name to the debug listeners and changes no report state. Debug.WriteLine is
        /// conditional on the DEBUG symbol, so in a release build the loop still runs but its body
        /// is compiled out and nothing observable happens.
        /// </summary>
        private void FleetStatusReport_ParametersRequestSubmit(object sender, DevExpress.XtraReports.Parameters.ParametersRequestEventArgs e)
        {
            // Walks Parameters by index in the order of the AddRange near the end of
            // BuildReportLayout. With the seven parameters added there, i runs from 0 to 6, and
            // index 4 is titleParameter.
            for (int i = 0; i < this.Parameters.Count; i++) 
            { 
                System.Diagnostics.Debug.WriteLine(this.Parameters[i].Name); 
            }
        }

        /// <summary>
        /// Works in three phases: create every object, configure them between BeginInit and
        /// EndInit, then attach bands, parameters and styles to the report. A parent's Controls,
        /// Rows or Cells list may name a child whose own block comes later, because every field
        /// already exists by then. Configuration blocks can therefore be reordered. A creation
        /// line, however, must stay ahead of the first block that uses its field, or that block
        /// would reference a field that is still null.
        /// </summary>
        private void BuildReportLayout()
        {
            // Each field created in this run is the single instance that a later AddRange hands to
            // its parent. So the field name identifies exactly the object that ends up on the
            // page, and replacing a field after it has been added would not change the layout.
            this.topMarginBand = new TopMarginBand();
            this.bottomMarginBand = new BottomMarginBand();
            // footerPageInfo is created next to the margin bands because the bottom margin band is
            // its parent. pageInfo, created further down, is the similar control placed in the
            // main detail band.
            this.footerPageInfo = new XRPageInfo();
            this.detailBand = new DetailBand();
            this.summaryLabel3 = new XRLabel();
            this.summaryLabel4 = new XRLabel();
            this.summaryLabel1 = new XRLabel();
            this.summaryLabel2 = new XRLabel();
            // The title, the four summary labels, pageInfo and headerTable created in this stretch
            // all become children of detailBand. They are positioned within that band, not within
            // the page.
            this.titleLabel = new XRLabel();
            this.pageInfo = new XRPageInfo();
            // headerTable has two rows of five cells each. Both rows use the same column weights,
            // so their columns line up.
            this.headerTable = new XRTable();
            this.headerRow1 = new XRTableRow();
            this.headerCell1 = new XRTableCell();
            this.headerCell2 = new XRTableCell();
            this.headerCell3 = new XRTableCell();
            this.headerCell4 = new XRTableCell();
            this.headerCell5 = new XRTableCell();
            this.headerRow2 = new XRTableRow();
            this.headerRow2Cell1 = new XRTableCell();
            this.headerRow2Cell2 = new XRTableCell();
            this.headerRow2Cell3 = new XRTableCell();
            this.headerRow2Cell4 = new XRTableCell();
            this.headerRow2Cell5 = new XRTableCell();
            // Seven parameters are created in this run and the two that follow the third group
            // table. All seven are added to Parameters together at the end, and that AddRange
            // fixes their panel order.
            this.appVersionParameter = new Parameter();
            this.distanceUnitParameter = new Parameter();
            this.speedUnitParameter = new Parameter();
            this.speedShortUnitParameter = new Parameter();
            // labelStyle is the only XRControlStyle created here. It is registered through
            // StyleSheet.AddRange at the end of the method.
            this.labelStyle = new XRControlStyle();
            this.titleParameter = new Parameter();
            // detailBand2 is the first of the three detail report sections. Its detail band and
            // group header are created on the next lines and linked to it through its own
            // Bands.AddRange, not the report's.
            this.detailBand2 = new DetailReportBand();
            this.vesselDetailBand = new DetailBand();
            this.vesselTable = new XRTable();
            this.vesselRow = new XRTableRow();
            this.vesselCell1 = new XRTableCell();
            this.vesselCell2 = new XRTableCell();
            this.vesselCell3 = new XRTableCell();
            this.vesselCell4 = new XRTableCell();
            this.vesselCell5 = new XRTableCell();
            this.vesselCell6 = new XRTableCell();
            this.vesselCell7 = new XRTableCell();
            this.vesselCell8 = new XRTableCell();
            // groupHeader2 belongs to detailBand2. Its table groupTable2 has two heading rows,
            // five cells above eight, and those eight sit over the eight vesselRow columns.
            this.groupHeader2 = new GroupHeaderBand();
            this.groupLabel2 = new XRLabel();
            this.groupTable2 = new XRTable();
            this.groupRow2A = new XRTableRow();
            this.groupRow2ACell1 = new XRTableCell();
            this.groupRow2ACell2 = new XRTableCell();
            this.groupRow2ACell3 = new XRTableCell();
            this.groupRow2ACell4 = new XRTableCell();
            this.groupRow2ACell5 = new XRTableCell();
            this.groupRow2B = new XRTableRow();
            this.groupRow2BCell1 = new XRTableCell();
            this.groupRow2BCell2 = new XRTableCell();
            this.groupRow2BCell3 = new XRTableCell();
            this.groupRow2BCell4 = new XRTableCell();
            this.groupRow2BCell5 = new XRTableCell();
            this.groupRow2BCell6 = new XRTableCell();
            this.groupRow2BCell7 = new XRTableCell();
            this.groupRow2BCell8 = new XRTableCell();
            // reportFooter is created between the first and second detail sections but is
            // configured and attached like any other band. Creation order has no effect on where
            // it prints.
            this.reportFooter = new ReportFooterBand();
            this.detailLabel = new XRLabel();
            this.logoPictureBox = new XRPictureBox();
            // secondDetailReport and thirdDetailReport have the same structure: a one-row,
            // thirteen-cell data table plus a group header with a three-row heading table. They
            // differ mainly in the BeforePrint handlers on their data cells.
            this.secondDetailReport = new DetailReportBand();
            this.secondDetailBand = new DetailBand();
            this.detailTable = new XRTable();
            this.detailRow = new XRTableRow();
            this.detailCell1 = new XRTableCell();
            this.detailCell2 = new XRTableCell();
            this.detailCell3 = new XRTableCell();
            this.detailCell4 = new XRTableCell();
            this.detailCell5 = new XRTableCell();
            this.detailCell6 = new XRTableCell();
            this.detailCell7 = new XRTableCell();
            this.detailCell8 = new XRTableCell();
            this.detailCell9 = new XRTableCell();
            this.detailCell10 = new XRTableCell();
            this.detailCell11 = new XRTableCell();
            this.detailCell12 = new XRTableCell();
            this.detailCell13 = new XRTableCell();
            // groupHeader3 is the group header of secondDetailReport. Its table's last row has
            // thirteen cells to match detailRow.
            this.groupHeader3 = new GroupHeaderBand();
            this.groupLabel3 = new XRLabel();
            this.groupTable3 = new XRTable();
            this.groupRow3A = new XRTableRow();
            this.groupRow3ACell1 = new XRTableCell();
            this.groupRow3ACell2 = new XRTableCell();
            this.groupRow3ACell3 = new XRTableCell();
            this.groupRow3B = new XRTableRow();
            this.groupRow3BCell1 = new XRTableCell();
            this.groupRow3BCell2 = new XRTableCell();
            this.groupRow3BCell3 = new XRTableCell();
            this.groupRow3BCell4 = new XRTableCell();
            this.groupRow3BCell5 = new XRTableCell();
            this.groupRow3BCell6 = new XRTableCell();
            this.groupRow3BCell7 = new XRTableCell();
            this.groupRow3C = new XRTableRow();
            this.groupRow3CCell1 = new XRTableCell();
            this.groupRow3CCell2 = new XRTableCell();
            this.groupRow3CCell3 = new XRTableCell();
            this.groupRow3CCell4 = new XRTableCell();
            this.groupRow3CCell5 = new XRTableCell();
            this.groupRow3CCell6 = new XRTableCell();
            this.groupRow3CCell7 = new XRTableCell();
            this.groupRow3CCell8 = new XRTableCell();
            this.groupRow3CCell9 = new XRTableCell();
            this.groupRow3CCell10 = new XRTableCell();
            this.groupRow3CCell11 = new XRTableCell();
            this.groupRow3CCell12 = new XRTableCell();
            this.groupRow3CCell13 = new XRTableCell();
            // These two fuel-unit parameters are created after the second detail section, but
            // their position in the Parameters list, not creation order, decides where they appear
            // in the panel.
            this.masterFuelUnitParameter = new Parameter();
            this.engineerFuelUnitParameter = new Parameter();
            // thirdDetailReport holds footerTable and groupHeader1. The names say footer, but this
            // is an ordinary detail report section with its own group header.
            this.thirdDetailReport = new DetailReportBand();
            this.thirdDetailBand = new DetailBand();
            this.footerTable = new XRTable();
            this.footerRow = new XRTableRow();
            this.footerCell1 = new XRTableCell();
            this.footerCell2 = new XRTableCell();
            this.footerCell3 = new XRTableCell();
            this.footerCell4 = new XRTableCell();
            this.footerCell5 = new XRTableCell();
            this.footerCell6 = new XRTableCell();
            this.footerCell7 = new XRTableCell();
            this.footerCell8 = new XRTableCell();
            this.footerCell9 = new XRTableCell();
            this.footerCell10 = new XRTableCell();
            this.footerCell11 = new XRTableCell();
            this.footerCell12 = new XRTableCell();
            this.footerCell13 = new XRTableCell();
            // groupHeader1 and its table groupTable1 mirror groupHeader3 cell for cell. The
            // differences are the caption texts, the row C heading texts and the label handler.
            this.groupHeader1 = new GroupHeaderBand();
            this.groupLabel1 = new XRLabel();
            this.groupTable1 = new XRTable();
            this.groupRow1A = new XRTableRow();
            this.groupRow1ACell1 = new XRTableCell();
            this.groupRow1ACell2 = new XRTableCell();
            this.groupRow1ACell3 = new XRTableCell();
            this.groupRow1B = new XRTableRow();
            this.groupRow1BCell1 = new XRTableCell();
            this.groupRow1BCell2 = new XRTableCell();
            this.groupRow1BCell3 = new XRTableCell();
            this.groupRow1BCell4 = new XRTableCell();
            this.groupRow1BCell5 = new XRTableCell();
            this.groupRow1BCell6 = new XRTableCell();
            this.groupRow1BCell7 = new XRTableCell();
            this.groupRow1C = new XRTableRow();
            this.groupRow1CCell1 = new XRTableCell();
            this.groupRow1CCell2 = new XRTableCell();
            this.groupRow1CCell3 = new XRTableCell();
            this.groupRow1CCell4 = new XRTableCell();
            this.groupRow1CCell5 = new XRTableCell();
            this.groupRow1CCell6 = new XRTableCell();
            this.groupRow1CCell7 = new XRTableCell();
            this.groupRow1CCell8 = new XRTableCell();
            this.groupRow1CCell9 = new XRTableCell();
            this.groupRow1CCell10 = new XRTableCell();
            this.groupRow1CCell11 = new XRTableCell();
            this.groupRow1CCell12 = new XRTableCell();
            // Last creation line. After this, all property setting happens between the
            // ISupportInitialize.BeginInit calls that follow and the EndInit calls at the very end
            // of the method.
            this.groupRow1CCell13 = new XRTableCell();
            ((ISupportInitialize)this.headerTable).BeginInit();
            ((ISupportInitialize)this.vesselTable).BeginInit();
            ((ISupportInitialize)this.groupTable2).BeginInit();
            ((ISupportInitialize)this.detailTable).BeginInit();
            ((ISupportInitialize)this.groupTable3).BeginInit();
            ((ISupportInitialize)this.footerTable).BeginInit();
            ((ISupportInitialize)this.groupTable1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // topMarginBand
            this.topMarginBand.HeightF = ConstantTable.qnu(0);
            // The BeginInit calls just above defer the tables' and the report's layout
            // recalculation until the matching EndInit calls. Row and cell sizes derived from
            // Weight are therefore resolved once, after all cells exist. The top margin height
            // uses qnu(0), the same constant as the bottom margin height and titleLabel's height,
            // so changing that constant changes all three.
            this.topMarginBand.Name = EmbeddedStringTable.Lookup(15839);
            // bottomMarginBand
            this.bottomMarginBand.Controls.AddRange(new XRControl[] { this.footerPageInfo });
            // A margin band prints on every page. footerPageInfo, its only control, therefore
            // appears on each page, while pageInfo prints only where the main detail band prints.
            this.bottomMarginBand.HeightF = ConstantTable.qnu(0);
            this.bottomMarginBand.Name = EmbeddedStringTable.Lookup(15721);
            // footerPageInfo
            this.footerPageInfo.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // footerPageInfo uses exactly the same font, location, size, padding and alignment
            // constants as pageInfo. Apart from the parent band, only the format string and
            // pageInfo's explicit PageInfo setting differ, so a geometry change made to one
            // usually has to be repeated on the other.
            this.footerPageInfo.LocationFloat = new PointFloat(ConstantTable.qnu(2), ConstantTable.qnu(3));
            this.footerPageInfo.Name = EmbeddedStringTable.Lookup(15553);
            // PaddingInfo takes left, right, top and bottom, followed by the dpi those numbers are
            // measured at. Every padding in this layout passes qnu(4) as that dpi, so a 2-unit
            // side padding means the same distance on every control.
            this.footerPageInfo.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerPageInfo.SizeF = new SizeF(ConstantTable.qnu(5), ConstantTable.qnu(6));
            // With UseFont and UseTextAlignment cleared, the control keeps its own Font and
            // TextAlignment even if a style from the StyleSheet is applied to it. The same pattern
            // recurs on most controls below, wherever a control sets its own value for one of
            // these properties.
            this.footerPageInfo.StylePriority.UseFont = false;
            this.footerPageInfo.StylePriority.UseTextAlignment = false;
            // Alignments are ConstantTable.gur values cast to the DevExpress enum. Index 33 is
            // used by both page-info boxes, vessel cells 5 to 8 and detail and footer cells 4 to
            // 13. Index 14 is used by the summary labels and the leading data columns. Index 15 is
            // used by the title, the header table and the group header tables.
            this.footerPageInfo.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            // The format string is applied to the page data this control renders. It uses entry
            // 15392 here and entry 14290 on pageInfo, so the two boxes can show the same data
            // formatted differently.
            this.footerPageInfo.TextFormatString = EmbeddedStringTable.Lookup(15392);
            // detailBand
            this.detailBand.Controls.AddRange(new XRControl[] {
                this.summaryLabel3,
                this.summaryLabel4,
                this.summaryLabel1,
                this.summaryLabel2,
                this.titleLabel,
                this.pageInfo,
                this.headerTable });
            // The seven controls attached just above print whenever this band prints, not once per
            // page. HeightF is a separate constant from their positions and sizes, so moving a
            // control lower means checking this height as well.
            this.detailBand.HeightF = ConstantTable.qnu(7);
            this.detailBand.Name = EmbeddedStringTable.Lookup(15448);
            // summaryLabel3
            this.summaryLabel3.CanGrow = false;
            // Each ExpressionBinding takes an event name, the property it sets and an expression.
            // Every binding in this layout uses the same event-name entry, 15484, so all are
            // evaluated at the same point in the print cycle. Only the property and expression
            // entries vary between bindings.
            this.summaryLabel3.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(13276)) });
            // Labels 3 and 4 share one x constant, which is the constant used for the width of
            // labels 1 and 2. They also share one size and differ only in y and in their bound
            // expression.
            this.summaryLabel3.LocationFloat = new PointFloat(ConstantTable.qnu(8), ConstantTable.qnu(9));
            this.summaryLabel3.Name = EmbeddedStringTable.Lookup(12960);
            this.summaryLabel3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.summaryLabel3.SizeF = new SizeF(ConstantTable.qnu(10), ConstantTable.qnu(11));
            this.summaryLabel3.StylePriority.UseTextAlignment = false;
            this.summaryLabel3.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            // CanGrow false keeps the label at its fixed height, and EllipsisCharacter cuts
            // over-long bound text with an ellipsis instead of letting it spill or enlarge the
            // band.
            this.summaryLabel3.TextTrimming = StringTrimming.EllipsisCharacter;
            // summaryLabel4
            this.summaryLabel4.CanGrow = false;
            // Binds the same property entry, 13226, as summaryLabel3 but with expression 12849
            // instead of 13276. What each label shows therefore depends only on its expression.
            this.summaryLabel4.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(12849)) });
            this.summaryLabel4.LocationFloat = new PointFloat(ConstantTable.qnu(8), ConstantTable.qnu(12));
            this.summaryLabel4.Name = EmbeddedStringTable.Lookup(12847);
            this.summaryLabel4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.summaryLabel4.SizeF = new SizeF(ConstantTable.qnu(10), ConstantTable.qnu(11));
            this.summaryLabel4.StylePriority.UseTextAlignment = false;
            this.summaryLabel4.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            // Same trimming rule as summaryLabel3: this label cannot grow, and long results end in
            // an ellipsis.
            this.summaryLabel4.TextTrimming = StringTrimming.EllipsisCharacter;
            // summaryLabel1
            this.summaryLabel1.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(13), FontStyle.Bold);
            // Labels 1 and 2 carry static Text instead of bindings and use a bold font at size
            // index 13, the same index as the report's default Font. Multiline lets a caption
            // containing line breaks print on several lines within the fixed box.
            this.summaryLabel1.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(14));
            this.summaryLabel1.Multiline = true;
            this.summaryLabel1.Name = EmbeddedStringTable.Lookup(12789);
            this.summaryLabel1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // Labels 1 and 2 share this width and height. Their shared width constant is also the
            // x position of labels 3 and 4, so resizing one pair without moving the other can make
            // them overlap.
            this.summaryLabel1.SizeF = new SizeF(ConstantTable.qnu(8), ConstantTable.qnu(11));
            this.summaryLabel1.StylePriority.UseFont = false;
            this.summaryLabel1.StylePriority.UseTextAlignment = false;
            // The same EmbeddedStringTable entry is masterFuelUnitParameter.Description. In the same way
            // summaryLabel2's text is engineerFuelUnitParameter.Description. Editing either entry changes the
            // caption on the page and the prompt in the parameters panel together.
            this.summaryLabel1.Text = EmbeddedStringTable.Lookup(12600);
            this.summaryLabel1.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            // summaryLabel2
            this.summaryLabel2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(13), FontStyle.Bold);
            // Same x, size, font and padding as summaryLabel1; only y and text differ. The two
            // captions stack vertically in one column.
            this.summaryLabel2.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(15));
            this.summaryLabel2.Multiline = true;
            this.summaryLabel2.Name = EmbeddedStringTable.Lookup(12478);
            this.summaryLabel2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.summaryLabel2.SizeF = new SizeF(ConstantTable.qnu(8), ConstantTable.qnu(11));
            this.summaryLabel2.StylePriority.UseFont = false;
            this.summaryLabel2.StylePriority.UseTextAlignment = false;
            this.summaryLabel2.Text = EmbeddedStringTable.Lookup(12503);
            this.summaryLabel2.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            // titleLabel
            this.titleLabel.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(16), FontStyle.Bold | FontStyle.Underline);
            // The title has static text, and its height uses qnu(0), the constant shared with both
            // margin band heights. Bold combined with Underline appears nowhere else in the
            // layout.
            this.titleLabel.LocationFloat = new PointFloat(ConstantTable.qnu(17), ConstantTable.qnu(3));
            this.titleLabel.Multiline = true;
            this.titleLabel.Name = EmbeddedStringTable.Lookup(12492);
            this.titleLabel.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // titleLabel's width comes from qnu(18) and its x from qnu(17). Those two constants
            // decide where the centred heading area sits across the landscape page.
            this.titleLabel.SizeF = new SizeF(ConstantTable.qnu(18), ConstantTable.qnu(0));
            this.titleLabel.StylePriority.UseFont = false;
            this.titleLabel.StylePriority.UseTextAlignment = false;
            this.titleLabel.Text = EmbeddedStringTable.Lookup(12533);
            this.titleLabel.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // pageInfo
            this.pageInfo.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // pageInfo shares footerPageInfo's location constants but is positioned inside
            // detailBand, so the same coordinates refer to a different band's origin.
            this.pageInfo.LocationFloat = new PointFloat(ConstantTable.qnu(2), ConstantTable.qnu(3));
            this.pageInfo.Name = EmbeddedStringTable.Lookup(12408);
            this.pageInfo.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // PageInfo chooses which page data XRPageInfo renders. It is gur(14) cast to the
            // PageInfo enum; the same index cast to TextAlignment elsewhere is a separate setting
            // that merely shares the number.
            this.pageInfo.PageInfo = (PageInfo)ConstantTable.gur(14);
            this.pageInfo.SizeF = new SizeF(ConstantTable.qnu(5), ConstantTable.qnu(6));
            this.pageInfo.StylePriority.UseFont = false;
            this.pageInfo.StylePriority.UseTextAlignment = false;
            this.pageInfo.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            // The format string is applied to the page data chosen above. It differs from
            // footerPageInfo's format entry.
            this.pageInfo.TextFormatString = EmbeddedStringTable.Lookup(14290);
            // headerTable
            this.headerTable.Borders = (BorderSide)ConstantTable.gur(34);
            // The table carries its own binding on property entry 14278 with expression 2388. This
            // is separate from the cell bindings, so it applies to the table as a whole.
            this.headerTable.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(14278), EmbeddedStringTable.Lookup(2388)) });
            this.headerTable.LocationFloat = new PointFloat(ConstantTable.qnu(19), ConstantTable.qnu(20));
            this.headerTable.Name = EmbeddedStringTable.Lookup(2080);
            this.headerTable.Padding = new PaddingInfo(0, 0, 0, 0, ConstantTable.qnu(4));
            // ProcessHiddenCellMode decides what happens to a row's layout when a cell is hidden
            // at print time: neighbours widen, the space stays empty, or the table narrows. The
            // value is gur(6) cast to this enum. logoPictureBox casts the same index to two other
            // enums, so changing that constant changes all three settings.
            this.headerTable.ProcessHiddenCellMode = (ProcessHiddenCellMode)ConstantTable.gur(6);
            // headerRow1 sits above headerRow2. Their Weight values split the table height between
            // them.
            this.headerTable.Rows.AddRange(new XRTableRow[] { this.headerRow1, this.headerRow2 });
            this.headerTable.SizeF = new SizeF(ConstantTable.qnu(21), ConstantTable.qnu(22));
            this.headerTable.StylePriority.UseBorders = false;
            this.headerTable.StylePriority.UsePadding = false;
            // headerRow1
            this.headerRow1.Cells.AddRange(new XRTableCell[] {
                this.headerCell1,
                this.headerCell2,
                this.headerCell3,
                this.headerCell4,
                this.headerCell5 });
            // Row-level font at size index 23, the same size index the group header rows use. Row
            // 1's cells set no Font of their own and inherit it.
            this.headerRow1.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(23));
            this.headerRow1.Name = EmbeddedStringTable.Lookup(8188);
            this.headerRow1.StylePriority.UseFont = false;
            // Row Weight is relative: the table's height is divided among its rows in proportion
            // to their weights. For example, weights 2 and 1 would give this row two thirds of the
            // height. Here row 1 uses qnv(22) and row 2 uses qnv(25).
            this.headerRow1.Weight = ConstantTable.qnv(22);
            // headerCell1
            this.headerCell1.Borders = BorderSide.Top | BorderSide.Bottom;
            // Row 1's cells 1 to 4 cannot grow and trim with an ellipsis, so this row keeps a
            // fixed height however long the bound text is.
            this.headerCell1.CanGrow = false;
            // Three bindings, on property entries 13226, 7897 and 7595. headerRow2Cell1 repeats
            // the 7897 and 7595 bindings with the same expressions but has no 13226 binding, so
            // the property set through 13226 is driven only in row 1 of this column.
            this.headerCell1.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(8054)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7897), EmbeddedStringTable.Lookup(7925)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(4219)) });
            this.headerCell1.Name = EmbeddedStringTable.Lookup(5918);
            this.headerCell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerCell1.StylePriority.UseBorders = false;
            this.headerCell1.StylePriority.UseTextAlignment = false;
            this.headerCell1.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // Ellipsis trimming only has an effect because CanGrow is false. A growing cell would
            // wrap instead.
            this.headerCell1.TextTrimming = StringTrimming.EllipsisCharacter;
            // Cell Weight divides the row width in proportion. With weights 1, 1, 1, 1 and 2, for
            // example, the fifth cell would get two sixths of the width. Cells 1 to 4 use qnv(23)
            // and cell 5 uses qnv(24) in both rows, which keeps row 2's columns under row 1's.
            this.headerCell1.Weight = ConstantTable.qnv(23);
            // headerCell2
            this.headerCell2.Borders = BorderSide.Top | BorderSide.Bottom;
            this.headerCell2.CanGrow = false;
            // Column 2 binds only 13226 and 7897 and has no 7595 binding, unlike columns 1, 3 and
            // 4. Its row 2 cell likewise binds only 7897.
            this.headerCell2.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(5841)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7897), EmbeddedStringTable.Lookup(5853)) });
            this.headerCell2.Name = EmbeddedStringTable.Lookup(5867);
            this.headerCell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerCell2.StylePriority.UseBorders = false;
            this.headerCell2.StylePriority.UseTextAlignment = false;
            this.headerCell2.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.headerCell2.TextTrimming = StringTrimming.EllipsisCharacter;
            this.headerCell2.Weight = ConstantTable.qnv(23);
            // headerCell3
            this.headerCell3.Borders = BorderSide.Top | BorderSide.Bottom;
            this.headerCell3.CanGrow = false;
            // Column 3's row 2 cell keeps the same 7897 expression, 5682, but uses 60642 instead
            // of 5582 for 7595. The two rows of this column can therefore differ on that property.
            this.headerCell3.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(5638)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7897), EmbeddedStringTable.Lookup(5682)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(5582)) });
            this.headerCell3.Name = EmbeddedStringTable.Lookup(5281);
            this.headerCell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerCell3.StylePriority.UseBorders = false;
            this.headerCell3.StylePriority.UseTextAlignment = false;
            this.headerCell3.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.headerCell3.TextTrimming = StringTrimming.EllipsisCharacter;
            this.headerCell3.Weight = ConstantTable.qnv(23);
            // headerCell4
            this.headerCell4.Borders = BorderSide.Top | BorderSide.Bottom;
            this.headerCell4.CanGrow = false;
            // Same shape as column 3. Row 2 keeps expression 60371 for 7897 but swaps the 7595
            // expression from 59601 to 58273, so a change to this column's logic usually touches
            // both rows.
            this.headerCell4.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(5146)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7897), EmbeddedStringTable.Lookup(60371)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(59601)) });
            this.headerCell4.Name = EmbeddedStringTable.Lookup(59478);
            this.headerCell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerCell4.StylePriority.UseBorders = false;
            this.headerCell4.StylePriority.UseTextAlignment = false;
            this.headerCell4.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.headerCell4.TextTrimming = StringTrimming.EllipsisCharacter;
            this.headerCell4.Weight = ConstantTable.qnv(23);
            // headerCell5
            this.headerCell5.Borders = BorderSide.None;
            // Column 5 has no borders and no bindings, and this layout gives it no Text. It fills
            // the width that weight qnv(24) allots to it. headerRow2Cell5 is set up the same way.
            this.headerCell5.Multiline = true;
            this.headerCell5.Name = EmbeddedStringTable.Lookup(59460);
            this.headerCell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerCell5.StylePriority.UseBorders = false;
            this.headerCell5.StylePriority.UseTextAlignment = false;
            this.headerCell5.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // Cell 5's weight, qnv(24), is the only weight that differs from the other four.
            // Widening or narrowing this spare column shifts the widths of columns 1 to 4 in both
            // rows.
            this.headerCell5.Weight = ConstantTable.qnv(24);
            // headerRow2
            this.headerRow2.Cells.AddRange(new XRTableCell[] {
                this.headerRow2Cell1,
                this.headerRow2Cell2,
                this.headerRow2Cell3,
                this.headerRow2Cell4,
                this.headerRow2Cell5 });
            // Row 2 sets no Font, so its cells inherit through the table, the detail band and the
            // report down to the report's Font at size index 13. That is not headerRow1's size
            // index 23.
            this.headerRow2.Name = EmbeddedStringTable.Lookup(59519);
            // Row 2's weight, qnv(25), sets its share of the table height against headerRow1's
            // qnv(22).
            this.headerRow2.Weight = ConstantTable.qnv(25);
            // headerRow2Cell1
            this.headerRow2Cell1.Borders = BorderSide.Top | BorderSide.Bottom;
            // Row 2 binds only 7897 and 7595. That mirrors row 1 minus the 13226 binding, with
            // changed 7595 expressions in columns 3 and 4.
            this.headerRow2Cell1.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7897), EmbeddedStringTable.Lookup(7925)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(4219)) });
            // Row 2 cells are Multiline and leave CanGrow at its default of true. Unlike row 1,
            // long text here can wrap and make this row, and so the table, taller.
            this.headerRow2Cell1.Multiline = true;
            this.headerRow2Cell1.Name = EmbeddedStringTable.Lookup(61238);
            this.headerRow2Cell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerRow2Cell1.StylePriority.UseBorders = false;
            this.headerRow2Cell1.Weight = ConstantTable.qnv(23);
            // headerRow2Cell2
            this.headerRow2Cell2.Borders = BorderSide.Top | BorderSide.Bottom;
            // Column 2's row 2 cell has a single binding, 7897 with expression 5853, the same pair
            // as headerCell2.
            this.headerRow2Cell2.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7897), EmbeddedStringTable.Lookup(5853)) });
            this.headerRow2Cell2.Multiline = true;
            this.headerRow2Cell2.Name = EmbeddedStringTable.Lookup(60731);
            this.headerRow2Cell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerRow2Cell2.StylePriority.UseBorders = false;
            this.headerRow2Cell2.Weight = ConstantTable.qnv(23);
            // headerRow2Cell3
            this.headerRow2Cell3.Borders = BorderSide.Top | BorderSide.Bottom;
            // Expression 60642 replaces row 1's 5582 for property 7595 in this column.
            this.headerRow2Cell3.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7897), EmbeddedStringTable.Lookup(5682)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(60642)) });
            this.headerRow2Cell3.Multiline = true;
            this.headerRow2Cell3.Name = EmbeddedStringTable.Lookup(60522);
            this.headerRow2Cell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerRow2Cell3.StylePriority.UseBorders = false;
            this.headerRow2Cell3.Weight = ConstantTable.qnv(23);
            // headerRow2Cell4
            this.headerRow2Cell4.Borders = BorderSide.Top | BorderSide.Bottom;
            // Expression 58273 replaces row 1's 59601 for property 7595 in this column.
            this.headerRow2Cell4.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7897), EmbeddedStringTable.Lookup(60371)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(58273)) });
            this.headerRow2Cell4.Multiline = true;
            this.headerRow2Cell4.Name = EmbeddedStringTable.Lookup(58145);
            this.headerRow2Cell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerRow2Cell4.StylePriority.UseBorders = false;
            this.headerRow2Cell4.Weight = ConstantTable.qnv(23);
            // headerRow2Cell5
            this.headerRow2Cell5.Borders = BorderSide.None;
            this.headerRow2Cell5.Multiline = true;
            this.headerRow2Cell5.Name = EmbeddedStringTable.Lookup(58159);
            this.headerRow2Cell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.headerRow2Cell5.StylePriority.UseBorders = false;
            // Same weight as headerCell5, so the empty fifth column keeps the same width in both
            // rows.
            this.headerRow2Cell5.Weight = ConstantTable.qnv(24);
            // appVersionParameter
            this.appVersionParameter.Description = EmbeddedStringTable.Lookup(58237);
            this.appVersionParameter.Name = EmbeddedStringTable.Lookup(58006);
            // distanceUnitParameter
            this.distanceUnitParameter.Description = EmbeddedStringTable.Lookup(57985);
            this.distanceUnitParameter.Name = EmbeddedStringTable.Lookup(57996);
            // speedUnitParameter
            this.speedUnitParameter.Description = EmbeddedStringTable.Lookup(58020);
            this.speedUnitParameter.Name = EmbeddedStringTable.Lookup(58031);
            // speedShortUnitParameter
            this.speedShortUnitParameter.Description = EmbeddedStringTable.Lookup(58074);
            this.speedShortUnitParameter.Name = EmbeddedStringTable.Lookup(58053);
            // ValueInfo holds the default value as a string. Entry 57873 is also titleParameter's
            // ValueInfo and the Tag of detail and footer cells 4 and 5, so editing that one entry
            // changes all of them at once.
            this.speedShortUnitParameter.ValueInfo = EmbeddedStringTable.Lookup(57873);
            // labelStyle
            this.labelStyle.BackColor = Color.Transparent;
            // A style with a transparent back colour and the same 2-2-0-0 padding the controls set
            // individually. It is added to the report's StyleSheet at the end of the method, where
            // controls can refer to it by Name.
            this.labelStyle.Name = EmbeddedStringTable.Lookup(57875);
            this.labelStyle.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // titleParameter
            this.titleParameter.Description = EmbeddedStringTable.Lookup(57866);
            this.titleParameter.Name = EmbeddedStringTable.Lookup(57919);
            // Type is assigned before ValueInfo, so the shared default string is read as an int.
            // That entry must therefore stay parseable as an integer, even though
            // speedShortUnitParameter reads the same entry as plain text.
            this.titleParameter.Type = typeof(int);
            this.titleParameter.ValueInfo = EmbeddedStringTable.Lookup(57873);
            // With Visible false the user is never prompted for this parameter. At print time it
            // holds its ValueInfo default unless code assigns Value.
            this.titleParameter.Visible = false;
            // detailBand2
            this.detailBand2.Bands.AddRange(new Band[] { this.vesselDetailBand, this.groupHeader2 });
            // Level 0 makes this the first of the three detail reports to print after the main
            // detail band, ahead of thirdDetailReport at Level 1 and secondDetailReport at Level
            // 2. The order of the report's final Bands.AddRange does not affect this. Within this
            // section, groupHeader2 prints before the vessel rows.
            this.detailBand2.Level = 0;
            this.detailBand2.Name = EmbeddedStringTable.Lookup(57901);
            // vesselDetailBand
            this.vesselDetailBand.Controls.AddRange(new XRControl[] { this.vesselTable });
            // The band height, vesselTable's height and the row all come from qnu(24), the same
            // constant as the other two data bands. Each data band is therefore exactly one table
            // row tall.
            this.vesselDetailBand.HeightF = ConstantTable.qnu(24);
            // KeepTogether stops one record's band from being split across a page break.
            // KeepTogetherWithDetailReports also tries to keep that band on the same page as
            // detail reports printed for the same record.
            this.vesselDetailBand.KeepTogether = true;
            this.vesselDetailBand.KeepTogetherWithDetailReports = true;
            this.vesselDetailBand.Name = EmbeddedStringTable.Lookup(57946);
            // vesselTable
            this.vesselTable.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(57786), EmbeddedStringTable.Lookup(57797)) });
            // vesselTable, detailTable and footerTable carry the identical table-level binding,
            // property 57786 with expression 57797. A change to that pair belongs in all three
            // tables to keep them consistent.
            this.vesselTable.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // Same x constant and same width constant, qnu(25), as groupTable2, so the data
            // columns line up under the heading table. detailTable and footerTable pair the same
            // way with groupTable3 and groupTable1, at width qnu(44).
            this.vesselTable.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(3));
            this.vesselTable.Name = EmbeddedStringTable.Lookup(57661);
            this.vesselTable.Rows.AddRange(new XRTableRow[] { this.vesselRow });
            // The height equals the band height, qnu(24). If the table were made taller without
            // raising vesselDetailBand.HeightF, the two would no longer match.
            this.vesselTable.SizeF = new SizeF(ConstantTable.qnu(25), ConstantTable.qnu(24));
            this.vesselTable.StylePriority.UseFont = false;
            // vesselRow
            this.vesselRow.BorderColor = Color.Black;
            // Each of the eight cells sets its own gray colour and width qnu(27), and these take
            // precedence over the row values for every cell.
            this.vesselRow.BorderWidth = ConstantTable.qnu(26);
            // Eight cells, matching the eight cells of groupRow2B. A heading sits over its data
            // column only while both rows keep their weights in the same proportions and both
            // tables keep the same width.
            this.vesselRow.Cells.AddRange(new XRTableCell[] {
                this.vesselCell1,
                this.vesselCell2,
                this.vesselCell3,
                this.vesselCell4,
                this.vesselCell5,
                this.vesselCell6,
                this.vesselCell7,
                this.vesselCell8 });
            // The row, the table and cells 1 to 3 repeat a size-index-1 font with the GDI charset
            // argument 0. Cell 4 uses size index 1 without it, and cells 5 to 8 use size index 28.
            this.vesselRow.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vesselRow.Name = EmbeddedStringTable.Lookup(57683);
            this.vesselRow.StylePriority.UseBorderColor = false;
            this.vesselRow.StylePriority.UseBorderWidth = false;
            this.vesselRow.StylePriority.UseFont = false;
            this.vesselRow.StylePriority.UseTextAlignment = false;
            // Every cell sets its own TextAlignment, so this row-level value is overridden in all
            // eight cells.
            this.vesselRow.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // Weight qnv(26) is shared by all three data rows. With one row per table it has no
            // proportional effect, because a single row gets the whole table height whatever its
            // weight.
            this.vesselRow.Weight = ConstantTable.qnv(26);
            // vesselCell1
            this.vesselCell1.BorderColor = Color.Gray;
            // Column 1 has one binding and, unlike columns 2 to 8, leaves CanGrow at its default.
            // It is the one vessel column whose text can make the row taller.
            this.vesselCell1.BorderWidth = ConstantTable.qnu(27);
            this.vesselCell1.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(57697)) });
            this.vesselCell1.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vesselCell1.Multiline = true;
            this.vesselCell1.Name = EmbeddedStringTable.Lookup(57504);
            this.vesselCell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.vesselCell1.StylePriority.UseBorderColor = false;
            this.vesselCell1.StylePriority.UseBorderWidth = false;
            this.vesselCell1.StylePriority.UseFont = false;
            this.vesselCell1.StylePriority.UseTextAlignment = false;
            this.vesselCell1.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            this.vesselCell1.Weight = ConstantTable.qnv(27);
            // ApplyGroupBorders is attached to vessel columns 1 to 5 and to columns 1 to 3 of
            // detailTable and footerTable. BeforePrint fires each time the cell is about to be
            // printed, once per data row.
            this.vesselCell1.BeforePrint += this.ApplyGroupBorders;
            // vesselCell2
            this.vesselCell2.BorderColor = Color.Gray;
            this.vesselCell2.BorderWidth = ConstantTable.qnu(27);
            // Columns 2 to 8 each bind property 7595 to the same expression, 57587, as well as a
            // content binding on 13226. The same 7595/57587 pair appears on detail and footer
            // columns 2 to 7.
            this.vesselCell2.CanGrow = false;
            // Column 2's content expression, 57441, and column 3's, 59154, are reused by columns 2
            // and 3 of detailTable and footerTable. Those three tables show the same values in
            // their first columns.
            this.vesselCell2.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(57441)) });
            this.vesselCell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vesselCell2.Multiline = true;
            this.vesselCell2.Name = EmbeddedStringTable.Lookup(59322);
            this.vesselCell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.vesselCell2.StylePriority.UseBorderColor = false;
            this.vesselCell2.StylePriority.UseBorderWidth = false;
            this.vesselCell2.StylePriority.UseFont = false;
            this.vesselCell2.StylePriority.UseTextAlignment = false;
            this.vesselCell2.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            // Vessel column weights run from qnv(27) to qnv(32). They must stay proportional to
            // groupRow2B's weights, qnv(38) to qnv(43), for each heading to stay over its column.
            this.vesselCell2.Weight = ConstantTable.qnv(28);
            this.vesselCell2.BeforePrint += this.ApplyGroupBorders;
            // vesselCell3
            this.vesselCell3.BorderColor = Color.Gray;
            this.vesselCell3.BorderWidth = ConstantTable.qnu(27);
            this.vesselCell3.CanGrow = false;
            this.vesselCell3.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(59154)) });
            this.vesselCell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.vesselCell3.Multiline = true;
            this.vesselCell3.Name = EmbeddedStringTable.Lookup(59180);
            this.vesselCell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.vesselCell3.StylePriority.UseBorderColor = false;
            this.vesselCell3.StylePriority.UseBorderWidth = false;
            this.vesselCell3.StylePriority.UseFont = false;
            this.vesselCell3.StylePriority.UseTextAlignment = false;
            this.vesselCell3.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            // Column 3 trims with an ellipsis; columns 2 and 4 do not, although all three have
            // CanGrow false.
            this.vesselCell3.TextTrimming = StringTrimming.EllipsisCharacter;
            this.vesselCell3.Weight = ConstantTable.qnv(29);
            this.vesselCell3.BeforePrint += this.ApplyGroupBorders;
            // vesselCell4
            this.vesselCell4.BorderColor = Color.Gray;
            this.vesselCell4.BorderWidth = ConstantTable.qnu(27);
            this.vesselCell4.CanGrow = false;
            this.vesselCell4.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(59239)) });
            // Column 4 alone among columns 1 to 4 clears StylePriority.UsePadding while keeping
            // the standard 2-2-0-0 padding. It sets no TextTrimming, unlike columns 3 and 5 to 8.
            this.vesselCell4.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1));
            this.vesselCell4.Multiline = true;
            this.vesselCell4.Name = EmbeddedStringTable.Lookup(59100);
            this.vesselCell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.vesselCell4.StylePriority.UseBorderColor = false;
            this.vesselCell4.StylePriority.UseBorderWidth = false;
            this.vesselCell4.StylePriority.UseFont = false;
            this.vesselCell4.StylePriority.UsePadding = false;
            this.vesselCell4.StylePriority.UseTextAlignment = false;
            this.vesselCell4.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            // qnv(30) is column 4's width share in the vessel row. It must stay aligned with
            // groupRow2BCell4, the slot under groupRow2ACell3's span.
            this.vesselCell4.Weight = ConstantTable.qnv(30);
            this.vesselCell4.BeforePrint += this.ApplyGroupBorders;
            // vesselCell5
            this.vesselCell5.BorderColor = Color.Gray;
            this.vesselCell5.BorderWidth = ConstantTable.qnu(27);
            this.vesselCell5.CanGrow = false;
            this.vesselCell5.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(58901)) });
            // Columns 5 to 8 use font size index 28 and alignment index 33, unlike the
            // size-index-1 font of columns 1 to 4.
            this.vesselCell5.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.vesselCell5.Multiline = true;
            this.vesselCell5.Name = EmbeddedStringTable.Lookup(58797);
            this.vesselCell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.vesselCell5.StylePriority.UseBorderColor = false;
            this.vesselCell5.StylePriority.UseBorderWidth = false;
            this.vesselCell5.StylePriority.UsePadding = false;
            this.vesselCell5.StylePriority.UseTextAlignment = false;
            this.vesselCell5.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            // Column 5 is the only vessel column with a TextFormatString, which is applied to the
            // bound value before display. Format entry 58843 is used nowhere else in the layout.
            this.vesselCell5.TextFormatString = EmbeddedStringTable.Lookup(58843);
            this.vesselCell5.TextTrimming = StringTrimming.EllipsisCharacter;
            this.vesselCell5.Weight = ConstantTable.qnv(31);
            // Column 5 still uses ApplyGroupBorders. Columns 6 to 8 switch to FormatEnergyCell,
            // matching the three subheadings groupRow2BCell6 to 8 that sit under groupRow2ACell5.
            this.vesselCell5.BeforePrint += this.ApplyGroupBorders;
            // vesselCell6
            this.vesselCell6.BorderColor = Color.Gray;
            this.vesselCell6.BorderWidth = ConstantTable.qnu(27);
            this.vesselCell6.CanGrow = false;
            this.vesselCell6.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(58665)) });
            this.vesselCell6.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.vesselCell6.Multiline = true;
            this.vesselCell6.Name = EmbeddedStringTable.Lookup(58734);
            this.vesselCell6.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.vesselCell6.StylePriority.UseBorderColor = false;
            this.vesselCell6.StylePriority.UseBorderWidth = false;
            this.vesselCell6.StylePriority.UsePadding = false;
            this.vesselCell6.StylePriority.UseTextAlignment = false;
            this.vesselCell6.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.vesselCell6.TextTrimming = StringTrimming.EllipsisCharacter;
            // Columns 6, 7 and 8 share weight qnv(32), so all three have the same width. This
            // matches the shared qnv(43) of their three subheadings.
            this.vesselCell6.Weight = ConstantTable.qnv(32);
            // Columns 6 to 8 differ only in their content expression (58665, 51414, 52898) and
            // Name. The same BeforePrint method handles all three.
            this.vesselCell6.BeforePrint += this.FormatEnergyCell;
            // vesselCell7
            this.vesselCell7.BorderColor = Color.Gray;
            this.vesselCell7.BorderWidth = ConstantTable.qnu(27);
            this.vesselCell7.CanGrow = false;
            this.vesselCell7.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(51414)) });
            this.vesselCell7.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.vesselCell7.Multiline = true;
            this.vesselCell7.Name = EmbeddedStringTable.Lookup(51308);
            this.vesselCell7.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.vesselCell7.StylePriority.UseBorderColor = false;
            this.vesselCell7.StylePriority.UseBorderWidth = false;
            this.vesselCell7.StylePriority.UsePadding = false;
            this.vesselCell7.StylePriority.UseTextAlignment = false;
            this.vesselCell7.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.vesselCell7.TextTrimming = StringTrimming.EllipsisCharacter;
            this.vesselCell7.Weight = ConstantTable.qnv(32);
            this.vesselCell7.BeforePrint += this.FormatEnergyCell;
            // vesselCell8
            this.vesselCell8.BorderColor = Color.Gray;
            this.vesselCell8.BorderWidth = ConstantTable.qnu(27);
            this.vesselCell8.CanGrow = false;
            this.vesselCell8.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(52898)) });
            this.vesselCell8.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.vesselCell8.Multiline = true;
            this.vesselCell8.Name = EmbeddedStringTable.Lookup(42286);
            this.vesselCell8.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.vesselCell8.StylePriority.UseBorderColor = false;
            this.vesselCell8.StylePriority.UseBorderWidth = false;
            this.vesselCell8.StylePriority.UsePadding = false;
            this.vesselCell8.StylePriority.UseTextAlignment = false;
            this.vesselCell8.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.vesselCell8.TextTrimming = StringTrimming.EllipsisCharacter;
            this.vesselCell8.Weight = ConstantTable.qnv(32);
            this.vesselCell8.BeforePrint += this.FormatEnergyCell;
            // groupHeader2
            this.groupHeader2.Controls.AddRange(new XRControl[] { this.groupLabel2, this.groupTable2 });
            // groupHeader2 holds the section caption and the two-row heading table. This layout
            // gives it no GroupFields, so it does not split the vessel rows into groups; it prints
            // as a heading above them.
            this.groupHeader2.HeightF = ConstantTable.qnu(29);
            this.groupHeader2.KeepTogether = true;
            this.groupHeader2.Name = EmbeddedStringTable.Lookup(42361);
            // RepeatEveryPage reprints the caption and headings at the top of each page the vessel
            // rows continue onto. KeepTogether stops the header itself from being split between
            // pages.
            this.groupHeader2.RepeatEveryPage = true;
            // groupLabel2
            this.groupLabel2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(30), FontStyle.Bold);
            // Bold section caption with static text. Unlike groupLabel1 and groupLabel3, it has no
            // BeforePrint handler, so it prints exactly the looked-up text.
            this.groupLabel2.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(31));
            this.groupLabel2.Multiline = true;
            this.groupLabel2.Name = EmbeddedStringTable.Lookup(42218);
            this.groupLabel2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupLabel2.SizeF = new SizeF(ConstantTable.qnu(32), ConstantTable.qnu(33));
            this.groupLabel2.StylePriority.UseFont = false;
            // Entry 48006 is used only here, whereas the other group captions share their entries
            // with a cell of their heading table.
            this.groupLabel2.Text = EmbeddedStringTable.Lookup(48006);
            // groupTable2
            this.groupTable2.BackColor = Color.FromArgb(ConstantTable.gur(35), ConstantTable.gur(35), ConstantTable.gur(35));
            // Colour built from the same gur(35) value for red, green and blue, which gives a
            // neutral shade. The same FromArgb(gur(35), …) call is repeated on groupTable1,
            // groupTable3 and several heading cells, so a shade change has to be made at each of
            // them.
            this.groupTable2.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(34));
            this.groupTable2.Name = EmbeddedStringTable.Lookup(48109);
            // Column map against vesselRow: A1 spans down over B1 (column 1). A2 sits over B2 and
            // B3 (columns 2 and 3). A3 and A4 span down over B4 and B5 (columns 4 and 5). A5 sits
            // over B6 to B8 (columns 6 to 8).
            this.groupTable2.Rows.AddRange(new XRTableRow[] { this.groupRow2A, this.groupRow2B });
            this.groupTable2.SizeF = new SizeF(ConstantTable.qnu(25), ConstantTable.qnu(35));
            this.groupTable2.StylePriority.UseBackColor = false;
            this.groupTable2.StylePriority.UseTextAlignment = false;
            // Rows A and B set their own alignment index 15 as well. Cells that set no alignment
            // get index 15 from the row, so this table value is not the one they use.
            this.groupTable2.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // groupRow2A
            this.groupRow2A.Cells.AddRange(new XRTableCell[] {
                this.groupRow2ACell1,
                this.groupRow2ACell2,
                this.groupRow2ACell3,
                this.groupRow2ACell4,
                this.groupRow2ACell5 });
            // Row A sets size index 23 at row level, but every one of its cells sets size index
            // 36. In practice the row font applies only to cells that set none.
            this.groupRow2A.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(23));
            this.groupRow2A.Name = EmbeddedStringTable.Lookup(47875);
            this.groupRow2A.StylePriority.UseTextAlignment = false;
            this.groupRow2A.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // All rows of the three group heading tables use qnv(14), so the height splits evenly.
            // For example, two rows get half each and three rows get a third each.
            this.groupRow2A.Weight = ConstantTable.qnv(14);
            // groupRow2ACell1
            this.groupRow2ACell1.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2ACell1.Multiline = true;
            this.groupRow2ACell1.Name = EmbeddedStringTable.Lookup(47944);
            this.groupRow2ACell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // RowSpan 2 extends this cell down through groupRow2B. The cell beneath it,
            // groupRow2BCell1, must keep matching edges for the span to cover exactly one column.
            this.groupRow2ACell1.RowSpan = 2;
            this.groupRow2ACell1.StylePriority.UseFont = false;
            this.groupRow2ACell1.Text = EmbeddedStringTable.Lookup(47989);
            // qnv(33) is column 1's width share in row A. It lines up only while groupRow2BCell1's
            // qnv(38) gives the same fraction of row B's total weight.
            this.groupRow2ACell1.Weight = ConstantTable.qnv(33);
            // groupRow2ACell2
            this.groupRow2ACell2.Borders = BorderSide.Left | BorderSide.Bottom;
            // Left and Bottom borders. The bottom edge separates this heading from subheadings B2
            // and B3 below it, which is why this cell has no RowSpan.
            this.groupRow2ACell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2ACell2.Multiline = true;
            this.groupRow2ACell2.Name = EmbeddedStringTable.Lookup(47801);
            this.groupRow2ACell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2ACell2.StylePriority.UseBorders = false;
            this.groupRow2ACell2.StylePriority.UseFont = false;
            this.groupRow2ACell2.Text = EmbeddedStringTable.Lookup(47636);
            this.groupRow2ACell2.Weight = ConstantTable.qnv(34);
            // groupRow2ACell3
            this.groupRow2ACell3.Borders = BorderSide.Left;
            this.groupRow2ACell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2ACell3.Multiline = true;
            this.groupRow2ACell3.Name = EmbeddedStringTable.Lookup(47588);
            this.groupRow2ACell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // Left border only and RowSpan 2, so this heading runs to the bottom of the table
            // without an inner line. groupRow2ACell4 is built the same way.
            this.groupRow2ACell3.RowSpan = 2;
            this.groupRow2ACell3.StylePriority.UseBorders = false;
            this.groupRow2ACell3.StylePriority.UseFont = false;
            this.groupRow2ACell3.Text = EmbeddedStringTable.Lookup(47415);
            this.groupRow2ACell3.Weight = ConstantTable.qnv(35);
            // groupRow2ACell4
            this.groupRow2ACell4.Borders = BorderSide.Left;
            this.groupRow2ACell4.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2ACell4.Multiline = true;
            this.groupRow2ACell4.Name = EmbeddedStringTable.Lookup(48219);
            this.groupRow2ACell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // Second two-row span in the row, covering groupRow2BCell5 beneath it.
            this.groupRow2ACell4.RowSpan = 2;
            this.groupRow2ACell4.StylePriority.UseBorders = false;
            this.groupRow2ACell4.StylePriority.UseFont = false;
            this.groupRow2ACell4.Text = EmbeddedStringTable.Lookup(46079);
            this.groupRow2ACell4.Weight = ConstantTable.qnv(36);
            // groupRow2ACell5
            this.groupRow2ACell5.Borders = BorderSide.Left | BorderSide.Bottom;
            // The only heading in row A with CanGrow false, so its text cannot make row A taller.
            // It also has the Bottom border that separates it from subheadings B6 to B8.
            this.groupRow2ACell5.CanGrow = false;
            this.groupRow2ACell5.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2ACell5.Multiline = true;
            this.groupRow2ACell5.Name = EmbeddedStringTable.Lookup(45799);
            this.groupRow2ACell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2ACell5.StylePriority.UseBorders = false;
            this.groupRow2ACell5.StylePriority.UseFont = false;
            this.groupRow2ACell5.Text = EmbeddedStringTable.Lookup(45539);
            this.groupRow2ACell5.Weight = ConstantTable.qnv(37);
            // groupRow2B
            this.groupRow2B.Cells.AddRange(new XRTableCell[] {
                this.groupRow2BCell1,
                this.groupRow2BCell2,
                this.groupRow2BCell3,
                this.groupRow2BCell4,
                this.groupRow2BCell5,
                this.groupRow2BCell6,
                this.groupRow2BCell7,
                this.groupRow2BCell8 });
            this.groupRow2B.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(23));
            this.groupRow2B.Name = EmbeddedStringTable.Lookup(45062);
            this.groupRow2B.StylePriority.UseTextAlignment = false;
            this.groupRow2B.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow2B.Weight = ConstantTable.qnv(14);
            // groupRow2BCell1
            this.groupRow2BCell1.Multiline = true;
            // B1 is the slot covered by A1's two-row span. It exists so that row B's eight cells
            // keep the same column positions as the eight vessel cells. Its Name and Text use the
            // same entry.
            this.groupRow2BCell1.Name = EmbeddedStringTable.Lookup(46959);
            this.groupRow2BCell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2BCell1.Text = EmbeddedStringTable.Lookup(46959);
            this.groupRow2BCell1.Weight = ConstantTable.qnv(38);
            // groupRow2BCell2
            this.groupRow2BCell2.Borders = BorderSide.Left;
            // Subheading under A2 for column 2. Its text entry, 46446, reappears as C2 in
            // groupTable1 and groupTable3.
            this.groupRow2BCell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2BCell2.Multiline = true;
            this.groupRow2BCell2.Name = EmbeddedStringTable.Lookup(46533);
            this.groupRow2BCell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2BCell2.StylePriority.UseBorders = false;
            this.groupRow2BCell2.StylePriority.UseFont = false;
            this.groupRow2BCell2.Text = EmbeddedStringTable.Lookup(46446);
            this.groupRow2BCell2.Weight = ConstantTable.qnv(39);
            // groupRow2BCell3
            this.groupRow2BCell3.BackColor = Color.FromArgb(ConstantTable.gur(35), ConstantTable.gur(35), ConstantTable.gur(35));
            // B3 repeats the table's back colour on the cell itself and keeps the StylePriority
            // defaults for borders and font, unlike its neighbours. Its text entry, 35585, is
            // shared with many subheadings in all three heading tables.
            this.groupRow2BCell3.Borders = BorderSide.Left;
            this.groupRow2BCell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2BCell3.Multiline = true;
            this.groupRow2BCell3.Name = EmbeddedStringTable.Lookup(35712);
            this.groupRow2BCell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2BCell3.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow2BCell3.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow2BCell3.Weight = ConstantTable.qnv(40);
            // groupRow2BCell4
            this.groupRow2BCell4.Multiline = true;
            // B4 and B5 are the slots covered by A3's and A4's spans. Like B1, each uses one entry
            // for both Name and Text.
            this.groupRow2BCell4.Name = EmbeddedStringTable.Lookup(35644);
            this.groupRow2BCell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2BCell4.Text = EmbeddedStringTable.Lookup(35644);
            this.groupRow2BCell4.Weight = ConstantTable.qnv(41);
            // groupRow2BCell5
            this.groupRow2BCell5.Multiline = true;
            this.groupRow2BCell5.Name = EmbeddedStringTable.Lookup(34833);
            this.groupRow2BCell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2BCell5.Text = EmbeddedStringTable.Lookup(34833);
            this.groupRow2BCell5.Weight = ConstantTable.qnv(42);
            // groupRow2BCell6
            this.groupRow2BCell6.Borders = BorderSide.Left;
            // B6 to B8 are the three subheadings under A5, with equal weight qnv(43). They sit
            // over vessel columns 6 to 8, whose cells use FormatEnergyCell.
            this.groupRow2BCell6.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2BCell6.Multiline = true;
            this.groupRow2BCell6.Name = EmbeddedStringTable.Lookup(36843);
            this.groupRow2BCell6.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2BCell6.StylePriority.UseBorders = false;
            this.groupRow2BCell6.StylePriority.UseFont = false;
            this.groupRow2BCell6.StylePriority.UseTextAlignment = false;
            this.groupRow2BCell6.Text = EmbeddedStringTable.Lookup(36497);
            this.groupRow2BCell6.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // B6, B7 and B8 share this weight. Making one wider breaks the equal split that
            // matches the three equal-width vessel columns.
            this.groupRow2BCell6.Weight = ConstantTable.qnv(43);
            // groupRow2BCell7
            this.groupRow2BCell7.Borders = BorderSide.Left;
            this.groupRow2BCell7.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2BCell7.Multiline = true;
            this.groupRow2BCell7.Name = EmbeddedStringTable.Lookup(36594);
            this.groupRow2BCell7.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2BCell7.StylePriority.UseBorders = false;
            this.groupRow2BCell7.StylePriority.UseFont = false;
            this.groupRow2BCell7.StylePriority.UseTextAlignment = false;
            this.groupRow2BCell7.Text = EmbeddedStringTable.Lookup(36392);
            this.groupRow2BCell7.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow2BCell7.Weight = ConstantTable.qnv(43);
            // groupRow2BCell8
            this.groupRow2BCell8.Borders = BorderSide.Left;
            this.groupRow2BCell8.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow2BCell8.Multiline = true;
            this.groupRow2BCell8.Name = EmbeddedStringTable.Lookup(36257);
            this.groupRow2BCell8.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow2BCell8.StylePriority.UseBorders = false;
            this.groupRow2BCell8.StylePriority.UseFont = false;
            this.groupRow2BCell8.StylePriority.UseTextAlignment = false;
            this.groupRow2BCell8.Text = EmbeddedStringTable.Lookup(36148);
            this.groupRow2BCell8.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow2BCell8.Weight = ConstantTable.qnv(43);
            // reportFooter
            this.reportFooter.Controls.AddRange(new XRControl[] { this.detailLabel, this.logoPictureBox });
            // The report footer holds a bold caption and a picture box. KeepTogether keeps both on
            // one page and moves the footer to the next page if it would otherwise be split.
            this.reportFooter.HeightF = ConstantTable.qnu(37);
            this.reportFooter.KeepTogether = true;
            this.reportFooter.Name = EmbeddedStringTable.Lookup(36164);
            // detailLabel
            this.detailLabel.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(30), FontStyle.Bold);
            // Same bold size-30 font and same height constant, qnu(33), as the three group
            // captions; only width and position differ.
            this.detailLabel.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(38));
            this.detailLabel.Multiline = true;
            this.detailLabel.Name = EmbeddedStringTable.Lookup(36050);
            this.detailLabel.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailLabel.SizeF = new SizeF(ConstantTable.qnu(39), ConstantTable.qnu(33));
            this.detailLabel.StylePriority.UseFont = false;
            this.detailLabel.Text = EmbeddedStringTable.Lookup(36042);
            // logoPictureBox
            this.logoPictureBox.ImageAlignment = (ImageAlignment)ConstantTable.gur(6);
            // ImageAlignment, Sizing and headerTable.ProcessHiddenCellMode all cast gur(6) to
            // different enums. Changing that constant changes all three settings together.
            this.logoPictureBox.LocationFloat = new PointFloat(ConstantTable.qnu(40), ConstantTable.qnu(41));
            this.logoPictureBox.Name = EmbeddedStringTable.Lookup(36069);
            this.logoPictureBox.SizeF = new SizeF(ConstantTable.qnu(42), ConstantTable.qnu(43));
            // Sizing decides how an image is fitted into the qnu(42) by qnu(43) box set above.
            this.logoPictureBox.Sizing = (ImageSizeMode)ConstantTable.gur(6);
            // secondDetailReport
            this.secondDetailReport.Bands.AddRange(new Band[] { this.secondDetailBand, this.groupHeader3 });
            // Level 2 makes this the last of the three detail reports to print, after
            // thirdDetailReport at Level 1, even though it is created and listed earlier.
            this.secondDetailReport.Level = 2;
            this.secondDetailReport.Name = EmbeddedStringTable.Lookup(33701);
            // PageBreak.AfterBand forces a new page once this detail report has finished, so
            // whatever prints next starts on a fresh page.
            this.secondDetailReport.PageBreak = PageBreak.AfterBand;
            // secondDetailBand
            this.secondDetailBand.Controls.AddRange(new XRControl[] { this.detailTable });
            // KeepTogether keeps each one-row band whole. Unlike the vessel band, there is no
            // KeepTogetherWithDetailReports here.
            this.secondDetailBand.HeightF = ConstantTable.qnu(24);
            this.secondDetailBand.KeepTogether = true;
            this.secondDetailBand.Name = EmbeddedStringTable.Lookup(33378);
            // detailTable
            this.detailTable.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(57786), EmbeddedStringTable.Lookup(57797)) });
            this.detailTable.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.detailTable.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(3));
            this.detailTable.Name = EmbeddedStringTable.Lookup(33249);
            this.detailTable.Rows.AddRange(new XRTableRow[] { this.detailRow });
            // Width qnu(44) matches groupTable3 in this section's header, as well as footerTable
            // and groupTable1, so the thirteen data columns line up under the thirteen cells of
            // groupRow3C.
            this.detailTable.SizeF = new SizeF(ConstantTable.qnu(44), ConstantTable.qnu(24));
            this.detailTable.StylePriority.UseFont = false;
            // detailRow
            this.detailRow.BorderColor = Color.Black;
            // Same row pattern as vesselRow: a black border and width at row level, overridden by
            // each cell's gray border, and the shared row weight qnv(26).
            this.detailRow.BorderWidth = ConstantTable.qnu(26);
            // Thirteen cells. Columns 1 to 3 follow the first three vessel columns and use
            // ApplyGroupBorders. Columns 4 to 13 form five pairs, each pair sharing a Tag entry,
            // with FormatBunkerConsumption on the first of each pair and FormatBunkerRatio on the
            // second.
            this.detailRow.Cells.AddRange(new XRTableCell[] {
                this.detailCell1,
                this.detailCell2,
                this.detailCell3,
                this.detailCell4,
                this.detailCell5,
                this.detailCell6,
                this.detailCell7,
                this.detailCell8,
                this.detailCell9,
                this.detailCell10,
                this.detailCell11,
                this.detailCell12,
                this.detailCell13 });
            this.detailRow.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.detailRow.Name = EmbeddedStringTable.Lookup(33073);
            this.detailRow.StylePriority.UseBorderColor = false;
            this.detailRow.StylePriority.UseBorderWidth = false;
            this.detailRow.StylePriority.UseFont = false;
            this.detailRow.StylePriority.UseTextAlignment = false;
            this.detailRow.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.detailRow.Weight = ConstantTable.qnv(26);
            // detailCell1
            this.detailCell1.BorderColor = Color.Gray;
            // Column 1 binds expression 33103, which footerCell1 also uses, instead of vessel
            // column 1's 57697. As in the vessel table, it leaves CanGrow at its default.
            this.detailCell1.BorderWidth = ConstantTable.qnu(27);
            this.detailCell1.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(33103)) });
            this.detailCell1.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.detailCell1.Multiline = true;
            this.detailCell1.Name = EmbeddedStringTable.Lookup(32959);
            this.detailCell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell1.StylePriority.UseBorderColor = false;
            this.detailCell1.StylePriority.UseBorderWidth = false;
            this.detailCell1.StylePriority.UseFont = false;
            this.detailCell1.StylePriority.UseTextAlignment = false;
            this.detailCell1.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            // Columns 1 to 3 use weights qnv(44) to qnv(46), and all ten of columns 4 to 13 use
            // qnv(47). footerRow uses the same weights, so detail and footer columns line up, and
            // the ten equal weights give those columns equal widths.
            this.detailCell1.Weight = ConstantTable.qnv(44);
            this.detailCell1.BeforePrint += this.ApplyGroupBorders;
            // detailCell2
            this.detailCell2.BorderColor = Color.Gray;
            this.detailCell2.BorderWidth = ConstantTable.qnu(27);
            // Columns 2 to 7 have CanGrow false and the 7595/57587 binding shared with vessel
            // columns 2 to 8.
            this.detailCell2.CanGrow = false;
            this.detailCell2.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(57441)) });
            this.detailCell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.detailCell2.Multiline = true;
            this.detailCell2.Name = EmbeddedStringTable.Lookup(32821);
            this.detailCell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell2.StylePriority.UseBorderColor = false;
            this.detailCell2.StylePriority.UseBorderWidth = false;
            this.detailCell2.StylePriority.UseFont = false;
            this.detailCell2.StylePriority.UseTextAlignment = false;
            this.detailCell2.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            this.detailCell2.Weight = ConstantTable.qnv(45);
            // Columns 1 to 3 share ApplyGroupBorders with the matching vessel and footer columns.
            // Only columns 4 onward use section-specific handlers.
            this.detailCell2.BeforePrint += this.ApplyGroupBorders;
            // detailCell3
            this.detailCell3.BorderColor = Color.Gray;
            this.detailCell3.BorderWidth = ConstantTable.qnu(27);
            this.detailCell3.CanGrow = false;
            this.detailCell3.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(59154)) });
            this.detailCell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.detailCell3.Multiline = true;
            this.detailCell3.Name = EmbeddedStringTable.Lookup(34581);
            this.detailCell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell3.StylePriority.UseBorderColor = false;
            this.detailCell3.StylePriority.UseBorderWidth = false;
            this.detailCell3.StylePriority.UseFont = false;
            this.detailCell3.StylePriority.UseTextAlignment = false;
            this.detailCell3.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            this.detailCell3.TextTrimming = StringTrimming.EllipsisCharacter;
            this.detailCell3.Weight = ConstantTable.qnv(46);
            this.detailCell3.BeforePrint += this.ApplyGroupBorders;
            // detailCell4
            this.detailCell4.BorderColor = Color.Gray;
            this.detailCell4.BorderWidth = ConstantTable.qnu(27);
            this.detailCell4.CanGrow = false;
            this.detailCell4.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            // Columns 4 to 13 bind their content to expression 34669, except column 10, which
            // binds 39777. Within a pair, the difference between columns lies in the Tag and the
            // BeforePrint handler, not the expression.
            this.detailCell4.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell4.Multiline = true;
            this.detailCell4.Name = EmbeddedStringTable.Lookup(34436);
            this.detailCell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell4.StylePriority.UseBorderColor = false;
            this.detailCell4.StylePriority.UseBorderWidth = false;
            this.detailCell4.StylePriority.UsePadding = false;
            this.detailCell4.StylePriority.UseTextAlignment = false;
            // Tag is not rendered; it carries the looked-up value on the control for code that
            // reads it. Columns 4 and 5 share entry 57873, 6 and 7 share 34079, 8 and 9 share
            // 39847, 10 and 11 share 39632, and 12 and 13 share 39303. footerRow repeats this
            // pairing.
            this.detailCell4.Tag = EmbeddedStringTable.Lookup(57873);
            this.detailCell4.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell4.TextTrimming = StringTrimming.EllipsisCharacter;
            this.detailCell4.Weight = ConstantTable.qnv(47);
            // The handler alternates within each Tag pair: consumption on columns 4, 6, 8, 10 and
            // 12, ratio on 5, 7, 9, 11 and 13. groupRow3C mirrors this with alternating heading
            // texts, so swapping one handler puts a column under the wrong kind of heading.
            this.detailCell4.BeforePrint += this.FormatBunkerConsumption;
            // detailCell5
            this.detailCell5.BorderColor = Color.Gray;
            this.detailCell5.BorderWidth = ConstantTable.qnu(27);
            this.detailCell5.CanGrow = false;
            this.detailCell5.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.detailCell5.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell5.Multiline = true;
            this.detailCell5.Name = EmbeddedStringTable.Lookup(34405);
            this.detailCell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell5.StylePriority.UseBorderColor = false;
            this.detailCell5.StylePriority.UseBorderWidth = false;
            this.detailCell5.StylePriority.UsePadding = false;
            this.detailCell5.StylePriority.UseTextAlignment = false;
            this.detailCell5.Tag = EmbeddedStringTable.Lookup(57873);
            this.detailCell5.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell5.TextTrimming = StringTrimming.EllipsisCharacter;
            this.detailCell5.Weight = ConstantTable.qnv(47);
            // The first ratio column. It reads the same expression and Tag as column 4 and differs
            // only in the handler.
            this.detailCell5.BeforePrint += this.FormatBunkerRatio;
            // detailCell6
            this.detailCell6.BorderColor = Color.Gray;
            this.detailCell6.BorderWidth = ConstantTable.qnu(27);
            this.detailCell6.CanGrow = false;
            this.detailCell6.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.detailCell6.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell6.Multiline = true;
            this.detailCell6.Name = EmbeddedStringTable.Lookup(34065);
            this.detailCell6.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell6.StylePriority.UseBorderColor = false;
            this.detailCell6.StylePriority.UseBorderWidth = false;
            this.detailCell6.StylePriority.UsePadding = false;
            this.detailCell6.StylePriority.UseTextAlignment = false;
            this.detailCell6.Tag = EmbeddedStringTable.Lookup(34079);
            this.detailCell6.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell6.TextTrimming = StringTrimming.EllipsisCharacter;
            this.detailCell6.Weight = ConstantTable.qnv(47);
            this.detailCell6.BeforePrint += this.FormatBunkerConsumption;
            // detailCell7
            this.detailCell7.BorderColor = Color.Gray;
            this.detailCell7.BorderWidth = ConstantTable.qnu(27);
            this.detailCell7.CanGrow = false;
            this.detailCell7.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.detailCell7.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell7.Multiline = true;
            this.detailCell7.Name = EmbeddedStringTable.Lookup(33808);
            this.detailCell7.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell7.StylePriority.UseBorderColor = false;
            this.detailCell7.StylePriority.UseBorderWidth = false;
            this.detailCell7.StylePriority.UsePadding = false;
            this.detailCell7.StylePriority.UseTextAlignment = false;
            this.detailCell7.Tag = EmbeddedStringTable.Lookup(34079);
            this.detailCell7.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell7.TextTrimming = StringTrimming.EllipsisCharacter;
            this.detailCell7.Weight = ConstantTable.qnv(47);
            this.detailCell7.BeforePrint += this.FormatBunkerRatio;
            // detailCell8
            this.detailCell8.BorderColor = Color.Gray;
            // From column 8 onward, cells drop CanGrow false, the 7595 binding and ellipsis
            // trimming. These six columns may make the row taller, and their text is not cut with
            // an ellipsis.
            this.detailCell8.BorderWidth = ConstantTable.qnu(27);
            this.detailCell8.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.detailCell8.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell8.Multiline = true;
            this.detailCell8.Name = EmbeddedStringTable.Lookup(33896);
            this.detailCell8.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell8.StylePriority.UseBorderColor = false;
            this.detailCell8.StylePriority.UseBorderWidth = false;
            this.detailCell8.StylePriority.UsePadding = false;
            this.detailCell8.StylePriority.UseTextAlignment = false;
            this.detailCell8.Tag = EmbeddedStringTable.Lookup(39847);
            this.detailCell8.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell8.Weight = ConstantTable.qnv(47);
            // The consumption handler again, on the first cell of the 39847 Tag pair.
            this.detailCell8.BeforePrint += this.FormatBunkerConsumption;
            // detailCell9
            this.detailCell9.BorderColor = Color.Gray;
            this.detailCell9.BorderWidth = ConstantTable.qnu(27);
            this.detailCell9.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.detailCell9.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell9.Multiline = true;
            this.detailCell9.Name = EmbeddedStringTable.Lookup(39702);
            this.detailCell9.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell9.StylePriority.UseBorderColor = false;
            this.detailCell9.StylePriority.UseBorderWidth = false;
            this.detailCell9.StylePriority.UsePadding = false;
            this.detailCell9.StylePriority.UseTextAlignment = false;
            this.detailCell9.Tag = EmbeddedStringTable.Lookup(39847);
            this.detailCell9.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell9.Weight = ConstantTable.qnv(47);
            this.detailCell9.BeforePrint += this.FormatBunkerRatio;
            // detailCell10
            this.detailCell10.BorderColor = Color.Gray;
            this.detailCell10.BorderWidth = ConstantTable.qnu(27);
            // Column 10 is the only cell among columns 4 to 13 bound to expression 39777.
            // footerCell10 makes the same exception, so the two tables stay parallel.
            this.detailCell10.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(39777)) });
            this.detailCell10.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell10.Multiline = true;
            this.detailCell10.Name = EmbeddedStringTable.Lookup(39558);
            this.detailCell10.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell10.StylePriority.UseBorderColor = false;
            this.detailCell10.StylePriority.UseBorderWidth = false;
            this.detailCell10.StylePriority.UsePadding = false;
            this.detailCell10.StylePriority.UseTextAlignment = false;
            // Tag entry 39632 pairs this column with column 11, which uses the same entry but the
            // ratio handler.
            this.detailCell10.Tag = EmbeddedStringTable.Lookup(39632);
            this.detailCell10.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell10.Weight = ConstantTable.qnv(47);
            this.detailCell10.BeforePrint += this.FormatBunkerConsumption;
            // detailCell11
            this.detailCell11.BorderColor = Color.Gray;
            this.detailCell11.BorderWidth = ConstantTable.qnu(27);
            this.detailCell11.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.detailCell11.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell11.Multiline = true;
            this.detailCell11.Name = EmbeddedStringTable.Lookup(39440);
            this.detailCell11.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell11.StylePriority.UseBorderColor = false;
            this.detailCell11.StylePriority.UseBorderWidth = false;
            this.detailCell11.StylePriority.UsePadding = false;
            this.detailCell11.StylePriority.UseTextAlignment = false;
            this.detailCell11.Tag = EmbeddedStringTable.Lookup(39632);
            this.detailCell11.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell11.Weight = ConstantTable.qnv(47);
            this.detailCell11.BeforePrint += this.FormatBunkerRatio;
            // detailCell12
            this.detailCell12.BorderColor = Color.Gray;
            this.detailCell12.BorderWidth = ConstantTable.qnu(27);
            this.detailCell12.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.detailCell12.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell12.Multiline = true;
            this.detailCell12.Name = EmbeddedStringTable.Lookup(39512);
            this.detailCell12.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell12.StylePriority.UseBorderColor = false;
            this.detailCell12.StylePriority.UseBorderWidth = false;
            this.detailCell12.StylePriority.UsePadding = false;
            this.detailCell12.StylePriority.UseTextAlignment = false;
            this.detailCell12.Tag = EmbeddedStringTable.Lookup(39303);
            this.detailCell12.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell12.Weight = ConstantTable.qnv(47);
            this.detailCell12.BeforePrint += this.FormatBunkerConsumption;
            // detailCell13
            this.detailCell13.BorderColor = Color.Gray;
            this.detailCell13.BorderWidth = ConstantTable.qnu(27);
            this.detailCell13.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.detailCell13.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.detailCell13.Multiline = true;
            this.detailCell13.Name = EmbeddedStringTable.Lookup(39398);
            this.detailCell13.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.detailCell13.StylePriority.UseBorderColor = false;
            this.detailCell13.StylePriority.UseBorderWidth = false;
            this.detailCell13.StylePriority.UsePadding = false;
            this.detailCell13.StylePriority.UseTextAlignment = false;
            this.detailCell13.Tag = EmbeddedStringTable.Lookup(39303);
            this.detailCell13.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.detailCell13.Weight = ConstantTable.qnv(47);
            this.detailCell13.BeforePrint += this.FormatBunkerRatio;
            // groupHeader3
            this.groupHeader3.Controls.AddRange(new XRControl[] { this.groupLabel3, this.groupTable3 });
            // Height qnu(45), the same as groupHeader1. Both hold a caption at y qnu(40) and a
            // three-row table at y qnu(47) with height qnu(48), so the two group headers are laid
            // out identically and differ only in texts and the caption handler.
            this.groupHeader3.HeightF = ConstantTable.qnu(45);
            this.groupHeader3.KeepTogether = true;
            this.groupHeader3.Name = EmbeddedStringTable.Lookup(39171);
            // The caption and the three heading rows reprint at the top of every page this section
            // continues onto.
            this.groupHeader3.RepeatEveryPage = true;
            // groupLabel3
            this.groupLabel3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(30), FontStyle.Bold);
            // Same font, x, y and size constants as groupLabel1, so the two section captions sit
            // in the same place within their headers.
            this.groupLabel3.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(40));
            this.groupLabel3.Multiline = true;
            this.groupLabel3.Name = EmbeddedStringTable.Lookup(39289);
            this.groupLabel3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupLabel3.SizeF = new SizeF(ConstantTable.qnu(46), ConstantTable.qnu(33));
            this.groupLabel3.StylePriority.UseFont = false;
            this.groupLabel3.Text = EmbeddedStringTable.Lookup(39057);
            // OnConsumptionTypeLabelBeforePrint runs for this caption and for groupRow3ACell3,
            // which share text entry 39057. One method handles both captions, so they should stay
            // in step.
            this.groupLabel3.BeforePrint += this.OnConsumptionTypeLabelBeforePrint;
            // groupTable3
            this.groupTable3.BackColor = Color.FromArgb(ConstantTable.gur(35), ConstantTable.gur(35), ConstantTable.gur(35));
            // Row A has 3 cells, row B has 7 and row C has 13. Row C's thirteen cells correspond
            // to detailRow's thirteen columns.
            this.groupTable3.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(47));
            this.groupTable3.Name = EmbeddedStringTable.Lookup(39044);
            // A1 spans all three rows, over B1 and C1 (column 1). A2 spans rows A and B over B2,
            // and C2 and C3 are beneath it (columns 2 and 3). A3 sits over B3 to B7, and each of
            // those sits over two row C cells, covering columns 4 to 13.
            this.groupTable3.Rows.AddRange(new XRTableRow[] { this.groupRow3A, this.groupRow3B, this.groupRow3C });
            this.groupTable3.SizeF = new SizeF(ConstantTable.qnu(44), ConstantTable.qnu(48));
            this.groupTable3.StylePriority.UseBackColor = false;
            this.groupTable3.StylePriority.UseTextAlignment = false;
            this.groupTable3.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // groupRow3A
            this.groupRow3A.Cells.AddRange(new XRTableCell[] {
                this.groupRow3ACell1,
                this.groupRow3ACell2,
                this.groupRow3ACell3 });
            this.groupRow3A.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(23));
            this.groupRow3A.Name = EmbeddedStringTable.Lookup(39113);
            this.groupRow3A.StylePriority.UseTextAlignment = false;
            this.groupRow3A.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3A.Weight = ConstantTable.qnv(14);
            // groupRow3ACell1
            this.groupRow3ACell1.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3ACell1.Multiline = true;
            this.groupRow3ACell1.Name = EmbeddedStringTable.Lookup(39140);
            this.groupRow3ACell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // RowSpan 3 reaches down through groupRow3B and groupRow3C, covering B1 and C1.
            this.groupRow3ACell1.RowSpan = 3;
            this.groupRow3ACell1.StylePriority.UseFont = false;
            this.groupRow3ACell1.Text = EmbeddedStringTable.Lookup(47989);
            // qnv(48) is column 1's share in row A. It must give the same fraction as B1's qnv(51)
            // and C1's qnv(54) for the span to line up.
            this.groupRow3ACell1.Weight = ConstantTable.qnv(48);
            // groupRow3ACell2
            this.groupRow3ACell2.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow3ACell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3ACell2.Multiline = true;
            this.groupRow3ACell2.Name = EmbeddedStringTable.Lookup(39005);
            this.groupRow3ACell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // This two-row span covers only B2. C2 and C3 in the last row stay visible as the
            // subheadings of columns 2 and 3.
            this.groupRow3ACell2.RowSpan = 2;
            this.groupRow3ACell2.StylePriority.UseBorders = false;
            this.groupRow3ACell2.StylePriority.UseFont = false;
            this.groupRow3ACell2.Text = EmbeddedStringTable.Lookup(47636);
            this.groupRow3ACell2.Weight = ConstantTable.qnv(49);
            // groupRow3ACell3
            this.groupRow3ACell3.Borders = BorderSide.Left | BorderSide.Bottom;
            // Caption cell over columns 4 to 13. CanGrow false keeps row A from growing, and its
            // text and BeforePrint handler match groupLabel3.
            this.groupRow3ACell3.CanGrow = false;
            this.groupRow3ACell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3ACell3.Multiline = true;
            this.groupRow3ACell3.Name = EmbeddedStringTable.Lookup(39028);
            this.groupRow3ACell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3ACell3.StylePriority.UseBorders = false;
            this.groupRow3ACell3.StylePriority.UseFont = false;
            this.groupRow3ACell3.Text = EmbeddedStringTable.Lookup(39057);
            this.groupRow3ACell3.Weight = ConstantTable.qnv(50);
            // The second subscriber of OnConsumptionTypeLabelBeforePrint. Moving this caption
            // means keeping the handler attached to it.
            this.groupRow3ACell3.BeforePrint += this.OnConsumptionTypeLabelBeforePrint;
            // groupRow3B
            this.groupRow3B.Cells.AddRange(new XRTableCell[] {
                this.groupRow3BCell1,
                this.groupRow3BCell2,
                this.groupRow3BCell3,
                this.groupRow3BCell4,
                this.groupRow3BCell5,
                this.groupRow3BCell6,
                this.groupRow3BCell7 });
            this.groupRow3B.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(23));
            this.groupRow3B.Name = EmbeddedStringTable.Lookup(40845);
            this.groupRow3B.StylePriority.UseTextAlignment = false;
            this.groupRow3B.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3B.Weight = ConstantTable.qnv(14);
            // groupRow3BCell1
            this.groupRow3BCell1.Multiline = true;
            // B1 and B2 are the slots under the A1 and A2 spans. B2 alone has a left padding of 4
            // instead of 2, and it clears UseBackColor and UsePadding.
            this.groupRow3BCell1.Name = EmbeddedStringTable.Lookup(40889);
            this.groupRow3BCell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3BCell1.Text = EmbeddedStringTable.Lookup(46959);
            this.groupRow3BCell1.Weight = ConstantTable.qnv(51);
            // groupRow3BCell2
            this.groupRow3BCell2.BackColor = Color.FromArgb(ConstantTable.gur(35), ConstantTable.gur(35), ConstantTable.gur(35));
            this.groupRow3BCell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3BCell2.Multiline = true;
            this.groupRow3BCell2.Name = EmbeddedStringTable.Lookup(40918);
            // The only padding in this table with a left value of 4. groupRow1BCell2 uses the same
            // value.
            this.groupRow3BCell2.Padding = new PaddingInfo(4, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3BCell2.StylePriority.UseBackColor = false;
            this.groupRow3BCell2.StylePriority.UseFont = false;
            this.groupRow3BCell2.StylePriority.UsePadding = false;
            this.groupRow3BCell2.StylePriority.UseTextAlignment = false;
            this.groupRow3BCell2.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow3BCell2.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3BCell2.Weight = ConstantTable.qnv(52);
            // groupRow3BCell3
            this.groupRow3BCell3.Borders = BorderSide.Left | BorderSide.Bottom;
            // B3 to B7 are the five subheadings, with equal weight qnv(53), each sitting over one
            // consumption/ratio pair in row C. Their text entries are the same ones groupTable1
            // uses for its B3 to B7.
            this.groupRow3BCell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3BCell3.Multiline = true;
            this.groupRow3BCell3.Name = EmbeddedStringTable.Lookup(40947);
            this.groupRow3BCell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3BCell3.StylePriority.UseBorders = false;
            this.groupRow3BCell3.StylePriority.UseFont = false;
            this.groupRow3BCell3.StylePriority.UseTextAlignment = false;
            this.groupRow3BCell3.Text = EmbeddedStringTable.Lookup(40929);
            this.groupRow3BCell3.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // Five equal weights over ten equal row C weights. Each B cell lines up with two C
            // cells only while qnv(53) stays twice qnv(57) relative to each row's total.
            this.groupRow3BCell3.Weight = ConstantTable.qnv(53);
            // groupRow3BCell4
            this.groupRow3BCell4.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow3BCell4.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3BCell4.Multiline = true;
            this.groupRow3BCell4.Name = EmbeddedStringTable.Lookup(40725);
            this.groupRow3BCell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3BCell4.StylePriority.UseBorders = false;
            this.groupRow3BCell4.StylePriority.UseFont = false;
            this.groupRow3BCell4.StylePriority.UseTextAlignment = false;
            this.groupRow3BCell4.Text = EmbeddedStringTable.Lookup(40754);
            this.groupRow3BCell4.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3BCell4.Weight = ConstantTable.qnv(53);
            // groupRow3BCell5
            this.groupRow3BCell5.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow3BCell5.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3BCell5.Multiline = true;
            this.groupRow3BCell5.Name = EmbeddedStringTable.Lookup(40760);
            this.groupRow3BCell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3BCell5.StylePriority.UseBorders = false;
            this.groupRow3BCell5.StylePriority.UseFont = false;
            this.groupRow3BCell5.StylePriority.UseTextAlignment = false;
            this.groupRow3BCell5.Text = EmbeddedStringTable.Lookup(40742);
            this.groupRow3BCell5.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3BCell5.Weight = ConstantTable.qnv(53);
            // groupRow3BCell6
            this.groupRow3BCell6.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow3BCell6.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3BCell6.Multiline = true;
            this.groupRow3BCell6.Name = EmbeddedStringTable.Lookup(40795);
            this.groupRow3BCell6.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3BCell6.StylePriority.UseBorders = false;
            this.groupRow3BCell6.StylePriority.UseFont = false;
            this.groupRow3BCell6.StylePriority.UseTextAlignment = false;
            this.groupRow3BCell6.Text = EmbeddedStringTable.Lookup(40777);
            this.groupRow3BCell6.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3BCell6.Weight = ConstantTable.qnv(53);
            // groupRow3BCell7
            this.groupRow3BCell7.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow3BCell7.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3BCell7.Multiline = true;
            this.groupRow3BCell7.Name = EmbeddedStringTable.Lookup(40781);
            this.groupRow3BCell7.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3BCell7.StylePriority.UseBorders = false;
            this.groupRow3BCell7.StylePriority.UseFont = false;
            this.groupRow3BCell7.StylePriority.UseTextAlignment = false;
            this.groupRow3BCell7.Text = EmbeddedStringTable.Lookup(40599);
            this.groupRow3BCell7.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3BCell7.Weight = ConstantTable.qnv(53);
            // groupRow3C
            this.groupRow3C.Cells.AddRange(new XRTableCell[] {
                this.groupRow3CCell1,
                this.groupRow3CCell2,
                this.groupRow3CCell3,
                this.groupRow3CCell4,
                this.groupRow3CCell5,
                this.groupRow3CCell6,
                this.groupRow3CCell7,
                this.groupRow3CCell8,
                this.groupRow3CCell9,
                this.groupRow3CCell10,
                this.groupRow3CCell11,
                this.groupRow3CCell12,
                this.groupRow3CCell13 });
            this.groupRow3C.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(23));
            // Row C sets size index 23 at row level. C1 sets no Font and clears UseFont, so it
            // inherits that row font, while the other twelve cells set size index 36.
            this.groupRow3C.Name = EmbeddedStringTable.Lookup(40603);
            this.groupRow3C.StylePriority.UseTextAlignment = false;
            this.groupRow3C.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3C.Weight = ConstantTable.qnv(14);
            // groupRow3CCell1
            this.groupRow3CCell1.Multiline = true;
            this.groupRow3CCell1.Name = EmbeddedStringTable.Lookup(40628);
            this.groupRow3CCell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell1.StylePriority.UseFont = false;
            // C1's Name differs from A1's, but its Text repeats A1's entry, 47989. It is a covered
            // slot under A1's three-row span.
            this.groupRow3CCell1.Text = EmbeddedStringTable.Lookup(47989);
            this.groupRow3CCell1.Weight = ConstantTable.qnv(54);
            // groupRow3CCell2
            this.groupRow3CCell2.Borders = BorderSide.Left;
            // C2 uses text entry 46446, the same entry groupRow2BCell2 uses as its column 2
            // subheading.
            this.groupRow3CCell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell2.Multiline = true;
            this.groupRow3CCell2.Name = EmbeddedStringTable.Lookup(40676);
            this.groupRow3CCell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell2.StylePriority.UseBorders = false;
            this.groupRow3CCell2.StylePriority.UseFont = false;
            this.groupRow3CCell2.Text = EmbeddedStringTable.Lookup(46446);
            this.groupRow3CCell2.Weight = ConstantTable.qnv(55);
            // groupRow3CCell3
            this.groupRow3CCell3.BackColor = Color.FromArgb(ConstantTable.gur(35), ConstantTable.gur(35), ConstantTable.gur(35));
            // C3 mirrors groupRow2BCell3: the same text entry, 35585, and an explicit back colour.
            this.groupRow3CCell3.Borders = BorderSide.Left;
            this.groupRow3CCell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell3.Multiline = true;
            this.groupRow3CCell3.Name = EmbeddedStringTable.Lookup(40505);
            this.groupRow3CCell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell3.StylePriority.UseBorders = false;
            this.groupRow3CCell3.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow3CCell3.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell3.Weight = ConstantTable.qnv(56);
            // groupRow3CCell4
            this.groupRow3CCell4.Borders = BorderSide.Left;
            // From C4 to C13 the texts alternate between 40542 and 35585, one pair per
            // consumption/ratio data column pair. groupTable1 alternates 38119 and 37925 instead.
            this.groupRow3CCell4.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell4.Multiline = true;
            this.groupRow3CCell4.Name = EmbeddedStringTable.Lookup(40528);
            this.groupRow3CCell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell4.StylePriority.UseBorders = false;
            this.groupRow3CCell4.StylePriority.UseFont = false;
            this.groupRow3CCell4.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell4.Text = EmbeddedStringTable.Lookup(40542);
            this.groupRow3CCell4.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // qnv(57) is used for all ten of C4 to C13, matching the equal qnv(47) weights of the
            // data columns below them.
            this.groupRow3CCell4.Weight = ConstantTable.qnv(57);
            // groupRow3CCell5
            this.groupRow3CCell5.Borders = BorderSide.Left;
            this.groupRow3CCell5.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell5.Multiline = true;
            this.groupRow3CCell5.Name = EmbeddedStringTable.Lookup(40321);
            this.groupRow3CCell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell5.StylePriority.UseBorders = false;
            this.groupRow3CCell5.StylePriority.UseFont = false;
            this.groupRow3CCell5.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell5.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow3CCell5.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell5.Weight = ConstantTable.qnv(57);
            // groupRow3CCell6
            this.groupRow3CCell6.Borders = BorderSide.Left;
            this.groupRow3CCell6.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell6.Multiline = true;
            this.groupRow3CCell6.Name = EmbeddedStringTable.Lookup(40382);
            this.groupRow3CCell6.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell6.StylePriority.UseBorders = false;
            this.groupRow3CCell6.StylePriority.UseFont = false;
            this.groupRow3CCell6.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell6.Text = EmbeddedStringTable.Lookup(40542);
            this.groupRow3CCell6.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell6.Weight = ConstantTable.qnv(57);
            // groupRow3CCell7
            this.groupRow3CCell7.Borders = BorderSide.Left;
            this.groupRow3CCell7.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell7.Multiline = true;
            this.groupRow3CCell7.Name = EmbeddedStringTable.Lookup(40410);
            this.groupRow3CCell7.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell7.StylePriority.UseBorders = false;
            this.groupRow3CCell7.StylePriority.UseFont = false;
            this.groupRow3CCell7.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell7.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow3CCell7.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell7.Weight = ConstantTable.qnv(57);
            // groupRow3CCell8
            this.groupRow3CCell8.Borders = BorderSide.Left;
            this.groupRow3CCell8.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell8.Multiline = true;
            this.groupRow3CCell8.Name = EmbeddedStringTable.Lookup(40438);
            this.groupRow3CCell8.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell8.StylePriority.UseBorders = false;
            this.groupRow3CCell8.StylePriority.UseFont = false;
            this.groupRow3CCell8.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell8.Text = EmbeddedStringTable.Lookup(40542);
            this.groupRow3CCell8.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell8.Weight = ConstantTable.qnv(57);
            // groupRow3CCell9
            this.groupRow3CCell9.Borders = BorderSide.Left;
            this.groupRow3CCell9.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell9.Multiline = true;
            this.groupRow3CCell9.Name = EmbeddedStringTable.Lookup(40245);
            this.groupRow3CCell9.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell9.StylePriority.UseBorders = false;
            this.groupRow3CCell9.StylePriority.UseFont = false;
            this.groupRow3CCell9.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell9.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow3CCell9.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell9.Weight = ConstantTable.qnv(57);
            // groupRow3CCell10
            this.groupRow3CCell10.Borders = BorderSide.Left;
            this.groupRow3CCell10.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell10.Multiline = true;
            this.groupRow3CCell10.Name = EmbeddedStringTable.Lookup(40256);
            this.groupRow3CCell10.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell10.StylePriority.UseBorders = false;
            this.groupRow3CCell10.StylePriority.UseFont = false;
            this.groupRow3CCell10.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell10.Text = EmbeddedStringTable.Lookup(40542);
            this.groupRow3CCell10.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell10.Weight = ConstantTable.qnv(57);
            // groupRow3CCell11
            this.groupRow3CCell11.Borders = BorderSide.Left;
            this.groupRow3CCell11.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell11.Multiline = true;
            this.groupRow3CCell11.Name = EmbeddedStringTable.Lookup(40314);
            this.groupRow3CCell11.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell11.StylePriority.UseBorders = false;
            this.groupRow3CCell11.StylePriority.UseFont = false;
            this.groupRow3CCell11.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell11.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow3CCell11.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell11.Weight = ConstantTable.qnv(57);
            // groupRow3CCell12
            this.groupRow3CCell12.Borders = BorderSide.Left;
            this.groupRow3CCell12.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell12.Multiline = true;
            this.groupRow3CCell12.Name = EmbeddedStringTable.Lookup(40086);
            this.groupRow3CCell12.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell12.StylePriority.UseBorders = false;
            this.groupRow3CCell12.StylePriority.UseFont = false;
            this.groupRow3CCell12.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell12.Text = EmbeddedStringTable.Lookup(40542);
            this.groupRow3CCell12.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell12.Weight = ConstantTable.qnv(57);
            // groupRow3CCell13
            this.groupRow3CCell13.Borders = BorderSide.Left;
            this.groupRow3CCell13.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow3CCell13.Multiline = true;
            this.groupRow3CCell13.Name = EmbeddedStringTable.Lookup(40176);
            this.groupRow3CCell13.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow3CCell13.StylePriority.UseBorders = false;
            this.groupRow3CCell13.StylePriority.UseFont = false;
            this.groupRow3CCell13.StylePriority.UseTextAlignment = false;
            this.groupRow3CCell13.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow3CCell13.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow3CCell13.Weight = ConstantTable.qnv(57);
            // masterFuelUnitParameter
            this.masterFuelUnitParameter.AllowNull = true;
            // AllowNull lets the parameter be left empty, so its value may be null when the report
            // prints. The Description entry here doubles as summaryLabel1's caption.
            this.masterFuelUnitParameter.Description = EmbeddedStringTable.Lookup(12600);
            this.masterFuelUnitParameter.Name = EmbeddedStringTable.Lookup(39955);
            // engineerFuelUnitParameter
            this.engineerFuelUnitParameter.AllowNull = true;
            // Same null rule as masterFuelUnitParameter. Its Description entry is summaryLabel2's
            // caption.
            this.engineerFuelUnitParameter.Description = EmbeddedStringTable.Lookup(12503);
            this.engineerFuelUnitParameter.Name = EmbeddedStringTable.Lookup(39967);
            // thirdDetailReport
            this.thirdDetailReport.Bands.AddRange(new Band[] { this.thirdDetailBand, this.groupHeader1 });
            // Level 1 places this section between detailBand2 and secondDetailReport in print
            // order, although it is created last.
            this.thirdDetailReport.Level = 1;
            this.thirdDetailReport.Name = EmbeddedStringTable.Lookup(39986);
            // thirdDetailBand
            this.thirdDetailBand.Controls.AddRange(new XRControl[] { this.footerTable });
            // Unlike secondDetailBand, this band sets neither KeepTogether nor a page break, so it
            // may be split at a page boundary.
            this.thirdDetailBand.HeightF = ConstantTable.qnu(24);
            this.thirdDetailBand.Name = EmbeddedStringTable.Lookup(40048);
            // footerTable
            this.footerTable.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(57786), EmbeddedStringTable.Lookup(57797)) });
            this.footerTable.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.footerTable.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(3));
            this.footerTable.Name = EmbeddedStringTable.Lookup(37774);
            this.footerTable.Rows.AddRange(new XRTableRow[] { this.footerRow });
            // Width qnu(44), matching groupTable1 above it, so the footer data columns sit under
            // the groupRow1C headings.
            this.footerTable.SizeF = new SizeF(ConstantTable.qnu(44), ConstantTable.qnu(24));
            this.footerTable.StylePriority.UseFont = false;
            // footerRow
            this.footerRow.BorderColor = Color.Black;
            this.footerRow.BorderWidth = ConstantTable.qnu(26);
            // Same thirteen-column structure, weights, Tags and bindings as detailRow. Only the
            // consumption and ratio handlers differ: they are the FormatFooter variants.
            this.footerRow.Cells.AddRange(new XRTableCell[] {
                this.footerCell1,
                this.footerCell2,
                this.footerCell3,
                this.footerCell4,
                this.footerCell5,
                this.footerCell6,
                this.footerCell7,
                this.footerCell8,
                this.footerCell9,
                this.footerCell10,
                this.footerCell11,
                this.footerCell12,
                this.footerCell13 });
            this.footerRow.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.footerRow.Name = EmbeddedStringTable.Lookup(37815);
            this.footerRow.StylePriority.UseBorderColor = false;
            this.footerRow.StylePriority.UseBorderWidth = false;
            this.footerRow.StylePriority.UseFont = false;
            this.footerRow.StylePriority.UseTextAlignment = false;
            this.footerRow.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // The shared data row weight. With a single row it changes nothing, as in detailRow.
            this.footerRow.Weight = ConstantTable.qnv(26);
            // footerCell1
            this.footerCell1.BorderColor = Color.Gray;
            this.footerCell1.BorderWidth = ConstantTable.qnu(27);
            this.footerCell1.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(33103)) });
            this.footerCell1.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.footerCell1.Multiline = true;
            this.footerCell1.Name = EmbeddedStringTable.Lookup(37837);
            this.footerCell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell1.StylePriority.UseBorderColor = false;
            this.footerCell1.StylePriority.UseBorderWidth = false;
            this.footerCell1.StylePriority.UseFont = false;
            this.footerCell1.StylePriority.UseTextAlignment = false;
            this.footerCell1.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            this.footerCell1.Weight = ConstantTable.qnv(44);
            // Columns 1 to 3 use the same ApplyGroupBorders handler as the other two data tables.
            this.footerCell1.BeforePrint += this.ApplyGroupBorders;
            // footerCell2
            this.footerCell2.BorderColor = Color.Gray;
            this.footerCell2.BorderWidth = ConstantTable.qnu(27);
            this.footerCell2.CanGrow = false;
            this.footerCell2.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(57441)) });
            this.footerCell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.footerCell2.Multiline = true;
            this.footerCell2.Name = EmbeddedStringTable.Lookup(37692);
            this.footerCell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell2.StylePriority.UseBorderColor = false;
            this.footerCell2.StylePriority.UseBorderWidth = false;
            this.footerCell2.StylePriority.UseFont = false;
            this.footerCell2.StylePriority.UseTextAlignment = false;
            this.footerCell2.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            this.footerCell2.Weight = ConstantTable.qnv(45);
            // Column 2 repeats detailCell2's bindings, expressions 57587 and 57441.
            this.footerCell2.BeforePrint += this.ApplyGroupBorders;
            // footerCell3
            this.footerCell3.BorderColor = Color.Gray;
            this.footerCell3.BorderWidth = ConstantTable.qnu(27);
            this.footerCell3.CanGrow = false;
            this.footerCell3.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(59154)) });
            this.footerCell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(1), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.footerCell3.Multiline = true;
            this.footerCell3.Name = EmbeddedStringTable.Lookup(37759);
            this.footerCell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell3.StylePriority.UseBorderColor = false;
            this.footerCell3.StylePriority.UseBorderWidth = false;
            this.footerCell3.StylePriority.UseFont = false;
            this.footerCell3.StylePriority.UseTextAlignment = false;
            this.footerCell3.TextAlignment = (TextAlignment)ConstantTable.gur(14);
            this.footerCell3.TextTrimming = StringTrimming.EllipsisCharacter;
            this.footerCell3.Weight = ConstantTable.qnv(46);
            this.footerCell3.BeforePrint += this.ApplyGroupBorders;
            // footerCell4
            this.footerCell4.BorderColor = Color.Gray;
            this.footerCell4.BorderWidth = ConstantTable.qnu(27);
            this.footerCell4.CanGrow = false;
            this.footerCell4.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.footerCell4.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell4.Multiline = true;
            this.footerCell4.Name = EmbeddedStringTable.Lookup(37630);
            this.footerCell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell4.StylePriority.UseBorderColor = false;
            this.footerCell4.StylePriority.UseBorderWidth = false;
            this.footerCell4.StylePriority.UsePadding = false;
            this.footerCell4.StylePriority.UseTextAlignment = false;
            this.footerCell4.Tag = EmbeddedStringTable.Lookup(57873);
            this.footerCell4.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell4.TextTrimming = StringTrimming.EllipsisCharacter;
            this.footerCell4.Weight = ConstantTable.qnv(47);
            // Columns 4, 6, 8, 10 and 12 use FormatFooterConsumption, and columns 5, 7, 9, 11 and
            // 13 use FormatFooterRatio. These are the counterparts of the detail handlers and use
            // the same Tag entries.
            this.footerCell4.BeforePrint += this.FormatFooterConsumption;
            // footerCell5
            this.footerCell5.BorderColor = Color.Gray;
            this.footerCell5.BorderWidth = ConstantTable.qnu(27);
            this.footerCell5.CanGrow = false;
            this.footerCell5.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.footerCell5.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell5.Multiline = true;
            this.footerCell5.Name = EmbeddedStringTable.Lookup(37445);
            this.footerCell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell5.StylePriority.UseBorderColor = false;
            this.footerCell5.StylePriority.UseBorderWidth = false;
            this.footerCell5.StylePriority.UsePadding = false;
            this.footerCell5.StylePriority.UseTextAlignment = false;
            this.footerCell5.Tag = EmbeddedStringTable.Lookup(57873);
            this.footerCell5.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell5.TextTrimming = StringTrimming.EllipsisCharacter;
            this.footerCell5.Weight = ConstantTable.qnv(47);
            // The first FormatFooterRatio cell, sharing Tag entry 57873 with footerCell4.
            this.footerCell5.BeforePrint += this.FormatFooterRatio;
            // footerCell6
            this.footerCell6.BorderColor = Color.Gray;
            this.footerCell6.BorderWidth = ConstantTable.qnu(27);
            this.footerCell6.CanGrow = false;
            this.footerCell6.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.footerCell6.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell6.Multiline = true;
            this.footerCell6.Name = EmbeddedStringTable.Lookup(37311);
            this.footerCell6.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell6.StylePriority.UseBorderColor = false;
            this.footerCell6.StylePriority.UseBorderWidth = false;
            this.footerCell6.StylePriority.UsePadding = false;
            this.footerCell6.StylePriority.UseTextAlignment = false;
            this.footerCell6.Tag = EmbeddedStringTable.Lookup(34079);
            this.footerCell6.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell6.TextTrimming = StringTrimming.EllipsisCharacter;
            this.footerCell6.Weight = ConstantTable.qnv(47);
            this.footerCell6.BeforePrint += this.FormatFooterConsumption;
            // footerCell7
            this.footerCell7.BorderColor = Color.Gray;
            this.footerCell7.BorderWidth = ConstantTable.qnu(27);
            this.footerCell7.CanGrow = false;
            this.footerCell7.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(7595), EmbeddedStringTable.Lookup(57587)),
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.footerCell7.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell7.Multiline = true;
            this.footerCell7.Name = EmbeddedStringTable.Lookup(37370);
            this.footerCell7.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell7.StylePriority.UseBorderColor = false;
            this.footerCell7.StylePriority.UseBorderWidth = false;
            this.footerCell7.StylePriority.UsePadding = false;
            this.footerCell7.StylePriority.UseTextAlignment = false;
            this.footerCell7.Tag = EmbeddedStringTable.Lookup(34079);
            this.footerCell7.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell7.TextTrimming = StringTrimming.EllipsisCharacter;
            this.footerCell7.Weight = ConstantTable.qnv(47);
            this.footerCell7.BeforePrint += this.FormatFooterRatio;
            // footerCell8
            this.footerCell8.BorderColor = Color.Gray;
            this.footerCell8.BorderWidth = ConstantTable.qnu(27);
            this.footerCell8.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.footerCell8.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell8.Multiline = true;
            this.footerCell8.Name = EmbeddedStringTable.Lookup(37207);
            this.footerCell8.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell8.StylePriority.UseBorderColor = false;
            this.footerCell8.StylePriority.UseBorderWidth = false;
            this.footerCell8.StylePriority.UsePadding = false;
            this.footerCell8.StylePriority.UseTextAlignment = false;
            this.footerCell8.Tag = EmbeddedStringTable.Lookup(39847);
            this.footerCell8.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell8.Weight = ConstantTable.qnv(47);
            // Columns 8 to 13 leave CanGrow at its default and have no ellipsis trimming, exactly
            // as in detailRow.
            this.footerCell8.BeforePrint += this.FormatFooterConsumption;
            // footerCell9
            this.footerCell9.BorderColor = Color.Gray;
            this.footerCell9.BorderWidth = ConstantTable.qnu(27);
            this.footerCell9.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.footerCell9.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell9.Multiline = true;
            this.footerCell9.Name = EmbeddedStringTable.Lookup(37246);
            this.footerCell9.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell9.StylePriority.UseBorderColor = false;
            this.footerCell9.StylePriority.UseBorderWidth = false;
            this.footerCell9.StylePriority.UsePadding = false;
            this.footerCell9.StylePriority.UseTextAlignment = false;
            this.footerCell9.Tag = EmbeddedStringTable.Lookup(39847);
            this.footerCell9.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell9.Weight = ConstantTable.qnv(47);
            this.footerCell9.BeforePrint += this.FormatFooterRatio;
            // footerCell10
            this.footerCell10.BorderColor = Color.Gray;
            this.footerCell10.BorderWidth = ConstantTable.qnu(27);
            // The same expression-39777 exception as detailCell10.
            this.footerCell10.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(39777)) });
            this.footerCell10.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell10.Multiline = true;
            this.footerCell10.Name = EmbeddedStringTable.Lookup(37046);
            this.footerCell10.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell10.StylePriority.UseBorderColor = false;
            this.footerCell10.StylePriority.UseBorderWidth = false;
            this.footerCell10.StylePriority.UsePadding = false;
            this.footerCell10.StylePriority.UseTextAlignment = false;
            this.footerCell10.Tag = EmbeddedStringTable.Lookup(39632);
            this.footerCell10.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell10.Weight = ConstantTable.qnv(47);
            this.footerCell10.BeforePrint += this.FormatFooterConsumption;
            // footerCell11
            this.footerCell11.BorderColor = Color.Gray;
            this.footerCell11.BorderWidth = ConstantTable.qnu(27);
            this.footerCell11.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.footerCell11.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell11.Multiline = true;
            this.footerCell11.Name = EmbeddedStringTable.Lookup(37116);
            this.footerCell11.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell11.StylePriority.UseBorderColor = false;
            this.footerCell11.StylePriority.UseBorderWidth = false;
            this.footerCell11.StylePriority.UsePadding = false;
            this.footerCell11.StylePriority.UseTextAlignment = false;
            this.footerCell11.Tag = EmbeddedStringTable.Lookup(39632);
            this.footerCell11.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell11.Weight = ConstantTable.qnv(47);
            this.footerCell11.BeforePrint += this.FormatFooterRatio;
            // footerCell12
            this.footerCell12.BorderColor = Color.Gray;
            this.footerCell12.BorderWidth = ConstantTable.qnu(27);
            this.footerCell12.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.footerCell12.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell12.Multiline = true;
            this.footerCell12.Name = EmbeddedStringTable.Lookup(36946);
            this.footerCell12.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell12.StylePriority.UseBorderColor = false;
            this.footerCell12.StylePriority.UseBorderWidth = false;
            this.footerCell12.StylePriority.UsePadding = false;
            this.footerCell12.StylePriority.UseTextAlignment = false;
            this.footerCell12.Tag = EmbeddedStringTable.Lookup(39303);
            this.footerCell12.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell12.Weight = ConstantTable.qnv(47);
            this.footerCell12.BeforePrint += this.FormatFooterConsumption;
            // footerCell13
            this.footerCell13.BorderColor = Color.Gray;
            this.footerCell13.BorderWidth = ConstantTable.qnu(27);
            this.footerCell13.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding(EmbeddedStringTable.Lookup(15484), EmbeddedStringTable.Lookup(13226), EmbeddedStringTable.Lookup(34669)) });
            this.footerCell13.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(28));
            this.footerCell13.Multiline = true;
            this.footerCell13.Name = EmbeddedStringTable.Lookup(38817);
            this.footerCell13.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.footerCell13.StylePriority.UseBorderColor = false;
            this.footerCell13.StylePriority.UseBorderWidth = false;
            this.footerCell13.StylePriority.UsePadding = false;
            this.footerCell13.StylePriority.UseTextAlignment = false;
            this.footerCell13.Tag = EmbeddedStringTable.Lookup(39303);
            this.footerCell13.TextAlignment = (TextAlignment)ConstantTable.gur(33);
            this.footerCell13.Weight = ConstantTable.qnv(47);
            this.footerCell13.BeforePrint += this.FormatFooterRatio;
            // groupHeader1
            this.groupHeader1.Controls.AddRange(new XRControl[] { this.groupLabel1, this.groupTable1 });
            // Same height and inner geometry as groupHeader3. Only captions, heading texts and the
            // caption handler differ.
            this.groupHeader1.HeightF = ConstantTable.qnu(45);
            this.groupHeader1.KeepTogether = true;
            this.groupHeader1.Name = EmbeddedStringTable.Lookup(38881);
            // Reprints the caption and heading rows on each page this section continues onto.
            this.groupHeader1.RepeatEveryPage = true;
            // groupLabel1
            this.groupLabel1.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(30), FontStyle.Bold);
            this.groupLabel1.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(40));
            this.groupLabel1.Multiline = true;
            this.groupLabel1.Name = EmbeddedStringTable.Lookup(38681);
            this.groupLabel1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupLabel1.SizeF = new SizeF(ConstantTable.qnu(46), ConstantTable.qnu(33));
            this.groupLabel1.StylePriority.UseFont = false;
            this.groupLabel1.Text = EmbeddedStringTable.Lookup(38658);
            // OnConsumptionLabelBeforePrint serves this caption and groupRow1ACell3, which share
            // text entry 38658. They are the counterpart of groupHeader3's caption pair.
            this.groupLabel1.BeforePrint += this.OnConsumptionLabelBeforePrint;
            // groupTable1
            this.groupTable1.BackColor = Color.FromArgb(ConstantTable.gur(35), ConstantTable.gur(35), ConstantTable.gur(35));
            this.groupTable1.LocationFloat = new PointFloat(ConstantTable.qnu(3), ConstantTable.qnu(47));
            this.groupTable1.Name = EmbeddedStringTable.Lookup(38724);
            // Three rows with the same span structure as groupTable3: A1 spans three rows, A2
            // spans two, and A3 sits over five subheadings that each cover two of row C's thirteen
            // cells.
            this.groupTable1.Rows.AddRange(new XRTableRow[] { this.groupRow1A, this.groupRow1B, this.groupRow1C });
            this.groupTable1.SizeF = new SizeF(ConstantTable.qnu(44), ConstantTable.qnu(48));
            this.groupTable1.StylePriority.UseBackColor = false;
            this.groupTable1.StylePriority.UseTextAlignment = false;
            this.groupTable1.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            // groupRow1A
            this.groupRow1A.Cells.AddRange(new XRTableCell[] {
                this.groupRow1ACell1,
                this.groupRow1ACell2,
                this.groupRow1ACell3 });
            this.groupRow1A.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(23));
            this.groupRow1A.Name = EmbeddedStringTable.Lookup(38780);
            this.groupRow1A.StylePriority.UseTextAlignment = false;
            this.groupRow1A.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1A.Weight = ConstantTable.qnv(14);
            // groupRow1ACell1
            this.groupRow1ACell1.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1ACell1.Multiline = true;
            this.groupRow1ACell1.Name = EmbeddedStringTable.Lookup(38533);
            this.groupRow1ACell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // Three-row span, as on groupRow3ACell1. It uses the same text entry, 47989.
            this.groupRow1ACell1.RowSpan = 3;
            this.groupRow1ACell1.StylePriority.UseFont = false;
            this.groupRow1ACell1.Text = EmbeddedStringTable.Lookup(47989);
            this.groupRow1ACell1.Weight = ConstantTable.qnv(48);
            // groupRow1ACell2
            this.groupRow1ACell2.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow1ACell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1ACell2.Multiline = true;
            this.groupRow1ACell2.Name = EmbeddedStringTable.Lookup(38560);
            this.groupRow1ACell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // Two-row span covering B2. C2 and C3 sit beneath it as the column 2 and 3
            // subheadings.
            this.groupRow1ACell2.RowSpan = 2;
            this.groupRow1ACell2.StylePriority.UseBorders = false;
            this.groupRow1ACell2.StylePriority.UseFont = false;
            this.groupRow1ACell2.Text = EmbeddedStringTable.Lookup(47636);
            this.groupRow1ACell2.Weight = ConstantTable.qnv(49);
            // groupRow1ACell3
            this.groupRow1ACell3.Borders = BorderSide.Left | BorderSide.Bottom;
            // CanGrow false keeps row A from growing. The text entry and handler are shared with
            // groupLabel1.
            this.groupRow1ACell3.CanGrow = false;
            this.groupRow1ACell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1ACell3.Multiline = true;
            this.groupRow1ACell3.Name = EmbeddedStringTable.Lookup(38627);
            this.groupRow1ACell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1ACell3.StylePriority.UseBorders = false;
            this.groupRow1ACell3.StylePriority.UseFont = false;
            this.groupRow1ACell3.Text = EmbeddedStringTable.Lookup(38658);
            this.groupRow1ACell3.Weight = ConstantTable.qnv(50);
            // The second subscriber of OnConsumptionLabelBeforePrint.
            this.groupRow1ACell3.BeforePrint += this.OnConsumptionLabelBeforePrint;
            // groupRow1B
            this.groupRow1B.Cells.AddRange(new XRTableCell[] {
                this.groupRow1BCell1,
                this.groupRow1BCell2,
                this.groupRow1BCell3,
                this.groupRow1BCell4,
                this.groupRow1BCell5,
                this.groupRow1BCell6,
                this.groupRow1BCell7 });
            this.groupRow1B.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(23));
            this.groupRow1B.Name = EmbeddedStringTable.Lookup(38448);
            this.groupRow1B.StylePriority.UseTextAlignment = false;
            this.groupRow1B.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1B.Weight = ConstantTable.qnv(14);
            // groupRow1BCell1
            this.groupRow1BCell1.Multiline = true;
            this.groupRow1BCell1.Name = EmbeddedStringTable.Lookup(38460);
            this.groupRow1BCell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            // Covered slot under A1's span. It uses the same text entry as in the other two
            // heading tables.
            this.groupRow1BCell1.Text = EmbeddedStringTable.Lookup(46959);
            this.groupRow1BCell1.Weight = ConstantTable.qnv(51);
            // groupRow1BCell2
            this.groupRow1BCell2.BackColor = Color.FromArgb(ConstantTable.gur(35), ConstantTable.gur(35), ConstantTable.gur(35));
            this.groupRow1BCell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1BCell2.Multiline = true;
            this.groupRow1BCell2.Name = EmbeddedStringTable.Lookup(38498);
            // Left padding of 4, as on groupRow3BCell2. It is the only non-2 padding in this
            // table.
            this.groupRow1BCell2.Padding = new PaddingInfo(4, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1BCell2.StylePriority.UseBackColor = false;
            this.groupRow1BCell2.StylePriority.UseFont = false;
            this.groupRow1BCell2.StylePriority.UsePadding = false;
            this.groupRow1BCell2.StylePriority.UseTextAlignment = false;
            this.groupRow1BCell2.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow1BCell2.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1BCell2.Weight = ConstantTable.qnv(52);
            // groupRow1BCell3
            this.groupRow1BCell3.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow1BCell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1BCell3.Multiline = true;
            this.groupRow1BCell3.Name = EmbeddedStringTable.Lookup(38281);
            this.groupRow1BCell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1BCell3.StylePriority.UseBorders = false;
            this.groupRow1BCell3.StylePriority.UseFont = false;
            this.groupRow1BCell3.StylePriority.UseTextAlignment = false;
            // B3 to B7 repeat groupTable3's subheading entries one for one. Editing one of them
            // changes the headings of both sections.
            this.groupRow1BCell3.Text = EmbeddedStringTable.Lookup(40929);
            this.groupRow1BCell3.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1BCell3.Weight = ConstantTable.qnv(53);
            // groupRow1BCell4
            this.groupRow1BCell4.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow1BCell4.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1BCell4.Multiline = true;
            this.groupRow1BCell4.Name = EmbeddedStringTable.Lookup(38327);
            this.groupRow1BCell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1BCell4.StylePriority.UseBorders = false;
            this.groupRow1BCell4.StylePriority.UseFont = false;
            this.groupRow1BCell4.StylePriority.UseTextAlignment = false;
            this.groupRow1BCell4.Text = EmbeddedStringTable.Lookup(40754);
            this.groupRow1BCell4.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1BCell4.Weight = ConstantTable.qnv(53);
            // groupRow1BCell5
            this.groupRow1BCell5.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow1BCell5.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1BCell5.Multiline = true;
            this.groupRow1BCell5.Name = EmbeddedStringTable.Lookup(38386);
            this.groupRow1BCell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1BCell5.StylePriority.UseBorders = false;
            this.groupRow1BCell5.StylePriority.UseFont = false;
            this.groupRow1BCell5.StylePriority.UseTextAlignment = false;
            this.groupRow1BCell5.Text = EmbeddedStringTable.Lookup(40742);
            this.groupRow1BCell5.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1BCell5.Weight = ConstantTable.qnv(53);
            // groupRow1BCell6
            this.groupRow1BCell6.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow1BCell6.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1BCell6.Multiline = true;
            this.groupRow1BCell6.Name = EmbeddedStringTable.Lookup(38173);
            this.groupRow1BCell6.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1BCell6.StylePriority.UseBorders = false;
            this.groupRow1BCell6.StylePriority.UseFont = false;
            this.groupRow1BCell6.StylePriority.UseTextAlignment = false;
            this.groupRow1BCell6.Text = EmbeddedStringTable.Lookup(40777);
            this.groupRow1BCell6.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1BCell6.Weight = ConstantTable.qnv(53);
            // groupRow1BCell7
            this.groupRow1BCell7.Borders = BorderSide.Left | BorderSide.Bottom;
            this.groupRow1BCell7.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1BCell7.Multiline = true;
            this.groupRow1BCell7.Name = EmbeddedStringTable.Lookup(38184);
            this.groupRow1BCell7.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1BCell7.StylePriority.UseBorders = false;
            this.groupRow1BCell7.StylePriority.UseFont = false;
            this.groupRow1BCell7.StylePriority.UseTextAlignment = false;
            this.groupRow1BCell7.Text = EmbeddedStringTable.Lookup(40599);
            this.groupRow1BCell7.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1BCell7.Weight = ConstantTable.qnv(53);
            // groupRow1C
            this.groupRow1C.Cells.AddRange(new XRTableCell[] {
                this.groupRow1CCell1,
                this.groupRow1CCell2,
                this.groupRow1CCell3,
                this.groupRow1CCell4,
                this.groupRow1CCell5,
                this.groupRow1CCell6,
                this.groupRow1CCell7,
                this.groupRow1CCell8,
                this.groupRow1CCell9,
                this.groupRow1CCell10,
                this.groupRow1CCell11,
                this.groupRow1CCell12,
                this.groupRow1CCell13 });
            // Row C's font rule is the same as groupRow3C: size index 23 at row level, which only
            // C1 inherits.
            this.groupRow1C.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(23));
            this.groupRow1C.Name = EmbeddedStringTable.Lookup(38259);
            this.groupRow1C.StylePriority.UseTextAlignment = false;
            this.groupRow1C.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1C.Weight = ConstantTable.qnv(14);
            // groupRow1CCell1
            this.groupRow1CCell1.Multiline = true;
            this.groupRow1CCell1.Name = EmbeddedStringTable.Lookup(38271);
            this.groupRow1CCell1.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell1.StylePriority.UseFont = false;
            // Covered slot under A1's three-row span.
            this.groupRow1CCell1.Text = EmbeddedStringTable.Lookup(47989);
            this.groupRow1CCell1.Weight = ConstantTable.qnv(54);
            // groupRow1CCell2
            this.groupRow1CCell2.Borders = BorderSide.Left;
            this.groupRow1CCell2.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell2.Multiline = true;
            this.groupRow1CCell2.Name = EmbeddedStringTable.Lookup(38025);
            this.groupRow1CCell2.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell2.StylePriority.UseBorders = false;
            this.groupRow1CCell2.StylePriority.UseFont = false;
            this.groupRow1CCell2.Text = EmbeddedStringTable.Lookup(46446);
            this.groupRow1CCell2.Weight = ConstantTable.qnv(55);
            // groupRow1CCell3
            this.groupRow1CCell3.BackColor = Color.FromArgb(ConstantTable.gur(35), ConstantTable.gur(35), ConstantTable.gur(35));
            this.groupRow1CCell3.Borders = BorderSide.Left;
            this.groupRow1CCell3.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell3.Multiline = true;
            this.groupRow1CCell3.Name = EmbeddedStringTable.Lookup(38061);
            this.groupRow1CCell3.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell3.Text = EmbeddedStringTable.Lookup(35585);
            this.groupRow1CCell3.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell3.Weight = ConstantTable.qnv(56);
            // groupRow1CCell4
            this.groupRow1CCell4.Borders = BorderSide.Left;
            this.groupRow1CCell4.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell4.Multiline = true;
            this.groupRow1CCell4.Name = EmbeddedStringTable.Lookup(38137);
            this.groupRow1CCell4.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell4.StylePriority.UseBorders = false;
            this.groupRow1CCell4.StylePriority.UseFont = false;
            this.groupRow1CCell4.StylePriority.UseTextAlignment = false;
            // Entry 38119 on C4, C6, C8, C10 and C12, above the FormatFooterConsumption columns.
            // Entry 37925 on the odd cells, above the FormatFooterRatio columns.
            this.groupRow1CCell4.Text = EmbeddedStringTable.Lookup(38119);
            this.groupRow1CCell4.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell4.Weight = ConstantTable.qnv(57);
            // groupRow1CCell5
            this.groupRow1CCell5.Borders = BorderSide.Left;
            this.groupRow1CCell5.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell5.Multiline = true;
            this.groupRow1CCell5.Name = EmbeddedStringTable.Lookup(37918);
            this.groupRow1CCell5.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell5.StylePriority.UseBorders = false;
            this.groupRow1CCell5.StylePriority.UseFont = false;
            this.groupRow1CCell5.StylePriority.UseTextAlignment = false;
            this.groupRow1CCell5.Text = EmbeddedStringTable.Lookup(37925);
            this.groupRow1CCell5.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell5.Weight = ConstantTable.qnv(57);
            // groupRow1CCell6
            this.groupRow1CCell6.Borders = BorderSide.Left;
            this.groupRow1CCell6.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell6.Multiline = true;
            this.groupRow1CCell6.Name = EmbeddedStringTable.Lookup(37982);
            this.groupRow1CCell6.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell6.StylePriority.UseBorders = false;
            this.groupRow1CCell6.StylePriority.UseFont = false;
            this.groupRow1CCell6.StylePriority.UseTextAlignment = false;
            this.groupRow1CCell6.Text = EmbeddedStringTable.Lookup(38119);
            this.groupRow1CCell6.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell6.Weight = ConstantTable.qnv(57);
            // groupRow1CCell7
            this.groupRow1CCell7.Borders = BorderSide.Left;
            this.groupRow1CCell7.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell7.Multiline = true;
            this.groupRow1CCell7.Name = EmbeddedStringTable.Lookup(38009);
            this.groupRow1CCell7.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell7.StylePriority.UseBorders = false;
            this.groupRow1CCell7.StylePriority.UseFont = false;
            this.groupRow1CCell7.StylePriority.UseTextAlignment = false;
            this.groupRow1CCell7.Text = EmbeddedStringTable.Lookup(37925);
            this.groupRow1CCell7.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell7.Weight = ConstantTable.qnv(57);
            // groupRow1CCell8
            this.groupRow1CCell8.Borders = BorderSide.Left;
            this.groupRow1CCell8.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell8.Multiline = true;
            this.groupRow1CCell8.Name = EmbeddedStringTable.Lookup(93114);
            this.groupRow1CCell8.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell8.StylePriority.UseBorders = false;
            this.groupRow1CCell8.StylePriority.UseFont = false;
            this.groupRow1CCell8.StylePriority.UseTextAlignment = false;
            this.groupRow1CCell8.Text = EmbeddedStringTable.Lookup(38119);
            this.groupRow1CCell8.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell8.Weight = ConstantTable.qnv(57);
            // groupRow1CCell9
            this.groupRow1CCell9.Borders = BorderSide.Left;
            this.groupRow1CCell9.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell9.Multiline = true;
            this.groupRow1CCell9.Name = EmbeddedStringTable.Lookup(93126);
            this.groupRow1CCell9.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell9.StylePriority.UseBorders = false;
            this.groupRow1CCell9.StylePriority.UseFont = false;
            this.groupRow1CCell9.StylePriority.UseTextAlignment = false;
            this.groupRow1CCell9.Text = EmbeddedStringTable.Lookup(37925);
            this.groupRow1CCell9.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell9.Weight = ConstantTable.qnv(57);
            // groupRow1CCell10
            this.groupRow1CCell10.Borders = BorderSide.Left;
            this.groupRow1CCell10.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell10.Multiline = true;
            this.groupRow1CCell10.Name = EmbeddedStringTable.Lookup(92958);
            this.groupRow1CCell10.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell10.StylePriority.UseBorders = false;
            this.groupRow1CCell10.StylePriority.UseFont = false;
            this.groupRow1CCell10.StylePriority.UseTextAlignment = false;
            this.groupRow1CCell10.Text = EmbeddedStringTable.Lookup(38119);
            this.groupRow1CCell10.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell10.Weight = ConstantTable.qnv(57);
            // groupRow1CCell11
            this.groupRow1CCell11.Borders = BorderSide.Left;
            this.groupRow1CCell11.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell11.Multiline = true;
            this.groupRow1CCell11.Name = EmbeddedStringTable.Lookup(92970);
            this.groupRow1CCell11.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell11.StylePriority.UseBorders = false;
            this.groupRow1CCell11.StylePriority.UseFont = false;
            this.groupRow1CCell11.StylePriority.UseTextAlignment = false;
            this.groupRow1CCell11.Text = EmbeddedStringTable.Lookup(37925);
            this.groupRow1CCell11.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell11.Weight = ConstantTable.qnv(57);
            // groupRow1CCell12
            this.groupRow1CCell12.Borders = BorderSide.Left;
            this.groupRow1CCell12.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell12.Multiline = true;
            this.groupRow1CCell12.Name = EmbeddedStringTable.Lookup(92999);
            this.groupRow1CCell12.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell12.StylePriority.UseBorders = false;
            this.groupRow1CCell12.StylePriority.UseFont = false;
            this.groupRow1CCell12.StylePriority.UseTextAlignment = false;
            this.groupRow1CCell12.Text = EmbeddedStringTable.Lookup(38119);
            this.groupRow1CCell12.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell12.Weight = ConstantTable.qnv(57);
            // groupRow1CCell13
            this.groupRow1CCell13.Borders = BorderSide.Left;
            this.groupRow1CCell13.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(36));
            this.groupRow1CCell13.Multiline = true;
            this.groupRow1CCell13.Name = EmbeddedStringTable.Lookup(92819);
            this.groupRow1CCell13.Padding = new PaddingInfo(2, 2, 0, 0, ConstantTable.qnu(4));
            this.groupRow1CCell13.StylePriority.UseBorders = false;
            this.groupRow1CCell13.StylePriority.UseFont = false;
            this.groupRow1CCell13.StylePriority.UseTextAlignment = false;
            this.groupRow1CCell13.Text = EmbeddedStringTable.Lookup(37925);
            this.groupRow1CCell13.TextAlignment = (TextAlignment)ConstantTable.gur(15);
            this.groupRow1CCell13.Weight = ConstantTable.qnv(57);
            // FleetStatusReport
            this.Bands.AddRange(new Band[] {
                this.topMarginBand,
                this.bottomMarginBand,
                this.detailBand,
                this.detailBand2,
                this.reportFooter,
                this.secondDetailReport,
                this.thirdDetailReport });
            // DefaultFileName is the file name proposed when a document is exported or saved from
            // print preview.
            this.ExportOptions.PrintPreview.DefaultFileName = EmbeddedStringTable.Lookup(92814);
            // The report-level Font is inherited by every control that does not set its own, such
            // as headerRow2 and its cells.
            this.Font = new Font(EmbeddedStringTable.Lookup(15521), ConstantTable.qnu(13));
            // With Landscape set, the sheet is used turned sideways. The wide data tables rely on
            // that width.
            this.Landscape = true;
            // Margins are given as left, right, top and bottom; top and bottom share gur(39).
            this.Margins = new System.Drawing.Printing.Margins(ConstantTable.gur(38), ConstantTable.gur(32), ConstantTable.gur(39), ConstantTable.gur(39));
            // PageHeight and PageWidth are set explicitly from gur(40) and gur(41) alongside
            // PaperKind A4 below. All three should describe the same sheet, so changing one means
            // checking the others.
            this.PageHeight = ConstantTable.gur(40);
            this.PageWidth = ConstantTable.gur(41);
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            // This order is the order of the parameters panel and the index order
            // FleetStatusReport_ParametersRequestSubmit walks. titleParameter is in the list but never appears in the
            // panel because it is hidden.
            this.Parameters.AddRange(new Parameter[] {
                this.appVersionParameter,
                this.distanceUnitParameter,
                this.speedUnitParameter,
                this.speedShortUnitParameter,
                this.titleParameter,
                this.masterFuelUnitParameter,
                this.engineerFuelUnitParameter });
            // Registers labelStyle so that controls can refer to it by its Name.
            this.StyleSheet.AddRange(new XRControlStyle[] { this.labelStyle });
            this.Version = EmbeddedStringTable.Lookup(92895);
            // Attaches the parameter-submit logger defined near the top of this class.
            this.ParametersRequestSubmit += this.FleetStatusReport_ParametersRequestSubmit;
            // The report-level BeforePrint handler runs once, when document generation starts,
            // before any band prints.
            this.BeforePrint += this.FleetStatusReport_BeforePrint;
            ((ISupportInitialize)this.headerTable).EndInit();
            ((ISupportInitialize)this.vesselTable).EndInit();
            ((ISupportInitialize)this.groupTable2).EndInit();
            ((ISupportInitialize)this.detailTable).EndInit();
            ((ISupportInitialize)this.groupTable3).EndInit();
            ((ISupportInitialize)this.footerTable).EndInit();
            ((ISupportInitialize)this.groupTable1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
