using System.ComponentModel;

namespace Jaldevo.Nvm
{
	/// <summary>Raised before the updater starts; setting Cancel keeps the program running without updating.</summary>
	public partial class UpdaterExecutingEvent : CancelEventArgs
	{
	}
}
