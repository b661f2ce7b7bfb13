namespace Jaldevo.Nvm.Dialogs.Vessel
{
	/// <summary>Texts of the vessel dialog.</summary>
	public static partial class Strings
	{
		public const string VesselDialog_AddVesselGearError = "The vessel gear could not be added.";
		public const string VesselDialog_MessageErrorNull = "Enter the required values.";
		public const string VesselDialog_Title = "New Vessel";
		public const string VesselDialog_Title_Modify = "Modify Vessel";
		public const string VesselDialog_Title_ReadOnly = "Vessel (read only)";
		public const string VesselDialog_Title_SharedEnd = ")";
		public const string VesselDialog_Title_SharedReadOnly = " (shared read only by ";
		public const string VesselDialog_Title_SharedReadWrite = " (shared by ";
	}
}
