/*
 * Holds an indexable list of PLC types together with the summed Size of the distinct types. The
 * public constructor skips null entries and keeps duplicates in the list. It adds a type's Size
 * only the first time that type appears. The indexer, the enumerator and ToArray all expose the
 * same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IPS7Lnk.Advanced;
using Lorvirix.IO;
using Lorvirix;

internal sealed class PlcTypeList : IEnumerable<PlcType>
{

    /// <summary>
    /// Sum of Size over distinct types; for example A(4), A, B(2) gives a count of 3 and a total of
    /// 6.
    /// </summary>
    private int totalSize;

    private List<PlcType> items = new List<PlcType>();
    public PlcTypeList(IEnumerable<PlcType> types) : this()
    {
        Guard.DenyNull(types, Strings.IoException);

        foreach (PlcType type in types)
        {
            if (type == null)
            {
                continue;
            }
            // Checked before Add, so a repeated type, matched by equality, adds no size a second
            // time.
            if (!items.Contains(type))
            {
                totalSize += type.Size;
            }
            items.Add(type);
        }
    }
    protected PlcTypeList() { }
    public int CountItems()
    {
        return items.Count;
    }

    public int GetTotalSize()
    {
        return totalSize;
    }

    public PlcType this[int index]
    {
        get
        {
            Guard.DenyOutOfRange(index, Strings.IoException, 0, items.Count);
            return items[index];
        }
    }

    public IEnumerator<PlcType> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    public PlcType[] ToArray()
    {
        return items.ToArray();
    }
    /// <summary>
    /// An iterator, so the null check runs only when enumeration begins; it yields the Type of each
    /// non-null value in order.
    /// </summary>
    private static IEnumerable<PlcType> GetTypes(IEnumerable<IPlcValue> values)
    {
        Guard.DenyNull(values, Strings.IoException);

        using (IEnumerator<IPlcValue> enumerator = values.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                IPlcValue value = enumerator.Current;
                if (value != null)
                {
                    yield return value.Type;
                }
            }
        }
    }
}
