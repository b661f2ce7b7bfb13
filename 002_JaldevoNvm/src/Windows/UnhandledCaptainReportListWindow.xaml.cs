/*
 * Lists a voyage's captain reports that are not yet applied and lets the user postpone, delete,
 * view or apply them to a port rotation picked from a second grid. The report grid's unbound port
 * and type columns are read from the ArrivalReport or DepartureReport behind each row. Applying
 * first checks the report against the voyage's current position and arrival or departure state. It
 * then opens CaptainReportDialog with a cloned voyage holding the report and a cloned report whose
 * ports and time zones follow the chosen rotation, and gives the dialog's report to the view
 * model. Deleting or applying sets IsChanged, and the window closes with a false result once no
 * reports remain.
 */
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Dialogs.Reports;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using System;
using System.Linq;
using System.Windows;

namespace Jaldevo.Nvm.Windows
{
    /// <summary>
    /// UnhandledCaptainReportListWindow
    /// </summary>
    public partial class UnhandledCaptainReportListWindow : BaseWindow
    {
        /// <summary>
        /// Only a cast of DataContext, so it is usable only after InitializeComponent has run.
        /// </summary>
        private UnhandledCaptainReportListVM ViewModel
        {
            get { return (UnhandledCaptainReportListVM)DataContext; }
        }

        /// <summary>
        /// Set only by deleting or applying; viewing or postponing leaves it false.
        /// </summary>
        public bool IsChanged { get; private set; }

        /// <summary>
        /// UnhandledCaptainReportListWindow
        /// </summary>
        /// <param name="voyage"></param>
        /// <param name="windowPosition"></param>
        public UnhandledCaptainReportListWindow(Voyage voyage, WindowPosition windowPosition)
        {
            this.SetWindowPosition(windowPosition);

            InitializeComponent();
            // Must follow InitializeComponent, because ViewModel reads DataContext.
            ViewModel.Voyage = voyage;
        }

        /// <summary>
        /// The grid both reads and writes unbound cells; only reads are answered.
        /// ListSourceRowIndex indexes CaptainReports directly, and ElementAtOrDefault gives null
        /// past the end, which leaves the cell empty.
        /// </summary>
        private void GcReportList_CustomUnboundColumnData(object sender, DevExpress.Xpf.Grid.GridColumnDataEventArgs e)
        {
            if (!e.IsGetData)
                return;

            if (e.Column == gcPort)
            {
                // Arrival is tried before departure; any other report type leaves the port cell
                // empty.
                var arrivalReport = ViewModel.CaptainReports.ElementAtOrDefault(e.ListSourceRowIndex) as ArrivalReport;
                if (arrivalReport != null)
                {
                    e.Value = arrivalReport.Port;
                    return;
                }

                var departureReport = ViewModel.CaptainReports.ElementAtOrDefault(e.ListSourceRowIndex) as DepartureReport;
                if (departureReport != null)
                    e.Value = departureReport.Port;
            }
            else if (e.Column == gcReportType)
            {
                // The cell gets a key string rather than display text; other report types stay
                // empty.
                if (ViewModel.CaptainReports.ElementAtOrDefault(e.ListSourceRowIndex) is ArrivalReport)
                    e.Value = "Common.Arrival";
                else if (ViewModel.CaptainReports.ElementAtOrDefault(e.ListSourceRowIndex) is DepartureReport)
                    e.Value = "Common.Departure";
            }
        }

        private void BtnLater_Click(object sender, RoutedEventArgs e)
        {
            // Closes without touching any report.
            DialogResult = false;
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            var retVal = gcReportList.SelectedItem as CaptainReport;
            if (retVal == null)
                return;

            //아래에서 작업하는 변수가 gcReportList.SelectedItem일 때 Validation이 작동하지 않는 문제를 방지하기위한 꼼수.
            CaptainReport captainReport = retVal;
            ViewModel.RemoveCaptainReport(captainReport);
            IsChanged = true;

            // Nothing is left to handle, so the window closes itself.
            if (ViewModel.CaptainReports.Count == 0)
                DialogResult = false;
        }

        private void BtnApply_Click(object sender, RoutedEventArgs e)
        {
            var captainReport = gcReportList.SelectedItem as CaptainReport;
            if (captainReport == null)
                return;

            object portRotation = gcPortList.SelectedItem;
            var selectedPortRotation = portRotation as PortRotation;
            if (selectedPortRotation == null)
                return;


            // IsValidApply shows its own message, so a rejected apply returns silently here.
            if (!IsValidApply(captainReport, selectedPortRotation))
                return;

            var tempVoyage = BuildTempVoyage(captainReport, selectedPortRotation);


            // The dialog edits copies: a voyage with the report already placed and a report
            // rebased on the chosen rotation. The list's original report is not passed in.
            var captainReportDlg = new CaptainReportDialog(tempVoyage, BuildCaptainReport(captainReport));
            captainReportDlg.SetOwner(this);

            captainReportDlg.ShowDialogResult(() =>
            {
                // The dialog's edited report is applied, not the one selected in the list.
                ViewModel.ApplyCaptainReport(captainReportDlg.CaptainReport, selectedPortRotation);
                IsChanged = true;
            });

            // Checked after the dialog, because applying may have removed the last report.
            if (ViewModel.CaptainReports.Count == 0)
                DialogResult = false;
        }

