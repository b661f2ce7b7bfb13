using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Jaldevo.App.Dialogs;
using Jaldevo.Nvm.Clients;
using Jaldevo.Server;

namespace Jaldevo.Nvm
{
	/// <summary>
	/// Update of the program: a periodic check that raises the update alarm, and the start of the updater
	/// (after the caller's confirmation) followed by closing the program so its files can be replaced.
	/// </summary>
	public partial class UpdateService
	{
		private static DispatcherTimer alarmTimer;

		/// <summary>
		/// Checks now and then every <paramref name="checkInterval"/> (default one hour); when the server offers a
		/// newer build, <paramref name="updateAlarm"/> is raised once.
		/// </summary>
		public void Initialize(EventHandler updateAlarm, TimeSpan? checkInterval)
		{
			alarmTimer?.Stop();
			alarmTimer = null;
			if (updateAlarm == null)
			{
				return;
			}

			var timer = new DispatcherTimer { Interval = checkInterval ?? TimeSpan.FromHours(1) };
			async void Check(object sender, EventArgs e)
			{
				UpdateInfo info = await CheckAsync();
				if (info != null && timer == alarmTimer)
				{
					timer.Stop();
					updateAlarm(this, EventArgs.Empty);
				}
			}
			timer.Tick += Check;
			alarmTimer = timer;
			timer.Start();
			Check(timer, EventArgs.Empty);
		}

		/// <summary>The newer build the server offers, or null (also when the check fails).</summary>
		public static async Task<UpdateInfo> CheckAsync()
		{
			try
			{
				return await Task.Run(() => UpdateClient.ForCurrentProgram().Check());
			}
			catch (IOException ex)
			{
				System.Diagnostics.Trace.WriteLine("Update check: " + ex.Message);
				return null;
			}
		}

		/// <summary>
		/// When a newer build exists: raises <paramref name="executing"/> (which may cancel), starts the updater and
		/// closes the program. Answers whether the updater was started.
		/// </summary>
		public static async Task<bool> OpenUpdaterAsync(Window owner, EventHandler<UpdaterExecutingEvent> executing)
		{
			UpdateInfo info = await CheckAsync();
			if (info == null)
			{
				return false;
			}
			return StartUpdater(owner, info, executing);
		}

		internal static bool StartUpdater(Window owner, UpdateInfo info, EventHandler<UpdaterExecutingEvent> executing)
		{
			var args = new UpdaterExecutingEvent();
			executing?.Invoke(owner, args);
			if (args.Cancel)
			{
				return false;
			}

			try
			{
				UpdateClient.ForCurrentProgram().StartUpdater(info, false);
			}
			catch (Exception ex) when (ex is FileNotFoundException || ex is Win32Exception)
			{
				MessageDialog.Show(ex.Message, owner, MessageDialogType.Error);
				return false;
			}

			Application.Current?.Shutdown();
			return true;
		}
	}

	/// <summary>The "Check for updates" link of the sign-in window.</summary>
	public static partial class UpdateChecker
	{
		/// <summary>
		/// Tells whether a newer build exists; if so, and the user agrees (or <paramref name="executing"/> does not
		/// cancel), starts the updater.
		/// </summary>
		public static async Task<bool> CheckAsync(Window owner, EventHandler<UpdaterExecutingEvent> executing)
		{
			UpdateInfo info = await UpdateService.CheckAsync();
			if (info == null)
			{
				MessageDialog.Show("This is the latest version.", owner, MessageDialogType.Information);
				return false;
			}
			if (executing == null)
			{
				executing = (sender, e) => e.Cancel = !MessageDialog.Confirm(string.Format("Version {0} is available. Update now?", info.Version), owner);
			}
			return UpdateService.StartUpdater(owner, info, executing);
		}
	}
}
