using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel.Vessel
{
    /// <summary>
    /// View model of the vessel preview beside the vessel list: the row shown and its stored
    /// vessel record.
    /// </summary>
    public partial class VesselPreviewVM : NvmViewModelBase
    {
        private VesselItem item;
        private VesselData vessel = new VesselData();

        /// <summary>The previewed row; null while nothing is selected.</summary>
        public VesselItem Item
        {
            get => item;
            private set => SetProperty(ref item, value);
        }

        /// <summary>The stored record of the previewed vessel (empty for none).</summary>
        public VesselData Vessel
        {
            get => vessel;
            private set => SetProperty(ref vessel, value);
        }

        /// <summary>Shows an empty vessel.</summary>
        public void CreateNew()
        {
            Item = null;
            Vessel = new VesselData();
        }

        /// <summary>Shows the stored record of the row's vessel.</summary>
        public void Restore(VesselItem item)
        {
            Item = item;
            Vessel = new VesselStore().Get(item.Id) ?? new VesselData { Id = item.Id, VesselName = item.Name };
        }
    }
}
