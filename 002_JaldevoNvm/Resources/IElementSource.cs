/// <summary>
/// Marks an object whose key names a translated query text (Translations.Get).
/// </summary>
public partial interface IElementSource
{
}
