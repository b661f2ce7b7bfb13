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
                    RefreshVesselGrids();
            };
        }

        /// <summary>Makes the vessel control re-read the rows of its four grids.</summary>
        protected void RefreshVesselGrids()
        {
            RaisePropertyChanged(nameof(VesselInfo));
            RaisePropertyChanged(nameof(VesselSpeedInfo));
            RaisePropertyChanged(nameof(MainConsumptions));
            RaisePropertyChanged(nameof(SubConsumptions));
        }

        /// <summary>The vessel section of the edited voyage (null while none).</summary>
        protected abstract VesselSection EditedVesselSection { get; }

        /// <summary>Rows of the vessel info grid: the voyage's vessel section, as row 0.</summary>
        public IList<VesselSection> VesselInfo
            => EditedVesselSection == null ? new VesselSection[0] : new[] { EditedVesselSection };

        /// <summary>Rows of the speed grid: the section's speeds for the speed profile it sails at.</summary>
        public IList<VesselSpeedItem> VesselSpeedInfo
            => EditedVesselSection == null ? new VesselSpeedItem[0] : new[] { EditedVesselSection.VesselSpeed.Speed(EditedVesselSection.SpeedType) };

        private VesselBunkerConsumptionItem[] mainConsumptionRows = new VesselBunkerConsumptionItem[0];
        private VesselBunkerConsumptionItem[] subConsumptionRows = new VesselBunkerConsumptionItem[0];

        /// <summary>The consumption of the speed profile the edited section sails at (null while none).</summary>
        private VesselDataBunkerConsumption EditedConsumption
            => EditedVesselSection?.Consumption.GetSpeedConsumption(EditedVesselSection.SpeedType);

        /// <summary>Rows of the main consumption grid: the first and second main-engine fuel, as copies edited in the grid.</summary>
        public IList<VesselBunkerConsumptionItem> MainConsumptions
        {
            get
            {
                VesselDataBunkerConsumption consumption = EditedConsumption;
                mainConsumptionRows = consumption == null ? new VesselBunkerConsumptionItem[0] : new[] { ToItem(consumption.MainFirst), ToItem(consumption.MainSecond) };
                return mainConsumptionRows;
            }
        }

        /// <summary>Rows of the sub (generator) consumption grid: the first and second fuel.</summary>
        public IList<VesselBunkerConsumptionItem> SubConsumptions
        {
            get
            {
                VesselDataBunkerConsumption consumption = EditedConsumption;
                subConsumptionRows = consumption == null ? new VesselBunkerConsumptionItem[0] : new[] { ToItem(consumption.SubFirst), ToItem(consumption.SubSecond) };
                return subConsumptionRows;
            }
        }

        /// <summary>
        /// A cell of the main (ME items) or sub (DG items) grid was edited: the grid's rows are written
        /// back to the section's consumption; with the fuel's sync option on, the second row takes the first.
        /// </summary>
        public void ChangeConsumption(VesselConsumptionAreaType area, VesselConsumptionItemType item)
        {
            VesselSection section = EditedVesselSection;
            VesselDataBunkerConsumption consumption = EditedConsumption;
            if (consumption == null)
                return;
            ConsumptionOption option = section.Consumption.GetConsumptionOption(section.BunkerType);
            if (item <= VesselConsumptionItemType.ME_WORK && mainConsumptionRows.Length == 2)
            {
                FromItem(mainConsumptionRows[0], consumption.MainFirst);
                FromItem(option.IsSyncMainConsumption ? mainConsumptionRows[0] : mainConsumptionRows[1], consumption.MainSecond);
            }
            else if (item >= VesselConsumptionItemType.DG && subConsumptionRows.Length == 2)
            {
                FromItem(subConsumptionRows[0], consumption.SubFirst);
                FromItem(option.IsSyncSubConsumption ? subConsumptionRows[0] : subConsumptionRows[1], consumption.SubSecond);
            }
            // The rows are not re-read here (the grid is mid-edit); a synced second row shows no values.
            IsModified = true;
        }

        private static VesselBunkerConsumptionItem ToItem(VesselDataMainConsumption main) => new VesselBunkerConsumptionItem
        {
            BunkerType = main.BunkerType, BallastConsumption = main.BallastConsumption, LadenConsumption = main.LadenConsumption,
            IdleConsumption = main.IdleConsumption, WorkConsumption = main.WorkConsumption
        };

        private static VesselBunkerConsumptionItem ToItem(VesselDataSubConsumption sub) => new VesselBunkerConsumptionItem
        {
            BunkerType = sub.BunkerType, SeaConsumption = sub.SeaConsumption, IdleConsumption = sub.IdleConsumption, WorkConsumption = sub.WorkConsumption
        };

        private static void FromItem(VesselBunkerConsumptionItem item, VesselDataMainConsumption main)
        {
            main.BunkerType = item.BunkerType;
            main.BallastConsumption = item.BallastConsumption;
            main.LadenConsumption = item.LadenConsumption;
            main.IdleConsumption = item.IdleConsumption;
            main.WorkConsumption = item.WorkConsumption;
        }

        private static void FromItem(VesselBunkerConsumptionItem item, VesselDataSubConsumption sub)
        {
            sub.BunkerType = item.BunkerType;
            sub.SeaConsumption = item.SeaConsumption;
            sub.IdleConsumption = item.IdleConsumption;
            sub.WorkConsumption = item.WorkConsumption;
        }
    }
}
