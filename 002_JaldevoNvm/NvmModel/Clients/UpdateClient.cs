using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Jaldevo.Server;

namespace Jaldevo.Nvm.Clients
{
	/// <summary>
	/// Asks the server for a newer build and starts the updater program (JaldevoUpdater.exe, built beside the program):
	/// <c>JaldevoUpdater.exe &lt;ApplicationName&gt; &lt;ApplicationFolder&gt; &lt;UpdateFolder&gt; &lt;BuildInfoPath&gt; [/silent]</c>.
	/// </summary>
	public partial class UpdateClient
	{
		public const string UpdaterFileName = "JaldevoUpdater.exe";

		public UpdateClient(NvmServer server, string applicationName, string applicationFolder, Version currentVersion)
		{
			Server = server ?? throw new ArgumentNullException(nameof(server));
			ApplicationName = applicationName;
			ApplicationFolder = WithSeparator(applicationFolder);
			CurrentVersion = currentVersion;
		}

		/// <summary>The client of the running program (entry assembly's name, folder and version).</summary>
		public static UpdateClient ForCurrentProgram()
		{
			Assembly entry = Assembly.GetEntryAssembly() ?? typeof(UpdateClient).Assembly;
			AssemblyName name = entry.GetName();
			return new UpdateClient(NvmServer.Shared, name.Name, AppDomain.CurrentDomain.BaseDirectory, name.Version);
		}

		public NvmServer Server { get; }
		public string ApplicationName { get; }
		public string ApplicationFolder { get; }
		public Version CurrentVersion { get; }

		public string UpdaterPath => Path.Combine(ApplicationFolder, UpdaterFileName);

		/// <summary>The newer build the server offers, or null.</summary>
		public UpdateInfo Check()
		{
			return Server.CheckUpdate(ApplicationName, CurrentVersion);
		}

		/// <summary>The updater's command line for the build (each argument quoted for Windows when needed).</summary>
		public string BuildArguments(UpdateInfo info, bool silent)
		{
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}
			var args = new StringBuilder();
			args.Append(Quote(ApplicationName)).Append(' ')
				.Append(Quote(ApplicationFolder)).Append(' ')
				.Append(Quote(WithSeparator(info.UpdateFolder))).Append(' ')
				.Append(Quote(info.BuildInfoPath));
			if (silent)
			{
				args.Append(" /silent");
			}
			return args.ToString();
		}

		/// <summary>
		/// Starts the updater for the build from a copy outside the application folder (the updater closes every program
		/// of that folder, so it must not be one of them); the program is to close afterwards so that its files can be replaced.
		/// </summary>
		public Process StartUpdater(UpdateInfo info, bool silent)
		{
			if (!File.Exists(UpdaterPath))
			{
				throw new FileNotFoundException("The updater was not found.", UpdaterPath);
			}
			string copyFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			string copy = Path.Combine(Directory.CreateDirectory(copyFolder).FullName, UpdaterFileName);
			File.Copy(UpdaterPath, copy);
			return Process.Start(new ProcessStartInfo(copy, BuildArguments(info, silent))
			{
				UseShellExecute = false,
				WorkingDirectory = ApplicationFolder,
			});
		}

		static string WithSeparator(string folder)
		{
			if (string.IsNullOrEmpty(folder))
			{
				return folder;
			}
			return folder.EndsWith(Path.DirectorySeparatorChar.ToString()) || folder.EndsWith(Path.AltDirectorySeparatorChar.ToString())
				? folder
				: folder + Path.DirectorySeparatorChar;
		}

		/// <summary>Quotes an argument as the Windows command-line parser reads it back (backslashes before a quote doubled).</summary>
		public static string Quote(string argument)
		{
			argument = argument ?? string.Empty;
			if (argument.Length > 0 && argument.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
			{
				return argument;
			}
			var quoted = new StringBuilder("\"");
			int backslashes = 0;
			foreach (char c in argument)
			{
				if (c == '\\')
				{
					backslashes++;
					continue;
				}
				quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
				backslashes = 0;
				quoted.Append(c);
			}
			quoted.Append('\\', backslashes * 2).Append('"');
			return quoted.ToString();
		}
	}
}
