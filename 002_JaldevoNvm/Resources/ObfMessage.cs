namespace Jaldevo.Toolkit.Obfuscation
{
	/// <summary>Captions of the vessel list window, hidden by the obfuscator: each member gives its key, as HiddenTextManager does.</summary>
	public static partial class ObfMessage
	{
		public const string WVesselList_txtTitle = nameof(WVesselList_txtTitle);
		public const string MsgWarnNotFoundVessel = nameof(MsgWarnNotFoundVessel);
	}
}
