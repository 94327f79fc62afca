/*
 * Immutable pair of two values with value equality. Two pairs are equal when both elements are
 * equal under the default equality comparers, and the hash code combines both elements.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class OrderedPair<T0, T1>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 item1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 item2;

    [DebuggerHidden()]
    public OrderedPair(T0 item1, T1 item2)
    {
        this.item1 = item1;
        this.item2 = item2;
    }

    public T0 First
    {
        get
        { return this.item1; }
    }

    public T1 Second
    {
        get
        { return this.item2; }
    }

    [DebuggerHidden()]
    public override bool Equals(object obj)
    {
        OrderedPair<T0, T1> tuple = null;

        // Casts and checks identity in one step; a non-pair casts to null, which is never this.
        if (ReferenceEquals(this, tuple = obj as OrderedPair<T0, T1>))
            return true;

        return (tuple != null && EqualityComparer<T0>.Default.Equals(this.item1, tuple.item1) && EqualityComparer<T1>.Default.Equals(this.item2, tuple.item2));
    }

    [DebuggerHidden()]
    public override int GetHashCode()
    {
        // Combines both element hashes with fixed multiply-and-add constants; a null element
        // hashes as 0 through the default comparer.
        return (((1971677133 + EqualityComparer<T0>.Default.GetHashCode(this.item1)) * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(this.item2));
    }

    [DebuggerHidden()]
    public override string ToString()
    {
        // Null elements show as empty text, so a pair of 3 and null prints as "( 3 ,  )".
        return string.Format(null, "( {0} , {1} )", this.item1 == null ? null : this.item1.ToString(), this.item2 == null ? null : this.item2.ToString());
    }
}
