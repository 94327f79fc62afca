using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IPS7Lnk.Advanced;

/// <summary>
/// Marker of every record a data source hands to its views.
/// </summary>
internal interface DataRecord
{
}

/// <summary>
/// Marker of the records a PLC logger hands to its views: value rows and device events.
/// </summary>
internal interface LogRecord : DataRecord
{
}

internal interface IEventDetails
{
}

internal interface IPlcRecordSource
{
}

internal interface IValueProcessor
{
    object ProcessValue(object value);
}

/// <summary>
/// A view attached to a data source: receives record batches, pulses and the close at unload.
/// </summary>
internal interface IChannelView
{
    void Write(object items);
    void Pulse();
    void DisablePulse();
    void Close();
}

internal interface IItemCollection<T> : IEnumerable<T>
{
    int GetCount();
    T GetItem(int index);
}

internal interface ItemObserver<T>
{
    void Notify_OnSubAdded(T item);
    void Notify_OnSubRemove(T item);
}

internal delegate bool PlcAccessCheck(PlcDeviceConnection connection, IPlcValue value);

internal abstract class SynchronizedBase
{
}

internal abstract class ObservedItem
{
}

/// <summary>
/// Base of a processor that regroups record batches; a value matches when it is a record batch.
/// </summary>
internal abstract class BaseTagProcessor
{
    public virtual bool IsMatch(object value)
    {
        return value is IEnumerable<LogRecord>;
    }

    protected abstract IEnumerable<LogRecord> GroupIntoBatches(IEnumerable<LogRecord> records);
}

internal sealed class ChannelList : Collection<PlcConnectionBase>
{
}

internal sealed class ObserverList : Collection<IChannelView>
{
}

/// <summary>
/// Enumerates the fields of a value row in order.
/// </summary>
internal sealed class TagValueIterator : IEnumerator<FieldValue>
{
    private PlcVariableCollection items;
    private int index;

    public TagValueIterator(PlcVariableCollection items)
    {
        this.items = items;
        this.index = -1;
    }

    public FieldValue Current
    {
        get { return this.items.GetItem(this.index); }
    }

    object IEnumerator.Current
    {
        get { return this.Current; }
    }

    public bool MoveNext()
    {
        if (this.index < this.items.GetCount())
            this.index++;

        return this.index < this.items.GetCount();
    }

    public void Reset()
    {
        this.index = -1;
    }

    public void Dispose()
    {
    }
}

/// <summary>
/// The distance per operand from one block of a stack or ring to the next. Built from types, each
/// operand's distance is the byte range its types cover; built from a span, every operand gets it.
/// </summary>
internal sealed class AddressTable
{
    private AddressSpan span;
    private Dictionary<PlcOperand, AddressSpan> spans;

    public AddressTable(AddressSpan span)
    {
        this.span = span;
        this.spans = new Dictionary<PlcOperand, AddressSpan>();
    }

    public AddressTable(PlcTypeList types)
        : this(AddressSpan.Empty)
    {
        foreach (IGrouping<PlcOperand, PlcType> group in types.GroupBy(type => type.Address.Operand))
        {
            int start = group.Min(type => type.Address.ByteNumber);
            int end = group.Max(type => type.Address.ByteNumber + type.Size);

            this.spans[group.Key] = new AddressSpan(0, end - start);
        }
    }

    public AddressSpan this[PlcOperand operand]
    {
        get
        {
            AddressSpan result;
            return this.spans.TryGetValue(operand, out result) ? result : this.span;
        }
    }
}

/// <summary>
/// Connected and Running are the Loaded state, Disposed the Closed state.
/// </summary>
internal enum ConnectionState
{
    Created,
    Loading,
    Loaded,
    Unloading,
    Unloaded,
    Closed,
    Connected = Loaded,
    Running = Loaded,
    Disposed = Closed
}

/// <summary>
/// What an update of a trigger does: Trigger (Enabled) takes a snapshot, Pulse (Extended) pulses
/// the views; a Disabled trigger only starts or stops others.
/// </summary>
[Flags]
internal enum DeviceProfile
{
    Disabled = 0,
    Trigger = 1,
    Enabled = Trigger,
    Pulse = 2,
    Extended = Pulse
}

/// <summary>
/// How a reader fetches its rows: Single (None) one per Read, Batch (Acknowledged) all at once.
/// </summary>
internal enum AckState
{
    Single = 0,
    None = Single,
    Batch = 1,
    Acknowledged = Batch
}

internal enum PassThroughMode
{
    None,
    OnRecord
}
