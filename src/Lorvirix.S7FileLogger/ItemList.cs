using System.Collections.ObjectModel;
using System.Globalization;

/// <summary>
/// The translations of one text table entry, one per culture.
/// </summary>
public sealed class ItemList : KeyedCollection<CultureInfo, LocaleTag>
{
    protected override CultureInfo GetKeyForItem(LocaleTag item)
    {
        return item.Culture;
    }
}
