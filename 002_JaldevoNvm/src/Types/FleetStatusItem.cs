using System;

namespace Jaldevo.Nvm.Types
{
    public class FleetStatusItem
    {
        public int VoyageId { get; set; }
        public string VesselName { get; set; }
        /// <summary>
        /// Type and the staming-day values are nullable, so a row can carry none of them.
        /// </summary>
        public PortRotationType? Type { get; set; }
        public string PortName { get; set; }
        public string CurrentStatus { get; set; }
        public string EstimatedTime { get; set; }
        public double? InitialStamingDays { get; set; } // 기존 Staming Day
        public double? FinalStamingDays { get; set; }
        public double? DifferenceStamingDays { get; set; }
        public PortBunker Bunker { get; set; } // 벙커링 정보
        public bool IsCurrentSection { get; set; }

        /// <summary>
        /// The voyage the row belongs to; the fleet status report draws a divider where it changes.
        /// </summary>
        public Voyage VoyageItem { get; set; }
        public string FleetStatusVesselName { get; set; }
        public int FleetStatusFormId { get; set; }
        public int FleetStatusRotationId { get; set; }
        public string FleetStatusPortAbbreviation { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Local date and time of the latest report, offset already applied.
        /// </summary>
        public DateTime? DateTimeLt { get; set; }
        public double? Datum { get; set; }
        public double? CurrentDatumDifference { get; set; }
        public bool IsCurrentRow { get; set; }
    }
}
