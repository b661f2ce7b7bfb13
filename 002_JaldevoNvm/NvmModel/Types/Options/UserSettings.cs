using System;
using System.IO;
using System.Xml.Serialization;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types.Option;

namespace Jaldevo.Nvm.Types
{
	/// <summary>All option groups of the user, kept in an XML file under the user's application-data folder.</summary>
	[XmlRoot("UserSettings")]
	public partial class UserSettings
	{
		private static readonly object sync = new object();
		private static UserSettings instance;

		public static string DefaultFilePath =>
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jaldevo", "Nvm", "UserSettings.xml");

		/// <summary>The settings loaded from DefaultFilePath on first use (defaults when the file is missing or unreadable).</summary>
		public static UserSettings Instance
		{
			get
			{
				lock (sync)
					return instance ?? (instance = Load(DefaultFilePath));
			}
		}

		[XmlIgnore]
		public string FilePath { get; set; }

		public GeneralOptions General { get; set; } = new GeneralOptions();
		public PersonalOptions Personal { get; set; } = new PersonalOptions();
		public NavigationOption NavigationOption { get; set; } = new NavigationOption();
		public NetworkOption NetworkOption { get; set; } = new NetworkOption();
		public EcaOption EcaOption { get; set; } = new EcaOption();
		public MapOption MapOption { get; set; } = new MapOption();

		public static UserSettings Load(string path)
		{
			UserSettings settings = null;
			try
			{
				if (File.Exists(path))
					using (var stream = File.OpenRead(path))
						settings = (UserSettings)new XmlSerializer(typeof(UserSettings)).Deserialize(stream);
			}
			catch (InvalidOperationException)
			{
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			settings = settings ?? new UserSettings();
			settings.FilePath = path;
			return settings;
		}

		public void Save()
		{
			var path = FilePath ?? DefaultFilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			var temp = path + ".tmp";
			using (var stream = File.Create(temp))
				new XmlSerializer(typeof(UserSettings)).Serialize(stream, this);
			if (File.Exists(path))
				File.Delete(path);
			File.Move(temp, path);
		}

		/// <summary>The option group of type T, or null when there is none.</summary>
		public T GetOption<T>() where T : class
		{
			foreach (var option in new object[] { General, Personal, NavigationOption, NetworkOption, EcaOption, MapOption })
				if (option is T match)
					return match;
			return null;
		}
	}

	/// <summary>The option environment of the current view session.</summary>
	public static partial class ViewSession
	{
		public static UserSettings Env => UserSettings.Instance;
	}
}
