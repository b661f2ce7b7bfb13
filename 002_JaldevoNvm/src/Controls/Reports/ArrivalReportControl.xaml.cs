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
        private readonly TraversalRequest nextDirection = new TraversalRequest(FocusNavigationDirection.Next) { Wrapped = true };

        public static readonly DependencyProperty ReportProperty;
        public static readonly DependencyProperty IsReadOnlyProperty;

        internal ArrivalReportControl ucArrivalReport;
        internal Jaldevo.App.Controls.UtcDateTimeEdit udteArrivalTime;
        internal Jaldevo.App.Controls.GeneralSpinEdit gseDistanceTotal;
        internal Jaldevo.App.Controls.GeneralSpinEdit gseDistanceEca;
        internal Jaldevo.App.Controls.GeneralSpinEdit gseTotalSailedTimeDays;
        internal Jaldevo.App.Controls.GeneralSpinEdit gseTotalSailedTimeHours;
        internal Jaldevo.App.Controls.GeneralSpinEdit gseTotalAverageSpeed;
        internal Jaldevo.App.Controls.GeneralTextEdit gteCargo;
        internal Jaldevo.App.Controls.UtcDateTimeEdit udteEtd;
        private bool _contentLoaded;

        static ArrivalReportControl()
        {
            ReportProperty = DependencyProperty.Register("Report", typeof(ArrivalReport), typeof(ArrivalReportControl), new PropertyMetadata(new ArrivalReport()));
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
            DataContext = this;
            InitializeComponent();
        }

        private void PortType_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            gteCargo.Focus();
        }

        private void UcArrivalReport_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F5)
                if (Keyboard.FocusedElement is UIElement elementWithFocus)
                    elementWithFocus.MoveFocus(nextDirection);
        }

        private void UdteArrivalTime_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            if (e.PopupCloseMode == PopupCloseMode.Normal)
            {
                udteArrivalTime.Value = (DateTime)udteArrivalTime.EditValue;
                udteArrivalTime.EditValue = udteArrivalTime.Value;
            }
        }


        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "7.0.4.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded) return;

            _contentLoaded = true;
            Uri resourceLocater = new Uri("/NvmApp;component/controls/reports/arrivalreportcontrol.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "7.0.4.0")]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "7.0.4.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ucArrivalReport = (ArrivalReportControl)target;
                    ucArrivalReport.KeyDown += new KeyEventHandler(UcArrivalReport_KeyDown);
                   break;
                case 2:
                    udteArrivalTime = (Jaldevo.App.Controls.UtcDateTimeEdit)target;
                    udteArrivalTime.PopupClosed += new ClosePopupEventHandler(UdteArrivalTime_PopupClosed);
                    break;
                case 3:
                    gseDistanceTotal = (Jaldevo.App.Controls.GeneralSpinEdit)target;
                    gseDistanceTotal.EditValueChanged += new EditValueChangedEventHandler(GseDistanceTotal_EditValueChanged);
                    break;
                case 4:
                    gseDistanceEca = (Jaldevo.App.Controls.GeneralSpinEdit)target;
                    gseDistanceEca.EditValueChanged += new EditValueChangedEventHandler(GseDistanceEca_EditValueChanged);
                    break;
                case 5:
                    gseTotalSailedTimeDays = (Jaldevo.App.Controls.GeneralSpinEdit)target;
                    break;
                case 6:
                    gseTotalSailedTimeHours = (Jaldevo.App.Controls.GeneralSpinEdit)target;
                    break;
                case 7:
                    gseTotalAverageSpeed = (Jaldevo.App.Controls.GeneralSpinEdit)target;
                    break;
                case 8:
                    ((ComboBoxEdit)target).PopupClosed += new ClosePopupEventHandler(PortType_PopupClosed);
                    break;
                case 9:
                    gteCargo = (Jaldevo.App.Controls.GeneralTextEdit)target;
                    break;
                case 10:
                    udteEtd = (Jaldevo.App.Controls.UtcDateTimeEdit)target;
                    udteEtd.PopupClosed += new ClosePopupEventHandler(UdteEtd_PopupClosed);
                    break;
                default:
                    _contentLoaded = true;
                    break;
            }
        }
    }
}
