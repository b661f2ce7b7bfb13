/*
 * Shows and edits a departure report whose editors bind to it as their DataContext. Setting Report
 * installs that context. Keyboard handlers move focus on Enter and after the port-type popup
 * closes. The two distance handlers keep the ECA distance at or below the total distance,
 * whichever field is edited. FillCaptainReport then only checks that the bound report has a
 * departure time.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Microsoft.Win32;
using Jaldevo.App;
using Jaldevo.App.Dialogs;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Windows.Vessel;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Controls.Reports;

public partial class DepartureReportControl : UserControl
{
    /// <summary>
    /// Wrapped lets Enter on the last focusable editor go back to the first one instead of stopping
    /// there.
    /// </summary>
    private readonly TraversalRequest nextDirection = new TraversalRequest(FocusNavigationDirection.Next)
    {
        Wrapped = true
    };

    public static readonly DependencyProperty ReportProperty = DependencyProperty.Register(nameof(Report),
        typeof(DepartureReport),
        typeof(DepartureReportControl),
        new PropertyMetadata(OnReportChanged));

    public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly),
        typeof(bool),
        typeof(DepartureReportControl),
        new PropertyMetadata());

    public DepartureReport? Report
    {
        get => (DepartureReport?)GetValue(ReportProperty);
        set => SetValue(ReportProperty, value);
    }

    public bool IsReadOnly
    {
        get => (bool)GetValue(IsReadOnlyProperty);
        set => SetValue(IsReadOnlyProperty, value);
    }

    public DepartureReportControl()
    {
        InitializeComponent();
    }

    private void UcDepartureReport_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            // Enter does nothing when the focused element is not a UIElement, for example when
            // nothing has focus.
            if (Keyboard.FocusedElement is UIElement focusedElement)
            {
                focusedElement.MoveFocus(nextDirection);
            }
        }
    }

    private void PortType_PopupClosed(object sender, ClosePopupEventArgs e)
    {
        gteCargo.Focus();
    }

    /// <summary>
    /// A null Report clears the DataContext, so the bindings show nothing.
    /// </summary>
    private static void OnReportChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((DepartureReportControl)d).DataContext = e.NewValue;
    }

    private void UdteETA_PopupClosed(object sender, ClosePopupEventArgs e)
    {
        // Only a normal close updates the values; any other close mode leaves them as they were.
        if (e.PopupCloseMode == PopupCloseMode.Normal)
        {
            // The edited value is written into Value and then back into EditValue, so both hold
            // the same DateTime.
            udteETA.Value = (System.DateTime)udteETA.EditValue;
            udteETA.EditValue = udteETA.Value;
        }
    }

    /// <summary>
    /// The ECA distance is a part of the total distance: a smaller total pulls the ECA distance down.
    /// </summary>
    private void GseDistanceTotal_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
        // Example: with ECA 150 and a new total of 120, ECA is cut to 120; an empty total reads as
        // 0 and cuts ECA to 0.
        double total = ToDouble(e.NewValue);
        if (ToDouble(gseDistanceEca.EditValue) > total)
            gseDistanceEca.EditValue = total;
    }

    private void GseDistanceEca_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
        double total = ToDouble(gseDistanceTotal.EditValue);
        // Example: with total 80 and ECA typed as 100, ECA is reset to 80; that reset raises this
        // handler again, where 80 > 80 is false, so it stops.
        if (ToDouble(e.NewValue) > total)
            gseDistanceEca.EditValue = total;
    }

    private static double ToDouble(object value)
    {
        return value == null ? 0d : System.Convert.ToDouble(value);
    }

    /// <summary>
    /// Called by the captain report dialog on OK: the form's editors are bound to its Report, and the
    /// form is complete when the report has its time.
    /// </summary>
    public bool FillCaptainReport()
    {
        // This is false when there is no report and false when the report has no DepartureLt.
        return Report?.DepartureLt != null;
    }
}
