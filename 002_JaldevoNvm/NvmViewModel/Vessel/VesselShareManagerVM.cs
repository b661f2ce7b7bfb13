using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel.Vessel
{
    /// <summary>
    /// View model of the vessel share window: share links and the list of shares to revoke.
    /// </summary>
    public partial class VesselShareManagerVM : NvmViewModelBase
    {
        private bool isBusy;
        private ObservableCollection<VesselShareItem> shareItems = new ObservableCollection<VesselShareItem>();

        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        /// <summary>The current shares, each with a check mark for unsharing.</summary>
        public ObservableCollection<VesselShareItem> ShareItems
        {
            get => shareItems;
            private set => SetProperty(ref shareItems, value);
        }

        /// <summary>Text of a window label, by key; the key itself when there is no text.</summary>
        public string Get(string key)
        {
            return key;
        }

        /// <summary>Shares the user's stored vessels and answers the code of the share link.</summary>
        public string GetToken()
        {
            NvmServer server = NvmServer.Shared;
            return server.Share(ServerCollections.Vessels, server.GetDocuments(ServerCollections.Vessels).Select(doc => doc.Key));
        }

        /// <summary>Lists the user's current vessel shares.</summary>
        public void RefreshShareItems()
        {
            ShareItems = new ObservableCollection<VesselShareItem>(
                NvmServer.Shared.GetShares(ServerCollections.Vessels).Select(record => new VesselShareItem(record)));
        }

        public void Check()
        {
            SetAllChecked(true);
        }

        public void Uncheck()
        {
            SetAllChecked(false);
        }

        /// <summary>Revokes the checked shares.</summary>
        public void Unshare()
        {
            Unshare(ShareItems.Where(item => item.IsChecked));
        }

        public void UnshareAll()
        {
            Unshare(ShareItems);
        }

        private void Unshare(IEnumerable<VesselShareItem> items)
        {
            List<string> codes = items.Select(item => item.Code).ToList();
            if (codes.Count > 0)
                NvmServer.Shared.UnshareCodes(ServerCollections.Vessels, codes);
            RefreshShareItems();
        }

        private void SetAllChecked(bool isChecked)
        {
            foreach (VesselShareItem item in ShareItems)
                item.IsChecked = isChecked;
        }
    }

    /// <summary>One share of a vessel, as listed on the unshare tab.</summary>
    public partial class VesselShareItem : NvmViewModelBase
    {
        private bool isChecked;

        public VesselShareItem(ShareRecord record)
        {
            Code = record.Code;
            CreatedDate = record.CreatedDate;
        }

        /// <summary>The share code of the link.</summary>
        public string Code { get; }

        public DateTime CreatedDate { get; }

        public bool IsChecked
        {
            get => isChecked;
            set => SetProperty(ref isChecked, value);
        }
    }
}
