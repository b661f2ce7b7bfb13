/*
 * Shows a voyage's captain reports in a DevExpress grid and lets the user open, add, delete and
 * review the warnings of reports through modal dialogs, setting IsChanged whenever the list is
 * altered. Each constructor first runs InitializeComponent so that the view model in DataContext
 * exists, then binds to an owner BaseWindow and initialises the view model, while the data itself
 * loads in the Loaded handler. Dialogs edit clones, and the view model is updated only when a
 * dialog returns true. Grid selection is forwarded through SelectedReportChanged, and closing
 * sends null. While the window is open, the owner's lock state drives IsEnabled.
 */
using DevExpress.Xpf.Grid;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Dialogs.Reports;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Jaldevo.Nvm.Windows
{
    /// <summary>
    /// Interaction logic for CaptainReportListWindow.xaml
    /// </summary>
    public partial class CaptainReportListWindow
        : BaseWindow
    {
        #region Dependency Properties
        /// <summary>
        /// Registered without metadata, so the property defaults to false until a constructor sets
        /// it.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(CaptainReportListWindow));
        #endregion
        #region Properties
        /// <summary>
        /// Set to true after a confirmed edit, a confirmed add, a delete, or an accepted warning,
        /// and never set back to false after construction.
        /// </summary>
        public bool IsChanged { get; set; }
        /// <summary>
        /// Only valid after InitializeComponent, which is why both constructors call it before
        /// touching the view model.
        /// </summary>
        private CaptainReportListVM ViewModel => (CaptainReportListVM)DataContext;
        public event Action<CaptainReport> SelectedReportChanged;

        /// <summary>
        /// The main window follows the selected report on its map.
        /// </summary>
        public void SetOnSelectedCaptainReportChanged(Action<CaptainReport> onSelectedReportChanged)
        {
            // Each call adds another subscriber, and none is removed here.
            SelectedReportChanged += onSelectedReportChanged;
        }
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }
        #endregion
        #region Fields
        /// <summary>
        /// A 50 of 255 alpha black gives a light shade for rows whose Id is negative.
        /// </summary>
        private readonly Brush blockedBrush = new SolidColorBrush(Color.FromArgb(50, 0, 0, 0));
        #endregion

        #region Constructors
        /// <summary>
        /// IsReadOnly is true when the voyage is locked, closed, or has FinalDA equal to true; a
        /// null FinalDA counts as false.
        /// </summary>
        public CaptainReportListWindow(Voyage voyage, int portIndex, Window owner)
        {
            InitializeComponent();

            SetOwner(owner);
            ViewModel.InitData(voyage, portIndex);

            IsChanged = false;

            IsReadOnly = (voyage.IsLocked || voyage.StateType == VoyageStateType.Closed) || voyage.FinalDA == true;
        }
        public CaptainReportListWindow(Voyage voyage, Window owner)
        {
            InitializeComponent();

            SetOwner(owner);
            ViewModel.InitData(voyage);

            IsReadOnly = (voyage.IsLocked || voyage.StateType == VoyageStateType.Closed) || voyage.FinalDA == true;
        }
        #endregion

        #region Private Methods
        private void OpenReport()
        {
            CaptainReport report = (CaptainReport)gcGrid.SelectedItem;
            // Only reports with a positive Id open, so a missing selection and rows with zero or
            // negative Ids do nothing.
            if (report == null || !(report.Id > 0))
                return;
            // Cloning the voyage and the report keeps the grid's objects untouched if the dialog
            // is cancelled.
            CaptainReportDialog dialog = new CaptainReportDialog((Voyage)ViewModel.Voyage.Clone(), (CaptainReport)report.Clone())
            {
                Owner = this
            };
            // AIS reports are never written back, even when the dialog is confirmed.
            if (dialog.ShowDialog() == true && !(dialog.CaptainReport is AisReport))
            {
                ViewModel.Refresh(dialog.CaptainReport);
                IsChanged = true;
            }
        }

        // Buttons Click
        private void BtnOpen_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            OpenReport();
        }
        private void BtnAdd_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            DevExpress.Xpf.Bars.BarButtonItem button = sender as DevExpress.Xpf.Bars.BarButtonItem;
            if (button == null)
                return;
            // The clicked button's Name selects the report type, and an unmatched name returns
            // null, so no dialog opens.
            CaptainReport report = CreateReport(button.Name);
            if (report == null)
                return;
            // The new report is passed without cloning because nothing else refers to it yet.
            CaptainReportDialog dialog = new CaptainReportDialog((Voyage)ViewModel.Voyage.Clone(), report)
            {
                Owner = this
            };
            if (dialog.ShowDialog() == true)
            {
                ViewModel.Add(dialog.CaptainReport);
                IsChanged = true;
            }
        }

        // Creates the different kinds of reports.
        private CaptainReport CreateReport(string buttonName)
        {
            if (buttonName.Equals(nameof(btnAddNoon)))
                return ViewModel.CreateReport(CaptainReportType.Noon);
            else if (buttonName.Equals(nameof(btnAddArrival)))
                return ViewModel.CreateReport(CaptainReportType.Arrival);
            else if (buttonName.Equals(nameof(btnAddDeparture)))
                return ViewModel.CreateReport(CaptainReportType.Departure);
            else if (buttonName.Equals(nameof(btnAddStoppage)))
                return ViewModel.CreateReport(CaptainReportType.Stoppage);
            else if (buttonName.Equals(nameof(btnAddResuming)))
                return ViewModel.CreateReport(CaptainReportType.Resuming);

            // Reached for any button name not matched above.
            return null;
        }

        private void BtnDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            CaptainReport report = (CaptainReport)gcGrid.SelectedItem;
            // Only noon, stoppage and resuming reports can be deleted; arrival, departure and an
            // empty selection fall through with no change.
            if (report is NoonReport || report is StoppageReport || report is ResumingReport)
            {
                ViewModel.DeleteCaptainReport(report);
                IsChanged = true;

                // When confirmation is enabled, a confirmed dialog passes false to
                // SetRecalculation and a declined one passes true.
                if (NvmContext.Current.Settings.ConfirmRecalculation)
                    NvmContext.Current.SetRecalculation(!MessageDialog.Confirm(this, Properties.Resources._50992Del_Report));
            }
        }
        #endregion

        #region Event Handling
        // Grid Mouse Double Click
        private void GvGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            OpenReport();
        }
        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading happens after the window is shown, and the refresh makes the unbound columns
            // re-evaluate against the loaded list.
            ViewModel.LoadData();
            gcGrid.RefreshData();
        }
        private void GridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            // Is need custom column data adding?
            if (!e.IsGetData) return;

            // Change the display of the "ReportingDate" column
            if (e.Column == gcReportingDate)
            {
                // The column's Tag holds the name of the source field that contains the UTC
                // timestamp.
                DateTime? utc = e.GetListSourceFieldValue(e.Column.Tag.ToString()) as DateTime?;

                if (!utc.HasValue)
                    e.Value = "";
                else
                {
                    // The offset is taken for the current moment rather than each report's date,
                    // so every row uses today's offset.
                    TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
                    // Hours use a signed format and minutes use their absolute value. For example,
                    // −3:30 gives "(UTC-03:30)", +5:30 gives "(UTC+05:30)", and a zero offset
                    // gives "(UTC 00:00)".
                    string timeZone = string.Format("(UTC{0:+00;-00; 00}:{1:00})", offset.Hours, Math.Abs(offset.Minutes));
                    // The user's DateTimeFormat setting is spliced into the composite format, and
                    // adding the offset shifts the UTC value to local time.
                    e.Value = string.Format("{0:" + Properties.Settings.Default.DateTimeFormat + "} {1}", utc + offset, timeZone);
                }
                return;
            }
            // Create Index numbers
            if (e.Column == gcIndex)
            {
                int itemId = (int)e.GetListSourceFieldValue(gcId.FieldName);

                // The view model's position is zero-based and is shown one-based, so position 0
                // displays as 1; a negative result leaves the cell empty.
                int i = ViewModel.GetCaptainReportIndex(itemId);
                if (i < 0)
                {
                    e.Value = null; return;
                }
                else
                    e.Value = i + 1;
            }
        }
        // ESC to close this window.
        private void BaseWindow_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape) Close();
        }
        private void ParentWindow_LockedChanged(object sender, System.EventArgs e)
        {
            // The cast holds because SetOwner subscribes this handler only on a BaseWindow owner.
            BaseWindow owner = (BaseWindow)sender;
            IsEnabled = !owner.IsLocked;
        }
        private void SetOwner(Window owner)
        {
            BaseWindow baseOwner = owner as BaseWindow;
            // The check runs before subscribing, so an owner of the wrong type leaves no handler
            // attached.
            if (!(owner is BaseWindow))
                throw new ArgumentException(Properties.Resources._60020ArgumentInvalidType);
            baseOwner.LockedChanged += ParentWindow_LockedChanged;
            Owner = owner;
        }

        private void Image_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CaptainReport report = (CaptainReport)gcGrid.SelectedItem;
            // The warning list from BuildWarningText sits between two resource lines, each
            // separated by a newline.
            string warnings = string.Format(Properties.Resources._52264A_Report_contains_following_Warning_s_ + Environment.NewLine + "{0}" + Environment.NewLine + Properties.Resources._52265Open_Report_to_fix_warning_, BuildWarningText());
            string result = MessageDialog.Show(Properties.Resources._40294View_Warnings, warnings, this, MessageDialogType.YesNo, Properties.Resources._52266Cautions);
            // MessageDialog returns the caption of the pressed button, so the result is compared
            // with the localized Yes and Open Report strings.
            if (result == Properties.Resources._51565Yes)
            {
                // While the window is busy, the warning is left unchanged and only an info tooltip
                // is shown.
                if (IsBusy)
                {
                    ErrorToolTip.ShowInfo(this, Properties.Resources._50116Please_wait___refreshing_data______);
                }
                else
                {
                    ViewModel.UpdateReportWarning(report);
                    // The owner stores the list when it changed, so the accepted warning is saved too.
                    IsChanged = true;
                }
            }
            else
            {
                if (result == Properties.Resources._50130Open_Report)
                    OpenReport();
            }

            // A local function that captures report; it appends one line for each set warning
            // flag, in a fixed order, looking up each name by the flag's integer value. For
            // example, Position together with Time yields two lines.
            string BuildWarningText()
            {
                string text = "";
                if (report.WarningType.HasFlag(ReportWarningType.Position))
                    text += ReportWarning.TypeNames[(int)ReportWarningType.Position] + Environment.NewLine;
                if (report.WarningType.HasFlag(ReportWarningType.Speed))
                    text += ReportWarning.TypeNames[(int)ReportWarningType.Speed] + Environment.NewLine;
                if (report.WarningType.HasFlag(ReportWarningType.Distance))
                    text += ReportWarning.TypeNames[(int)ReportWarningType.Distance] + Environment.NewLine;
                if (report.WarningType.HasFlag(ReportWarningType.Consumption))
                    text += ReportWarning.TypeNames[(int)ReportWarningType.Consumption] + Environment.NewLine;
                if (report.WarningType.HasFlag(ReportWarningType.RemainOnBoard))
                    text += ReportWarning.TypeNames[(int)ReportWarningType.RemainOnBoard] + Environment.NewLine;
                if (report.WarningType.HasFlag(ReportWarningType.Time))
                    text += ReportWarning.TypeNames[(int)ReportWarningType.Time] + Environment.NewLine;
                return text;
            }
        }

        // When the selected CaptainReport changes, notify it and refresh the grid.
        private void GcGrid_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            // Empty selections and rows without a positive Id are not forwarded to listeners.
            CaptainReport report = (CaptainReport)gcGrid.SelectedItem;
            // Notify the Voyage to change the selected CaptainReport when single list dialog.
            if (report != null && report.Id > 0)
                SelectedReportChanged?.Invoke(report);

            // Forcing a layout pass before the refresh lets the row appearance and unbound cells
            // be recomputed for the new current row.
            UpdateLayout();

            gcGrid.RefreshData();
        }
        private void BwCaptainReportList_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unsubscribing stops the owner from calling back into a closed window, and the owner
            // is unlocked as this list closes.
            if (Owner != null)
            {
                BaseWindow owner = (BaseWindow)Owner;
                owner.LockedChanged -= ParentWindow_LockedChanged;
                owner.IsLocked = false;
            }
            // Null tells listeners that no report is selected any more.
            SelectedReportChanged?.Invoke(null);
        }

        private void GvGrid_CustomRowAppearance(object sender, CustomRowAppearanceEventArgs e)
        {
            // Rows with a negative Id get the shaded background; every other appearance property
            // keeps its default.
            if ((int)gcGrid.GetCellValue(e.RowHandle, gcId) < 0)
            {
                if (e.Property == TextBlock.BackgroundProperty)
                {
                    e.Result = blockedBrush;
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
