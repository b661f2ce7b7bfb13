using System;
using System.Collections.Generic;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the speed consumption option window: the chosen speed type of one port
    /// leg and the vessel consumption it is chosen for.
    /// </summary>
    public partial class SpeedConsumptionOptionVM : NvmViewModelBase
    {
        private SpeedType? speedConsumptionOption;
        private SpeedType speedType;
        private VesselConsumption vesselConsumption;
        private SpeedConsumptionOptionViewData selectedItem;
        private List<SpeedConsumptionOptionViewData> options = new List<SpeedConsumptionOptionViewData>();
        private List<VesselBunkerConsumptionItem> mainConsumptions = new List<VesselBunkerConsumptionItem>();
        private List<VesselBunkerConsumptionItem> subConsumptions = new List<VesselBunkerConsumptionItem>();

        /// <summary>The option chosen for the leg; null uses the vessel's speed type.</summary>
        public SpeedType? SpeedConsumptionOption
        {
            get => speedConsumptionOption;
            set => SetProperty(ref speedConsumptionOption, value);
        }

        /// <summary>The speed type the leg had when the window opened (None for no option).</summary>
        public SpeedType SpeedType
        {
            get => speedType;
            private set => SetProperty(ref speedType, value);
        }

        public VesselConsumption VesselConsumption
        {
            get => vesselConsumption;
            private set => SetProperty(ref vesselConsumption, value);
        }

        /// <summary>Rows of the option list: row 0 is "no option", then one row per speed profile in enum order.</summary>
        public List<SpeedConsumptionOptionViewData> Options
        {
            get => options;
            private set => SetProperty(ref options, value);
        }

        /// <summary>Main-engine consumption (first fuel) of each speed profile.</summary>
        public List<VesselBunkerConsumptionItem> MainConsumptions
        {
            get => mainConsumptions;
            private set => SetProperty(ref mainConsumptions, value);
        }

        /// <summary>Generator consumption (first fuel) of each speed profile.</summary>
        public List<VesselBunkerConsumptionItem> SubConsumptions
        {
            get => subConsumptions;
            private set => SetProperty(ref subConsumptions, value);
        }

        public SpeedConsumptionOptionViewData SelectedItem
        {
            get => selectedItem;
            set
            {
                // The first row stands for no option of its own.
                if (SetProperty(ref selectedItem, value) && value != null)
                    SpeedConsumptionOption = Options.IndexOf(value) == 0 ? (SpeedType?)null : value.SpeedType;
            }
        }

        public void Reset(SpeedType? type, VesselSection vesselSection)
        {
            SelectedItem = null;
            SpeedConsumptionOption = type;
            SpeedType = type ?? SpeedType.None;
            VesselConsumption = vesselSection.Vessel;

            var options = new List<SpeedConsumptionOptionViewData> { new SpeedConsumptionOptionViewData { SpeedType = SpeedType.None } };
            var mains = new List<VesselBunkerConsumptionItem>();
            var subs = new List<VesselBunkerConsumptionItem>();
            foreach (SpeedType speedType in Enum.GetValues(typeof(SpeedType)))
            {
                VesselSpeedItem speed = vesselSection.VesselSpeed.Speed(speedType);
                options.Add(new SpeedConsumptionOptionViewData
                {
                    SpeedType = speedType,
                    Name = speedType.ToString(),
                    UsedFFOption = VesselConsumption.GetFFConsumptionOption(speedType),
                    SpeedBallast = speed.Ballast,
                    SpeedLaden = speed.Laden,
                });
                VesselDataBunkerConsumption consumption = VesselConsumption.GetSpeedConsumption(speedType);
                VesselDataMainConsumption main = consumption.MainFirst ?? new VesselDataMainConsumption();
                VesselDataSubConsumption sub = consumption.SubFirst ?? new VesselDataSubConsumption();
                mains.Add(new VesselBunkerConsumptionItem { Name = speedType.ToString(), BunkerType = main.Type, BallastConsumption = main.BallastConsumption, LadenConsumption = main.LadenConsumption, IdleConsumption = main.IdleConsumption, WorkConsumption = main.WorkConsumption });
                subs.Add(new VesselBunkerConsumptionItem { Name = speedType.ToString(), BunkerType = sub.Type, SeaConsumption = sub.SeaConsumption, IdleConsumption = sub.IdleConsumption, WorkConsumption = sub.WorkConsumption });
            }
            Options = options;
            MainConsumptions = mains;
            SubConsumptions = subs;
        }
    }
}
