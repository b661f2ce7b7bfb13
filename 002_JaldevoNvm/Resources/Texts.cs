namespace Jaldevo.Nvm.Controls.Vessel
{
	/// <summary>Texts of the vessel list.</summary>
	public static partial class Texts
	{
		public const string NP0530Message = "{0} vessel(s) cannot be deleted.";
		public const string WarningCanNotRemoveShared_ = "Shared vessels of {0} cannot be removed. Remove the others?";
		public const string WarningNotSelected = "No vessel is selected.";
	}
}
