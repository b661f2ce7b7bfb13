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
    public partial class AisReportControl : UserControl, IComponentConnector
    {
        public static readonly DependencyProperty VoyageProperty;
        public static readonly DependencyProperty ReportProperty;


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

        /// <summary>
        /// Called by the captain report dialog on OK: the form's values live in its Report, so the
        /// form is complete when it has one.
        /// </summary>
        public bool FillCaptainReport()
        {
            return Report != null;
        }

        /// <summary>
        /// The kind of report the captain report dialog holding this header form edits. An AIS report
        /// (always read-only) has no form to fill: Event fills none, so OK closes the dialog.
        /// </summary>
        public CaptainReportType GetCaptainReportType()
        {
            if (Window.GetWindow(this) is Jaldevo.Nvm.Dialogs.Reports.CaptainReportDialog dialog)
                return dialog.CaptainReport is AisReport ? CaptainReportType.Event : dialog.ReportType;
            return CaptainReportType.All;
        }
    }
}
