namespace Jaldevo.Nvm.Windows.Vessel
{
	/// <summary>Texts of the vessel export.</summary>
	public static partial class VMessage
	{
		public const string M_26 = "Vessels";
		public const string M_18593 = "{1} of {0} vessels exported, {2} failed.";
		public const string M_20645 = "Cancelled by the user.";
		public const string M_20680 = "Duplicated vessel";
		public const string M_20817 = "{1} of {0} vessels exported.";
		public const string M_27219 = "Exporting folder vessels";
		public const string M_27244 = "Exporting vessels";
		public const string M_29133 = "{1} of {0} vessels exported, {2} failed, {3} skipped.";
		public const string M_29278 = "Select a folder.";
	}
}
