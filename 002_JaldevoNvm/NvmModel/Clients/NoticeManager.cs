using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Jaldevo.Server;

namespace Jaldevo.Nvm
{
	/// <summary>
	/// Notices the server publishes: requested after start, shown once per session.
	/// </summary>
	public partial class NoticeManager
	{
		public static NoticeManager Shared { get; } = new NoticeManager();

		readonly object sync = new object();
		readonly HashSet<string> shown = new HashSet<string>();
		List<ServerNotice> notices = new List<ServerNotice>();

		/// <summary>Raised (on the thread that requested) when the notices have arrived.</summary>
		public event EventHandler NoticeReceived;

		/// <summary>Forgets the notices received so far (shown ones stay shown).</summary>
		public void Initialize()
		{
			lock (sync)
			{
				notices = new List<ServerNotice>();
			}
		}

		public async void RequestNotices()
		{
			List<ServerNotice> received;
			try
			{
				received = await Task.Run(() => NvmServer.Shared.GetNotices());
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Notices: " + ex.Message);
				received = new List<ServerNotice>();
			}
			lock (sync)
			{
				notices = received;
			}
			NoticeReceived?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>True when a received notice has not been shown yet.</summary>
		public bool HasNotices()
		{
			lock (sync)
			{
				return notices.Any(n => !shown.Contains(NoticeId(n)));
			}
		}

		/// <summary>Shows the notices not shown yet, newest first.</summary>
		public void ShowNotice(Window owner)
		{
			List<ServerNotice> pending;
			lock (sync)
			{
				pending = notices.Where(n => !shown.Contains(NoticeId(n))).OrderByDescending(n => n.Date).ToList();
				foreach (var notice in pending)
				{
					shown.Add(NoticeId(notice));
				}
			}
			foreach (var notice in pending)
			{
				if (owner != null)
				{
					MessageBox.Show(owner, notice.Message ?? string.Empty, notice.Title ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
				}
				else
				{
					MessageBox.Show(notice.Message ?? string.Empty, notice.Title ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
				}
			}
		}

		static string NoticeId(ServerNotice notice)
		{
			return notice.Id ?? (notice.Title + "|" + notice.Date.Ticks);
		}
	}
}
