// Stands in for the maker's server: the settings of the local stand-in (account, data files, update folder).
using System;
using System.IO;
using Newtonsoft.Json;

namespace Jaldevo.Server
{
	/// <summary>
	/// The one account the stand-in accepts.
	/// </summary>
	public partial class ServerAccount
	{
		public string UserId { get; set; }
		public string Password { get; set; }
		public string UserName { get; set; }
		public string UserCode { get; set; }
		public string CompanyCode { get; set; }
		public string CompanyName { get; set; }
		public string Email { get; set; }
		/// <summary>Manager accounts see the search tab's fleet view of their company.</summary>
		public bool IsManager { get; set; }
	}

	/// <summary>
	/// Settings of the stand-in, read from <see cref="FileName"/> in the data folder.
	/// The data folder is the environment variable <see cref="DataFolderVariable"/> when set,
	/// otherwise %LOCALAPPDATA%\Jaldevo\NvmServer. A missing settings file is written with a demo account.
	/// </summary>
	public partial class ServerSettings
	{
		public const string DataFolderVariable = "JALDEVO_SERVER_DATA";
		public const string FileName = "server-settings.json";

		public ServerAccount Account { get; set; }

		/// <summary>Folder holding the files of a newer build; none means no update.</summary>
		public string UpdateFolder { get; set; }
		/// <summary>Version of the build in <see cref="UpdateFolder"/>, e.g. "3.2.0.0".</summary>
		public string UpdateVersion { get; set; }
		/// <summary>File name of the build info inside <see cref="UpdateFolder"/>.</summary>
		public string BuildInfoFile { get; set; } = "BuildInfo.xml";

		/// <summary>JSON file with AIS positions (list of <see cref="AisPosition"/>); none means no AIS data.</summary>
		public string AisDataFile { get; set; }
		/// <summary>JSON file with weather points (list of <see cref="WeatherPoint"/>); none means no weather data.</summary>
		public string WeatherDataFile { get; set; }
		/// <summary>JSON file with notices (list of <see cref="ServerNotice"/>); none means no notices.</summary>
		public string NoticeFile { get; set; }
		/// <summary>Coin address that points are bought through; none means no address.</summary>
		public string CoinAddress { get; set; }

		public static string DefaultDataFolder()
		{
			string folder = Environment.GetEnvironmentVariable(DataFolderVariable);
			if (string.IsNullOrWhiteSpace(folder))
			{
				folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Jaldevo", "NvmServer");
			}
			return folder;
		}

		/// <summary>
		/// Reads the settings of <paramref name="dataFolder"/>; writes a default file first when there is none.
		/// </summary>
		public static ServerSettings Load(string dataFolder)
		{
			string path = Path.Combine(dataFolder, FileName);
			if (!File.Exists(path))
			{
				var created = CreateDefault();
				Directory.CreateDirectory(dataFolder);
				File.WriteAllText(path, JsonConvert.SerializeObject(created, Formatting.Indented));
				return created;
			}
			try
			{
				return JsonConvert.DeserializeObject<ServerSettings>(File.ReadAllText(path)) ?? new ServerSettings();
			}
			catch (JsonException ex)
			{
				throw new ServerException("BadSettings", "Unreadable settings file " + path + ": " + ex.Message);
			}
		}

		public static ServerSettings CreateDefault()
		{
			return new ServerSettings
			{
				Account = new ServerAccount
				{
					UserId = "demo",
					Password = "demo",
					UserName = "Demo User",
					UserCode = "U0001",
					CompanyCode = "C0001",
					CompanyName = "Demo Company",
					Email = "demo@localhost",
				},
			};
		}

		/// <summary>
		/// A relative data file name is taken from the data folder.
		/// </summary>
		internal static string Resolve(string dataFolder, string file)
		{
			if (string.IsNullOrWhiteSpace(file))
			{
				return null;
			}
			return Path.IsPathRooted(file) ? file : Path.Combine(dataFolder, file);
		}
	}
}
