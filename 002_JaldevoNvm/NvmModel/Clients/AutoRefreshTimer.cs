using System;
using System.Windows.Threading;

namespace Jaldevo.Nvm
{
	/// <summary>
	/// The main window's two periodic jobs: refreshing the voyage list and checking the licence.
	/// Setting a null handler stops that job.
	/// </summary>
	public partial class AutoRefreshTimer
	{
		public static AutoRefreshTimer Shared { get; } = new AutoRefreshTimer();

		readonly Job refresh = new Job();
		readonly Job licenseCheck = new Job();

		public void SetRefreshHandler(EventHandler handler, TimeSpan interval)
		{
			refresh.Set(handler, interval);
		}

		public void SetLicenseCheckHandler(EventHandler handler, TimeSpan interval)
		{
			licenseCheck.Set(handler, interval);
		}

		sealed class Job
		{
			DispatcherTimer timer;
			EventHandler handler;

			public void Set(EventHandler newHandler, TimeSpan interval)
			{
				if (timer != null)
				{
					timer.Stop();
					timer.Tick -= OnTick;
					timer = null;
				}
				handler = newHandler;
				if (newHandler == null)
				{
					return;
				}
				timer = new DispatcherTimer { Interval = interval };
				timer.Tick += OnTick;
				timer.Start();
			}

			void OnTick(object sender, EventArgs e)
			{
				handler?.Invoke(this, e);
			}
		}
	}
}