        private bool IsValidApply(CaptainReport captainReport, PortRotation targetPortRotation)
        {
            int currentPortRoatationIndex = 0;
            currentPortRoatationIndex = ViewModel.Voyage.CurrentPortRotationIndex;

            // IndexOf gives -1 for a rotation not in the list, which fails the check below
            // whenever the current index is zero or more. Example: with current index 2, a target
            // at 1 is refused and a target at 2 passes unless it is completed.
            int targetPortRotationIndex = ViewModel.Voyage.PortRotationList.IndexOf(targetPortRotation);

            if (targetPortRotationIndex < currentPortRoatationIndex || targetPortRotation.IsCompleted)
            {
                ShowMessage("rr.NVM0450");
                return false;
            }
            if(captainReport is ArrivalReport)
            {
                // An arrival needs the item before the target to have departed (the first port has none).
                if (ViewModel.Voyage.FindPreviousItem(targetPortRotationIndex, false)?.IsDeparted != true)
                {
                    ShowMessage("rr.NVM0634");
                    return false;
                }
            }
            if (captainReport is DepartureReport)
            {
                // A departure can only be applied where the vessel has already arrived.
                if (!targetPortRotation.IsArrived)
                {
                    ShowMessage("rr.NVM0635");
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// An arrival replaces the first arrival in the target rotation. A departure is stored on
        /// the following rotation, index + 1. For example, with target index 3 of 5 rotations, it
        /// goes to rotation 4. When the target is the last rotation, the clone is returned
        /// unchanged.
        /// </summary>
        private Voyage BuildTempVoyage(CaptainReport captainReport, PortRotation portRotation)
        {
            // captainReport가 추가된 Voyage를 반환한다.
            var tempVoyage = (Voyage)ViewModel.Voyage.Clone();

            // The position comes from the original voyage's list and is then used to index the
            // clone's list.
            int index = ViewModel.Voyage.PortRotationList.IndexOf(portRotation);

            var arrivalReport = captainReport as ArrivalReport;
            if (arrivalReport != null)
            {
                var collection = tempVoyage.PortRotationList[index].CaptainReports;

                // 첫 번째 입항 리포트를 찾는다.
                var firstArrivalReport = collection.FirstOrDefault(x => x is ArrivalReport);
                if (firstArrivalReport != null)
                {
                    collection.Remove(firstArrivalReport);
                }

                // 새 입항 리포트를 추가한다.
                collection.Add(captainReport);
            }
            else if (captainReport is DepartureReport && index + 1 < tempVoyage.PortRotationList.Count)
            {
                var collection = tempVoyage.PortRotationList[index + 1].CaptainReports;

                // 첫 번째 출항 리포트를 찾는다.
                var firstDepartureReport = collection.FirstOrDefault(x => x is DepartureReport);
                if (firstDepartureReport != null)
                {
                    collection.Remove(firstDepartureReport);
                }

                // When the next rotation is not a port call, its old departure is still removed,
                // but the new one is not added.
                if (tempVoyage.PortRotationList[index + 1].IsPortCall)
                    collection.Add(captainReport);
            }

            return tempVoyage;
        }

        private void BtnDetail_Click(object sender, RoutedEventArgs e)
        {
            var captainReport = gcReportList.SelectedItem as CaptainReport;
            if (captainReport == null)
                return;

            // Read-only preview: it gets an unmodified voyage clone plus the rebased report, and
            // no result is applied.
            var captainReportDlg = new CaptainReportDialog((Voyage)ViewModel.Voyage.Clone(), BuildCaptainReport(captainReport));
            captainReportDlg.SetOwner(this);
            captainReportDlg.IsReadOnly = true;
            captainReportDlg.ShowDialog();

        }


        /// <summary>
        /// 실재 Report가 존재할 수 없는 항구가 변경된 Report. 
        /// </summary>
        /// <param name="originCaptainReport"></param>
        /// <returns></returns>
        private CaptainReport BuildCaptainReport(CaptainReport originCaptainReport)
        {
            // The grid's item is cloned so that rebasing never alters the listed report. With no
            // port rotation selected, the clone is returned as it was.
            var retVal = (CaptainReport)originCaptainReport.Clone();
            var port = gcPortList.SelectedItem as PortRotation;

            if (port != null)
            {
                if (retVal is ArrivalReport arrivalReport)
                {
                    // There is no previous item for the first rotation, so LastPort becomes null.
                    arrivalReport.LastPort = ViewModel.Voyage.FindPreviousItem(port, false)?.Port;
                    arrivalReport.NextPort = port.Port;
                    arrivalReport.ReportPort = port.Port;
                    arrivalReport.PortTimeZone = port.Port.EsspECA;
                    arrivalReport.ArrivalTimeZone = port.Port.EsspECA;
                    arrivalReport.BerthTimeZone = port.Port.EsspECA;
                }

                if (retVal is DepartureReport departureReport)
                {
                    var nextPort = ViewModel.Voyage.GetNextPortRotation(port, false)?.Port;

                    // When no next rotation exists, the next-port time zone falls back to the
                    // report port's own value.
                    var earliestTimeSpan = nextPort != null ? nextPort.EsspECA : port.Port.EsspECA;
                    departureReport.LastPort = port.Port;
                    departureReport.NextPort = nextPort;
                    departureReport.ReportPort = port.Port;
                    departureReport.PortTimeZone = port.Port.EsspECA;
                    departureReport.NextPortTimeZone = earliestTimeSpan;
                }
            }

            return retVal;
        }
    }
}
