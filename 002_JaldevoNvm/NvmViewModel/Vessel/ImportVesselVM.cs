using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel.Vessel
{
    /// <summary>
    /// View model of the vessel import window (created in its XAML): progress, duplicate
    /// handling and the counts of one import run.
    /// </summary>
    public partial class ImportVesselVM : NvmViewModelBase
    {
        private Folder selectedFolder;
        private string failedFolderPath;
        private bool allowReset;
        private bool allowCommonRow;
        private DuplicationHandlingType duplicationHandlingType = DuplicationHandlingType.Both;
        private int duplicatedVesselsCount;
        private int commonRowsCount;
        private int newCount;
        private int replacedCount;
        private int failedCount;
        private bool isImporting;
        private bool isBusy;
        private CancellationTokenSource cancellation = new CancellationTokenSource();

        /// <summary>Raised when vessels to import already exist; the handler sets the handling.</summary>
        public event EventHandler VesselDuplicated;

        public Folder SelectedFolder
        {
            get => selectedFolder;
            set => SetProperty(ref selectedFolder, value);
        }

        /// <summary>Folder that receives the files that failed to import.</summary>
        public string FailedFolderPath
        {
            get => failedFolderPath;
            set => SetProperty(ref failedFolderPath, value);
        }

        /// <summary>Whether the target folder may be reset (it is empty).</summary>
        public bool AllowReset
        {
            get => allowReset;
            set => SetProperty(ref allowReset, value);
        }

        public bool AllowCommonRow
        {
            get => allowCommonRow;
            set => SetProperty(ref allowCommonRow, value);
        }

        public DuplicationHandlingType DuplicationHandlingType
        {
            get => duplicationHandlingType;
            set => SetProperty(ref duplicationHandlingType, value);
        }

        public int DuplicatedVesselsCount
        {
            get => duplicatedVesselsCount;
            protected set => SetProperty(ref duplicatedVesselsCount, value);
        }

        public int CommonRowsCount
        {
            get => commonRowsCount;
            protected set => SetProperty(ref commonRowsCount, value);
        }

        public int NewCount
        {
            get => newCount;
            protected set => SetProperty(ref newCount, value);
        }

        public int ReplacedCount
        {
            get => replacedCount;
            protected set => SetProperty(ref replacedCount, value);
        }

        public int FailedCount
        {
            get => failedCount;
            protected set => SetProperty(ref failedCount, value);
        }

        /// <summary>One entry per processed vessel: its name, or why it could not be imported.</summary>
        public ObservableCollection<string> ResultMessage { get; } = new ObservableCollection<string>();

        public bool IsImporting
        {
            get => isImporting;
            protected set => SetProperty(ref isImporting, value);
        }

        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        /// <summary>Token of the running import; cancelled by CancelImport.</summary>
        protected CancellationToken CancellationToken => cancellation.Token;

        /// <summary>
        /// The folder as an import tree: its vessel files, the files of its vessels' folders (a subfolder
        /// holding a vessel file, as the export writes them) and its other visible subfolders, each of
        /// which becomes a vessel folder under the selected one.
        /// </summary>
        public ImportVesselDirectory ConvertFolderPathToImportDirectory(string folderPath)
        {
            var directory = new DirectoryInfo(folderPath);
            var result = new ImportVesselDirectory { FolderPath = directory.FullName };
            foreach (FileInfo file in directory.GetFiles(VesselFileConstructor.VesselFileName))
                result.Files.Add(file.FullName);
            foreach (DirectoryInfo sub in directory.GetDirectories())
            {
                if (sub.Attributes.HasFlag(FileAttributes.Hidden))
                    continue;
                FileInfo vesselFile = sub.GetFiles(VesselFileConstructor.VesselFileName).FirstOrDefault();
                if (vesselFile != null)
                    result.Files.Add(vesselFile.FullName);
                else
                    result.SubDirectories.Add(ConvertFolderPathToImportDirectory(sub.FullName));
            }
            return result;
        }

        /// <summary>
        /// Imports the vessel files of the directory into the selected folder; each subdirectory
        /// becomes a vessel folder. Files that cannot be read are copied to FailedFolderPath.
        /// </summary>
        public async Task ImportVessel(ImportVesselDirectory importDirectory)
        {
            ResetCounts();
            IsImporting = true;
            try
            {
                await ImportDirectory(importDirectory, SelectedFolder?.Key, new VesselStore());
            }
            finally
            {
                IsImporting = false;
            }
        }

        private async Task ImportDirectory(ImportVesselDirectory directory, string folderKey, VesselStore store)
        {
            var vessels = new List<VesselData>();
            foreach (string file in directory.Files)
            {
                try
                {
                    string data = await Task.Run(() => File.ReadAllText(file));
                    vessels.Add(VesselStore.ReadVesselFile(data));
                }
                catch (Exception ex)
                {
                    FailedCount++;
                    ResultMessage.Add(file + ": " + ex.Message);
                    CopyToFailedFolder(file);
                }
            }
            await ImportVessels(vessels, folderKey, store);

            foreach (ImportVesselDirectory sub in directory.SubDirectories)
            {
                if (CancellationToken.IsCancellationRequested)
                    return;
                string subKey = await Task.Run(() => store.CreateFolder(sub.Name, folderKey));
                await ImportDirectory(sub, subKey, store);
            }
        }

        private void CopyToFailedFolder(string file)
        {
            if (string.IsNullOrEmpty(FailedFolderPath))
                return;
            try
            {
                string target = Path.Combine(FailedFolderPath, Path.GetFileName(Path.GetDirectoryName(file)) ?? string.Empty);
                Directory.CreateDirectory(target);
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Stores the vessels in the selected folder. When vessels of the same name are already
        /// there, VesselDuplicated lets the window choose the handling first.
        /// </summary>
        public async Task ImportVessel(IEnumerable<VesselData> vessels)
        {
            ResetCounts();
            IsImporting = true;
            try
            {
                await ImportVessels(vessels, SelectedFolder?.Key, new VesselStore());
            }
            finally
            {
                IsImporting = false;
            }
        }

        private async Task ImportVessels(IEnumerable<VesselData> vessels, string folderKey, VesselStore store)
        {
            List<VesselData> list = vessels.ToList();
            CancellationToken token = CancellationToken;
            List<VesselData> existing = await Task.Run(() => store.GetAll().Where(s => s.FolderKey == folderKey).Select(s => s.Vessel).ToList());
            int duplicated = list.Count(v => FindSameName(existing, v) != null);
            // Common rows: vessels named by an earlier vessel of the same import.
            int common = list.Where((v, i) => FindSameName(list.Take(i), v) != null).Count();
            if (duplicated > 0 || common > 0)
                OnVesselDuplicated(duplicated, common);

            var imported = new List<VesselData>();
            foreach (VesselData vessel in list)
            {
                if (token.IsCancellationRequested)
                    break;
                // A common row is left out unless it is handled like a duplicate (AllowCommonRow).
                if (!AllowCommonRow && FindSameName(imported, vessel) != null)
                    continue;
                // A copy keeps the name as given, so that a rename below does not hide the later common rows.
                imported.Add(vessel.ToData());
                VesselData old = FindSameName(existing, vessel);
                bool replace = old != null && DuplicationHandlingType == DuplicationHandlingType.Replace;
                // The duplicate dialog's Skip button answers Override.
                if (old != null && (DuplicationHandlingType == DuplicationHandlingType.Skip || DuplicationHandlingType == DuplicationHandlingType.Override))
                    continue;
                if (old != null && DuplicationHandlingType == DuplicationHandlingType.Rename)
                    vessel.VesselName = GetFreeName(existing.Concat(imported), vessel.VesselName);
                try
                {
                    vessel.Id = replace ? old.Id : 0;
                    await Task.Run(() => store.Save(vessel, folderKey));
                    if (AllowCommonRow && !replace)
                        existing.Add(vessel);
                    if (replace)
                        ReplacedCount++;
                    else
                        NewCount++;
                    ResultMessage.Add(vessel.VesselName);
                }
                catch (Exception ex)
                {
                    FailedCount++;
                    ResultMessage.Add(vessel.VesselName + ": " + ex.Message);
                }
            }
        }

        /// <summary>"name (2)", "name (3)"... whichever no vessel has yet.</summary>
        private static string GetFreeName(IEnumerable<VesselData> vessels, string name)
        {
            for (int i = 2; ; i++)
            {
                string candidate = name?.Trim() + " (" + i + ")";
                if (FindSameName(vessels, new VesselData { VesselName = candidate }) == null)
                    return candidate;
            }
        }

        private static VesselData FindSameName(IEnumerable<VesselData> vessels, VesselData vessel)
        {
            return vessels.FirstOrDefault(v => string.Equals(v.VesselName?.Trim(), vessel.VesselName?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Asks the running import to stop after the current vessel.</summary>
        public void CancelImport()
        {
            cancellation.Cancel();
        }

        /// <summary>Clears the counts and the cancellation before a new run.</summary>
        protected void ResetCounts()
        {
            cancellation = new CancellationTokenSource();
            NewCount = 0;
            ReplacedCount = 0;
            FailedCount = 0;
            DuplicatedVesselsCount = 0;
            CommonRowsCount = 0;
            ResultMessage.Clear();
        }

        /// <summary>Lets the window choose how the duplicates of this run are handled.</summary>
        protected void OnVesselDuplicated(int duplicatedCount, int commonRowsCount)
        {
            DuplicatedVesselsCount = duplicatedCount;
            CommonRowsCount = commonRowsCount;
            VesselDuplicated?.Invoke(this, EventArgs.Empty);
        }
    }
}
