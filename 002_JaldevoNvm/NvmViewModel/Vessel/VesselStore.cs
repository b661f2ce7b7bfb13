using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel.Vessel
{
    /// <summary>
    /// The user's stored vessels and their folder tree, kept by the server's vessel collection.
    /// </summary>
    internal sealed class VesselStore
    {
        /// <summary>Id of the top folder (all vessels not filed in a folder).</summary>
        public const int RootFolderId = 0;

        private readonly NvmServer server;

        public VesselStore() : this(NvmServer.Shared) { }

        public VesselStore(NvmServer server)
        {
            this.server = server ?? throw new ArgumentNullException(nameof(server));
        }

        /// <summary>The folder tree under a top folder with Id 0 and no key.</summary>
        public Folder LoadRootFolder()
        {
            var root = new Folder(null, string.Empty, RootFolderId);
            List<ServerFolder> folders = server.GetFolders(ServerCollections.Vessels);
            var created = folders.ToDictionary(f => f.Key, f => new Folder(f.Key, f.Name, f.Id));
            foreach (ServerFolder folder in folders)
            {
                Folder parent = folder.ParentKey != null && created.TryGetValue(folder.ParentKey, out Folder p) ? p : root;
                parent.Add(created[folder.Key]);
            }
            foreach (Folder folder in root.Descendants())
                folder.ItemCount = 0;
            foreach (ServerDocument doc in server.GetDocuments(ServerCollections.Vessels))
            {
                Folder folder = doc.FolderKey != null && created.TryGetValue(doc.FolderKey, out Folder f) ? f : root;
                folder.ItemCount++;
            }
            return root;
        }

        /// <summary>Every stored vessel with the key of the folder it is filed in.</summary>
        public List<StoredVessel> GetAll()
        {
            return server.GetDocuments(ServerCollections.Vessels).Select(ToStored).Where(s => s != null).ToList();
        }

        public VesselData Get(int vesselId)
        {
            return GetAll().FirstOrDefault(s => s.Vessel.Id == vesselId)?.Vessel;
        }

        /// <summary>
        /// Stores the vessel (new when its Id is 0) and sets the Id the server gave it, its update date and,
        /// for a new record, ExpireRemove (MinValue marks a vessel not stored yet; a stored one never expires here).
        /// </summary>
        public VesselData Save(VesselData vessel, string folderKey)
        {
            if (vessel.ExpireRemove == DateTime.MinValue)
                vessel.ExpireRemove = DateTime.MaxValue;
            vessel.UpdatedDate = DateTime.Now;
            ServerDocument old = FindDocument(vessel.Id);
            ServerDocument saved = server.SaveDocument(ServerCollections.Vessels, new ServerDocument
            {
                Key = old?.Key,
                Name = vessel.VesselName,
                FolderKey = old != null ? old.FolderKey : folderKey,
                Shared = old?.Shared ?? false,
                Body = ServerJson.Serialize(vessel),
            });
            vessel.Id = saved.Id;
            return vessel;
        }

        /// <summary>Creates a vessel folder and answers its key.</summary>
        public string CreateFolder(string name, string parentKey)
        {
            return server.InsertFolder(ServerCollections.Vessels, name, parentKey).Key;
        }

        /// <summary>The content of a vessel file (VesselFileConstructor.VesselFileName) for the vessel.</summary>
        public static string WriteVesselFile(VesselData vessel)
        {
            return ServerJson.Serialize(vessel);
        }

        /// <summary>The vessel of a vessel file's content.</summary>
        public static VesselData ReadVesselFile(string data)
        {
            return ServerJson.Deserialize<VesselData>(data) ?? throw new System.IO.InvalidDataException();
        }

        /// <summary>A name usable as a file or folder name (invalid characters replaced).</summary>
        public static string SafeFileName(string name, int vesselId)
        {
            if (string.IsNullOrWhiteSpace(name))
                return vesselId.ToString();
            char[] invalid = System.IO.Path.GetInvalidFileNameChars();
            return new string(name.Trim().Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>Deletes the vessel; false when no vessel has that Id.</summary>
        public bool Delete(int vesselId)
        {
            ServerDocument doc = FindDocument(vesselId);
            return doc != null && server.DeleteDocument(ServerCollections.Vessels, doc.Key);
        }

        /// <summary>Files the vessel in another folder (null: the top folder).</summary>
        public void Move(int vesselId, string folderKey)
        {
            ServerDocument doc = FindDocument(vesselId) ?? throw new ServerException("NotFound", "Vessel not found.");
            server.MoveDocument(ServerCollections.Vessels, doc.Key, folderKey);
        }

        private ServerDocument FindDocument(int vesselId)
        {
            return vesselId <= 0 ? null : server.GetDocuments(ServerCollections.Vessels).FirstOrDefault(d => d.Id == vesselId);
        }

        private static StoredVessel ToStored(ServerDocument doc)
        {
            VesselData vessel = ServerJson.Deserialize<VesselData>(doc.Body);
            if (vessel == null)
                return null;
            vessel.Id = doc.Id;
            if (string.IsNullOrEmpty(vessel.VesselName))
                vessel.VesselName = doc.Name;
            return new StoredVessel(vessel, doc.FolderKey);
        }
    }

    /// <summary>A stored vessel and the key of its folder (null: the top folder).</summary>
    internal sealed class StoredVessel
    {
        public StoredVessel(VesselData vessel, string folderKey)
        {
            Vessel = vessel;
            FolderKey = folderKey;
        }

        public VesselData Vessel { get; }

        public string FolderKey { get; }
    }
}
