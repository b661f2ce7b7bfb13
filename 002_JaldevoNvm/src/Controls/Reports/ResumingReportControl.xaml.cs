/*
 * Edits a resuming report in the same way as the other report controls: Report becomes the
 * DataContext for the bound editors. A position button lets the user pick a coordinate, starting
 * from the departure port and the report's referenced time zone. The picked coordinate is stored
 * in two report fields. FillCaptainReport reports completeness by whether a resuming time is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Jaldevo.App;
using Jaldevo.App.Dialogs;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModels.Report;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Controls.Reports;

public partial class ResumingReportControl : UserControl
{
  public static readonly DependencyProperty ReportProperty = DependencyProperty.Register(nameof(Report), typeof(ResumingReport), typeof(ResumingReportControl), new PropertyMetadata(OnReportChanged));

  public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(ResumingReportControl), new PropertyMetadata());

  public ResumingReport? Report
  {
    get => (ResumingReport?)GetValue(ReportProperty);
    set => SetValue(ReportProperty, value);
  }

  public bool IsReadOnly
  {
    get => (bool)GetValue(IsReadOnlyProperty);
    set => SetValue(IsReadOnlyProperty, value);
  }


  public ResumingReportControl()
  {
    InitializeComponent();
  }

  /// <summary>
  /// Setting Report to null leaves the editors with no DataContext.
  /// </summary>
  private static void OnReportChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
    ((ResumingReportControl)d).DataContext = e.NewValue;
  }

  private void PositionButton_Click(object sender, RoutedEventArgs e)
  {
      // A read-only report keeps its position.
      if (IsReadOnly)
          return;
      // A missing report or departure port makes the dialog start at 0/0.
      var latitude = Report?.DeparturePort?.Lat ?? 0;
      var longitude = Report?.DeparturePort?.Lon ?? 0;
      // Without a report the dialog gets a zero time offset.
      var previousPortTimezone = Report is null ? TimeSpan.Zero : Report.ReferencedTimezone();
      var dialog = new CoordinateDialog(new GeoPosition(latitude, longitude, previousPortTimezone), null)
      {
          Owner = Window.GetWindow(this),
          WindowStartupLocation = WindowStartupLocation.CenterOwner,
      };
      // Only an explicit true result writes a position back.
      if (dialog.ShowDialog() == true)
          {
          // The report is checked again because the dialog opens even when there is no report.
          if (Report is not null)
              {
                  Report.ReportPosition = dialog.Position;
                  // Both fields are set from the single dialog position, the second one through
                  // EditPositionViewModel.FindPosition.
                  Report.ReportPositionLon = EditPositionViewModel.FindPosition(dialog.Position);
              }
          }}

  /// <summary>
  /// Called by the captain report dialog on OK: the form's editors are bound to its Report, and the
  /// form is complete when the report has its time.
  /// </summary>
  public bool FillCaptainReport()
  {
    // This is false when either the report or ResumingLt is null.
    return Report?.ResumingLt != null;
  }
}
