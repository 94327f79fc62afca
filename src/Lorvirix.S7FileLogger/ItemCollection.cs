/*
 * Collection of RecordSet objects. Both CreateItem overloads build a RecordSet from the given
 * entry groups, append it, and return it so the caller can keep working with it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

public sealed class ItemCollection : Collection<RecordSet>
{
    public RecordSet CreateItem(IEnumerable<NamedEntryGroup> entryGroups)
    {
        RecordSet recordSet = new RecordSet(entryGroups);
        this.Add(recordSet);

        return recordSet;
    }

    public RecordSet CreateItem(NamedEntryGroup[] entryGroups)
    {
        RecordSet recordSet = new RecordSet(entryGroups);
        this.Add(recordSet);

        return recordSet;
    }
}
