// Stand-in for the DevExpress MVVM helper base (DevExpress.Mvvm.UI), written from the program's calls.
namespace DevExpress.Mvvm.UI
{
	/// <summary>Turns an event's arguments into a command parameter.</summary>
	public abstract partial class EventArgsConverterBase<TArgs>
	{
		/// <summary>Converts only arguments of type TArgs; others give null.</summary>
		public object Convert(object sender, object args) => args is TArgs typed ? Convert(sender, typed) : null;

		protected abstract object Convert(object sender, TArgs args);
	}
}
