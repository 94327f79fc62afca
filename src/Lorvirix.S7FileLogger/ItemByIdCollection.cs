/*
 * Keys LoggedVariable items by their Id, and Guard rejects a null item before its key is read.
 */
using System;
using Lorvirix;
using System.Collections.ObjectModel;

internal sealed class ItemByIdCollection : KeyedCollection<Guid, LoggedVariable>
{
    protected override Guid GetKeyForItem(LoggedVariable e)
    {
        Guard.DenyNull(e, Strings.IoException);
        return e.Id;
    }
}
