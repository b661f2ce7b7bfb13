namespace Jaldevo.Nvm.ViewModel.Vessel
{
    /// <summary>
    /// Creates the view model a vessel list window hands to its list control.
    /// </summary>
    public static partial class VesselListControlVM
    {
        public static VesselListVM Load()
        {
            return VesselListVM.Create();
        }
    }
}
