using System;
using System.Linq;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel.Vessel;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// Stored vessels as the voyage managers use them: look-ups and copying a vessel's
    /// particulars into a voyage's vessel section.
    /// </summary>
    internal static class VoyageVessels
    {
        public static VesselData Get(int vesselId)
        {
            return new VesselStore().Get(vesselId);
        }

        public static int CountByImo(string imo)
        {
            if (string.IsNullOrWhiteSpace(imo))
                return 0;
            return new VesselStore().GetAll().Count(s => string.Equals(s.Vessel.Imo?.Trim(), imo.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public static int CountByName(string name)
        {
            return new VesselStore().GetAll().Count(s => string.Equals(s.Vessel.VesselName?.Trim(), name?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Stores an edited vessel record.</summary>
        public static void Save(VesselData vessel)
        {
            new VesselStore().Save(vessel, null);
        }

        /// <summary>Makes the vessel the voyage's vessel: its id, name, particulars, speeds and consumption.</summary>
        public static void Apply(Voyage voyage, VesselData vessel)
        {
            voyage.VesselId = vessel.Id;
            voyage.VesselName = vessel.VesselName;
            VesselSection section = voyage.Vessel ?? (voyage.Vessel = new VesselSection());
            section.Id = vessel.Id;
            section.VesselName = vessel.VesselName;
            section.OwnerName = vessel.OwnerName;
            section.RightType = vessel.RightType;
            section.Type = vessel.Type;
            section.Kind = vessel.Kind;
            section.Dwt = vessel.Dwt;
            section.Draft = vessel.Draft;
            section.Tpc = vessel.Tpc;
            section.Built = vessel.Built;
            section.Imo = vessel.Imo;
            section.Flag = vessel.Flag;
            foreach (SpeedType speedType in Enum.GetValues(typeof(SpeedType)))
            {
                VesselSpeedItem speed = section.VesselSpeed.Speed(speedType);
                speed.Ballast = vessel.Speed(speedType).Ballast;
                speed.Laden = vessel.Speed(speedType).Laden;
                VesselDataBunkerConsumption from = vessel.GetBunkerConsumption(speedType).Clone(), to = section.Consumption.GetSpeedConsumption(speedType);
                to.MainFirst = from.MainFirst;
                to.MainSecond = from.MainSecond;
                to.SubFirst = from.SubFirst;
                to.SubSecond = from.SubSecond;
            }
        }
    }
}
