using System;
using System.Xml.Serialization;

namespace Jaldevo.Nvm.Types
{
	/// <summary>How the map follows the vessel while navigating.</summary>
	public enum MapMoveType
	{
		None,
		FollowVessel,
		CenterVessel
	}

	/// <summary>How the map renderer draws.</summary>
	public enum RenderingMode
	{
		Auto,
		Hardware,
		Software
	}

	/// <summary>Map navigation settings.</summary>
	public partial class NavigationOption : NotifyModel
	{
		private MapMoveType mapMoveType;
		private TimeSpan trackTimeSpan = TimeSpan.FromDays(1);
		private bool isEcaOn = true;
		private bool isChinaEcaOn = true;

		public MapMoveType MapMoveType
		{
			get => mapMoveType;
			set => Set(ref mapMoveType, value);
		}

		/// <summary>How far back the vessel track is drawn.</summary>
		[XmlIgnore]
		public TimeSpan TrackTimeSpan
		{
			get => trackTimeSpan;
			set => Set(ref trackTimeSpan, value);
		}

		[XmlElement(nameof(TrackTimeSpan))]
		public long TrackTimeSpanTicks
		{
			get => TrackTimeSpan.Ticks;
			set => TrackTimeSpan = TimeSpan.FromTicks(value);
		}

		/// <summary>Local ECA ports are shown in the ECA colour.</summary>
		public bool IsEcaOn
		{
			get => isEcaOn;
			set => Set(ref isEcaOn, value);
		}

		/// <summary>China local ECA ports are shown in the ECA colour.</summary>
		public bool IsChinaEcaOn
		{
			get => isChinaEcaOn;
			set => Set(ref isChinaEcaOn, value);
		}
	}

	/// <summary>Network-related settings.</summary>
	public partial class NetworkOption : NotifyModel
	{
		private RenderingMode renderingMode;

		public RenderingMode RenderingMode
		{
			get => renderingMode;
			set => Set(ref renderingMode, value);
		}
	}

	/// <summary>Default ECA handling of new routes.</summary>
	public partial class EcaOption : NotifyModel
	{
		private BypassEcaType bypassEcaType;
		private bool isDefault;
		private int bypassEcaCount;

		public BypassEcaType BypassEcaType
		{
			get => bypassEcaType;
			set => Set(ref bypassEcaType, value);
		}

		public bool IsDefault
		{
			get => isDefault;
			set => Set(ref isDefault, value);
		}

		public int BypassEcaCount
		{
			get => bypassEcaCount;
			set => Set(ref bypassEcaCount, value);
		}
	}

	public static partial class OptionUtility
	{
		public static bool GetEcaOnOption(NavigationOption option) => option?.IsEcaOn ?? false;

		public static bool GetChinaEcaOnOption(NavigationOption option) => option?.IsChinaEcaOn ?? false;
	}
}
