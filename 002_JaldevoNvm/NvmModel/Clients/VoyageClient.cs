using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;

namespace Jaldevo.Nvm.Clients
{
	/// <summary>
	/// The program's side of the server's voyage store: voyages and their folder tree of the signed-in user.
	/// </summary>
	public partial class VoyageClient
	{
		public VoyageClient() : this(NvmServer.Shared) { }

		public VoyageClient(NvmServer server)
		{
			Server = server ?? throw new ArgumentNullException(nameof(server));
		}

		public NvmServer Server { get; }

		#region Folders

		public List<ServerFolder> GetFolders()
		{
			return Server.GetFolders(ServerCollections.Voyages);
		}

		public ServerFolder InsertFolder(string name, string parentKey)
		{
			return Server.InsertFolder(ServerCollections.Voyages, name, parentKey);
		}

		public ServerFolder UpdateFolder(string key, string name, string parentKey)
		{
			return Server.UpdateFolder(ServerCollections.Voyages, key, name, parentKey);
		}

		/// <summary>Deletes the folder, its subfolders and the voyages filed in them.</summary>
		public void DeleteFolder(string key)
		{
			Server.DeleteFolder(ServerCollections.Voyages, ServerCollections.Voyages, key);
		}

		#endregion

		#region Voyages

		/// <summary>All voyages of the user, with FolderId set from the folders (read from the server when not given).</summary>
		public List<Voyage> GetVoyages(IEnumerable<ServerFolder> folders = null)
		{
			var folderIds = (folders ?? GetFolders()).ToDictionary(f => f.Key, f => f.Id);
			var voyages = new List<Voyage>();
			foreach (ServerDocument doc in Server.GetDocuments(ServerCollections.Voyages))
			{
				Voyage voyage = ToVoyage(doc);
				if (voyage == null)
				{
					continue;
				}
				voyage.FolderId = doc.FolderKey != null && folderIds.TryGetValue(doc.FolderKey, out int id) ? id : 0;
				new CaptainReportClient(Server).TakeReceived(voyage);
				voyages.Add(voyage);
			}
			return voyages;
		}

		/// <summary>The stored voyage, or null.</summary>
		public Voyage GetVoyage(string key)
		{
			Voyage voyage = ToVoyage(Server.GetDocument(ServerCollections.Voyages, key));
			new CaptainReportClient(Server).TakeReceived(voyage);
			return voyage;
		}

		/// <summary>
		/// Saves the voyage (new when it has no key) and sets on it what the server assigned: key, id, owner,
		/// company and creation date. Answers the same voyage.
		/// </summary>
		public Voyage Save(Voyage voyage)
		{
			if (voyage == null)
			{
				throw new ArgumentNullException(nameof(voyage));
			}
			// A new voyage may name its folder by id only (null key; an empty key is the top level).
			if (voyage.FolderKey == null && voyage.FolderId > 0)
			{
				voyage.FolderKey = GetFolders().FirstOrDefault(f => f.Id == voyage.FolderId)?.Key;
			}
			ServerDocument saved = Server.SaveDocument(ServerCollections.Voyages, new ServerDocument
			{
				Key = voyage.Key,
				Name = voyage.Name,
				FolderKey = voyage.FolderKey,
				OwnerCode = voyage.OwnerCode,
				CompanyCode = voyage.CompanyCode,
				Shared = voyage.Shared,
				Body = ServerJson.Serialize(voyage),
			});
			// The body keeps what the program sent; the assigned values are applied again on every load.
			Apply(saved, voyage);
			return voyage;
		}

		public bool Delete(string key)
		{
			bool deleted = Server.DeleteDocument(ServerCollections.Voyages, key);
			foreach (ServerDocument report in Server.GetDocuments(ServerCollections.CaptainReports, key))
			{
				Server.DeleteDocument(ServerCollections.CaptainReports, report.Key);
			}
			return deleted;
		}

		/// <summary>Files the voyage in another folder (null or empty: the top level).</summary>
		public void Move(string key, string folderKey)
		{
			Voyage voyage = GetVoyage(key) ?? throw new ServerException("NotFound", "Voyage not found.");
			voyage.FolderKey = string.IsNullOrEmpty(folderKey) ? null : folderKey;
			Save(voyage);
		}

		public string Share(IEnumerable<string> keys)
		{
			return Server.Share(ServerCollections.Voyages, keys);
		}

		public void Unshare(IEnumerable<string> keys)
		{
			Server.Unshare(ServerCollections.Voyages, keys);
		}

		static Voyage ToVoyage(ServerDocument doc)
		{
			if (doc == null)
			{
				return null;
			}
			Voyage voyage = ServerJson.Deserialize<Voyage>(doc.Body) ?? new Voyage();
			Apply(doc, voyage);
			return voyage;
		}

		static void Apply(ServerDocument doc, Voyage voyage)
		{
			voyage.Key = doc.Key;
			voyage.Id = doc.Id;
			voyage.FolderKey = doc.FolderKey;
			voyage.OwnerCode = doc.OwnerCode;
			voyage.CompanyCode = doc.CompanyCode;
			voyage.Shared = doc.Shared;
			voyage.CreatedDate = doc.CreatedDate;
			if (string.IsNullOrEmpty(voyage.Name))
			{
				voyage.Name = doc.Name;
			}
		}

		#endregion
	}
}
