/*
 * Flattens a list of voyages into fleet-status grid rows, with each voyage contributing one
 * FleetStatusItem per port rotation. The status text and local time come from the voyage's last
 * captain report and are shared by all of that voyage's rows, while the port abbreviation and
 * rotation id differ per row. At most one row per voyage is flagged as current: the first rotation
 * that already has a departure report. A fresh ObservableCollection is built on every conversion,
 * and any value that is not an IList<Voyage> gives null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Converters
{
    public class VoyageListToFleetStatusItemListConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var voyageList = value as IList<Voyage>;
            if (voyageList == null) return null;

            var result = new ObservableCollection<FleetStatusItem>();

            foreach (var voyage in voyageList)
            {
                // allCaptainReport holds the voyage's port rotations; each one becomes a row
                // below.
                var allCaptainReport = voyage.PortRotations;
                var captainReport = voyage.CaptainReports.LastOrDefault();
                string status;
                DateTime? dateTimeLt;
                TimeSpan dateTimeLtOffset;
                // The checks run in order: a voyage without any captain report shows NoReport even
                // while planning, and a planning voyage with reports shows Planning; both leave
                // the time empty.
                if (captainReport == null)
                {
                    status = Properties.Resources.NoReport;
                    dateTimeLt = null;
                    dateTimeLtOffset = TimeSpan.Zero;
                }
                else if (voyage.State == VoyageState.Planning)
                {
                    status = Properties.Resources.Planning;
                    dateTimeLt = null;
                    dateTimeLtOffset = TimeSpan.Zero;
                }
                else if (captainReport is ArrivalReport arrivalReport)
                {
                    // An arrival shows the arrival port's short name with the local-time label; a
                    // null port formats as an empty slot.
                    status = string.Format(
                        Properties.Resources.ARRIVED_AT_PORT,
                        (TypeUtils.GetDestinationPort(captainReport)?.ShortName(freeze: true, ignoreOnlyFreeze: true)),
                        Properties.Resources.LOCAL_TIME);
                    dateTimeLt = arrivalReport.ArrivalLt;
                    dateTimeLtOffset = arrivalReport.ArrivalLtOffset;
                }
                else
                {
                    // Every other report is shown as departed towards its destination, or
                    // NotAvailable when none is found, with the time taken from whichever report
                    // type it is; an unrecognised report type throws NotSupportedException and
                    // aborts the whole conversion.
                    var destination = TypeUtils.GetDestinationPort(captainReport)?.ShortName(freeze: true,ignoreOnlyFreeze: true);
                    status = string.Format(Properties.Resources.DEPARTED_TO, string.IsNullOrEmpty(destination) ? Properties.Resources.NotAvailable : destination);
                    if (captainReport is DepartureReport departureReport)
                    {
                        dateTimeLt = departureReport.DepartureLt;
                        dateTimeLtOffset = departureReport.DepartureLtOffset;
                    }
                    else if (captainReport is StoppageReport stoppageReport)
                    {
                        dateTimeLt = stoppageReport.StoppageLt;
                        dateTimeLtOffset = stoppageReport.StoppageLtOffset;
                    }
                    else if (captainReport is ResumingReport resumingReport)
                    {
                        dateTimeLt = resumingReport.ResumingLt;
                        dateTimeLtOffset = resumingReport.ResumingLtOffset;
                    }
                    else if (captainReport is NoonReport noonReport)
                    {
                        dateTimeLt = noonReport.NoonLt;
                        dateTimeLtOffset = noonReport.NoonLtOffset;
                    }
                    else if (captainReport is AisReport aisReport)
                    {
                        dateTimeLt = aisReport.ReportLt;
                        dateTimeLtOffset = aisReport.ReportLtOffset;
                    }
                    else
                    {
                        throw new NotSupportedException(Properties.Resources.MSG_Type_ERROR);
                    }
                }
                // The first rotation whose reports include a DepartureReport counts as current; if
                // none has one, currentRotation is null and no row of this voyage is flagged.
                var currentRotation = allCaptainReport.Where(p =>
                {
                    var captainReports = p.CaptainReports;
                    return captainReports.Any(r => r is DepartureReport);
                }).FirstOrDefault();
                foreach (var rotation in allCaptainReport)
                {
                    FleetStatusItem fleetItem = new FleetStatusItem();
                    fleetItem.VoyageItem = voyage;
                    fleetItem.FleetStatusVesselName = voyage.VesselName;
                    // A null MMSI is passed to the form lookup as 0.
                    fleetItem.FleetStatusFormId = VesselUtils.GetFormIdByMmsi((int)(voyage.VesselMmsi ?? 0));
                    fleetItem.FleetStatusRotationId = rotation.RotationId;
                    fleetItem.FleetStatusPortAbbreviation = TypeUtils.GetPort(rotation)?.ShortName(freeze: true, ignoreOnlyFreeze: true);
                    fleetItem.Status = status;
                    // The stored offset is added to the local time, so 08:00 with an offset of
                    // +02:00 becomes 10:00; a missing time stays null.
                    fleetItem.DateTimeLt = dateTimeLt == null ? null : (dateTimeLt + dateTimeLtOffset);
                    fleetItem.VesselName = voyage.VesselName;
                    fleetItem.Datum = voyage.Datum;
                    fleetItem.CurrentDatumDifference = voyage.CurrentDatumDifference;
                    fleetItem.IsCurrentRow = rotation == currentRotation;
                    result.Add(fleetItem);
                }
            }
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
