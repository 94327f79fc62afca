/// <summary>
/// Carries one log event whose source, message, type, id and optional exception are fixed at
/// construction and afterwards only read through the properties.
/// </summary>
internal class EventRecord : TimeStampedItem, IEventDetails, DataRecord
{
    private int eventId;
    private System.Exception exception;
    private string message;
    private string source;
    private Lorvirix.ComponentModel.EventRecordType type;
    public EventRecord(string source, string message, Lorvirix.ComponentModel.EventRecordType type = Lorvirix.ComponentModel.EventRecordType.Information, int eventId = 0, System.Exception exception = null)
    {
        // An enum value outside the defined EventRecordType members fails here, before any field
        // is stored.
        EnumExtensions.EnsureDefined(type, StartupVerifier.app(-867750252));
        // Source and Message keep the TrimToNull result of their arguments rather than the raw
        // strings.
        this.source = Lorvirix.StringHelper.TrimToNull(source);
        this.message = Lorvirix.StringHelper.TrimToNull(message);
        this.type = type;
        // eventId and exception default to 0 and null when the caller omits them.
        this.eventId = eventId;
        this.exception = exception;
    }
    public int EventID
    {
        get
        {
            return eventId;
        }
    }

    public System.Exception Exception
    {
        get
        {
            return exception;
        }
    }

    public string Message
    {
        get
        {
            return message;
        }
    }

    public string Source
    {
        get
        {
            return source;
        }
    }

    public Lorvirix.ComponentModel.EventRecordType Type
    {
        get
        {
            return type;
        }
    }
}
