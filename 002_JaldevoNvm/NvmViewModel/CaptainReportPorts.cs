using System.Linq;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// What a captain report tells about its port: an arrival report marks the port arrived at
    /// the report time, a departure report marks it departed.
    /// </summary>
    internal static class CaptainReportPorts
    {
        /// <summary>Gives a report without an Id the next free Id of the voyage's reports.</summary>
        public static void AssignId(Voyage voyage, CaptainReport report)
        {
            if (report.Id > 0)
                return;
            report.Id = CaptainReport.NextId(voyage);
        }

        /// <summary>
        /// Reports name their port by RotationId: rotations still without one (0) get the next free number.
        /// </summary>
        public static void AssignRotationIds(Voyage voyage)
        {
            if (voyage == null)
                return;
            int next = voyage.PortRotations.Select(p => p.RotationId).DefaultIfEmpty().Max() + 1;
            foreach (PortRotation port in voyage.PortRotations.Where(p => p.RotationId == 0))
                port.RotationId = next++;
        }

        public static void Apply(CaptainReport report, PortRotation port)
        {
            if (port == null)
                return;
            if (report is ArrivalReport arrival)
            {
                port.IsArrived = true;
                if (arrival.ArrivalLt.HasValue)
                    port.ArrivalDate = arrival.ArrivalLt;
            }
            else if (report is DepartureReport departure)
            {
                port.IsDeparted = true;
                if (departure.DepartureLt.HasValue)
                    port.DepartureDate = departure.DepartureLt;
            }
        }
    }
}
