namespace Jaldevo.Nvm.Types
{
	public partial class VesselData
	{
		/// <summary>IMO number of the vessel (null or empty when unknown).</summary>
		public string Imo { get; set; }

		/// <summary>Flag state of the vessel.</summary>
		public string Flag { get; set; }
	}
}
