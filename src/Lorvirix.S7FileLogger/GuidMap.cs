/*
 * Keyed collection that looks up items by their Id Guid; null items are denied.
 */
using System;
using Lorvirix;

internal class GuidMap<T0> : ObservableKeyedCollection<Guid, T0>
    where T0 : IdentifiedItem
{
    protected override Guid GetKeyForItem(T0 item)
    {
        Guard.DenyNull(item, "item", false);

        return item.Id;
    }
}
