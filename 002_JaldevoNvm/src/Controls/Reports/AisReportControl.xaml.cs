using Jaldevo.Nvm.Types;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Controls.Reports
{
    public class AisReportControl : UserControl, IComponentConnector
    {
        public static readonly DependencyProperty VoyageProperty;
        public static readonly DependencyProperty ReportProperty;

        internal Label lbVesselName;
        internal Label lbCallSign;
        internal Label lbMMSI;
        internal Label lbIMO;
        internal Label lbFlag;
        internal Label lbType;
        internal Label lbDwt;
        internal Label lbReceived;
        internal Label lbPosition;
        internal Label lbSpeed;
        internal Label lbCaptionEta;
        internal Label lbDestination;
        internal Label lbDraft;
        internal Label lbStatus;
        private bool _contentLoaded;

        static AisReportControl()
        {
            AisReportControl.VoyageProperty = 
                DependencyProperty.Register("Voyage", typeof(Voyage), typeof(AisReportControl), new PropertyMetadata(new Voyage()));
            AisReportControl.ReportProperty =
                DependencyProperty.Register("Report", typeof(AisReport), typeof(AisReportControl), new PropertyMetadata(new AisReport()));
        }

        public Voyage Voyage
        {
            get { return (Voyage)GetValue(VoyageProperty); }
            set { SetValue(VoyageProperty, value); }
        }

        public AisReport Report
        {
            get { return (AisReport)GetValue(ReportProperty); }
            set { SetValue(ReportProperty, value); }
        }

        public AisReportControl()
        {
            DataContext = this;
            InitializeComponent();
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "7.0.4.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded) return;

            _contentLoaded = true;
            Uri resourceLocater = new Uri("/NvmApp;component/controls/reports/aisreportcontrol.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "7.0.4.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    lbVesselName = (Label)target;
                    break;
                case 2:
                    lbCallSign = (Label)target;
                    break;
                case 3:
                    lbMMSI = (Label)target;
                    break;
                case 4:
                    lbIMO = (Label)target;
                    break;
                case 5:
                    lbFlag = (Label)target;
                    break;
                case 6:
                    lbType = (Label)target;
                    break;
                case 7:
                    lbDwt = (Label)target;
                    break;
                case 8:
                    lbReceived = (Label)target;
                    break;
                case 9:
                    lbPosition = (Label)target;
                    break;
                case 10:
                    lbSpeed = (Label)target;
                    break;
                case 11:
                    lbCaptionEta = (Label)target;
                    break;
                case 12:
                    lbDestination = (Label)target;
                    break;
                case 13:
                    lbDraft = (Label)target;
                    break;
                case 14:
                    lbStatus = (Label)target;
                    break;
                default:
                    _contentLoaded = true;
                    break;
            }
        }
    }
}
