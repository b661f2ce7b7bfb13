using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Types.Search;

namespace Jaldevo.Nvm.ViewModel.Vessel
{
    /// <summary>
    /// View model of the vessel list control: search filters, folder, order and paging of the
    /// stored vessels.
    /// </summary>
    public partial class VesselListVM : NvmViewModelBase
    {
        public const int DefaultFetchCount = 50;

        private ObservableCollection<VesselItem> vessels = new ObservableCollection<VesselItem>();
        private Folder rootFolder;
        private Folder selectedFolder;
        private string vesselName;
        private string flag;
        private double? minDwt;
        private double? maxDwt;
        private int? minBuild;
        private int? maxBuild;
        private int pageNumber = 1;
        private int fetchCount = DefaultFetchCount;
        private int totalCount;
        private VesselOrderField orderField;
        private OrderDirection orderDirection = OrderDirection.Ascending;
        private bool canCreateVessel = true;
        private readonly VesselStore store = new VesselStore();

        /// <summary>The rows of the current page.</summary>
        public ObservableCollection<VesselItem> Vessels
        {
            get => vessels;
            private set => SetProperty(ref vessels, value);
        }

        public Folder RootFolder
        {
            get => rootFolder;
            set => SetProperty(ref rootFolder, value);
        }

        public Folder SelectedFolder
        {
            get => selectedFolder;
            set => SetProperty(ref selectedFolder, value);
        }

        public string VesselName
        {
            get => vesselName;
            set { if (SetProperty(ref vesselName, value)) Load(false); }
        }

        public string Flag
        {
            get => flag;
            set { if (SetProperty(ref flag, value)) Load(false); }
        }

        public double? MinDwt
        {
            get => minDwt;
            set { if (SetProperty(ref minDwt, value)) Load(false); }
        }

        public double? MaxDwt
        {
            get => maxDwt;
            set { if (SetProperty(ref maxDwt, value)) Load(false); }
        }

        public int? MinBuild
        {
            get => minBuild;
            set { if (SetProperty(ref minBuild, value)) Load(false); }
        }

        public int? MaxBuild
        {
            get => maxBuild;
            set { if (SetProperty(ref maxBuild, value)) Load(false); }
        }

        /// <summary>1-based number of the shown page.</summary>
        public int PageNumber
        {
            get => pageNumber;
            private set => SetProperty(ref pageNumber, value);
        }

        public int FetchCount
        {
            get => fetchCount;
            private set => SetProperty(ref fetchCount, value);
        }

        /// <summary>Number of vessels matching the search, over all pages.</summary>
        public int TotalCount
        {
            get => totalCount;
            private set => SetProperty(ref totalCount, value);
        }

        public VesselOrderField OrderField
        {
            get => orderField;
            private set => SetProperty(ref orderField, value);
        }

        public OrderDirection OrderDirection
        {
            get => orderDirection;
            private set => SetProperty(ref orderDirection, value);
        }

        public bool CanCreateVessel
        {
            get => canCreateVessel;
            set => SetProperty(ref canCreateVessel, value);
        }

        public static VesselListVM Create()
        {
            return new VesselListVM();
        }

        /// <summary>Loads the first page found with the given search option.</summary>
        public void Load(VesselDataSearchOption searchOption)
        {
            VesselName = searchOption.Name;
            InitPageInfo();
            Search();
        }

        /// <summary>Loads the first page with the current filters; refresh reloads folders too.</summary>
        public void Load(bool isRefresh)
        {
            InitPageInfo();
            Search(isRefresh);
        }

        public void InitPageInfo()
        {
            PageNumber = 1;
        }

        /// <summary>Shows the page, kept within the pages of the last search.</summary>
        public void UpdatePageInfo(int pageNumber)
        {
            int lastPage = Math.Max(1, (TotalCount + FetchCount - 1) / FetchCount);
            PageNumber = Math.Max(1, Math.Min(pageNumber, lastPage));
            // A page past either end is clamped: the page selector is told even when the shown page stays.
            if (PageNumber != pageNumber)
                RaisePropertyChanged(nameof(PageNumber));
            Search();
        }

        public void UpdateFetchCount(int fetchCount)
        {
            FetchCount = fetchCount > 0 ? fetchCount : DefaultFetchCount;
            InitPageInfo();
            Search();
        }

        public void UpdateOrderByField(VesselOrderField field, OrderDirection direction)
        {
            OrderField = field;
            OrderDirection = direction;
            Search();
        }

        /// <summary>Clears every filter and shows the first page again.</summary>
        public void ResetSearch()
        {
            VesselName = null;
            Flag = null;
            MinDwt = null;
            MaxDwt = null;
            MinBuild = null;
            MaxBuild = null;
            InitPageInfo();
            Search();
        }

        /// <summary>Queries the current page with the filters, folder, order and paging.</summary>
        public void Search(bool isRefresh = false)
        {
            if (isRefresh || RootFolder == null)
                RootFolder = LoadRootFolder();
            if (SelectedFolder == null)
                SelectedFolder = RootFolder;

            IList<VesselItem> found = QueryVessels(out int total);
            TotalCount = total;
            Vessels = new ObservableCollection<VesselItem>(found);
        }

