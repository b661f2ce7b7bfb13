using System;
using System.Linq;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>AIS vessels in a port area (Tools ▸ Vessels In Port Area).</summary>
    public partial class MainVM
    {
        /// <summary>Half the side of the port area, in nautical miles.</summary>
        public const double PortAreaRadiusNm = 10d;

        /// <summary>The vessel of the port area chosen in its list; null when none.</summary>
        public AisVessel SelectedPortAreaVessel { get; private set; }

        /// <summary>
        /// Lists the AIS vessels within <see cref="PortAreaRadiusNm"/> of the port (of the program's port list), numbered
        /// from 1 in <see cref="AisVessel.Id"/>; an unknown port lists none.
        /// </summary>
        public void ShowPortArea(int portId)
        {
            SelectedPortAreaVessel = null;
            Port port = Config.Ports?.FirstOrDefault(p => p.PortId == portId);
            if (port == null)
            {
                PortAreaVessels.Vessels = new System.Collections.Generic.List<AisVessel>();
                return;
            }
            double lat = PortAreaRadiusNm / 60d;
            double lon = lat / Math.Max(Math.Cos(port.Latitude * Math.PI / 180d), 0.01d);
            var vessels = new AisClient(client.Server).GetVesselsInArea(port.Latitude - lat, NormalizeLon(port.Longitude - lon),
                port.Latitude + lat, NormalizeLon(port.Longitude + lon));
            for (int i = 0; i < vessels.Count; i++)
            {
                vessels[i].Id = i + 1;
                vessels[i].Index = i + 1;
            }
            PortAreaVessels.Vessels = vessels;
            RaisePropertyChanged(nameof(PortAreaVessels));
        }

        /// <summary>Chooses the vessel of the port area by its list id; answers it (null when not listed).</summary>
        public AisVessel SelectPortAreaVessel(int aisVesselId)
        {
            SelectedPortAreaVessel = PortAreaVessels.Vessels.FirstOrDefault(v => v.Id == aisVesselId);
            RaisePropertyChanged(nameof(SelectedPortAreaVessel));
            return SelectedPortAreaVessel;
        }

        /// <summary>
        /// The AIS track of the voyage's vessel (by MMSI) from its first departure (or creation) until now becomes
        /// <see cref="AisHistoryPoints"/>; none without a voyage or MMSI.
        /// </summary>
        public void LoadAisHistory(Voyage voyage)
        {
            AisHistoryPoints.Clear();
            if (voyage?.VesselMmsi > 0)
            {
                DateTime from = voyage.PortRotations.FirstOrDefault(r => r.DepartureDate.HasValue)?.DepartureDate ?? voyage.CreatedDate;
                try
                {
                    AisHistoryPoints.AddRange(new AisClient(client.Server).GetHistory(voyage.VesselMmsi.Value, from, DateTime.UtcNow)
                        .Select(p => new AisReport
                        {
                            VoyageId = voyage.Id,
                            Latitude = p.Latitude,
                            Longitude = p.Longitude,
                            Speed = p.GetAisSpeedKnots() ?? 0d,
                            ReceivedAt = p.ReceivedAt,
                            AisDestination = p.AisDestination,
                            AisStatus = p.AisNavigationStatus,
                            Draft = p.Draft,
                            ReportedEta = p.AISETAEst_UTC,
                        }));
                }
                catch (Jaldevo.Server.ServerException)
                {
                }
            }
            RaisePropertyChanged(nameof(AisHistoryPoints));
        }

        private static double NormalizeLon(double lon)
        {
            return lon > 180d ? lon - 360d : lon < -180d ? lon + 360d : lon;
        }
    }
}
