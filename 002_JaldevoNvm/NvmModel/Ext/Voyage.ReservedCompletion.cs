using System;

namespace Jaldevo.Nvm.Types
{
	public partial class Voyage
	{
		/// <summary>UTC time at which the voyage is to be completed automatically (null: none scheduled).</summary>
		public DateTime? ReservedCompleteDate { get; set; }
	}
}