        /// <summary>The stored vessel with the id, or null.</summary>
        public VesselData GetSelectedItem(int vesselId)
        {
            return store.Get(vesselId);
        }

        /// <summary>Stores a new vessel in the selected folder.</summary>
        public void AddVessel(VesselData vessel)
        {
            store.Save(vessel, SelectedFolder?.Key);
            Search(isRefresh: true);
        }

        public void UpdateVessel(VesselData vessel)
        {
            store.Save(vessel, SelectedFolder?.Key);
            Search();
        }

        public void Delete(int vesselId)
        {
            Delete(new[] { vesselId });
        }

        public void Delete(IEnumerable<int> vesselIds)
        {
            DeleteMulti(vesselIds);
        }

        /// <summary>Deletes each vessel and returns its id with the outcome.</summary>
        public IEnumerable<Tuple<int, VesselDeleteResult>> DeleteMulti(IEnumerable<int> vesselIds)
        {
            var results = vesselIds.Select(id => Tuple.Create(id, DeleteVessel(id))).ToList();
            Search(isRefresh: true);
            return results;
        }

        /// <summary>Moves the vessels into the selected folder.</summary>
        public void MoveVessel(IEnumerable<int> vesselIds)
        {
            foreach (int vesselId in vesselIds)
                store.Move(vesselId, SelectedFolder?.Key);
            Search(isRefresh: true);
        }

        /// <summary>Releases the list when its window closes.</summary>
        public void TryClose()
        {
            Vessels.Clear();
        }

        /// <summary>Loads the folder tree, keeping the selected folder when it still exists.</summary>
        private Folder LoadRootFolder()
        {
            Folder root = store.LoadRootFolder();
            if (SelectedFolder != null)
                SelectedFolder = SelectedFolder.Id.HasValue ? root.FindFolder(SelectedFolder.Id.Value) : null;
            return root;
        }

        /// <summary>The rows of the current page: vessels of the selected folder that pass the filters, in order.</summary>
        private IList<VesselItem> QueryVessels(out int totalCount)
        {
            string folderKey = SelectedFolder?.Key;
            IEnumerable<VesselData> vessels = store.GetAll()
                .Where(s => s.FolderKey == folderKey)
                .Select(s => s.Vessel)
                .Where(IsMatch);
            List<VesselData> found = Order(vessels).ToList();
            totalCount = found.Count;
            return found
                .Skip((PageNumber - 1) * FetchCount)
                .Take(FetchCount)
                .Select(v => new VesselItem
                {
                    Id = v.Id, Name = v.VesselName, CreatorName = v.CreatorName, rightType = OwnRight(v.RightType),
                    Type = v.Type, Dwt = v.Dwt, Built = v.Built, OwnerName = v.OwnerName, UpdatedDate = v.UpdatedDate,
                })
                .ToList();
        }

        /// <summary>A record without a shared right (None) is the user's own vessel (Owed) in the list.</summary>
        private static VesselRightType OwnRight(VesselRightType rightType)
        {
            return rightType == VesselRightType.None ? VesselRightType.Owed : rightType;
        }

        private bool IsMatch(VesselData vessel)
        {
            if (!string.IsNullOrWhiteSpace(VesselName) && (vessel.VesselName ?? string.Empty).IndexOf(VesselName.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
                return false;
            if (!string.IsNullOrWhiteSpace(Flag) && (vessel.Flag ?? string.Empty).IndexOf(Flag.Trim(), StringComparison.OrdinalIgnoreCase) < 0)
                return false;
            if (MinDwt.HasValue && !(vessel.Dwt >= MinDwt))
                return false;
            if (MaxDwt.HasValue && !(vessel.Dwt <= MaxDwt))
                return false;
            if (MinBuild.HasValue && !(vessel.Built >= MinBuild))
                return false;
            if (MaxBuild.HasValue && !(vessel.Built <= MaxBuild))
                return false;
            return true;
        }

        private IEnumerable<VesselData> Order(IEnumerable<VesselData> vessels)
        {
            Func<VesselData, object> key;
            switch (OrderField)
            {
                case VesselOrderField.Type: key = v => v.Type; break;
                case VesselOrderField.Dwt: key = v => v.Dwt; break;
                case VesselOrderField.Built: key = v => v.Built; break;
                case VesselOrderField.Owner: key = v => v.OwnerName; break;
                case VesselOrderField.UpdatedDate: key = v => v.UpdatedDate; break;
                default: key = v => v.VesselName; break;
            }
            return OrderDirection == OrderDirection.Descending ? vessels.OrderByDescending(key) : vessels.OrderBy(key);
        }

        private VesselDeleteResult DeleteVessel(int vesselId)
        {
            return store.Delete(vesselId) ? new VesselDeleteResult(true) : new VesselDeleteResult(false, "Vessel not found.");
        }
    }

    /// <summary>Outcome of deleting one vessel.</summary>
    public partial class VesselDeleteResult
    {
        public VesselDeleteResult(bool isSuccess, string message = null)
        {
            IsSuccess = isSuccess;
            Message = message;
        }

        public bool IsSuccess { get; }

        public string Message { get; }
    }
}
