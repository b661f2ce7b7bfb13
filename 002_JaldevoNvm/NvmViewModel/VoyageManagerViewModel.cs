using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// Part of the voyage manager view model that the vessel control reads: the stored vessel
    /// data it compares with, the bunker grid options and the modified flag.
    /// </summary>
    public abstract partial class VoyageManagerViewModel : NvmViewModelBase
    {
        private VoyageManagerBunkerGridViewOption bunkerConsumptionGridOptions = VoyageManagerBunkerGridViewOption.All;
        private VoyageManagerBunkerGridViewOption bunkerRobGridOptions = VoyageManagerBunkerGridViewOption.All;
        private bool isModified;
        private VesselData vesselData;
        private bool isLoading;
        private bool isSaving;

        /// <summary>Bunker grid option last chosen for the consumption view.</summary>
        public VoyageManagerBunkerGridViewOption BunkerConsumptionGridOptions
        {
            get => bunkerConsumptionGridOptions;
            set => SetProperty(ref bunkerConsumptionGridOptions, value);
        }

        /// <summary>Bunker grid option last chosen for the ROB view.</summary>
        public VoyageManagerBunkerGridViewOption BunkerRobGridOptions
        {
            get => bunkerRobGridOptions;
            set => SetProperty(ref bunkerRobGridOptions, value);
        }

        /// <summary>True once the voyage was edited and not saved.</summary>
        public bool IsModified
        {
            get => isModified;
            set => SetProperty(ref isModified, value);
        }

        /// <summary>The stored vessel the voyage's vessel section came from; null when none.</summary>
        public VesselData VesselData
        {
            get => vesselData;
            set => SetProperty(ref vesselData, value);
        }

        /// <summary>True while the window loads the voyage (shows the splash).</summary>
        public bool IsLoading
        {
            get => isLoading;
            protected set => SetProperty(ref isLoading, value);
        }

        /// <summary>True once the voyage was stored while the window was open; the window then closes with DialogResult true.</summary>
        public bool IsSaved { get; protected set; }

        /// <summary>The edited voyage (null while none).</summary>
        protected abstract Voyage EditedVoyage { get; }

        /// <summary>The voyage's colour (TrackColor, 0xRRGGBB) as the colour editor edits it.</summary>
        public System.Windows.Media.Color VoyageColor
        {
            get { int color = EditedVoyage?.TrackColor ?? 0; return System.Windows.Media.Color.FromRgb((byte)(color >> 16), (byte)(color >> 8), (byte)color); }
            set => EditedVoyage.TrackColor = value.R << 16 | value.G << 8 | value.B;
        }

        /// <summary>True while the voyage is being stored (shows the splash).</summary>
        public bool IsSaving
        {
            get => isSaving;
            protected set => SetProperty(ref isSaving, value);
        }
    }
}
