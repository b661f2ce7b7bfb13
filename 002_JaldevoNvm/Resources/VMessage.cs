namespace Jaldevo.Nvm.Windows.Vessel
{
	/// <summary>Texts of the vessel export, numbered in the hidden table: each member gives its key, as HiddenTextManager does.</summary>
	public static partial class VMessage
	{
		public const string M_26 = nameof(M_26);
		public const string M_18593 = nameof(M_18593);
		public const string M_20645 = nameof(M_20645);
		public const string M_20680 = nameof(M_20680);
		public const string M_20817 = nameof(M_20817);
		public const string M_27219 = nameof(M_27219);
		public const string M_27244 = nameof(M_27244);
		public const string M_29133 = nameof(M_29133);
		public const string M_29278 = nameof(M_29278);
	}
}
