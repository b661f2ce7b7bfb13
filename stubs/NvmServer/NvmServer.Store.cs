// Stands in for the maker's server: folders and saved documents (voyages, vessels, captain reports) of the signed-in user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Jaldevo.Server
{
	/// <summary>
	/// A folder of the user's tree; a null or empty <see cref="ParentKey"/> is the top level.
	/// </summary>
	public partial class ServerFolder
	{
		public string Key { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
		public string ParentKey { get; set; }
	}

	/// <summary>
	/// A saved item: the program's own data in <see cref="Body"/> (JSON) plus what the server lists and files it by.
	/// </summary>
	public partial class ServerDocument
	{
		public string Key { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
		/// <summary>Folder the item is filed in; null or empty is the top level.</summary>
		public string FolderKey { get; set; }
		/// <summary>Item this one belongs to (e.g. the voyage of a captain report).</summary>
		public string ParentKey { get; set; }
		public string OwnerCode { get; set; }
		public string CompanyCode { get; set; }
		public bool Shared { get; set; }
		public DateTime CreatedDate { get; set; }
		public DateTime ModifiedDate { get; set; }
		public string Body { get; set; }
	}

	/// <summary>Names of the document collections and folder trees the program uses.</summary>
	public static class ServerCollections
	{
		public const string Voyages = "voyages";
		public const string Vessels = "vessels";
		public const string CaptainReports = "captainreports";
	}

	public partial class NvmServer
	{
		#region Folders

		string FolderFile(string tree)
		{
			return Path.Combine(UserFolder, "folders-" + SafeName(tree) + ".json");
		}

		List<ServerFolder> ReadFolders(string tree)
		{
			return ReadJson<List<ServerFolder>>(FolderFile(tree)) ?? new List<ServerFolder>();
		}

		/// <summary>All folders of the tree (<see cref="ServerCollections"/>), flat.</summary>
		public List<ServerFolder> GetFolders(string tree)
		{
			lock (sync)
			{
				return ReadFolders(tree);
			}
		}

		public ServerFolder InsertFolder(string tree, string name, string parentKey)
		{
			lock (sync)
			{
				var folders = ReadFolders(tree);
				CheckParent(folders, parentKey);
				var folder = new ServerFolder
				{
					Key = Guid.NewGuid().ToString("N"),
					Id = folders.Count == 0 ? 1 : folders.Max(f => f.Id) + 1,
					Name = name ?? string.Empty,
					ParentKey = NullIfEmpty(parentKey),
				};
				folders.Add(folder);
				WriteJson(FolderFile(tree), folders);
				return folder;
			}
		}

		/// <summary>Renames and/or moves a folder. A folder cannot move under itself.</summary>
		public ServerFolder UpdateFolder(string tree, string key, string name, string parentKey)
		{
			lock (sync)
			{
				var folders = ReadFolders(tree);
				var folder = folders.FirstOrDefault(f => f.Key == key) ?? throw new ServerException("NotFound", "Folder not found.");
				parentKey = NullIfEmpty(parentKey);
				CheckParent(folders, parentKey);
				if (parentKey != null && Descendants(folders, key).Contains(parentKey))
				{
					throw new ServerException("InvalidMove", "A folder cannot be moved into itself.");
				}
				folder.Name = name ?? folder.Name;
				folder.ParentKey = parentKey;
				WriteJson(FolderFile(tree), folders);
				return folder;
			}
		}

		/// <summary>
		/// Deletes the folder, its subfolders and every document of <paramref name="collection"/> filed in them.
		/// </summary>
		public void DeleteFolder(string tree, string collection, string key)
		{
			lock (sync)
			{
				var folders = ReadFolders(tree);
				var keys = Descendants(folders, key);
				if (!keys.Contains(key))
				{
					throw new ServerException("NotFound", "Folder not found.");
				}
				folders.RemoveAll(f => keys.Contains(f.Key));
				WriteJson(FolderFile(tree), folders);
				if (collection != null)
				{
					foreach (var doc in ReadDocuments(collection).Where(d => keys.Contains(d.FolderKey ?? string.Empty)))
					{
						File.Delete(DocumentFile(collection, doc.Key));
					}
				}
			}
		}

		static void CheckParent(List<ServerFolder> folders, string parentKey)
		{
			if (!string.IsNullOrEmpty(parentKey) && folders.All(f => f.Key != parentKey))
			{
				throw new ServerException("NotFound", "Parent folder not found.");
			}
		}

		/// <summary>The folder's key and the keys of all folders below it.</summary>
		static HashSet<string> Descendants(List<ServerFolder> folders, string key)
		{
			var result = new HashSet<string>();
			if (folders.Any(f => f.Key == key))
			{
				result.Add(key);
			}
			bool added = true;
			while (added)
			{
				added = false;
				foreach (var f in folders)
				{
					if (f.ParentKey != null && result.Contains(f.ParentKey) && result.Add(f.Key))
					{
						added = true;
					}
				}
			}
			return result;
		}

		static string NullIfEmpty(string value)
		{
			return string.IsNullOrEmpty(value) ? null : value;
		}

		#endregion

		#region Documents

		string DocumentFile(string collection, string key)
		{
			return Path.Combine(UserFolder, SafeName(collection), SafeName(key) + ".json");
		}

		List<ServerDocument> ReadDocuments(string collection)
		{
			string folder = Path.Combine(UserFolder, SafeName(collection));
			if (!Directory.Exists(folder))
			{
				return new List<ServerDocument>();
			}
			return Directory.GetFiles(folder, "*.json")
				.Select(ReadJson<ServerDocument>)
				.Where(d => d != null)
				.OrderBy(d => d.Id)
				.ToList();
		}

		/// <summary>The user's documents of a collection; with <paramref name="parentKey"/>, only those belonging to it.</summary>
		public List<ServerDocument> GetDocuments(string collection, string parentKey = null)
		{
			lock (sync)
			{
				var docs = ReadDocuments(collection);
				return parentKey == null ? docs : docs.Where(d => d.ParentKey == parentKey).ToList();
			}
		}

		/// <summary>The document, or null when there is none with that key.</summary>
		public ServerDocument GetDocument(string collection, string key)
		{
			lock (sync)
			{
				return string.IsNullOrEmpty(key) ? null : ReadJson<ServerDocument>(DocumentFile(collection, key));
			}
		}

		/// <summary>
		/// Inserts (no key, or a key not stored yet) or replaces a document and answers it as stored,
		/// with its key, id, owner and dates set.
		/// </summary>
		public ServerDocument SaveDocument(string collection, ServerDocument document)
		{
			if (document == null)
			{
				throw new ArgumentNullException(nameof(document));
			}
			lock (sync)
			{
				ServerSession session = RequireSession();
				var docs = ReadDocuments(collection);
				var old = string.IsNullOrEmpty(document.Key) ? null : docs.FirstOrDefault(d => d.Key == document.Key);
				var saved = new ServerDocument
				{
					Key = string.IsNullOrEmpty(document.Key) ? Guid.NewGuid().ToString("N") : document.Key,
					Id = old?.Id ?? (docs.Count == 0 ? 1 : docs.Max(d => d.Id) + 1),
					Name = document.Name,
					FolderKey = NullIfEmpty(document.FolderKey),
					ParentKey = NullIfEmpty(document.ParentKey),
					OwnerCode = old?.OwnerCode ?? document.OwnerCode ?? session.UserCode,
					CompanyCode = old?.CompanyCode ?? document.CompanyCode ?? session.CompanyCode,
					Shared = document.Shared,
					CreatedDate = old?.CreatedDate ?? DateTime.UtcNow,
					ModifiedDate = DateTime.UtcNow,
					Body = document.Body,
				};
				WriteJson(DocumentFile(collection, saved.Key), saved);
				return saved;
			}
		}

		/// <summary>Deletes the document; false when there is none with that key.</summary>
		public bool DeleteDocument(string collection, string key)
		{
			lock (sync)
			{
				string path = DocumentFile(collection, key);
				if (!File.Exists(path))
				{
					return false;
				}
				File.Delete(path);
				return true;
			}
		}

		/// <summary>Files the document in another folder (null or empty: top level).</summary>
		public ServerDocument MoveDocument(string collection, string key, string folderKey)
		{
			lock (sync)
			{
				var doc = GetDocument(collection, key) ?? throw new ServerException("NotFound", "Item not found.");
				doc.FolderKey = NullIfEmpty(folderKey);
				doc.ModifiedDate = DateTime.UtcNow;
				WriteJson(DocumentFile(collection, key), doc);
				return doc;
			}
		}

		#endregion
	}
}
