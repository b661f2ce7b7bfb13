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
    }
}
