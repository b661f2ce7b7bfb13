using Jaldevo.Nvm.Types;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the option window (created in its XAML).
    /// </summary>
    public partial class OptionVM : NvmViewModelBase
    {
        private OptionDialogType? type;
        private bool? setForMaritimeWifi;

        /// <summary>The option page the window opened on; null opens the first page.</summary>
        public OptionDialogType? Type
        {
            get => type;
            private set => SetProperty(ref type, value);
        }

        /// <summary>Whether the map tiles are set up for a maritime Wi-Fi connection.</summary>
        public bool? SetForMaritimeWifi
        {
            get => setForMaritimeWifi;
            set => SetProperty(ref setForMaritimeWifi, value);
        }

        public void Init(OptionDialogType? type)
        {
            Type = type;
        }

        /// <summary>Stores the options edited in the window.</summary>
        public void OnOK()
        {
            UserSettings.Instance.Save();
        }

        /// <summary>Tests the connection to the server; throws when the request fails.</summary>
        public void OnTest()
        {
            NvmServer.Shared.GetNotices();
        }
    }
}
