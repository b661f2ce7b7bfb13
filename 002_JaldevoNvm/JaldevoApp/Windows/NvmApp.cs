using Jaldevo.Nvm.Types.Option;

namespace Jaldevo.App.Windows
{
	/// <summary>The running program's shared state for the framework.</summary>
	public partial class NvmApp
	{
		public static NvmApp Current { get; } = new NvmApp();

		/// <summary>The application-wide display options.</summary>
		public GeneralOptions GeneralOptions { get; set; } = new GeneralOptions();
	}
}
