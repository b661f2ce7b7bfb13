using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    public partial class MainVM
    {
        private VoyageStatus? selectedVoyageStatus;

        /// <summary>The status the folder tree shows (On Going: Active, Standby: Planning, Completed); null shows every voyage.</summary>
        public VoyageStatus? SelectedVoyageStatus
        {
            get => selectedVoyageStatus;
            set => SetProperty(ref selectedVoyageStatus, value);
        }
    }
}
