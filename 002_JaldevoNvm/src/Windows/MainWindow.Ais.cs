using Jaldevo.Types;

namespace Jaldevo.Nvm.Windows
{
    public partial class MainWindow
    {
        /// <summary>Marks the vessel chosen in the port-area list with an arrow on the map and centres the map on it.</summary>
        private void ShowPortAreaVessel(AisVessel vessel)
        {
            mcMap.RemoveVesselArrow();
            if (vessel == null)
                return;
            mcMap.DrawVesselArrow(vessel.Position, vessel.Heading ?? (int)(vessel.Course ?? 0d), vessel.VesselName);
            mcMap.MoveTo(vessel.Position);
        }
    }
}
