/*
 * Shows a link to the captain-report page for one voyage, built from the string for key S_CREW_010
 * plus a URL-encoded parameter string derived from that voyage. On load, voyages that cannot take
 * a report get a message and the dialog closes. After rendering, localized guide text containing
 * the link fills tbLink. The buttons can mail that text, open the link, or close.
 */
using DevExpress.Xpf.Core;
using JaldevoCore.Global;
using Jaldevo.App.Dialogs;
using Jaldevo.App.Windows;
using Jaldevo.Nvm.Types;
using System;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Jaldevo.Nvm.Dialogs
{
    public partial class AutoCaptainReportDialog : BaseWindow
    {
        private readonly Voyage voyage;

        public AutoCaptainReportDialog(Window owner, Voyage voyage)
        {
            InitializeComponent();
            this.voyage = voyage;
            OwnerEx = owner;
        }

        private void SetLinkGuide()
        {
            var guide = "S_CAPTAIN_REPORTER_TO_MAIL_005".GetString(MakeCaptainReporterLink());
            tbLink.Text = guide;
        }

        /// <summary>
        /// Rebuilt on every call from the current voyage rather than cached, so the guide text and
        /// both open actions produce the same link.
        /// </summary>
        private string MakeCaptainReporterLink()
        {
            return "S_CREW_010".GetString()
                + System.Net.WebUtility.UrlEncode(Security.GetReporterParameterString(voyage));
        }

        private void BtnSendMail_Click(object sender, RoutedEventArgs e)
        {
            // The mail body is tbLink.Text, which holds the whole guide text set in
            // ContentRendered, not just the bare link.
            Util.OpenEmailClient("",
                "S_CAPTAIN_REPORTER_TO_MAIL_001".GetString(),
                tbLink.Text,
                "");
            Close();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnOpenCaptainReporter_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(MakeCaptainReporterLink());
            Close();
        }

        private void BaseWindow_ContentRendered(object sender, EventArgs e)
        {
            SetLinkGuide();
            tbLink.SelectAll();
        }

        private void Run_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.StartSimpleUri(MakeCaptainReporterLink());
        }

        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires before ContentRendered, so this check runs before any link text is
            // built.
            var isCaptainReportCompletedOrEmpty = voyage.IsCaptainReportCompletedOrEmpty();
            if (isCaptainReportCompletedOrEmpty
                || voyage.VoyageType != VoyageType.Standard
                || voyage.VoyageStep == VoyageStep.Completed
                || !voyage.HasNextVoyage())
            {
                // GetParentWindow can yield null here, so the message falls back to this dialog as
                // its owner.
                var fromWindow = this.GetParentWindow() ?? this;
                fromWindow.ShowMessageBox("S_MAT_120");
                Close();
            }
        }
    }
}
