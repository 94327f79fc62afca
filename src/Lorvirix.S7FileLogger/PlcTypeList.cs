using System;
using System.Collections.Generic;
using System.Linq;
using IPS7Lnk.Advanced;
using Lorvirix.IO;
using Lorvirix;

internal sealed class PlcTypeList : IEnumerable<PlcType>
{

    private int totalSize;

    private List<PlcType> items = new List<PlcType>();
    public PlcTypeList(IEnumerable<PlcType> e) : this()
    {
        PlcType type = null;

        // The source sequence is required, though it may be empty, which leaves size and count at
        // zero.
        Guard.DenyNull(e, Strings.IoException);

        foreach (PlcType s in e)
        {
            type = s;
            // Null entries are skipped: they add nothing to the size and never appear in the list.
            if (type == null)
            {
                continue;
            }
            // A type already in the list keeps its size from being counted twice, but it is still
            // added, so CountItems can exceed the number of distinct types behind totalSize.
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

    public PlcType this[int e]
    {
        get
        {
            // Rejects indexes outside the item range before the list is read.
            Guard.DenyOutOfRange(e, Strings.IoException, 0, items.Count);
            return items[e];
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
    /// Yields each non-null value's type in order, so duplicates are kept for the constructor to
    /// handle.
    /// </summary>
    private static IEnumerable<PlcType> GetTypes(IEnumerable<IPlcValue> e)
    {
        Guard.DenyNull(e, Strings.IoException);

        using (IEnumerator<IPlcValue> b = e.GetEnumerator())
        {
            while (b.MoveNext())
            {
                IPlcValue t = b.Current;
                if (t != null)
                {
                    yield return t.Type;
                }
            }
        }
    }
}
