/*
 * Shows one captain report of a voyage in a WPF dialog for viewing or editing, and reports the
 * outcome through DialogResult. The constructor stores the voyage and report as dependency
 * properties, works out the read-only state and report type from the report's runtime class, sets
 * the remark label, and hands the report to the matching child control. OnPropertyChanged passes
 * the read-only flag on to the child report controls. OK asks the AIS control first, then has the
 * control or controls for the type it names fill the report, and may ask the user to confirm
 * before closing with true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModels;
using Jaldevo.Service;

namespace Jaldevo.Nvm.Dialogs.Reports
{
    /// <summary>
    /// CaptainReportDialog.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CaptainReportDialog
    {
        public static readonly DependencyProperty VoyageProperty = DependencyProperty.Register("Voyage",
            typeof(Voyage), typeof(CaptainReportDialog));

        public static readonly DependencyProperty CaptainReportProperty = DependencyProperty.Register("CaptainReport",
            typeof(CaptainReport), typeof(CaptainReportDialog));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly",
            typeof(Boolean), typeof(CaptainReportDialog));

        public Jaldevo.Nvm.Types.CaptainReportType ReportType { get; private set; }

        public Voyage Voyage
        {
            get { return (Voyage)GetValue(VoyageProperty); }
            set { SetValue(VoyageProperty, value); }
        }

        public CaptainReport CaptainReport
        {
            get { return (CaptainReport)GetValue(CaptainReportProperty); }
            set { SetValue(CaptainReportProperty, value); }
        }

        public Boolean IsReadOnly
        {
            get { return (Boolean)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public CaptainReportDialog(Voyage voyage, CaptainReport report)
        {
            InitializeComponent();

            Voyage = voyage;
            CaptainReport = report;

            // Editing is blocked when the voyage is verified, deleted or marked for a delete
            // operation, or when the report is an AIS one. Setting IsReadOnly here runs
            // OnPropertyChanged after InitializeComponent, so the child controls already exist and
            // pick up the flag.
            IsReadOnly = voyage.IsVerified || voyage.Status == VoyageStatus.Deleted || voyage.Opertaion == EditOperation.Delete || CaptainReport is AisReport;

            // The report's runtime class picks the type and the remark label. An AIS report leaves
            // ReportType at the enum's default. Any class not matched below, such as a plain event
            // report, falls through to Event with the label "ETD".
            if (CaptainReport is NoonReport) ReportType = CaptainReportType.Noon;
            else if (CaptainReport is ArrivalReport) ReportType = CaptainReportType.Arrival;
            else if (CaptainReport is DepartureReport)
            {
                ReportType = CaptainReportType.Departure;

                var departReport = CaptainReport as DepartureReport;
                // The label reads "ATB" when IsATB is true and "ETB" otherwise.
                if (departReport.IsATB())
                {
                    tbRemark.Text = "ATB";
                }
                else
                {
                    tbRemark.Text = "ETB";
                }
            }
            else if (CaptainReport is ResumingReport)
            {
                ReportType = CaptainReportType.Resuming;
                tbRemark.Text = "ETC"; // Resuming report 는 예정 출항시간을 ETC에 넣음
            }
            else if (CaptainReport is StoppageReport)
            {
                ReportType = CaptainReportType.Stoppage;
                tbRemark.Text = "ETD"; // Stoppage Report 는 예정 출항시간을 etd에 넣음.
            }
            else if (CaptainReport is AisReport)
            {
                // AisReport 는 비활성화 시켜 놓은 거라 관계 없음
            }
            else
            {
                ReportType = CaptainReportType.Event;
                tbRemark.Text = "ETD";
            }

            // This runs last, so the report type and remark label are already set when the report
            // controls are filled.
            ShowReportControl();
        }

        /// <summary>
        /// Gives the report to the control of its kind and shows that control only. The AIS control keeps
        /// its own report unless the report is an AIS one, since OK asks it first.
        /// </summary>
        private void ShowReportControl()
        {
            ctrlAisReport.Voyage = Voyage;
            if (CaptainReport is AisReport aisReport)
                ctrlAisReport.Report = aisReport;
            // The `as` casts give null for every control except the one whose type matches. For an
            // ArrivalReport, only ctrlArrivalReport gets a report, and only it becomes visible in
            // the checks below.
            ctrlNoonReport.Report = CaptainReport as NoonReport;
            ctrlArrivalReport.Report = CaptainReport as ArrivalReport;
            ctrlDepartureReport.Report = CaptainReport as DepartureReport;
            ctrlStoppageReport.Report = CaptainReport as StoppageReport;
            ctrlResumingReport.Report = CaptainReport as ResumingReport;

            // The AIS control's visibility follows the report's class and not its Report property,
            // because that property may still hold the control's own report.
            ctrlAisReport.Visibility = CaptainReport is AisReport ? Visibility.Visible : Visibility.Collapsed;
            ctrlNoonReport.Visibility = ctrlNoonReport.Report != null ? Visibility.Visible : Visibility.Collapsed;
            ctrlArrivalReport.Visibility = ctrlArrivalReport.Report != null ? Visibility.Visible : Visibility.Collapsed;
            ctrlDepartureReport.Visibility = ctrlDepartureReport.Report != null ? Visibility.Visible : Visibility.Collapsed;
            ctrlStoppageReport.Visibility = ctrlStoppageReport.Report != null ? Visibility.Visible : Visibility.Collapsed;
            ctrlResumingReport.Visibility = ctrlResumingReport.Report != null ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>The report controls follow the dialog's IsReadOnly (also when set after opening).</summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Property changes can come in before InitializeComponent has assigned the named
            // controls, for example from XAML, so the null check guards against them. The AIS
            // control is left out of this update.
            if (e.Property != IsReadOnlyProperty || ctrlNoonReport == null)
                return;
            ctrlNoonReport.IsReadOnly = ctrlArrivalReport.IsReadOnly = ctrlDepartureReport.IsReadOnly = IsReadOnly;
            ctrlStoppageReport.IsReadOnly = ctrlResumingReport.IsReadOnly = IsReadOnly;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a dialog that was shown modally.
            DialogResult = false;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // If the AIS control fails, the dialog closes as cancelled. Failures in the later
            // steps only return, which keeps the dialog open so the user can correct the input.
            var res = ctrlAisReport.FillCaptainReport();
            if (res == false)
            {
                DialogResult = false;
                return;
            }

            // The type returned by the AIS control decides which controls fill, not the ReportType
            // property. For All, departure, arrival and noon fill in that order, and the first
            // failure stops the save. Any other type, such as Event, skips filling and goes
            // straight to the confirmation.
            var reportType = ctrlAisReport.GetCaptainReportType();

            if (reportType == Jaldevo.Nvm.Types.CaptainReportType.All)
            {
                var result = ctrlDepartureReport.FillCaptainReport();
                if (result == false) return;

                result = ctrlArrivalReport.FillCaptainReport();
                if (result == false) return;

                if (ctrlNoonReport.FillCaptainReport() == false) return;
            }
            else if (reportType == Jaldevo.Nvm.Types.CaptainReportType.Stoppage)
            {
                var result = ctrlStoppageReport.FillCaptainReport();
                if (result == false) return;
            }
            else if (reportType == Jaldevo.Nvm.Types.CaptainReportType.Resuming)
            {
                var result = ctrlResumingReport.FillCaptainReport();
                if (result == false) return;
            }
            else if (reportType == Jaldevo.Nvm.Types.CaptainReportType.Noon)
            {
                var result = ctrlNoonReport.FillCaptainReport();
                if (result == false) return;
            }
            else if (reportType == Jaldevo.Nvm.Types.CaptainReportType.Arrival)
            {
                var result = ctrlArrivalReport.FillCaptainReport();
                if (result == false) return;
            }
            else if (reportType == Jaldevo.Nvm.Types.CaptainReportType.Departure)
            {
                var result = ctrlDepartureReport.FillCaptainReport();
                if (result == false) return;
            }

            // Only a non-null admin who is not a system admin is asked to confirm. A null reply
            // from the message box counts as No, so closing the prompt keeps the dialog open.
            if (VesselServiceHelper.Admin is null == false)
            {
                if (VesselServiceHelper.Admin.IsSystemAdmin == false
                    && (MessageWindowHelper.ShowMessage(NvmResources.GetString("T_SAVE_REPORT"), MessageBoxButton.YesNo, MessageBoxResult.Yes) ?? MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return;
                }
            }

            // The user confirmed, or no confirmation was needed, so the dialog closes with
            // success.
            DialogResult = true;
        }
    }
}
