// Stands in for the maker's server: an in-process service that keeps what the program saves in local files
// under the data folder (see ServerSettings) and gives it back.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Jaldevo.Server
{
	/// <summary>
	/// The signed-in user, as the server answers a sign-in.
	/// </summary>
	public partial class ServerSession
	{
		public string UserId { get; set; }
		public string UserName { get; set; }
		public string UserCode { get; set; }
		public string CompanyCode { get; set; }
		public string CompanyName { get; set; }
		public string Email { get; set; }
		public bool IsManager { get; set; }
	}

	public enum SignInError
	{
		None,
		EmptyUserId,
		EmptyPassword,
		InvalidAccount,
	}

	public partial class SignInResult
	{
		public bool Succeeded => Error == SignInError.None;
		public SignInError Error { get; set; }
		public ServerSession Session { get; set; }
	}

	/// <summary>
	/// Error answered for a request the server refuses (not signed in, unknown key...).
	/// </summary>
	public partial class ServerException : Exception
	{
		public string Code { get; }

		public ServerException(string code, string message) : base(message)
		{
			Code = code;
		}
	}

	/// <summary>
	/// In-process stand-in for the maker's server.
	/// </summary>
	public partial class NvmServer
	{
		static NvmServer shared;
		static readonly object sharedLock = new object();

		readonly object sync = new object();

		/// <summary>The server of the default data folder (<see cref="ServerSettings.DefaultDataFolder"/>).</summary>
		public static NvmServer Shared
		{
			get
			{
				lock (sharedLock)
				{
					return shared ?? (shared = new NvmServer(ServerSettings.DefaultDataFolder()));
				}
			}
			set
			{
				lock (sharedLock)
				{
					shared = value;
				}
			}
		}

		public NvmServer(string dataFolder)
		{
			DataFolder = dataFolder;
			Directory.CreateDirectory(dataFolder);
			Settings = ServerSettings.Load(dataFolder);
		}

		public string DataFolder { get; }

		public ServerSettings Settings { get; }

		/// <summary>The session of the last successful sign-in; null when signed out.</summary>
		public ServerSession Session { get; private set; }

		public bool IsSignedIn => Session != null;

		#region Sign-in

		/// <summary>
		/// Accepts only the account of the settings file (ID case-insensitive, password exact).
		/// </summary>
		public SignInResult SignIn(string userId, string password)
		{
			if (string.IsNullOrWhiteSpace(userId))
			{
				return new SignInResult { Error = SignInError.EmptyUserId };
			}
			if (string.IsNullOrEmpty(password))
			{
				return new SignInResult { Error = SignInError.EmptyPassword };
			}

			ServerAccount account = Settings.Account;
			if (account == null || string.IsNullOrEmpty(account.UserId) || string.IsNullOrEmpty(account.Password)
				|| !string.Equals(account.UserId, userId.Trim(), StringComparison.OrdinalIgnoreCase)
				|| !string.Equals(account.Password, password, StringComparison.Ordinal))
			{
				return new SignInResult { Error = SignInError.InvalidAccount };
			}

			lock (sync)
			{
				Session = new ServerSession
				{
					UserId = account.UserId,
					UserName = account.UserName,
					UserCode = account.UserCode ?? account.UserId,
					CompanyCode = account.CompanyCode,
					CompanyName = account.CompanyName,
					Email = account.Email,
					IsManager = account.IsManager,
				};
				return new SignInResult { Session = Session };
			}
		}

		public void SignOut()
		{
			lock (sync)
			{
				Session = null;
			}
		}

		ServerSession RequireSession()
		{
			return Session ?? throw new ServerException("NotSignedIn", "Not signed in.");
		}

		#endregion

		#region Files

		string UserFolder
		{
			get { return Path.Combine(DataFolder, "users", SafeName(RequireSession().UserId)); }
		}

		static string SafeName(string name)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				name = name.Replace(c, '_');
			}
			return name;
		}

		static T ReadJson<T>(string path) where T : class
		{
			if (path == null || !File.Exists(path))
			{
				return null;
			}
			try
			{
				return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
			}
			catch (JsonException ex)
			{
				throw new ServerException("BadData", "Unreadable data file " + path + ": " + ex.Message);
			}
		}

		static void WriteJson(string path, object value)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			string temp = path + ".tmp";
			File.WriteAllText(temp, JsonConvert.SerializeObject(value, Formatting.Indented));
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			File.Move(temp, path);
		}

		/// <summary>Reads a list from a data file named by the settings; none gives an empty list.</summary>
		List<T> ReadDataFile<T>(string file)
		{
			return ReadJson<List<T>>(ServerSettings.Resolve(DataFolder, file)) ?? new List<T>();
		}

		#endregion
	}
}
