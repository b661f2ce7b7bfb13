using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel.Vessel
{
    /// <summary>
    /// View model of the vessel export window: target folder, duplicate decision and the counts
    /// of one export run.
    /// </summary>
    public partial class ExportVesselVM : NvmViewModelBase
    {
        private DuplicationHandlingType currentDecision = DuplicationHandlingType.Skip;
        private VesselData currentVessel;
        private int duplicatedVesselCount;
        private string exportFolderPath;
        private bool exportVesselProgress;
        private bool isExporting;
        private bool isExistingFolder;
        private bool isEmptyFolder;
        private bool permitOverwrite;
        private int exportedVesselCount;
        private int failedVesselCount;
        private int skippedVesselCount;
        private int totalVesselCount;
        private string progressTitle;
        private CancellationTokenSource cancellation = new CancellationTokenSource();

        /// <summary>Raised when a vessel already exists in the target folder.</summary>
        public event EventHandler VesselDuplicated;

        /// <summary>How the current duplicate is handled.</summary>
        public DuplicationHandlingType CurrentDecision
        {
            get => currentDecision;
            set => SetProperty(ref currentDecision, value);
        }

        /// <summary>The vessel being exported.</summary>
        public VesselData CurrentVessel
        {
            get => currentVessel;
            protected set => SetProperty(ref currentVessel, value);
        }

        public int DuplicatedVesselCount
        {
            get => duplicatedVesselCount;
            protected set => SetProperty(ref duplicatedVesselCount, value);
        }

        public string ExportFolderPath
        {
            get => exportFolderPath;
            set => SetProperty(ref exportFolderPath, value);
        }

        /// <summary>True while the progress of an export is shown.</summary>
        public bool ExportVesselProgress
        {
            get => exportVesselProgress;
            protected set => SetProperty(ref exportVesselProgress, value);
        }

        public bool IsExporting
        {
            get => isExporting;
            protected set => SetProperty(ref isExporting, value);
        }

        public bool IsExistingFolder
        {
            get => isExistingFolder;
            set => SetProperty(ref isExistingFolder, value);
        }

        public bool IsEmptyFolder
        {
            get => isEmptyFolder;
            set => SetProperty(ref isEmptyFolder, value);
        }

        /// <summary>When true, CurrentDecision applies to all later duplicates without asking.</summary>
        public bool PermitOverwrite
        {
            get => permitOverwrite;
            set => SetProperty(ref permitOverwrite, value);
        }

        public int ExportedVesselCount
        {
            get => exportedVesselCount;
            protected set => SetProperty(ref exportedVesselCount, value);
        }

        public int FailedVesselCount
        {
            get => failedVesselCount;
            protected set => SetProperty(ref failedVesselCount, value);
        }

        public int SkippedVesselCount
        {
            get => skippedVesselCount;
            protected set => SetProperty(ref skippedVesselCount, value);
        }

        public int TotalVesselCount
        {
            get => totalVesselCount;
            protected set => SetProperty(ref totalVesselCount, value);
        }

        /// <summary>
        /// The vessel folder as an export tree: the ids of the vessels filed in it and one
        /// directory per subfolder, with paths relative to the export folder.
        /// </summary>
        public ExportVesselDirectory GetExportVesselDirectory(Folder folder)
        {
            List<StoredVessel> vessels = new VesselStore().GetAll();
            return CreateDirectory(folder, folder.Name ?? string.Empty, vessels);
        }

        private static ExportVesselDirectory CreateDirectory(Folder folder, string path, List<StoredVessel> vessels)
        {
            var directory = new ExportVesselDirectory { FolderPath = path };
            directory.VesselIds.AddRange(vessels.Where(v => v.FolderKey == folder.Key).Select(v => v.Vessel.Id));
            foreach (Folder sub in folder.Folders)
                directory.SubDirectories.Add(CreateDirectory(sub, Path.Combine(path, sub.Name ?? string.Empty), vessels));
            return directory;
        }

        /// <summary>Title of the running export's progress.</summary>
        public string ProgressTitle
        {
            get => progressTitle;
            private set => SetProperty(ref progressTitle, value);
        }

        /// <summary>Writes the vessels of the directory tree under ExportFolderPath, one folder per vessel.</summary>
        public Task ExportVesselsFromDirectory(ExportVesselDirectory directory, string progressTitle)
        {
            var items = new List<KeyValuePair<int, string>>();
            AddItems(directory, items);
            return Export(items, progressTitle);
        }

        /// <summary>Writes the vessels into ExportFolderPath, one folder per vessel.</summary>
        public Task ExportVesselsFromIds(IEnumerable<int> vesselIds, string progressTitle)
        {
            return Export(vesselIds.Select(id => new KeyValuePair<int, string>(id, ExportFolderPath)).ToList(), progressTitle);
        }

        /// <summary>Asks the running export to stop after the current vessel.</summary>
        public void StopExporting()
        {
            cancellation.Cancel();
        }

        private void AddItems(ExportVesselDirectory directory, List<KeyValuePair<int, string>> items)
        {
            string folder = Path.Combine(ExportFolderPath, directory.FolderPath ?? string.Empty);
            items.AddRange(directory.VesselIds.Select(id => new KeyValuePair<int, string>(id, folder)));
            foreach (ExportVesselDirectory sub in directory.SubDirectories)
                AddItems(sub, items);
        }

        /// <summary>
        /// Writes each vessel (id, target folder) as a vessel file in a folder named after the
        /// vessel; a vessel already there is skipped, replaced or written beside it as decided.
        /// </summary>
        private async Task Export(List<KeyValuePair<int, string>> items, string progressTitle)
        {
            cancellation = new CancellationTokenSource();
            CancellationToken token = cancellation.Token;
            ProgressTitle = progressTitle;
            TotalVesselCount = items.Count;
            ExportedVesselCount = 0;
            FailedVesselCount = 0;
            SkippedVesselCount = 0;
            DuplicatedVesselCount = 0;
            IsExporting = true;
            ExportVesselProgress = true;
            var store = new VesselStore();
            try
            {
                foreach (KeyValuePair<int, string> item in items)
                {
                    if (token.IsCancellationRequested)
                        break;
                    try
                    {
                        VesselData vessel = await Task.Run(() => store.Get(item.Key));
                        if (vessel == null)
                        {
                            FailedVesselCount++;
                            continue;
                        }
                        string folder = Path.Combine(item.Value, VesselStore.SafeFileName(vessel.VesselName, vessel.Id));
                        if (File.Exists(Path.Combine(folder, VesselFileConstructor.VesselFileName)))
                        {
                            DuplicationHandlingType decision = DecideDuplicate(vessel);
                            // The duplicate dialog's Skip button answers Override.
                            if (decision == DuplicationHandlingType.Skip || decision == DuplicationHandlingType.Override)
                            {
                                SkippedVesselCount++;
                                continue;
                            }
                            if (decision == DuplicationHandlingType.Rename || decision == DuplicationHandlingType.Both)
                                folder = GetFreeFolder(folder);
                        }
                        string data = VesselStore.WriteVesselFile(vessel);
                        await Task.Run(() =>
                        {
                            Directory.CreateDirectory(folder);
                            File.WriteAllText(Path.Combine(folder, VesselFileConstructor.VesselFileName), data);
                        });
                        ExportedVesselCount++;
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        FailedVesselCount++;
                    }
                }
            }
            finally
            {
                IsExporting = false;
                ExportVesselProgress = false;
            }
        }

        /// <summary>"folder (2)", "folder (3)"... whichever does not exist yet.</summary>
        private static string GetFreeFolder(string folder)
        {
            for (int i = 2; ; i++)
            {
                string candidate = folder + " (" + i + ")";
                if (!Directory.Exists(candidate))
                    return candidate;
            }
        }

        /// <summary>
        /// Decides for a vessel that already exists: asks the window unless the last answer
        /// applies to all.
        /// </summary>
        protected DuplicationHandlingType DecideDuplicate(VesselData vessel)
        {
            CurrentVessel = vessel;
            DuplicatedVesselCount++;
            if (!PermitOverwrite)
                VesselDuplicated?.Invoke(this, EventArgs.Empty);
            return CurrentDecision;
        }
    }
}
