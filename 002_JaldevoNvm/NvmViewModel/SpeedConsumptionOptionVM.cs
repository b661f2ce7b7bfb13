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

        public SpeedConsumptionOptionViewData SelectedItem
        {
            get => selectedItem;
            set
            {
                // The first row (speed type None) stands for no option of its own.
                if (SetProperty(ref selectedItem, value) && value != null)
                    SpeedConsumptionOption = value.SpeedType == SpeedType.None ? (SpeedType?)null : value.SpeedType;
            }
        }

        public void Reset(SpeedType? type, VesselSection vesselSection)
        {
            SelectedItem = null;
            SpeedConsumptionOption = type;
            SpeedType = type ?? SpeedType.None;
            VesselConsumption = vesselSection.Vessel;
        }
    }
}
