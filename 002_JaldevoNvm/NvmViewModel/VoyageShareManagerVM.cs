using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Jaldevo.Nvm.Clients;
using System.Threading.Tasks;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the voyage share window: voyages to share by link or e-mail, and the
    /// voyages and users of existing shares to revoke.
    /// </summary>
    public partial class VoyageShareManagerVM : NvmViewModelBase
    {
        private VoyageShareData currentData = new VoyageShareData();
        private bool isDrawing;
        private string txtCode;
        private string shareCode;
        private bool rbUnshareVoyage = true;
        private readonly Dictionary<VoyageViewData, Voyage> voyages = new Dictionary<VoyageViewData, Voyage>();

        /// <summary>Counts of the selection to share.</summary>
        public VoyageShareData CurrentData
        {
            get => currentData;
            private set => SetProperty(ref currentData, value);
        }

        /// <summary>Parameters of the share link, by name; empty when nothing is selected.</summary>
        public Dictionary<string, object> ParamDictionary { get; } = new Dictionary<string, object>();

        /// <summary>Voyages offered on the share tab.</summary>
        public ObservableCollection<VoyageViewData> ShareVoyages { get; } = new ObservableCollection<VoyageViewData>();

        /// <summary>Shared voyages offered on the unshare tab.</summary>
        public ObservableCollection<VoyageViewData> UnshareVoyages { get; } = new ObservableCollection<VoyageViewData>();

        /// <summary>Users a voyage is shared with, on the unshare tab.</summary>
        public ObservableCollection<UserViewData> UnshareUsers { get; } = new ObservableCollection<UserViewData>();

        /// <summary>True while a long operation (e-mail, server call) runs.</summary>
        public bool IsDrawing
        {
            get => isDrawing;
            set => SetProperty(ref isDrawing, value);
        }

        public string TxtCode
        {
            get => txtCode;
            set => SetProperty(ref txtCode, value);
        }

        public string ShareCode
        {
            get => shareCode;
            set => SetProperty(ref shareCode, value);
        }

        /// <summary>True when the unshare tab lists by voyage, false when by user.</summary>
        public bool RbUnshareVoyage
        {
            get => rbUnshareVoyage;
            set => SetProperty(ref rbUnshareVoyage, value);
        }

        /// <summary>
        /// Checks the licence before a share: without a valid licence no vessel may be shared
        /// (VesselColCount 0).
        /// </summary>
        public Task ExecShareUrlCheckAsync()
        {
            License license = License.Request(NvmServer.Shared);
            CurrentData.VesselColCount = license != null && license.IsValid ? int.MaxValue : 0;
            RaisePropertyChanged(nameof(CurrentData));
            return Task.CompletedTask;
        }

        /// <summary>Shares the checked voyages and answers the code of the new share link.</summary>
        public string GetNewCode()
        {
            string code = new VoyageClient().Share(ParamDictionary.Keys.ToList());
            ShareCode = code;
            TxtCode = code;
            return code;
        }

        public void CeShareChecked()
        {
            foreach (VoyageViewData voyage in ShareVoyages)
                voyage.IsChecked = true;
        }

        public void CeShareUnchecked()
        {
            foreach (VoyageViewData voyage in ShareVoyages)
                voyage.IsChecked = false;
        }

        public void CeUnshareUser_CheckedAsync()
        {
            foreach (UserViewData user in UnshareUsers)
                user.IsChecked = true;
        }

        public void CeUnshareUser_UncheckedAsync()
        {
            foreach (UserViewData user in UnshareUsers)
                user.IsChecked = false;
        }

        public void CeUnshareVoyageChecked()
        {
            foreach (VoyageViewData voyage in UnshareVoyages)
                voyage.IsChecked = true;
        }

        public void CeUnshareVoyageUnchecked()
        {
            foreach (VoyageViewData voyage in UnshareVoyages)
                voyage.IsChecked = false;
        }

        /// <summary>Lists the user's voyages to share, all checked or not as the check box is.</summary>
        public void CbShareSearchType_EditValueChanged(bool? isChecked)
        {
            foreach (VoyageViewData row in ShareVoyages)
                row.PropertyChanged -= ShareVoyage_PropertyChanged;
            ShareVoyages.Clear();
            foreach (Voyage voyage in new VoyageClient().GetVoyages())
            {
                VoyageViewData row = CreateRow(voyage);
                row.IsChecked = isChecked == true;
                row.PropertyChanged += ShareVoyage_PropertyChanged;
                ShareVoyages.Add(row);
            }
            UpdateCurrentData();
        }

        /// <summary>Lists the shared voyages again.</summary>
        public Task CbUnshareSearchTypeChangedAsync()
        {
            LoadUnshareVoyages();
            return Task.CompletedTask;
        }

        public Task CbUnshareVoyageStepChangedAsync()
        {
            LoadUnshareVoyages();
            return Task.CompletedTask;
        }

        /// <summary>The shared voyage chosen on the unshare tab (by voyage).</summary>
        public VoyageViewData CurrentUnshareVoyage { get; set; }

        /// <summary>The user chosen on the unshare tab (by user).</summary>
        public UserViewData CurrentUnshareUser { get; set; }

        /// <summary>Users who applied a share code of this user, on the unshare tab (by user).</summary>
        public ObservableCollection<UserViewData> UnshareUserNames { get; } = new ObservableCollection<UserViewData>();

        /// <summary>Voyages shared with <see cref="CurrentUnshareUser"/>.</summary>
        public ObservableCollection<VoyageViewData> UserVoyages { get; } = new ObservableCollection<VoyageViewData>();

        /// <summary>Lists the users who received <see cref="CurrentUnshareVoyage"/>.</summary>
        public void SetAssignedUserListGrid()
        {
            UnshareUsers.Clear();
            if (CurrentUnshareVoyage == null || !voyages.TryGetValue(CurrentUnshareVoyage, out Voyage voyage))
                return;
            foreach (string user in Shares().Where(r => r.Keys.Contains(voyage.Key)).SelectMany(r => r.Recipients).Distinct())
                UnshareUsers.Add(new UserViewData { UserId = user, Name = user });
        }

        /// <summary>Lists the voyages shared with <see cref="CurrentUnshareUser"/>.</summary>
        public void SetAssignedVoByUserGrid()
        {
            UserVoyages.Clear();
            if (CurrentUnshareUser == null)
                return;
            var keys = new HashSet<string>(Shares().Where(r => r.Recipients.Contains(CurrentUnshareUser.UserId)).SelectMany(r => r.Keys));
            foreach (VoyageViewData row in UnshareVoyages.Where(r => keys.Contains(voyages[r].Key)))
                UserVoyages.Add(row);
        }

        /// <summary>
        /// Ends sharing: the checked voyages of the chosen user for that user; else the chosen voyage for its checked
        /// users; else the checked voyages altogether.
        /// </summary>
        public Task UnshareAsync()
        {
            List<string> users = UnshareUsers.Where(u => u.IsChecked).Select(u => u.UserId).ToList();
            if (CurrentUnshareUser != null && UserVoyages.Any(r => r.IsChecked))
                RemoveRecipients(UserVoyages.Where(r => r.IsChecked).ToList(), new[] { CurrentUnshareUser.UserId });
            else if (users.Count > 0 && CurrentUnshareVoyage != null)
                RemoveRecipients(new[] { CurrentUnshareVoyage }, users);
            else
                Unshare(UnshareVoyages.Where(row => row.IsChecked).ToList());
            return Task.CompletedTask;
        }

        /// <summary>Adds the voyages shared under <see cref="TxtCode"/> to this user's voyages; answers how many.</summary>
        public int ApplyCode()
        {
            if (string.IsNullOrWhiteSpace(TxtCode))
                return 0;
            return NvmServer.Shared.ApplyShare(TxtCode).Count;
        }

        private List<ShareRecord> Shares() => NvmServer.Shared.GetShares(ServerCollections.Voyages);

        private void RemoveRecipients(IEnumerable<VoyageViewData> rows, IEnumerable<string> users)
        {
            List<string> keys = rows.Where(voyages.ContainsKey).Select(row => voyages[row].Key).ToList();
            if (keys.Count > 0)
                NvmServer.Shared.RemoveShareRecipients(ServerCollections.Voyages, keys, users);
            LoadUnshareVoyages();
        }

        public Task UnshareAllAsync()
        {
            Unshare(UnshareVoyages.ToList());
            return Task.CompletedTask;
        }

        private void Unshare(IEnumerable<VoyageViewData> rows)
        {
            List<string> keys = rows.Where(voyages.ContainsKey).Select(row => voyages[row].Key).ToList();
            if (keys.Count > 0)
                new VoyageClient().Unshare(keys);
            LoadUnshareVoyages();
        }

        private void LoadUnshareVoyages()
        {
            UnshareVoyages.Clear();
            foreach (Voyage voyage in new VoyageClient().GetVoyages().Where(v => v.Shared))
                UnshareVoyages.Add(CreateRow(voyage));
            UnshareUserNames.Clear();
            foreach (string user in Shares().SelectMany(r => r.Recipients).Distinct())
                UnshareUserNames.Add(new UserViewData { UserId = user, Name = user });
            SetAssignedUserListGrid();
            SetAssignedVoByUserGrid();
        }

        private VoyageViewData CreateRow(Voyage voyage)
        {
            var row = new VoyageViewData { VoyageId = voyage.Id, Name = voyage.Name, VesselName = voyage.VesselName };
            voyages[row] = voyage;
            return row;
        }

        private void ShareVoyage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(VoyageViewData.IsChecked))
                UpdateCurrentData();
        }

        /// <summary>The checked voyages become the share parameters (by key) and their counts.</summary>
        private void UpdateCurrentData()
        {
            ParamDictionary.Clear();
            foreach (VoyageViewData row in ShareVoyages.Where(r => r.IsChecked && voyages.ContainsKey(r)))
                ParamDictionary[voyages[row].Key] = voyages[row];
            CurrentData.ChartID = ParamDictionary.Count;
            CurrentData.VesselID = ParamDictionary.Values.Cast<Voyage>().Select(v => v.VesselName).Distinct().Count();
            RaisePropertyChanged(nameof(CurrentData));
        }
    }

    /// <summary>Counts shown and checked by the voyage share window.</summary>
    public partial class VoyageShareData
    {
        /// <summary>Number of voyages (charts) selected.</summary>
        public int ChartID { get; set; }

        /// <summary>Number of vessels selected.</summary>
        public int VesselID { get; set; }

        /// <summary>Number of vessels the licence allows to share.</summary>
        public int VesselColCount { get; set; }
    }
}
