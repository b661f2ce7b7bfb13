using System;
using System.Windows;
using Jaldevo.Nvm.Types.Option;
using Jaldevo.Nvm.Windows;

namespace Jaldevo.Nvm.Types
{
	/// <summary>Access to the user's option groups, and the option window.</summary>
	public partial class OptionManager
	{
		private static readonly Lazy<OptionManager> shared = new Lazy<OptionManager>(() => new OptionManager(UserSettings.Instance));

		private readonly UserSettings settings;

		public OptionManager(UserSettings settings)
		{
			this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
		}

		public static OptionManager Shared => shared.Value;
		public static OptionManager Instance => shared.Value;
		public static OptionManager GetInstance() => shared.Value;

		public UserSettings Settings => settings;
		public GeneralOptions General => settings.General;
		public PersonalOptions Personal => settings.Personal;
		public NavigationOption NavigationOption => settings.NavigationOption;
		public NetworkOption NetworkOption => settings.NetworkOption;
		public EcaOption EcaOption => settings.EcaOption;
		public Jaldevo.Geo.Types.MapOption MapOption => settings.MapOption;

		/// <summary>Stores the bypass type chosen for a voyage as the ECA option, with its default flag.</summary>
		public void SaveBypassEcaOption(BypassEcaType bypassEcaType, bool isDefault)
		{
			EcaOption.BypassEcaType = bypassEcaType;
			EcaOption.IsDefault = isDefault;
			settings.Save();
		}

		/// <summary>Keeps the ECA bypass count as the default for new voyages when asked to.</summary>
		public void UpdateBypassEca(int bypassEcaCount, bool isSaveAsDefault)
		{
			if (!isSaveAsDefault)
				return;
			EcaOption.BypassEcaCount = bypassEcaCount;
			settings.Save();
		}

		/// <summary>Opens the option window on the given page; refreshMapAction runs when the user asks to delete the map cache.</summary>
		public bool? ShowOptionDialog(Window owner, OptionDialogType? type, EventHandler refreshMapAction = null)
		{
			return OptionWindow.ShowDialog(owner, type, refreshMapAction);
		}
	}
}
