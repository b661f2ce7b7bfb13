using System;

namespace Jaldevo.Nvm.Types
{
	/// <summary>The particulars a vessel list row shows and sorts by.</summary>
	public partial class VesselItem
	{
		public string Type { get; set; }
		public double? Dwt { get; set; }
		public int? Built { get; set; }
		public string OwnerName { get; set; }
		public DateTime? UpdatedDate { get; set; }
	}
}
