using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Lorvirix.ComponentModel;

/// <summary>
/// An event writer implementation for the Windows Event Logging.
/// </summary>
internal sealed class EventLogWriter : ChoiceFilter
{
    public EventLogWriter(EventLog eventLog)
        : base(eventLog)
    {
    }

    /// <summary>
    /// Returns true if there are <see cref="DeviceEvent"/> instances within <paramref name="value"/>
    /// which should be written to the destinated target.
    /// </summary>
    /// <param name="value">The value to be sent.</param>
    /// <returns>True if there are <see cref="DeviceEvent"/> instances to be written within the received object.</returns>
    public override Boolean HasValue(Object value)
    {
        // The cast is made before the base check, but only a LogRecord sequence can return true.
        IEnumerable<LogRecord> enumerable = value as IEnumerable<LogRecord>;

        if (!base.HasValue(value))
        {
            return false;
        }

        if (enumerable != null)
        {
            // Any DeviceEvent counts here, even one that CountItems later skips as not persistent.
            return enumerable.OfType<DeviceEvent>().Any();
        }

        return false;
    }

    /// <summary>
    /// Writes the <see cref="DeviceEvent"/> objects within <paramref name="value"/> to the event log.
    /// </summary>
    /// <param name="value">The records to write.</param>
    /// <returns>The amount of objects written.</returns>
    protected override Int32 CountItems(IEnumerable<LogRecord> value)
    {
        Int32 count = 0;

        EventLogEntryType entryType;

        EventLog eventLog = GetEventLog();

        // Only persistent device events are written, and the count covers only those, so it may be
        // lower than the number of records passed in.
        foreach (DeviceEvent item in value.OfType<DeviceEvent>().Where(e => e.IsPersistent))
        {
            // Only Error maps to an error entry; every other event type is written as a warning.
            entryType = EventLogEntryType.Warning;
            if (item.Type == EventRecordType.Error)
            {
                entryType = EventLogEntryType.Error;
            }

            // The absolute value is used because the event log does not accept negative event IDs;
            // -7 and 7 share an ID.
            eventLog.WriteEntry(item.ToString(), entryType, Math.Abs(item.EventID));
            count++;
        }

        return count;
    }
}
