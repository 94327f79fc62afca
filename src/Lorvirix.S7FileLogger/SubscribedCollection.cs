/*
 * Observable collection that tells an ItemObserver about every item entering or leaving it before
 * the base collection changes. Replacing an item reports the old one as removed and the new one as
 * added, and clearing reports each item as removed.
 */
using System;
using System.Collections.ObjectModel;
using Lorvirix;

internal class SubscribedCollection<T0> : ObservableCollection<T0>
    where T0 : ObservedItem
{
    private ItemObserver<T0> sub;

    public SubscribedCollection(ItemObserver<T0> sub)
    {
        Guard.DenyNull(sub, "sub", false);

        this.sub = sub;
    }

    public ItemObserver<T0> Subscriber
    { get { return this.sub; } }

    protected override void ClearItems()
    {
        // Notifies while the items are still present; if a notification throws, the base call is
        // skipped and the collection keeps its items.
        for (Int32 i = 0; i < this.Count; i++)
            this.sub.Notify_OnSubRemove(this.Items[i]);

        base.ClearItems();
    }

    protected override void InsertItem(Int32 index, T0 item)
    {
        this.sub.Notify_OnSubAdded(item);

        base.InsertItem(index, item);
    }

    protected override void RemoveItem(Int32 index)
    {
        this.sub.Notify_OnSubRemove(this.Items[index]);

        base.RemoveItem(index);
    }

    protected override void SetItem(Int32 index, T0 item)
    {
        this.sub.Notify_OnSubRemove(this.Items[index]);
        this.sub.Notify_OnSubAdded(item);

        base.SetItem(index, item);
    }
}
