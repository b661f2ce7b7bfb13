using Jaldevo.Nvm.Types;

public partial class PortRotationReport
{
	/// <summary>The sea consumption of the leg from previous to entry for a bunker type (the report's GetSeaConsumption), for the proxy InstanceHolder148.</summary>
	internal bool TryGetSeaConsumption(PortRotation previous, PortRotation entry, int bunkerType, out double consumption)
	{
		return GetSeaConsumption(previous, entry, bunkerType, out consumption);
	}
}
