using System.Globalization;
using System.Reflection;

namespace Jaldevo.Nvm.Properties
{
	/// <summary>Texts of the voyage lists, alerts and captain reports.</summary>
	public static partial class Resources
	{
		private static ResourceManagerByName resourceManager;

		/// <summary>Looks a text up by its name (null when there is none).</summary>
		public static System.Resources.ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManagerByName());

		public static string ARRIVED_AT_PORT => "Arrived at {0} ({1})";
		public static string BUNKER_SHORTAGE => "Bunker shortage";
		public static string COMMERCIAL_TIME => "Commercial time";
		public static string DD_MISSED_CONNECTION => "Departure delayed: missed connection";
		public static string DD_MISSED_CONNECTION_DOMESTIC => "Departure delayed: missed domestic connection";
		public static string DELAY_CLEARANCE_ARRIVAL => "Delayed arrival clearance";
		public static string DELAY_MISSED_CONNECTION => "Delay: missed connection";
		public static string DELAY_NOON => "Noon report delayed";
		public static string DEPARTED_TO => "Departed to {0}";
		public static string DEPARTURE_MISSING_BUNKER => "Departure report without bunker";
		public static string DEPARTURE_MISSING_CARGO => "Departure report without cargo";
		public static string LOCAL_TIME => "local time";
		public static string MSG_Type_ERROR => "The report type is not supported.";
		public static string NoReport => "No report";
		public static string NotAvailable => "N/A";
		public static string Planning => "Planning";
		public static string REPORTS => "Reports: ";
		public static string TimeSpentWaiting => "Time spent waiting";
		public static string TotalConsumption => "Total consumption";
		public static string TotalPurchase => "Total purchase";
		public static string Lang_NVM_NoVessel => "No vessel is selected.";
		public static string Lang_NVM_Select1Vessel => "Share voyage {0} of vessel {1}?";
		public static string Lang_ShareLink_Email_Body => "Open the shared voyage with this link:" + System.Environment.NewLine;
		public static string Lang_ShareLink_Email_Subject => "Shared voyage";
		public static string Lang_ShareLink_GetLink_Label => "Share link:";
		public static string Lang_ShareLink_Label => "Share link of voyage {0} (vessel {1})";
		public static string Lang_ShareLink_InvalidCode => "No voyage is shared under this code.";
		public static string Lang_ShareLink_NoPermit => "You have no permission to share this voyage.";
		public static string Lang_ShareVoyage_PopupText_UnshareAll_Msg => "Unshare all voyages of vessel {0}?";
		public static string _40294View_Warnings => "View Warnings";
		public static string _50116Please_wait___refreshing_data______ => "Please wait, refreshing data...";
		public static string _50130Open_Report => "Open Report";
		public static string _50992Del_Report => "Delete the report without recalculating the voyage?";
		public static string _51565Yes => "Yes";
		public static string _52264A_Report_contains_following_Warning_s_ => "The report contains the following warning(s):";
		public static string _52265Open_Report_to_fix_warning_ => "Open the report to fix the warnings?";
		public static string _52266Cautions => "Cautions";
		public static string _60020ArgumentInvalidType => "The argument is of an invalid type.";

		/// <summary>Resolves a name to the text property of that name.</summary>
		private sealed class ResourceManagerByName : System.Resources.ResourceManager
		{
			public override string GetString(string name) => GetString(name, null);

			public override string GetString(string name, CultureInfo culture)
				=> typeof(Resources).GetProperty(name ?? string.Empty, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as string;
		}
	}
}
