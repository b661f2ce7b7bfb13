using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// Folder and voyage actions of the main window's lists; each is sent to the server, then the lists are reloaded.
    /// </summary>
    public partial class MainVM
    {
        #region Folders

        /// <summary>Creates a folder under <paramref name="parentKey"/> (the root for null or empty). A blank name creates nothing.</summary>
        public void InsertFolder(string name, string parentKey)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }
            Run(() => client.InsertFolder(name.Trim(), parentKey));
        }

        /// <summary>Renames and/or moves a folder.</summary>
        public void UpdateFolder(string key, string name, string parentKey)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            Run(() => client.UpdateFolder(key, name, parentKey));
        }

        /// <summary>Deletes the folder with its subfolders and their voyages. The root cannot be deleted.</summary>
        public void DeleteFolder(Folder folder)
        {
            if (folder == null || folder == RootFolder || string.IsNullOrEmpty(folder.Key))
            {
                return;
            }
            var removed = folder.Descendants().Select(f => f.Key).ToList();
            if (currentVoyage != null && removed.Contains(currentVoyage.FolderKey))
            {
                CurrentVoyage = null;
            }
            Run(() => client.DeleteFolder(folder.Key));
        }

        #endregion

        #region Voyages

        /// <summary>Saves the voyage as given (e.g. moved to another folder).</summary>
        public void UpdateVoyage(Voyage voyage)
        {
            if (voyage == null)
            {
                return;
            }
            Run(() => client.Save(voyage));
        }

        /// <summary>Files a shared voyage in another folder.</summary>
        public void MoveSharedVoyage(string voyageKey, string folderKey)
        {
            Run(() => client.Move(voyageKey, folderKey));
        }

        public void DeleteVoyage(Voyage voyage)
        {
            if (voyage == null)
            {
                return;
            }
            if (currentVoyage != null && currentVoyage.Key == voyage.Key)
            {
                CurrentVoyage = null;
            }
            Run(() => client.Delete(voyage.Key));
            VoyagesRemoved?.Invoke();
        }

        /// <summary>Saves a copy of the voyage under a new name (in the same folder, not shared) and selects it.</summary>
        public void DuplicateVoyage(Voyage source, string newName)
        {
            if (source == null || string.IsNullOrWhiteSpace(newName))
            {
                return;
            }
            Voyage copy = CreateCopy(source);
            copy.Name = newName.Trim();
            SaveCopy(copy);
        }

        /// <summary>A free name for a copy: "name - Copy", then "name - Copy (2)", ...</summary>
        public string GetCopiedVoyageName(Voyage voyage)
        {
            string baseName = (voyage?.Name ?? string.Empty) + " - Copy";
            string name = baseName;
            for (int i = 2; NameExists(name); i++)
            {
                name = string.Format("{0} ({1})", baseName, i);
            }
            return name;
        }

        /// <summary>True when one of the user's voyages already has the name (case-insensitive).</summary>
        public bool NameExists(string name)
        {
            return currentUserVoyages.Any(v => string.Equals(v.Name, name?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The vessel information a copy starts from: the voyage's vessel name.</summary>
        public string GetAuthorizedVoyageString(Voyage voyage)
        {
            if (voyage == null)
            {
                return string.Empty;
            }
            return !string.IsNullOrEmpty(voyage.VesselName) ? voyage.VesselName : voyage.Vessel?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// True when the vessel information cannot be used for a copy: blank, or the vessel of another of the user's voyages.
        /// </summary>
        public bool ValidationVessel(string vesselInfo)
        {
            if (string.IsNullOrWhiteSpace(vesselInfo))
            {
                return true;
            }
            string name = vesselInfo.Trim();
            return currentUserVoyages.Any(v => string.Equals(v.VesselName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Saves a copy of the voyage for another vessel.</summary>
        public void DuplicateVessel(Voyage source, string vesselInfo)
        {
            if (source == null || ValidationVessel(vesselInfo))
            {
                return;
            }
            Voyage copy = CreateCopy(source);
            copy.VesselName = vesselInfo.Trim();
            copy.VesselId = null;
            copy.VesselMmsi = null;
            copy.Name = GetCopiedVoyageName(source);
            SaveCopy(copy);
        }

        /// <summary>Completes the voyage: status and step Completed, end date now.</summary>
        public void CompleteVoyage(Voyage voyage)
        {
            if (voyage == null)
            {
                return;
            }
            Voyage stored = Run(() => client.GetVoyage(voyage.Key)) ?? voyage;
            DateTime now = DateTime.UtcNow;
            stored.Status = VoyageStatus.Completed;
            stored.VoyageStep = VoyageStep.Completed;
            stored.CompletedDate = now;
            stored.EndDate = now;
            Run(() => client.Save(stored));
        }

        /// <summary>Extends an ended voyage: it is active again, without end date.</summary>
        public void ExtendVoyage(Voyage voyage)
        {
            if (voyage == null)
            {
                return;
            }
            Voyage stored = Run(() => client.GetVoyage(voyage.Key)) ?? voyage;
            stored.Status = VoyageStatus.Active;
            stored.VoyageStep = VoyageStep.Active;
            stored.CompletedDate = null;
            stored.EndDate = null;
            Run(() => client.Save(stored));
        }

        public void UnshareVoyage(Voyage voyage)
        {
            UnshareVoyages(voyage == null ? new List<Voyage>() : new List<Voyage> { voyage });
        }

        public void UnshareVoyages(List<Voyage> voyages)
        {
            var keys = (voyages ?? new List<Voyage>()).Where(v => v != null && !string.IsNullOrEmpty(v.Key)).Select(v => v.Key).ToList();
            if (keys.Count == 0)
            {
                return;
            }
            Run(() => client.Unshare(keys));
        }

        public void UnshareVoyageInformation(Voyage voyage)
        {
            UnshareVoyage(voyage);
        }

        public void UnshareMultiVoyageInformation(List<Voyage> voyages)
        {
            UnshareVoyages(voyages);
        }

        private static Voyage CreateCopy(Voyage source)
        {
            Voyage copy = ServerJson.Copy(source);
            copy.Key = null;
            copy.Id = 0;
            copy.Shared = false;
            copy.OwnerCode = null;
            copy.CreatedDate = DateTime.UtcNow;
            return copy;
        }

        private void SaveCopy(Voyage copy)
        {
            if (Run(() => client.Save(copy)) is Voyage saved)
            {
                CurrentVoyage = currentUserVoyages.FirstOrDefault(v => v.Key == saved.Key);
            }
        }

        #endregion

        #region Server calls

        /// <summary>Runs a server action, then reloads the lists. A refused action is kept in <see cref="LastError"/>.</summary>
        private void Run(Action action)
        {
            Run<object>(() =>
            {
                action();
                return null;
            });
        }

        private T Run<T>(Func<T> action) where T : class
        {
            T result = null;
            IsBusy = true;
            try
            {
                result = action();
                LastError = null;
            }
            catch (Exception ex) when (ex is ServerException || ex is System.IO.IOException || ex is UnauthorizedAccessException)
            {
                LastError = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
            Refresh();
            return result;
        }

        #endregion
    }
}
