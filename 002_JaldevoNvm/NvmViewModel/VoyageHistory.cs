using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>AIS history import and next-voyage creation shared by the two voyage managers.</summary>
    internal static class VoyageHistory
    {
        /// <summary>
        /// Adds the AIS positions of the voyage's vessel between from and to as AIS reports
        /// (positions already imported are skipped) and moves the voyage to the last position.
        /// </summary>
        public static int Import(Voyage voyage, DateTime from, DateTime to)
        {
            if (voyage.AisVessel == null || voyage.AisVessel.Mmsi <= 0)
                return 0;
            HashSet<DateTime?> known = new HashSet<DateTime?>(voyage.CaptainReports.OfType<AisReport>().Select(r => r.ReceivedAt));
            List<AisVessel> positions = new AisClient().GetHistory(voyage.AisVessel.Mmsi, from, to);
            int added = 0;
            foreach (AisVessel position in positions.Where(p => !known.Contains(p.ReceivedAt)))
            {
                voyage.CaptainReports.Add(new AisReport
                {
                    Id = CaptainReport.NextId(voyage),
                    VoyageId = voyage.Id,
                    ReceivedAt = position.ReceivedAt,
                    ReportLt = position.ReceivedAt,
                    Latitude = position.Latitude,
                    Longitude = position.Longitude,
                    Speed = (position.AISSpeed ?? 0) / 10.0, // AIS speed is in tenths of a knot
                    AisDestination = position.AisDestination,
                    AisStatus = position.AisNavigationStatus,
                    Draft = position.Draft,
                    ReportedEta = position.AISETAEst_UTC,
                });
                added++;
            }
            AisVessel last = positions.LastOrDefault();
            if (last != null)
                voyage.Position = new Jaldevo.Geo.Types.GeoPoint(last.Latitude, last.Longitude);
            return added;
        }

        /// <summary>Stores a new next voyage of the vessel, names it as the voyage's next one and stores the voyage.</summary>
        public static Voyage CreateAndLinkNextVoyage(Voyage voyage, VoyageType voyageType)
        {
            VoyageClient client = new VoyageClient();
            Voyage next = client.Save(VoyageFactory.CreateNextVoyage(voyage, voyageType));
            voyage.NextVoyageId = next.Id;
            client.Save(voyage);
            return next;
        }
    }
}
