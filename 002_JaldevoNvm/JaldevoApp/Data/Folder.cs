using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Jaldevo.App.Data
{
	/// <summary>
	/// A folder of a folder tree (voyages, vessels): its key and id, its name, its parent and sub-folders,
	/// and a dictionary for what the folder holds (e.g. "Voyages" -> List&lt;Voyage&gt;).
	/// </summary>
	public partial class Folder : INotifyPropertyChanged
	{
		private readonly ObservableCollection<Folder> subFolders = new ObservableCollection<Folder>();
		private string name;
		private string description;
		private int itemCount;

		public Folder()
		{
			SubFolders = new ReadOnlyObservableCollection<Folder>(subFolders);
		}

		public Folder(string key, string name, int? id = null) : this()
		{
			Key = key;
			this.name = name;
			Id = id;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>The folder's id; null for a folder without one (e.g. the root).</summary>
		public int? Id { get; set; }

		public string Key { get; set; }

		public string Name
		{
			get => name;
			set
			{
				if (name == value)
					return;
				name = value;
				OnPropertyChanged();
				OnPropertyChanged(nameof(FolderPath));
			}
		}

		public string Description
		{
			get => description;
			set
			{
				if (description == value)
					return;
				description = value;
				OnPropertyChanged();
			}
		}

		/// <summary>The number of items (voyages, vessels) filed directly in this folder.</summary>
		public int ItemCount
		{
			get => itemCount;
			set
			{
				if (itemCount == value)
					return;
				itemCount = value;
				OnPropertyChanged();
			}
		}

		/// <summary>The parent folder; null for the root.</summary>
		public Folder Parent { get; private set; }

		public ReadOnlyObservableCollection<Folder> SubFolders { get; }

		/// <summary>Same as <see cref="SubFolders"/>.</summary>
		public IEnumerable<Folder> Folders => SubFolders;

		/// <summary>What the folder holds, by name (e.g. "Voyages").</summary>
		public IDictionary<string, object> Data { get; } = new Dictionary<string, object>();

		/// <summary>Same dictionary as <see cref="Data"/>.</summary>
		public IDictionary<string, object> ExtendedData => Data;

		/// <summary>The names from the root down to this folder, joined as a path.</summary>
		public string FolderPath
		{
			get
			{
				var names = new List<string>();
				for (Folder folder = this; folder != null; folder = folder.Parent)
				{
					if (!string.IsNullOrEmpty(folder.Name))
						names.Add(folder.Name);
				}
				names.Reverse();
				return string.Join(Path.DirectorySeparatorChar.ToString(), names);
			}
		}

		/// <summary>Adds <paramref name="folder"/> as a sub-folder (taking it from its former parent).</summary>
		public Folder Add(Folder folder)
		{
			if (folder == null)
				throw new ArgumentNullException(nameof(folder));
			for (Folder p = this; p != null; p = p.Parent)
			{
				if (p == folder)
					throw new InvalidOperationException("A folder cannot contain itself.");
			}
			folder.Parent?.Remove(folder);
			folder.Parent = this;
			subFolders.Add(folder);
			return folder;
		}

		public bool Remove(Folder folder)
		{
			if (folder == null || !subFolders.Remove(folder))
				return false;
			folder.Parent = null;
			return true;
		}

		/// <summary>This folder and all folders below it, parents first.</summary>
		public IEnumerable<Folder> Descendants()
		{
			yield return this;
			foreach (Folder sub in subFolders)
			{
				foreach (Folder folder in sub.Descendants())
					yield return folder;
			}
		}

		/// <summary>The folder with the key in this tree (this one included), or null.</summary>
		public Folder FindFolder(string key)
		{
			return Descendants().FirstOrDefault(f => f.Key == key);
		}

		/// <summary>The folder with the id in this tree (this one included), or null.</summary>
		public Folder FindFolder(int id)
		{
			return Descendants().FirstOrDefault(f => f.Id == id);
		}

		/// <summary>The parent of the folder with the key in this tree, or null.</summary>
		public Folder FindParent(string key)
		{
			return FindFolder(key)?.Parent;
		}

		public override string ToString()
		{
			return Name;
		}

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
