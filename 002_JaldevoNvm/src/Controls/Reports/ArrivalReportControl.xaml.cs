/*
 * Provides the arrival report form of the captain report dialog, with its editors bound to the
 * control's own Report and IsReadOnly properties. Handlers keep dependent fields in line: a new
 * total distance recomputes the average speed, and the ECA distance is capped at the total.
 * Keyboard and popup handlers move focus along the form. The dialog calls FillCaptainReport on OK
 * to see whether the report has its arrival time.
 */
using DevExpress.Xpf.Editors;
using Jaldevo.Nvm.Types;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Controls.Reports
{
    public partial class ArrivalReportControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// Reused by every F5 press; Wrapped sends focus from the last editor back to the first.
        /// </summary>
        private readonly TraversalRequest nextDirection = new TraversalRequest(FocusNavigationDirection.Next) { Wrapped = true };

        public static readonly DependencyProperty ReportProperty;
        public static readonly DependencyProperty IsReadOnlyProperty;


        static ArrivalReportControl()
        {
            // The default is null, so a shared default object is never handed to every instance;
            // the constructor supplies each control's own report.
            ReportProperty = DependencyProperty.Register("Report", typeof(ArrivalReport), typeof(ArrivalReportControl), new PropertyMetadata(null));
            IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(ArrivalReportControl));
        }

        public ArrivalReport Report
        {
            get { return (ArrivalReport)GetValue(ReportProperty); }
            set { SetValue(ReportProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public ArrivalReportControl()
        {
            // SetCurrentValue gives this instance a fresh report without replacing a binding set
            // on Report from outside.
            SetCurrentValue(ReportProperty, new ArrivalReport());
            // Set before InitializeComponent so the XAML bindings resolve against this control's
            // properties.
            DataContext = this;
            InitializeComponent();
        }

        private void PortType_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            // Choosing a port type moves the user on to the cargo editor.
            gteCargo.Focus();
        }

        private void UcArrivalReport_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 acts like Tab: focus moves to the next element, whichever element currently has
            // it.
            if (e.Key == Key.F5)
                if (Keyboard.FocusedElement is UIElement elementWithFocus)
                    elementWithFocus.MoveFocus(nextDirection);
        }

        private void UdteArrivalTime_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            // Only on a normal close, so a cancelled popup leaves the editor's value as it was.
            if (e.PopupCloseMode == PopupCloseMode.Normal)
            {
                udteArrivalTime.Value = (DateTime)udteArrivalTime.EditValue;
                udteArrivalTime.EditValue = udteArrivalTime.Value;
            }
        }

        private void UdteEtd_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            if (e.PopupCloseMode == PopupCloseMode.Normal)
            {
                udteEtd.Value = (DateTime)udteEtd.EditValue;
                udteEtd.EditValue = udteEtd.Value;
            }
        }

        /// <summary>
        /// A new total distance gives a new average speed over the sailed days and hours.
        /// </summary>
        private void GseDistanceTotal_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // For example, 2 days and 6 hours give 54 hours, and a total of 540 gives an average
            // speed of 10.
            double hours = ToDouble(gseTotalSailedTimeDays.EditValue) * 24 + ToDouble(gseTotalSailedTimeHours.EditValue);
            // With no sailed time the speed is left as it was, which avoids dividing by zero.
            if (hours > 0)
                gseTotalAverageSpeed.EditValue = Math.Round(ToDouble(e.NewValue) / hours, 2);
        }

        /// <summary>
        /// The ECA distance is a part of the total distance, so it never exceeds it.
        /// </summary>
        private void GseDistanceEca_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            double total = ToDouble(gseDistanceTotal.EditValue);
            // For example, with a total of 300, an entered 350 is set back to 300.
            if (ToDouble(e.NewValue) > total)
                gseDistanceEca.EditValue = total;
        }

        private static double ToDouble(object value)
        {
            // Empty editors count as zero.
            return value == null ? 0d : Convert.ToDouble(value);
        }

        /// <summary>
        /// Called by the captain report dialog on OK: the form's editors are bound to its Report, and the
        /// form is complete when the report has its time.
        /// </summary>
        public bool FillCaptainReport()
        {
            // False when there is no report or its ArrivalLt is null.
            return Report?.ArrivalLt != null;
        }
    }
}
