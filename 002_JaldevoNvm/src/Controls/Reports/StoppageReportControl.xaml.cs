/*
 * Code-behind for a stoppage report form that binds to itself and exposes the report and a
 * read-only flag as dependency properties. It lets the user pick the port position through a modal
 * coordinate dialog. When the dialog is confirmed, the chosen coordinates are written back into
 * the report in two forms.
 */
using System;
using System.Windows;
using Jaldevo.App.Dialogs;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Controls.Reports
{
    /// <summary>
    /// Interaction logic for StoppageReportControl.xaml
    /// </summary>
    public partial class StoppageReportControl
    {
        public StoppageReportControl( )
        {
            // Bindings in the XAML resolve against this control's own Report and IsReadOnly
            // properties.
            DataContext = this;
            InitializeComponent( );
        }

        private void PositionButton_Click( object sender, RoutedEventArgs e )
        {
            // A read-only report keeps its position.
            if (IsReadOnly)
                return;
            // Without a report or port, the dialog opens at 0,0 with no time offset.
            var latitude = Report?.Port?.Latitude ?? 0;
            var longitude = Report?.Port?.Longitude ?? 0;
            var timeOffset = Report?.TimeOffset ?? TimeSpan.Zero;
            var coordinateDialog = new CoordinateDialog( latitude, longitude, timeOffset )
            {
                Owner = Window.GetWindow( this ),
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            // A cancelled dialog or a missing report leaves the report unchanged.
            if (coordinateDialog.ShowDialog( ) == true && Report != null)
            {
                Report.LatLng = coordinateDialog.LatLng;
                // The same coordinates are also stored through ToTnLatLng, so both fields hold the
                // dialog's result.
                Report.Position = coordinateDialog.LatLng.ToTnLatLng( );
            }
        }
        
        public static readonly DependencyProperty ReportProperty = DependencyProperty.Register(
            "Report", typeof( StoppageReport ), typeof( StoppageReportControl ),
            new PropertyMetadata( default( StoppageReport ) ) );

        public StoppageReport Report
        {
            get => (StoppageReport)GetValue( ReportProperty );
            set => SetValue( ReportProperty, value );
        }

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register( "IsReadOnly", typeof( bool ), typeof( StoppageReportControl ) );
        
        public bool IsReadOnly
        {
            get => (bool)GetValue( IsReadOnlyProperty );
            set => SetValue( IsReadOnlyProperty, value );
        }

        /// <summary>
        /// Called by the captain report dialog on OK: the form's editors are bound to its Report, and the
        /// form is complete when the report has its time.
        /// </summary>
        public bool FillCaptainReport()
        {
            // A null report counts as incomplete and gives false.
            return Report?.StoppageLt != null;
        }
    }
}
