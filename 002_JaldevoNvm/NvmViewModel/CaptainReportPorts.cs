using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// What a captain report tells about its port: an arrival report marks the port arrived at
    /// the report time, a departure report marks it departed.
    /// </summary>
    internal static class CaptainReportPorts
    {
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
