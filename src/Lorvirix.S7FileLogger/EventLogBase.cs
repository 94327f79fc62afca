/*
 * Abstract TrackedOperation base that stores one EventLog, checked with Guard.DenyNull, for
 * subclasses to read through GetEventLog.
 */
using System.Diagnostics;
using Lorvirix;

internal abstract class EventLogBase : TrackedOperation
{
    private EventLog m_eventLog;

    protected EventLogBase(EventLog eventLog)
    {
        Guard.DenyNull(eventLog, "eventLog", false);

        this.m_eventLog = eventLog;
    }

    public EventLog GetEventLog()
    {
        return this.m_eventLog;
    }
}
