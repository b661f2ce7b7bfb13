using System.Collections.Generic;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>Rows of the vessel control's one-row grids, read from the edited voyage's vessel section.</summary>
    public abstract partial class VoyageManagerViewModel
    {
        protected VoyageManagerViewModel()
        {
            // The voyage is re-read by raising Voyage, so the rows are re-read with it.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Voyage")
                {
                    RaisePropertyChanged(nameof(VesselInfo));
                    RaisePropertyChanged(nameof(VesselSpeedInfo));
                }
            };
        }

        /// <summary>The vessel section of the edited voyage (null while none).</summary>
        protected abstract VesselSection EditedVesselSection { get; }

        /// <summary>Rows of the vessel info grid: the voyage's vessel section, as row 0.</summary>
        public IList<VesselSection> VesselInfo
            => EditedVesselSection == null ? new VesselSection[0] : new[] { EditedVesselSection };

        /// <summary>Rows of the speed grid: the section's speeds for the speed profile it sails at.</summary>
        public IList<VesselSpeedItem> VesselSpeedInfo
            => EditedVesselSection == null ? new VesselSpeedItem[0] : new[] { EditedVesselSection.VesselSpeed.Speed(EditedVesselSection.SpeedType) };
    }
}
