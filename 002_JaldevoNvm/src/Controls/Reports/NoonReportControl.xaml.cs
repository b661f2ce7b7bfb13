/*
 * Shows and edits a noon report: setting Report makes it the DataContext that the editors bind to.
 * The position button opens a coordinate dialog. It starts at the departure port's coordinates and
 * uses the report's referenced time zone. A confirmed pick is written back to the report's
 * position fields. FillCaptainReport checks only for a noon time.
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

public partial class NoonReportControl : UserControl
{
  public static readonly DependencyProperty ReportProperty = DependencyProperty.Register(nameof(Report), typeof(NoonReport), typeof(NoonReportControl), new PropertyMetadata(OnReportChanged));

  public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(NoonReportControl), new PropertyMetadata());

  public NoonReport? Report
  {
    get => (NoonReport?)GetValue(ReportProperty);
    set => SetValue(ReportProperty, value);
  }

  public bool IsReadOnly
  {
    get => (bool)GetValue(IsReadOnlyProperty);
    set => SetValue(IsReadOnlyProperty, value);
  }


  public NoonReportControl()
  {
    InitializeComponent();
  }

  /// <summary>
  /// A null Report clears the DataContext.
  /// </summary>
  private static void OnReportChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
    ((NoonReportControl)d).DataContext = e.NewValue;
  }
    
  private void ReportingTime_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
  {

  }

  private void PositionButton_Click(object sender, RoutedEventArgs e)
  {
      // A read-only report keeps its position.
      if (IsReadOnly)
          return;
      // If the report or its departure port is missing, latitude and longitude start at 0.
      var latitude = Report?.DeparturePort?.Lat ?? 0;
      var longitude = Report?.DeparturePort?.Lon ?? 0;
      // Without a report the dialog gets a zero time offset.
      var previousPortTimezone = Report is null ? TimeSpan.Zero : Report.ReferencedTimezone();
      var dialog = new CoordinateDialog(new GeoPosition(latitude, longitude, previousPortTimezone), null)
      {
          Owner = Window.GetWindow(this),
          WindowStartupLocation = WindowStartupLocation.CenterOwner,
      };
      // ShowDialog returns a nullable bool, so only an explicit true applies the position; cancel
      // or close leaves the report unchanged.
      if (dialog.ShowDialog() == true)
          {
          // The dialog can open without a report (at 0/0), so the report is checked again before
          // anything is written.
          if (Report is not null)
              {
                  Report.ReportPosition = dialog.Position;
                  // ReportPositionLon comes from the same dialog position through
                  // EditPositionViewModel.FindPosition, so both fields describe one pick.
                  Report.ReportPositionLon = EditPositionViewModel.FindPosition(dialog.Position);
              }
          }
  }

  /// <summary>
  /// Called by the captain report dialog on OK: the form's editors are bound to its Report, and the
  /// form is complete when the report has its time.
  /// </summary>
  public bool FillCaptainReport()
  {
    // This is false for a missing report or a missing NoonLt.
    return Report?.NoonLt != null;
  }
}
