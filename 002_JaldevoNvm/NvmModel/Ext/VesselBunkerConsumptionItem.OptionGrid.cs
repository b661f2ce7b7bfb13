namespace Jaldevo.Nvm.Types
{
	/// <summary>The fields the consumption grids of the speed consumption option window show.</summary>
	public partial class VesselBunkerConsumptionItem
	{
		/// <summary>Name of the speed profile the row belongs to.</summary>
		public string Name { get; set; }
		public BunkerType? ConsumptionType => BunkerType;
		public double ConsumptionBallast => BallastConsumption;
		public double ConsumptionLaden => LadenConsumption;
		public double ConsumptionSea => SeaConsumption;
		public double ConsumptionIdle => IdleConsumption;
		public double ConsumptionWork => WorkConsumption;
	}
}
