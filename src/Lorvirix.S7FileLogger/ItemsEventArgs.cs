/*
 * Event data carrying a sequence of data records; the sequence reference is kept as given.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemsEventArgs<T0> : EventArgs where T0 : DataRecord
{
    private IEnumerable<T0> items;

    public ItemsEventArgs(IEnumerable<T0> items)
    {
        this.items = items;
    }

    public IEnumerable<T0> Items
    { get { return this.items; } }
}
