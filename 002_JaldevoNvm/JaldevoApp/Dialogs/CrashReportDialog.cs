using System;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.App.Windows;

namespace Jaldevo.App.Dialogs
{
	/// <summary>Tells the user about an unexpected error, with its details, and offers to send a report.</summary>
	public partial class CrashReportDialog : BaseWindow
	{
		private readonly TextBlock messageText = new TextBlock { TextWrapping = TextWrapping.Wrap, MaxWidth = 520, Margin = new Thickness(0, 0, 0, 8) };
		private readonly TextBox detailsBox = new TextBox { IsReadOnly = true, Height = 220, Width = 520, TextWrapping = TextWrapping.NoWrap, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };

		public CrashReportDialog()
		{
			Title = "Error";
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			var body = new StackPanel();
			body.Children.Add(messageText);
			body.Children.Add(detailsBox);
			DialogLayout.Build(this, body, () => true, "Send");
		}

		public Exception Exception { get; private set; }

		/// <summary>Where the report goes.</summary>
		public string ReportAddress { get; private set; }

		/// <summary>Fills the dialog with the exception, shows it modally, and sends the report when the user agrees.</summary>
		public void ShowReport(Exception exception, string reportAddress, string message)
		{
			Exception = exception;
			ReportAddress = reportAddress;
			messageText.Text = message ?? exception?.Message;
			detailsBox.Text = exception?.ToString();
			Logger.Error(exception, message);
			if (ShowModal() == true)
				SendReport();
		}

		/// <summary>Sends the report (address, message and details) through the server; a failed send is only logged.</summary>
		public void SendReport()
		{
			string report = string.Join(Environment.NewLine, ReportAddress, messageText.Text, detailsBox.Text);
			try
			{
				Jaldevo.Server.NvmServer.Shared.SendCrashReport(report);
			}
			catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException || ex is Jaldevo.Server.ServerException)
			{
				Logger.Error(ex, "Crash report not sent");
			}
		}
	}

	/// <summary>Shows a report before it is printed.</summary>
	public partial class PreviewDialog : BaseWindow
	{
		public PreviewDialog(Window owner, object report, int zoom)
		{
			Owner = owner;
			Report = report;
			Title = "Print Preview";
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			(report as DevExpress.XtraReports.UI.XtraReport)?.CreateDocument();
			Content = new DevExpress.Xpf.Printing.DocumentPreviewControl { DocumentSource = report, Zoom = zoom };
		}

		/// <summary>The report shown.</summary>
		public object Report { get; }
	}
}
