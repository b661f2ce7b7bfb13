using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldevo.App.Data;
using Jaldevo.App.User;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;
using Jaldevo.Types;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the main window: the signed-in user's folder tree and voyages (loaded from the server),
    /// the selection, sorting and search of the left panel, and the map/weather state of the map.
    /// </summary>
    public partial class MainVM : NvmViewModelBase, IDisposable
    {
        /// <summary>Raised (as a property name) when full-map mode is switched.</summary>
        public const string KEY_ShowMyMap = nameof(IsFullMap);

        /// <summary>Raised (as a property name) when the captain report list of the current voyage should be rebuilt.</summary>
        public const string KEY_ConstructCaptainReport = "ConstructCaptainReport";

        /// <summary>Key of the root folder (the top level of the server's tree).</summary>
        public const string RootFolderKey = "";

        /// <summary>Key of the voyage list in <see cref="Folder.Data"/>.</summary>
        public const string VoyagesDataKey = "Voyages";

        private readonly VoyageClient client;
        private List<ServerFolder> serverFolders = new List<ServerFolder>();
        private List<Voyage> currentUserVoyages = new List<Voyage>();
        private List<Voyage> selectedVoyages = new List<Voyage>();
        private Folder rootFolder = CreateRoot();
        private Voyage currentVoyage;
        private Voyage currentVesselAnyInfo;
        private bool isBusy;
        private bool isLoading;
        private bool isFullMap;
        private bool hasNotice;
        private bool hasUpdate;
        private bool isSearched;
        private bool isSearchResultVisible;
        private int selectedTabIndex;
        private MainSortType treeSortType = MainSortType.Name;
        private OrderDirection treeOrderDirection = OrderDirection.Ascending;
        private ELookType lookType = ELookType.Fleet;
        private Port searchPort;
        private Port searchLoading;
        private Port searchDischarging;
        private bool disposed;

        public MainVM() : this(new VoyageClient())
        {
        }

        public MainVM(VoyageClient client)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
            NoticeManager.Shared.NoticeReceived += OnNoticeReceived;
        }

        /// <summary>Asks the view to rebuild the folder tree from <see cref="RootFolder"/>.</summary>
        public event Action RefreshFolderRequested;

        #region State

        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        /// <summary>True while folders and voyages are loaded from the server.</summary>
        public bool IsLoading
        {
            get => isLoading;
            private set => SetProperty(ref isLoading, value);
        }

        public bool HasNotice
        {
            get => hasNotice;
            set => SetProperty(ref hasNotice, value);
        }

        public bool HasUpdate
        {
            get => hasUpdate;
            set => SetProperty(ref hasUpdate, value);
        }

        /// <summary>The last server error of an action of this view model; null after a success.</summary>
        public string LastError { get; private set; }

        public string UserCode => CurrentUser.Shared.UserCode;

        /// <summary>Signed in to the server (its session is closed when the window really closes).</summary>
        public bool IsNisLogin => client.Server.IsSignedIn;

        public bool IsManagerLogin => client.Server.Session?.IsManager == true;

        #endregion

        #region Folders and voyages

        /// <summary>The top of the folder tree; its sub-folders and voyages come from the server.</summary>
        public Folder RootFolder
        {
            get => rootFolder;
            private set => SetProperty(ref rootFolder, value);
        }

        /// <summary>All voyages of the signed-in user.</summary>
        public IReadOnlyList<Voyage> CurrentUserVoyages => currentUserVoyages;

        /// <summary>Voyages of the list (folder tab: the user's voyages; after a search: its result).</summary>
        public ObservableCollection<Voyage> VoyageList { get; } = new ObservableCollection<Voyage>();

        /// <summary>The latest voyage of every vessel (search tab's fleet view and map).</summary>
        public ObservableCollection<Voyage> VesselList { get; } = new ObservableCollection<Voyage>();

        /// <summary>Voyages selected together in the list (multi-selection).</summary>
        public IReadOnlyList<Voyage> SelectedVoyages => selectedVoyages;

        /// <summary>The voyage the main window acts on (manager, reports, map).</summary>
        public Voyage CurrentVoyage
        {
            get => currentVoyage;
            set
            {
                if (SetProperty(ref currentVoyage, value))
                {
                    RaisePropertyChanged(nameof(SelectedVoyage));
                    RaisePropertyChanged(KEY_ConstructCaptainReport);
                    LoadAisHistory(value);
                    if (IsSelectedVoyageOnly)
                    {
                        // The map shows only the selected voyage, so it redraws for the new one.
                        CurrentSailingVoyageListChanged?.Invoke();
                    }
                }
            }
        }

        /// <summary>The voyage selected in the folder tree or search list (same as <see cref="CurrentVoyage"/>).</summary>
        public Voyage SelectedVoyage
        {
            get => currentVoyage;
            set => CurrentVoyage = value;
        }

        /// <summary>The item of the fleet view to select.</summary>
        public Voyage CurrentVesselAnyInfo
        {
            get => currentVesselAnyInfo;
            set => SetProperty(ref currentVesselAnyInfo, value);
        }

        public int SelectedTabIndex
        {
            get => selectedTabIndex;
            set => SetProperty(ref selectedTabIndex, value);
        }

        public MainSortType TreeSortType
        {
            get => treeSortType;
            set => SetProperty(ref treeSortType, value);
        }

        public OrderDirection TreeOrderDirection
        {
            get => treeOrderDirection;
            set => SetProperty(ref treeOrderDirection, value);
        }

        /// <summary>
        /// Loads the folders and voyages of the signed-in user from the server and rebuilds the tree and lists.
        /// The selection is kept (by key) when the voyage still exists.
        /// </summary>
        public void Refresh()
        {
            if (!client.Server.IsSignedIn)
            {
                return;
            }

            IsLoading = true;
            try
            {
                serverFolders = client.GetFolders();
                currentUserVoyages = client.GetVoyages(serverFolders);
                CompleteReservedVoyages(currentUserVoyages);
                LastError = null;
            }
            catch (Exception ex) when (ex is ServerException || ex is System.IO.IOException || ex is UnauthorizedAccessException)
            {
                LastError = ex.Message;
                return;
            }
            finally
            {
                IsLoading = false;
            }

            Voyage previous = currentVoyage;
            RefreshTreeFolderList();
            FillLists();
            RaisePropertyChanged(nameof(CurrentUserVoyages));

            // The selection is kept by key; the captain report list is rebuilt only when the reports changed, received
            // ones too, so that it never stores its older copy over them.
            Voyage reselected = previous?.Key == null ? null : currentUserVoyages.FirstOrDefault(v => v.Key == previous.Key);
            currentVoyage = reselected;
            RaisePropertyChanged(nameof(CurrentVoyage));
            RaisePropertyChanged(nameof(SelectedVoyage));
            if (previous != null && (reselected == null || reselected.CaptainReports.Count != previous.CaptainReports.Count
                || reselected.UnhandledCaptainReports.Count != previous.UnhandledCaptainReports.Count))
            {
                RaisePropertyChanged(KEY_ConstructCaptainReport);
            }

            RefreshFolderRequested?.Invoke();
            VoyagesAdded?.Invoke();
        }

        /// <summary>Reloads from the server and keeps the voyages of one step in the list.</summary>
        public void RefreshVoyages(VoyageStep step)
        {
            Refresh();
            if (step == VoyageStep.None)
            {
                return;
            }
            ReplaceItems(VoyageList, Sort(currentUserVoyages.Where(v => v.VoyageStep == step)));
        }

        /// <summary>
        /// Rebuilds <see cref="RootFolder"/> from the folders and voyages last loaded (no server call); the view
        /// calls this when it rebuilds its tree.
        /// </summary>
        public void RefreshTreeFolderList()
        {
            RootFolder = BuildTree(serverFolders, currentUserVoyages);
        }

        /// <summary>A checked voyage type filter: rebuilds the tree (and redraws the map).</summary>
        public void VoyageTypeChanged(bool refreshTree, bool refreshMap)
        {
            if (refreshTree)
            {
                RefreshTreeFolderList();
                RefreshFolderRequested?.Invoke();
            }
            if (refreshMap)
            {
                RefreshMap();
            }
        }

        public void ChangeSortType()
        {
            TreeSortType = TreeSortType == MainSortType.Name ? MainSortType.Date : MainSortType.Name;
        }

        public void ChangeSortOrder()
        {
            TreeOrderDirection = TreeOrderDirection == OrderDirection.Ascending ? OrderDirection.Descending : OrderDirection.Ascending;
        }

        /// <summary>The list's multi-selection (voyages only are kept).</summary>
        public void SetSelectedItems(IEnumerable items)
        {
            selectedVoyages = items?.OfType<Voyage>().ToList() ?? new List<Voyage>();
            RaisePropertyChanged(nameof(SelectedVoyages));
        }

        /// <summary>Same as <see cref="SetSelectedItems"/>, for the search list.</summary>
        public void VoyageSelected(IEnumerable items)
        {
            SetSelectedItems(items);
        }

        public void OnTabChanged()
        {
            selectedVoyages = new List<Voyage>();
            RaisePropertyChanged(nameof(SelectedVoyages));
            VoyagesAdded?.Invoke();
        }

        /// <summary>Asks the map to show the selected voyage again.</summary>
        public void ShowSelectedVoyageOnMap()
        {
            RaisePropertyChanged(nameof(SelectedVoyage));
            RaisePropertyChanged(nameof(CurrentVoyage));
        }

        #endregion

        #region Search

        /// <summary>The search tab's look: in Fleet (the start) the picked result becomes the current voyage.</summary>
        public ELookType LookType
        {
            get => lookType;
            set => SetProperty(ref lookType, value);
        }

        public bool IsSearched
        {
            get => isSearched;
            private set => SetProperty(ref isSearched, value);
        }

        public bool IsSearchResultVisible
        {
            get => isSearchResultVisible;
            set => SetProperty(ref isSearchResultVisible, value);
        }

        /// <summary>A port anywhere in the rotation.</summary>
        public Port SearchPort
        {
            get => searchPort;
            set => SetProperty(ref searchPort, value);
        }

        /// <summary>The first port of call (loading).</summary>
        public Port SearchLoading
        {
            get => searchLoading;
            set => SetProperty(ref searchLoading, value);
        }

        /// <summary>The last port of call (discharging).</summary>
        public Port SearchDischarging
        {
            get => searchDischarging;
            set => SetProperty(ref searchDischarging, value);
        }

        /// <summary>Runs the search with the criteria and fills <see cref="VoyageList"/> with the result.</summary>
        public void GetVoyageList()
        {
            if (client.Server.IsSignedIn)
            {
                Refresh();
            }
            ReplaceItems(VoyageList, Sort(currentUserVoyages.Where(MatchesSearch)));
            IsSearched = true;
            IsSearchResultVisible = true;
        }

        /// <summary>Runs the last search again (after the sort changed).</summary>
        public void Search()
        {
            if (IsSearched)
            {
                ReplaceItems(VoyageList, Sort(VoyageList.ToList()));
            }
        }

        /// <summary>Leaves the search result: the list shows the user's voyages again.</summary>
        public void ResetSelectedVoyage()
        {
            IsSearched = false;
            IsSearchResultVisible = false;
            selectedVoyages = new List<Voyage>();
            RaisePropertyChanged(nameof(SelectedVoyages));
            FillLists();
        }

        private bool MatchesSearch(Voyage voyage)
        {
            if (!MatchesVesselAndCommenced(voyage))
            {
                return false;
            }
            var ports = voyage.PortRotations.Where(p => p.Port != null).Select(p => p.Port).ToList();
            if (SearchPort != null && !ports.Any(p => SamePort(p, SearchPort)))
            {
                return false;
            }
            if (SearchLoading != null && (ports.Count == 0 || !SamePort(ports[0], SearchLoading)))
            {
                return false;
            }
            if (SearchDischarging != null && (ports.Count == 0 || !SamePort(ports[ports.Count - 1], SearchDischarging)))
            {
                return false;
            }
            return true;
        }

        private static bool SamePort(IPort port, Port wanted)
        {
            if (port is Port known && known.PortId != 0 && wanted.PortId != 0)
            {
                return known.PortId == wanted.PortId;
            }
            if (!string.IsNullOrEmpty(port.UnLocode) && !string.IsNullOrEmpty(wanted.UnLocode))
            {
                return string.Equals(port.UnLocode, wanted.UnLocode, StringComparison.OrdinalIgnoreCase);
            }
            return string.Equals(port.Name, wanted.Name, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Helpers

        private static Folder CreateRoot()
        {
            var root = new Folder(RootFolderKey, "Voyages");
            root.Data[VoyagesDataKey] = new List<Voyage>();
            return root;
        }

        /// <summary>
        /// The folder tree of the server's flat folder list; every folder holds its voyages under "Voyages".
        /// Folders whose parent is unknown and voyages whose folder is unknown go to the root.
        /// </summary>
        public static Folder BuildTree(IEnumerable<ServerFolder> folders, IEnumerable<Voyage> voyages)
        {
            Folder root = CreateRoot();
            var byKey = new Dictionary<string, Folder>();
            var folderList = folders?.ToList() ?? new List<ServerFolder>();
            foreach (ServerFolder f in folderList)
            {
                var folder = new Folder(f.Key, f.Name, f.Id);
                folder.Data[VoyagesDataKey] = new List<Voyage>();
                byKey[f.Key] = folder;
            }
            foreach (ServerFolder f in folderList)
            {
                Folder parent = f.ParentKey != null && byKey.TryGetValue(f.ParentKey, out Folder p) && p != byKey[f.Key] ? p : root;
                try
                {
                    parent.Add(byKey[f.Key]);
                }
                catch (InvalidOperationException)
                {
                    root.Add(byKey[f.Key]);
                }
            }
            foreach (Voyage voyage in voyages ?? Enumerable.Empty<Voyage>())
            {
                Folder folder = voyage.FolderKey != null && byKey.TryGetValue(voyage.FolderKey, out Folder found) ? found : root;
                ((List<Voyage>)folder.Data[VoyagesDataKey]).Add(voyage);
            }
            foreach (Folder folder in root.Descendants())
            {
                folder.ItemCount = ((List<Voyage>)folder.Data[VoyagesDataKey]).Count;
            }
            return root;
        }

        private void FillLists()
        {
            if (!IsSearched)
            {
                ReplaceItems(VoyageList, Sort(currentUserVoyages));
            }
            ReplaceItems(VesselList, LatestPerVessel(currentUserVoyages.Where(v => !v.EndDate.HasValue)));
        }

        private static IEnumerable<Voyage> LatestPerVessel(IEnumerable<Voyage> voyages)
        {
            return voyages
                .GroupBy(v => string.IsNullOrEmpty(v.VesselName) ? "#" + v.Key : v.VesselName, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.OrderByDescending(v => v.CreatedDate).First());
        }

        private IEnumerable<Voyage> Sort(IEnumerable<Voyage> voyages)
        {
            IOrderedEnumerable<Voyage> sorted = TreeSortType == MainSortType.Date
                ? voyages.OrderBy(v => v.CreatedDate)
                : voyages.OrderBy(v => v.Name, StringComparer.CurrentCultureIgnoreCase);
            return TreeOrderDirection == OrderDirection.Descending ? sorted.Reverse() : sorted;
        }

        private static void ReplaceItems(ObservableCollection<Voyage> target, IEnumerable<Voyage> items)
        {
            var list = items.ToList();
            target.Clear();
            foreach (Voyage voyage in list)
            {
                target.Add(voyage);
            }
        }

        private void OnNoticeReceived(object sender, EventArgs e)
        {
            HasNotice = NoticeManager.Shared.HasNotices();
        }

        #endregion

        #region Session

        /// <summary>Signs out: the server session and the current user end and the lists are emptied.</summary>
        public void SignOut()
        {
            ClearSession();
            client.Server.SignOut();
            CurrentUser.Shared.SignOut();
        }

        /// <summary>Ends the server session when the main window really closes.</summary>
        public void LogoutNis()
        {
            if (client.Server.IsSignedIn)
            {
                client.Server.SignOut();
            }
            if (CurrentUser.Shared.IsLogin())
            {
                CurrentUser.Shared.SignOut();
            }
        }

        private void ClearSession()
        {
            CurrentVoyage = null;
            serverFolders = new List<ServerFolder>();
            currentUserVoyages = new List<Voyage>();
            selectedVoyages = new List<Voyage>();
            RootFolder = CreateRoot();
            VoyageList.Clear();
            VesselList.Clear();
            IsSearched = false;
            IsSearchResultVisible = false;
            RaisePropertyChanged(nameof(CurrentUserVoyages));
            VoyagesRemoved?.Invoke();
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            NoticeManager.Shared.NoticeReceived -= OnNoticeReceived;
            RefreshFolderRequested = null;
            VoyagesAdded = null;
            VoyagesRemoved = null;
        }

        #endregion
    }
}
