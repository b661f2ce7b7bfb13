/// <summary>
/// Marks an object whose key names a translated message (Translations.Get).
/// </summary>
public partial interface IViewModelSource
{
}
