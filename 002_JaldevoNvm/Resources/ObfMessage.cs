namespace Jaldevo.Toolkit.Obfuscation
{
	/// <summary>Captions of the vessel list window.</summary>
	public static partial class ObfMessage
	{
		public const string WVesselList_txtTitle = "Vessel List";
		public const string MsgWarnNotFoundVessel = "The vessel was not found.";
	}
}
