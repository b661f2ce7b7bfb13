/*
 * Code-behind for a license detail window backed by a LicenseDetailVM from DataContext. Clicking
 * an image toggles the message panel or the log panel. The message grid fills an unbound column
 * per Voyage row. Each notice is built from the row's LicenseNoticeType flags and the remaining
 * time until the matching VoyageSchedule's arrival or end. Two buttons hand purchasing off to
 * helpers.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jaldevo.Nvm.Types;
using System.Windows.Automation.Peers;

namespace Jaldevo.Nvm.Windows
{
    /// <summary>
    /// LicenseDetailWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LicenseDetailWindow : BaseWindow
    {
        #region ViewModel
        private LicenseDetailVM ViewModel { get { return DataContext as LicenseDetailVM; } }
        #endregion

        #region Constructor
        public LicenseDetailWindow()
        {
            InitializeComponent();

            // Relies on DataContext being assigned during InitializeComponent; otherwise ViewModel
            // is null here.
            ViewModel.Initialize();
        }
        #endregion

        #region Event

        private void ImgMessage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A panel that is Hidden rather than Collapsed becomes Collapsed on the first click.
            this.spMessages.Visibility = (this.spMessages.Visibility == Visibility.Collapsed) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ImgLogs_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.spLogs.Visibility = (this.spLogs.Visibility == Visibility.Collapsed) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void GMessage_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            // The grid raises this event both to read and to write unbound values; only reads are
            // answered, so writes to the column are dropped.
            if (e.IsGetData == false)
            {
                return;
            }

            if (e.Column == this.gcMessage)
            {
                string noticeString = string.Empty;

                Voyage voyage = (Voyage)this.gMessage.GetRowByListIndex(e.ListSourceRowIndex);

                // FirstOrDefault takes the first schedule whose VoyageId matches this voyage.
                VoyageSchedule schedule = ViewModel.Schedule.Where(x => x.VoyageId == voyage.Id).FirstOrDefault();

                // Remaining time is arrival minus now. For example, 2 days 5 hours ahead gives "2
                // DAY_LEFT_SHRT5 HOUR_LEFT_SHRT)" with the localized texts. Only 3 hours ahead
                // gives Days 0, so just "3 HOUR_LEFT_SHRT)".
                TimeSpan remainDateSpan = new TimeSpan(schedule.ArrivalTime.Value.Ticks - DateTime.Now.Ticks);

                string remainDateString = (remainDateSpan.Days > 0) ? $"{remainDateSpan.Days}" + " " + UniString.Key("DAY_LEFT_SHRT") + $"{remainDateSpan.Hours}" + " " + UniString.Key("HOUR_LEFT_SHRT") + ")" : $"{remainDateSpan.Hours}" + " " + UniString.Key("HOUR_LEFT_SHRT") + ")";

                VoyageLicenseNoticeType noticeType = voyage.LicenseNoticeType;

                // The three flag checks are independent, so several notices can be joined into one
                // string in the order None, Init, Close.
                if (noticeType.HasFlag(VoyageLicenseNoticeType.None))
                {
                    string notice = UniString.Key("VOYAGE_LICENSE_STATE_NEED") + " (" + UniString.Key("REMAIN_DAY") + " " + remainDateString + " /";

                    if (string.IsNullOrEmpty(noticeString))
                    {
                        noticeString = notice;
                    }
                    else
                    {
                        // Only this branch puts a line break before an appended notice.
                        noticeString = string.Format("{0}{1}{2}", noticeString, Environment.NewLine, notice);
                    }
                }

                if (noticeType.HasFlag(VoyageLicenseNoticeType.Init))
                {
                    string notice = UniString.Key("VOYAGE_LICENSE_STATE_NEED") + " (" + UniString.Key("REMAIN_ARRIVE") + " " + remainDateString + " /";

                    if (string.IsNullOrEmpty(noticeString))
                    {
                        noticeString = notice;
                    }
                    else
                    {
                        // Init and Close notices are appended directly, without a separator.
                        noticeString = string.Format("{0}{1}", noticeString, notice);
                    }
                }

                if (noticeType.HasFlag(VoyageLicenseNoticeType.Close))
                {
                    // Close counts down to the schedule's EndTime rather than its ArrivalTime,
                    // using the same day/hour format.
                    DateTime? endTime = schedule.EndTime;

                    long endTick = endTime.Value.Ticks;
                    DateTime nowDateTime = DateTime.Now;

                    TimeSpan remainDateSpan2 = new TimeSpan(endTick - nowDateTime.Ticks);
                    string elapsedDays = remainDateSpan2.Days > 0 ? $"{remainDateSpan2.Days}" + " " + UniString.Key("DAY_LEFT_SHRT") + $"{remainDateSpan2.Hours}" + " " + UniString.Key("HOUR_LEFT_SHRT") + ")" : $"{remainDateSpan2.Hours}" + " " + UniString.Key("HOUR_LEFT_SHRT") + ")";

                    string notice = UniString.Key("VOYAGE_LICENSE_STATE_NEED") + " (" + UniString.Key("ELAPSED_DAY") + " " + elapsedDays + " /";

                    if (string.IsNullOrEmpty(noticeString))
                    {
                        noticeString = notice;
                    }
                    else
                    {
                        noticeString = string.Format("{0}{1}", noticeString, notice);
                    }
                }

                // noticeString remains empty unless one of the flag checks passed.
                e.Value = noticeString;
            }
        }

        private void BtnBuy_Click(object sender, RoutedEventArgs e)
        {
            PurchaseHelper.OpenPurchasePage();
        }

        private void BtnBuyCoin_Click(object sender, RoutedEventArgs e)
        {
            // The returned task is not awaited, so the click handler returns straight away.
            WindowsUtils.ShowBuyJaldevoCoinAsync();
        }


        #endregion
    }
}
